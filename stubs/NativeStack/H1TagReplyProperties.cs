// Stands in for the native fieldbus stack: the reply to an H1 find-tag query it reports to the H1
// comm layer's callback (behind IBLH1TagReplyProperties). It holds the values it was created with;
// it does not ask any device.

namespace RENNELIX
{
    /// <summary>
    /// One find-tag reply: query type, device id, node, VFD reference, OD version, object index and
    /// selectors.
    /// </summary>
    internal unsafe class H1TagReplyProperties : StandInObject
    {
        private readonly H1CL_QUERY_TYPE _queryType;
        private readonly string _deviceId;
        private readonly byte _node;
        private readonly uint _vfdReference;
        private readonly ushort _odVersion;
        private readonly uint _index;
        private readonly ushort[] _selectors;

        internal H1TagReplyProperties(H1CL_QUERY_TYPE queryType, string deviceId, byte node, uint vfdReference, ushort odVersion, uint index, params ushort[] selectors)
        {
            _queryType = queryType;
            _deviceId = deviceId;
            _node = node;
            _vfdReference = vfdReference;
            _odVersion = odVersion;
            _index = index;
            _selectors = selectors;
        }

        internal uint GetQueryType(H1CL_QUERY_TYPE* pQueryType)
        {
            return Copy(_queryType, pQueryType);
        }

        internal uint GetDeviceId(sbyte* pszDeviceId)
        {
            if (pszDeviceId == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            Module1.CopyTag(_deviceId, pszDeviceId);
            pszDeviceId[32] = 0;
            return (uint)TAPIError.Success;
        }

        internal uint GetNode(byte* puchNode)
        {
            return Copy(_node, puchNode);
        }

        internal uint GetVfdReference(uint* pulVfdReference)
        {
            return Copy(_vfdReference, pulVfdReference);
        }

        internal uint GetOdVersion(ushort* punOdVersion)
        {
            return Copy(_odVersion, punOdVersion);
        }

        internal uint GetIndex(uint* pulIndex)
        {
            return Copy(_index, pulIndex);
        }

        internal uint GetSelectorCount(ushort* punCount)
        {
            return Copy((ushort)_selectors.Length, punCount);
        }

        internal uint GetSelector(ushort unIndex, ushort* punSelector)
        {
            if (punSelector == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            if (unIndex >= _selectors.Length)
            {
                return (uint)TAPIError.InvalidArgument;
            }
            *punSelector = _selectors[unIndex];
            return (uint)TAPIError.Success;
        }
    }
}
