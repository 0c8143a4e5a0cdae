namespace ObvaVia {
	/// <summary>
	/// Assembly metadata constants shared by the product's assemblies. Version follows the
	/// major.minor.build.revision format of System.Version.
	/// </summary>
	internal static class BelsavoVersion {
		internal const string AssemblyCompany = "Soldetix Software";
		internal const string AssemblyConfiguration = "";
		internal const string AssemblyCopyright = "Copyright © 2004-2021";
		internal const string AssemblyCulture = "";
		internal const string AssemblyProduct = "ObvaVia";
		internal const string AssemblyTrademark = "";
		internal const bool ClsCompliant = false;
		internal const bool ComVisible = false;
		internal const string NeutralResourcesLanguage = "en";
		internal const string Version = "3.6.10.0";
	}
}
