using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Library;

namespace Soldetix.Auriga.App.WinForms.Taskbar
{
    /// <summary>
    /// The taskbar of Windows 7 and later for one window: the toolbar of up to seven buttons in its
    /// thumbnail, and the bitmaps of its thumbnail and live preview, drawn by the BitmapRequest
    /// handler. Disposes itself when the window is destroyed.
    /// </summary>
    public sealed class Taskbar7 : DisposableOfManaged
    {
        /// <summary>
        /// Listens to the window's messages before the window itself.
        /// </summary>
        private sealed class WindowHook : NativeWindow
        {
            private readonly Taskbar7 _taskbar;

            internal WindowHook(Taskbar7 taskbar, IntPtr handle)
            {
                _taskbar = taskbar;
                AssignHandle(handle);
            }

            protected override void WndProc(ref Message m)
            {
                if (!_taskbar.HandleMessage(ref m))
                    base.WndProc(ref m);
            }

            protected override void OnHandleChange()
            {
                base.OnHandleChange();
                // The handle is released when the window is destroyed.
                if (Handle == IntPtr.Zero)
                    _taskbar.OnDestroyed();
            }
        }

        private const int MaxNumOfButtons = 7;
        /// <summary>
        /// The notification code in the high word of WM_COMMAND when a thumbnail button is clicked.
        /// </summary>
        private const int THBN_CLICKED = 0x1800;
        private const int PreviewRefreshMillisecs = 1000;

        private readonly IntPtr _handle;
        private readonly int _taskbarButtonCreatedMessage;
        private LibShell32.ITaskbarList3 _taskbarList;
        private WindowHook _hook;
        private ThumbnailButton[] _buttons;
        private Timer _previewRefresh;

        public static bool IsSupported => WindowsFamilyProvider.Instance.Family >= WindowsFamily.Windows7;

        public event EventHandler Destroyed;

        public event EventHandler<ThumbnailBitmapRequestEventArgs> BitmapRequest;

        public bool PreviewsEnabled { get; private set; }

        /// <summary>
        /// Null if the shell gives no taskbar list.
        /// </summary>
        public static Taskbar7 MakeInstance(IntPtr formHandle)
        {
            if (!IsSupported)
                throw Exceptions.TaskbarNotSupported();

            var taskbarList = LibShell32.CreateTaskbarList();
            return taskbarList == null ? null : new Taskbar7(formHandle, taskbarList);
        }

        private Taskbar7(IntPtr handle, LibShell32.ITaskbarList3 taskbarList)
        {
            _handle = handle;
            _taskbarList = taskbarList;
            // Sent when the window's taskbar button is made, also again after Explorer restarts.
            _taskbarButtonCreatedMessage = LibUser32.RegisterWindowMessage("TaskbarButtonCreated");
            _hook = new WindowHook(this, handle);
        }

        /// <summary>
        /// The buttons get their ids here, in the order given; their later changes are sent on.
        /// </summary>
        public void AddButtons(params ThumbnailButton[] buttons)
        {
            ThrowIfDisposed();

            if (buttons == null)
                throw CheckPoint.ParameterIsNull(nameof(buttons));

            if (_buttons != null)
                throw Exceptions.TaskbarButtonsAlreadyAdded();

            if (buttons.Length > MaxNumOfButtons)
                throw Exceptions.TaskbarMaxNumOfButtons(MaxNumOfButtons);

            if (buttons.Any(button => button.Id != 0))
                throw Exceptions.TaskbarButtonReadded();

            for (var i = 0; i < buttons.Length; i++)
            {
                buttons[i].Id = (uint) (i + 1);
                buttons[i].Updated += Button_Updated;
            }

            _buttons = buttons;
            // Fails while the taskbar button does not exist yet; then TaskbarButtonCreated adds them.
            SendButtons();
        }

        public void EnablePreviews(bool enable)
        {
            ThrowIfDisposed();

            LibDwmApi.SetWindowAttribute(_handle, DWM_ATTRIBUTE.FORCE_ICONIC_REPRESENTATION, enable);
            LibDwmApi.SetWindowAttribute(_handle, DWM_ATTRIBUTE.HAS_ICONIC_BITMAP, enable);
            PreviewsEnabled = enable;

            if (!enable)
                EnablePreviewRefresh(false);
        }

        public void InvalidatePreview()
        {
            ThrowIfDisposed();

            LibDwmApi.InvalidateIconicBitmaps(_handle);
        }

        /// <summary>
        /// While enabled the previews are asked for again every second.
        /// </summary>
        public void EnablePreviewRefresh(bool enable)
        {
            ThrowIfDisposed();

            if (enable && _previewRefresh == null)
            {
                _previewRefresh = new Timer { Interval = PreviewRefreshMillisecs };
                _previewRefresh.Tick += (sender, args) => InvalidatePreview();
                _previewRefresh.Start();
            }
            else if (!enable)
                Disposer.Dispose(ref _previewRefresh);
        }

        protected override void DisposeManaged()
        {
            Disposer.Dispose(ref _previewRefresh);

            if (_buttons != null)
                foreach (var button in _buttons)
                    button.Updated -= Button_Updated;

            _hook?.ReleaseHandle();
            _hook = null;
            Marshal.ReleaseComObject(_taskbarList);
            _taskbarList = null;
            base.DisposeManaged();
        }

        private void SendButtons()
            => _taskbarList.ThumbBarAddButtons(_handle, (uint) _buttons.Length, _buttons.Select(button => button.GetNative()).ToArray());

        private void Button_Updated(object sender, EventArgs e)
            => _taskbarList.ThumbBarUpdateButtons(_handle, 1, new[] { ((ThumbnailButton) sender).GetNative() });

        private bool HandleMessage(ref Message m)
        {
            if (m.Msg == _taskbarButtonCreatedMessage)
            {
                if (_buttons != null)
                    SendButtons();
                return false;
            }

            switch ((WMMESSAGE) m.Msg)
            {
                case WMMESSAGE.COMMAND when m.WParam.HiWord() == THBN_CLICKED:
                    var id = m.WParam.LoWord();
                    _buttons?.FirstOrDefault(button => button.Id == id)?.FireClicked(_handle);
                    return true;

                case WMMESSAGE.DWMSENDICONICTHUMBNAIL:
                    // The largest size the thumbnail may have: width in the high word, height in the low.
                    SendBitmap(m.LParam.HiWord(), m.LParam.LoWord(), LibDwmApi.SetIconicThumbnail);
                    return true;

                case WMMESSAGE.DWMSENDICONICLIVEPREVIEWBITMAP:
                    var size = Control.FromHandle(_handle).Size;
                    SendBitmap(size.Width, size.Height, LibDwmApi.SetIconicLivePreviewBitmap);
                    return true;
            }

            return false;
        }

        private void SendBitmap(int width, int height, Action<IntPtr, IntPtr> setBitmap)
        {
            var request = new ThumbnailBitmapRequestEventArgs(ThumbnailBitmapRequestPhase.Request, width, height, null);
            BitmapRequest?.Invoke(this, request);

            if (request.Bitmap != null)
            {
                var hBitmap = request.Bitmap.GetHbitmap(Color.Black);
                try
                {
                    setBitmap(_handle, hBitmap);
                }
                finally
                {
                    LibGdi32.DeleteObject(hBitmap);
                }
            }

            BitmapRequest?.Invoke(this, new ThumbnailBitmapRequestEventArgs(ThumbnailBitmapRequestPhase.Dispose, width, height, request.Bitmap));
        }

        private void OnDestroyed()
        {
            _hook = null;
            Destroyed?.Invoke(this, EventArgs.Empty);
            Dispose();
        }
    }
}
