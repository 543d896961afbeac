// Stands in for the native fieldbus stack: interface IBLFFDeviceInfo.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLFFDeviceInfo of the stand-in stack: creates the FF converter's marshaller,
    /// unmarshaller, type information and error decoder (see FFDeviceInfo).
    /// </summary>
    public unsafe struct IBLFFDeviceInfo
    {
        internal nint _object;

        /// <summary>
        /// Creates a marshaller; *ppMarshal gets its interface with one reference.
        /// </summary>
        public uint CreateMarshal(IBLMarshal** ppMarshal)
        {
            return StandInObject.Of<FFDeviceInfo>(_object).CreateMarshal(ppMarshal);
        }

        /// <summary>
        /// Creates an unmarshaller; *ppUnmarshal gets its interface with one reference.
        /// </summary>
        public uint CreateUnmarshal(IBLUnmarshal** ppUnmarshal)
        {
            return StandInObject.Of<FFDeviceInfo>(_object).CreateUnmarshal(ppUnmarshal);
        }

        /// <summary>
        /// Creates the type information object; *ppTypeInfo gets its interface with one reference.
        /// </summary>
        public uint CreateTypeInfo(IBLFFTypeInfo** ppTypeInfo)
        {
            return StandInObject.Of<FFDeviceInfo>(_object).CreateTypeInfo(ppTypeInfo);
        }

        /// <summary>
        /// Creates the error decoder; *ppErrorDecode gets its interface with one reference.
        /// </summary>
        public uint CreateErrorDecode(IBLFFErrorDecode** ppErrorDecode)
        {
            return StandInObject.Of<FFDeviceInfo>(_object).CreateErrorDecode(ppErrorDecode);
        }
    }
}
