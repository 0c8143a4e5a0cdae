/*
 * Project record: Id and DateCreated are read-only and every other field is settable. Clone
 * returns another IDtoProject. Added, changed and reparented task notifications carry this type.
 */
namespace CyroRo.Server {
	using Soldetix.Auriga.Db.Types;

	public interface IDtoProject {
		DbIntWn						Id					{ get; }
		DbIntWn						ParentId			{ get; set; }
		DbIntWn						Order				{ get; set; }
		DbTimeWn					DateCreated			{ get; }
		ProjectFavourite			Favourite			{ get; set; }
		DbBool						IsContainer			{ get; set; }
		DbString					Name				{ get; set; }
		DbString					Nickname			{ get; set; }
		DbString					Description			{ get; set; }
		DbBool						IsHidden			{ get; set; }
		DbDecimalWn					Rate				{ get; set; }
		DbBoolWn					InitInvoiced		{ get; set; }

		IDtoProject Clone();
	}
}
