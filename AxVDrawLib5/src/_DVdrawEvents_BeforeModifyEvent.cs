/*
 * Carries a vdPrimary, a modificationType string, newValue and exValue (both typed object, so
 * value types arrive boxed) and a short cancel that a handler may overwrite in place.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_BeforeModifyEvent
    {
        public VDrawI5.vdPrimary figure;
        public string modificationType;
        public object newValue;
        public object exValue;
        public short cancel;

        public _DVdrawEvents_BeforeModifyEvent(VDrawI5.vdPrimary figure, string modificationType, object newValue, object exValue, short cancel)
        {
            this.figure = figure;
            this.modificationType = modificationType;
            this.newValue = newValue;
            this.exValue = exValue;
            this.cancel = cancel;
        }
    }
}
