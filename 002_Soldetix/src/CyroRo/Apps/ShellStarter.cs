using System;
using System.Diagnostics;

namespace CyroRo.Apps
{
    /// <summary>
    /// Opens a folder or a web address as the shell does. Process.Start does so on Windows; Mono's
    /// (6.8) finds xdg-open for a target that is no program but never starts it, so outside Windows
    /// xdg-open is started here.
    /// </summary>
    internal static class ShellStarter
    {
        internal static void Open(string target)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start("xdg-open", "\"" + target + "\"");
            }
            else
            {
                Process.Start(target);
            }
        }
    }
}
