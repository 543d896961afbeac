/*
 * Abstract bases for network access properties and for the results of validating them. Each base
 * offers kind tests that return false here, so a test returns true only where a derived class
 * overrides it. Neither base holds resources; Dispose only calls empty release methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RENNELIX.Common {
    unsafe public abstract class TNetworkAccessProperties : IDisposable
    {
        
        /// <summary>
        /// Each derived class supplies its own checks and returns them as an enumerator of results.
        /// </summary>
        abstract public IEnumerator<INetworkAccessPropertiesValidationResult> ValidateProperties();
        
        public TNetworkAccessProperties()
        {
        }
        
        private void ReleaseResources()
        {
        }
        
        private void ReleaseUnmanagedResources()
        {
        }
        
        /// <summary>
        /// False in the base; a derived class overrides the test matching its own kind.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsMobiLinkProperties()
        {
            return false;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsFFusbProperties()
        {
            return false;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsHseProperties()
        {
            return false;
        }
        
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                this.ReleaseResources();
            }
            else {
                this.ReleaseUnmanagedResources();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    
    unsafe public abstract class TNetworkAccessPropertiesValidationResult : INetworkAccessPropertiesValidationResult, IDisposable
    {
        
        public TNetworkAccessPropertiesValidationResult()
        {
        }
        
        private void ReleaseResources()
        {
        }
        
        private void ReleaseUnmanagedResources()
        {
        }
        
        /// <summary>
        /// Four kind tests, all false here; a result whose class overrides none of them answers
        /// false to every one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsHseValidationResult()
        {
            return false;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsFFusbValidationResult()
        {
            return false;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsMobiLinkValidationResult()
        {
            return false;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsH1ValidationResult()
        {
            return false;
        }
        
        /// <summary>
        /// Both branches call methods with empty bodies, so disposing releases nothing at this
        /// level.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                this.ReleaseResources();
            }
            else {
                this.ReleaseUnmanagedResources();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
