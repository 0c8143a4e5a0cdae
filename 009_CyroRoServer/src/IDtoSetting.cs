/*
 * Read-only pair of an identifier and a value, both DbString.
 */
namespace CyroRo.Server {
	using Soldetix.Auriga.Db.Types;

	public interface IDtoSetting {
		DbString Ident { get; }
		DbString Value { get; }
	}
}
