// Stands in for the native fieldbus stack: one parameter value of a block template (behind
// IBLTemplateParameter). It reads no device description: it holds the address, value, parameter
// item and item structure node it was given.

namespace RENNELIX
{
    /// <summary>
    /// A template parameter of the stand-in stack. It holds one reference to each of its parts,
    /// released with it.
    /// </summary>
    internal unsafe class TemplateParameter : StandInObject
    {
        private DDSAddress* _address;
        private readonly StandInObject _value;
        private readonly StandInObject _parameter;
        private readonly DDSItemStructure _itemStructure;

        /// <summary>
        /// Takes over the creator's references to address, value, parameter and itemStructure.
        /// </summary>
        internal TemplateParameter(DDSAddress* address, StandInObject value, StandInObject parameter, DDSItemStructure itemStructure)
        {
            _address = address;
            _value = value;
            _parameter = parameter;
            _itemStructure = itemStructure;
        }

        internal uint GetAddress(IBLBase** ppAddress)
        {
            if (ppAddress == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            Module1.AddRef(_address);
            *ppAddress = (IBLBase*)_address;
            return (uint)TAPIError.Success;
        }

        internal uint GetValue(IBLPCValue** ppValue)
        {
            return Handed(_value, ppValue);
        }

        internal uint GetParameter(IBLDDSItem** ppParameter)
        {
            return Handed(_parameter, ppParameter);
        }

        internal uint GetItemStructure(IBLDDSItemStructure** ppItemStructure)
        {
            return Handed(_itemStructure, ppItemStructure);
        }

        /// <summary>
        /// Hands out part's interface with one more reference.
        /// </summary>
        private static uint Handed<T>(StandInObject part, T** ppInterface) where T : unmanaged
        {
            if (ppInterface == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            part.AddRef();
            *ppInterface = part.Interface<T>();
            return (uint)TAPIError.Success;
        }

        protected override void Destroy()
        {
            Module1.Release(_address);
            _address = null;
            _value.Release();
            _parameter.Release();
            _itemStructure.Release();
        }
    }
}
