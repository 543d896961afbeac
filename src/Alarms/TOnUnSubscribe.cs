/*
 * Notification raised when an unsubscribe callback arrives, carrying only the handle and ID passed
 * to its base.
 */
namespace RENNELIX.Alarms
{
    public class TOnUnSubscribe : CNotififier
    {
        public TOnUnSubscribe(uint hCLHandle, uint ulID) : base(hCLHandle, ulID)
        {
        }

        private void Destroy()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.Destroy();
                }
                finally
                {
                    // Base disposal sits in finally so it still runs if Destroy throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

}
