/*
 * Codes start at zero: Password 0, Sharing 1, AccessDenied 2.
 */
namespace CyroRo.Server {
	public enum ExceptionBusinessCodes {
		Password = 0,
		Sharing,

		// generic:
		AccessDenied,
	}
}
