using System;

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
            return ServiceAddress(@"https://examplefiles.blob.core.windows.net/" + container + "?restype=container&comp=list");
        }

        /// <summary>
        /// The address of one of the program's web services (the update storage, the feedback), or,
        /// where the environment variable OBVAVIA_SERVER names a server (e.g. http://127.0.0.1:8080/),
        /// the same path and query on that server.
        /// </summary>
        public static string ServiceAddress(string address)
        {
            string server = Environment.GetEnvironmentVariable("OBVAVIA_SERVER");
            return string.IsNullOrEmpty(server) ? address : new Uri(new Uri(server), new Uri(address).PathAndQuery).ToString();
        }
    }
}
