/*
 * Describes one field of a record: its FF type, byte size and name, plus a TDataBuffer holding its
 * value in wire form when it is built with the four-argument constructor. All of these are fixed
 * after construction.
 */
namespace RENNELIX.FFConverter
{
    using RENNELIX.Common;

    public class TRecordField
    {
        protected uint _size;
        protected string _name;
        protected int _iFFType;
        protected TDataBuffer _data;

        public TRecordField(int iFFType, uint size, string name)
        {
            this._iFFType = iFFType;
            this._size = size;
            this._name = name;
            // The three-argument form leaves data null, so the data property returns null for such
            // fields.
            this._data = null;
        }

        /// <summary>
        /// The size is stored as given and not compared with the buffer; TRecord passes the same
        /// size to both.
        /// </summary>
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
                return this._iFFType;
            }
        }

        public uint size
        {
            get
            {
                return this._size;
            }
        }

        public string name
        {
            get
            {
                return this._name;
            }
        }

        public TDataBuffer data
        {
            get
            {
                return this._data;
            }
        }
    }
}
