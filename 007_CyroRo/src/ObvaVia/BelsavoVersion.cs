/*
 * Sets the assembly-level metadata attributes and repeats the same values as constants in the
 * class below, so code can read them without reflection.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[assembly: AssemblyProduct("ObvaVia")]
[assembly: AssemblyCopyright("Copyright © 2004-2021")]
[assembly: AssemblyCompany("Soldetix Software")]

[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyTrademark("")]

[assembly: ComVisible(false)]
[assembly: CLSCompliant(false)]

[assembly: NeutralResourcesLanguage("en")]

[assembly: AssemblyVersion("3.6.10.0")]

namespace ObvaVia {
    /// <summary>
    /// The attributes above use literal strings rather than these constants, so a change to one
    /// must be copied by hand to the other to keep them equal.
    /// </summary>
    static class BelsavoVersion {
        internal const string AssemblyCompany = "Soldetix Software";
        internal const string AssemblyConfiguration = "";
        internal const string AssemblyCopyright = "Copyright © 2004-2021";
        internal const string AssemblyCulture = "";
        internal const string AssemblyProduct = "ObvaVia";
        internal const string AssemblyTrademark = "";

        /// <summary>
        /// Must match the AssemblyVersion attribute exactly, in the four-part
        /// major.minor.build.revision form.
        /// </summary>
        internal const string Version = "3.6.10.0";

        internal const bool ClsCompliant = false;
        internal const bool ComVisible = false;

        internal const string NeutralResourcesLanguage = "en";
    }
}
