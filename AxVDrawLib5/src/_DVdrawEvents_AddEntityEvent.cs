/*
 * Carries the vdPrimary about to be added and a short cancel that a handler may overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_AddEntityEvent
    {
        public VDrawI5.vdPrimary entity;
        public short cancel;

        public _DVdrawEvents_AddEntityEvent(VDrawI5.vdPrimary entity, short cancel)
        {
            this.entity = entity;
            this.cancel = cancel;
        }
    }
}
