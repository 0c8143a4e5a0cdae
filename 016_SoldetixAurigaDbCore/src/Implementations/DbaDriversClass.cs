/*
 * Maps each engine to exactly one driver. AddDriver must be called for an engine before GetDriver
 * can return it, and a second registration for the same engine is rejected.
 */
using System.Collections.Generic;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Inter;

namespace Soldetix.Auriga.Db.Core.Implementations {
    internal sealed class DbaDriversClass : IDbaDrivers {
        private readonly Dictionary<DbaEngine, IDbaDriver> _drivers = new Dictionary<DbaEngine, IDbaDriver>();

        IDbaDriver IDbaDrivers.GetDriver(DbaEngine engine) {
            IDbaDriver driver;

            // An unregistered engine raises DataProviderNotRegistered rather than returning null.
            if (!_drivers.TryGetValue(engine, out driver)) {
                throw Exceptions.DataProviderNotRegistered(engine);
            }

            return driver;
        }

        void IDbaDrivers.AddDriver(DbaEngine engine, IDbaDriver driver) {
            if (driver == null) { 
                throw CheckPoint.ParameterIsNull("driver");
            }

            // Rejects a duplicate engine with DataProviderRegistered before Dictionary.Add is
            // reached.
            if (_drivers.ContainsKey(engine)) {
                throw Exceptions.DataProviderRegistered(engine);
            }

            _drivers.Add(engine, driver);
        }
    }
}
