// Stands in for the native fieldbus stack: a change of the H1 live list it reports to the H1 comm
// layer's callback (behind IBLH1LiveListProperties). It holds the values it was created with.

using RENNELIX.CommLayerH1;

namespace RENNELIX
{
    /// <summary>
    /// One live-list change: the comm-layer handle, the node address and its new state.
    /// </summary>
    internal unsafe class H1LiveListProperties : StandInObject
    {
        private readonly ushort _handle;
        private readonly byte _node;
        private readonly E_LIVELIST_H1_DEVICE_STATE _state;

        internal H1LiveListProperties(ushort handle, byte node, E_LIVELIST_H1_DEVICE_STATE state)
        {
            _handle = handle;
            _node = node;
            _state = state;
        }

        internal uint GetHandle(ushort* punHandle)
        {
            return Copy(_handle, punHandle);
        }

        internal uint GetNode(byte* puchNode)
        {
            return Copy(_node, puchNode);
        }

        internal uint GetState(E_LIVELIST_H1_DEVICE_STATE* pState)
        {
            return Copy(_state, pState);
        }
    }
}
