using System;
using System.Runtime.InteropServices;

namespace RENNELIX.Common {
    /// <summary>
    /// The paths the native library runs with (see TLibrary.GetCustomEnvironment).
    /// </summary>
    public interface IEnvironment
    {
        /// <summary>
        /// Gets or sets the component directory.
        /// </summary>
        String ComponentPath { get; set; }
        
        /// <summary>
        /// Gets or sets the common data directory.
        /// </summary>
        String CommonDataPath { get; set; }
        
        /// <summary>
        /// Gets or sets the user data directory.
        /// </summary>
        String UserDataPath { get; set; }
        
        /// <summary>
        /// Gets or sets the default configuration file.
        /// </summary>
        String DefaultConfigFilePath { get; set; }
        
        /// <summary>
        /// True when all paths are set and exist.
        /// </summary>
        bool IsValid { [return: MarshalAs(UnmanagedType.U1)] get; }
    }
}
