/*
 * Holds a block of native memory and its byte length, and reads and writes typed values at byte
 * offsets in it, checking each access against that length. Every typed read takes one of two
 * paths. When the UnMarshalled flag is set, it casts the bytes at the offset directly. Otherwise
 * it hands that slice to an FFConverter.TFFUnMarshal, receives a new TDataBuffer, and repeats the
 * same read at offset 0 of it. Most typed writes store the value in native form first, then run
 * the given FFConverter.TFFMarshal over that slice and copy its output back over the same bytes
 * with WriteData. The block comes from Module1.@new and is handed to Module1.delete on Dispose or
 * finalization.
 */
using System;
using System.Runtime.InteropServices;


namespace RENNELIX
{
	/// <summary>
	/// Owns exactly one native block at a time: each instance, including every clone or slice made
	/// by Clone and ReadData, gets its own block through CreateBuffer, and releases it through the
	/// dispose pattern at the bottom of the class.
	/// </summary>
	public class TDataBuffer : IDisposable
	{
		/// <summary>
		/// Start of the native block; it stays IntPtr.Zero for a zero-size buffer and is set back
		/// to IntPtr.Zero once the block has been released.
		/// </summary>
		protected IntPtr _buffer = IntPtr.Zero;
        /// <summary>
        /// Byte count of the block, assigned only after CreateBuffer has obtained it; every bounds
        /// check compares index plus the value's width against this.
        /// </summary>
        protected uint _size = 0;
		/// <summary>
		/// Chooses the read path: true means the bytes are already in native form and are cast
		/// directly, false (the default for every new instance) sends reads through the
		/// unmarshaller. Write methods do not look at it.
		/// </summary>
		protected bool _unmarshalled = false;


		/// <summary>
		/// Copies size bytes from data into a new block of its own, so data must point to at least
		/// size readable bytes; the caller keeps ownership of data.
		/// </summary>
		public unsafe TDataBuffer (IntPtr data, uint size)
		{
			if( size < 0 )
			{
				throw new InvalidOperationException();
			}
			// CreateBuffer must run first so that _buffer and _size are valid before the copy
			// targets them.
			CreateBuffer( size );
            // A zero size leaves _buffer at IntPtr.Zero, so the copy is skipped rather than given
            // a null target.
            if (size != 0)
            {
                Module1.memcpy(_buffer.ToPointer(), data.ToPointer(), size);
            }

		}
		// This constructor may not fail (won't throw an exception), but
		// since it calls new, it may fail if out of memory, this exception
		// is not catched in this constructor
		public TDataBuffer (uint size)
		{
			if( size < 0 )
			{
				throw new InvalidOperationException();                      
			}
			// Only obtains the block; nothing is written into it here, so callers fill it before
			// reading typed values back.
			CreateBuffer( size );
		}
		/// <summary>
		/// Forwards to cpt, so both branches of Dispose(bool) end in the same release code.
		/// </summary>
		private void cps()
		{
			cpt();
		}
		/// <summary>
		/// Releases the block at most once: the IntPtr.Zero check turns a second call, from Dispose
		/// after a finalizer or from a repeated Dispose, into a no-op.
		/// </summary>
		private unsafe void cpt()
		{
			if( _buffer != IntPtr.Zero )
			{
				unsafe
				{
                    byte* byteXXBuffer = (byte*)_buffer.ToPointer();
					// The field is cleared before delete runs, so even if delete throws, a later
					// call will not hand the same pointer over again.
					_buffer = IntPtr.Zero;
                    Module1.delete((void*)byteXXBuffer);
				}
            }
		}
		// Properties
		public IntPtr Buffer { get { return _buffer; } }
		/// <summary>
		/// Byte length fixed when the buffer is created; the typed and raw accessors never change
		/// it.
		/// </summary>
		public uint Size { get { return _size; } }
		/// <summary>
		/// Marshalled as a one-byte value (U1) in interop; setting it true makes every typed read
		/// on this instance take the direct pointer-cast path.
		/// </summary>
		public bool UnMarshalled { [return: MarshalAs(UnmanagedType.U1)] get { return _unmarshalled; } [param: MarshalAs(UnmanagedType.U1)] set { _unmarshalled = value; } }
		// Functions
		public TDataBuffer Clone()
		{
			// Uses the copying constructor, so the clone owns a separate block with the same
			// bytes; for an empty buffer the pointer is IntPtr.Zero and the size 0, so nothing is
			// copied.
			TDataBuffer dataBuffer = new TDataBuffer( this._buffer, this._size );
			// Copying the flag keeps the clone's reads on the same path as the original's.
			dataBuffer.UnMarshalled = this.UnMarshalled;
			return dataBuffer;
		}

        // BOOLEAN

		[return: MarshalAs( UnmanagedType.U1 )]
		public unsafe bool ReadBoolean( FFConverter.TFFUnMarshal unmarshaller, uint index )
		{
            // The value needs one byte at index; with _size 4, index 3 passes and index 4 throws.
            if ((index + 1) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{
                // Any nonzero byte reads as true, so 0x01 and 0xFF both give true and only 0x00
                // gives false.
                if (*(byte*)((byte*)_buffer.ToPointer() + index) == 0)             // interpret anything diffrent from zero as TRUE
                {
                    return false;
                }
                else
                {
                    return true;
                }
				 
			}
            else
            {
                // The code handed to Unmarshal (1 here) is the same one WriteBoolean hands to
                // Marshal; the Read/Write pairs below share their codes the same way.
                int length = 1;
                // SetBuffer receives this buffer, the offset and the byte count of the value, and
                // Unmarshal then returns a new buffer holding the result.
                unmarshaller.SetBuffer(this, index, 1);
                TDataBuffer value = unmarshaller.Unmarshal(length, 0);
                // Reads again at offset 0 of the returned buffer; this ends only when that buffer
                // reports UnMarshalled true, otherwise it goes through the unmarshaller once more.
                return value.ReadBoolean(unmarshaller, 0);
            }
		}

        /// <summary>
        /// Stores true as 0xFF and false as 0x00 before marshalling, so the marshaller always sees
        /// one of those two bytes.
        /// </summary>
        public unsafe void WriteBoolean( FFConverter.TFFMarshal marshaller, uint index, [MarshalAs( UnmanagedType.U1 )] bool value )
		{
            TDataBuffer marshalledValue = null;
            if ((index + 1) > _size)
			{
				throw new InvalidOperationException();
			}

            int length = 1;
            if (value == true)
            {
                *(sbyte*)((byte*)_buffer.ToPointer() + index) = unchecked((sbyte)0xFF);
            }
            else
            {
                *(sbyte*)((byte*)_buffer.ToPointer() + index) = 0x00;
            };

            // Every marshalling write here runs Reset, then Marshal, then GetBuffer on the
            // marshaller it is given, in that order.
            marshaller.Reset();
            // Marshal receives the same code as ReadBoolean, this buffer, the value's width in
            // bytes (1) and its offset, so it works on the raw value just stored.
            marshaller.Marshal(length, this, 0x01, index);
            marshalledValue = marshaller.GetBuffer();

            // Copies the marshalled bytes over the same offset. WriteData throws if they run past
            // the end of the block; if GetBuffer returns null, nothing is copied and the raw value
            // stays.
            this.WriteData(index, marshalledValue);
        }

        // INTEGER_8

        public unsafe sbyte ReadInteger8(FFConverter.TFFUnMarshal unmarshaller, uint index)
		{
            if ((index + 1) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{                                                               
				return *(sbyte*)((byte*)_buffer.ToPointer() + index);               // No conversion of byte order necessary, do pointer cast
			    
            }
            else
            {
                // Code 2 is shared with WriteInteger8; the slice is one byte wide.
                int length = 2;
                unmarshaller.SetBuffer(this, index, 1);
                TDataBuffer value = unmarshaller.Unmarshal(length, 0);
                return value.ReadInteger8(unmarshaller, 0);
            }
		}

        public unsafe void WriteInteger8( FFConverter.TFFMarshal marshaller, uint index, sbyte value )
		{
            TDataBuffer marshalledValue = null;
            if ((index + 1) > _size)
			{
				throw new InvalidOperationException();
			}

            // The value is stored as a signed byte; the marshalled result then replaces it at the
            // same offset.
            int length = 2;
            *(sbyte*)((byte*)_buffer.ToPointer() + index) = value;

            marshaller.Reset();
            marshaller.Marshal(length, this, 0x01, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }

        // INTEGER_16

        public unsafe Int16 ReadInteger16(FFConverter.TFFUnMarshal unmarshaller, uint index)
		{
            // Needs two bytes: with _size 10, index 8 passes and index 9 throws.
            if ((index + 2) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{                                                               
				unsafe
				{
					// The direct path uses the machine's own byte order and does not require index
					// to be aligned to 2.
					return *(Int16*)((byte*)_buffer.ToPointer() + index);           // No conversion of byte order necessary, do pointer cast
                }
			}
            else
            {
                // Code 3 is shared with WriteInteger16, and the slice handed to SetBuffer is two
                // bytes wide.
                int length = 3;
                unmarshaller.SetBuffer(this, index, 2);
                TDataBuffer value = unmarshaller.Unmarshal(length, 0);
                return value.ReadInteger16(unmarshaller, 0);
            }
		}

        public unsafe void WriteInteger16(FFConverter.TFFMarshal marshaller, uint index, Int16 value )
		{
            TDataBuffer marshalledValue = null;
            if ((index + 2) > _size)
			{
				throw new InvalidOperationException();
			}

            int length = 3;
            *(Int16*)((byte*)_buffer.ToPointer() + index) = value;

            marshaller.Reset();
            // Width 0x02 tells Marshal how many bytes at index hold the value.
            marshaller.Marshal(length, this, 0x02, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }

        // INTEGER_32

        public unsafe Int32 ReadInteger32(FFConverter.TFFUnMarshal unmarshaller, uint index)
		{
            if ((index + 4) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{                                                               
            	return *(Int32*)((byte*)_buffer.ToPointer() + index);              // No conversion of byte order necessary, do pointer cast
            }
            else
            {
                // Code 4 is shared with WriteInteger32, with a four-byte slice.
                int length = 4;
                unmarshaller.SetBuffer(this, index, 4);
                TDataBuffer value = unmarshaller.Unmarshal(length, 0);
                return value.ReadInteger32(unmarshaller, 0);
            }
		}

        public unsafe void WriteInteger32(FFConverter.TFFMarshal marshaller, uint index, Int32 value )
		{
            TDataBuffer marshalledValue = null;
            if ((index + 4) > _size)
			{
				throw new InvalidOperationException();
			}

            int length = 4;
            *(Int32*)((byte*)_buffer.ToPointer() + index) = value;

            marshaller.Reset();
            // Marshals the four bytes just stored at index under code 4.
            marshaller.Marshal(length, this, 0x04, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }

        // UNSIGNED_8

        public unsafe byte ReadUnsigned8(FFConverter.TFFUnMarshal unmarshaller, uint index)
		{
            if ((index + 1) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{                                                                
				return *(byte*)((byte*)_buffer.ToPointer() + index);                // No conversion of byte order necessary, do pointer cast
            }
            else
            {
                // Code 5 is shared with WriteUnsigned8.
                int length = 5;
                unmarshaller.SetBuffer(this, index, 1);
                TDataBuffer value = unmarshaller.Unmarshal(length, 0);
                return value.ReadUnsigned8(unmarshaller, 0);
            }
		}

        public unsafe void WriteUnsigned8(FFConverter.TFFMarshal marshaller, uint index, byte value )
		{
            TDataBuffer marshalledValue = null;
            if ((index + 1) > _size)
			{
				throw new InvalidOperationException();
			}

            int length = 5;
            *(byte*)((byte*)_buffer.ToPointer() + index) = value;

            marshaller.Reset();
            // One byte marshalled under code 5; the stored byte is the unsigned value as given.
            marshaller.Marshal(length, this, 0x01, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }

        // UNSIGNED_16

        public unsafe UInt16 ReadUnsigned16(FFConverter.TFFUnMarshal unmarshaller, uint index)
		{
            if ((index + 2) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{                                                               
            	return *(UInt16*)((byte*)_buffer.ToPointer() + index);              // No conversion of byte order necessary, do pointer cast
            }
            else
            {
                // Code 6 is shared with WriteUnsigned16, with a two-byte slice.
                int length = 6;
                unmarshaller.SetBuffer(this, index, 2);
                TDataBuffer value = unmarshaller.Unmarshal(length, 0);
                return value.ReadUnsigned16(unmarshaller, 0);
            }
		}

        public unsafe void WriteUnsigned16(FFConverter.TFFMarshal marshaller, uint index, UInt16 value )
		{
            TDataBuffer marshalledValue = null;
            if ((index + 2) > _size)
			{
				throw new InvalidOperationException();
			}

            int length = 6;
            *(UInt16*)((byte*)_buffer.ToPointer() + index) = value;

            marshaller.Reset();
            // Two bytes marshalled under code 6.
            marshaller.Marshal(length, this, 0x02, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }

        // UNSIGNED_32

        public unsafe UInt32 ReadUnsigned32(FFConverter.TFFUnMarshal unmarshaller, uint index)
		{
            if ((index + 4) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{                                                               
            	// Reads the four bytes as Int32 and reinterprets the bits, so a pattern that is -1
            	// as Int32 comes back as 4294967295.
            	return (UInt32)(*(Int32*)((byte*)_buffer.ToPointer() + index));      // No conversion of byte order necessary, do pointer cast
            }
            else
            {
                // Code 7 is shared with WriteUnsigned32.
                int length = 7;
                unmarshaller.SetBuffer(this, index, 4);
                TDataBuffer value = unmarshaller.Unmarshal(length, 0);
                return value.ReadUnsigned32(unmarshaller, 0);
            }
		}

        public unsafe void WriteUnsigned32(FFConverter.TFFMarshal marshaller, uint index, UInt32 value )
		{
            TDataBuffer marshalledValue = null;
            if ((index + 4) > _size)
			{
				throw new InvalidOperationException();
			}

            int length = 7;
            *(Int32*)((byte*)_buffer.ToPointer() + index) = (Int32)value;

            marshaller.Reset();
            marshaller.Marshal(length, this, 0x04, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }
        
        // FLOATING_POINT

        public unsafe float ReadFloatingPoint(FFConverter.TFFUnMarshal unmarshaller, uint index)
		{
            if ((index + 4) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{                                                               
            	return *(float*)((byte*)_buffer.ToPointer() + index);               // No conversion of byte order necessary, do pointer cast
            } 
            else
            {
                // Code 8 is shared with WriteFloatingPoint, with a four-byte slice.
                int length = 8;
                unmarshaller.SetBuffer(this, index, 4); 
                TDataBuffer value = unmarshaller.Unmarshal(length, 0);           // 2nd argument determines the length of the value field (unused in this case)
                return value.ReadFloatingPoint(unmarshaller, 0);
            }
		}

        public unsafe void WriteFloatingPoint(FFConverter.TFFMarshal marshaller, uint index, float value )
		{

            TDataBuffer marshalledValue = null;
            if ((index + 4) > _size)
			{
				throw new InvalidOperationException();
			}

            // The float's four bytes are stored in native form and then marshalled under code 8.
            int length = 8;
            *(float*)((byte*)_buffer.ToPointer() + index) = value;

            marshaller.Reset();
            marshaller.Marshal(length, this, 0x04, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }

        // VISIBLE_STRING

        public unsafe string ReadVisibleString(FFConverter.TFFUnMarshal unmarshaller, uint index, uint length)
		{
           	string CSTRING = null;
            // Exactly length bytes must lie inside the block starting at index; length 0 passes at
            // any index up to _size.
            if ((index + length) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{
                // Decodes exactly length bytes starting at index into a new string; the result
                // does not depend on a terminator after them.
                CSTRING = new string((sbyte*)((byte*)_buffer.ToPointer() + index), 0, (int)length);
                return CSTRING;
			}
            else
            {
                int verified_length = 9;
                // Passes length + 1 both as the slice length and as Unmarshal's second argument,
                // then reads length characters from offset 0 of the result.
                unmarshaller.SetBuffer(this, index, length + 1);
                TDataBuffer value = unmarshaller.Unmarshal(verified_length, length + 1);
                return value.ReadVisibleString(unmarshaller, 0, length); 
            }
		}

        /// <summary>
        /// Copies characters straight into the block and does not run the marshaller; each
        /// character takes one byte.
        /// </summary>
        public unsafe void WriteVisibleString(FFConverter.TFFMarshal marshaller, uint index, string value)
        {
            int CSTRING_length = 0;

            // A null string is treated as empty: the check then needs zero bytes and nothing is
            // written.
            if (value == null)
            {
                CSTRING_length = 0;
            }
            else
            {
                CSTRING_length = value.Length;
            };

            // The check counts characters (string.Length), matching the one byte written per
            // character.
            if ((index + CSTRING_length) > _size)
            {
                throw new InvalidOperationException();
            }

            // Only the low 8 bits of each character are kept: U+00E9 is stored as 0xE9, and U+0100
            // is stored as 0x00.
            for (int i = 0; i < CSTRING_length; ++i)
            {
                *(sbyte*)((byte*)_buffer.ToPointer() + index + i) = unchecked((sbyte)value[i]);  // lower 8 bit of 16 bit char!
            }
        }
		// OCTET_STRING
        public unsafe byte[] ReadOctetString(FFConverter.TFFUnMarshal unmarshaller, uint index, uint length)
		{
            // Copies length bytes raw from index, whatever UnMarshalled says; length 0 gives an
            // empty array.
            uint i;
            //copy memory to bytearray
            byte[] ByteArray = null;
            // The check covers all length bytes before the array is allocated, so an out-of-range
            // request throws without copying anything.
            if ((index + length) > _size)
			{
				throw new InvalidOperationException();
			}
            ByteArray = new byte[length];
            for (i = 0; i < length; ++i)
            {
                //wird terminiert durch length
                ByteArray[i] = *(byte*)((byte*)_buffer.ToPointer() + index + i);
            }
            return ByteArray; // No conversion of byte order necessary, do pointer cast
        }

		// return a copy of a piece of the data buffer. no conversion is done (no marshalling)
		public unsafe byte[] ReadByteArray(uint index, uint length)
		{
            uint bufpos = 0;
            //copy memory to bytearray
            byte[] ByteArray = null;
            if ((index + length) > _size)
			{
				throw new InvalidOperationException();
			}
            ByteArray = new byte[length];
            for (bufpos = 0; bufpos < length; ++bufpos)
            {
                //wird terminiert durch length
                ByteArray[bufpos] = *(byte*)((byte*)_buffer.ToPointer() + index + bufpos);
            }
            return ByteArray;             // No conversion of byte order necessary, do pointer cast
		}

        /// <summary>
        /// Copies the first length entries of value into the block; value must hold at least length
        /// entries, or indexing it throws partway through the copy.
        /// </summary>
        public unsafe void WriteOctetString(FFConverter.TFFMarshal marshaller, uint index, byte[] value, uint length)
        {
            uint i;

            TDataBuffer marshalledValue = null;
            if ((index + length) > _size)
            {
                throw new InvalidOperationException();
            }
            // Code 10 is passed to Marshal together with the caller's length as the byte width.
            int verified_length = 10;
            for (i = 0; i < length; ++i)
            {
                *(byte*)((byte*)_buffer.ToPointer() + index + i) = value[i];
            }

            // With a null marshaller the raw bytes are left as copied and no marshal step runs.
            if (marshaller != null)
            {
            marshaller.Reset();
            marshaller.Marshal(verified_length, this, length, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
            }
        }

		// write byte address of byte array into data buffer (helper)
		public unsafe void WriteByteArray(uint index, byte[] value)
		{
            uint i;

            uint length = (uint)value.GetLength(0);
            if ((index + length) > _size)
			{
				throw new InvalidOperationException();
			}

			for( i = 0; i < length; ++i )
			{
				*(byte*)((byte*)_buffer.ToPointer() + index + i) = value[i];
			}

		}

		// BITSTRING_8

		public unsafe byte ReadBitString8(FFConverter.TFFUnMarshal unmarshaller, uint index )
		{
            if ((index + 1) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{                                                               
				return *(byte*)((byte*)_buffer.ToPointer() + index);                // No conversion of byte order necessary, do pointer cast
			}
            else
            {
                // All three bit-string sizes share code 14 and pass their width (1 here) as
                // Unmarshal's second argument, unlike the integer reads, which pass 0.
                int length = 14;
                unmarshaller.SetBuffer(this, index, 1);
                TDataBuffer value = unmarshaller.Unmarshal(length, 1);
                return value.ReadBitString8(unmarshaller, 0);
            }
		}

        public unsafe void WriteBitString8(FFConverter.TFFMarshal marshaller, uint index, byte value )
		{
            TDataBuffer marshalledValue = null;
            if ((index + 1) > _size)
			{
				throw new InvalidOperationException();
			}

            // Code 14 with width 0x01 matches ReadBitString8.
            int length = 14;
            *(byte*)((byte*)_buffer.ToPointer() + index) = value;
            
            marshaller.Reset();
            marshaller.Marshal(length, this, 0x01, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }


        // BITSTRING_16

        public unsafe UInt16 ReadBitString16(FFConverter.TFFUnMarshal unmarshaller, uint index )
		{
            if ((index + 2) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{                                                               
				return *(UInt16*)((byte*)_buffer.ToPointer() + index);                // No conversion of byte order necessary, do pointer cast
			}
            else
            {
                // Code 14 again, with width 2 both for the slice and for Unmarshal's second
                // argument.
                int length = 14;
                unmarshaller.SetBuffer(this, index, 2);
                TDataBuffer value = unmarshaller.Unmarshal(length, 2);
                return value.ReadBitString16(unmarshaller, 0);
            }
		}

        public unsafe void WriteBitString16(FFConverter.TFFMarshal marshaller, uint index, UInt16 value )
		{
            TDataBuffer marshalledValue = null;
            if ((index + 2) > _size)
			{
				throw new InvalidOperationException();
			}

            // Two bytes marshalled under code 14.
            int length = 14;
            *(UInt16*)((byte*)_buffer.ToPointer() + index) = value;

            marshaller.Reset();
            marshaller.Marshal(length, this, 0x02, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }


        // BITSTRING_32

        public unsafe UInt32 ReadBitString32(FFConverter.TFFUnMarshal unmarshaller, uint index )
		{
            if ((index + 4) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == true )
			{                                                               
           		// The Int32 bits are reinterpreted as UInt32, the same as in ReadUnsigned32.
           		return (UInt32)(*(Int32*)((byte*)_buffer.ToPointer() + index));       // No conversion of byte order necessary, do pointer cast
            }
            else
            {
                // Code 14 with width 4 for both the slice and Unmarshal.
                int length = 14;
                unmarshaller.SetBuffer(this, index, 4);
                TDataBuffer value = unmarshaller.Unmarshal(length, 4);
                return value.ReadBitString32(unmarshaller, 0);
            }
		}

        public unsafe void WriteBitString32(FFConverter.TFFMarshal marshaller, uint index, UInt32 value )
		{
            TDataBuffer marshalledValue = null;
            if ((index + 4) > _size)
			{
				throw new InvalidOperationException();
			}

            int length = 14;
            *(Int32*)((byte*)_buffer.ToPointer() + index) = (Int32)value;

            marshaller.Reset();
            marshaller.Marshal(length, this, 0x04, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }

        // DATE

        public unsafe FFConverter.TDate ReadDate(FFConverter.TFFUnMarshal unmarshaller, uint index )
		{
            byte days, dayofweek;
            bool CTRUE = true;
            FFConverter.TDate date = null;
            date = null;

            TDataBuffer value = null;
            FFConverter.TDate result;
            UInt16 unMilliSeconds;
            unMilliSeconds = 0;
            byte Minutes, Hours, Months, Years;
            Months = 0;
            Hours = 0;
            Minutes = 0;
            Years = 0;
            days = 0;
            dayofweek = 0;

            // The bounds check uses TDate.GetSize(), while the reads below touch offsets 0 through
            // 6 from index.
            UInt16 size = FFConverter.TDate.GetSize();
            if ((index + size) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == CTRUE )
			{
                unMilliSeconds = *(UInt16*)((byte*)_buffer.ToPointer() + index);
                Minutes = *(byte*)((byte*)_buffer.ToPointer() + index + 2);
                Hours = *(byte*)((byte*)_buffer.ToPointer() + index + 3);
                // The top bit of the hours byte is dropped on read; WriteDate stores Hours as
                // given.
                Hours &= 0x7F;
                days = *(byte*)((byte*)_buffer.ToPointer() + index + 4);
                // The low five bits hold the day; for byte 0x65 this gives 0x05, so day 5.
                days &= 0x1F
;
                dayofweek = *(byte*)((byte*)_buffer.ToPointer() + index + 4);
                // The top three bits hold the day of week: 0x65 & 0xE0 = 0x60, and shifting right
                // by 5 gives 3.
                dayofweek &= 0xE0;
                dayofweek >>= 5;
                Months = *(byte*)((byte*)_buffer.ToPointer() + index + 5);
                Years = *(byte*)((byte*)_buffer.ToPointer() + index + 6);
                date = new FFConverter.TDate(unMilliSeconds, Minutes, Hours, days, Months, Years, dayofweek);
                result = date;
            }
            else
            {
                // Code 11 is shared with WriteDate, and the date's full size is passed both as the
                // slice length and as Unmarshal's second argument.
                int length = 11;
                unmarshaller.SetBuffer(this, index, size);
                value = unmarshaller.Unmarshal(length, size);
                date = value.ReadDate(unmarshaller, 0);
                result = date;
            }
            return result;
		}

        public unsafe void WriteDate(FFConverter.TFFMarshal marshaller, uint index, FFConverter.TDate value )
		{
            byte days;
            TDataBuffer marshalledValue = null;
            UInt16 size = FFConverter.TDate.GetSize();
            if ((index + size) > _size)
			{
				throw new InvalidOperationException();
			}

            int length = 11;
            *(UInt16*)((byte*)_buffer.ToPointer() + index) = value.unMilliSeconds;
            *(byte*)((byte*)_buffer.ToPointer() + index + 2) = value.Minutes;
            *(byte*)((byte*)_buffer.ToPointer() + index + 3) = value.Hours;
            // Packs the day of week into the top three bits: DayOfWeek 3 becomes 0x60, and OR-ing
            // Days 5 gives 0x65, which ReadDate splits back into 3 and 5.
            days = value.DayOfWeek;
            days <<= 5;
            // Days is OR-ed without a mask, so a value above 31 sets bits in the day-of-week
            // field, and a DayOfWeek above 7 loses its high bits in the shift.
            days |= value.Days;
            *(byte*)((byte*)_buffer.ToPointer() + index + 4) = days;
            *(byte*)((byte*)_buffer.ToPointer() + index + 5) = value.Months;
            *(byte*)((byte*)_buffer.ToPointer() + index + 6) = value.Years;

            marshaller.Reset();
            // The whole date, GetSize() bytes from index, is marshalled under code 11.
            marshaller.Marshal(length, this, size, index);
            marshalledValue = marshaller.GetBuffer();
    
            this.WriteData(index, marshalledValue);
        }

        // TIME_OF_DAY
        public unsafe FFConverter.TTimeOfDay ReadTimeOfDay(FFConverter.TFFUnMarshal unmarshaller, uint index )
		{
            bool CTRUE = true;
            TDataBuffer buffer = null;
            buffer = null;
            FFConverter.TTimeOfDay TimeOfDay = null;
            FFConverter.TTimeOfDay result;
            UInt32 milliSeconds;
            milliSeconds = 0;
            UInt16 timeOfDayDays;
            timeOfDayDays = 0;

            // TIME_OF_DAY puts milliseconds as 32 bits at offset 0 and days as UInt16 at offset 4.
            UInt16 CTIME_OF_DAY_LENGTH = FFConverter.TTimeOfDay.GetSize();
            if ((index + CTIME_OF_DAY_LENGTH) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == CTRUE )
			{
                // The Int32 at offset 0 is reinterpreted as milliseconds, so its bit pattern is
                // kept.
                milliSeconds = (uint)*(Int32*)((byte*)_buffer.ToPointer() + index);
                timeOfDayDays = *(UInt16*)((byte*)_buffer.ToPointer() + index + 4);
                TimeOfDay = new FFConverter.TTimeOfDay(milliSeconds, timeOfDayDays);
                result = TimeOfDay;
            }
            else
            {
                // Code 12 is shared with WriteTimeOfDay, and TTimeOfDay.GetSize() is used as both
                // the slice length and the second argument.
                int length = 12;
                unmarshaller.SetBuffer(this, index, CTIME_OF_DAY_LENGTH);
                buffer = unmarshaller.Unmarshal(length, CTIME_OF_DAY_LENGTH);
                TimeOfDay = buffer.ReadTimeOfDay(unmarshaller, 0);
                result = TimeOfDay;
            }
            return result;
		}

        public unsafe void WriteTimeOfDay(FFConverter.TFFMarshal marshaller, uint index, FFConverter.TTimeOfDay value )
		{
            TDataBuffer marshalledValue = null;
            UInt16 CTIME_OF_DAY_LENGTH = FFConverter.TTimeOfDay.GetSize();
            if ((index + CTIME_OF_DAY_LENGTH) > _size)
			{
				throw new InvalidOperationException();
			}

            int length = 12;
            *(Int32*)((byte*)_buffer.ToPointer() + index) = (int)value.ulMilliSeconds;
            *(UInt16*)((byte*)_buffer.ToPointer() + index + 4) = value.unDays;

            marshaller.Reset();
            // Marshals the whole six-byte-layout value under code 12.
            marshaller.Marshal(length, this, CTIME_OF_DAY_LENGTH, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }

        // TIME_DIFFERENCE

        public unsafe FFConverter.TTimeOfDay ReadTimeDifference(FFConverter.TFFUnMarshal unmarshaller, uint index )
		{
            bool CTRUE = true;
            FFConverter.TTimeOfDay result;
            FFConverter.TTimeOfDay TimeOfDay;
            TimeOfDay = null;
            TDataBuffer buffer = null;
            buffer = null;
            UInt16 CTIME_DIFFERENCE_LENGTH = FFConverter.TTimeOfDay.GetSize();
            UInt32 milliSeconds;
            milliSeconds = 0;
            UInt16 timeOfDayDays;
            timeOfDayDays = 0;

            if ((index + CTIME_DIFFERENCE_LENGTH) > _size)
			{
				throw new InvalidOperationException();
			}
			if( _unmarshalled == CTRUE )
			{
                milliSeconds = (uint)*(Int32*)((byte*)_buffer.ToPointer() + index);           // convert Int32 into TTimeOfDay
                timeOfDayDays = *(UInt16*)((byte*)_buffer.ToPointer() + index + 4);
                TimeOfDay = new FFConverter.TTimeOfDay(milliSeconds, timeOfDayDays);
                return TimeOfDay;
			}
            else
            {
                // Code 13 is shared with WriteTimeDifference.
                int length = 13;
                unmarshaller.SetBuffer(this, index, CTIME_DIFFERENCE_LENGTH);
                buffer = unmarshaller.Unmarshal(length, CTIME_DIFFERENCE_LENGTH);
                // The unmarshalled buffer is decoded with ReadTimeOfDay, which reads the same
                // layout as the direct branch above.
                result = buffer.ReadTimeOfDay(unmarshaller, 0);
                return result;
            }
		}

        public unsafe void WriteTimeDifference(FFConverter.TFFMarshal marshaller, uint index, FFConverter.TTimeOfDay value )
		{
            TDataBuffer marshalledValue = null;
            UInt16 CTIME_DIFFERENCE_LENGTH = FFConverter.TTimeOfDay.GetSize();
            if ((index + CTIME_DIFFERENCE_LENGTH) > _size)
			{
				throw new InvalidOperationException();
			}

            // Stores the same layout as WriteTimeOfDay, then marshals it under code 13 instead of
            // 12.
            int length = 13;
            *(Int32*)((byte*)_buffer.ToPointer() + index) = (int)value.ulMilliSeconds;
            *(UInt16*)((byte*)_buffer.ToPointer() + index + 4) = value.unDays;

            marshaller.Reset();
            marshaller.Marshal(length, this, CTIME_DIFFERENCE_LENGTH, index);
            marshalledValue = marshaller.GetBuffer();

            this.WriteData(index, marshalledValue);
        }

        // TIME_VALUE

        public unsafe UInt64 ReadTimeValue(FFConverter.TFFUnMarshal unmarshaller, uint index )
		{
            UInt64 result;
            // Needs eight bytes: with _size 16, index 8 passes and index 9 throws.
            if ((index + 8) > _size)
			{
				throw new InvalidOperationException();
			}
            if (_unmarshalled == true)
			{
                // The Int64 bits are reinterpreted as UInt64, so no value is changed.
                result = (UInt64)(*(Int64*)((byte*)_buffer.ToPointer() + index));
                return result;               // No conversion of byte order necessary, do pointer cast
			}

            // Reached only when UnMarshalled is false; it uses code 21, an eight-byte slice and 0
            // as Unmarshal's second argument.
            int length = 21;
            unmarshaller.SetBuffer(this, index, 8);
            TDataBuffer value = unmarshaller.Unmarshal(length, 0);
            result = value.ReadTimeValue(unmarshaller, 0);  
            return result;
		}

        public unsafe void WriteTimeValue(FFConverter.TFFMarshal marshaller, uint index, UInt64 value )
		{
            int clength = 21;
            TDataBuffer marshalledValue = null;
            UInt32 CTIME_VALUE_LENGTH = 8;

            if ((index + CTIME_VALUE_LENGTH) > _size)
			{
				throw new InvalidOperationException();
			}
			*(Int64*)((byte*)_buffer.ToPointer() + index) = (Int64) value;
            marshaller.Reset();
            // Marshals the eight bytes under code 21, the same code ReadTimeValue uses.
            marshaller.Marshal(clength, this, CTIME_VALUE_LENGTH, index);
            marshalledValue = marshaller.GetBuffer();
            this.WriteData(index, marshalledValue);                     // Copy the marshalled value to the real buffer
		}

		// Helper Functions

		public unsafe byte ReadByte( uint index )
		{
			if( index + 1 > _size )
			{
				throw new InvalidOperationException();
			}
            // Returns the byte as stored, so after a typed write it is the marshalled byte rather
            // than the raw value.
            return *(byte*)((byte*)_buffer.ToPointer() + index);
		}

		public unsafe void WriteByte( uint index, byte value )
		{
			if( index + 1 > _size )
			{
				throw new InvalidOperationException();
			}
            *(byte*)((byte*)_buffer.ToPointer() + index) = value;
		}
		
		// read data from buffer, returns a new legal instance
        public unsafe TDataBuffer ReadData(uint index, uint length)
        {
            IntPtr dataPointer;
            dataPointer = (IntPtr)0;
            if ((index + length) > _size)
            {
                throw new InvalidOperationException();
            }
            // Computes the source address by offsetting the block pointer by index bytes; no data
            // moves until the constructor copies it.
            dataPointer = (IntPtr)((byte*)_buffer.ToPointer() + index);
            return new TDataBuffer(dataPointer, length);
        }

		// write data to a certain position in the buffer
		public unsafe void WriteData( uint index, TDataBuffer value )
		{
            uint valuelength;
            // A null value counts as zero bytes: the check then only needs index not past _size,
            // and nothing is copied.
            if (value == null)
            {
                valuelength = 0;
            }
            else
            {
                valuelength = value.Size;
            }

            // All of value's bytes must fit between index and the end; with _size 8, a 4-byte
            // value fits at index 4 but throws at index 5.
            if ((index + valuelength) > _size)
			{
				throw new InvalidOperationException();
			}
			if (value != null)
			{
				IntPtr pBuf = value.Buffer;
                Module1.memcpy((void*)((byte*)_buffer.ToPointer() + index), pBuf.ToPointer(), valuelength);
			}
		}

		// Misc
		protected unsafe void CreateBuffer( uint size )
		{
			try
			{			
				if(size == 0)
				{
					_buffer = IntPtr.Zero;
				}
				else
				{
                    _buffer = (IntPtr)Module1.@new(size);
				}
			}
			catch(Exception)
			{
				throw;
			}																// allocated successfully, update size
            // _size is assigned only after the block has been obtained, so if Module1.@new throws,
            // _size keeps its previous value.
            _size = size;
		}

        /// <summary>
        /// Copies size bytes in reverse order: source bytes A, B, C land in target as C, B, A. Size
        /// 0 copies nothing.
        /// </summary>
        private static unsafe void CopyBytesReverse( byte* source, byte* target, uint size )
		{
			// The target pointer starts one past the last byte and moves backwards as source moves
			// forwards.
			target += size;
			while( size-- > 0 )
			{
                target--;
                *(target) = *(source);
                source++;
			}
		}


		// DisposePattern: Destructor deletes unmanaged resources; Dispose(bool explicit)
		// does the work. The boolean flag should be considered as a flag meaning:
		// "called from user"(true) or "called from runtime"(false)
		~TDataBuffer()
		{
			// The finalizer path passes false and releases the native block directly through cpt.
			Dispose(false);
		}

        /// <summary>
        /// Both branches release the same native block; true, used by Dispose(), goes through cps,
        /// while false, used by the finalizer, calls cpt directly.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool explicitDisposing)
		{
			if (explicitDisposing)
			{
				cps();																// exception secure deletion using cps (canonical pointer semantics)
			}
			else
			{
				cpt();
			}
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after the explicit release keeps the finalizer from running
            // Dispose(false) later; cpt's IntPtr.Zero check would make that call a no-op anyway.
            System.GC.SuppressFinalize(this);
        }
            

		}
}
