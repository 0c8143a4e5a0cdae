/*
 * Detects which Windows release the process runs on, and whether the OS and the process are
 * 64-bit, exposing the result as one lazily built IWindowsFamily. The first read of Instance runs
 * Inner's constructor, and the values are fixed from then on. The family comes from
 * Environment.OSVersion: the Win32Windows platform is split by minor version, and NT by major and
 * minor. Anything past 6.1 is resolved by a WMI query of Win32_OperatingSystem.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Management;

namespace Soldetix.Auriga.Bs.Core
{

  public enum WindowsFamily
  {
    /// <summary>
    /// Result for any platform other than Win32Windows and Win32NT.
    /// </summary>
    NonWindows,

    Windows95,
    Windows98,
    WindowsMe,
    WindowsNT,
    Windows2000,
    WindowsXP,
    Windows2003,
    WindowsVista,
    Windows7,
    Windows8,
    Windows81,
    Windows10
  }

  public interface IWindowsFamily
  {
    WindowsFamily Family     { get; }
    Boolean       IsWin64    { get; }
    Boolean       IsProcess64 { get; }
  }

  [ExcludeFromCodeCoverage]
  public static class WindowsFamilyProvider
  {
    /// <summary>
    /// Lazy in its default thread-safe mode builds Inner once, even under concurrent first reads,
    /// and an exception from the constructor is cached and rethrown on later reads.
    /// </summary>
    public static IWindowsFamily Instance => _inner.Value;

    // INNERCLASS

    [ExcludeFromCodeCoverage]
    private sealed class Inner : IWindowsFamily
    {
      public WindowsFamily Family { get; }
      public bool IsWin64         { get; }
      public bool IsProcess64     { get; }

      internal Inner()
      {
        // The two are read separately, so a 32-bit process on a 64-bit OS gives IsWin64 true and
        // IsProcess64 false.
        IsWin64 = Environment.Is64BitOperatingSystem;
        IsProcess64 = Environment.Is64BitProcess;
        Family = CalcFamily();
      }

      private static WindowsFamily CalcFamily()
      {
        var info = Environment.OSVersion;

        switch (info.Platform)
        {
          case PlatformID.Win32Windows:
            return CalcVersionWin32(info.Version);

          case PlatformID.Win32NT:
            return CalcVersionWinNt(info.Version);
        }

        return WindowsFamily.NonWindows;
      }

      private static WindowsFamily CalcVersionWin32(Version version)
      {
        // Minor 90 is tested first because it would also pass the ">= 10" test below; 4.10 gives
        // Windows98 and 4.0 gives Windows95.
        if (version.Major == 4 && version.Minor >= 90)
        {
          return WindowsFamily.WindowsMe;
        }

        if (version.Major == 4 && version.Minor >= 10)
        {
          return WindowsFamily.Windows98;
        }

        return WindowsFamily.Windows95;
      }

      private static WindowsFamily CalcVersionWinNt(Version version)
      {
        // Versions above 6.1, such as 6.2 or 10.0, go to WMI; 6.1 and below are decided from the
        // numbers alone.
        if (version.Major >= 7 || (version.Major == 6 && version.Minor > 1))
        {
          return CalcVersionManagement();
        }

        if (version.Major == 6 && version.Minor == 1)
        {
          return WindowsFamily.Windows7;
        }

        if (version.Major == 6 && version.Minor == 0)
        {
          return WindowsFamily.WindowsVista;
        }

        // 5.2 and any higher 5.x give Windows2003, while anything below 5, such as 4.0, falls
        // through to WindowsNT.
        if (version.Major == 5 && version.Minor >= 2)
        {
          return WindowsFamily.Windows2003;
        }

        if (version.Major == 5 && version.Minor == 1)
        {
          return WindowsFamily.WindowsXP;
        }

        if (version.Major == 5 && version.Minor == 0)
        {
          return WindowsFamily.Windows2000;
        }

        return WindowsFamily.WindowsNT;
      }

      private static WindowsFamily CalcVersionManagement()
      {
        var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
        // Only the first result row is read, and no row at all gives Windows8.
        var managementObject = searcher.Get().OfType<ManagementObject>().FirstOrDefault();

        if (managementObject == null)
        {
          return WindowsFamily.Windows8;
        }

        // The property is matched by name ignoring case, and a missing property makes the chain
        // yield null.
        var versionStr = managementObject.Properties.Cast<PropertyData>()
                                         .FirstOrDefault(p => string.Equals(p.Name, "version",
                                                                            StringComparison.InvariantCultureIgnoreCase))?.Value.ToString();

        // Empty or unparsable version text falls back to Windows8, the lowest result of this path.
        if (string.IsNullOrEmpty(versionStr) || !Version.TryParse(versionStr, out var version))
        {
          return WindowsFamily.Windows8;
        }

        // Decided by the WMI version: 10.0 gives Windows10, 6.3 gives Windows81 and 6.2 falls
        // through to Windows8.
        if (version.Major >= 7)
        {
          return WindowsFamily.Windows10;
        }

        if (version.Major >= 6 && version.Minor >= 3)
        {
          return WindowsFamily.Windows81;
        }

        return WindowsFamily.Windows8;
      }
    }

    // STARTUP
    private static readonly Lazy<Inner> _inner = new Lazy<Inner>(() => new Inner());

  } // class

} // namespace
