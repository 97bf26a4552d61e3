/*
 * Computes wind actions on one building, keeping every input and result in the object's variable
 * store through getVar and setVar. recalc runs when ExecuteAction receives action 99. It copies
 * zone, return period, site altitude, exposure, roof type, openings, eave and ridge heights and
 * roof slope into its own NTC18.Vento instance and runs its calc. It then stores qb, plus ce and
 * eight wall and roof pressures evaluated at the height z. The read-only result properties only
 * show those stored values, calc can return a zone for "Zona" from the site's municipality, and
 * objStringConverter limits the string properties to lists held by NTC18.Vento.
 */
using System;
using selbeZa;

namespace selbeZa
{
    public class csiCalcAzioniVento : csiObject
    {
        public const int ot_Type = 3273;
        private const string catVento = "A) Vento di riferimento";
        private const string catEdificio = "E) Vento su edificio";
        NTC18.Vento vento = null;
        public csiCalcAzioniVento(csiComponent component) : base(component, 0) { }
        public csiCalcAzioniVento(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// bInit is not passed to the base, so this overload behaves like the two-argument one.
        /// </summary>
        public csiCalcAzioniVento(csiComponent component, int index, bool bInit) : base(component, index) { }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Zone 1 and a 50-year return period are applied after the base defaults; nothing else
            // gets a default here.
            this.Zona = 1;
            this.Tr = 50;
        }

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

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string name = component.getCommandKey(getCommands(), action);
            switch (action)
            {
                // Action 99 recalculates, using param3 as the recalc name; every other action goes
                // to the base handler.
                case 99: //@RECALC
                    recalc(param3);
                    return true;
            }
            return base.ExecuteAction(sender,action, param1, param2, param3);
        }

        public override bool recalc(string name)
        {
            // A recalc named "@create" computes nothing and returns false, so the results stay
            // empty and vento may stay null until a later recalc.
            if (name.Equals("@create")) return false;
            // Created on first use and kept in the field, so repeated recalcs reuse the same
            // instance.
            if (vento == null) vento = new NTC18.Vento();
            vento.zona = Zona;
            vento.Tr = Tr;
            // Hsito is read through its property, which fetches the current altitude from the site
            // on every recalc.
            vento.a_s = Hsito;
            // Vento takes list positions rather than strings for exposure, roof and openings, so
            // each stored string is turned into its index within the same list the converter
            // offers.
            vento.cat_Esp = ExtStrings.indexOf(Esposizione, NTC18.Vento._ListofCatEsposizione);
            // ct and cd are set to 1 on every recalc and have no property of their own, so they
            // cannot be edited.
            vento.ct = 1;
            vento.cd = 1;
            vento.copertura = ExtStrings.indexOf(Copertura, NTC18.Vento._ListofTipoCopertura);
            vento.aperture = ExtStrings.indexOf(Aperture, NTC18.Vento._ListofTipoAperture);
            vento.Hcolmo = HColmo;
            vento.Hgronda = HGronda;
            // The roof slope is passed in degrees, the unit declared on ifalda.
            vento.alfa = ifalda;
            // calc must run after every input above is assigned, because the results below are
            // read from the instance it has just computed.
            vento.calc();
            // ce and all eight pressures are evaluated at the current z, so changing z only
            // updates them after another recalc; qb is the one stored result that does not depend
            // on z.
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
        /// Only "Zona" is handled: when the component has a municipality, the zone comes from its
        /// region and province; without one, and for any other name, the given value is returned
        /// unchanged and nothing is stored.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Zona"))
            {
                csiComune comune = component.getComune();
                if (comune != null)
                {
                    // The region is first passed through csiComune.getRegione before the lookup
                    // together with the province.
                    return NTC18.Vento.getZona(csiComune.getRegione(comune.Regione), comune.Provincia);
                }
            }
            return value;
        }



        /// <summary>
        /// Standard values are supported and exclusive, so the grid offers a drop-down limited to
        /// the list entries and accepts no free text.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The list is chosen by the grid property's name, so each name must match a
                // property below exactly; any other name gets null and no list.
                if (context.PropertyDescriptor.Name.Equals("Copertura"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(NTC18.Vento._ListofTipoCopertura);
                if (context.PropertyDescriptor.Name.Equals("Aperture"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(NTC18.Vento._ListofTipoAperture);
                if (context.PropertyDescriptor.Name.Equals("Esposizione"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(NTC18.Vento._ListofCatEsposizione);
                return null;
            }
        }


        [System.ComponentModel.Category(catVento), System.ComponentModel.Description("Comune\nModificare dal nodo sito")]
        public string Comune
        {
            // The value is read from the site on every get and stored here as well; the property
            // has no setter.
            get { return setVarS("Comune", component.getSito().getVarS("Comune")); }
        }
        [System.ComponentModel.Category(catVento), System.ComponentModel.DisplayName("Quota del sito"), System.ComponentModel.Description("Quota del sito [m.s.l.m.]\nmodificare dal nodo sito")]
        public double Hsito
        {
            get
            {
                // The site's "Altitudine" is copied into Hsito on every read, so this object
                // always follows the site node and cannot override it.
                return setVarD("Hsito", component.getSito().getVarD("Altitudine"));
            }
        }
        [System.ComponentModel.Category(catVento), System.ComponentModel.Description("Zona da 1 a 9\nVedere help per identificare la zona\nPremere sul pulsantino per suggerimento"),
            System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int Zona
        {
            // The description gives zones 1 to 9, but the getter and setter store any integer
            // unchecked.
            get { return getVarI("Zona"); }
            set { setVar("Zona", value); }
        }
        [System.ComponentModel.Category(catVento), System.ComponentModel.DisplayName("Periodo di ritorno"), System.ComponentModel.Description("Periodo di ritorno [anni]")]
        public double Tr
        {
            // Passed to Vento as Tr on each recalc; the default is 50.
            get { return getVarD("Tr"); }
            set { setVar("Tr", value); }
        }
        [System.ComponentModel.Category(catVento), System.ComponentModel.Description("Categoria di esposizione\nVedere help per la scelta"), System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Esposizione
        {
            // The first entry of the NTC18.Vento list is passed to getCheckString as the fallback
            // value.
            get { return getCheckString("Esposizione", NTC18.Vento._ListofCatEsposizione[0]); }
            set { setVar("Esposizione", value); }
        }
        [System.ComponentModel.Category(catVento), System.ComponentModel.DisplayName("Velocità di riferimento"), System.ComponentModel.Description("Velocità di riferimento"), SdM(uSdM.m_sec, uSdM.m_sec)]
        public double vref { get { if (vento != null) return setVarD("vref", vento.vref); return getVarD("vref"); } }

        [System.ComponentModel.Category(catVento), System.ComponentModel.DisplayName("Pressione cinetica"), System.ComponentModel.Description("Pressione cinetica di riferimento"), SdM(uSdM.N_mq, uSdM.N_mq), System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public double qb
        {
            // No setter; the value changes only when recalc stores vento.qb.
            get { return getVarD("qb"); }
        }

        [System.ComponentModel.Category(catEdificio), System.ComponentModel.Description("Tipo di copertura"), System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Copertura
        {
            // Stored as a string, but recalc passes Vento its index in _ListofTipoCopertura.
            get { return getCheckString("Copertura", NTC18.Vento._ListofTipoCopertura[0]); }
            set { setVar("Copertura", value); }
        }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.Description("Aperture nelle pareti"), System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Aperture
        {
            // Like Copertura, turned into an index in _ListofTipoAperture by recalc.
            get { return getCheckString("Aperture", NTC18.Vento._ListofTipoAperture[0]); }
            set { setVar("Aperture", value); }
        }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Inclinazione falda"), System.ComponentModel.Description("Inclinazione della falda"), SdM(uSdM.grado_c, uSdM.grado_c)]
        public double ifalda
        {
            // Passed to Vento as alfa on each recalc.
            get { return getVarD("ifalda"); }
            set { setVar("ifalda", value); }
        }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Altezza gronda"), System.ComponentModel.Description("Altezza di gronda"), SdM(uSdM.m, uSdM.m)]
        public double HGronda
        {
            // Passed to Vento as Hgronda; HColmo below goes to Hcolmo, and both are plain stored
            // values with no check between them.
            get { return getVarD("HGronda"); }
            set { setVar("HGronda", value); }
        }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Altezza colmo"), System.ComponentModel.Description("Altezza del colmo"), SdM(uSdM.m, uSdM.m)]
        public double HColmo
        {
            get { return getVarD("HColmo"); }
            set { setVar("HColmo", value); }
        }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("z"), System.ComponentModel.Description("z di calcolo. Inserire da quota 0.00 (terreno) fino alla quota di colmo dell'edificio per calcolare i coefficienti e la pressione"), SdM(uSdM.m, uSdM.m)]
        public double z
        {
            // The single height at which recalc evaluates ce and every pressure; changing it has
            // no effect on the stored results until the next recalc.
            get { return getVarD("z"); }
            set { setVar("z", value); }
        }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("ce(z)"), System.ComponentModel.Description("Coefficiente di esposizione variabile con la quota z"), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double ce { get { return getVarD("ce"); } }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Pe pareti sopravento"), System.ComponentModel.Description("Pressione esterna pareti sopravento alla quota z"), SdM(uSdM.N_mq, uSdM.N_mq),System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double pe_psopra { get { return getVarD("pe_psopra"); } }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Pe pareti sottovento"), System.ComponentModel.Description("Pressione esterna pareti sottovento alla quota z"), SdM(uSdM.N_mq, uSdM.N_mq), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double pe_psotto { get { return getVarD("pe_psotto"); } }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Pi pareti sopravento"), System.ComponentModel.Description("Pressione interna pareti sopravento alla quota z"), SdM(uSdM.N_mq, uSdM.N_mq), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double pi_psopra { get { return getVarD("pi_psopra"); } }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Pi pareti sottovento"), System.ComponentModel.Description("Pressione interna pareti sottovento alla quota z"), SdM(uSdM.N_mq, uSdM.N_mq), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double pi_psotto { get { return getVarD("pi_psotto"); } }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Pe copertura sopravento"), System.ComponentModel.Description("Pressione esterna copertura sopravento alla quota z"), SdM(uSdM.N_mq, uSdM.N_mq), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double pe_csopra { get { return getVarD("pe_csopra"); } }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Pe copertura sottovento"), System.ComponentModel.Description("Pressione esterna copertura sottovento alla quota z"), SdM(uSdM.N_mq, uSdM.N_mq), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double pe_csotto { get { return getVarD("pe_csotto"); } }
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Pi copertura sopravento"), System.ComponentModel.Description("Pressione interna copertura sopravento alla quota z"), SdM(uSdM.N_mq, uSdM.N_mq), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double pi_csopra { get { return getVarD("pi_csopra"); } }
        /// <summary>
        /// Last of the eight pressures recalc stores; each key here must match the name used in the
        /// setVar calls in recalc.
        /// </summary>
        [System.ComponentModel.Category(catEdificio), System.ComponentModel.DisplayName("Pi copertura sottovento"), System.ComponentModel.Description("Pressione interna copertura sottovento alla quota z"), SdM(uSdM.N_mq, uSdM.N_mq), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double pi_csotto { get { return getVarD("pi_csotto"); } }
    }
}
