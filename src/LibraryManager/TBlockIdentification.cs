/*
 * Holds the identification of a function block. Its profile number and revision are fixed at
 * construction, and its block class and label start as BLOCK_N_CLASS_INVALID and an empty string
 * until a caller sets them.
 */
namespace RENNELIX.LibraryManager
{
    public class TBlockIdentification
    {
        #region Constructor & Destructor
        public TBlockIdentification(ushort unProfile, ushort unProfileRev)
        {
            _unProfile = unProfile;
            _unProfileRev = unProfileRev;
            // These defaults show that neither value has been filled in yet. The setters accept
            // any value, including a null label.
            _blockClass = DDS_N_BLOCK_CLASS.BLOCK_N_CLASS_INVALID;
            _blockLabel = "";
        }
        #endregion

        #region Public Attributes

        /// <summary>
        /// Read-only, as is unProfileRev; only the class and the label can change after
        /// construction.
        /// </summary>
        public ushort unProfile
        {
            get
            {
                ushort temp = _unProfile;
                return temp;
            }
        }

        public ushort unProfileRev
        {
            get
            {
                ushort temp = _unProfileRev;
                return temp;
            }
        }

        public DDS_N_BLOCK_CLASS BlockClass
        {
            get
            {
                DDS_N_BLOCK_CLASS temp = _blockClass;
                return temp;
            }
            set
            {
                _blockClass = value;
            }
        }

        public string BlockLabel
        {
            get
            {
                string temp = _blockLabel;
                return temp;
            }
            set
            {
                _blockLabel = value;
            }
        }
        #endregion

        #region Public Methods
        #endregion

        #region Protected Attributes

        protected ushort _unProfile;
        protected ushort _unProfileRev;
        protected DDS_N_BLOCK_CLASS _blockClass;
        protected string _blockLabel;

        #endregion

        #region Protected Methods

        #endregion

    }
}
