/*
 * Reports a progress step as a short percent with a short cancel; both fields are public, so a
 * handler writes its answer straight into this instance.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when any progress is advanced
    /// </summary>
    public class _DVdrawEvents_ProgressBarPercentEvent
    {
        /// <summary>
        /// the advanced percent of progress
        /// </summary>
        public short percent;
        /// <summary>
        /// if cancel property is set to true, the progress and the execution of job will be stopped
        /// </summary>
        public short cancel;
        /// <param name="percent">the advanced percent of progress</param>
        /// <param name="cancel">if cancel property is set to true, the progress and the execution of job will be stopped</param>
        public _DVdrawEvents_ProgressBarPercentEvent(short percent, short cancel)
        {
            // percent is a short, so any value from -32768 to 32767 fits; nothing here clamps it
            // to 0 through 100.
            this.percent = percent;
            this.cancel = cancel;
        }
    }
}
