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
            #region Destructor

            protected unsafe IBLFFErrorDecode* _iblFFErrorDecode = null;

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
