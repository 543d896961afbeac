/*
 * Error notification holding an invoke id, a service and the error's class, code, additional code
 * and description, all fixed by the constructor. Unlike TCommLayerErrorResponse it has no handle,
 * address or comm ref, and its Service is typed TService rather than CommLayer.TService.
 */
namespace RENNELIX.Assignment
{
    public class TErrorResponse : CNotififier
    {
        /// <summary>
        /// additionalDescription is stored as given, so null stays null.
        /// </summary>
        public TErrorResponse(uint ulInvokeId, TService service, byte errorClass, byte errorCode, byte additionalCode, string additionalDescription)
        {
            this._invokeId = ulInvokeId;
            this._service = service;
            this._errorClass = errorClass;
            this._errorCode = errorCode;
            this._additionalCode = additionalCode;
            this._additionalDescription = additionalDescription;
        }

        /// <summary>
        /// ulInvokeId reads the inherited _invokeId set by the constructor.
        /// </summary>
        public uint ulInvokeId
        {
            get
            {
                return this._invokeId;
            }
        }
        public TService Service
        {
            get
            {
                return this._service;
            }
        }
        public byte ErrorClass
        {
            get
            {
                return this._errorClass;
            }
        }
        public byte ErrorCode
        {
            get
            {
                return this._errorCode;
            }
        }
        public byte AdditionalCode
        {
            get
            {
                return this._additionalCode;
            }
        }
        public string AdditionalDescription
        {
            get
            {
                return this._additionalDescription;
            }
        }

        protected TService _service;
        protected byte _errorClass;
        protected byte _errorCode;
        protected byte _additionalCode;
        protected string _additionalDescription;
    }
}
