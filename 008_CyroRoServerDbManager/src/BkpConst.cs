/*
 * Integer codes that classify a project as regular, pinned or favourite.
 */
namespace CyroRo.Server.DbManager {
  using System;

  static class BkpConst {
    internal const Int32 ProjectRegular = 0;
    internal const Int32 ProjectPinned = 1;
    internal const Int32 ProjectFavourite = 2;
  }
}
