/*
 * Writes FF typed values into a TDataBuffer at fixed offsets through the converter's Marshal side.
 * It checks the raw bytes for big-endian order and reads them back through UnMarshal. Further
 * tests cover bound checks that throw InvalidOperationException, refusal of an unknown type code,
 * field-wise equality of TDate and TTimeOfDay, field order in TRecord and the ISO 646 string
 * check.
 */
using System;
using RENNELIX;
using RENNELIX.FFConverter;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// FF data conversion through a TFFConverter, as a caller uses it: values written into a
    /// TDataBuffer go to the wire form (big-endian) and come back through the unmarshaller.
    /// </summary>
    public class FFConversionTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test and calls Dispose after it, so each
        /// test gets its own converter.
        /// </summary>
        private readonly TFFConverter _converter = new TFFConverter();

        public void Dispose()
        {
            _converter.Dispose();
        }

        [Fact]
        public void IntegersRoundTripAndLieBigEndianOnTheWire()
        {
            // The seven values fill the 15 bytes exactly: 1 byte at 0, 2 at 1, 4 at 3, 1 at 7, 2
            // at 8, 4 at 10 and the boolean at 14.
            var buffer = new TDataBuffer(15);
            buffer.WriteInteger8(_converter.Marshal, 0, -5);
            buffer.WriteInteger16(_converter.Marshal, 1, -2);
            buffer.WriteInteger32(_converter.Marshal, 3, 0x01020304);
            buffer.WriteUnsigned8(_converter.Marshal, 7, 200);
            buffer.WriteUnsigned16(_converter.Marshal, 8, 0xABCD);
            buffer.WriteUnsigned32(_converter.Marshal, 10, 0xDEADBEEF);
            buffer.WriteBoolean(_converter.Marshal, 14, true);

            // 0x01020304 appears most significant byte first.
            Assert.Equal(new byte[] { 0x01, 0x02, 0x03, 0x04 }, buffer.ReadByteArray(3, 4));
            Assert.Equal(new byte[] { 0xAB, 0xCD }, buffer.ReadByteArray(8, 2));
            // A true boolean is written as 0xFF.
            Assert.Equal(0xFF, buffer.ReadByte(14));
            Assert.Equal(-5, buffer.ReadInteger8(_converter.UnMarshal, 0));
            Assert.Equal(-2, buffer.ReadInteger16(_converter.UnMarshal, 1));
            Assert.Equal(0x01020304, buffer.ReadInteger32(_converter.UnMarshal, 3));
            Assert.Equal(200, buffer.ReadUnsigned8(_converter.UnMarshal, 7));
            Assert.Equal(0xABCD, buffer.ReadUnsigned16(_converter.UnMarshal, 8));
            Assert.Equal(0xDEADBEEF, buffer.ReadUnsigned32(_converter.UnMarshal, 10));
            Assert.True(buffer.ReadBoolean(_converter.UnMarshal, 14));
        }

        [Fact]
        public void FloatingPointAndTimeValueRoundTrip()
        {
            var buffer = new TDataBuffer(12);
            buffer.WriteFloatingPoint(_converter.Marshal, 0, 1.5f);
            buffer.WriteTimeValue(_converter.Marshal, 4, 0x0102030405060708UL);

            // 1.5 as an IEEE 754 single is 0x3FC00000, laid out most significant byte first.
            Assert.Equal(new byte[] { 0x3F, 0xC0, 0x00, 0x00 }, buffer.ReadByteArray(0, 4));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, buffer.ReadByteArray(4, 8));
            Assert.Equal(1.5f, buffer.ReadFloatingPoint(_converter.UnMarshal, 0));
            Assert.Equal(0x0102030405060708UL, buffer.ReadTimeValue(_converter.UnMarshal, 4));
        }

        [Fact]
        public void StringsOctetsAndBitStringsRoundTrip()
        {
            // The string takes bytes 0 to 3 and the octets 4 to 6, then the bit strings start at
            // 7, 8 and 10; bytes 14 and 15 stay unused.
            var buffer = new TDataBuffer(16);
            buffer.WriteVisibleString(_converter.Marshal, 0, "TAG1");
            buffer.WriteOctetString(_converter.Marshal, 4, new byte[] { 9, 8, 7 }, 3);
            buffer.WriteBitString8(_converter.Marshal, 7, 0x81);
            buffer.WriteBitString16(_converter.Marshal, 8, 0x8001);
            buffer.WriteBitString32(_converter.Marshal, 10, 0x80000001);

            // A visible string is read back with an explicit length, here 4.
            Assert.Equal("TAG1", buffer.ReadVisibleString(_converter.UnMarshal, 0, 4));
            Assert.Equal(new byte[] { 9, 8, 7 }, buffer.ReadOctetString(_converter.UnMarshal, 4, 3));
            Assert.Equal(0x81, buffer.ReadBitString8(_converter.UnMarshal, 7));
            Assert.Equal(0x8001, buffer.ReadBitString16(_converter.UnMarshal, 8));
            Assert.Equal(0x80000001u, buffer.ReadBitString32(_converter.UnMarshal, 10));
        }

        [Fact]
        public void DateAndTimesRoundTrip()
        {
            // The date takes 7 bytes at 0, the time of day 6 at 7 and the time difference 6 at 13,
            // which is 19 in all.
            var buffer = new TDataBuffer(19);
            buffer.WriteDate(_converter.Marshal, 0, new TDate(12345, 30, 14, 15, 6, 24, 3));
            buffer.WriteTimeOfDay(_converter.Marshal, 7, new TTimeOfDay(3600000, 14000));
            buffer.WriteTimeDifference(_converter.Marshal, 13, new TTimeOfDay(1000, 2));

            // The date's first field, 12345 milliseconds, is 0x3039 and leads the date big-endian.
            Assert.Equal(new byte[] { 0x30, 0x39 }, buffer.ReadByteArray(0, 2));
            var date = buffer.ReadDate(_converter.UnMarshal, 0);
            Assert.True(date.Equals(new TDate(12345, 30, 14, 15, 6, 24, 3)));
            // Seconds and MilliSeconds split that field: 12345 is 12 seconds and 345 milliseconds.
            Assert.Equal(12, date.Seconds);
            Assert.Equal(345, date.MilliSeconds);
            Assert.True(buffer.ReadTimeOfDay(_converter.UnMarshal, 7).Equals(new TTimeOfDay(3600000, 14000)));
            Assert.True(buffer.ReadTimeDifference(_converter.UnMarshal, 13).Equals(new TTimeOfDay(1000, 2)));
        }

        [Fact]
        public void WireBytesAreReadAsValues()
        {
            var buffer = new TDataBuffer(10);
            // Raw wire bytes, read below at overlapping offsets.
            buffer.WriteByteArray(0, new byte[] { 0x12, 0x34, 0xFF, 0xFF, 0xFF, 0xFE, 0x00, 0x00, 0x03, 0xE8 });

            Assert.Equal(0x1234, buffer.ReadUnsigned16(_converter.UnMarshal, 0));
            // Bytes 2 to 5, FF FF FF FE, are -2 as a signed 32-bit value.
            Assert.Equal(-2, buffer.ReadInteger32(_converter.UnMarshal, 2));
            // A time of day is 4 bytes of milliseconds then 2 bytes of days, so FF FE 00 00 gives
            // 0xFFFE0000 and 03 E8 gives 1000.
            var timeOfDay = buffer.ReadTimeOfDay(_converter.UnMarshal, 4);
            Assert.Equal(0xFFFE0000u, timeOfDay.ulMilliSeconds);
            Assert.Equal(1000, timeOfDay.unDays);
        }

        [Fact]
        public void BoundChecksThrow()
        {
            var buffer = new TDataBuffer(4);
            // Each access below would reach byte 4 of a 4-byte buffer: 4 bytes from 1, 2 bytes
            // from 3, 3 bytes from 2, and a 3-byte buffer copied in at 2.
            Assert.Throws<InvalidOperationException>(() => buffer.ReadInteger32(_converter.UnMarshal, 1));
            Assert.Throws<InvalidOperationException>(() => buffer.WriteUnsigned16(_converter.Marshal, 3, 1));
            Assert.Throws<InvalidOperationException>(() => buffer.ReadVisibleString(_converter.UnMarshal, 2, 3));
            Assert.Throws<InvalidOperationException>(() => buffer.WriteData(2, new TDataBuffer(3)));
        }

        [Fact]
        public void UnknownTypeCodeIsRefused()
        {
            var buffer = new TDataBuffer(2);
            // Type code 99 is refused with a TAPIException carrying InvalidArgument, not a
            // bound-check exception.
            var error = Assert.Throws<TAPIException>(() => _converter.Marshal.Marshal(99, buffer, 2, 0));
            Assert.Equal(TAPIError.InvalidArgument, error.Error);
        }

        [Fact]
        public void TimeOfDayAndDateCompareAllFields()
        {
            Assert.False(new TTimeOfDay(1, 2).Equals(new TTimeOfDay(1, 3)));
            Assert.False(new TDate(1, 2, 3, 4, 5, 6, 0).Equals(new TDate(1, 2, 3, 4, 5, 7, 0)));
            // CalculateMilliSeconds gives seconds times 1000 plus milliseconds, so 12 and 345 give
            // 12345, while 60 seconds is out of range.
            Assert.Equal(12345, TDate.CalculateMilliSeconds(12, 345));
            Assert.Equal(TAPIError.InvalidArgument, Assert.Throws<TAPIException>(() => TDate.CalculateMilliSeconds(60, 0)).Error);
        }

        [Fact]
        public void RecordKeepsItsFieldsInOrderAndIgnoresNull()
        {
            var record = new TRecord();
            record.AddField(new TRecordField(7, 4, "VALUE"));
            // A null field is ignored rather than stored, and the others keep the order they were
            // added in.
            record.AddField(null);
            record.AddField(new TRecordField(5, 1, "STATUS"));

            Assert.Equal(new[] { "VALUE", "STATUS" }, record.Fields.ConvertAll(f => f.name));
        }

        [Fact]
        public void IsValidISO646StringRejectsNationalAndEightBitCharacters()
        {
            Assert.True(TFFConverter.IsValidISO646String("PT-101 ok"));
            // '#' is rejected, as is the next line's 'é', which lies outside the 7-bit range,
            // while space and '-' pass; a null string throws InvalidPointer.
            Assert.False(TFFConverter.IsValidISO646String("PT#101"));
            Assert.False(TFFConverter.IsValidISO646String("Pumpe\u00e9"));
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => TFFConverter.IsValidISO646String(null)).Error);
        }
    }
}
