/*
 * Holds an ordered list of TRecordField items. The internal constructor fills it from a native
 * record enumerator, and AddField appends one item at a time while ignoring null.
 */
namespace RENNELIX.FFConverter
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class TRecord
    {
        private List<TRecordField> _fields;

        public TRecord()
        {
            this._fields = new List<TRecordField>();
        }

        /// <summary>
        /// Reads the fields of a record the stack passes: FF type, size, name and the value in
        /// wire form. Null gives an empty record.
        /// </summary>
        internal unsafe TRecord(IBLRecordEnumerator* pEnum) : this()
        {
            uint count = 0;
            // A non-zero GetCount result counts as failure and leaves the record empty.
            if (pEnum != null && pEnum->GetCount(&count) == 0)
            {
                for (uint i = 0; i < count; i++)
                {
                    int ffType = 0;
                    uint size = 0;
                    sbyte* name = null;
                    byte* data = null;
                    // A field whose GetField call fails is skipped silently, so a field's list
                    // position can differ from its enumerator index. For example, if index 1 of 3
                    // fails, index 2 lands at position 1.
                    if (pEnum->GetField(i, &ffType, &size, &name, &data) == 0)
                    {
                        this.AddField(new TRecordField(ffType, size, new string(name), new TDataBuffer((System.IntPtr)data, size)));
                    }
                }
            }
        }

        public void AddField(TRecordField item)
        {
            if (item != null)
            {
                this._fields.Add(item);
            }
        }

        public List<TRecordField> Fields
        {
            get
            {
                // Returns the live list rather than a copy, so changes made through it change the
                // record.
                return this._fields;
            }
        }
    }
}
