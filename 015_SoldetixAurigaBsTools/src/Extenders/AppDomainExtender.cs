using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace Soldetix.Auriga.Bs.Tools.Extenders
  {
  /// <summary>
  /// Assemblies are captured when the method is called; ones loaded afterwards are not included.
  /// </summary>
  public static class AppDomainExtender
    {
    /// <summary>
    /// Filters the loaded managed code assemblies only (by removing all these tagged as <see cref="Assembly.IsDynamic"/>).
    /// </summary>
    public static IEnumerable<Assembly> LoadedAssemblies() => from a in AppDomain.CurrentDomain.GetAssemblies() where !a.IsDynamic select a;
    }
  }
