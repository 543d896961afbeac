/*
 * Names the single-bit flags of a live-list device status word; several can be set together and
 * each is tested with a bitwise AND.
 */
namespace libde4fffdlnagdll
{
    /// <summary>
    /// Bits of a live-list device status word.
    /// </summary>
    [System.Flags]
    public enum Livelist_StatusBits
    {
        /// <summary>
        /// A status word of 0 has none of these flags set.
        /// </summary>
        LIVELIST_STS_NO_COMPATIBILITY = 0x01,
        LIVELIST_STS_NO_HSE = 0x02,
        LIVELIST_STS_PRIMARY_SECONDARY_CAPIO = 0x04,
        LIVELIST_STS_NO_COM_PORT = 0x08,
        LIVELIST_STS_COM_PORT_LENGTH = 0x10,
        LIVELIST_STS_DUPLICATE_NODES = 0x20,
        LIVELIST_STS_DUPLICATE_TAGS = 0x40,
        LIVELIST_STS_DUPLICATE_LINK_IDS = 0x80
    }
}
