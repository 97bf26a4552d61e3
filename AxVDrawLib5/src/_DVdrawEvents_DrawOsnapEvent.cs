/*
 * Carries the vdRender, a VdConstOsnap osnapType and a short cancel that a handler may overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_DrawOsnapEvent
    {
        public VDrawI5.vdRender render;
        public VDrawI5.VdConstOsnap osnapType;
        public short cancel;

        public _DVdrawEvents_DrawOsnapEvent(VDrawI5.vdRender render, VDrawI5.VdConstOsnap osnapType, short cancel)
        {
            this.render = render;
            this.osnapType = osnapType;
            this.cancel = cancel;
        }
    }
}
