/*
 * Carries the list of replacement device addresses for one invoke ID, as built by
 * TCITDeviceReplacementNotifier from the native enumerator.
 */
using System;
using System.Collections.Generic;
using libde4fffdlnagdll;
using RENNELIX.Common;

namespace RENNELIX.LiveList
{
    public class TGetReplacementDevicesResponse : TLiveListEvent
    {
        #region Private member variables

        private List<TCLAddressSpec> _addressList;
        #endregion// Private member variables

        /// <summary>
        /// base.Dispose(true) runs only if the try does not reach result = true.
        /// </summary>
        public TGetReplacementDevicesResponse(uint invokeId, List<TCLAddressSpec> addressList)
            : base(invokeId)
        {
            Boolean result = false;
            try
            {
                _addressList = addressList;
                result = true;
            }
            finally
            {
                // Destructor is not rise up yet. 
                if (result == false)
                    base.Dispose(true);
            }
        }


        /// <summary>
        /// Dispose(true) drops the list before the base disposes; the finalizer path leaves
        /// everything to the base.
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
                base.Dispose(false);

        }

        private void DisposeOwn()
        {
            _addressList = null;
        }
        /// <summary>
        /// Returns the list that was passed in, not a copy, and null after Dispose(true).
        /// </summary>
        public List<TCLAddressSpec> AddressList
        {
            get
            {
                List<TCLAddressSpec> ret = _addressList;
                return ret;
            }
        }

    }
}
