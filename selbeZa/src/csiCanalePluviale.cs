/*
 * Models a rain-gutter channel that takes water from roof areas and passes it on to a destination
 * held in Recapito. Its section sizes W, T and S are read from its typology, and each read is also
 * written back into the object's variables. getVerifica compares the stored required flow Qo with
 * the capacity from calcQmax, which picks a trapezoidal or circular formula from the typology's 2D
 * shape. getSupServita adds up the surfaces that discharge into this channel, following chains of
 * channels, and calcQo scales that sum by a rain value taken from the component. checkRecapiti
 * rebuilds the list of possible destinations, and the getListener/onEvent pair keeps Recapito in
 * step when a downspout is renamed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace selbeZa
{
 	//DATABASE oggetto
    /// <summary>
    /// Canale pluviale di recapito per una copertura
    /// </summary>
    public class csiCanalePluviale : csiFlowSegment
	{
        #region PROTECTED ATTRIBUTES
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">COmponente genitore</param>
        public csiCanalePluviale(csiComponent component) : base(component)
		{ }
        /// <summary>
        /// Unlike the constructor that takes only the parent, this one runs init, so the
        /// destination list is filled as soon as the base setup is done.
        /// </summary>
        public csiCanalePluviale(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Same as the indexed constructor, except init runs only when bInit is true; otherwise
        /// _ListofRecapiti is left as the base class left it.
        /// </summary>
        public csiCanalePluviale(csiComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }

		#endregion

		#region PRIVATE ATTRIBUTES

		#endregion

		#region OVERRIDE PUBLIC METHODS
        /// <summary>
        /// Inizializzazione del CanalePluviale
        /// </summary>
		public override void init()
		{
            // Base initialization runs before the destination list is built from the component's
            // downspout names.
            base.init();
            _ListofRecapiti = component.fillStringList(_ListofRecapiti, eTypeObject.esob_pluviale, "Nome", true);
            // The loop starts at i=2, so element 0 keeps its text and every later entry gets the
            // "Pluviale." prefix: {a, b, c} becomes {a, Pluviale.b, Pluviale.c}. A null result is
            // replaced by a list holding only the "(non assegnato)" placeholder.
            if(_ListofRecapiti!=null)
            for (int i = 2; i <= _ListofRecapiti.Length; i++)
                _ListofRecapiti[i - 1] = "Pluviale." + _ListofRecapiti[i - 1];
            else 
                 _ListofRecapiti = new string[] {"(non assegnato)" };
        }

        /// <summary>
        /// impostazione valore di default
        /// </summary>
        public override void setDefault()
		{
            // Values are first copied from an object of the same type that the component already
            // holds. The name is assigned afterwards, so whatever copyFrom brings in is followed
            // by a fresh name.
            base.setDefault();
            copyFrom(component.getObject(csiType())); //copia eventuale
            Nome = component.getNextName(csiType(), "");
        }

        /// <summary>
        /// Nome della variabile
        /// </summary>
        /// <returns></returns>
		public override string objectName() {
          	return "CanalePluviale";
		}

		/// <summary>
		/// Nome della lista della variabile
		/// </summary>
		/// <returns></returns>
		public override string objectListName() {
            return "CanaliPluviale";
		}
		/// <summary>
		/// tipo 
		/// </summary>
		/// <returns></returns>
		public override int csiType() {
            // This type code is also used by setDefault to look up the object to copy and the next
            // name, and by getListener as the listening type.
            return eTypeObject.esob_canale_pluviale;
		}

        // info sulle coordinate del punto di inserimento del blocco
        public override double[] getBlockInsert(int drawmode)
        {
            // The insertion point is the same for every drawmode.
            return new double[] { 1.0, 0.0, 0.0 };
        }

        public override int getIcon(int mode)
        {
            return (int)eIconName.ico_canale_pluviale;
        }

		/// <summary>
		/// Builds three lines: name with typology, slope in % with the destination, then Qo over
		/// Qmax. Qmax is recomputed and stored on read, so building the tooltip updates the "Qmax"
		/// variable.
		/// </summary>
		public override string getTooltip(csiDrawMode mode) {
            string ret = "";
            ret += "Canale "+Nome+"("+Tipologia+")";
            ret += $"\r\n({pendenza.ToString("0.##")}%)->{getVarS("Recapito")}";
            ret += $"\r\nQo={Qo.ToString("0.##")}/{Qmax.ToString("0.##")}";
            return ret;
		}

        /// <summary>
        /// Other objects store this string in their Recapito, and getSupServita and checkRecapiti
        /// match on it, so it must stay unique among channels.
        /// </summary>
        public override string getLinkName()
        {
            return "Canale." + Nome;
        }
        /// <summary>
        /// The explicit cast throws InvalidCastException unless csiObj is a csiCanalePluviale, so
        /// only objects of this type may be passed in.
        /// </summary>
        public override void copyFrom(csiObject csiObj) {
            base.copyFrom(csiObj);
            csiCanalePluviale originalObj=(csiCanalePluviale)csiObj;
            this.pendenza=originalObj.pendenza;
            this.Recapito=originalObj.Recapito;
            this.Piano=originalObj.Piano;
        }
        public override csiCheck getCheck(checkMode mode) {
            csiCheck ret=null;
            // Outside verify mode the base check runs first and any failure it reports is returned
            // unchanged. In verify mode the base check is skipped.
            if(mode!=checkMode.verify) {
                ret=base.getCheck(mode);
                if(!ret.bResult) return ret;
            }
            // The checks in the chain run in order and stop at the first failure. In verify mode
            // they test: destination set, W/T within 0..3, S/T within 0..1, lunghezza_calc*1000/W
            // within 50..500, and slope at most 1. For example, lunghezza_calc 2 and W 100 give
            // 2000/100 = 20, which fails. A zero length fails in every mode except delete.
            if((mode==checkMode.verify) && (Recapito.Equals("") || Recapito.Equals("(non assegnato)")) ) return csiCheck.getFalse("Recapito mancante");
            //rapporto W/T
            else
                if ((mode==checkMode.verify) && ((W / T)<0 || (W / T)>3)) return csiCheck.getFalse("rapporto W/T fuori range [0;3] "+(W/T).ToString("#.##"));
            //rapporto S/T
            else
                if ((mode == checkMode.verify) && ((S / T) < 0 || (S / T) > 1)) return csiCheck.getFalse("rapporto S/T fuori range [0;1] " + (S / T).ToString("#.##"));
            //rapporto L/W
            else
                if ((mode == checkMode.verify) && 
                    ( (lunghezza_calc*100*10/W) <50 || (lunghezza_calc*100 * 10 / W) > 500 )) return csiCheck.getFalse("rapporto L/W fuori range [50;500] " + (lunghezza_calc/W).ToString("#.##"));
            else
                if ((mode == checkMode.verify) &&
                   pendenza>1) return csiCheck.getFalse("valore pendenza fuori normativa (max 1%)");
            else if ((mode!=checkMode.delete) && lunghezza_calc == 0) return csiCheck.getFalse("La lunghezza dell'elemento è nulla");
            else
                return csiCheck.getTrue();
        }

        public bool viewCheckMode()
        {
            return true;
        }
        /// <summary>
        /// Tipo and Origine are hidden in addition to whatever the base class hides.
        /// </summary>
        public override string[] getHideProperties() {
            List<string> ret=new List<string>(base.getHideProperties());
            ret.AddRange(new string[] { "Tipo","Origine"});
            return ret.ToArray();
        }

       /// <summary>
       /// Only a normal adding command gets its input columns set to name, slope and destination.
       /// Every other command is returned unchanged.
       /// </summary>
       public override csiActionCommand checkActionCommand(csiActionCommand ac) {
            if (ac.cmd == (int)csiCommand.adding) {
                if (ac.mode == (int)csiAddingCommand.normal) {
                    ac.columns = "Nome;Pendenza;Recapito";
                }
            }
            return ac;
        }

        /// <summary>
        /// A new graphic object gets the CanalePluviale style. A missing slope (read as 0) becomes
        /// 1, the highest value getCheck accepts.
        /// </summary>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req) {
            if (req.ac.csiObj != null) {
                req.ac.csiObj.setVar("Stile","CanalePluviale");
                if(req.ac.csiObj.getVarD("Pendenza")==0)
                    req.ac.csiObj.setVar("Pendenza",1);
            }
        }


		#endregion

        #region OVERRIDE "FLOW COMPONENT" METHODS

  		#endregion

		#region OVERRIDE DRAWING METHODS
        /// <summary>
        /// Replaces the whole destination list. The placeholder is at index 0, followed by the link
        /// names of downspouts, other channels, drains and inspection traps, in that order. A type
        /// with no objects (null array) is skipped.
        /// </summary>
        public override void checkRecapiti() {
            csiObject[] objs=null;
            List<string> tmplist=new List<string>();
            tmplist.Add("(non assegnato)");
            //PLUVIALI
            objs=component.getObjects(eTypeObject.esob_pluviale);
            if(!object.Equals(objs,null)) {
                foreach(csiObject p in objs)
                    tmplist.Add(((csiProduct)p).getLinkName());
            }
            //CANALI
            objs=component.getObjects(eTypeObject.esob_canale_pluviale);
            if(!object.Equals(objs,null)) {
                // Each channel is compared by link name, so this channel never offers itself as
                // its own destination.
                foreach(csiCanalePluviale p in objs)
                    if(!p.getLinkName().Equals(getLinkName()))
                        tmplist.Add(p.getLinkName()); //esclude me stesso
            }
            objs=component.getObjects(eTypeObject.esob_scarico_pluviale);
            if(!object.Equals(objs,null)) {
                foreach(csiObject p in objs)
                    tmplist.Add(((csiProduct)p).getLinkName());
            }
            objs=component.getObjects(eTypeObject.esob_pozzetto_sifonato_ispezionabile);
            if(!object.Equals(objs,null)) {
                foreach(csiObject p in objs)
                    tmplist.Add(((csiProduct)p).getLinkName());
            }
            _ListofRecapiti=tmplist.ToArray();
        }
        /// <summary>
        /// Subscribes to changes of the Nome property on downspout objects, which onEvent handles.
        /// </summary>
        public override List<csiObjectEvent> getListener() {
            List<csiObjectEvent> ret=new List<csiObjectEvent>();
            ret.Add(new csiObjectEvent(event_type.changeProperty,csiType(),eTypeObject.esob_pluviale,"Nome"));
            return ret;
        }
        public override void onEvent(csiObjectEvent objEvent) {
            // Event types below the downspout code are ignored. Among the rest, only a rename of a
            // downspout changes anything.
            if(objEvent.ot_type_event>=eTypeObject.esob_pluviale) {
                switch(objEvent.ot_type_event) {
                    case eTypeObject.esob_pluviale:
                        if(objEvent.type==event_type.changeProperty) {
                            // A rename from P1 to P2 turns a Recapito of "Pluviale.P1" into
                            // "Pluviale.P2". Any other destination is left as it is.
                            if(objEvent.name.Equals("Nome"))
                                if(Recapito.Equals("Pluviale."+objEvent.oldValue)) Recapito="Pluviale."+objEvent.newValue;
                        }
                        break;
                    
                }
                return;
            }
          }
		/// <summary>
		/// verifica congruenza
		/// </summary>
		public override csiVerifica getVerifica(int mode)
        {
            // The mode argument is not read. The check passes when Qp does not exceed Qmax; for
            // example, Qo 1.2 and Qmax 1.5 pass and give Cs 1.25.
            csiVerificaIdraulica ret = new csiVerificaIdraulica();
            //verifica di capacità
            ret.Qp = Qo;
            ret.Qmax = calcQmax();
            ret.bResult = ret.Qp <= ret.Qmax;
            if (ret.bResult)
                ret.status = "Verifica soddisfatta";
            else
                ret.status = "Portata di progetto maggiore della portata Max";
            // The verdict text is written into the "Verifica" variable, so it can be read outside
            // the returned object.
            setVarS("Verifica", ret.status);
            // Cs is stored only when Qo is nonzero, which avoids dividing by zero.
            if (Qo != 0)
                setVarD("Cs", ret.Qmax / ret.Qp);
            return ret;
        }

        public double calcQmax()
        {
            //trova la tipologia
            csiTipologia tpl=getTipologia();
            // Without a typology, or with a shape name not listed below, the capacity is 0, so any
            // positive Qo fails getVerifica.
            if(object.Equals(tpl,null)) return 0;
            // Length is passed multiplied by 1000, the same scale the L/W check in getCheck uses.
            // Shape names starting with "Circolare" share the circular formula with
            // "Semicircolare".
            if (tpl.Forma2D.Tipo.Equals("Polilinea") || tpl.Forma2D.Tipo.Equals("Poligonale aperta"))
                return libf_QMeteoriche.calcQmaxGrondaTrap(W, T, S, lunghezza_calc*1000, pendenza);
            else
            if (tpl.Forma2D.Tipo.Equals("Semicircolare") || tpl.Forma2D.Tipo.StartsWith("Circolare"))
                return libf_QMeteoriche.calcQmaxGrondaCirc(W, T, S, lunghezza_calc * 1000, pendenza);
            
            return 0;
        }

        public double calcQo()
        {
            double ret=0;
            // hp is resolved as an expression on the component. For example, hp 36 and a served
            // surface of 2 give 36/3600*2 = 0.02.
            double hp=csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.hp");
            ret=(hp/3600.0)*getSupServita();
            return ret;
        }

        /// <summary>
        /// Slabs and roof pitches count when their Recapito equals this channel's link name. Their
        /// surfaces are divided by 10000, so 250000 adds 25. Channels that discharge here add their
        /// own served surface by recursion. The loops use indexes 1 to getDataCount.
        /// </summary>
        public double getSupServita(List<string> sommati = null)
        {
            double ret=0;
            int objType;
            if (sommati == null) sommati = new List<string>();
            sommati.Add(getLinkName()); //canali già sommati: due canali che recapitano l'uno nell'altro non si richiamano all'infinito
            //massetti
            objType=eTypeObject.esob_area_pendenza;
            for(int i=1;i<=component.getDataCount(objType);i++) {
                csiMassettoPendenza massetto=(csiMassettoPendenza)component.getObject(objType,i);
                if(massetto.Recapito.Equals(getLinkName()))
                    ret+=massetto.getSuperficie()/10000;
            }

            //FALDE
            objType=eTypeObject.esob_falda_inclinata;
            for(int i=1;i<=component.getDataCount(objType);i++) {
                csiFaldaTetto falda=(csiFaldaTetto)component.getObject(objType,i);
                if(falda.Recapito.Equals(getLinkName()))
                    ret+=falda.getSuperficie()/10000;
            }

            //IMPLUVI
            objType=eTypeObject.esob_canale_pluviale;
            for(int i=1;i<=component.getDataCount(objType);i++) {
                csiCanalePluviale impluvio=(csiCanalePluviale)component.getObject(objType,i);
                // The sommati list is shared by the whole recursion. If A drains into B and B into
                // A, the call for B finds A already listed and skips it, so the recursion ends.
                if(impluvio.Nome.Equals(Nome) || sommati.Contains(impluvio.getLinkName())) continue; //escludo me stesso e i canali già sommati
                if(impluvio.Recapito.Equals(getLinkName()))
                    ret+=impluvio.getSupServita(sommati);
            }
            return ret;
        }

		#endregion

		#region PUBLIC METHODS
		#endregion

		#region PUBLIC ATTRIBUTES

        #region PRIVATE ATTRIBUTES

        #endregion

        #region PUBLIC ATTRIBUTES
        /// <summary>
        /// Stored in percent. getCheck rejects values above 1, and onBeforeGraphCreate uses 1 as
        /// the default.
        /// </summary>
        [Description("Pendenza [%]")]
        [Category("C) Geometria")]
        public double pendenza
        {
            get { return getVarD("pendenza"); }
            set { setVar("pendenza", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Altezza di acqua")]
        [Category("C) Geometria")]
        [Position(-1, -1, 0)]
        public double W
        {
            // The getter writes the typology's GR_W value, or 0 without a typology, into the "W"
            // variable and returns it. So every read also refreshes the stored value.
            get
            {
                csiTipologia tipologia=getTipologia();
                if(!object.Equals(tipologia,null))
                    return setVarD("W",tipologia.getParameter("GR_W"));
                return setVarD("W",0);
            }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Lunghezza di pelo libero")]
        [Category("C) Geometria")]
        [Position(-1, -1, 0)]
        public double T
        {
            // Same pattern as W, using the GR_T parameter.
            get
            {
                csiTipologia tipologia=getTipologia();
                if(!object.Equals(tipologia,null))
                    return setVarD("T",tipologia.getParameter("GR_T"));
                return setVarD("T",0);
            }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Base")]
        [Category("C) Geometria")]
        [Position(-1, -1, 0)]
        public double S
        {
            // Same pattern as W, using the GR_S parameter.
            get
            {
                csiTipologia tipologia=getTipologia();
                if(!object.Equals(tipologia,null))
                    return setVarD("S",tipologia.getParameter("GR_S"));
                return setVarD("S",0);
            }
        }

        #region capacità
        
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica massima")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qmax
        {
            // Recomputed through calcQmax on every read and stored in "Qmax". Reads follow
            // typology or slope changes at once.
            get
            {
                return setVarD("Qmax", calcQmax());
            }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qo
        {
            // Qo is only stored here. getVerifica, the tooltip and Cs read it but do not compute
            // it.
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }


        /// <summary>
        /// Coefficiente di sicurezza
        /// </summary>
        [Description("Coefficiente di sicurezza")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Cs
        {
            get
            {
                // The local copy reads the property once. A zero Qo gives Cs 0 rather than a
                // division by zero; otherwise Qmax 3 and Qo 2 give 1.5.
                double Qo = this.Qo;
                if (Qo == 0) return setVarD("Cs", 0);
                else
                    return setVarD("Cs", Qmax / Qo);
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
