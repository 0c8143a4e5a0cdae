using System;
using System.Windows.Forms;
using Soldetix.Auriga.App.WinForms.WinTools;

namespace Soldetix.Auriga.App.WinForms
{
    public interface IFormManager
    {
        /// <summary>
        /// This property gets refered from various modules, so it must be stored in some global location.
        /// </summary>
        Form Form { get; set; }


        /// <summary>
        /// Get a new instance of wait cursor.
        /// If the last instance of the wait cursor is disposed then the cursor is returned back.
        /// </summary>
        /// <returns>Wait cursor instance</returns>
        WaitCursor GetWaitCursor();


        /// <summary>
        /// Important for showing a dialog box:
        /// There're various reasons why the form is null:
        /// Before the app startup
        /// While the form is disposed
        /// While the form is waiting
        /// 
        /// If the form is null then the currently active form should be returned.
        /// Why? Because setting MessageBox.Show(null, "Error description", "Caption")) 
        /// Drawbacks:
        /// Doesn't blinks the active form when the MessageBox.Show(null...) is invoked
        /// Multiple dialogs can be shown at the same time.
        /// </summary>
        IWin32Window GetDialogBoxParent();
        /// <summary>
        /// True while a dialog is shown, so callers should not open another one.
        /// </summary>
        Boolean IsDialogLocked();
    }
}
