using System;

namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Window styles of the tree-view control (TVS_*).
  /// </summary>
  [Flags]
  public enum TREEVIEW_STYLE
  {
    TVS_SHOWSELALWAYS = 0x0020,
    TVS_FULLROWSELECT = 0x1000
  }
}
