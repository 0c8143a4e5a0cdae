namespace Belsavo.Apps.Defs {
	/// <summary>
	/// Channel indicating the release quality.
	/// </summary>
	public enum ApkChannelId
	{
		/// <summary>
		/// Undefined is zero, so it is the default of an uninitialized channel value.
		/// </summary>
		Undefined,
		Rtm,
		Beta,
		Alpha,
		Intern
	}

	/// <summary>
	/// Release identity of the application.
	/// </summary>
	public static class ApkIdentity
	{
		/// <summary>
		/// Release / Beta
		/// </summary>
		public const ApkChannelId Channel = ApkChannelId.Rtm;
	}

	/// <summary>
	/// Contains maximum length for fields in database.
	/// Once exceeded, the application crash will be caused by the database.
	/// Note that entity extensions are strictly related to their own db version.
	/// Don't forget to set by the apk the ApkDbVersion properly!
	/// </summary>
	public static class MaxFieldLengths
	{
		/// <summary>
		/// These limits must match the column sizes of the database schema, and changing one
		/// requires a new ApkDbVersion.
		/// </summary>
		public const int DatabaseGuid = 32;
		public const int DatabaseSid = 8;
		public const int DatabaseVer = 24;

		/// <summary>
		/// Longer text is not cut here, so callers must check the length before saving.
		/// </summary>
		public const int TaskNickname = 40;
		public const int TaskName = 64;
		public const int TaskDescription = 255;

		public const int RunDescription = 255;
		public const int RunEvidence = 40;

		public const int WorkItemDescription = 255;
		public const int WorkItemEvidence = 40;

		public const int SettingIdent = 32;
	}
}
