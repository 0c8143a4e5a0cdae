/*
 * Save-file spec for exports that defaults to csv and turns CheckPathExists off.
 */
using Soldetix.Builder.Framework.Components;

namespace CyroRo.Apps.OldAssembly
{
	class ExportActivitiesOFG : SaveFileSpec
	{
		public ExportActivitiesOFG() { InitializeComponent(); }
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources
				= new System.ComponentModel.ComponentResourceManager(typeof(ExportActivitiesOFG));
			this.CheckPathExists = false;
			this.DefaultExt = "csv";
			resources.ApplyResources(this, "$this");
		}
	}
}
