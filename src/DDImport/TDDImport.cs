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

        public TCITMessager Messager
        {
            get
            {
                TCITMessager ret = _messager;
                return ret;
            }
        }

        /// <summary>
        /// The version base interface is the CFF interface viewed as its IBLBase base.
        /// </summary>
        unsafe protected override IBLBase *GetVersionBaseInterface()
        {
            IBLBase *ret;
            IBLCFF2 *vBase = GetCFFInterface();
            ret = ((IBLBase *)(vBase));
            return ret;
        }

        /// <summary>
        /// Own state is released on both paths; the finally makes sure base disposal runs even if
        /// that throws.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing == true)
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
