/*
 * Wraps a steel-beam floor check (SolaioAcciaio) as a calculation object. Its inputs and results
 * are stored as named variables, read with getVarD/getVarS and written with setVar. The property
 * grid edits the inputs, find opens catalogue pickers for the profile and the steel grade, and
 * calc supplies G1. recalc pulls section and material data from the catalogue, copies every input
 * into the solaio instance, runs Verifica and writes the results back as variables, which the
 * read-only result properties expose. init must run before recalc or calc, because only init
 * creates solaio.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

namespace selbeZa
{
    /// <summary>
    /// Calculation object for a floor carried by steel beams, with its properties grouped in the
    /// grid by the strings in their Category attributes.
    /// </summary>
    public class csiCalcSolaioAcciaio : csiCalcObject
    {
        /// <summary>
        /// Category labels that repeat the literal strings used in the Category attributes of the
        /// beam, constraint, load and check properties below.
        /// </summary>
        public const string catTravi = "B) Travi";

        public const string catVincoli = "C) Vincoli";

        public const string catCarichi = "D) Sovraccarichi";

        public const string catVerificaSLU = "V.1) Verifica S.L.U.";

        public const string catVerificaSLE = "V.2) Verifica S.L.E.";

        /// <summary>
        /// Engine that recalc fills and runs. It is created only by init, so it stays null after
        /// the single-argument constructor and after the three-argument one with bInit false.
        /// </summary>
        public SolaioAcciaio solaio = null;

        /// <summary>
        /// Uses index 0 and does not call init, so the caller must call init before recalc or calc.
        /// </summary>
        public csiCalcSolaioAcciaio(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcSolaioAcciaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCalcSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
            // Each init replaces solaio with a fresh engine, which discards the state of any
            // earlier Verifica.
            solaio = new SolaioAcciaio();
            // A zero Ke or Km is treated as unset and replaced by 12. setVar is called directly
            // because the Ke and Km setters ignore writes unless Vincolo is Personalizzato, so the
            // default would otherwise never be stored.
            if (Ke == 0.0)
                setVar("Ke", 12);
            if (Km == 0.0)
                setVar("Km", 12);
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CalcSolaioAcciaio";
        }

        public override int csiType()
        {
            return 3314;
        }

        public override int getIcon(int mode)
        {
            return 1210;
        }

        /// <summary>
        /// Tipo is always hidden. Km and Ke are shown only for Personalizzato, the only constraint
        /// whose moment formulas in the Vincolo description use them.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            list.Add("Tipo");
            if (!Vincolo.Equals("Personalizzato"))
                list.AddRange(new string[]
                {
                    "Km",
                    "Ke"
                });
            return list.ToArray();
        }

        /// <summary>
        /// Matches by name prefix, so any variable whose name starts with Profilato or Acciaio
        /// opens a picker. It returns the chosen entry's Nome, or an empty string when the
        /// selection comes back null. Any other name gets the current value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Profilato"))
            {
                // Profile picker limited to categories under Materiali.Profilati; recalc later
                // resolves the chosen name through component.getTipologia.
                csiTipologia csiTipologia = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona", 208, "Categoria LIKE 'Materiali.Profilati.%'", true);
                if (!ReferenceEquals(csiTipologia, null))
                    return csiTipologia.Nome;
                return "";
            }
            else
            {
                if (varname.StartsWith("Acciaio"))
                {
                    // Steel picker limited to Acciai.carpenteria, the same category that recalc
                    // passes to component.getTipo.
                    csiTipo csiTipo = (csiTipo)csiActionCommand.SelectByListEditor(component, this, "Seleziona", 262, "Categoria='Acciai.carpenteria'", true);
                    if (!ReferenceEquals(csiTipo, null))
                        return csiTipo.Nome;
                    return "";
                }
                return value;
            }
        }

        /// <summary>
        /// Only G1 is computed, through solaio.calcG1, so solaio must already exist; every other
        /// name returns the incoming value.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("G1"))
                return solaio.calcG1();
            return value;
        }

        public override bool recalc(string name)
        {
            // On @create it reports success without running the check, so a new object has no
            // results until a later recalc.
            if (name.Equals("@create"))
                return true;
            // When the profile is found, its Avz, Iy and Wply parameters and its Peso are stored
            // into Ayz, Inerzia, Wp and Massa, so the grid shows the values that are used. When it
            // is not found, whatever those variables already held is used.
            solaio.luce = Luce;
            csiTipologia tipologia = component.getTipologia(Profilato, true);
            if (tipologia != null)
            {
                Ayz = tipologia.getParameter("Avz");
                Inerzia = tipologia.getParameter("Iy");
                Wp = tipologia.getParameter("Wply");
                Massa = tipologia.Peso;
            }
            // Same rule for the steel grade: fyk is stored as a variable and also handed to the
            // engine as fmk. An unknown grade leaves both the stored fyk and solaio.fmk as they
            // were.
            csiTipo tipo = component.getTipo("Acciai.carpenteria", Acciaio);
            if (tipo != null)
            {
                fyk = tipo.getParameter("fyk");
                solaio.fmk = fyk;
            }
            // Every input is assigned before Verifica reads them, and the results are read only
            // after it returns.
            solaio.Wy = Wp;
            solaio.Iy = Inerzia;
            solaio.Ayz = Ayz;
            // Interasse is declared in metres, so the factor 100 gives centimetres: an Interasse
            // of 0.6 gives Ip = 60.
            solaio.Ip = Interasse * 100.0;
            solaio.MassaP = Massa;
            solaio.G1 = G1;
            solaio.G2 = G2;
            solaio.Q1k = Q1k;
            // Constraint code: the position of Vincolo in SolaioAcciaio._ListofTipoVincolo, as
            // returned by ExtStrings.indexOf, minus one.
            solaio.vincolo = ExtStrings.indexOf(Vincolo, SolaioAcciaio._ListofTipoVincolo) - 1;
            // Ke and Km are passed for every constraint. They can be edited only under
            // Personalizzato; otherwise they keep the value from init or from an earlier edit.
            solaio.Ke = Ke;
            solaio.Km = Km;
            solaio.Verifica();
            // Results are stored with setVar because the result properties below have getters
            // only, each reading one of these variables.
            setVar("qp", solaio.qp);
            setVar("Msd", solaio.Msd);
            setVar("Mrd", solaio.Mrd);
            setVar("Vsd", solaio.Vsd);
            setVar("Vrd", solaio.Vrd);
            setVar("VerificaSLU", solaio.verSLU);
            setVar("ufin", solaio.ufin);
            setVar("VerificaSLE", solaio.verSLE);
            return true;
        }

        /// <summary>
        /// Floor span, copied to solaio.luce at the start of each recalc.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Luce del solaio")]
        [Category("A) Generale")]
        public double Luce
        {
            get
            {
                return getVarD("Luce");
            }
            set
            {
                setVar("Luce", value);
            }
        }

        /// <summary>
        /// Hidden by getHideProperties and not read by recalc. Its choices come from
        /// SolaioAcciaio._ListofTipo, whose first entry is passed to getCheckString as the default.
        /// </summary>
        [DisplayName("Tipo")]
        [Description("Tipo di solaio")]
        [TypeConverter(typeof(objStringConverter))]
        [Category("A) Generale")]
        public string Tipo
        {
            get
            {
                return getCheckString("Tipo", SolaioAcciaio._ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }

        [DisplayName("Classe di servizio")]
        [Description("Classe di servizio")]
        [TypeConverter(typeof(objStringConverter))]
        [Category("A) Generale")]
        public string ClasseServizio
        {
            get
            {
                // Choices come from NTC18._ListofClasseServizio through objStringConverter, and
                // its first entry is passed as the default.
                return getCheckString("ClasseServizio", NTC18._ListofClasseServizio[0]);
            }
            set
            {
                setVar("ClasseServizio", value);
            }
        }

        [DisplayName("Durata del carico")]
        [Description("Durata del carico prevalente")]
        [TypeConverter(typeof(objStringConverter))]
        [Category("A) Generale")]
        public string DurataCarico
        {
            get
            {
                return getCheckString("DurataCarico", NTC18._ListofDurataCarico[0]);
            }
            set
            {
                setVar("DurataCarico", value);
            }
        }

        /// <summary>
        /// Steel grade name, chosen through find and resolved by recalc under Acciai.carpenteria to
        /// obtain fyk.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Acciaio")]
        [Description("Acciaio")]
        [Category("B) Travi")]
        public string Acciaio
        {
            get
            {
                return getVarS("Acciaio");
            }
            set
            {
                setVar("Acciaio", value);
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Profilato")]
        [Description("Profilato")]
        [Category("B) Travi")]
        public string Profilato
        {
            get
            {
                return getVarS("Profilato");
            }
            set
            {
                setVar("Profilato", value);
            }
        }

        /// <summary>
        /// recalc overwrites this whenever the steel grade is found, so a manual edit survives only
        /// while the grade is unknown to the catalogue.
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Tensione di snervamento")]
        [Description("Tensione di snervamento")]
        [Category("B) Travi")]
        public double fyk
        {
            get
            {
                return getVarD("fyk");
            }
            set
            {
                setVar("fyk", value);
            }
        }

        /// <summary>
        /// Ayz, Inerzia, Wp and Massa follow the same rule: recalc replaces them from the profile's
        /// parameters whenever the profile is found.
        /// </summary>
        [SdM(uSdM.cmq, uSdM.cmq)]
        [DisplayName("Area di taglio")]
        [Description("Area di taglio")]
        [Category("B) Travi")]
        public double Ayz
        {
            get
            {
                return getVarD("Ayz");
            }
            set
            {
                setVar("Ayz", value);
            }
        }

        [SdM(uSdM.cm4, uSdM.cm4)]
        [DisplayName("Momento di inerzia")]
        [Description("Momento di inerzia")]
        [Category("B) Travi")]
        public double Inerzia
        {
            get
            {
                return getVarD("Inerzia");
            }
            set
            {
                setVar("Inerzia", value);
            }
        }

        [SdM(uSdM.cm3, uSdM.cm3)]
        [DisplayName("Modulo plastico")]
        [Description("Modulo plastico")]
        [Category("B) Travi")]
        public double Wp
        {
            get
            {
                return getVarD("Wp");
            }
            set
            {
                setVar("Wp", value);
            }
        }

        [SdM(uSdM.kg_m, uSdM.kg_m)]
        [DisplayName("Massa")]
        [Description("Massa")]
        [Category("B) Travi")]
        public double Massa
        {
            get
            {
                return getVarD("Massa");
            }
            set
            {
                setVar("Massa", value);
            }
        }

        /// <summary>
        /// Beam spacing in metres; recalc multiplies it by 100 before handing it to the engine as
        /// Ip.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [DisplayName("Interasse")]
        [Description("Interasse")]
        [Category("B) Travi")]
        public double Interasse
        {
            get
            {
                return getVarD("Interasse");
            }
            set
            {
                setVar("Interasse", value);
            }
        }

        /// <summary>
        /// With Personalizzato and the init defaults Km = Ke = 12, a load Q = 10 kN/m on L = 5 m
        /// gives Mm = Me = 10·25/12 ≈ 20.8 kNm by these formulas. The getter's default is the first
        /// entry of SolaioLegno._ListofTipoVincolo, while the dropdown lists
        /// SolaioAcciaio._ListofTipoVincolo.
        /// </summary>
        [TypeConverter(typeof(objStringConverter))]
        [Description("Appoggio->Mm=Q*L^2/8 Me=0\n\rIncastro->Mm=Q*L^2/24 Me=Q*L^2/12\n\rSemincastro->Mm=Q*L^2/10 Me=Q*L^2/36\n\rPersonalizzato->Mm=Q*L^2/Km Me=Q*L^2/Ke")]
        [Category("C) Vincoli")]
        public string Vincolo
        {
            get
            {
                return getCheckString("Vincolo", SolaioLegno._ListofTipoVincolo[0]);
            }
            set
            {
                setVar("Vincolo", value);
            }
        }

        [DisplayName("Ke di estremità")]
        [Description("In caso di vincolo personalizzato\n\rper il calcolo di Me=Q*L^2/Ke")]
        [Category("C) Vincoli")]
        public double Ke
        {
            get
            {
                return getVarD("Ke");
            }
            set
            {
                // Writes are dropped silently unless Vincolo is Personalizzato, so Vincolo must be
                // set before Ke when both are assigned.
                if (Vincolo.Equals("Personalizzato"))
                    setVar("Ke", value);
            }
        }

        [DisplayName("Km di mezzeria")]
        [Description("In caso di vincolo personalizzato\n\rper il calcolo di Mm=Q*L^2/Km")]
        [Category("C) Vincoli")]
        public double Km
        {
            get
            {
                return getVarD("Km");
            }
            set
            {
                // Same guard as Ke: Km keeps its old value unless the constraint is
                // Personalizzato.
                if (Vincolo.Equals("Personalizzato"))
                    setVar("Km", value);
            }
        }

        /// <summary>
        /// The calc editor is attached here, and calc answers for this variable with solaio.calcG1.
        /// </summary>
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Permanenti")]
        [Description("Valore del carico permanente")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [Category("D) Sovraccarichi")]
        public double G1
        {
            get
            {
                return getVarD("G1");
            }
            set
            {
                setVar("G1", value);
            }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Permanenti non strutturali")]
        [Description("Valore del carico permanente non strutturale")]
        [Category("D) Sovraccarichi")]
        public double G2
        {
            get
            {
                return getVarD("G2");
            }
            set
            {
                setVar("G2", value);
            }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Variabili di breve durata")]
        [Description("Valore del carico variabile di breve durata")]
        [Category("D) Sovraccarichi")]
        public double Q1k
        {
            get
            {
                return getVarD("Q1k");
            }
            set
            {
                setVar("Q1k", value);
            }
        }

        /// <summary>
        /// This and the following result properties read variables written only by recalc, so they
        /// reflect the last completed recalc.
        /// </summary>
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Carico")]
        [Description("Carico sulle travi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category("V.1) Verifica S.L.U.")]
        public double qp
        {
            get
            {
                return getVarD("qp");
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento massimo")]
        [Description("Momento massimo in mezzeria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category("V.1) Verifica S.L.U.")]
        public double Msd
        {
            get
            {
                return getVarD("Msd");
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Resistenza ammissibile a flessione")]
        [Description("Resistenza ammissibile a flessione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category("V.1) Verifica S.L.U.")]
        public double Mrd
        {
            get
            {
                return getVarD("Mrd");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio massimo")]
        [Description("Taglio massimo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category("V.1) Verifica S.L.U.")]
        public double Vsd
        {
            get
            {
                return getVarD("Vsd");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Resistenza ammissibile a taglio")]
        [Description("Resistenza ammissibile a taglio")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category("V.1) Verifica S.L.U.")]
        public double Vrd
        {
            get
            {
                return getVarD("Vrd");
            }
        }

        /// <summary>
        /// Text copied from solaio.verSLU by recalc.
        /// </summary>
        [DisplayName("Verifica")]
        [Description("Verifica stato limite ultimo")]
        [Category("V.1) Verifica S.L.U.")]
        public string VerificaSLU
        {
            get
            {
                return getVarS("VerificaSLU");
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Freccia totale")]
        [Description("Freccia totale in mezzeria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category("V.2) Verifica S.L.E.")]
        public double ufin
        {
            get
            {
                return getVarD("ufin");
            }
        }

        [DisplayName("Verifica")]
        [Description("Verifica travi")]
        [Category("V.2) Verifica S.L.E.")]
        public string VerificaSLE
        {
            get
            {
                return getVarS("VerificaSLE");
            }
        }

        /// <summary>
        /// Exclusive standard values turn these string properties into dropdowns that accept only
        /// listed entries. The list is chosen by property name, and any other property gets null.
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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Property names are compared exactly, so renaming Vincolo, ClasseServizio,
                // DurataCarico or Tipo means updating these checks.
                if (context.PropertyDescriptor.Name == "Vincolo")
                    return new StandardValuesCollection(SolaioAcciaio._ListofTipoVincolo);
                if (context.PropertyDescriptor.Name == "ClasseServizio")
                    return new StandardValuesCollection(NTC18._ListofClasseServizio);
                if (context.PropertyDescriptor.Name == "DurataCarico")
                    return new StandardValuesCollection(NTC18._ListofDurataCarico);
                if (context.PropertyDescriptor.Name == "Tipo")
                    return new StandardValuesCollection(SolaioAcciaio._ListofTipo);
                return null;
            }
        }
    }
}
