/*
 * Lets native method execution call back into a managed IDDSMethodPresenter to show messages and
 * dynamic values, ask for acknowledgement, edit values and choose from menus. The constructor
 * builds a native block with seven function-pointer slots aimed at the Handle methods and roots
 * their delegates in that block. Each Handle method turns native pointers into managed strings,
 * wrappers or lists and calls the matching virtual method, which forwards to the wrapped
 * presenter. It then reports success or failure as a status code, and the menu handlers also write
 * the chosen index back through a pointer. ReleaseNativeObject frees the block, and after that
 * GetBase throws.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager.Interop.Standard;
using a;

namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Holds the seven delegates behind the native slots. The object is stored in the GC root, so
    /// the delegates outlive the constructor for as long as native code can call them.
    /// </summary>
    internal class TMethodPresenterDelegates
    {
        public unsafe delegate uint TDisplayDynamicsDelegate(sbyte* pszPrompt, IBLEnumerator* pEnum);

        public unsafe delegate uint TDisplayMessageDelegate(sbyte* pszMessage);

        public unsafe delegate uint TEditDeviceValueDelegate(sbyte* pszMessage, IBLBase* pItem, IBLBase* pIPCEntry, IBLBase* pIValue);

        public unsafe delegate uint TEditLocalValueDelegate(sbyte* pszMessage, IBLBase* pIValue);

        public unsafe delegate uint TGetAcknowledgementDelegate(sbyte* pszMessage);

        /// <summary>
        /// The chosen index goes back through piSelection, while the uint return carries only the
        /// status.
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
        /// The wrapped presenter. It is public and unchecked, so replacing it changes where every
        /// later callback goes. A null makes each forwarded call throw, which the Handle methods
        /// turn into status 11.
        /// </summary>
        public IDDSMethodPresenter _iOriginal;

        /// <summary>
        /// Set in the constructor and null after ReleaseNativeObject; GetBase checks it before use.
        /// </summary>
        public unsafe TMethodPresenterImpl* _methodPresenterImpl;
        #region Constructor & Destructor

        /// <summary>
        /// Wraps the user's presenter and creates the native presenter a running method calls: its
        /// slots call the Handle methods, and its GC root keeps their delegates.
        /// </summary>
        public unsafe TDDSMethodPresenterProxy(IDDSMethodPresenter iOriginal)
        {
            _iOriginal = iOriginal;
            TMethodPresenterDelegates delegates = new TMethodPresenterDelegates();
            delegates.DisplayDynamics = new TMethodPresenterDelegates.TDisplayDynamicsDelegate(HandleDisplayDynamics);
            delegates.DisplayMessage = new TMethodPresenterDelegates.TDisplayMessageDelegate(HandleDisplayMessage);
            delegates.EditDeviceValue = new TMethodPresenterDelegates.TEditDeviceValueDelegate(HandleEditDeviceValue);
            delegates.EditLocalValue = new TMethodPresenterDelegates.TEditLocalValueDelegate(HandleEditLocalValue);
            delegates.GetAcknowledgement = new TMethodPresenterDelegates.TGetAcknowledgementDelegate(HandleGetAcknowledgement);
            delegates.MenuDisplay = new TMethodPresenterDelegates.TMenuDisplayDelegate(HandleMenuDisplay);
            delegates.SelectFromMenu = new TMethodPresenterDelegates.TSelectFromMenuDelegate(HandleSelectFromMenu);
            // The layout in PointerScale units: a slot at 0 set to 0, an int at 4 set to 1 and the
            // GC root at 8. Seven function pointers follow every 4 units from 12 to 36, in the
            // order DisplayDynamics, DisplayMessage, EditDeviceValue, EditLocalValue,
            // GetAcknowledgement, MenuDisplay and SelectFromMenu.
            _methodPresenterImpl = (TMethodPresenterImpl*)Module1.@new((nuint)(40 * Module1.PointerScale));
            *(nint*)_methodPresenterImpl = 0;
            *(int*)((nint)_methodPresenterImpl + 4 * Module1.PointerScale) = 1;
            Module1.GcRootCreate((MethodPresenterDelegatesGcRoot*)((nint)_methodPresenterImpl + 8 * Module1.PointerScale));
            // After the constructor returns, this root is the only reference to the delegates
            // object, and that reference keeps the function pointers below valid.
            Module1.GcRootSet((MethodPresenterDelegatesGcRoot*)((nint)_methodPresenterImpl + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_methodPresenterImpl + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.DisplayDynamics);
            *(nint*)((nint)_methodPresenterImpl + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.DisplayMessage);
            *(nint*)((nint)_methodPresenterImpl + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.EditDeviceValue);
            *(nint*)((nint)_methodPresenterImpl + 24 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.EditLocalValue);
            *(nint*)((nint)_methodPresenterImpl + 28 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.GetAcknowledgement);
            *(nint*)((nint)_methodPresenterImpl + 32 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.MenuDisplay);
            *(nint*)((nint)_methodPresenterImpl + 36 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.SelectFromMenu);
        }

        /// <summary>
        /// Either path ends in ReleaseNativeObject, releasing the native presenter.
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
        /// Releases the native method presenter once: clears its slots, frees its GC root and deletes
        /// it. A second call does nothing.
        /// </summary>
        private unsafe void ReleaseNativeObject()
        {
            if (_methodPresenterImpl != null) {
                Module1.Reset(_methodPresenterImpl);
                // The GC root lives inside the block, so it is freed before delete releases the
                // block's memory.
                Module1.GcRootFree((MethodPresenterDelegatesGcRoot*)((nint)_methodPresenterImpl + 8 * Module1.PointerScale));
                Module1.delete(_methodPresenterImpl);
                _methodPresenterImpl = null;
            }
        }
        #endregion

        #region Public Attributes

        #endregion

        #region Public Methods

        /// <summary>
        /// Throws InvalidPointer when no native presenter exists, for example after release.
        /// </summary>
        public unsafe IBLBase* GetBase()
        {
            if (_methodPresenterImpl == null) {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            IBLBase* result = Module1.GetBase(_methodPresenterImpl);
            return result;
        }

        /// <summary>
        /// The Handle methods call these virtual methods, so a subclass can override one to change
        /// or bypass what reaches the wrapped presenter.
        /// </summary>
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
        /// The returned int is the selection that HandleMenuDisplay writes back to the native
        /// caller, passed through unchanged.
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

        /// <summary>
        /// Called from native code. The items are borrowed: each TDDSItemStructure takes a
        /// reference of its own. Each handler returns 0, or 11 when anything throws, the user's
        /// presenter included.
        /// </summary>
        protected unsafe virtual uint HandleDisplayDynamics(sbyte* pszPrompt, IBLEnumerator* pEnum)
        {
            uint result = 0;
            string prompt = null;
            // The native enumerator is read into a list before the presenter is called. The
            // presenter gets the list's enumerator, not the native one.
            List<TDDSItemStructure> items = null;
            try {
                prompt = new String(pszPrompt);
                items = TNativeEnumerator.ToList<TDDSItemStructure>(pEnum, item => NewItemStructure((IBLBase*)item));
                DisplayDynamics(prompt, items.GetEnumerator());
            } catch (Exception) {
                result = 11u;
            }
            return result;
        }

        protected unsafe virtual uint HandleDisplayMessage(sbyte* pszMessage)
        {
            uint result = 0;
            string message = null;
            try {
                message = new String(pszMessage);
                DisplayMessage(message);
            } catch (Exception) {
                result = 11u;
            }
            return result;
        }

        /// <summary>
        /// Item, cache entry and value are borrowed: their wrappers take references of their own.
        /// </summary>
        protected unsafe virtual uint HandleEditDeviceValue(sbyte* pszMessage, IBLBase* pItem, IBLBase* pIPCEntry, IBLBase* pIValue)
        {
            uint result = 0;
            string message = null;
            TDDSItemStructure item = null;
            TPCEntry cacheEntry = null;
            TPCValue value = null;
            try {
                message = new String(pszMessage);
                item = NewItemStructure(pItem);
                pIPCEntry->AddRef();
                cacheEntry = new TPCEntry((IBLPCEntry*)pIPCEntry);
                pIValue->AddRef();
                value = new TPCValue((IBLPCValue*)pIValue);
                // EditDeviceValue runs only after all four conversions succeed. A failure in any
                // of them gives status 11 without calling the presenter.
                EditDeviceValue(message, item, cacheEntry, value);
            } catch (Exception) {
                result = 11u;
            }
            return result;
        }

        protected unsafe virtual uint HandleEditLocalValue(sbyte* pszMessage, IBLBase* pIValue)
        {
            uint result = 0;
            string message = null;
            TPCValue value = null;
            try {
                message = new String(pszMessage);
                pIValue->AddRef();
                value = new TPCValue((IBLPCValue*)pIValue);
                // As in HandleEditDeviceValue, the presenter is reached only after the message and
                // the value wrapper are both built.
                EditLocalValue(message, value);
            } catch (Exception) {
                result = 11u;
            }
            return result;
        }

        protected unsafe virtual uint HandleGetAcknowledgement(sbyte* pszMessage)
        {
            uint result = 0;
            string message = null;
            try {
                message = new String(pszMessage);
                GetAcknowledgement(message);
            } catch (Exception) {
                result = 11u;
            }
            return result;
        }

        /// <summary>
        /// The options are StringProperty objects; the selection is written through piSelection.
        /// </summary>
        protected unsafe virtual uint HandleMenuDisplay(IBLBase* pItemAddress, IBLEnumerator* pEnum, int* piSelection)
        {
            uint result = 0;
            TDDSAddress menuItem = null;
            List<string> options = null;
            try {
                // The address and every option are converted before MenuDisplay runs, so the
                // presenter always sees a complete option list.
                menuItem = TDDSAddress.FromNative(pItemAddress);
                options = TNativeEnumerator.ToList<string>(pEnum, item => OptionText((StringProperty*)item));
                *piSelection = MenuDisplay(menuItem, options.GetEnumerator());
            } catch (Exception) {
                // On this path piSelection is never written, so the native caller keeps whatever
                // value it passed in.
                result = 11u;
            }
            return result;
        }

        /// <summary>
        /// Works like HandleMenuDisplay, except that a prompt string replaces the item address.
        /// </summary>
        protected unsafe virtual uint HandleSelectFromMenu(sbyte* pszMessage, IBLEnumerator* pEnum, int* piSelection)
        {
            uint result = 0;
            string message = null;
            List<string> options = null;
            try {
                message = new String(pszMessage);
                options = TNativeEnumerator.ToList<string>(pEnum, item => OptionText((StringProperty*)item));
                *piSelection = SelectFromMenu(message, options.GetEnumerator());
            } catch (Exception) {
                result = 11u;
            }
            return result;
        }

        /// <summary>
        /// Wraps a borrowed native item structure with a reference of its own.
        /// </summary>
        private static unsafe TDDSItemStructure NewItemStructure(IBLBase* pItem)
        {
            pItem->AddRef();
            TDDSItemStructure result = new TDDSItemStructure((IBLDDSItemStructure*)pItem);
            return result;
        }

        /// <summary>
        /// The text of a menu option, read with StringProperty's two-call size protocol.
        /// </summary>
        private static unsafe string OptionText(StringProperty* pOption)
        {
            uint size = 0;
            // A null buffer asks only for the size. The second call then fills a stack buffer of
            // that many bytes; for example, a reported size of 6 reserves 6 bytes.
            Module1.GetString(pOption, null, &size);
            sbyte* text = stackalloc sbyte[(int)size];
            Module1.GetString(pOption, text, &size);
            // The text is copied into a managed string here because the stackalloc buffer is gone
            // once this method returns.
            string result = new String(text);
            return result;
        }
        #endregion
        // End Class
    }
}
