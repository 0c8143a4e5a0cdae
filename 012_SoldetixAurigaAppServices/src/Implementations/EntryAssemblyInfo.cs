using System;
using System.IO;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.App.Services.Implementations
{
    internal sealed class EntryAssemblyInfo : IEntryAssemblyInfo
    {
        internal EntryAssemblyInfo(IEntryAssemblyProvider entryAssemblyProvider)
        {
            if (entryAssemblyProvider == null)
            {
                throw CheckPoint.ParameterIsNull(nameof(entryAssemblyProvider));
            }

            var asm = entryAssemblyProvider.Assembly;
            if (asm == null)
            {
                throw CheckPoint.VariableIsNull("assembly");
            }

            var asmName = asm.GetName();

            ExePath = asm.Location;
            ExeName = Path.GetFileName(ExePath);
            ExeFolder = Path.GetDirectoryName(ExePath);

            Identity = asmName.Name;
            Version = asmName.Version;
        }

        #region IEntryAssemblyInfo

        public string ExePath { get; }
        public string ExeName { get; }
        public string ExeFolder { get; }

        public string Identity { get; }
        public Version Version { get; }

        #endregion
    }
}
