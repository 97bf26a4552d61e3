/*
 * Estimates the characteristic value of a geotechnical parameter from measurements kept in a
 * one-column DataTable, which is persisted as a serialized string in the "data" variable. The
 * "Misure" command opens a data sheet on the table and writes it back to that string, and loadData
 * rebuilds the table from it. recalc copies the rows into Stat, chooses the distribution and the
 * value type from the FD and TipoVk strings, runs Stat.calcStat and stores N, Media, COV and Vk.
 * getChartData runs recalc before plotting each measurement against Stat.p, so the chart uses the
 * current table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace selbeZa
{
    public class csiStimaParametriKStat : csiCalcObject
    {
        // Liste
        #region csiLists
        public static string[] _ListofTipoVK = new string[] { "popolazione", "media" };
        /// <summary>
        /// The wording matters: recalc and getChartData pick the method by substring ("tangente",
        /// "logaritmo", "student", "sigma", "C.O.V."), and the first entry is the default the FD
        /// getter passes to getCheckString. For TipoVk, recalc treats any value containing "media"
        /// as the mean type and everything else as population.
        /// </summary>
        public static string[] _ListofFD = new string[] { "distribuzione normale della tangente", "distribuzione normale del logaritmo", "distribuzione di student", "metodo 3-sigma", "C.O.V. stimato" };
        #endregion

        #region csiProperties

        [Description("Nome del parametro geotecnico"), Category("A) Generale")]
        public string Parametro { set { setVar("Parametro", value); } get { return getVarS("Parametro"); } }
        /// <summary>
        /// Read-only in the grid. loadData, recalc and the Misure command keep it equal to the
        /// table's row count.
        /// </summary>
        [DisplayName("Numero misure"), Description("Numero delle misure da elaborare"), Category("A) Generale")]
        public int N { get { return getVarI("N"); } }
        [DisplayName("Tipologia del valore k"), Description("Tipologia del valore caratteristico"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoVk { set { setVar("TipoVk", value); } get { return getCheckString("TipoVk", _ListofTipoVK[0]); } }
        [DisplayName("Distribuzione"), Description("Distribuzione"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string FD { set { setVar("FD", value); } get { return getCheckString("FD", _ListofFD[0]); } }
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(3), DisplayName("Valore medio"), Description("Valore medio del campione"), Category("A) Generale")]
        public double Media { get { return getVarD("Media"); } }
        /// <summary>
        /// Both an output and an input: with "C.O.V. stimato", recalc passes the currently stored
        /// value to Stat.COV before calculating, then stores whatever Stat.COV holds afterwards.
        /// </summary>
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(3), DisplayName("C.O.V."), Description("Coefficiente di variazione"), Category("A) Generale")]
        public double COV { get { return getVarD("COV"); } }
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Valore k"), Description("Valore caratteristico"), Category("A) Generale")]
        public double Vk { get { return getVarD("Vk"); } }
        /// <summary>
        /// Serialized form of _data, hidden from the grid and rewritten only when the Misure data
        /// sheet is confirmed.
        /// </summary>
        [Browsable(false)]
        public string data { get { return getVarS("data"); } }

        #endregion

        #region costructors

        /// <summary>
        /// Does not call init, so _data stays null until loadData or the Misure command builds it.
        /// Until then getChartData returns null and recalc sets N and Media to 0.
        /// </summary>
        public csiStimaParametriKStat(csiComponent component) : base(component, 0)
        {
        }

        public csiStimaParametriKStat(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiStimaParametriKStat(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        #endregion
        #region methods

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// After base initialization, loadData rebuilds _data from the stored string so the table
        /// is ready for recalc and charting.
        /// </summary>
        public override void init()
        {
            base.init();
            // inizializzo la tabella dei dati
            loadData();
        }

        public override string objectName()
        {
            return "StimaParametriKStat";
        }

        public override int csiType()
        {
            return csiObjectsCode.csiStimaParametriKStat_code;
        }

        public override int getIcon(int mode)
        {
            return 291;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Both branches return a true check, so every mode reports the object as valid.
            if (mode == checkMode.chart)
                return csiCheck.getTrue();
            else
                return csiCheck.getTrue();
        }

        public override string[] getChartList()
        {
            return new string[] { "x-p" };
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            // Without a table there is nothing to plot, so null is returned before any
            // recalculation.
            if (Object.Equals(_data, null)) return null;

            csiChartData result = new csiChartData();
            csiSeriesDataChart s = null;

            // Devo prima di tutto triggerare il calcolo
            recalc("");

            // Only mode 1 builds a series; any other mode returns an empty csiChartData.
            if (mode.mode == 1)
            {
                result.Title = FD;
                // Costruisco la serie dei valori
                s = new csiSeriesDataChart("x-p", "x", "p", csiChartType.Point);
                // The loop index is 1-based, so row i-1 is read; the first column holds the
                // measured value.
                for (int i = 1; i <= _data.Rows.Count; i++)
                {
                    double val = Convert.ToDouble(_data.Rows[i - 1][0]);
                    // normalizzo val
                    double x = val;
                    // For the tangent case values are taken as degrees: 30 becomes tan(30·π/180) =
                    // 0.577, rounded to 0.58. For the logarithm case 10 becomes ln 10 = 2.30.
                    // Other methods use the raw value.
                    if (FD.Contains("tangente")) x = Math.Round(Math.Tan(val * Math.PI / 180),2);
                    else if (FD.Contains("logaritmo")) x = Math.Round(Math.Log(val),2);

                    // Each point pairs the transformed value with Stat.p of it, using the
                    // distribution that recalc has just set.
                    double p = Stat.p(x); s.addPoint(x, p);
                }
                result.addSeries(s);
            }

            return result;
        }

        public static DataTable createData()
        {
            DataTable data = new DataTable();
            data.TableName = "Parametri";
            data.Columns.Clear();
            data.Columns.Add(new DataColumn("Valore"));
            return data;
        }

        // Formal table routines
        /// <summary>
        /// Assicura la carico la tabella dei dati in _data.
        /// </summary>
        public void loadData()
        {
            // An existing table is reused so references to _data stay valid; its rows come from
            // deserializing the "data" string into it.
            if (Object.Equals(_data, null)) _data = createData();

            // Carico i dati
            ExtDataSet.deserializeTableFromString(_data, getVarS("data"));

            // N follows the loaded row count, even before any recalc.
            setVar("N", _data.Rows.Count);
        }


        /// <summary>
        /// Ricalcola le proprietà a partire dai dati della tabella.
        /// </summary>
        /// <param name="name">Stringa di identificazione per eventuale filtro</param>
        /// <returns>il ritorno falso blocca l'esecuzione</returns>
        public override bool recalc(string name)
        {
            // In caso di primo calcolo non faccio nulla
            if (name.Equals("@create")) return true;
            // A missing or empty table sets N and Media to 0 but leaves COV and Vk as previously
            // stored, and still counts as success.
            if (Object.Equals(_data, null) || _data.Rows.Count == 0)
            {
                setVar("N", 0);
                setVar("Media", 0);
                return true;
            }

            // Student and 3-sigma are refused above 30 observations. The message is shown and
            // false returned before Stat or any variable is touched.
            if ((FD.Contains("student") || FD.Contains("sigma")) && _data.Rows.Count>30)
            {
                csiActionCommand.ShowMessage(component, this, "Numero di osservazioni > 30");
                return false;
            }

            // Trasferisco la tabella in lista
            Stat.data.Clear();
            // Stat.data is cleared first so values from an earlier calculation never mix with this
            // table.
            for (int i = 1; i <= _data.Rows.Count; i++) Stat.data.Add(Convert.ToDouble(_data.Rows[i - 1][0]));
            // Normal is the fallback when FD matches no keyword. The else-if chain stops at the
            // first match.
            Stat.distribuzione = Stat.DistribuzioneValore.normale;
            if (FD.Contains("tangente")) Stat.distribuzione = Stat.DistribuzioneValore.tangente;
            else if (FD.Contains("logaritmo")) Stat.distribuzione = Stat.DistribuzioneValore.logaritmo;
            else if (FD.Contains("student")) Stat.distribuzione = Stat.DistribuzioneValore.student;
            else if (FD.Contains("sigma")) Stat.distribuzione = Stat.DistribuzioneValore._3sigma;
            else if (FD.Contains("C.O.V."))
            {
                Stat.distribuzione = Stat.DistribuzioneValore.cov;
                Stat.COV = COV;
            }
          
            // Population is the default; only a TipoVk containing "media" switches to the mean.
            Stat.tipologia = Stat.TipologiaValore.popolazione;
            if (TipoVk.Contains("media")) Stat.tipologia = Stat.TipologiaValore.media;

            // Eseguo il calcolo
            Stat.calcStat();

            /** Registro i dati */
            setVar("N", _data.Rows.Count);
            // Results are read from Stat after calcStat and stored as object variables, which the
            // read-only properties above return.
            setVar("Media", Stat.media);
            setVar("COV", Stat.COV);
            setVar("Vk", Stat.Vk);

            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> comm = new Dictionary<string, csiActionCommand>();
            csiActionCommand c = new csiActionCommand(component, this);
            // With an empty dictionary this is always command 1. ExecuteAction maps the incoming
            // action number back to the "Misure" title through component.getCommandKey.
            c.cmd = comm.Count + 1;
            c.bDataEditView = true;
            c.bSend2obj = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 345;
            c.title = "Misure";
            comm.Add(c.title, c);
            return comm;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            if (cmd.StartsWith("Misure"))
            {
                // Carico i dati se necessario
                if (Object.Equals(_data, null))
                {
                    loadData();
                }
                // The table is written back to "data" and N only when the sheet returns true.
                // recalc is not run here, so Media, COV and Vk change on the next recalc.
                if (csiActionCommand.ShowDataSheet(component, this, "Misure", _data, null))
                {
                    setVar("data", ExtDataSet.serializeTable2String(_data));
                    setVar("N", _data.Rows.Count);
                }

                return true;
            }

            // Any action other than "Misure" goes to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion


        #region ListEditor
        /// <summary>
        /// Exclusive standard values make the grid show a drop-down limited to these lists.
        /// </summary>
        private class objStringConverter : StringConverter
        {

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by property name; any other property gets null.
                if (context.PropertyDescriptor.Name == "TipoVk")
                    return new StandardValuesCollection(_ListofTipoVK);
                else if (context.PropertyDescriptor.Name == "FD")
                    return new StandardValuesCollection(_ListofFD);
                return null;
            }
        }
        #endregion ListEditor
        /// <summary>
        /// Working copy of the measurements, shared by loadData, recalc, charting and the data
        /// sheet; it is null until first loaded.
        /// </summary>
        public DataTable _data = null;
    }

}
