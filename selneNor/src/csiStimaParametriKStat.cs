/*
 * Keeps a list of measurements for one named parameter, turns them into sample statistics and a
 * characteristic value through the shared selviRen.Stat calculator, and plots them. The rows live
 * as a serialized string in the "data" variable: loadData fills _data from it, and ExecuteAction
 * opens the rows for editing and writes them back. recalc copies the rows into Stat, sets the
 * distribution and value type from FD and TipoVk, runs calcStat and stores N, Media, COV and Vk.
 * getChartData calls recalc before plotting, and both see no rows until loadData has filled _data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using selneNor.core;

namespace selneNor
{
    public class csiStimaParametriKStat : selviRenObject
    {
        /// <summary>
        /// recalc and getChartData match these options by substring ("media", "tangente",
        /// "logaritmo", "student", "sigma", "C.O.V."), so rewording an entry can silently change
        /// which branch is taken.
        /// </summary>
        public static string[] _ListofTipoVK = new string[] { "popolazione", "media" };
        public static string[] _ListofFD = new string[] { "distribuzione normale della tangente", "distribuzione normale del logaritmo", "distribuzione di student", "metodo 3-sigma", "C.O.V. stimato" };
        /// <summary>
        /// Holds one column of measurements and stays null until loadData runs.
        /// </summary>
        public DataTable _data = null;
        /// <summary>
        /// Gives the property grid a fixed drop-down, and the exclusive flag rejects typed text, so
        /// TipoVk and FD only take list values.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Picks the list by property name, so these strings must match the property names
                // exactly; any other property gets null.
                if (context.PropertyDescriptor.Name == "TipoVk")
                    return new TypeConverter.StandardValuesCollection(_ListofTipoVK);
                else
                    if (context.PropertyDescriptor.Name == "FD")
                    return new TypeConverter.StandardValuesCollection(_ListofFD);
                else
                    return null;
            }
        }

        /// <summary>
        /// Unlike the indexed constructor, this one skips init, so _data stays null until loadData
        /// or the Misure command fills it.
        /// </summary>
        public csiStimaParametriKStat(csiComponent component) : base(component, 0) { }

        public csiStimaParametriKStat(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            loadData();
        }

        public override string objectName()
        {
            return "StimaParametriKStat";
        }

        public override int csiType()
        {
            return 3285;
        }

        public override int getIcon(int mode)
        {
            return 291;
        }

        /// <summary>
        /// Every mode reports a passing check.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.chart )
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
            if (Object.Equals(_data, null))
                return null;

            csiChartData cd = new csiChartData();

            csiSeriesDataChart serie = null;

            // Refreshes the stored statistics from the current rows and FD before the points are
            // built.
            recalc("");

            if (mode.mode == 1)
            {
                cd.Title = FD;

                serie = new csiSeriesDataChart("x-p", "x", "p", csiChartType.Point);

                for (int i=1; i <= _data.Rows.Count; i++)
                {
                    double val = Convert.ToDouble(_data.Rows[i-1][0]);

                    double z = val;
                    // With the tangent option the value is taken as degrees, e.g. 30 becomes
                    // tan(pi/6) = 0.577, rounded to 0.58. With the logarithm option 10 becomes
                    // 2.30. Math.Log gives -Infinity for 0 and NaN for negatives. Other options
                    // plot the raw value.
                    if (FD.Contains("tangente"))
                        z = Math.Round(Math.Tan(val * Math.PI  / 180), 2);
                    else
                        if (FD.Contains("logaritmo"))
                            z = Math.Round(Math.Log(val),2);

                    // Each point pairs the transformed value with Stat.p of that value.
                    double p = selviRen.Stat.p( z);

                    serie.addPoint(z,p);
                }

                cd.addSeries(serie);
            } 

            return cd;
        }
        /// <summary>
        /// The column is created without a type, so it is a string column.
        /// </summary>
        public static DataTable createData()
        {
            DataTable dt = new DataTable();

            dt.TableName = "Parametri";

            dt.Columns.Clear();

            dt.Columns.Add(new DataColumn("Valore"));

            return dt;
        }

        public void loadData()
        {
            if (Object.Equals(_data, null))
                _data = createData();

            // Replaces the rows from the stored string, then keeps N in step with the row count.
            _data.deserializeTableFromString(getVarS("data"));

            setVar("N", _data.Rows.Count);
        }
        [Category("A) Generale"),
        Description("Nome del parametro geotecnico")]
        public string Parametro
        {
            get
            {
                return getVarS("Parametro");
            }
            set
            {
                setVar("Parametro", value);
            }
        }
        /// <summary>
        /// Read-only here; loadData, recalc and the Misure command write it.
        /// </summary>
        [DisplayName("Numero misure"),
        Category("A) Generale"),
        Description("Numero delle misure da elaborare")]
        public int N
        {
            get
            {
                return getVarI("N");
            }
        }
        [TypeConverterAttribute(typeof(objStringConverter)),
        DisplayName("Tipologia del valore k"),
        Category("A) Generale"),
        Description("Tipologia del valore caratteristico")]
        public string TipoVk
        {
            get
            {
                // Passes the first option as the default for getCheckString.
                return getCheckString("TipoVk", _ListofTipoVK[0]);
            }
            set
            {
                setVar("TipoVk", value);
            }
        }
        [DisplayName("Distribuzione"),
        Description("Distribuzione"),
        TypeConverterAttribute(typeof(objStringConverter)),
        Category("A) Generale")]
        public string FD
        {
            get
            {
                return getCheckString("FD", _ListofFD[0]);
            }
            set
            {
                setVar("FD", value);
            }
        }
        /// <summary>
        /// Media, COV and Vk have no setters; only recalc writes them, from the Stat results.
        /// </summary>
        [DisplayName("Valore medio"),
        DecimalAttribute(3),
        TypeConverterAttribute(typeof(selneNorDoubleConverter)),
        Description("Valore medio del campione"),
        Category("A) Generale")]
        public double Media
        {
            get
            {
                return getVarD("Media");
            }
        }
        [DisplayName("C.O.V."),
        DecimalAttribute(3),
        TypeConverterAttribute(typeof(selneNorDoubleConverter)),
        Description("Coefficiente di variazione"),
        Category("A) Generale")]
        public double COV
        {
            get
            {
                return getVarD("COV");
            }
        }
        [DisplayName("Valore k"),
        TypeConverterAttribute(typeof(selneNorDoubleConverter)),
        Description("Valore caratteristico"),
        Category("A) Generale")]
        public double Vk
        {
            get
            {
                return getVarD("Vk");
            }
        }
        /// <summary>
        /// Restituisce il dataseet sottoforma di stringa
        /// </summary>
        [Browsable(false)]
        public string data
        {
            get
            {
                return getVarS("data");
            }
        }
        /// <summary>
        /// Calcolo
        /// </summary>
        public override bool recalc(string name)
        {
            // Creation calls return at once and compute nothing.
            if (name.Equals("@create")) return true;

            // With no rows only N and Media are reset to 0; COV and Vk keep their earlier values.
            if (Object.Equals(_data,null) || _data.Rows.Count == 0)
            {
                setVar("N", 0);

                setVar("Media", 0);

                return true;
            }

            // Student and 3-sigma are refused above 30 rows: the user is told, false is returned,
            // and the stored results stay as they were.
            if ( 
                (FD.Contains("student") ||
                FD.Contains("sigma")) &&
                _data.Rows.Count > 30
               )
            {
                csiActionCommand.ShowMessage(component, this, "Numero di osservazioni > 30");
                return false;
            }

            // Stat is static and shared, so its list is cleared first; otherwise earlier rows
            // would mix with these.
            selviRen.Stat.data.Clear();

            for (int i = 1; i <= _data.Rows.Count; i++)
                selviRen.Stat.data.Add(Convert.ToDouble(_data.Rows[i - 1][0]));

            // Normal is the fallback when FD matches no later test. The tests run in order and the
            // first match wins.
            selviRen.Stat.distribuzione = selviRen.Stat.DistribuzioneValore.normale;
            if (FD.Contains("tangente"))
                selviRen.Stat.distribuzione = selviRen.Stat.DistribuzioneValore.tangente;
            else
                if (FD.Contains("logaritmo"))
                    selviRen.Stat.distribuzione = selviRen.Stat.DistribuzioneValore.logaritmo;
                else
                    if (FD.Contains("student"))
                        selviRen.Stat.distribuzione = selviRen.Stat.DistribuzioneValore.student;
                    else
                        if (FD.Contains("sigma"))
                            selviRen.Stat.distribuzione = selviRen.Stat.DistribuzioneValore._3sigma;
                        else
                            if (FD.Contains("C.O.V."))
                        {
                            selviRen.Stat.distribuzione = selviRen.Stat.DistribuzioneValore.cov;
                            selviRen.Stat.COV = COV;
                        }

            // Population is the default; any TipoVk containing "media" switches to the mean.
            selviRen.Stat.tipologia = selviRen.Stat.TipologiaValore.popolazione;

            if (TipoVk.Contains("media"))
                selviRen.Stat.tipologia = selviRen.Stat.TipologiaValore.media;

            // Runs only after the data, distribution and type are all set, because it reads them
            // from Stat.
            selviRen.Stat.calcStat();

            setVar("N", _data.Rows.Count);
            setVar("Media", selviRen.Stat.media);
            setVar("COV", selviRen.Stat.COV);
            setVar("Vk", selviRen.Stat.Vk);

            return true;
        }

        /// <summary>
        /// Builds one command; its number is 1 because the list is still empty.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);

            cmd.cmd = list.Count + 1;
            cmd.bDataEditView = true;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            // bDataEditView and bSend2obj are set here and read by csiActionCommand; the title is
            // also the dictionary key.
            cmd.icon = 345;

            cmd.title = "Misure";

            list.Add(cmd.title, cmd);

            return list;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key is looked up from a freshly built command list, so action numbers must stay
            // in step with getCommands.
            string key = component.getCommandKey(getCommands(), action);

            if (key.StartsWith("Misure"))
            {
                if (Object.Equals(_data, null))
                {
                    loadData();
                }

                // The data is written back only when the sheet returns true. Statistics are not
                // recomputed here, so Media, COV and Vk wait for the next recalc.
                if (csiActionCommand.ShowDataSheet(component, this, "Misure", _data, null))
                {
                    setVar("data", _data.serializeTable2String());

                    setVar("N", _data.Rows.Count);
                }

                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);   
        }
    }
}
