/*
 * Declares the three managed callback signatures the native message object calls, each taking a
 * code and two zero-terminated strings, plus one field for each; TCITMessager fills the fields and
 * roots the object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace RENNELIX.Common {
    internal class TMessageDelegates
    {
        unsafe
            public delegate void TErrorDelegate(UInt32 Code, [InAttribute()] sbyte* pszAppId, [InAttribute()] sbyte* pszDescription);
        
        unsafe
            public delegate void TInformationDelegate(UInt32 Code, [InAttribute()] sbyte* pszAppId, [InAttribute()] sbyte* pszDescription);
        
        unsafe
            public delegate void TWarningDelegate(UInt32 Code, [InAttribute()] sbyte* pszAppId, [InAttribute()] sbyte* pszDescription);
        
        public TErrorDelegate Error;
        public TWarningDelegate Warning;
        public TInformationDelegate Information;
    }
}
