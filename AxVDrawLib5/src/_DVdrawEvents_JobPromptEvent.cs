/*
 * Carries one prompt string, copied as passed; because it is a public field, a handler can read or
 * replace the text on this instance.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when the current job sends  prompt, command line history will be set to prompt text
    /// </summary>
    public class _DVdrawEvents_JobPromptEvent
    {
        /// <summary>
        /// prompt message
        /// </summary>
        public string promptText;
        /// <param name="promptText">prompt message</param>
        public _DVdrawEvents_JobPromptEvent(string promptText)
        {
            this.promptText = promptText;
        }
    }
}
