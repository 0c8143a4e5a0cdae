namespace ObvaVia
{
	internal static class BelsavoVersion
	{
		/// <summary>
		/// Build constants for the assembly attributes.
		/// </summary>
		internal const string AssemblyCompany = "Contoso Works";
		internal const string AssemblyConfiguration = "";
		internal const string AssemblyCopyright = "Copyright © 2004-2021";
		internal const string AssemblyCulture = "";
		internal const string AssemblyProduct = "ObvaVia";
		internal const string AssemblyTrademark = "";
		internal const bool ClsCompliant = false;
		internal const bool ComVisible = false;
		internal const string NeutralResourcesLanguage = "en";
		/// <summary>
		/// Four-part assembly version; keep in step with the release being shipped.
		/// </summary>
		internal const string Version = "3.6.10.0";
	}
}
