/*
 * Adds nothing to TDDSItem: its constructor passes the block handle and native item straight to
 * the base.
 */
using System;
using RENNELIX.LibraryManager;

namespace RENNELIX.LibraryManager
{
    public class TDDSWaveForm : TDDSItem
    {
        public unsafe TDDSWaveForm(Int32 hBlock, IBLDDSItem* iblddsItem)
            : base(hBlock, iblddsItem)
        {
        }
    }
}
