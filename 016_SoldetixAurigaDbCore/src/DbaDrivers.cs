/*
 * Exposes one shared driver registry through Ptr, which SingletonAuto holds and builds from
 * DbaDriversClass through the factory delegate, so every caller reaches the same drivers.
 */
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Inter;

using System.Diagnostics.CodeAnalysis;

namespace Soldetix.Auriga.Db.Core {
    [ExcludeFromCodeCoverage]
    public static class DbaDrivers {
        private static readonly SingletonAuto<IDbaDrivers> _ptr = new SingletonAuto<IDbaDrivers>(
            () => new Implementations.DbaDriversClass()
        );

        public static IDbaDrivers Ptr {
            get {
                return _ptr.Instance;
            }
        }
    }
}
