using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;

    /// <summary>
    /// Immutable tag reply result built from handle and invoke id only, with the remaining fields
    /// stored exactly as given.
    /// </summary>
    public class TTagReplyResponse : CNotififier, IDisposable
    {
        protected uint _fdaAddress;
        protected TQueryType _queryType;
        protected byte _nodeId;
        protected ushort _linkId;
        protected uint _vfdReference;
        protected uint _objectIndex;
        protected uint _odVersion;
        protected string _ipAddress;
        protected string _deviceId;
        protected string _pdTag;
        protected byte _duplicateDetectionState;
        protected List<ushort> _selectors;

        /// <summary>
        /// The selectors argument must not be null, because copying it throws
        /// ArgumentNullException.
        /// </summary>
        public TTagReplyResponse(uint handle, uint invokeId, string ipAddress, uint fdaAddress, TQueryType queryType, byte nodeId,
            ushort linkId, uint vfdReference, uint objectIndex, uint odVersion, string deviceId, string pdTag,
            byte duplicateDetectionState, List<ushort> selectors) : base(handle, invokeId)
        {
            this._ipAddress = ipAddress;
            this._fdaAddress = fdaAddress;
            this._queryType = queryType;
            this._nodeId = nodeId;
            this._linkId = linkId;
            this._vfdReference = vfdReference;
            this._objectIndex = objectIndex;
            this._odVersion = odVersion;
            this._deviceId = deviceId;
            this._pdTag = pdTag;
            this._duplicateDetectionState = duplicateDetectionState;
            // A private copy keeps the stored selectors independent of the caller's list.
            this._selectors = new List<ushort>(selectors);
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

        public TQueryType QueryType
        {
            get
            {
                TQueryType queryType = this._queryType;
                return queryType;
            }
        }

        public byte NodeId
        {
            get
            {
                byte nodeId = this._nodeId;
                return nodeId;
            }
        }

        public ushort LinkId
        {
            get
            {
                ushort linkId = this._linkId;
                return linkId;
            }
        }

        public uint VFDReference
        {
            get
            {
                uint vfdReference = this._vfdReference;
                return vfdReference;
            }
        }

        public uint ObjectIndex
        {
            get
            {
                uint objectIndex = this._objectIndex;
                return objectIndex;
            }
        }

        public uint ODVersion
        {
            get
            {
                uint odVersion = this._odVersion;
                return odVersion;
            }
        }

        public string DeviceId
        {
            get
            {
                string deviceId = this._deviceId;
                return deviceId;
            }
        }

        public string PDTag
        {
            get
            {
                string pDTag = this._pdTag;
                return pDTag;
            }
        }

        public byte DuplicateDetectionState
        {
            get
            {
                byte duplicateDetectionState = this._duplicateDetectionState;
                return duplicateDetectionState;
            }
        }

        /// <summary>
        /// Returns a fresh copy on each read, so editing the result never alters this response, and
        /// repeated reads allocate each time.
        /// </summary>
        public List<ushort> Selectors
        {
            get
            {
                List<ushort> selectors = new List<ushort>(this._selectors);
                return selectors;
            }
        }

        /// <summary>
        /// Destroy is empty, so Dispose leaves all values readable.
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
