using System.Runtime.InteropServices;

namespace Soldetix.Auriga.Bs.Win32.Struct
{
  /// <summary>
  /// The native POINT: a position in pixels.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct POINT
  {
    public int x;
    public int y;
  }
}
