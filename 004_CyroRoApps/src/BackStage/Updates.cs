/*
 * A back-stage page whose designer fills its contents area with an UpdatesContents panel, and
 * which reports the update-center help topic.
 */
using Belsavo.Help;

namespace CyroRo.Apps.BackStage
{
    public partial class Updates : BackStageBase
    {
        public Updates()
        {
            InitializeComponent();
        }

        #region IHelpContext Members

        public override BelsavoHelpId HelpContextId()
        {
            return BelsavoHelpId.BackStageUpdateCenter;
        }

        #endregion

    }

}
