/*
 * Adapts WinForms menu items, WinForms separators and DevExpress bar button items to one
 * interface, so MenuManager's delegates can set state without knowing which control they update.
 * Implicit conversions let a caller pass the control itself wherever a MenuUIProxy is expected.
 * Each conversion wraps the control in a new adapter that forwards property access to it. IsRibbon
 * is false for the WinForms adapters and true for bar items, and delegates use it to choose their
 * rules.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace CyroRo.Apps
{
    public abstract class MenuUIProxy
    {
        public abstract bool Enabled { get; set; }
        public abstract bool Checked { get; set; }
        public abstract bool Visible { get; set; }
        public abstract bool IsRibbon { get; }
        public abstract string Text { get; set; }

        /// <summary>
        /// Each conversion allocates a fresh wrapper, so two conversions of the same control give
        /// distinct proxies over the same underlying control.
        /// </summary>
        public static implicit operator MenuUIProxy(ToolStripMenuItem tsmi)
        {
            return new MenuUIProxyOfToolStripMenuItem(tsmi);
        }

        public static implicit operator MenuUIProxy(ToolStripSeparator tss)
        {
            return new MenuUIProxyOfToolStripSeparator(tss);
        }

        public static implicit operator MenuUIProxy(BarButtonItem bbi)
        {
            return new MenuUIProxyOfBarButtonItem(bbi);
        }

        public class MenuUIProxyOfToolStripMenuItem : MenuUIProxy
        {
            private readonly ToolStripMenuItem _tsmi;

            public MenuUIProxyOfToolStripMenuItem(ToolStripMenuItem tsmi)
            {
                _tsmi = tsmi;
            }

            public override bool Enabled { get { return _tsmi.Enabled; } set { _tsmi.Enabled = value; } }
            public override bool Checked { get { return _tsmi.Checked; } set { _tsmi.Checked = value; } }
            public override bool Visible { get { return _tsmi.Visible; } set { _tsmi.Visible = value; } }
            public override string Text { get { return _tsmi.Text; } set { _tsmi.Text = value; } }
            public override bool IsRibbon
            {
                // WinForms menu items report false, which sends MenuManager delegates to their
                // context-menu rules.
                get { return false; }
            }
        }

        public class MenuUIProxyOfToolStripSeparator : MenuUIProxy
        {
            private readonly ToolStripSeparator _tss;
            public MenuUIProxyOfToolStripSeparator(ToolStripSeparator tss)
            {
                _tss = tss;
            }

            public override bool Enabled
            {
                get { return _tss.Enabled; }
                set { _tss.Enabled = value; }
            }

            public override bool Visible
            {
                get { return _tss.Visible; }
                set { _tss.Visible = value; }
            }

            public override bool Checked
            {
                // A separator supports neither Checked nor Text, so a delegate that sets either of
                // them cannot be used with a separator.
                get { throw ExceptionFactory.MenuManager_ProxyProperty(_tss.GetType(), "Checked"); }
                set { throw ExceptionFactory.MenuManager_ProxyProperty(_tss.GetType(), "Checked"); }
            }

            public override string Text
            {
                get { throw ExceptionFactory.MenuManager_ProxyProperty(_tss.GetType(), "Text"); }
                set { throw ExceptionFactory.MenuManager_ProxyProperty(_tss.GetType(), "Text"); }
            }

            public override bool IsRibbon
            {
                get { return false; }
            }
        }

        public sealed class MenuUIProxyOfBarButtonItem : MenuUIProxy
        {
            private readonly BarButtonItem _bbi;
            public MenuUIProxyOfBarButtonItem(BarButtonItem bbi)
            {
                _bbi = bbi;
            }

            public override bool Enabled
            {
                get { return _bbi.Enabled; }
                set { _bbi.Enabled = value; }
            }

            public override bool Checked
            {
                // Checked maps to the button's Down state. The setter throws when CanDown is
                // false, so a checkable command needs a button that can be pressed down.
                get { return _bbi.Down; }
                set
                {
                    if (!_bbi.CanDown)
                        throw ExceptionFactory.MenuManager_ProxyPropertyCond(_bbi.GetType(), "Checked");
                    _bbi.Down = value;
                }
            }
            
            public override bool Visible
            {
                // Any visibility other than Always reads as hidden, and setting Visible to false
                // uses Never.
                get { return _bbi.Visibility == BarItemVisibility.Always; }
                set { _bbi.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
            }

            public override string Text
            {
                get { return _bbi.Caption; }
                set { _bbi.Caption = value; }
            }

            public override bool IsRibbon
            {
                // Returning true makes delegates apply their ribbon rules, such as staying visible
                // when several work items are selected.
                get { return true; }
            }
        }
    }
}
