/*
 * Short-job policy, set by the caller in RxTask.inPolicyShortJob; RegisterAll is zero.
 */
namespace CyroRo.Server {
	public enum PolicyShortJobServer {
		RegisterAll = 0,
		AskBeforeAbandon,
		SilentAbandon,
	}
}
