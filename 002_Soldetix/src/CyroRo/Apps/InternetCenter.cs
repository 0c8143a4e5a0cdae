using System.Diagnostics;

namespace CyroRo.Apps
{
    /// <summary>
    /// Process.Start with a web address opens it through the shell in the default browser.
    /// </summary>
    public static class InternetCenter
    {
        public static void GoSoldetix()
        {
            Process.Start("https://www.soldetix.example");
        }

        public static void GoBelsavo()
        {
            Process.Start("https://www.soldetix.example/obvavia");
        }

        public static void GoTwitter()
        {
            Process.Start("https://twitter.com/soldetixsoftware");
        }

        /// <summary>
        /// Builds a container-listing request; the container name is inserted exactly as given.
        /// </summary>
        public static string BlobAzureAddress(string container)
        {
            return @"https://examplefiles.blob.core.windows.net/" + container + "?restype=container&comp=list";
        }
    }
}
