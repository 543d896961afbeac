using System;

namespace RENNELIX
{
    namespace Alarms
    {
        /// <summary>
        /// on info report alarm
        /// </summary>
        /// <remarks>
        /// This class provides the information about the modified parameters.  
        /// Only used when Info Report alarm is subscribed. Name and values mapping to on Alarm of the library
        /// </remarks>
        public class TOnInfoReport : CNotififier
        {
            #region Constructor/Destructor

            /// <summary>
            /// Holds one parameter-change report; data and record are stored by reference, so later
            /// changes to those objects show through Data and Record.
            /// </summary>
            public TOnInfoReport(UInt32 hCLHandle, UInt32 ulID, UInt32 ulIndex, TDataBuffer data, int iFFType, RENNELIX.FFConverter.TRecord record) : base(hCLHandle, ulID)
            {
                // Set only after all assignments succeed, so the finally block releases the base
                // part only on a failed construction.
                bool constructionOk = false;
                try
                {
                    _ulIndex = ulIndex;
                    _data = data;
                    _record = record;
                    _iFFType = iFFType;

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
            /// Offset of the changed data in the PSDL or TSDL object, as passed in.
            /// </summary>
            public UInt32 Index
            {
                get
                {
                    unchecked
                    {
                        return _ulIndex;
                    }
                }
            }

            public TDataBuffer Data
            {
                get
                {
                    unchecked
                    {
                        return _data;
                    }
                }
            }

            public int FFType
            {
                get
                {
                    unchecked
                    {
                        return _iFFType;
                    }
                }
            }

            public RENNELIX.FFConverter.TRecord Record
            {
                get
                {
                    unchecked
                    {
                        return _record;
                    }
                }
            }

            #endregion

            #region Private Attributes

            private int _iFFType;

            /// the offset of the data in the PSDL or TSDL object
            private UInt32 _ulIndex;

            private TDataBuffer _data;
            private RENNELIX.FFConverter.TRecord _record;

            #endregion
        }
    }
}
