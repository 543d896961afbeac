/*
 * Assignment notification that carries a comm layer error response. TAssignment's comm layer
 * handler fills it field for field from a CommLayer.TErrorResponse, so each getter returns the
 * reported value unchanged. The invoke id lives in the inherited _invokeId and the other values in
 * this class's own fields. The class implements IDisposable, but DisposeManaged is empty and
 * Dispose(false) does nothing, so disposing does no work and every value stays readable
 * afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.Assignment
{
    public class TCommLayerErrorResponse : CNotififier, System.IDisposable
    {
        /// <summary>
        /// Strings are stored as given, so a null IP address or description stays null.
        /// </summary>
        public TCommLayerErrorResponse(uint handle, uint invokeId, string ipAddress, uint fdaAddress, uint commRef, CommLayer.TService service, byte errorClass, byte errorCode, byte additionalCode, string additionalDescription)
        {
            this._handle = handle;
            this._invokeId = invokeId;
            this._ipAddress = ipAddress;
            this._fdaAddress = fdaAddress;
            this._commRef = commRef;
            this._service = service;
            this._errorClass = errorClass;
            this._errorCode = errorCode;
            this._additionalCode = additionalCode;
            this._additionalDescription = additionalDescription;
        }

        /// <summary>
        /// invokeId and handle are lower-case, like the CommLayer.TErrorResponse members they are
        /// copied from.
        /// </summary>
        public uint invokeId
        {
            get
            {
                return this._invokeId;
            }
        }
        public uint handle
        {
            get
            {
                return this._handle;
            }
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
        public uint CommRef
        {
            get
            {
                return this._commRef;
            }
        }
        public CommLayer.TService Service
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

        /// <summary>
        /// Only the disposing branch calls anything, and that call does nothing. No field is
        /// cleared.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeManaged();
            }
        }

        private void DisposeManaged()
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The fields are protected and this class never changes them after construction, so only a
        /// subclass could change what the getters return.
        /// </summary>
        protected uint _handle;
        protected string _ipAddress;
        protected uint _fdaAddress;
        protected uint _commRef;
        protected CommLayer.TService _service;
        protected byte _errorClass;
        protected byte _errorCode;
        protected byte _additionalCode;
        protected string _additionalDescription;
    }
}
