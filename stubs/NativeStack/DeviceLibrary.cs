// Stands in for the native fieldbus stack: its library manager (behind IBLLibManager5). It has no
// device descriptions and talks to no device: it builds a device instance from the identification,
// address and block connection information it is given, and reports that through the registered
// messagers.

using System.Runtime.InteropServices;
using System.Threading;

namespace RENNELIX
{
    /// <summary>
    /// The library manager of the stand-in stack. Its listeners are messagers.
    /// </summary>
    internal unsafe class DeviceLibrary : StackComponent
    {
        private static int _lastDeviceHandle;

        /// <summary>
        /// Builds a device instance: the next device handle (1, 2, ... in creation order) and one
        /// block for each block connection information (its id as the block index, its profile,
        /// profile revision and tag), all read through their getters (the objects are not kept).
        /// *ppDevice gets the device query with one reference. Reports an information (code 0)
        /// naming the handle, the identification, the address (when given), the number of blocks
        /// and whether online and registered notifiers were asked (no notifier is simulated).
        /// Returns InvalidPointer for a null pDevIdent or ppDevice, else Success: without device
        /// descriptions every identification is accepted.
        /// </summary>
        internal uint GetDeviceInstance(IBLBase* pDevIdent, IBLBase* pAddress, uint ulBlockConnInfoCount, IBLBase** ppBlockConnInfo, byte bOnline, byte bRegisterNotifiers, IBLDDSDeviceQuery3** ppDevice)
        {
            if (pDevIdent == null || ppDevice == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            DevIdentification* identification = (DevIdentification*)pDevIdent;
            uint manufacturerId = 0;
            ushort deviceType = 0;
            byte deviceRevision = 0;
            byte ddRevision = 0;
            Module1.GetManufacturerId(identification, &manufacturerId);
            Module1.GetDeviceType(identification, &deviceType);
            Module1.GetDeviceRevision(identification, &deviceRevision);
            Module1.GetDdRevision(identification, &ddRevision);
            int handle = Interlocked.Increment(ref _lastDeviceHandle);
            DDSDeviceQuery device = new DDSDeviceQuery(handle);
            for (uint i = 0; i < ulBlockConnInfoCount; i++)
            {
                BlockConnectionInfo* block = (BlockConnectionInfo*)ppBlockConnInfo[i];
                ushort profile = 0;
                ushort profileRevision = 0;
                Module1.GetProfile(block, &profile);
                Module1.GetProfileRevision(block, &profileRevision);
                device.Add(Module1.GetId(block), profile, profileRevision, Marshal.PtrToStringAnsi((nint)Module1.GetTag(block)));
            }
            string text = "device " + handle + ": manufacturer 0x" + manufacturerId.ToString("X6") + ", type 0x" + deviceType.ToString("X4")
                + ", revision " + deviceRevision + ", DD revision " + ddRevision;
            if (pAddress != null)
            {
                ushort linkId = 0;
                byte node = 0;
                Module1.GetLinkId((CLAddressSpec*)pAddress, &linkId);
                Module1.GetNode((CLAddressSpec*)pAddress, &node);
                text += ", link " + linkId + " node " + node;
            }
            text += ", " + ulBlockConnInfoCount + " blocks, " + (bOnline != 0 ? "online" : "offline")
                + (bRegisterNotifiers != 0 ? ", notifiers registered" : ", no notifiers");
            *ppDevice = device.Interface<IBLDDSDeviceQuery3>();
            ReportInformation(0, "LibManager", text);
            return (uint)TAPIError.Success;
        }
    }
}
