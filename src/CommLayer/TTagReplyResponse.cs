/*
 * Read-only reply to a tag query. It keeps the query type, ipAddress, fdaAddress, nodeId, linkId,
 * vfdReference, object index, OD version, deviceId, pdTag, duplicate-detection state and a list of
 * ushort selectors; only the handle and invoke ID go to the base. The selector list is copied on
 * construction and again on each read of Selectors, so no caller can change the stored list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;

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
        /// <summary>
        /// This object's own copy of the constructor's list. Because the elements are ushort
        /// values, every copy handed out is fully independent.
        /// </summary>
        protected List<ushort> _selectors;

        /// <summary>
        /// The other arguments are stored without checks. The parameters follow the field
        /// declaration order, except that ipAddress comes first.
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
            // A null selectors list makes the List copy constructor throw ArgumentNullException,
            // so construction fails; an empty list is kept as empty.
            this._selectors = new List<ushort>(selectors);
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

        public TQueryType QueryType
        {
            get
            {
                return this._queryType;
            }
        }

        public byte NodeId
        {
            get
            {
                return this._nodeId;
            }
        }

        public ushort LinkId
        {
            get
            {
                return this._linkId;
            }
        }

        public uint VFDReference
        {
            get
            {
                return this._vfdReference;
            }
        }

        public uint ObjectIndex
        {
            get
            {
                return this._objectIndex;
            }
        }

        public uint ODVersion
        {
            get
            {
                return this._odVersion;
            }
        }

        public string DeviceId
        {
            get
            {
                return this._deviceId;
            }
        }

        public string PDTag
        {
            get
            {
                return this._pdTag;
            }
        }

        public byte DuplicateDetectionState
        {
            get
            {
                return this._duplicateDetectionState;
            }
        }

        public List<ushort> Selectors
        {
            get
            {
                // Each call allocates a new list. For example, Selectors.Add(5) changes only the
                // returned copy, and reading the property inside a loop allocates on every pass.
                return new List<ushort>(this._selectors);
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only a call with true runs Destroy.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
