/*
 * Holds base database version 5.2 and compares versions to it by major, then minor.
 */
using System;

namespace Belsavo.Apps.Defs {

	public static class ApkDbVersion
	{
		const int Major = 5;
		const int Minor = 2;


		public static Version GetVersion()
		{
			return new Version(Major, Minor, 0, 0);
		}


		public static bool IsNewerThanBase(Version version)
		{
			// Example: 5.3 or 6.0 is newer; 5.2.9 counts as equal, so it is neither newer nor
			// older.
			return (version.Major > Major)
				|| ((version.Major == Major)
					&& (version.Minor > Minor));
		}


		public static bool IsOlderThanBase(Version version)
		{
			return (version.Major < Major)
				|| ((version.Major == Major)
					&& (version.Minor < Minor));
		}
	}
}
