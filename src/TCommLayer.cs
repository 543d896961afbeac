/*
 * Wraps one native comm layer for a given comm layer id and set of HSE settings. The constructor
 * copies the settings into a native properties block and has the component factory create the comm
 * layer interface. It then reads the handle the stack assigns, registers a TCITCommunication
 * notifier as listener and creates the alarm subscription. Disposal undoes this in reverse: the
 * listener is removed before the notifier is disposed, the interface pointers are released last,
 * and the base class cleans up after that.
 */
using System;
using RENNELIX.Common;
using RENNELIX.Alarms;

namespace RENNELIX
{
    namespace CommLayer
    {
        public partial class TCommLayer : TComponentBase
        {
            // fields:
            // handle: core object handle.
            // _iblBase: interface pointer for ibase.
            // _iblcommlayer: interface pointer supported by core object. Such as: extend1, extend2, extend2w, etc.
            protected UInt32 _handle;
            protected unsafe IBLBase* _iblBase;
            protected unsafe IBLCommLayer4* _iblCommLayer;

            // properties
            protected Byte _iCLID;
            /// <summary>
            /// Holds the caller's object by reference, so later edits show through HseProperties,
            /// but the native block built in the constructor is never rebuilt from them.
            /// </summary>
            protected THseProperties _HseProperties = null;

            // events
            TSubscribe _alarm;
            /// <summary>
            /// Registered with the comm layer interface between construction and disposal; its
            /// GetBase supplies the pointer used both to add and to remove it.
            /// </summary>
            TCITCommunication _CommLayer;

            // private data
            bool _hasListener = false;

            /// <summary>
            /// Keeps the HSE properties and the comm layer id; gets the comm layer interface from
            /// the component factory, handing the stack the HSE properties as an HseProperties
            /// object, and the handle the stack gives the comm layer; creates CommLayer with that
            /// handle and registers it with the comm layer interface; then creates Alarm.
            /// </summary>
            public unsafe TCommLayer(THseProperties hseProperties, Byte iCLID)
            {
                _HseProperties = hseProperties;
                _iCLID = iCLID;
                // The native block is needed only while the interface is created; the finally
                // releases it whether or not creation throws.
                HseProperties* properties = NewNativeHseProperties(hseProperties);
                try
                {
                    _iblCommLayer = CreateInterface<IBLCommLayer4>((factory, ppInterface) => factory->CreateCommLayer(iCLID, properties, ppInterface));
                }
                finally
                {
                    Module1.Release(properties);
                }
                UInt32 handle = 0;
                // A nonzero status from the stack is thrown as the matching TAPIError, and the
                // handle is then never stored.
                uint status = _iblCommLayer->GetHandle(&handle);
                if (status != 0)
                {
                    throw new TAPIException((TAPIError)status);
                }
                _handle = handle;
                _CommLayer = new TCITCommunication();
                // The notifier gets the handle before AddListener hands it to the stack.
                _CommLayer.Handle = _handle;
                status = _iblCommLayer->AddListener(_CommLayer.GetBase());
                if (status != 0)
                {
                    throw new TAPIException((TAPIError)status);
                }
                // Set only after AddListener succeeded, so the dispose path calls RemoveListener
                // only for a listener that was really added.
                _hasListener = true;
                _alarm = new TSubscribe();
            }

            /// <summary>
            /// Builds the library's native HSE properties object for the given properties, with one
            /// reference; Module1.Release frees it. Null addresses are stored empty.
            /// </summary>
            private static unsafe HseProperties* NewNativeHseProperties(THseProperties hseProperties)
            {
                // The block holds twelve 4-byte slots scaled by Module1.PointerScale, and each
                // field below sits at 4×k scaled the same way.
                nuint size = (nuint)(48 * Module1.PointerScale);
                HseProperties* result = (HseProperties*)Module1.@new(size);
                // Zeroing first leaves slot 0, and the unused part of the slot that receives the
                // 16-bit close time, at zero.
                Module1.memset(result, 0, size);
                *(int*)((nint)result + 4 * Module1.PointerScale) = (int)hseProperties.ulMaxDataSize;
                *(int*)((nint)result + 8 * Module1.PointerScale) = (int)hseProperties.ulMaxBuffers;
                *(int*)((nint)result + 12 * Module1.PointerScale) = (int)hseProperties.ulMaxSessions;
                *(int*)((nint)result + 16 * Module1.PointerScale) = (int)hseProperties.ulMaxVCR;
                *(sbyte**)((nint)result + 20 * Module1.PointerScale) = Module1.NewString(hseProperties.LocIpAddr1 ?? String.Empty);
                *(sbyte**)((nint)result + 24 * Module1.PointerScale) = Module1.NewString(hseProperties.LocIpAddr2 ?? String.Empty);
                *(ushort*)((nint)result + 28 * Module1.PointerScale) = hseProperties.unInactiveCloseTime;
                *(int*)((nint)result + 32 * Module1.PointerScale) = (int)hseProperties.ulTransmitDelayTime;
                *(int*)((nint)result + 36 * Module1.PointerScale) = (int)hseProperties.ulMaxMessageLength;
                *(int*)((nint)result + 40 * Module1.PointerScale) = (int)hseProperties.ulServiceTimeout;
                *(int*)((nint)result + 44 * Module1.PointerScale) = 1;
                return result;
            }

            private void DisposeCommLayer()
            {
                DisposeCommLayerExplicit();
            }

            /// <summary>
            /// Releases what the comm layer holds, once: unregisters the CommLayer notifier from
            /// the comm layer interface, disposes Alarm and CommLayer, then releases the comm
            /// layer interface and the base interface.
            /// </summary>
            private unsafe void DisposeCommLayerExplicit()
            {
                // Unregistering comes first because it needs CommLayer's base pointer, and
                // CommLayer is disposed and set to null further down.
                if (_hasListener)
                {
                    _iblCommLayer->RemoveListener(_CommLayer.GetBase());
                    _hasListener = false;
                }
                if (_alarm != null)
                {
                    _alarm.Dispose();
                    _alarm = null;
                }
                // Each step is null-checked and then nulled, so a second call finds nothing left
                // to do.
                if (_CommLayer != null)
                {
                    _CommLayer.Dispose();
                    _CommLayer = null;
                }
                if (_iblCommLayer != null)
                {
                    ((IBLBase*)_iblCommLayer)->Release();
                    _iblCommLayer = null;
                }
                if (_iblBase != null)
                {
                    _iblBase->Release();
                    _iblBase = null;
                }
            }

            /// <summary>
            /// The comm layer interface; throws InvalidPointer when there is none.
            /// </summary>
            internal unsafe IBLCommLayer4* GetCommLayerInterface()
            {
                // The pointer is null after DisposeCommLayerExplicit, so any use after disposal
                // reports InvalidPointer.
                if (_iblCommLayer == null)
                {
                    throw new TAPIException(TAPIError.InvalidPointer);
                }
                return _iblCommLayer;
            }

            public Int32 Handle
            {
                get
                {
                    unchecked
                    {
                        // Reinterprets the 32-bit handle as signed: a handle of 0x80000000 reads
                        // as -2147483648, and 0xFFFFFFFF reads as -1.
                        return (Int32)_handle;
                    }
                }
            }


            public byte iCLID
            {
                get
                {
                    unchecked
                    {
                        return _iCLID;
                    }
                }

            }

            public THseProperties HseProperties
            {
                get
                {
                    unchecked
                    {
                        return _HseProperties;
                    }
                }
            }

            #region Helpers

            /// <summary>
            /// Gives the base class the comm layer interface as its IBLBase; after disposal this
            /// throws InvalidPointer through GetCommLayerInterface.
            /// </summary>
            protected override unsafe IBLBase* GetVersionBaseInterface()
            {
                IBLBase* retVal;
                IBLCommLayer4* commLayer = GetCommLayerInterface();
                retVal = (IBLBase*)commLayer;

                return retVal;
            }

            #endregion


            /// <summary>
            /// Alarm and CommLayer both return null once the comm layer has been disposed.
            /// </summary>
            public TSubscribe Alarm
            {
                get
                {
                    unchecked
                    {
                        return _alarm;
                    }
                }
            }

            public TCITCommunication CommLayer
            {
                get
                {
                    unchecked
                    {
                        return _CommLayer;
                    }
                }
            }
            #region Destructor

            /// <summary>
            /// Both paths run the same comm layer cleanup; the finally makes sure the base class is
            /// disposed with the same flag even when that cleanup throws.
            /// </summary>
            protected override void Dispose(bool isDisposing)
            {
                if (isDisposing)
                {
                    try
                    {
                        DisposeCommLayer();
                    }
                    finally
                    {
                        {
                            base.Dispose(true);
                        }
                    }
                }
                else
                {
                    try
                    {
                        DisposeCommLayerExplicit();
                    }
                    finally
                    {
                        {
                            base.Dispose(false);
                        }
                    }
                }
            }

            #endregion
        }
    }
}
