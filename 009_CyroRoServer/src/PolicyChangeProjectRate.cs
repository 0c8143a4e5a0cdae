/*
 * Scope of a project rate change, passed to ILogicLayerProject.Update as ratePolicy.
 */
namespace CyroRo.Server {
	public enum PolicyChangeProjectRate {
		ProjectOnly,
		InvoicedOnly,
		AllItems,
	}
}
