/*
 * Exposes a property-grid object whose inputs come from user-set values and from the site node,
 * and whose results are stored back as named variables. When the host sends action 99, recalc
 * copies every input into a lazily created selviRen.NTC18.Neve instance, calls its calc method,
 * and writes its outputs under fixed names. The read-only result properties only read those stored
 * values back, so they show whatever the last recalc left. Zona and Esposizione are picked from
 * drop-downs fed by the same Neve lists that recalc uses to turn each choice into an index.
 */
using selneNor.core;

namespace selneNor
{
    public class selviRenAzioniNeve : csiObject
    {
        private const string catNeve = "A) Valore caratteristico del carico neve";
        private const string catEdificio1Falda = "E.1) Edificio ad una falda";
        private const string catEdificio2Falde = "E.2) Edificio a due falde";
        private selviRen.NTC18.Neve neve = null;

        #region Object Framework

        /// <summary>
        /// Uses index 0 when no index is given.
        /// </summary>
        public selviRenAzioniNeve(csiComponent component)
            : base(component, 0) { }
        public selviRenAzioniNeve(csiComponent component, int index)
            : base(component, index) { }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Ct is set after the base defaults, so a new object starts with Ct = 1.0 whatever the
            // base class stores.
            Ct = 1.0;
        }

        public override string objectName()
        {
            return "CalcAzioniNeve";
        }

        public override int csiType()
        {
            return 3274;
        }

        public override int getIcon(int mode)
        {
            return 1145;
        }

        public override bool isSingle()
        {
            return true;
        }

        //ExecuteAction
        public override bool ExecuteAction(object sender, int action,
            int param1, int param2, string param3)
        {
            string sCommand = component.getCommandKey(getCommands(), action);

            // Only action 99 is handled here; param3 is passed to recalc as the name, and the
            // boolean recalc returns is ignored, so true is reported even for "@create". Every
            // other action goes to the base class.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool recalc(string name)
        {
            // Returns false for "@create" before any calculator is created or any output is
            // written.
            if (name.Equals("@create")) return false;

            if (neve == null) neve = new selviRen.NTC18.Neve();
            //--
            //carica i valori in input
            neve.zona = ExtStrings.indexOf(Zona, selviRen.NTC18.Neve._ListofZona);
            // Reading Hsito also stores the site altitude into the "Hsito" variable.
            neve.a_s = Hsito;
            neve.Ct = Ct;
            // Like zona, the exposure choice is passed as its position in _ListofCatEsposizione.
            neve.esp = ExtStrings.indexOf(Esposizione, selviRen.NTC18.Neve._ListofCatEsposizione);
            neve.bParapetto = Parapetto;
            // The one-pitch angle and both two-pitch angles are passed on every run, whichever
            // roof case the user fills in.
            neve.alfa = alfa;
            neve.alfa1 = alfa1;
            neve.alfa2 = alfa2;
            //calcola
            neve.calc();
            //fissa i valori in output
            setVar("Ce", neve.Ce);
            setVar("qsk", neve.qsk);
            setVar("qs", neve.qs);
            // The stored names qs1 to qs4 are filled from the fqs1 to fqs4 fields, which the qs1
            // to qs4 properties read back.
            setVar("qs1", neve.fqs1);
            setVar("qs2", neve.fqs2);
            setVar("qs3", neve.fqs3);
            setVar("qs4", neve.fqs4);
            return true;
        }

        #endregion Object Framework

        //PROPERTIES
        #region Proprietà

        [System.ComponentModel.Description("Comune\nModificare dal nodo sito")]
        [System.ComponentModel.Category(catNeve)]
        public string Comune
        {
            get
            {
                //copia i valori dal nodo sito
                return setVarS("Comune", component.getSito().Comune);
            }
        }
        //-
        [System.ComponentModel.Description(@"Zona")]
        [System.ComponentModel.Category(catNeve)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Zona
        {
            // Passes the first entry of _ListofZona as the default to getCheckString.
            get { return getCheckString("Zona", selviRen.NTC18.Neve._ListofZona[0]); }
            set { setVar("Zona", value); }
        }
        //-
        [System.ComponentModel.DisplayName("Quota del sito\nmodificare dal nodo sito")]
        [System.ComponentModel.Description(@"Quota del sito [m.s.l.m.]")]
        [System.ComponentModel.Category(catNeve)]
        public double Hsito
        {
            get
            {
                //copia il valore Altitudine dal nodo sito
                return setVarD("Hsito", component.getSito().Altitudine);
            }
        }
        //-
        [System.ComponentModel.DisplayName("Categoria esposizione")]
        [System.ComponentModel.Description(@"Categoria di esposizione")]
        [System.ComponentModel.Category(catNeve)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Esposizione
        {
            // Passes the first entry of _ListofCatEsposizione as the default to getCheckString.
            get { return getCheckString("Esposizione", selviRen.NTC18.Neve._ListofCatEsposizione[0]); }
            set { setVar("Esposizione", value); }
        }
        //-
        [System.ComponentModel.DisplayName("Coefficiente termico")]
        [System.ComponentModel.Description(@"Coefficiente termico (default=1)")]
        [System.ComponentModel.Category(catNeve)]
        public double Ct
        {
            // Starts at 1.0 from setDefault and is passed unchanged to the calculator as its Ct.
            get { return getVarD("Ct"); }
            set { setVar("Ct", value); }
        }
        //-
        [System.ComponentModel.DisplayName("Coefficiente esposizione")]
        [System.ComponentModel.Description(@"Coefficiente di esposizione")]
        [System.ComponentModel.Category(catNeve)]
        public double Ce
        {
            // No setter; the value is written only by recalc from neve.Ce, so it changes only when
            // recalc runs.
            get { return getVarD("Ce"); }
        }
        //-
        [System.ComponentModel.DisplayName("Valore caratteristico")]
        [System.ComponentModel.Description(@"Valore caratteristico di riferimento del carico neve al suolo")]
        [System.ComponentModel.Category(catNeve)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double qsk
        {
            // Written only by recalc from neve.qsk.
            get { return getVarD("qsk"); }
        }
        //-
        [System.ComponentModel.DisplayName("Presenza parapetto")]
        [System.ComponentModel.Description(@"Eventuale presenza di un parapetto nella parte più bassa della falda")]
        [System.ComponentModel.Category(catNeve)]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool Parapetto
        {
            // Passed to the calculator as bParapetto.
            get { return getVarB("Parapetto"); }
            set { setVar("Parapetto", value); }
        }
        //-
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [System.ComponentModel.DisplayName("Inclinazione falda")]
        [System.ComponentModel.Description(@"Inclinazione falda")]
        [System.ComponentModel.Category(catEdificio1Falda)]
        public double alfa
        {
            // Angle used for the one-pitch case, whose result is shown by qs.
            get { return getVarD("alfa"); }
            set { setVar("alfa", value); }
        }
        //-
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [System.ComponentModel.DisplayName("Carico sulla copertura")]
        [System.ComponentModel.Description(@"Carico di neve sulla copertura")]
        [System.ComponentModel.Category(catEdificio1Falda)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double qs
        {
            // Filled by recalc from neve.qs.
            get { return getVarD("qs"); }
        }
        //-
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [System.ComponentModel.DisplayName("Inclinazione prima falda")]
        [System.ComponentModel.Description(@"Inclinazione della prima falda")]
        [System.ComponentModel.Category(catEdificio2Falde)]
        public double alfa1
        {
            // First of the two angles for the two-pitch case, whose results are qs1 to qs4.
            get { return getVarD("alfa1"); }
            set { setVar("alfa1", value); }
        }
        //-
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [System.ComponentModel.DisplayName("Inclinazione seconda falda")]
        [System.ComponentModel.Description(@"Inclinazione seconda falda")]
        [System.ComponentModel.Category(catEdificio2Falde)]
        public double alfa2
        {
            // Second angle of the two-pitch case; it is passed with alfa1 on every recalc.
            get { return getVarD("alfa2"); }
            set { setVar("alfa2", value); }
        }
        /// <summary>
        /// qs1 to qs4 are filled by recalc from neve.fqs1 to neve.fqs4 in that order.
        /// </summary>
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [System.ComponentModel.DisplayName("Carico su 1° falda (cond.1,2)")]
        [System.ComponentModel.Description(@"Carico di neve sulla 1° falda nelle Condizioni 1,2")]
        [System.ComponentModel.Category(catEdificio2Falde)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double qs1
        {
            // Filled from neve.fqs1.
            get { return getVarD("qs1"); }
        }
        //-
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [System.ComponentModel.DisplayName("Carico su 2° falda (cond.1,3)")]
        [System.ComponentModel.Description(@"Carico di neve sulla 2° falda nelle Condizioni 1,3")]
        [System.ComponentModel.Category(catEdificio2Falde)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double qs2
        {
            // Filled from neve.fqs2.
            get { return getVarD("qs2"); }
        }
        //-
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [System.ComponentModel.DisplayName("Carico su 1° falda (cond.3)")]
        [System.ComponentModel.Description(@"Carico di neve sulla 1° falda nella Condizione 3")]
        [System.ComponentModel.Category(catEdificio2Falde)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double qs3
        {
            // Filled from neve.fqs3.
            get { return getVarD("qs3"); }
        }
        //-
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [System.ComponentModel.DisplayName("Carico su 2° falda (cond.2)")]
        [System.ComponentModel.Description(@"Carico di neve sulla 2° falda nella Condizione 2")]
        [System.ComponentModel.Category(catEdificio2Falde)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double qs4
        {
            // Filled from neve.fqs4.
            get { return getVarD("qs4"); }
        }
        //-
        #endregion Proprietà

        /// <summary>
        /// Convertitore di classe visuale dei valori stringa
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            /// <summary>
            /// Returning true here tells the property grid to offer a list of standard values for
            /// the property.
            /// </summary>
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returning true here makes the list exclusive, so the user can pick only the listed
            /// strings and cannot type others.
            /// </summary>
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            //cambia la visualizzazione dalla combobox
            public override System.ComponentModel.TypeConverter.StandardValuesCollection
                GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Chooses the list by the name of the property being edited. Zona and Esposizione
                // get the same Neve lists that recalc searches with ExtStrings.indexOf, so each
                // choice offered is an entry of the list that recalc searches.
                if (context.PropertyDescriptor.Name == "Copertura")
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(selviRen.NTC18.Neve._ListofTipoCopertura);
                else if (context.PropertyDescriptor.Name == "Esposizione")
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(selviRen.NTC18.Neve._ListofCatEsposizione);
                else if (context.PropertyDescriptor.Name == "Zona")
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(selviRen.NTC18.Neve._ListofZona);
                else
                    return null;
            }
        }
    }
}
