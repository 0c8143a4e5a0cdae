/*
 * Parameter holders for starting a job. RxTask carries inputs set by the caller and outputs read
 * after ILogicLayerRunning.Start or StopPresent.
 */
namespace CyroRo.Server {
	using Soldetix.Auriga.Db.Types;

	public sealed class RxTask {
		public PolicyShortJobServer inPolicyShortJob;
		public ushort inShortJobThreshold;

		public IDtoTask OutAddedTask;
		public IDtoTask OutShortTask;
		public bool outShortWotkItemAbandon;
		public System.TimeSpan outGapLength;
	}

	public sealed class StartTaskParams {
		public DbIntWn ProjectId;
		public DbString Description;
		public DbString Evidence;
		public DbDecimalWn Rate;
		public DbBoolWn Invoiced;
		public bool Continuously;
		public bool Review;

		/// <summary>
		/// Copies the project's Id, Rate and InitInvoiced, leaves Description and Evidence null and
		/// both flags false. A null project throws NullReferenceException.
		/// </summary>
		public static StartTaskParams CreateFrom(IDtoProject project) {
			return new StartTaskParams {
				ProjectId			= project.Id,
				Description			= DbString.Null,
				Evidence			= DbString.Null,
				Rate				= project.Rate,
				Invoiced			= project.InitInvoiced,
				Continuously		= false,
				Review				= false
			};
		}
	}
}
