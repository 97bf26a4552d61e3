/*
 * Matches the action mouse-down carrier exactly, with jobName, button, shift, x, y and a short
 * cancel; a handler overwrites cancel on this instance to give its answer.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_JobMouseDownEvent
    {
        public string jobName;
        public short button;
        public short shift;
        public double x;
        public double y;
        public short cancel;

        public _DVdrawEvents_JobMouseDownEvent(string jobName, short button, short shift, double x, double y, short cancel)
        {
            this.jobName = jobName;
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
            this.cancel = cancel;
        }
    }
}
