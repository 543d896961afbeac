/*
 * Holds a VFD's type, its directory objects and its object description table, and looks entries up
 * in them. The list and the table are set through write-only properties and start null, so a
 * lookup made before they are set throws InvalidPointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENNELIX.LibraryManager
{
    public class TVFDType
    {
        #region Constructor & Destructor

        public TVFDType()
        {
            _DirectoryObjects = null;
            _ODDescTable = null;
            _VFDType = CFF_N_VFDTYPE.CFF_N_VFDTYPE_INVALID;
        }
        #endregion

        #region Public Attributes

        /// <summary>
        /// Sets the collection of all directory objects of a VFD.
        /// </summary>
        public List<TCFFDirectoryObject> DirectoryObjects
        {
            set
            {
                // Stores the caller's list itself, so later changes to that list show up in
                // GetDirectoryObject.
                _DirectoryObjects = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the VFD.
        /// </summary>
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

        public Dictionary<E_CFF_N_ODDESC_TYPE, TODDescription> ODDescTable
        {
            set
            {
                _ODDescTable = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a <c>TODDescription</c> object of a particular description type.
        /// </summary>
        /// <param name="Type">Type of the object description</param>
        /// <returns><c>TODDescription</c> object</returns>
        public TODDescription GetODDescription(E_CFF_N_ODDESC_TYPE Type)
        {
            TODDescription odDescription = null;
            odDescription = null;
            // Checking for null first separates "no table set" (InvalidPointer) from "type not in
            // the table" (ItemNotFound).
            if (_ODDescTable == null) {
                throw new TAPIException(TAPIError.InvalidPointer);
            }

            _ODDescTable.TryGetValue(Type, out odDescription);
            // TryGetValue leaves odDescription null on a miss. A key stored with a null value also
            // ends up here, so both cases throw ItemNotFound.
            if (odDescription == null) {
                throw new TAPIException(TAPIError.ItemNotFound);
            }

            return odDescription;
        }

        public TCFFDirectoryObject GetDirectoryObject(E_CFF_N_DIRECTORY_TYPE dirtype)
        {
            int i;
            TCFFDirectoryObject directoryObject;
            directoryObject = null;
            if (_DirectoryObjects == null) {
                throw new TAPIException(TAPIError.InvalidPointer);
            }

            i = 0;
            // The loop does not stop at a match, so the last entry with the requested type wins.
            // For example, in a list of three where entries 0 and 2 match, entry 2 is returned.
            while (i < _DirectoryObjects.Count) {
                if (dirtype == _DirectoryObjects[i].dirtype) {
                    directoryObject = _DirectoryObjects[i];
                }
                i = i + 1;
            }

            if (directoryObject == null) {
                // An empty list, or one with no match, throws InvalidArgument rather than the
                // ItemNotFound that GetODDescription uses.
                throw new TAPIException(TAPIError.InvalidArgument);
            }

            return directoryObject;
        }
        #endregion

        #region Protected Attributes

        protected List<TCFFDirectoryObject> _DirectoryObjects;
        protected Dictionary<E_CFF_N_ODDESC_TYPE, TODDescription> _ODDescTable;
        protected CFF_N_VFDTYPE _VFDType;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
