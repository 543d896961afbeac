// Stands in for the native fieldbus stack: the component factory that Module1.GetComponentFactory
// hands out.

using System.Runtime.InteropServices;

namespace RENNELIX
{
    /// <summary>
    /// The stand-in stack's component factory. It keeps the environment it was created with (the
    /// library's custom environment object, or null for the standard environment) without taking a
    /// reference: the creator keeps that object alive until it has released the factory. The
    /// components it creates get the environment's values (StackComponent.Environment).
    /// </summary>
    internal unsafe class ComponentFactory : StandInObject
    {
        private IBLEnvironment* _environment;

        internal ComponentFactory(IBLEnvironment* environment)
        {
            _environment = environment;
        }

        /// <summary>
        /// Creates the FF device-info object; *ppDeviceInfo gets its interface with one reference.
        /// Returns InvalidPointer for a null ppDeviceInfo, else Success.
        /// </summary>
        internal uint CreateFFDeviceInfo(IBLFFDeviceInfo** ppDeviceInfo)
        {
            if (ppDeviceInfo == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppDeviceInfo = new FFDeviceInfo().Interface<IBLFFDeviceInfo>();
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// Creates an HSE comm layer with the given id and HSE properties (read, not kept); returns
        /// InvalidPointer for a null pProperties or ppCommLayer, else Success.
        /// </summary>
        internal uint CreateCommLayer(byte commLayerId, HseProperties* pProperties, IBLCommLayer4** ppCommLayer)
        {
            if (pProperties == null || ppCommLayer == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            return Create(new HseCommLayer(commLayerId, pProperties), ppCommLayer);
        }

        /// <summary>
        /// Creates a comm layer's alarm subscription component.
        /// </summary>
        internal uint CreateCLSubscribe(IBLCLSubscribe** ppSubscribe)
        {
            return Create(new StackComponent(), ppSubscribe);
        }

        /// <summary>
        /// Creates an H1 comm layer with the given id.
        /// </summary>
        internal uint CreateH1CommLayer(byte commLayerId, IBLH1CL** ppCommLayer)
        {
            return Create(new H1CommLayer(commLayerId), ppCommLayer);
        }

        /// <summary>
        /// Creates a live list.
        /// </summary>
        internal uint CreateLiveList(IBLLiveListCommon3** ppLiveList)
        {
            return Create(new StackComponent(), ppLiveList);
        }

        /// <summary>
        /// Creates a live list's assignment component.
        /// </summary>
        internal uint CreateLLAssignment(IBLLLAssignment** ppAssignment)
        {
            return Create(new StackComponent(), ppAssignment);
        }

        /// <summary>
        /// Creates a live list's H1 assignment component.
        /// </summary>
        internal uint CreateH1Assignment(IBLH1Assignment2** ppAssignment)
        {
            return Create(new StackComponent(), ppAssignment);
        }

        /// <summary>
        /// Creates a live list's clear component.
        /// </summary>
        internal uint CreateLLClear(IBLLLClear** ppClear)
        {
            return Create(new StackComponent(), ppClear);
        }

        /// <summary>
        /// Creates a live list's bus parameter component.
        /// </summary>
        internal uint CreateLLBusPara(IBLLLBusPara** ppBusPara)
        {
            return Create(new StackComponent(), ppBusPara);
        }

        /// <summary>
        /// Creates a live list's reset device component.
        /// </summary>
        internal uint CreateResetDevice(IBLResetDevice** ppResetDevice)
        {
            return Create(new StackComponent(), ppResetDevice);
        }

        /// <summary>
        /// Creates a live list's device replacement component.
        /// </summary>
        internal uint CreateLLDeviceReplacement(IBLLLDeviceReplacement** ppDeviceReplacement)
        {
            return Create(new StackComponent(), ppDeviceReplacement);
        }

        /// <summary>
        /// Creates a live list's device information component.
        /// </summary>
        internal uint CreateLLDeviceInformation(IBLLLDeviceInformation** ppDeviceInformation)
        {
            return Create(new StackComponent(), ppDeviceInformation);
        }

        /// <summary>
        /// Creates an upload component.
        /// </summary>
        internal uint CreateUpload(IBLUpload** ppUpload)
        {
            return Create(new StackComponent(), ppUpload);
        }

        /// <summary>
        /// Creates a loader (download component).
        /// </summary>
        internal uint CreateLoader(IBLLoader** ppLoader)
        {
            return Create(new DeviceLoader(), ppLoader);
        }

        /// <summary>
        /// Creates a software download component.
        /// </summary>
        internal uint CreateSoftwareDownload(IBLSoftwareDownload** ppSoftwareDownload)
        {
            return Create(new StackComponent(), ppSoftwareDownload);
        }

        /// <summary>
        /// Creates a DD import (CFF) component.
        /// </summary>
        internal uint CreateCFF(IBLCFF2** ppCFF)
        {
            return Create(new StackComponent(), ppCFF);
        }

        /// <summary>
        /// Creates a code generator.
        /// </summary>
        internal uint CreateCodeGen(IBLCodeGen2** ppCodeGen)
        {
            return Create(new CodeGenerator(), ppCodeGen);
        }

        /// <summary>
        /// Creates a schedule generator.
        /// </summary>
        internal uint CreateScheduleGen(IBLScheduleGen2** ppScheduleGen)
        {
            return Create(new ScheduleGenerator(), ppScheduleGen);
        }

        /// <summary>
        /// Creates a library manager.
        /// </summary>
        internal uint CreateLibManager(IBLLibManager5** ppLibManager)
        {
            return Create(new DeviceLibrary(), ppLibManager);
        }

        /// <summary>
        /// Gives the component the environment's values and writes its interface, with one
        /// reference, to *ppInterface. Returns InvalidPointer for a null ppInterface, else Success.
        /// </summary>
        private uint Create<T>(StackComponent component, T** ppInterface) where T : unmanaged
        {
            if (ppInterface == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            component.Environment = ReadEnvironment();
            *ppInterface = component.Interface<T>();
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// The environment's values 1 to 4, read through its getters; null for the standard
        /// environment. A value the environment does not hold is null.
        /// </summary>
        private string[] ReadEnvironment()
        {
            if (_environment == null)
            {
                return null;
            }
            CCustomEnvironment* environment = (CCustomEnvironment*)_environment;
            return new string[]
            {
                ReadValue(environment, 1),
                ReadValue(environment, 2),
                ReadValue(environment, 3),
                ReadValue(environment, 4)
            };
        }

        private static string ReadValue(CCustomEnvironment* environment, int number)
        {
            uint size = 0;
            if (GetValue(environment, number, null, &size) != 0)
            {
                return null;
            }
            sbyte* value = stackalloc sbyte[(int)size];
            GetValue(environment, number, value, &size);
            return Marshal.PtrToStringAnsi((nint)value);
        }

        private static uint GetValue(CCustomEnvironment* environment, int number, sbyte* pszOut, uint* pSize)
        {
            switch (number)
            {
                case 1:
                    return Module1.GetEnvironmentValue1(environment, pszOut, pSize);
                case 2:
                    return Module1.GetEnvironmentValue2(environment, pszOut, pSize);
                case 3:
                    return Module1.GetEnvironmentValue3(environment, pszOut, pSize);
                default:
                    return Module1.GetEnvironmentValue4(environment, pszOut, pSize);
            }
        }
    }
}
