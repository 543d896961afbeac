/*
 * Delivers the parameters read in one get-parameter call: TCITBusPara builds it with one
 * TLLParameter per enumerated item, in enumeration order, and raises it through MessageEvent.
 */
using System;
using System.Collections.Generic;

namespace RENNELIX
{
    namespace LiveList
    {
        /// <summary>
        /// read bus parameter callback response message class
        /// </summary>
        /// <remarks>
        ///  see TBusParaHandler
        /// </remarks>
        public class TGetParameterResponse : CNotififier
        {
            private List<TLLParameter> _BusParameterList;

            public TGetParameterResponse(UInt32 ulInvokeId, List<TLLParameter> BusParameterList):base(ulInvokeId)
            {
                _BusParameterList = BusParameterList;
            }

            public List<TLLParameter> BusParameterList 
            {
                get 
                {
                     unchecked
                     {
                        // The list is returned as held, so a change made by one subscriber is seen
                        // by the others.
                        return _BusParameterList; 
                     }      
                }
            }
        }
    }
}
