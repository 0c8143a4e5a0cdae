/*
 * Read-only database description, returned by ILogicLayerDatabase.Get and carried by
 * OpeDatabaseChanged.
 */
namespace CyroRo.Server {
	using System;

	public interface IDtoDatabase {
		string DbVersion { get; }
		string DbSid { get; }
		Guid DbGuid { get; }
	}
}
