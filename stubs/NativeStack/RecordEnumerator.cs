// Stands in for the native fieldbus stack: the fields of an FF record it hands to a callback (behind
// IBLRecordEnumerator). It holds the fields it was given.

using System.Collections.Generic;

namespace RENNELIX
{
    /// <summary>
    /// The fields of an FF record: FF type, size, name and the value in wire form. Names and values
    /// are native copies that live as long as the enumerator.
    /// </summary>
    internal unsafe class RecordEnumerator : StandInObject
    {
        private struct Field
        {
            internal int FFType;
            internal uint Size;
            internal sbyte* Name;
            internal byte* Data;
        }

        private readonly List<Field> _fields = new List<Field>();

        /// <summary>
        /// Adds a field; data holds its value in wire form.
        /// </summary>
        internal RecordEnumerator Add(int ffType, string name, byte[] data)
        {
            var field = new Field { FFType = ffType, Size = (uint)data.Length, Name = Module1.NewString(name) };
            field.Data = (byte*)Module1.@new((nuint)data.Length);
            for (var i = 0; i < data.Length; i++)
            {
                field.Data[i] = data[i];
            }
            _fields.Add(field);
            return this;
        }

        internal uint GetCount(uint* pulCount)
        {
            return Copy((uint)_fields.Count, pulCount);
        }

        internal uint GetField(uint ulIndex, int* piFFType, uint* pulSize, sbyte** ppszName, byte** ppData)
        {
            if (piFFType == null || pulSize == null || ppszName == null || ppData == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            if (ulIndex >= _fields.Count)
            {
                return (uint)TAPIError.InvalidArgument;
            }
            var field = _fields[(int)ulIndex];
            *piFFType = field.FFType;
            *pulSize = field.Size;
            *ppszName = field.Name;
            *ppData = field.Data;
            return (uint)TAPIError.Success;
        }

        protected override void Destroy()
        {
            foreach (var field in _fields)
            {
                Module1.delete(field.Name);
                Module1.delete(field.Data);
            }
            _fields.Clear();
        }
    }
}
