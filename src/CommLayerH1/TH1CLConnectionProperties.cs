/*
 * Mutable holder for three connection values: the VFD number, the VCR index and
 * ServerFasDllLocalAddr.
 */
using System;

namespace RENNELIX.CommLayerH1
{
    ////////////////////////////////////////////////////////////
    //
    //  TH1CLConnectionProperties
    //
    ////////////////////////////////////////////////////////////
    public class TH1CLConnectionProperties
    {
        private byte _VFDNumber;
        private UInt16 _VCRIndex;
        private UInt32 _serverFasDllLocalAddr;

        /// <summary>
        /// All three values start at 0; callers fill them through the setters or use the other
        /// constructor.
        /// </summary>
        public TH1CLConnectionProperties()
        {
            _VFDNumber = 0;
            _VCRIndex = 0;
            _serverFasDllLocalAddr = 0;
        }

        public TH1CLConnectionProperties(byte numberVFD, UInt16 index, UInt32 serverFASDllLocalAddr)
        {
            _VFDNumber = numberVFD;
            _VCRIndex = index;
            _serverFasDllLocalAddr = serverFASDllLocalAddr;
        }

        /// <summary>
        /// The setters accept any value of their type; nothing is range-checked here.
        /// </summary>
        public byte VFDNumber { get { return _VFDNumber; } set { _VFDNumber = value; } }
        public UInt16 VCRIndex { get { return _VCRIndex; } set { _VCRIndex = value; } }
        public UInt32 ServerFasDllLocalAddr { get { return _serverFasDllLocalAddr; } set { _serverFasDllLocalAddr = value; } }
    }
}
