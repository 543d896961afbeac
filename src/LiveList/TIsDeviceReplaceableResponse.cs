/*
 * Answer to whether a device can be replaced, for one invoke ID: the replaceability value and the
 * device address, as built by TCITDeviceReplacementNotifier.
 */
using System;
using libde4fffdlnagdll;
using RENNELIX.Common;

namespace RENNELIX.LiveList
{
    public class TIsDeviceReplaceableResponse : TLiveListEvent
    {
        #region Private member variables

        DeviceReplaceable _deviceReplacable;
        TCLAddressSpec _address;
        #endregion// Private member variables

        /// <summary>
        /// Disposes the address only when it implements IDisposable. The field is not cleared, so
        /// AddressSpec still returns the disposed object afterwards.
        /// </summary>
        private void DisposeOwn()
        {
            if (_address != null)
            {
                if (_address is IDisposable)
                    ((IDisposable)_address).Dispose();
            }
        }

        public TIsDeviceReplaceableResponse(uint invokeId, DeviceReplaceable deviceReplaceable, TCLAddressSpec addressSpec)
            : base(invokeId)
        {
            _deviceReplacable = deviceReplaceable;
            _address = addressSpec;
        }

        /// <summary>
        /// Holds the value converted by number from the native enumeration.
        /// </summary>
        public DeviceReplaceable IsDeviceReplaceable
        {
            get
            {
                DeviceReplaceable ret = _deviceReplacable;
                return ret;
            }
        }

        public TCLAddressSpec AddressSpec
        {
            get
            {
                TCLAddressSpec ret = _address;
                return ret;
            }
        }

        /// <summary>
        /// Only Dispose(true) touches the address; the finalizer path goes straight to the base.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing == true)
            {
                try
                {
                    DisposeOwn();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);

        }


    }
}
