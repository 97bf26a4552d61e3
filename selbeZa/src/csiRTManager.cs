/*
 * Runs a polling cycle for the model's signals and exposes its settings in the property grid. The
 * Start, Stop and Salva configurazione Hub commands come back through ExecuteAction, which finds
 * the chosen title by passing the dictionary that getCommands builds to getCommandKey. Start sets
 * the shared static timer to Polling seconds, raises component.bEvHubRun and resets Durata. Each
 * tick then adds Polling to Durata and calls updateSignals, and Stop clears the flag, halts the
 * timer and resets Durata. The hub configuration is a text file with a header line and then the
 * Origine of each object of type 375, which the code casts to csiSignal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Timers;

namespace selbeZa
{
    public class csiRTManager : csiObject
    {
        #region Proprietà dell'oggetto
        /// <summary>
        /// These lists feed objStringConverter's drop-downs, and the first entry of
        /// _ListofSelezione is also the fallback for Selezione.
        /// </summary>
        public static string[] _ListofComunicazione = new string[] { "EventHub" };
        public static string[] _ListofSelezione = new string[] { "Tutto il modello", "Esplora dati" };
        public static string[] _ListofSignals = null;

        public const string catGenerale = "A) Generale";
        public const string catSegnali = "B) Segnali";
        public const string catMakeSegnali = "C) Creazione segnali";

        /// <summary>
        /// Static, so every csiRTManager shares one timer and one Elapsed subscription list.
        /// </summary>
        public static Timer rtTimer = new Timer();

        [Description("Intervallo di polling in secondi")]
        [Category(catGenerale)]
        public int Polling
        {
            get { return getVarI("Polling"); }
            set { setVar("Polling", value); }
        }

        [Description("Seleziona tutto il modello o una parte di esso")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Selezione
        {
            // The first list entry, Tutto il modello, is passed to getCheckString as the fallback.
            get { return getCheckString("Selezione", _ListofSelezione[0]); }
            set { setVar("Selezione", value); }
        }

        [DisplayName("Segnali analogici")]
        [Description("Numero di segnali analogici")]
        [Category(catSegnali)]
        public int NumAnalogici
        {
            // Each read recounts the type-375 objects whose Tipo is analogico, stores the count in
            // NumAnalogici through setVarI and returns its result; there is no setter.
            get { return setVarI("NumAnalogici", component.getDataCount(375, "Tipo", "analogico")); }
        }

        [DisplayName("Segnali digitali")]
        [Description("Numero di segnali digitali")]
        [Category(catSegnali)]
        public int NumDigitali
        {
            get { return setVarI("NumDigitali", component.getDataCount(375, "Tipo", "digitale")); }
        }

        [SdM(uSdM.sec, uSdM.sec)]
        [DisplayName("Durata")]
        [Description("Durata in secondi dall'inizio del real time")]
        [Category(catSegnali)]
        public int Durata
        {
            // Has no setter; Start and Stop reset it to 0, and each timer tick adds Polling.
            get { return getVarI("Durata"); }
        }
        #endregion

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }
            /// <summary>
            /// Exclusive values give the grid a closed drop-down, so only listed strings can be
            /// picked.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The list is chosen by property name, and any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("TipoComunicazione"))
                    return new StandardValuesCollection(_ListofComunicazione);
                else if (context.PropertyDescriptor.Name.Equals("Selezione"))
                    return new StandardValuesCollection(_ListofSelezione);
                return null;
            }
        }

        // *************************** RTManager **************************
        public csiRTManager(csiComponent component)
            : base(component, 0)
        {
        }
        /// <summary>
        /// Only this constructor calls init, which gives Polling its default.
        /// </summary>
        public csiRTManager(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public override void init()
        {
            base.init();
            // A stored 0 becomes 30, so a new manager polls every 30 seconds.
            if (Polling == 0) Polling = 30;
        }

        public override string objectName()
        {
            return "RTManager";
        }
        public override int csiType()
        {
            return 378;
        }
        public override int getIcon(int mode)
        {
            return 461;
        }
        public override bool isSingle() { return true; }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> l = base.getCommands();
            if (object.Equals(l, null)) l = new Dictionary<string, csiActionCommand>();
            csiActionCommand cc = new csiActionCommand(component, this);
            // Numbers follow the dictionary size: with an empty base list, Start gets 1, Stop gets
            // 2, Esplora dati takes the fixed 62 and the save command gets 4.
            cc.cmd = l.Count + 1;
            cc.bSend2obj = true;
            cc.ot_type = csiType();
            cc.objID = ID;
            cc.title = "Start";
            cc.icon = 304;
            cc.bDataEditView = true;
            // Keys are titles, and Dictionary.Add throws if the base list already holds the same
            // title.
            l.Add(cc.title, cc);

            cc = new csiActionCommand(component, this);
            cc.cmd = l.Count + 1;
            cc.bSend2obj = true;
            cc.ot_type = csiType();
            cc.objID = ID;
            cc.title = "Stop";
            cc.icon = 304;
            cc.bDataEditView = true;
            l.Add(cc.title, cc);

            cc = new csiActionCommand(component, this);
            // This number does not depend on the count, and bSend2obj and objID stay unset for
            // this command.
            cc.cmd = 62; // Esplora dati
            cc.ot_type = csiType();
            cc.title = "Esplora dati";
            cc.icon = 320;
            cc.bDataEditView = true;
            l.Add(cc.title, cc);

            cc = new csiActionCommand(component, this);
            cc.cmd = l.Count + 1;
            cc.bSend2obj = true;
            cc.ot_type = csiType();
            cc.objID = ID;
            cc.title = "Salva configurazione Hub";
            l.Add(cc.title, cc);

            return l;
        }

        public void Start()
        {
            if (Polling == 0) return;
            // Polling is in seconds and Interval is in milliseconds, so 30 gives 30000.
            rtTimer.Interval = Polling * 1000;
            // Removing the handler before adding it stops a repeated Start from subscribing twice,
            // which would double each tick's Durata increment.
            rtTimer.Elapsed -= new ElapsedEventHandler(rtTimer_Elapsed);
            rtTimer.Elapsed+=new ElapsedEventHandler(rtTimer_Elapsed);
            rtTimer.Start();
            setVarI("Durata", 0);
            component.bEvHubRun = true;
            component.UpdateViews(0);
        }
        public void Stop()
        {
            // Clears the run flag before halting the timer. The Elapsed handler stays attached,
            // and Start removes it before adding it again.
            component.bEvHubRun = false;
            rtTimer.Stop();
            setVarI("Durata", 0);
            component.UpdateViews(0);
        }
        private void rtTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so this runs off the UI
            // thread. With Polling 30, Durata reads 90 after three ticks.
            setVarI("Durata", Durata + Polling);
            updateSignals();
        }

        public void makeHubConfiguration(string filename)
        {
            // The StreamWriter(string) constructor overwrites any existing file at that path.
            StreamWriter outStream = new StreamWriter(filename);
            if(!object.Equals(outStream,null))
            {
                outStream.WriteLine("#Configurazione Hub: ");
                csiObject[] obj = component.getObjects(375);
                if (!object.Equals(obj, null))
                {
                    foreach (csiObject csio in obj)
                    {
                        // Each type-375 object is cast to csiSignal, and its Origine is written on
                        // its own line.
                        csiSignal sign = (csiSignal)csio;
                        outStream.WriteLine(sign.Origine);
                    }
                }
                outStream.Close();
            }
        }

        public void updateSignals()
        {
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Maps the numeric action back to a title by rebuilding the same dictionary, so the
            // numbering in getCommands must match what was sent.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Start"))
            {
                // A Polling of 0 or less shows a message instead of starting.
                if (Polling > 0) Start();
                else csiActionCommand.ShowMessage(component, this, "Polling=0");
                return true;
            }
            else if (key.Equals("Stop"))
            {
                Stop();
                return true;
            }
            else if (key.StartsWith("Salva"))
            {
                // The prefix match covers the title Salva configurazione Hub; hub.config is
                // appended directly to the path that getBinPath returns.
                makeHubConfiguration(component.getBinPath()+"hub.config");
                return true;
            }

            // Any other command, Esplora dati included, is left unhandled here and returns false.
            return false;
        }
    }
}
