/*
 * A DDS item that also owns a template parameter set and stores help text and a label, which the
 * Label and Help overrides return. The shorter constructor leaves all three null, so Label and
 * Help then return null. Disposing frees the parameter set before the base item.
 */
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;

namespace RENNELIX.LibraryManager
{
    public class TDDSTemplate : TDDSItem
    {
        TTemplateParameterSet _parameterSet;
        string _help;
        string _label;

        /// <summary>
        /// Passes the block handle and the native item to the base.
        /// </summary>
        public unsafe TDDSTemplate(int hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
        {
        }

        /// <summary>
        /// A template with its parameter set, which it owns, its help text and its label.
        /// </summary>
        public unsafe TDDSTemplate(int hBlock, IBLDDSItem* iblddsItem, TTemplateParameterSet parameterSet, string help, string label) : base(hBlock, iblddsItem)
        {
            _parameterSet = parameterSet;
            _help = help;
            _label = label;
        }

        /// <summary>
        /// Nulling the field after disposing keeps a second Dispose from disposing the set again.
        /// </summary>
        private void __Dispose()
        {
            if (_parameterSet != null)
            {
                _parameterSet.Dispose();
                _parameterSet = null;
            }
        }

        public override string Label
        {
            get { return this._label; }
        }

        public override string Help
        {
            get { return this._help; }
        }

        public TTemplateParameterSet ParameterSet
        {
            get { return this._parameterSet; }
        }

        /// <summary>
        /// The finally makes base.Dispose(true) run even if disposing the set throws; the finalizer
        /// path leaves the managed set alone.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.__Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }

    }
}
