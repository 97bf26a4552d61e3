    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;

namespace selbeZa
{
    #region zenlelixPointDataChart
    //===========================================
    // zenlelixPointDataChart
    //===========================================
    public class zenlelixPointDataChart
    {
        public double x;
        public double y;

        public zenlelixPointDataChart(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    } // endregion
    #endregion zenlelixPointDataChart

    // ======================================================
    #region zenlelixSeriesDataChart
    //===========================================
    // zenlelixSeriesDataChart
    //===========================================
    public class zenlelixSeriesDataChart
    {
        public string Nome;
        public String AxisX;
        public String AxisY;
        public zenlelixChartType type;
        public List<zenlelixPointDataChart> Points;

        public zenlelixSeriesDataChart(string Nome, String AxisX, String AxisY, zenlelixChartType type)
        {
            this.Nome = Nome;
            this.AxisX = AxisX;
            this.AxisY = AxisY;
            this.type = type;
            Points = new List<zenlelixPointDataChart>();

        }

        public void addPoint(double x, double y)
        {
            Points.Add(new zenlelixPointDataChart(x, y));
        }
    } // endregion
    #endregion zenlelixSeriesDataChart

    // ======================================================
    #region zenlelixChartData
    //===========================================
    // zenlelixChartData
    //===========================================
    [Serializable]
    public class zenlelixChartData
    {
        public string Title;

        public List<zenlelixSeriesDataChart> Series;

        public bool bAxisXLog = false;
        public bool bAxisYLog = false;

        public double minX = 0;
        public double maxX = 0;

        public zenlelixChartData()
        {
            Series = new List<zenlelixSeriesDataChart>();
        }

        public void addSeries(zenlelixSeriesDataChart serie)
        {
            Series.Add(serie);
        }
    } // endregion
    #endregion zenlelixChartData

}
