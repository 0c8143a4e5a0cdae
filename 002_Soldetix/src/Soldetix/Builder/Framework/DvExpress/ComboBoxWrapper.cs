/*
 * Gives one API over a WinForms ComboBox and a DevExpress ComboBoxEdit. Each instance wraps
 * exactly one of them and is created only through the implicit conversions, which reject null.
 * Item operations go to ComboBox.Items or to the editor's Properties.Items. Selection, text,
 * sorting, enabled state and SelectedIndexChanged forward to the held control. Unlike the check
 * box wrapper, there is no FromObject and no Empty instance.
 */
using DevExpress.XtraEditors;
using Soldetix.Auriga.Bs.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework.DvExpress
{
    public sealed class ComboBoxWrapper
    {
        readonly ComboBox winComboBox;
        readonly ComboBoxEdit devComboBox;

        private ComboBoxWrapper(ComboBox winComboBox) { this.winComboBox = winComboBox; devComboBox = null; }

        private ComboBoxWrapper(ComboBoxEdit devComboBox) { winComboBox = null; this.devComboBox = devComboBox; }

        [NoIntellisense]
        public static implicit operator ComboBoxWrapper(ComboBox winComboBox)
        {
            if (winComboBox == null) throw CheckPoint.ParameterIsNull("winComboBox");
            return new ComboBoxWrapper(winComboBox);
        }

        [NoIntellisense]
        public static implicit operator ComboBoxWrapper(ComboBoxEdit devComboBox)
        {
            if (devComboBox == null) throw CheckPoint.ParameterIsNull("devComboBox");
            return new ComboBoxWrapper(devComboBox);
        }

        [NoIntellisense]
        public static implicit operator Control(ComboBoxWrapper wrapper)
        {
            return (Control)wrapper.winComboBox ?? wrapper.devComboBox;
        }

        /// <summary>
        /// The fallback values in this class apply only when both fields are null, which the two
        /// conversions never produce.
        /// </summary>
        public int SelectedIndex
        {
            get {
                if (winComboBox != null) return winComboBox.SelectedIndex;
                if (devComboBox != null) return devComboBox.SelectedIndex;
                return 0;
            }

            set { if (winComboBox != null) winComboBox.SelectedIndex = value;
                else if (devComboBox != null) devComboBox.SelectedIndex = value;
            }
        }

        public bool Enabled
        {
            get { return winComboBox != null ? winComboBox.Enabled : devComboBox != null && devComboBox.Enabled; }
            set { if (winComboBox != null) winComboBox.Enabled = value; else if (devComboBox != null) devComboBox.Enabled = value; }
        }

        /// <summary>
        /// No range check is done here, so a bad index behaves however the underlying item
        /// collection handles it.
        /// </summary>
        public object this[int index]
        {
            get
            {
                if (winComboBox != null) return winComboBox.Items[index];
                if (devComboBox != null) return devComboBox.Properties.Items[index];
                return null;
            }
        }

        /// <summary>
        /// Read-only. Its unreachable fallback is a boxed integer 0 rather than null.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                if (winComboBox != null) return winComboBox.SelectedItem;
                if (devComboBox != null) return devComboBox.SelectedItem;
                return 0;
            }
        }

        public bool Sorted
        {
            get
            {
                if (winComboBox != null) return winComboBox.Sorted;
                if (devComboBox != null) return devComboBox.Properties.Sorted;
                return false;
            }

            set
            {
                if (winComboBox != null) winComboBox.Sorted = value;
                else if (devComboBox != null) devComboBox.Properties.Sorted = value;
            }
        }

        public int Count
        {
            get
            {
                if (winComboBox != null) return winComboBox.Items.Count;
                if (devComboBox != null) return devComboBox.Properties.Items.Count;
                return 0;
            }
        }


        /// <summary>
        /// Both branches stay tied to the live collection rather than a snapshot. Copy the result,
        /// for example with ToList, before calling Add or Insert inside a loop over it.
        /// </summary>
        public IEnumerable<object> Items
        {
            get
            {
                if (winComboBox != null) return winComboBox.Items.Cast<object>();
                if (devComboBox != null) return devComboBox.Properties.Items.Cast<object>();
                return new object[0];
            }
        }

        /// <summary>
        /// Null items are rejected before they reach either collection.
        /// </summary>
        public void Add(object item)
        {
            if (item == null) throw CheckPoint.ParameterIsNull("item");
            if (winComboBox != null) winComboBox.Items.Add(item);
            else if (devComboBox != null) devComboBox.Properties.Items.Add(item);
        }

        /// <summary>
        /// atIndex is passed on unchecked, so its valid range is whatever the underlying
        /// collection's Insert accepts.
        /// </summary>
        public void Insert(int atIndex, object item)
        {
            if (item == null) throw CheckPoint.ParameterIsNull("item");
            if (winComboBox != null) winComboBox.Items.Insert(atIndex, item);
            else if (devComboBox != null) devComboBox.Properties.Items.Insert(atIndex, item);
        }

        public string Text
        {
            get
            {
                if (winComboBox != null) return winComboBox.Text;
                return devComboBox != null ? devComboBox.Text : string.Empty;
            }

            set
            {
                if (winComboBox != null) winComboBox.Text = value;
                else if (devComboBox != null) devComboBox.Text = value;
            }
        }

        /// <summary>
        /// Handlers attach to the underlying control, so sender is that control rather than the
        /// wrapper.
        /// </summary>
        public event EventHandler SelectedIndexChanged
        {
            add
            {
                if (winComboBox != null) winComboBox.SelectedIndexChanged += value;
                if (devComboBox != null) devComboBox.SelectedIndexChanged += value;
            }

            remove
            {
                if (winComboBox != null) winComboBox.SelectedIndexChanged -= value;
                if (devComboBox != null) devComboBox.SelectedIndexChanged -= value;
            }
        }
    }
}
