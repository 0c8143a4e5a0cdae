/*
 * Gives one interface to either a WinForms TextBox or a DevExpress TextEdit, so callers can read
 * and write text, check Enabled and subscribe to TextChanged without knowing which kind they hold.
 * Exactly one of the two fields is set, chosen by the implicit conversions or by FromObject, and
 * every member forwards to whichever is set. The wrapper keeps no state of its own beyond that
 * reference, and it converts back to Control when a control argument is needed.
 */
using DevExpress.XtraEditors;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using System;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework.DvExpress
{
    public sealed class TextBoxWrapper
    {
        readonly TextBox winTextBox;
        readonly TextEdit devTextBox;
        /// <summary>
        /// Null is rejected here so a wrapper never ends up holding neither control.
        /// </summary>
        public static implicit operator TextBoxWrapper(TextBox winTextBox)
        {
            if (winTextBox == null)
            {
                throw CheckPoint.ParameterIsNull("winTextBox");
            }
            return new TextBoxWrapper(winTextBox);
        }

        public static implicit operator TextBoxWrapper(TextEdit devTextBox)
        {
            if (devTextBox == null)
            {
                throw CheckPoint.ParameterIsNull("devTextBox");
            }
            return new TextBoxWrapper(devTextBox);
        }

        private TextBoxWrapper(TextBox winTextBox)
        {
            this.winTextBox = winTextBox;
            devTextBox = null;
        }

        private TextBoxWrapper(TextEdit devTextBox)
        {
            this.winTextBox = null;
            this.devTextBox = devTextBox;
        }

        public static TextBoxWrapper FromObject(object o)
        {
            // Dispatch is by runtime type; anything other than these two types throws with the
            // object's full type name.
            if (o is TextBox winTextBox)
            {
                return new TextBoxWrapper(winTextBox);
            }
            if (o is TextEdit devTextEdit)
            {
                return new TextBoxWrapper(devTextEdit);
            }
            throw CyroRo.Apps.ExceptionFactory.TextBoxWrapper_FromObject(o.GetFullTypeName());
        }

        /// <summary>
        /// Converts <code>TextBoxWrapper</code> to <code>Control</code>, that is, lets you use <code>TextBoxWrapper</code>
        /// as a <code>Control</code> argument if need be.
        /// </summary>
        public static implicit operator Control(TextBoxWrapper wrapper)
        {
            // Yields the wrapped control whichever kind it is; the cast to Control gives both
            // sides of ?? a common type.
            return wrapper.winTextBox ?? (Control)wrapper.devTextBox;
        }

        public string Text
        {
            get
            {
                if (winTextBox != null)
                {
                    return winTextBox.Text;
                }
                if (devTextBox != null)
                {
                    return devTextBox.Text;
                }
                // Fallback when neither control is set; every path that creates a wrapper sets
                // one, so it is not reached through them.
                return String.Empty;
            }
            set
            {
                if (winTextBox != null)
                {
                    winTextBox.Text = value;
                    return;
                }
                if (devTextBox != null)
                {
                    devTextBox.Text = value;
                }
            }
        }

        public bool Enabled
        {
            get
            {
                if (winTextBox != null)
                {
                    return winTextBox.Enabled;
                }
                if (devTextBox != null)
                {
                    return devTextBox.Enabled;
                }
                return false;
            }
        }

        /// <summary>
        /// Handlers are attached to the wrapped control itself, so a handler added through one
        /// wrapper can be removed through another wrapper around the same control.
        /// </summary>
        public event EventHandler TextChanged
        {
            add
            {
                if (winTextBox != null)
                {
                    winTextBox.TextChanged += value;
                }
                if (devTextBox != null)
                {
                    devTextBox.TextChanged += value;
                }
            }
            remove
            {
                if (winTextBox != null)
                {
                    winTextBox.TextChanged -= value;
                }
                if (devTextBox != null)
                {
                    devTextBox.TextChanged -= value;
                }
            }
        }
    }
}
