/*
 * Assembly metadata values held as constants, which lets attribute arguments use them, since
 * attributes accept only compile-time values.
 */
namespace ObvaVia {
  // Stores version constants shared by the assembly.
  using System;

  internal static class BelsavoVersion {
    /// <summary>
    /// As a const, this string is copied into any other assembly that reads it at compile time.
    /// </summary>
    internal const string Version = "3.6.10.0";
    internal const string AssemblyTrademark = "";
    internal const string AssemblyProduct = "ObvaVia";
    internal const string AssemblyCopyright = "Copyright © 2004-2021";
    internal const string AssemblyCompany = "Soldetix Software";
    internal const string AssemblyConfiguration = "";
    internal const string AssemblyCulture = "";
    internal const string NeutralResourcesLanguage = "en";
    internal const bool ComVisible = false;
    internal const bool ClsCompliant = false;
  }
}
