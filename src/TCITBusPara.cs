using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using a;

namespace RENNELIX
{
    namespace LiveList
    {
        /// <summary>
        /// LL Configuration management
        /// </summary>
        /// <remarks>This class provides an interface for reading and setting parameters of buses</remarks>
        public partial class TCITBusPara : IDisposable
        {
            private void DisposeBusPara()
            {
                DisposeBusParaExplicit();
            }

            /// <summary>
            /// Releases the native bus parameter callback object once: clears its slots, frees its
            /// GC root and deletes it. A second call does nothing.
            /// </summary>
            private unsafe void DisposeBusParaExplicit()
            {
                if (_iblBusParaCb != null)
                {
                    Module1.Reset(_iblBusParaCb);
                    Module1.GcRootFree((gk*)((nint)_iblBusParaCb + 8 * Module1.PointerScale));
                    Module1.delete(_iblBusParaCb);
                    _iblBusParaCb = null;
                }
            }

            #region Trace Methods

            /// <summary>
            /// Throws InvalidPointer when no native callback object is attached, instead of passing
            /// a null pointer on.
            /// </summary>
            public unsafe IBLBase* GetBase()
            {
                if (_iblBusParaCb == null)
                {
                    throw new TAPIException(TAPIError.InvalidPointer);
                }

                IBLBase* retVal = Module1.GetBase(_iblBusParaCb);
                return retVal;
            }


            #endregion

            #region public methdods

            /// <summary>
            /// method for notification handling
            /// </summary>
            /// <remarks>
            /// This method dispatches the incoming notifications and dispatches the events.                        <br />
            /// <br />
            /// In the case of notification handling for a session-independent service (for example external variables or network management) this method can optionally be called by the application main loop as the following example illustrates:<br />
            /// <br />
            /// The call BL4FreeFieldToolkitEngine.WaitForMessage() can be used in asynchronous mode to wait for the arrival of incoming notifications:<br />
            /// <br />
            /// In a multitasking environment it is recommended that a separate task (with a session-independent TCLAccess and reference to TCITAlarm of the external network variable service) is reserved for calling the methods BL4FreeFieldToolkitEngine.WaitForMessage() and CITAlarm.Notify() in synchronous mode.<br />
            /// <br />
            /// </remarks>
            /// <param name="r">[IN] notification object type CNotififier with the additional information extracted from the notification queue and the ff stack.</param>
            public void Notify(CNotififier r)
            {
                // Runs the handlers on the calling thread; with no subscriber the notification is
                // dropped silently.
                raise_MessageEvent(r);
            }

            public event TBusParaHandler MessageEvent
            {
                // Synchronized accessors lock this instance while combining or removing handlers,
                // so concurrent subscriptions are not lost.
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add
                {
                    m_TBusParaHandler = (TBusParaHandler)System.Delegate.Combine(m_TBusParaHandler, value);
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove
                {
                    m_TBusParaHandler = (TBusParaHandler)System.Delegate.Remove(m_TBusParaHandler, value);
                }
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected void raise_MessageEvent(CNotififier value0)
            {
                TBusParaHandler handler = null;
                // Copies the delegate to a local first, so a handler removed on another thread
                // after this point cannot cause a null call.
                handler = m_TBusParaHandler;
                if ((object)handler != null) { handler(value0); }
            }
            #endregion

            #region IDisposable Members

            virtual protected void Dispose(bool isDisposing)
            {
                if (isDisposing)
                {
                    DisposeBusPara();
                }
                else
                {
                    // Ensure that any C++ resources are deallocated
                    DisposeBusParaExplicit();
                }
            }

            /// <summary>
            /// Cleans up all associated resources
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion

            #region fileds

            private TBusParaHandler m_TBusParaHandler;
            private unsafe TLLBusParaCallback* _iblBusParaCb;

            #endregion
        }
    }
}
