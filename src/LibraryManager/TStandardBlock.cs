using System;
using System.Collections.Generic;

namespace RENNELIX.LibraryManager
{
    public partial class TStandardBlock : TDDSItem
    {
        #region Constructor & Destructor
        /// <summary>
        /// Passes the block handle and the native item to the base and keeps the block handle; the
        /// parameter and view lists start empty.
        /// </summary>
        public unsafe TStandardBlock(int hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
        {
          _hBlock = hBlock;
          _ParameterList = new List<TDDSParameter>();
          _ViewList = new List<TDDSView>();
        }

        /// <summary>
        /// A block with its DD item id, parameter count, profile and profile revision, block class,
        /// label, help, numbers of views 3 and 4, parameters and views, which it owns, and the
        /// native block query, whose reference it takes over.
        /// </summary>
        public unsafe TStandardBlock(int hBlock, IBLDDSItem* iblddsItem, uint ulDDItemId, uint ulParamCount, ushort unProfile, ushort unProfileRev, DDS_N_BLOCK_CLASS DDSBlockClass, string Label, string Help, byte NumberOfView3, byte NumberOfView4, List<TDDSParameter> ParameterList, List<TDDSView> ViewList, IBLDDSBlockQuery2* iblDDSBlockQuery) : base(hBlock, iblddsItem)
        {
          _hBlock = hBlock;
          _ulDDItemId = ulDDItemId;
          _ulParamCount = ulParamCount;
          _unProfile = unProfile;
          _unProfileRev = unProfileRev;
          _DDSBlockClass = DDSBlockClass;
          _Label = Label;
          _Help = Help;
          _NumberOfView3 = NumberOfView3;
          _NumberOfView4 = NumberOfView4;
          _ParameterList = ParameterList;
          _ViewList = ViewList;
          _iblDDSBlockQuery = iblDDSBlockQuery;
        }

        /////////////////////////////////////////////////////////////////////
        //
        //    Function:
        //        Release all allocated Objects
        //    Parameters:
        //        void
        //    Return values:
        //        void
        /////////////////////////////////////////////////////////////////////

        private void ReleaseManagedObjects()
        {
          // Each non-null parameter and view is disposed in list order; null slots are skipped, so
          // a partially filled list can still be released.
          int i;
          i = 0;
          while (i < _ParameterList.Count) {
            var parameter = _ParameterList[i];
            if (parameter != null)
              parameter.Dispose();
            i = i + 1;
          }
          // Views are released only after every parameter has been disposed.
          i = 0;
          while (i < _ViewList.Count) {
            var view = _ViewList[i];
            if (view != null)
              view.Dispose();

            i = i + 1;
          }

          // ReleaseNativeObject runs last, after the child wrappers are gone, and is also the only step the
          // finalizer path takes.
          ReleaseNativeObject();
        }

        /// <summary>
        /// Releases the native block query once; later calls do nothing.
        /// </summary>
        private unsafe void ReleaseNativeObject()
        {
          if (_iblDDSBlockQuery != null) {
            ((IBLBase*)_iblDDSBlockQuery)->Release();
            _iblDDSBlockQuery = null;
          }
        }
        #endregion

        #region Public Attributes

        public uint ulDDItemId
        {
            get
            {
                uint temp = _ulDDItemId;
                return temp;
            }
        }

        public uint ulParamCount
        {
            get
            {
                uint temp = _ulParamCount;
                return temp;
            }
        }

        public ushort unProfile
        {
            get
            {
                ushort temp = _unProfile;
                return temp;
            }
        }

        public ushort unProfileRev
        {
            get
            {
                ushort temp = _unProfileRev;
                return temp;
            }
        }

        public DDS_N_BLOCK_CLASS DDSBlockClass
        {
            get
            {
                DDS_N_BLOCK_CLASS temp = _DDSBlockClass;
                return temp;
            }
        }

        public override string Label
        {
            get
            {
                string temp = _Label;
                return temp;
            }
        }

        public override string Help
        {
            get
            {
                string temp = _Help;
                return temp;
            }
        }

        public byte NumberOfView3
        {
            get
            {
                byte temp = _NumberOfView3;
                return temp;
            }
        }

        public byte NumberOfView4
        {
            get
            {
                byte temp = _NumberOfView4;
                return temp;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers that change it change what
        /// ReleaseManagedObjects disposes.
        /// </summary>
        public List<TDDSParameter> ParameterList
        {
            get
            {
                List<TDDSParameter> temp = _ParameterList;
                return temp;
            }
        }

        public List<TDDSView> ViewList
        {
            get
            {
                List<TDDSView> temp = _ViewList;
                return temp;
            }
        }

        public int Handle
        {
            get
            {
                int temp = _hBlock;
                return temp;
            }
        }
        #endregion

        #region Public Methods

        //-----------------------------------------------------
        //  Function:
        //      Returns TDDSParameter object that somehow fits in the
        //      parameter requirements.
        ///////////////////////////////////////////////////////////////
        public TDDSParameter GetParameterByName(string Name)
        {
            // Linear search with exact, case-sensitive string equality; the first match wins when
            // names repeat.
            int i;
            TDDSParameter parameter = null;
            parameter = null;
            i = 0;
            while (i < _ParameterList.Count) {
                // A null entry in the list throws here, unlike in ReleaseManagedObjects which
                // skips nulls.
                if (_ParameterList[i].Name == Name) {
                    parameter = _ParameterList[i];
                    break;
                }
                i = i + 1;
            }

            // Null when no parameter has that name, and always null for an empty list.
            return parameter;
        }

        public TPCBlockCache GetParameterCache()
        {
            // Always passes true to the overload.
            TPCBlockCache temp = GetParameterCache(true);
            return temp;
        }

        /// <summary>
        /// Gets the parameter cache of this block from the native block query; updatingEnabled
        /// says whether the cache keeps its values updated.
        /// </summary>
        public unsafe TPCBlockCache GetParameterCache(bool updatingEnabled)
        {
            IBLPCBlockCache* blockCache = null;
            _iblDDSBlockQuery->GetParameterCache(_hBlock, updatingEnabled, &blockCache);
            TPCBlockCache temp = new TPCBlockCache(blockCache, updatingEnabled);
            return temp;
        }
        #endregion

        #region Protected Attributes

        protected uint _ulDDItemId;
        protected uint _ulParamCount;
        protected ushort _unProfile;
        protected ushort _unProfileRev;
        protected DDS_N_BLOCK_CLASS _DDSBlockClass;
        protected string _Label;
        protected string _Help;
        protected byte _NumberOfView3;
        protected byte _NumberOfView4;
        protected List<TDDSParameter> _ParameterList;
        protected List<TDDSView> _ViewList;
        protected int _hBlock;
        protected unsafe IBLDDSBlockQuery2* _iblDDSBlockQuery;
        #endregion

        #region Protected Methods
        /////////////////////////////////////////////////////////////////////
        //
        //    Function:
        //        Release all allocated Objects and
        //        Call CDDSItem::Dispose to finish Exchange object
        //        held by CDDSItem
        //    Parameters:
        //        disposing    ... to specify the finalizer (Dispose),
        //                        or destructor (Finalize)
        //    Return values:
        //        void
        /////////////////////////////////////////////////////////////////////

        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
          // On the finalizer path other managed objects may already be collected, so only ReleaseNativeObject runs
          // and the child lists are left alone.
          if (!disposing) {
            try {
              ReleaseNativeObject();
            } finally {
              // The finally makes the base class release its own state even if ReleaseNativeObject throws.
              base.Dispose(false);
            }
          }
          else {
            try {
              ReleaseManagedObjects();
            } finally {
              // Runs even when disposing a child throws, so the base item is always finished.
              base.Dispose(true);
            }
          }
        }
        #endregion
        // End Class
    }
}
