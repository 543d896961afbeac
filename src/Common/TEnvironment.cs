/*
 * Holds the four paths of a custom environment and checks them against the file system. The values
 * are plain settable strings. Only IsValid looks at the disk, and it reads the current values on
 * every call.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace RENNELIX.Common {
    
    internal class TEnvironment : IEnvironment, IDisposable
    {
        private String _componentPath;
        private String _commonDataPath;
        private String _userDataPath;
        private String _defaultConfigFilePath;
        
        private bool _standardEnvironment = false;
        
        
        public TEnvironment(String componentPath, String commonDataPath, String userDataPath, String defaultConfigFilePath) {
            _componentPath = componentPath;
            _commonDataPath = commonDataPath;
            _userDataPath = userDataPath;
            _defaultConfigFilePath = defaultConfigFilePath;
        }
        
        /// <summary>
        /// Uses empty strings rather than null; IsValid returns false until all four paths are set.
        /// </summary>
        public TEnvironment() {
            _componentPath = String.Empty;
            _commonDataPath = String.Empty;
            _userDataPath = String.Empty;
            _defaultConfigFilePath = String.Empty;
        }
        
        private void ReleaseResources()
        {
        }
        
        public virtual String ComponentPath
        {
            get
            {
                return _componentPath;
            }
            set
            {
                _componentPath = value;
            }
        }
        
        public virtual String CommonDataPath
        {
            get
            {
                return _commonDataPath;
            }
            set
            {
                _commonDataPath = value;
            }
        }
        
        public virtual String UserDataPath
        {
            get
            {
                return _userDataPath;
            }
            set
            {
                _userDataPath = value;
            }
        }
        
        public virtual String DefaultConfigFilePath
        {
            get
            {
                return _defaultConfigFilePath;
            }
            set
            {
                _defaultConfigFilePath = value;
            }
        }
        
        public virtual bool IsValid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The non-short-circuit | checks all four strings; any null or empty path makes
                // the environment invalid without touching the disk.
                bool anyEmpty = string.IsNullOrEmpty(_componentPath)
                    | string.IsNullOrEmpty(_commonDataPath)
                    | string.IsNullOrEmpty(_defaultConfigFilePath)
                    | string.IsNullOrEmpty(_userDataPath);
                if (anyEmpty) {
                    return false;
                }
                // The three directory paths must exist as directories and the configuration path
                // as a file, so an existing directory given as DefaultConfigFilePath gives false.
                // & evaluates all four checks even after one fails.
                return System.IO.Directory.Exists(_componentPath)
                    & System.IO.Directory.Exists(_commonDataPath)
                    & System.IO.Directory.Exists(_userDataPath)
                    & System.IO.File.Exists(_defaultConfigFilePath);
            }
        }
        
        /// <summary>
        /// No resources are held; disposing only calls the empty ReleaseResources.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                this.ReleaseResources();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
