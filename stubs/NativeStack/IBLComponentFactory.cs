// Stands in for the native fieldbus stack: interface IBLComponentFactory.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLComponentFactory of the stand-in stack: creates the components'
    /// interfaces (see ComponentFactory).
    /// </summary>
    public unsafe struct IBLComponentFactory
    {
        internal nint _object;

        /// <summary>
        /// Creates the FF device-info object; *ppDeviceInfo gets its interface with one reference.
        /// </summary>
        public uint CreateFFDeviceInfo(IBLFFDeviceInfo** ppDeviceInfo)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateFFDeviceInfo(ppDeviceInfo);
        }

        /// <summary>
        /// Creates an HSE comm layer with the given comm layer id and HSE properties. The interface is written with one reference.
        /// </summary>
        public uint CreateCommLayer(byte commLayerId, HseProperties* pProperties, IBLCommLayer4** ppCommLayer)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateCommLayer(commLayerId, pProperties, ppCommLayer);
        }

        /// <summary>
        /// Creates a comm layer's alarm subscription component. The interface is written with one reference.
        /// </summary>
        public uint CreateCLSubscribe(IBLCLSubscribe** ppSubscribe)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateCLSubscribe(ppSubscribe);
        }

        /// <summary>
        /// Creates an H1 comm layer with the given comm layer id. The interface is written with one reference.
        /// </summary>
        public uint CreateH1CommLayer(byte commLayerId, IBLH1CL** ppCommLayer)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateH1CommLayer(commLayerId, ppCommLayer);
        }

        /// <summary>
        /// Creates a live list. The interface is written with one reference.
        /// </summary>
        public uint CreateLiveList(IBLLiveListCommon3** ppLiveList)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateLiveList(ppLiveList);
        }

        /// <summary>
        /// Creates a live list's assignment component. The interface is written with one reference.
        /// </summary>
        public uint CreateLLAssignment(IBLLLAssignment** ppAssignment)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateLLAssignment(ppAssignment);
        }

        /// <summary>
        /// Creates a live list's H1 assignment component. The interface is written with one reference.
        /// </summary>
        public uint CreateH1Assignment(IBLH1Assignment2** ppAssignment)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateH1Assignment(ppAssignment);
        }

        /// <summary>
        /// Creates a live list's clear component. The interface is written with one reference.
        /// </summary>
        public uint CreateLLClear(IBLLLClear** ppClear)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateLLClear(ppClear);
        }

        /// <summary>
        /// Creates a live list's bus parameter component. The interface is written with one reference.
        /// </summary>
        public uint CreateLLBusPara(IBLLLBusPara** ppBusPara)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateLLBusPara(ppBusPara);
        }

        /// <summary>
        /// Creates a live list's reset device component. The interface is written with one reference.
        /// </summary>
        public uint CreateResetDevice(IBLResetDevice** ppResetDevice)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateResetDevice(ppResetDevice);
        }

        /// <summary>
        /// Creates a live list's device replacement component. The interface is written with one reference.
        /// </summary>
        public uint CreateLLDeviceReplacement(IBLLLDeviceReplacement** ppDeviceReplacement)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateLLDeviceReplacement(ppDeviceReplacement);
        }

        /// <summary>
        /// Creates a live list's device information component. The interface is written with one reference.
        /// </summary>
        public uint CreateLLDeviceInformation(IBLLLDeviceInformation** ppDeviceInformation)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateLLDeviceInformation(ppDeviceInformation);
        }

        /// <summary>
        /// Creates an upload component. The interface is written with one reference.
        /// </summary>
        public uint CreateUpload(IBLUpload** ppUpload)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateUpload(ppUpload);
        }

        /// <summary>
        /// Creates a loader (download component). The interface is written with one reference.
        /// </summary>
        public uint CreateLoader(IBLLoader** ppLoader)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateLoader(ppLoader);
        }

        /// <summary>
        /// Creates a software download component. The interface is written with one reference.
        /// </summary>
        public uint CreateSoftwareDownload(IBLSoftwareDownload** ppSoftwareDownload)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateSoftwareDownload(ppSoftwareDownload);
        }

        /// <summary>
        /// Creates a DD import (CFF) component. The interface is written with one reference.
        /// </summary>
        public uint CreateCFF(IBLCFF2** ppCFF)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateCFF(ppCFF);
        }

        /// <summary>
        /// Creates a code generator. The interface is written with one reference.
        /// </summary>
        public uint CreateCodeGen(IBLCodeGen2** ppCodeGen)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateCodeGen(ppCodeGen);
        }

        /// <summary>
        /// Creates a schedule generator. The interface is written with one reference.
        /// </summary>
        public uint CreateScheduleGen(IBLScheduleGen2** ppScheduleGen)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateScheduleGen(ppScheduleGen);
        }

        /// <summary>
        /// Creates a library manager. The interface is written with one reference.
        /// </summary>
        public uint CreateLibManager(IBLLibManager5** ppLibManager)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateLibManager(ppLibManager);
        }
    }
}
