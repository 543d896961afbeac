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
            /// <summary>
            /// Creates the native bus parameter callback object that the stack reports through: its
            /// slots call HandleOnGetParameter, HandleOnSetParameter and HandleOnExportComplete, and
            /// its GC root keeps their delegates.
            /// </summary>
            public unsafe TCITBusPara()
            {
                TBusParaDelegates delegates = new TBusParaDelegates();
                delegates.OnGetParameter = new TBusParaDelegates.TOnGetParameterDelegate(HandleOnGetParameter);
                delegates.OnSetParameter = new TBusParaDelegates.TOnSetParameterDelegate(HandleOnSetParameter);
                delegates.OnExportComplete = new TBusParaDelegates.TOnExportCompleteDelegate(HandleOnExportComplete);
                _iblBusParaCb = (TLLBusParaCallback*)Module1.@new((nuint)(24 * Module1.PointerScale));
                *(nint*)_iblBusParaCb = 0;
                *(int*)((nint)_iblBusParaCb + 4 * Module1.PointerScale) = 1;
                Module1.GcRootCreate((BusParaDelegatesGcRoot*)((nint)_iblBusParaCb + 8 * Module1.PointerScale));
                Module1.GcRootSet((BusParaDelegatesGcRoot*)((nint)_iblBusParaCb + 8 * Module1.PointerScale), delegates);
                *(nint*)((nint)_iblBusParaCb + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnGetParameter);
                *(nint*)((nint)_iblBusParaCb + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnSetParameter);
                *(nint*)((nint)_iblBusParaCb + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnExportComplete);
            }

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
                    Module1.GcRootFree((BusParaDelegatesGcRoot*)((nint)_iblBusParaCb + 8 * Module1.PointerScale));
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

                return Module1.GetBase(_iblBusParaCb);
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
                // Copies the delegate to a local first, so a handler removed on another thread
                // after this point cannot cause a null call.
                TBusParaHandler handler = m_TBusParaHandler;
                if (handler != null) { handler(value0); }
            }

            /// <summary>
            /// Called from native code with the parameters read. Every exception, including one
            /// thrown by a subscriber, is swallowed so it never unwinds into the native caller.
            /// </summary>
            protected virtual unsafe void HandleOnGetParameter(UInt32 ulInvokeId, IBLLLEnumPara* pEnum)
            {
                UInt32 count;
                IBLLLPara* para;
                List<TLLParameter> parameters = null;
                TGetParameterResponse response = null;
                try
                {
                    parameters = new List<TLLParameter>();
                    count = 0;
                    pEnum->GetCount(&count);
                    for (UInt32 i = 0; i < count; i++)
                    {
                        para = null;
                        pEnum->GetItem(i, &para);
                        parameters.Add(ReadParameter(para));
                    }
                    response = new TGetParameterResponse(ulInvokeId, parameters);
                    Notify(response);
                }
                catch (Exception)
                {
                }
            }

            protected virtual unsafe void HandleOnSetParameter(UInt32 ulInvokeId, IBLLLPara* pPara)
            {
                TSetParameterResponse response = null;
                try
                {
                    response = new TSetParameterResponse(ulInvokeId, ReadParameter(pPara));
                    Notify(response);
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// The exported text is read from the stream as it stands, without a terminating zero.
            /// </summary>
            protected virtual unsafe void HandleOnExportComplete(UInt32 ulInvokeID, IBLStream* pStream)
            {
                UInt32 size;
                UInt32 read;
                byte[] bytes = null;
                string text = null;
                TExportCompleteResponse response = null;
                try
                {
                    size = 0;
                    read = 0;
                    pStream->GetSize(&size);
                    bytes = new byte[size];
                    fixed (byte* buffer = bytes)
                    {
                        pStream->Read(buffer, size, &read);
                        text = new String((sbyte*)buffer, 0, (int)read);
                    }
                    response = new TExportCompleteResponse(ulInvokeID, text);
                    Notify(response);
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// One bus parameter: its filter and error flag, then its error information when the
            /// flag is set, else its value (size and wire bytes).
            /// </summary>
            private static unsafe TLLParameter ReadParameter(IBLLLPara* pPara)
            {
                UInt32 filter = 0;
                byte error = 0;
                IBLFFErrorInfo* errorInfo = null;
                Common.TErrorInfo info = null;
                byte* data = null;
                UInt32 size = 0;
                TLLParameter parameter = new TLLParameter();
                pPara->GetFilter(&filter);
                parameter.ulFilter = filter;
                pPara->GetError(&error);
                parameter.Error = error;
                if (error != 0)
                {
                    pPara->GetErrorInfo(&errorInfo);
                    info = new Common.TErrorInfo(errorInfo);
                    parameter.ErrorResponse = new TErrorResponse(info.ErrorClass, info.ErrorCode, info.AdditionalCode, info.AdditionalDescription);
                }
                else
                {
                    pPara->GetValue(&data, &size);
                    parameter.Size = size;
                    parameter.Value = new TDataBuffer((IntPtr)data, size);
                }
                return parameter;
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
