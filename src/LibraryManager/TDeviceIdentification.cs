/*
 * Holds the identity of one device: manufacturer ID, device type, device and DD revisions, an
 * optional CFF revision, a name, a device type category and a station type family. The numeric
 * values are fixed by the constructors and only read afterwards; DeviceName is the only settable
 * property. DeviceType and StationTypeFamily start as undefined, and no constructor or setter in
 * this class changes them.
 */
using System;

namespace RENNELIX.LibraryManager
{
    public class TDeviceIdentification : IDisposable
    {

        #region Private member variables
        protected UInt32 _ulManufacId;
        protected UInt16 _unDevType;
        protected Byte _DevRev;
        protected Byte _DDRev;
        protected Byte _CFFRev;
        protected String _deviceName;
        protected E_LM_N_DEVICE_TYPE _deviceType;
        protected E_LM_N_STATION_TYPE_FAMILY _stationTypeFamily;
        /// <summary>
        /// Distinguishes a CFF revision that was given from the default. The four-argument
        /// constructor stores CFFRev 0 with this false, while the five-argument one called with 0
        /// stores CFFRev 0 with this true.
        /// </summary>
        protected Boolean _CFFRevAvailable;
        #endregion// Private member variables

        public TDeviceIdentification(UInt32 ulManufacId, UInt16 unDevType, Byte DevRev, Byte DDRev)
        {
            _ulManufacId = ulManufacId;
            _unDevType = unDevType;
            _DevRev = DevRev;
            _DDRev = DDRev;
            _CFFRev = 0;
            _deviceType = E_LM_N_DEVICE_TYPE.LM_N_UNDEFINED_TYPE;
            _stationTypeFamily = E_LM_N_STATION_TYPE_FAMILY.LM_N_UNDEFINED_STATION;
            _CFFRevAvailable = false;
            // Starts empty rather than null, so DeviceName returns null only if a caller sets it
            // to null.
            _deviceName = "";
        }

        public TDeviceIdentification(UInt32 ulManufacId, UInt16 unDevType, Byte DevRev, Byte DDRev, Byte CFFRev)
        {
            _ulManufacId = ulManufacId;
            _unDevType = unDevType;
            _DevRev = DevRev;
            _DDRev = DDRev;
            _CFFRev = CFFRev;
            _deviceType = E_LM_N_DEVICE_TYPE.LM_N_UNDEFINED_TYPE;
            _stationTypeFamily = E_LM_N_STATION_TYPE_FAMILY.LM_N_UNDEFINED_STATION;
            _CFFRevAvailable = true;
            _deviceName = "";
        }

        /// <summary>
        /// DisposeOwn is empty, so Dispose has no effect beyond GC.SuppressFinalize; a derived
        /// class can override this method to release its own resources.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
                DisposeOwn();
        }

        private void DisposeOwn()
        {
        }

        public UInt32 ulManufacId
        {
            get
            {
                UInt32 ret = _ulManufacId;
                return ret;
            }
        }

        public UInt16 unDevType
        {
            get
            {
                UInt16 ret = _unDevType;
                return ret;
            }
        }

        public Byte DevRev
        {
            get
            {
                Byte ret = _DevRev;
                return ret;
            }
        }

        public Byte DDRev
        {
            get
            {
                Byte ret = _DDRev;
                return ret;
            }
        }

        public Byte CFFRev
        {
            get
            {
                Byte ret = _CFFRev;
                return ret;
            }
        }

        public E_LM_N_DEVICE_TYPE DeviceType
        {
            get
            {
                E_LM_N_DEVICE_TYPE ret = _deviceType;
                return ret;
            }
        }

        public E_LM_N_STATION_TYPE_FAMILY StationTypeFamily
        {
            get
            {
                E_LM_N_STATION_TYPE_FAMILY ret = _stationTypeFamily;
                return ret;
            }
        }

        public string DeviceName
        {
            get
            {
                String ret = _deviceName;
                return ret;
            }
            set
            {
                _deviceName = value;
            }
        }
        /// <summary>
        /// Check this before using CFFRev, since a CFFRev of 0 alone does not tell whether a
        /// revision was supplied.
        /// </summary>
        public Boolean IsCFFRevAvailable()
        {
            Boolean ret = _CFFRevAvailable;
            return ret;
        }
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        #endregion
    }
}
