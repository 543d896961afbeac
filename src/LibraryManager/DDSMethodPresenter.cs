using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager.Interop.Standard;
using a;

namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Holds one delegate per presenter callback; native code calls through these, so the delegates
    /// must stay referenced while native code can reach them.
    /// </summary>
    internal class TMethodPresenterDelegates
    {
        /// <summary>
        /// The uint return is a status code handed back to the native caller.
        /// </summary>
        public unsafe delegate uint TDisplayDynamicsDelegate(sbyte* pszPrompt, IBLEnumerator* pEnum);

        public unsafe delegate uint TDisplayMessageDelegate(sbyte* pszMessage);

        public unsafe delegate uint TEditDeviceValueDelegate(sbyte* pszMessage, IBLBase* pItem, IBLBase* pIPCEntry, IBLBase* pIValue);

        public unsafe delegate uint TEditLocalValueDelegate(sbyte* pszMessage, IBLBase* pIValue);

        public unsafe delegate uint TGetAcknowledgementDelegate(sbyte* pszMessage);

        /// <summary>
        /// The chosen menu index is written back through piSelection rather than returned.
        /// </summary>
        public unsafe delegate uint TMenuDisplayDelegate(IBLBase* pItemAddress, IBLEnumerator* pEnum, int* piSelection);

        public unsafe delegate uint TSelectFromMenuDelegate(sbyte* pszMessage, IBLEnumerator* pEnum, int* piSelection);

        public TDisplayDynamicsDelegate DisplayDynamics;

        public TDisplayMessageDelegate DisplayMessage;

        public TEditDeviceValueDelegate EditDeviceValue;

        public TEditLocalValueDelegate EditLocalValue;

        public TGetAcknowledgementDelegate GetAcknowledgement;

        public TMenuDisplayDelegate MenuDisplay;

        public TSelectFromMenuDelegate SelectFromMenu;
    }

    public partial class TDDSMethodPresenterProxy : IDDSMethodPresenter, IDisposable
    {

        /// <summary>
        /// Every interface call is forwarded to this object; if it is null, every call throws.
        /// </summary>
        public IDDSMethodPresenter _iOriginal;

        public unsafe TMethodPresenterImpl* _methodPresenterImpl;
        #region Constructor & Destructor

        /// <summary>
        /// Either path ends in cwm, releasing the native presenter.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) {
                cwm();
            } else {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from calling cwm again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {
            cwm();
        }

        /// <summary>
        /// Releases the native method presenter once: clears its slots, frees its GC root and deletes
        /// it. A second call does nothing.
        /// </summary>
        private unsafe void cwm()
        {
            if (_methodPresenterImpl != null) {
                Module1.Reset(_methodPresenterImpl);
                Module1.GcRootFree((yi*)((nint)_methodPresenterImpl + 8 * Module1.PointerScale));
                Module1.delete(_methodPresenterImpl);
                _methodPresenterImpl = null;
            }
        }
        #endregion

        #region Public Attributes

        #endregion

        #region Public Methods

        public virtual void DisplayDynamics(string prompt, IEnumerator<TDDSItemStructure> enumItems)
        {
            _iOriginal.DisplayDynamics(prompt, enumItems);
        }

        public virtual void DisplayMessage(string message)
        {
            _iOriginal.DisplayMessage(message);
        }

        public virtual void EditDeviceValue(string message, TDDSItemStructure item, TPCEntry cacheEntry, TPCValue value)
        {
            _iOriginal.EditDeviceValue(message, item, cacheEntry, value);
        }

        public virtual void EditLocalValue(string message, TPCValue value)
        {
            _iOriginal.EditLocalValue(message, value);
        }

        public virtual void GetAcknowledgement(string message)
        {
            _iOriginal.GetAcknowledgement(message);
        }

        /// <summary>
        /// Returns the wrapped presenter's selection unchanged.
        /// </summary>
        public virtual int MenuDisplay(TDDSAddress menuItem, IEnumerator<string> enumOptions)
        {
            int temp = _iOriginal.MenuDisplay(menuItem, enumOptions);
            return temp;
        }

        public virtual int SelectFromMenu(string message, IEnumerator<string> enumOptions)
        {
            int temp = _iOriginal.SelectFromMenu(message, enumOptions);
            return temp;
        }
        #endregion

        #region Protected Attributes

        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
