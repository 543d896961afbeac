using System;
using System.Collections.Generic;
using System.Linq;
using RENNELIX.Common;

namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Wrapper class for TStandardDictionaryInfo
    /// </summary>
    public class TStandardDictionaryInfo
    {
      

        /// <summary>
        /// The version numbers and path are fixed at construction; the class exposes getters only.
        /// </summary>
        int _majorVersion;
        int _minorVersion;
        string _filePath;

        /// <summary>
        /// TStandardDictionaryInfo  Wrapper class constructor.
        /// </summary>
        public TStandardDictionaryInfo(int majorVersion, int minorVersion, string filePath)

        {
            this._majorVersion = majorVersion;
            this._minorVersion = minorVersion;
            this._filePath = filePath;
        }

        /// <summary>
        /// Returns major version number of library's standard device description dictionary
        /// </summary>
        [System.CLSCompliant(true)]
        public int MajorVersion
        {
            get
            {
                return (_majorVersion);
            }
        }

        /// <summary>
        /// Returns minor version number of library's standard device description dictionary
        /// </summary>
        [System.CLSCompliant(true)]
        public int MinorVersion
        {
            get
            {
                return (_minorVersion);
            }
        }

        /// <summary>
        /// Returns a path to the library's standard device description dictionary file
        /// </summary>
        [System.CLSCompliant(true)]
        public string Path
        {
            get
            {
                return (_filePath);
            }

        }
    } //  TStandardDictionaryInfo 



    /// <summary>
    /// The wrapper class TLibraryManager provides the access to library manager functions. 
    /// </summary>
    public partial class TLibraryManager : RENNELIX.Common.TComponentBase
    {
        /// pointer to IBLLibManager5 interface
        private  unsafe IBLLibManager5 *_iblLibManager;
        
        /// <summary>
        /// Observers of device description file instances; their lifetime is tied to this manager.
        /// </summary>
        List <TDDSFileInstanceObserver> _FileInstanceObserverList;
        
        /// <summary>
        /// Object of type TCITMessager, allowing wrapper application to receive State Change events
        /// from library components.
        /// </summary>
        RENNELIX.Common.TCITMessager _messager;

        /// A flag, that indicates if the  server error event handler was
        //  registered by the client application or not                      
        bool _hasListener; 

        /// <summary>
        /// Gets the library manager interface from the component factory, creates Messager and
        /// registers its callback object with the interface.
        /// </summary>
        public unsafe TLibraryManager()
        {
            _iblLibManager = CreateInterface<IBLLibManager5>((factory, ppInterface) => factory->CreateLibManager(ppInterface));
            _messager = new TCITMessager();
            uint status = _iblLibManager->AddListener(_messager.GetBase());
            if (status != 0)
            {
                throw new TAPIException((TAPIError)status);
            }
            _hasListener = true;
        }

        /// <summary>
        /// Get an object of type TDevice representing the device and
        /// connect to the new device instance for which the given device provides a connection.
        /// The device instance be contructed based on information passed inside the devIdent variable
        /// The passed variables enumBlockConnInfo and address will be used to optimize connections, to assign
        /// connections to the provided communication blocks  (if any).
        /// </summary>
        /// 
        /// <param name="devIdent"> Class defining unique device identification, from which picking up data, required to initialize device description.
        ///                         </param>
        /// <param name="address"> Class Specifying the device bus address to be used while  creating connections within device.
        ///                         </param>
        /// <param name="bOnline"> Divice flag indicating whether the device instance should be connected physically to the existing device 
        ///                              (in this case \C bOnline must be set to \a true), or information only instance must be
        ///                             created, i.e. no connection attempt is performed (set \C bOnline to \a false).
        ///                         </param>
        /// <param name="enumBlockConnInfo"> A generic Interface containing Instance of an enumerator for device block connection information objects. (optional) </param>        
        ///<returns> C# wrapper object for RENNELIX IDevice interface.
        ///                         </returns> 

        [CLSCompliant(true)]
        public   TDevice
            GetDeviceInstance(TDeviceIdentification devIdent  , TCLAddressSpec address,
                                                                    bool bOnline,  System.Collections.Generic.IEnumerator < TBlockConnectionInfo  >  enumBlockConnInfo)
        {
            // Registers the state-change and version-change notifiers on the new device;
            // GetDeviceInstance2 passes false for callers that need no real-time data.
            return (GetDeviceInstance(devIdent, address, bOnline, enumBlockConnInfo,true /*register notifiers*/)); 
           
        }

        /// <summary>
        /// Get an object of type TDevice representing the device and
        /// connect to the new device instance for which the given device provides a connection.
        /// The device instance be contructed based on information passed inside the devIdent variable
        /// The passed variables enumBlockConnInfo and address will be used to optimize connections, to assign
        /// connections to the provided communication blocks  (if any).
        /// 
        /// 
        /// This method should only be used for creation of device instances with
        /// device or version id for which real time data (status, flags) should not be collected,
        /// because state-change and version-change notifiers will not get registered on specified device.
        /// </summary>
        /// <param name="devIdent">  device identification class </param>
        /// <param name="address">    bus address  </param>
        /// <param name="bOnline">    online flag </param>
        /// <param name="enumBlockConnInfo"> an enumerator for device block connection information objects. (optional) </param>
        /// <returns> C# wrapper object for RENNELIX IDevice interface. </returns>

        public TDevice
            GetDeviceInstance2(TDeviceIdentification devIdent, TCLAddressSpec address,
                                                                    bool bOnline, System.Collections.Generic.IEnumerator<TBlockConnectionInfo> enumBlockConnInfo)
        {
            // Passing false skips notifier registration, so the returned device reports no state
            // or version changes until something else registers them.
            return (GetDeviceInstance(devIdent, address, bOnline, enumBlockConnInfo, false /*don't register notifiers*/));
           
        }

        /// <summary>
        /// Asks the library manager interface for a device instance of devIdent, connected when
        /// bOnline is true, with its state-change and version-change notifiers registered when
        /// registerNotifiers is true: the identification, the address and each block connection
        /// information of enumBlockConnInfo (when given) go to the stack as the library's
        /// DevIdentification, CLAddressSpec and BlockConnectionInfo objects, released once it has
        /// answered. A status other than Success is thrown as a TAPIException; otherwise the
        /// device query the stack gives becomes a TDevice with devIdent and address.
        /// </summary>
        private unsafe TDevice
            GetDeviceInstance(TDeviceIdentification devIdent, TCLAddressSpec address,
                                                                    bool bOnline, System.Collections.Generic.IEnumerator<TBlockConnectionInfo> enumBlockConnInfo,
                                                                    bool registerNotifiers)
        {
            TDevice device = null;
            IBLLibManager5* pLibMan = GetLibraryInterface();
            List<IntPtr> blockConnInfos = new List<IntPtr>();
            if (enumBlockConnInfo != null)
            {
                while (enumBlockConnInfo.MoveNext())
                {
                    blockConnInfos.Add((IntPtr)NewNativeBlockConnectionInfo(enumBlockConnInfo.Current));
                }
            }
            IntPtr[] ppBlockConnInfo = blockConnInfos.ToArray();
            DevIdentification* pDevIdent = NewNativeDevIdentification(devIdent);
            CLAddressSpec* pAddress = address.ToNative();
            IBLDDSDeviceQuery3* pDevice = null;
            uint status;
            try
            {
                fixed (IntPtr* pBlockConnInfo = ppBlockConnInfo)
                {
                    status = pLibMan->GetDeviceInstance((IBLBase*)pDevIdent, (IBLBase*)pAddress, (uint)ppBlockConnInfo.Length, (IBLBase**)pBlockConnInfo, (byte)(bOnline ? 1 : 0), (byte)(registerNotifiers ? 1 : 0), &pDevice);
                }
            }
            finally
            {
                Module1.Release(pAddress);
                Module1.Release(pDevIdent);
                foreach (IntPtr blockConnInfo in ppBlockConnInfo)
                {
                    Module1.Release((BlockConnectionInfo*)blockConnInfo);
                }
            }
            if (status != 0)
            {
                throw new TAPIException((TAPIError)status);
            }
            device = new TDevice(pDevice, devIdent, address);
            return (device);
        }

        /// <summary>
        /// Builds the library's native device identification object for devIdent, with one
        /// reference; Module1.Release frees it.
        /// </summary>
        private static unsafe DevIdentification* NewNativeDevIdentification(TDeviceIdentification devIdent)
        {
            nuint size = (nuint)(20 * Module1.PointerScale);
            DevIdentification* result = (DevIdentification*)Module1.@new(size);
            Module1.memset(result, 0, size);
            *(int*)((nint)result + 4 * Module1.PointerScale) = 1;
            *(int*)((nint)result + 8 * Module1.PointerScale) = (int)devIdent.ulManufacId;
            *(ushort*)((nint)result + 12 * Module1.PointerScale) = devIdent.unDevType;
            *(byte*)((nint)result + 14 * Module1.PointerScale) = devIdent.DevRev;
            *(byte*)((nint)result + 15 * Module1.PointerScale) = devIdent.DDRev;
            *(byte*)((nint)result + 16 * Module1.PointerScale) = devIdent.CFFRev;
            return result;
        }

        /// <summary>
        /// Builds the library's native block connection information object for blockConnInfo,
        /// with one reference; Module1.Release frees it. A null tag is stored empty.
        /// </summary>
        private static unsafe BlockConnectionInfo* NewNativeBlockConnectionInfo(TBlockConnectionInfo blockConnInfo)
        {
            nuint size = (nuint)(20 * Module1.PointerScale);
            BlockConnectionInfo* result = (BlockConnectionInfo*)Module1.@new(size);
            Module1.memset(result, 0, size);
            *(int*)((nint)result + 4 * Module1.PointerScale) = 1;
            *(int*)((nint)result + 8 * Module1.PointerScale) = (int)blockConnInfo.Index;
            *(ushort*)((nint)result + 12 * Module1.PointerScale) = blockConnInfo.Profile;
            *(ushort*)((nint)result + 14 * Module1.PointerScale) = blockConnInfo.ProfileRevision;
            *(sbyte**)((nint)result + 16 * Module1.PointerScale) = Module1.NewString(blockConnInfo.Tag ?? String.Empty);
            return result;
        }

        /// <summary>
        /// The library manager interface; throws InvalidPointer when there is none.
        /// </summary>
        internal unsafe IBLLibManager5* GetLibraryInterface()
        {
            if (_iblLibManager == null)
            {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            return (_iblLibManager);
        }

        /// <summary>
        /// Releases what the library manager holds, once: unregisters the messager from the
        /// library manager interface, disposes the file instance observers and the messager, then
        /// releases the interface.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            if (_hasListener)
            {
                _iblLibManager->RemoveListener(_messager.GetBase());
                _hasListener = false;
            }
            if (_FileInstanceObserverList != null)
            {
                foreach (TDDSFileInstanceObserver observer in _FileInstanceObserverList)
                {
                    observer.Dispose();
                }
                _FileInstanceObserverList = null;
            }
            if (_messager != null)
            {
                _messager.Dispose();
                _messager = null;
            }
            if (_iblLibManager != null)
            {
                ((IBLBase*)_iblLibManager)->Release();
                _iblLibManager = null;
            }
        }

        /// <summary>
        /// Returns a pointer to the component’s base interface of the corresponding IBLLibManager5
        /// </summary>
        protected override unsafe IBLBase*  GetVersionBaseInterface()
        {
            IBLBase* pAuxBase;
            // The base interface is taken from GetLibraryInterface rather than from _iblLibManager
            // directly, so any lookup or check that accessor makes also applies here.
            IBLLibManager5* pLibMan = GetLibraryInterface();
            // A plain pointer cast, with no query of the native object; it relies on
            // IBLLibManager5 beginning with the IBLBase layout.
            pAuxBase = (IBLBase*)pLibMan;
            return (pAuxBase);
        }

        /// <summary>
        /// Object of type TCITMessager, allowing wrapper application to receive State Change events
        /// from library components. 
        /// 
        /// </summary>
        public RENNELIX.Common.TCITMessager  Messager 
        {
            get
            {
                return _messager;
            }

        }

        /// <summary>
        /// Releases the resources of the object when it is disposed explicitly.
        /// </summary>
        private void DisposeManagedResources()
        {
            ReleaseResources();
        }

        ///<summary>
        /// Disposes TLibraryManager object
        ///</summary>
        ///<param name="disposing">Flag indicating whether the object naturally has to be disposed</param>
        ///
        protected override void Dispose(bool disposing)
        {
            // An explicit Dispose and finalization take different routes, but both release the
            // native resources before the base class runs its own cleanup.
            if (disposing)
            {
                try
                {
                    DisposeManagedResources();
                }
                finally
                {
                    // Sits in finally so the base class is always disposed, even when releasing
                    // this object's resources throws.
                    base.Dispose(disposing);
                }
            }
            else
            {
                try
                {
                    // Under finalization ReleaseResources is called directly rather than through
                    // DisposeManagedResources, keeping the managed-only path apart from the
                    // finalizer path.
                    ReleaseResources();
                }
                finally
                {
                    // Sits in finally so the base cleanup still runs if ReleaseResources throws on
                    // the finalizer thread.
                    base.Dispose(disposing);
                }
            }
        }
    } // TLibraryManager

} // RENNELIX.LibraryManager
