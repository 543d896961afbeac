using System.Runtime.InteropServices;

namespace RENNELIX.Common {
    /// <summary>
    /// One finding of a network access properties validation; the Is...ValidationResult tests tell
    /// the kind of result.
    /// </summary>
    public interface INetworkAccessPropertiesValidationResult
    {
        /// <summary>
        /// True for an HSE validation result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsHseValidationResult();
        
        /// <summary>
        /// True for an FFusb validation result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsFFusbValidationResult();
        
        /// <summary>
        /// True for a MobiLink validation result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsMobiLinkValidationResult();
        
        /// <summary>
        /// True for an H1 validation result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsH1ValidationResult();
    }
}
