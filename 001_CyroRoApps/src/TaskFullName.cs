/*
 * Holds a task's name and prefix and builds a display path by joining them with " / ". When the
 * prefix is not regular, the path is just the name. GetPathOfMaxLength fits this path into a
 * character budget: it shortens the name first, and it drops the prefix when too little room is
 * left for it.
 */
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools.Extenders;

namespace CyroRo.Apps
{
    public sealed class TaskFullName
    {
        public static readonly string TaskNameSeparator = "/";

        public static readonly string TaskNameSeparatorWithSpaces = " / ";
        /// <summary>
        /// Shared instance with empty name, prefix and path, used when no task applies.
        /// </summary>
        internal static readonly TaskFullName Empty =  new TaskFullName();

        public string Name { get; }
        public string Prefix { get; }
        public string Path { get; private set; }

        private TaskFullName() { Name = string.Empty; Prefix = string.Empty; Path = string.Empty; }
        public TaskFullName(string name, string prefix)
        {
            Name = name;
            Prefix = prefix;
            Path = MakePath(prefix, name);
        }

        /// <summary>
        /// When the prefix fails the IsRegular check, the bare name is returned with no separator.
        /// </summary>
        internal static string MakePath(string prefix, string name)
        {
            if (!prefix.IsRegular())
                return name;
            return prefix + TaskNameSeparatorWithSpaces + name;
        }
        public string GetPathOfMaxLength(int maxName)
        {
            if (Name.Length > maxName)
                return Name.ShortenEllipsisOnBegin(maxName);

            maxName -= Name.Length;
            // Example: a name of length 8 with a maxName of 30 leaves 22, so the prefix is
            // shortened with a limit of 20. A leftover below 10 returns the name alone.
            if (maxName < 10 || string.IsNullOrEmpty(Prefix))
                return Name;

            return MakePath(Prefix.ShortenEllipsisOnBegin(maxName - 2), Name);
        }
    }
}
