using System;
using System.Drawing;

namespace Soldetix.Auriga.App.WinForms.Taskbar
{
    /// <summary>
    /// A request for the bitmap of a taskbar thumbnail or live preview: in the Request phase the
    /// handler sets Bitmap of the given size; in the Dispose phase it gets it back to free it.
    /// </summary>
    public sealed class ThumbnailBitmapRequestEventArgs : EventArgs
    {
        internal ThumbnailBitmapRequestEventArgs(ThumbnailBitmapRequestPhase phase, int width, int height, Bitmap bitmap)
        {
            Phase = phase;
            Width = width;
            Height = height;
            Bitmap = bitmap;
        }

        public ThumbnailBitmapRequestPhase Phase { get; }

        public int Width { get; }

        public int Height { get; }

        public Bitmap Bitmap { get; set; }
    }
}
