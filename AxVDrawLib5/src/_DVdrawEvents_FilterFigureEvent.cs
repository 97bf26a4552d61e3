/*
 * Carries a short jobId, a vdFigure and a short cancel; a handler overwrites cancel on this
 * instance to answer the filter.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_FilterFigureEvent
    {
        public short jobId;
        public VDrawI5.vdFigure figure;
        public short cancel;

        public _DVdrawEvents_FilterFigureEvent(short jobId, VDrawI5.vdFigure figure, short cancel)
        {
            this.jobId = jobId;
            this.figure = figure;
            this.cancel = cancel;
        }
    }
}
