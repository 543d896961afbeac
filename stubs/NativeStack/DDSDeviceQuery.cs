// Stands in for the native fieldbus stack: the query about a device instance (behind
// IBLDDSDeviceQuery3). It reads no device description and talks to no device: it holds the
// device handle and the blocks it was given.

using System.Collections.Generic;

namespace RENNELIX
{
    /// <summary>
    /// A device instance of the stand-in stack: its handle and its function blocks, each with
    /// index, profile, profile revision and tag. The block handles are the blocks' positions,
    /// counted from 1. Tags are native copies that live as long as the query.
    /// </summary>
    internal unsafe class DDSDeviceQuery : StandInObject
    {
        private struct Block
        {
            internal uint Index;
            internal ushort Profile;
            internal ushort ProfileRevision;
            internal sbyte* Tag;
        }

        private readonly int _deviceHandle;
        private readonly List<Block> _blocks = new List<Block>();
        private readonly DDSBlockQuery _blockQuery = new DDSBlockQuery();

        internal DDSDeviceQuery(int deviceHandle)
        {
            _deviceHandle = deviceHandle;
        }

        /// <summary>
        /// Adds a block; its handle is its position (from 1).
        /// </summary>
        internal DDSDeviceQuery Add(uint index, ushort profile, ushort profileRevision, string tag)
        {
            _blocks.Add(new Block { Index = index, Profile = profile, ProfileRevision = profileRevision, Tag = Module1.NewString(tag) });
            return this;
        }

        internal uint GetDeviceHandle(int* phDevice)
        {
            return Copy(_deviceHandle, phDevice);
        }

        internal uint GetBlockCount(uint* pulCount)
        {
            return Copy((uint)_blocks.Count, pulCount);
        }

        internal uint GetBlock(uint ulIndex, int* phBlock, uint* pulBlockIndex, ushort* punProfile, ushort* punProfileRev)
        {
            if (phBlock == null || pulBlockIndex == null || punProfile == null || punProfileRev == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            if (ulIndex >= (uint)_blocks.Count)
            {
                return (uint)TAPIError.InvalidArgument;
            }
            var block = _blocks[(int)ulIndex];
            *phBlock = (int)ulIndex + 1;
            *pulBlockIndex = block.Index;
            *punProfile = block.Profile;
            *punProfileRev = block.ProfileRevision;
            return (uint)TAPIError.Success;
        }

        internal uint GetBlockTag(uint ulIndex, sbyte* pszOut, uint* pSize)
        {
            if (ulIndex >= (uint)_blocks.Count)
            {
                return (uint)TAPIError.InvalidArgument;
            }
            return Module1.CopyString(_blocks[(int)ulIndex].Tag, pszOut, pSize);
        }

        internal uint GetBlockQuery(IBLDDSBlockQuery2** ppBlockQuery)
        {
            if (ppBlockQuery == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            _blockQuery.AddRef();
            *ppBlockQuery = _blockQuery.Interface<IBLDDSBlockQuery2>();
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// Frees the tags and releases the block query.
        /// </summary>
        protected override void Destroy()
        {
            foreach (var block in _blocks)
            {
                Module1.delete(block.Tag);
            }
            _blocks.Clear();
            _blockQuery.Release();
        }
    }
}
