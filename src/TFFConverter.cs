/*
 * Builds a converter that hands one native device-info interface to five helper objects: device
 * info, marshal, unmarshal, type information and error decode. The constructor obtains the
 * interface from the component factory and creates each helper over it. Disposal tears the helpers
 * down in reverse order and releases the interface only after every helper has been disposed. A
 * static helper checks strings against the invariant subset of ISO 646.
 */
using System.Runtime.InteropServices;
using RENNELIX.Common;

namespace RENNELIX
{
    namespace FFConverter
    {
        /// <summary>
        /// tffconverter - convert FF data to additional target format(textual representation,xml). 
        /// </summary>
        /// <remarks>This class provides access to the communication stack and the virtual memory, device information such as signature and its characteristics, tags, CFG export. data type checkups with constant or variable size, special validation functionality for the FF data.</remarks>
        public partial class TFFConverter : TComponentBase
        {
            #region Constructor

            /// <summary>
            /// Gets the device-info interface from the component factory (given the custom
            /// environment when the library has one) and creates DevInfo, Marshal, UnMarshal,
            /// FFTypeInfo and ErrorDecode over it.
            /// </summary>
            public unsafe TFFConverter()
            {
                _iblFFConverterCommon = CreateInterface<IBLFFDeviceInfo>((factory, ppInterface) => factory->CreateFFDeviceInfo(ppInterface));

                // TDevInfoConverter takes its own reference on the interface, while TFFErrorDecode
                // and TFFTypeInfo ask it for separate error decode and type information
                // interfaces.
                _FFDeviceInfo = new TDevInfoConverter(_iblFFConverterCommon);
                _Marshal = new TFFMarshal(_iblFFConverterCommon);
                _Unmarshal = new TFFUnMarshal(_iblFFConverterCommon);
                _FFTypeInfo = new TFFTypeInfo(_iblFFConverterCommon);
                _ErrorDecode = new TFFErrorDecode(_iblFFConverterCommon);
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// access to devinfoconverter tdevinfoconverter
            /// </summary>
            /// <value>the pointer to the TDevInfoConverter class instance.</value>
            public TDevInfoConverter DevInfo
            {
                // Null after the converter is disposed; the same holds for Marshal, UnMarshal,
                // FFTypeInfo and ErrorDecode.
                get
                {
                    unchecked
                    {
                        return _FFDeviceInfo;
                    }
                }
            }


            public TFFMarshal Marshal
            {
                get
                {
                    unchecked
                    {
                        return _Marshal;
                    }
                }
            }

            public TFFUnMarshal UnMarshal
            {
                get
                {
                    unchecked
                    {
                        return _Unmarshal;
                    }
                }
            }

            public TFFTypeInfo FFTypeInfo
            {
                get
                {
                    unchecked
                    {
                        return _FFTypeInfo;
                    }
                }
            }

            public TFFErrorDecode ErrorDecode
            {
                get
                {
                    unchecked
                    {
                        return _ErrorDecode;
                    }
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Returns true only when every character is 7-bit and is not one of the national
            /// variant characters listed below; the empty string passes, and null throws
            /// InvalidPointer instead of returning false.
            /// </summary>
            public static bool IsValidISO646String(string arg)
            {
                if (arg == null)
                {
                    throw new TAPIException(TAPIError.InvalidPointer);
                }
                // ToCharArray gives UTF-16 code units, so a character outside the basic plane
                // appears as two surrogate units, and each of them fails the 0xFF80 mask.
                char[] chars = arg.ToCharArray();
                bool result = true;

                // The loop does not stop at the first bad character, but once result is false
                // nothing sets it back to true.
                for (int i = 0; i < arg.Length; i++)
                {
                    // Masking with 0xFF80 leaves a nonzero value for any code above 0x7F: 'é'
                    // (0x00E9) gives 0x0080 and fails, while 'A' (0x0041) gives 0 and goes on to
                    // the variant check.
                    if ((chars[i] & 0xFF80) != 0)
                        result = false;
                    //national variant characters in ISO646
                    //"#$@[\]^`{|}~  
                    else if (chars[i] == '#' || chars[i] == '$' || chars[i] == '@' || chars[i] == '[' || chars[i] == '\\' || chars[i] == ']'
                      || chars[i] == '^' || chars[i] == '`' || chars[i] == '{' || chars[i] == '|' || chars[i] == '}' || chars[i] == '~')
                        result = false;
                }
                // For example "TT-101" returns true, while "TT#101" returns false because of '#'.
                return result;
            }
            #endregion

            // Helpers
            #region helpers

            /// <summary>
            /// Returns the device-info interface; throws InvalidPointer when there is none.
            /// </summary>
            internal unsafe IBLFFDeviceInfo* GetCommonInterface()
            {
                // The pointer is null after DisposeConverterExplicit, so access after disposal
                // reports InvalidPointer.
                if (_iblFFConverterCommon == null)
                {
                    throw new TAPIException(TAPIError.InvalidPointer);
                }
                return _iblFFConverterCommon;
            }

            /// <summary>
            /// Supplies the device-info interface as the version base interface for TComponentBase.
            /// </summary>
            protected override unsafe IBLBase* GetVersionBaseInterface()
            {
                IBLBase* retVal;
                IBLFFDeviceInfo* commonLayer = GetCommonInterface();
                retVal = (IBLBase*)commonLayer;

                return retVal;
            }

            #endregion

            #region Destructor

            /// <summary>
            /// Disposes ErrorDecode, FFTypeInfo, UnMarshal, Marshal and DevInfo, then releases the
            /// device-info interface; a second call does nothing.
            /// </summary>
            private unsafe void DisposeConverterExplicit()
            {
                // Helpers go first, in reverse order of their creation, and each one is nulled so
                // a second call skips it.
                if (_ErrorDecode != null)
                {
                    _ErrorDecode.Dispose();
                    _ErrorDecode = null;
                }
                if (_FFTypeInfo != null)
                {
                    _FFTypeInfo.Dispose();
                    _FFTypeInfo = null;
                }
                if (_Unmarshal != null)
                {
                    _Unmarshal.Dispose();
                    _Unmarshal = null;
                }
                if (_Marshal != null)
                {
                    _Marshal.Dispose();
                    _Marshal = null;
                }
                if (_FFDeviceInfo != null)
                {
                    _FFDeviceInfo.Dispose();
                    _FFDeviceInfo = null;
                }
                if (_iblFFConverterCommon != null)
                {
                    ((IBLBase*)_iblFFConverterCommon)->Release();
                    _iblFFConverterCommon = null;
                }
            }

            private void DisposeConverter()
            {
                DisposeConverterExplicit();
            }

            /// <summary>
            /// Both branches run the same cleanup; the finally passes the same flag to the base
            /// class even if that cleanup throws.
            /// </summary>
            protected override void Dispose(bool isDisposing)
            {
                if (isDisposing)
                {
                    try
                    {
                        DisposeConverter();
                    }
                    finally
                    {
                        {
                            base.Dispose(true);
                        }
                    }
                }
                else
                {
                    try
                    {
                        DisposeConverterExplicit();
                    }
                    finally
                    {
                        {
                            base.Dispose(false);
                        }
                    }
                }
            }

            #endregion

            // private attributes
            #region Private Attributes

            private TDevInfoConverter _FFDeviceInfo = null;
            private TFFMarshal _Marshal = null;
            private TFFUnMarshal _Unmarshal = null;
            private TFFTypeInfo _FFTypeInfo;
            private TFFErrorDecode _ErrorDecode = null;



            /// <summary>
            /// The converter's own reference to the device-info interface, shared with the helpers
            /// created in the constructor and null after disposal.
            /// </summary>
            protected unsafe IBLFFDeviceInfo* _iblFFConverterCommon;

            #endregion
        }
    }
}
