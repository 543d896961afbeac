namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Error result for a request; the service value records which request failed, and the address
    /// fields record where it went.
    /// </summary>
    public class TErrorResponse : CNotififier, IDisposable
    {
        protected byte _additionalCode;
        protected string _additionalDescription;
        protected byte _errorClass;
        protected byte _errorCode;
        protected uint _fdaAddress;
        protected string _ipAddress;
        protected TService _service;

        /// <summary>
        /// Argument order differs from field order: ipAddress and fdaAddress come before commRef,
        /// and commRef is passed through to the base.
        /// </summary>
        public TErrorResponse(uint handle, uint invokeId, string ipAddress, uint fdaAddress, uint commRef, TService service, byte errorClass, byte errorCode, byte additionalCode, string additionalDescription) : base(handle, invokeId, commRef)
        {
            this._ipAddress = ipAddress;
            this._fdaAddress = fdaAddress;
            this._service = service;
            this._errorClass = errorClass;
            this._errorCode = errorCode;
            this._additionalCode = additionalCode;
            this._additionalDescription = additionalDescription;
        }

        private void Destroy()
        {
        }

        public string IPAddress
        {
            get
            {
                string ipAddress = this._ipAddress;
                return ipAddress;
            }
        }

        public uint FDAAddress
        {
            get
            {
                uint fdaAddress = this._fdaAddress;
                return fdaAddress;
            }
        }

        public TService Service
        {
            get
            {
                TService service = this._service;
                return service;
            }
        }

        public byte ErrorClass
        {
            get
            {
                byte errorClass = this._errorClass;
                return errorClass;
            }
        }

        public byte ErrorCode
        {
            get
            {
                byte errorCode = this._errorCode;
                return errorCode;
            }
        }

        public byte AdditionalCode
        {
            get
            {
                byte additionalCode = this._additionalCode;
                return additionalCode;
            }
        }

        /// <summary>
        /// Stored as given and possibly null; check it before formatting.
        /// </summary>
        public string AdditionalDescription
        {
            get
            {
                string additionalDescription = this._additionalDescription;
                return additionalDescription;
            }
        }

        /// <summary>
        /// Destroy is empty, so all values remain readable after Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
