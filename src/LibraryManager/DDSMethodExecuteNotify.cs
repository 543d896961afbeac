/*
 * Carries method execution notifications from native code to a managed IDDSMethodExecutionNotify.
 * The constructor builds a native block whose function-pointer slots point at the three Handle
 * methods. The delegates behind those pointers are kept alive through a GC root stored in the same
 * block. A native caller reaches the block through GetBase, and each callback then passes from its
 * Handle method to the virtual On method and on to the wrapped object. ReleaseNativeObject tears
 * the block down, and after that GetBase throws.
 */
using System;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager.Interop.Standard;
using a;

namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Holds the three delegates whose function pointers go into the native block. The whole object
    /// is placed in the GC root, so none of the delegates is collected while native code can still
    /// call through its pointer.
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
        /// The wrapped notify object that every public On method forwards to. It is not checked, so
        /// a null makes each forwarded call throw, and the Handle methods swallow that exception.
        /// </summary>
        private IDDSMethodExecutionNotify _iOriginal;

        /// <summary>
        /// Set in the constructor and null after ReleaseNativeObject; GetBase and
        /// ReleaseNativeObject both test it for null.
        /// </summary>
        public unsafe TMethodExecutionNotifyImpl* _methodExecutionNotify;
        #region Constructor & Destructor

        /// <summary>
        /// Wraps the user's notify object and creates the native notify object a running method
        /// reports through: its slots call the Handle methods, and its GC root keeps their delegates.
        /// </summary>
        public unsafe TDDSMethodExecutionProxy(IDDSMethodExecutionNotify iOriginal)
        {
            _iOriginal = iOriginal;
            TMethodExecutionDelegates delegates = new TMethodExecutionDelegates();
            delegates.OnMethodComplete = new TMethodExecutionDelegates.TOnMethodCompleteDelegate(HandleOnMethodComplete);
            delegates.OnMethodError = new TMethodExecutionDelegates.TOnMethodErrorDelegate(HandleOnMethodError);
            delegates.OnMethodStart = new TMethodExecutionDelegates.TOnMethodStartDelegate(HandleOnMethodStart);
            // The block is addressed in PointerScale units: a first pointer-sized slot set to 0,
            // an int at 4 units set to 1, the GC root at 8 units and the three function pointers
            // at 12, 16 and 20 units.
            _methodExecutionNotify = (TMethodExecutionNotifyImpl*)Module1.@new((nuint)(24 * Module1.PointerScale));
            *(nint*)_methodExecutionNotify = 0;
            *(int*)((nint)_methodExecutionNotify + 4 * Module1.PointerScale) = 1;
            // The root must be created before GcRootSet stores into it. It lives inside the native
            // block, so ReleaseNativeObject frees it before deleting the block.
            Module1.GcRootCreate((MethodExecutionDelegatesGcRoot*)((nint)_methodExecutionNotify + 8 * Module1.PointerScale));
            // Once the constructor returns, the local delegates variable is gone and this root is
            // what keeps the delegates reachable, because Marshal.GetFunctionPointerForDelegate
            // does not keep a delegate alive on its own.
            Module1.GcRootSet((MethodExecutionDelegatesGcRoot*)((nint)_methodExecutionNotify + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_methodExecutionNotify + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnMethodComplete);
            *(nint*)((nint)_methodExecutionNotify + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnMethodError);
            *(nint*)((nint)_methodExecutionNotify + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnMethodStart);
        }

        /// <summary>
        /// Either path ends in ReleaseNativeObject, releasing the native notify object.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) {
                ReleaseNativeObject();
            } else {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from calling ReleaseNativeObject again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {
            ReleaseNativeObject();
        }

        /// <summary>
        /// Releases the native method execution notify object once: clears its slots, frees its
        /// GC root and deletes it. A second call does nothing.
        /// </summary>
        private unsafe void ReleaseNativeObject()
        {
            if (_methodExecutionNotify != null) {
                Module1.Reset(_methodExecutionNotify);
                // The GC root sits inside the block, so it has to be freed before delete releases
                // that memory.
                Module1.GcRootFree((MethodExecutionDelegatesGcRoot*)((nint)_methodExecutionNotify + 8 * Module1.PointerScale));
                Module1.delete(_methodExecutionNotify);
                // With the field cleared, GetBase throws InvalidPointer instead of touching the
                // deleted block.
                _methodExecutionNotify = null;
            }
        }
        #endregion

        #region Public Attributes

        #endregion

        #region Public Methods

        /// <summary>
        /// Throws InvalidPointer when no native notify object exists, for example after release.
        /// </summary>
        public unsafe IBLBase* GetBase()
        {
            if (_methodExecutionNotify == null) {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            IBLBase* result = Module1.GetBase(_methodExecutionNotify);
            return result;
        }

        /// <summary>
        /// The Handle methods call these virtual methods rather than the wrapped object, so a
        /// subclass can override one to intercept a notification before forwarding it, or instead
        /// of forwarding it.
        /// </summary>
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

        /// <summary>
        /// Called from native code; every exception, the user's notify object's too, is swallowed.
        /// </summary>
        protected unsafe virtual void HandleOnMethodComplete(IBLBase* pIMethodItem)
        {
            TDDSAddress methodItem = null;
            try {
                // The conversion is inside the try, so a bad native address also ends here. The
                // delegates return void, so the native caller gets no sign that the handler
                // failed.
                methodItem = TDDSAddress.FromNative(pIMethodItem);
                OnMethodComplete(methodItem);
            } catch (Exception) {
            }
        }

        protected unsafe virtual void HandleOnMethodError(sbyte* pszErrorString)
        {
            string errorString = null;
            try {
                // The native text is copied into a managed string before OnMethodError runs, so
                // the receiver holds its own copy.
                errorString = new String(pszErrorString);
                OnMethodError(errorString);
            } catch (Exception) {
            }
        }

        protected unsafe virtual void HandleOnMethodStart(IBLBase* pIMethodItem)
        {
            TDDSAddress methodItem = null;
            try {
                methodItem = TDDSAddress.FromNative(pIMethodItem);
                OnMethodStart(methodItem);
            } catch (Exception) {
            }
        }
        #endregion
        // End Class
    }
}
