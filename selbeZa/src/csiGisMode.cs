/*
 * Wraps one IEdsGISView reference; the parameterless constructor leaves it null.
 */
namespace selbeZa
{
    public class csiGisMode
    {
        public IEdsGISView gisView;

        public csiGisMode() { }

        public csiGisMode(IEdsGISView gisView)
        {
            this.gisView = gisView;
        }
    }
}
