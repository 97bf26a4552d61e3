/*
 * Names the job about to run and carries a short cancel.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs before the execution of the job is started 
    /// </summary>
    public class _DVdrawEvents_JobStartEvent
    {
        /// <summary>
        /// the name of the job
        /// </summary>
        public string jobName;
        /// <summary>
        /// cancel has no doc comment; it is a short set from the constructor that a handler may
        /// overwrite on this instance.
        /// </summary>
        public short cancel;

        /// <param name="jobName">the name of the job</param>
        public _DVdrawEvents_JobStartEvent(string jobName, short cancel)
        {
            this.jobName = jobName;
            this.cancel = cancel;
        }
    }
}
