/*
 * Holds the settings an HSE comm layer is created with and checks them before use. TCommLayer
 * copies every value into its native properties block at construction, so changes made afterwards
 * do not reach an existing comm layer. The parameterised constructor takes every setting except
 * the service timeout, which both constructors set to 70, and the default constructor fills in
 * fixed defaults. ValidateProperties collects one result per problem it finds and returns null
 * when it finds none.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices.ComTypes;
using RENNELIX.Common;

namespace RENNELIX
{
    namespace CommLayer
    {
        /// <summary>
        /// hse properties
        /// </summary>
        /// <remarks>this class defines all the data needed for HSE commlayer</remarks>
        public class THseProperties : TNetworkAccessProperties
        {
            #region Public Methods

            public THseProperties(
                UInt32 ulMaxDataSize,
                UInt32 ulMaxBuffers,
                UInt32 ulMaxSessions,
                UInt32 ulMaxVCR,
                String LocIpAddr1,
                String LocIpAddr2,
                UInt16 unInactiveCloseTime,
                UInt32 ulTransmitDelayTime,
                UInt32 ulMaxMessageLength)
            {
                // constructionOk stays false only if an assignment throws; the finally then
                // disposes the base part before the exception continues.
                bool constructionOk = false;
                try
                {
                    _ulMaxDataSize = ulMaxDataSize;
                    _ulMaxBuffers = ulMaxBuffers;
                    _ulMaxSessions = ulMaxSessions;
                    _ulMaxVCR = ulMaxVCR;
                    // Addresses are kept as text and are parsed only in ValidateProperties.
                    _LocIpAddr1 = LocIpAddr1;
                    _LocIpAddr2 = LocIpAddr2;
                    _unInactiveCloseTime = unInactiveCloseTime;
                    _ulTransmitDelayTime = ulTransmitDelayTime;
                    _ulMaxMessageLength = ulMaxMessageLength;
                    // Not a constructor argument; callers change it through ulServiceTimeout after
                    // construction.
                    _ulServiceTimeout = 70;

                    constructionOk = true;
                }
                finally
                {
                    if (!constructionOk)
                    {
                        base.Dispose(true);
                    }
                }
            }

            /// <summary>
            /// Leaves ulMaxMessageLength at 0, so the data size check in ValidateProperties passes
            /// for these defaults.
            /// </summary>
            public THseProperties()
            {
                bool constructionOk = false;
                try
                {
                    _ulMaxDataSize = 512;
                    _ulMaxBuffers = 50;
                    _ulMaxSessions = 32;
                    _ulMaxVCR = 200;
                    _unInactiveCloseTime = 180;
                    _ulTransmitDelayTime = 0;
                    _ulServiceTimeout = 70;

                    // must be initialized with following two values.
                    _LocIpAddr2 = "0";
                    // The default LocIpAddr1 is empty rather than null, so ValidateProperties
                    // sends it down the parse path and not the null branch.
                    _LocIpAddr1 = String.Empty;

                    constructionOk = true;
                }
                finally
                {
                    if (!constructionOk)
                    {
                        base.Dispose(true);
                    }
                }

            }
            #endregion

            #region Public Properties

            /// <summary>
            /// Setters store values without range checks; the few limits that exist are tested in
            /// ValidateProperties.
            /// </summary>
            public UInt32 ulMaxDataSize
            {
                get
                {
                    unchecked
                    {
                        return _ulMaxDataSize;
                    }
                }

                set
                {
                    _ulMaxDataSize = value;
                }
            }

            public UInt32 ulMaxBuffers
            {
                get
                {
                    unchecked
                    {
                        return _ulMaxBuffers;
                    }
                }

                set
                {
                    _ulMaxBuffers = value;
                }
            }

            public UInt32 ulMaxSessions
            {
                get
                {
                    unchecked
                    {
                        return _ulMaxSessions;
                    }
                }

                set
                {
                    _ulMaxSessions = value;
                }
            }

            public UInt32 ulMaxVCR
            {
                get
                {
                    unchecked
                    {
                        return _ulMaxVCR;
                    }
                }

                set
                {
                    _ulMaxVCR = value;
                }
            }

            /// <summary>
            /// Only LocIpAddr1 is examined by ValidateProperties; LocIpAddr2 goes to the native
            /// block as it stands.
            /// </summary>
            public String LocIpAddr1
            {
                get
                {
                    unchecked
                    {
                        return _LocIpAddr1;
                    }
                }

                set
                {
                    _LocIpAddr1 = value;
                }
            }

            public String LocIpAddr2
            {
                get
                {
                    unchecked
                    {
                        return _LocIpAddr2;
                    }
                }

                set
                {
                    _LocIpAddr2 = value;
                }
            }

            /// <summary>
            /// When LocIpAddr1 is not null, ValidateProperties reports 0 as
            /// InactiveCloseTimeOutOfRange; any nonzero value passes.
            /// </summary>
            public UInt16 unInactiveCloseTime
            {
                get
                {
                    unchecked
                    {
                        return _unInactiveCloseTime;
                    }
                }

                set
                {
                    _unInactiveCloseTime = value;
                }
            }

            public UInt32 ulTransmitDelayTime
            {
                get
                {
                    unchecked
                    {
                        return _ulTransmitDelayTime;
                    }
                }

                set
                {
                    _ulTransmitDelayTime = value;
                }
            }

            /// <summary>
            /// Must not exceed ulMaxDataSize: 600 against 512 gives MaxDataSizeTooSmall, while
            /// equal values pass.
            /// </summary>
            public UInt32 ulMaxMessageLength
            {
                get
                {
                    unchecked
                    {
                        return _ulMaxMessageLength;
                    }
                }

                set
                {
                    _ulMaxMessageLength = value;
                }
            }

            public UInt32 ulServiceTimeout
            {
                get
                {
                    unchecked
                    {
                        return _ulServiceTimeout;
                    }
                }

                set
                {
                    _ulServiceTimeout = value;
                }
            }

            #endregion

            #region Virtual Functions

            /// <summary>
            /// Returns true for every THseProperties.
            /// </summary>
            public override bool IsHseProperties()
            {
                bool isHSEProperty = true;
                return isHSEProperty;
            }

            public override IEnumerator<INetworkAccessPropertiesValidationResult> ValidateProperties()
            {
                IPAddress tempIpAddress = null;
                Byte[] ipAddress1MostSignificantByte = null;
                THsePropertiesValidationResult vrIp1EmptyString = null;
                THsePropertiesValidationResult vrIp1Null = null;
                THsePropertiesValidationResult vrIp1FormatException = null;
                THsePropertiesValidationResult vrIp1Multicast = null;
                THsePropertiesValidationResult vrIp1Broadcast = null;
                THsePropertiesValidationResult vrDataSizeLessThanMessageSize = null;   //TSP_MAX_DL_MESSAGE_LENGTH_ERR
                THsePropertiesValidationResult vrAdvancedStackConfigurationPassiveInactiveCloseTime = null;
                var partialResults = new List<INetworkAccessPropertiesValidationResult>();

                partialResults = new List<INetworkAccessPropertiesValidationResult>();

                // Only a null reference takes this branch; any text, even empty or blank, goes on
                // to parsing.
                if (_LocIpAddr1 == null)
                {
                    vrIp1EmptyString = new THsePropertiesValidationResult(EnumHSENetworkAccessPropertiesValidationResult.IPAddress1Null);
                    partialResults.Add(vrIp1EmptyString);
                }
                else
                {
                    try
                    {
                        IPAddress zeroIpAddress = IPAddress.Parse("0.0.0.0");
                        tempIpAddress = IPAddress.Parse(_LocIpAddr1);
                        if (tempIpAddress.Equals(zeroIpAddress))
                        {
                            vrIp1Null = new THsePropertiesValidationResult(EnumHSENetworkAccessPropertiesValidationResult.IPAddress1Null);
                            partialResults.Add(vrIp1Null);
                        }
                        ipAddress1MostSignificantByte = new Byte[4];
                        // For an IPv4 address the array holds four bytes in dotted order, so index
                        // 0 is the first number and index 3 the last.
                        ipAddress1MostSignificantByte = tempIpAddress.GetAddressBytes();

                        //Multicast address is 224.0.0.0 to 239.255.255.255
                        if ((ipAddress1MostSignificantByte[0] & 0xF0) == 0xE0)
                        {
                            // 230 (0xE6) masks to 0xE0 and is flagged, while 240 (0xF0) masks to
                            // 0xF0 and is not.
                            vrIp1Multicast = new THsePropertiesValidationResult(EnumHSENetworkAccessPropertiesValidationResult.IPAddress1Multicast);
                            partialResults.Add(vrIp1Multicast);
                        }

                        if ((ipAddress1MostSignificantByte[0] & 0xFF) == 0xFF
                        || (ipAddress1MostSignificantByte[3] & 0xFF) == 0xFF)
                        {
                            vrIp1Broadcast = new THsePropertiesValidationResult(EnumHSENetworkAccessPropertiesValidationResult.IPAddress1Broadcast);
                            partialResults.Add(vrIp1Broadcast);
                        }
                    }
                    catch (ArgumentNullException anu)      //This Should not happen
                    {
                        vrIp1Null = new THsePropertiesValidationResult(EnumHSENetworkAccessPropertiesValidationResult.IPAddress1Null);
                        partialResults.Add(vrIp1Null);
                    }
                    catch (FormatException fe)
                    {
                        // Text that IPAddress.Parse rejects, such as "abc", lands here.
                        vrIp1FormatException = new THsePropertiesValidationResult(EnumHSENetworkAccessPropertiesValidationResult.IPAddressFormatException);
                        partialResults.Add(vrIp1FormatException);
                    }
                    catch (Exception e)
                    {
                        // Any other exception from parsing or from the byte tests is reported the
                        // same way as a format error.
                        vrIp1FormatException = new THsePropertiesValidationResult(EnumHSENetworkAccessPropertiesValidationResult.IPAddressFormatException);
                        partialResults.Add(vrIp1FormatException);
                    }

                    if (_ulMaxMessageLength > _ulMaxDataSize)
                    {
                        vrDataSizeLessThanMessageSize = new THsePropertiesValidationResult(EnumHSENetworkAccessPropertiesValidationResult.MaxDataSizeTooSmall);
                        partialResults.Add(vrDataSizeLessThanMessageSize);
                    }

                    if (_unInactiveCloseTime == 0)
                    {
                        vrAdvancedStackConfigurationPassiveInactiveCloseTime = new THsePropertiesValidationResult(EnumHSENetworkAccessPropertiesValidationResult.InactiveCloseTimeOutOfRange);
                        partialResults.Add(vrAdvancedStackConfigurationPassiveInactiveCloseTime);
                    }
                }

                // A caller that loops over the result without a null test fails on valid settings,
                // because null comes back rather than an empty enumerator.
                if (partialResults.Count == 0)
                {
                    return null;
                }
                else
                {
                    return partialResults.GetEnumerator();
                }
            }

            #endregion

            #region Destructor

            private void DisposeHseproperties()
            {
                DisposeHsePropertiesExplicit();
            }

            /// <summary>
            /// Holds nothing of its own to release; both dispose paths call it before the base
            /// class cleanup.
            /// </summary>
            private void DisposeHsePropertiesExplicit()
            {
            }

            /// <summary>
            /// The finally passes the same flag to the base class even if the local cleanup throws.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    try
                    {
                        DisposeHseproperties();
                    }
                    finally
                    {
                        {
                            base.Dispose(true);
                        }
                    }
                }
                else
                {
                    try
                    {
                        DisposeHsePropertiesExplicit();
                    }
                    finally
                    {
                        {
                            base.Dispose(false);
                        }
                    }
                }
            }

            #endregion

            #region Private Attributes

            /// <summary>
            /// The fields are protected, so derived classes can set them directly without going
            /// through the property setters.
            /// </summary>
            protected UInt32 _ulMaxDataSize;
            protected UInt32 _ulMaxBuffers;
            protected UInt32 _ulMaxSessions;
            protected UInt32 _ulMaxVCR;
            protected String _LocIpAddr1;
            protected String _LocIpAddr2;
            protected UInt16 _unInactiveCloseTime;
            protected UInt32 _ulTransmitDelayTime;
            protected UInt32 _ulMaxMessageLength;
            protected UInt32 _ulServiceTimeout;

            #endregion

        }
    }
}
