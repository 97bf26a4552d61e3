/*
 * Holds only the jobName string, copied as passed, and has no cancel or result field for a handler
 * to set.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when the execution of specified job is ended
    /// </summary>
    public class _DVdrawEvents_JobEndEvent
    {
        /// <summary>
        /// the name of the job
        /// </summary>
        public string jobName;

        /// <param name="jobName">the name of the job</param>
        public _DVdrawEvents_JobEndEvent(string jobName)
        {
            this.jobName = jobName;
        }
    }
}
