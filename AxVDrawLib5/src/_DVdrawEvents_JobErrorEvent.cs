/*
 * Names the job only; there is no exception or message field, so a handler learns which job failed
 * but not why.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when an exception is thrown during the execution of the job
    /// </summary>
    public class _DVdrawEvents_JobErrorEvent
    {
        /// <summary>
        /// the name of the job
        /// </summary>
        public string jobName;
        /// <param name="jobName">the name of the job</param>
        public _DVdrawEvents_JobErrorEvent(string jobName)
        {
            this.jobName = jobName;
        }
    }
}
