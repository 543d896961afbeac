/*
 * Delivers the one parameter a set-parameter call reported: TCITBusPara reads it with
 * ReadParameter and raises this response through MessageEvent with the call's invoke id.
 */
using System;

namespace RENNELIX
{
    namespace LiveList
    {
        /// <summary>
        /// Set bus parameter callback response message class
        /// </summary>
        /// <remarks>
        /// See TBusParaHandler
        /// </remarks>
        public class TSetParameterResponse : CNotififier
        {
            private TLLParameter _BusParameter;

            public TSetParameterResponse(UInt32 ulInvokeId, TLLParameter BusParameter) : base(ulInvokeId)
            {

                _BusParameter = BusParameter;
            }

            public TLLParameter BusParameter
            {
                get
                {
                     unchecked
                     { 
                         // Returned as held; it carries ErrorResponse instead of Value when its
                         // error byte is nonzero.
                         return _BusParameter; 
                     }   
                }
            }
        }
    }
}
