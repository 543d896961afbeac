// Stands in for the native fieldbus stack: an item of a device description (behind IBLDDSItem).
// It reads no device description: it holds the name it was given.

namespace RENNELIX
{
    /// <summary>
    /// A DD item of the stand-in stack. The name is a native copy that lives as long as the item;
    /// an item without a name reports it as missing (InvalidPointer).
    /// </summary>
    internal unsafe class DDSItem : StandInObject
    {
        private sbyte* _name;

        internal DDSItem(string name)
        {
            _name = Module1.NewString(name);
        }

        internal uint GetName(sbyte* pszOut, uint* pSize)
        {
            return Module1.CopyString(_name, pszOut, pSize);
        }

        /// <summary>
        /// Frees the native copy of the name.
        /// </summary>
        protected override void Destroy()
        {
            Module1.delete(_name);
            _name = null;
        }
    }
}
