/*
 * Carries only the added vdPrimary; with no cancel field, the addition cannot be refused here.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_AfterAddEntityEvent
    {
        public VDrawI5.vdPrimary entity;

        public _DVdrawEvents_AfterAddEntityEvent(VDrawI5.vdPrimary entity)
        {
            this.entity = entity;
        }
    }
}
