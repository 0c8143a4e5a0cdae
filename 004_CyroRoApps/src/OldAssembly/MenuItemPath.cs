/*
 * Bar button whose caption reads "index. path" while it keeps the bare path. The parameterless
 * form shows TextResx.NoRecentItems and leaves Path null.
 */
using DevExpress.XtraBars;

namespace CyroRo.Apps.OldAssembly
{
	internal class MenuItemPath : BarButtonItem
	{
		internal string Path
		{
			get
			{
				return path;
			}
		} // Path
		private readonly string path;
		public MenuItemPath(int index, string path)
			: base(null, string.Format("{0}. {1}", index, path))
		{
			this.path = path;
		}
		public MenuItemPath()
			: base(null, TextResx.NoRecentItems)
		{
			path = null;
		}
	} // MenuItemPath
}
