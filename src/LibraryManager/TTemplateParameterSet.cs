/*
 * Owns a native template parameter set and the list of TTemplateParameter objects that goes with
 * it, and finds a parameter by address. Disposing disposes each parameter, empties and drops the
 * list, then releases the native set. Afterwards TemplateParameters returns null and
 * GetTemplateParameter returns null for any address.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;

namespace RENNELIX.LibraryManager
{
    public partial class TTemplateParameterSet : IDisposable
    {
        unsafe IBLTemplateParameterSet* _iblSet;
        private List<TTemplateParameter> _templateParameters;

        /// <summary>
        /// A template parameter set on the native set, whose reference it takes over, with its
        /// template parameters, which it owns.
        /// </summary>
        public unsafe TTemplateParameterSet(IBLTemplateParameterSet* iblSet, List<TTemplateParameter> templateParameters)
        {
            this._iblSet = iblSet;
            this._templateParameters = templateParameters;
        }

        private void __Dispose()
        {
            if (_templateParameters != null)
            {
                for (int i = 0; i < _templateParameters.Count; i++)
                {
                    if (_templateParameters[i] != null)
                        _templateParameters[i].Dispose();
                }
                // Cleared as well as dropped, so a caller still holding the list from
                // TemplateParameters sees it empty rather than full of disposed parameters.
                _templateParameters.Clear();
                _templateParameters = null;
            }

            this.__Finalize();
        }

        /// <summary>
        /// Releases the native template parameter set once; later calls do nothing.
        /// </summary>
        private unsafe void __Finalize()
        {
            if (this._iblSet != null)
            {
                ((IBLBase*)this._iblSet)->Release();
                this._iblSet = null;
            }
        }

        public List<TTemplateParameter> TemplateParameters
        {
            get { return this._templateParameters; }
        }

        /// <summary>
        /// Linear search that applies TDDSAddress.Equals to each stored address and returns the
        /// first match, or null. A null or empty list returns null, and null entries or entries
        /// without an address are skipped.
        /// </summary>
        public TTemplateParameter GetTemplateParameter(TDDSAddress address)
        {
            TTemplateParameter searchedParameter = null;
            // Never changes, so the test below is simply whether Equals returned true.
            Boolean found = true;
            TTemplateParameter parameter = null;
            TDDSAddress currentAddress = null;

            if (_templateParameters == null)
                return (null);

            if (_templateParameters.Count == 0)
                return (null);

            for (int i = 0; i < _templateParameters.Count; i++)
            {
                parameter = _templateParameters[i];
                if (parameter == null)
                    continue;

                currentAddress = parameter.Address;
                if (currentAddress == null)
                    continue;

                if (currentAddress.Equals(address) == found)
                {
                    searchedParameter = parameter;
                    break;
                }
                else
                    continue;
            }

            return (searchedParameter);
        }
        /// <summary>
        /// The finalizer path only releases the native set; the parameters are left to their own
        /// cleanup.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.__Dispose();
            }
            else
            {
                this.__Finalize();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
