namespace RENNELIX.FFConverter
{
    using RENNELIX.Common;

    /// <summary>
    /// A named field of a given type and size; the data buffer is optional.
    /// </summary>
    public class TRecordField
    {
        protected uint _size;
        protected string _name;
        protected int _iFFType;
        protected TDataBuffer _data;

        /// <summary>
        /// This overload leaves data null, so readers of data must check for null.
        /// </summary>
        public TRecordField(int iFFType, uint size, string name)
        {
            this._iFFType = iFFType;
            this._size = size;
            this._name = name;
            this._data = null;
        }

        public TRecordField(int iFFType, uint size, string name, TDataBuffer data)
        {
            this._iFFType = iFFType;
            this._size = size;
            this._name = name;
            this._data = data;
        }

        public int iFFType
        {
            get
            {
                int iFFType = this._iFFType;
                return iFFType;
            }
        }

        public uint size
        {
            get
            {
                uint size = this._size;
                return size;
            }
        }

        public string name
        {
            get
            {
                string name = this._name;
                return name;
            }
        }

        /// <summary>
        /// Returns the stored buffer by reference, or null when the three-argument constructor was
        /// used.
        /// </summary>
        public TDataBuffer data
        {
            get
            {
                TDataBuffer data = this._data;
                return data;
            }
        }
    }
}
