/*
 * Holds one object dictionary description: an index, an element count and a description type, set
 * at construction and exposed read-only. TVFDType stores these in a dictionary keyed by the type
 * and returns them from GetODDescription. Dispose releases nothing.
 */
using System;

namespace RENNELIX.LibraryManager
{
    public class TODDescription : IDisposable
    {
        #region Constructor & Destructor

        public TODDescription(uint ulIndex, uint ulNumOfElements, E_CFF_N_ODDESC_TYPE type)
        {
            _ulIndex = ulIndex;
            _ulNumOfElements = ulNumOfElements;
            _type = type;
        }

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

        public uint ulIndex
        {
            get
            {
                uint temp = _ulIndex;
                return temp;
            }
        }

        public uint ulNumOfElements
        {
            get
            {
                uint temp = _ulNumOfElements;
                return temp;
            }
        }

        /// <summary>
        /// Nothing ties this value to the dictionary key in TVFDType, so a table can map a type to
        /// a description whose own type differs.
        /// </summary>
        public E_CFF_N_ODDESC_TYPE type
        {
            get
            {
                E_CFF_N_ODDESC_TYPE temp = _type;
                return temp;
            }
        }
        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        protected uint _ulIndex;
        protected uint _ulNumOfElements;
        protected E_CFF_N_ODDESC_TYPE _type;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
