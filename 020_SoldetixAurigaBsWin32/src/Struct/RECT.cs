using System.Runtime.InteropServices;

namespace Soldetix.Auriga.Bs.Win32.Struct
{
  /// <summary>
  /// The native RECT: edges of a rectangle in pixels.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct RECT
  {
    public int left;
    public int top;
    public int right;
    public int bottom;
  }
}
