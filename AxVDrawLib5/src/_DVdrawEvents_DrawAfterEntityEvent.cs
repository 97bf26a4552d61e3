/*
 * Pairs the vdRender with the vdFigure just drawn and, unlike the entity-draw carrier, has no
 * cancel field.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_DrawAfterEntityEvent
    {
        public VDrawI5.vdRender render;
        public VDrawI5.vdFigure vdEntityObject;

        public _DVdrawEvents_DrawAfterEntityEvent(VDrawI5.vdRender render, VDrawI5.vdFigure vdEntityObject)
        {
            this.render = render;
            this.vdEntityObject = vdEntityObject;
        }
    }
}
