namespace Soldetix.Auriga.Db.Core {
    /// <summary>
    ///   Exceptions caused by internal problems in the database structures.
    /// </summary>
    /// <remarks>
    ///   These excpetions are raised automatically and are not provoked by a call to a
    ///   method.
    /// </remarks>
    public enum ExceptionsDbCommon {
        /// <summary>
        ///   Database not found - invalid file name or path to database.
        /// </summary>
        DatabaseNotFound = 0,

        /// <summary>
        ///   Database file could not be accessed by the current user credentials.
        /// </summary>
        FileAccessDenied = 1,

        /// <summary>
        ///   Database is being used by another operation.
        /// </summary>
        FileSharingViolation = 2,

        /// <summary>
        ///   Invalid password specified for this database.
        /// </summary>
        InvalidPassword = 3
    }
}
