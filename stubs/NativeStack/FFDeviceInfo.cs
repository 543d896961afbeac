// Stands in for the native fieldbus stack: the FF device-info object behind IBLFFDeviceInfo. It
// reads no device description: it creates the converter's objects.

namespace RENNELIX
{
    /// <summary>
    /// The stand-in stack's FF device-info object. It creates the marshaller, unmarshaller, type
    /// information and error decoder of an FF converter.
    /// </summary>
    internal unsafe class FFDeviceInfo : StandInObject
    {
        /// <summary>
        /// Creates a marshaller; returns InvalidPointer for a null ppMarshal, else Success.
        /// </summary>
        internal uint CreateMarshal(IBLMarshal** ppMarshal)
        {
            if (ppMarshal == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppMarshal = new FFMarshaller().Interface<IBLMarshal>();
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// Creates an unmarshaller; returns InvalidPointer for a null ppUnmarshal, else Success.
        /// </summary>
        internal uint CreateUnmarshal(IBLUnmarshal** ppUnmarshal)
        {
            if (ppUnmarshal == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppUnmarshal = new FFUnmarshaller().Interface<IBLUnmarshal>();
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// Creates the type information object; returns InvalidPointer for a null ppTypeInfo, else Success.
        /// </summary>
        internal uint CreateTypeInfo(IBLFFTypeInfo** ppTypeInfo)
        {
            if (ppTypeInfo == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppTypeInfo = new FFTypeInfo().Interface<IBLFFTypeInfo>();
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// Creates the error decoder; returns InvalidPointer for a null ppErrorDecode, else Success.
        /// </summary>
        internal uint CreateErrorDecode(IBLFFErrorDecode** ppErrorDecode)
        {
            if (ppErrorDecode == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppErrorDecode = new FFErrorDecoder().Interface<IBLFFErrorDecode>();
            return (uint)TAPIError.Success;
        }
    }
}
