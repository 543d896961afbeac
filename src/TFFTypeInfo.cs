using System;

namespace RENNELIX
{
    namespace FFConverter
    {
        /// <summary>
        /// tfftypeinfo class
        /// </summary>
        /// <remarks>This class defines the types' definition.</remarks>
        public partial class TFFTypeInfo : IDisposable
        {
            #region Constructor

            /// <summary>
            /// Gets its type information interface from the converter's device-info interface.
            /// </summary>
            internal unsafe TFFTypeInfo(IBLFFDeviceInfo* deviceInfo)
            {
                IBLFFTypeInfo* typeInfo = null;
                uint status = deviceInfo->CreateTypeInfo(&typeInfo);
                if (status != 0)
                {
                    throw new TAPIException((TAPIError)status);
                }
                _iblFFTypeInfo = typeInfo;
            }

            #endregion

            #region Destructor

            protected unsafe IBLFFTypeInfo* _iblFFTypeInfo = null;

            /// <summary>
            /// Releases the type information interface; a second call does nothing.
            /// </summary>
            private unsafe void DisposeTypeinfoExplicit()
            {
                if (_iblFFTypeInfo != null)
                {
                    ((IBLBase*)_iblFFTypeInfo)->Release();
                    _iblFFTypeInfo = null;
                }
            }

            private void DisposeTypeinfo()
            {
                DisposeTypeinfoExplicit();
            }

            /// <summary>
            /// Both paths reach DisposeTypeinfoExplicit, so native cleanup does not depend on which
            /// path runs.
            /// </summary>
            virtual protected void Dispose(bool isDisposing)
            {
                if (isDisposing)
                {
                    DisposeTypeinfo();
                }
                else
                {
                    //other cleanups
                    DisposeTypeinfoExplicit();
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
