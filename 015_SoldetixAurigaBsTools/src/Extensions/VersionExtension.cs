using System;

namespace Soldetix.Auriga.Bs.Tools.Extensions
  {
  public static class VersionExtension
    {
    public static string ToStringAuto(this Version? ver)
      {
      if (ver is null)
        return string.Empty;

      return ver.ToString(ver.Revision > 0 ? 4 : ver.Build > 0 ? 3 : 2);
      }

    public static bool IsEmpty(this Version? ver) => ver is null || (ver.Major == 0 && ver.Minor == 0 && ver.Build <= 0 && ver.Revision <= 0);
    }
  }
