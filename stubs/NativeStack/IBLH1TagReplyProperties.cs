// Stands in for the native fieldbus stack: the interface of the tag reply properties it hands to
// the H1 comm layer callback (no interface name for them appears in the library; named here).

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLH1TagReplyProperties of the stand-in stack: the reply to an H1 find-tag
    /// query (query type, device id, node, VFD reference, OD version, object index, selectors).
    /// </summary>
    public unsafe struct IBLH1TagReplyProperties
    {
        internal nint _object;

        public uint GetQueryType(H1CL_QUERY_TYPE* pQueryType)
        {
            return StandInObject.Of<H1TagReplyProperties>(_object).GetQueryType(pQueryType);
        }

        /// <summary>
        /// The device id as 32 characters padded with spaces and a terminating zero (33 bytes).
        /// </summary>
        public uint GetDeviceId(sbyte* pszDeviceId)
        {
            return StandInObject.Of<H1TagReplyProperties>(_object).GetDeviceId(pszDeviceId);
        }

        public uint GetNode(byte* puchNode)
        {
            return StandInObject.Of<H1TagReplyProperties>(_object).GetNode(puchNode);
        }

        public uint GetVfdReference(uint* pulVfdReference)
        {
            return StandInObject.Of<H1TagReplyProperties>(_object).GetVfdReference(pulVfdReference);
        }

        public uint GetOdVersion(ushort* punOdVersion)
        {
            return StandInObject.Of<H1TagReplyProperties>(_object).GetOdVersion(punOdVersion);
        }

        public uint GetIndex(uint* pulIndex)
        {
            return StandInObject.Of<H1TagReplyProperties>(_object).GetIndex(pulIndex);
        }

        public uint GetSelectorCount(ushort* punCount)
        {
            return StandInObject.Of<H1TagReplyProperties>(_object).GetSelectorCount(punCount);
        }

        public uint GetSelector(ushort unIndex, ushort* punSelector)
        {
            return StandInObject.Of<H1TagReplyProperties>(_object).GetSelector(unIndex, punSelector);
        }
    }
}
