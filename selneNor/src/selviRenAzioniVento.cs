/*
 * Feeds site and building inputs into a selviRen.NTC18.Vento calculation and shows the results as
 * read-only properties in a property grid. Editable inputs are stored by name through setVar and
 * getVar. Site name and altitude are copied from the component's site node. recalc, which action
 * 99 triggers, copies every input into a Vento instance created on first use, runs its calc, and
 * stores qb, ce and eight pressures evaluated at height z. Each output property then reads back
 * those stored values. calc suggests a zone from the component's municipality, and the nested
 * converter limits three text inputs to the matching Vento lists.
 */
using selviRen.NTC18;
using selneNor.core;
using System;
using System.ComponentModel;
using System.Drawing.Design;


namespace selneNor
{
    /// <summary>
    /// One instance holds both the inputs and the last computed outputs, and the outputs stay as
    /// stored until recalc runs again.
    /// </summary>
    public class selviRenAzioniVento : csiObject

    {
        #region ctrs

        /// <summary>
        /// The one-argument form passes index 0 to the base constructor.
        /// </summary>
        public selviRenAzioniVento(csiComponent component) : base(component, 0) { }
        public selviRenAzioniVento(csiComponent component, int index) : base(component, index) { }
        #endregion

        #region init


        public override void init()
        {
            base.init();

        }


        /// <summary>
        /// Base defaults are applied first, so zone 1 and return period 50 take precedence over
        /// anything the base sets for these names.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Zona = 1;
            Tr = 50;
        }
        #endregion

        #region params and infos
        /// <summary>
        /// objectName, csiType and getIcon return fixed identifiers that the host uses for this
        /// object kind.
        /// </summary>
        public override string objectName()
        {
            return "CalcAzioniVento";
        }
        public override int csiType()
        {
            return 3273;
        }
        public override int getIcon(int mode)
        {
            return 1144;
        }
        public override bool isSingle()
        {
            return true;
        }



        #endregion

        #region actions
        /// <summary>
        /// Action 99 recalculates, using param3 as the name passed to recalc, and reports the
        /// action as handled. Every other action falls through to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {

            string localKey = component.getCommandKey(getCommands(), action);
            switch (action)
            {
                case 99:
                    this.recalc(param3);
                    return true;


            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }




        #endregion
      
        #region justCalc

        public override bool recalc(string name)
        {
            if (name.Equals("@create")) return false;
            // The Vento instance is reused across calls, and its presence switches vref from the
            // stored value to the live one.
            if (Object.Equals(vento, null)) vento = new Vento();
            vento.zona = Zona;
            vento.Tr = Tr;

            vento.a_s = Hsito;
            // Esposizione, Copertura and Aperture are passed to Vento as positions within the
            // matching Vento lists, so each stored string has to match a list entry to select the
            // intended option.
            vento.cat_Esp = ExtStrings.indexOf(Esposizione, Vento._ListofCatEsposizione);
            // ct and cd are fixed at 1 rather than exposed as inputs.
            vento.ct = 1;
            vento.cd = 1;

            vento.copertura = ExtStrings.indexOf(Copertura, Vento._ListofTipoCopertura);


            vento.aperture = ExtStrings.indexOf(Aperture, Vento._ListofTipoAperture);



            vento.Hcolmo = HColmo;
            vento.Hgronda = HGronda;

            vento.alfa = ifalda;
            // calc runs only after every input has been copied. The z-dependent getters below then
            // evaluate the computed state at the current z.
            vento.calc();

            // Outputs are stored by name, so changing z or any input has no effect on them until
            // recalc runs again.
            setVar("ce", vento.cev_z(z));


            setVar("qb", vento.qb);

            setVar("pe_psopra", vento.peParetiSopraventoEdi_z(z));
            setVar("pe_psotto", vento.peParetiSottoventoEdi_z(z));
            setVar("pi_psopra", vento.piParetiSopraventoEdi_z(z));
            setVar("pi_psotto", vento.piParetiSottoventoEdi_z(z));

            setVar("pe_csopra", vento.peCoperturaSopraventoEdi_z(z));
            setVar("pe_csotto", vento.peCoperturaSottoventoEdi_z(z));
            setVar("pi_csopra", vento.piCoperturaSopraventoEdi_z(z));
            setVar("pi_csotto", vento.piCoperturaSottoventoEdi_z(z));






            return true;
        }

        /// <summary>
        /// Only for Zona, and only when the component has a municipality, does this return a
        /// suggestion, computed by Vento.getZona from the municipality's region and province. In
        /// every other case the incoming value comes back unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Zona"))
            {
                csiComune comune = component.getComune();
                if (comune != null) return Vento.getZona(csiComune.getRegione(comune.Regione), comune.Provincia);
            }
            return value;
        }
        #endregion
 

        #region q_c methods
        /// <summary>
        /// Turns Copertura, Aperture and Esposizione into drop-downs restricted to the listed
        /// values, because exclusive is true. For any other property it returns null, so no list is
        /// offered.
        /// </summary>
        class objStringConverter : StringConverter
        {


            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Copertura"))
                    return new StandardValuesCollection(selviRen.NTC18.Vento._ListofTipoCopertura);
                else    if (context.PropertyDescriptor.Name.Equals("Aperture"))
                    return new StandardValuesCollection(selviRen.NTC18.Vento._ListofTipoAperture);
                else if (context.PropertyDescriptor.Name.Equals("Esposizione"))
                    return new StandardValuesCollection(selviRen.NTC18.Vento._ListofCatEsposizione);
                else
                    return null;
            }
        }

        /// <summary>
        /// These names group the properties in the grid. Comune and Hsito repeat catVento's text
        /// literally, so the literals and the constant must change together to keep the properties
        /// in one group.
        /// </summary>
        const string catVento = "A) Vento di riferimento";
        const string catEdificio = "E) Vento su edificio";
      
        #endregion
        #region Variabili input
        /// <summary>
        /// Stays null until the first recalc, and vref checks it for null.
        /// </summary>
        Vento vento = null;




        /// <summary>
        /// Read-only. Each read stores the site node's municipality under "Comune" and returns
        /// setVarS's result, so the value follows the site node.
        /// </summary>
        [System.ComponentModel.Description("Comune\nModificare dal nodo sito")]
        [Category("A) Vento di riferimento")]
        public string Comune { get { return setVarS("Comune", component.getSito().Comune); } }


        /// <summary>
        /// Read-only altitude, taken from the site node on each read. recalc passes it to
        /// vento.a_s.
        /// </summary>
        [DisplayName("Quota del sito")]
        [Description("Quota del sito [m.s.l.m.]\nmodificare dal nodo sito")]
        [Category("A) Vento di riferimento")]
        public double Hsito { get { return setVarD("Hsito", component.getSito().Altitudine); } }

        /// <summary>
        /// Integer zone stored under "Zona". setDefault puts 1 here and recalc copies it to
        /// vento.zona.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [Category(catVento)]
        [Description("Zona da 1 a 9\nVedere help per identificare la zona\nPremere sul pulsantino per suggerimento")]
        public int Zona
        {
            get
            {

                return  getVarI("Zona");
            }
            set
            {
                setVar("Zona", value);
            }
        }



        /// <summary>
        /// Return period stored under "Tr", defaulting to 50 through setDefault and passed to
        /// vento.Tr.
        /// </summary>
        [DisplayName("Periodo di ritorno")]
        [Description("Periodo di ritorno [anni]")]
        [Category(catVento)]
        public double Tr
        {
            get
            {

                return getVarD("Tr");
            }
            set
            {
                setVar("Tr", value);
            }
        }







        [Description("Categoria di esposizione\nVedere help per la scelta")]
        [Category(catVento)]
        [TypeConverter(typeof(objStringConverter))]
        public string Esposizione
        {
            get
            {

                // The first exposure category is passed to getCheckString as the fallback.
                return getCheckString("Esposizione", Vento._ListofCatEsposizione[0]);
            }
            set
            {
                setVar("Esposizione", value);
            }
        }
        /// <summary>
        /// While vento is null this returns the last stored "vref". After a recalc, each read takes
        /// vento.vref and stores it, which keeps the stored value current without a setVar call in
        /// recalc.
        /// </summary>
        [SdM(selneNor.core.uSdM.m_sec, selneNor.core.uSdM.m_sec)]
        [DisplayName("Velocità di riferimento")]
        [Description("Velocità di riferimento")]
        [Category(catVento)]
        public double vref
        {
            get { return Object.Equals(vento, null) ? getVarD("vref") : setVarD("vref", vento.vref); }
        }







        /// <summary>
        /// Holds vento.qb from the last recalc. It has no setter.
        /// </summary>
        [SdM(selneNor.core.uSdM.N_mq, selneNor.core.uSdM.N_mq)]
        [DisplayName("Pressione cinetica")]
        [Description("Pressione cinetica di riferimento")]
        [Category(catVento)]
        [TypeConverter(typeof(objStringConverter))]
        public double qb
        {
            get { return getVarD("qb"); }
        }





        [Description("Tipo di copertura")]
        [Category(catEdificio)]
        [TypeConverter(typeof(objStringConverter))]
        public string Copertura
        {
            get
            {
                // The first roof type is the fallback. recalc passes this value's position in
                // _ListofTipoCopertura to vento.copertura.
                return getCheckString("Copertura", Vento._ListofTipoCopertura[0]);
            }
            set
            {
                setVar("Copertura", value);
            }
        }



        [Description("Aperture nelle pareti")]
        [Category(catEdificio)]
        [TypeConverter(typeof(objStringConverter))]

        public string Aperture
        {
            get
            {

                // The first openings entry is the fallback. Its list position goes to
                // vento.aperture.
                return getCheckString("Aperture", Vento._ListofTipoAperture[0]);
            }
            set
            {
                setVar("Aperture", value);
            }
        }

        /// <summary>
        /// Roof slope, passed to vento.alfa.
        /// </summary>
        [SdM(selneNor.core.uSdM.grado_c, selneNor.core.uSdM.grado_c)]
        [DisplayName("Inclinazione falda")]
        [Description("Inclinazione della falda")]
        [Category(catEdificio)]
        public double ifalda
        {
            get
            {

                return getVarD("ifalda");
            }
            set
            {
                setVar("ifalda", value);
            }
        }

        

        /// <summary>
        /// HGronda and HColmo go to vento.Hgronda and vento.Hcolmo respectively.
        /// </summary>
        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.m)]
        [DisplayName("Altezza gronda")]
        [Description("Altezza di gronda")]
        [Category(catEdificio)]
        public double HGronda
        {
            get { return getVarD("HGronda"); }
            set { setVar("HGronda", value); }
        }
        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.m)]
        [DisplayName("Altezza colmo")]
        [Description("Altezza del colmo")]
        [Category(catEdificio)]
        public double HColmo
        {
            get { return getVarD("HColmo"); }
            set { setVar("HColmo", value); }
        }



        /// <summary>
        /// Height at which recalc evaluates ce and all eight pressures. Editing it changes none of
        /// those outputs until the next recalc.
        /// </summary>
        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.m)]
        [DisplayName("z")]
        [Description("z di calcolo. Inserire da quota 0.00 (terreno) fino alla quota di colmo dell'edificio per calcolare i coefficienti e la pressione")]
        [Category(catEdificio)]
        public double z
        {
            get { return getVarD("z"); }
            set { setVar("z", value); }
        }
        #endregion
        #region varibili output

       
        /// <summary>
        /// Holds vento.cev_z(z) from the last recalc.
        /// </summary>
        [DisplayName("ce(z)")]
        [Description("Coefficiente di esposizione variabile con la quota z")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Category(catEdificio)]
        public double ce { get { return getVarD("ce"); } }


        /// <summary>
        /// Each of the eight pressure outputs below holds the result of the Vento method with the
        /// matching name, evaluated at the z in use during the last recalc.
        /// </summary>
        [SdM(selneNor.core.uSdM.N_mq, selneNor.core.uSdM.N_mq)]
        [DisplayName("Pe pareti sopravento")]
        [Description("Pressione esterna pareti sopravento alla quota z")]
        [Category(catEdificio)]
              [TypeConverter(typeof(selneNorDoubleConverter))]
        public double pe_psopra { get { return getVarD("pe_psopra"); } }
        [SdM(selneNor.core.uSdM.N_mq, selneNor.core.uSdM.N_mq)]
        [DisplayName("Pe pareti sottovento")]
        [Description("Pressione esterna pareti sottovento alla quota z")]
        [Category(catEdificio)]
              [TypeConverter(typeof(selneNorDoubleConverter))]
        public double pe_psotto { get { return getVarD("pe_psotto"); } }
        [SdM(selneNor.core.uSdM.N_mq, selneNor.core.uSdM.N_mq)]
        [DisplayName("Pi pareti sopravento")]
        [Description("Pressione interna pareti sopravento alla quota z")]
        [Category(catEdificio)]
              [TypeConverter(typeof(selneNorDoubleConverter))]
        public double pi_psopra { get { return getVarD("pi_psopra"); } }
        [SdM(selneNor.core.uSdM.N_mq, selneNor.core.uSdM.N_mq)]
        [DisplayName("Pi pareti sottovento")]
        [Description("Pressione interna pareti sottovento alla quota z")]
        [Category(catEdificio)]
              [TypeConverter(typeof(selneNorDoubleConverter))]
        public double pi_psotto { get { return getVarD("pi_psotto"); } }



        [SdM(selneNor.core.uSdM.N_mq, selneNor.core.uSdM.N_mq)]
        [DisplayName("Pe copertura sopravento")]
        [Description("Pressione esterna copertura sopravento alla quota z")]
        [Category(catEdificio)]
              [TypeConverter(typeof(selneNorDoubleConverter))]
        public double pe_csopra { get { return getVarD("pe_csopra"); } }
        [SdM(selneNor.core.uSdM.N_mq, selneNor.core.uSdM.N_mq)]
        [DisplayName("Pe copertura sottovento")]
        [Description("Pressione esterna copertura sottovento alla quota z")]
        [Category(catEdificio)]
              [TypeConverter(typeof(selneNorDoubleConverter))]
        public double pe_csotto { get { return getVarD("pe_csotto"); } }
        [SdM(selneNor.core.uSdM.N_mq, selneNor.core.uSdM.N_mq)]
        [DisplayName("Pi copertura sopravento")]
        [Description("Pressione interna copertura sopravento alla quota z")]
        [Category(catEdificio)]
              [TypeConverter(typeof(selneNorDoubleConverter))]
        public double pi_csopra { get { return getVarD("pi_csopra"); } }
        [SdM(selneNor.core.uSdM.N_mq, selneNor.core.uSdM.N_mq)]
        [DisplayName("Pi copertura sottovento")]
        [Description("Pressione interna copertura sottovento alla quota z")]
        [Category(catEdificio)]
              [TypeConverter(typeof(selneNorDoubleConverter))]
        public double pi_csotto { get { return getVarD("pi_csotto"); } }




        #endregion

    }
}
