/*
 * Ribbon control that uses NxRibbonViewInfo and raises ApplicationButton around showing and hiding
 * the application button content, using the shared opening and closing args instances.
 */
using System;

using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon.Painters;
using DevExpress.XtraBars.Ribbon.ViewInfo;


namespace Soldetix.Builder.Framework.DvExpress
{
    using DevExpress.XtraBars.Ribbon;

    public class NxRibbonControl : RibbonControl
    {
        public event EventHandler<ApplicationButtonEventArgs> ApplicationButton;

        protected override RibbonViewInfo CreateViewInfo() { return new NxRibbonViewInfo(this); }

        private void OnApplicationButton(bool opening)
        {
            if (ApplicationButton != null) ApplicationButton(this,
                opening ? ApplicationButtonEventArgs.OpeningArgs : ApplicationButtonEventArgs.ClosingArgs);
        }

        /// <summary>
        /// The closing event fires only after the base has hidden the content.
        /// </summary>
        public override void HideApplicationButtonContentControl()
        {
            base.HideApplicationButtonContentControl();
            OnApplicationButton(false);
        }

        /// <summary>
        /// The opening event fires before the base shows the content, so handlers run while it is
        /// still hidden.
        /// </summary>
        public override void ShowApplicationButtonContentControl()
        {
            OnApplicationButton(true);
            base.ShowApplicationButtonContentControl();
        }
    }
}
