/*
 * Holds a private copy of the startup arguments and hands out a fresh copy on each request, so
 * changes to the passed or returned array do not reach the stored one.
 */
using Soldetix.Auriga.Bs.Tools.Extensions;

namespace Soldetix.Auriga.App.Services.Implementations
{
    internal sealed class AppParameters : IAppParameters
    {
        private readonly string[] _parameters;

        // c-tors

        internal AppParameters(string[] parameters)
        {
            if (parameters != null && parameters.Length != 0)
            {
                // Shallow copy, i.e. string array clone is enough,
                // strings are immutable
                _parameters = ArrayExtension.CloneShallow(parameters);
            }
        }

        // IAppParameters

        string[] IAppParameters.GetParameters()
        {
            // A null or empty input leaves _parameters null; the ?? then returns the shared
            // zero-length _empty array.
            return ArrayExtension.CloneShallow(_parameters) ?? _empty;
        }

        // ivars

        private static readonly string[] _empty = new string[0];
    }
}
