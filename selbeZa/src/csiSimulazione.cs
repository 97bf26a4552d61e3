/*
 * Describes a single simulation setup: start and end dates with separate time texts, a step, a
 * computed duration, and a switch that turns simulation on across elements. Start and end instants
 * come from adding the parsed time text to a midnight date. getChartData steps through that range
 * by the step, applies each window's recorded var=value assignments to the linked objects, and
 * samples one value into a chart series. getCommands offers editors for rules and records plus a
 * player, and action 0x63 stores the current duration.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiSimulazione : csiObject
    {
        public csiSimulazione(csiComponent component) : base(component, 0)
        {
        }
        public csiSimulazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSimulazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "Simulazione";
        }
        public override int csiType()
        {
            return 177;
        }
        public override int getIcon(int mode)
        {
            return 264;
        }
        public override bool isSingle()
        {
            return true;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// 177 is this class's own csiType. Both dates become today at midnight, so the time texts
        /// alone set the range; each date or time setter also calls onChangeDate.
        /// </summary>
        public static csiSimulazione add(csiComponent component, string OraInizio, string OraFine, string Passo)
        {
            csiSimulazione obj = (csiSimulazione)component.getObject(177, 0);
            obj.createDataRow();
            obj.setDefault();
            obj.DataInizio = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0);
            obj.OraInizio = OraInizio;
            obj.DataFine = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0);
            obj.OraFine = OraFine;
            obj.Passo = Passo;
            component.addNewObject(obj);
            return obj;
        }
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // The dictionary is keyed by title, so titles must differ or Add throws. The rule
            // editor is always offered, while records and player are added only when CheckFlag for
            // "Simulazione" returns true.
            System.Collections.Generic.Dictionary<string, csiActionCommand> commands = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 179;
            cmd.title = "Regole";
            cmd.icon = 264;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            if (csiActionCommand.CheckFlag(component, this, "Simulazione", false))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = 178;
                cmd.title = "Registrazioni";
                cmd.icon = 264;
                cmd.bDataEditView = true;
                commands.Add(cmd.title, cmd);
            }
            if (csiActionCommand.CheckFlag(component, this, "Simulazione", false))
            {
                cmd = new csiActionCommand(component, this);
                // Unlike the two editor commands, the player command carries this object's type
                // and ID.
                cmd.cmd = 0x45;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Player";
                cmd.icon = 304;
                cmd.bDataEditView = true;
                commands.Add(cmd.title, cmd);
            }
            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string stitle = component.getCommandKey(getCommands(), action);
            // Action 0x63 recomputes the duration in hours and stores it under "Durata"; any other
            // action goes to the base class.
            if (action == 0x0063)
            {
                setVar("Durata", getDurata());
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public virtual string getCmdSimulationName()
        {
            return "Simula";
        }

        public System.DateTime getDataSimul(System.DateTime data)
        {
            System.DateTime d;
            // Keeps only the date part, so 14:35:10 on some day becomes midnight of that same day.
            d = new System.DateTime(data.Year, data.Month, data.Day, 0, 0, 0);
            return d;
        }

        public string getOraSimul(System.DateTime data)
        {
            // Pads each field to two digits; for example, 7:05:09 gives "07:05:09".
            return data.Hour.ToString("00") + ":" + data.Minute.ToString("00") + ":" + data.Second.ToString("00");
        }
        public System.DateTime getDataInizioSimul()
        {
            // An empty OraInizio returns the start date at midnight. Otherwise the text is split
            // on ':', so "8:30" gives 8 hours, 30 minutes and 0 seconds. The additions run only
            // after every part parses, so a bad part or a number beyond Int16 is swallowed and
            // leaves the bare date.
            System.DateTime d = DataInizio;
            if (!OraInizio.Equals(""))
            {
                try
                {
                    string[] ss = OraInizio.Split(new char[] { ':' });
                    int hours = System.Convert.ToInt16(ss[0]);
                    int minutes = 0;
                    if (ss.Length > 1)
                        minutes = System.Convert.ToInt16(ss[1]);
                    int seconds = 0;
                    if (ss.Length > 2)
                        seconds = System.Convert.ToInt16(ss[2]);
                    d = d.AddHours(hours);
                    d = d.AddMinutes(minutes);
                    d = d.AddSeconds(seconds);
                }
                catch
                {
                }
            }
            return d;
        }
        public System.DateTime getDataFineSimul()
        {
            System.DateTime d = DataFine;
            if (!DataFine.Equals(""))
            {
                try
                {
                    // OraFine is parsed the same way, so "18" adds 18 hours; an empty or
                    // unparsable OraFine throws inside the try and leaves DataFine unchanged.
                    string[] ss = OraFine.Split(new char[] { ':' });
                    int hours = System.Convert.ToInt16(ss[0]);
                    int minutes = 0;
                    if (ss.Length > 1)
                        minutes = System.Convert.ToInt16(ss[1]);
                    int seconds = 0;
                    if (ss.Length > 2)
                        seconds = System.Convert.ToInt16(ss[2]);
                    d = d.AddHours(hours);
                    d = d.AddMinutes(minutes);
                    d = d.AddSeconds(seconds);
                }
                catch
                {
                }
            }
            return d;
        }

        [Description("Titolo"), Category("A) Generale"), Position(1, 1, 1)]
        public string Titolo
        {
            get { return getVarS("Titolo"); }
            set { setVar("Titolo", value); }
        }
        [System.ComponentModel.DisplayName("Data di inizio")]
        [Editor(typeof(selbeZa.csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("A) Generale")]
        public System.DateTime DataInizio
        {
            get { return getVarDateTime("DataInizio"); }
            set
            {
                // Every date or time setter stores the value first and then calls onChangeDate, a
                // hook that is empty here.
                setVar("DataInizio", value);
                onChangeDate();
            }
        }
        [System.ComponentModel.DisplayName("Ora di inizio")]
        [Category("A) Generale")]
        public string OraInizio
        {
            get { return getVarS("OraInizio"); }
            set
            {
                setVar("OraInizio", value);
                onChangeDate();
            }
        }
        [DisplayName("Data di fine")]
        [Editor(typeof(selbeZa.csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("A) Generale")]
        public System.DateTime DataFine
        {
            get { return getVarDateTime("DataFine"); }
            set
            {
                setVar("DataFine", value);
                onChangeDate();
            }
        }
        [System.ComponentModel.DisplayName("Ora di fine")]
        [Category("A) Generale")]
        public string OraFine
        {
            get { return getVarS("OraFine"); }
            set
            {
                setVar("OraFine", value);
                onChangeDate();
            }
        }
        [Browsable(false)]
        public System.DateTime DataCorrente
        {
            get { return getVarDateTime("DataCorrente"); }
            set { setVar("DataCorrente", value); }
        }
        [Description("Passo di simulazione nel formato hh oppure hh:mm oppure hh:mm:ss")]
        [Category("A) Generale")]
        public string Passo
        {
            // Stored under the lowercase key "passo".
            get { return getVarS("passo"); }
            set { setVar("passo", value); }
        }
        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [System.ComponentModel.DisplayName("Durata")]
        [Description("Durata della simulazione")]
        [Category("A) Generale")]
        public string durata
        {
            // The getter recomputes the duration, writes its hours-and-minutes text through
            // setVarS and returns the result of that call; there is no setter.
            get { return setVarS("durata", ExtDateTime.getHHMM(getDurata())); }
        }

        [System.ComponentModel.DisplayName("Ambiente di simulazione")]
        [Description("Attiva/Disattiva le funzioni di simulazione in tutti gli elementi")]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Category("A) Generale")]
        public bool AmbienteSimulazione
        {
            get { return getVarB("AmbienteSimulazione"); }
            set
            {
                setVar("AmbienteSimulazione", value);
                // After storing the flag, passes the new state to csiActionCommand.setSimulation
                // for the whole component.
                csiActionCommand.setSimulation(component, this, value, false, true);
            }
        }

        public double getDurata()
        {
            // Hours and minutes come from ExtDateTime; a time text of "" or "0" adds nothing, and
            // seconds are not added here. With equal start and end dates, if the texts give 8:30
            // and 18:00, the result is 9.5 hours; an end before the start gives a negative value.
            System.DateTime d0 = DataInizio;
            if (!this.OraInizio.Equals("") && !OraInizio.Equals("0"))
            {
                d0 = d0.AddHours(ExtDateTime.getHours(OraInizio));
                d0 = d0.AddMinutes(ExtDateTime.getMinutes(OraInizio));
            }
            System.DateTime d1 = DataFine;
            if (!OraFine.Equals("") && !OraFine.Equals("0"))
            {
                d1 = d1.AddHours(ExtDateTime.getHours(OraFine));
                d1 = d1.AddMinutes(ExtDateTime.getMinutes(OraFine));
            }

            return (d1 - d0).TotalHours;
        }
        public virtual void simulate()
        {
            // Runs the component's recorded simulation between the instants built by
            // getDataInizioSimul and getDataFineSimul.
            component.rec_simulate(getDataInizioSimul(), getDataFineSimul(), true);
        }
        public virtual int[] getSimulationObjects()
        {
            // Returns null here; derived classes can override it.
            return null;
        }
        public virtual void onChangeDate()
        {
        }

        public override string[] getChartList()
        {
            string[] ss = { "CollettoreScarico.Q" };
            return ss;
        }
        public override csiChartData getChartData(csiChartMode mode)
        {
            // The sampled object comes from component.getObject(115, 1); if that object is null,
            // there is no chart.
            csiObject obj = component.getObject(115, 1);
            if (Equals(obj, null))
                return null;
            string var = "Qo";
            csiChartData chart = new csiChartData();
            csiSeriesDataChart serie = null;
            chart.Title = "Q";
            serie = new csiSeriesDataChart("Q(t)", "t(sec)", "Q[mc/s]", csiChartType.Line);
            string link = "";
            csiRefreshMode rm = new csiRefreshMode(false, true, false);
            csiObject o = null;
            double t = 0;
            // deltaT is the step in seconds taken from Passo, and t counts seconds since the
            // start. A one-hour range with a 900-second step gives points at 0, 900, 1800, 2700
            // and 3600, since the end is included.
            double deltaT = ExtDateTime.getTotalSeconds(Passo);
            for (System.DateTime thisDay = getDataInizioSimul(); thisDay <= getDataFineSimul();
                thisDay = thisDay.AddSeconds(deltaT), t += deltaT)
            {
                // Fetches the records for each window, from thisDay up to one step later.
                csiObject[] recs = component.getSimulRec(thisDay, thisDay.AddSeconds(deltaT), "[[", "", "");
                foreach (csiObject simrec in recs)
                {
                    // Looks up the linked object only when the link name changes, so consecutive
                    // records for the same link reuse it.
                    if (!simrec.getVarS("link").Equals(link))
                    {
                        link = simrec.getVarS("link");
                        o = csiObjectLink.getCsiObjectByName(component, link);
                    }

                    if (!Equals(o, null))
                    {
                        string varname = simrec.getVarS("var");
                        string varvalue = simrec.getVarS("value");
                        // Each record's value is written into the linked object's variable, so the
                        // sample below reflects the state after this window's records.
                        o.setVar(varname, varvalue);
                    }
                }
                // Takes the chart object's Qo, rounded to two decimals, as the point for time t.
                serie.addPoint(t, System.Math.Round(obj.getVarD(var), 2));
            }
            chart.addSeries(serie);
            return chart;
        }
    }
}
