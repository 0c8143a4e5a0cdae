/*
 * Work item record in which only Id is read-only; ILogicLayerWorkItem returns, enumerates and
 * batch-updates values of this type.
 */
namespace CyroRo.Server {
	using Soldetix.Auriga.Db.Types;

	public interface IDtoTask {
		DbIntWn						Id					{ get; }
		DbIntWn						ProjectId			{ get; set; }
		DbString					Description			{ get; set; }
		DbTimeWn					Started				{ get; set; }
		DbTimeWn					Finished			{ get; set; }
		DbDecimalWn					Rate				{ get; set; }
		DbBoolWn					Invoiced			{ get; set; }
		DbString					Evidence			{ get; set; }
	}
}
