using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using a;
using b;
using RENNELIX;
using RENNELIX.Alarms;
using RENNELIX.Assignment;
using RENNELIX.Clear;
using RENNELIX.CommLayer;
using RENNELIX.CommLayerH1;
using RENNELIX.Common;
using RENNELIX.DDImport;
using RENNELIX.Download;
using RENNELIX.LibraryManager;
using RENNELIX.LiveList;
using RENNELIX.SoftwareDownload;
using RENNELIX.Upload;

internal partial class Module1
{
    [FixedAddressValueType]
    internal static int unloadHandled;
    [FixedAddressValueType]
    internal static Progress.State vtablesInitState;
    [FixedAddressValueType]
    internal static bool processInitialized;
    [FixedAddressValueType]
    internal static Progress.State nativeInitState;
    [FixedAddressValueType]
    internal static int unloadRegistered;
    [FixedAddressValueType]
    internal static Progress.State processInitState;
    [FixedAddressValueType]
    internal static Progress.State appDomainInitState;
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;
    [FixedAddressValueType]
    internal static int lockCount;
    [FixedAddressValueType]
    internal static ac globalObjectA;
    [FixedAddressValueType]
    internal static dj globalObjectB;
    [FixedAddressValueType]
    internal static ei globalObjectC;
    /// <summary>
    /// IntPtr.Size / 4: the factor by which every 32-bit offset and size of the library's own
    /// native objects is multiplied. Offsets named in this file's comments are the 32-bit ones.
    /// </summary>
    internal static readonly int PointerScale = IntPtr.Size / 4;

    /// <summary>
    /// The reason of the DllMain call in progress; uint.MaxValue means none. No loader calls this
    /// library's DllMain, so it stays at uint.MaxValue.
    /// </summary>
    internal static uint __native_dllmain_reason = uint.MaxValue;

    /// <summary>
    /// The reason of the vcclrit call in progress; uint.MaxValue means none, as for
    /// __native_dllmain_reason.
    /// </summary>
    internal static uint __native_vcclrit_reason = uint.MaxValue;

    /// <summary>
    /// How far the native C runtime startup has come; __uninitialized until it begins.
    /// </summary>
    internal static __enative_startup_state __native_startup_state;

    /// <summary>
    /// Set once the per-process initialization has run.
    /// </summary>
    internal static bool perProcessInitialized;

    /// <summary>
    /// Set while per-process state exists that must be uninitialized.
    /// </summary>
    internal static bool uninitializeRequired;

    /// <summary>
    /// Set once the native initialization has run.
    /// </summary>
    internal static bool nativeInitialized;

    /// <summary>
    /// Set when this path owns the C runtime startup, so ExitCallback must run _cexit.
    /// </summary>
    internal static bool ownsRuntimeStartup;

    /// <summary>
    /// The number of domains that have taken the language support; changed only with Interlocked.
    /// </summary>
    internal static int domainCount;

    /// <summary>
    /// Capacity, in entries, of the process exit list from __onexitbegin to __onexitend.
    /// </summary>
    internal static uint __exit_list_size;

    /// <summary>
    /// Begin of the process exit list, stored encoded.
    /// </summary>
    internal static unsafe delegate*<void>* __onexitbegin;

    /// <summary>
    /// End of the process exit list, stored encoded like __onexitbegin; equal to __onexitbegin while the list is empty.
    /// </summary>
    internal static unsafe delegate*<void>* __onexitend;

    internal enum __enative_startup_state
    {
        __uninitialized,
        __initializing,
        __initialized
    }

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    public static extern unsafe void* _getFiberPtrId();

    [DllImport("MSVCRT", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    public static extern void __security_init_cookie();

    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string p0, Exception p1);

    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string p0);

    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void cpf();

    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void RegisterModuleUninitializer(EventHandler p0);

    [DllImport("MSVCRT", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [DllImport("MSVCRT", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern unsafe void* _encode_pointer(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCRT", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern unsafe void* _decode_pointer(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern unsafe void* _encoded_null();

    [DllImport("MSVCRT", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("libc", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(nuint p0);

    [DllImport("libc", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);

    [DllImport("MSVCRT", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _purecall();

    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* strcpy(sbyte* p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern unsafe nuint strlen(sbyte* p0);

    public static unsafe int InterlockedDecrement(int* p0)
    {
        return Interlocked.Decrement(ref *p0);
    }

    public static unsafe int InterlockedIncrement(int* p0)
    {
        return Interlocked.Increment(ref *p0);
    }

    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int wcstombs_s(uint* p0, sbyte* p1, uint p2, char* p3, uint p4);

    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, nuint p2);

    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* memcpy(void* p0, void* p1, nuint p2);

    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* memset(void* p0, int p1, nuint p2);

    /// <summary>
    /// The call into the native stack (its stand-in): creates the component factory, which keeps
    /// the environment p0 (the library's custom environment object, or null for the standard
    /// environment), and writes its interface, with one reference, to *p1. Returns 3 for a null
    /// p1, else 0.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public static unsafe uint GetComponentFactory(IBLEnvironment* p0, IBLComponentFactory** p1)
    {
        uint result;
        if (p1 == null)
        {
            result = 3u;
        }
        else
        {
            *p1 = new ComponentFactory(p0).Interface<IBLComponentFactory>();
            result = 0u;
        }

        return result;
    }

    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe long _mkgmtime64(tm* p0);

    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe tm* _gmtime64(long* p0);

    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int lstrcmpA(sbyte* p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern unsafe sbyte* _itoa(int p0, sbyte* p1, int p2);

    /// <summary>
    /// A DllMain reason of uint.MaxValue means no loader callback is in progress; any other value
    /// means native code is inside DllMain.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMain()
    {
        return __native_dllmain_reason != uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessAttach()
    {
        return __native_dllmain_reason == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessDetach()
    {
        return __native_dllmain_reason == 0;
    }

    /// <summary>
    /// Same sentinel test as IsInDllMain, applied to the vcclrit reason instead of the DllMain
    /// reason.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInVcclrit()
    {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    /// <summary>
    /// Managed code may run when no DllMain call is in progress, or when one runs under vcclrit.
    /// Otherwise it may run only for reasons other than process attach (1) and process detach (0),
    /// such as thread attach or detach.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
    }

    /// <summary>
    /// Always returns 0. The KeepAlive call only gives the method a body that does not collapse
    /// into nothing.
    /// </summary>
    internal static unsafe int DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True if the first condition holds and perProcessInitialized is still false, or if the second condition holds,
    /// nativeInitialized is false and native startup has not begun.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        return HasPerProcess() && !perProcessInitialized || HasNative() && !nativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        return uninitializeRequired;
    }

    /// <summary>
    /// Whether the module has per-process initializers to run. This library has none.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasPerProcess()
    {
        return false;
    }

    /// <summary>
    /// Whether the module has native initializers to run. This library has none.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasNative()
    {
        return false;
    }

    internal static void ResetUnloadRegistered()
    {
        unloadRegistered = 0;
    }

    internal static void ResetUnloadHandled()
    {
        unloadHandled = 0;
    }

    internal static void ResetProcessInitialized()
    {
        processInitialized = false;
    }

    internal static void ResetProcessInitState()
    {
        processInitState = Progress.State.NotStarted;
    }

    internal static void ResetNativeInitState()
    {
        nativeInitState = Progress.State.NotStarted;
    }

    internal static void ResetAppDomainInitState()
    {
        appDomainInitState = Progress.State.NotStarted;
    }

    internal static void ResetVtablesInitState()
    {
        vtablesInitState = Progress.State.NotStarted;
    }

    internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* r)
    {
        GcRootSet((StringGcRoot*)r, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        RunDefaultDomainInitializers();
    }

    /// <summary>
    /// The default-domain initialization. With no per-process or native initializers (HasPerProcess and HasNative
    /// are false) there is nothing to run.
    /// </summary>
    internal static void RunDefaultDomainInitializers()
    {
    }

    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(LanguageSupport* r)
    {
        GcRootSet((StringGcRoot*)r, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(DomainUnload);
    }

    internal static void ExitAppDomain()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the module exit callbacks, then clears the init flags. _cexit runs only when ownsRuntimeStartup says
    /// this path owns the C runtime startup. After it, the startup state returns to uninitialized
    /// so a later load starts over.
    /// </summary>
    internal static unsafe int ExitCallback(void* cookie)
    {
        _exit_callback();
        perProcessInitialized = false;
        if (ownsRuntimeStartup)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            ownsRuntimeStartup = false;
        }
        nativeInitialized = false;
        return 0;
    }

    /// <summary>
    /// Runs the app-domain exit callbacks. Nothing in this library registers one, so there is
    /// nothing to run.
    /// </summary>
    internal static void _app_exit_callback()
    {
    }

    /// <summary>
    /// Runs the module's process exit callbacks. Nothing in this library registers one, so there is
    /// nothing to run.
    /// </summary>
    internal static void _exit_callback()
    {
    }

    /// <summary>
    /// Runs at most once per domain: the Exchange on unloadHandled lets only the first caller past,
    /// and nothing happens unless unload events were registered. The domain counter domainCount is
    /// decremented before the app-domain exit callbacks run. Only the caller that takes it to zero
    /// also runs the process-wide teardown in UninitializeProcess.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        // Exchange returns the old value, so a second unload notification sees 1 and skips the
        // body.
        if (unloadRegistered != 0 && Interlocked.Exchange(ref unloadHandled, 1) == 0)
        {
            var num = Interlocked.Decrement(ref domainCount) == 0;
            _app_exit_callback();
            if (num)
            {
                UninitializeProcess();
            }
        }
    }

    /// <summary>
    /// The process-wide teardown once the last domain is out. This library sets up no
    /// process-wide state (nothing registers exit callbacks or sets the init flags), so there is
    /// nothing to undo.
    /// </summary>
    internal static void UninitializeProcess()
    {
    }

    /// <summary>
    /// Undoes the domain count taken in InitializeLanguageSupport. Any exception raised while
    /// cleaning up goes to ThrowNestedModuleLoadException together with the exception that caused the failed load, so neither
    /// one is lost.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Cleanup(LanguageSupport* r, Exception innerException)
    {
        try
        {
            // Decrement first, so that only the last domain out (count reaching zero) triggers UninitializeProcess
            // after its own exit callbacks.
            var num = Interlocked.Decrement(ref domainCount) == 0;
            ExitAppDomain();
            if (num)
            {
                UninitializeProcess();
            }
        }
        catch (Exception ex)
        {
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Loads the C++ language support for this domain. The GC root first holds a generic failure
    /// message so that ThrowModuleLoadException can report it if anything below throws. The domain count is taken inside
    /// a constrained region before RunLanguageSupportStages runs, so a failure can always tell whether the count must be
    /// undone.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void InitializeLanguageSupport(LanguageSupport* r)
    {
        var flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            GcRootSet((StringGcRoot*)r, "The C++ module failed to load.\n");
            // The increment sits in a finally block of an empty try. A thread abort cannot split
            // it from setting the flag, so the flag is true exactly when domainCount was raised.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref domainCount);
                flag = true;
            }

            RunLanguageSupportStages(r);
        }
        catch (Exception ex)
        {
            // Cleanup runs only when the count was raised; otherwise the decrement would take domainCount
            // below what was taken.
            if (flag)
            {
                Cleanup(r, ex);
            }

            // The message comes from the GC root set above, or from a later stage if RunLanguageSupportStages replaced
            // it.
            ThrowModuleLoadException(GcRootGet((StringGcRoot*)r), ex);
        }
        catch
        {
            if (flag)
            {
                Cleanup(r, null);
            }

            ThrowModuleLoadException(GcRootGet((StringGcRoot*)r), null);
        }
    }

    /// <summary>
    /// The language support stages for this domain. This library has no C++ initializers, so no
    /// stage runs and the message in the GC root stays as InitializeLanguageSupport set it.
    /// </summary>
    internal static unsafe void RunLanguageSupportStages(LanguageSupport* r)
    {
    }

    /// <summary>
    /// Allocates the GC handle that the language support object keeps for its failure messages.
    /// DestroyLanguageSupport must free it.
    /// </summary>
    internal static unsafe LanguageSupport* CreateLanguageSupport(LanguageSupport* r)
    {
        GcRootCreate((StringGcRoot*)r);
        return r;
    }

    internal static unsafe void DestroyLanguageSupport(LanguageSupport* r)
    {
        GcRootFree((StringGcRoot*)r);
    }

    /// <summary>
    /// Allocates an empty normal GCHandle and stores it in the pointer-sized slot at r. Every
    /// GcRoot* helper reads and writes the handle as an nint.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe StringGcRoot* GcRootCreate(StringGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. Calling it again on the same slot would convert 0 back
    /// into a handle, so each Create must be matched by exactly one Free.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(StringGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    /// <summary>
    /// Replaces the target of the existing handle; no new handle is allocated. A null target lets
    /// the old object be collected while the slot stays allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe StringGcRoot* GcRootSet(StringGcRoot* r, string t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe string GcRootGet(StringGcRoot* r)
    {
        return (string)((GCHandle)(*(nint*)r)).Target;
    }

    /// <summary>
    /// Returns the boxed GCHandle behind lockHandle, or null when no handle is stored.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ValueType GetLockHandle()
    {
        void* obj = lockHandle;
        if (obj != null)
        {
            return GCHandle.FromIntPtr(new nint(obj));
        }

        return null;
    }

    /// <summary>
    /// Clears the raw handle before StoreLockObject stores the new lock object.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void SetLockObject(object value)
    {
        lockHandle = null;
        StoreLockObject(value);
    }

    /// <summary>
    /// Stores the lock object in a new normal GCHandle kept in lockHandle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void StoreLockObject(object value)
    {
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    /// <summary>
    /// Returns the lock object held by lockHandle, or null when no handle is stored.
    /// </summary>
    [DebuggerStepThrough]
    internal static object GetLockObject()
    {
        var handle = GetLockHandle();
        if (handle == null)
        {
            return null;
        }

        return ((GCHandle)handle).Target;
    }

    /// <summary>
    /// Frees the handle in lockHandle, if one is stored, and clears it; the lock object is dropped.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeLockObject()
    {
        var handle = GetLockHandle();
        if (handle != null)
        {
            ((GCHandle)handle).Free();
            lockHandle = null;
        }
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        return GetLockObject() != null;
    }

    /// <summary>
    /// The first reference creates a fresh lock object and restarts the count at 0. Each later call
    /// only adds one. Example: three EnsureLock calls leave lockCount at 3, and the lock object
    /// stays until three releases.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void AddLockRef()
    {
        if (!IsLockInitialized())
        {
            var value = new object();
            lockHandle = null;
            StoreLockObject(value);
            lockCount = 0;
        }

        lockCount++;
    }

    /// <summary>
    /// When the count reaches zero, FreeLockObject drops the lock object, and the next AddLockRef creates a
    /// new one. A call with no matching add takes the count below zero.
    /// </summary>
    [DebuggerStepThrough]
    internal static void RemoveLockRef()
    {
        lockCount--;
        if (lockCount == 0)
        {
            FreeLockObject();
        }
    }

    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        Monitor.Enter(GetLockObject());
    }

    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(GetLockObject());
    }

    /// <summary>
    /// Enters only when a lock object exists and reports whether it did. The caller must call
    /// TryExitLock only after a true result.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        var value = false;
        if (IsLockInitialized())
        {
            Monitor.Enter(GetLockObject());
            value = true;
        }

        return value;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        var value = false;
        if (IsLockInitialized())
        {
            Monitor.Exit(GetLockObject());
            value = true;
        }

        return value;
    }

    /// <summary>
    /// Takes a lock reference and reports whether a lock object now exists. Both atexit
    /// initializers below depend on this result.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureLock()
    {
        AddLockRef();
        return IsLockInitialized();
    }

    /// <summary>
    /// Same counting rule as RemoveLockRef: the reference that takes the count to zero releases the
    /// lock object.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ReleaseLock()
    {
        lockCount--;
        if (lockCount == 0)
        {
            FreeLockObject();
        }
    }

    /// <summary>
    /// Allocates the process exit list with room for 32 entries. Example: 128 * PointerScale bytes
    /// / IntPtr.Size-byte function pointers = 32, which is the capacity stored in __exit_list_size. The begin
    /// pointer is stored encoded, and the end pointer starts equal to it because the list is empty.
    /// Returns 0 when no lock could be set up.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        var result = 0;
        if (EnsureLock())
        {
            var intPtr = Marshal.AllocHGlobal(128 * PointerScale);
            __onexitbegin = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend = __onexitbegin;
            __exit_list_size = 32u;
            result = 1;
        }

        return result;
    }

    /// <summary>
    /// Same layout as _initatexit_m, for the app-domain exit list: 128 * PointerScale bytes give 32
    /// pointer-sized entries. This variant reports success even when the lock could not be set up
    /// and nothing was allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (EnsureLock())
        {
            var intPtr = Marshal.AllocHGlobal(128 * PointerScale);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }

        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The value passed in is a metadata method token, not a callable address. It is resolved
    /// against this module to get the real entry point.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        var moduleHandle = GetModuleHandle();
        var functionPointer = moduleHandle.ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }

    /// <summary>
    /// Copies the device id string (pointer at offset 8) into the caller's buffer with no length
    /// limit. The buffer must be large enough for the whole string plus its terminator. Returns 3
    /// for a null buffer, 0 otherwise.
    /// </summary>
    internal static unsafe uint GetDeviceId(CLAddressSpec* r, sbyte* pDeviceID)
    {
        uint result;
        if (pDeviceID == null)
        {
            result = 3u;
        }
        else
        {
            strcpy(pDeviceID, *(sbyte**)((nint)r + 8 * PointerScale));
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Two-call size protocol. If *pSize is 0 or the buffer is null, the required size is written
    /// back and 0 is returned. If the buffer is too small, the required size is written back and 2
    /// is returned. Otherwise the string is copied. Example: host "abc" needs 4 bytes, so *pSize =
    /// 3 returns 2 with *pSize set to 4. A null pSize returns 3.
    /// </summary>
    internal static unsafe uint GetHostString(CLAddressSpec* r, sbyte* pHostString, uint* pSize)
    {
        uint result;
        if (pSize == null)
        {
            result = 3u;
        }
        else
        {
            // The required size counts the terminating zero byte.
            var num = strlen(*(sbyte**)((nint)r + 12 * PointerScale)) + 1;
            if (*(int*)pSize == 0 || pHostString == null)
            {
                *(int*)pSize = (int)num;
                result = 0u;
            }
            else if ((uint)(*(int*)pSize) < num)
            {
                *(int*)pSize = (int)num;
                result = 2u;
            }
            else
            {
                strcpy(pHostString, *(sbyte**)((nint)r + 12 * PointerScale));
                result = 0u;
            }
        }

        return result;
    }

    internal static unsafe uint GetLinkId(CLAddressSpec* r, ushort* pLinkID)
    {
        uint result;
        if (pLinkID == null)
        {
            result = 3u;
        }
        else
        {
            *pLinkID = *(ushort*)((nint)r + 16 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetNode(CLAddressSpec* r, byte* pNode)
    {
        uint result;
        if (pNode == null)
        {
            result = 3u;
        }
        else
        {
            *pNode = *(byte*)((nint)r + 18 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetPdTag(CLAddressSpec* r, sbyte* pPDTag)
    {
        uint result;
        if (pPDTag == null)
        {
            result = 3u;
        }
        else
        {
            strcpy(pPDTag, *(sbyte**)((nint)r + 20 * PointerScale));
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetHseTag(CLAddressSpec* r, sbyte* pHSETag)
    {
        uint result;
        if (pHSETag == null)
        {
            result = 3u;
        }
        else
        {
            strcpy(pHSETag, *(sbyte**)((nint)r + 24 * PointerScale));
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// The reference count lives at offset 4. The result is the count after the increment, as
    /// returned atomically.
    /// </summary>
    internal static unsafe uint AddRef(CLAddressSpec* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// The last release frees the four strings (device id, host, PD tag, HSE tag) and the object.
    /// </summary>
    internal static unsafe uint Release(CLAddressSpec* r)
    {
        var num = InterlockedDecrement((int*)((nint)r + 4 * PointerScale));
        if (num == 0)
        {
            delete(*(void**)((nint)r + 8 * PointerScale));
            delete(*(void**)((nint)r + 12 * PointerScale));
            delete(*(void**)((nint)r + 20 * PointerScale));
            delete(*(void**)((nint)r + 24 * PointerScale));
            delete(r);
        }

        return (uint)num;
    }

    /// <summary>
    /// Shared size protocol for string getters. A null pSize or a null source returns 3. A size of
    /// 0 or a null output only reports the size (length + 1) and returns 0. A buffer that is too
    /// small gets the needed size and returns 2. Example: "FF" with *pSize = 2 returns 2 and sets
    /// *pSize to 3.
    /// </summary>
    internal static unsafe uint CopyString(sbyte* pszString, sbyte* pszOut, uint* pSize)
    {
        uint result;
        if (pSize == null)
        {
            result = 3u;
        }
        else if (pszString == null)
        {
            result = 3u;
        }
        else
        {
            var num = strlen(pszString) + 1;
            if (*(int*)pSize == 0 || pszOut == null)
            {
                *(int*)pSize = (int)num;
                result = 0u;
            }
            else if (num > (uint)(*(int*)pSize))
            {
                *(int*)pSize = (int)num;
                result = 2u;
            }
            else
            {
                strcpy(pszOut, pszString);
                result = 0u;
            }
        }

        return result;
    }

    /// <summary>
    /// A native copy (new, ANSI, zero-terminated) of value; null for null. Free it with delete.
    /// </summary>
    internal static unsafe sbyte* NewString(string value)
    {
        sbyte* result = null;
        if (value != null)
        {
            var ansi = Marshal.StringToHGlobalAnsi(value);
            result = (sbyte*)@new(strlen((sbyte*)ansi) + 1);
            strcpy(result, (sbyte*)ansi);
            Marshal.FreeHGlobal(ansi);
        }

        return result;
    }

    /// <summary>
    /// Copies at most sizLen bytes and fills the rest of the field with chFill. The last byte is
    /// always forced to 0, so the result is terminated and holds at most sizLen - 1 characters.
    /// Example: src "AB", sizLen 5, fill ' ' gives "AB  " followed by 0. sizLen must be at least 1,
    /// or the final write lands before pszDest.
    /// </summary>
    internal static unsafe void CopyPadded(sbyte* pszDest, sbyte* pszSrc, uint sizLen, sbyte chFill)
    {
        strncpy(pszDest, pszSrc, sizLen);
        var num = strlen(pszSrc);
        while (num < sizLen)
        {
            *(sbyte*)((nint)pszDest + (int)num) = chFill;
            num++;
        }

        *(sbyte*)((nint)pszDest + (int)(sizLen - 1)) = 0;
    }

    internal static unsafe void Destroy(CCustomEnvironment* r)
    {
        FreeStrings(r);
    }

    /// <summary>
    /// Each of the four string slots is freed only when set, then zeroed. A second call therefore
    /// does nothing, and the getters see null rather than freed memory.
    /// </summary>
    internal static unsafe void FreeStrings(CCustomEnvironment* r)
    {
        if (*(nint*)((nint)r + 12 * PointerScale) != 0)
        {
            delete(*(void**)((nint)r + 12 * PointerScale));
            *(nint*)((nint)r + 12 * PointerScale) = 0;
        }

        if (*(nint*)((nint)r + 8 * PointerScale) != 0)
        {
            delete(*(void**)((nint)r + 8 * PointerScale));
            *(nint*)((nint)r + 8 * PointerScale) = 0;
        }

        if (*(nint*)((nint)r + 16 * PointerScale) != 0)
        {
            delete(*(void**)((nint)r + 16 * PointerScale));
            *(nint*)((nint)r + 16 * PointerScale) = 0;
        }

        if (*(nint*)((nint)r + 20 * PointerScale) != 0)
        {
            delete(*(void**)((nint)r + 20 * PointerScale));
            *(nint*)((nint)r + 20 * PointerScale) = 0;
        }
    }

    /// <summary>
    /// Reads the count back after the increment instead of using the interlocked result. Under
    /// concurrent AddRef calls, the returned value may include increments from other threads.
    /// </summary>
    internal static unsafe uint AddRef(CCustomEnvironment* r)
    {
        InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
        return (uint)(*(int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetEnvironmentValue2(CCustomEnvironment* r, sbyte* pszOut, uint* pSize)
    {
        return CopyString(*(sbyte**)((nint)r + 12 * PointerScale), pszOut, pSize);
    }

    internal static unsafe uint GetEnvironmentValue1(CCustomEnvironment* r, sbyte* pszOut, uint* pSize)
    {
        return CopyString(*(sbyte**)((nint)r + 8 * PointerScale), pszOut, pSize);
    }

    internal static unsafe uint GetEnvironmentValue4(CCustomEnvironment* r, sbyte* pszOut, uint* pSize)
    {
        return CopyString(*(sbyte**)((nint)r + 20 * PointerScale), pszOut, pSize);
    }

    internal static unsafe uint GetEnvironmentValue3(CCustomEnvironment* r, sbyte* pszOut, uint* pSize)
    {
        return CopyString(*(sbyte**)((nint)r + 16 * PointerScale), pszOut, pSize);
    }

    /// <summary>
    /// Always reports false whatever the object holds.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEnabled(CCustomEnvironment* r)
    {
        return false;
    }

    internal static unsafe uint AddRef(TIBLErrorImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// Zeroes the callback slots and clears the delegate held by the GC root at offset 8, so the
    /// managed delegates can be collected. The handle itself stays allocated until GcRootFree.
    /// </summary>
    internal static unsafe void Reset(TIBLErrorImpl* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        GcRootSet((MessageDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    internal static unsafe IBLBase* GetBase(TIBLErrorImpl* r)
    {
        return (IBLBase*)r;
    }

    /// <summary>
    /// The stack reports an error: calls the Error slot when it is set.
    /// </summary>
    internal static unsafe void OnError(TIBLErrorImpl* r, uint Code, sbyte* pszAppId, sbyte* pszDescription)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, sbyte*, void>)slot)(Code, pszAppId, pszDescription);
        }
    }

    /// <summary>
    /// The stack reports a warning: calls the Warning slot when it is set.
    /// </summary>
    internal static unsafe void OnWarning(TIBLErrorImpl* r, uint Code, sbyte* pszAppId, sbyte* pszDescription)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, sbyte*, void>)slot)(Code, pszAppId, pszDescription);
        }
    }

    /// <summary>
    /// The stack reports an information: calls the Information slot when it is set.
    /// </summary>
    internal static unsafe void OnInformation(TIBLErrorImpl* r, uint Code, sbyte* pszAppId, sbyte* pszDescription)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, sbyte*, void>)slot)(Code, pszAppId, pszDescription);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe MessageDelegatesGcRoot* GcRootCreate(MessageDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(MessageDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe MessageDelegatesGcRoot* GcRootSet(MessageDelegatesGcRoot* r, TMessageDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(StringProperty* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// Same size protocol as CopyString, for the string pointer at offset 8. Unlike CopyString it
    /// does not check that pointer for null.
    /// </summary>
    internal static unsafe uint GetString(StringProperty* r, sbyte* pszString, uint* pSize)
    {
        uint result;
        if (pSize == null)
        {
            result = 3u;
        }
        else
        {
            var num = strlen(*(sbyte**)((nint)r + 8 * PointerScale)) + 1;
            if (*(int*)pSize == 0 || pszString == null)
            {
                *(int*)pSize = (int)num;
                result = 0u;
            }
            else if (num > (uint)(*(int*)pSize))
            {
                *(int*)pSize = (int)num;
                result = 2u;
            }
            else
            {
                strcpy(pszString, *(sbyte**)((nint)r + 8 * PointerScale));
                result = 0u;
            }
        }

        return result;
    }

    /// <summary>
    /// A null input raises TAPIException(InvalidPointer), and that exception passes through
    /// unchanged. Any other failure is turned into UTF8EncodingError. The decoder does not throw on
    /// invalid bytes, because throwOnInvalidBytes is false and such bytes are replaced instead.
    /// Only the bytes before the first zero are decoded.
    /// </summary>
    internal static unsafe string DecodeUtf8(TUTF8Transcoder* r, sbyte* pszByteStream)
    {
        string result = null;
        try
        {
            if (pszByteStream == null)
            {
                throw new TAPIException(TAPIError.InvalidPointer);
            }

            var count = (int)strlen(pszByteStream);
            result = new string(pszByteStream, 0, count, new UTF8Encoding(false, false));
        }
        catch (TAPIException)
        {
            throw;
        }
        catch (Exception)
        {
            throw new TAPIException(TAPIError.UTF8EncodingError);
        }

        return result;
    }

    /// <summary>
    /// Clears all 18 callback slots from offset 12 to 80 and drops the managed delegates. Run it
    /// before the object is freed so the native side cannot reach stale slots.
    /// </summary>
    internal static unsafe void Reset(TCommLayerCBImpl* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        *(nint*)((nint)r + 28 * PointerScale) = 0;
        *(nint*)((nint)r + 32 * PointerScale) = 0;
        *(nint*)((nint)r + 36 * PointerScale) = 0;
        *(nint*)((nint)r + 40 * PointerScale) = 0;
        *(nint*)((nint)r + 44 * PointerScale) = 0;
        *(nint*)((nint)r + 48 * PointerScale) = 0;
        *(nint*)((nint)r + 52 * PointerScale) = 0;
        *(nint*)((nint)r + 56 * PointerScale) = 0;
        *(nint*)((nint)r + 60 * PointerScale) = 0;
        *(nint*)((nint)r + 64 * PointerScale) = 0;
        *(nint*)((nint)r + 68 * PointerScale) = 0;
        *(nint*)((nint)r + 72 * PointerScale) = 0;
        *(nint*)((nint)r + 76 * PointerScale) = 0;
        *(nint*)((nint)r + 80 * PointerScale) = 0;
        GcRootSet((CommLayerDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    internal static unsafe IBLBase* GetBase(TCommLayerCBImpl* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe uint AddRef(TCommLayerCBImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// The stack reports a device assigned: calls the OnAssignDevice slot when it is set.
    /// </summary>
    internal static unsafe void OnAssignDevice(TCommLayerCBImpl* r, uint handle, uint invokeId, ushort maxDeviceIndex, uint repeatTime)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, ushort, uint, void>)slot)(handle, invokeId, maxDeviceIndex, repeatTime);
        }
    }

    /// <summary>
    /// The stack reports a device cleared: calls the OnClearDevice slot when it is set.
    /// </summary>
    internal static unsafe void OnClearDevice(TCommLayerCBImpl* r, uint handle, uint invokeId)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, void>)slot)(handle, invokeId);
        }
    }

    /// <summary>
    /// The stack reports a connection opened: calls the OnOpenConnection slot when it is set.
    /// </summary>
    internal static unsafe void OnOpenConnection(TCommLayerCBImpl* r, uint handle, uint invokeId, uint commRef, short versionOdCalled, ushort profileNumberCalled)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, short, ushort, void>)slot)(handle, invokeId, commRef, versionOdCalled, profileNumberCalled);
        }
    }

    /// <summary>
    /// The stack reports a connection lost: calls the OnConnectionLost slot when it is set.
    /// </summary>
    internal static unsafe void OnConnectionLost(TCommLayerCBImpl* r, uint handle, uint invokeId, uint commRef, sbyte* abortDetail, byte abortIdentifier, byte reasonCode)
    {
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, sbyte*, byte, byte, void>)slot)(handle, invokeId, commRef, abortDetail, abortIdentifier, reasonCode);
        }
    }

    /// <summary>
    /// The stack reports data read: calls the OnRead slot when it is set.
    /// </summary>
    internal static unsafe void OnRead(TCommLayerCBImpl* r, uint handle, uint invokeId, uint commRef, uint dataLength, byte* data)
    {
        var slot = *(nint*)((nint)r + 28 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, uint, byte*, void>)slot)(handle, invokeId, commRef, dataLength, data);
        }
    }

    /// <summary>
    /// The stack reports data written: calls the OnWrite slot when it is set.
    /// </summary>
    internal static unsafe void OnWrite(TCommLayerCBImpl* r, uint handle, uint invokeId, uint commRef)
    {
        var slot = *(nint*)((nint)r + 32 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, void>)slot)(handle, invokeId, commRef);
        }
    }

    /// <summary>
    /// The stack reports a download step: calls the OnDownload slot when it is set.
    /// </summary>
    internal static unsafe void OnDownload(TCommLayerCBImpl* r, uint handle, uint invokeId, uint commRef, byte finalResult)
    {
        var slot = *(nint*)((nint)r + 36 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, byte, void>)slot)(handle, invokeId, commRef, finalResult);
        }
    }

    /// <summary>
    /// The stack reports object descriptions: calls the OnGetOd slot when it is set.
    /// </summary>
    internal static unsafe void OnGetOd(TCommLayerCBImpl* r, uint handle, uint invokeId, uint commRef, byte moreFollows, byte numberOfObjectDescr, uint dataLength, byte* data)
    {
        var slot = *(nint*)((nint)r + 40 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, byte, byte, uint, byte*, void>)slot)(handle, invokeId, commRef, moreFollows, numberOfObjectDescr, dataLength, data);
        }
    }

    /// <summary>
    /// The stack reports a device annunciation: calls the OnDeviceAnnunciation slot when it is set.
    /// </summary>
    internal static unsafe void OnDeviceAnnunciation(TCommLayerCBImpl* r, uint handle, sbyte* ipAddress, uint fdaAddress, uint invokeId, byte state, byte deviceType, byte deviceRedundancyState, byte duplicateDetectionState, ushort deviceIndex, ushort maxDeviceIndex, sbyte* opIPAddress, byte* deviceId, byte* pdTag, uint hseRepeatTime, ushort lanRedundancyPort, uint annunciationVersionNumber, uint hseDeviceVersionNumber, uint numberOfEntries, uint* entries)
    {
        var slot = *(nint*)((nint)r + 44 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, uint, uint, byte, byte, byte, byte, ushort, ushort, sbyte*, byte*, byte*, uint, ushort, uint, uint, uint, uint*, void>)slot)(handle, ipAddress, fdaAddress, invokeId, state, deviceType, deviceRedundancyState, duplicateDetectionState, deviceIndex, maxDeviceIndex, opIPAddress, deviceId, pdTag, hseRepeatTime, lanRedundancyPort, annunciationVersionNumber, hseDeviceVersionNumber, numberOfEntries, entries);
        }
    }

    /// <summary>
    /// The stack reports a device identified: calls the OnIdentify slot when it is set.
    /// </summary>
    internal static unsafe void OnIdentify(TCommLayerCBImpl* r, uint handle, sbyte* ipAddress, uint fdaAddress, uint invokeId, byte state, byte deviceType, byte deviceRedundancyState, byte duplicateDetectionState, ushort deviceIndex, ushort maxDeviceIndex, sbyte* opIPAddress, byte* deviceId, byte* pdTag, uint hseRepeatTime, ushort lanRedundancyPort, uint annunciationVersionNumber, uint hseDeviceVersionNumber, uint numberOfEntries, uint* entries)
    {
        var slot = *(nint*)((nint)r + 48 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, uint, uint, byte, byte, byte, byte, ushort, ushort, sbyte*, byte*, byte*, uint, ushort, uint, uint, uint, uint*, void>)slot)(handle, ipAddress, fdaAddress, invokeId, state, deviceType, deviceRedundancyState, duplicateDetectionState, deviceIndex, maxDeviceIndex, opIPAddress, deviceId, pdTag, hseRepeatTime, lanRedundancyPort, annunciationVersionNumber, hseDeviceVersionNumber, numberOfEntries, entries);
        }
    }

    /// <summary>
    /// The stack reports a tag reply: calls the OnTagReply slot when it is set.
    /// </summary>
    internal static unsafe void OnTagReply(TCommLayerCBImpl* r, uint handle, sbyte* ipAddress, uint fdaAddress, uint invokeId, CL_QUERY_TYPE queryType, byte h1NodeAddress, ushort linkId, uint vfdReference, uint indexOfQueriedObject, uint odVersion, byte* deviceId, byte* pdTag, byte duplicateDetectionState, ushort numberOfSelectors, ushort* selectors)
    {
        var slot = *(nint*)((nint)r + 52 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, uint, uint, CL_QUERY_TYPE, byte, ushort, uint, uint, uint, byte*, byte*, byte, ushort, ushort*, void>)slot)(handle, ipAddress, fdaAddress, invokeId, queryType, h1NodeAddress, linkId, vfdReference, indexOfQueriedObject, odVersion, deviceId, pdTag, duplicateDetectionState, numberOfSelectors, selectors);
        }
    }

    /// <summary>
    /// The stack reports a failed request: calls the OnError slot when it is set.
    /// </summary>
    internal static unsafe void OnError(TCommLayerCBImpl* r, uint handle, sbyte* ipAddress, uint fdaAddress, uint invokeId, uint commRef, CL_SERVICE service, IBLFFErrorInfo* errorInfo)
    {
        var slot = *(nint*)((nint)r + 56 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, uint, uint, uint, CL_SERVICE, IBLFFErrorInfo*, void>)slot)(handle, ipAddress, fdaAddress, invokeId, commRef, service, errorInfo);
        }
    }

    /// <summary>
    /// The stack reports an FMS identify result: calls the OnFmsIdentify slot when it is set.
    /// </summary>
    internal static unsafe void OnFmsIdentify(TCommLayerCBImpl* r, uint handle, uint commRef, uint invokeId, sbyte* vendorName, sbyte* modelName, sbyte* revision)
    {
        var slot = *(nint*)((nint)r + 60 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, sbyte*, sbyte*, sbyte*, void>)slot)(handle, commRef, invokeId, vendorName, modelName, revision);
        }
    }

    /// <summary>
    /// The stack reports an FMS status: calls the OnFmsStatus slot when it is set.
    /// </summary>
    internal static unsafe void OnFmsStatus(TCommLayerCBImpl* r, uint handle, uint commRef, uint invokeId, byte logicalStatus, byte physicalStatus, sbyte* detail, uint detailLength)
    {
        var slot = *(nint*)((nint)r + 64 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, byte, byte, sbyte*, uint, void>)slot)(handle, commRef, invokeId, logicalStatus, physicalStatus, detail, detailLength);
        }
    }

    /// <summary>
    /// The stack reports a physical read: calls the OnPhysicalRead slot when it is set.
    /// </summary>
    internal static unsafe void OnPhysicalRead(TCommLayerCBImpl* r, uint handle, uint commRef, uint invokeId, uint dataLength, byte* data)
    {
        var slot = *(nint*)((nint)r + 68 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, uint, byte*, void>)slot)(handle, commRef, invokeId, dataLength, data);
        }
    }

    /// <summary>
    /// The stack reports a physical write: calls the OnPhysicalWrite slot when it is set.
    /// </summary>
    internal static unsafe void OnPhysicalWrite(TCommLayerCBImpl* r, uint handle, uint commRef, uint invokeId)
    {
        var slot = *(nint*)((nint)r + 72 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, void>)slot)(handle, commRef, invokeId);
        }
    }

    /// <summary>
    /// The stack asks for the comm-layer handle: returns what the GetHandle slot returns, or 11
    /// when it is not set.
    /// </summary>
    internal static unsafe uint GetHandle(TCommLayerCBImpl* r, uint* phCLHandle)
    {
        var result = 11u;
        var slot = *(nint*)((nint)r + 76 * PointerScale);
        if (slot != 0)
        {
            result = ((delegate* unmanaged<uint*, uint>)slot)(phCLHandle);
        }

        return result;
    }

    /// <summary>
    /// The stack reports a redundant device pair: calls the OnRedundantDevices slot when it is set.
    /// </summary>
    internal static unsafe void OnRedundantDevices(TCommLayerCBImpl* r, uint handle, uint invokeId, ushort status, IBLBase* address1, IBLBase* address2)
    {
        var slot = *(nint*)((nint)r + 80 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, ushort, IBLBase*, IBLBase*, void>)slot)(handle, invokeId, status, address1, address2);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe CommLayerDelegatesGcRoot* GcRootCreate(CommLayerDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(CommLayerDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe CommLayerDelegatesGcRoot* GcRootSet(CommLayerDelegatesGcRoot* r, TCommLayerDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    /// <summary>
    /// Writes exactly 32 bytes: the characters of source, then ASCII spaces (32) up to 32 bytes. No
    /// terminating zero is written. Null or longer than 32 characters throws. Each char is
    /// truncated to one byte, so only single-byte characters keep their value. Example: "PT101"
    /// gives 5 letters followed by 27 spaces.
    /// </summary>
    internal static unsafe void CopyTag(string source, sbyte* target)
    {
        if (source == null || source.Length > 32)
        {
            throw new InvalidOperationException();
        }

        var i = 0;
        while (i < 32)
        {
            if (i == source.Length)
            {
                break;
            }

            target[i] = (sbyte)source[i];
            i++;
        }

        if (i < 32)
        {
            memset((void*)((nint)target + i), 32, (uint)(32 - i));
        }
    }

    internal static unsafe uint AddRef(TFindTagPropertiesImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// Returns the stored size for the PD, HSE or VFD tag in *value, or 2 for any other property
    /// type. value is not checked for null.
    /// </summary>
    internal static unsafe uint GetProperty(TFindTagPropertiesImpl* r, CL_QUERY_PROPERTY_TYPE type, uint* value)
    {
        uint result;
        switch (type)
        {
            default:
                result = 2u;
                break;
            case CL_QUERY_PROPERTY_TYPE.PD_TAG_SIZE:
                *(int*)value = *(int*)((nint)r + 104 * PointerScale);
                result = 0u;
                break;
            case CL_QUERY_PROPERTY_TYPE.HSE_TAG_SIZE:
                *(int*)value = *(int*)((nint)r + 108 * PointerScale);
                result = 0u;
                break;
            case CL_QUERY_PROPERTY_TYPE.VFD_TAG_SIZE:
                *(int*)value = *(int*)((nint)r + 112 * PointerScale);
                result = 0u;
                break;
        }

        return result;
    }

    /// <summary>
    /// Copies a fixed 32-byte tag field (PD at 8, HSE at 40, VFD at 72) and sets *size to 32. The
    /// copy is raw bytes and may carry no terminator, so the caller's buffer must hold at least 32
    /// bytes. Unknown types return 2 and leave the buffer untouched.
    /// </summary>
    internal static unsafe uint GetProperty(TFindTagPropertiesImpl* r, CL_QUERY_PROPERTY_TYPE type, sbyte* tag, uint* size)
    {
        sbyte* ptr;
        switch (type)
        {
            default:
                return 2u;
            case CL_QUERY_PROPERTY_TYPE.PD_TAG:
                ptr = (sbyte*)((nint)r + 8 * PointerScale);
                break;
            case CL_QUERY_PROPERTY_TYPE.HSE_TAG:
                ptr = (sbyte*)((nint)r + 40 * PointerScale);
                break;
            case CL_QUERY_PROPERTY_TYPE.VFD_TAG:
                ptr = (sbyte*)((nint)r + 72 * PointerScale);
                break;
        }

        for (var i = 0; i < 32; i++)
        {
            tag[i] = ptr[i];
        }

        *(int*)size = 32;
        return 0u;
    }

    /// <summary>
    /// This type keeps its reference count at offset 44, not 4 like most objects here.
    /// </summary>
    internal static unsafe uint AddRef(HseProperties* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 44 * PointerScale));
    }

    /// <summary>
    /// The last release (count at offset 44) frees the two local IP address strings and the
    /// object.
    /// </summary>
    internal static unsafe uint Release(HseProperties* r)
    {
        var num = InterlockedDecrement((int*)((nint)r + 44 * PointerScale));
        if (num == 0)
        {
            delete(*(void**)((nint)r + 20 * PointerScale));
            delete(*(void**)((nint)r + 24 * PointerScale));
            delete(r);
        }

        return (uint)num;
    }

    /// <summary>
    /// Always returns the fixed type id 62.
    /// </summary>
    internal static unsafe uint GetTypeId(HseProperties* r)
    {
        return 62u;
    }

    internal static unsafe uint GetMaxDataSize(HseProperties* r, uint* pulMaxDataSize)
    {
        uint result;
        if (pulMaxDataSize == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulMaxDataSize = *(int*)((nint)r + 4 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetMaxBuffers(HseProperties* r, uint* pulMaxBuffers)
    {
        uint result;
        if (pulMaxBuffers == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulMaxBuffers = *(int*)((nint)r + 8 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetMaxSessions(HseProperties* r, uint* pulMaxSessions)
    {
        uint result;
        if (pulMaxSessions == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulMaxSessions = *(int*)((nint)r + 12 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetMaxVcr(HseProperties* r, uint* pulMaxVCR)
    {
        uint result;
        if (pulMaxVCR == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulMaxVCR = *(int*)((nint)r + 16 * PointerScale);
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Unbounded strcpy: the caller's buffer must hold the whole address string plus its
    /// terminator.
    /// </summary>
    internal static unsafe uint GetLocalIpAddress1(HseProperties* r, sbyte* szLocIpAddr1)
    {
        uint result;
        if (szLocIpAddr1 == null)
        {
            result = 3u;
        }
        else
        {
            strcpy(szLocIpAddr1, *(sbyte**)((nint)r + 20 * PointerScale));
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetLocalIpAddress2(HseProperties* r, sbyte* szLocIpAddr2)
    {
        uint result;
        if (szLocIpAddr2 == null)
        {
            result = 3u;
        }
        else
        {
            strcpy(szLocIpAddr2, *(sbyte**)((nint)r + 24 * PointerScale));
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetInactiveCloseTime(HseProperties* r, ushort* punInactiveCloseTime)
    {
        uint result;
        if (punInactiveCloseTime == null)
        {
            result = 3u;
        }
        else
        {
            *punInactiveCloseTime = *(ushort*)((nint)r + 28 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetTransmitDelayTime(HseProperties* r, uint* pulTransmitDelayTime)
    {
        uint result;
        if (pulTransmitDelayTime == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulTransmitDelayTime = *(int*)((nint)r + 32 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetMaxMessageLength(HseProperties* r, uint* pulMaxMessageLength)
    {
        uint result;
        if (pulMaxMessageLength == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulMaxMessageLength = *(int*)((nint)r + 36 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetServiceTimeout(HseProperties* r, uint* pulServiceTimeout)
    {
        uint result;
        if (pulServiceTimeout == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulServiceTimeout = *(int*)((nint)r + 40 * PointerScale);
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Clears the three callback slots and releases the bus parameter delegates. The GC handle
    /// itself stays allocated.
    /// </summary>
    internal static unsafe void Reset(TLLBusParaCallback* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        GcRootSet((BusParaDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    internal static unsafe IBLBase* GetBase(TLLBusParaCallback* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe uint AddRef(TLLBusParaCallback* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// The stack reports parameters read: calls the OnGetParameter slot when it is set.
    /// </summary>
    internal static unsafe void OnGetParameter(TLLBusParaCallback* r, uint ulInvokeId, IBLLLEnumPara* pEnum)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLLLEnumPara*, void>)slot)(ulInvokeId, pEnum);
        }
    }

    /// <summary>
    /// The stack reports a parameter written: calls the OnSetParameter slot when it is set.
    /// </summary>
    internal static unsafe void OnSetParameter(TLLBusParaCallback* r, uint ulInvokeId, IBLLLPara* pPara)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLLLPara*, void>)slot)(ulInvokeId, pPara);
        }
    }

    /// <summary>
    /// The stack reports a finished export: calls the OnExportComplete slot when it is set.
    /// </summary>
    internal static unsafe void OnExportComplete(TLLBusParaCallback* r, uint ulInvokeID, IBLStream* pStream)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLStream*, void>)slot)(ulInvokeID, pStream);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe BusParaDelegatesGcRoot* GcRootCreate(BusParaDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(BusParaDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe BusParaDelegatesGcRoot* GcRootSet(BusParaDelegatesGcRoot* r, TBusParaDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(TDeviceInformationCallback* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe IBLBase* GetBase(TDeviceInformationCallback* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe void Reset(TDeviceInformationCallback* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        GcRootSet((DeviceInformationDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    /// <summary>
    /// The stack reports device information: calls the OnDeviceInformation slot when it is set.
    /// </summary>
    internal static unsafe void OnDeviceInformation(TDeviceInformationCallback* r, uint ulInvokeId, uint iidAddressSpec, IBLBase* pIAddress, uint iid, IBLBase* pDeviceInformationResponse, uint ulStatus)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, IBLBase*, uint, IBLBase*, uint, void>)slot)(ulInvokeId, iidAddressSpec, pIAddress, iid, pDeviceInformationResponse, ulStatus);
        }
    }

    /// <summary>
    /// Unlike most GcRootCreate overloads, this one pins the given delegates from the start rather
    /// than creating an empty handle.
    /// </summary>
    internal static unsafe DeviceInformationDelegatesGcRoot* GcRootCreate(DeviceInformationDelegatesGcRoot* r, TDeviceInformationDelegates t)
    {
        *(nint*)r = (nint)GCHandle.Alloc(t);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(DeviceInformationDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe DeviceInformationDelegatesGcRoot* GcRootSet(DeviceInformationDelegatesGcRoot* r, TDeviceInformationDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    /// <summary>
    /// CExclusiveSection is used as a Win32 critical section. It must be initialized before Lock
    /// and deleted exactly once after the last Unlock.
    /// </summary>
    internal static unsafe CExclusiveSection* InitSection(CExclusiveSection* r)
    {
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)r);
        return r;
    }

    internal static unsafe void DeleteSection(CExclusiveSection* r)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)r);
    }

    /// <summary>
    /// Always returns 0. EnterCriticalSection blocks until the section is owned and is re-entrant
    /// for the same thread.
    /// </summary>
    internal static unsafe uint Lock(CExclusiveSection* r)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)r);
        return 0u;
    }

    internal static unsafe uint Unlock(CExclusiveSection* r)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)r);
        return 0u;
    }

    internal static unsafe uint AddRef(hk* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetValue(hk* r)
    {
        return (uint)(*(int*)((nint)r + 8 * PointerScale));
    }

    /// <summary>
    /// The write at offset 16 is done while holding the section at offset 20, so it cannot
    /// interleave with other users of that section.
    /// </summary>
    internal static unsafe uint Clear(hk* r)
    {
        Lock((CExclusiveSection*)((nint)r + 20 * PointerScale));
        *(int*)((nint)r + 16 * PointerScale) = 0;
        Unlock((CExclusiveSection*)((nint)r + 20 * PointerScale));
        return 0u;
    }

    internal static unsafe uint AddRef(TDeviceReplacementCallback* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe IBLBase* GetBase(TDeviceReplacementCallback* r)
    {
        return (IBLBase*)r;
    }

    /// <summary>
    /// Clears offset 16 before offset 12, then releases the delegates held at offset 8.
    /// </summary>
    internal static unsafe void Reset(TDeviceReplacementCallback* r)
    {
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        GcRootSet((DeviceReplacementDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    /// <summary>
    /// The stack reports the replacement devices: calls the OnReplacementDevices slot when it is
    /// set.
    /// </summary>
    internal static unsafe void OnReplacementDevices(TDeviceReplacementCallback* r, uint ulInvokeId, IBLEnumerator* pEnum)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLEnumerator*, void>)slot)(ulInvokeId, pEnum);
        }
    }

    /// <summary>
    /// The stack reports whether a device is replaceable: calls the OnDeviceReplaceable slot when
    /// it is set.
    /// </summary>
    internal static unsafe void OnDeviceReplaceable(TDeviceReplacementCallback* r, uint ulInvokeId, libde4fffdlnagdll.LL_DEVICE_REPLACEABLE deviceReplaceable, uint iidAddressSpec, IBLBase* pIAddress)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, libde4fffdlnagdll.LL_DEVICE_REPLACEABLE, uint, IBLBase*, void>)slot)(ulInvokeId, deviceReplaceable, iidAddressSpec, pIAddress);
        }
    }

    internal static unsafe DeviceReplacementDelegatesGcRoot* GcRootCreate(DeviceReplacementDelegatesGcRoot* r, TDeviceReplacementDelegates t)
    {
        *(nint*)r = (nint)GCHandle.Alloc(t);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(DeviceReplacementDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe DeviceReplacementDelegatesGcRoot* GcRootSet(DeviceReplacementDelegatesGcRoot* r, TDeviceReplacementDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(LiveListFilter* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 12 * PointerScale));
    }

    internal static unsafe LL_FILTER_TYPE GetFilterType(LiveListFilter* r)
    {
        return (LL_FILTER_TYPE)(*(int*)((nint)r + 8 * PointerScale));
    }

    internal static unsafe uint GetFilterString(LiveListFilter* r, sbyte* pszOut, uint* pSize)
    {
        return CopyString(*(sbyte**)((nint)r + 4 * PointerScale), pszOut, pSize);
    }

    internal static unsafe void Reset(TLiveListObserver* r)
    {
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        GcRootSet((LiveListDelegatesGcRoot*)((nint)r + 12 * PointerScale), null);
    }

    internal static unsafe uint AddRef(TLiveListObserver* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 8 * PointerScale));
    }

    /// <summary>
    /// The count lives at offset 8. When it reaches zero, Reset drops the managed delegates before
    /// Destroy runs Teardown and frees the memory. The object must not be touched after
    /// a zero result.
    /// </summary>
    internal static unsafe uint Release(TLiveListObserver* r)
    {
        var num = InterlockedDecrement((int*)((nint)r + 8 * PointerScale));
        if (num == 0)
        {
            Reset(r);
            if (r != null)
            {
                Destroy(r, 1u);
            }
        }

        return (uint)num;
    }

    /// <summary>
    /// Always runs Teardown. The memory itself is freed only when bit 0 of s is set. The
    /// returned pointer is dangling in that case.
    /// </summary>
    internal static unsafe void* Destroy(TLiveListObserver* r, uint s)
    {
        Teardown(r);
        if ((s & 1) != 0)
        {
            delete(r);
        }

        return r;
    }

    /// <summary>
    /// The observer's teardown: frees the GC root at offset 12 that holds the live list delegates.
    /// </summary>
    internal static unsafe void Teardown(TLiveListObserver* r)
    {
        GcRootFree((LiveListDelegatesGcRoot*)((nint)r + 12 * PointerScale));
    }

    internal static unsafe IBLBase* GetBase(TLiveListObserver* r)
    {
        return (IBLBase*)r;
    }

    /// <summary>
    /// The stack reports a changed live list: calls the OnLiveListChanged slot when it is set.
    /// </summary>
    internal static unsafe void OnLiveListChanged(TLiveListObserver* r, IBLEnumerator* pEnum)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<IBLEnumerator*, void>)slot)(pEnum);
        }
    }

    /// <summary>
    /// The stack reports a completed link unpoll range update: calls the
    /// OnUpdateLinkUnpollRangeComplete slot when it is set.
    /// </summary>
    internal static unsafe void OnUpdateLinkUnpollRangeComplete(TLiveListObserver* r, uint ulInvokeID)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, void>)slot)(ulInvokeID);
        }
    }

    /// <summary>
    /// The stack reports a failed link unpoll range update: calls the OnUpdateLinkUnpollRangeError
    /// slot when it is set.
    /// </summary>
    internal static unsafe void OnUpdateLinkUnpollRangeError(TLiveListObserver* r, uint ulInvokeID, IBLFFErrorInfo* pErrorInfo)
    {
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLFFErrorInfo*, void>)slot)(ulInvokeID, pErrorInfo);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe LiveListDelegatesGcRoot* GcRootCreate(LiveListDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(LiveListDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe LiveListDelegatesGcRoot* GcRootSet(LiveListDelegatesGcRoot* r, TLiveListDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe void Reset(TResetDeviceCallback* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        GcRootSet((ResetDeviceDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    internal static unsafe IBLBase* GetBase(TResetDeviceCallback* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe uint AddRef(TResetDeviceCallback* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// The stack reports a completed device reset: calls the OnResetDeviceComplete slot when it is
    /// set.
    /// </summary>
    internal static unsafe void OnResetDeviceComplete(TResetDeviceCallback* r, uint ulInvokeId, ushort unErrors)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, ushort, void>)slot)(ulInvokeId, unErrors);
        }
    }

    /// <summary>
    /// The stack reports a failed device reset: calls the OnResetDeviceError slot when it is set.
    /// </summary>
    internal static unsafe void OnResetDeviceError(TResetDeviceCallback* r, uint ulInvokeId, IBLFFErrorInfo* pErrorInfo)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLFFErrorInfo*, void>)slot)(ulInvokeId, pErrorInfo);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe ResetDeviceDelegatesGcRoot* GcRootCreate(ResetDeviceDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(ResetDeviceDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe ResetDeviceDelegatesGcRoot* GcRootSet(ResetDeviceDelegatesGcRoot* r, TResetDeviceDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(BulkImportInfo* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetString(BulkImportInfo* r, sbyte* pszString, uint* pSize)
    {
        uint result;
        if (pSize == null)
        {
            result = 3u;
        }
        else
        {
            var num = strlen(*(sbyte**)((nint)r + 8 * PointerScale)) + 1;
            if (*(int*)pSize == 0 || pszString == null)
            {
                *(int*)pSize = (int)num;
                result = 0u;
            }
            else if (num > (uint)(*(int*)pSize))
            {
                *(int*)pSize = (int)num;
                result = 2u;
            }
            else
            {
                strcpy(pszString, *(sbyte**)((nint)r + 8 * PointerScale));
                result = 0u;
            }
        }

        return result;
    }

    /// <summary>
    /// stationTypeFamily is not checked for null.
    /// </summary>
    internal static unsafe uint GetStationTypeFamily(BulkImportInfo* r, int* stationTypeFamily)
    {
        *stationTypeFamily = *(int*)((nint)r + 12 * PointerScale);
        return 0u;
    }

    /// <summary>
    /// The availability byte at offset 22 is reported together with the value. Both out pointers
    /// must be non-null, or 3 is returned.
    /// </summary>
    internal static unsafe uint GetManufacturerId(BulkImportInfo* r, uint* pulManufacId, byte* pbAvailable)
    {
        uint result;
        if (pulManufacId == null || pbAvailable == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulManufacId = *(int*)((nint)r + 16 * PointerScale);
            *pbAvailable = *(byte*)((nint)r + 22 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetDeviceType(BulkImportInfo* r, ushort* punDeviceType, byte* pbAvailable)
    {
        uint result;
        if (punDeviceType == null || pbAvailable == null)
        {
            result = 3u;
        }
        else
        {
            *punDeviceType = *(ushort*)((nint)r + 20 * PointerScale);
            *pbAvailable = *(byte*)((nint)r + 22 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint AddRef(ju* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetValue(ju* r)
    {
        return (uint)(*(int*)((nint)r + 8 * PointerScale));
    }

    internal static unsafe uint Clear(ju* r)
    {
        Lock((CExclusiveSection*)((nint)r + 20 * PointerScale));
        *(int*)((nint)r + 16 * PointerScale) = 0;
        Unlock((CExclusiveSection*)((nint)r + 20 * PointerScale));
        return 0u;
    }

    /// <summary>
    /// The new copy is allocated before the old string is freed, so a failed allocation (result 6)
    /// keeps the old value. A null file name leaves the value unchanged and still returns 0.
    /// </summary>
    internal static unsafe uint SetFile(Properties* r, sbyte* pszFile)
    {
        uint result;
        if (pszFile != null)
        {
            var num = strlen(pszFile);
            var ptr = (sbyte*)@new(num + 1);
            if (ptr == null)
            {
                return 6u;
            }
            else
            {
                strcpy(ptr, pszFile);
                if (*(nint*)((nint)r + 8 * PointerScale) != 0)
                {
                    delete(*(void**)((nint)r + 8 * PointerScale));
                }

                *(sbyte**)((nint)r + 8 * PointerScale) = ptr;
            }
        }

        result = 0u;
        return result;
    }

    /// <summary>
    /// Same size protocol as CopyString, but pSize and the stored string are not checked for null.
    /// A file must have been set before this is called.
    /// </summary>
    internal static unsafe uint GetFile(Properties* r, sbyte* pszFile, uint* pSize)
    {
        uint result;
        var num = strlen(*(sbyte**)((nint)r + 8 * PointerScale)) + 1;
        if (pszFile == null || *(int*)pSize == 0)
        {
            *(int*)pSize = (int)num;
            result = 0u;
        }
        else if ((uint)(*(int*)pSize) < num)
        {
            *(int*)pSize = (int)num;
            result = 2u;
        }
        else
        {
            strcpy(pszFile, *(sbyte**)((nint)r + 8 * PointerScale));
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint SetOption(Properties* r, int Option)
    {
        *(int*)((nint)r + 12 * PointerScale) = Option;
        return 0u;
    }

    internal static unsafe uint GetOption(Properties* r, int* pOption)
    {
        uint result;
        if (pOption == null)
        {
            result = 3u;
        }
        else
        {
            *pOption = *(int*)((nint)r + 12 * PointerScale);
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Setting a value also marks it available by writing 255 into its flag byte at offset 22.
    /// </summary>
    internal static unsafe uint SetManufacturerId(Properties* r, uint ulManufacId)
    {
        *(int*)((nint)r + 16 * PointerScale) = (int)ulManufacId;
        *(sbyte*)((nint)r + 22 * PointerScale) = unchecked((sbyte)255);
        return 0u;
    }

    internal static unsafe uint GetManufacturerId(Properties* r, uint* pulManufacId, byte* pbAvailable)
    {
        uint result;
        if (pulManufacId == null || pbAvailable == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulManufacId = *(int*)((nint)r + 16 * PointerScale);
            *pbAvailable = *(byte*)((nint)r + 22 * PointerScale);
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// The device type availability flag is the byte at offset 23.
    /// </summary>
    internal static unsafe uint SetDeviceType(Properties* r, ushort unType)
    {
        *(ushort*)((nint)r + 20 * PointerScale) = unType;
        *(sbyte*)((nint)r + 23 * PointerScale) = unchecked((sbyte)255);
        return 0u;
    }

    internal static unsafe uint GetDeviceType(Properties* r, ushort* punType, byte* pbAvailable)
    {
        uint result;
        if (punType == null || pbAvailable == null)
        {
            result = 3u;
        }
        else
        {
            *punType = *(ushort*)((nint)r + 20 * PointerScale);
            *pbAvailable = *(byte*)((nint)r + 23 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint SetStationTypeFamily(Properties* r, int stationTypeFamily)
    {
        *(int*)((nint)r + (24 - 4) * PointerScale) = stationTypeFamily;
        return 0u;
    }

    internal static unsafe uint GetStationTypeFamily(Properties* r, int* stationTypeFamily)
    {
        *stationTypeFamily = *(int*)((nint)r + (24 - 4) * PointerScale);
        return 0u;
    }

    /// <summary>
    /// Both directory accessors are no-ops that return 0 and leave every argument untouched.
    /// </summary>
    internal static unsafe uint SetDirectory(Properties* r, sbyte* pszDir)
    {
        return 0u;
    }

    internal static unsafe uint GetDirectory(Properties* r, sbyte* pszDir, uint* pSize)
    {
        return 0u;
    }

    /// <summary>
    /// This type keeps its count at offset 28.
    /// </summary>
    internal static unsafe uint AddRef(Properties* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 28 * PointerScale));
    }

    internal static unsafe IBLBase* GetBase(Properties* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe void Reset(TAssignmentCBImpl* r)
    {
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        *(nint*)((nint)r + 28 * PointerScale) = 0;
        *(nint*)((nint)r + 32 * PointerScale) = 0;
        *(nint*)((nint)r + 36 * PointerScale) = 0;
        *(nint*)((nint)r + 40 * PointerScale) = 0;
        *(nint*)((nint)r + 44 * PointerScale) = 0;
        *(nint*)((nint)r + 48 * PointerScale) = 0;
        *(nint*)((nint)r + 52 * PointerScale) = 0;
        *(nint*)((nint)r + 56 * PointerScale) = 0;
        *(nint*)((nint)r + 60 * PointerScale) = 0;
        GcRootSet((AssignmentDelegatesGcRoot*)((nint)r + 12 * PointerScale), null);
    }

    /// <summary>
    /// Interface id 26 maps to the object itself, and 221 to the sub-object at offset 4. The null
    /// check keeps a null r mapping to null instead of to the offset. Any other id yields null and
    /// takes no reference.
    /// </summary>
    internal static unsafe IBLBase* QueryInterface(TAssignmentCBImpl* r, uint iid)
    {
        IBLBase* result;
        switch (iid)
        {
            default:
                result = null;
                break;
            case 26u:
                result = (IBLBase*)r;
                break;
            case 221u:
                result = (IBLBase*)(r != null ? ((nint)r + 4 * PointerScale) : 0);
                break;
        }

        return result;
    }

    internal static unsafe uint AddRef(TAssignmentCBImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 8 * PointerScale));
    }

    /// <summary>
    /// Both completion handlers ignore every argument.
    /// </summary>
    internal static unsafe void OnAssignmentComplete(TAssignmentCBImpl* r, uint ulInvokeID, uint AddressID, IBLBase* pAddressSpec, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus)
    {
    }

    internal static unsafe void OnAssignmentCompleteEx(TAssignmentCBImpl* r, uint ulInvokeID, uint AddressID, IBLBase* pAddressSpec, uint ulManufacturerID, ushort unDeviceType, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus)
    {
    }

    /// <summary>
    /// The stack reports an HSE device: calls the OnHSEDevicePresent slot when it is set.
    /// </summary>
    internal static unsafe void OnHSEDevicePresent(TAssignmentCBImpl* r, uint ulInvokeId, sbyte* pszIPAddress, sbyte* pszPdTag, ushort unDeviceIndex, uint ulHseRepeatTime, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, sbyte*, ushort, uint, byte, byte, uint, void>)slot)(ulInvokeId, pszIPAddress, pszPdTag, unDeviceIndex, ulHseRepeatTime, uchDeviceRevision, uchDDRevision, ulStatus);
        }
    }

    /// <summary>
    /// The stack reports an HSE device with its identification: calls the OnHSEDevicePresent2 slot
    /// when it is set.
    /// </summary>
    internal static unsafe void OnHSEDevicePresent2(TAssignmentCBImpl* r, uint ulInvokeId, sbyte* pszIPAddress, sbyte* pszPdTag, ushort unDeviceIndex, uint ulHseRepeatTime, uint ulManufacturerId, ushort unDeviceType, byte uchDeviceRevision, byte uchDDRevision, byte bAutomaticVCRCreationEnabled, uint ulStatus)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, sbyte*, ushort, uint, uint, ushort, byte, byte, byte, uint, void>)slot)(ulInvokeId, pszIPAddress, pszPdTag, unDeviceIndex, ulHseRepeatTime, ulManufacturerId, unDeviceType, uchDeviceRevision, uchDDRevision, bAutomaticVCRCreationEnabled, ulStatus);
        }
    }

    /// <summary>
    /// The stack reports a port: calls the OnPortPresent slot when it is set.
    /// </summary>
    internal static unsafe void OnPortPresent(TAssignmentCBImpl* r, uint ulInvokeId, sbyte* pszIPAddress, ushort unLinkId, byte uchH1Node, uint ulStatus)
    {
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, ushort, byte, uint, void>)slot)(ulInvokeId, pszIPAddress, unLinkId, uchH1Node, ulStatus);
        }
    }

    /// <summary>
    /// The stack reports an H1 device: calls the OnH1DevicePresent slot when it is set.
    /// </summary>
    internal static unsafe void OnH1DevicePresent(TAssignmentCBImpl* r, uint ulInvokeId, sbyte* pszIPAddress, ushort unLinkId, sbyte* pszH1PdTag, byte uchH1Node, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus)
    {
        var slot = *(nint*)((nint)r + 28 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, ushort, sbyte*, byte, byte, byte, uint, void>)slot)(ulInvokeId, pszIPAddress, unLinkId, pszH1PdTag, uchH1Node, uchDeviceRevision, uchDDRevision, ulStatus);
        }
    }

    /// <summary>
    /// The stack reports an H1 device with its identification: calls the OnH1DevicePresent2 slot
    /// when it is set.
    /// </summary>
    internal static unsafe void OnH1DevicePresent2(TAssignmentCBImpl* r, uint ulInvokeId, sbyte* pszIPAddress, ushort unLinkId, sbyte* pszH1PdTag, byte uchH1Node, uint ulManufacturerID, ushort unDeviceType, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus)
    {
        var slot = *(nint*)((nint)r + 32 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, ushort, sbyte*, byte, uint, ushort, byte, byte, uint, void>)slot)(ulInvokeId, pszIPAddress, unLinkId, pszH1PdTag, uchH1Node, ulManufacturerID, unDeviceType, uchDeviceRevision, uchDDRevision, ulStatus);
        }
    }

    /// <summary>
    /// The stack reports an assigned HSE device: calls the OnAssignHSEDevice slot when it is set.
    /// </summary>
    internal static unsafe void OnAssignHSEDevice(TAssignmentCBImpl* r, uint ulInvokeId, uint ulHseRepeatTime)
    {
        var slot = *(nint*)((nint)r + 36 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, void>)slot)(ulInvokeId, ulHseRepeatTime);
        }
    }

    /// <summary>
    /// The stack reports an assigned port: calls the OnAssignPort slot when it is set.
    /// </summary>
    internal static unsafe void OnAssignPort(TAssignmentCBImpl* r, uint ulInvokeId)
    {
        var slot = *(nint*)((nint)r + 40 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, void>)slot)(ulInvokeId);
        }
    }

    /// <summary>
    /// The stack reports an assigned H1 device: calls the OnAssignH1Device slot when it is set.
    /// </summary>
    internal static unsafe void OnAssignH1Device(TAssignmentCBImpl* r, uint ulInvokeId)
    {
        var slot = *(nint*)((nint)r + 44 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, void>)slot)(ulInvokeId);
        }
    }

    /// <summary>
    /// The stack reports a failed assignment request: calls the OnError slot when it is set.
    /// </summary>
    internal static unsafe void OnError(TAssignmentCBImpl* r, uint ulInvokeId, LL_SERVICE uchService, IBLFFErrorInfo* pErrorInfo)
    {
        var slot = *(nint*)((nint)r + 48 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, LL_SERVICE, IBLFFErrorInfo*, void>)slot)(ulInvokeId, uchService, pErrorInfo);
        }
    }

    /// <summary>
    /// The comm layer reports a cleared device: calls the OnClearDevice slot when it is set.
    /// </summary>
    internal static unsafe void OnClearDevice(TAssignmentCBImpl* r, uint handle, uint invokeId)
    {
        var slot = *(nint*)((nint)r + 52 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, void>)slot)(handle, invokeId);
        }
    }

    /// <summary>
    /// The comm layer reports a failed request: calls the CLOnError slot when it is set.
    /// </summary>
    internal static unsafe void CLOnError(TAssignmentCBImpl* r, uint handle, sbyte* ipAddress, uint fdaAddress, uint invokeId, uint commRef, RENNELIX.CommLayer.TService service, byte errorClass, byte errorCode, byte additionalCode, sbyte* additionalDescription)
    {
        var slot = *(nint*)((nint)r + 56 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, uint, uint, uint, RENNELIX.CommLayer.TService, byte, byte, byte, sbyte*, void>)slot)(handle, ipAddress, fdaAddress, invokeId, commRef, service, errorClass, errorCode, additionalCode, additionalDescription);
        }
    }

    /// <summary>
    /// The comm layer asks for its handle: returns what the CLGetHandle slot returns, 11 when it is
    /// empty.
    /// </summary>
    internal static unsafe uint CLGetHandle(TAssignmentCBImpl* r, uint* phCLHandle)
    {
        var slot = *(nint*)((nint)r + 60 * PointerScale);
        if (slot != 0)
        {
            return ((delegate* unmanaged<uint*, uint>)slot)(phCLHandle);
        }

        return 11u;
    }

    [DebuggerStepThrough]
    internal static unsafe AssignmentDelegatesGcRoot* GcRootCreate(AssignmentDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(AssignmentDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe AssignmentDelegatesGcRoot* GcRootSet(AssignmentDelegatesGcRoot* r, TAssignmentDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(TIBLDownloadCallback* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 8 * PointerScale));
    }

    internal static unsafe void Reset(TIBLDownloadCallback* r)
    {
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        *(nint*)((nint)r + 28 * PointerScale) = 0;
        *(nint*)((nint)r + 32 * PointerScale) = 0;
        *(nint*)((nint)r + 36 * PointerScale) = 0;
        *(nint*)((nint)r + 40 * PointerScale) = 0;
        GcRootSet((DownloadDelegatesGcRoot*)((nint)r + 12 * PointerScale), null);
    }

    internal static unsafe IBLBase* GetBase(TIBLDownloadCallback* r)
    {
        return (IBLBase*)r;
    }

    /// <summary>
    /// The stack reports that a download starts: calls the OnDownloadStart slot when it is set.
    /// </summary>
    internal static unsafe void OnDownloadStart(TIBLDownloadCallback* r)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<void>)slot)();
        }
    }

    /// <summary>
    /// The stack reports the item being downloaded: calls the OnDownloadItem slot when it is set.
    /// </summary>
    internal static unsafe void OnDownloadItem(TIBLDownloadCallback* r, sbyte* pszAppId, sbyte* pszName, sbyte* pszDevId, uint ulVfdRef, uint ulIndex, uint ulSubIndex)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<sbyte*, sbyte*, sbyte*, uint, uint, uint, void>)slot)(pszAppId, pszName, pszDevId, ulVfdRef, ulIndex, ulSubIndex);
        }
    }

    /// <summary>
    /// The stack reports a download error: calls the OnDownloadError slot when it is set.
    /// </summary>
    internal static unsafe void OnDownloadError(TIBLDownloadCallback* r, sbyte* pszAppId, sbyte* pszName, sbyte* pszDevId, uint ulVfdRef, uint ulIndex, uint ulSubIndex, byte nErrorClass, byte nErrorCode, short nAddCode, sbyte* pszAddDescr, sbyte* pszErrorDescr)
    {
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<sbyte*, sbyte*, sbyte*, uint, uint, uint, byte, byte, short, sbyte*, sbyte*, void>)slot)(pszAppId, pszName, pszDevId, ulVfdRef, ulIndex, ulSubIndex, nErrorClass, nErrorCode, nAddCode, pszAddDescr, pszErrorDescr);
        }
    }

    /// <summary>
    /// The stack reports download progress: calls the OnDownloadProgress slot when it is set.
    /// </summary>
    internal static unsafe void OnDownloadProgress(TIBLDownloadCallback* r, uint ulObjects, uint ulObjectCount)
    {
        var slot = *(nint*)((nint)r + 28 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, void>)slot)(ulObjects, ulObjectCount);
        }
    }

    /// <summary>
    /// The stack reports that the download is complete: calls the OnDownloadComplete slot when it
    /// is set.
    /// </summary>
    internal static unsafe void OnDownloadComplete(TIBLDownloadCallback* r, uint ulErrCount)
    {
        var slot = *(nint*)((nint)r + 32 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, void>)slot)(ulErrCount);
        }
    }

    /// <summary>
    /// The stack reports the section being downloaded: calls the OnDownloadSection slot when it is
    /// set.
    /// </summary>
    internal static unsafe void OnDownloadSection(TIBLDownloadCallback* r, sbyte* pszAppId, sbyte* pszDisplayString)
    {
        var slot = *(nint*)((nint)r + 36 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<sbyte*, sbyte*, void>)slot)(pszAppId, pszDisplayString);
        }
    }

    /// <summary>
    /// The stack passes its loaded data difference report: calls the OnLoadedDataDiffComplete slot
    /// when it is set.
    /// </summary>
    internal static unsafe void OnLoadedDataDiffComplete(TIBLDownloadCallback* r, uint err, uint iid, IBLBase* pInterface)
    {
        var slot = *(nint*)((nint)r + 40 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, IBLBase*, void>)slot)(err, iid, pInterface);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe DownloadDelegatesGcRoot* GcRootCreate(DownloadDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(DownloadDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe DownloadDelegatesGcRoot* GcRootSet(DownloadDelegatesGcRoot* r, TDownloadDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe IBLBase* GetBase(LoaderProperties* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe uint AddRef(LoaderProperties* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 12 * PointerScale));
    }

    /// <summary>
    /// The last release (count at offset 12) frees the object.
    /// </summary>
    internal static unsafe uint Release(LoaderProperties* r)
    {
        var num = InterlockedDecrement((int*)((nint)r + 12 * PointerScale));
        if (num == 0)
        {
            delete(r);
        }

        return (uint)num;
    }

    /// <summary>
    /// Stores the option at offset 4 with no validation. The retry count is kept separately at
    /// offset 8.
    /// </summary>
    internal static unsafe void SetOption(LoaderProperties* r, uint ulOption)
    {
        *(int*)((nint)r + 4 * PointerScale) = (int)ulOption;
    }

    internal static unsafe uint GetOption(LoaderProperties* r)
    {
        return (uint)(*(int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe void SetRetries(LoaderProperties* r, uint ulRetries)
    {
        *(int*)((nint)r + 8 * PointerScale) = (int)ulRetries;
    }

    internal static unsafe uint GetRetries(LoaderProperties* r)
    {
        return (uint)(*(int*)((nint)r + 8 * PointerScale));
    }

    internal static unsafe uint AddRef(TIBLAlarmCallback* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe void Reset(TIBLAlarmCallback* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        *(nint*)((nint)r + 28 * PointerScale) = 0;
        *(nint*)((nint)r + 32 * PointerScale) = 0;
        *(nint*)((nint)r + 36 * PointerScale) = 0;
        GcRootSet((AlarmDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    internal static unsafe IBLBase* GetBase(TIBLAlarmCallback* r)
    {
        return (IBLBase*)r;
    }

    /// <summary>
    /// The stack reports a subscription: calls the OnSubscribe slot when it is set.
    /// </summary>
    internal static unsafe void OnSubscribe(TIBLAlarmCallback* r, uint hCLHandle, uint ulID)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, void>)slot)(hCLHandle, ulID);
        }
    }

    /// <summary>
    /// The stack reports a subscription ended: calls the OnUnSubscribe slot when it is set.
    /// </summary>
    internal static unsafe void OnUnSubscribe(TIBLAlarmCallback* r, uint hCLHandle, uint ulID)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, void>)slot)(hCLHandle, ulID);
        }
    }

    /// <summary>
    /// The stack reports an acknowledgement: calls the OnAcknowledge slot when it is set.
    /// </summary>
    internal static unsafe void OnAcknowledge(TIBLAlarmCallback* r, uint hCLHandle, uint ulID)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, void>)slot)(hCLHandle, ulID);
        }
    }

    /// <summary>
    /// The stack reports a failed subscription service: calls the OnError slot when it is set.
    /// </summary>
    internal static unsafe void OnError(TIBLAlarmCallback* r, uint hCLHandle, uint ulID, RENNELIX.Alarms.Interop.CL_SUBSCRIPTION_SERVICE uchService, IBLFFErrorInfo* pErrorInfo)
    {
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, RENNELIX.Alarms.Interop.CL_SUBSCRIPTION_SERVICE, IBLFFErrorInfo*, void>)slot)(hCLHandle, ulID, uchService, pErrorInfo);
        }
    }

    /// <summary>
    /// The stack reports an alarm: calls the OnAlarm slot when it is set.
    /// </summary>
    internal static unsafe void OnAlarm(TIBLAlarmCallback* r, uint hCLHandle, uint ulID, uint ulIndex, uint ulEventIndex, uint ulEventNumber, int iFFType, IBLRecordEnumerator* pEventEnum)
    {
        var slot = *(nint*)((nint)r + 28 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, uint, uint, int, IBLRecordEnumerator*, void>)slot)(hCLHandle, ulID, ulIndex, ulEventIndex, ulEventNumber, iFFType, pEventEnum);
        }
    }

    /// <summary>
    /// The stack reports an information report: calls the OnInfoReport slot when it is set.
    /// </summary>
    internal static unsafe void OnInfoReport(TIBLAlarmCallback* r, uint hCLHandle, uint ulID, uint ulIndex, uint ulLen, sbyte* pszData, int iFFType, IBLRecordEnumerator* pEnum)
    {
        var slot = *(nint*)((nint)r + 32 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, uint, sbyte*, int, IBLRecordEnumerator*, void>)slot)(hCLHandle, ulID, ulIndex, ulLen, pszData, iFFType, pEnum);
        }
    }

    /// <summary>
    /// The stack reports a trend: calls the OnTrend slot when it is set.
    /// </summary>
    internal static unsafe void OnTrend(TIBLAlarmCallback* r, uint hCLHandle, uint ulID, uint ulIndex, int iFFType, IBLRecordEnumerator* pEnum)
    {
        var slot = *(nint*)((nint)r + 36 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, uint, int, IBLRecordEnumerator*, void>)slot)(hCLHandle, ulID, ulIndex, iFFType, pEnum);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe AlarmDelegatesGcRoot* GcRootCreate(AlarmDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(AlarmDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe AlarmDelegatesGcRoot* GcRootSet(AlarmDelegatesGcRoot* r, TAlarmDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe IBLBase* GetBase(SubscribeProperties* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe uint AddRef(SubscribeProperties* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// Returns 11 when no IP address string is stored, 3 for a null buffer, and otherwise copies
    /// without a length limit.
    /// </summary>
    internal static unsafe uint GetIpAddress(SubscribeProperties* r, sbyte* pszIPAddress)
    {
        uint result;
        if (pszIPAddress == null)
        {
            result = 3u;
        }
        else if (*(nint*)((nint)r + 20 * PointerScale) == 0)
        {
            result = 11u;
        }
        else
        {
            strcpy(pszIPAddress, *(sbyte**)((nint)r + 20 * PointerScale));
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetLinkId(SubscribeProperties* r, ushort* punLinkID)
    {
        uint result;
        if (punLinkID == null)
        {
            result = 3u;
        }
        else
        {
            *punLinkID = *(ushort*)((nint)r + 8 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetNode(SubscribeProperties* r, byte* puchNode)
    {
        uint result;
        if (puchNode == null)
        {
            result = 3u;
        }
        else
        {
            *puchNode = *(byte*)((nint)r + 10 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetSelector(SubscribeProperties* r, byte* puchSelector)
    {
        uint result;
        if (puchSelector == null)
        {
            result = 3u;
        }
        else
        {
            *puchSelector = *(byte*)((nint)r + 11 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetIndex(SubscribeProperties* r, uint* pulIndex)
    {
        uint result;
        if (pulIndex == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulIndex = *(int*)((nint)r + 12 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetPort(SubscribeProperties* r, short* pnPort)
    {
        uint result;
        if (pnPort == null)
        {
            result = 3u;
        }
        else
        {
            *pnPort = *(short*)((nint)r + 16 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetHeaderOptions(SubscribeProperties* r, ushort* punHdrOptions)
    {
        uint result;
        if (punHdrOptions == null)
        {
            result = 3u;
        }
        else
        {
            *punHdrOptions = *(ushort*)((nint)r + 18 * PointerScale);
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Follows the same 3 / 11 / 0 rule as GetIpAddress, for the string at offset 28.
    /// </summary>
    internal static unsafe uint GetSubnetMask(SubscribeProperties* r, sbyte* pszSubnetMask)
    {
        uint result;
        if (pszSubnetMask == null)
        {
            result = 3u;
        }
        else if (*(nint*)((nint)r + 28 * PointerScale) == 0)
        {
            result = 11u;
        }
        else
        {
            strcpy(pszSubnetMask, *(sbyte**)((nint)r + 28 * PointerScale));
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Follows the same 3 / 11 / 0 rule, for the string at offset 24.
    /// </summary>
    internal static unsafe uint GetMulticastAddress(SubscribeProperties* r, sbyte* pszMulticastAddress)
    {
        uint result;
        if (pszMulticastAddress == null)
        {
            result = 3u;
        }
        else if (*(nint*)((nint)r + 24 * PointerScale) == 0)
        {
            result = 11u;
        }
        else
        {
            strcpy(pszMulticastAddress, *(sbyte**)((nint)r + 24 * PointerScale));
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Converts 64-bit seconds to UTC broken-down time. The result points to runtime storage that
    /// the next call may overwrite.
    /// </summary>
    internal static unsafe tm* GmTime(long* _Time)
    {
        return _gmtime64(_Time);
    }

    /// <summary>
    /// Inverse of GmTime: treats the tm as UTC, with no local time zone adjustment.
    /// </summary>
    internal static unsafe long MkGmTime(tm* _Tm)
    {
        return _mkgmtime64(_Tm);
    }

    internal static unsafe uint GetId(BlockConnectionInfo* r)
    {
        return (uint)(*(int*)((nint)r + 8 * PointerScale));
    }

    internal static unsafe uint GetProfile(BlockConnectionInfo* r, ushort* pProfile)
    {
        uint result;
        if (pProfile == null)
        {
            result = 3u;
        }
        else
        {
            *pProfile = *(ushort*)((nint)r + 12 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetProfileRevision(BlockConnectionInfo* r, ushort* pProfileRev)
    {
        uint result;
        if (pProfileRev == null)
        {
            result = 3u;
        }
        else
        {
            *pProfileRev = *(ushort*)((nint)r + 14 * PointerScale);
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Returns the stored pointer itself, not a copy. It stays valid only while this object lives.
    /// </summary>
    internal static unsafe sbyte* GetTag(BlockConnectionInfo* r)
    {
        sbyte* result = *(sbyte**)((nint)r + 16 * PointerScale);
        return result;
    }

    internal static unsafe uint AddRef(BlockConnectionInfo* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// The last release frees the tag string and the object.
    /// </summary>
    internal static unsafe uint Release(BlockConnectionInfo* r)
    {
        var num = InterlockedDecrement((int*)((nint)r + 4 * PointerScale));
        if (num == 0)
        {
            delete(*(void**)((nint)r + 16 * PointerScale));
            delete(r);
        }

        return (uint)num;
    }

    internal static unsafe uint AddRef(BlockIdentification* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetProfile(BlockIdentification* r, ushort* pProfile)
    {
        uint result;
        if (pProfile == null)
        {
            result = 3u;
        }
        else
        {
            *pProfile = *(ushort*)((nint)r + 8 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetProfileRevision(BlockIdentification* r, ushort* pProfileRev)
    {
        uint result;
        if (pProfileRev == null)
        {
            result = 3u;
        }
        else
        {
            *pProfileRev = *(ushort*)((nint)r + 10 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint AddRef(TPCObserverImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe IBLBase* GetBase(TPCObserverImpl* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe void Reset(TPCObserverImpl* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        GcRootSet((PCObserverDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    /// <summary>
    /// A cached value was updated: calls the Update slot when it is set.
    /// </summary>
    internal static unsafe void OnUpdate(TPCObserverImpl* r, uint iidAddress, IBLBase* pIAddress)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLBase*, void>)slot)(iidAddress, pIAddress);
        }
    }

    /// <summary>
    /// The cache's update period was revised: calls the RevisedUpdatePeriod slot when it is set.
    /// </summary>
    internal static unsafe void OnRevisedUpdatePeriod(TPCObserverImpl* r, uint ulRevisedUpdatePeriod)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, void>)slot)(ulRevisedUpdatePeriod);
        }
    }

    /// <summary>
    /// A unit changed: calls the UnitChanged slot when it is set.
    /// </summary>
    internal static unsafe void OnUnitChanged(TPCObserverImpl* r, uint p0, IBLBase* p1, IBLEnumerator* p2)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLBase*, IBLEnumerator*, void>)slot)(p0, p1, p2);
        }
    }

    /// <summary>
    /// The quality of a cached value changed: calls the QualityChanged slot when it is set.
    /// </summary>
    internal static unsafe void OnQualityChanged(TPCObserverImpl* r, uint iidAddress, IBLBase* pIAddress)
    {
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLBase*, void>)slot)(iidAddress, pIAddress);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe PCObserverDelegatesGcRoot* GcRootCreate(PCObserverDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(PCObserverDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe PCObserverDelegatesGcRoot* GcRootSet(PCObserverDelegatesGcRoot* r, TPCObserverDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(uk* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetValue(uk* r)
    {
        return (uint)(*(int*)((nint)r + 8 * PointerScale));
    }

    internal static unsafe uint Clear(uk* r)
    {
        Lock((CExclusiveSection*)((nint)r + 20 * PointerScale));
        *(int*)((nint)r + 16 * PointerScale) = 0;
        Unlock((CExclusiveSection*)((nint)r + 20 * PointerScale));
        return 0u;
    }

    internal static unsafe uint GetCffRevision(DevIdentification* r, byte* pCFFRev)
    {
        uint result;
        if (pCFFRev == null)
        {
            result = 3u;
        }
        else
        {
            *pCFFRev = *(byte*)((nint)r + 16 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetDdRevision(DevIdentification* r, byte* pDDRev)
    {
        uint result;
        if (pDDRev == null)
        {
            result = 3u;
        }
        else
        {
            *pDDRev = *(byte*)((nint)r + 15 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetManufacturerId(DevIdentification* r, uint* pManufacId)
    {
        uint result;
        if (pManufacId == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pManufacId = *(int*)((nint)r + 8 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetDeviceType(DevIdentification* r, ushort* pType)
    {
        uint result;
        if (pType == null)
        {
            result = 3u;
        }
        else
        {
            *pType = *(ushort*)((nint)r + 12 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetDeviceRevision(DevIdentification* r, byte* pDevRev)
    {
        uint result;
        if (pDevRev == null)
        {
            result = 3u;
        }
        else
        {
            *pDevRev = *(byte*)((nint)r + 14 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint AddRef(DevIdentification* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// The last release frees the object.
    /// </summary>
    internal static unsafe uint Release(DevIdentification* r)
    {
        var num = InterlockedDecrement((int*)((nint)r + 4 * PointerScale));
        if (num == 0)
        {
            delete(r);
        }

        return (uint)num;
    }

    internal static unsafe uint AddRef(TDescriptionObserverImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe IBLBase* GetBase(TDescriptionObserverImpl* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe void Reset(TDescriptionObserverImpl* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        GcRootSet((DescriptionObserverDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    /// <summary>
    /// A description item was updated: calls the Update slot when it is set.
    /// </summary>
    internal static unsafe void OnUpdate(TDescriptionObserverImpl* r, uint iidAddress, IBLBase* pIAddress)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLBase*, void>)slot)(iidAddress, pIAddress);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe DescriptionObserverDelegatesGcRoot* GcRootCreate(DescriptionObserverDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(DescriptionObserverDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe DescriptionObserverDelegatesGcRoot* GcRootSet(DescriptionObserverDelegatesGcRoot* r, TDescriptionObserverDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(DDSAddress* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetSize(DDSAddress* r)
    {
        return (uint)(*(int*)((nint)r + 24 * PointerScale));
    }

    internal static unsafe int GetAddressType(DDSAddress* r)
    {
        // The address type and the sub-index are returned as signed values; the other fields are
        // unsigned.
        return *(int*)((nint)r + 8 * PointerScale);
    }

    internal static unsafe uint GetIndex(DDSAddress* r)
    {
        return (uint)(*(int*)((nint)r + 12 * PointerScale));
    }

    internal static unsafe uint GetOffset(DDSAddress* r)
    {
        return (uint)(*(int*)((nint)r + 20 * PointerScale));
    }

    internal static unsafe int GetSubIndex(DDSAddress* r)
    {
        return *(int*)((nint)r + 16 * PointerScale);
    }

    /// <summary>
    /// The last release frees the object.
    /// </summary>
    internal static unsafe uint Release(DDSAddress* r)
    {
        var num = InterlockedDecrement((int*)((nint)r + 4 * PointerScale));
        if (num == 0)
        {
            delete(r);
        }

        return (uint)num;
    }

    internal static unsafe uint AddRef(TMethodPresenterImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe void Reset(TMethodPresenterImpl* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        *(nint*)((nint)r + 28 * PointerScale) = 0;
        *(nint*)((nint)r + 32 * PointerScale) = 0;
        *(nint*)((nint)r + 36 * PointerScale) = 0;
        GcRootSet((MethodPresenterDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    internal static unsafe IBLBase* GetBase(TMethodPresenterImpl* r)
    {
        return (IBLBase*)r;
    }

    /// <summary>
    /// A method shows a prompt with dynamic values: calls the DisplayDynamics slot when it is set;
    /// 11 when it is not.
    /// </summary>
    internal static unsafe uint OnDisplayDynamics(TMethodPresenterImpl* r, sbyte* pszPrompt, IBLEnumerator* pEnum)
    {
        var result = 11u;
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            result = ((delegate* unmanaged<sbyte*, IBLEnumerator*, uint>)slot)(pszPrompt, pEnum);
        }

        return result;
    }

    /// <summary>
    /// A method shows a message: calls the DisplayMessage slot when it is set; 11 when it is not.
    /// </summary>
    internal static unsafe uint OnDisplayMessage(TMethodPresenterImpl* r, sbyte* pszMessage)
    {
        var result = 11u;
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            result = ((delegate* unmanaged<sbyte*, uint>)slot)(pszMessage);
        }

        return result;
    }

    /// <summary>
    /// A method lets the user edit a device value: calls the EditDeviceValue slot when it is set;
    /// 11 when it is not.
    /// </summary>
    internal static unsafe uint OnEditDeviceValue(TMethodPresenterImpl* r, sbyte* pszMessage, IBLBase* pItem, IBLBase* pIPCEntry, IBLBase* pIValue)
    {
        var result = 11u;
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            result = ((delegate* unmanaged<sbyte*, IBLBase*, IBLBase*, IBLBase*, uint>)slot)(pszMessage, pItem, pIPCEntry, pIValue);
        }

        return result;
    }

    /// <summary>
    /// A method lets the user edit a local value: calls the EditLocalValue slot when it is set; 11
    /// when it is not.
    /// </summary>
    internal static unsafe uint OnEditLocalValue(TMethodPresenterImpl* r, sbyte* pszMessage, IBLBase* pIValue)
    {
        var result = 11u;
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            result = ((delegate* unmanaged<sbyte*, IBLBase*, uint>)slot)(pszMessage, pIValue);
        }

        return result;
    }

    /// <summary>
    /// A method asks for an acknowledgement: calls the GetAcknowledgement slot when it is set; 11
    /// when it is not.
    /// </summary>
    internal static unsafe uint OnGetAcknowledgement(TMethodPresenterImpl* r, sbyte* pszMessage)
    {
        var result = 11u;
        var slot = *(nint*)((nint)r + 28 * PointerScale);
        if (slot != 0)
        {
            result = ((delegate* unmanaged<sbyte*, uint>)slot)(pszMessage);
        }

        return result;
    }

    /// <summary>
    /// A method displays a menu: calls the MenuDisplay slot, which writes the selection through
    /// piSelection, when it is set; 11 when it is not.
    /// </summary>
    internal static unsafe uint OnMenuDisplay(TMethodPresenterImpl* r, IBLBase* pItemAddress, IBLEnumerator* pEnum, int* piSelection)
    {
        var result = 11u;
        var slot = *(nint*)((nint)r + 32 * PointerScale);
        if (slot != 0)
        {
            result = ((delegate* unmanaged<IBLBase*, IBLEnumerator*, int*, uint>)slot)(pItemAddress, pEnum, piSelection);
        }

        return result;
    }

    /// <summary>
    /// A method lets the user select from a menu: calls the SelectFromMenu slot, which writes the
    /// selection through piSelection, when it is set; 11 when it is not.
    /// </summary>
    internal static unsafe uint OnSelectFromMenu(TMethodPresenterImpl* r, sbyte* pszMessage, IBLEnumerator* pEnum, int* piSelection)
    {
        var result = 11u;
        var slot = *(nint*)((nint)r + 36 * PointerScale);
        if (slot != 0)
        {
            result = ((delegate* unmanaged<sbyte*, IBLEnumerator*, int*, uint>)slot)(pszMessage, pEnum, piSelection);
        }

        return result;
    }

    internal static unsafe uint AddRef(TMethodExecutionNotifyImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe void Reset(TMethodExecutionNotifyImpl* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        GcRootSet((MethodExecutionDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    internal static unsafe IBLBase* GetBase(TMethodExecutionNotifyImpl* r)
    {
        return (IBLBase*)r;
    }

    /// <summary>
    /// A method completed: calls the OnMethodComplete slot when it is set.
    /// </summary>
    internal static unsafe void OnMethodComplete(TMethodExecutionNotifyImpl* r, IBLBase* pIMethodItem)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<IBLBase*, void>)slot)(pIMethodItem);
        }
    }

    /// <summary>
    /// A method reported an error: calls the OnMethodError slot when it is set.
    /// </summary>
    internal static unsafe void OnMethodError(TMethodExecutionNotifyImpl* r, sbyte* pszErrorString)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<sbyte*, void>)slot)(pszErrorString);
        }
    }

    /// <summary>
    /// A method started: calls the OnMethodStart slot when it is set.
    /// </summary>
    internal static unsafe void OnMethodStart(TMethodExecutionNotifyImpl* r, IBLBase* pIMethodItem)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<IBLBase*, void>)slot)(pIMethodItem);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe MethodPresenterDelegatesGcRoot* GcRootCreate(MethodPresenterDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(MethodPresenterDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe MethodPresenterDelegatesGcRoot* GcRootSet(MethodPresenterDelegatesGcRoot* r, TMethodPresenterDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe MethodExecutionDelegatesGcRoot* GcRootCreate(MethodExecutionDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(MethodExecutionDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe MethodExecutionDelegatesGcRoot* GcRootSet(MethodExecutionDelegatesGcRoot* r, TMethodExecutionDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(TDDSFileInstanceObserverImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe IBLBase* GetBase(TDDSFileInstanceObserverImpl* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe void Reset(TDDSFileInstanceObserverImpl* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        GcRootSet((FileInstanceObserverDelegatesGcRoot*) ((nint) r + 8 * PointerScale), null);
    }

    /// <summary>
    /// The stack asks to load a file instance: calls the Load slot when it is set; 11 when it is
    /// not.
    /// </summary>
    internal static unsafe uint OnLoad(TDDSFileInstanceObserverImpl* r, int hDevice, int hFileInstance, IBLBase* pIAddressSpec, IBLBase* pIStream)
    {
        var result = 11u;
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            result = ((delegate* unmanaged<int, int, IBLBase*, IBLBase*, uint>)slot)(hDevice, hFileInstance, pIAddressSpec, pIStream);
        }

        return result;
    }

    /// <summary>
    /// The stack asks to save a file instance: calls the Save slot when it is set; 11 when it is
    /// not.
    /// </summary>
    internal static unsafe uint OnSave(TDDSFileInstanceObserverImpl* r, int hDevice, int hFileInstance, IBLBase* pIAddressSpec, IBLBase* pIStream)
    {
        var result = 11u;
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            result = ((delegate* unmanaged<int, int, IBLBase*, IBLBase*, uint>)slot)(hDevice, hFileInstance, pIAddressSpec, pIStream);
        }

        return result;
    }

    [DebuggerStepThrough]
    internal static unsafe FileInstanceObserverDelegatesGcRoot* GcRootCreate(FileInstanceObserverDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(FileInstanceObserverDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe FileInstanceObserverDelegatesGcRoot* GcRootSet(FileInstanceObserverDelegatesGcRoot* r, TFileInstanceObserverDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(abm* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetValue(abm* r)
    {
        return (uint)(*(int*)((nint)r + 8 * PointerScale));
    }

    internal static unsafe uint Clear(abm* r)
    {
        Lock((CExclusiveSection*)((nint)r + 20 * PointerScale));
        *(int*)((nint)r + 16 * PointerScale) = 0;
        Unlock((CExclusiveSection*)((nint)r + 20 * PointerScale));
        return 0u;
    }

    internal static unsafe uint AddRef(TIBLSoftwareDownloadCallback* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe IBLBase* GetBase(TIBLSoftwareDownloadCallback* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe void Reset(TIBLSoftwareDownloadCallback* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        *(nint*)((nint)r + 28 * PointerScale) = 0;
        *(nint*)((nint)r + 32 * PointerScale) = 0;
        *(nint*)((nint)r + 36 * PointerScale) = 0;
        GcRootSet((SoftwareDownloadDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    /// <summary>
    /// The stack reports that a software download is prepared: calls the OnPrepare slot when it is
    /// set.
    /// </summary>
    internal static unsafe void OnPrepare(TIBLSoftwareDownloadCallback* r, uint ulSwDwnlID, uint ulResult, IBLFFErrorInfo* pErrorInfo, IBLEnumerator* pEnum)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, IBLFFErrorInfo*, IBLEnumerator*, void>)slot)(ulSwDwnlID, ulResult, pErrorInfo, pEnum);
        }
    }

    /// <summary>
    /// The stack reports software download progress: calls the OnSoftwareDownloadProgress slot when
    /// it is set.
    /// </summary>
    internal static unsafe void OnSoftwareDownloadProgress(TIBLSoftwareDownloadCallback* r, uint ulSwDwnlID, sbyte* pszDownloadFilePath, float fPercentage)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, float, void>)slot)(ulSwDwnlID, pszDownloadFilePath, fPercentage);
        }
    }

    /// <summary>
    /// The stack reports that a software file is downloaded: calls the
    /// OnSoftwareDownloadFileComplete slot when it is set.
    /// </summary>
    internal static unsafe void OnSoftwareDownloadFileComplete(TIBLSoftwareDownloadCallback* r, uint ulSwDwnlID, sbyte* pszDownloadFilePath)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, void>)slot)(ulSwDwnlID, pszDownloadFilePath);
        }
    }

    /// <summary>
    /// The stack reports that the software download is complete: calls the
    /// OnSoftwareDownloadComplete slot when it is set.
    /// </summary>
    internal static unsafe void OnSoftwareDownloadComplete(TIBLSoftwareDownloadCallback* r, uint ulSwDwnlID, uint ulResult, int iDomainErrorCode, int iMultidomainErrorCode, int iMultidomainAdditionalCode)
    {
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, int, int, int, void>)slot)(ulSwDwnlID, ulResult, iDomainErrorCode, iMultidomainErrorCode, iMultidomainAdditionalCode);
        }
    }

    /// <summary>
    /// The stack reports a software download error: calls the OnSoftwareDownloadError slot when it
    /// is set.
    /// </summary>
    internal static unsafe void OnSoftwareDownloadError(TIBLSoftwareDownloadCallback* r, uint ulSwDwnlID, sbyte* pszDownloadFilePath, IBLFFErrorInfo* pErrorInfo, sbyte* pszErrorDescr)
    {
        var slot = *(nint*)((nint)r + 28 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, sbyte*, IBLFFErrorInfo*, sbyte*, void>)slot)(ulSwDwnlID, pszDownloadFilePath, pErrorInfo, pszErrorDescr);
        }
    }

    /// <summary>
    /// The stack reports that the software download is cancelled: calls the OnCancel slot when it
    /// is set.
    /// </summary>
    internal static unsafe void OnCancel(TIBLSoftwareDownloadCallback* r, uint ulSwDwnlID, uint ulResult, IBLFFErrorInfo* pErrorInfo)
    {
        var slot = *(nint*)((nint)r + 32 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, IBLFFErrorInfo*, void>)slot)(ulSwDwnlID, ulResult, pErrorInfo);
        }
    }

    /// <summary>
    /// The stack reports that the software download is finished: calls the OnFinish slot when it is
    /// set.
    /// </summary>
    internal static unsafe void OnFinish(TIBLSoftwareDownloadCallback* r, uint ulSwDwnlID, uint ulResult, IBLFFErrorInfo* pErrorInfo, IBLEnumerator* pEnum)
    {
        var slot = *(nint*)((nint)r + 36 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, uint, IBLFFErrorInfo*, IBLEnumerator*, void>)slot)(ulSwDwnlID, ulResult, pErrorInfo, pEnum);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe SoftwareDownloadDelegatesGcRoot* GcRootCreate(SoftwareDownloadDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(SoftwareDownloadDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe SoftwareDownloadDelegatesGcRoot* GcRootSet(SoftwareDownloadDelegatesGcRoot* r, TSoftwareDownloadDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(TClearCBImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe IBLBase* GetBase(TClearCBImpl* r)
    {
        return (IBLBase*)r;
    }

    /// <summary>
    /// Clears the five callback slots and releases the clear delegates. The GC handle itself stays
    /// allocated.
    /// </summary>
    internal static unsafe void Reset(TClearCBImpl* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        *(nint*)((nint)r + 28 * PointerScale) = 0;
        GcRootSet((ClearDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    /// <summary>
    /// The stack reports a cleared HSE device: calls the OnClearHSEDevice slot when it is set.
    /// </summary>
    internal static unsafe void OnClearHSEDevice(TClearCBImpl* r, uint ulInvokeID)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, void>)slot)(ulInvokeID);
        }
    }

    /// <summary>
    /// The stack reports a cleared port: calls the OnClearPort slot when it is set.
    /// </summary>
    internal static unsafe void OnClearPort(TClearCBImpl* r, uint ulInvokeID)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, void>)slot)(ulInvokeID);
        }
    }

    /// <summary>
    /// The stack reports a cleared H1 device: calls the OnClearH1Device slot when it is set.
    /// </summary>
    internal static unsafe void OnClearH1Device(TClearCBImpl* r, uint ulInvokeID)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, void>)slot)(ulInvokeID);
        }
    }

    /// <summary>
    /// The stack reports a failed clear request: calls the OnClearError slot when it is set.
    /// </summary>
    internal static unsafe void OnClearError(TClearCBImpl* r, uint ulInvokeID, IBLFFErrorInfo* pErrorInfo)
    {
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLFFErrorInfo*, void>)slot)(ulInvokeID, pErrorInfo);
        }
    }

    /// <summary>
    /// The stack asks for the comm layer handle: returns what the CLGetHandle slot returns, 11 when
    /// it is empty.
    /// </summary>
    internal static unsafe uint CLGetHandle(TClearCBImpl* r, uint* phCLHandle)
    {
        var slot = *(nint*)((nint)r + 28 * PointerScale);
        if (slot != 0)
        {
            return ((delegate* unmanaged<uint*, uint>)slot)(phCLHandle);
        }

        return 11u;
    }

    [DebuggerStepThrough]
    internal static unsafe ClearDelegatesGcRoot* GcRootCreate(ClearDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    internal static unsafe ClearDelegatesGcRoot* GcRootCreate(ClearDelegatesGcRoot* r, TClearDelegates t)
    {
        *(nint*)r = (nint)GCHandle.Alloc(t);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(ClearDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe ClearDelegatesGcRoot* GcRootSet(ClearDelegatesGcRoot* r, TClearDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    /// <summary>
    /// Copies only the target object from r into the existing handle of s. The two slots still hold
    /// separate handles, and each must be freed on its own.
    /// </summary>
    internal static unsafe ClearDelegatesGcRoot* GcRootCopy(ClearDelegatesGcRoot* s, ClearDelegatesGcRoot* r)
    {
        TClearDelegates target = null;
        target = GcRootGet(r);
        var value = *(nint*)s;
        var handle = (GCHandle)value;
        handle.Target = target;
        return s;
    }

    internal static unsafe TClearDelegates GcRootGet(ClearDelegatesGcRoot* r)
    {
        return (TClearDelegates)((GCHandle)(*(nint*)r)).Target;
    }

    internal static unsafe void Reset(TUploadCBImpl* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        *(nint*)((nint)r + 28 * PointerScale) = 0;
        *(nint*)((nint)r + 32 * PointerScale) = 0;
        GcRootSet((UploadDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    internal static unsafe IBLBase* GetBase(TUploadCBImpl* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe uint AddRef(TUploadCBImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// The stack reports that the upload starts: calls the OnUploadStart slot when it is set.
    /// </summary>
    internal static unsafe void OnUploadStart(TUploadCBImpl* r)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<void>)slot)();
        }
    }

    /// <summary>
    /// The stack reports that the upload is complete: calls the OnUploadComplete slot when it is
    /// set.
    /// </summary>
    internal static unsafe void OnUploadComplete(TUploadCBImpl* r, uint ulErrorCount)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, void>)slot)(ulErrorCount);
        }
    }

    /// <summary>
    /// The stack reports that the topology is uploaded: calls the OnTopologyUploadFinished slot
    /// when it is set.
    /// </summary>
    internal static unsafe void OnTopologyUploadFinished(TUploadCBImpl* r)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<void>)slot)();
        }
    }

    /// <summary>
    /// The stack reports that the block infos are uploaded: calls the OnBlockInfosUploadFinished
    /// slot when it is set.
    /// </summary>
    internal static unsafe void OnBlockInfosUploadFinished(TUploadCBImpl* r)
    {
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<void>)slot)();
        }
    }

    /// <summary>
    /// The stack reports upload progress: calls the OnItemsUploadProgress slot when it is set.
    /// </summary>
    internal static unsafe void OnItemsUploadProgress(TUploadCBImpl* r, float fProgress)
    {
        var slot = *(nint*)((nint)r + 28 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<float, void>)slot)(fProgress);
        }
    }

    /// <summary>
    /// The stack reports an upload error: calls the OnUploadError slot when it is set.
    /// </summary>
    internal static unsafe void OnUploadError(TUploadCBImpl* r, IBLBase* pUploadErrorInfo)
    {
        var slot = *(nint*)((nint)r + 32 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<IBLBase*, void>)slot)(pUploadErrorInfo);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe UploadDelegatesGcRoot* GcRootCreate(UploadDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(UploadDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe UploadDelegatesGcRoot* GcRootSet(UploadDelegatesGcRoot* r, TUploadDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe UPL_FILTER_TYPE GetFilterType(CUploadFilter* r)
    {
        return (UPL_FILTER_TYPE)(*(int*)((nint)r + 8 * PointerScale));
    }

    internal static unsafe uint AddRef(CUploadOptions* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetOptions(CUploadOptions* r)
    {
        return (uint)(*(int*)((nint)r + 8 * PointerScale));
    }

    internal static unsafe uint AddRef(CUploadFilter* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// Returns 11 when no filter string is stored. Otherwise it follows the CopyString protocol.
    /// </summary>
    internal static unsafe uint GetFilterString(CUploadFilter* r, sbyte* pszOut, uint* pSize)
    {
        uint result;
        if (*(nint*)((nint)r + 12 * PointerScale) == 0)
        {
            result = 11u;
        }
        else
        {
            result = CopyString(*(sbyte**)((nint)r + 12 * PointerScale), pszOut, pSize);
        }

        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasFilterString(CUploadFilter* r)
    {
        bool result;
        if (*(nint*)((nint)r + 12 * PointerScale) == 0)
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }

    internal static unsafe uint AddRef(adt* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetValue(adt* r)
    {
        return (uint)(*(int*)((nint)r + 8 * PointerScale));
    }

    internal static unsafe uint Clear(adt* r)
    {
        Lock((CExclusiveSection*)((nint)r + 20 * PointerScale));
        *(int*)((nint)r + 16 * PointerScale) = 0;
        Unlock((CExclusiveSection*)((nint)r + 20 * PointerScale));
        return 0u;
    }

    internal static unsafe uint AddRef(H1AssignProperties* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 40 * PointerScale));
    }

    /// <summary>
    /// The count is at offset 40. Reaching zero frees the object, and the caller must not use it
    /// afterwards.
    /// </summary>
    internal static unsafe uint Release(H1AssignProperties* r)
    {
        var num = InterlockedDecrement((int*)((nint)r + 40 * PointerScale));
        if (num == 0)
        {
            delete(r);
        }

        return (uint)num;
    }

    internal static unsafe uint GetNode(H1AssignProperties* r, byte* puchNode)
    {
        uint result;
        if (puchNode == null)
        {
            result = 3u;
        }
        else
        {
            *puchNode = *(byte*)((nint)r + 37 * PointerScale);
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Copies exactly 32 bytes of the tag with strncpy. A tag that fills all 32 bytes leaves the
    /// output without a terminator, so the buffer must hold at least 32 bytes.
    /// </summary>
    internal static unsafe uint GetPdTag(H1AssignProperties* r, sbyte* pszPDTag)
    {
        uint result;
        if (pszPDTag == null)
        {
            result = 3u;
        }
        else
        {
            strncpy(pszPDTag, (sbyte*)((nint)r + 4 * PointerScale), 32u);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetClockSyncInterval(H1AssignProperties* r, byte* puchAPClockSyncInterval)
    {
        uint result;
        if (puchAPClockSyncInterval == null)
        {
            result = 3u;
        }
        else
        {
            *puchAPClockSyncInterval = *(byte*)((nint)r + 39 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetPrimaryTimePublisher(H1AssignProperties* r, byte* puchPrimaryAPTimePublisher)
    {
        uint result;
        if (puchPrimaryAPTimePublisher == null)
        {
            result = 3u;
        }
        else
        {
            *puchPrimaryAPTimePublisher = *(byte*)((nint)r + 38 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint AddRef(H1CLConnectionProperties* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 12 * PointerScale));
    }

    /// <summary>
    /// The count is at offset 12. Zero frees the object.
    /// </summary>
    internal static unsafe uint Release(H1CLConnectionProperties* r)
    {
        var num = InterlockedDecrement((int*)((nint)r + 12 * PointerScale));
        if (num == 0)
        {
            delete(r);
        }

        return (uint)num;
    }

    internal static unsafe uint GetVfdNumber(H1CLConnectionProperties* r, byte* puchVFDNumber)
    {
        uint result;
        if (puchVFDNumber == null)
        {
            result = 3u;
        }
        else
        {
            *puchVFDNumber = *(byte*)((nint)r + 4 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetVcrIndex(H1CLConnectionProperties* r, ushort* punVCRIndex)
    {
        uint result;
        if (punVCRIndex == null)
        {
            result = 3u;
        }
        else
        {
            *punVCRIndex = *(ushort*)((nint)r + 6 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetServerLocalAddress(H1CLConnectionProperties* r, uint* pulServersFasDllLocalAddr)
    {
        uint result;
        if (pulServersFasDllLocalAddr == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulServersFasDllLocalAddr = *(int*)((nint)r + 8 * PointerScale);
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Clears the 15 callback slots from offset 12 to 68 and releases the H1 delegates.
    /// </summary>
    internal static unsafe void Reset(TH1CommLayerCBImpl* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        *(nint*)((nint)r + 20 * PointerScale) = 0;
        *(nint*)((nint)r + 24 * PointerScale) = 0;
        *(nint*)((nint)r + 28 * PointerScale) = 0;
        *(nint*)((nint)r + 32 * PointerScale) = 0;
        *(nint*)((nint)r + 36 * PointerScale) = 0;
        *(nint*)((nint)r + 40 * PointerScale) = 0;
        *(nint*)((nint)r + 44 * PointerScale) = 0;
        *(nint*)((nint)r + 48 * PointerScale) = 0;
        *(nint*)((nint)r + 52 * PointerScale) = 0;
        *(nint*)((nint)r + 56 * PointerScale) = 0;
        *(nint*)((nint)r + 60 * PointerScale) = 0;
        *(nint*)((nint)r + 64 * PointerScale) = 0;
        *(nint*)((nint)r + 68 * PointerScale) = 0;
        GcRootSet((H1CommLayerDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    internal static unsafe IBLBase* GetBase(TH1CommLayerCBImpl* r)
    {
        return (IBLBase*)r;
    }

    internal static unsafe uint AddRef(TH1CommLayerCBImpl* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// Received data and confirmations are accepted and ignored here.
    /// </summary>
    internal static unsafe void OnDataReceived(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint commRef, uint dataLength, byte* data)
    {
    }

    internal static unsafe void OnConfirmation(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint commRef)
    {
    }

    /// <summary>
    /// The stack reports an H1 device assigned: calls the OnAssignDevice slot when it is set.
    /// </summary>
    internal static unsafe void OnAssignDevice(TH1CommLayerCBImpl* r, ushort handle, uint invokeId)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, void>)slot)(handle, invokeId);
        }
    }

    /// <summary>
    /// The stack reports an H1 device cleared: calls the OnClearDevice slot when it is set.
    /// </summary>
    internal static unsafe void OnClearDevice(TH1CommLayerCBImpl* r, ushort handle, uint invokeId)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, void>)slot)(handle, invokeId);
        }
    }

    /// <summary>
    /// The stack reports a connection opened: calls the OnOpenConnection slot when it is set.
    /// </summary>
    internal static unsafe void OnOpenConnection(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint commRef)
    {
        var slot = *(nint*)((nint)r + 20 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, uint, void>)slot)(handle, invokeId, commRef);
        }
    }

    /// <summary>
    /// The stack reports a connection closed: calls the OnCloseConnection slot when it is set.
    /// </summary>
    internal static unsafe void OnCloseConnection(TH1CommLayerCBImpl* r, ushort handle, uint invokeId)
    {
        var slot = *(nint*)((nint)r + 24 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, void>)slot)(handle, invokeId);
        }
    }

    /// <summary>
    /// The stack reports a connection lost: calls the OnConnectionLost slot when it is set.
    /// </summary>
    internal static unsafe void OnConnectionLost(TH1CommLayerCBImpl* r, ushort handle, uint commRef, byte abortIdentifier, byte reasonCode, sbyte* abortDetail, byte local)
    {
        var slot = *(nint*)((nint)r + 28 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, byte, byte, sbyte*, byte, void>)slot)(handle, commRef, abortIdentifier, reasonCode, abortDetail, local);
        }
    }

    /// <summary>
    /// The stack reports the devices identified: calls the OnSMIdentify slot when it is set.
    /// </summary>
    internal static unsafe void OnSMIdentify(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, IBLEnumerator* enumerator)
    {
        var slot = *(nint*)((nint)r + 32 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, IBLEnumerator*, void>)slot)(handle, invokeId, enumerator);
        }
    }

    /// <summary>
    /// The stack reports a live-list change: calls the OnLiveListChanged slot when it is set.
    /// </summary>
    internal static unsafe void OnLiveListChanged(TH1CommLayerCBImpl* r, uint propertiesID, IBLBase* pLiveListProperties)
    {
        var slot = *(nint*)((nint)r + 36 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<uint, IBLBase*, void>)slot)(propertiesID, pLiveListProperties);
        }
    }

    /// <summary>
    /// The stack reports a failed request: calls the OnError slot when it is set.
    /// </summary>
    internal static unsafe void OnError(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint commRef, IBLFFErrorInfo* errorInfo)
    {
        var slot = *(nint*)((nint)r + 40 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, uint, IBLFFErrorInfo*, void>)slot)(handle, invokeId, commRef, errorInfo);
        }
    }

    /// <summary>
    /// The stack reports data read: calls the OnRead slot when it is set.
    /// </summary>
    internal static unsafe void OnRead(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint commRef, uint dataLength, byte* data)
    {
        var slot = *(nint*)((nint)r + 44 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, uint, uint, byte*, void>)slot)(handle, invokeId, commRef, dataLength, data);
        }
    }

    /// <summary>
    /// The stack reports data written: calls the OnWrite slot when it is set.
    /// </summary>
    internal static unsafe void OnWrite(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint commRef)
    {
        var slot = *(nint*)((nint)r + 48 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, uint, void>)slot)(handle, invokeId, commRef);
        }
    }

    /// <summary>
    /// The stack reports a download step: calls the OnDownload slot when it is set.
    /// </summary>
    internal static unsafe void OnDownload(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint commRef, byte finalResult)
    {
        var slot = *(nint*)((nint)r + 52 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, uint, byte, void>)slot)(handle, invokeId, commRef, finalResult);
        }
    }

    /// <summary>
    /// The stack reports an object description: calls the OnGetOD slot when it is set.
    /// </summary>
    internal static unsafe void OnGetOD(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint commRef, IBLRecordEnumerator* pEnum, uint dataLength, byte* data)
    {
        var slot = *(nint*)((nint)r + 56 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, uint, IBLRecordEnumerator*, uint, byte*, void>)slot)(handle, invokeId, commRef, pEnum, dataLength, data);
        }
    }

    /// <summary>
    /// The stack reports an FMS identify result: calls the OnFMSIdentify slot when it is set.
    /// </summary>
    internal static unsafe void OnFMSIdentify(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint commRef, sbyte* vendorName, sbyte* modelName, sbyte* revision)
    {
        var slot = *(nint*)((nint)r + 60 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, uint, sbyte*, sbyte*, sbyte*, void>)slot)(handle, invokeId, commRef, vendorName, modelName, revision);
        }
    }

    /// <summary>
    /// The stack reports an FMS status: calls the OnFMSStatus slot when it is set.
    /// </summary>
    internal static unsafe void OnFMSStatus(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint commRef, byte logicalStatus, byte physicalStatus, byte* localDetail, uint sizeLocalDetail)
    {
        var slot = *(nint*)((nint)r + 64 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, uint, byte, byte, byte*, uint, void>)slot)(handle, invokeId, commRef, logicalStatus, physicalStatus, localDetail, sizeLocalDetail);
        }
    }

    /// <summary>
    /// The stack reports a tag reply: calls the OnSMTagReply slot when it is set.
    /// </summary>
    internal static unsafe void OnSMTagReply(TH1CommLayerCBImpl* r, ushort handle, uint invokeId, uint propertiesID, IBLBase* pTagReplyProperties)
    {
        var slot = *(nint*)((nint)r + 68 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<ushort, uint, uint, IBLBase*, void>)slot)(handle, invokeId, propertiesID, pTagReplyProperties);
        }
    }

    [DebuggerStepThrough]
    internal static unsafe H1CommLayerDelegatesGcRoot* GcRootCreate(H1CommLayerDelegatesGcRoot* r)
    {
        *(nint*)r = (nint)GCHandle.Alloc(null);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(H1CommLayerDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe H1CommLayerDelegatesGcRoot* GcRootSet(H1CommLayerDelegatesGcRoot* r, TH1CommLayerDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }

    internal static unsafe uint AddRef(H1FindTagProperties* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// The count is at offset 4. Zero frees the object.
    /// </summary>
    internal static unsafe uint Release(H1FindTagProperties* r)
    {
        var num = InterlockedDecrement((int*)((nint)r + 4 * PointerScale));
        if (num == 0)
        {
            delete(r);
        }

        return (uint)num;
    }

    internal static unsafe uint GetQueryType(H1FindTagProperties* r, H1CL_QUERY_TYPE* pQueryType)
    {
        uint result;
        if (pQueryType == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pQueryType = *(int*)((nint)r + 116 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetDestinationAddress(H1FindTagProperties* r, uint* pulDestinationAddress)
    {
        uint result;
        if (pulDestinationAddress == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulDestinationAddress = *(int*)((nint)r + 112 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetPdTag(H1FindTagProperties* r, sbyte* pszPDTag)
    {
        uint result;
        if (pszPDTag == null)
        {
            result = 3u;
        }
        else
        {
            // Tags are 32-byte fields that may lack a terminator (PD at 8, VFD at 41, FB at 74).
            // Each copy moves at most 32 bytes, and the caller's buffer must hold at least 32.
            strncpy(pszPDTag, (sbyte*)((nint)r + 8 * PointerScale), 32u);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetVfdTag(H1FindTagProperties* r, sbyte* pszVFDTag)
    {
        uint result;
        if (pszVFDTag == null)
        {
            result = 3u;
        }
        else
        {
            strncpy(pszVFDTag, (sbyte*)((nint)r + 41 * PointerScale), 32u);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetFbTag(H1FindTagProperties* r, sbyte* pszFBTag)
    {
        uint result;
        if (pszFBTag == null)
        {
            result = 3u;
        }
        else
        {
            strncpy(pszFBTag, (sbyte*)((nint)r + 74 * PointerScale), 32u);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetElementId(H1FindTagProperties* r, uint* pulElementId)
    {
        uint result;
        if (pulElementId == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulElementId = *(int*)((nint)r + 108 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetOptions(H1CLOpenProperties* r)
    {
        return (uint)(*(int*)((nint)r + 44 * PointerScale));
    }

    internal static unsafe uint AddRef(H1CLOpenProperties* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    internal static unsafe uint GetLinkId(H1CLOpenProperties* r, ushort* punLinkID)
    {
        uint result;
        if (punLinkID == null)
        {
            result = 3u;
        }
        else
        {
            *punLinkID = *(ushort*)((nint)r + 30 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetSerialNumber(H1CLOpenProperties* r, uint* pSerialNumber)
    {
        uint result;
        if (pSerialNumber == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pSerialNumber = *(int*)((nint)r + 36 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetPhysicalDeviceType(H1CLOpenProperties* r, H1CL_PHYSICAL_DEVICE_TYPE* pPhysicalDeviceType)
    {
        uint result;
        if (pPhysicalDeviceType == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pPhysicalDeviceType = *(int*)((nint)r + 40 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetChannel(H1CLOpenProperties* r, int* piChannel)
    {
        uint result;
        if (piChannel == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)piChannel = *(int*)((nint)r + 32 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetNode(H1CLOpenProperties* r, byte* puchNode)
    {
        uint result;
        if (puchNode == null)
        {
            result = 3u;
        }
        else
        {
            *puchNode = *(byte*)((nint)r + 8 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetSlotTime(H1CLOpenProperties* r, ushort* punSlotTime)
    {
        uint result;
        if (punSlotTime == null)
        {
            result = 3u;
        }
        else
        {
            *punSlotTime = *(ushort*)((nint)r + 16 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetMaxResponseDelay(H1CLOpenProperties* r, byte* puchMaxResponseDelay)
    {
        uint result;
        if (puchMaxResponseDelay == null)
        {
            result = 3u;
        }
        else
        {
            *puchMaxResponseDelay = *(byte*)((nint)r + 18 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetMinInterPduDelay(H1CLOpenProperties* r, byte* puchMinInterPDUDelay)
    {
        uint result;
        if (puchMinInterPDUDelay == null)
        {
            result = 3u;
        }
        else
        {
            *puchMinInterPDUDelay = *(byte*)((nint)r + 19 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetFirstUnpolledNode(H1CLOpenProperties* r, byte* puchFirstUnpolledNode)
    {
        uint result;
        if (puchFirstUnpolledNode == null)
        {
            result = 3u;
        }
        else
        {
            *puchFirstUnpolledNode = *(byte*)((nint)r + 20 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetNumConsecUnpolledNodes(H1CLOpenProperties* r, byte* puchNumConsecUnpolledNodes)
    {
        uint result;
        if (puchNumConsecUnpolledNodes == null)
        {
            result = 3u;
        }
        else
        {
            *puchNumConsecUnpolledNodes = *(byte*)((nint)r + 21 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetPollTime(H1CLOpenProperties* r, uint* pulPollTime)
    {
        uint result;
        if (pulPollTime == null)
        {
            result = 3u;
        }
        else
        {
            *(int*)pulPollTime = *(int*)((nint)r + 24 * PointerScale);
            result = 0u;
        }

        return result;
    }

    internal static unsafe uint GetUseAutomaticVcrConfiguration(H1CLOpenProperties* r, byte* pbUseAutomaticVCRConfiguration)
    {
        uint result;
        if (pbUseAutomaticVCRConfiguration == null)
        {
            result = 3u;
        }
        else
        {
            *pbUseAutomaticVCRConfiguration = *(byte*)((nint)r + 28 * PointerScale);
            result = 0u;
        }

        return result;
    }

    /// <summary>
    /// Unlike the H1 tag getters, this copies a pointed-to string with no length limit.
    /// </summary>
    internal static unsafe uint GetPdTag(H1CLOpenProperties* r, sbyte* pszPDTag)
    {
        uint result;
        if (pszPDTag == null)
        {
            result = 3u;
        }
        else
        {
            strcpy(pszPDTag, *(sbyte**)((nint)r + 12 * PointerScale));
            result = 0u;
        }

        return result;
    }

    internal static unsafe void Reset(TMobiLinkParameterHandler* r)
    {
        *(nint*)((nint)r + 12 * PointerScale) = 0;
        *(nint*)((nint)r + 16 * PointerScale) = 0;
        GcRootSet((MobiLinkParametersDelegatesGcRoot*)((nint)r + 8 * PointerScale), null);
    }

    internal static unsafe uint AddRef(TMobiLinkParameterHandler* r)
    {
        return (uint)InterlockedIncrement((int*)((nint)r + 4 * PointerScale));
    }

    /// <summary>
    /// The stack reports a MobiLink parameter read: calls the OnGetMobiLinkParameterDelegate slot
    /// when it is set.
    /// </summary>
    internal static unsafe void OnGetMobiLinkParameter(TMobiLinkParameterHandler* r, int channel, uint serialNumber, ushort parameterId, uint err, byte* pData, uint dataLength)
    {
        var slot = *(nint*)((nint)r + 12 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<int, uint, ushort, uint, byte*, uint, void>)slot)(channel, serialNumber, parameterId, err, pData, dataLength);
        }
    }

    /// <summary>
    /// The stack reports a MobiLink parameter written: calls the OnSetMobiLinkParameterDelegate
    /// slot when it is set.
    /// </summary>
    internal static unsafe void OnSetMobiLinkParameter(TMobiLinkParameterHandler* r, int channel, uint serialNumber, ushort parameterId, uint err)
    {
        var slot = *(nint*)((nint)r + 16 * PointerScale);
        if (slot != 0)
        {
            ((delegate* unmanaged<int, uint, ushort, uint, void>)slot)(channel, serialNumber, parameterId, err);
        }
    }

    /// <summary>
    /// Pins the given delegates immediately rather than creating an empty handle.
    /// </summary>
    internal static unsafe MobiLinkParametersDelegatesGcRoot* GcRootCreate(MobiLinkParametersDelegatesGcRoot* r, TMobiLinkParametersDelegates t)
    {
        *(nint*)r = (nint)GCHandle.Alloc(t);
        return r;
    }

    [DebuggerStepThrough]
    internal static unsafe void GcRootFree(MobiLinkParametersDelegatesGcRoot* r)
    {
        ((GCHandle)(*(nint*)r)).Free();
        *(nint*)r = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe MobiLinkParametersDelegatesGcRoot* GcRootSet(MobiLinkParametersDelegatesGcRoot* r, TMobiLinkParametersDelegates t)
    {
        var handle = (GCHandle)(*(nint*)r);
        handle.Target = t;
        return r;
    }
}
