using System;
using System.Threading;

namespace RENNELIX
{
    namespace LiveList
    {
        /// <summary>
        /// Native callback signatures for parameter read, parameter write and export completion;
        /// unassigned delegates stay null.
        /// </summary>
        internal class TBusParaDelegates
        {
            public unsafe delegate void TOnGetParameterDelegate(
                UInt32 ulInvokeId,
                IBLLLEnumPara* pEnum
            );

            public unsafe delegate void TOnSetParameterDelegate(
                UInt32 ulInvokeId,
                IBLLLPara* pPara
            );

            public unsafe delegate void TOnExportCompleteDelegate(
                UInt32 ulInvokeID,
                IBLStream* pStream
            );

            public TOnGetParameterDelegate OnGetParameter = null;
            public TOnSetParameterDelegate OnSetParameter = null;
            public TOnExportCompleteDelegate OnExportComplete = null;
        }

        /// <summary>
        /// LL Bus Configuration class
        /// </summary>
        /// <remarks>This class is provided for reading and setting parameters of busses. The LL Bus Configuration Interface uses the LL Interfaces LLParameter and LLEnumParameter.</remarks>
        public partial class TLLBusPara : IDisposable
        {
            /// <summary>
            /// Gets the bus parameter interface from the component factory, creates CitBusPara and
            /// registers its callback object with the interface.
            /// </summary>
            public unsafe TLLBusPara()
            {
                _iblLLBusPara = RENNELIX.Common.TComponentBase.CreateInterface<IBLLLBusPara>((factory, ppInterface) => factory->CreateLLBusPara(ppInterface));
                _citbuspara = new TCITBusPara();
                _iblBase = _citbuspara.GetBase();
                uint status = _iblLLBusPara->AddListener(_iblBase);
                if (status != 0)
                {
                    throw new TAPIException((TAPIError)status);
                }
                _hasListener = true;
            }

            #region properties

            public TCITBusPara CitBusPara
            {
                get
                {
                    unchecked
                    {
                        return _citbuspara;
                    }
                }
            }

            #endregion

            #region core object lifetime methods

            /// <summary>
            /// Only the Dispose(true) path sets _disposed. Both paths release the native parts.
            /// </summary>
            virtual protected void Dispose(bool isDisposing)
            {
                if (isDisposing)
                {
                    DisposeInternal();
                }
                else
                {
                    // Ensure that any C++ resources are deallocated
                    DisposeInternalExplicit();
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

            /// <summary>
            /// The flag is set under the lock, so a CheckDisposed call on another thread sees it
            /// before the native cleanup starts.
            /// </summary>
            private void DisposeInternal()
            {
                unchecked
                {
                    Monitor.Enter(this);
                    _disposed = true;
                    Monitor.Exit(this);
                }

                DisposeInternalExplicit();
            }
            #endregion

            #region Internal Methods

            /// <summary>
            /// Releases what the bus configuration holds, once: unregisters its listener from the
            /// bus parameter interface, disposes the TCITBusPara, then releases the interface.
            /// </summary>
            private unsafe void DisposeInternalExplicit()
            {
                if (_hasListener)
                {
                    _iblLLBusPara->RemoveListener(_iblBase);
                    _hasListener = false;
                }
                if (_citbuspara != null)
                {
                    _citbuspara.Dispose();
                    _citbuspara = null;
                }
                if (_iblLLBusPara != null)
                {
                    ((IBLBase*)_iblLLBusPara)->Release();
                    _iblLLBusPara = null;
                }
            }

            /// <summary>
            /// Throws WrongState once Dispose has run; call it before using the native pointers.
            /// </summary>
            void CheckDisposed()
            {
                bool disposed = true;

                // The flag is read under the same lock that DisposeInternal uses to write it.
                Monitor.Enter(this);
                bool isDisposed = _disposed;
                Monitor.Exit(this);

                if (isDisposed == disposed)
                    throw new TAPIException(TAPIError.WrongState);

            }
            #endregion

            #region fields

            private bool _hasListener;
            private bool _disposed;
            protected unsafe IBLLLBusPara* _iblLLBusPara;
            protected unsafe IBLBase* _iblBase;
            protected TCITBusPara _citbuspara;

            #endregion
        }
    }
}
