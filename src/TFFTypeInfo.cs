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
            #region Destructor

            protected unsafe IBLFFTypeInfo* _iblFFTypeInfo = null;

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
