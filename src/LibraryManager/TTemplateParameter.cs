/*
 * Builds the managed view of one native template parameter: its address, value and parameter, the
 * variable type reached through the parameter's item structure, an optional member name and the
 * block it belongs to. The constructor reads the native parts, picks one of three builders by the
 * structure's item type and then resolves the block. It disposes the structure whether or not
 * these steps throw. Each builder walks child enumerators of TDDSItemStructure and, in its
 * finally, disposes every structure and enumerator it still holds. Disposing frees the value and
 * parameter and releases the native pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;

namespace RENNELIX.LibraryManager
{
    public partial class TTemplateParameter : IDisposable
    {
        /// <summary>
        /// Owned reference, released in __Finalize.
        /// </summary>
        unsafe IBLTemplateParameter* _iblTemplateParameter;

        TDDSParameter _parameter;
        TPCValue _value;
        TDDSAddress _address;
        /// <summary>
        /// Set by the record builder to the member's name and by the array builder to the
        /// sub-index; stays null for a simple variable.
        /// </summary>
        string _memberName;
        TDDSVarType _varType;
        /// <summary>
        /// Not owned: __Dispose only drops this reference and never disposes the block.
        /// </summary>
        TDDSBlock _block;

        /// <summary>
        /// Takes over the reference to the native template parameter and reads its address, value,
        /// parameter (with its name) and item structure. The parameter's item type decides what is
        /// built: a record member or an array element at the address's sub-index, else a simple
        /// variable. The block is looked up in fbapVFD when one is given, else taken from the
        /// parameter's parent.
        /// </summary>
        internal unsafe TTemplateParameter(IBLTemplateParameter* iblTemplateParameter, TFBAPVFD fbapVFD)
        {
            IBLBase* address = null;
            IBLPCValue* value = null;
            IBLDDSItem* parameter = null;
            IBLDDSItemStructure* itemStructure = null;
            TDDSItemStructure paramStructure = null;

            this._iblTemplateParameter = iblTemplateParameter;
            iblTemplateParameter->GetAddress(&address);
            // The address is read first and converted before its native object is released. Every
            // later step reads this._address: the parameter's block handle, the builders'
            // sub-index and the block lookup.
            this._address = TDDSAddress.FromNative(address);
            Module1.Release((DDSAddress*)address);
            iblTemplateParameter->GetValue(&value);
            this._value = new TPCValue(value);
            iblTemplateParameter->GetParameter(&parameter);
            // The parameter gets the address's block handle and the item's name; its other
            // constructor arguments are null, zero or false.
            this._parameter = new TDDSParameter(this._address.BlockHandle, parameter, TDDSItemStructure.GetItemName(parameter), null, null, 0, false, false);
            iblTemplateParameter->GetItemStructure(&itemStructure);
            // Used only inside this constructor; the finally below disposes it.
            paramStructure = new TDDSItemStructure(itemStructure);

            try
            {
                // Example: a record parameter at sub-index 2 takes the name and variable type of
                // the record's second member. An array parameter at sub-index 2 takes the
                // element's type and the member name "2". Any other item type only takes a
                // variable type.
                switch (paramStructure.ItemType)
                {
                    case E_DD_N_ITEM_TYPE.ITEM_TYPE_N_RECORD:
                        this.BuildRecordInfo(paramStructure, this._address.SubIndex);
                        break;
                    case E_DD_N_ITEM_TYPE.ITEM_TYPE_N_ARRAY:
                        this.BuildArrayInfo(paramStructure, this._address.SubIndex);
                        break;
                    default:
                        this.BuildVarInfo(paramStructure);
                        break;
                }
                // Runs only after a builder has succeeded, so a malformed structure stops
                // construction before any block is looked up.
                this.ResolveBlockReference(fbapVFD, paramStructure);
            }
            finally
            {
                paramStructure.Dispose();
            }
        }

        /// <summary>
        /// Value and parameter are disposed and nulled, so a second call skips them; the native
        /// pointer is released last.
        /// </summary>
        private void __Dispose()
        {
            if (_value != null)
            {
                _value.Dispose();
                _value = null;
            }

            if (_parameter != null)
            {
                _parameter.Dispose();
                _parameter = null;
            }

            _block = null;

            this.__Finalize();
        }

        /// <summary>
        /// Releases the native template parameter once; later calls do nothing.
        /// </summary>
        private unsafe void __Finalize()
        {
            if (this._iblTemplateParameter != null)
            {
                ((IBLBase*)this._iblTemplateParameter)->Release();
                this._iblTemplateParameter = null;
            }
        }

        public TDDSParameter Parameter
        {
            get { return this._parameter; }
        }
        public TDDSAddress Address
        {
            get { return this._address; }
        }
        public string MemberName
        {
            get { return this._memberName; }
        }
        public TDDSVarType VariableType
        {
            get { return this._varType; }
        }
        public TPCValue Value
        {
            get { return this._value; }
        }

        public TDDSBlock Block
        {
            get { return this._block; }
        }
        /// <summary>
        /// Walks three levels. First it takes the last non-null child of the parameter structure.
        /// Then it takes the child at 1-based position index among that child's non-null children,
        /// which must be a member. Last it takes the first non-null child of that member, which
        /// must be a variable.
        /// </summary>
        private void BuildRecordInfo(TDDSItemStructure paramStructure, int index)
        {
            if (paramStructure == null)
                throw new TAPIException(TAPIError.InvalidPointer);

            TDDSItemStructure recordDefinitionSub = null;
            TDDSItemStructure recordMember = null;

            TDDSItemStructure memberStructure = null;

            IEnumerator<TDDSItemStructure> paramEnumerator = null;
            IEnumerator<TDDSItemStructure> endEnumerator = null;
            IEnumerator<TDDSItemStructure> memberEnumerator = null;
            TDDSMember member = null;

            recordDefinitionSub = null;
            recordMember = null;

            memberStructure = null;

            paramEnumerator = null;
            endEnumerator = null;
            memberEnumerator = null;
            member = null;

            int i;

            try
            {
                paramEnumerator = paramStructure.Childs;
                if (paramEnumerator == null)
                    throw (new TAPIException(TAPIError.InvalidPointer));
                paramEnumerator.Reset();
                // Every non-null child overwrites the previous one, so the last one wins.
                while (paramEnumerator.MoveNext())
                {
                    if (paramEnumerator.Current == null)
                        continue;

                    recordDefinitionSub = paramEnumerator.Current;
                }
                if (recordDefinitionSub == null)
                    throw (new TAPIException(TAPIError.InvalidPointer));

                // Disposed and nulled here so the finally skips it; endEnumerator is handled the
                // same way below.
                paramEnumerator.Reset();
                paramEnumerator.Dispose();
                paramEnumerator = null;

                endEnumerator = recordDefinitionSub.Childs;
                if (endEnumerator == null)
                    throw (new TAPIException(TAPIError.InvalidPointer));

                // Counting starts at 1, and only non-null children count. Example: with index 3
                // and children A, null, B, C, A is 1, the null is skipped, B is 2 and C is taken.
                // An index of 0 or below, or past the last child, leaves recordMember null and
                // throws InvalidArgument.
                i = 1;
                endEnumerator.Reset();
                while (endEnumerator.MoveNext())
                {
                    if (endEnumerator.Current == null)
                        continue;

                    if (i == index)
                    {
                        recordMember = endEnumerator.Current;
                        break;
                    }

                    i++;
                }
                endEnumerator.Reset();
                endEnumerator.Dispose();
                endEnumerator = null;

                if (recordMember == null)
                    throw (new TAPIException(TAPIError.InvalidArgument));

                if (recordMember.ItemType != E_DD_N_ITEM_TYPE.ITEM_TYPE_N_MEMBER)
                    throw (new TAPIException(TAPIError.InvalidArgument));

                // The cast expects a member item to carry a TDDSMember; its name is copied out
                // before the finally disposes the member.
                member = (TDDSMember)recordMember.SpecificItem;

                this._memberName = member.Name;

                memberEnumerator = recordMember.Childs;
                if (memberEnumerator == null)
                    throw new TAPIException(TAPIError.InvalidPointer);

                memberEnumerator.Reset();
                // Only the first non-null child of the member is examined.
                while (memberEnumerator.MoveNext())
                {
                    if (memberEnumerator.Current == null)
                        continue;

                    memberStructure = memberEnumerator.Current;
                    break;
                }

                if (memberStructure == null)
                    throw (new TAPIException(TAPIError.InvalidArgument));

                if (memberStructure.ItemType != E_DD_N_ITEM_TYPE.ITEM_TYPE_N_VARIABLE)
                    throw (new TAPIException(TAPIError.InvalidArgument));

                this._varType = (TDDSVarType)memberStructure.SpecificItem;
            }
            finally
            {
                // Runs on success and on failure alike and disposes whatever is still non-null.
                // Enumerators disposed in the try were nulled there, so they are not handled
                // twice.
                if (memberStructure != null)
                    memberStructure.Dispose();
                memberStructure = null;

                if (member != null)
                    member.Dispose();
                member = null;

                if (recordMember != null)
                    recordMember.Dispose();
                recordMember = null;

                if (recordDefinitionSub != null)
                    recordDefinitionSub.Dispose();
                recordDefinitionSub = null;

                if (paramEnumerator != null)
                {
                    paramEnumerator.Reset();
                    paramEnumerator.Dispose();
                }
                paramEnumerator = null;

                if (endEnumerator != null)
                {
                    endEnumerator.Reset();
                    endEnumerator.Dispose();
                }
                endEnumerator = null;

                if (memberEnumerator != null)
                {
                    memberEnumerator.Reset();
                    memberEnumerator.Dispose();
                }
                memberEnumerator = null;
            }

        }


        /// <summary>
        /// For a simple variable, the last non-null child of the parameter structure must itself be
        /// a variable. Its SpecificItem becomes the variable type, and no member name is set.
        /// </summary>
        private void BuildVarInfo(TDDSItemStructure paramStructure)
        {
            if (paramStructure == null)
                throw new TAPIException(TAPIError.InvalidPointer);

            TDDSItemStructure recordDefinition = null;

            IEnumerator<TDDSItemStructure> paramEnumerator = null;

            try
            {
                paramEnumerator = paramStructure.Childs;
                if (paramEnumerator == null)
                    throw (new TAPIException(TAPIError.InvalidPointer));

                paramEnumerator.Reset();
                while (paramEnumerator.MoveNext())
                {
                    if (paramEnumerator.Current == null)
                        continue;

                    recordDefinition = paramEnumerator.Current;
                }
                if (recordDefinition == null)
                    throw (new TAPIException(TAPIError.InvalidPointer));

                // A last child of any other type throws InvalidArgument, while having no non-null
                // child at all throws InvalidPointer.
                if (recordDefinition.ItemType != E_DD_N_ITEM_TYPE.ITEM_TYPE_N_VARIABLE)
                    throw (new TAPIException(TAPIError.InvalidArgument));

                this._varType = (TDDSVarType)recordDefinition.SpecificItem;
            }
            finally
            {
                if (recordDefinition != null)
                    recordDefinition.Dispose();
                recordDefinition = null;

                if (paramEnumerator != null)
                {
                    paramEnumerator.Reset();
                    paramEnumerator.Dispose();

                }
                paramEnumerator = null;
            }
        }

        /// <summary>
        /// Takes the last non-null child of the parameter structure, then the first non-null child
        /// below it, which must be a variable. The index never selects the element; it only becomes
        /// the member name.
        /// </summary>
        private void BuildArrayInfo(TDDSItemStructure paramStructure, int index)
        {
            if (paramStructure == null)
                throw new TAPIException(TAPIError.InvalidPointer);

            TDDSItemStructure endRef = null;
            TDDSItemStructure item = null;

            IEnumerator<TDDSItemStructure> paramEnumerator = null;
            IEnumerator<TDDSItemStructure> endEnumerator = null;

            endRef = null;
            item = null;

            paramEnumerator = null;
            endEnumerator = null;

            try
            {
                paramEnumerator = paramStructure.Childs;
                if (paramEnumerator == null)
                    throw (new TAPIException(TAPIError.InvalidPointer));

                paramEnumerator.Reset();
                while (paramEnumerator.MoveNext())
                {
                    if (paramEnumerator.Current == null)
                        continue;

                    endRef = paramEnumerator.Current;
                }
                if (endRef == null)
                    throw (new TAPIException(TAPIError.InvalidPointer));

                paramEnumerator.Reset();
                paramEnumerator.Dispose();
                paramEnumerator = null;

                endEnumerator = endRef.Childs;
                if (endEnumerator == null)
                    throw (new TAPIException(TAPIError.InvalidPointer));

                endEnumerator.Reset();
                while (endEnumerator.MoveNext())
                {
                    if (endEnumerator.Current == null)
                        continue;

                    item = endEnumerator.Current;
                    break;
                }

                // The second enumerator is disposed before the checks below, so a throw there
                // leaves only item and endRef for the finally.
                endEnumerator.Reset();
                endEnumerator.Dispose();
                endEnumerator = null;
                if (item == null)
                    throw (new TAPIException(TAPIError.InvalidArgument));

                if (item.ItemType != E_DD_N_ITEM_TYPE.ITEM_TYPE_N_VARIABLE)
                    throw (new TAPIException(TAPIError.InvalidArgument));

                this._varType = (TDDSVarType)item.SpecificItem;
                // Formats the sub-index as a decimal string, e.g. 12 gives "12".
                this._memberName = String.Format("{0}", index);

            }
            finally
            {
                if (item != null)
                    item.Dispose();
                item = null;

                if (endRef != null)
                    endRef.Dispose();
                endRef = null;

                if (paramEnumerator != null)
                {
                    paramEnumerator.Reset();
                    paramEnumerator.Dispose();
                }
                paramEnumerator = null;

                if (endEnumerator != null)
                {
                    endEnumerator.Reset();
                    endEnumerator.Dispose();
                }
                endEnumerator = null;
            }

        }
        /// <summary>
        /// With a VFD, the block is the one matching the address's block handle, and it stays null
        /// when none matches. Without one, the parent of the parameter structure must be a block
        /// item: a missing parent throws InvalidPointer and a non-block parent throws
        /// InvalidArgument.
        /// </summary>
        private void ResolveBlockReference(TFBAPVFD fbapVFD, TDDSItemStructure paramStructure)
        {
            TDDSItemStructure blockItem = null;

            blockItem = null;

            try
            {
                if (fbapVFD != null)
                {
                    this._block = fbapVFD.GetBlockByHandle(this._address.BlockHandle);
                }
                else
                {
                    blockItem = paramStructure.Parent;

                    if (blockItem == null)
                        throw new TAPIException(TAPIError.InvalidPointer);

                    if (blockItem.ItemType != E_DD_N_ITEM_TYPE.ITEM_TYPE_N_BLOCK)
                        throw (new TAPIException(TAPIError.InvalidArgument));

                    // _block keeps the SpecificItem reference while the finally disposes only the
                    // blockItem wrapper.
                    this._block = (TDDSBlock)blockItem.SpecificItem;
                }
            }
            finally
            {
                if (blockItem != null)
                    blockItem.Dispose();
                blockItem = null;
            }
        }
        /// <summary>
        /// The finalizer path only releases the native pointer; value and parameter are left to
        /// their own cleanup.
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
