using System;
using System.Runtime.InteropServices;
using System.Security;
using RENNELIX.Common;

namespace RENNELIX.FFConverter
{
  /// <summary>
  /// Marshalling layer between managed and unmanaged applications.
  /// </summary>
  public partial class TFFMarshal : IDisposable
  {
    /// <summary>
    /// The unmanaged marshalling element.
    /// </summary>
    protected unsafe IBLMarshal* _iblMarshal;

    /// <summary>
    /// Creates a <see cref="TFFMarshal"/> object with a marshaller from the converter's
    /// device-info interface.
    /// </summary>
    internal unsafe TFFMarshal(IBLFFDeviceInfo* deviceInfo)
    {
      IBLMarshal* marshal = null;
      uint status = deviceInfo->CreateMarshal(&marshal);
      if (status != 0) {
        throw new TAPIException((TAPIError)status);
      }
      _iblMarshal = marshal;
    }

    /// <summary>
    /// Drops the marshalled bytes of earlier calls.
    /// </summary>
    public unsafe void Reset()
    {
      uint status = _iblMarshal->Reset();
      if (status != 0) {
        throw new TAPIException((TAPIError)status);
      }
    }

    /// <summary>
    /// Marshals the value of FF type typeCode held in host form in the count bytes of data at
    /// index, appending its wire form to the marshalled bytes.
    /// </summary>
    public unsafe void Marshal(int typeCode, TDataBuffer data, uint count, uint index)
    {
      uint status = _iblMarshal->Marshal(typeCode, (byte*)data.Buffer.ToPointer() + index, count);
      if (status != 0) {
        throw new TAPIException((TAPIError)status);
      }
    }

    /// <summary>
    /// Returns a new buffer holding the bytes marshalled since the last Reset.
    /// </summary>
    public unsafe TDataBuffer GetBuffer()
    {
      byte* data = null;
      uint size = 0;
      uint status = _iblMarshal->GetBuffer(&data, &size);
      if (status != 0) {
        throw new TAPIException((TAPIError)status);
      }
      return new TDataBuffer((IntPtr)data, size);
    }

    #region IDisposable methods
    /// <summary>
    /// Handels this object's allocated resources.
    /// </summary>
    private void Internal_Dispose()
    {
      Internal_Uninit();
    }

    /// <summary>
    /// Releases the marshaller; a second call does nothing.
    /// </summary>
    private unsafe void Internal_Uninit()
    {
      if (_iblMarshal != null) {
        ((IBLBase*)_iblMarshal)->Release();
        _iblMarshal = null;
      }
    }

    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // Uninit runs on both paths. The explicit path reaches it through Internal_Dispose, and the
      // finalizer calls it directly, so the unmanaged element is released even when Dispose is
      // never called.
      if (disposing) {
        Internal_Dispose();
      } else {
        Internal_Uninit();
      }
    }
    
    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    public void Dispose()
    {
      // Once released explicitly the object needs no finalizer pass, which would otherwise call
      // Uninit a second time.
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion IDisposable methods
  }

  /// <summary>
  /// Unmarshalling layer between unmanaged and managed applications.
  /// </summary>
  public partial class TFFUnMarshal : IDisposable
  {
    /// <summary>
    /// The unmanaged unmarshalling element.
    /// </summary>
    protected unsafe IBLUnmarshal* _iblUnmarshal;

    /// <summary>
    /// Creates a <see cref="TFFUnMarshal"/> object with an unmarshaller from the converter's
    /// device-info interface.
    /// </summary>
    internal unsafe TFFUnMarshal(IBLFFDeviceInfo* deviceInfo)
    {
      IBLUnmarshal* unmarshal = null;
      uint status = deviceInfo->CreateUnmarshal(&unmarshal);
      if (status != 0) {
        throw new TAPIException((TAPIError)status);
      }
      _iblUnmarshal = unmarshal;
    }

    /// <summary>
    /// Sets the wire bytes to unmarshal: size bytes of data from index. data is read in place, so
    /// it must stay alive until the values are unmarshalled.
    /// </summary>
    public unsafe void SetBuffer(TDataBuffer data, uint index, uint size)
    {
      uint status = _iblUnmarshal->SetBuffer((byte*)data.Buffer.ToPointer() + index, size);
      if (status != 0) {
        throw new TAPIException((TAPIError)status);
      }
    }

    /// <summary>
    /// Unmarshals the next value of FF type typeCode from the wire bytes and returns it in host
    /// form in a new buffer marked unmarshalled. length is the host size for the types whose size
    /// the caller gives (bit string width, octet string length, visible string length plus its
    /// terminating zero); other types ignore it.
    /// </summary>
    public unsafe TDataBuffer Unmarshal(int typeCode, uint length)
    {
      byte* value = null;
      uint size = 0;
      uint status = _iblUnmarshal->Unmarshal(typeCode, length, &value, &size);
      if (status != 0) {
        throw new TAPIException((TAPIError)status);
      }
      TDataBuffer result = new TDataBuffer((IntPtr)value, size);
      result.UnMarshalled = true;
      return result;
    }

    #region IDisposable methods
    /// <summary>
    /// Handels this object's allocated resources.
    /// </summary>
    private void Internal_Dispose()
    {
      Internal_Uninit();
    }

    /// <summary>
    /// Releases the unmarshaller; a second call does nothing.
    /// </summary>
    private unsafe void Internal_Uninit()
    {
      if (_iblUnmarshal != null) {
        ((IBLBase*)_iblUnmarshal)->Release();
        _iblUnmarshal = null;
      }
    }

    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // Uninit runs on both paths so the unmanaged element is released even without an explicit
      // Dispose.
      if (disposing) {
        Internal_Dispose();
      } else {
        Internal_Uninit();
      }
    }

    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    public void Dispose()
    {
      // Suppressing finalization avoids a second Uninit after an explicit Dispose.
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion IDisposable methods
  }

  /// <summary>
  /// Represents a time of day stamp used by controller.
  /// </summary>
  public class TTimeOfDay : IDisposable
  {
    /// <summary>
    /// Milliseconds since midnight.
    /// </summary>
    protected uint _ulMilliSeconds;
    /// <summary>
    /// Days since January 1, 1984.
    /// </summary>
    protected ushort _unDays;

    /// <summary>
    /// Creates a <see cref="TTimeOfDay"/> object.
    /// </summary>
    /// <param name="ulMilliSeconds">The millisecond since midnight.</param>
    /// <param name="unDays">The days since 1.1.1984</param>
    public TTimeOfDay(uint ulMilliSeconds, ushort unDays)
    {
      _ulMilliSeconds = ulMilliSeconds;
      _unDays = unDays;
    }

    #region IDisposable methods
    /// <summary>
    /// Handels the resources allocated by this object.
    /// </summary>
    private void Internal_Dispose()
    {
    }

    /// <summary>
    /// Releases the resources allocated by this object.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing) {
        Internal_Dispose();
      }
    }

    /// <summary>
    /// Releases the resources allocated by this object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion IDisposable methods

    #region properties
    /// <summary>
    /// Milliseconds since midnight.
    /// </summary>
    public uint ulMilliSeconds {
      get {
        return _ulMilliSeconds;
      }
    }

    /// <summary>
    /// Days since January 1, 1984.
    /// </summary>
    public ushort unDays {
      get {
        return _unDays;
      }
    }
    #endregion properties

    /// <summary>
    /// Returns the structure's size in bytes.
    /// </summary>
    public static ushort GetSize()
    {
      // The total is 6 bytes: 4 for the millisecond count and 2 for the day count, matching the
      // uint and ushort fields.
      const ushort sizeFF = 4+2;
      return sizeFF;
    }

    /// <summary>
    /// TimeOfDay objects are equal if they have the same milliseconds and days.
    /// </summary>
    public bool Equals(TTimeOfDay tod)
    {
      // A null argument throws NullReferenceException. Equality needs both the millisecond count
      // and the day count to match.
      return (_ulMilliSeconds == tod.ulMilliSeconds) && (_unDays == tod.unDays);
    }
  }

  /// <summary>
  /// Represents a date object that can be derived from a <see cref="TTimeOfDay"/> object.
  /// </summary>
  public class TDate : IDisposable
  {
    /// <summary>
    /// Milliseconds.
    /// </summary>
    protected ushort _unMilliSeconds;
    /// <summary>
    /// Minutes.
    /// </summary>
    protected byte _minutes;
    /// <summary>
    /// Hours.
    /// </summary>
    protected byte _hours;
    /// <summary>
    /// Days.
    /// </summary>
    protected byte _days;
    /// <summary>
    /// Months.
    /// </summary>
    protected byte _months;
    /// <summary>
    /// Years.
    /// </summary>
    protected byte _years;
    /// <summary>
    /// Day of week.
    /// </summary>
    protected byte _dayOfWeek;

    /// <summary>
    /// Creates a <see cref="TDate"/> object.
    /// </summary>
    /// <param name="unMilliSeconds">Milliseconds.</param>
    /// <param name="minutes">Minutes.</param>
    /// <param name="hours">Hours.</param>
    /// <param name="days">Days.</param>
    /// <param name="months">Months.</param>
    /// <param name="years">Years.</param>
    /// <param name="dayOfWeek">Day of week.</param>
    public TDate(ushort unMilliSeconds, byte minutes, byte hours, byte days, byte months, byte years, byte dayOfWeek)
    {
      _unMilliSeconds = unMilliSeconds;
      _minutes = minutes;
      _hours = hours;
      _days = days;
      _months = months;
      _years = years;
      _dayOfWeek = dayOfWeek;
    }

    #region IDisposable methods
    /// <summary>
    /// Handels the resources allocated by this object.
    /// </summary>
    private void Internal_Dispose()
    {
    }

    /// <summary>
    /// Releases the resources allocated by this object.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing) {
        Internal_Dispose();
      }
    }

    /// <summary>
    /// Releases the resources allocated by this object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion IDisposable methods

    #region properties
    /// <summary>
    /// Milliseconds.
    /// </summary>
    public ushort unMilliSeconds {
      get {
        return _unMilliSeconds;
      }
    }

    /// <summary>
    /// Seconds.
    /// </summary>
    public int Seconds {
      get {
        // Integer division drops the remainder. Example: 12345 gives 12 seconds.
        return _unMilliSeconds / 1000;
      }
    }

    public int MilliSeconds {
      get {
        // The remainder left after whole seconds. Example: 12345 gives 345.
        return _unMilliSeconds % 1000;
      }
    }

    /// <summary>
    /// Minutes.
    /// </summary>
    public byte Minutes {
      get {
        return _minutes;
      }
    }

    /// <summary>
    /// Hours.
    /// </summary>
    public byte Hours {
      get {
        return _hours;
      }
    }

    /// <summary>
    /// Days.
    /// </summary>
    public byte Days {
      get {
        return _days;
      }
    }

    /// <summary>
    /// Day of week.
    /// </summary>
    public byte DayOfWeek {
      get {
        return _dayOfWeek;
      }
    }

    /// <summary>
    /// Months.
    /// </summary>
    public byte Months {
      get {
        return _months;
      }
    }

    /// <summary>
    /// Years.
    /// </summary>
    public byte Years {
      get {
        return _years;
      }
    }
    #endregion
    #region public methods

    /// <summary>
    /// Returns the structure's size in bytes.
    /// </summary>
    public static ushort GetSize()
    {
      // The total is 7 bytes: 2 for the millisecond count and 1 for each of the five single-byte
      // fields.
      const ushort sizeFF = 2+1+1+1+1+1;
      return sizeFF;
    }

    /// <summary>
    /// Date objects are equal if they have the same values for all fields.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(TDate date)
    {
      // A null argument throws NullReferenceException on the first property read. Every field
      // takes part in the comparison, so two objects whose dayOfWeek values differ are unequal
      // even when all other fields match.
      return (_unMilliSeconds == date.unMilliSeconds) &&
          (_minutes == date.Minutes) &&
          (_hours == date.Hours) &&
          (_days == date.Days) &&
          (_dayOfWeek == date.DayOfWeek) &&
          (_months == date.Months) &&
          (_years == date.Years);
    }

    #region helper functions
    /// <summary>
    /// Calculates the number of milliseconds from the given seconds and milliseconds parameters.
    /// </summary>
    public static ushort CalculateMilliSeconds(int seconds, int milliseconds)
    {
      // Packs seconds and milliseconds into one count within a minute. Example: 12 s and 345 ms
      // give 12345. Valid results are 0 through 59999, which also keeps the value inside a ushort,
      // so the cast below cannot wrap.
      int calc = seconds * 1000 + milliseconds;
      // A negative total or one of a full minute or more is rejected. A negative milliseconds
      // value is still accepted if the total stays in range, for example 1 s and -500 ms give 500.
      if (calc < 0 || calc > 59999)
        throw new TAPIException(TAPIError.InvalidArgument);
      return (ushort)calc;
    }
    #endregion
    #endregion
  }
}
