// Stands in for the native fieldbus stack: the interface of the live-list change properties it
// hands to the H1 comm layer callback (no interface name for them appears in the library; named
// here).

using RENNELIX.CommLayerH1;

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLH1LiveListProperties of the stand-in stack: a change of the H1 live list
    /// that the H1 comm layer reports (comm-layer handle, node address, new device state).
    /// </summary>
    public unsafe struct IBLH1LiveListProperties
    {
        internal nint _object;

        public uint GetHandle(ushort* punHandle)
        {
            return StandInObject.Of<H1LiveListProperties>(_object).GetHandle(punHandle);
        }

        public uint GetNode(byte* puchNode)
        {
            return StandInObject.Of<H1LiveListProperties>(_object).GetNode(puchNode);
        }

        public uint GetState(E_LIVELIST_H1_DEVICE_STATE* pState)
        {
            return StandInObject.Of<H1LiveListProperties>(_object).GetState(pState);
        }
    }
}
