using System;

using RENNELIX.Common;

namespace RENNELIX.SoftwareDownload
{
    /// <summary>
    /// Wrapper class TInconsistentManufacturer_Name_Header : IDisposable
    /// </summary>
    public class TInconsistentManufacturer_Name_Header : System.IDisposable
                                                                                             
    {
        string _strManufacturerFileName;
        string _strManufacturerHeader;
        /// <summary>
        /// TInconsistentManufacturer_Name_Header constructor.
        /// </summary>
        /// <param name="strManufacturerFileName">Manufacturer Name In File</param>
        /// <param name="strManufacturerHeader">Manufacturer Name In Header</param>
        public TInconsistentManufacturer_Name_Header(string strManufacturerFileName, string strManufacturerHeader)
        {
            // The value found in the file comes first and the value from the header second. The
            // paired inconsistency classes below all keep this file-then-header order.
            _strManufacturerFileName = strManufacturerFileName;
            _strManufacturerHeader = strManufacturerHeader;

        }

        /// <summary>
        /// Dispose function.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Only managed strings are held, so disposing frees nothing. The override point is
            // kept for derived classes.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the manufacturer name in the file
        /// </summary>
        public string ManufacturerFileName
        {
            get { return (_strManufacturerFileName); }
        }

        /// <summary>
        /// This member is the manufacturer name in the header
        /// </summary>
        public string ManufacturerHeader
        {
            get { return (_strManufacturerHeader); }
        }

    } // TInconsistentManufacturer_Name_Header

    /// <summary>
    /// Wrapper Class TInconsistentDeviceFamily_Name_Header : IDisposable
    /// </summary>
    public class TInconsistentDeviceFamily_Name_Header : System.IDisposable
    {
        string _strDeviceFamilyFileName;
        string _strDeviceFamilyHeader;

        /// <summary>
        /// TInconsistentDeviceFamily_Name_Header constructor
        /// </summary>
        /// <param name="strDeviceFamilyFileName">DeviceFamily name in File</param>
        /// <param name="strDeviceFamilyHeader">DeviceFamily name in Header</param>
        public TInconsistentDeviceFamily_Name_Header(string strDeviceFamilyFileName, string strDeviceFamilyHeader)
        {
            // Order is file value first, header value second, matching the other
            // header-inconsistency notifications.
            _strDeviceFamilyFileName = strDeviceFamilyFileName;
            _strDeviceFamilyHeader = strDeviceFamilyHeader;
        }

        /// <summary>
        /// Dispose Method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposing frees nothing; the class holds only strings.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the device family name in the file
        /// </summary>
        public string DeviceFamilyFileName
        {
            get { return (_strDeviceFamilyFileName); }
        }

        /// <summary>
        /// This member is the device family name in the header
        /// </summary>
        public string DeviceFamilyHeader
        {
            get { return (_strDeviceFamilyHeader); }
        }

    } // TInconsistentDeviceFamily_Name_Header

    /// <summary>
    /// Wrapper Class TInconsistentDeviceType_Name_Header : IDisposable
    /// </summary>
    public class TInconsistentDeviceType_Name_Header : System.IDisposable
    {
        string _strDeviceTypeFileName;
        string _strDeviceTypeHeader;

        /// <summary>
        /// TInconsistentDeviceType_Name_Header constructor.
        /// </summary>
        /// <param name="strDeviceTypeFileName">Device Type Name In File</param>
        /// <param name="strDeviceTypeHeader">Device Type Name In Header</param>
        public TInconsistentDeviceType_Name_Header(string strDeviceTypeFileName, string strDeviceTypeHeader)
        {
            // Order is file value first, header value second.
            _strDeviceTypeFileName = strDeviceTypeFileName;
            _strDeviceTypeHeader = strDeviceTypeHeader;
        }


        /// <summary>
        /// Dispose Method 
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }


        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposing frees nothing; the class holds only strings.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the device type name in the file
        /// </summary>
        public string DeviceTypeFileName
        {
            get { return (_strDeviceTypeFileName); }
        }

        /// <summary>
        /// This member is the device type name in the header
        /// </summary>
        public string DeviceTypeHeader
        {
            get { return (_strDeviceTypeHeader); }
        }

    } //TInconsistentDeviceType_Name_Header


    /// <summary>
    /// Wrapper Class TInconsistentDomainName_Name_Header : IDisposable
    /// </summary>
    public class TInconsistentDomainName_Name_Header : System.IDisposable
    {
        string _strDomainNameFileName;
        string _strDomainNameHeader;


        /// <summary>
        /// TInconsistentDomainName_Name_Header class constructor
        /// </summary>
        /// <param name="strDomainNameFileName">Domain Name in File</param>
        /// <param name="strDomainNameHeader">Domain Name in Header</param>
        public TInconsistentDomainName_Name_Header(string strDomainNameFileName, string strDomainNameHeader)
        {
            // Order is file value first, header value second.
            _strDomainNameFileName = strDomainNameFileName;
            _strDomainNameHeader = strDomainNameHeader;
        }


        /// <summary>
        /// Dispose Method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }


        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposing frees nothing; the class holds only strings.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the domain name in the file
        /// </summary>
        public string DomainNameFileName
        {
            get { return (_strDomainNameFileName); }
        }

        /// <summary>
        /// This member is the domain name in the header
        /// </summary>
        public string DomainNameHeader
        {
            get { return (_strDomainNameHeader); }
        }


    } //TInconsistentDomainName_Name_Header

    /// <summary>
    /// Wrapper Class TInconsistentSoftwareName_Name_Header : IDisposable
    /// </summary>
    public class TInconsistentSoftwareName_Name_Header : System.IDisposable
    {
        string _strSoftwareNameFileName;
        string _strSoftwareNameHeader;

        /// <summary>
        /// TInconsistentSoftwareName_Name_Header ctor.
        /// </summary>
        /// <param name="strSoftwareNameFileName">Software Name In File</param>
        /// <param name="strSoftwareNameHeader">Software Name In Header</param>
        public TInconsistentSoftwareName_Name_Header(string strSoftwareNameFileName, string strSoftwareNameHeader)
        {
            // Order is file value first, header value second.
            _strSoftwareNameFileName = strSoftwareNameFileName;
            _strSoftwareNameHeader = strSoftwareNameHeader;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }


        /// <summary>
        /// Dispose Method
        /// </summary>
        public void Dispose()
        {
            // Disposing frees nothing; the class holds only strings.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the software name in the file
        /// </summary>
        public string SoftwareNameFileName
        {
            get { return (_strSoftwareNameFileName); }
        }

        /// <summary>
        /// This member is the software name in the header
        /// </summary>
        public string SoftwareNameHeader
        {
            get { return (_strSoftwareNameHeader); }
        }
    } //TInconsistentSoftwareName_Name_Header


    /// <summary>
    /// Wrapper Class TInconsistentSoftwareRevision_Name_Header : IDisposable
    /// </summary>
    public class TInconsistentSoftwareRevision_Name_Header : System.IDisposable
    {
        string _strSoftwareRevisionFileName;
        string _strSoftwareRevisionHeader;

        /// <summary>
        /// TInconsistentSoftwareRevision_Name_Header constructor.
        /// </summary>
        /// <param name="strSoftwareRevisionFileName">Software Revision Name Int File</param>
        /// <param name="strSoftwareRevisionHeader">Software Revision Name In Header</param>
        public TInconsistentSoftwareRevision_Name_Header(string strSoftwareRevisionFileName, string strSoftwareRevisionHeader)
        {
            // Order is file value first, header value second.
            _strSoftwareRevisionFileName = strSoftwareRevisionFileName;
            _strSoftwareRevisionHeader = strSoftwareRevisionHeader;

        }


        /// <summary>
        /// Dispose Method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposing frees nothing; the class holds only strings.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the software revision in the file
        /// </summary>
        public string SoftwareRevisionFileName
        {
            get { return (_strSoftwareRevisionFileName); }
        }

        /// <summary>
        /// This member is the software revision in the header
        /// </summary>
        public string SoftwareRevisionHeader
        {
            get { return (_strSoftwareRevisionHeader); }
        }

    } //TInconsistentSoftwareRevision_Name_Header


    /// <summary>
    /// Wrapper Class TInconsistentDeviceID_Name_Device : IDisposable
    /// </summary>
    public class TInconsistentDeviceID_Name_Device : System.IDisposable
    {
        string _strManufacturerFileName;
        string _strDeviceFamilyFileName;
        string _strDeviceID;

        /// <summary>
        /// TInconsistentDeviceID_Name_Device constructor
        /// </summary>
        /// <param name="strManufacturerFileName">Manufactuer Name In File</param>
        /// <param name="strDeviceFamilyFileName">Device Family Name In File</param>
        /// <param name="strDeviceID"> Device ID</param>
        public TInconsistentDeviceID_Name_Device(string strManufacturerFileName, string strDeviceFamilyFileName, string strDeviceID)
        {
            // Unlike the two-value header classes, this one compares two names from the file
            // against a single device ID, so it carries three values.
            _strManufacturerFileName = strManufacturerFileName;
            _strDeviceFamilyFileName = strDeviceFamilyFileName;
            _strDeviceID = strDeviceID;
        }


        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposing frees nothing; the class holds only strings.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the manufacturer name in the file
        /// </summary>
        public string ManufacturerFileName
        {
            get { return (_strManufacturerFileName); }
        }
        /// <summary>
        /// This member is the device family name in the file
        /// </summary>
        public string DeviceFamilyFileName
        {
            get { return (_strDeviceFamilyFileName); }
        }

        /// <summary>
        /// This member is the device ID
        /// </summary>
        public string DeviceID
        {
            get { return (_strDeviceID); }
        }

    } //TInconsistentDeviceID_Name_Device

    /// <summary>
    /// Wrapper Class TInvalidDomainName
    /// </summary>
    public class TInvalidDomainName : System.IDisposable
    {
        string _strDomainNameFileName;

        /// <summary>
        /// TInvalidDomainName method.
        /// </summary>
        /// <param name="strDomainNameFileName">Domain Name In File</param>
        public TInvalidDomainName(string strDomainNameFileName)
        {
            // Carries only the domain name from the file; there is no second value to compare it
            // with.
            _strDomainNameFileName = strDomainNameFileName;
        }


        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }


        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposing frees nothing; the class holds only a string.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the domain name in the file
        /// </summary>
        public string DomainNameFileName
        {
            get { return (_strDomainNameFileName); }
        }

    } //TInvalidDomainName


    /// <summary>
    /// Wrapper Class TInconsistentManufacturer_Name_Descriptor : IDisposable
    /// </summary>
    public class TInconsistentManufacturer_Name_Descriptor : System.IDisposable
    {
        string _strManufacturerFileName;
        string _strManufacturerDomainDescriptor;

        /// <summary>
        /// TInconsistentManufacturer_Name_Descriptor constructor.
        /// </summary>
        /// <param name="strManufacturerFileName">Manufacturer Name In File</param>
        /// <param name="strManufacturerDomainDescriptor">Manufacturer Domain Descriptor</param>
        public TInconsistentManufacturer_Name_Descriptor(string strManufacturerFileName, string strManufacturerDomainDescriptor)
        {
            // Order is file value first, domain descriptor value second, unlike the header
            // variants, which compare against the header.
            _strManufacturerFileName = strManufacturerFileName;
            _strManufacturerDomainDescriptor = strManufacturerDomainDescriptor;
        }


        /// <summary>
        /// Dispose method.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposing frees nothing; the class holds only strings.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the manufacturer name in the file
        /// </summary>
        public string ManufacturerFileName
        {
            get { return (_strManufacturerFileName); }
        }

        /// <summary>
        /// This member is the manufacturer name in the domain descriptor
        /// </summary>
        public string ManufacturerDomainDescriptor
        {
            get { return (_strManufacturerDomainDescriptor); }
        }

    } //TInconsistentManufacturer_Name_Descriptor


    /// <summary>
    /// Wrapper Class TInconsistentDeviceFamily_Name_Descriptor : IDisposable
    /// </summary>
    public class TInconsistentDeviceFamily_Name_Descriptor : System.IDisposable
    {
        string _strDeviceFamilyFileName;
        string _strDeviceFamilyDomainDescriptor;

        /// <summary>
        /// TInconsistentDeviceFamily_Name_Descriptor constructor
        /// </summary>
        /// <param name="strDeviceFamilyFileName">Device Family Name in File</param>
        /// <param name="strDeviceFamilyDomainDescriptor">Device Family Domain Descriptor</param>
        public TInconsistentDeviceFamily_Name_Descriptor(string strDeviceFamilyFileName, string strDeviceFamilyDomainDescriptor)
        {
            // Order is file value first, domain descriptor value second.
            _strDeviceFamilyFileName = strDeviceFamilyFileName;
            _strDeviceFamilyDomainDescriptor = strDeviceFamilyDomainDescriptor;
        }


        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposing frees nothing; the class holds only strings.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the device family name in the file
        /// </summary>
        public string DeviceFamilyFileName
        {
            get { return (_strDeviceFamilyFileName); }
        }

        /// <summary>
        /// This member is the device family name in the domain descriptor
        /// </summary>
        public string DeviceFamilyDomainDescriptor
        {
            get { return (_strDeviceFamilyDomainDescriptor); }
        }

    } //TInconsistentDeviceFamily_Name_Descriptor

    /// <summary>
    /// Wrapper Class TInconsistentDeviceType_Name_Descriptor : IDisposable
    /// </summary>
    public class TInconsistentDeviceType_Name_Descriptor : System.IDisposable
    {
        string _strDeviceTypeFileName;
        string _strDeviceTypeDomainDescriptor;

        /// <summary>
        /// TInconsistentDeviceType_Name_Descriptor constructor.
        /// </summary>
        /// <param name="strDeviceTypeFileName">Dievie Type Name In File</param>
        /// <param name="strDeviceTypeDomainDescriptor">Dievice Type Name in Domain Descriptor</param>
        public TInconsistentDeviceType_Name_Descriptor(string strDeviceTypeFileName, string strDeviceTypeDomainDescriptor)
        {
            // Order is file value first, domain descriptor value second.
            _strDeviceTypeFileName = strDeviceTypeFileName;
            _strDeviceTypeDomainDescriptor = strDeviceTypeDomainDescriptor;
        }


        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposing frees nothing; the class holds only strings.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the device type name in the file
        /// </summary>
        public string DeviceTypeFileName
        {
            get { return (_strDeviceTypeFileName); }
        }

        /// <summary>
        /// This member is the device type name in the domain descriptor
        /// </summary>
        public string DeviceTypeDomainDescriptor
        {
            get { return (_strDeviceTypeDomainDescriptor); }
        }

    } //TInconsistentDeviceType_Name_Descriptor

} // RENNELIX.SoftwareDownload
