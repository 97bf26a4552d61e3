/*
 * Models rainwater downpipes (csiPluviale) and the fitting type linked to them
 * (csiRaccordoPluviale). A downpipe works out its served area by adding up every screed, roof
 * pitch, gutter and drain whose Recapito names it, plus an extra area. It works out its capacity
 * as the smaller of the pipe capacity (from the equivalent diameter De) and the inlet capacity
 * (from the gutter feeding it and the inlet shape). getVerifica compares the design flow Qo with
 * that capacity and stores the result, Qmax and the safety factor Cs in the data row. The list of
 * possible outlets comes from pit, sloped-area and discharge-position objects, and renaming a pit
 * keeps Recapito in step through the event listener.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Newtonsoft.Json;


namespace selbeZa
{
    //DATABASE oggetto
	/// <summary>
    /// Pluviale con indicazione del recapito (fognatura o canale)
	/// </summary>
    public class csiPluviale : csiFlowSegment 
	{

		#region CONSTRUCTOR
		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="component">COmponente genitore</param>
        public csiPluviale(csiComponent component) : base(component)
		{ }
        /// <summary>
        /// Only the index constructors run init(); the component-only one leaves it to the caller.
        /// </summary>
        public csiPluviale(csiComponent component, int index) : base(component,index)
        {
            init();
        }
        public csiPluviale(csiComponent component, int index, bool bInit) : base(component,index)
        {
            if (bInit) init();
        }
		#endregion

		#region PRIVATE ATTRIBUTES

		#endregion

		#region OVERRIDE PUBLIC METHODS
        /// <summary>
        /// Inizializzazione del Pluviale
        /// </summary>
		public override void init()
		{
            base.init();
		}
        /// <summary>
        /// impostazione valore di default
        /// </summary>
        public override void setDefault()
		{
            base.setDefault();
            // Inlet diameter defaults to 1.6 times De. Example: De=110 gives Do=176. If De is
            // still 0 here (for instance no Tipologia yet), Do is stored as 0 and its getter then
            // falls back to De.
            TipoImbocco = "conico";
            Do = 1.6 * De;
            CoeffScarico = 1;
            Nome = component.getNextName(csiType(), "");
        }
        /// <summary>
        /// Nome della variabile
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "Pluviale";
        }

        /// <summary>
        /// Nome della lista della variabile
        /// </summary>
        /// <returns></returns>
        public override string objectListName()
        {
            return "Pluviali";
        }

        /// <summary>
        /// tipo 
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return eTypeObject.esob_pluviale;
        }

		public override string getTooltip(csiDrawMode mode) {
            string ret="";
            ret+=objectName()+" "+Nome;
            // The tooltip has four lines: type and name, Tipologia, outlet after an arrow, then Qo
            // over Qmax with at most two decimals. Reading Qmax also recalculates it and stores
            // it.
            ret+=$"\r\n{Tipologia}";
            ret+=$"\r\n->{Recapito}";
            ret+=$"\r\nQo={Qo.ToString("0.##")}/{Qmax.ToString("0.##")}";
			return ret; 
		}
        public override int getIcon(int mode)
        {
            return (int)eIconName.ico_pluviale;
        }
        public override void copyFrom(csiObject csiObj)
        {
            // After the base copy, the outlet, design flow, extra area, inlet type and discharge
            // coefficient are taken from the source object.
            base.copyFrom(csiObj);
            //pluviale
            csiPluviale originalObj = (csiPluviale)csiObj;
            Recapito = originalObj.Recapito;
            Qo=originalObj.Qo;
            SupAccessoria = originalObj.SupAccessoria;
            TipoImbocco = originalObj.TipoImbocco;
            Qo = originalObj.Qo;
            CoeffScarico=originalObj.CoeffScarico;
        }

        public override string[] getHideProperties()
        {
            List<string> ret=new List<string>(base.getHideProperties());
            // Adds Tipo, Origine and V to whatever the base class already hides.
            ret.AddRange(new string[] { "Tipo","Origine","V"});
            return ret.ToArray();
        }
        public override csiCheck getCheck(checkMode mode) {
            csiCheck ret=null;
            // Outside verify mode the base checks run first, and their failure is returned as is.
            // In verify mode they are skipped and only the outlet and diameter rules apply.
            if(mode!=checkMode.verify) {
                ret=base.getCheck(mode);
                if(!ret.bResult) return ret;
            }
            // Both an empty outlet and the "(non assegnato)" placeholder count as a missing
            // outlet.
            if((mode==checkMode.verify) && (Recapito.Equals("") || Recapito.Equals("(non assegnato)")) ) return csiCheck.getFalse("Recapito mancante");
            else
                if((mode==checkMode.verify) && (De<80 || De<80)) return csiCheck.getFalse("Diametro inferiore a quello minimo Dn80");
            else 
                return csiCheck.getTrue();
        }

        /// <summary>
        /// Lists the object types that can receive a downpipe; checkRecapiti reads them to build
        /// the outlet dropdown.
        /// </summary>
        public List<int> getTipiRecapito() {
            List<int> ret=new List<int>();
            ret.Add(eTypeObject.esob_pozzetto_sifonato_ispezionabile);
            ret.Add(eTypeObject.esob_area_pendenza);
            ret.Add(eTypeObject.esob_positione_discesa_FC);
            return ret;
        }

        /// <summary>
        /// Reports membership of every floor.
        /// </summary>
        public override bool isInPiano(csiPiano piano) {
            return true;
        }
        
        public override bool IsVertical() {
            return true;
        }

        public override void checkRecapiti() {
            csiObject[] objs=null;
            List<string> tmplist=new List<string>();
            // The placeholder comes first so an unassigned downpipe still has a valid choice;
            // getCheck treats it as missing in verify mode.
            tmplist.Add("(non assegnato)");
            //POZZETTI
            foreach(int tType in getTipiRecapito()) {
                // Types with no objects are skipped. Each found object is cast to csiProduct to
                // get its link name.
                objs=component.getObjects(tType,false);
                if(!object.Equals(objs,null)) {
                    foreach(csiObject p in objs)
                        tmplist.Add(((csiProduct)p).getLinkName());
                }
            }
            _ListofRecapiti=tmplist.ToArray();
        }

       public override csiActionCommand checkActionCommand(csiActionCommand ac) {
            if (ac.cmd == (int)csiCommand.adding) {
                if (ac.mode == (int)csiAddingCommand.normal) {
                    // Only a normal add uses this column set for the data entry.
                    ac.columns = "Nome;Tipologia;SupServita;Recapito";
                }
            }
            return ac;
        }
        
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Unset values (empty or "0") get the PE110 Tipologia, and an unset style gets
            // "Pluviale", before the graphic object is created.
            if(Tipologia.Equals("") || Tipologia.Equals("0"))
                setVar("Tipologia", "PE110");
            if(Stile.Equals("")||Stile.Equals("(non assegnato)"))
                    setVar("Stile", "Pluviale");
        }

		#endregion

        #region OVERRIDE DRAWING METHODS
        /// <summary>
        /// aggiunge un nuovo scarico pluviale
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static csiPluviale addToSchema(csiComponent component,string Nome)
        {
            // The top of the new vertical line sits 0.3 above the highest point, and the bottom
            // sits 1 below the lowest.
            double deltaTop=0.3;
            double deltaBase=1;
            //aggiungo nuova riga
            csiPluviale newItem=(csiPluviale)component.getObject(eTypeObject.esob_pluviale, 0);
            newItem.createDataRow();
            //inserimento di default
            newItem.setDefault();
            if (!Nome.Equals(""))
                newItem.Nome = Nome;
            //cambio posizione
            int index=component.getDataCount(eTypeObject.esob_pluviale);
            // Without any sewer points there is nothing to align to, and null is returned.
            csiObject[] pts = component.getObjects(eTypeObject.esob_punto_fognature);
            if (pts==null || pts.Length==0) return null;
            
            // Successive downpipes are spaced 10 apart in x: x = index × 10.
            double deltaX = 10;
            List<point3D> segment = new List<point3D>();
            
            //top
            segment.Add(new point3D(index*deltaX, pts[pts.Length-1].getVarD("quota_pc") + deltaTop));
            //punti intermedi
            for (int i = pts.Length; i >= 1; i--) {
                double Y = pts[i - 1].getVarD("quota_pc");
                segment.Add(new point3D(index*deltaX, Y));
            }
            //bottom
            segment.Add(new point3D(index*deltaX, pts[0].getVarD("quota_pc") - deltaBase));

            newItem.saveCoords(4, segment.ToArray());
            newItem.Tipologia = "PE110";
            component.addNewObject(newItem);
            return newItem;
        }

        public override List<csiObjectEvent> getListener() {
            List<csiObjectEvent> ret=base.getListener();
            //cambio recapito ....
            ret.Add(new csiObjectEvent(event_type.changeProperty,csiType(),eTypeObject.esob_pozzetto_sifonato_ispezionabile,"Nome"));
            return ret;
        }
        public override void onEvent(csiObjectEvent objEvent) {
            // Pit events are fully handled here and never reach the base class; all other events
            // go to base.onEvent.
            if(objEvent.ot_type_event==eTypeObject.esob_pozzetto_sifonato_ispezionabile) {
                switch(objEvent.ot_type_event) {
                    case eTypeObject.esob_pozzetto_sifonato_ispezionabile:
                        if(objEvent.type==event_type.changeProperty) {
                            // Only an outlet that pointed to the old name is rewritten. Example: a
                            // pit renamed from P1 to P2 turns "PozzettoFogna.P1" into
                            // "PozzettoFogna.P2".
                            if(objEvent.name.Equals("Nome"))
                                if(Recapito.Equals("PozzettoFogna."+objEvent.oldValue)) Recapito="PozzettoFogna."+objEvent.newValue;
                        }
                        break;
                }
                return;
            }
            base.onEvent(objEvent);
          }
		/// <summary>
		/// verifica congruenza
		/// </summary>
		public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica ret = new csiVerificaIdraulica();
            //verifica di capacità
            ret.Qp = Qo;
            // Qmax is the lesser of pipe and inlet capacity (see calcQmax), and the check passes
            // when the design flow does not exceed it.
            ret.Qmax = calcQmax();
            ret.bResult = (ret.Qp <= ret.Qmax);
            if (ret.bResult)
                ret.status = "Verifica soddisfatta";
            else
                ret.status = "Portata di progetto maggiore della portata Max: "+ret.Qp.ToString("0.00")+">"+ret.Qmax.ToString("0.00");
            setVarS("Verifica", ret.status);
            setVarD("Qmax", ret.Qmax);
            // Cs is stored only for a nonzero Qo, which avoids dividing by zero. With Qo=0 the
            // stored Cs keeps its previous value.
            if (Qo != 0)
                setVarD("Cs", ret.Qmax / ret.Qp);
            return ret;
        }

        public double getSupServita()
        {
            double ret=0;
            int objType;
            //massetti
            objType=eTypeObject.esob_area_pendenza;
            // Records are indexed from 1 up to the count. Each source counts only when its
            // Recapito equals this downpipe's link name.
            for(int i=1;i<=component.getDataCount(objType);i++) {
                csiMassettoPendenza massetto=(csiMassettoPendenza)component.getObject(objType,i);
                if(massetto.Recapito.Equals(getLinkName()))
                    ret+=massetto.getSuperficie();
            }

            //FALDE
            objType=eTypeObject.esob_falda_inclinata;
            for(int i=1;i<=component.getDataCount(objType);i++) {
                csiFaldaTetto falda=(csiFaldaTetto)component.getObject(objType,i);
                if(falda.Recapito.Equals(getLinkName()))
                    ret+=falda.getSuperficie();
            }
            //IMPLUVI
            objType=eTypeObject.esob_canale_pluviale;
            for(int i=1;i<=component.getDataCount(objType);i++) {
                csiCanalePluviale impluvio=(csiCanalePluviale)component.getObject(objType,i);
                // Gutters and drains add their own served area, so the area of sources upstream of
                // them also reaches this downpipe.
                if(impluvio.Recapito.Equals(getLinkName()))
                    ret+=impluvio.getSupServita();
            }
            //scarichi pluviali
            objType=eTypeObject.esob_scarico_pluviale;
            for(int i=1;i<=component.getDataCount(objType);i++) {
                csiScaricoPluviale pluviale=(csiScaricoPluviale)component.getObject(objType,i);
                if(pluviale.Recapito.Equals(getLinkName()))
                    ret+=pluviale.getSupServita();
            }

            // The extra area (for example balconies) is added once at the end.
            return ret+SupAccessoria;
        }
		#endregion

		#region PUBLIC METHODS


        public double calcQpluviale()
        {
             // Pipe capacity comes from De, the configured fill ratio for downpipes and a fixed
             // 0.25 parameter.
             return libf_QMeteoriche.calcQmaxPluviale(De, csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.GradoRiempPluviali"), 0.25);
        }
        public double calcQimbocco()
        {
            double h = 0;
            double b = 0;
            double s = 0;
            // Finds the gutter whose Recapito is this downpipe. Its W, T and S become the head h,
            // width b and slope s passed to the outlet formula.
            csiCanalePluviale canale = (csiCanalePluviale)component.getObject(eTypeObject.esob_canale_pluviale, "Recapito", getLinkName(), false);
            if (!object.Equals(canale, null))
            {
                h = canale.W;
                b = canale.T;
                s = canale.S;
            }
            // If there is no gutter, or any of the three values is zero, the configured Wimbocco
            // head is used with b and s set to 1.
            if (h==0 || b==0 || s==0)
            {
                  h = csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.Wimbocco"); b = 1; s = 1;
            }
            double Di = De;//diametro imbocco
            // Effective inlet diameter by inlet type: conico uses Do, arrotondato uses 0.9×Do
            // (Do=176 gives 158.4), and a spigoli vivi or any other value uses De.
            if (TipoImbocco.Equals("conico")) Di = Do;
            else if (TipoImbocco.Equals("arrotondato")) Di = 0.9 * Do;
            else if (TipoImbocco.Equals("a spigoli vivi")) Di = De;
            
                return libf_QMeteoriche.calcQmaxBoccaEfflusso(CoeffScarico,  Di, h, b, s);   
           
        }

        public double calcQmax()
        {
            //trova tipologia (diametro)
            double qpluv = calcQpluviale();
            double qimbocco = calcQimbocco();
            double QMax = qpluv;
            // A zero or negative inlet capacity is ignored and the pipe capacity is used. Example:
            // pipe 2.5 with inlet 1.8 gives 1.8; pipe 2.5 with inlet 0 gives 2.5.
            if (qimbocco > 0)
                if (qimbocco <= QMax)
                    QMax = qimbocco;
            return QMax;
        }
        //portata di progetto
        public double calcQo()
        {
            double ret=0;
            double hp=csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.hp");
            // Design flow is the configured hp divided by 3600, times the served area. Example:
            // hp=100 and 50 m² give about 1.39.
            ret=(hp/3600.0)*getSupServita();
            return ret;
        }
		#endregion

		#region PUBLIC ATTRIBUTES
        #region PROTECTED ATTRIBUTES
        #endregion

        #region PRIVATE ATTRIBUTES
        #endregion

        #region PUBLIC ATTRIBUTES
        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Diametro equivalente")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double De
        {
            get
            {
                double ret = 0;
                csiTipologia tipo = getTipologia();
                if (!object.Equals(tipo,null))
                {
                    // Rectangular section: the diameter of a circle with the same area, minus two
                    // wall thicknesses, all in mm. Example: 100×100 with thickness 2 gives
                    // √(40000/π) − 4 ≈ 108.8.
                    if (tipo.Forma2D.Tipo.Equals("Rettangolare"))
                        ret = Math.Sqrt(4 * (tipo.Forma2D.getLunghezza(uSdM_L.mm) * tipo.Forma2D.getLarghezza(uSdM_L.mm)) / Math.PI) - 2 * tipo.Forma2D.getSpessore(uSdM_L.mm);
                    else
                    if (tipo.Forma2D.Tipo.StartsWith("Circolare"))
                        ret = tipo.Forma2D.getDiametroInterno(uSdM_L.mm);
                    else
                    if (tipo.Forma2D.Tipo.Equals("Poligonale"))
                        ret = (Math.Sqrt(4 * (tipo.Superficie) / Math.PI) - 2 * tipo.Forma2D.getSpessore(uSdM_L.m)) * 1000;
                }
                // The computed value is written back to the row on every read and returned; it is
                // 0 when there is no Tipologia or the shape type is not recognised.
                return setVarD("De",ret);
            }
         }
                /// <summary>
        /// Superficie servita
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie servita")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupServita
        {
            // Recomputed from all sources on every read and stored in the row.
            get { return setVarD("SupServita",getSupServita() ); }
        }

        /// <summary>
        /// Capacità massima del pluviale
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità max della pluviale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qpluviale
        {
            get { return calcQpluviale(); }
        }
        /// <summary>
        /// Capacità massima della bocca di efflusso
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità della bocca di efflusso")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qimbocco
        {
            get { return calcQimbocco(); }
        }
        /// <summary>
        /// Capacità massima del pluviale+mbocco
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica massima")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            get {
                return setVarD("Qmax",calcQmax());
            }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        /// <summary>
        /// Coefficiente di sicurezza
        /// </summary>
        [Description("Coefficiente di sicurezza")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cs
        {
            get
            {
                double Qo = this.Qo;
                // With no design flow the safety factor is 0; otherwise it is Qmax/Qo. Example:
                // 1.8/1.2 = 1.5. Each read also recalculates Qmax.
                if (Qo == 0) return setVarD("Cs", 0);
                else
                    return setVarD("Cs", Qmax / Qo);
            }
        }

        [SdM(uSdM.mq,uSdM.ftsq)]
        [Description("Superficie accessoria (Es: balconi)")]
        [Category("D) Calcolo")]
        public double SupAccessoria
        {
            get { return getVarD("SupAccessoria"); }
            set { setVar("SupAccessoria", value); }
        }

        /// <summary>
        /// Its first entry is the default that the TipoImbocco getter writes back when the value is
        /// unset.
        /// </summary>
        public static string[] _ListofTipoImbocco=new string[] { "conico", "arrotondato", "a spigoli vivi" };
        [Description("Tipo di imbocco")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey((int)eRefKeys.rk_none,"conico;arrotondato;a spigoli vivi")]
        public string TipoImbocco
        {
            get {
                string value = getVarS("TipoImbocco");
                // An unset value ("0" or empty) is replaced by "conico" and saved to the row
                // before it is returned.
                if (value.Equals("0") || value.Equals(""))
                {
                    value = _ListofTipoImbocco[0];
                    setVar("TipoImbocco", value);
                }
                return value;
            }
            set { setVar("TipoImbocco", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Diametro imbocco")]
        [Category("D) Calcolo")]
        public double Do
        {
            get {
                double value = getVarD("Do");
                // A zero or negative stored Do means "not set", and De is used in its place.
                if (value > 0) return value;
                else
                    return De;
            }
            set { setVar("Do", value); }
        }

        [Description("Coeff.di scarico 0.5 con filtro-1.0 scarico libero")]
        [Category("D) Calcolo")]
        [Range("]0;1]")]
        public double CoeffScarico
        {
            get { return getVarD("CoeffScarico"); }
            // The range ]0;1] excludes 0 and includes 1. A value outside it is not stored, and the
            // range is shown instead.
            set { if (checkRange("CoeffScarico", value)) setVar("CoeffScarico", value);
                else
                    showRange("CoeffScarico");
            }
        }
        #endregion

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true; //Indicates a list of standard values is supported
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true; //Indicates the list cannot be edited by the user
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only TipoImbocco gets the exclusive list of three inlet types.
                if (context.PropertyDescriptor.Name.Equals("TipoImbocco"))
                    return new StandardValuesCollection(_ListofTipoImbocco);
                return null;
      
            }
        }
        public static double W = 100;
        public static double coeffRiemp = 0.33;
        #endregion
    }

    //DATABASE oggetto
	/// <summary>
    /// raccordo Pluviale con indicazione del diametro
	/// </summary>
    public class csiRaccordoPluviale : csiFlowFitting
	{

		#region CONSTRUCTOR
		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="component">COmponente genitore</param>
        public csiRaccordoPluviale(csiComponent component) : base(component)
		{ }
        public csiRaccordoPluviale(csiComponent component, int index) : base(component,index)
        {
            init();
        }
        public csiRaccordoPluviale(csiComponent component, int index, bool bInit) : base(component,index)
        {
            if (bInit) init();
        }
		#endregion

		#region PRIVATE ATTRIBUTES

		#endregion

		#region OVERRIDE PUBLIC METHODS
        /// <summary>
        /// Inizializzazione del raccordo
        /// </summary>
		public override void init()
		{
            base.init();
		}
        /// <summary>
        /// impostazione valore di default
        /// </summary>
        public override void setDefault()
		{
            base.setDefault();
        }
        /// <summary>
        /// Nome della variabile
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "RaccordoPluviale";
        }

        /// <summary>
        /// Nome della lista della variabile
        /// </summary>
        /// <returns></returns>
        public override string objectListName()
        {
            return "RaccordoPluviale";
        }

        /// <summary>
        /// tipo 
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return eTypeObject.esob_raccordo_meteoriche;
        }
        public override int getIcon(int mode)
        {
            return (int)eIconName.ico_raccordo_pluviale;
        }
        /// <summary>
        /// Gives the gutter type as the branch type this fitting connects to.
        /// </summary>
        public int getTipoDiramazione()
        {
            return eTypeObject.esob_canale_pluviale;
        }

		#endregion

		#region PUBLIC METHODS
		#endregion

		#region PUBLIC ATTRIBUTES
        #region PRIVATE ATTRIBUTES

        #endregion

        #region PUBLIC ATTRIBUTES
        #endregion

        #endregion
    }
}
