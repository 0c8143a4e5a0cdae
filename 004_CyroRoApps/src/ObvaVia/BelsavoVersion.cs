using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ObvaVia
{
    internal static class BelsavoVersion
    {
        internal const string AssemblyCompany = "Example Vendor";
        internal const string AssemblyConfiguration = "";
        internal const string AssemblyCopyright = "Copyright © 2004-2021";
        internal const string AssemblyCulture = "";
        internal const string AssemblyProduct = "ObvaVia";
        internal const string AssemblyTrademark = "";
        internal const string NeutralResourcesLanguage = "en";
        /// <summary>
        /// Four-part major.minor.build.revision string.
        /// </summary>
        internal const string Version = "3.6.10.0";
        internal const bool ClsCompliant = false;
        internal const bool ComVisible = false;
    }
}
