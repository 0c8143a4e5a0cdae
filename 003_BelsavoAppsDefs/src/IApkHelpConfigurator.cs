using System.Collections.Generic;
using Belsavo.Help;

namespace Belsavo.Apps.Defs {
	/// <summary>
	/// Gives knowledge about installed help files.
	/// </summary>
	public interface IApkHelpConfigurator
	{
		/// <summary>
		/// The result can be empty when no help files are installed.
		/// </summary>
		IEnumerable<string> GetLanguageCodesOfInstalledHelpFiles();
	}
}
