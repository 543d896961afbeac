/*
 * Owns a live list session: the native live list interface, the eventer registered as its
 * observer, and seven sub-components, each wrapping its own native interface. The constructor
 * registers the eventer before creating any sub-component. Teardown reverses this: sub-components
 * first, then the observer is removed, the eventer disposed and the interface released. The
 * component properties read their fields under a lock on the instance, the same lock
 * DisposeProperties holds while it takes them out, so a reader gets either the live component or
 * null.
 */
using System;
using System.Threading;
using libde4fffdlnagdll;
using RENNELIX.Common;
using RENNELIX.Assignment;
using RENNELIX.Clear;


namespace RENNELIX.LiveList
{
    public partial class TLiveList : TComponentBase
    {
        /// <summary>
        /// The seven sub-component fields are set once in the constructor and set to null only by
        /// DisposeProperties, under the instance lock.
        /// </summary>
        private TAssignment _assignment;
        private TAssignmentH1 _assignmentH1;
        private TClear _clear;
        private TLLBusPara _buspara;
        private TResetDevice _resetdevice;
        private TLiveListEventer _eventer;
        private TDeviceReplacement _deviceReplacement;
        private TDeviceInformation _deviceInformation;
        private uint _collectPeriod;
        unsafe IBLBase *_iblBaseScan;
        private Boolean _isScanning;
        /// <summary>
        /// Observer pointer taken from the eventer at construction and used again by
        /// RemoveListener, so teardown does not ask the eventer for it a second time.
        /// </summary>
        unsafe IBLBase *_iblBaseCommon;
        /// <summary>
        /// Set only after AddListener returned 0; it guards the single RemoveListener call.
        /// </summary>
        private Boolean _hasListener = false;
        /// <summary>
        /// Null before the constructor assigns it and after DisposeOwn.
        /// </summary>
        unsafe protected IBLLiveListCommon3 *_iblLiveListCommon = null;

        /// <summary>
        /// Gets the live list interface from the component factory, creates LiveListEventer and
        /// registers its observer with the interface, then creates the sub-components Assignment,
        /// AssignmentH1, Clear, BusPara, ResetDevice, DeviceReplacement and DeviceInformation, each
        /// with its own interface and notifier. Not scanning; CollectPeriod 0.
        /// </summary>
        unsafe public TLiveList()
        {
            _iblLiveListCommon = CreateInterface<IBLLiveListCommon3>((factory, ppInterface) => factory->CreateLiveList(ppInterface));
            _eventer = new TLiveListEventer();
            _iblBaseCommon = _eventer.GetBase();
            uint status = _iblLiveListCommon->AddListener(_iblBaseCommon);
            // A nonzero status becomes a TAPIException carrying that status as TAPIError; no
            // sub-component exists yet at that point.
            if (status != 0)
            {
                throw new TAPIException((TAPIError)status);
            }
            _hasListener = true;
            // Each sub-component gets its own native interface and notifier from its own
            // constructor; an exception from one leaves the later ones uncreated.
            _assignment = new TAssignment();
            _assignmentH1 = new TAssignmentH1();
            _clear = new TClear();
            _buspara = new TLLBusPara();
            _resetdevice = new TResetDevice();
            _deviceReplacement = new TDeviceReplacement();
            _deviceInformation = new TDeviceInformation();
        }

        /// <summary> 
        /// Cleans up all resources that are being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            // Sub-components are disposed before DisposeOwn, so they go while the live list
            // interface and eventer still exist; base.Dispose runs even if either step throws.
            if (disposing == true)
            {
                try
                {
                    DisposeProperties();
                    DisposeOwn();

                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path DisposeProperties is skipped, so the sub-components are
                // not touched from here.
                try
                {
                    DisposeOwn();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        // End Dispose    

        #region Properties

        public TAssignment Assignment
        {
            get
            {
                TAssignment ret = null;
                ret = null;
                // Locks on the instance, as DisposeProperties does, so the getter returns the
                // component or, after disposal, null; the getters below follow the same pattern.
                Monitor.Enter(this);
                ret = _assignment;
                Monitor.Exit(this);
                return ret;
            }
        }

        public TAssignmentH1 AssignmentH1
        {
            get
            {
                TAssignmentH1 ret = null;
                ret = null;
                Monitor.Enter(this);
                ret = _assignmentH1;
                Monitor.Exit(this);
                return ret;
            }
        }

        public TClear Clear
        {
            get
            {
                TClear ret = null;
                ret = null;
                Monitor.Enter(this);
                ret = _clear;
                Monitor.Exit(this);
                return ret;
            }
        }

        public TLLBusPara BusPara
        {
            get
            {
                TLLBusPara ret = null;
                ret = null;
                Monitor.Enter(this);
                ret = _buspara;
                Monitor.Exit(this);
                return ret;
            }
        }

        public TResetDevice ResetDevice
        {
            get
            {
                TResetDevice ret = null;
                ret = null;
                Monitor.Enter(this);
                ret = _resetdevice;
                Monitor.Exit(this);
                return ret;
            }
        }

        public TDeviceReplacement DeviceReplacement
        {
            get
            {
                TDeviceReplacement ret = null;
                ret = null;
                Monitor.Enter(this);
                ret = _deviceReplacement;
                Monitor.Exit(this);
                return ret;
            }
        }

        public TDeviceInformation DeviceInformation
        {
            get
            {
                TDeviceInformation ret = null;
                ret = null;
                Monitor.Enter(this);
                ret = _deviceInformation;
                Monitor.Exit(this);
                return ret;
            }
        }

        /// <summary>
        /// Plain stored value, read and written without the lock; the shown code only stores and
        /// returns it.
        /// </summary>
        public UInt32 CollectPeriod
        {
            get
            {
                UInt32 ret = _collectPeriod;
                return ret;
            }
            set
            {
                _collectPeriod = value;
            }
        }

        /// <summary>
        /// Read without the lock; null after DisposeOwn.
        /// </summary>
        public TLiveListEventer LiveListEventer
        {
            get
            {
                TLiveListEventer ret = _eventer;
                return ret;
            }
        }

        public Boolean IsScanning
        {
            get
            {
                Boolean ret = _isScanning;
                return ret;
            }
        }

        /// <summary>
        /// Detaches every sub-component under the instance lock, then disposes them outside it, so
        /// a getter never waits on a Dispose call. Each field is nulled before its Dispose runs.
        /// Any exception is caught here and not passed on, and a throw from one Dispose stops the
        /// sequence at that point.
        /// </summary>
        private void DisposeProperties()
        {
            TAssignment assi = null;
            TAssignmentH1 assiH1 = null;
            TLLBusPara para = null;
            TClear clear = null;
            TResetDevice resetdevice = null;
            TDeviceReplacement deviceReplacement = null;
            TDeviceInformation deviceInformaton = null;

            try
            {
                assi = null;
                assiH1 = null;
                para = null;
                clear = null;
                resetdevice = null;
                deviceReplacement = null;
                deviceInformaton = null;
                Monitor.Enter(this);
                assi = _assignment;
                _assignment = null;
                assiH1 = _assignmentH1;
                _assignmentH1 = null;
                para = _buspara;
                _buspara = null;
                clear = _clear;
                _clear = null;
                resetdevice = _resetdevice;
                _resetdevice = null;
                deviceReplacement = _deviceReplacement;
                _deviceReplacement = null;
                deviceInformaton = _deviceInformation;
                _deviceInformation = null;
                Monitor.Exit(this);

                if (assi != null)
                {
                    // Only the assignment component has RemoveCommLayerInternal called before its
                    // Dispose.
                    assi.RemoveCommLayerInternal();
                    // The is IDisposable checks apply Dispose only to components that implement
                    // it.
                    if (assi is IDisposable)
                        ((IDisposable)assi).Dispose();
                    assi = null;
                }
                if (assiH1 != null)
                {
                    if (assiH1 is IDisposable)
                        ((IDisposable)assiH1).Dispose();
                    assiH1 = null;
                }

                if (para != null)
                {
                    if (para is IDisposable)
                        ((IDisposable)para).Dispose();
                    para = null;
                }
                if (clear != null)
                {
                    if (clear is IDisposable)
                        ((IDisposable)clear).Dispose();
                    clear = null;
                }
                if (resetdevice != null)
                {
                    if (resetdevice is IDisposable)
                        ((IDisposable)resetdevice).Dispose();
                    resetdevice = null;
                }
                if (deviceReplacement != null)
                {
                    if (deviceReplacement is IDisposable)
                        ((IDisposable)deviceReplacement).Dispose();
                    deviceReplacement = null;
                }
                if (deviceInformaton != null)
                {
                    if (deviceInformaton is IDisposable)
                        ((IDisposable)deviceInformaton).Dispose();
                    deviceInformaton = null;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Properties

        /// <summary>
        /// Releases this object's own state, once: unregisters the eventer's observer from the
        /// live list interface, disposes the eventer, then releases the interface.
        /// </summary>
        unsafe private void DisposeOwn()
        {
            // Unregisters with the cached observer pointer while the eventer still exists; the
            // eventer is disposed only after the interface no longer holds it.
            if (_hasListener)
            {
                _iblLiveListCommon->RemoveListener(_iblBaseCommon);
                _hasListener = false;
            }
            if (_eventer != null)
            {
                _eventer.Dispose();
                _eventer = null;
            }
            // Releases this object's reference last, since RemoveListener above still needs the
            // interface.
            if (_iblLiveListCommon != null)
            {
                ((IBLBase *)(_iblLiveListCommon))->Release();
                _iblLiveListCommon = null;
            }
        }

        /// <summary>
        /// The live list interface; throws InvalidPointer when there is none.
        /// </summary>
        unsafe internal IBLLiveListCommon3 *GetLiveListInterface()
        {
            // After DisposeOwn the pointer is null, so any later call through this getter throws
            // InvalidPointer.
            if (_iblLiveListCommon == null)
            {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            IBLLiveListCommon3 *ret = _iblLiveListCommon;
            return ret;
        }

        /// <summary>
        /// Presents the live list interface to the base class as IBLBase, and throws InvalidPointer
        /// after teardown just as GetLiveListInterface does.
        /// </summary>
        unsafe protected override IBLBase *GetVersionBaseInterface()
        {
            IBLBase *ret;
            IBLLiveListCommon3 *vBase = GetLiveListInterface();
            ret = ((IBLBase *)(vBase));
            return ret;
        }

    }
}
