/*
 * Gives one API over a WinForms CheckBox and a DevExpress CheckEdit, plus a shared Empty instance
 * that holds neither. Each non-empty wrapper comes from an implicit conversion that rejects null,
 * or from FromObject. Text, Enabled, Checked, CheckState and the two change events forward to the
 * held control. NoxaBool and NoxaBoolTri map CheckState to the DbBool and DbBoolWn database types.
 * With Empty, getters return fallbacks, setters and subscriptions do nothing, and only the
 * conversion to Control throws.
 */
using DevExpress.XtraEditors;
using CyroRo.Apps;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Db.Types;
using System;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework.DvExpress
{
    public sealed class CheckBoxWrapper
    {
        readonly CheckBox _winCheckBox;
        readonly CheckEdit _devCheckBox;

        /// Empty instance constructor
        private CheckBoxWrapper() { _winCheckBox = null; _devCheckBox = null; }

        /// primary constructor
        private CheckBoxWrapper(CheckBox winCheckBox) { _winCheckBox = winCheckBox; _devCheckBox = null; }

        /// second constructor
        private CheckBoxWrapper(CheckEdit devCheckBox) { _winCheckBox = null; _devCheckBox = devCheckBox; }

        [NoIntellisense]
        public static implicit operator CheckBoxWrapper(CheckBox winCheckBox)
        {
            if (winCheckBox == null) throw CheckPoint.ParameterIsNull("winCheckBox");
            return new CheckBoxWrapper(winCheckBox);
        }

        [NoIntellisense]
        public static implicit operator CheckBoxWrapper(CheckEdit devCheckBox)
        {
            if (devCheckBox == null) throw CheckPoint.ParameterIsNull("devCheckBox");
            return new CheckBoxWrapper(devCheckBox);
        }

        /// <summary>
        /// FromObject never returns Empty. CheckBox is tried first, then CheckEdit, and any other
        /// type throws with its full type name.
        /// </summary>
        public static CheckBoxWrapper FromObject(object o)
        {
            CheckBox cb = o as CheckBox;
            CheckEdit ceb;

            if (cb != null) return new CheckBoxWrapper(cb);
            if ((ceb = o as CheckEdit) != null) return new CheckBoxWrapper(ceb);
            throw ExceptionFactory.CheckBoxWrapper_FromObject(o.GetFullTypeName());
        }

        /// <summary>
        /// Shared instance whose fields are both null. Writes to it are silently ignored, so it
        /// holds no state and can be shared.
        /// </summary>
        public static readonly CheckBoxWrapper Empty = new CheckBoxWrapper();

        /// <summary>
        /// Empty is the only wrapper with both fields null, so it is the one case that throws here.
        /// Any other wrapper returns its held control.
        /// </summary>
        public static implicit operator Control(CheckBoxWrapper wrapper)
        {
            if (wrapper._devCheckBox == null && wrapper._winCheckBox == null)
                throw ExceptionFactory.CheckBoxWrapper_EmptyToObject();
            return (Control)wrapper._winCheckBox ?? wrapper._devCheckBox;
        }

        public string Text
        {
            get
            {
                if (_winCheckBox != null) return _winCheckBox.Text;
                if (_devCheckBox != null) return _devCheckBox.Text;
                return string.Empty;
            }

            set
            {
                if (_winCheckBox != null) _winCheckBox.Text = value;
                else if (_devCheckBox != null) _devCheckBox.Text = value;
            }
        }

        /// <summary>
        /// Enabled is read-only here. Enabling or disabling must go through the Control obtained by
        /// conversion.
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (_winCheckBox != null) return _winCheckBox.Enabled;
                if (_devCheckBox != null) return _devCheckBox.Enabled;
                return false;
            }
        }

        /// <summary>
        /// Setting Checked on Empty does nothing, and reading it then gives false.
        /// </summary>
        public bool Checked
        {
            get
            {
                if (_winCheckBox != null) return _winCheckBox.Checked;
                if (_devCheckBox != null) return _devCheckBox.Checked;
                return false;
            }

            set
            {
                if (_winCheckBox != null) _winCheckBox.Checked =  value;
                if (_devCheckBox != null) _devCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Only CheckState.Checked maps to true. Unchecked, Indeterminate and Empty, which reads as
        /// Indeterminate, all map to false before the DbBool conversion.
        /// </summary>
        public DbBool NoxaBool => (DbBool)(CheckState == CheckState.Checked);

        /// <summary>
        /// Three-way mapping: Unchecked gives False, Indeterminate gives Null and Checked gives
        /// True. Any other value also gives Null, so Empty reads as Null.
        /// </summary>
        public DbBoolWn NoxaBoolTri
        {
            get
            {
                switch (CheckState)
                {
                    case CheckState.Unchecked: return DbBoolWn.False;
                    case CheckState.Indeterminate: return DbBoolWn.Null;
                    case CheckState.Checked: return DbBoolWn.True;
                    default: return DbBoolWn.Null;
                }
            }

            // The reverse mapping: a null value sets Indeterminate; otherwise ValueNative true
            // sets Checked and false sets Unchecked. On Empty the write is dropped by CheckState's
            // setter.
            set { CheckState = value.IsNull ? CheckState.Indeterminate : (value.ValueNative ? CheckState.Checked : CheckState.Unchecked); }
        }


        /// <summary>
        /// The Indeterminate fallback for Empty is what makes NoxaBoolTri read Null and NoxaBool
        /// read false there.
        /// </summary>
        public CheckState CheckState
        {
            get
            {
                if (_winCheckBox != null) return _winCheckBox.CheckState;
                if (_devCheckBox != null) return _devCheckBox.CheckState;
                return CheckState.Indeterminate;
            }

            set
            {
                if (_winCheckBox != null) _winCheckBox.CheckState = value;
                if (_devCheckBox != null) _devCheckBox.CheckState = value;
            }
        }

        /// <summary>
        /// The handler runs on the underlying control, so sender is that control. Subscribing
        /// through Empty attaches nothing, and the handler never fires.
        /// </summary>
        public event EventHandler CheckStateChanged
        {
            add
            {
                if (_winCheckBox != null) _winCheckBox.CheckStateChanged += value;
                if (_devCheckBox != null) _devCheckBox.CheckStateChanged += value;
            }

            remove
            {
                if (_winCheckBox != null) _winCheckBox.CheckStateChanged -= value;
                if (_devCheckBox != null) _devCheckBox.CheckStateChanged -= value;
            }
        }

        /// <summary>
        /// Same forwarding as CheckStateChanged, so the same sender and Empty rules apply to
        /// Checked changes.
        /// </summary>
        public event EventHandler CheckedChanged
        {
            add
            {
                if (_winCheckBox != null) _winCheckBox.CheckedChanged += value;
                if (_devCheckBox != null) _devCheckBox.CheckedChanged += value;
            }

            remove
            {
                if (_winCheckBox != null) _winCheckBox.CheckedChanged -= value;
                if (_devCheckBox != null) _devCheckBox.CheckedChanged -= value;
            }
        }
    }
}
