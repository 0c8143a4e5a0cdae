/*
 * Immutable wrapper over the Win32 RECT, with explicit conversions in both directions and methods
 * that return moved copies. Width and height are computed from the edges, not stored.
 */
using Soldetix.Auriga.Bs.Win32.Struct;

namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// Tiny wrapper for the structure <seealso cref="RECT"/>, decorates some PInvoke calls with <see cref="RECT"/> parameters
  /// </summary>
  public readonly struct Rect
    {
    private Rect(RECT native) => _native = native;


    public static explicit operator RECT(Rect r) => r._native;

    public static explicit operator Rect(RECT native) => new Rect(native);

    public int Right => _native.right;

    public int Left => _native.left;

    public int Top => _native.top;

    public int Bottom => _native.bottom;

    public int Width => _native.right - _native.left;

    public int Height => _native.bottom - _native.top;

    /// <summary>
    /// Example: a 100x50 rect centred in (0,0)-(300,200) moves to left 100, top 75. Integer
    /// division drops any odd half pixel.
    /// </summary>
    public Rect CenterIn(Rect rect) => MoveTo(
                                              (rect.Right + rect.Left - Width) / 2,
                                              (rect.Top + rect.Bottom - Height) / 2
                                             );

    public Rect MoveTo(int left, int top) => MoveBy(left - Left, top - Top);


    public Rect MoveBy(int offX, int offY)
      {
      // Every field of RECT is assigned before it is read, as C# requires for a local struct.
      RECT rect;

      rect.left = Left + offX;
      rect.right = Right + offX;

      rect.top = Top + offY;
      rect.bottom = Bottom + offY;

      return (Rect)rect;
      }
    private readonly RECT _native;
    }
  }
