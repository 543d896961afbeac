/*
 * Adds nothing to TDDSItem: its constructor passes the block handle and native item straight to
 * the base.
 */
using System;
using RENNELIX.LibraryManager;

namespace RENNELIX.LibraryManager
{
    public class TDDSGrid : TDDSItem
    {
        public unsafe TDDSGrid(Int32 hBlock, IBLDDSItem* iblddsItem)
            : base(hBlock, iblddsItem)
        {
        }
    }
}
