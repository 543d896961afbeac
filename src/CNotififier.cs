/*
 * Carries the invoke id that each bus parameter or alarm notification hands to TBusParaHandler
 * subscribers; the response classes add their payload and pass the id to this base.
 */
using System;

namespace RENNELIX
{
    namespace LiveList
    {
        /// <summary>
        /// base class of the bus parameter callback messages
        /// </summary>
        /// <remarks>
        /// see TBusParaHandler
        /// </remarks>
        public class CNotififier
        {
            protected UInt32 _invokeId;

            public CNotififier(UInt32 invokeId)
            {
                _invokeId = invokeId;
            }

            /// <summary>
            /// The base check always passes, so InvokeID and ulInvokeId throw InvalidInvokeId only
            /// when a derived class overrides this to return false.
            /// </summary>
            public virtual bool IsInvokeIdValid()
            {
                bool isValid = true;
                return isValid;
            }

            public UInt32 InvokeID
            {
                get
                {
                    if (!IsInvokeIdValid())
                    {
                        throw new TAPIException(TAPIError.InvalidInvokeId);
                    }

                    unchecked
                    {
                        return _invokeId;
                    }
                }
            }

            /// <summary>
            /// Returns the same stored value as InvokeID, through the same validity check.
            /// </summary>
            public UInt32 ulInvokeId
            {
                get
                {
                    if (!IsInvokeIdValid())
                    {
                        throw new TAPIException(TAPIError.InvalidInvokeId);
                    }

                    unchecked
                    {
                        return _invokeId;
                    }
                }
            }
        }
    }
}
