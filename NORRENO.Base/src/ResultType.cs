namespace NORRENO.Base
{
    /// <summary>
    /// Result type, use to implemention some operation
    /// </summary>
    public enum ResultType
    {
        /// <summary>
        /// Ok
        /// </summary>
        Ok,
        /// <summary>
        /// Slave returned exception
        /// </summary>
        Error,
        /// <summary>
        /// No suitable operation
        /// </summary>
        NoOperation,
        /// <summary>
        /// Exception throw because server disconnection
        /// </summary>
        ConnectionError = 4,
        /// <summary>
        /// Exception generated on local, mismatch while reading data of echo on local
        /// </summary>
        FormatError,
        /// <summary>
        /// Exception generated due to network some trouble
        /// </summary>
        UnknownError = 100
    }
}
