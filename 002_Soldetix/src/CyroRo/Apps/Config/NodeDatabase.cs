using System;

using Soldetix.Builder.Framework.Config;
using Soldetix.Builder.Serialization;
using CyroRo.Apps.Config.Export;
using CyroRo.Apps.Config.Specific;

namespace CyroRo.Apps.Config
{
	/// <summary>
	/// Settings that travel with the open database (its windows and its last export); the caller
	/// stores the XML inside the database.
	/// </summary>
	internal sealed class NodeDatabase
		: ConfigurationNodeDatabase
	{
		/// <summary>
		/// Key names written into the database; renaming one loses the value saved under it.
		/// </summary>
		private const string _WindowJobPad = "windowjobpad";
		private const string _WindowTasksPrv = "windowtasksprv";
		private const string _WindowWorkItemsPrv = "windowworkitemsprv";
		private const string _ExportLastCls = "exportlastcls";

		internal NodeDatabase( IQsSerializer serializer )
			: base( serializer )
		{
			WindowJobPad = new ConfigurationItemClass<CvWindow>( this, _WindowJobPad );
			WindowTasksPrv = new ConfigurationItemClass<CvWindowTasks>( this, _WindowTasksPrv );
			WindowWorkItemsPrv = new ConfigurationItemClass<CvWindowWorkItems>( this, _WindowWorkItemsPrv );
			ExportLastCls = new ConfigurationItemClass<CvExportCls>( this, _ExportLastCls );
		}

		internal ConfigurationItemClass<CvWindow> WindowJobPad { get; private set; }
		internal ConfigurationItemClass<CvWindowTasks> WindowTasksPrv { get; private set; }
		internal ConfigurationItemClass<CvWindowWorkItems> WindowWorkItemsPrv { get; private set; }
		internal ConfigurationItemClass<CvExportCls> ExportLastCls { get; private set; }
	}
}
