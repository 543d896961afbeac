using System;
using System.Runtime.InteropServices.ComTypes;


namespace RENNELIX
{
    namespace FFConverter
    {
        /// <summary>
        /// the interface for device information handling
        /// </summary>
        /// <remarks>This class provides functions for access to device information, error decode, type information handling and array structure handling. This interface is used only by the toolkit converter and there is not BLD equivalent.</remarks>
        public partial class TDevInfoConverter : IDisposable
        {
            #region Constructor

            /// <summary>
            /// Keeps a reference of its own to the converter's device-info interface.
            /// </summary>
            internal unsafe TDevInfoConverter(IBLFFDeviceInfo* deviceInfo)
            {
                ((IBLBase*)deviceInfo)->AddRef();
                _iblFFDeviceInfo = deviceInfo;
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// Both helper objects start null and are exposed as stored, so these getters may
            /// return null.
            /// </summary>
            public TFFErrorDecode ffErrorDecode
            {
                get
                {
                    unchecked
                    {
                        return _ffErrorDecode;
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
            #endregion

            #region Destructor

            protected unsafe IBLFFDeviceInfo* _iblFFDeviceInfo = null;

            /// <summary>
            /// Releases the device-info interface; a second call does nothing.
            /// </summary>
            private unsafe void DisposeDeviceExplicit()
            {
                if (_iblFFDeviceInfo != null)
                {
                    ((IBLBase*)_iblFFDeviceInfo)->Release();
                    _iblFFDeviceInfo = null;
                }
            }

            private void DisposeDevice()
            {
                DisposeDeviceExplicit();
            }

            /// <summary>
            /// Releases the device-info native part; the helper objects are not disposed in this
            /// method.
            /// </summary>
            virtual protected void Dispose(bool isDisposing)
            {
                if (isDisposing)
                {
                    DisposeDevice();
                }
                else
                {
                    //other cleanups
                    DisposeDeviceExplicit();
                }
            }

            /// <summary>
            /// Cleans up all associated resources
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #endregion

            #region Private Attributes

            private TFFErrorDecode _ffErrorDecode = null;
            private TFFTypeInfo _FFTypeInfo = null;

            #endregion

        }
    }
}
