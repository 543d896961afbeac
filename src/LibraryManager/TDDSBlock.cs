/*
 * A function block that adds a tag, an index, an execution time, a views index, an export flag and
 * an instance type to the values of TStandardBlock, read through get-only properties. The first
 * constructor leaves these extra fields at their defaults: a null tag, zeros and the enum's zero
 * value. Disposal runs this class's own step and then hands over to TStandardBlock, which releases
 * the parameters, the views and the block query.
 */
namespace RENNELIX.LibraryManager
{
    public class TDDSBlock : TStandardBlock
    {
        #region Constructor & Destructor
        /// <summary>
        /// A block of the FBAP VFD, for the native item of block hBlock.
        /// </summary>
        public unsafe TDDSBlock(int hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
        {
        }

        /// <summary>
        /// A block of the FBAP VFD with the values of a standard block (see TStandardBlock) and its
        /// tag, index, execution time, views index, export flag and instance type.
        /// </summary>
        public unsafe TDDSBlock(int hBlock, IBLDDSItem* iblddsItem, uint ulDDItemId, uint ulParamCount, ushort unProfile, ushort unProfileRev, DDS_N_BLOCK_CLASS DDSBlockClass, string Label, string Help, byte NumberOfView3, byte NumberOfView4, System.Collections.Generic.List<TDDSParameter> ParameterList, System.Collections.Generic.List<TDDSView> ViewList, IBLDDSBlockQuery2* iblDDSBlockQuery,
                                string Tag, uint ulIndex, uint ulExecutionTime, uint ulViewsIndex, int iExported, E_N_BLOCK_INSTANCE_TYPE blockInstanceType)
            : base(hBlock, iblddsItem, ulDDItemId, ulParamCount, unProfile, unProfileRev, DDSBlockClass, Label, Help, NumberOfView3, NumberOfView4, ParameterList, ViewList, iblDDSBlockQuery)
        {
          _Tag = Tag;
          _ulIndex = ulIndex;
          _ulExecutionTime = ulExecutionTime;
          _ulViewsIndex = ulViewsIndex;
          _iExported = iExported;
          _blockInstanceType = blockInstanceType;
        }

        /// <summary>
        /// Private and empty, and separate from TStandardBlock's private method of the same name.
        /// The parameter, view and query cleanup happens inside base.Dispose(true).
        /// </summary>
        private void ReleaseManagedObjects()
        {
        }

        #endregion

        #region Public Attributes
        public string Tag
        {
            get
            {
                string temp = _Tag;
                return temp;
            }
        }

        public uint ulIndex
        {
            get
            {
                uint temp = _ulIndex;
                return temp;
            }
        }

        public uint ulExecutionTime
        {
            get
            {
                uint temp = _ulExecutionTime;
                return temp;
            }
        }

        public uint ulViewsIndex
        {
            get
            {
                uint temp = _ulViewsIndex;
                return temp;
            }
        }

        /// <summary>
        /// Returns the stored int as it is. Nothing converts it to a bool or limits it to 0 and 1.
        /// </summary>
        public int bExported
        {
            get
            {
                int temp = _iExported;
                return temp;
            }
        }

        public E_N_BLOCK_INSTANCE_TYPE BlockInstanceType
        {
            get
            {
                E_N_BLOCK_INSTANCE_TYPE temp = _blockInstanceType;
                return temp;
            }
        }
        #endregion

        #region Public Methods
        #endregion

        #region Protected Attributes

        protected string _Tag;
        protected uint _ulIndex;
        protected uint _ulExecutionTime;
        protected uint _ulViewsIndex;
        protected int _iExported;
        protected E_N_BLOCK_INSTANCE_TYPE _blockInstanceType;

        #endregion

        #region Protected Methods

        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
          // On the finalizer path only the base runs, with false, so TStandardBlock releases just
          // its native block query.
          if (!disposing) {
            base.Dispose(false);
            return;
          }
          try {
            ReleaseManagedObjects();
          } finally {
            // The finally makes the base cleanup run even if this class's release step throws.
            base.Dispose(true);
          }
        }
        #endregion
    }
}
