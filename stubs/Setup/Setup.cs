// Stand-in for the program's update installer (a setup program, which the update center runs, with
// /VERYSILENT for a silent install), written for this project: a self-extracting archive. A setup
// file is this program followed by a zip archive, e.g.
//   cat Setup.exe payload.zip > obvavia-setup-3.7.0.exe
// whose top folder, named as the update center names an installed build ("Belsavo Tracker-3.7.0",
// "Belsavo Tracker beta-3.9.0"), is extracted into the per-user programs folder
// (LocalApplicationData/Programs/ObvaVia), replacing the files it holds. It always installs silently.
using System;
using System.IO;
using System.IO.Compression;

namespace Setup
{
    internal static class Program
    {
        private static void Main()
        {
            byte[] file = File.ReadAllBytes(typeof(Program).Assembly.Location);
            // The archive's end record (22 bytes, no comment) gives the size of its central
            // directory, which lies just before it, and that directory's offset from the archive's
            // start.
            int end = file.Length - 22;
            int start = end - BitConverter.ToInt32(file, end + 12) - BitConverter.ToInt32(file, end + 16);
            string programs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", "ObvaVia");
            using (var archive = new ZipArchive(new MemoryStream(file, start, file.Length - start)))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string path = Path.Combine(programs, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    if (entry.Name.Length == 0)
                        continue; // a folder
                    using (Stream source = entry.Open())
                    using (FileStream target = File.Create(path))
                    {
                        source.CopyTo(target);
                    }
                }
            }
        }
    }
}
