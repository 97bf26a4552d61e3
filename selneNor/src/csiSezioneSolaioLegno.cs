/*
 * Models a timber floor section whose property-grid values feed a span check of the principal
 * beams, the optional secondary beams and the assito. Section sizes come from the tipologia of the
 * campo stored as the middle of three Elementi. Strengths come from the material names picked
 * through find, and each getter caches what it reads with setVarD. calculate builds the solaio
 * through creaSchemaDiCalcolo and runs its Verifica, rebuilds the tratti and the SLU/SLE result
 * objects, then recomputes secondary-beam and assito stresses and deflections itself and stores
 * them under the Q_ts…Verifica_ass keys. The SLU, SLE and FUOCO commands need the project's Schema
 * variable to equal Nome before rebuilding results; SLU and SLE set it themselves when this is the
 * only section of its type. New sections come either from add, driven by the static make* import
 * strings, or from onAlternativeNewObject, and both lay out two walls, one campo and the section
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Imaging;

using selneNor.core;

namespace selneNor
{
    //***** OGGETTO csiSEZIONESOLAIOLEGNO *****
    public class csiSezioneSolaioLegno : csiSezioneSolaio
    {
        //common
        public static string[] _ListofTipoLegno = new string[] { "Massiccio", "Lamellare incollato", "Pannelli di particelle o fibre", "Compensato" };
        /// <summary>
        /// Index 0 ("semplice") and index 1 ("doppia") are the only values Orditura can produce;
        /// getHideProperties and calculate both test against index 1 to decide whether secondary
        /// beams take part.
        /// </summary>
        public static string[] _ListofTipoOrditura = new string[] { "semplice", "doppia" };
        /// <summary>
        /// Shared by the Category attributes of the secondary-beam and assito properties, so each
        /// group lands under one heading in the property grid.
        /// </summary>
        public const string catCalcoloTraviS = "D.1) Calcolo travi secondarie";
        public const string catCalcoloAssito = "D.2) Calcolo assito";

        /// <summary>
        /// Partial load factors for G1, G2 and Q; calculate uses them in every qSlu sum, and
        /// setParametriDiCalcolo passes them to the solaio and copies them into progetto as
        /// gammaG1, gammaG2 and gammaQ.
        /// </summary>
        double gammaG1slu = 1.3, gammaG2slu = 1.5, gammaQslu = 1.5;

        /// <summary>
        /// Supplies drop-down lists to the property grid; because GetStandardValuesExclusive
        /// returns true, only the listed strings can be chosen for the properties it serves.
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
                // The list is chosen by the property's name, so renaming ClasseServizio, TipoLegno
                // or DurataCarico detaches its list; any other name, Orditura included, gets null
                // and so no list.
                if (context.PropertyDescriptor.Name.Equals("ClasseServizio"))
                    return new TypeConverter.StandardValuesCollection(selviRen.NTC08._ListofClasseServizio); //setting a combobox into the value
                else if (context.PropertyDescriptor.Name.Equals("TipoLegno"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoLegno); //setting a combobox into the value
                else if (context.PropertyDescriptor.Name.Equals("DurataCarico"))
                    return new TypeConverter.StandardValuesCollection(selviRen.NTC08._ListofDurataCarico); //setting a combobox into the value
                else
                    return null;
            }
        }

        //costruttori
        public csiSezioneSolaioLegno(csiComponent component)
            : base(component)
        { }

        /// <summary>
        /// Resets the static csiSezioneSolaio._ListofPiani, shared by every section object, before
        /// init runs on this instance.
        /// </summary>
        public csiSezioneSolaioLegno(csiComponent component, int index)
            : base(component, index)
        {
            csiSezioneSolaio._ListofPiani = null;
            init();
        }

        /// <summary>
        /// Same as the two-argument constructor, except init runs only when bInit is true; the
        /// one-argument constructor used by add does neither step.
        /// </summary>
        public csiSezioneSolaioLegno(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            csiSezioneSolaio._ListofPiani = null;
            if (bInit)
                init();
        }
        //proprieta'

        [DisplayName("Tipo di legno")]
        [Description("Tipo di legno")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoLegno
        {
            // The second argument, the first entry "Massiccio", is the default passed to
            // getCheckString for this key.
            get { return getCheckString("TipoLegno", _ListofTipoLegno[0]); }
            set { setVar("TipoLegno", value); }
        }

        /// <summary>
        /// Read-only and derived: there is no setter, so copyFrom writes it with setVar and the
        /// property grid cannot change it directly.
        /// </summary>
        [DisplayName("Orditura")]
        [Description("Tipo di solaio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Orditura
        {
            get {
                String greco;
                greco = _ListofTipoOrditura[0];
                // Secondary beams count only when both sizes from the campo tipologia are
                // positive; for example B_ts = 8 and H_ts = 12 give "doppia", while either at 0
                // leaves "semplice". setVarS stores the chosen string and returns it.
                if (B_ts > 0 && H_ts > 0)
                        greco = _ListofTipoOrditura[1] ;
                return setVarS("Orditura", greco);
            }
        }

        [DisplayName("Classe di servizio")]
        [Description("Classe di servizio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string ClasseServizio
        {
            // Default is the first entry of NTC08._ListofClasseServizio; getKmod and getKdef
            // compare against entries 0 to 2 of that list.
            get { return getCheckString("ClasseServizio", selviRen.NTC08._ListofClasseServizio[0]); }
            set { setVar("ClasseServizio", value); }
        }

        [DisplayName("Durata del carico")]
        [Description("Durata del carico prevalente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string DurataCarico {
            // getKmod compares this against entries 0 to 4 of NTC08._ListofDurataCarico, each
            // giving its own kmod.
            get { return getCheckString("DurataCarico", selviRen.NTC08._ListofDurataCarico[0]); }
            set { setVar("DurataCarico", value); }
        }

        /// <summary>
        /// When true, getCommands adds the FUOCO command and calculate appends the charring values
        /// of the matching fire object.
        /// </summary>
        [DisplayName("Verifica di resistenza al fuoco")]
        [Description("Verifica di resistenza al fuoco")]
        [Category("A) Generale")]
        [TypeConverter(typeof(csiEditors.edsBooleanConverter))]
        public bool VerResFuoco
        {
            get { return getVarB("VerResFuoco"); }
            set { setVar("VerResFuoco", value); }
        }

        /// <summary>
        /// Multiplies the shear area in calculate: with Kcr = 0.67 and a 20 x 4 cm section,
        /// areaTaglio = 0.67 * 80 = 53.6 cm². init replaces a 0 with 1, which keeps areaTaglio from
        /// being zero in the tau division.
        /// </summary>
        [DisplayName("Coeff.rid a taglio")]
        [Description("Coeff.di riduzione della larghezza della trave nella verifica a taglio per effetto della fessurazione")]
        [Category("A) Generale")]
        public double Kcr
        {
            get { return getVarD("Kcr"); }
            set { setVar("Kcr", value); }
        }

//***** MADRE *****
        [Editor(typeof(csiEditors.edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Legno travi principali")]
        [Description("Legno utilizzato per le travi principali")]
        [Category("D) Calcolo")]
        public string MatTraviPrincipali
        {
            // Holds a tipologia name, chosen through the find editor below from the "Legnami"
            // category; setDefault puts "C27" here.
            get { return getVarS("MatTraviPrincipali") ; }
            set { setVar("MatTraviPrincipali", value);  }
        }

        /// <summary>
        /// Reads "Fmk" of the tipologia named by MatTraviPrincipali through
        /// component.getTipologiaParameter, whereas the _ts and _ass getters fetch the tipologia
        /// first and fall back to 0 when it is null.
        /// </summary>
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fmk")]
        [Description("Resistenza a flessione")]
        [Category("D) Calcolo")]
        public double fmk_tp
        {
            get {
                return setVarD("fmk_tp", component.getTipologiaParameter(MatTraviPrincipali, "Fmk"));
                }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fvk")]
        [Description("Resistenza a taglio")]
        [Category("D) Calcolo")]
        public double fvk_tp
        {
            get
            {
                return setVarD("fvk_tp", component.getTipologiaParameter(MatTraviPrincipali, "Fvk"));
                 }
        }

        [SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
        [DisplayName("rom")]
        [Description("Massa volumica media")]
        [Category("D) Calcolo")]
        public double rom_tp
        {
            get
            {
                return setVarD("rom_tp", component.getTipologiaParameter(MatTraviPrincipali, "rom"));
                  }
        }

        /// <summary>
        /// Comes from the "trave_b" parameter of the campo's tipologia via getNomeTipologiaCampo;
        /// the value is cached with setVarD on every read.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("B")]
        [Description("Larghezza della sezione")]
        [Category("D) Calcolo")]
        public double B_tp {
            get { return setVarD("B_tp", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_b")); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("H")]
        [Description("Altezza della sezione")]
        [Category("D) Calcolo")]
        public double H_tp
        {
            get { return setVarD("H_tp", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_h")); }
        }

        /// <summary>
        /// calculate divides this by 100 to get the span of secondary beams, or of the assito when
        /// there are none; 60 cm gives 0.6 m.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Interasse")]
        [Description("Interasse della sezione")]
        [Category("D) Calcolo")]
        public double I_tp
        {
            get { return setVarD("I_tp", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_It")); }
        }

        /// <summary>
        /// Chosen from the same "Legnami" list as the other two materials; calculate also reads
        /// "E0mean" of this tipologia for the secondary-beam deflection.
        /// </summary>
        [Editor(typeof(csiEditors.edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Legno travi secondarie")]
        [Description("Legno utilizzato per le travi secondarie")]
        [Category(catCalcoloTraviS)]
        public string MatTraviSecondarie
        {
            get { return getVarS("MatTraviSecondarie"); }
            set { setVar("MatTraviSecondarie", value); }
        }

        /// <summary>
        /// Yields 0 when MatTraviSecondarie names no tipologia; then fmd = 0 / gammaM, so any
        /// positive sigma marks the check "sigma&gt;fmd".
        /// </summary>
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fmk")]
        [Description("Resistenza a flessione")]
        [Category(catCalcoloTraviS)]
        public double fmk_ts
        {
            get
            {
                double valore = 0;
                csiTipologia tipo = component.getTipologia(MatTraviSecondarie);
                if (tipo != null) valore = tipo.getParameter("Fmk");
                return setVarD("fmk_ts", valore);
            }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fvk")]
        [Description("Resistenza a taglio")]
        [Category(catCalcoloTraviS)]
        public double fvk_ts
        {
            get
            {
                double valore = 0;
                csiTipologia tipo = component.getTipologia(MatTraviSecondarie);
                if (tipo != null) valore = tipo.getParameter("Fvk");
                return setVarD("fvk_ts", valore);
            }
        }

        [SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
        [DisplayName("rom")]
        [Description("Massa volumica media")]
        [Category(catCalcoloTraviS)]
        public double rom_ts
        {
            get
            {
                double valore = 0;
                csiTipologia tipo = component.getTipologia(MatTraviSecondarie);
                if (tipo != null) valore = tipo.getParameter("rom");
                return setVarD("rom_ts", valore);
            }
        }

        /// <summary>
        /// Besides sizing the secondary beam in calculate, this and H_ts decide Orditura, so a
        /// campo tipologia without "travesec_b" keeps the floor "semplice".
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("B")]
        [Description("Larghezza della sezione")]
        [Category(catCalcoloTraviS)]
        public double B_ts
        {
            get { return setVarD("B_ts", component.getTipologiaParameter(getNomeTipologiaCampo(), "travesec_b")); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("H")]
        [Description("Altezza della sezione")]
        [Category(catCalcoloTraviS)]
        public double H_ts
        {
            get { return setVarD("H_ts", component.getTipologiaParameter(getNomeTipologiaCampo(), "travesec_h")); }
        }

        /// <summary>
        /// When Orditura is "doppia", calculate uses this divided by 100 as the assito span instead
        /// of I_tp: 50 cm gives 0.5 m.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Interasse")]
        [Description("Interasse della sezione")]
        [Category(catCalcoloTraviS)]
        public double I_ts
        {
            get { return setVarD("I_ts", component.getTipologiaParameter(getNomeTipologiaCampo(), "travesec_It"));  }
        }

        /// <summary>
        /// Read-only; holds whatever calculate last stored under "Q_ts", which it writes only when
        /// Orditura is "doppia".
        /// </summary>
        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Carico")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Carico totale sull'assito")]
        [Category(catCalcoloTraviS)]
        public double Q_ts
        {
            get { return getVarD("Q_ts");  }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Momento sull'assito")]
        [Category(catCalcoloTraviS)]
        public double M_ts
        {
            get { return getVarD("M_ts");  }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Carico totale sull'assito")]
        [Category(catCalcoloTraviS)]
        public double T_ts
        {
            get { return getVarD("T_ts");  }
        }


        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigma")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Sigma in condizione ultima")]
        [Category(catCalcoloTraviS)]
        public double sigma_ts
        {
            get { return getVarD("sigma_ts");  }
        }


        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Tau")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Tau in condizione ultima")]
        [Category(catCalcoloTraviS)]
        public double tau_ts
        {
            get { return getVarD("tau_ts");  }
        }

        /// <summary>
        /// Contains "soddisfatta" or the concatenation of the failed checks, such as "sigma&gt;fmd
        /// U&gt;Umax(2)", as built in calculate.
        /// </summary>
        [DisplayName("Verifica")]
        [Description("Verifica sigma<=fmt tau<=fvd")]
        [Category(catCalcoloTraviS)]
        public string Verifica_ts
        {
            get { return getVarS("Verifica_ts");  }
        }
        
        /// <summary>
        /// The assito material; fmk_ass, fvk_ass, rom_ass and its "E0mean" parameter all come from
        /// the tipologia with this name.
        /// </summary>
        [Editor(typeof(csiEditors.edsFindObjectEditor),typeof(UITypeEditor))]
        [DisplayName("Legno assito")]
        [Description("Legno utilizzato per l'assito")]
        [Category(catCalcoloAssito)]
        public string MatAssito
        {
            get { return getVarS("MatAssito"); }
            set { setVar("MatAssito", value); }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fmk")]
        [Description("Resistenza a flessione")]
        [Category(catCalcoloAssito)]
        public double fmk_ass
        {
            get
            {
                double valore = 0;
                csiTipologia tipo = component.getTipologia(MatAssito);
                if (tipo != null) valore = tipo.getParameter("Fmk");
                return setVarD("fmk_ass", valore);
            }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fvk")]
        [Description("Resistenza a taglio")]
        [Category(catCalcoloAssito)]
        public double fvk_ass
        {
            get
            {
                double valore = 0;
                csiTipologia tipo = component.getTipologia(MatAssito);
                if (tipo != null) valore = tipo.getParameter("Fvk");
                return setVarD("fvk_ass", valore);
            }
        }

        [SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
        [DisplayName("rom")]
        [Description("Massa volumica media")]
        [Category(catCalcoloAssito)]
        public double rom_ass
        {
            get
            {
                double valore = 0;
                csiTipologia tipo = component.getTipologia(MatAssito);
                if (tipo != null) valore = tipo.getParameter("rom");
                return setVarD("rom_ass", valore);
            }
        }

        /// <summary>
        /// Width and, below, height of the assito plank from the campo tipologia parameters
        /// "assito_b" and "assito_h"; calculate uses them for inertia, section modulus, shear area
        /// and self-weight.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("B")]
        [Description("Larghezza della sezione")]
        [Category(catCalcoloAssito)]
        public double B_ass
        {
            get { return setVarD("B_ass", component.getTipologiaParameter(getNomeTipologiaCampo(), "assito_b")); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("H")]
        [Description("Altezza della sezione")]
        [Category(catCalcoloAssito)]
        public double H_ass
        {
            get { return setVarD("H_ass", component.getTipologiaParameter(getNomeTipologiaCampo(), "assito_h")); }
        }

        /// <summary>
        /// Read-only results written by the assito half of calculate; like the _ts results they
        /// hold the last stored value until calculate runs again.
        /// </summary>
        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Carico")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Carico totale sull'assito")]
        [Category(catCalcoloAssito)]
        public double Q_ass {
            get {
                return getVarD("Q_ass");
            }
        }
        
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Momento sull'assito")]
        [Category(catCalcoloAssito)]
        public double M_ass
        {
            get
            {
                return getVarD("M_ass");
            }
        }
               
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Carico totale sull'assito")]
        [Category(catCalcoloAssito)]
        public double T_ass
        {
            get {
                return getVarD("T_ass");
            }
        }

        
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigma")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Sigma in condizione ultima")]
        [Category(catCalcoloAssito)]
        public double sigma_ass
        {
            get
            {
                return getVarD("sigma_ass");
            }
        }

        
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Tau")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Tau in condizione ultima")]
        [Category(catCalcoloAssito)]
        public double tau_ass
        {
            get
            {
                return getVarD("tau_ass");
            }
        }

        /// <summary>
        /// Same format as Verifica_ts, built from the assito stresses and deflection.
        /// </summary>
        [DisplayName("Verifica")]
        [Description("Verifica sigma<=fmt tau<=fvd")]
        [Category(catCalcoloAssito)]
        public string Verifica_ass
        {
            get { return getVarS("Verifica_ass"); }
        }
        
        //funzioni dell'oggetto
//***** SPECIFICA *****
        public override void setDefault()
        {
            // Base defaults are applied first, then all three materials start as "C27".
            base.setDefault();
            MatTraviPrincipali = "C27";
            MatTraviSecondarie = "C27";
            MatAssito = "C27";
        }

        public override void init()
        {
            base.init();
            
            // One load condition, matching getNumCondizioni, which returns 1.
            Condizione = 1;
            
            // A zero Kcr would make the shear area zero, so it is replaced with 1.
            if (Kcr == 0)
                Kcr = 1;
        }

        //overrides
        public override string objectName()
        { return "SezioneSolaioLegno"; }

        public override string objectListName()
        { return "SezioniSolaiLegno"; }

        public override int csiType()
        { return 579; }
//***** MADRE *****
        public override string[] getHideProperties()
        {
            List<string> propsVoid = new List<string>();
            // Placement, drawing and combination properties are always hidden. Unless Orditura is
            // "doppia", every secondary-beam property (material, strengths, sizes and results) is
            // hidden as well.
            propsVoid.AddRange(new string[]
            { 
            "Piano","X", "Y", "X2", "Y2", "rotZ","VisualizzaArea","Elementi",
            "SbalzoSx","SbalzoDx",
            "MaxCombinazioni","MaxCondizioni", "Combinazione","NomeCombinazione","Condizione" 
            });
            //Orditura
            if (!Orditura.Equals(_ListofTipoOrditura[1])) //doppia
                propsVoid.AddRange(new string[]
                {
                        "MatTraviSecondarie", "fmk_ts", "fvk_ts", "rom_ts", "B_ts", "H_ts", "I_ts", "Q_ts", "M_ts", "T_ts", "sigma_ts", "tau_ts", "Verifica_ts"
                });
            return propsVoid.ToArray();
        }

        public override void copyFrom(csiObject csiObj)
        {
            // The base copy runs first; the cast then throws InvalidCastException if csiObj is not
            // a csiSezioneSolaioLegno.
            base.copyFrom(csiObj);
            csiSezioneSolaioLegno newobj = (csiSezioneSolaioLegno)csiObj;
            TipoLegno = newobj.TipoLegno;
            // Orditura has no setter, so the derived string is written straight into the variable
            // store.
            setVar("Orditura", newobj.Orditura);
            ClasseServizio = newobj.ClasseServizio;
            DurataCarico = newobj.DurataCarico;
            VerResFuoco = newobj.VerResFuoco;

            // Only the material names are copied; the strengths and sizes are recomputed by their
            // getters on the next read.
            MatTraviPrincipali = newobj.MatTraviPrincipali;
            MatTraviSecondarie = newobj.MatTraviSecondarie;
            MatAssito = newobj.MatAssito;
        }

        public override csiTypes getPrintOptions()
        {
            return (csiTypes.ot_OpzioniStampaSolaio);
        }

        public override csiTypes getProjectOptions()
        {
            return (csiTypes.ot_ProgettoSolaioLegno);
        }

//***** SPECIFICA *****
        public override object getViewOptionObject(IEdsView view)
        {
            return null;
        }
//***** MADRE *****
        public override csiCheck getCheck(checkMode mode)
        {
            // Every check mode reports success for this object.
            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            // The tooltip is "Sez." followed by the section name, for example "Sez.S1".
            return "Sez." + Nome;
        }

//***** SPECIFICA *****
        public override bool isAlternativeNew() { return true; }

        /// <summary>
        /// Static import strings shared by every instance, set by setImportProperty and read by
        /// add. Lengths carry their own units, and makeAssito uses the form "interasse x spessore".
        /// </summary>
        static string makeLuce="300cm";
        static string makeTraviP = "14cm x 20cm / 60cm";
        static string makeTraviS = "";
        static string makeAssito = "30cm x 3cm";

        public override string find(Object sender, string varname, string value)
        {
            if (varname.Equals("MatTraviPrincipali"))
            {
                // Opens a list editor on the "tipologie" archive filtered to Categoria =
                // 'Legnami'; a cancelled pick gives null and the method returns "".
                csiTipo pMatTipo = (csiTipo)csiActionCommand.SelectByListEditor(component.getArchivio("tipologie"), this, "Seleziona da lista", 262, "Categoria = 'Legnami'", false);
                if (!object.Equals(pMatTipo, null))
                {
                    double t;
                    // The three getters are read only for their side effect: each stores its value
                    // under its own key through setVarD.
                    t = fmk_tp;
                    t = fvk_tp;
                    t = rom_tp;
                    return pMatTipo.Nome;
                }
                else
                    return "";
            }
            else if (varname.Equals("MatTraviSecondarie"))
            {
                csiTipo pMatTipo = (csiTipo)csiActionCommand.SelectByListEditor(component.getArchivio("tipologie"), this, "Seleziona da lista", 262, "Categoria = 'Legnami'", false);
                if (!object.Equals(pMatTipo, null))
                {
                    double t;
                    t = fmk_ts;
                    t = fvk_ts;
                    t = rom_ts;
                    return pMatTipo.Nome;
                }
                else
                    return "";
            }
            else if (varname.Equals("MatAssito"))
            {
                csiTipo pMatTipo = (csiTipo)csiActionCommand.SelectByListEditor(component.getArchivio("tipologie"), this, "Seleziona da lista", 262, "Categoria = 'Legnami'", false);
                if (!object.Equals(pMatTipo, null))
                {
                    double t;
                    t = fmk_ass;
                    t = fvk_ass;
                    t = rom_ass;
                    return pMatTipo.Nome;
                }
                else
                    return "";
            }
            
            // Any other variable keeps the value it came in with.
            return value;
        }

//***** SPECIFICA *****
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        /// <summary>
        /// The keys "luce", "travi principali", "travi secondarie" and "assito" go to the static
        /// make* strings. Any other key is written with setVar, and an exception from that write is
        /// swallowed, so a bad key or value leaves no trace.
        /// </summary>
        public override void setImportProperty(string key, string value)
        {
            if (key.Equals("luce"))
                makeLuce = value;
            else if (key.Equals("travi principali"))
                makeTraviP = value;
            else if (key.Equals("travi secondarie"))
                makeTraviS = value;
            else if(key.Equals("assito"))
                makeAssito = value;
            else
            try
            {
                setVar(key,value);
            }
            catch
            {}
        }

        public override bool add(csiObject obj)
        {
            // Defaults stay in force when a make* string is empty; a string that fails to parse
            // makes add return false before anything is created.
            double luce = 300, larghezza_ass = 14, altezza_tp=20, interasse_tp=60, larghezza_ts=0, altezza_ts=0, interasse_ts=50, spessore_ass=3, interasse_ass=30;
            try
            {
                if (!makeLuce.Equals(""))
                    luce = ExtConvert.ToDoubleUL(makeLuce, uSdM_L.cm);
                if (!makeAssito.Equals(""))
                {
                    // "30cm x 3cm" splits on 'x' into "30cm " and " 3cm", giving interasse_ass =
                    // 30 and spessore_ass = 3 in cm; any other number of parts leaves the
                    // defaults.
                    String[] param = makeAssito.Split(new char[] { 'x' });
                    if (param != null && param.Length == 2)
                    {
                        interasse_ass = ExtConvert.ToDoubleUL(param[0], uSdM_L.cm);
                        spessore_ass = ExtConvert.ToDoubleUL(param[1], uSdM_L.cm);
                    }
                }
            }
            catch
            { return false; }

            // SBALZO_SLC is how far the section line reaches past each wall and also its y
            // position; l is the wall length and depth of the campo, both in cm.
            double SBALZO_SLC = 50;
            double l = 100;
            csiPiano piano;
            //PIANO 0
            piano = (csiPiano)component.getObject(400, 1);
            // Without a plan object from getObject(400, 1), nothing is created and add returns
            // false.
            if (piano != null)
            {
                // The first wall runs along x = 0; its thickness w1 comes from its tipologia's 3D
                // shape in cm and sets where the campo starts.
                csiMuro m1 = csiMuro.add(component, piano.Nome, new point3D(0, 0, 0), new point3D(0, l, 0), false);
                m1.Tipologia = "STR12-40";
                double w1 = m1.getTipologia().Forma3D.getLarghezza(uSdM_L.cm);
                csiCampoSolaioLegno campo = csiCampoSolaioLegno.add(component);
                // The campo rectangle starts at x = w1 and is luce wide and l deep.
                csiRappresentazioneArea.createRectangle(campo, w1, 0, luce, l);
                // A fresh tipologia gets the next free name with prefix "T", is tied to the campo
                // through Elemento, and is assigned to the campo.
                csiTipologia tipo = new csiTipologia(component);
                tipo.Nome = component.getNextName(tipo.csiType(), "T");
                tipo.Elemento = campo.objectName();
                component.addNewObject(tipo);
                campo.Tipologia = tipo.Nome;

                // Second wall position: with w1 = 40 and luce = 300, the wall runs along x = 40 +
                // 20 + 300 = 360.
                csiMuro m2 = csiMuro.add(component, piano.Nome, new point3D(w1 + w1 / 2 + luce, 0, 0), new point3D(w1 + w1 / 2 + luce, l, 0), false);
                m2.Tipologia = component.getTipologia("STR12-40", true).Nome;

                // The section line crosses both walls: with w1 = 40 and luce = 300 it runs from x
                // = -90 to x = 410 at y = 50.
                csiSezioneSolaioLegno sezione = csiSezioneSolaioLegno.add(component, new point3D(-SBALZO_SLC - w1, SBALZO_SLC, 0), new point3D(w1 + w1 / 2 + luce + SBALZO_SLC, SBALZO_SLC, 0));
                sezione.Piano = piano.Nome;
                // Order wall;campo;wall with "type.ID" entries; getCampo and getNomeTipologiaCampo
                // rely on exactly three elements with the campo in the middle.
                String element = m1.csiType() + "." + m1.ID + ";" + campo.csiType() + "." + campo.ID + ";" + m2.csiType() + "." + m2.ID;
                sezione.setElements(element);
                sezione.bAuto = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Extends the base command list. Each new command's number is list.Count + 1 at insertion,
        /// so numbering continues after the base entries. Titles are the dictionary keys, and
        /// Dictionary.Add throws ArgumentException on a repeated title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (list == null) list = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;
            //resistenza al fuoco
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = list.Count + 1;
            cmd.bDataEditView = true;
            cmd.icon = 1125;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Resistenza al fuoco";
            list.Add(cmd.title, cmd);
            //slu
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = list.Count + 1;
            cmd.bCADView = true;
            cmd.icon = 1175;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "SLU";
            list.Add(cmd.title, cmd);
            //sle
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = list.Count + 1;
            cmd.bCADView = true;
            cmd.icon = 1174;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "SLE";
            list.Add(cmd.title, cmd);
            //fuoco
            if (VerResFuoco)
            {
                // FUOCO is offered only while VerResFuoco is true; its command number still
                // follows the count of entries already in the list.
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = list.Count + 1;
                cmd.bCADView = true;
                cmd.icon = 1252;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "FUOCO";
                list.Add(cmd.title, cmd);
            }
            return list;
        }


        public override List<string> getViewMode(int drawmode)
        {
            // Only drawmode 2 has view modes; every other mode returns null.
            if (drawmode != 2) return null;
            List<string> vm = new List<string>();
            vm.Add("Schema");
            vm.Add("Sezione");
            vm.Add("Diagrammi");
            return vm;
        }

        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Turns the action number back into a command title using the same list getCommands
            // builds, so the branches below match on titles.
            String key = component.getCommandKey(getCommands(), action);
            // "Verifica" runs calculate through ExecuteProcess; any exception is shown as a
            // message and the action still counts as handled.
            if (key.Equals("Verifica"))
            {
                try
                {
                    csiActionCommand.ExecuteProcess(component, this, "Verifica", calculate);
                }
                catch (Exception ex)
                {
                    csiActionCommand.ShowMessage(component, this, ex.Message);
                }
                return true;
            }
            else if (key.Equals("SLU"))
            {
                // Results belong to the section named in the project's Schema variable. If another
                // name is there and this is the only object of its type, Schema is taken over;
                // otherwise the user is told to calculate first.
                if (!progetto.getVarS("Schema").Equals(Nome))
                {
                    if (component.getDataCount(csiType()) == 1)
                        progetto.setVar("Schema", Nome);
                    else
                    {
                        csiActionCommand.ShowMessage(component, this, "Calcolare lo schema prima di visualizzare i risultati");
                        return true;
                    }
                }
                
                // SLU result objects for this section are rebuilt before the view of type 636
                // opens, and the section is made current so that view can find it.
                getRisultatiSLU();
                component.setCurrentObject(csiType(), index);
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.bHideParentCombo = true;
                cmd.ot_type = 636;
                cmd.title = "Verifiche di resistenza SLU";
                component.handleCommand(cmd);
                return true;
            }
            else if (key.Equals("SLE"))
            {
                if (!progetto.getVarS("Schema").Equals(Nome))
                {
                    if (component.getDataCount(csiType()) == 1)
                        progetto.setVar("Schema", Nome);
                    else
                    {
                        csiActionCommand.ShowMessage(component, this, "Calcolare lo schema prima di visualizzare i risultati");
                        return true;
                    }
                }
                
                // Same flow as SLU, but rebuilds SLE results and opens the view of type 635.
                getRisultatiSLE();
                component.setCurrentObject(csiType(), index);
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.bHideParentCombo = true;
                cmd.ot_type = 635;
                cmd.title = "Verifiche di resistenza SLE";
                component.handleCommand(cmd);
                return true;
            }
            else if (key.Equals("FUOCO"))
            {
                // Unlike SLU and SLE, FUOCO never takes over Schema by itself; it needs a prior
                // calculate on this section.
                if (!progetto.getVarS("Schema").Equals(Nome))
                {
                    csiActionCommand.ShowMessage(component, this, "Calcolare lo schema prima di visualizzare i risultati");
                    return true;
                }
                
                getRisultatiFUOCO();
                component.setCurrentObject(csiType(), index);
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.bHideParentCombo = true;
                cmd.ot_type = 593;
                cmd.title = "Verifiche di resistenza FUOCO";
                component.handleCommand(cmd);
                return true;
            }
            else
            {
                // Makes sure a fire object keyed by this ID exists, then opens its editor; this
                // title, like any key not handled above, then also goes on to base.ExecuteAction.
                if (key.Equals("Resistenza al fuoco"))
                {
                    component.checkSingleObj(3246, "ID", ID.ToString());
                    csiActionCommand.ShowDataEdit(component, this, 3246, ID);
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            // Returns a new point with the same coordinates, so the section uses no coordinate
            // transform and callers get an object apart from pt.
            point3D pt2 = new point3D(pt.x, pt.y, pt.z);
            return pt2;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0, the list columns are set to Nome, TipoLegno and Ltot; other
            // commands pass through untouched.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;TipoLegno;Ltot";
            }
            return ac;
        }

        public override List<int> getFilter()
        {
            List<int> filterList = new List<int>();
            // Only objects of type 401 and timber floor campi are offered for selection.
            filterList.Add(401);
            filterList.Add((int)csiTypes.ot_CampoSolaioLegno);
            return filterList;
        }

        public override selviRen.Solaio createSolaio()
        {
            // getRisultatiSLU, getRisultatiSLE and getRisultatiFUOCO cast solaio to SolaioInLegno,
            // which this factory provides.
            return new selviRen.SolaioInLegno(true);
        }

        public override double[] getGammaMatSLU()
        {
            // For example "Lamellare incollato" gives 1.45 and "Compensato" gives 1.4; a TipoLegno
            // outside the list keeps the initial 1.5.
            double[] gammaM = { 1.5 };
            if (TipoLegno.Equals(_ListofTipoLegno[0]))
                //Massiccio
                gammaM[0] = 1.5;
            else if (TipoLegno.Equals(_ListofTipoLegno[1]))
                //Lamellare incollato
                gammaM[0] = 1.45;
            else if (TipoLegno.Equals(_ListofTipoLegno[2]))
                //Pannelli di particelle o fibre
                gammaM[0] = 1.5;
            else if (TipoLegno.Equals(_ListofTipoLegno[3]))
                //Compensato
                gammaM[0] = 1.4;
            return gammaM;
        }

        public override double[] getGammaMatSLE()
        {
            return null;
        }

        public override double getKmod()
        {
            // kmod depends on wood type, service class and load duration; "massiccio" matches only
            // the first service class and "lamellare" only the second, and any combination not
            // matched keeps 0.6. For example "Compensato" with the third service class and the
            // second load duration gives 0.55.
            double kmod = 0.6;
            if (TipoLegno.ToLower().Contains("massiccio") && ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[0]))
            {
                if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[0])) return 0.6;
                if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[1])) return 0.7;
                if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[2])) return 0.8;
                if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[3])) return 0.9;
                if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[4])) return 1.1;
            }
            else if (TipoLegno.ToLower().Contains("lamellare") && ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[1]))
            {
                if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[0])) return 0.6;
                if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[1])) return 0.7;
                if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[2])) return 0.8;
                if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[3])) return 0.9;
                if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[4])) return 1.1;
            }
            else if (TipoLegno.ToLower().Contains("compensato"))
            {
                if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[0]))
                {
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[0])) return 0.6;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[1])) return 0.7;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[2])) return 0.8;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[3])) return 0.9;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[4])) return 1.1;
                }
                else if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[1]))
                {
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[0])) return 0.6;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[1])) return 0.7;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[2])) return 0.8;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[3])) return 0.9;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[4])) return 1.1;
                }
                else if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[2]))
                {
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[0])) return 0.5;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[1])) return 0.55;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[2])) return 0.65;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[3])) return 0.7;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[4])) return 0.9;
                }
            }
            else if (TipoLegno.ToLower().Contains("truciolato"))
            {
                if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[0]))
                {
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[0])) return 0.3;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[1])) return 0.45;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[2])) return 0.65;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[3])) return 0.85;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[4])) return 1.1;
                }
                else if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[1]))
                {
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[0])) return 0.2;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[1])) return 0.3;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[2])) return 0.45;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[3])) return 0.6;
                    if (DurataCarico.Equals(selviRen.NTC08._ListofDurataCarico[4])) return 0.8;
                }
            }
            return kmod;
        }

        public double getKdef()
        {
            // "massiccio" and "lamellare" share one row: 0.6, 0.8 or 2.0 for service classes 1 to
            // 3; "compensato" gives 0.8, 1.0 or 2.5. Anything else, such as "Pannelli di
            // particelle o fibre", returns 2.25.
            double kdef = 2.25;
            if (TipoLegno.ToLower().Contains("massiccio") || TipoLegno.ToLower().Contains("lamellare"))
            {
                if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[0])) return 0.6;
                if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[1])) return 0.8;
                if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[2])) return 2.0;
            }
            else if (TipoLegno.ToLower().Contains("compensato"))
            {
                if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[0])) return 0.8;
                if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[1])) return 1.0;
                if (ClasseServizio.Equals(selviRen.NTC08._ListofClasseServizio[2])) return 2.5;
            }
            return kdef;
        }

        public override void saveElements(csiObjectInSelection[] list)
        {
            //controllo se pannelli sono validi
            List<csiObjectInSelection> goodList=new List<csiObjectInSelection>();
            foreach (csiObjectInSelection oc in list)
            {
                // Each selected element is cast to csiProduct; an element of another type makes
                // the cast throw.
                csiProduct product = (csiProduct)oc.getCsiObject(component);
                //CONTROLLO DI DIREZIONE
                if (!product.checkSection(this))
                {
                    // The first element failing checkSection ends the scan, so it and every
                    // element after it are left out.
                    break;
                }
                double dist = getDist(product);
                // An element at a distance of zero or less from the section is skipped, and the
                // scan moves on.
                if (dist <= 0)
                {
                    continue;
                }
                goodList.Add(oc);
            }
            // Only the accepted elements reach the base class, in their original order.
            base.saveElements(goodList.ToArray());
        }

        public override csiTypes getTipoAppoggio()
        {
            return csiTypes.ot_Muro;
        }

        public override csiTypes getTipoCampo()
        {
            return csiTypes.ot_CampoSolaioLegno;
        }

        public csiCampoSolaioLegno getCampo()
        {
            // Finds the campo only when Elementi has exactly three entries with the campo type in
            // the middle, the layout add and onAlternativeNewObject build; otherwise null.
            if (Elementi != null && Elementi.Length == 3 && Elementi[1].ot_type == (int)getTipoCampo())
                return (csiCampoSolaioLegno)component.getObject((int)csiTypes.ot_CampoSolaioLegno, "ID", Elementi[1].objID.ToString());
            return null;
        }

        public string getNomeTipologiaCampo()
        {
            // Feeds the B/H/I getters. It returns "" when there is no campo in the middle slot or
            // the campo has no Tipologia set.
            if (Elementi != null && Elementi.Length == 3 && Elementi[1].ot_type == (int)getTipoCampo())
            {
                csiCampoSolaioLegno campo = (csiCampoSolaioLegno)component.getObject((int)csiTypes.ot_CampoSolaioLegno, "ID", Elementi[1].objID.ToString());
                if (campo != null && campo.Tipologia!=null) return campo.getTipologia().Nome;
            }
            return "";
        }

        public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
        {
            return null;
        }

        public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif)
        {
            return null;
        }

        public static csiSezioneSolaioLegno add(csiComponent component, point3D pt, point3D pt2)
        {
            // Uses the constructor that skips init, then follows the same order as the tratti and
            // result objects below: data row, defaults, coordinates, then registration with the
            // component.
            csiSezioneSolaioLegno sezione = new csiSezioneSolaioLegno(component);
            sezione.createDataRow();
            sezione.setDefault();
            sezione.X = pt.x;
            sezione.Y = pt.y;
            sezione.X2 = pt2.x;
            sezione.Y2 = pt2.y;
            component.addNewObject(sezione);
            return sezione;
        }

        public override void moveLocation(csiDrawMode mode, double X1, double Y1, double X2, double Y2)
        {
            // Incoming coordinates are absolute, so the reference offset is subtracted: with rif.x
            // = 100, X1 = 250 gives X = 150. The writes are bracketed by syncronize(false) and
            // syncronize(true).
            csiRifInfo rif = getRif();
            syncronize(false);
            X = X1 - rif.x;
            Y = Y1 - rif.y;
            this.X2 = X2 - rif.x;
            this.Y2 = Y2 - rif.y;
            syncronize(true);
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // Both ends shift by the same delta, so length and direction of the section line are
            // kept.
            syncronize(false);
            X += dx;
            Y += dy;
            X2 += dx;
            Y2 += dy;
            syncronize(true);
        }

        public override bool isCalcolato()
        {
            return true;
        }

        public override int getNumCondizioni()
        {
            return 1;
        }

        public void setParametriDiCalcolo()
        {
            component.addMessage("#PARAMETRI DI CALCOLO: ");
            component.addMessage("Opzioni progetto: ");
            component.addMessage("Tipo solaio: " + progetto.getVarS("TipoSolaio"));
            component.addMessage("Normativa: " + progetto.getVarS("Normativa"));
            // A Normativa starting with "NTC", such as "NTC08", sets Metodo 1 on the solaio;
            // anything else sets 0.
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
                solaio.Metodo = 1;
            else
                solaio.Metodo = 0;
            component.addMessage("Opzioni materiali: ");
            // "0.##" prints at most two decimals and drops trailing zeros: 1.45 prints as "1.45"
            // and 1.5 as "1.5".
            component.addMessage("Legno: " + TipoLegno + " >> gammaSLU =" + getGammaMatSLU()[0].ToString("0.##"));
            component.addMessage("Opzioni azioni: ");
            // The same three factors go to the solaio and into progetto, so the solver and later
            // readers of the project agree with the qSlu sums below.
            solaio.setCoefficientiAzioniSLU(gammaG1slu, gammaG2slu, gammaQslu);
            component.addMessage("Coeff.azioni SLU: G1=" + gammaG1slu.ToString("0.##"));
            component.addMessage("Coeff.azioni SLU: G2=" + gammaG2slu.ToString("0.##"));
            component.addMessage("Coeff.azioni SLU: Q=" + gammaQslu.ToString("0.##"));
            progetto.setVar("gammaG1", gammaG1slu);
            progetto.setVar("gammaG2", gammaG2slu);
            progetto.setVar("gammaQ", gammaQslu);
        }

        public override bool calculate()
        {
            // Messages are cleared first so the report holds only this run; the header names the
            // section being checked.
            component.clearMessages();
            component.addMessage("******** VERIFICA SCHEMA SOLAIO <" + Nome + "> ********");
            creaSchemaDiCalcolo(Inclinazione, false, false);
            // When no schema can be built, only a message is added and calculate still returns
            // true.
            if (solaio != null)
            {
                setParametriDiCalcolo();
                component.ClearViews(0, 633);
                component.ClearViews(0, 462);
                component.ClearViews(2, 633);
                component.ClearViews(2, 462);
                checkNormativa();
                component.ClearViews(0, 462);
                component.ClearViews(0, 626);
                component.ClearViews(0, 633);
                try
                {
                    // A failing Verifica still saves the solver log beside the active file in the
                    // temp path, records the error and returns false.
                    solaio.Verifica();
                }
                catch (Exception ex)
                {
                    solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
                    component.addError("Errore: " + ex.Message);
                    return false;
                }
                solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
                // Tratti and result bookkeeping are refreshed only after a successful Verifica,
                // then the solver's maximum combination and condition counts are copied.
                generaSezioniDiCalcolo();
                MaxCombinazioni = solaio.getMaxCombinazione();
                MaxCondizioni = solaio.getMaxCondizione();
                try
                {
                    // Marks this section as the project's Schema so the SLU, SLE and FUOCO
                    // commands accept it; a failure here is ignored.
                    progetto.setVar("Schema", Nome);
                }
                catch
                { }
                // Without the middle campo there are no loads or sizes for the checks below, so
                // the run ends with an error.
                csiCampoSolaioLegno campo = getCampo();
                if (campo == null)
                {
                    component.addError("Errore: Nessuna campata");
                    return false;
                }
                component.setCurrentObject((int)csiTypes.ot_CampoSolaioLegno, campo.index);

                component.addMessage("#CARATTERISTICHE GEOMETRICHE");
                component.addMessage("Luce del solaio [m]: " + solaio.getLtot());
                component.addMessage("Inclinazione del solaio [°]: " + Inclinazione);
                component.addMessage("TRAVI PRINCIPALI");
                component.addMessage("-B=" + campo.TraveB + " cm");
                component.addMessage("-H=" + campo.TraveH + " cm");
                component.addMessage("TAVOLATO");
                component.addMessage("-Spessore=" + campo.AssitoH + " cm");
                component.addMessage("-Larghezza=" + campo.AssitoB + " cm");

                component.addMessage("#ANALISI DEI CARICHI a metro lineare di solaio");
                // Each load line appears only when its value is positive, so a floor with no snow
                // shows no NEVE heading.
                if (campo.G1 > 0)
                {
                    component.addMessage("CARICHI PERMANENTI");
                    component.addMessage("-G1=" + campo.G1 + " kN/mq");
                }
                if (campo.G2 > 0)
                {
                    component.addMessage("CARICHI PERMANENTI NON STRUTTURALI");
                    component.addMessage("-G2=" + campo.G2 + " kN/mq");
                }
                if (campo.Qk > 0)
                {
                    component.addMessage("CARICHI VARIABILI");
                    component.addMessage("-Qk=" + campo.Qk + " kN/mq");
                }
                if (campo.Qneve > 0)
                {
                    component.addMessage("NEVE");
                    component.addMessage("-Qneve=" + campo.Qneve + " kN/mq");
                }
                if (campo.Qvento > 0)
                {
                    component.addMessage("VENTO");
                    component.addMessage("-Qvento=" + campo.Qvento + " kN/mq");
                }

                component.addMessage("#VERIFICHE S.L.U.");
                // SLU results are rebuilt here, and the principal-beam messages need exactly three
                // of them; any other count ends the run with false.
                getRisultatiSLU();
                csiObject[] risultatiSLU = component.getObjects(636);
                if (risultatiSLU == null || risultatiSLU.Length != 3)
                {
                    component.addError("Errore: Nessun risultato o risultati errati SLU");
                    return false;
                }
                // Loads are scaled by the cosine of the slope: Inclinazione = 30 gives about
                // 0.866, so 2 kN/m becomes about 1.73 kN/m.
                double cosInc = Math.Cos(Inclinazione * Math.PI / 180);
                // Entry 0 is read as the shear check and entry 1 as the midspan bending check;
                // entry 2 is not read here.
                csiSezioneVerificaSolaioLegnoSLU verTaglio = (csiSezioneVerificaSolaioLegnoSLU)risultatiSLU[0];
                csiSezioneVerificaSolaioLegnoSLU verMezzeria = (csiSezioneVerificaSolaioLegnoSLU)risultatiSLU[1];
                component.addMessage("VERIFICA TRAVI PRINCIPALI");
                component.addMessage("Q=" + verMezzeria.Q + " kN/m (carico a metro x interasse)");
                component.addMessage("Verifica alle tensioni normali in mezzeria");
                component.addMessage("M=" + verMezzeria.M + " kNm");
                component.addMessage("sigma=" + verMezzeria.sigma + " N/mmq");
                component.addMessage("fmd=" + verMezzeria.fmd + " N/mmq");
                // Each check passes when the stress is at most its design strength; equality
                // counts as verified.
                if (verMezzeria.sigma <= verMezzeria.fmd)
                    component.addMessage(">> SEZIONE VERIFICATA");
                else
                    component.addMessage(">> SEZIONE NON VERIFICATA");
                component.addMessage("Verifica a taglio");
                component.addMessage("T=" + verTaglio.T + " kN");
                component.addMessage("tau=" + verTaglio.tau + " N/mmq");
                if (verTaglio.tau <= verTaglio.fvd)
                    component.addMessage(">> SEZIONE VERIFICATA");
                else
                    component.addMessage(">> SEZIONE NON VERIFICATA");
                if (Orditura.Equals(_ListofTipoOrditura[1]))
                {
                    component.addMessage("VERIFICA TRAVI SECONDARIE");
                    component.addMessage("Verifica alle tensioni normali in mezzeria");
                    component.addMessage("Verifica a taglio");
                }
                component.addMessage("VERIFICA TAVOLATO");
                component.addMessage("Verifica alle tensioni normali in mezzeria");
                component.addMessage("Verifica a taglio");
                component.addMessage("VERIFICA SOVRACCARICHI VERTICALI CONCENTRATI");

                component.addMessage("#VERIFICHE S.L.E.");
                // SLE results are rebuilt too; only a null array stops the run, whatever the
                // count.
                getRisultatiSLE();
                csiObject[] risultatiSLE = component.getObjects(635);
                if (risultatiSLE == null)
                {
                    component.addError("Errore: Nessun risultato SLE");
                    return false;
                }

                // These locals are shared by the secondary-beam block and the assito block, which
                // assigns each of them again before use.
                double larghezza, altezza, luce, inerzia, E0, pesoProprio, permanenti, qSlu, mSlu, tSlu, modulo, areaTaglio, sigma, tau, gammaM, qRara, qQp, kdef, uIst, uDiff, uFin, uMax;
                string esito;
                component.addMessage("VERIFICA TRAVI PRINCIPALI");
                if (Orditura.Equals(_ListofTipoOrditura[1]))
                {
                    component.addMessage("VERIFICA TRAVI SECONDARIE");
                    larghezza = B_ts;
                    altezza = H_ts;
                    // Secondary beams span the principal-beam spacing: I_tp = 60 cm gives luce =
                    // 0.6 m.
                    luce = I_tp / 100;
                    // Rectangular inertia b·h³/12 in cm⁴: 8 x 12 gives 8 * 1728 / 12 = 1152.
                    inerzia = larghezza * Math.Pow(altezza, 3) / 12;
                    E0 = component.getTipologiaParameter(MatTraviSecondarie, "E0mean");
                    // Self-weight per metre from the section area in m² times rom / 100: 0.08 *
                    // 0.12 * 4.2 = 0.0403 for rom = 420.
                    pesoProprio = larghezza / 100 * altezza / 100 * (rom_ts / 100);
                    // permanenti takes the self-weight spread over the span away from campo.G2
                    // before it is multiplied by the tributary width below.
                    permanenti = campo.G2 - pesoProprio / luce;
                    // Factored line load: permanent and variable loads per square metre times the
                    // beam width in metres, each with its factor. For example 1.3 * 0.04 + 1.5 *
                    // 1.0 * 0.08 + 1.5 * 2.0 * 0.08 = 0.412.
                    qSlu = gammaG1slu * pesoProprio + gammaG2slu * permanenti * larghezza / 100 + gammaQslu * campo.Qk * larghezza / 100;
                    qSlu *= cosInc;
                    // Simply supported values: q = 2 kN/m over 0.6 m gives M = 2 * 0.36 / 8 = 0.09
                    // kNm and T = 0.6 kN.
                    mSlu = qSlu * Math.Pow(luce, 2) / 8;
                    tSlu = qSlu * luce / 2;
                    modulo = larghezza * Math.Pow(altezza, 2) / 6;
                    // M in kNm times 10⁶ gives N·mm and the cm³ modulus times 1000 gives mm³: 0.09
                    // kNm on 8 x 12 (W = 192 cm³) gives 90000000 / 192000 ≈ 0.47 N/mm².
                    sigma = mSlu * 1000 * 1000 / (modulo * 1000);
                    areaTaglio = Kcr * larghezza * altezza;
                    // Peak shear stress 1.5·T/A with T in N and A in mm²: T = 0.6 kN on 96 cm²
                    // with Kcr = 1 gives 1800 / 19200 ≈ 0.094 N/mm².
                    tau = 3 * (tSlu * 1000) / (2 * areaTaglio * 100);
                    gammaM = getGammaMatSLU()[0];
                    // Characteristic (rara) and quasi-permanent loads, both without factors and
                    // both scaled by cosInc, feed the instantaneous and the long-term deflection.
                    qRara = pesoProprio + permanenti * larghezza / 100 + campo.Qk * larghezza / 100;
                    qRara *= cosInc;
                    qQp = pesoProprio + permanenti * larghezza / 100 + campo.Qk * larghezza / 100;
                    qQp *= cosInc;
                    kdef = getKdef();
                    // Deflection of a uniformly loaded simple span, 5·q·L⁴/(384·E·I), with L in mm
                    // and the fixed scale factors shown; the final value adds kdef times the
                    // long-term part.
                    uIst = 5 * qRara * Math.Pow(luce * 1000, 4) / (384 * E0 * inerzia * 100000);
                    uDiff = 5 * qQp * Math.Pow(luce * 1000, 4) / (384 * E0 * inerzia * 100000);
                    uFin = uIst + kdef * uDiff;
                    // The deflection limit is span/300 in mm, rounded to two decimals: 0.6 m gives
                    // 2.
                    uMax = Math.Round(luce * 1000 / 300, 2);
                    // Failed checks are appended in the order sigma, tau, deflection; an empty
                    // result becomes "soddisfatta".
                    esito = "";
                    if (sigma > fmk_ts / gammaM) esito = "sigma>fmd";
                    if (tau > fvk_ts / gammaM) esito += " tau>fvd";
                    if (uFin > uMax) esito += " U>Umax(" + uMax + ")";
                    if (esito.Equals("")) esito = "soddisfatta";
                    component.addMessage("Q=" + Math.Round(qSlu, 2) + " kN/m (carico a metro x interasse)");
                    component.addMessage("M=" + Math.Round(mSlu, 2) + " kNm");
                    component.addMessage("T=" + Math.Round(tSlu, 2) + " kN");
                    component.addMessage("Sigma=" + Math.Round(sigma, 2) + " N/mmq");
                    component.addMessage("Tau=" + Math.Round(tau, 2) + " N/mmq");
                    component.addMessage("Umax=" + Math.Round(uFin, 2) + " mm");
                    component.addMessage("VERIFICA >> " + esito);
                    // The results are stored so the read-only _ts properties show them after the
                    // run.
                    setVar("Q_ts", qSlu);
                    setVar("M_ts", mSlu);
                    setVar("T_ts", tSlu);
                    setVar("Sigma_ts", sigma);
                    setVar("Tau_ts", tau);
                    setVar("Verifica_ts", esito);
                }

                component.addMessage("VERIFICA ASSITO");
                larghezza = B_ass;
                altezza = H_ass;
                // The assito spans the principal-beam spacing, or the secondary-beam spacing when
                // Orditura is "doppia".
                luce = I_tp / 100;
                if (Orditura.Equals(_ListofTipoOrditura[1]))
                    luce = I_ts / 100;
                inerzia = larghezza * Math.Pow(altezza, 3) / 12;
                E0 = component.getTipologiaParameter(MatAssito, "E0mean");
                pesoProprio = larghezza / 100 * altezza / 100 * (rom_ass / 100);
                permanenti = campo.G2 - pesoProprio / luce;
                qSlu = gammaG1slu * pesoProprio + gammaG2slu * permanenti * larghezza / 100 + gammaQslu * campo.Qk * larghezza / 100;
                qSlu *= cosInc;
                mSlu = qSlu * Math.Pow(luce, 2) / 8;
                tSlu = qSlu * luce / 2;
                modulo = larghezza * Math.Pow(altezza, 2) / 6;
                sigma = mSlu * 1000 * 1000 / (modulo * 1000);
                areaTaglio = Kcr * larghezza * altezza;
                tau = 3 * (tSlu * 1000) / (2 * areaTaglio * 100);
                gammaM = getGammaMatSLU()[0];
                qRara = pesoProprio + permanenti * larghezza / 100 + campo.Qk * larghezza / 100;
                qRara *= cosInc;
                qQp = pesoProprio + permanenti * larghezza / 100 + campo.Qk * larghezza / 100;
                qQp *= cosInc;
                kdef = getKdef();
                uIst = 5 * qRara * Math.Pow(luce * 1000, 4) / (384 * E0 * inerzia * 100000);
                uDiff = 5 * qQp * Math.Pow(luce * 1000, 4) / (384 * E0 * inerzia * 100000);
                uFin = uIst + kdef * uDiff;
                uMax = Math.Round(luce * 1000 / 300, 2);
                esito = "";
                if (sigma > fmk_ass / gammaM) esito = "sigma>fmd";
                if (tau > fvk_ass / gammaM) esito += " tau>fvd";
                if (uFin > uMax) esito += " U>Umax(" + uMax + ")";
                if (esito.Equals("")) esito = "soddisfatta";
                component.addMessage("Q=" + Math.Round(qSlu, 2) + " kN/m (carico a metro x interasse)");
                component.addMessage("M=" + Math.Round(mSlu, 2) + " kNm");
                component.addMessage("T=" + Math.Round(tSlu, 2) + " kN");
                component.addMessage("Sigma=" + Math.Round(sigma, 2) + " N/mmq");
                component.addMessage("Tau=" + Math.Round(tau, 2) + " N/mmq");
                component.addMessage("Umax=" + Math.Round(uFin, 2) + " cm");
                component.addMessage("VERIFICA >> " + esito);
                setVar("Q_ass", qSlu);
                setVar("M_ass", mSlu);
                setVar("T_ass", tSlu);
                setVar("Sigma_ass", sigma);
                setVar("Tau_ass", tau);
                setVar("Verifica_ass", esito);

                // Charring values come from the fire object with this section's ID; when none
                // exists only the heading is written.
                if (VerResFuoco)
                {
                    component.addMessage("#VERIFICA INCENDIO");
                    csiResistenzaFuocoSolaioLegno fuoco = (csiResistenzaFuocoSolaioLegno)component.getObject(3246, "ID", ID.ToString());
                    if (fuoco != null)
                    {
                        component.addMessage("Spessore di carbonizzazione dchar=" + Math.Round(fuoco.dchar, 2) + " mm");
                        component.addMessage("Profondità di carbonizzazione def=" + Math.Round(fuoco.def, 2) + " mm");
                    }
                }
                component.addMessage("Calcolo effettuato con successo");
            }
            else
                component.addMessage("Impossibile creare lo schema");
            return true;
        }

        public void generaSezioniDiCalcolo()
        {
            // Clears result objects of type 636 before the tratti are rebuilt from the current
            // solaio.
            component.clearData(636);
            generaTratti();
        }

        public override void generaTratti()
        {
            // Earlier tratti for this section are cleared first (the clear is keyed on Sezione =
            // Nome), so a rerun does not duplicate them.
            component.clearData(462, "Sezione", Nome);
            string link;
            csiObject appoggio;
            // Spans are numbered from 1 to getNumLuci, and the solaio link, load and force lookups
            // all take the same 1-based index.
            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                csiTrattoSezioneSolaio tratto = new csiTrattoSezioneSolaio(component);
                csiCampoSolaio campo = (csiCampoSolaio)csiObjectLink.getCsiObject(component, solaio.getLinkLuce(i));
                tratto.createDataRow();
                tratto.setDefault();
                tratto.Sezione = Nome;
                tratto.setVar("CampoSolaio", csiObjectLink.getCsiObject(component, solaio.getLinkLuce(i)).getName());
                // With a left cantilever and three spans, span 1 is "Sbalzo a sinistra" with only
                // Appoggio2 = support 1, span 2 is "Campata 1" on supports 1 and 2, and span 3 is
                // "Sbalzo a destra" from support 2 or "Campata 2" on supports 2 and 3. The i == 1
                // branch takes precedence, so a single span never reaches the right-cantilever
                // case.
                if (i == 1)
                {
                    if (solaio.bSbalzoSx)
                    {
                        tratto.Nome = "Sbalzo a sinistra";
                        tratto.setVar("Appoggio1", "");
                        link = solaio.getLinkAppoggio(1);
                        appoggio = csiObjectLink.getCsiObject(component, link);
                        if (appoggio != null) tratto.setVar("Appoggio2", appoggio.getVarS("Nome"));
                    }
                    else
                    {
                        tratto.Nome = "Campata 1";
                        link = solaio.getLinkAppoggio(1);
                        appoggio = csiObjectLink.getCsiObject(component, link);
                        if (appoggio != null) tratto.setVar("Appoggio1", appoggio.getVarS("Nome"));
                        link = solaio.getLinkAppoggio(2);
                        appoggio = csiObjectLink.getCsiObject(component, link);
                        if (appoggio != null) tratto.setVar("Appoggio2", appoggio.getVarS("Nome"));
                    }
                }
                else if (i == solaio.getNumLuci())
                {
                    if (solaio.bSbalzoDx)
                    {
                        // A left cantilever adds a span without adding a support, so the support
                        // index lags one behind the span index.
                        int indiceAppoggio = i;
                        if (solaio.bSbalzoSx) indiceAppoggio = i - 1;
                        tratto.Nome = "Sbalzo a destra";
                        tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(indiceAppoggio)).getVarS("Nome"));
                        tratto.setVar("Appoggio2", "");
                    }
                    else if (solaio.bSbalzoSx)
                    {
                        tratto.Nome = "Campata " + (i - 1).ToString();
                        tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
                        tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                    }
                    else
                    {
                        tratto.Nome = "Campata " + i.ToString();
                        tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                        tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));
                    }
                }
                else if (solaio.bSbalzoSx)
                {
                    tratto.Nome = "Campata " + (i - 1).ToString();
                    tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
                    tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                }
                else
                {
                    tratto.Nome = "Campata " + i.ToString();
                    tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                    tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));
                }
                // Geometry comes from the solaio for span i, loads are copied from the campo
                // linked to that span, and the solver forces are divided by 100 before being
                // stored on the tratto.
                tratto.Luce = solaio.getLuceTratto(i);
                tratto.H = solaio.getHTratto(i);
                tratto.Lt = solaio.getLtTratto(i);
                tratto.It = solaio.getItTratto(i);
                tratto.setVar("G1", campo.G1);
                tratto.setVar("G2", campo.G2);
                tratto.setVar("Qk", campo.Qk);
                tratto.setVar("TipoQk", campo.TipoQk);
                tratto.setVar("Qneve", campo.Qneve);
                tratto.setVar("Qvento", campo.Qvento);
                tratto.Q = solaio.getQ(i) / 100;
                tratto.M1 = solaio.getM1(i) / 100;
                tratto.M2 = solaio.getM2(i) / 100;
                tratto.T1 = solaio.getT1(i) / 100;
                tratto.T2 = solaio.getT2(i) / 100;
                tratto.M12 = solaio.getM12(i) / 100;
                component.addNewObject(tratto);
            }
        }

        public override void checkNormativa()
        {
        }

        public void getRisultatiSLU()
        {
            if (solaio == null) return;
            // Same Schema rule as the SLU command: take the Schema over only when this is the sole
            // section of its type, otherwise ask the user and stop.
            if (!progetto.getVarS("Schema").Equals(Nome))
            {
                if (component.getDataCount(csiType()) == 1)
                    progetto.setVar("Schema", Nome);
                else
                {
                    csiActionCommand.ShowMessage(component, this, "Impostare lo schema prima di visualizzare i risultati");
                    return;
                }
            }
            // Output units are fixed before reading, so every fill receives values in m, cm²,
            // kN/m², kN and kNm.
            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            solaio.setCombinazione(4);
            solaio.setCondizione(1);
            // Only this section's previous SLU objects are cleared before the new ones are added.
            component.clearData(636, "Sezione", Nome);
            for (int luce = 1; luce <= solaio.getNumLuci(); luce++)
            {
                // Each span supplies the positions where checks are reported; one result object is
                // created per position, and a span with null gets none.
                double[] progressive = solaio.getProgVerificheSLU(luce);
                if (progressive != null)
                {
                    for (int k = 0; k < progressive.Length; k++)
                    {
                        csiSezioneVerificaSolaioLegnoSLU verifica = new csiSezioneVerificaSolaioLegnoSLU(component);
                        verifica.createDataRow();
                        verifica.setDefault();
                        verifica.setVar("Sezione", Nome);
                        verifica.fill((selviRen.SolaioInLegno)solaio, luce, progressive[k]);
                        component.addNewObject(verifica);
                    }
                }
            }
        }

        public void getRisultatiSLE()
        {
            if (solaio == null) return;
            if (!progetto.getVarS("Schema").Equals(Nome))
            {
                if (component.getDataCount(csiType()) == 1)
                    progetto.setVar("Schema", Nome);
                else
                {
                    csiActionCommand.ShowMessage(component, this, "Impostare lo schema prima di visualizzare i risultati");
                    return;
                }
            }
            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            // The same flow for SLE: units and condition are set, this section's old SLE objects
            // are cleared, then one object per reported position is filled.
            solaio.setCondizione(1);
            component.clearData(635, "Sezione", Nome);
            for (int luce = 1; luce <= solaio.getNumLuci(); luce++)
            {
                double[] progressive = solaio.getProgVerificheSLE(luce);
                for (int k = 0; k < progressive.Length; k++)
                {
                    csiSezioneVerificaSolaioLegnoSLE verifica = new csiSezioneVerificaSolaioLegnoSLE(component);
                    verifica.createDataRow();
                    verifica.setDefault();
                    verifica.Sezione = Nome;
                    verifica.fill((selviRen.SolaioInLegno)solaio, luce, progressive[k]);
                    component.addNewObject(verifica);
                }
            }
        }

        public void getRisultatiFUOCO()
        {
            if (solaio == null) return;
            // Here a wrong Schema throws instead of asking; the FUOCO command checks Schema before
            // calling, so it does not reach this throw.
            if (!progetto.getVarS("Schema").Equals(Nome))
                throw new Exception("Calcolare lo schema prima di visualizzare i risultati");
            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            solaio.setCombinazione(4);
            solaio.setCondizione(1);
            component.clearData(593, "Sezione", Nome);
            for (int luce = 1; luce <= solaio.getNumLuci(); luce++)
            {
                double[] progressive = solaio.getProgVerificheFUOCO(luce);
                if (progressive != null)
                {
                    for (int k = 0; k < progressive.Length; k++)
                    {
                        csiSezioneVerificaSolaioLegnoFUOCO verifica = new csiSezioneVerificaSolaioLegnoFUOCO(component);
                        verifica.createDataRow();
                        verifica.setDefault();
                        verifica.setVar("Sezione", Nome);
                        // Charring depth def in mm is turned into cm section reductions: def = 20
                        // mm takes 4 cm off the width and 2 cm off the height, or 4 cm when Pos is
                        // "4 lati". Without a fire object both reductions stay 0.
                        double riduzioneB = 0, riduzioneH = 0;
                        csiResistenzaFuocoSolaioLegno fuoco = (csiResistenzaFuocoSolaioLegno)component.getObject(3246, "ID", ID.ToString());
                        if (fuoco != null)
                        {
                            riduzioneB = 2 * fuoco.def / 10;
                            riduzioneH = fuoco.def / 10;
                            if (fuoco.Pos.Equals("4 lati"))
                                riduzioneH += fuoco.def / 10;
                        }
                        verifica.fill((selviRen.SolaioInLegno)solaio, luce, progressive[k], riduzioneB, riduzioneH);
                        component.addNewObject(verifica);
                    }
                }
            }
        }

        public override string[] getPosizioni()
        {
            // No positions are listed for this section; the array is empty.
            List<string> posizioni = new List<string>();
            return posizioni.ToArray();
        }

        public void makeResults(csiPrintDocument print)
        {
            csiObject opt = component.getObject((int)getPrintOptions(), 1);
            // Nothing happens when no print-options object of the getPrintOptions type exists.
            if (opt == null) return;
            csiPrintDocument.Document doc = null;
            Boolean[] typeByCOmb = { true, true, true, true, true };
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                typeByCOmb[0] = opt.getVarB("CondizioniQP");
                typeByCOmb[1] = opt.getVarB("CondizioniF");
                typeByCOmb[2] = opt.getVarB("CondizioniR");
                typeByCOmb[3] = opt.getVarB("CondizioniU");
                typeByCOmb[4] = opt.getVarB("CondizioniUS");
            }
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                typeByCOmb[0] = opt.getVarB("InviluppiQP");
                typeByCOmb[1] = opt.getVarB("InviluppiF");
                typeByCOmb[2] = opt.getVarB("InviluppiR");
                typeByCOmb[3] = opt.getVarB("InviluppiU");
                typeByCOmb[4] = opt.getVarB("InviluppiUS");
            }
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                typeByCOmb[0] = opt.getVarB("VerificheQP");
                typeByCOmb[1] = opt.getVarB("VerificheF");
                typeByCOmb[2] = opt.getVarB("VerificheR");
                typeByCOmb[3] = opt.getVarB("VerificheU");
                typeByCOmb[4] = opt.getVarB("VerificheUS");
            }
        }

        public override void onAlternativeNewObject()
        {
            // A single span is asked for, so the arrays hold one entry.
            int count = 1;
            double[] luce = new double[count];
            for (int i = 1; i <= count; i++)
            {
                // The span is asked for in metres with default "3"; an empty answer aborts before
                // anything is created.
                String inputs = csiActionCommand.getInputNumber(component, this, "Luce[m]", "[0.5;6]", "3", 200);
                if (inputs.Equals("")) return;
                luce[i-1] = Convert.ToDouble(inputs)*100;
            }

            // Both a floor tipologia and a wall tipologia must be chosen; a null pick on either
            // aborts with nothing created.
            csiTipologia camrp = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Selezionare tipologia di solaio", 208, "Categoria = 'Modelli.strutture.solai.legno'", false, component.getCmpArchivio("tipologie"),false);
            if (camrp == null || camrp.Equals("(non assegnato)")) return;
            csiTipologia mrp = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Selezionare tipologia di muro", 208, "Categoria = 'Modelli.strutture.murature'", false, component.getCmpArchivio("tipologie"), false);
            if (mrp == null || mrp.Equals("(non assegnato)")) return;

            //PIANO 0
            if (count == 1)
            {
                // Same layout as add, but the walls take the chosen wall tipologia and the campo
                // the chosen floor tipologia, and no new tipologia is made.
                double SBALZO_SLC = 50;
                double l = 100;
                csiPiano piano = (csiPiano)component.getObject(400, 1);
                if (piano != null)
                {
                    csiMuro m1 = csiMuro.add(component, piano.Nome, new point3D(0, 0, 0), new point3D(0, l, 0), false);
                    m1.Tipologia = mrp.Nome;
                    double w1 = m1.getTipologia().Forma3D.getLarghezza(uSdM_L.cm);
                    csiCampoSolaioLegno campo = csiCampoSolaioLegno.add(component);
                    csiRappresentazioneArea.createRectangle(campo, w1, 0, luce[0], l);
                    campo.Tipologia = camrp.Nome;

                    csiMuro m2 = csiMuro.add(component, piano.Nome, new point3D(w1 + w1 / 2 + luce[0], 0, 0), new point3D(w1 + w1 / 2 + luce[0], l, 0), false);
                    m2.Tipologia = mrp.Nome;

                    csiSezioneSolaioLegno sezione = csiSezioneSolaioLegno.add(component, new point3D(-SBALZO_SLC - w1, SBALZO_SLC, 0), new point3D(w1 + w1 / 2 + luce[0] + SBALZO_SLC, SBALZO_SLC, 0));
                    sezione.Piano = piano.Nome;
                    // Same wall;campo;wall element order as add, so getCampo finds the campo in
                    // the middle slot.
                    String element = m1.csiType() + "." + m1.ID + ";" + campo.csiType() + "." + campo.ID + ";" + m2.csiType() + "." + m2.ID;
                    sezione.setElements(element);
                    sezione.bAuto = true;
                }
            }
            else if (count == 2)
            {
            }
        }
    }
}
