using System;

namespace RENNELIX
{
    namespace LiveList
    {
        /// <summary>
        /// export complete callback message class
        /// </summary>
        /// <remarks>
        /// see TBusParaHandler
        /// </remarks>
        public class TExportCompleteResponse : CNotififier
        {
            private string _strStream;
            /// <summary>
            /// Export result text as handed over; it is passed through unchanged.
            /// </summary>
            public TExportCompleteResponse(UInt32 ulInvokeId, string strStream) : base(ulInvokeId)
            {
                _strStream = strStream;
            }

            public string strStream { get { return _strStream; } }
        }
    }
}
