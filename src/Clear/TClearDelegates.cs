/*
 * Holds the five delegate types and instances that TCITClear turns into native function pointers.
 * TCITClear's GC root keeps this single object, and through it all five delegates, alive while the
 * native block exists.
 */
namespace RENNELIX.Clear
{
    internal class TClearDelegates
    {
        public delegate void TOnClearHSEDeviceDelegate(uint ulInvokeID);
        public delegate void TOnClearPortDelegate(uint ulInvokeID);
        public delegate void TOnClearH1DeviceDelegate(uint ulInvokeID);
        public unsafe delegate void TOnClearErrorDelegate(uint ulInvokeID, IBLFFErrorInfo* pErrorInfo);
        /// <summary>
        /// The uint that is returned goes back to the native caller; HandleCLGetHandle returns 0,
        /// or 11 if its write throws.
        /// </summary>
        public unsafe delegate uint TCLGetHandleDelegate(uint* phCLHandle);

        public TOnClearHSEDeviceDelegate OnClearHSEDevice;
        public TOnClearPortDelegate OnClearPort;
        public TOnClearH1DeviceDelegate OnClearH1Device;
        public TOnClearErrorDelegate OnClearError;
        public TCLGetHandleDelegate CLGetHandle;
            
    }
}
