/*
 * Holds this assembly's metadata and version values as internal constants, so they can be changed
 * in one place.
 */
namespace ObvaVia {
    internal static class BelsavoVersion {
        internal const string
            AssemblyCompany = "Soldetix Software",
            AssemblyConfiguration = "",
            AssemblyCopyright = "Copyright © 2004-2021",
            AssemblyCulture = "",
            AssemblyProduct = "ObvaVia",
            AssemblyTrademark = "",
            NeutralResourcesLanguage = "en",
            Version = "3.6.10.0";

        internal const bool
            ClsCompliant = false,
            ComVisible = false;
    }
}
