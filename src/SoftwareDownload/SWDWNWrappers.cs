using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using RENNELIX.Common;
using a;

namespace RENNELIX.SoftwareDownload
{
    /// <summary>
    /// TSoftwareDownloadDelegates Class
    /// </summary>
    class TSoftwareDownloadDelegates
    {
        /// <summary>
        /// delegate of software download preparation notification
        /// </summary>
        public unsafe delegate void TOnPrepareDelegate(uint ulSwDwnlID, uint ulResult, IBLFFErrorInfo *pErrorInfo, IBLEnumerator *pEnum);

        /// <summary>
        /// delegate of software download progress notification
        /// </summary>
        public unsafe delegate void TOnSoftwareDownloadProgressDelegate(uint ulSwDwnlID, sbyte *pszDownloadFilePath, float fPercentage);

        /// <summary>
        /// delegate of software download file completion notification
        /// </summary>
        public unsafe delegate void TOnSoftwareDownloadFileCompleteDelegate(uint ulSwDwnlID, sbyte *pszDownloadFilePath);

        /// <summary>
        /// delegate of software download completion notification
        /// </summary>
        public delegate void TOnSoftwareDownloadCompleteDelegate(uint ulSwDwnlID, uint ulResult, int iDomainErrorCode,
                                                          int iMultidomainErrorCode, int iMultidomainAdditionalCode);

        /// <summary>
        /// delegate of software download error notification
        /// </summary>
        public unsafe delegate void TOnSoftwareDownloadErrorDelegate(uint ulSwDwnlID, sbyte *pszDownloadFilePath, IBLFFErrorInfo *pErrorInfo,
                                                              sbyte *pszErrorDescr);

        /// <summary>
        /// delegate of software download cancellation notification
        /// </summary>
        public unsafe delegate void TOnCancelDelegate(uint ulSwDwnlID, uint ulResult, IBLFFErrorInfo *pErrorInfo);
        
        /// <summary>
        /// delegate of software download finish notification
        /// </summary>
        public unsafe delegate void TOnFinishDelegate(uint ulSwDwnlID, uint ulResult, IBLFFErrorInfo *pErrorInfo, IBLEnumerator *pEnum);

        /// <summary>
        /// Callbacks for the software download notifications
        /// </summary>
        public TOnPrepareDelegate  OnPrepare;
        /// <summary>
        /// Each field holds one delegate for one native notification. A delegate handed to native
        /// code must stay referenced here, or it can be collected while native code still calls it.
        /// </summary>
        public TOnSoftwareDownloadProgressDelegate OnSoftwareDownloadProgress;
        public TOnSoftwareDownloadFileCompleteDelegate OnSoftwareDownloadFileComplete;
        public TOnSoftwareDownloadCompleteDelegate OnSoftwareDownloadComplete;
        public TOnSoftwareDownloadErrorDelegate OnSoftwareDownloadError;
        public TOnCancelDelegate OnCancel;
        public TOnFinishDelegate  OnFinish;

    }


    /// <summary>
    /// Wrapper calss for TDomainInfo
    /// </summary>
    public class TDomainInfo : IDisposable
    {
        string _strManufacturerID;
        string _strDeviceFamily;
        string _strDeviceType;
        byte _uchDeviceRevision;
        byte _uchDDRevision;
        string _strSoftwareRevision;
        string _strSoftwareName;
        string _strDomainName;
        string _strMultidomainInstance;

        /// <summary>
        /// TDomainInfo class constructor.
        /// </summary>
        /// <param name="strManufacturerID"></param>
        /// <param name="strDeviceFamily"></param>
        /// <param name="strDeviceType"></param>
        /// <param name="uchDeviceRevision"></param>
        /// <param name="uchDDRevision"></param>
        /// <param name="strSoftwareRevision"></param>
        /// <param name="strSoftwareName"></param>
        /// <param name="strDomainName"></param>
        /// <param name="strMultidomainInstance"></param>
        public TDomainInfo(string strManufacturerID, string strDeviceFamily, string strDeviceType, byte uchDeviceRevision,
                            byte uchDDRevision, string strSoftwareRevision, string strSoftwareName,
                            string strDomainName, string strMultidomainInstance)
        {
            _strManufacturerID = strManufacturerID;
            _strDeviceFamily = strDeviceFamily;
            _strDeviceType = strDeviceType;
            _uchDeviceRevision = uchDeviceRevision;
            _uchDDRevision = uchDDRevision;
            _strSoftwareRevision = strSoftwareRevision;
            _strSoftwareName = strSoftwareName;
            _strDomainName = strDomainName;
            _strMultidomainInstance = strMultidomainInstance;
        }

        /// <summary>
        /// Reads a domain description the stack reports (an item of the prepare notification's
        /// enumerator).
        /// </summary>
        /// <param name="pDomainInfo">native domain information</param>
        internal unsafe TDomainInfo(IBLDomainInfo* pDomainInfo)
        {
            sbyte* pszManufacturerID = null;
            sbyte* pszDeviceFamily = null;
            sbyte* pszDeviceType = null;
            sbyte* pszSoftwareRevision = null;
            sbyte* pszSoftwareName = null;
            sbyte* pszDomainName = null;
            sbyte* pszMultidomainInstance = null;
            byte uchDeviceRevision = 0;
            byte uchDDRevision = 0;
            pDomainInfo->GetDomainInfo(&pszManufacturerID, &pszDeviceFamily, &pszDeviceType, &uchDeviceRevision, &uchDDRevision,
                                       &pszSoftwareRevision, &pszSoftwareName, &pszDomainName, &pszMultidomainInstance);
            _strManufacturerID = new string(pszManufacturerID);
            _strDeviceFamily = new string(pszDeviceFamily);
            _strDeviceType = new string(pszDeviceType);
            _uchDeviceRevision = uchDeviceRevision;
            _uchDDRevision = uchDDRevision;
            _strSoftwareRevision = new string(pszSoftwareRevision);
            _strSoftwareName = new string(pszSoftwareName);
            _strDomainName = new string(pszDomainName);
            _strMultidomainInstance = new string(pszMultidomainInstance);
        }

        /// <summary>
        /// This Mehthods handles destruction of class instances
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Resources to be cleaned
        /// </summary>
        public void Dispose() 
        {
            // This class holds only managed strings and bytes. Dispose(true) has nothing to free
            // and exists so that subclasses can override it.
            Dispose(true);
            System.GC.SuppressFinalize(this);            
        }

        /// <summary>
        /// Manufacturer ID value
        /// </summary>
        public string ManufacturerID 
        { 
            get  
            { 
                return(_strManufacturerID); 
            }
        }

        /// <summary>
        /// Device Family value
        /// </summary>
        public string DeviceFamily            { get         { return (_strDeviceFamily);            }        }
        /// <summary>
        /// Device Type value
        /// </summary>
        public string DeviceType              { get         { return (_strDeviceType);              }        }
        /// <summary>
        /// Device Revision value
        /// </summary>
        public byte DeviceRevision            { get         { return (_uchDeviceRevision);          }        }
        /// <summary>
        /// DD Revision value
        /// </summary>
        public byte DDRevision                { get         { return (_uchDDRevision);              }        }
        /// <summary>
        /// Software Revision value
        /// </summary>
        public string SoftwareRevision        { get         { return (_strSoftwareRevision);        }        }
        /// <summary>
        /// Software Name value
        /// </summary>
        public string SoftwareName            { get         { return (_strSoftwareName);            }        }
        /// <summary>
        /// Domain Name value
        /// </summary>
        public string DomainName              { get         { return (_strDomainName);              }        }
        /// <summary>
        /// MultiDomain Instance value
        /// </summary>
        public string MultidomainInstance     { get         { return (_strMultidomainInstance);     }        }
    } //TDomainInfo


    /// <summary>
    /// Wrapper class CNotifier
    /// </summary>
    public class CNotifier
    {
        public CNotifier()
        { }
    } //CNotifier


    /// <summary>
    /// Wrapper class TOnPrepare : CNotifier
    /// </summary>
    public class TOnPrepare : CNotifier, IDisposable
    {
        uint _ulSwDwnlID;
        E_SW_DL_PREPARE_RESULT _ulResult;
        TErrorInfo _ErrorInfo;
        List<TDomainInfo> _DomainInfos;
        /// <summary>
        /// TOnPrepare wrapper class constructor.
        /// </summary>
        /// <param name="SwDwnlID">this parameter sends a unique identifier of the software download process. 
        /// This ID is returned when calling the IDeviceSoftware.SoftwareDownload() function.</param>
        /// <param name="Result">Result is the outcome of IDeviceSoftware.PrepareSoftwareDownload() function which may successfully prepare the 
        /// software download or not. Please see the E_SW_DL_PREPARE_RESULT declaration for the list of possible values.</param>
        /// <param name="errorInfo">ErrorInfo describes what was the error in preparing of software download. It is valid in case if 
        /// Result is SW_DL_PREPARE_RESULT_ERROR</param>
        /// <param name="DomainInfos">DomainInfos is a pair of information related to domain descriptions that are needed in software download</param>
        public TOnPrepare(uint SwDwnlID, uint Result, TErrorInfo errorInfo, List<TDomainInfo> DomainInfos)
        {
            _ulSwDwnlID = SwDwnlID;
            // Enum.ToObject does not check the value, so a native result code with no matching
            // member is kept as an unnamed value of E_SW_DL_PREPARE_RESULT instead of throwing.
            _ulResult = (E_SW_DL_PREPARE_RESULT)Enum.ToObject(typeof(E_SW_DL_PREPARE_RESULT), Result);
            _ErrorInfo = errorInfo;
            // The list is stored by reference, so changes the caller makes to it later show up
            // through DomainInfos.
            _DomainInfos = DomainInfos;
        }

        /// <summary>
        /// DIspose method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            // Nothing native is owned here. The IDisposable pattern is kept for derived classes,
            // and ErrorInfo and DomainInfos are not disposed.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the unique identification of the software download process. It was sent by PrepareSoftwareDownload to know for which process this notification is
        /// </summary>
        public uint SwDwnlID                              { get         { return (_ulSwDwnlID);                         }        }
        /// <summary>
        /// This member is the result of software download preparation being one of E_SW_DL_PREPARE_RESULT
        /// </summary>
        public E_SW_DL_PREPARE_RESULT Result              { get         { return (_ulResult);                           }        }
        /// <summary>
        /// This member carries the error information if the preparation could not be done
        /// </summary>
        public TErrorInfo ErrorInfo                       { get         { return (_ErrorInfo);                          }        }
        /// <summary>
        /// This member lists the domain info instances to be used for selection of software files when software download became ready
        /// </summary>
        public List<TDomainInfo> DomainInfos              { get         { return (_DomainInfos);                        }        }

    } //TOnPrepare


    /// <summary>
    /// Wrapper Class TOnSoftwareDownloadProgress : CNotifier, IDisposable
    /// </summary>
    public class TOnSoftwareDownloadProgress : CNotifier, IDisposable
    {
        uint _ulSwDwnlID;
        string _strDownloadFilePath;
        float _fPercent;

        /// <summary>
        /// TOnSoftwareDownloadProgress Class constructor
        /// </summary>
        /// <param name="ulSwDwnlID">this parameter sends a unique identifier of the software download process. 
        /// This ID is returned when calling the     IDeviceSoftware.SoftwareDownload() function.</param>
        /// <param name="strDownloadFilePath">file path of software download</param>
        /// <param name="fPercent">Percent value</param>
        public TOnSoftwareDownloadProgress(uint ulSwDwnlID, string strDownloadFilePath, float fPercent)
        {
            _ulSwDwnlID = ulSwDwnlID;
            _strDownloadFilePath = strDownloadFilePath;
            _fPercent = fPercent;
        }

        /// <summary>
        /// DIspose method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            // Holds only values and a managed string, so disposing releases nothing.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        
        /// <summary>
        /// This member is the unique identification of the software download process. 
        /// It was sent by PrepareSoftwareDownload to know for which process this notification is
        /// </summary>
        public uint SwDwnlID                              { get         { return (_ulSwDwnlID);                         }        }
        /// <summary>
        /// This member is the file path of software download
        /// </summary>
        public string DownloadFilePath                    { get         { return (_strDownloadFilePath);                }        }
        /// <summary>
        /// This member is value of Executable Percentage
        /// </summary>
        public float Percent                              { get         { return (_fPercent);                           }        }

    } //TOnSoftwareDownloadProgress


    /// <summary>
    /// Wrapper Class TOnSoftwareDownloadFileComplete : CNotifier , IDisposable
    /// </summary>
    public class TOnSoftwareDownloadFileComplete : CNotifier, IDisposable
    {
        uint _ulSwDwnlID;
        string _strDownloadFilePath;

        /// <summary>
        /// TOnSoftwareDownloadFileComplete class constructor
        /// </summary>
        /// <param name="ulSwDwnlID">Software Download Identifier</param>
        /// <param name="strDownloadFilePath">Software Download File Path </param>
        public TOnSoftwareDownloadFileComplete(uint ulSwDwnlID, string strDownloadFilePath)
        {
            _ulSwDwnlID = ulSwDwnlID;
            _strDownloadFilePath = strDownloadFilePath;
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
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        
        /// <summary>
        /// This member is the unique identification of the software download process. It was sent by PrepareSoftwareDownload to know for which process this notification is
        /// </summary>
        public uint SwDwnlID                              { get         { return (_ulSwDwnlID);                         }        }
        /// <summary>
        /// This member is the file path of software download
        /// </summary>
        public string DownloadFilePath                    { get         { return (_strDownloadFilePath);                }        }

    } //TOnSoftwareDownloadFileComplete
    

    /// <summary>
    /// CNotifier TOnSoftwareDownloadComplete : CNotifier, IDisposable
    /// </summary>
    public class TOnSoftwareDownloadComplete : CNotifier, IDisposable
    {
        uint _ulSwDwnlID;
        E_SW_DL_DOWNLOAD_RESULT _ulResult;
        int _iDomainErrorCode;
        int _iMultidomainErrorCode;
        int _iMultidomainAdditionalCode;

        /// <summary>
        /// TOnSoftwareDownloadComplete class constructor
        /// </summary>
        /// <param name="ulSwDwnlID">this parameter sends a unique identification of the software download process.
        /// This ID is returned when calling the IDeviceSoftware.SoftwareDownload() function.</param>
        /// <param name="ulResult">This paramter gives the Result for software download which may be E_SW_DL_DOWNLOAD_RESULT, 
        /// which is the result of the software download executed. 
        /// If the Result is E_SW_DL_DOWNLOAD_RESULT, no additional information is provided in the parameters.
        /// Otherwise the Result is an error code which describes in more detail why the download failed. 
        /// If a subsequent or parallel software download is running, it is automatically aborted in this case.</param>
        /// <param name="iDomainErrorCode">This contains the error code, which is the domain error code, 
        /// which indicates the reason of the failure related to the global domain if Result is ERR_SW_DL_RESULT_DOMAIN_ERROR_CODE</param>
        /// <param name="iMultidomainErrorCode">This contains the error code, which is for the out-of-domain error code which indicates the reason of the failure related to 
        /// the multidomain instance specified if the Result is ERR_SW_DL_RESULT_MULTIDOMAIN_ERROR_CODE</param>
        /// <param name="iMultidomainAdditionalCode"></param>
        public TOnSoftwareDownloadComplete(uint ulSwDwnlID, uint ulResult, int iDomainErrorCode,
                                                              int iMultidomainErrorCode, int iMultidomainAdditionalCode)
        {
            _ulSwDwnlID = ulSwDwnlID;
            // A result code that is not defined in E_SW_DL_DOWNLOAD_RESULT is stored as-is;
            // callers should not assume Result always matches a named member.
            _ulResult = (E_SW_DL_DOWNLOAD_RESULT)Enum.ToObject(typeof(E_SW_DL_DOWNLOAD_RESULT), ulResult);
            _iDomainErrorCode = iDomainErrorCode;
            _iMultidomainErrorCode = iMultidomainErrorCode;
            _iMultidomainAdditionalCode = iMultidomainAdditionalCode;
            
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
            // No resources are held, so disposing only suppresses finalization.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        
        /// <summary>
        /// This member is the unique identification of the software download process. 
        /// It was sent by PrepareSoftwareDownload to know for which process this notification is
        /// </summary>
        public uint SwDwnlID                              { get         { return (_ulSwDwnlID);                         }        }
        /// <summary>
        /// This member sends the result of Software Download being one of E_SW_DL_DOWNLOAD_RESULT
        /// </summary>
        public E_SW_DL_DOWNLOAD_RESULT Result             { get         { return (_ulResult);                           }        }
        /// <summary>
        /// This member is the domain error code which indicates the reason of the failure related to the global domain if Result is SW_DL_RESULT_DOMAIN_ERROR_CODE
        /// </summary>
        public int DomainErrorCode                        { get         { return (_iDomainErrorCode);                   }        }
        /// <summary>
        /// This member is the out-of-domain error code which indicates the reason of the failure related to the multidomain instance specified if the
        /// Result is SW_DL_RESULT_MULTIDOMAIN_ERROR_CODE
        /// </summary>
        public int MultidomainErrorCode                   { get         { return (_iMultidomainErrorCode);              }        }

        /// <summary>
        /// Passed through from the native notification without interpretation.
        /// </summary>
        public int MultidomainAdditionalCode { get { return (_iMultidomainAdditionalCode); } }


    } //TOnSoftwareDownloadComplete


    /// <summary>
    /// Wrapper class TOnSoftwareDownloadError : CNotifier , IDisposable
    /// </summary>
    public class TOnSoftwareDownloadError : CNotifier , IDisposable
    {
        uint _ulSwDwnlID;
        string _strDownloadFilePath;
        TErrorInfo _ErrorInfo;
        string _strErrorDescr;

        /// <summary>
        /// TOnSoftwareDownloadError constructor.
        /// </summary>
        /// <param name="ulSwDwnlID">Software Download Id</param>
        /// <param name="strDownloadFilePath">Software Downlaod File Path</param>
        /// <param name="ErrorInfo"> Software Download Error Info Object</param>
        /// <param name="strErrorDescr">Sotware Download Error Description</param>
        public TOnSoftwareDownloadError(uint ulSwDwnlID, string strDownloadFilePath, TErrorInfo ErrorInfo, string strErrorDescr)
        {
            _ulSwDwnlID = ulSwDwnlID;
            _strDownloadFilePath = strDownloadFilePath;
            _ErrorInfo = ErrorInfo;
            _strErrorDescr = strErrorDescr;
        }


        /// <summary>
        /// Dispose method.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispors the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The ErrorInfo object is not disposed here; its lifetime is left to whoever created
            // or obtained it.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the unique identification of the software download process. It was sent by PrepareSoftwareDownload to know for which process this notification is
        /// </summary>
        public uint SwDwnlID
        {
            get { return (_ulSwDwnlID); }
        }

        /// <summary>
        /// This member is the file path of software download
        /// </summary>
        public string DownloadFilePath
        {
            get { return (_strDownloadFilePath); }
        }

        /// <summary>
        /// ErrorInfo Object
        /// </summary>
        public TErrorInfo ErrorInfo
        {
            get { return (_ErrorInfo); }
        }

        /// <summary>
        /// This member carries the error description of the error
        /// </summary>
        public string ErrorDescr
        {
            get { return (_strErrorDescr); }
        }

    } //TOnSoftwareDownloadError


    /// <summary>
    /// Wrapper Class TOnCancel : CNotifier , IDisposable
    /// </summary>
    public class TOnCancel : CNotifier , IDisposable
    {
        uint _ulSwDwnlID;
        E_SW_DL_CANCEL_RESULT _ulResult;
        TErrorInfo _ErrorInfo;

        /// <summary>
        /// TOnCancel Class constructor
        /// </summary>
        /// <param name="ulSwDwnlID">Sw Download Id</param>
        /// <param name="ulResult">Result Value</param>
        /// <param name="ErrorInfo">ErrorInfo Object</param>
        public TOnCancel(uint ulSwDwnlID, uint ulResult,  TErrorInfo ErrorInfo)
        {
            _ulSwDwnlID = ulSwDwnlID;
            // As with the other result enums, an unknown cancel code becomes an unnamed enum value
            // rather than an exception.
            _ulResult = (E_SW_DL_CANCEL_RESULT)Enum.ToObject(typeof(E_SW_DL_CANCEL_RESULT), ulResult);
            _ErrorInfo = ErrorInfo;
        }


        /// <summary>
        ///  Dispose Method 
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
            Dispose(true);
            // ErrorInfo is not disposed here.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This member is the unique identification of the software download process. 
        /// It was sent by the PrepareSoftwareDownload to know for which download process this notification is.
        /// </summary>
        public uint SwDwnlID
        {
            get { return (_ulSwDwnlID); }
        }

        /// <summary>
        /// Result Of software Download Cancellation
        /// </summary>
        public E_SW_DL_CANCEL_RESULT Result
        {
            get { return (_ulResult); }
        }

        /// <summary>
        /// This member is an error description of the Cancelation could not be performed. In this case Result is SW_DL_CANCEL_RESULT_ERROR
        /// </summary>
        public TErrorInfo ErrorInfo
        {
            get { return (_ErrorInfo); }
        }

    } //TOnCancel


    /// <summary>
    /// Class TOnFinish : CNotifier , IDisposable
    /// </summary>
    public class TOnFinish : CNotifier , IDisposable
    {
        uint _ulSwDwnlID;
        uint _ulResult;
        TErrorInfo _ErrorInfo;

        /// <summary>
        /// TOnFinish constructor
        /// </summary>
        /// <param name="ulSwDwnlID">this parameter sends a unique identifier of the software download process.
        /// This ID is returned when calling the IDeviceSoftware.SoftwareDownload() function.</param>
        /// <param name="ulResult">this paramater gives the Result for software download, 
        /// which shows whether the software download was aborted or finished.</param>
        /// <param name="ErrorInfo">ErrorInfo describes what was the error in finishing of software download.</param>
        public TOnFinish(uint ulSwDwnlID, uint ulResult, TErrorInfo ErrorInfo)
        {
            _ulSwDwnlID = ulSwDwnlID;
            // Unlike the other notifications, the finish result stays a raw uint and is not
            // converted to an enum, so callers compare it against the finish result codes
            // themselves.
            _ulResult = ulResult;
            _ErrorInfo = ErrorInfo;
        }


        /// <summary>
        /// Dispose Method
        /// </summary>
        /// <param name="disposing">Disposing Flag</param>
        protected virtual void Dispose(bool disposing)
        {
        }


        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Result and ErrorInfo are left untouched; disposing only suppresses finalization.
            System.GC.SuppressFinalize(this);
        }

        
        /// <summary>
        /// This member is the unique identification of the software download process which is finished. It was sent by PrepareSoftwareDownload to know for which process this notification is
        /// </summary>
        public uint SwDwnlID { get { return (_ulSwDwnlID); } }

        /// <summary>
        /// This member carries the result of the finish operation, being one of E_SW_DL_FINISH_RESULT
        /// </summary>
        public uint Result { get { return (_ulResult); } }
        
        /// <summary>
        /// This member carries the error code if the finish could not be done and Result is E_SW_DL_FINISH_RESULT_ERROR
        /// </summary>
        public TErrorInfo ErrorInfo { get { return (_ErrorInfo); } }
       

    } // TOnFinish


    /// <summary>
    /// Wrapper class TCITSoftwareDownload : CNotifier, IDisposable
    /// </summary>
    public partial class TCITSoftwareDownload : CNotifier, IDisposable
    {
        TSoftwareDownloadHandler _notifier;

        unsafe TIBLSoftwareDownloadCallback* _iblSoftwareDownloadCallback;


        /// <summary>
        /// Creates the native software download callback that the stack reports through: its slots
        /// call the Handle methods below, and its GC root keeps their delegates.
        /// </summary>
        public unsafe TCITSoftwareDownload()
        {
            TSoftwareDownloadDelegates delegates = new TSoftwareDownloadDelegates();
            delegates.OnPrepare = new TSoftwareDownloadDelegates.TOnPrepareDelegate(HandleOnPrepare);
            delegates.OnSoftwareDownloadProgress = new TSoftwareDownloadDelegates.TOnSoftwareDownloadProgressDelegate(HandleOnSoftwareDownloadProgress);
            delegates.OnSoftwareDownloadFileComplete = new TSoftwareDownloadDelegates.TOnSoftwareDownloadFileCompleteDelegate(HandleOnSoftwareDownloadFileComplete);
            delegates.OnSoftwareDownloadComplete = new TSoftwareDownloadDelegates.TOnSoftwareDownloadCompleteDelegate(HandleOnSoftwareDownloadComplete);
            delegates.OnSoftwareDownloadError = new TSoftwareDownloadDelegates.TOnSoftwareDownloadErrorDelegate(HandleOnSoftwareDownloadError);
            delegates.OnCancel = new TSoftwareDownloadDelegates.TOnCancelDelegate(HandleOnCancel);
            delegates.OnFinish = new TSoftwareDownloadDelegates.TOnFinishDelegate(HandleOnFinish);
            _iblSoftwareDownloadCallback = (TIBLSoftwareDownloadCallback*)Module1.@new((nuint)(40 * Module1.PointerScale));
            *(nint*)_iblSoftwareDownloadCallback = 0;
            *(int*)((nint)_iblSoftwareDownloadCallback + 4 * Module1.PointerScale) = 1;
            Module1.GcRootCreate((SoftwareDownloadDelegatesGcRoot*)((nint)_iblSoftwareDownloadCallback + 8 * Module1.PointerScale));
            Module1.GcRootSet((SoftwareDownloadDelegatesGcRoot*)((nint)_iblSoftwareDownloadCallback + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_iblSoftwareDownloadCallback + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnPrepare);
            *(nint*)((nint)_iblSoftwareDownloadCallback + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnSoftwareDownloadProgress);
            *(nint*)((nint)_iblSoftwareDownloadCallback + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnSoftwareDownloadFileComplete);
            *(nint*)((nint)_iblSoftwareDownloadCallback + 24 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnSoftwareDownloadComplete);
            *(nint*)((nint)_iblSoftwareDownloadCallback + 28 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnSoftwareDownloadError);
            *(nint*)((nint)_iblSoftwareDownloadCallback + 32 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnCancel);
            *(nint*)((nint)_iblSoftwareDownloadCallback + 36 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnFinish);
        }


        /// <summary>
        /// Releases the native callback when the object is disposed explicitly.
        /// </summary>
        private void DisposeManagedResources()
        {
            ReleaseCallback();
        }


        /// <summary>
        /// Releases the native software download callback once: clears its slots, frees its GC
        /// root and deletes it. A second call does nothing.
        /// </summary>
        private unsafe void ReleaseCallback()
        {
            if (_iblSoftwareDownloadCallback != null)
            {
                Module1.Reset(_iblSoftwareDownloadCallback);
                Module1.GcRootFree((SoftwareDownloadDelegatesGcRoot*)((nint)_iblSoftwareDownloadCallback + 8 * Module1.PointerScale));
                Module1.delete(_iblSoftwareDownloadCallback);
                _iblSoftwareDownloadCallback = null;
            }
        }


        /// <summary>
        /// GetBase interface
        /// </summary>
        /// <returns></returns>
        public unsafe IBLBase* GetBase()
        {
            // The callback pointer is null before the native callback has been set up, and may be
            // null again once it is released; asking for its base interface then raises an API
            // error instead of dereferencing null.
            if (_iblSoftwareDownloadCallback == null)
            {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            return Module1.GetBase(_iblSoftwareDownloadCallback);
        }


        /// <summary>
        /// calls the server notifier with message parameter
        /// </summary>
        /// <param name="message"></param>
        public void Notify(CNotifier message)
        {
            raise_MessageEvent(message);
        }

        // events

        /// <summary>
        /// Raised for each software download notification
        /// </summary>
        public event TSoftwareDownloadHandler MessageEvent
        {
            // Synchronized locks the whole instance, so adding and removing handlers from
            // different threads cannot lose an update made by another thread.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns a new delegate, and null operands are ignored, so a
                // subscriber list that starts empty still works.
                _notifier = (TSoftwareDownloadHandler)Delegate.Combine(_notifier, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove yields null once the last handler has been removed;
                // raise_MessageEvent checks for that null.
                _notifier = (TSoftwareDownloadHandler)Delegate.Remove(_notifier, value);
            }
        }

        /// <summary>
        /// Raises the MessageEvent with the given notification
        /// </summary>
        /// <param name="value0"></param>
        protected void raise_MessageEvent(CNotifier value0)
        {

            TSoftwareDownloadHandler _notifierCopy = null;
            // Raising goes through a local copy so that a handler removed on another thread
            // between the null check and the call cannot produce a null invocation.
            _notifierCopy = _notifier;

            if (_notifierCopy != null)
            {
                // Handlers run synchronously on the thread that delivered the native callback.
                _notifierCopy(value0);
            }
        }


        // handlers

        /// <summary>
        /// HandleOnPrepare
        /// </summary>
        /// <param name="ulSwDwnlID"></param>
        /// <param name="ulResult"></param>
        /// <param name="pErrorInfo"></param>
        /// <param name="pEnum">domain descriptions (IBLDomainInfo items)</param>
        protected virtual unsafe void HandleOnPrepare(uint ulSwDwnlID, uint ulResult, IBLFFErrorInfo *pErrorInfo, IBLEnumerator *pEnum)
        {
            TOnPrepare _message = null;
            TErrorInfo _errorInfo = null;
            List<TDomainInfo> _domainInfos = null;

            try
            {
                _errorInfo = pErrorInfo != null ? new TErrorInfo(pErrorInfo) : null;
                _domainInfos = TNativeEnumerator.ToList<TDomainInfo>(pEnum, item => new TDomainInfo((IBLDomainInfo*)item));
                _message = new TOnPrepare(ulSwDwnlID, ulResult, _errorInfo, _domainInfos);
                Notify(_message);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// HandleOnSoftwareDownloadProgress
        /// </summary>
        /// <param name="ulSwDwnlID"></param>
        /// <param name="pszDownloadFilePath"></param>
        /// <param name="fPercentage"></param>
        protected virtual unsafe void HandleOnSoftwareDownloadProgress(uint ulSwDwnlID, sbyte *pszDownloadFilePath, float fPercentage)
        {
            TOnSoftwareDownloadProgress _message = null;
            string _strDownloadFilePath = null;

            try
            {
                _strDownloadFilePath = "";
                _message = null;
                // The path is read as a null-terminated sbyte string in the system default ANSI
                // code page; a null pointer yields an empty string.
                _strDownloadFilePath = new string(pszDownloadFilePath);
                _message = new TOnSoftwareDownloadProgress(ulSwDwnlID, _strDownloadFilePath, fPercentage);
                Notify(_message);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// HandleOnSoftwareDownloadFileComplete
        /// </summary>
        /// <param name="ulSwDwnlID"></param>
        /// <param name="pszDownloadFilePath"></param>
        protected virtual unsafe void HandleOnSoftwareDownloadFileComplete(uint ulSwDwnlID, sbyte *pszDownloadFilePath)
        {
            TOnSoftwareDownloadFileComplete _message = null;
            string _strDownloadFilePath = null;

            try
            {
                _strDownloadFilePath = "";
                _message = null;
                // Same conversion as for progress: the native path is copied into a managed string
                // before the notification object is built, so nothing keeps the native buffer.
                _strDownloadFilePath = new string(pszDownloadFilePath);
                _message = new TOnSoftwareDownloadFileComplete(ulSwDwnlID, _strDownloadFilePath);
                Notify(_message);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// HandleOnSoftwareDownloadComplete
        /// </summary>
        /// <param name="ulSwDwnlID"></param>
        /// <param name="ulResult"></param>
        /// <param name="iDomainErrorCode"></param>
        /// <param name="iMultidomainErrorCode"></param>
        /// <param name="iMultidomainAdditionalCode"></param>
        protected virtual void HandleOnSoftwareDownloadComplete(uint ulSwDwnlID, uint ulResult, int iDomainErrorCode,
                                                                                int iMultidomainErrorCode, int iMultidomainAdditionalCode)
        {
            TOnSoftwareDownloadComplete _message = null;
            try
            {
                _message = null;
                // Holds only value parameters with no native pointers, so no marshalling is needed
                // before notifying.
                _message = new TOnSoftwareDownloadComplete(ulSwDwnlID, ulResult, iDomainErrorCode,
                                                                iMultidomainErrorCode,  iMultidomainAdditionalCode);
                Notify(_message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// HandleOnSoftwareDownloadError
        /// </summary>
        /// <param name="ulSwDwnlID"></param>
        /// <param name="pszDownloadFilePath"></param>
        /// <param name="pErrorInfo"></param>
        /// <param name="pszErrorDescr"></param>
        protected virtual unsafe void HandleOnSoftwareDownloadError(uint ulSwDwnlID, sbyte *pszDownloadFilePath, IBLFFErrorInfo *pErrorInfo,
                                                                                sbyte *pszErrorDescr)
        {
            TOnSoftwareDownloadError _message = null;
            string _strDownloadFilePath = null;
            string _strErrorDescr = null;
            TErrorInfo _errorInfo = null;

            try
            {
                _strDownloadFilePath = new string(pszDownloadFilePath);
                _errorInfo = new TErrorInfo(pErrorInfo);
                _strErrorDescr = new string(pszErrorDescr);
                _message = new TOnSoftwareDownloadError(ulSwDwnlID, _strDownloadFilePath, _errorInfo, _strErrorDescr);
                Notify(_message);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// HandleOnCancel
        /// </summary>
        /// <param name="ulSwDwnlID"></param>
        /// <param name="ulResult"></param>
        /// <param name="pErrorInfo"></param>
        protected virtual unsafe void HandleOnCancel(uint ulSwDwnlID, uint ulResult, IBLFFErrorInfo *pErrorInfo)
        {
            TOnCancel _message = null;
            TErrorInfo _errorInfo = null;

            try
            {
                _errorInfo = pErrorInfo != null ? new TErrorInfo(pErrorInfo) : null;
                _message = new TOnCancel(ulSwDwnlID, ulResult, _errorInfo);
                Notify(_message);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// HandleOnFinish
        /// </summary>
        /// <param name="ulSwDwnlID"></param>
        /// <param name="ulResult"></param>
        /// <param name="pErrorInfo"></param>
        /// <param name="pEnum">not passed on: TOnFinish carries no list</param>
        protected virtual unsafe void HandleOnFinish(uint ulSwDwnlID, uint ulResult, IBLFFErrorInfo *pErrorInfo, IBLEnumerator *pEnum)
        {
            TOnFinish _message = null;
            TErrorInfo _errorInfo = null;

            try
            {
                _errorInfo = pErrorInfo != null ? new TErrorInfo(pErrorInfo) : null;
                _message = new TOnFinish(ulSwDwnlID, ulResult, _errorInfo);
                Notify(_message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Dispose Method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual  void Dispose(bool disposing)
        {
            // Both paths end by releasing the native callback. The explicit path goes through
            // DisposeManagedResources, while finalization calls ReleaseCallback directly.
            if (disposing)
            {
                DisposeManagedResources();
            }
            else
            {
                ReleaseCallback();
            }
        }


        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize follows a completed explicit dispose, so the callback is not
            // released a second time from the finalizer path.
            System.GC.SuppressFinalize(this);
        }
    } //TCITSoftwareDownload




} // RENNELIX.SoftwareDownload
