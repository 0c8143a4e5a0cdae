using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using CyroRo.Apps;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools.Extensions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework.DvExpress
{
    /// <summary>
    /// Списковое представление со столбцами.
    /// Реализует проброс событий удаления и открытия записи, выравнивает размеры колонок.
    /// </summary>

    public class ReportListView : TreeList
    {
        /// <summary>
        /// A proportional column never gets narrower than this, even when little width is left.
        /// </summary>
        const int MinColumnWidth = 45;
        /// <summary>
        /// Width kept free on the right, for example for the vertical scroll bar, when sharing out
        /// proportional space.
        /// </summary>
        const int RightScrollMargin = 40;

        /// <summary>
        /// Raised on a left double click inside a record and on Enter.
        /// </summary>
        public event EventHandler<OpenRecordEventArgs> OpenRecord;
        /// <summary>
        /// Raised on the Delete key. The key is marked handled, but the base handler still runs.
        /// </summary>
        public event EventHandler DeleteRecord;

        protected void OnOpenRecord(OpenRecordSource source) { if (OpenRecord != null) OpenRecord(this, new OpenRecordEventArgs(source)); }
        protected void OnDeleteRecord() { if (DeleteRecord != null) DeleteRecord(this, EventArgs.Empty); }

        /// <summary>
        /// Создаём новый экземпляр представления.
        /// </summary>
        public ReportListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds a root-level node and uses the same image whether or not it is selected; -1 means
        /// no image.
        /// </summary>
        internal TreeListNode AppendNode(object[] columnValues, object tag = null, int imageIndex = -1)
        {
            var newNode = base.AppendNode(columnValues, (TreeListNode)null, tag);
            newNode.SelectImageIndex = newNode.ImageIndex = imageIndex;
            return newNode;
        }

        /// <summary>
        /// Writes values by position into columns 0..Length-1. A longer array than there are
        /// columns fails in SetValue, and a shorter one leaves the remaining columns as they were.
        /// </summary>
        internal void UpdateNode(TreeListNode node, object[] columnValues, int imageIndex)
        {
            if (node == null) throw CheckPoint.ParameterIsNull("node");
            if (columnValues == null) throw CheckPoint.ParameterIsNull("columnValues");
            for (int i = 0; i < columnValues.Length; i++)
            {
                node.SetValue(i, columnValues[i]);
            }
            node.SelectImageIndex = node.ImageIndex = imageIndex;
        }

        /// <summary>
        /// Call base.EndInit() at the end.
        /// </summary>
        public override void EndInit()
        {
            // Fixed column options are applied before the base EndInit, so the designer's columns
            // are already set up when initialisation completes.
            foreach (TreeListColumn column in Columns) SetBasicProps(column);

            base.EndInit();
        }

        /// <summary>
        /// Когда кликнули дважды, проверяем куда и генерируем событие.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Only a plain left double click on a row area opens a record; clicks with modifier
            // keys, or on headers and empty space, are ignored.
            if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.None && ClickedInRecord(e.Location)) OnOpenRecord(OpenRecordSource.DoubleClick);
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Counts row preview, cell, row and select image hits as a click on a record.
        /// </summary>
        private bool ClickedInRecord(Point mousePosition)
        {
            switch (CalcHitInfo(mousePosition).HitInfoType)
            {
                case HitInfoType.RowPreview:
                case HitInfoType.Cell:
                case HitInfoType.Row:
                case HitInfoType.SelectImage:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// При удалении клавишей DELETE генерируем соответствующее событие.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Handled is set before raising the event, so base processing sees the key as
                // handled.
                e.Handled = true;
                OnDeleteRecord();
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// При нажатии ENTER откроем запись.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // '\r' is the character sent for the Enter key.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                OnOpenRecord(OpenRecordSource.Enter);
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Устанавливаем базовый набор свойств для созданной колонки.
        /// </summary>
        private static void SetBasicProps(TreeListColumn column)
        {
            // Columns cannot be focused, moved, resized or sorted by the user, so widths stay
            // under SetColumnWidths' control.
            column.OptionsColumn.AllowFocus = false;
            column.OptionsColumn.AllowMove = false;
            column.OptionsColumn.AllowSize = false;
            column.OptionsColumn.AllowSort = false;
            column.OptionsColumn.FixedWidth = true;
            column.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            // A '|' in a caption becomes a line break, and the header wraps to show it.
            column.Caption = column.Caption.Replace("|", Environment.NewLine);
        }

        /// <summary>
        /// Positive entries are fixed widths in pixels; negative entries are proportional weights.
        /// </summary>
        int[] autoWidths;
        int autoConstants;
        int autoVariables;

        /// <summary>
        /// Включить автоматическое выравнивание ширины столбцов.
        /// </summary>
        /// <param name="pAutoWidths">Массив, каждый элемент которого содержит ширину соответствующей колонки. 
        /// Положительные числа уже обозначают количество пикселей, задающих фиксированную ширину столбца. 
        /// Отрицательные числа означают части доступной ширины, которая полностью доступна ListView.</param>
        public void SetColumnWidths(int[] pAutoWidths)
        {
            // Null or an empty array turns automatic sizing off and leaves current widths as they
            // are.
            if (pAutoWidths == null || pAutoWidths.Length == 0)
            {
                autoWidths = null;
                return;
            }

            // The array must hold one entry per column.
            if (pAutoWidths.Length != Columns.Count) throw ExceptionFactory.ReportListView_InvColumnNum(Columns.Count, pAutoWidths.Length);

            autoConstants = 0;
            autoVariables = 0;

            // The caller's array is kept by reference, so changing it later changes later resizes.
            autoWidths = pAutoWidths;
            autoWidths.ForEachElement(w =>
            {
                // Zero counts as a proportional weight of 0, so that column falls back to
                // MinColumnWidth.
                if (w > 0) autoConstants += w; else autoVariables += -w;
            });

            ManageColumnWidths();
        }

        /// <summary>
        /// При изменении размеров окна надо подстроить ширину столбцов.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Widths are recalculated only while automatic sizing is on.
            if (autoWidths != null) ManageColumnWidths();
            base.OnSizeChanged(e);
        }

        private void ManageColumnWidths()
        {
            // Example: width 500, margin 40 and fixed 100 give varSpace 360. Weights -1 and -2
            // (autoVariables 3) then give 120 and 240 pixels.
            int varSpace = Size.Width - RightScrollMargin - autoConstants;

            for (int i = 0; i < autoWidths.Length; i++)
            {
                bool isConst = autoWidths[i] > 0;

                // When no space is left, proportional columns get MinColumnWidth. Integer division
                // rounds each share down.
                var w = isConst
                    ? autoWidths[i]
                    : Math.Max(varSpace > 0 && autoVariables > 0 ? -autoWidths[i] * varSpace / autoVariables : 0, MinColumnWidth);

                // Width is assigned only when it differs, to avoid needless relayout.
                if (Columns[i].Width != w) Columns[i].Width = w;
            }
        }
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when disposing explicitly.
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            BeginInit();
            SuspendLayout();

            LookAndFeel.UseDefaultLookAndFeel = false;
            OptionsBehavior.Editable = false;
            OptionsLayout.AddNewColumns = false;
            OptionsMenu.EnableColumnMenu = false;
            OptionsMenu.EnableFooterMenu = false;
            OptionsMenu.ShowAutoFilterRowItem = false;
            OptionsView.ShowRoot = false;
            EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
