namespace Belsavo.Apps.Defs {

	/// <summary>
	/// Interface to specify apk parameters like safe mode, language and database.
	/// </summary>
	public interface IApkParams
	{
		/// <summary>
		/// True, if application is launched in safe mode (small errors might be
		/// ignored).
		/// </summary>
		bool IsSafeMode();

		/// <summary>
		/// If forced, returns the approved language, else empty string.
		/// </summary>
		string GetForcedLanguage();

		/// <summary>
		/// Returns the name of the selected database.
		/// </summary>
		string GetDatabaseName();

		/// <summary>
		/// If possible, returns the password used with the selected database.
		/// </summary>
		string GetDatabasePassword();
	}
}
