/*
 * Carries one alarm notification to alarm subscribers. The first two constructor arguments are
 * passed to the CNotififier base, and the remaining event details are stored as given and exposed
 * through read-only properties. Nothing is checked or converted, so zero or out-of-range values
 * pass through unchanged.
 */
using System;

namespace RENNELIX
{
    namespace Alarms
    {
        /// <summary>
        /// trace alarm
        /// </summary>
        /// <remarks>
        /// This class provides the trace error messages.                        
        /// Only used when trace alarm is subscribed. Name and values mapping to the on trace alarm of the library
        /// </remarks>
        public class TOnAlarm : CNotififier
        {
            #region Constructor/Destructor

            /// <summary>
            /// Argument order matches the field order below. Several neighbouring arguments share
            /// the byte type, so a swapped alert key, type or priority byte compiles and is stored
            /// without any error.
            /// </summary>
            public TOnAlarm(UInt32 hCLHandle, UInt32 ulID, UInt32 ulIndex, UInt32 ulEventIndex, UInt32 ulEventNumber, int iFFType,
                        UInt32 ulBlockIndex, byte uchAlertKey, byte uchStandardType, byte uchMfrType, byte uchMessageType, byte uchPriority,
                        long TimeStamp, UInt32 ulSubcode, byte uchValue, float fValue, UInt32 ulRelativeIndex, UInt16 unUnitIndex,
                        UInt16 unStaticRevision, UInt32 ulSourceBlockIndex)
                : base(hCLHandle, ulID)
            {
                // If any assignment throws, the finally disposes the base part and the exception
                // continues to the caller.
                bool constructionOk = false;
                try
                {
                    _ulIndex = ulIndex;
                    _ulEventIndex = ulEventIndex;
                    _ulEventNumber = ulEventNumber;
                    _iFFType = iFFType;
                    _ulBlockIndex = ulBlockIndex;
                    _uchAlertKey = uchAlertKey;
                    _uchStandardType = uchStandardType;
                    _uchMfrType = uchMfrType;
                    _uchMessageType = uchMessageType;
                    _uchPriority = uchPriority;
                    _TimeStamp = TimeStamp;
                    _ulSubcode = ulSubcode;
                    _uchValue = uchValue;
                    _fValue = fValue;
                    _ulRelativeIndex = ulRelativeIndex;
                    _unUnitIndex = unUnitIndex;
                    _unStaticRevision = unStaticRevision;
                    _ulSourceBlockIndex = ulSourceBlockIndex;

                    constructionOk = true;
                }

                finally
                {
                    if (!constructionOk)
                    {
                        base.Dispose(true);
                    }
                }
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// Every property here is read-only and the fields are written only in the constructor,
            /// so an alarm does not change after construction.
            /// </summary>
            public UInt32 ulIndex
            {
                // unchecked has no effect on a plain field read; each getter only returns the
                // stored value.
                get
                {
                    unchecked
                    {
                        return _ulIndex;
                    }
                }
            }

            public UInt32 ulEventIndex
            {
                get
                {
                    unchecked
                    {
                        return _ulEventIndex;
                    }
                }
            }

            public UInt32 ulEventNumber
            {
                get
                {
                    unchecked
                    {
                        return _ulEventNumber;
                    }
                }
            }

            /// <summary>
            /// Stored as the signed int it was given; no mapping to a named type happens here.
            /// </summary>
            public int iFFType
            {
                get
                {
                    unchecked
                    {
                        return _iFFType;
                    }
                }
            }

            public UInt32 ulBlockIndex
            {
                get
                {
                    unchecked
                    {
                        return _ulBlockIndex;
                    }
                }
            }

            /// <summary>
            /// The one-byte fields from uchAlertKey through uchPriority come straight from byte
            /// arguments, so each ranges from 0 to 255.
            /// </summary>
            public byte uchAlertKey
            {
                get
                {
                    unchecked
                    {
                        return _uchAlertKey;
                    }
                }
            }

            public byte uchStandardType
            {
                get
                {
                    unchecked
                    {
                        return _uchStandardType;
                    }
                }
            }

            public byte uchMfrType
            {
                get
                {
                    unchecked
                    {
                        return _uchMfrType;
                    }
                }
            }

            public byte uchMessageType
            {
                get
                {
                    unchecked
                    {
                        return _uchMessageType;
                    }
                }
            }

            public byte uchPriority
            {
                get
                {
                    unchecked
                    {
                        return _uchPriority;
                    }
                }
            }

            /// <summary>
            /// Returned as the raw 64-bit value passed in, with no unit or epoch conversion.
            /// </summary>
            public long TimeStamp
            {
                get
                {
                    unchecked
                    {
                        return _TimeStamp;
                    }
                }
            }

            public UInt32 ulSubcode
            {
                get
                {
                    unchecked
                    {
                        return _ulSubcode;
                    }
                }
            }

            /// <summary>
            /// uchValue and fValue are both kept and both returned, and neither depends on the
            /// other.
            /// </summary>
            public byte uchValue
            {
                get
                {
                    unchecked
                    {
                        return _uchValue;
                    }
                }
            }

            public float fValue
            {
                get
                {
                    unchecked
                    {
                        return _fValue;
                    }
                }
            }

            public UInt32 ulRelativeIndex
            {
                get
                {
                    unchecked
                    {
                        return _ulRelativeIndex;
                    }
                }
            }

            public UInt16 unUnitIndex
            {
                get
                {
                    unchecked
                    {
                        return _unUnitIndex;
                    }
                }
            }

            public UInt16 unStaticRevision
            {
                get
                {
                    unchecked
                    {
                        return _unStaticRevision;
                    }
                }
            }

            /// <summary>
            /// Separate from ulBlockIndex; the constructor fills each one from its own argument.
            /// </summary>
            public UInt32 ulSourceBlockIndex
            {
                get
                {
                    unchecked
                    {
                        return _ulSourceBlockIndex;
                    }
                }
            }

            #endregion

            #region Private Attributes

            /// <summary>
            /// Passed in third, after the two values given to the base, and returned by ulIndex.
            /// </summary>
            private UInt32 _ulIndex;
            private UInt32 _ulEventIndex;                /*!<Event Index*/
            private UInt32 _ulEventNumber;               /*!<Event Number*/
            /// <summary>
            /// Signed, unlike the other numeric fields, and kept exactly as passed.
            /// </summary>
            private int _iFFType;
            private UInt32 _ulBlockIndex;                /*!<Block index where the error occurred*/
            private byte _uchAlertKey;               /*!<Alert key*/
            private byte _uchStandardType;           /*!<Standard Type*/
            private byte _uchMfrType;                /*!<Manufacturer Type*/
            private byte _uchMessageType;            /*!<Message Type*/
            private byte _uchPriority;               /*!<Priority*/
            private Int64 _TimeStamp;               /*!<Time when error is generated*/
            private UInt32 _ulSubcode;               /*!<Subcode of error message that is generated*/
            private byte _uchValue;                  /*!<Value are dependent on the corresponding device*/
            private float _fValue;                   /*!<Value are dependent on the corresponding device*/
            private UInt32 _ulRelativeIndex;             /*!<Relative index of the Block parameter*/
            private UInt16 _unUnitIndex;                /*!<Unit index of the Block parameter*/
            private UInt16 _unStaticRevision;           /*!<Static revision*/
            private UInt32 _ulSourceBlockIndex;          /*!<Index of the source block that generated the alarm*/

            #endregion
        }
    }
}
