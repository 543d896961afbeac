using System;
using RENNELIX.Common;

namespace RENNELIX
{
    namespace Alarms
    {
        /// <summary>
        /// the base class for all kinds of alarm
        /// </summary>
        /// <remarks>This class cannot be instantiated. One used whose aim is to show the structure of alarm classes.</remarks>
        public partial class TSubscribe : IDisposable
        {
            private TCITAlarm _alarmCB;

            private unsafe IBLCLSubscribe* _iblCLSubscribe;
            private unsafe IBLBase* _iblBase;
            private bool _hasListener;
            private int _lSubscriptions;

            /// <summary>
            /// Gets the subscribe interface from the component factory, creates AlarmCB and
            /// registers its callback object with the interface. Created by the comm layer.
            /// </summary>
            internal unsafe TSubscribe()
            {
                _iblCLSubscribe = TComponentBase.CreateInterface<IBLCLSubscribe>((factory, ppInterface) => factory->CreateCLSubscribe(ppInterface));
                _alarmCB = new TCITAlarm();
                _iblBase = _alarmCB.GetBase();
                uint status = _iblCLSubscribe->AddListener(_iblBase);
                if (status != 0)
                {
                    throw new TAPIException((TAPIError)status);
                }
                _hasListener = true;
            }

            private void DisposeTrace()
            {
                DisposeTraceExplicit();
            }

            /// <summary>
            /// Releases what the subscription holds, once: unregisters the alarm callback from the
            /// subscribe interface, disposes AlarmCB, then releases the interface.
            /// </summary>
            private unsafe void DisposeTraceExplicit()
            {
                if (_hasListener)
                {
                    _iblCLSubscribe->RemoveListener(_iblBase);
                    _hasListener = false;
                }
                if (_alarmCB != null)
                {
                    _alarmCB.Dispose();
                    _alarmCB = null;
                }
                if (_iblCLSubscribe != null)
                {
                    ((IBLBase*)_iblCLSubscribe)->Release();
                    _iblCLSubscribe = null;
                }
            }

            /// <summary>
            /// Alarm callback target for this subscription; null after Dispose.
            /// </summary>
            public TCITAlarm AlarmCB
            {
                get
                {
                    unchecked
                    {
                        return _alarmCB;
                    }
                }
            }

            #region IDisposable Members

            /// <summary>
            /// Both branches end in DisposeTraceExplicit, so native cleanup runs whether this is
            /// reached from Dispose or from finalization.
            /// </summary>
            protected virtual void Dispose(bool isDisposing)
            {
                if (isDisposing)
                {
                    DisposeTrace();
                }
                else
                {
                    // Ensure that any C++ resources are deallocated
                    DisposeTraceExplicit();
                }
            }

            /// <summary>
            /// Cleans up all associated resources
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                // The native cleanup has already run, so the finalizer must not run it a second
                // time.
                GC.SuppressFinalize(this);
            }
            #endregion
        }
    }

}
