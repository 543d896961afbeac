/*
 * A mutable record of one VFD instance: vendor, model, revision, type, profile number, VFD
 * reference, tag, an id and a link to its TVFDType. Every property has a plain getter and setter
 * with no checks. The constructor starts the strings empty, the numbers at zero, the type at
 * CFF_N_VFDTYPE_INVALID and the type instance at null. Dispose releases nothing, including the
 * linked TVFDType.
 */
using System;

namespace RENNELIX.LibraryManager
{
    public class TVFDInstance : IDisposable
    {
        #region Constructor & Destructor

        public TVFDInstance()
        {
            _Vendor = "";
            _Model = "";
            _Revision = "";
            // This value is kept apart from VFDTypeInst.VFDType, and neither setter keeps the two
            // in step.
            _VFDType = CFF_N_VFDTYPE.CFF_N_VFDTYPE_INVALID;
            _ulProfileNum = 0;
            _ulVFDRef = 0;
            _Tag = "";
            _ulIID = 0;
            // Null until a caller assigns a TVFDType, so code reading VFDTypeInst has to allow for
            // that.
            _VFDTypeInst = null;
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

        /// <summary>
        /// Empty, because none of the fields needs releasing.
        /// </summary>
        private void ReleaseManagedObjects()
        {

        }
        #endregion

        #region Public Attributes

        public string Vendor
        {
            get
            {
                string temp = _Vendor;
                return temp;
            }
            set
            {
                // The setters accept null; only the constructor guarantees non-null strings.
                _Vendor = value;
            }
        }

        public string Model
        {
            get
            {
                string temp = _Model;
                return temp;
            }
            set
            {
                _Model = value;
            }
        }

        public string Revision
        {
            get
            {
                string temp = _Revision;
                return temp;
            }
            set
            {
                _Revision = value;
            }
        }

        public CFF_N_VFDTYPE VFDType
        {
            get
            {
                CFF_N_VFDTYPE temp = _VFDType;
                return temp;
            }
            set
            {
                _VFDType = value;
            }
        }

        public uint ulProfileNum
        {
            get
            {
                uint temp = _ulProfileNum;
                return temp;
            }
            set
            {
                _ulProfileNum = value;
            }
        }

        public uint ulVFDRef
        {
            get
            {
                uint temp = _ulVFDRef;
                return temp;
            }
            set
            {
                _ulVFDRef = value;
            }
        }

        public string Tag
        {
            get
            {
                string temp = _Tag;
                return temp;
            }
            set
            {
                _Tag = value;
            }
        }

        public uint ulIID
        {
            get
            {
                uint temp = _ulIID;
                return temp;
            }
            set
            {
                _ulIID = value;
            }
        }

        public TVFDType VFDTypeInst
        {
            get
            {
                TVFDType temp = _VFDTypeInst;
                return temp;
            }
            // Assigning stores only the reference, so the TVFDType stays shared with anyone else
            // who holds it.
            set
            {
                _VFDTypeInst = value;
            }
        }
        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        protected string _Vendor;
        protected string _Model;
        protected string _Revision;
        protected CFF_N_VFDTYPE _VFDType;
        protected uint _ulProfileNum;
        protected uint _ulVFDRef;
        protected string _Tag;
        protected uint _ulIID;
        protected TVFDType _VFDTypeInst;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
