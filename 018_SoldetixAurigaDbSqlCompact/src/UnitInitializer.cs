/*
 * Registers a new DbaDriver under DbaEngine.MsSqlCompact in the given driver collection.
 */
using Soldetix.Auriga.Db.Inter;

namespace Soldetix.Auriga.Db.SqlCompact
{
	public static class UnitInitializer
	{
		public static void Initialize(IDbaDrivers dbaDrivers)
		{
			dbaDrivers.AddDriver(DbaEngine.MsSqlCompact, new DbaDriver());
		}
	}
}
