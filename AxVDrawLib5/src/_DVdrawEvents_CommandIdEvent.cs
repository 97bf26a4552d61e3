/*
 * Wraps a single int cmdid so several notifications can share one carrier type; nothing checks or
 * limits its range.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// the parameter for command id, used by many events in this section.
    /// </summary>
    public class _DVdrawEvents_CommandIdEvent
    {
        public int cmdid;

        /// <param name="cmdid">command id</param>
        public _DVdrawEvents_CommandIdEvent(int cmdid)
        {
            this.cmdid = cmdid;
        }
    }
}
