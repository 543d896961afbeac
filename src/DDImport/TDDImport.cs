using System;
using libde4fffdlnagdll;
using RENNELIX.Common;

namespace RENNELIX.DDImport
{
    /// <summary>
    /// Represents methods provided by the interface 'RENNELIX::IBLCFF2'.
    /// </summary> 
    public partial class TDDImport : TComponentBase
    {
        #region Private member variables

        private TCITMessager _messager;
        private Boolean _hasListener = false;
        unsafe protected IBLCFF2 *_iblCFF = null;
        #endregion

        /// <summary>
        /// Gets the CFF interface from the component factory, creates Messager and registers its
        /// callback object with the interface.
        /// </summary>
        unsafe public TDDImport()
        {
            _iblCFF = CreateInterface<IBLCFF2>((factory, ppInterface) => factory->CreateCFF(ppInterface));
            _messager = new TCITMessager();
            uint status = _iblCFF->AddListener(_messager.GetBase());
            if (status != 0)
            {
                throw new TAPIException((TAPIError)status);
            }
            _hasListener = true;
        }

        public TCITMessager Messager
        {
            get
            {
                return _messager;
            }
        }

        /// <summary>
        /// Releases what the import holds, once: unregisters the messager from the CFF interface,
        /// disposes the messager, then releases the interface.
        /// </summary>
        unsafe private void DisposeOwn()
        {
            if (_hasListener)
            {
                _iblCFF->RemoveListener(_messager.GetBase());
                _hasListener = false;
            }
            if (_messager != null)
            {
                _messager.Dispose();
                _messager = null;
            }
            if (_iblCFF != null)
            {
                ((IBLBase *)(_iblCFF))->Release();
                _iblCFF = null;
            }
        }

        /// <summary>
        /// The CFF interface; throws InvalidPointer when there is none.
        /// </summary>
        unsafe internal IBLCFF2 *GetCFFInterface()
        {
            if (_iblCFF == null)
            {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            return _iblCFF;
        }

        /// <summary>
        /// The version base interface is the CFF interface viewed as its IBLBase base.
        /// </summary>
        unsafe protected override IBLBase *GetVersionBaseInterface()
        {
            return (IBLBase *)GetCFFInterface();
        }

        /// <summary>
        /// Own state is released on both paths; the finally makes sure base disposal runs even if
        /// that throws.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeOwn();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    DisposeOwn();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
