/*
 * Checks the bearing capacity of a single pile. Inputs and results live as named variables in the
 * base object store and appear as property-grid properties grouped by category. init fills the
 * static choice lists, which every instance and the nested converter share, and sets missing
 * defaults. calc derives the pile self-weight, and find picks a load combination from a list.
 * recalc builds a layered soil column from the selected survey, loads it with the pile size and
 * formula into Pali, then stores limit loads, characteristic and design resistances, and the
 * design action.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace selbeZa
{
    /// <summary>
    /// Calcolo portanza pali
    /// </summary>
    public class csiCalcPortanzaPalo : csiCalcObject
    {
        // CATEGORIE
        const string catTerreno = "B) Caratteristiche del terreno";
        /// <summary>
        /// The letter prefixes keep the groups in A–F order when the property grid sorts categories
        /// by name; the general properties use "A) Generale" inline.
        /// </summary>
        const string catGeometria = "C) Geometria fondazione";
        const string catPali = "D) Caratteristiche dei pali";
        const string catAzioniVerticali = "E) Azioni Verticali";
        const string catRisultati = "F) Risultati";

        public bool bStart = true;
        /// <summary>
        /// This constructor does not call init, so the static lists and the defaults stay as they
        /// are until init runs.
        /// </summary>
        public csiCalcPortanzaPalo(csiComponent component) : base(component, 0) { }
        public csiCalcPortanzaPalo(csiComponent component, int index) : base(component, index) 
        {
            init();
        }
        /// <summary>
        /// Runs init only when bInit is true; otherwise it behaves like the two-argument
        /// constructor.
        /// </summary>
        public csiCalcPortanzaPalo(csiComponent component, int index, bool bInit) : base(component, index) 
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        #region[Proprietà]
        /// <summary>
        /// Lista dei sondaggi del database
        /// </summary>
        public static string[] _ListofSondaggi = null;
        /// <summary>
        /// Lista delle tipologie dei pali
        /// </summary>
        public static string[] _ListofTipoPalo = new string[] { "trivellati" };
        /// <summary>
        /// Lista dei tipi di formula
        /// </summary>
        public static string[] _ListofTipoFormula = new string[] { "Hansen", "Berezantev" };
        /// <summary>
        /// Lista combinazioni carico
        /// </summary>
        public static string[] _ListofCombinazioni = null;

        /// <summary>
        /// Combinazione di Carico
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Combinazione"), Category("A) Generale")]
        public string Combinazione
        {
            set
            {
                setVar("Combinazione", value);
            }
            // The first combination is passed as the second argument, so _ListofCombinazioni must
            // be filled by init before this getter is read.
            get
            {
                return getCheckString("Combinazione", _ListofCombinazioni[0]);
            }
        }
        /// <summary>
        /// Formula per il calcolo di Nq
        /// </summary>
        [DisplayName("Formula per Nq"), Description("Formula per il calcolo di Nq"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string TipoFormula
        {
            get
            {
                // The first entry, "Hansen", is passed as the second argument; recalc maps every
                // value other than "Berezantev" to formula 0.
                return getCheckString("TipoFormula", _ListofTipoFormula[0]);
            }
            set
            {
                setVar("TipoFormula", value);
            }
        }
        /// <summary>
        /// Fattore di correlazione csi per Rckmedia
        /// </summary>
        [DisplayName("Fatt. correlaz. Csi per Rckmedia"), Description("Fattore di correlazione csi_3 per Rckmedia"), Category("A) Generale")]
        public double Csi3
        {
            // This is zero until init sets 1.70; recalc divides both limit loads by it.
            get
            {
                return getVarD("Csi3");
            }
            set { setVar("Csi3", value); }
        }
        /// <summary>
        /// Fattore di correlazione csi per Rckmin
        /// </summary>
        [DisplayName("Fatt. correlaz. Csi per Rckmin"), Description("Fattore di correlazione csi_4 per Rckmin"), Category("A) Generale")]
        public double Csi4
        {
            get
            {
                return getVarD("Csi4");
            }
            set { setVar("Csi4", value); }
        }
        /// <summary>
        /// Colonna stratigrafica del terreno
        /// </summary>
        [DisplayName("Colonna stratigrafica"), Description("Colonna stratigrafica terreno"), Category(catTerreno), TypeConverter(typeof(objStringConverter))]
        public string Terreno
        {
            get
            {
                // When no survey list has been loaded, an empty name is returned, and recalc then
                // finds no survey and returns false.
                if (!Object.Equals(_ListofSondaggi, null))
                    return getCheckString("Terreno", _ListofSondaggi[0]);
                else
                    return "";
            }
            set { setVar("Terreno", value); }
        }
        /// <summary>
        /// Tipologia pali
        /// </summary>
        [DisplayName("Tipologia di pali"), Description("Tipologia pali"), Category(catPali), TypeConverter(typeof(objStringConverter))]
        public string TipoPalo
        {
            get
            {
                return getCheckString("TipoPalo", _ListofTipoPalo[0]);
            }
            set { setVar("TipoPalo", value); }
        }
        /// <summary>
        /// Peso specifico cls [kN/mc]
        /// </summary>
        [DisplayName("Peso specifico cls"), Description("Peso specifico cls [kN/mc]"), Category(catPali)]
        public double gamma_cls
        {
            // Unit weight in kN/m³, defaulted to 25 by init and used by calc for W.
            get
            {
                return getVarD("gamma_cls");
            }
            set { setVar("gamma_cls", value); }
        }
        /// <summary>
        /// Diametro del palo
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch), Range("[50;2000]"), DisplayName("Diametro"), Description("Diametro del palo"), Category(catPali)]
        public double D
        {
            // The diameter is kept in millimetres, defaulted to 500 and range-checked on set;
            // recalc and calc divide it by 1000 to get metres.
            get
            {
                return getVarD("D");
            }
            set { setVarRange("D", value); }
        }
        /// <summary>
        /// Lunghezza del palo
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), DisplayName("Lunghezza"), Description("Lunghezza del palo"), Category(catPali)]
        public double L
        {
            // The length is in metres, defaulted to 10 by init.
            get
            {
                return getVarD("L");
            }
            set { setVar("L", value); }
        }
        /// <summary>
        /// Peso proprio
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), Decimal(2), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Peso proprio"), Description("Peso proprio"), Category(catAzioniVerticali)]
        public double W
        {
            get
            {
                // calc returns the computed self-weight for this variable, and the setter stores
                // it rounded to two decimals.
                return getVarD("W");
            }
            set { setVarD("W", Math.Round(value, 2)); }
        }
        /// <summary>
        /// Carichi permanenti
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Carichi permanenti"), Description("Carichi permanenti"), Category(catAzioniVerticali)]
        public double G
        {
            get
            {
                // recalc adds G to W and multiplies the sum by the combination's G1_sfav factor
                // when it computes Ed.
                return getVarD("G");
            }
            set { setVar("G", value); }
        } 
        /// <summary>
        /// Carichi accidentali
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Carichi accidentali"), Description("Carichi accidentali"), Category(catAzioniVerticali)]
        public double Q
        {
            get
            {
                return getVarD("Q");
            }
            set { setVar("Q", value); }
        }
        /// <summary>
        /// Coefficiente Nq
        /// </summary>
        [DisplayName("Coefficiente Nq"), Description("Coefficiente Nq di Berezantev"), Category(catRisultati)]
        public double Nq
        {
            // This and the other result properties have no setter; recalc writes them through
            // setVar.
            get
            {
                return getVarD("Nq");
            }
        }
        /// <summary>
        /// Carico limite alla base
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Carico limite alla base"), Description("Carico limite alla base del palo"), Category(catRisultati)]
        public double Qblim
        {
            get
            {
                return getVarD("Qblim");
            }
        }
        /// <summary>
        /// Carico limite laterale
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Carico limite laterale"), Description("Carico limite laterale"), Category(catRisultati)]
        public double Qllim
        {
            get
            {
                return getVarD("Qllim");
            }
        }
        /// <summary>
        /// Carico limite
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Carico limite"), Description("Carico limite"), Category(catRisultati)]
        public double Qlim
        {
            // This getter is not filled by recalc: each read stores and returns the rounded sum,
            // for example 812.34 + 1500.5 = 2312.84.
            get
            {
                return setVarD("Qlim", Math.Round(Qblim + Qllim, 2));
            }
        }
        /// <summary>
        /// Resistenza caratteristica alla punta
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Resistenza caratteristica alla punta"), Description("Resistenza caratteristica alla punta"), Category(catRisultati)]
        public double Rck_punta
        {
            // Written by recalc as Qblim divided by the larger of Csi3 and Csi4.
            get
            {
                return getVarD("Rck_punta");
            }
        }
        /// <summary>
        /// Resistenza caratteristica laterale
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Resistenza caratteristica laterale"), Description("Resistenza caratteristica laterale"), Category(catRisultati)]
        public double Rck_lat
        {
            get
            {
                return getVarD("Rck_lat");
            }
        }
        /// <summary>
        /// Resistenza di progetto alla punta
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Resistenza di progetto alla punta"), Description("Resistenza di progetto alla punta"), Category(catRisultati)]
        public double Rd_punta
        {
            // Written by recalc as Rck_punta divided by the combination's QbPaliTriv factor.
            get
            {
                return getVarD("Rd_punta");
            }
        }
        /// <summary>
        /// Resistenza di progetto laterale
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Resistenza di progetto laterale"), Description("Resistenza di progetto laterale"), Category(catRisultati)]
        public double Rd_lat
        {
            get
            {
                return getVarD("Rd_lat");
            }
        }
        /// <summary>
        /// Resistenza di progetto
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Resistenza di progetto"), Description("Resistenza di progetto"), Category(catRisultati)]
        public double Rd
        {
            // Written by recalc as the rounded sum of Rd_lat and Rd_punta.
            get
            {
                return getVarD("Rd");
            }
        }
        /// <summary>
        /// Azione di progetto
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Azione di progetto"), Description("Azione di progetto"), Category(catRisultati)]
        public double Ed
        {
            get
            {
                return getVarD("Ed");
            }
        }
        /// <summary>
        /// Stato della verifica
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN), Description("Stato della verifica"), Category(catRisultati)]
        public string Verifica
        {
            // Computed on each read from the stored values, with equality counting as satisfied;
            // for example, Ed 900 against 400 + 520 = 920 gives "soddisfatta".
            get
            {
                if (Ed <= Rd_punta + Rd_lat)
                    return "soddisfatta";
                else
                    return "non soddisfatta";
            }
        }

        #endregion
        /// <summary>
        /// Inizializzazione
        /// </summary>
        public override void init()
        {
            // Base initialisation runs first, so the stored variables exist before the defaults
            // below test them.
            base.init();
         
            /// Lista sondaggi
            _ListofSondaggi = component.fillStringList(_ListofSondaggi, 175, "Nome", false);
            /// Lista combinazioni
            _ListofCombinazioni = new string[3];
            _ListofCombinazioni[0] = "A1+M1+R1";
            _ListofCombinazioni[1] = "A2+M1+R2";
            _ListofCombinazioni[2] = "A1+M1+R3";
            /// Default
            if (Csi3 == 0) setVar("Csi3", 1.70);
            if (Csi4 == 0) setVar("Csi4", 1.70);
            if (gamma_cls == 0) setVar("gamma_cls", 25);
            if (D == 0) setVar("D", 500);
            if (L == 0) setVar("L", 10);
        }

        /// <summary>
        /// Gives Terreno, TipoPalo and TipoFormula an exclusive drop-down filled from the static
        /// lists.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The match is made on the property name, so these strings must stay equal to the
                // property names; other properties get null.
                if (context.PropertyDescriptor.Name == "Terreno")
                    return new StandardValuesCollection(_ListofSondaggi);
                if (context.PropertyDescriptor.Name == "TipoPalo")
                    return new StandardValuesCollection(_ListofTipoPalo);
                if (context.PropertyDescriptor.Name == "TipoFormula")
                    return new StandardValuesCollection(_ListofTipoFormula);
                
                return null;
            }
        }

        public override String objectName()
        {
            return "CalcPortanzaPalo";
        }

        public override int csiType()
        {
            return 3279;
        }

        /// <summary>
        /// Restituisce l'icona dell'oggetto
        /// </summary>
        public override int getIcon(int mode)
        {
            // The same icon is returned for every mode.
            return 200;
        }

        /// <summary>
        /// Only W, under its variable name or its display name, is computed; every other name gets
        /// its value back unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("W") || varname.Equals("Peso proprio"))
            {
                //W = Area * Lunghezza * PsSpecifico 
                return Math.Round(Math.PI * Math.Pow(D / 1000, 2) / 4 * L * gamma_cls, 2); //kN
            }
            return value;
        }

        /// <summary>
        /// Selezione da lista della combinazione di carico
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            // Opens a list of combination objects and returns the chosen description, or an empty
            // string when nothing is selected; other variables pass through.
            if (varname.Equals("Combinazione"))
            {
                csiCombinazioneCaricoGEO ccl = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista",
                                           140, "", true);
                if (!Object.Equals(ccl, null))
                    return ccl.Descrizione;
                else
                    return "";
            }
            else
                return value;
        }

        /// <summary>
        /// Ricalcola la portanza del palo
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override bool recalc(string name)
        {
            // On creation it returns success without computing, so a new object needs no survey or
            // layers yet.
            if (name.Equals("@create"))
            {
                return true;
            }

            // Pali receives the diameter converted to metres, for example 500 mm becomes 0.5.
            Pali.D = D / 1000;
            Pali.L = L;

            /// trovo la colonna stratigrafica da csi in Terreno
            csiSondaggio sd = (csiSondaggio)component.getObject(175, "Nome", Terreno);
            if (Object.Equals(sd, null))
                return false;

            ColonnaStratigrafica terreno = new ColonnaStratigrafica();
            terreno.Falda = sd.Falda;
            terreno.Zw = sd.Zw;

            // These layers are fetched before the try block, so a survey with no layers throws out
            // of recalc instead of being reported below.
            csiObject[] srArr = component.getObjects(134, "Sondaggio", sd.Nome);
            if (Object.Equals(srArr, null) || srArr.Length == 0)
                throw new Exception("Strati non presenti");
            // The counter starts at 1 so the labels read "strato 1", "strato 2", and so on, in the
            // order the layers are returned.
            for(int i=1; i<=srArr.Length; i++)
            {
                csiStratoTerreno sr = (csiStratoTerreno)srArr[i - 1];
                // The second and third arguments are sr.s and sr.hf + sr.s, so s = 2 and hf = 3
                // give 2 and 5.
                StratoTerreno st = new StratoTerreno("strato " + i.ToString(), sr.s, sr.hf + sr.s, sr.gamma, sr.fi, sr.delta, sr.c, sr.ca, 0);
                terreno.addStrato(st);
            }
            Pali.terreno = terreno;

            // The formula is chosen by exact string match: 1 for "Berezantev", 0 for anything
            // else.
            if (TipoFormula == "Berezantev")
                Pali.TipoFormula = 1;
            else
                Pali.TipoFormula = 0;

            // These locals hide the Qblim and Qllim properties for the rest of the method.
            double Qblim = 0;
            double Qllim = 0;

            try
            {
                // Nq is read from Pali only after both limit-load calls have run.
                Qblim = Pali.QlimBase();
                Qllim = Pali.QlimLat();

                setVar("Nq", Math.Round(Pali.Nq, 2));
                setVar("Qblim", Math.Round(Qblim, 2));
                setVar("Qllim", Math.Round(Qllim, 2));
                // Dividing by each factor and taking the minimum equals dividing by the larger
                // factor; with both at 1.70, Qblim 850 gives 500.
                setVar("Rck_punta", Math.Round(Math.Min(Qblim / Csi3, Qblim / Csi4), 2));
                setVar("Rck_lat", Math.Round(Math.Min(Qllim / Csi3, Qllim / Csi4), 2));
                /// Combinazione
                csiCombinazioneCaricoGEO ccl = (csiCombinazioneCaricoGEO)component.getObject(140, "Descrizione", Combinazione);
                if (Object.Equals(ccl, null))
                    return false;
                // These read back the rounded Rck values that were just stored, not the raw
                // quotients.
                setVar("Rd_punta", Math.Round(Rck_punta / ccl.QbPaliTriv, 2));
                setVar("Rd_lat", Math.Round(Rck_lat / ccl.QlcPaliTriv, 2));
                setVar("Rd", Math.Round(Rd_lat + Rd_punta, 2));
                // With G = 600, W = 49.09, G1_sfav = 1.3, Q = 200 and Q_sfav = 1.5, this gives
                // 843.82 + 300 = 1143.82.
                setVar("Ed", Math.Round((G + W) * ccl.G1_sfav + Q * ccl.Q_sfav, 2));               
                // The verdict is computed from the values just stored and kept as a variable too.
                setVar("Verifica", Verifica);
            }
            catch (Exception ex)
            {
                // Any exception raised by the calculation is shown to the user, and recalc reports
                // failure.
                csiActionCommand.ShowMessage(component, this, ex.Message);
                return false;
            }

            return true;
        }
    }
}
