/*
 * Read-only view of the running job, returned by ILogicLayerRunning.Get and carried by the job
 * started and stopped notifications.
 */
namespace CyroRo.Server {
	using Soldetix.Auriga.Db.Types;

	public interface IDtoRunning {
		DbIntWn ProjectId { get; }
		DbTimeWn Started { get; }
		DbString Description { get; }
		DbString Evidence { get; }
		DbDecimalWn Rate { get; }
		DbBoolWn Invoiced { get; }
	}
}
