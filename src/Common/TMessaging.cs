/*
 * Turns error, warning and information callbacks from the native stack into managed TCITMessage
 * events. TCITMessager builds a native callback object with three function slots pointing at
 * HandleError, HandleWarning and HandleInformation. Each handler copies the code and two
 * zero-terminated strings into a TCITMessage with the matching category and raises MessageEvent
 * synchronously. Dispose frees the native object, after which GetBase throws.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using a;

namespace RENNELIX.Common {
    
    /// <summary>
    /// Message record whose code, application id, description and category are fixed by the
    /// constructor; Dispose releases nothing.
    /// </summary>
    unsafe public class TCITMessage : IDisposable
    {
        
        private String _appId;
        
        private String _description;
        
        private UInt32 _code;
        
        private TCITMessageCategory _category;
        
        public TCITMessage(UInt32 code,
            String appId,
            String desc,
            TCITMessageCategory category)
        {
            _code = code;
            _appId = appId;
            _description = desc;
            _category = category;
        }
        
        private void ReleaseResources()
        {
        }
        
        public String AppId
        {
            get
            {
                return _appId;
            }
        }
        
        public String Description
        {
            get
            {
                return _description;
            }
        }
        
        public UInt32 Code
        {
            get
            {
                return _code;
            }
        }
        
        public TCITMessageCategory Category
        {
            get
            {
                return _category;
            }
        }
        
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                this.ReleaseResources();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    
    unsafe public partial class TCITMessager : IDisposable
    {
        private TMessageHandler _event;
        
        /// <summary>
        /// Points to the native block built in the constructor; null after release.
        /// </summary>
        private TIBLErrorImpl* _iblError;
        
        /// <summary>
        /// Creates the native error callback object that the stack reports through: its slots call
        /// HandleError, HandleWarning and HandleInformation, and its GC root keeps their delegates.
        /// </summary>
        public TCITMessager()
        {
            TMessageDelegates delegates = new TMessageDelegates();
            delegates.Error = new TMessageDelegates.TErrorDelegate(HandleError);
            delegates.Warning = new TMessageDelegates.TWarningDelegate(HandleWarning);
            delegates.Information = new TMessageDelegates.TInformationDelegate(HandleInformation);
            // 24 scaled units hold three header slots at offsets 0, 4 and 8 (a zero, an int set to
            // 1, the GC root). They are followed by three function slots at 12, 16 and 20 for
            // Error, Warning and Information in that order: 6 × 4 = 24.
            _iblError = (TIBLErrorImpl*)Module1.@new((nuint)(24 * Module1.PointerScale));
            *(nint*)_iblError = 0;
            *(int*)((nint)_iblError + 4 * Module1.PointerScale) = 1;
            // Rooting the delegates keeps them from being collected while native code holds the
            // function pointers made from them. The root sits inside the block and must be freed
            // before the block is deleted.
            Module1.GcRootCreate((MessageDelegatesGcRoot*)((nint)_iblError + 8 * Module1.PointerScale));
            Module1.GcRootSet((MessageDelegatesGcRoot*)((nint)_iblError + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_iblError + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.Error);
            *(nint*)((nint)_iblError + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.Warning);
            *(nint*)((nint)_iblError + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.Information);
        }
        
        private void ReleaseResources()
        {
            ReleaseUnmanagedResources();
        }
        
        /// <summary>
        /// Releases the native error callback object once: clears its slots, frees its GC root and
        /// deletes it. A second call does nothing.
        /// </summary>
        private void ReleaseUnmanagedResources()
        {
            if (_iblError != null) {
                // Same order as in TCITCommunication: reset the slots, free the root at offset 8
                // while the block exists, delete the block, then null the pointer.
                Module1.Reset(_iblError);
                Module1.GcRootFree((MessageDelegatesGcRoot*)((nint)_iblError + 8 * Module1.PointerScale));
                Module1.delete(_iblError);
                _iblError = null;
            }
        }
        
        /// <summary>
        /// Throws TAPIException with TAPIError.InvalidPointer after Dispose.
        /// </summary>
        public IBLBase* GetBase()
        {
            if (_iblError == null) {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            return Module1.GetBase(_iblError);
        }
        
        public void Notify(TCITMessage message)
        {
            raise_MessageEvent(message);
        }
        
        /// <summary>
        /// The synchronized accessors lock this instance, so concurrent subscriptions do not
        /// overwrite each other.
        /// </summary>
        public event TMessageHandler MessageEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _event = (TMessageHandler) Delegate.Combine(_event, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _event = (TMessageHandler) Delegate.Remove(_event, value);
            }
        }
        [SpecialName()]
        unsafe protected void raise_MessageEvent(TCITMessage value0)
        {
            // Local copy so a concurrent removal cannot null the delegate between the check and
            // the call.
            TMessageHandler eh = _event;
            if (eh != null) {
                eh(value0);
            }
        }
        
        unsafe virtual protected void HandleError([In()] UInt32 Code,
            [In()] sbyte* pszAppId,
            [In()] sbyte* pszDescription)
        {
            String _appId = null;
            String _description = null;
            TCITMessage _msg = null;
            // Any exception, including one from a subscriber, is swallowed, so the message is
            // dropped rather than propagated into the native caller. The other two handlers differ
            // only in the category.
            try {
                _appId = new String(pszAppId);
                _description = new String(pszDescription);
                _msg = new TCITMessage(Code, _appId, _description, TCITMessageCategory.error);
                Notify(_msg);
            }
            catch (Exception) {
            }
        }
        
        unsafe virtual protected void HandleWarning([In()] UInt32 Code,
            [In()] sbyte* pszAppId,
            [In()] sbyte* pszDescription)
        {
            String _appId = null;
            String _description = null;
            TCITMessage _msg = null;
            try {
                _appId = new String(pszAppId);
                _description = new String(pszDescription);
                _msg = new TCITMessage(Code, _appId, _description, TCITMessageCategory.warning);
                Notify(_msg);
            }
            catch (Exception) {
            }
        }
        
        unsafe virtual protected void HandleInformation([In()] UInt32 Code,
            [In()] sbyte* pszAppId,
            [In()] sbyte* pszDescription)
        {
            String _appId = null;
            
            String _description = null;
            
            TCITMessage _msg = null;
            try {
                _appId = new String(pszAppId);
                _description = new String(pszDescription);
                _msg = new TCITMessage(Code, _appId, _description, TCITMessageCategory.informational);
                Notify(_msg);
            }
            catch (Exception) {
            }
        }
        
        /// <summary>
        /// Both branches reach ReleaseUnmanagedResources, so the native object is freed on either
        /// path.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                this.ReleaseResources();
            }
            else {
                this.ReleaseUnmanagedResources();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
