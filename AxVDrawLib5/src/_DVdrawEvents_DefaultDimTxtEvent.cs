/*
 * Carries a double length and a dimText string that a handler may replace in place.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_DefaultDimTxtEvent
    {
        public double length;
        public string dimText;

        public _DVdrawEvents_DefaultDimTxtEvent(double length, string dimText)
        {
            this.length = length;
            this.dimText = dimText;
        }
    }
}
