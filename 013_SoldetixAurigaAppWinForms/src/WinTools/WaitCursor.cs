using System;
using System.Windows.Forms;

namespace Soldetix.Auriga.App.WinForms.WinTools
{
    /// <summary>
    /// The wait cursor, counted: the first instance shows it and disposing the last one shows the
    /// normal cursor again, so nested operations can each hold one.
    /// </summary>
    public sealed class WaitCursor : IDisposable
    {
        private static int _instances;
        private static Form _form;
        private bool _disposed;

        private WaitCursor()
        {
        }

        /// <summary>
        /// The form, if any, keeps the wait cursor over its windows until the last instance is
        /// disposed.
        /// </summary>
        public static WaitCursor MakeInstance(Form form)
        {
            if (_instances++ == 0)
            {
                _form = form;
                if (_form != null)
                    _form.UseWaitCursor = true;
                Cursor.Current = Cursors.WaitCursor;
            }

            return new WaitCursor();
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            if (--_instances > 0)
                return;

            if (_form != null)
                _form.UseWaitCursor = false;
            _form = null;
            Cursor.Current = Cursors.Default;
        }
    }
}
