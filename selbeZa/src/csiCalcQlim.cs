/*
 * Checks the bearing capacity of a shallow foundation for one load combination. init loads the
 * names of the component's csiSondaggio objects into a static list and sets three combination
 * labels. recalc then finds the chosen combination and csiSondaggio and builds a stratigraphic
 * column from its layers. It fills the static Qlim input with the geometry in metres, the
 * combination coefficients, the inclinations and the factored actions, runs Qlim.calculate and
 * stores rounded results. The result properties are read-only and change only when recalc writes
 * them. Formula picks the hidden inputs, the edit template suffix and the solver.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcQlim : csiCalcObject
    {
        #region variabili locali
        /// <summary>
        /// Shared by all instances: each init overwrites it with the names of the csiSondaggio
        /// objects, and Terreno, its converter and recalc read it.
        /// </summary>
        private static string[] _ListofSondaggi;
        /// <summary>
        /// Also static; init fills it with three labels, and the first one is the fallback for
        /// Combinazione.
        /// </summary>
        private static string[] _ListofCombinazioni;
        private const string catGeometria = "B) Geometria fondazione";
        private const string catAzioniG   = "C.1) Azioni permanenti";
        private const string catAzioniQ   = "C.2) Azioni accidentali";
        private const string catFattori   = "D) Fattori di capacità portante";
        private const string catRisultati = "E) Risultati";
        #endregion

        #region costruttori
        /// <summary>
        /// Does not call init, so the static lists are whatever an earlier init left.
        /// </summary>
        public csiCalcQlim(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Costruttore per copia nella lista
        /// </summary>
        /// <param name="component">Componente di lavoro</param>
        /// <param name="index">Indice alla lista</param>
        public csiCalcQlim(csiComponent component, int index) : base(component, index)
        {
            // Always runs init, which rebuilds both static lists.
            init();
        }

        /// <summary>
        /// Costruttore per copia nella lista
        /// </summary>
        /// <param name="component">Componente di lavoro</param>
        /// <param name="index">Indice alla lista</param>
        /// <param name="bInit">Indica se è da inizializzare</param>
        public csiCalcQlim(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // init runs only when bInit is true.
            if (bInit) init();
        }
        #endregion
        #region interfaccia pubblica

        /// <summary>
        /// Riassegna i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // Rebuilt on every init, so a change in the csiSondaggio objects reaches the Terreno
            // list only after the next init of any csiCalcQlim.
            _ListofSondaggi = component.fillStringList(_ListofSondaggi, matCsi.csiSondaggio, Proprieta.CSI.Nome, false);
            _ListofCombinazioni = new string[3];
            _ListofCombinazioni[0] = "A1+M1+R1";
            _ListofCombinazioni[1] = "A2+M2+R2";
            _ListofCombinazioni[2] = "A1+M1+R3";
        }

        /// <summary>
        /// INdice del bmp nella toolbar
        /// </summary>
        public override int getIcon(int mode)
        {
            return 1267;
        }

        /// <summary>
        /// Identifica l'oggetto
        /// </summary>
        public override string objectName()
        {
            return "CalcQlim";
        }
        /// <summary>
        /// Tipo
        /// </summary>
        public override int csiType()
        {
            return matCsi.csiCalcQlim;
        }

        /// <summary>
        /// Determina se la proprietà del componente deve essere
        /// invisibile alla lista.
        /// </summary>
        /// <returns>Elenco delle proprietà da nascondere</returns>
        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
            // Terzaghi uses no foundation inclination and no moments (see getInclinazioneFond and
            // getActions), so those inputs are hidden; every other formula hides nothing.
            if (Formula.Equals("Terzaghi"))
                items.AddRange(new string[] { "beta1", "Mbg", "Mlg", "Mbq", "Mlq" });
            return items.ToArray();
        }

        /// <summary>
        /// File per l'edit
        /// </summary>
        /// <param name="mode">Tipo di oggetto</param>
        /// <returns>Template</returns>
        public override string getDataEditTemplate(int mode)
        {
            string file = component.getDataEditTemplateFilename(this, mode);
            if (!file.Equals(""))
            {
                // The suffix is the position of Formula in Qlim._ListFormule, so the first formula
                // gives "_0"; it is added only when a template file name exists.
                int indice = ExtStrings.indexOf(Formula, Qlim._ListFormule);
                file = ExtPath.AppendTo(file, "_" + indice.ToString());
            }
            return file;
        }

        /// <summary>
        /// Callback da editor
        /// FindHandlerDelegate
        /// </summary>
        /// <param name="sender">Oggetto da cui è stato chiamato</param>
        /// <param name="varname">Variabile da assegnare</param>
        /// <param name="value">Valore da trovare</param>
        /// <returns>Valore di ritorno</returns>
        public override string find(object sender, string varname, string value)
        {
            // Only Combinazione opens the list editor over csiCombinazioneGEO objects. The
            // returned Descrizione is the key recalc later looks up, and no selection yields an
            // empty string. Any other variable gets its value back unchanged.
            if (varname.Equals("Combinazione"))
            {
                csiCombinazioneCaricoGEO item = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", matCsi.csiCombinazioneGEO, "", true);
                if (!System.Object.Equals(item, null))
                    return item.Descrizione;
                return "";
            }
            return value;
        }
        /// <summary>
        /// Restituisce l'inclinazione del profilo delle coltri
        /// </summary>
        public virtual double getInclinazionePC()
        {
            // Returns zero here and is virtual, so the ground inclination passed to Qlim is zero
            // unless a subclass overrides it.
            return 0;
        }
        /// <summary>
        /// Restituisce l'inclinazione del piano di posa della fondazione
        /// </summary>
        public double getInclinazioneFond()
        {
            // Under Terzaghi this is always 0, whatever beta1 holds.
            if (Formula.Equals("Terzaghi")) return 0;
            return this.beta1;
        }
        public void setInclinazioneFond(double alfa)
        {
            // Under Terzaghi the write is dropped and beta1 keeps its stored value.
            if (!Formula.Equals("Terzaghi")) this.beta1 = alfa;
        }
        public double [] getActions(csiCombinazioneCaricoGEO comb, double PesoFond)
        {
            // Returns axial force, shear along B, shear along L, moment along B and moment along
            // L. Each is the permanent part times G1_sfav plus the variable part times Q_sfav, and
            // the foundation weight joins the permanent axial force. For example Ng 100, PesoFond
            // 25, Nq 50, G1_sfav 1.3 and Q_sfav 1.5 give (100+25)*1.3+50*1.5 = 237.5. Under
            // Terzaghi both moments are 0.
            if (Formula.Equals("Terzaghi"))
                return new double[] { (Ng + PesoFond) * comb.G1_sfav + Nq * comb.Q_sfav,
                                      Tbg * comb.G1_sfav + Tbq * comb.Q_sfav,
                                      Tlg * comb.G1_sfav + Tlq * comb.Q_sfav,
                                      0, 0 };
            else
                return new double[] { (Ng + PesoFond) * comb.G1_sfav + Nq * comb.Q_sfav,
                                      Tbg * comb.G1_sfav + Tbq * comb.Q_sfav,
                                      Tlg * comb.G1_sfav + Tlq * comb.Q_sfav,
                                      Mbg * comb.G1_sfav + Mbq * comb.Q_sfav,
                                      Mlg * comb.G1_sfav + Mlq * comb.Q_sfav };
        }
        /// <summary>
        /// Esegue l'aggiornamento stato oggetto
        /// </summary>
        public override bool recalc(string name)
        {
            // The creation pass returns true without computing anything.
            if (name.Equals("@create")) return true;
            // With no csiSondaggio names loaded, the user is warned and nothing is computed; the
            // check reads the static list from the last init.
            if (_ListofSondaggi.Length == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Attenzione non sono presenti sondaggi!");
                return false;
            }

            // The combination is found by its Descrizione, the value find returns; a missing one
            // throws instead of returning false.
            csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)component.getObject(matCsi.csiCombinazioneGEO, "Descrizione", Combinazione);
            if (System.Object.Equals(comb, null)) throw new System.Exception("Combinazione non assegnata");
            // Foundation self-weight: B, L and H are in cm, so each is divided by 100 and the
            // volume is multiplied by gamma_cls. B 100, L 200 and H 50 with gamma_cls 25 give
            // 1*2*0.5*25 = 25.
            double pl = this.B / 100 * this.L / 100 * this.H / 100 * this.gamma_cls;

            // qlim is cleared before the steps that can fail, so a later failure leaves it at 0
            // while the other results keep their old values.
            this.setVar("qlim", 0);
            // Assegna selari e dati di input a Qlim
            csiSondaggio s = (csiSondaggio)component.getObject(matCsi.csiSondaggio, Proprieta.CSI.Nome, this.Terreno);
            // An unknown Terreno returns false without a message.
            if (System.Object.Equals(s, null)) return false;
            ColonnaStratigrafica colonna = new ColonnaStratigrafica();
            colonna.Falda = s.Falda;
            colonna.Zw = s.Zw;
            // The layers are the csiStratoTerreno objects whose Sondaggio equals this
            // csiSondaggio's name, added in the order returned and named "strato 1", "strato 2"
            // and so on. Finding none throws.
            csiObject[] strati = component.getObjects(matCsi.csiStratoTerreno, Proprieta.CSI.Sondaggio, s.Nome);
            if (System.Object.Equals(strati, null) || strati.Length == 0)
                throw new System.Exception("Strati non presenti");
            for (int k = 1; k <= strati.Length; k++)
            {
                // Crea gli strati di terreno
                csiStratoTerreno st = (csiStratoTerreno)strati[k - 1];
                StratoTerreno strato = new StratoTerreno("strato " + k.ToString(), st.s, st.hf, st.gamma, st.fi, st.delta, st.c, st.ca, 0);
                colonna.addStrato(strato);
            }

            // Qlim.input is reached through the type, so it is shared by every csiCalcQlim and
            // each recalc overwrites all of it before calculating.
            Qlim.input.terreno = colonna;
            // Assegna i fattori
            Qlim.input.formula = Qlim.tFormula.Terzaghi;
            // Terzaghi is the default. Otherwise the first of Meyerhof, Vesic or Hansen found as a
            // substring of Formula picks the solver, so any other name stays Terzaghi.
            if (Formula.Contains("Meyerhof")) Qlim.input.formula = Qlim.tFormula.Meyerhof;
            else if (Formula.Contains("Vesic")) Qlim.input.formula = Qlim.tFormula.Vesic;
            else if (Formula.Contains("Hansen")) Qlim.input.formula = Qlim.tFormula.BrinchHansen;

            // Same cm-to-metre conversion as the weight; D becomes the depth Z.
            Qlim.input.B = this.B / 100;
            Qlim.input.L = this.L / 100;
            Qlim.input.Z = this.D / 100;
            // The combination's c and tanPhi coefficients are passed in that order.
            Qlim.input.coeffs = new double[] { comb.c, comb.tanPhi };
            Qlim.input.betaFond = getInclinazioneFond();
            Qlim.input.betaTerr = getInclinazionePC();
            // The self-weight pl enters the axial force here, and actions[0] is later stored as
            // Ed.
            Qlim.input.actions = getActions(comb, pl);

            try
            {
                // A solver exception is shown to the user and makes recalc return false, leaving
                // qlim at 0.
                Qlim.calculate();
            }
            catch (System.Exception e)
            {
                csiActionCommand.ShowMessage(component, this, e.Message);
                return false;
            }
            // Aggiorna valori calcolati
            try
            {
                this.setVar("Fatt_Ng", Math.Round(Qlim.output.Fatt_g, 2));
                this.setVar("Fatt_Nc", Math.Round(Qlim.output.Fatt_c, 2));
                this.setVar("Fatt_Nq", Math.Round(Qlim.output.Fatt_q, 2));
                this.setVar("qlim", Math.Round(Qlim.output.qlim, 2));
                // Carlim is qlim times the footing area reported by the solver, and Rd_fond
                // divides that by the combination's QlimSup; every result is rounded to two
                // decimals. For example qlim 300 on AreaF 2 gives Carlim 600, and QlimSup 2.3
                // gives Rd_fond 260.87.
                this.setVar("Carlim", Math.Round(Qlim.output.qlim * Qlim.output.AreaF, 2));
                this.setVar("Rd_fond", Math.Round(Qlim.output.qlim * Qlim.output.AreaF / comb.QlimSup, 2));
                this.setVar("Ed", Math.Round(Qlim.input.actions[0],2));
                // Verifica reads the Ed and Rd_fond just written, so it must come after them.
                this.setVar("Verifica", this.Verifica);
            }
            catch (System.Exception e)
            {
                csiActionCommand.ShowMessage(component, this, e.Message);
                return false;
            }
            return true;
        }
        #endregion

        #region custom properties
        [System.ComponentModel.Description("Combinazione")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("A) Generale")]
        public string Combinazione
        {
            // Falls back to the first label set by init when nothing is stored.
            get { return this.getCheckString("Combinazione", _ListofCombinazioni[0]); }
            set { this.setVar("Combinazione", value); }
        }
        [DisplayName("Formula")]
        [System.ComponentModel.Description("Formula di calcolo del carico limite")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false, false)]
        public string Formula
        {
            // Falls back to the first entry of Qlim._ListFormule; getHideProperties,
            // getDataEditTemplate, getActions and recalc all branch on this value.
            get { return this.getCheckString("Formula", Qlim._ListFormule[0]); }
            set { this.setVar("Formula", value); }
        }
        [DisplayName("Sondaggio di riferimento")]
        [System.ComponentModel.Description("Caratteristiche del terreno")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Terreno
        {
            // Empty when no csiSondaggio names were loaded, otherwise the stored name or the first
            // name in the list.
            get { if (_ListofSondaggi.Length > 0) return this.getCheckString("Terreno", _ListofSondaggi[0]); return ""; }
            set { this.setVar("Terreno", value); }
        }
        [SdMAttribute(uSdM.kN_mc, uSdM.kN_mc)]
        [Range("[0;100]")]
        [DisplayName("Peso specifico fondazione")]
        [System.ComponentModel.Description("Peso specifico fondazione")]
        [System.ComponentModel.Category("A) Generale")]
        public double gamma_cls
        {
            get { return this.getVarD("gamma_cls"); }
            // Unlike L, H and D, the writes of gamma_cls, B and beta1 go through setVarRange,
            // paired with their Range attributes.
            set { this.setVarRange("gamma_cls", value); }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Range("[50;1000]")]
        [DisplayName("Larghezza")]
        [System.ComponentModel.Description("Larghezza fondazione")]
        [System.ComponentModel.Category(catGeometria)]
        public double B
        {
            get { return this.getVarD("B"); }
            set { this.setVarRange("B", value); }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Lunghezza")]
        [System.ComponentModel.Description("Lunghezza fondazione")]
        [System.ComponentModel.Category(catGeometria)]
        public double L
        {
            get { return this.getVarD("L"); }
            // L, H and D are in cm like B and are converted to metres only inside recalc.
            set { this.setVar("L", value); }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Spessore")]
        [System.ComponentModel.Description("Spessore fondazione")]
        [System.ComponentModel.Category(catGeometria)]
        public double H
        {
            get { return this.getVarD("H"); }
            set { this.setVar("H", value); }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Profondità")]
        [System.ComponentModel.Description("Profondità di posa")]
        [System.ComponentModel.Category(catGeometria)]
        public double D
        {
            get { return this.getVarD("D"); }
            set { this.setVar("D", value); }
        }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [Range("[0;45]")]
        [DisplayName("Inclinazione")]
        [System.ComponentModel.Description("Inclinazione della fondazione")]
        [System.ComponentModel.Category(catGeometria)]
        public double beta1
        {
            get { return this.getVarD("beta1"); }
            set { this.setVarRange("beta1", value); }
        }
        //Azioni permanenti
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Forza assiale")]
        [System.ComponentModel.Description("Forza assiale permanente")]
        [System.ComponentModel.Category(catAzioniG)]
        public double Ng
        {
            // Permanent actions are multiplied by the combination's G1_sfav in getActions, and Ng
            // also takes the foundation weight.
            get { return this.getVarD("Ng"); }
            set { this.setVar("Ng", value); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio lungo B")]
        [System.ComponentModel.Description("Taglio lungo B permanente")]
        [System.ComponentModel.Category(catAzioniG)]
        public double Tbg
        {
            get { return this.getVarD("Tbg"); }
            set { this.setVar("Tbg", value); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio lungo L")]
        [System.ComponentModel.Description("Taglio lungo L permanente")]
        [System.ComponentModel.Category(catAzioniG)]
        public double Tlg
        {
            get { return this.getVarD("Tlg"); }
            set { this.setVar("Tlg", value); }
        }
        /// <summary>
        /// Both permanent and variable moments are hidden and replaced by 0 under Terzaghi.
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento lungo B")]
        [System.ComponentModel.Description("Momento lungo B permanente")]
        [System.ComponentModel.Category(catAzioniG)]
        public double Mbg
        {
            get { return this.getVarD("Mbg"); }
            set { this.setVar("Mbg", value); }
        }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento lungo L")]
        [System.ComponentModel.Description("Momento lungo L permanente")]
        [System.ComponentModel.Category(catAzioniG)]
        public double Mlg
        {
            get { return this.getVarD("Mlg"); }
            set { this.setVar("Mlg", value); }
        }
        // Azioni accidentali
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Forzia assiale")]
        [System.ComponentModel.Description("Forza assiale accidentale")]
        [System.ComponentModel.Category(catAzioniQ)]
        public double Nq
        {
            // Variable actions are multiplied by the combination's Q_sfav in getActions.
            get { return this.getVarD("Nq"); }
            set { this.setVar("Nq", value); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio lungo B")]
        [System.ComponentModel.Description("Taglio lungo B accidentale")]
        [System.ComponentModel.Category(catAzioniQ)]
        public double Tbq
        {
            get { return this.getVarD("Tbq"); }
            set { this.setVar("Tbq", value); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio lungo L")]
        [System.ComponentModel.Description("Taglio lungo L accidentale")]
        [System.ComponentModel.Category(catAzioniQ)]
        public double Tlq
        {
            get { return this.getVarD("Tlq"); }
            set { this.setVar("Tlq", value); }
        }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento lungo B")]
        [System.ComponentModel.Description("Momento lungo B accidentale")]
        [System.ComponentModel.Category(catAzioniQ)]
        public double Mbq
        {
            get { return this.getVarD("Mbq"); }
            set { this.setVar("Mbq", value); }
        }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento lungo L")]
        [System.ComponentModel.Description("Momento lungo L accidentale")]
        [System.ComponentModel.Category(catAzioniQ)]
        public double Mlq
        {
            get { return this.getVarD("Mlq"); }
            set { this.setVar("Mlq", value); }
        }
        [DisplayName("Fattore Ng")]
        [System.ComponentModel.Description("Fattore Ng")]
        [System.ComponentModel.Category(catFattori)]
        public double Fatt_Ng
        {
            // The capacity factors are read-only and set only by recalc, rounded to two decimals.
            get { return this.getVarD("Fatt_Ng"); }
        }
        [DisplayName("Fattore Nc")]
        [System.ComponentModel.Description("Fattore Nc")]
        [System.ComponentModel.Category(catFattori)]
        public double Fatt_Nc
        {
            get { return this.getVarD("Fatt_Nc"); }
        }
        [DisplayName("Fattore Nq")]
        [System.ComponentModel.Description("Fattore Nq")]
        [System.ComponentModel.Category(catFattori)]
        public double Fatt_Nq
        {
            get { return this.getVarD("Fatt_Nq"); }
        }
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [System.ComponentModel.Description("Carico limite a mq")]
        [System.ComponentModel.Category(catRisultati)]
        public double qlim
        {
            get { return this.getVarD("qlim"); }
        }
        // Valori calcolati
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico limite")]
        [System.ComponentModel.Description("Carico limite")]
        [System.ComponentModel.Category(catRisultati)]
        public double Carlim
        {
            get { return this.getVarD("Carlim"); }
        }
        [DisplayName("Azione di calcolo")]
        [System.ComponentModel.Description("Azione di calcolo")]
        [System.ComponentModel.Category(catRisultati)]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Ed
        {
            get { return this.getVarD("Ed"); }
        }
        [DisplayName("Resistenza di progetto")]
        [System.ComponentModel.Description("Resistenza di progetto")]
        [System.ComponentModel.Category(catRisultati)]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Rd_fond
        {
            get { return this.getVarD("Rd_fond"); }
        }
        [DisplayName("Stato della verifica")]
        [System.ComponentModel.Description("Stato della verifica")]
        [System.ComponentModel.Category(catRisultati)]
        public string Verifica
        {
            // Compares the stored Ed and Rd_fond, and equality counts as satisfied. Ed 237.5
            // against Rd_fond 260.87 gives "soddisfatta".
            get { if (Ed <= Rd_fond) return "soddisfatta"; else return "non soddisfatta"; }
        }
        #endregion
        #region custom converter
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Together with the exclusive flag below, each listed property becomes a drop-down
            /// that accepts only the values in its list.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Formula, Terreno and Combinazione each get their own list, and the Terreno choices
            /// are the static names from the last init. Any other property gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new StandardValuesCollection(Qlim._ListFormule);
                if (context.PropertyDescriptor.Name.Equals("Terreno"))
                    return new StandardValuesCollection(_ListofSondaggi);
                if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                    return new StandardValuesCollection(_ListofCombinazioni);
                return null;
            }
        }
        #endregion
    }
}
