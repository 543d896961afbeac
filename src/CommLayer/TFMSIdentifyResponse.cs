/*
 * Identification result. The handle, invoke ID and commRef go to the base, and the vendor, model
 * and revision strings are kept as given and returned by their properties.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TFMSIdentifyResponse : CNotififier, IDisposable
    {
        protected string _model;
        protected string _revision;
        protected string _vendor;

        /// <summary>
        /// The parameters come in the order vendor, model, revision, which differs from the order
        /// of the field declarations. Nothing is validated, so null or empty strings pass through.
        /// </summary>
        public TFMSIdentifyResponse(uint handle, uint invokeId, uint commRef, string vendor, string model, string revision) : base(handle, invokeId, commRef)
        {
            this._vendor = vendor;
            this._model = model;
            this._revision = revision;
        }

        private void Destroy()
        {
        }

        public string Vendor
        {
            get
            {
                return this._vendor;
            }
        }

        public string Model
        {
            get
            {
                return this._model;
            }
        }

        public string Revision
        {
            get
            {
                return this._revision;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // A call with false does nothing.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
