/*
 * Holds a chart view and an integer mode as one value, both set by the constructor.
 */
namespace selbeZa
{
    public struct csiChartMode
    {
        public IEdsChartView chartView;
        public int mode;
        
        public csiChartMode(IEdsChartView chartView, int mode)
        {           
            this.chartView = chartView;
            this.mode = mode;
        }
    }
}
