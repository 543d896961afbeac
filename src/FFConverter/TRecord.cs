namespace RENNELIX.FFConverter
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// An ordered collection of fields, kept in the order they were added.
    /// </summary>
    public class TRecord
    {
        private List<TRecordField> _fields;

        public TRecord()
        {
            this._fields = new List<TRecordField>();
        }

        /// <summary>
        /// Null items are ignored silently, so the field list never holds null.
        /// </summary>
        public void AddField(TRecordField item)
        {
            if (item != null)
            {
                this._fields.Add(item);
            }
        }

        /// <summary>
        /// Returns the live list, so callers can bypass the null check by adding to it directly.
        /// </summary>
        public List<TRecordField> Fields
        {
            get
            {
                List<TRecordField> fields = this._fields;
                return fields;
            }
        }
    }
}
