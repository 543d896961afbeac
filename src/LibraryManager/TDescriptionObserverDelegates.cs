/*
 * Holds the callback type and the one instance that TDDSDescriptionObserver roots and passes to
 * native code.
 */
using System;
using RENNELIX.LibraryManager;
namespace RENNELIX.LibraryManager
{
    class TDescriptionObserverDelegates
    {

        public unsafe delegate void TUpdateDelegate(UInt32 iidAddress, IBLBase* pIAddress);
        public TUpdateDelegate Update;
    }
}
