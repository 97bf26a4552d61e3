    /*
     * Holds chart data: a csiChartData has a title, a list of series, logarithmic flags per axis
     * and an X range; each csiSeriesDataChart has a name, axis labels, a chart type and its
     * points, each an x,y pair. A chart is built by appending points to a series with addPoint,
     * then adding the series with addSeries. Both lists start empty in their constructors.
     */
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;

namespace selbeZa
{
    #region csiPointDataChart
    //===========================================
    // csiPointDataChart
    //===========================================
    public class csiPointDataChart
    {
        public double x;
        public double y;

        public csiPointDataChart(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    } // endregion
    #endregion csiPointDataChart

    // ======================================================
    #region csiSeriesDataChart
    //===========================================
    // csiSeriesDataChart
    //===========================================
    public class csiSeriesDataChart
    {
        public string Nome;
        public String AxisX;
        public String AxisY;
        public csiChartType type;
        /// <summary>
        /// Points keep the order of addPoint calls and are neither sorted nor deduplicated.
        /// </summary>
        public List<csiPointDataChart> Points;

        public csiSeriesDataChart(string Nome, String AxisX, String AxisY, csiChartType type)
        {
            this.Nome = Nome;
            this.AxisX = AxisX;
            this.AxisY = AxisY;
            this.type = type;
            Points = new List<csiPointDataChart>();

        }

        public void addPoint(double x, double y)
        {
            Points.Add(new csiPointDataChart(x, y));
        }
    } // endregion
    #endregion csiSeriesDataChart

    // ======================================================
    #region csiChartData
    //===========================================
    // csiChartData
    //===========================================
    [Serializable]
    public class csiChartData
    {
        public string Title;

        public List<csiSeriesDataChart> Series;

        /// <summary>
        /// Both flags start false, so the axes are linear unless a caller sets them.
        /// </summary>
        public bool bAxisXLog = false;
        public bool bAxisYLog = false;

        /// <summary>
        /// Both start at 0 and are not computed from the points.
        /// </summary>
        public double minX = 0;
        public double maxX = 0;

        public csiChartData()
        {
            Series = new List<csiSeriesDataChart>();
        }

        public void addSeries(csiSeriesDataChart serie)
        {
            // The series is stored by reference.
            Series.Add(serie);
        }
    } // endregion
    #endregion csiChartData

}
