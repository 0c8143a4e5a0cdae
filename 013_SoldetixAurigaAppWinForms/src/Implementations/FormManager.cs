/*
 * Holds the application's main form and answers window queries about it through IFormManager. The
 * form can be set only while none is held; its Disposed handler clears the field, so a replacement
 * may follow disposal. Dialog queries scan the thread's windows and count both modal WinForms
 * forms and native dialogs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Soldetix.Auriga.App.WinForms.WinTools;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Win32;
using Soldetix.Auriga.Bs.Win32.Library;

namespace Soldetix.Auriga.App.WinForms.Implementations {
  internal sealed class FormManager : IFormManager {
    private Form _form;
    public Form Form {
      get { return _form; }
      set {
        if(value == null)
          throw Exceptions.FormManagerNullForm();

        if(_form != null)
          throw Exceptions.FormManagerResettingForm();

        _form = value;
        _form.Disposed += (sender, args) => _form = null;
      } // set
    } // Form

    [ExcludeFromCodeCoverage]
    WaitCursor IFormManager.GetWaitCursor() => WaitCursor.MakeInstance(_form);

    [ExcludeFromCodeCoverage]
    bool IFormManager.IsDialogLocked() => ! LibUser32.EnumThreadWindows(IsNonDialogWindow);

    [ExcludeFromCodeCoverage]
    IWin32Window IFormManager.GetDialogBoxParent() {
      var proc = new Win32Enumerator();

      var hWnd = proc.FindFirstClassicDialogBox();
      if(hWnd != IntPtr.Zero)
        return new Win32Window(hWnd);

      var form = proc.FindFirstModalForm();
      if( form != null )
        return form;

      return _form != null && _form.Visible? _form: null;
    } // GetDialogBoxParent

    [ExcludeFromCodeCoverage]
    private static bool IsNonDialogWindow(IntPtr hWnd, IntPtr lParam) {
      var otherForm = Control.FromHandle(hWnd) as Form;

      return !(otherForm != null && otherForm.Modal) && !Win32Wrapper.IsDialog(hWnd);
    } // IsNonDialogWindow
  } // FormManager
}
