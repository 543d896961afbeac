/*
 * Carries one device information reply as managed values: the invoke ID through the base, the
 * information, capability and compatibility bytes, the error list, the device identification, the
 * address and the native status. Everything is fixed at construction and only read afterwards.
 * Each property returns the stored reference, so Errors and DeviceIdentification are the same
 * objects the notifier built.
 */
using System;
using System.Collections.Generic;
using libde4fffdlnagdll;
using RENNELIX.Common;
using RENNELIX.LibraryManager;

namespace RENNELIX.LiveList
{
    public partial class TDeviceInformationResponse : TLiveListEvent
    {
        #region Private member variables

        /// <summary>
        /// Fields are set by the constructor, which TCITDeviceInformationNotifier calls with the
        /// values of the native reply.
        /// </summary>
        protected Byte _providedInformation;
        protected Byte _capabilityLevel;
        protected Byte _compatibilityRevision;
        protected List<TErrorDescription> _errors;
        /// <summary>
        /// Created with the four-argument constructor, so its CFF revision is reported as not
        /// available.
        /// </summary>
        protected TDeviceIdentification _deviceIdentification;
        protected TCLAddressSpec _address;
        /// <summary>
        /// Native status passed through unchanged from the callback; no mapping to TAPIError is
        /// done here.
        /// </summary>
        protected UInt32 _status;
        #endregion

        /// <summary>
        /// Keeps the values of the device information reply as given.
        /// </summary>
        public TDeviceInformationResponse(uint invokeId, Byte providedInformation, Byte capabilityLevel, Byte compatibilityRevision, List<TErrorDescription> errors, TDeviceIdentification deviceIdentification, TCLAddressSpec address, UInt32 status)
            : base(invokeId)
        {
            _providedInformation = providedInformation;
            _capabilityLevel = capabilityLevel;
            _compatibilityRevision = compatibilityRevision;
            _errors = errors;
            _deviceIdentification = deviceIdentification;
            _address = address;
            _status = status;
        }

        public TDeviceIdentification DeviceIdentification
        {
            get
            {
                TDeviceIdentification ret = _deviceIdentification;
                return ret;
            }
        }

        public Byte CapabilityLevel
        {
            get
            {
                Byte ret = _capabilityLevel;
                return ret;
            }
        }

        public Byte CompatibilityRevision
        {
            get
            {
                Byte ret = _compatibilityRevision;
                return ret;
            }
        }

        /// <summary>
        /// Returns the list itself, so a change one caller makes is seen by every other reader of
        /// this response.
        /// </summary>
        public List<TErrorDescription> Errors
        {
            get
            {
                List<TErrorDescription> ret = _errors;
                return ret;
            }
        }

        public Byte ProvidedInformation
        {
            get
            {
                Byte ret = _providedInformation;
                return ret;
            }
        }

        public UInt32 Status
        {
            get
            {
                UInt32 ret = _status;
                return ret;
            }
        }

        /// <summary>
        /// Address converted from the native address interface by TCLAddressSpec.FromNative.
        /// </summary>
        public TCLAddressSpec Address
        {
            get
            {
                TCLAddressSpec ret = _address;
                return ret;
            }
        }
    }

}
