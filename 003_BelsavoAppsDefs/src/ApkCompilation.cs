namespace Belsavo.Apps.Defs {

	/// <summary>
	/// Represents compile-time defined build configuration.
	/// </summary>
	public static class ApkCompilation
	{
		/// <summary>
		/// True, if compiled as debug application.
		/// </summary>
		public static bool IsDebug
		{
			// This is a fixed constant, not a check of the build, so both properties must be kept
			// opposite by hand.
			get {
				return false;
			}
		}

		/// <summary>
		/// True, if compiled as release application.
		/// </summary>
		public static bool IsRelease
		{
			get {
				return true;
			}
		}
	}
}
