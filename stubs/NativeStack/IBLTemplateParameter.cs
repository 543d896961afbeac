// Stands in for the native fieldbus stack: interface IBLTemplateParameter.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLTemplateParameter of the stand-in stack: one parameter value of a block
    /// template. Pointers handed out carry a reference the caller releases.
    /// </summary>
    public unsafe struct IBLTemplateParameter
    {
        internal nint _object;

        /// <summary>
        /// Gets the address of the value (a DDSAddress).
        /// </summary>
        public uint GetAddress(IBLBase** ppAddress)
        {
            return StandInObject.Of<TemplateParameter>(_object).GetAddress(ppAddress);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public uint GetValue(IBLPCValue** ppValue)
        {
            return StandInObject.Of<TemplateParameter>(_object).GetValue(ppValue);
        }

        /// <summary>
        /// Gets the DD item of the parameter.
        /// </summary>
        public uint GetParameter(IBLDDSItem** ppParameter)
        {
            return StandInObject.Of<TemplateParameter>(_object).GetParameter(ppParameter);
        }

        /// <summary>
        /// Gets the parameter's node in the block's DD item structure.
        /// </summary>
        public uint GetItemStructure(IBLDDSItemStructure** ppItemStructure)
        {
            return StandInObject.Of<TemplateParameter>(_object).GetItemStructure(ppItemStructure);
        }
    }
}
