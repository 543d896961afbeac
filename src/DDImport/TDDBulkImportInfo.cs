/*
 * Carries the inputs of one bulk import: a file path, a station type family and, optionally, a
 * manufacturer ID and device type. All values are fixed at construction and only read afterwards.
 * The four-argument constructor marks the device values as given. The two-argument one stores 0
 * for both and leaves IsDeviceInfoDefined false, so callers should read ManufacId and DeviceType
 * only after checking it.
 */
using System;
using RENNELIX.LibraryManager;

namespace RENNELIX.DDImport
{
    public class TDDBulkImportInfo
    {
        private string _filePath;
        private E_LM_N_STATION_TYPE_FAMILY _stationTypeFamily;
        // the following three properties are no more static of the class itself due to compatibility reasons.
        private UInt32 _manufacId;
        private UInt16 _deviceType;
        /// <summary>
        /// True only when the constructor received ManufacId and DeviceType; it separates a real 0
        /// from an absent value.
        /// </summary>
        private Boolean _deviceInfoDefined;

        public TDDBulkImportInfo(String filePath, E_LM_N_STATION_TYPE_FAMILY stationTypeFamily, 
            UInt32 manufacId, UInt16 deviceType)
        {
            _filePath = filePath;
            _stationTypeFamily = stationTypeFamily;
            _manufacId = manufacId;
            _deviceType = deviceType;
            _deviceInfoDefined = true;
        }

        public TDDBulkImportInfo(String filePath, E_LM_N_STATION_TYPE_FAMILY stationTypeFamily)
        {
            _filePath = filePath;
            _stationTypeFamily = stationTypeFamily;
            _manufacId = 0;
            _deviceType = 0;
            _deviceInfoDefined = false;
        }

        public String FilePath
        {
            get
            {
                return _filePath;
            }
        }

        public E_LM_N_STATION_TYPE_FAMILY StationTypeFamily
        {
            get
            {
                return _stationTypeFamily;
            }
        }

        public UInt32 ManufacId
        {
            get
            {
                return _manufacId;
            }
        }

        public UInt16 DeviceType
        {
            get
            {
                return _deviceType;
            }
        }

        public Boolean IsDeviceInfoDefined()
        {
            return _deviceInfoDefined;
        }
    }

}
