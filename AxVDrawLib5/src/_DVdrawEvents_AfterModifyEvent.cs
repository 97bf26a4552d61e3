/*
 * Carries the modified vdPrimary and a modificationType string, with no cancel or value fields,
 * unlike the before-modify carrier.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_AfterModifyEvent
    {
        public VDrawI5.vdPrimary figure;
        public string modificationType;

        public _DVdrawEvents_AfterModifyEvent(VDrawI5.vdPrimary figure, string modificationType)
        {
            this.figure = figure;
            this.modificationType = modificationType;
        }
    }
}
