/*
 * Holds assembly metadata as compile-time constants, so any code that uses them gets the literal
 * values copied in when it is compiled.
 */
namespace ObvaVia
{
    /// <summary>
    /// Common assembly constants.
    /// </summary>
    /// <remarks>File is updated automatically at build time.</remarks>
    internal static class BelsavoVersion
    {
        internal const string AssemblyCompany = "Soldetix Software";
        internal const string AssemblyConfiguration = "";
        internal const string AssemblyCopyright = "Copyright © 2004-2021";
        internal const string AssemblyCulture = "";
        internal const string AssemblyProduct = "ObvaVia";
        internal const string AssemblyTrademark = "";
        internal const bool ClsCompliant = false;
        internal const bool ComVisible = false;
        /// <summary>
        /// Names the culture of the neutral resources as a language tag.
        /// </summary>
        internal const string NeutralResourcesLanguage = "en";
        internal const string Version = "3.6.10.0";
    }
}
