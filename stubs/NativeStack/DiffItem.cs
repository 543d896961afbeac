// Stands in for the native fieldbus stack: one item of a difference report it hands to a download
// callback (behind IBLDiffItemBase, IBLDiffBlock and IBLDiffConnection). It holds what it was given:
// the stand-in compares no project data; the caller (the stack's side, in a test) builds the report.

using System.Collections.Generic;
using RENNELIX.Common;

namespace RENNELIX
{
    /// <summary>
    /// An item of a difference report: item kind and change kind (native codes), children, and the
    /// values of its kind (configuration ids, device address and type, block info, connection
    /// endpoint name and block, parameter index). The report handed to the callback is a top item:
    /// its children are the root items and its change kind is that of the alarm configuration.
    /// Strings and the address are native copies that live as long as the item.
    /// </summary>
    internal unsafe class DiffItem : StandInObject
    {
        private readonly uint _itemType;
        private readonly uint _changeKind;
        private readonly List<DiffItem> _children = new List<DiffItem>();
        private sbyte* _appId;
        private sbyte* _userTag;
        private sbyte* _name;
        private sbyte* _tag;
        private CLAddressSpec* _address;
        private uint _manufacId;
        private ushort _devType;
        private byte _devRev;
        private byte _ddRev;
        private uint _index;
        private uint _subIndex;
        private ushort _profile;
        private ushort _profileRevision;
        private bool _indexRelative;
        private bool _structured;
        private DiffItem _block;

        internal DiffItem(uint itemType, uint changeKind)
        {
            _itemType = itemType;
            _changeKind = changeKind;
        }

        /// <summary>
        /// Adds a child; the item takes over the creator's reference.
        /// </summary>
        internal DiffItem Add(DiffItem child)
        {
            _children.Add(child);
            return this;
        }

        internal DiffItem Configuration(string appId, string userTag)
        {
            _appId = Module1.NewString(appId);
            _userTag = Module1.NewString(userTag);
            return this;
        }

        internal DiffItem Device(TCLAddressSpec address, uint manufacId, ushort devType, byte devRev, byte ddRev)
        {
            _address = address.ToNative();
            _manufacId = manufacId;
            _devType = devType;
            _devRev = devRev;
            _ddRev = ddRev;
            return this;
        }

        internal DiffItem Link(TCLAddressSpec address)
        {
            _address = address.ToNative();
            return this;
        }

        internal DiffItem Block(uint index, ushort profile, ushort profileRevision, string tag)
        {
            _index = index;
            _profile = profile;
            _profileRevision = profileRevision;
            _tag = Module1.NewString(tag);
            return this;
        }

        /// <summary>
        /// A connection endpoint: its name and the block item it belongs to (borrowed).
        /// </summary>
        internal DiffItem Endpoint(string name, DiffItem block)
        {
            _name = Module1.NewString(name);
            _block = block;
            return this;
        }

        internal DiffItem Parameter(string name, uint index, uint subIndex, bool indexRelative, bool structured)
        {
            _name = Module1.NewString(name);
            _index = index;
            _subIndex = subIndex;
            _indexRelative = indexRelative;
            _structured = structured;
            return this;
        }

        internal uint GetItemType(uint* pType)
        {
            *pType = _itemType;
            return (uint)TAPIError.Success;
        }

        internal uint GetChangeKind(uint* pKind)
        {
            *pKind = _changeKind;
            return (uint)TAPIError.Success;
        }

        internal uint GetChildCount(uint* pCount)
        {
            *pCount = (uint)_children.Count;
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// *ppChild gets the child with one reference.
        /// </summary>
        internal uint GetChild(uint ulIndex, IBLDiffItemBase** ppChild)
        {
            if (ulIndex >= _children.Count)
            {
                return (uint)TAPIError.InvalidArgument;
            }
            _children[(int)ulIndex].AddRef();
            *ppChild = _children[(int)ulIndex].Interface<IBLDiffItemBase>();
            return (uint)TAPIError.Success;
        }

        internal uint GetApplicationId(sbyte** ppszAppId)
        {
            *ppszAppId = _appId;
            return (uint)TAPIError.Success;
        }

        internal uint GetUserTag(sbyte** ppszUserTag)
        {
            *ppszUserTag = _userTag;
            return (uint)TAPIError.Success;
        }

        internal uint GetName(sbyte** ppszName)
        {
            *ppszName = _name;
            return (uint)TAPIError.Success;
        }

        internal uint GetAddress(IBLBase** ppAddress)
        {
            *ppAddress = (IBLBase*)_address;
            return (uint)TAPIError.Success;
        }

        internal uint GetDeviceIdentification(uint* pManufacId, ushort* pDevType, byte* pDevRev, byte* pDDRev)
        {
            *pManufacId = _manufacId;
            *pDevType = _devType;
            *pDevRev = _devRev;
            *pDDRev = _ddRev;
            return (uint)TAPIError.Success;
        }

        internal uint GetParameterIndex(uint* pIndex, uint* pSubIndex, byte* pIndexRelative, byte* pStructured)
        {
            *pIndex = _index;
            *pSubIndex = _subIndex;
            *pIndexRelative = _indexRelative ? (byte)1 : (byte)0;
            *pStructured = _structured ? (byte)1 : (byte)0;
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// *ppBlock gets the endpoint's block item, borrowed; null when none was given.
        /// </summary>
        internal uint GetBlock(IBLDiffBlock** ppBlock)
        {
            *ppBlock = _block == null ? null : _block.Interface<IBLDiffBlock>();
            return (uint)TAPIError.Success;
        }

        internal uint GetBlockInfo(uint* pIndex, ushort* pProfile, ushort* pProfileRevision, sbyte** ppszTag)
        {
            *pIndex = _index;
            *pProfile = _profile;
            *pProfileRevision = _profileRevision;
            *ppszTag = _tag;
            return (uint)TAPIError.Success;
        }

        protected override void Destroy()
        {
            foreach (var child in _children)
            {
                child.Release();
            }
            _children.Clear();
            Module1.delete(_appId);
            Module1.delete(_userTag);
            Module1.delete(_name);
            Module1.delete(_tag);
            if (_address != null)
            {
                Module1.Release(_address);
            }
            _appId = _userTag = _name = _tag = null;
            _address = null;
        }
    }
}
