/*
 * Holds the three delegate types and instances that TLiveListEventer hands to native code as
 * function pointers. Keeping them in one object lets a single GC root keep all three alive.
 */
namespace RENNELIX.LiveList
{
    internal class TLiveListDelegates
    {
        public unsafe delegate void TOnLivelistChangedDelegate(IBLEnumerator* pEnum);
        public delegate void TOnUpdateLinkUnpollRangeCompleteDelegate(uint ulInvokeID);
        public unsafe delegate void TOnUpdateLinkUnpollRangeErrorDelegate(uint ulInvokeID, IBLFFErrorInfo* pErrorInfo);

        public TOnLivelistChangedDelegate OnLiveListChanged;
        public TOnUpdateLinkUnpollRangeCompleteDelegate OnUpdateLinkUnpollRangeComplete;
        public TOnUpdateLinkUnpollRangeErrorDelegate OnUpdateLinkUnpollRangeError;
    }
}
