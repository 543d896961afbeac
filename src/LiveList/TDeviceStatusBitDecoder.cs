using System;
using libde4fffdlnagdll;

namespace RENNELIX.LiveList
{
    public class TDeviceStatusBitDecoder : IDisposable
    {
        public TDeviceStatusBitDecoder()
        { 
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
                DisposeOwn();
        }

        private void DisposeOwn()
        {
        }

        /// <summary>
        /// True unless the no-compatibility bit is set. All of the bits in this decoder's mask must
        /// be set for a test to match, not just any one of them.
        /// </summary>
        public static Boolean IsH1DevicePresent(UInt32 status)
        {
            Boolean ret;
            // if bit Master/Compatibility requests no H1 exist, a compatible device(a lonw DE device) may exist.
            if ((status & (UInt32)Livelist_StatusBits.LIVELIST_STS_NO_COMPATIBILITY) == (UInt32)Livelist_StatusBits.LIVELIST_STS_NO_COMPATIBILITY)
                ret = false;
            else
                ret = true;

            return ret;
        }


        /// <summary>
        /// True unless the no-HSE bit is set; a compatible device may still be present when this
        /// returns false.
        /// </summary>
        public static Boolean IsHSEDevicePresent(UInt32 status)
        {
            Boolean ret;
            // if bit H1 Host requests no HSE exist, a compatible device(a lonw DE device) may exist.
            if ((status & (UInt32)Livelist_StatusBits.LIVELIST_STS_NO_HSE) == (UInt32)Livelist_StatusBits.LIVELIST_STS_NO_HSE)
                ret = false;
            else
                ret = true;

            return ret;
        }

        /// <summary>
        /// Matching the primary/secondary bit is reported as secondary.
        /// </summary>
        public static Boolean IsLinkingDeviceSecondary(UInt32 status)
        {
            Boolean ret;
            //  if bit Primary/Secondary Capio requests, that the device is 'Primary'
            if ((status & (UInt32)Livelist_StatusBits.LIVELIST_STS_PRIMARY_SECONDARY_CAPIO) == (UInt32)Livelist_StatusBits.LIVELIST_STS_PRIMARY_SECONDARY_CAPIO)
                ret = true;
            else
                ret = false;

            return ret;
        }

        /// <summary>
        /// A port counts as present only when neither the no-port bit nor the port-length bit is
        /// set; either one makes it absent.
        /// </summary>
        public static Boolean IsPortPresent(UInt32 status)
        {
            Boolean ret;
            // check bit Communication port present and Communication port length. If they are wrong, the device is not present
            if ((status & (UInt32)Livelist_StatusBits.LIVELIST_STS_NO_COM_PORT) ==
                    (UInt32)Livelist_StatusBits.LIVELIST_STS_NO_COM_PORT)
                ret = false;
            else if ((status & (UInt32)Livelist_StatusBits.LIVELIST_STS_COM_PORT_LENGTH) ==
                     (UInt32)Livelist_StatusBits.LIVELIST_STS_COM_PORT_LENGTH)
                ret = false;
            else
                ret = true;

            return ret;
        }

        /// <summary>
        /// The duplicate tests each look at a single flag and are independent of each other, so
        /// more than one can be true for the same status.
        /// </summary>
        public static Boolean DuplicateNodes(UInt32 status)
        {
            Boolean ret;
            // check bit duplicate nodes
            if ((status & (UInt32)Livelist_StatusBits.LIVELIST_STS_DUPLICATE_NODES) ==
                (UInt32)Livelist_StatusBits.LIVELIST_STS_DUPLICATE_NODES)
                ret = true;
            else
                ret = false;

            return ret;
        }

        public static Boolean DuplicatePDTag(UInt32 status)
        {
            Boolean ret;
            // check bit duplicate PDTags
            if ((status & (UInt32)Livelist_StatusBits.LIVELIST_STS_DUPLICATE_TAGS) ==
                (UInt32)Livelist_StatusBits.LIVELIST_STS_DUPLICATE_TAGS)
                ret = true;
            else
                ret = false;

            return ret;
        }

        public static Boolean DuplicateLinkID(UInt32 status)
        {
            Boolean ret;
            // check bit duplicate Link IDs
            if ((status & (UInt32)Livelist_StatusBits.LIVELIST_STS_DUPLICATE_LINK_IDS) ==
                (UInt32)Livelist_StatusBits.LIVELIST_STS_DUPLICATE_LINK_IDS)
                ret = true;
            else
                ret = false;

            return ret;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
