/*
 * Holds one bus parameter as reported by the stack: its filter, an error byte, and either its
 * error details or its value with size. ReadParameter in TCITBusPara fills ErrorResponse when the
 * error byte is nonzero and fills Value and Size otherwise, so one of the two stays null.
 */
using System;

namespace RENNELIX
{
    namespace LiveList
    {
        /// <summary>
        /// one parameter info for bus
        /// </summary>
        /// <remarks>Thsi class defines all the information related to parameters which are included in TGetParameterResponse and SetBusParameters</remarks>
        public class TLLParameter
        {
            private byte _Error;
            private UInt32 _Size;
            private UInt32 _ulFilter;
            private TErrorResponse _ErrorResponse = null;
            private TDataBuffer _Value = null;


            /// <summary>
            /// Starts as a parameter with no error, size 0, filter 0, and neither a value nor error
            /// details.
            /// </summary>
            public TLLParameter()
            {
                _Error = 0;
                _Size = 0;
                _ulFilter = 0;
                _ErrorResponse = null;
                _Value = null;
            }

            #region Public Functions

            /// <summary>
            /// Any nonzero error byte counts: 0 gives false, while 1 or 255 gives true.
            /// </summary>
            public bool HasError()
            {
                bool retVal;

                unchecked
                {
                    if (_Error == 0)
                        retVal = false;
                    else
                        retVal = true;
                }
                return retVal;
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// Error, ErrorResponse and Value are set independently, so HasError reads only this
            /// byte and never looks at ErrorResponse.
            /// </summary>
            public byte Error
            {
                get
                {
                    unchecked
                    {
                        return _Error;
                    }
                }

                set
                {
                    _Error = value;
                }
            }

            /// <summary>
            /// Set together with Value by ReadParameter; it stays 0 for a parameter read with an
            /// error.
            /// </summary>
            public UInt32 Size
            {
                get
                {
                    unchecked
                    {
                        return _Size;
                    }
                }

                set
                {
                    _Size = value;
                }
            }

            public UInt32 ulFilter
            {
                get
                {
                    unchecked
                    {
                        return _ulFilter;
                    }
                }

                set
                {
                    _ulFilter = value;
                }
            }

            public TErrorResponse ErrorResponse
            {
                get
                {
                    unchecked
                    {
                        return _ErrorResponse;
                    }
                }

                set
                {
                    _ErrorResponse = value;
                }
            }

            /// <summary>
            /// Size and Value are separate properties, and setting one does not change the other.
            /// </summary>
            public TDataBuffer Value
            {
                get
                {
                    unchecked
                    {
                        return _Value;
                    }
                }

                set
                {
                    _Value = value;
                }
            }
            #endregion
        }
    }
}
