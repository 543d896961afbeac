using System;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager.Interop.Standard;
using a;

namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Delegates behind the native notify callbacks; they must stay referenced while native code
    /// can call them.
    /// </summary>
    internal class TMethodExecutionDelegates
    {
        public unsafe delegate void TOnMethodCompleteDelegate(IBLBase* pIMethodItem);

        public unsafe delegate void TOnMethodErrorDelegate(sbyte* pszErrorString);

        public unsafe delegate void TOnMethodStartDelegate(IBLBase* pIMethodItem);

        public TOnMethodCompleteDelegate OnMethodComplete;

        public TOnMethodErrorDelegate OnMethodError;

        public TOnMethodStartDelegate OnMethodStart;
    }

    public partial class TDDSMethodExecutionProxy : IDDSMethodExecutionNotify, IDisposable
    {

        /// <summary>
        /// All notifications are forwarded here without any filtering.
        /// </summary>
        private IDDSMethodExecutionNotify _iOriginal;

        public unsafe TMethodExecutionNotifyImpl* _methodExecutionNotify;
        #region Constructor & Destructor

        /// <summary>
        /// Either path ends in cwo, releasing the native notify object.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) {
                cwo();
            } else {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from calling cwo again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {
            cwo();
        }

        /// <summary>
        /// Releases the native method execution notify object once: clears its slots, frees its
        /// GC root and deletes it. A second call does nothing.
        /// </summary>
        private unsafe void cwo()
        {
            if (_methodExecutionNotify != null) {
                Module1.Reset(_methodExecutionNotify);
                Module1.GcRootFree((yj*)((nint)_methodExecutionNotify + 8 * Module1.PointerScale));
                Module1.delete(_methodExecutionNotify);
                _methodExecutionNotify = null;
            }
        }
        #endregion

        #region Public Attributes

        #endregion

        #region Public Methods

        public virtual void OnMethodComplete(TDDSAddress methodItem)
        {
            _iOriginal.OnMethodComplete(methodItem);
        }

        public virtual void OnMethodError(string errorString)
        {
            _iOriginal.OnMethodError(errorString);
        }

        public virtual void OnMethodStart(TDDSAddress methodItem)
        {
            _iOriginal.OnMethodStart(methodItem);
        }
        #endregion

        #region Protected Attributes

        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
