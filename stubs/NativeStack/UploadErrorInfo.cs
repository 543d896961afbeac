// Stands in for the native fieldbus stack: an upload error it reports (behind IBLUploadErrorInfo).
// It holds the values it was created with.

using RENNELIX.Common;

namespace RENNELIX
{
    /// <summary>
    /// An upload error: error type (native code), address (a CLAddressSpec), FF error and, when
    /// given, the block information. Strings, address and FF error live as long as the object.
    /// </summary>
    internal unsafe class UploadErrorInfo : StandInObject
    {
        private readonly uint _errorType;
        private CLAddressSpec* _address;
        private FFErrorInfo _errorInfo;
        private sbyte* _tagName;
        private sbyte* _itemName;
        private uint _index;
        private uint _subIndex;

        /// <summary>
        /// Takes over the creator's reference of errorInfo.
        /// </summary>
        internal UploadErrorInfo(uint errorType, TCLAddressSpec address, FFErrorInfo errorInfo)
        {
            _errorType = errorType;
            _address = address.ToNative();
            _errorInfo = errorInfo;
        }

        internal UploadErrorInfo Block(string tagName, string itemName, uint index, uint subIndex)
        {
            _tagName = Module1.NewString(tagName);
            _itemName = Module1.NewString(itemName);
            _index = index;
            _subIndex = subIndex;
            return this;
        }

        internal uint GetErrorType(uint* pErrorType)
        {
            *pErrorType = _errorType;
            return (uint)TAPIError.Success;
        }

        internal uint GetAddress(IBLBase** ppAddress)
        {
            *ppAddress = (IBLBase*)_address;
            return (uint)TAPIError.Success;
        }

        internal uint GetErrorInfo(IBLFFErrorInfo** ppErrorInfo)
        {
            *ppErrorInfo = _errorInfo.Interface<IBLFFErrorInfo>();
            return (uint)TAPIError.Success;
        }

        internal uint GetBlockInformation(sbyte** ppszTagName, sbyte** ppszItemName, uint* pIndex, uint* pSubIndex)
        {
            if (_tagName == null)
            {
                return (uint)TAPIError.ItemNotFound;
            }
            *ppszTagName = _tagName;
            *ppszItemName = _itemName;
            *pIndex = _index;
            *pSubIndex = _subIndex;
            return (uint)TAPIError.Success;
        }

        protected override void Destroy()
        {
            Module1.Release(_address);
            _address = null;
            _errorInfo.Release();
            _errorInfo = null;
            Module1.delete(_tagName);
            Module1.delete(_itemName);
            _tagName = _itemName = null;
        }
    }
}
