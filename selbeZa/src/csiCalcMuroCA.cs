/*
 * Runs a single wall verification by loading the wall geometry, soil layers, surcharge and a load
 * combination into a Muro model, then copying the model's results into named variables. Inputs
 * come from properties on the variable store and from objects the component looks up by name: a
 * sondaggio and its layers, a type-140 combination, the seismic options, and fixed concrete and
 * steel types. recalc builds and runs the model under the one combination key "C0", and the
 * read-only result properties return whatever it last stored. find opens pickers for the linked
 * names, and getDataEditTemplate picks a layout from Analisi and Verifica.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiCalcMuroCA : csiCalcObject
	{
		/// <summary>
		/// The letter prefixes sort the categories, from soil and geometry inputs through
		/// coefficients, weights and thrusts to the checks; the general section uses the literal
		/// "A) Generale" on its properties.
		/// </summary>
		private const string catTerreno			= "B) Caratteristiche del terreno";
        private const string catGeometriaMuro   = "C) Geometria del muro";
        private const string catCarichi			= "D) Azioni e carichi";
        private const string catKSpinte			= "K) Coeff. di Spinta";
        private const string catInerzie			= "I) Inerzie";
		private const string catPesi			= "P) Pesi";
        private const string catSpinteH			= "S.1) Componente orizzontale spinte";
        private const string catSpinteV			= "S.2) Componente verticale spinte";
        private const string catRisultanti      = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche		= "V) Verifiche";


        /// <summary>
        /// None of the three constructors calls init, whatever bInit is, so the combination list is
        /// filled only when init runs on its own.
        /// </summary>
        public csiCalcMuroCA(csiComponent component) : base(component,0){}
        public csiCalcMuroCA(csiComponent component, int index) : base(component, index) { }
        public csiCalcMuroCA(csiComponent component, int index, bool bInit) : base(component, index) { }

        public bool bStart = true;

		public override void setDefault() 
		{
			base.setDefault();
		}

        public override void init()
        {
            base.init();
            // The list is static, so each init overwrites the one array that every instance reads;
            // it is filled from the Descrizione field of type-140 objects.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 140,"Descrizione", false);
        }

		public override string objectName() {return "CalcMuroCA";}
		public override int csiType() {return 3281;}

		public override int getIcon(int mode) {return 197;}
		public override bool isSingle() {return true;}

		public override string getDataEditTemplate(int mode)
		{
			string name				= component.getDataEditTemplateFilename(this, mode);
			// The suffix starts with a dot and gains at most one digit per switch: Analisi
			// "statica" adds 1 and either seismic sign adds 2, while Verifica adds 1, 2 or 3. For
			// example, "sismica-" with "portanza" gives ".23", and an unmatched value adds no
			// digit.
			string num = ".";
			switch (Analisi)
			{
                case "statica": num += "1"; break;
                case "sismica+": case "sismica-": num += "2"; break;

			}
			switch (Verifica)
			{
				case "scorrimento":	num += "1"; break;
				case "ribaltamento":num += "2"; break;
				case "portanza":	num += "3"; break;
			}
            // Besides choosing the template, this call stores TerrenoMonte in the static
            // csiObject.filter, which all objects share.
            csiObject.filter = TerrenoMonte;
			// The suffix is appended without checking whether the template name is empty.
			return ExtPath.AppendTo(name, num); 
		}

		public override string find(object sender, string varname, string value)
		{
			// The base lookup goes first; a value it changes is returned as it is, and only an
			// unchanged value falls through to the pickers below.
			string rValue = base.find(sender, varname, value);
			if (!rValue.Equals(value))
				return rValue;

			else if (varname.Equals("TerrenoMonte") || varname.Equals("TerrenoFond"))
			{
				// Both soil names open a picker over type-175 objects and return the chosen Nome;
				// a null selection returns an empty string.
				csiSondaggio p = (csiSondaggio)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 175, "", true);
                if (!Object.Equals(p, null))
                    return p.Nome;
                else
                    return "";
            }
			else if (varname.Equals("tipoQ")) 
			{
				// tipoQ picks from type-117 objects and also returns Nome.
				csiCondizioneCarico p = (csiCondizioneCarico)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 117, "", true);
                if (!Object.Equals(p, null))
                    return p.Nome;
                else
                    return "";
            }
			else if (varname.Equals("Combinazione")) 
			{
				// Combinazione returns Descrizione rather than Nome, because Descrizione is the
				// field recalc uses to look the combination up again.
				csiCombinazioneCaricoGEO p = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                if (!Object.Equals(p, null))
					return p.Descrizione;
				else
					return "";
			}
			// Any other variable keeps the value passed in.
			return value;
		}

		public override bool recalc(string name)
		{
			// Creation only reports success, so no model is built or run at that point.
			if (name.Equals("@create"))
				return true;

            // Each missing prerequisite below shows a message and returns true, not false, so the
            // result variables keep their previous values. Only an exception from the model makes
            // recalc return false.
            csiNTC18Sisma sisma = (csiNTC18Sisma)component.getObject(csiTipoObject.NTCSISMA, 1);
            if (Object.Equals(sisma, null))
            {
                csiActionCommand.ShowMessage(component, this, "Opzioni sisma non assegnate");
                return true;
            }

            // The combination is found by its Descrizione, which matches what find and the shared
            // list put into Combinazione.
            csiCombinazioneCaricoGEO combinazione = (csiCombinazioneCaricoGEO)component.getObject(140, "Descrizione", Combinazione);
            if (Object.Equals(combinazione, null))
            {
                csiActionCommand.ShowMessage(component, this, "Combinazione non assegnata");
                return true;
            }

            // Filtro anche gli strati in base al sondaggio
            csiSondaggio terreno = (csiSondaggio)component.getObject(175, "Nome", TerrenoMonte);
            // The sondaggio named by TerrenoMonte supplies both the groundwater data and, below,
            // the layers.
            if (Object.Equals(terreno, null))
            {
                csiActionCommand.ShowMessage(component, this, "Terreno di monte non assegnato");
                return true;
            }

            // A fresh model is built on every recalc, so nothing carries over from an earlier run
            // except the stored variables.
            Muro muro = new Muro(true);

            muro.Hpar = H;
            muro.Lm = Lmonte;
            muro.Lv = Lvalle;
            // All four of the model's foundation height fields get the same Hfond.
            muro.Hestv = muro.Hestm = muro.Hintm = muro.Hintv = Hfond;
            muro.Lsommita = sp_muro;
            // With groundwater, hw is wall height plus foundation height minus the sondaggio's Zw:
            // H 3, Hfond 0.5 and Zw 2 give hw 1.5. Without groundwater, hw is not assigned here.
            if (terreno.Falda)
                muro.hw = muro.Hpar + muro.Hestm - terreno.Zw;

            csiStratoTerreno s = null;
            csiObject[] vsc;
            // Inserisco gli strati
            vsc = component.getObjects(134, "Sondaggio", terreno.Nome);
            // Layers are type-134 objects whose Sondaggio field names the chosen sondaggio; if
            // none are found, the calculation stops with a message.
            if (Object.Equals(vsc, null) || vsc.Length == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Strati non presenti");
                return true;
            }

            // The list is cleared before filling, so the model's layer list holds only the layers
            // added below.
            muro.Strati.Clear();

            // The loop counts from 1 so the first-layer test can use i == 1, and vsc[i - 1] maps
            // the index back to zero-based.
            for (int i = 1; i <= vsc.Length; i++)
            {
                s = (csiStratoTerreno)vsc[i - 1];
                //Per dare coerenza ai calcoli lo strato sotto al paramento del muro esco con un errore
                if (i == 1 && s.s < muro.Hpar + muro.Hestm)
                {
                    // The first layer's s must reach at least H + Hfond: with H 3 and Hfond 0.5, a
                    // first layer of 3 is refused and one of 3.5 is accepted.
                    csiActionCommand.ShowMessage(component, this, "Il terreno deve avere il primo strato maggiore dell'altezza del muro");
                    return true;
                }

                // gamma and c are divided by 10 before entering the model, and recalc multiplies
                // the force results by 10 on the way back; gamma 18 enters as 1.8, while fi and
                // delta pass unchanged.
                muro.Strati.Add(new Muro.StratoTerreno(s.s, s.gamma / 10, s.c * 0.1, s.fi, s.delta));
            }

            vsc = component.getObjects(134, "Sondaggio", terreno.Nome);
            if (Object.Equals(vsc, null) || vsc.Length == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Strati non presenti");
                return true;
            }

            // The first layer of the sondaggio also serves as the foundation soil and is scaled
            // the same way.
            s = (csiStratoTerreno)vsc[0];
            muro.StratoFond = new Muro.StratoTerreno(s.s, s.gamma / 10, s.c * 0.1, s.fi, s.delta);

            // Inserisco i carichi (terrapieno e uniforme)
            if(Q > 0)
                muro.Carichi.Add(new Muro.Carico(Muro.TipoAzione.variabile, Muro.TipoFormaCarico.uniforme
                                                    , "Q", Q / 10, 0, 0));

            // Registers the only combination under "C0", the key used later to read results; a Q
            // of zero or less has added no load before this step.
            muro.addCombinazione("C0", Verifica, Analisi, combinazione.getParameters(), sisma.getParameters());

            // Aggiungo cls e acciaio
            csiTipo calcestruzzo = component.getTipo("Calcestruzzi", "C20_25");
            csiTipo acciaio = component.getTipo("Acciai.ca", "B450C");
            // Concrete class C20_25 and steel B450C are fixed here rather than taken from
            // properties. Concrete is checked first, so when both are missing only its message
            // appears.
            if (Object.Equals(calcestruzzo, null))
            {
                csiActionCommand.ShowMessage(component, this, "Calcestruzzo non presente");
                return true;
            }
            else if (Object.Equals(acciaio, null))
            {
                csiActionCommand.ShowMessage(component, this, "Acciaio non presente");
                return true;
            }
            // Both materials exist at this point, since a missing one has already returned above.
            muro.Cls = calcestruzzo.getParameters();
            muro.Acciaio = acciaio.getParameters();


            // Procedo con il ricalcolo
            try
            {
                // Calculate and the result copying share one try block: any exception shows its
                // message, returns false and skips SaveLog, and variables set before the throw
                // stay set.
                muro.Calculate();
                // Setto le variabili per le combinazioni calcolate
                csiParameter.ParametersList risultati = muro.getParametersCombinazione("C0");
                // A null result list leaves every result variable unchanged, and recalc still
                // returns true.
                if (!Object.Equals(risultati, null))
                {
                    // The coefficients ka and ksisma are copied as they are, while weights,
                    // inertias, thrusts, resultants, pressures, Rd and Ed are all scaled back by
                    // 10.
                    setVar("ka", risultati.get("ka", 0));
                    setVar("ksisma", risultati.get("ksisma", 0));
                    setVar("Gm", risultati.get("Gm", 0) * 10);
                    setVar("Ppt", risultati.get("Ppt", 0) * 10);
                    setVar("Ppq", risultati.get("Ppq", 0) * 10);
                    setVar("InerziaGmV", risultati.get("InerziaGmV", 0) * 10);
                    setVar("InerziaPptV", risultati.get("InerziaPptV", 0) * 10);
                    setVar("InerziaGmH", risultati.get("InerziaGmH", 0) * 10);
                    setVar("InerziaPptH", risultati.get("InerziaPptH", 0) * 10);
                    setVar("SpintaT_H", risultati.get("SpintaT_H", 0) * 10);
                    setVar("SpintaQ_H", risultati.get("SpintaQ_H", 0) * 10);
                    setVar("SpintaC_H", risultati.get("SpintaC_H", 0) * 10);
                    setVar("SpintaN_H", risultati.get("SpintaN_H", 0) * 10);
                    setVar("SpintaA_H", risultati.get("SpintaA_H", 0) * 10);
                    setVar("SpintaW_H", risultati.get("SpintaW_H", 0) * 10);
                    setVar("SpintaS_H", risultati.get("SpintaS_H", 0) * 10);
                    setVar("SpintaG_H", risultati.get("SpintaG_H", 0) * 10);
                    setVar("SpintaT_V", risultati.get("SpintaT_V", 0) * 10);
                    setVar("SpintaQ_V", risultati.get("SpintaQ_V", 0) * 10);
                    setVar("SpintaC_V", risultati.get("SpintaC_V", 0) * 10);
                    setVar("SpintaN_V", risultati.get("SpintaN_V", 0) * 10);
                    setVar("SpintaA_V", risultati.get("SpintaA_V", 0) * 10);
                    setVar("SpintaS_V", risultati.get("SpintaS_V", 0) * 10);
                    setVar("SpintaG_V", risultati.get("SpintaG_V", 0) * 10);
                    setVar("Snv", risultati.get("Snv", 0) * 10);
                    setVar("Taglio", risultati.get("Taglio", 0) * 10);
                    setVar("QQ1", risultati.get("QQ1", 0) * 10);
                    setVar("QQ2", risultati.get("QQ2", 0) * 10);
                    // AltezzaC is a length, so it is not scaled.
                    setVar("AltezzaC", risultati.get("AltezzaC", 0));
                    setVar("Rd", risultati.get("Rd", 0) * 10);
                    setVar("Ed", risultati.get("Ed", 0) * 10);
                    // k takes the ratio that matches Verifica: ktt for scorrimento, krr for
                    // ribaltamento and kqq for portanza. Any other Verifica leaves k at its
                    // previous value.
                    if (Verifica.Equals("scorrimento"))
                        setVar("k", risultati.get("ktt", 0));
                    else if (Verifica.Equals("ribaltamento"))
                        setVar("k", risultati.get("krr", 0));
                    else if (Verifica.Equals("portanza"))
                        setVar("k", risultati.get("kqq", 0));
                }
            }
            catch(System.Exception ex)
            {
                csiActionCommand.ShowMessage(component, this, ex.Message);
                return false;
            }
            // The log goes to the component's temp path, named from the active file name with
            // "-Muro.log" appended. It is written only after a run that did not throw, even when
            // no results were found.
            muro.SaveLog(component.getTempPath() + component.getActiveFileName(2) + "-Muro.log");

            return true;
        }

        /// <summary>
        /// This array is static, so every instance reads it and each init rewrites it; before any
        /// init it holds only the placeholder "(non assegnato)".
        /// </summary>
        public static string[] _ListofCombinazioni = new string[] { "(non assegnato)" };

		/// <summary>
		/// Turns Analisi and Verifica into drop-down fields: standard values are supported and
		/// exclusive, so only listed entries can be chosen.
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
				// Analisi lists Muro._ListofAnalisi and Verifica lists Muro._ListofVerificaRid;
				// any other property gets null.
				if (context.PropertyDescriptor.Name == "Analisi")
					return new TypeConverter.StandardValuesCollection(Muro._ListofAnalisi);
				else if (context.PropertyDescriptor.Name == "Verifica")
					return new TypeConverter.StandardValuesCollection(Muro._ListofVerificaRid);
				else
					return null;
			}
		}	

		/// <summary>
		/// Holds a combination's Descrizione as returned by find, and recalc finds the combination
		/// by that text; the first entry of the shared list is passed to getCheckString alongside
		/// the stored name.
		/// </summary>
		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Combinazione")]
        [Category("A) Generale")]
        public string Combinazione
        {
			get{ return getCheckString("Combinazione", _ListofCombinazioni[0]);} 
			set{ setVar("Combinazione", value);}
		}

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione del muro")]
        [Category("A) Generale")]
        public string Descrizione
        { 
			get{ return getVarS("Descrizione");} 
			set{ setVar("Descrizione",value);}
		}

        /// <summary>
        /// The values handled elsewhere are "statica", "sismica+" and "sismica-", which choose the
        /// template digit; recalc passes the string straight to addCombinazione.
        /// </summary>
        [Description("Tipo di analisi")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Analisi
        {
			get{ return getCheckString("Analisi", Muro._ListofAnalisi[0]);} 
			set{ setVar("Analisi", value);}
		}

        /// <summary>
        /// scorrimento, ribaltamento and portanza select both the template digit and which ratio
        /// recalc copies into k.
        /// </summary>
        [Description("Tipo di verifica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Verifica
        {
			get{ return getCheckString("Verifica", Muro._ListofVerifica[0]);} 
			set{ setVar("Verifica", value);}
		}


        /// <summary>
        /// Names the sondaggio that recalc reads layers and groundwater from; getDataEditTemplate
        /// also copies it into csiObject.filter, and Falda describes its groundwater.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Terreno di monte")]
        [Description("Terreno di monte")]
        [Category(catTerreno      )]
        public string TerrenoMonte
        { 
			get{ return getVarS("TerrenoMonte");} 
			set{ setVar("TerrenoMonte",value);}
		}
        [Description("Caratteristiche della falda")]
        [Category(catTerreno)]
        public string Falda
        {
            // Recomputed on every read from the sondaggio named by TerrenoMonte and passed through
            // setVarS, whose result the getter returns. Groundwater at Zw 2 reads "Falda a
            // profondità 2 metri", and a missing sondaggio or one without groundwater gives
            // "Assente".
            get
            {
                string value = "Assente";
                csiSondaggio sondaggio = (csiSondaggio)component.getObject(175, "Nome", TerrenoMonte);
                if (!Object.Equals(sondaggio, null))
                    if (sondaggio.Falda)
                        value = "Falda a profondità " + sondaggio.Zw.ToString() + " metri";

                return setVarS("Falda", value);
            }
        }


        /// <summary>
        /// Becomes the model's Hpar. H plus Hfond is the bound the first layer's s must reach and,
        /// with groundwater, the height from which Zw is subtracted.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza muro")]
        [Description("Altezza muro (solo paramento)")]
        [Category(catGeometriaMuro)]
        public double H{ 
			get{ return getVarD("H");} 
			set{ setVar("H",value);}
		}

        /// <summary>
        /// Goes into the model's Lsommita and is also one of the three terms of Lfond.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore muro")]
        [Description("Spessore del muro")]
        [Category(catGeometriaMuro)]
        public double sp_muro { 
			get{ return getVarD("sp_muro");} 
			set{ setVar("sp_muro",value);}
		}

        /// <summary>
        /// Sets all four foundation height fields of the model at once.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza fondazione")]
        [Description("Altezza della fondazione")]
        [Category(catGeometriaMuro)]
        public double Hfond { 
			get{ return getVarD("Hfond");} 
			set{ setVar("Hfond",value);}
		}

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza fondazione di monte")]
        [Description("Lunghezza della fondazione a monte")]
        [Category(catGeometriaMuro)]
        public double Lmonte { 
			get{ return getVarD("Lmonte");} 
			set{ setVar("Lmonte",value);}
		}

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza fondazione di valle")]
        [Description("Lunghezza della fondazione a valle")]
        [Category(catGeometriaMuro)]
        public double Lvalle { 
			get{ return getVarD("Lvalle");} 
			set{ setVar("Lvalle",value);}
		}

        /// <summary>
        /// Read-only: each read recomputes Lmonte + Lvalle + sp_muro and passes the sum through
        /// setVarD, so 1.2 + 0.8 + 0.3 gives 2.3. recalc does not use it.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza fondazione")]
        [Description("Lunghezza complessiva della fondazione")]
        [Category(catGeometriaMuro)]
        public double Lfond { 
			get{ return setVarD("Lfond", Lmonte+Lvalle+sp_muro);}
        }

        /// <summary>
        /// Only a positive value adds a load to the model, after division by 10.
        /// </summary>
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Q terrapieno")]
        [Description("Carico distribuito sul terrapieno")]
        [Category(catCarichi)]
        public double Q
        {
			get{ return getVarD("Q");} 
			set{ setVar("Q",value);}
		}

        /// <summary>
        /// This and the read-only results below return only what the last recalc stored; the
        /// coefficients are unscaled, while every kN and kN/m² value was multiplied by 10 on the
        /// way out.
        /// </summary>
        [Description("Coeff. spinta attiva statiche")]
        [Category(catKSpinte)]
        [Decimal(3)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ka
        {
            get { return getVarD("ka"); }
        }

        [Description("Coeff. spinta attiva in condizioni sismiche")]
        [Category(catKSpinte)]
        [Decimal(3)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ksisma
        {
            get { return getVarD("ksisma"); }
        }

        /// <summary>
        /// The weights come from the model's Gm, Ppt and Ppq results, each times 10.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso muro")]
        [Description("Peso del muro")]
        [Category(catPesi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Gm
        {
            get { return getVarD("Gm"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso terreno")]
        [Description("Peso del terreno stabilizzante")]
        [Category(catPesi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ppt
        {
            get { return getVarD("Ppt"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso sovraccarico")]
        [Description("Peso del sovraccarico stabilizzante")]
        [Category(catPesi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ppq
        {
            get { return getVarD("Ppq"); }
        }

        /// <summary>
        /// The inertia results are split into vertical and horizontal parts for the wall and the
        /// backfill, and all are scaled by 10.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia muro verticale")]
        [Description("Componente verticale dell'inerzia del muro")]
        [Category(catInerzie)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InerziaGmV
        {
            get{ return getVarD("InerziaGmV"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia terrapieno verticale")]
        [Description("Componente verticale dell'inerzia del terrapieno")]
        [Category(catInerzie)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InerziaPptV
        {
            get{ return getVarD("InerziaPptV"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia muro orizzontale")]
        [Description("Componente orizzontale dell'inerzia del muro")]
        [Category(catInerzie)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InerziaGmH
        {
            get{ return getVarD("InerziaGmH"); } 
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia terrapieno orizzontale")]
        [Description("Componente orizzontale dell'inerzia del terrapieno")]
        [Category(catInerzie)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InerziaPptH
        {
            get{ return getVarD("InerziaPptH"); }
        }

        /// <summary>
        /// The horizontal thrusts copy the model results of the same names, times 10.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta terreno")]
        [Description("Componente orizzontale spinta del terreno")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaT_H
        {
            get{ return getVarD("SpintaT_H"); } 
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta sovraccarico")]
        [Description("Componente orizzontale spinta del sovraccarico")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaQ_H
        {
            get{ return getVarD("SpintaQ_H"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta coesione")]
        [Description("Componente orizzontale spinta coesione")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaC_H
        {
            get { return getVarD("SpintaC_H"); } 
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta negativa")]
        [Description("Componente orizzontale spinta negativa")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaN_H
        {
            get { return getVarD("SpintaN_H"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta attiva")]
        [Description("Componente orizzontale spinta attiva")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaA_H
        {
            get{ return getVarD("SpintaA_H"); }
        }

        /// <summary>
        /// The hydrostatic thrust has only a horizontal result; no vertical water component is read
        /// from the model.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta idrostatica")]
        [Description("Spinta idrostatica")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaW_H
        {
            get{ return getVarD("SpintaW_H"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta sismica")]
        [Description("Componente orizzontale spinta sismica")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaS_H
        {
            get{ return getVarD("SpintaS_H"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta globale")]
        [Description("Componente orizzontale spinta globale")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaG_H
        {
            get{ return getVarD("SpintaG_H"); }
        }

        /// <summary>
        /// The vertical thrusts mirror the horizontal set except for water.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta terreno")]
        [Description("Componente verticale spinta del terreno")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaT_V
        {
            get{ return getVarD("SpintaT_V"); } 
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta sovraccarico")]
        [Description("Componente verticale spinta del sovraccarico")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaQ_V
        {
            get{ return getVarD("SpintaQ_V"); } 
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta coesione")]
        [Description("Componente verticale spinta coesione")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaC_V
        {
            get{ return getVarD("SpintaC_V"); } 
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta negativa")]
        [Description("Componente verticale spinta negativa")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaN_V
        {
            get { return getVarD("SpintaN_V"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta attiva")]
        [Description("Componente verticale spinta attiva")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaA_V
        {
            get{ return getVarD("SpintaA_V"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta sismica")]
        [Description("Componente verticale spinta sismica")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaS_V
        {
            get{ return getVarD("SpintaS_V"); } 
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta globale")]
        [Description("Componente verticale spinta globale")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SpintaG_V
        {
            get{ return getVarD("SpintaG_V"); }
        }

        /// <summary>
        /// Snv and Taglio come from the model results of the same names, scaled by 10 like the
        /// thrusts.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("N")]
        [Description("Risultante delle forze verticali")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Snv
        {
            get{ return getVarD("Snv"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("T")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Taglio
        {
            get{ return getVarD("Taglio"); }
        }

        /// <summary>
        /// QQ1 and QQ2 are the model's pressure results, times 10.
        /// </summary>
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Pressione max")]
        [Description("Pressione max sul terreno di fondazione\r\nverifica portanza")]
        [Category(catPressioniFondazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QQ1
        {
            get{ return getVarD("QQ1"); }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Pressione min")]
        [Description("Pressione min sul terreno di fondazione\r\nverifica portanza")]
        [Category(catPressioniFondazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QQ2
        {
            get{ return getVarD("QQ2"); }
        }

        /// <summary>
        /// Copied unscaled, unlike the forces and pressures.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza critica")]
        [Description("Altezza critica in caso di presenza di coesione")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double AltezzaC {
            get { return getVarD("AltezzaC"); }
        }


        /// <summary>
        /// Rd and Ed get the same factor of 10, so the scaling leaves their ratio as the model
        /// computed it.
        /// </summary>
        [Description("Resistenza di progetto")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rd {
            get { return getVarD("Rd"); }
        }

        [Description("Azione di progetto")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ed
        {
            get { return getVarD("Ed"); }
        }

        /// <summary>
        /// Holds ktt, krr or kqq depending on Verifica at the last recalc, and keeps its old value
        /// if Verifica matched none of them.
        /// </summary>
        [DisplayName("Coefficiente di Sicurezza")]
        [Description("Coefficiente di sicurezza per la verifica")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double k
        {
            get { return getVarD("k"); }
        }


    }


}
