/*
 * Read-only error result. The handle, invoke ID and commRef go to the CNotififier base. The
 * ipAddress string, fdaAddress, service, error class, error code, additional code and additional
 * description are stored as passed, and matching properties return them unchanged.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TErrorResponse : CNotififier, IDisposable
    {
        /// <summary>
        /// Protected fields: a subclass may set them directly, so the properties report whatever
        /// was last stored, not only the constructor arguments.
        /// </summary>
        protected byte _additionalCode;
        protected string _additionalDescription;
        protected byte _errorClass;
        protected byte _errorCode;
        protected uint _fdaAddress;
        protected string _ipAddress;
        protected TService _service;

        /// <summary>
        /// The parameter order differs from the field order, with ipAddress and fdaAddress coming
        /// before commRef, which goes to the base. No argument is checked, so null strings are kept
        /// as null.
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
                return this._ipAddress;
            }
        }

        public uint FDAAddress
        {
            get
            {
                return this._fdaAddress;
            }
        }

        public TService Service
        {
            get
            {
                return this._service;
            }
        }

        public byte ErrorClass
        {
            get
            {
                return this._errorClass;
            }
        }

        public byte ErrorCode
        {
            get
            {
                return this._errorCode;
            }
        }

        public byte AdditionalCode
        {
            get
            {
                return this._additionalCode;
            }
        }

        public string AdditionalDescription
        {
            get
            {
                return this._additionalDescription;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Destroy runs only on the disposing path.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
