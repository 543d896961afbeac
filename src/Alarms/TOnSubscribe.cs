/*
 * Notification raised when a subscribe callback arrives; it adds nothing to the handle and ID kept
 * by its base.
 */
namespace RENNELIX.Alarms
{
    public class TOnSubscribe : CNotififier
    {
        public TOnSubscribe(uint hCLHandle, uint ulID) : base(hCLHandle, ulID)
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
                    // The finally makes the base dispose run even if Destroy throws.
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
