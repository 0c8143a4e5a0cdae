/*
 * The two phases of a thumbnail bitmap request: request and dispose.
 */
namespace Soldetix.Auriga.App.WinForms.Taskbar
{
    public enum ThumbnailBitmapRequestPhase
    {
        Request,
        Dispose
    }
}
