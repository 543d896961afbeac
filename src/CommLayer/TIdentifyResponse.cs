/*
 * Read-only result that bundles address strings, state bytes, indexes, identifiers, timing and
 * version numbers with a list of TIdentifyResponseEntry items. Only the handle and invoke ID go to
 * the base. The entry list is copied on the way in and again on every read of Entries, so neither
 * the caller's list nor a returned list shares storage with this object. The entry objects
 * themselves are shared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;

    public class TIdentifyResponse : CNotififier, IDisposable
    {
        /// <summary>
        /// Private copy of the list passed to the constructor; it is never handed out directly.
        /// </summary>
        protected List<TIdentifyResponseEntry> _entries;
        protected uint _fdaAddress;
        /// <summary>
        /// A ushort, so the value ranges from 0 to 65535; the same holds for maxDeviceIndex and
        /// lanRedundancyPort.
        /// </summary>
        protected ushort _deviceIndex;
        protected string _deviceId;
        protected byte _state;
        protected byte _deviceType;
        protected byte _deviceRedundancyState;
        protected byte _duplicateDetectionState;
        protected ushort _maxDeviceIndex;
        protected string _ipAddress;
        protected string _operationalIPAddress;
        protected string _pdTag;
        protected uint _hseRepeatTime;
        protected ushort _lanRedundancyPort;
        protected uint _annunciationVersionNumber;
        protected uint _hseDeviceVersionNumber;

        /// <summary>
        /// Unlike most responses, no commRef goes to the base, only the handle and invokeId.
        /// Scalars and strings are stored as passed with no range or null checks; for example,
        /// deviceIndex is not compared with maxDeviceIndex.
        /// </summary>
        public TIdentifyResponse(uint handle, uint invokeId, string ipAddress, uint fdaAddress, byte state, byte deviceType,
            byte deviceRedundancyState, byte duplicateDetectionState, ushort deviceIndex, ushort maxDeviceIndex, string operationalIPAddress,
            string deviceId, string pdTag, uint hseRepeatTime, ushort lanRedundancyPort, uint annunciationVersionNumber, uint hseDeviceVersionNumber, List<TIdentifyResponseEntry> entries)
            : base(handle, invokeId)
        {
            this._ipAddress = ipAddress;
            this._fdaAddress = fdaAddress;
            this._state = state;
            this._deviceType = deviceType;
            this._deviceRedundancyState = deviceRedundancyState;
            this._duplicateDetectionState = duplicateDetectionState;
            this._deviceIndex = deviceIndex;
            this._maxDeviceIndex = maxDeviceIndex;
            this._operationalIPAddress = operationalIPAddress;
            this._deviceId = deviceId;
            this._pdTag = pdTag;
            this._hseRepeatTime = hseRepeatTime;
            this._lanRedundancyPort = lanRedundancyPort;
            this._annunciationVersionNumber = annunciationVersionNumber;
            this._hseDeviceVersionNumber = hseDeviceVersionNumber;
            // The List copy constructor throws ArgumentNullException when entries is null, so a
            // null list fails construction; an empty list gives an empty Entries.
            this._entries = new List<TIdentifyResponseEntry>(entries);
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

        public byte State
        {
            get
            {
                return this._state;
            }
        }

        public byte DeviceType
        {
            get
            {
                return this._deviceType;
            }
        }

        public byte DeviceRedundancyState
        {
            get
            {
                return this._deviceRedundancyState;
            }
        }

        public byte DuplicateDetectionState
        {
            get
            {
                return this._duplicateDetectionState;
            }
        }

        public ushort DeviceIndex
        {
            get
            {
                return this._deviceIndex;
            }
        }

        public ushort MaxDeviceIndex
        {
            get
            {
                return this._maxDeviceIndex;
            }
        }

        public string OperationalIPAddress
        {
            get
            {
                return this._operationalIPAddress;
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

        public uint HSERepeatTime
        {
            get
            {
                return this._hseRepeatTime;
            }
        }

        public ushort LANRedundancyPort
        {
            get
            {
                return this._lanRedundancyPort;
            }
        }

        public uint AnnunciationVersionNumber
        {
            get
            {
                return this._annunciationVersionNumber;
            }
        }

        public uint HSEDeviceVersionNumber
        {
            get
            {
                return this._hseDeviceVersionNumber;
            }
        }

        public List<TIdentifyResponseEntry> Entries
        {
            get
            {
                // Each read allocates a new shallow copy. Adding or removing items on the result
                // leaves this object unchanged, but the entries inside are the same instances, so
                // two reads give different lists holding the same elements.
                return new List<TIdentifyResponseEntry>(this._entries);
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Disposing this object does not dispose the entries it holds.
                this.Destroy();
            }
        }
    }
}
