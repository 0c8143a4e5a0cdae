#region using claus

using System;

using Soldetix.Builder.Framework.Serial;
using Soldetix.Builder.Serialization;

#endregion

namespace CyroRo.Apps.Config
{
	/// <summary>
	/// Purpose: The interface of loading/setting the whole configuration system.
	/// The system consists of the nodes:
	///		NodeDatabase, NodeVirtual, NodeUser
	/// 
	/// 	All nodes share one serializer instance.
	/// </summary>
	internal sealed class ConfigSystem
	{
		internal NodeDatabase Database
		{
			get;
			private set;
		}

		internal NodeVirtual Virtual
		{
			get;
			private set;
		}

		internal NodeUser User
		{
			get;
			private set;
		}

		/// <summary>
		/// All three nodes are built with the same serializer instance.
		/// </summary>
		internal ConfigSystem()
		{
			IQsSerializer sz = SerializerFactory.MakeInstance();
			{
				Database = new NodeDatabase(sz);
				Virtual = new NodeVirtual(sz);
				User = new NodeUser(sz);
			}
		}

		/// <summary>
		/// Database is not loaded here. A failed Virtual load is reported and does not stop the
		/// User load; each failure comes back as a returned exception, not a thrown one.
		/// </summary>
		internal void LoadFromFiles()
		{
			Exception ex;

			if ((ex = Virtual.Load()) != null)
				InfoCenterAdder.Register_LoadConfig_Virtual(ex);

			if ((ex = User.Load()) != null)
				InfoCenterAdder.Register_LoadConfig_User(ex);
		}

		/// <summary>
		/// A save failure is only reported to the info center and is not rethrown to the caller.
		/// </summary>
		internal void SaveUser()
		{
			Exception ex;

			if ((ex = User.Save()) != null)
				InfoCenterAdder.Register_SaveConfig_User(ex);
		}

		internal void SaveVirtual()
		{
			Exception ex;

			if ((ex = Virtual.Save()) != null)
				InfoCenterAdder.Register_SaveConfig_Virtual(ex);
		}
	}
}
