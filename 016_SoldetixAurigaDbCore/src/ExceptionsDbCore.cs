namespace Soldetix.Auriga.Db.Core {
    /// <summary>
    ///   Exceptions to database operations with no generic counterpart in .NET.
    /// </summary>
    public enum ExceptionsDbCore {
        /// <summary>
        ///   No driver registered for engine.
        /// </summary>
        DataProviderNotRegistered = 0,
        /// <summary>
        ///   Driver already registered for engine.
        /// </summary>
        DataProviderRegistered    = 1,
        /// <summary>
        ///   Database is already open.
        /// </summary>
        DbAlreadyOpen             = 2,
        /// <summary>
        ///   Connection state is other than closed or open (invalid to work with).
        /// </summary>
        InvalidConnectionState    = 3,
        /// <summary>
        ///   Wrong number of records was processed by the query.
        /// </summary>
        InvalidNumberOfRecordsProcessed = 4,
        /// <summary>
        ///   Trying to open a new database transaction while another is open.
        /// </summary>
        NestedTransaction         = 5,
        /// <summary>
        ///   Database command text is missing.
        /// </summary>
        NoCommandText             = 6,
        /// <summary>
        ///   Database connection not found.
        /// </summary>
        /// <remarks>
        ///   This situation is often where a call to create transactions or commands is made without
        ///   having called the open method in a database adapter.
        /// </remarks>
        NoDbConnection            = 7,

        /// <summary>
        ///   Query returned no records when records were expected.
        /// </summary>
        /// <remarks>
        ///   If this is a select to take records from the database
        ///   with optional forwarding to the first result set, and forwarding has been selected.
        /// </remarks>
        NoRecordsOnReader         = 8,

        /// <summary>
        ///   Database is not connected.
        /// </summary>
        /// <remarks>
        ///   This situation is often where a call to create transactions or commands is made without
        ///   having called the open method in a database adapter.
        /// </remarks>
        NotConnected              = 9,

        /// <summary>
        ///   Transaction close method called with no open transaction around
        /// </summary>
        NoTransactionToCommit     = 10,
        /// <summary>
        ///   No known conversion from type to type.
        /// </summary>
        UnknownTypeConversion     = 11,
        /// <summary>
        ///   Identity value is null.
        /// </summary>
        /// <remarks>
        ///   This situation is not common. It happens, for example, when a SQL server database has
        ///   no autoincrement field but we required the latest one. It happens also when trigger or
        ///   other generated id value is supossed to be returned by the IDENTITY generator.
        /// </remarks>
        IdentityIsNull            = 12
    }
}
