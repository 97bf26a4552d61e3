/*
 * Carries the vdPrimary targeted for erasing and a short cancel that a handler may overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_EraseEntityEvent
    {
        public VDrawI5.vdPrimary entity;
        public short cancel;

        public _DVdrawEvents_EraseEntityEvent(VDrawI5.vdPrimary entity, short cancel)
        {
            this.entity = entity;
            this.cancel = cancel;
        }
    }
}
