/*
 * Notification for an error callback. It carries the subscription service together with the error
 * class, error code, additional code and additional description, and has getters for the service,
 * class, code and description.
 */
namespace RENNELIX.Alarms
{
    public class TOnError : CNotififier
    {
        /// <summary>
        /// Kept as passed; HandleOnError fills it from the native service value.
        /// </summary>
        private E_CL_SUBSCRIPTION_SERVICE _service;
        private byte _nErrorClass;
        private byte _nErrorCode;
        private string _strAddDescr;
        private byte _nAddCode;

        public TOnError(uint hCLHandle, uint ulID, E_CL_SUBSCRIPTION_SERVICE service, byte nErrorClass, byte nErrorCode, byte nAddCode, string strAddDescr) : base(hCLHandle, ulID)
        {
            // If anything in the try throws, constructed stays false and the finally disposes the
            // base before the exception leaves the constructor.
            bool constructed = false;
            try
            {
                this._service = service;
                this._nErrorClass = nErrorClass;
                this._nErrorCode = nErrorCode;
                this._nAddCode = nAddCode;
                this._strAddDescr = strAddDescr;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        private void Destroy()
        {
        }

        public E_CL_SUBSCRIPTION_SERVICE service
        {
            get
            {
                return this._service;
            }
        }

        public byte nErrorClass
        {
            get
            {
                return this._nErrorClass;
            }
        }

        public byte nErrorCode
        {
            get
            {
                return this._nErrorCode;
            }
        }

        public string strAddDescr
        {
            get
            {
                return this._strAddDescr;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.Destroy();
                }
                finally
                {
                    // In finally so the base dispose still happens if Destroy throws; a call with
                    // false goes straight to the base.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

}
