/*
 * Sets up and runs a selviRen.Muro wall calculation from project objects and shows its results in
 * a property grid. Inputs such as the combination, analysis and check type, upslope soil, wall and
 * footing dimensions and surcharge Q are stored by name. recalc looks up the seismic options, the
 * named combination, the soil profile with its layers, and two fixed material types, then fills a
 * new Muro model and runs it for a single combination called C0. The results are copied back as
 * stored variables, which read-only properties return. find opens pick lists for the lookup
 * fields, and getDataEditTemplate chooses an edit template from the analysis and check type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;
using selneNor;

namespace selneNor {
    /// <summary>
    /// Inputs and outputs share one variable store, so outputs keep their last values until a later
    /// recalc overwrites them.
    /// </summary>
    public class selviRenMuroCA : selviRenObject {
        #region Costruttori

        public selviRenMuroCA(csiComponent component)
            : base(component) {
        }

        public selviRenMuroCA(csiComponent component, int index)
            : base(component, index) {
        }

        #endregion

        #region Variabili private

        /// <summary>
        /// Static, so every instance shares it. It starts with the placeholder "(non assegnato)"
        /// and init replaces it, and the Combinazione fallback is whichever entry is first at read
        /// time.
        /// </summary>
        public static string[] _ListofCombinazioni = new string[] { "(non assegnato)" };

        /// <summary>
        /// Category texts group the properties in the grid, and their letter prefixes order the
        /// groups.
        /// </summary>
        private const string catTerreno = "B) Caratteristiche del terreno";
        private const string catGeometriaMuro = "C) Geometria del muro";
        private const string catCarichi = "D) Azioni e carichi";

        private const string catKSpinte = "K) Coeff. di Spinta";
        private const string catInerzie = "I) Inerzie";
        private const string catPesi = "P) Pesi";
        private const string catSpinteH = "S.1) Componente orizzontale spinte";
        private const string catSpinteV = "S.2) Componente verticale spinte";
        private const string catRisultanti = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";
        #endregion

        #region Funzioni

        public override void setDefault() {
            base.setDefault();

        }

        /// <summary>
        /// Every initialisation rebuilds the shared list from the "Descrizione" field of component
        /// objects of kind 140, so the last instance initialised decides the list that all
        /// instances see.
        /// </summary>
        public override void init() {
            base.init();
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 140, "Descrizione", false);
        }

        public override string objectName() {
            return "CalcMuroCA";
        }

        public override int csiType() {
            return (int)csiTypeObject.TypeCalcMuroCA;
        }

        public override int getIcon(int mode) {
            return 197;
        }

        public override bool isSingle() {
            return true;
        }

        public bool bStart = true;

        /// <summary>
        /// The suffix starts with "." and adds 1 for statica or 2 for sismica+ or sismica-, then 1,
        /// 2 or 3 for scorrimento, ribaltamento or portanza. For example, sismica- with
        /// ribaltamento gives ".22". An unmatched value adds no digit, so statica with an unknown
        /// check gives ".1". As a side effect, the shared static filter is set to the upslope soil
        /// name.
        /// </summary>
        public override string getDataEditTemplate(int mode) {
            string fileName = component.getDataEditTemplateFilename(this, mode);
            string n = ".";
            if (Analisi.Equals("statica")) n += "1";
            else if (Analisi.Equals("sismica+") || Analisi.Equals("sismica-")) n += "2";
            if (Verifica.Equals("scorrimento")) n += "1";
            else if (Verifica.Equals("ribaltamento")) n += "2";
            else if (Verifica.Equals("portanza")) n += "3";
            csiObject.filter = this.TerrenoMonte;
            return ExtPath.AppendTo(fileName, n);
        }

        /// <summary>
        /// Whenever the base lookup changes the value, its result wins. The local pickers run only
        /// when the base returns the value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value) {
            string result = base.find(sender, varname, value);
            if (!result.Equals(value))
                return result;
            else if (varname.Equals("TerrenoMonte") || varname.Equals("TerrenoFond")) {
                // Each soil field stores the Nome of the picked csiSondaggio. Cancelling the
                // picker returns an empty string, which clears the field instead of keeping the
                // old value.
                csiSondaggio obj = (csiSondaggio)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)csiTypeObject.TypeSondaggio, "", true);
                if (!Object.Equals(obj, null))
                    return obj.Nome;
                else
                    return "";
            }
            else if (varname.Equals("tipoQ")) {
                // tipoQ stores the Nome of the picked load condition, with the same empty-string
                // result on cancel.
                csiCondizioneCarico obj = (csiCondizioneCarico)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)csiTypeObject.TypeCondizioneCarico, "", true);
                if (!Object.Equals(obj, null))
                    return obj.Nome;
                else
                    return "";
            }
            else if ((varname.Equals("Combinazione"))) {
                // The combination is stored by Descrizione because recalc looks it up by that
                // field.
                csiCombinazioneCaricoGEO obj = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)csiTypeObject.TypeCombinazioneGEO, "", true);
                if (!Object.Equals(obj, null))
                    return obj.Descrizione;
                else
                    return "";
            }
            else
                return value;
        }

        public override Boolean recalc(string name) {
            if (name.Equals("@create")) return true;
            // The seismic options are the object of that type at index 1.
            csiNTC18Sisma opzSisma = (csiNTC18Sisma)component.getObject((int)csiTypeObject.TypeNTC18Sisma, 1);

            if (Object.Equals(opzSisma, null)) {
                csiActionCommand.ShowMessage(component, this, "Opzioni sisma non assegnate");
                return true;
            }
            // The combination is matched by comparing its Descrizione with the Combinazione text,
            // so the placeholder or an empty value stops the run here unless an object has that
            // description.
            csiCombinazioneCaricoGEO cmb = (csiCombinazioneCaricoGEO)component.getObject((int)csiTypeObject.TypeCombinazioneGEO, "Descrizione", this.Combinazione);
            if (Object.Equals(cmb, null)) {
                csiActionCommand.ShowMessage(component, this, "Combinazione non assegnata");
                return true;
            }

            csiSondaggio terrenoMonte = (csiSondaggio)component.getObject((int)csiTypeObject.TypeSondaggio, "Nome", this.TerrenoMonte);
            if (Object.Equals(terrenoMonte, null)) {
                csiActionCommand.ShowMessage(component, this, "Terreno di monte non assegnato");
                return true;
            }
            // A new model is built on each call, so nothing carries over between runs except the
            // stored variables.
            selviRen.Muro m = new selviRen.Muro(true);
            m.Hpar = this.H;
            m.Lm = this.Lmonte;
            m.Lv = this.Lvalle;
            // All four footing heights take the single Hfond value.
            m.Hintv = m.Hestv = m.Hintm = m.Hestm = this.Hfond;
            m.Lsommita = this.sp_muro;
            // With a water table, hw is the wall height plus the footing height minus Zw. For
            // example, H 3, Hfond 0.5 and Zw 1 give hw 2.5.
            if (terrenoMonte.Falda)
                m.hw = m.Hpar + m.Hestm - terrenoMonte.Zw;
            csiStratoTerreno str = null;

            // The layers are all layer objects whose Sondaggio equals the upslope soil's Nome,
            // taken in the order getObjects returns them.
            csiObject[] objs = component.getObjects((int)csiTypeObject.TypeStratoTerreno, "Sondaggio", terrenoMonte.Nome);
            if (Object.Equals(objs, null) || objs.Length==0) {
                csiActionCommand.ShowMessage(component, this, "Strati non presenti");
                return true;
            }
            m.Strati.Clear();
            // The loop is 1-based, so objs[i - 1] is the current layer and i == 1 marks the first
            // one.
            for (int i = 1; i <= objs.Length; i++) {
                str = (csiStratoTerreno)objs[i -1];
                // The first layer's s must be at least H + Hfond. For example, H 3 and Hfond 0.5
                // need s of 3.5 or more. Otherwise the run stops with a message and the partly
                // filled model is dropped.
                if (i == 1 && str.s<m.Hpar+m.Hestm) {
                    csiActionCommand.ShowMessage(component, this, "Il terreno deve avere il primo strato maggiore dell'altezza del muro");
                    return true;
                }
                // gamma is divided by 10 and c is multiplied by 0.1 before entering the model,
                // while fi and delta pass unchanged. For example, gamma 18 enters as 1.8.
                m.Strati.Add(new selviRen.Muro.StratoTerreno(str.s, str.gamma / 10, str.c * 0.1, str.fi, str.delta));
            }

            objs = component.getObjects((int)csiTypeObject.TypeStratoTerreno, "Sondaggio", terrenoMonte.Nome);
            if (Object.Equals(objs, null) || objs.Length == 0) {
                csiActionCommand.ShowMessage(component, this, "Strati non presenti");
                return true;
            }
            // The foundation layer is the first layer of the same upslope profile, scaled the same
            // way.
            str = (csiStratoTerreno)objs[0];
            m.StratoFond = new selviRen.Muro.StratoTerreno(str.s, str.gamma / 10, str.c * 0.1, str.fi, str.delta);
            

            // Q becomes a uniform variable load only when positive, and it is divided by 10 like
            // the soil weights, so Q 20 enters as 2.
            if (Q > 0)
                m.Carichi.Add(new selviRen.Muro.Carico(selviRen.Muro.TipoAzione.variabile, selviRen.Muro.TipoFormaCarico.uniforme, "Q", Q / 10, 0, 0));
            // One combination, C0, is defined from the check and analysis texts plus the
            // parameters of the chosen combination and seismic options. Results are read back
            // under the same name.
            m.addCombinazione("C0", Verifica, Analisi, cmb.getParameters(), opzSisma.getParameters());
            // Materials are fixed: concrete C20_25 and steel B450C from Acciai.ca are looked up by
            // name, and if either is missing the run stops.
            csiTipo cls = component.getTipo("Calcestruzzi", "C20_25");
            csiTipo acc = component.getTipo("Acciai.ca", "B450C");
            if (Object.Equals(cls, null)) {
                csiActionCommand.ShowMessage(component, this, "Calcestruzzo non presente");
                return true;
            }
            if (Object.Equals(acc, null)) {
                csiActionCommand.ShowMessage(component, this, "Acciaio non presente");
                return true;
            }
            m.Cls = cls.getParameters();
            m.Acciaio = acc.getParameters();
            // An exception from the model or from reading its results is shown as a message and
            // makes recalc return false. In that case the log is not written.
            try {
                m.Calculate();
                obbeLiaeter.ParametersList prm;
                // If no parameters come back for C0, no output is updated, yet the run still
                // returns true and writes the log.
                prm = m.getParametersCombinazione("C0");
                if (!Object.Equals(prm, null)) {
                    // ka, ksisma and AltezzaC are stored as returned. Every force, pressure, Rd
                    // and Ed value is multiplied by 10, mirroring the division applied to the
                    // inputs. For example, a model Gm of 4.5 is stored as 45.
                    setVar("ka", prm.get("ka", 0.0));
                    setVar("ksisma", prm.get("ksisma", 0.0));
                    setVar("Gm", prm.get("Gm", 0.0) * 10);
                    setVar("Ppt", prm.get("Ppt", 0.0) * 10);
                    setVar("Ppq", prm.get("Ppq", 0.0) * 10);
                    setVar("InerziaGmV", prm.get("InerziaGmV", 0.0) * 10);
                    setVar("InerziaPptV", prm.get("InerziaPptV", 0.0) * 10);
                    setVar("InerziaGmH", prm.get("InerziaGmH", 0.0) * 10);
                    setVar("InerziaPptH", prm.get("InerziaPptH", 0.0) * 10);
                    setVar("SpintaT_H", prm.get("SpintaT_H", 0.0) * 10);
                    setVar("SpintaQ_H", prm.get("SpintaQ_H", 0.0) * 10);
                    setVar("SpintaC_H", prm.get("SpintaC_H", 0.0) * 10);
                    setVar("SpintaN_H", prm.get("SpintaN_H", 0.0) * 10);
                    setVar("SpintaA_H", prm.get("SpintaA_H", 0.0) * 10);
                    setVar("SpintaW_H", prm.get("SpintaW_H", 0.0) * 10);
                    setVar("SpintaS_H", prm.get("SpintaS_H", 0.0) * 10);
                    setVar("SpintaG_H", prm.get("SpintaG_H", 0.0) * 10);
                    setVar("SpintaT_V", prm.get("SpintaT_V", 0.0) * 10);
                    setVar("SpintaQ_V", prm.get("SpintaQ_V", 0.0) * 10);
                    setVar("SpintaC_V", prm.get("SpintaC_V", 0.0) * 10);
                    setVar("SpintaN_V", prm.get("SpintaN_V", 0.0) * 10);
                    setVar("SpintaA_V", prm.get("SpintaA_V", 0.0) * 10);
                    setVar("SpintaS_V", prm.get("SpintaS_V", 0.0) * 10);
                    setVar("SpintaG_V", prm.get("SpintaG_V", 0.0) * 10);
                    setVar("Snv", prm.get("Snv", 0.0) * 10);
                    setVar("Taglio", prm.get("Taglio", 0.0) * 10);
                    setVar("QQ1", prm.get("QQ1", 0.0) * 10);
                    setVar("QQ2", prm.get("QQ2", 0.0) * 10);
                    setVar("AltezzaC", prm.get("AltezzaC", 0.0));
                    setVar("Rd", prm.get("Rd", 0.0) * 10);
                    setVar("Ed", prm.get("Ed", 0.0) * 10);
                    // k takes ktt, krr or kqq to match the chosen check. With any other Verifica
                    // value, k keeps its previous value.
                    if (Verifica.Equals("scorrimento"))
                        setVar("k", prm.get("ktt", 0.0));
                    else if (Verifica.Equals("ribaltamento"))
                        setVar("k", prm.get("krr", 0.0));
                    else if (Verifica.Equals("portanza"))
                        setVar("k", prm.get("kqq", 0.0));

                }
            }
            catch (Exception e) {
                csiActionCommand.ShowMessage(component, this, e.Message);
                return false;
            }
            // The log goes to the component's temp path, followed by the active file name in mode
            // 2 and "-Muro.log". It is written only after a calculation that did not throw.
            m.SaveLog(this.component.getTempPath() + this.component.getActiveFileName(2) + "-Muro.log");
            return true;


        }

        #endregion

        #region Generale

        /// <summary>
        /// The fallback is the first entry of the shared combination list.
        /// </summary>
        [
        Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Description("Combinazione"),
        Category("A) Generale")
        ]
        public string Combinazione {
            get { return getCheckString("Combinazione", _ListofCombinazioni[0]); }
            set { setVar("Combinazione", value); }
        }

        [
        Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(edsMultilineStringConverter)),
        Description("Descrizione del muro"),
        Category("A) Generale")
        ]
        public string Descrizione {
            // Free text stored under "Descrizione" and edited as multiline text.
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// Analisi lists come from Muro._ListofAnalisi. Verifica lists come from
        /// Muro._ListofVerificaRid, while the Verifica fallback is the first entry of
        /// Muro._ListofVerifica. Exclusive is true, so only listed values can be picked.
        /// </summary>
        private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                if (context.PropertyDescriptor.Name == "Analisi")
                    return new StandardValuesCollection(selviRen.Muro._ListofAnalisi);
                else if (context.PropertyDescriptor.Name == "Verifica")
                    return new StandardValuesCollection(selviRen.Muro._ListofVerificaRid);
                else return null;
            }
        }

        /// <summary>
        /// getDataEditTemplate recognises statica, sismica+ and sismica-, and the same text is
        /// passed to addCombinazione.
        /// </summary>
        [
        Description("Tipo di analisi"),
        Category("A) Generale"),
        TypeConverter(typeof(objStringConverter)),
        ]
        public string Analisi {
            get { return getCheckString("Analisi", selviRen.Muro._ListofAnalisi[0]); }
            set { setVar("Analisi", value); }
        }

        /// <summary>
        /// recalc and getDataEditTemplate branch on scorrimento, ribaltamento and portanza.
        /// </summary>
        [
        Description("Tipo di verifica"),
        Category("A) Generale"),
        TypeConverter(typeof(objStringConverter)),
        ]
        public string Verifica {
            get { return getCheckString("Verifica", selviRen.Muro._ListofVerifica[0]); }
            set { setVar("Verifica", value); }
        }

        #endregion

        #region Terreno

        /// <summary>
        /// Holds the Nome of a csiSondaggio. recalc, Falda and the template filter all look the
        /// soil up by this name.
        /// </summary>
        [
        Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        DisplayName("Terreno di monte"),
        Description("Terreno di monte"),
        Category(catTerreno)
        ]
        public string TerrenoMonte {
            get { return getVarS("TerrenoMonte"); }
            set { setVar("TerrenoMonte", value); }
        }

        /// <summary>
        /// Read-only and recomputed on each read. The result is "Assente" unless the soil named by
        /// TerrenoMonte exists and has a water table, in which case the text includes its depth Zw.
        /// The text is also stored under "Falda".
        /// </summary>
        [
        Description("Caratteristiche della falda"),
        Category(catTerreno)
        ]
        public string Falda {
            get {
                string result = "Assente";
                csiSondaggio terreno1 = (csiSondaggio)component.getObject((int)csiTypeObject.TypeSondaggio, "Nome", this.TerrenoMonte);
                if (!Object.Equals(terreno1, null))
                    if (terreno1.Falda) result = "Falda a profondità " + terreno1.Zw + " metri";
                return setVarS("Falda", result);
            }
        }

        #endregion

        #region Geometria del muro

        /// <summary>
        /// Stem height. recalc uses it as Hpar, both in hw and in the check on the first layer.
        /// </summary>
        [
        SdM(uSdM.m, uSdM.ft),
        DisplayName("Altezza muro"),
        Description("Altezza muro (solo paramento)"),
        Category(catGeometriaMuro)
        ]
        public double H {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        /// <summary>
        /// Passed to the model as Lsommita and included in Lfond.
        /// </summary>
        [
        SdM(uSdM.m, uSdM.ft),
        DisplayName("Spessore muro"),
        Description("Spessore del muro"),
        Category(catGeometriaMuro)
        ]
        public double sp_muro {
            get { return getVarD("sp_muro"); }
            set { setVar("sp_muro", value); }
        }

        /// <summary>
        /// Used for all four footing heights in the model.
        /// </summary>
        [
        SdM(uSdM.m, uSdM.ft),
        DisplayName("Altezza fondazione"),
        Description("Altezza della fondazione"),
        Category(catGeometriaMuro)
        ]
        public double Hfond {
            get { return getVarD("Hfond"); }
            set { setVar("Hfond", value); }
        }

        /// <summary>
        /// Lmonte and Lvalle go to the model as Lm and Lv.
        /// </summary>
        [
        SdM(uSdM.m, uSdM.ft),
        DisplayName("Lunghezza fondazione di monte"),
        Description("Lunghezza della fondazione a monte"),
        Category(catGeometriaMuro)
        ]
        public double Lmonte {
            get { return getVarD("Lmonte"); }
            set { setVar("Lmonte", value); }
        }

        [
        SdM(uSdM.m, uSdM.ft),
        DisplayName("Lunghezza fondazione di valle"),
        Description("Lunghezza della fondazione a valle"),
        Category(catGeometriaMuro)
        ]
        public double Lvalle {
            get { return getVarD("Lvalle"); }
            set { setVar("Lvalle", value); }
        }

        /// <summary>
        /// Computed on each read as Lmonte + Lvalle + sp_muro and stored. For example, 1.2 + 0.8 +
        /// 0.3 gives 2.3.
        /// </summary>
        [
        SdM(uSdM.m, uSdM.ft),
        DisplayName("Lunghezza fondazione"),
        Description("Lunghezza complessiva della fondazione"),
        Category(catGeometriaMuro)
        ]
        public double Lfond {
            get { return setVarD("Lfond", Lmonte + Lvalle + sp_muro); }
        }

        #endregion

        #region Azioni e carichi
        /// <summary>
        /// Added to the model only when greater than zero.
        /// </summary>
        [
        SdM(uSdM.kN_mq, uSdM.kN_mq),
        DisplayName("Q terrapieno"),
        Description("Carico distribuito sul terrapieno"),
        Category("D) Azioni e carichi")
        ]
        public double Q {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        #endregion

        #region Coeff. di Spinta

        /// <summary>
        /// The outputs from here down are written only by recalc. They keep earlier values when a
        /// run stops before reading results.
        /// </summary>
        [
        Description("Coeff. spinta attiva statiche"),
        Category(catKSpinte),
        TypeConverter(typeof(selneNorDoubleConverter)),
        Decimal(3)
        ]
        public double ka {
            get { return getVarD("ka"); }
        }

        [
        Description("Coeff. spinta attiva in condizioni sismiche"),
        Category(catKSpinte),
        TypeConverter(typeof(selneNorDoubleConverter)),
        Decimal(3)
        ]
        public double ksisma {
            get { return getVarD("ksisma"); }
        }
        #endregion

        #region Pesi

        /// <summary>
        /// Stored as the model's Gm times 10, as are Ppt and Ppq.
        /// </summary>
        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Peso muro"),
        Description("Peso del muro"),
        Category(catPesi),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double Gm {
            get { return getVarD("Gm"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Peso terreno"),
        Description("Peso del terreno stabilizzante"),
        Category(catPesi),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double Ppt {
            get { return getVarD("Ppt"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Peso sovraccarico"),
        Description("Peso del sovraccarico stabilizzante"),
        Category(catPesi),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double Ppq {
            get { return getVarD("Ppq"); }
        }

        #endregion

        #region Inerzie

        /// <summary>
        /// Each inertia component is the model value times 10.
        /// </summary>
        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Inerzia muro verticale"),
        Description("Componente verticale dell'inerzia del muro"),
        Category(catInerzie),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double InerziaGmV {
            get { return getVarD("InerziaGmV"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Inerzia terrapieno verticale"),
        Description("Componente verticale dell'inerzia del terrapieno"),
        Category(catInerzie),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double InerziaPptV {
            get { return getVarD("InerziaPptV"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Inerzia muro orizzontale"),
        Description("Componente orizzontale dell'inerzia del muro"),
        Category(catInerzie),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double InerziaGmH {
            get { return getVarD("InerziaGmH"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Inerzia terrapieno orizzontale"),
        Description("Componente orizzontale dell'inerzia del terrapieno"),
        Category(catInerzie),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double InerziaPptH {
            get { return getVarD("InerziaPptH"); }
        }

        #endregion

        #region Componente orizzontale spinte

        /// <summary>
        /// The horizontal thrust components are the model values times 10.
        /// </summary>
        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta terreno"),
        Description("Componente orizzontale spinta del terreno"),
        Category(catSpinteH),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaT_H {
            get { return getVarD("SpintaT_H"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta sovraccarico"),
        Description("Componente orizzontale spinta del sovraccarico"),
        Category(catSpinteH),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaQ_H {
            get { return getVarD("SpintaQ_H"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta coesione"),
        Description("Componente orizzontale spinta coesione"),
        Category(catSpinteH),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaC_H {
            get { return getVarD("SpintaC_H"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta negativa"),
        Description("Componente orizzontale spinta negativa"),
        Category(catSpinteH),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaN_H {
            get { return getVarD("SpintaN_H"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta attiva"),
        Description("Componente orizzontale spinta attiva"),
        Category(catSpinteH),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaA_H {
            get { return getVarD("SpintaA_H"); }
        }

        /// <summary>
        /// The list of vertical components below has no counterpart read for SpintaW.
        /// </summary>
        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta idrostatica"),
        Description("Spinta idrostatica"),
        Category(catSpinteH),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaW_H {
            get { return getVarD("SpintaW_H"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta sismica"),
        Description("Componente orizzontale spinta sismica"),
        Category(catSpinteH),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaS_H {
            get { return getVarD("SpintaS_H"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta globale"),
        Description("Componente orizzontale spinta globale"),
        Category(catSpinteH),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaG_H {
            get { return getVarD("SpintaG_H"); }
        }

        #endregion

        #region Componente verticale spinte

        /// <summary>
        /// The vertical thrust components are the model values times 10.
        /// </summary>
        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta terreno"),
        Description("Componente verticale spinta del terreno"),
        Category(catSpinteV),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaT_V {
            get { return getVarD("SpintaT_V"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta sovraccarico"),
        Description("Componente verticale spinta del sovraccarico"),
        Category(catSpinteV),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaQ_V {
            get { return getVarD("SpintaQ_V"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta coesione"),
        Description("Componente verticale spinta coesione"),
        Category(catSpinteV),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaC_V {
            get { return getVarD("SpintaC_V"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta negativa"),
        Description("Componente verticale spinta negativa"),
        Category(catSpinteV),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaN_V {
            get { return getVarD("SpintaN_V"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta attiva"),
        Description("Componente verticale spinta attiva"),
        Category(catSpinteV),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaA_V {
            get { return getVarD("SpintaA_V"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta sismica"),
        Description("Componente verticale spinta sismica"),
        Category(catSpinteV),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaS_V {
            get { return getVarD("SpintaS_V"); }
        }

        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("Spinta globale"),
        Description("Componente verticale spinta globale"),
        Category(catSpinteV),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double SpintaG_V {
            get { return getVarD("SpintaG_V"); }
        }

        #endregion

        #region Risultanti

        /// <summary>
        /// Stored from the model's Snv times 10 and displayed as N.
        /// </summary>
        [
        SdM(uSdM.kN, uSdM.kN),
        DisplayName("N"),
        Description("Risultante delle forze verticali"),
        Category(catRisultanti),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double Snv {
            get { return getVarD("Snv"); }
        }

        /// <summary>
        /// Stored from the model's Taglio times 10.
        /// </summary>
        [
        SdM(uSdM.kN, uSdM.kN),
        Description("T"),
        Category(catRisultanti),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double Taglio {
            get { return getVarD("Taglio"); }
        }

        #endregion

        #region Pressioni sul terreno di fondazione

        /// <summary>
        /// QQ1 and QQ2 are the model values times 10.
        /// </summary>
        [
        SdM(uSdM.kN_mq, uSdM.kN_mq),
        DisplayName("Pressione max"),
        Description("Pressione max sul terreno di fondazione\r\nverifica portanza"),
        Category(catPressioniFondazione),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double QQ1 {
            get { return getVarD("QQ1"); }
        }

        [
        SdM(uSdM.kN_mq, uSdM.kN_mq),
        DisplayName("Pressione min"),
        Description("Pressione min sul terreno di fondazione\r\nverifica portanza"),
        Category(catPressioniFondazione),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double QQ2 {
            get { return getVarD("QQ2"); }
        }

        #endregion

        #region Verifiche
        /// <summary>
        /// Stored as the model returns it, without the factor of 10.
        /// </summary>
        [
        SdM(uSdM.m, uSdM.ft),
        DisplayName("Altezza critica"),
        Description("Altezza critica in caso di presenza di coesione"),
        Category(catVerifiche),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double AltezzaC {
            get { return getVarD("AltezzaC"); }
        }

        /// <summary>
        /// Rd and Ed are the model values times 10.
        /// </summary>
        [
        Description("Resistenza di progetto"),
        Category(catVerifiche),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double Rd {
            get { return getVarD("Rd"); }
        }

        [
        Description("Azione di progetto"),
        Category(catVerifiche),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double Ed {
            get { return getVarD("Ed"); }
        }

        /// <summary>
        /// Set from ktt, krr or kqq according to Verifica at the last recalc.
        /// </summary>
        [
        DisplayName("Coefficiente di Sicurezza"),
        Description("Coefficiente di sicurezza per la verifica"),
        Category(catVerifiche),
        TypeConverter(typeof(selneNorDoubleConverter))
        ]
        public double k {
            get { return getVarD("k"); }
        }

        #endregion

    }
}
