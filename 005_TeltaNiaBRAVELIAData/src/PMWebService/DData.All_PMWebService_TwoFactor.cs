/*
 * Holds six data classes for a staged authentication exchange: Pre, Progress and final stages,
 * each with an FC and an FS class that passes its own type to BaseSerializableData<T>. Every class
 * carries an OperationData string, and the Pre FC class also holds an IsRetry flag. Each
 * OperationData getter turns null into string.Empty and keeps it, so readers never see null. None
 * of the classes calls other code.
 */
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;

// ReSharper disable All

namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    #region DPmwsGemaltoSafeNetAuthenticationPreFC
    public class DPmwsGemaltoSafeNetAuthenticationPreFC : BaseSerializableData<DPmwsGemaltoSafeNetAuthenticationPreFC>
    {
        #region members
        /// <summary>
        /// zIsRetry starts false and is independent of OperationData; nothing in this class links
        /// the two.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool zIsRetry;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zOperationData;
        #endregion
        #region properties
        public bool IsRetry
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return zIsRetry; }
            [System.Diagnostics.DebuggerStepThrough]
            set { zIsRetry = value; }
        }
        #endregion
        #region properties
        /// <summary>
        /// Example: after OperationData = null, reading it returns "" and stores that value, so a
        /// second read returns the same string without another assignment.
        /// </summary>
        public string OperationData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return zOperationData ?? (zOperationData = string.Empty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { zOperationData = value; }
        }
        #endregion
    }
    #endregion

    #region DPmwsGemaltoSafeNetAuthenticationPreFS
    /// <summary>
    /// Holds only OperationData, with the same empty-string fallback as the Pre FC class but no
    /// retry flag.
    /// </summary>
    public class DPmwsGemaltoSafeNetAuthenticationPreFS : BaseSerializableData<DPmwsGemaltoSafeNetAuthenticationPreFS>
    {
        #region members
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zOperationData;
        #endregion
        #region properties
        public string OperationData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return zOperationData ?? (zOperationData = string.Empty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { zOperationData = value; }
        }
        #endregion
    }
    #endregion


    #region DPmwsGemaltoSafeNetAuthenticationProgressFC
    /// <summary>
    /// The Progress pair repeats the single-string shape, so a Progress FC and FS carry nothing
    /// beyond OperationData.
    /// </summary>
    public class DPmwsGemaltoSafeNetAuthenticationProgressFC : BaseSerializableData<DPmwsGemaltoSafeNetAuthenticationProgressFC>
    {
        #region members
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zOperationData;
        #endregion

        #region properties
        public string OperationData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return zOperationData ?? (zOperationData = string.Empty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { zOperationData = value; }
        }
        #endregion
    }
    #endregion

    #region DPmwsGemaltoSafeNetAuthenticationProgressFS
    /// <summary>
    /// Same fallback as the other OperationData getters: null becomes a stored empty string when
    /// read.
    /// </summary>
    public class DPmwsGemaltoSafeNetAuthenticationProgressFS : BaseSerializableData<DPmwsGemaltoSafeNetAuthenticationProgressFS>
    {
        #region members
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zOperationData;
        #endregion
        #region properties
        public string OperationData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return zOperationData ?? (zOperationData = string.Empty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { zOperationData = value; }
        }
        #endregion
    }
    #endregion

    #region DPmwsGemaltoSafeNetAuthenticationFC
    /// <summary>
    /// The final FC class has the same single member as the Progress classes.
    /// </summary>
    public class DPmwsGemaltoSafeNetAuthenticationFC : BaseSerializableData<DPmwsGemaltoSafeNetAuthenticationFC>
    {
        #region members
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zOperationData;
        #endregion
        #region properties
        public string OperationData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return zOperationData ?? (zOperationData = string.Empty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { zOperationData = value; }
        }
        #endregion
    }
    #endregion

    #region DPmwsGemaltoSafeNetAuthenticationFS
    /// <summary>
    /// The final FS class likewise holds only OperationData, which reads "" until a value is set.
    /// </summary>
    public class DPmwsGemaltoSafeNetAuthenticationFS : BaseSerializableData<DPmwsGemaltoSafeNetAuthenticationFS>
    {
        #region members
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zOperationData;
        #endregion
        #region properties
        public string OperationData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return zOperationData ?? (zOperationData = string.Empty); }
            [System.Diagnostics.DebuggerStepThrough]
            set { zOperationData = value; }
        }
        #endregion
    }
    #endregion
}
