using System;
using System.Reflection;
using CyroRo.Apps.Properties;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Extensions;

namespace CyroRo.Apps.BackStage {
    public partial class AboutContents : ContentsBase {
        /// <summary>
        /// A missing attribute becomes an empty string, but the format keeps the separating space,
        /// so with neither attribute present the result is a lone space.
        /// </summary>
        private static string GetProductCopyright() {
            var ass = Assembly.GetEntryAssembly();
            var copyrightAttribute = ass.GetSingleAttribute<AssemblyCopyrightAttribute>();
            var companyAttribute = ass.GetSingleAttribute<AssemblyCompanyAttribute>();

            return string.Format("{0} {1}",
                copyrightAttribute != null ? copyrightAttribute.Copyright : string.Empty,
                companyAttribute != null ? companyAttribute.Company : string.Empty);
        }

        public AboutContents() {
            InitializeComponent();
            InitContents();
        }

        private void InitContents() {
            lblProductName.Text = AppInfo.Ptr.Name;
            lblCopyright.Text = GetProductCopyright();

            // ToString(3) keeps three version parts, giving e.g. "version 1.4.2" followed by the
            // decorators; with no decorators the outer join leaves a trailing space.
            lblVersion.Text = string.Join(" ", 
                txtVersionText.ResText + " " + ServiceHub.Ptr.Get<IEntryAssemblyInfo>(false).Version.ToString(3),
                string.Join(" ", MainFormConnector.GetTitleDecorators()));
            
            toolTipAbout.SetToolTip(picLinkHome, visitHome.ResText);
            toolTipAbout.SetToolTip(picLinkTwitter, visitTwitter.ResText);
            toolTipAbout.SetToolTip(picLinkSoldetix, visitSoldetix.ResText);
        }

        private void picLinkHome_Click(object sender, EventArgs e) {
            InternetCenter.GoBelsavo();
        }

        private void picLinkTwitter_Click(object sender, EventArgs e) {
            InternetCenter.GoTwitter();
        }

        private void picLinkSoldetix_Click(object sender, EventArgs e) {
            InternetCenter.GoSoldetix();
        }
    }
}
