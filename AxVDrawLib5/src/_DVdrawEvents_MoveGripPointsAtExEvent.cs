/*
 * Describes a grip move on one vdFigure: indexes, the dx, dy and dz doubles, and a writable short
 * cancel.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_MoveGripPointsAtExEvent
    {
        public VDrawI5.vdFigure vdEntityObject;
        /// <summary>
        /// indexes is typed object, so its concrete shape comes from the raiser and must be cast by
        /// the handler.
        /// </summary>
        public object indexes;
        public double dx;
        public double dy;
        public double dz;
        public short cancel;

        public _DVdrawEvents_MoveGripPointsAtExEvent(VDrawI5.vdFigure vdEntityObject, object indexes, double dx, double dy, double dz, short cancel)
        {
            this.vdEntityObject = vdEntityObject;
            this.indexes = indexes;
            this.dx = dx;
            this.dy = dy;
            this.dz = dz;
            this.cancel = cancel;
        }
    }
}
