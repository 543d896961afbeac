// Stands in for the native fieldbus stack: the FF device-info object behind IBLFFDeviceInfo.

namespace RENNELIX
{
    /// <summary>
    /// The stand-in stack's FF device-info object. It creates the marshaller, unmarshaller, type
    /// information and error decoder of an FF converter; it reads no device description.
    /// </summary>
    internal unsafe class FFDeviceInfo : StandInObject
    {
        /// <summary>
        /// Creates a marshaller; returns 3 for a null ppMarshal, else 0.
        /// </summary>
        internal uint CreateMarshal(IBLMarshal** ppMarshal)
        {
            if (ppMarshal == null)
            {
                return 3;
            }
            *ppMarshal = new FFMarshaller().Interface<IBLMarshal>();
            return 0;
        }

        /// <summary>
        /// Creates an unmarshaller; returns 3 for a null ppUnmarshal, else 0.
        /// </summary>
        internal uint CreateUnmarshal(IBLUnmarshal** ppUnmarshal)
        {
            if (ppUnmarshal == null)
            {
                return 3;
            }
            *ppUnmarshal = new FFUnmarshaller().Interface<IBLUnmarshal>();
            return 0;
        }

        /// <summary>
        /// Creates the type information object; returns 3 for a null ppTypeInfo, else 0.
        /// </summary>
        internal uint CreateTypeInfo(IBLFFTypeInfo** ppTypeInfo)
        {
            if (ppTypeInfo == null)
            {
                return 3;
            }
            *ppTypeInfo = new FFTypeInfo().Interface<IBLFFTypeInfo>();
            return 0;
        }

        /// <summary>
        /// Creates the error decoder; returns 3 for a null ppErrorDecode, else 0.
        /// </summary>
        internal uint CreateErrorDecode(IBLFFErrorDecode** ppErrorDecode)
        {
            if (ppErrorDecode == null)
            {
                return 3;
            }
            *ppErrorDecode = new FFErrorDecoder().Interface<IBLFFErrorDecode>();
            return 0;
        }
    }
}
