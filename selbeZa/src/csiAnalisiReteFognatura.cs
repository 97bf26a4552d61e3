/*
 * Holds a sewer network analysis: input parameters (inhabitants, per-capita supply, peak and
 * partialization coefficients, selection), flows derived from them on each read, and network
 * statistics that update copies in from the owning csiFgnNet. The Aggiorna command through
 * ExecuteAction and a "@print" recalc both call update, whose selection flag comes from Selezione.
 * The flow getters form a chain: QmediaAcq comes from Dotazione and Abitanti, QpuntaAcq and
 * QmediaFgn come from QmediaAcq, and QpuntaFgn comes from QpuntaAcq. Each getter stores its result
 * as it returns it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiAnalisiReteFognatura : csiObject
    {
        public const string catGenerale = "A) Generale";

        /// <summary>
        /// This is the same component the base holds, typed as csiFgnNet for calcStatisticheRete.
        /// Every constructor casts, so a component of another type throws InvalidCastException at
        /// construction.
        /// </summary>
        private csiFgnNet _component;

        /// <summary>
        /// Entry 0 is the fallback for Selezione, and entry 1 makes update ask for the partial
        /// statistics. The static array is shared by every instance and by the Selezione drop-down,
        /// so reordering it changes both.
        /// </summary>
        public static string[] _ListofSelezione = { "Tutta la rete", "Esplora dati" };

        public csiAnalisiReteFognatura(csiComponent component) : base(component, 0)
        {
            _component = (csiFgnNet) component;
        }
        public csiAnalisiReteFognatura(csiComponent component, int index) : base(component, index)
        {
            _component = (csiFgnNet)component;
        }
        public csiAnalisiReteFognatura(csiComponent component, int index, bool bInit) : base(component, index)
        {
            _component = (csiFgnNet)component;
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "AnalisiReteFognatura";
        }
        public override int csiType()
        {
            return 3168;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override double calc(object sender, string varname, double value)
        {
            // Any variable name containing "Abitanti" gets the inhabitant count of the territory
            // over the coordinates in slot 0, ignoring the value passed in. Every other name keeps
            // that value.
            if (varname.Contains("Abitanti"))
            {
                //calc abitanti

                return component.getTerritorio().getNumAbitanti(component.getTerritorio().loadCoords(0));
            }
            return value;
        }
        public override bool recalc(string name)
        {
            // Refreshes only for "@print", so a printed report carries current statistics. Other
            // names change nothing and still return true.
            if (name.Equals("@print")) update();
            return true;
        }

        public void update()
        {
            // The flag is true only when Selezione equals "Esplora dati" exactly; "Tutta la rete"
            // or the fallback give false.
            double[] ret = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));

            // Results are read by position from 0 to 17, so the array needs at least eighteen
            // entries. The order differs from the drainage analysis: slopes are at 2 and 3 here
            // and Phi at 9.
            setVar("Lunghezza", Math.Round(ret[0], 2));
            // Divided by 10000 to match the ha unit declared on SuperficieBacino, then rounded, so
            // 25000 gives 2.5.
            setVar("SuperficieBacino", Math.Round(ret[1]/10000,2));
            // Slopes are stored unrounded.
            setVar("Pmin", ret[2]);
            setVar("Pmax", ret[3]);
            // Counts are truncated by the cast, so 4.9 gives 4.
            setVarI("NumPozzetti", (int)ret[4]);
            setVarI("NumPozzettiSalto", (int)ret[5]);
            setVarI("NumCollettori", (int)ret[6]);
            setVarI("NumSollevamenti", (int)ret[7]);
            setVarI("NumScaricatori", (int)ret[8]);
            // Phi is rounded to two decimals like length and area.
            setVar("Phi", Math.Round(ret[9], 2));
            setVar("Salto", Math.Round(ret[10], 2));
            // Rounded to a whole number but stored as a double; UtenzeServite reads it back as an
            // int.
            setVar("UtenzeServite", Math.Round(ret[11], 0));
            setVar("Volume", Math.Round(ret[12], 2));
            setVar("Qmax", Math.Round(ret[13], 2));
            // These four are stored as raw doubles without rounding or a cast, and their
            // properties read them back as ints.
            setVar("NumPunti", ret[14]);
            setVar("NumAreeColanti", ret[15]);
            setVar("NumAreeConsumo", ret[16]);
            setVar("NumProfili", ret[17]);
        }

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> dRes = 
                new System.Collections.Generic.Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(component, this);
            // The dictionary is empty here, so Aggiorna always gets number 1.
            ac.cmd = dRes.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.title = "Aggiorna";
            ac.icon = 1087;
            ac.bDataEditView = true;
            dRes.Add(ac.title, ac);

            // Esplora dati uses the fixed number 62 and, unlike Aggiorna, leaves bSend2obj unset.
            // ExecuteAction here has no branch for it, so it goes to the base class.
            ac = new csiActionCommand(component, this);
            ac.cmd = 62;
            ac.ot_type = csiType();
            ac.title = "Esplora dati";
            ac.icon = 320;
            ac.bDataEditView = true;
            dRes.Add(ac.title, ac);

            return dRes;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action code is mapped back to a title. Aggiorna recomputes and then refreshes so
            // the display shows the new values.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Aggiorna"))
            {
                update();
                refresh();
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // Abitanti
        [CategoryAttribute("A) Generale"),
        Description("Numero di abitanti equivalenti\nValore utilizzato nelle funzioni di analisi"),
        Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public int Abitanti
        {
            get
            {
                return getVarI("Abitanti");
            }
            set
            {
                // Changing the value does not touch the stored flows; they are recomputed the next
                // time QmediaAcq and the getters chained on it are read.
                setVarRange("Abitanti", value);
            }
        }

        // Dotazione
        [CategoryAttribute("A) Generale"),
        Description("Dotazione l/(ab x g)\nValore utilizzato nelle funzioni di analisi")]
        public double Dotazione
        {
            get
            {
                return getVarD("Dotazione");
            }
            set
            {
                setVarRange("Dotazione", value);
            }
        }

        // QmediaAcq
        [CategoryAttribute("A) Generale"),
        DisplayName("Qmedia in acquedotto"),
        Description("Portata media in acquedotto\nValore utilizzato nelle funzioni di analisi")]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QmediaAcq
        {
            get
            {
                // Daily supply per inhabitant times inhabitants, divided by the 86400 seconds in a
                // day, gives l/s, and the result is stored on every read. Example: 250 l/(ab x g)
                // for 1000 inhabitants gives 250000 / 86400 ≈ 2.89.
                return setVarD("QmediaAcq" , Dotazione * Abitanti / 86400);
            }
        }

        // Kp
        [CategoryAttribute("A) Generale"),
        Description("Coefficiente di punta\nValore utilizzato nelle funzioni di analisi")]
        public double Kp
        {
            get
            {
                return getVarD("Kp");
            }
            set
            {
                setVarRange("Kp", value);
            }
        }

        // QpuntaAcq
        [CategoryAttribute("A) Generale"),
        DisplayName("Qpunta in acquedotto"),
        Description("Portata di punta in acquedotto\nValore utilizzato nelle funzioni di analisi")]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QpuntaAcq
        {
            get
            {
                // Peak supply is the mean times Kp, so reading it also rewrites QmediaAcq.
                // Example: 2.89 x 2.5 ≈ 7.23.
                return setVarD("QpuntaAcq", (QmediaAcq) * Kp);
            }
        }

        // Cp
        [CategoryAttribute("A) Generale"),
        Description("Coefficiente di parzializzazione\nValore utilizzato nelle funzioni di analisi")]
        public double Cp
        {
            get
            {
                return getVarD("Cp");
            }
            set
            {
                setVarRange("Cp", value);
            }
        }

        // Selezione
        [CategoryAttribute("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Description("Seleziona tutta la rete o una parte di essa")]
        public string Selezione
        {
            get
            {
                // Falls back to the first list entry, "Tutta la rete".
                return getCheckString("Selezione", _ListofSelezione[0]);
            }
            set
            {
                // Any string is stored. The drop-down limits choices in the editor, and update
                // treats everything but "Esplora dati" as the whole network.
                setVar("Selezione", value);
            }
        }

        // QmediaFgn
        [CategoryAttribute("A) Generale"),
        DisplayName("Qmedia in fognatura"),
        Description("Portata media")]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QmediaFgn
        {
            get
            {
                // Mean sewer flow is the mean supply times Cp, and reading it rewrites QmediaAcq
                // on the way. Example: 2.89 x 0.8 ≈ 2.31.
                return setVarD("QmediaFgn", (QmediaAcq) * Cp);
            }
        }

        // QpuntaFgn
        [CategoryAttribute("A) Generale"),
        DisplayName("Qpunta in fognatura"),
        Description("Portata di punta")]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QpuntaFgn
        {
            get
            {
                // Peak sewer flow chains through QpuntaAcq and QmediaAcq, rewriting both. Example:
                // 7.23 x 0.8 ≈ 5.79.
                return setVarD("QpuntaFgn", (QpuntaAcq) * Cp);
            }
        }

        // NumPunti
        [CategoryAttribute("E) Elementi"),
        DisplayName("Punti"),
        Description("Numero di pozzetti totali")]
        public int NumPunti
        {
            get
            {
                return getVarI("NumPunti");
            }
        }

        // NumAreeColanti
        [CategoryAttribute("E) Elementi"),
        DisplayName("Aree colanti"),
        Description("Numero di aree colanti")]
        public int NumAreeColanti
        {
            get
            {
                return getVarI("NumAreeColanti");
            }
        }

        // NumAreeConsumo
        [CategoryAttribute("E) Elementi"),
        DisplayName("Aree di consumo"),
        Description("Numero di aree di consumo")]
        public int NumAreeConsumo
        {
            get
            {
                return getVarI("NumAreeConsumo");
            }
        }

        // NumPozzetti
        [CategoryAttribute("E) Elementi"),
        DisplayName("Pozzetti"),
        Description("Numero di pozzetti totali")]
        public int NumPozzetti
        {
            get
            {
                return getVarI("NumPozzetti");
            }
        }

        // NumPozzettiSalto
        [CategoryAttribute("E) Elementi"),
        DisplayName("Pozzetti di salto"),
        Description("Numero di pozzetti di salto")]
        public int NumPozzettiSalto
        {
            get
            {
                return getVarI("NumPozzettiSalto");
            }
        }

        // NumCollettori
        [CategoryAttribute("E) Elementi"),
        DisplayName("Collettori"),
        Description("Numero di collettori")]
        public int NumCollettori
        {
            get
            {
                return getVarI("NumCollettori");
            }
        }

        // NumScaricatori
        [CategoryAttribute("E) Elementi"),
        DisplayName("Scaricatori"),
        Description("Numero di scaricatori")]
        public int NumScaricatori
        {
            get
            {
                return getVarI("NumScaricatori");
            }
        }

        // NumSollevamenti
        [CategoryAttribute("E) Elementi"),
        DisplayName("Sollevamenti"),
        Description("Numero di sollevamenti")]
        public int NumSollevamenti
        {
            get
            {
                return getVarI("NumSollevamenti");
            }
        }

        // NumProfili
        [CategoryAttribute("E) Elementi"),
        DisplayName("Profili"),
        Description("Numero di profili")]
        public int NumProfili
        {
            get
            {
                return getVarI("NumProfili");
            }
        }

        // Estensione
        [CategoryAttribute("S) Statistiche"),
        SdMAttribute(uSdM.ha, uSdM.ha),
        Description("Estensione del bacino")]
        public double SuperficieBacino
        {
            get
            {
                // Holds the area that update has already divided by 10000, in ha.
                return getVarD("SuperficieBacino");
            }
        }

        // Phi
        [CategoryAttribute("S) Statistiche"),
        Description("Phi medio del bacino")]
        public double Phi
        {
            get
            {
                return getVarD("Phi");
            }
        }

        // UtenzeServite
        [CategoryAttribute("S) Statistiche"),
        DisplayName("Utenze"),
        Description("Numero di utenze servite")]
        public int UtenzeServite
        {
            get
            {
                return getVarI("UtenzeServite");
            }
        }

        // Lunghezza
        [CategoryAttribute("S) Statistiche"),
        Description("Lunghezza della rete")]
        [Json(true)]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        public double Lunghezza
        {
            get
            {
                return getVarD("Lunghezza");
            }
        }

        // Volume
        [CategoryAttribute("S) Statistiche"),
        Description("Volume invasato della rete")]
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        public double Volume
        {
            get
            {
                return getVarD("Volume");
            }
        }

        // Salto
        [CategoryAttribute("S) Statistiche"),
        Description("Salto totale")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        public double Salto
        {
            get
            {
                return getVarD("Salto");
            }
        }

        // Tc
        [CategoryAttribute("S) Statistiche"),
        DisplayName("Tempo di corrivazione"),
        Description("Tempo di corrivazione"),
        Decimal(0)]
        [SdMAttribute(uSdM.min, uSdM.min)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tc
        {
            get
            {
                return getVarD("Tc");
            }
        }

        // Pmin
        [CategoryAttribute("S) Statistiche"),
        Description("Pendenza minima dei collettori [%]")]
        public double Pmin
        {
            get
            {
                return getVarD("Pmin");
            }
        }

        // Pmax
        [CategoryAttribute("S) Statistiche"),
        Description("Pendenza massima dei collettori [%]")]
        public double Pmax
        {
            get
            {
                return getVarD("Pmax");
            }
        }

        // Qmax
        [CategoryAttribute("S) Statistiche"),
        Description("Portata massima nella rete")]
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        public double Qmax
        {
            get
            {
                return getVarD("Qmax");
            }
        }

        // classe di conversione per la variabile Selezione
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Makes Selezione a closed drop-down, so only the list entries can be picked.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(                                               ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only Selezione gets the list; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Selezione"))
                    return new StandardValuesCollection(_ListofSelezione);
                else
                    return null;
            }
        }
    }
}
