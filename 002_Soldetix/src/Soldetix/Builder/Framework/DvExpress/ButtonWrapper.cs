/*
 * Lets callers use a WinForms Button and a DevExpress SimpleButton through one type. Each wrapper
 * holds exactly one of the two controls. Wrappers come from the implicit conversions, which reject
 * null, or from FromObject, which picks the kind at run time. Text, Enabled and Click forward to
 * whichever control is held. The conversion to Control hands that control back to code that needs
 * it directly.
 */
using DevExpress.XtraEditors;
using CyroRo.Apps;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using System;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework.DvExpress
{
    public sealed class ButtonWrapper
    {
        readonly Button winButton;
        readonly SimpleButton devButton;

        private ButtonWrapper(Button winButton) { this.winButton = winButton; devButton = null; }
        private ButtonWrapper(SimpleButton devButton) { winButton = null; this.devButton = devButton; }

        [NoIntellisense]
        public static implicit operator ButtonWrapper(Button winButton)
        {
            if (winButton == null) throw CheckPoint.ParameterIsNull("winButton");
            return new ButtonWrapper(winButton);
        }

        [NoIntellisense]
        public static implicit operator ButtonWrapper(SimpleButton devButton)
        {
            if (devButton == null) throw CheckPoint.ParameterIsNull("devButton");
            return new ButtonWrapper(devButton);
        }

        /// <summary>
        /// Button is tested first, then SimpleButton. Any other type throws through
        /// ExceptionFactory with the object's full type name.
        /// </summary>
        public static ButtonWrapper FromObject(object o)
        {
            Button btn = o as Button;
            SimpleButton sb;

            if (btn != null) return new ButtonWrapper(btn);
            if ((sb = o as SimpleButton) != null) return new ButtonWrapper(sb);
            throw ExceptionFactory.ButtonWrapper_FromObject(o.GetFullTypeName());
        }

        /// <summary>
        /// The cast to Control gives both operands of ?? a common type, and the result is whichever
        /// field is set.
        /// </summary>
        public static implicit operator Control(ButtonWrapper wrapper)
        {
            return (Control)wrapper.winButton ?? wrapper.devButton;
        }

        /// <summary>
        /// The empty-string and false fallbacks in this class are reached only if both fields are
        /// null, and the shown constructors are never called that way.
        /// </summary>
        public string Text
        {
            get
            {
                if (winButton != null) return winButton.Text;
                if (devButton != null) return devButton.Text;
                return string.Empty;
            }

            set
            {
                if (winButton != null) winButton.Text = value;
                else if (devButton != null) devButton.Text = value;
            }
        }

        public bool Enabled
        {
            get
            {
                if (winButton != null) return winButton.Enabled;
                if (devButton != null) return devButton.Enabled;
                return false;
            }

            set
            {
                if (winButton != null) winButton.Enabled = value;
                if (devButton != null) devButton.Enabled = value;
            }
        }

        /// <summary>
        /// Handlers are attached to the underlying control, so the sender they receive is that
        /// control, not this wrapper.
        /// </summary>
        public event EventHandler Click
        {
            add
            {
                if (winButton != null) winButton.Click += value;
                if (devButton != null) devButton.Click += value;
            }

            remove
            {
                if (winButton != null) winButton.Click -= value;
                if (devButton != null) devButton.Click -= value;
            }
        }
    }
}
