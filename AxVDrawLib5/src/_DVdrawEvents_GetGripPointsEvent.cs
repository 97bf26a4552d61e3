/*
 * Carries the vdFigure, the grips vdxyzlist and a short cancel; all three are public fields that a
 * handler can read or replace.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_GetGripPointsEvent
    {
        public VDrawI5.vdFigure vdEntityObject;
        public VDrawI5.vdxyzlist grips;
        public short cancel;

        public _DVdrawEvents_GetGripPointsEvent(VDrawI5.vdFigure vdEntityObject, VDrawI5.vdxyzlist grips, short cancel)
        {
            this.vdEntityObject = vdEntityObject;
            this.grips = grips;
            this.cancel = cancel;
        }
    }
}
