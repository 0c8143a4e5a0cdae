namespace CyroRo.Apps
{
    /// <summary>
    /// A web address opened through the shell shows in the default browser.
    /// </summary>
    public static class InternetCenter
    {
        public static void GoSoldetix()
        {
            ShellStarter.Open("https://www.soldetix.example");
        }

        public static void GoBelsavo()
        {
            ShellStarter.Open("https://www.soldetix.example/obvavia");
        }

        public static void GoTwitter()
        {
            ShellStarter.Open("https://twitter.com/soldetixsoftware");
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
