/*
 * Stores the values of one directory object as passed to the constructor and exposes each through
 * a read-only property. The fields are protected, so only a subclass can change them afterwards.
 * Dispose has nothing to release. TVFDType keeps a list of these objects and looks one up by its
 * directory type.
 */
using System;

namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Class represents one directory object of a VFD.
    /// </summary>
    public class TCFFDirectoryObject : IDisposable
    {
        #region Constructor & Destructor

        /// <summary>
        /// Constructor of <c>TCFFDirectoryObject</c> class.
        /// </summary>
        /// <param name="ulDirRevNum">Revision number of the VFD</param>
        /// <param name="ulNumOfDirObj">How many directory objects follow</param>
        /// <param name="ulTotalNumOfDirEntries">How many items follow</param>
        /// <param name="ulDirIdFirstCLRef">Object Id of the first PHY </param>
        /// <param name="ulNumCLRef">How many PHY follow</param>
        /// <param name="DirType">Type of the directory object</param>
        public TCFFDirectoryObject(uint ulDirRevNum, uint ulNumOfDirObj, uint ulTotalNumOfDirEntries, uint ulDirIdFirstCLRef, uint ulNumCLRef, E_CFF_N_DIRECTORY_TYPE DirType)
        {
            _ulDirRevNum = ulDirRevNum;
            _ulNumOfDirObj = ulNumOfDirObj;
            _ulTotalNumOfDirEntries = ulTotalNumOfDirEntries;
            _ulDirIdFirstCLRef = ulDirIdFirstCLRef;
            _ulNumCLRef = ulNumCLRef;
            _dirtype = DirType;
        }

        /// <summary>
        /// This class declares no finalizer, so the false branch is reached only if a subclass
        /// calls it. On either branch nothing is released.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {

        }
        #endregion

        #region Public Attributes

        public uint ulDirRevNum
        {
            get
            {
                uint temp = _ulDirRevNum;
                return temp;
            }
        }

        public uint ulNumOfDirObj
        {
            get
            {
                uint temp = _ulNumOfDirObj;
                return temp;
            }
        }

        public uint ulTotalNumOfDirEntries
        {
            get
            {
                uint temp = _ulTotalNumOfDirEntries;
                return temp;
            }
        }

        /// <summary>
        /// Kept as given; the constructor does not check it against ulNumCLRef or any other count.
        /// </summary>
        public uint ulDirIdFirstCLRef
        {
            get
            {
                uint temp = _ulDirIdFirstCLRef;
                return temp;
            }
        }

        public uint ulNumCLRef
        {
            get
            {
                uint temp = _ulNumCLRef;
                return temp;
            }
        }

        /// <summary>
        /// The value that GetDirectoryObject in TVFDType compares against. When several objects
        /// share a type, that lookup returns the last one in the list.
        /// </summary>
        public E_CFF_N_DIRECTORY_TYPE dirtype
        {
            get
            {
                E_CFF_N_DIRECTORY_TYPE temp = _dirtype;
                return temp;
            }
        }
        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        protected uint _ulDirRevNum;
        protected uint _ulNumOfDirObj;
        protected uint _ulTotalNumOfDirEntries;
        protected uint _ulDirIdFirstCLRef;
        protected uint _ulNumCLRef;
        protected E_CFF_N_DIRECTORY_TYPE _dirtype;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
