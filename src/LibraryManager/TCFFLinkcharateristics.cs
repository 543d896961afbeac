/*
 * Holds a VFD's link settings as plain settable values, plus a reference to the parent TVFDType.
 * The values are byte-sized counts of schedules, sub-schedules per schedule, sequences per
 * sub-schedule and elements per sequence, a capability byte and a 32-bit maximum schedule size.
 * Object dictionary descriptions are not stored here: GetODDescription forwards them to the
 * parent, so ParentVFDType must be set first.
 */
using System;


namespace RENNELIX.LibraryManager
{
    public class TCFFLinkcharateristics
    {
        protected Byte _DlmeLinkMasterCapabilities;
        protected Byte _NumOfSchedules;
        protected Byte _NumOfSubSchedulesPerSchedule;
        protected Byte _NumOfSequencesPerSubSchedule;
        protected Byte _NumOfElementsPerSequence;
        protected UInt32 _ulMaxScheduleSize;
        protected TVFDType _ParentVFDType;

        /// <summary>
        /// Every value starts at zero and the parent at null, so a new object throws InvalidPointer
        /// from GetODDescription until ParentVFDType is assigned.
        /// </summary>
        public TCFFLinkcharateristics()
        {
            this._DlmeLinkMasterCapabilities = 0;
            this._NumOfSchedules = 0;
            this._NumOfSubSchedulesPerSchedule = 0;
            this._NumOfSequencesPerSubSchedule = 0;
            this._NumOfElementsPerSequence = 0;
            this._ulMaxScheduleSize = 0;
            this._ParentVFDType = null;
        }
        public Byte DlmeLinkMasterCapabilities
        {
            get { return this._DlmeLinkMasterCapabilities; }
            set { this._DlmeLinkMasterCapabilities = value; }
        }
        public Byte NumOfSchedules
        {
            get { return this._NumOfSchedules; }
            set { this._NumOfSchedules = value; }
        }

        public Byte NumOfSubSchedulesPerSchedule
        {
            get { return this._NumOfSubSchedulesPerSchedule; }
            set { this._NumOfSubSchedulesPerSchedule = value; }
        }

        public Byte NumOfSequencesPerSubSchedule
        {
            get { return this._NumOfSequencesPerSubSchedule; }
            set { this._NumOfSequencesPerSubSchedule = value; }
        }

        public Byte NumOfElementsPerSequence
        {
            get { return this._NumOfElementsPerSequence; }
            set { this._NumOfElementsPerSequence = value; }
        }

        public UInt32 ulMaxScheduleSize
        {
            get { return this._ulMaxScheduleSize; }
            set { this._ulMaxScheduleSize = value; }
        }

        public TVFDType ParentVFDType
        {
            get { return this._ParentVFDType; }
            set { this._ParentVFDType = value; }
        }

        /// <summary>
        /// Only the function block and link object description types are passed on, unchanged, to
        /// the parent; any other type throws ItemNotFound.
        /// </summary>
        public TODDescription GetODDescription(E_CFF_N_ODDESC_TYPE type)
        {
            TODDescription retValue = null;

            retValue = null;

            try
            {
                // The parent is checked before the type, so with no parent even an unsupported
                // type yields InvalidPointer rather than ItemNotFound.
                if (_ParentVFDType == null)
                    throw (new TAPIException(TAPIError.InvalidPointer));

                switch (type)
                {
                    case E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_FUNCTION_BLOCK:
                    case E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_SMB_CFF_LINKBJ:
                        retValue = _ParentVFDType.GetODDescription(type);
                        break;
                    default:
                        throw (new TAPIException(TAPIError.ItemNotFound));
                }

                return (retValue);
            }
            finally
            {
            }
        }
    }
}
