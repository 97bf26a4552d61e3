/*
 * Computes loads, concentrations and flows for a treatment plant sized by a number of population
 * equivalents, and draws the stages that are switched on. init fills any input still at zero with
 * a default, and the bounded inputs refuse out-of-range values through checkRange and showRange.
 * The read-only properties recompute from the current inputs on every read, so the load figures
 * feed the concentration and flow figures without any stored intermediate state. draw adds one
 * product drawing per enabled stage after the base drawing, getCommands extends the base command
 * set with a "Normativa" entry, and the sewer and plant type drop-downs take their lists from
 * ImpDep.
 */
namespace selneNor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using selneNor.SIT;
    using selneNor.Utility;
    using selneNor.core;
    using selneNor.Geometry;
    using selneNor.Drawing;
    using zenlelixExcel;
    using selneNor.selviRen;

    /// <summary>
    /// Inputs live in the object's variable store under their property names; derived properties
    /// have no setter and pass their computed value through setVarD, whose result the getter
    /// returns.
    /// </summary>
    public class zenlelixImpiantoDepurazione : zenlelixReteTrasporto
    {
        /// <summary>
        /// Property-grid category labels; the letter prefixes make alphabetical sorting follow the
        /// A to H order.
        /// </summary>
        public const string catCarichiSpecifici = "C) Carichi specifici"; 
        public const string catCarichiInquinanti = "D) Carichi inquinanti"; 
        public const string catConcentrazioneInquinanti = "E) Concentrazione inquinanti"; 
        public const string catPortate = "F) Portate";   
        public const string catLineaAcque = "G) Linea Acque"; 
        public const string catLineaFanghi = "H) Linea Fanghi";

        public zenlelixImpiantoDepurazione(zenlelixComponent component)
            : base(component)
        {
        }

        /// <summary>
        /// The one-argument constructor does not call init; this one does, so the defaults below
        /// are applied.
        /// </summary>
        public zenlelixImpiantoDepurazione(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();

            // Zero is taken as unset; each default lies inside the Range on its property (0.8 in
            // [0.5;1], 60 in [50;100], 200 in [100;500], 2.2, 2 and 3 in [1;10], 90 in [10;100],
            // 1000 in [10;100000]), so the checked setters accept it.
            if (Phi == 0) Phi = 0.8;
            if (Co == 0) Co = 60.0;
            if (Cidr == 0) Cidr = 200.0;
            if (Ctkn == 0) Ctkn = 2.2;
            if (Cph == 0) Cph = 2.0;
            if (Csst == 0) Csst = 90.0;
            if (k == 0) k = 3.0;
            if (ab == 0) ab = 1000;
            // Assigns the array reference, so the list is shared with ImpDep rather than copied.
            _ListofTipo = ImpDep._ListofTipoImpianto;
            // Cd has no Range or checked setter, so its default is written directly.
            if (Cd == 0.0) Cd = 6.0;
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName() { return "ImpiantoDepurazione"; }
        public override int zenlelixType() { return 5037; }

        public override int getIcon(int mode)
        {
            return 176;
        }

        public override void draw(zenlelixDrawMode mode)
        {
            base.draw(mode);

            // All seven stage products are fetched at index 1 on every draw, whatever the flags,
            // and the cast throws if the component returns something other than a zenlelixProduct.
            zenlelixProduct pGriglia = (zenlelixProduct)component.getObject(270, 1);
            zenlelixProduct pDissabbiatore = (zenlelixProduct)component.getObject(271, 1);
            zenlelixProduct pStazione = (zenlelixProduct)component.getObject(272, 1);
            zenlelixProduct pSedimentazione = (zenlelixProduct)component.getObject(274, 1);
            zenlelixProduct pOssidazione = (zenlelixProduct)component.getObject(276, 1);
            zenlelixProduct pSedimentazionesec = (zenlelixProduct)component.getObject(275, 1);
            zenlelixProduct pClorazione = (zenlelixProduct)component.getObject(273, 1);

            // Stages are drawn in this fixed order after the base drawing, each only when its flag
            // is set.
            if (Grigliatura)
                pGriglia.draw(mode);

            if (Dissabbiatura)
                pDissabbiatore.draw(mode);

            if (Sollevamento)
                pStazione.draw(mode);

            if (SedimentazionePrimaria)
                pSedimentazione.draw(mode);

            if (Ossidazione)
                pOssidazione.draw(mode);

            if (SedimentazioneSecondaria)
                pSedimentazionesec.draw(mode);

            if (Clorazione)
                pClorazione.draw(mode);
        }


        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> _commands = base.getCommands();
            // The base may return null; a new dictionary is used then so the extra command can
            // still be added.
            if (Object.Equals(_commands, null))
                _commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmd = new zenlelixActionCommand(this.component, this);
            cmd.cmd = 6;
            // This command carries type 823 and objID 0 instead of this object's own type and ID.
            cmd.ot_type = 823;
            cmd.objID = 0;
            cmd.title = "Normativa";
            cmd.icon = 14;
            cmd.bDataEditView = true;
            // Add throws ArgumentException if the base set already holds a "Normativa" title.
            _commands.Add(cmd.title, cmd);

            return _commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Handles no actions of its own; the result is whatever the base returns.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;

            return false;
        }


        [DisplayName("Tipo di fognatura"), Description("Tipo di fognatura"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public String TipoFognatura
        {
            get { return getCheckString("TipoFognatura", selviRen.ImpDep._ListofTipoFognatura[0]); }
            set
            {
                setVar("TipoFognatura", value);
            }
        }

        [Range("[0.5;1]")]
        [DisplayName("Coefficiente di afflusso"), Description("Coefficiente di afflusso in fognatura"), Category("A) Generale")]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set
            {
                // A value outside the declared range is not stored: showRange is called and the
                // previous value stays; the other bounded inputs below work the same way.
                if (checkRange("Phi", value))
                    setVar("Phi", value);
                else
                    showRange("Phi");
            }
        }

        [Range("[50;100]")]
        [DisplayName("Carico organico"), Description("Carico organico specifico g BOD5/(ab x d)"), Category("C) Carichi specifici")]
        public double Co
        {
            get { return getVarD("Co"); }
            set
            {
                if (checkRange("Co", value))
                    setVar("Co", value);
                else
                    showRange("Co");
            }
        }

        [Range("[100;500]")]
        [DisplayName("Carico idraulico"), Description("Carico idraulico specifico g l/(ab x d)"), Category("C) Carichi specifici")]
        public double Cidr
        {
            get { return getVarD("Cidr"); }
            set
            {
                if (checkRange("Cidr", value))
                    setVar("Cidr", value);
                else
                    showRange("Cidr");
            }
        }

        [Range("[1;10]")]
        [DisplayName("Composti azotati"), Description("Carico specifico composti azotati g N(TKN)/(ab x d)"), Category("C) Carichi specifici")]
        public double Ctkn
        {
            get { return getVarD("Ctkn"); }
            set
            {
                if (checkRange("Ctkn", value))
                    setVar("Ctkn", value);
                else
                    showRange("Ctkn");
            }
        }

        [Range("[1;10]")]
        [DisplayName("Composti fosforo"), Description("Carico specifico composti fosforo g P/(ab x d)"), Category("C) Carichi specifici")]
        public double Cph
        {
            get { return getVarD("Cph"); }
            set
            {
                if (checkRange("Cph", value))
                    setVar("Cph", value);
                else
                    showRange("Cph");
            }
        }

        [Range("[10;100]")]
        [DisplayName("Composti solidi sospesi totali"), Description("Carico specifico solidi sospesi totali g /(ab x d)"), Category("C) Carichi specifici")]
        public double Csst
        {
            get { return getVarD("Csst"); }
            set
            {
                if (checkRange("Csst", value))
                    setVar("Csst", value);
                else
                    showRange("Csst");
            }
        }

        [Range("[1;10]")]
        [DisplayName("Massima portata nera"), Description("Moltiplicatore massima portata nera all'impianto"), Category("C) Carichi specifici")]
        public double k
        {
            get { return getVarD("k"); }
            set
            {
                if (checkRange("k", value))
                    setVar("k", value);
                else
                    showRange("k");
            }
        }
        /// <summary>
        /// Integer count; the formulas multiply it by double values, so no integer division occurs.
        /// </summary>
        [Range("[10;100000]")]
        [DisplayName("Abitanti equivalenti"), Description("Numero di abitanti equivalenti"), Category("C) Carichi specifici")]
        public int ab
        {
            get { return getVarI("ab"); }
            set
            {
                if (checkRange("ab", value))
                    setVar("ab", value);
                else
                    showRange("ab");
            }
        }

        /// <summary>
        /// Co in grams per person per day times ab, divided by 1000 for kilograms: defaults give 60
        /// × 1000 / 1000 = 60.
        /// </summary>
        [DisplayName("Carico organico"), Description("Carico organico Kg BOD5/d"), Category("D) Carichi inquinanti"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double QBDO5
        {  get { return setVarD("QBDO5", Co * ab / 1000.0); } }

        /// <summary>
        /// Phi × Cidr / 1000 × ab spread over 24 hours: defaults give 0.8 × 0.2 × 1000 / 24 ≈ 6.67.
        /// Qtot, Qp, Qdep and Qvp all scale from this value.
        /// </summary>
        [DisplayName("Carico idraulico"), Description("Carico idraulico mc/h"), Category("D) Carichi inquinanti"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qn
        {
            get { return setVarD("Qn", Phi * (Cidr / 1000.0) * ab / 24.0); }
        }

        /// <summary>
        /// Same grams-to-kilograms step as QBDO5: defaults give 2.2, and Qph and Qsst give 2 and
        /// 90.
        /// </summary>
        [DisplayName("Composti azotati"), Description("Composti azotati Kg N(TKN)/d"), Category("D) Carichi inquinanti"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qtkn
        { get { return setVarD("Qtkn", Ctkn * ab / 1000.0); } }

        [DisplayName("Composti al fosforo"), Description("Composti al fosforo Kg P/d"), Category("D) Carichi inquinanti"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qph
        { get { return setVarD("Qph", Cph * ab / 1000.0); } }

        [DisplayName("Solidi sospesi totali"), Description("Solidi sospesi totali Kg SST/d"), Category("D) Carichi inquinanti"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qsst
        { get { return setVarD("Qsst", Csst * ab / 1000.0); } }

        [DisplayName("Concentrazione BOD"), Description("Concentrazione BOD5 a 20° mg BOD5/l"), Category("E) Concentrazione inquinanti"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double CcBDO5
        {
            get {
                // ab cancels against the denominator, so the result is Co / (Phi × Cidr) × 1000:
                // defaults give 60 / 160 × 1000 = 375. With Phi, Cidr or ab at zero the double
                // division yields infinity or NaN rather than throwing.
                double denominator = (Phi * Cidr * ab);
                return setVarD("CcBDO5", Co * ab / (denominator) * 1000.0); 
            }
        }

        /// <summary>
        /// Fixed multiple of CcBDO5: defaults give 2.5 × 375 = 937.5.
        /// </summary>
        [DisplayName("Concentrazione COD"), Description("Concentrazione COD mg COD/l"), Category("E) Concentrazione inquinanti"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double CcCOD
        { get { return setVarD("CcCOD", 2.5 * CcBDO5); } }

        /// <summary>
        /// Same shape as CcBDO5 with Ctkn: defaults give 2.2 / 160 × 1000 = 13.75; Ccph and Ccsst
        /// give 12.5 and 562.5 the same way.
        /// </summary>
        [DisplayName("Concentrazione azotati"), Description("Concentrazione composti azotati mg N(TKN)/l"), Category("E) Concentrazione inquinanti"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cctkn
        { get { return setVarD("Cctkn", Ctkn * ab / (Phi * Cidr * ab) * 1000.0); } }

        [DisplayName("Concentrazione fosforo"), Description("Concentrazione composti al fosforo mg P/l"), Category("E) Concentrazione inquinanti"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ccph
        { get { return setVarD("Ccph", Cph * ab / (Phi * Cidr * ab) * 1000.0); } }

        [DisplayName("Concentrazione solidi sospesi"), Description("Concentrazione solidi sospesi totali mg SST/l"), Category("E) Concentrazione inquinanti"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ccsst
        { get { return setVarD("Ccsst", Csst * ab / (Phi * Cidr * ab) * 1000.0); } }

        /// <summary>
        /// Unbounded input stored as given; Qtot and Qp read it, and Cd = 1 makes Qp zero.
        /// </summary>
        [DisplayName("Rapporto di diluzione"), Description("Rapporto di diluizione"), Category("F) Portate")]
        public double Cd
        { get { return getVarD("Cd"); } set { setVar("Cd", value); } }

        /// <summary>
        /// Defaults give 6.67 × 6 = 40.
        /// </summary>
        [DisplayName("Portata totale"), Description("Portata totale"), Category("F) Portate")]
        public double Qtot
        { get { return setVarD("Qtot", Qn * Cd); } }

        /// <summary>
        /// The part of Qtot above Qn: defaults give 6.67 × 5 ≈ 33.3.
        /// </summary>
        [DisplayName("Portata acque meteoriche"), Description("Portata acque meteoriche"), Category("F) Portate")]
        public double Qp
        { get { return setVarD("Qp", Qn * (Cd - 1)); } }

        /// <summary>
        /// Defaults give 3 × 6.67 = 20.
        /// </summary>
        [DisplayName("Portata in depurazione"), Description("Portata ammessa alla depurazione"), Category("F) Portate")]
        public double Qdep
        { get { return setVarD("Qdep", k * Qn); } }

        /// <summary>
        /// Computed from the same k × Qn product, so with defaults it is also 20.
        /// </summary>
        [DisplayName("Portata alla vasca di pioggia"), Description("Portata massima ammessa alla vasca di pioggia"), Category("F) Portate")]
        public double Qvp
        { get { return setVarD("Qvp", k * Qn); } }

        /// <summary>
        /// Each stage flag here decides whether draw renders the matching product.
        /// </summary>
        [Description("Comparto di grigliatura"), Category("G) Linea Acque"),
        TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Grigliatura
        { get { return this.getVarB("Grigliatura"); } set { setVar("Grigliatura", value); } }

        [Description("Comparto di dissabbiatura"), Category("G) Linea Acque"),
        TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Dissabbiatura
        { get { return this.getVarB("Dissabbiatura"); } set { setVar("Dissabbiatura", value); } }

        [Description("Comparto di dissabbiatura"), Category("G) Linea Acque"),
        TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Sollevamento
        { get { return this.getVarB("Sollevamento"); } set { setVar("Sollevamento", value); } }

        [Description("Comparto di sedimentazione primaria"), Category("G) Linea Acque"),
        TypeConverter(typeof(pellelixBooleanConverter))]
        public bool SedimentazionePrimaria
        { get { return this.getVarB("SedimentazionePrimaria"); } set { setVar("SedimentazionePrimaria", value); } }

        [Description("Comparto di ossidazione"), Category("G) Linea Acque"),
        TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Ossidazione
        { get { return this.getVarB("Ossidazione"); } set { setVar("Ossidazione", value); } }

        [Description("Comparto di sedimentazione primaria"), Category("G) Linea Acque"),
        TypeConverter(typeof(pellelixBooleanConverter))]
        public bool SedimentazioneSecondaria
        { get { return this.getVarB("SedimentazioneSecondaria"); } set { setVar("SedimentazioneSecondaria", value); } }

        [Description("Comparto di clorazione"), Category("G) Linea Acque"),
        TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Clorazione
        { get { return this.getVarB("Clorazione"); } set { setVar("Clorazione", value); } }

        /// <summary>
        /// Exclusive standard values limit the grid to the ImpDep lists; the list depends on the
        /// property name, and other names get null.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoFognatura"))
                    return new TypeConverter.StandardValuesCollection(selviRen.ImpDep._ListofTipoFognatura);
                else if (context.PropertyDescriptor.Name.Equals("TipoImpianto"))
                    return new TypeConverter.StandardValuesCollection(selviRen.ImpDep._ListofTipoImpianto);
                else
                    return null;
            }
        }
    }
}
