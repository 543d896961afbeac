/*
 * Result of opening a connection. The handle, invoke ID and commRef go to the base, and
 * versionODCalled and profileNumberCalled are stored and read back unchanged.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TOpenConnectionResponse : CNotififier, IDisposable
    {
        protected ushort _profileNumberCalled;
        /// <summary>
        /// A signed short, while profileNumberCalled is unsigned; both are kept exactly as the
        /// caller passed them.
        /// </summary>
        protected short _versionODCalled;

        /// <summary>
        /// The version comes before the profile number here, the reverse of the field declarations.
        /// </summary>
        public TOpenConnectionResponse(uint handle, uint invokeId, uint commRef, short versionODCalled, ushort profileNumberCalled) : base(handle, invokeId, commRef)
        {
            this._versionODCalled = versionODCalled;
            this._profileNumberCalled = profileNumberCalled;
        }

        private void Destroy()
        {
        }

        public short VersionODCalled
        {
            get
            {
                return this._versionODCalled;
            }
        }

        public ushort ProfileNumberCalled
        {
            get
            {
                return this._profileNumberCalled;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
