using System;

namespace RENNELIX
{
    namespace FFConverter
    {
        /// <summary>
        /// tfferrordecode class
        /// </summary>
        /// <remarks>This class defines the description of error codes.</remarks>
        public partial class TFFErrorDecode : IDisposable
        {
            #region Constructor

            /// <summary>
            /// Gets its error decode interface from the converter's device-info interface.
            /// </summary>
            internal unsafe TFFErrorDecode(IBLFFDeviceInfo* deviceInfo)
            {
                IBLFFErrorDecode* errorDecode = null;
                uint status = deviceInfo->CreateErrorDecode(&errorDecode);
                if (status != 0)
                {
                    throw new TAPIException((TAPIError)status);
                }
                _iblFFErrorDecode = errorDecode;
            }

            #endregion

            #region Destructor

            protected unsafe IBLFFErrorDecode* _iblFFErrorDecode = null;

            /// <summary>
            /// Releases the error decode interface; a second call does nothing.
            /// </summary>
            private unsafe void DisposeErrorExplicit()
            {
                if (_iblFFErrorDecode != null)
                {
                    ((IBLBase*)_iblFFErrorDecode)->Release();
                    _iblFFErrorDecode = null;
                }
            }

            private void DisposeError()
            {
                DisposeErrorExplicit();
            }

            /// <summary>
            /// Both paths reach DisposeErrorExplicit; the public Dispose also suppresses
            /// finalization afterwards.
            /// </summary>
            virtual protected void Dispose(bool isDisposing)
            {
                if (isDisposing)
                {
                    DisposeError();
                }
                else
                {
                    //other cleanups
                    DisposeErrorExplicit();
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
        }
    }
}
