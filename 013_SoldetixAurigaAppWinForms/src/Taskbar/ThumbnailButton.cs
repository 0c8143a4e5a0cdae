/*
 * Combines an icon, a tooltip and a set of boolean flags into one button, and converts them into a
 * native THUMBBUTTON value through GetNative. Each flag setter raises Updated only when its value
 * actually changes, which tells listeners that the native value would now differ. Id starts at 0
 * and can only be assigned internally. FireClicked is the internal entry point that raises Clicked
 * with the window handle passed in. The icon and tooltip are fixed at construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Struct;

namespace Soldetix.Auriga.App.WinForms.Taskbar
{
    [ExcludeFromCodeCoverage]
    public sealed class ThumbnailButton
    {
        public uint Id { get; internal set; }

        private readonly string _tooltip;
        private readonly Icon _icon;
        /// <summary>
        /// Buttons start enabled, and every other flag starts false.
        /// </summary>
        private bool _fgEnabled = true;
        private bool _fgDismissOnClick;
        private bool _fgHidden;
        private bool _fgNoBackgroud;
        private bool _fgNonInteractive;

        public event EventHandler<ThumbnailButtonClickedEventArgs> Clicked;
        public event EventHandler<EventArgs> Updated;

        public ThumbnailButton(Icon icon)
            : this(icon, string.Empty)
        { }

        public ThumbnailButton(Icon icon, string tooltip)
        {
            // Both the icon and its handle are checked because GetNative passes the handle
            // straight through as Icon, so a zero handle is rejected here.
            if (icon == null)
                throw CheckPoint.ParameterIsNull("icon");
            if (icon.Handle == IntPtr.Zero)
                throw CheckPoint.ParameterOtherIsNull("icon");

            this.Id = 0;
            this._icon = icon;

            this._tooltip = tooltip.Norm();
        }

        internal void FireClicked(IntPtr windowHandle)
        {
            // Copying the delegate to a local means that a handler removed between the null check
            // and the call cannot cause a null invocation.
            var t = Clicked;
            if (t != null)
                t(this, new ThumbnailButtonClickedEventArgs(windowHandle));
        }

        private void OnUpdated()
        {
            var uh = Updated;

            if (uh != null)
                uh(this, EventArgs.Empty);
        }

        public bool Enabled
        {
            get { return this._fgEnabled; }
            set
            {
                // Assigning the current value returns early, so Updated fires only on a real
                // change. Every flag setter below uses the same guard.
                if (this._fgEnabled == value)
                    return;

                this._fgEnabled = value;
                OnUpdated();
            }
        }

        public bool FlagNoBackground
        {
            get { return _fgNoBackgroud; }
            set
            {
                if (_fgNoBackgroud == value)
                    return;

                _fgNoBackgroud = value;
                OnUpdated();
            }
        }

        public bool FlagNonInteractive
        {
            get { return _fgNonInteractive; }
            set
            {
                if (_fgNonInteractive == value)
                    return;

                _fgNonInteractive = value;
                OnUpdated();
            }
        }

        public bool FlagDismissOnClick
        {
            get { return _fgDismissOnClick; }
            set
            {
                if (_fgDismissOnClick == value)
                    return;

                _fgDismissOnClick = value;
                OnUpdated();
            }
        }

        public bool FlagHidden
        {
            get { return _fgHidden; }
            set
            {
                if (_fgHidden == value)
                    return;

                _fgHidden = value;
                OnUpdated();
            }
        }

        internal THUMBBUTTON GetNative()
        {
            var tb = new THUMBBUTTON();

            tb.Id = this.Id;
            tb.Icon = this._icon.Handle;
            tb.Bitmap = 0;

            // Either Enabled or Disabled is chosen as the base flag, and the optional flags are
            // OR'd onto it further down.
            switch (this.Enabled)
            {
                case true:
                    tb.Flags = THUMBBUTTON_FLAG.Enabled;
                    break;
                case false:
                    tb.Flags = THUMBBUTTON_FLAG.Disabled;
                    break;
            }

            // Flags and Icon are always marked valid, and Tooltip is added only when _tooltip is
            // not empty. For example, an enabled button with tooltip "Play" and DismissOnClick set
            // gives Flags = Enabled | DismissOnClick and Mask = Flags | Icon | Tooltip.
            tb.Mask = THUMBBUTTON_MASK.Flags | THUMBBUTTON_MASK.Icon;
            tb.Tip = this._tooltip;

            if (this._tooltip != string.Empty) tb.Mask |= THUMBBUTTON_MASK.Tooltip;
            if (this._fgDismissOnClick) tb.Flags |= THUMBBUTTON_FLAG.DismissOnClick;
            if (this._fgNoBackgroud) tb.Flags |= THUMBBUTTON_FLAG.NoBackground;
            if (this._fgNonInteractive) tb.Flags |= THUMBBUTTON_FLAG.NonInteractive;
            if (this._fgHidden) tb.Flags |= THUMBBUTTON_FLAG.Hidden;

            return tb;
        }
    }
}
