/*
 * Names the job and carries a short cancel that a handler may overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_JobLoopEvent
    {
        public string jobName;
        public short cancel;

        public _DVdrawEvents_JobLoopEvent(string jobName, short cancel)
        {
            this.jobName = jobName;
            this.cancel = cancel;
        }
    }
}
