/*
 * Reports a command-line command by name, with the isDefaultImplemented flag and a bool result.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when user executes the command through command line
    /// </summary>
    public class _DVdrawEvents_CommandLineExecuteEvent
    {
        /// <summary>
        /// the name of the command
        /// </summary>
        public string commandname;
        /// <summary>
        /// if the command is implemented within vdrawcontrol or base classes
        /// </summary>
        public bool isDefaultImplemented;
        /// <summary>
        /// success has no doc comment, but it is a public bool set from the constructor, so a
        /// handler can overwrite it on this shared instance to report the outcome.
        /// </summary>
        public bool success;
        /// <param name="commandname">the name of the command</param>
        /// <param name="isDefaultImplemented">if the command is implemented within vdrawcontrol or base classes</param>
        public _DVdrawEvents_CommandLineExecuteEvent(string commandname, bool isDefaultImplemented, bool success)
        {
            this.commandname = commandname;
            this.isDefaultImplemented = isDefaultImplemented;
            this.success = success;
        }
    }
}
