/*
 * Shows the items of CoreCtx.Infos as rows of an acknowledge icon, a type icon and a
 * date/short-info text, with a details panel for the focused row. The list is rebuilt only when
 * the page is activated and CoreCtx.Infos.Serial differs from the value last stored in infoSerial.
 * Acknowledge, delete and dismiss-all change CoreCtx.Infos, patch the list in place, then store
 * the new Serial so the next activation does not rebuild a list that already matches.
 */
using System.Linq;
using System.Drawing;
using System;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Auriga.Bs.Tools.Extenders;
using DevExpress.XtraTreeList.Nodes;

namespace CyroRo.Apps.BackStage
{
    public partial class NotificationsContents : ContentsBase
    {
        /// <summary>
        /// Serial seen at the last sync; -1 makes the first activation rebuild unless Serial itself
        /// is -1.
        /// </summary>
        int infoSerial = -1;

        public NotificationsContents()
        {
            InitializeComponent();
            listNotifications.RowHeight = 36;
            // Widths go in column order: the two icon columns, then the info column.
            listNotifications.SetColumnWidths(new[] { 24, 24, -100 });
            btnShowException.Properties.PopupControl = popupExceptionInfo;
        }

        protected override void OnLoad(EventArgs e)
        {
            btnShowException.BackColor = BackColor;
            base.OnLoad(e);
        }

        protected internal override void SendRaiseNotification(bool activate)
        {
            base.SendRaiseNotification(activate);
            // An unchanged Serial skips the rebuild, so focus and selection stay as the user left
            // them.
            if (activate && CoreCtx.Infos.Serial != infoSerial)
            {
                UpdateDismissAll();
                UpdateNotificationList();
                infoSerial = CoreCtx.Infos.Serial;
            }
        }

        #region Update and get

        void UpdateDismissAll()
        {
            btnDismissAll.Enabled = CoreCtx.Infos.TotalMessages > 0;
        }

        void UpdateNotificationList()
        {
            // Selection is captured before ClearNodes and restored below by matching each item
            // with Contains, so an item that still exists after the rebuild stays selected.
            var selInfos = listNotifications.Selection.Cast<TreeListNode>().Select(node => (InfoCenterItem)node.Tag).ToArray();
            using (UpdateLock.Begin(listNotifications))
            {
                listNotifications.ClearNodes();
                foreach (var item in CoreCtx.Infos.Items)
                {
                    // Values follow column order; a Warning item gets type image 1, every other
                    // type image 0.
                    var node = listNotifications.Nodes.Add(GetImageForAcknowledge(item), 
                        imagesType.Images[item.Type == InfoCenterItemType.Warning ? 1 : 0],
                        InfoToXmlString(item)
                        );
                    node.Tag = item;
                    node.Selected = selInfos.Contains(item);
                }
            }
            UpdateDetails();
        }

        /// <summary>
        /// An unacknowledged item shows image 1 and an acknowledged one image 0.
        /// </summary>
        Image GetImageForAcknowledge(InfoCenterItem info) => imagesAck.Images[info.Acknowledged ? 0 : 1];

        static string InfoToXmlString(InfoCenterItem info)
        {
            var xml = new AdvancedTextEditLayout();
            xml.RowUpper.AppendText("{0}", FormattingCenter.Date.Format(info.Date));
            xml.RowLower.AppendText("{0}", info.ShortInfo);
            return xml.ToString();
        }

        InfoCenterItem GetFocusedInfo(out TreeListNode node)
        {
            node = listNotifications.FocusedNode;
            if (node == null) return null;
            return node.Tag as InfoCenterItem;
        }

        InfoCenterItem GetFocusedInfo()
        {
            var node = listNotifications.FocusedNode;
            if (node == null) return null;
            return node.Tag as InfoCenterItem;
        }

        #endregion

        #region Report List events

        private void listNotifications_OpenRecord(object sender, OpenRecordEventArgs args)
        {
            if (args.Source != OpenRecordSource.DoubleClick) return;

            var info = GetFocusedInfo(out var node);
            if (info == null) return;
            // Acknowledge returning false leaves the row unchanged; otherwise only column 0 is
            // redrawn, with no rebuild.
            if (!CoreCtx.Infos.Acknowledge(info)) return;

            node.SetValue(0, GetImageForAcknowledge(info));
            UpdateSerialAndButtons();
        }

        private void listNotifications_DeleteRecord(object sender, EventArgs e)
        {
            var info = GetFocusedInfo(out var node);
            if (info == null) return;
            if (!CoreCtx.Infos.Dismiss(info)) return;

            // Deleting the node can move focus to another row, so the details are refreshed
            // afterwards.
            listNotifications.DeleteNode(node);
            UpdateDetails();
            UpdateSerialAndButtons();
        }

        /// <summary>
        /// Storing Serial right after this control's own change keeps SendRaiseNotification from
        /// rebuilding the list for it.
        /// </summary>
        void UpdateSerialAndButtons()
        {
            infoSerial = CoreCtx.Infos.Serial;
            UpdateDismissAll();
        }

        #endregion

        #region Control events

        private void btnDismissAll_Click(object sender, EventArgs e)
        {
            if (!CoreCtx.Infos.DismissAll()) return;

            listNotifications.ClearNodes();
            UpdateSerialAndButtons();
            UpdateDetails();
        }

    
        #endregion

        private void listNotifications_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            UpdateDetails();
        }

        /// <summary>
        /// With no focused item the captions are hidden and the texts cleared, and the method
        /// returns before touching the exception popup. The popup text is only replaced when an
        /// exception exists; otherwise the button is disabled and the earlier text stays.
        /// </summary>
        void UpdateDetails()
        {
            var info = GetFocusedInfo();
            labelOccurred.Visible = info != null;
            labelShortInfo.Visible = info != null;
            labelLongInfo.Visible = info != null;
            btnShowException.Visible = info != null;

            lblOccurred.Text = info != null ? FormattingCenter.Date.Format(info.Date) : string.Empty;
            lblShortInfo.Text = info != null ? info.ShortInfo : string.Empty;
            lblLongInfo.Text = info != null ? info.LongInfo : string.Empty;
            if (info == null) return;

            btnShowException.Enabled = info.ExceptionCaught != null;
            if (info.ExceptionCaught != null) labelExceptionInfo.Text = info.ExceptionCaught.GetMultilineDesc();
        }

    }
}
