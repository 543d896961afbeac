/*
 * Represents an FBAP VFD: a device handle, a list of DDS blocks, templates, a persistence manager,
 * a VFD capability and a native device query. One constructor takes all of these ready-made; the
 * internal one reads the handle and the blocks from the query and fetches each tag through
 * GetBlockTag. GetBlockByHandle and GetResourceBlock search the block list: the first returns null
 * when nothing matches, the second throws. Disposing disposes the managed members, then releases
 * the query.
 */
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
        /// <summary>
        /// Owned reference, released in __Finalize; GetBlockTag reads through it.
        /// </summary>
        unsafe IBLDDSDeviceQuery3* _iblDDSDeviceQuery;
        TCFFVFDCapability _vfdCapability;

        /// <summary>
        /// An FBAP VFD with its blocks, persistence manager, templates and VFD capability, which it
        /// owns, the device handle and the native device query, whose reference it takes over.
        /// </summary>
        public unsafe TFBAPVFD(List<TDDSBlock> DDSBlockList, TDDSPersistenceManager PersistenceManager, List<TDDSTemplate> templates, Int32 hDevice, IBLDDSDeviceQuery3* iblDDSDeviceQuery, TCFFVFDCapability vfdCapability)
        {
            this._VFDType = CFF_N_VFDTYPE.CFF_N_VFDTYPE_FBAP_VFD;
            this._DDSBlockList = DDSBlockList;
            this._PersistenceManager = PersistenceManager;
            this._templates = templates;
            this._hDevice = hDevice;
            this._iblDDSDeviceQuery = iblDDSDeviceQuery;
            this._vfdCapability = vfdCapability;
        }

        /// <summary>
        /// The FBAP VFD of a device instance: takes over the reference to the device query and reads
        /// the device handle and its blocks. Each block gets its handle, index, profile, profile
        /// revision and tag, and its own reference to the block query; what only a device
        /// description gives (item id, class, label, parameters, views) stays empty.
        /// </summary>
        internal unsafe TFBAPVFD(IBLDDSDeviceQuery3* iblDDSDeviceQuery)
        {
            Int32 hDevice = 0;
            uint count = 0;
            this._VFDType = CFF_N_VFDTYPE.CFF_N_VFDTYPE_FBAP_VFD;
            // Stored before the loop because GetBlockTag reads tags through this field, not
            // through the parameter.
            this._iblDDSDeviceQuery = iblDDSDeviceQuery;
            this._DDSBlockList = new List<TDDSBlock>();
            // hDevice and count start at 0 and the return codes are not read; a count of 0 leaves
            // the block list empty.
            iblDDSDeviceQuery->GetDeviceHandle(&hDevice);
            this._hDevice = hDevice;
            iblDDSDeviceQuery->GetBlockCount(&count);
            for (uint i = 0; i < count; i++)
            {
                int hBlock = 0;
                uint ulIndex = 0;
                ushort unProfile = 0;
                ushort unProfileRev = 0;
                IBLDDSBlockQuery2* blockQuery = null;
                // The GetBlock and GetBlockQuery results are not checked either. Each variable is
                // declared inside the loop and reset on every pass, so no value from the previous
                // block is carried over.
                iblDDSDeviceQuery->GetBlock(i, &hBlock, &ulIndex, &unProfile, &unProfileRev);
                iblDDSDeviceQuery->GetBlockQuery(&blockQuery);
                // GetBlockTag runs once for each block, which adds two native calls per block.
                this._DDSBlockList.Add(new TDDSBlock(hBlock, null, 0, 0, unProfile, unProfileRev, DDS_N_BLOCK_CLASS.BLOCK_N_CLASS_INVALID, null, null, 0, 0,
                                                     new List<TDDSParameter>(), new List<TDDSView>(), blockQuery,
                                                     this.GetBlockTag(i), ulIndex, 0, 0, 0, (E_N_BLOCK_INSTANCE_TYPE)0));
            }
        }

        /// <summary>
        /// Reads the tag of block index from the device query: first its size, then the string.
        /// </summary>
        private unsafe string GetBlockTag(uint index)
        {
            string tag = null;
            uint size = 0;
            // A null buffer asks only for the size; a nonzero return from either call leaves the
            // tag null.
            if (this._iblDDSDeviceQuery->GetBlockTag(index, null, &size) == 0)
            {
                // The stack buffer lasts only for this call; new string copies its bytes, up to
                // the first zero, into a managed string.
                sbyte* buffer = stackalloc sbyte[(int)size];
                if (this._iblDDSDeviceQuery->GetBlockTag(index, buffer, &size) == 0)
                {
                    tag = new string(buffer);
                }
            }
            return tag;
        }

        /// <summary>
        /// _DDSBlockList is read without a null test, so it must be non-null here; the internal
        /// constructor always creates it. The blocks are disposed but the list is kept, while the
        /// templates list is dropped.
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

            // The persistence manager and the capability are disposed but keep their fields; the
            // native query is released last, after all managed members.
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

        /// <summary>
        /// Builds a new address on every call; nothing is checked against the block list.
        /// </summary>
        public TDDSAddress CreateAddress(Int32 hBlock, UInt32 ulItemId, Int32 iSubIndex, UInt32 ulMemberId)
        {
            TDDSAddress tAddressRet = null;

            tAddressRet = new TDDSAddress(hBlock, ulItemId, iSubIndex, ulMemberId);
            return (tAddressRet);
        }

        /// <summary>
        /// Passes -1 as the block handle, so CreateAddress(5, 0, 0) gives the same as
        /// CreateAddress(-1, 5, 0, 0).
        /// </summary>
        public TDDSAddress CreateAddress(UInt32 ulItemId, Int32 iSubIndex, UInt32 ulMemberId)
        {
            TDDSAddress tAddressRet = this.CreateAddress(-1, ulItemId, iSubIndex, ulMemberId);

            return (tAddressRet);
        }

        /// <summary>
        /// Linear search that returns the first block whose Handle matches, or null when none does.
        /// </summary>
        public TDDSBlock GetBlockByHandle(int hBlock)
        {
            int i;
            TDDSBlock ddsBlock = null;

            for (i = 0; i < _DDSBlockList.Count; i++)
            {
                ddsBlock = _DDSBlockList[i];
                if (ddsBlock.Handle == hBlock)
                {
                    return (ddsBlock);
                }
            }
            return (null);
        }

        /// <summary>
        /// Returns the first block whose class is BLOCK_N_CLASS_RB. Throws InvalidPointer when
        /// there is no list and ItemNotFound when no block matches.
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
                        rBlock = _DDSBlockList[i];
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

        /// <summary>
        /// The finalizer path only releases the native query and leaves the managed members to
        /// their own cleanup.
        /// </summary>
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
