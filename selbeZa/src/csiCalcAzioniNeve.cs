/*
 * Computes snow loads for a site and for one- and two-slope roofs through NTC18.Neve, and is
 * marked single per component by isSingle. Comune and Hsito are copied from the component's site
 * object every time they are read. Zona and Esposizione are strings chosen from NTC18.Neve lists
 * through the nested converter. recalc maps those strings to list positions and fills a lazily
 * created NTC18.Neve with them, with Ct, with the parapet flag and with the slope angles. It then
 * runs the calculator's calc and stores Ce, qsk, qs and qs1 to qs4 as variables for the read-only
 * properties. Action 99 starts recalc from outside.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Data.SqlTypes;

namespace selbeZa
{
    /// <summary>
    /// Final class csiCalcAzioniNeve derived by csiObject : Calcolo azioni neve
    /// </summary>
    public class csiCalcAzioniNeve : csiObject
    {
        /// <summary>
        /// Matches the value csiType returns.
        /// </summary>
        public const int ot_Type = 3274;
        #region costanti della classe
        /// <summary>
        /// categoria neve
        /// </summary>
        private const string catNeve = "A) " + "Valore caratteristico del carico neve";

        /// <summary>
        /// categoria Tipo Edificio
        /// </summary>
        private const string catEdificio1Falda = "E.1) " + "Edificio ad una falda";
        /// <summary>
        /// Letter prefixes order the grid categories: A for the site snow values, E.1 and E.2 for
        /// the two roof shapes.
        /// </summary>
        private const string catEdificio2Falde = "E.2) " + "Edificio a due falde";

        #endregion

        #region variabili private della classe

        /// <summary>
        /// neve
        /// </summary>
        private NTC18.Neve neve = null;

        #endregion

        #region costruttori della classe

        /// <summary>
        /// construttore
        /// </summary>
        /// <param name="component"></param>
        public csiCalcAzioniNeve(csiComponent component) : base(component, 0) { }

        /// <summary>
        /// construttore
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiCalcAzioniNeve(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// costruttore per short code
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiCalcAzioniNeve(csiComponent component, int index, bool bInit) : base(component, index) { }

        #endregion

        #region metodi della classe
        /// <summary>
        /// set default values
        /// </summary>
        public override void init()
        {
            // init adds nothing to the base, and no constructor here calls it, not even the one
            // taking bInit.
            base.init();
        }

        /// <summary>
        /// set default values
        /// </summary>
        public override void setDefault()
        {
            // Ct is the only default set here. It is set to 1 after the base defaults, so the base
            // cannot replace it.
            base.setDefault();

            // coefficiente termico
            this.Ct = 1;
        }

        /// <summary>
        /// object Name
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "CalcAzioniNeve";
        }

        /// <summary>
        /// csiType
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            // Same value as the ot_Type constant.
            return 3274;
        }

        /// <summary>
        /// getIcon
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 1145;
        }

        /// <summary>
        /// esiste una sola occorrenza all'interno di un componente
        /// </summary>
        /// <returns></returns>
        public override bool isSingle()
        {
            // Returning true marks this calculation as single within its component.
            return true;
        }

        /// <summary>
        /// ExecuteAction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Action 99 runs recalc with param3 as the name and reports true even when recalc
            // returns false; the base never sees this action.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// calculate method
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override bool recalc(string name)
        {
            // A "@create" name returns false before the calculator is touched, so creating the
            // object computes no loads and leaves the result variables as they were.
            if (name.Equals("@create"))
                return false;
            // The calculator is built on first use and then kept in the field; every input below
            // is overwritten on each call, so nothing from a previous run carries over into its
            // inputs.
            if (neve == null) neve = new NTC18.Neve();
            // Zona and Esposizione are stored as text; indexOf turns each into its position in the
            // same NTC18.Neve list the drop-down offers.
            neve.zona = Zona.indexOf(NTC18.Neve._ListofZona);
            // Reading Hsito also refreshes the stored altitude from the site, so the calculation
            // uses the site's current value.
            neve.a_s = this.Hsito;
            neve.Ct = this.Ct;
            neve.esp = this.Esposizione.indexOf(NTC18.Neve._ListofCatEsposizione);
            neve.bParapetto = this.Parapetto;
            neve.alfa = alfa;
            neve.alfa1 = alfa1;
            neve.alfa2 = alfa2;
            // calc runs only after all inputs are set, and the results read below come from this
            // call.
            neve.calc();
            // setVar
            setVar("Ce", neve.Ce);
            setVar("qsk", neve.qsk);
            setVar("qs", neve.qs);
            // The two-slope results fqs1 to fqs4 are stored under qs1 to qs4, the names their
            // getters read.
            setVar("qs1", neve.fqs1);
            setVar("qs2", neve.fqs2);
            setVar("qs3", neve.fqs3);
            setVar("qs4", neve.fqs4);
            return true;
        }
        #endregion

        #region proprietà della classe

        /// <summary>
        /// Comune
        /// </summary>
        [DescriptionAttribute("Comune" + "\n" + "Modificare dal nodo sito"),
        CategoryAttribute(catNeve)]
        public string Comune
        {
            get
            {
                // Each read copies the site's Comune into this object's own variable and returns
                // it; there is no setter.
                return setVarS("Comune", component.getSito().getVarS("Comune"));

            }
        }

        /// <summary>
        /// Zona
        /// </summary>
        [DescriptionAttribute("Zona"),
        CategoryAttribute(catNeve),
        TypeConverter(typeof(objStringConverter))]
        public string Zona
        {
            get
            {
                // getCheckString is given the first zone of _ListofZona as its fallback.
                return this.getCheckString("Zona", NTC18.Neve._ListofZona[0]);
            }
            set
            {
                // There is no check here; in the property grid, the exclusive converter list
                // limits the choice.
                setVar("Zona", value);
            }
        }

        /// <summary>
        /// Hsito
        /// </summary>
        [DisplayName("Quota del sito" + "\n" + "modificare dal nodo sito"),
         DescriptionAttribute("Quota del sito [m.s.l.m.]"),
         CategoryAttribute(catNeve)]
        public double Hsito
        {
            get
            {
                // The site's Altitudine variable is copied into Hsito on each read, like Comune
                // above.
                return setVarD("Hsito", component.getSito().getVarD("Altitudine"));
            }
        }


        /// <summary>
        /// Categoria Esposizione
        /// </summary>
        [DisplayName("Categoria esposizione"),
        DescriptionAttribute("Categoria di esposizione"),
        CategoryAttribute(catNeve),
        TypeConverter(typeof(objStringConverter))]
        public string Esposizione
        {
            get
            {
                // Same pattern as Zona, with the first exposure category as the fallback.
                return this.getCheckString("Esposizione", NTC18.Neve._ListofCatEsposizione[0]);
            }
            set
            {
                setVar("Esposizione", value);
            }
        }

        /// <summary>
        /// ct
        /// </summary>
        [DisplayName("Coefficiente termico"),
        DescriptionAttribute("Coefficiente termico (default=1)"),
        CategoryAttribute(catNeve)]
        public double Ct
        {
            get
            {
                return getVarD("Ct");
            }
            set
            {
                // Stored as given, with no range check; setDefault starts it at 1.
                setVar("Ct", value);
            }
        }

        /// <summary>
        /// ce
        /// </summary>
        [DisplayName("Coefficiente esposizione"),
        DescriptionAttribute("Coefficiente di esposizione"),
        CategoryAttribute(catNeve)]
        public double Ce
        {
            get
            {
                // Ce and the load results have no setter and change only when recalc stores them.
                return getVarD("Ce");
            }
        }

        /// <summary>
        /// qsk
        /// </summary>
        [DisplayName("Valore caratteristico"),
        DescriptionAttribute("Valore caratteristico di riferimento del carico neve al suolo"),
        CategoryAttribute(catNeve),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double qsk
        {
            get
            {
                return getVarD("qsk");
            }
        }

        /// <summary>
        /// Parapetto
        /// </summary>
        [DisplayName("Presenza parapetto"),
        DescriptionAttribute("Eventuale presenza di un parapetto nella parte più bassa della falda"),
        CategoryAttribute(catNeve),
        TypeConverter(typeof(edsBooleanConverter))]
        public bool Parapetto
        {
            get
            {
                // Passed to the calculator as bParapetto on each recalc.
                return this.getVarB("Parapetto");
            }
            set
            {
                setVar("Parapetto", value);
            }
        }

        /// <summary>
        /// alfa
        /// </summary>
        [DisplayName("Inclinazione falda"),
        DescriptionAttribute("Inclinazione falda"),
        CategoryAttribute(catEdificio1Falda),
        SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        public double alfa
        {
            get
            {
                // alfa, alfa1 and alfa2 are all handed to the calculator on every recalc,
                // whichever roof shape is of interest.
                return getVarD("alfa");
            }
            set
            {
                setVar("alfa", value);
            }
        }

        /// <summary>
        /// qs
        /// </summary>
        [DisplayName("Carico sulla copertura"),
        DescriptionAttribute("Carico di neve sulla copertura"),
        CategoryAttribute(catEdificio1Falda),
        TypeConverter(typeof(selneNorDoubleConverter)),
        SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        public double qs
        {
            get
            {
                // The one-slope roof load, taken from neve.qs.
                return getVarD("qs");
            }
        }

        // Edificio 2 falde
        /// <summary>
        /// alfa1
        /// </summary>
        [DisplayName("Inclinazione prima falda"),
        DescriptionAttribute("Inclinazione della prima falda"),
        CategoryAttribute(catEdificio2Falde),
        SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        public double alfa1
        {
            get
            {
                // Passed to the calculator as alfa1; the second slope uses alfa2 in the same way.
                return getVarD("alfa1");
            }
            set
            {
                setVar("alfa1", value);
            }
        }

        /// <summary>
        /// alfa2
        /// </summary>
        [DisplayName("Inclinazione seconda falda"),
        DescriptionAttribute("Inclinazione seconda falda"),
        CategoryAttribute(catEdificio2Falde),
        SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        public double alfa2
        {
            get
            {
                return getVarD("alfa2");
            }
            set
            {
                setVar("alfa2", value);
            }
        }


        /// <summary>
        /// qs1
        /// </summary>
        [DisplayName("Carico su 1° falda (cond.1,2)"),
        DescriptionAttribute("Carico di neve sulla 1° falda nelle Condizioni 1,2"),
        CategoryAttribute(catEdificio2Falde),
        TypeConverter(typeof(selneNorDoubleConverter)),
        SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        public double qs1
        {
            get
            {
                // qs1 to qs4 hold neve.fqs1 to fqs4 in the same order.
                return getVarD("qs1");
            }
        }

        /// <summary>
        /// qs2
        /// </summary>
        [DisplayName("Carico su 2° falda (cond.1,3)"),
        DescriptionAttribute("Carico di neve sulla 2° falda nelle Condizioni 1,3"),
        CategoryAttribute(catEdificio2Falde),
        TypeConverter(typeof(selneNorDoubleConverter)),
        SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        public double qs2
        {
            get
            {
                return getVarD("qs2");
            }
        }

        /// <summary>
        /// qs3
        /// </summary>
        [DisplayName("Carico su 1° falda (cond.3)"),
        DescriptionAttribute("Carico di neve sulla 1° falda nella Condizione 3"),
        CategoryAttribute(catEdificio2Falde),
        TypeConverter(typeof(selneNorDoubleConverter)),
        SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        public double qs3
        {
            get
            {
                return getVarD("qs3");
            }
        }

        /// <summary>
        /// qs4
        /// </summary>
        [DisplayName("Carico su 2° falda (cond.2)"),
        DescriptionAttribute("Carico di neve sulla 2° falda nella Condizione 2"),
        CategoryAttribute(catEdificio2Falde),
        TypeConverter(typeof(selneNorDoubleConverter)),
        SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        public double qs4
        {
            get
            {
                // Last of the two-slope results; like the others, it is only as current as the
                // last recalc.
                return getVarD("qs4");
            }
        }

        #endregion

        #region classi di supporto
        /// <summary>
        /// classe di supporto per le liste di stringhe
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true makes the grid show a drop-down of standard values.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            //true to disallow setting, false to allow setting
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // With true, only entries of the list can be chosen, and typed text outside it is
                // not accepted.
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list depends on the name of the property being edited: Esposizione and Zona
                // get the NTC18.Neve lists that their getters fall back to.
                if (context.PropertyDescriptor.Name == "Copertura")
                    return new StandardValuesCollection(NTC18.Neve._ListofTipoCopertura);

                else if (context.PropertyDescriptor.Name == "Esposizione")
                    return new StandardValuesCollection(NTC18.Neve._ListofCatEsposizione);

                else if (context.PropertyDescriptor.Name == "Zona")
                    return new StandardValuesCollection(NTC18.Neve._ListofZona);

                // Any other property name gets no list.
                return null;

            }
        }
        #endregion

    }
}
