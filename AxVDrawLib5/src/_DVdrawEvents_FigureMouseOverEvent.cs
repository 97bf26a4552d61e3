/*
 * Forwards the vdDocument that raised the notification and its vdFigureMouseEventArgs unchanged;
 * both are stored as given, with no null check.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_FigureMouseOverEvent
    {
        public VDrawI5.vdDocument sender;
        public VDrawI5.vdFigureMouseEventArgs args;

        public _DVdrawEvents_FigureMouseOverEvent(VDrawI5.vdDocument sender, VDrawI5.vdFigureMouseEventArgs args)
        {
            this.sender = sender;
            this.args = args;
        }
    }
}
