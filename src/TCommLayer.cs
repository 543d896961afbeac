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
            /// <summary>
            /// Native interface pointers; they are released by the partial-class cleanup reached
            /// through Dispose.
            /// </summary>
            protected unsafe IBLBase* _iblBase;
            protected unsafe IBLCommLayer4* _iblCommLayer;

            // properties
            protected Byte _iCLID;
            protected THseProperties _HseProperties = null;

            // events
            TSubscribe _alarm;
            TCITCommunication _CommLayer;

            // private data
            bool _hasListener = false;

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
                if (_iblCommLayer == null)
                {
                    throw new TAPIException(TAPIError.InvalidPointer);
                }
                return _iblCommLayer;
            }

            /// <summary>
            /// The unsigned native handle is reinterpreted as Int32; values above Int32.MaxValue
            /// come out negative with the same bits.
            /// </summary>
            public Int32 Handle
            {
                get
                {
                    unchecked
                    {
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
            /// The version base interface is the comm layer interface itself, reached by a pointer
            /// cast, not a separately queried interface.
            /// </summary>
            protected override unsafe IBLBase* GetVersionBaseInterface()
            {
                IBLBase* retVal;
                IBLCommLayer4* commLayer = GetCommLayerInterface();
                retVal = (IBLBase*)commLayer;

                return retVal;
            }

            #endregion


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
            /// Own cleanup runs first and the base is always disposed after it, even if that
            /// cleanup throws.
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
