using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;

namespace RENNELIX.LibraryManager
{
    public partial class TFBAPVFD : TVFDType, IDisposable
    {
        protected List<TDDSBlock> _DDSBlockList;
        protected TDDSPersistenceManager _PersistenceManager;
        protected List<TDDSTemplate> _templates;
        Int32 _hDevice;
        unsafe IBLDDSDeviceQuery3* _iblDDSDeviceQuery;
        TCFFVFDCapability _vfdCapability;

        /// <summary>
        /// Blocks are disposed while the list is kept, and _DDSBlockList must not be null here or
        /// this throws. Templates, the persistence manager and the capability object follow, and
        /// the native query goes last.
        /// </summary>
        private void __Dispose()
        {
            for (int i = 0; i < _DDSBlockList.Count; i++)
            {
                if (_DDSBlockList[i] != null)
                    _DDSBlockList[i].Dispose();
            }

            if (_templates != null)
            {
                for (int i = 0; i < _templates.Count; i++)
                {
                    if (_templates[i] != null)
                        _templates[i].Dispose();
                }
                _templates = null;
            }

            if (_PersistenceManager != null)
                _PersistenceManager.Dispose();

            if (_vfdCapability != null)
                _vfdCapability.Dispose();

            this.__Finalize();
        }

        /// <summary>
        /// Releases the native device query once; later calls do nothing.
        /// </summary>
        private unsafe void __Finalize()
        {
            if (this._iblDDSDeviceQuery != null)
            {
                ((IBLBase*)this._iblDDSDeviceQuery)->Release();
                this._iblDDSDeviceQuery = null;
            }
        }

        public List<TDDSBlock> DDSBlockList
        {
            get { return this._DDSBlockList; }
        }

        public TDDSPersistenceManager PersistenceManager
        {
            get { return this._PersistenceManager; }
        }

        public TCFFVFDCapability VFDCapability
        {
            get { return this._vfdCapability; }
        }

        public TDDSAddress CreateAddress(Int32 hBlock, UInt32 ulItemId, Int32 iSubIndex, UInt32 ulMemberId)
        {
            TDDSAddress tAddressRet = null;

            tAddressRet = new TDDSAddress(hBlock, ulItemId, iSubIndex, ulMemberId);
            return (tAddressRet);
        }

        /// <summary>
        /// A block handle of -1 makes an address that is not bound to any block.
        /// </summary>
        public TDDSAddress CreateAddress(UInt32 ulItemId, Int32 iSubIndex, UInt32 ulMemberId)
        {
            TDDSAddress tAddressRet = this.CreateAddress(-1, ulItemId, iSubIndex, ulMemberId);

            return (tAddressRet);
        }

        /// <summary>
        /// Linear search; it returns null when no block has the handle. Every entry must be
        /// non-null, since Handle is read without a check.
        /// </summary>
        public TDDSBlock GetBlockByHandle(int hBlock)
        {
            int i;
            TDDSBlock ddsBlock = null;

            for (i = 0; i < _DDSBlockList.Count; i++)
            {
                ddsBlock = (TDDSBlock)_DDSBlockList[i];
                if (ddsBlock.Handle == hBlock)
                {
                    return (ddsBlock);
                }
            }
            return (null);
        }

        /// <summary>
        /// Returns the first resource-class block. A missing list throws InvalidPointer and no
        /// resource block throws ItemNotFound, so callers never get null.
        /// </summary>
        public TDDSBlock GetResourceBlock()
        {
            int i;
            TDDSBlock rBlock = null;
            rBlock = null;

            try
            {
                if (_DDSBlockList == null)
                    throw new TAPIException(TAPIError.InvalidPointer);

                for (i = 0; i < _DDSBlockList.Count; i++)
                {
                    if (_DDSBlockList[i].DDSBlockClass == DDS_N_BLOCK_CLASS.BLOCK_N_CLASS_RB)
                    {
                        rBlock = (TDDSBlock)_DDSBlockList[i];
                        break;
                    }
                }
                if (rBlock == null)
                    throw new TAPIException(TAPIError.ItemNotFound);

                return (rBlock);

            }
            finally
            {
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.__Dispose();
            }
            else
            {
                this.__Finalize();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
