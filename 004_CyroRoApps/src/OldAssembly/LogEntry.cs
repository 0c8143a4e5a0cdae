/*
 * Immutable record that holds a Version, a type string and an info string. The constructor sets
 * all three, and read-only properties expose them.
 */
using System;

namespace CyroRo.Apps.OldAssembly
{
	public class LogEntry
	{
		private Version version;
		private string type, info;

		public string Info
		{
			get
			{
				return info;
			}
		} // Info
		public string Type
		{
			get
			{
				return type;
			}
		} // Type
		public Version Version
		{
			get
			{
				return version;
			}
		} // Version

		public LogEntry(Version v, string type, string info)
		{
			this.version = v;
			this.type = type;
			this.info = info;
		} // LogEntry
	} // LogEntry
} // ns CyroRo.Apps.OldAssembly
