using Belsavo.Apps.Defs;
using CyroRo.Apps;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Core.Extensions;

namespace Belsavo.Apps.Logic
{
    /// <summary>
    /// The program's command line: /safemode, /lang:code, /db:path and /password:text.
    /// </summary>
    internal sealed class ApkParams : IApkParams
    {
        private readonly IParams _params;

        internal ApkParams(IParams parameters)
        {
            _params = parameters;
        }

        public bool IsSafeMode()
        {
            return _params.IsSwitch("safemode");
        }

        /// <summary>
        /// Only a GUI language the program knows is approved; read once CoreCtx is built.
        /// </summary>
        public string GetForcedLanguage()
        {
            string language = _params.GetValue("lang");
            return language.IsRegular() && CoreCtx.Language.IsGuiLanguage(language) ? language : string.Empty;
        }

        public string GetDatabaseName()
        {
            return _params.GetValue("db");
        }

        public string GetDatabasePassword()
        {
            return _params.GetValue("password");
        }
    }
}
