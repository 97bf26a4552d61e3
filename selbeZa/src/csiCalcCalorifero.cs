/*
 * Sizes a sectional radiator. From the room's heat demand, the temperatures and the per-section
 * rating, it finds one section's output, the number of sections, the total output and length, and
 * whether the demand is met. Section data can come from a catalogue type picked through find,
 * which calls loadParametriTipologia. calc fills Qamb and Ta by resolving expressions through
 * csiParser. recalc reads the inputs, including DT derived through Tm, and writes named variables
 * that the read-only properties read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCalcCalorifero : csiCalcObject
    {
        #region METODI DI CLASSE
        public const string catAmbiente = "B) Ambiente";
        public const string catRadiatore = "C) Calorifero";
        public const string catProgetto = "D) Progetto";
        public const string catCalcolo = "E) Calcolo";
        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so zero inputs keep their
        /// zero.
        /// </summary>
        public csiCalcCalorifero(csiComponent component) : base(component, 0) { }
        public csiCalcCalorifero(csiComponent component,int index)
            : base(component,index)
        {
            init();
        }
        public csiCalcCalorifero(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// A default is written only where the stored value is zero, so values already set survive.
        /// The defaults for Te and Tr lie inside their ranges.
        /// </summary>
        public override void init()
        {
            if (Ta == 0) Ta = 20;
            if (Te == 0) Te = 70;
            if (Tr == 0) Tr = 60;
        }
        public override string objectName()
        {
            return "CalcCalorifero";
        }
        public override int csiType()
        {
            return 3287;
        }
        public override int getIcon(int mode)
        {
            return 1130;
        }
        /// <summary>
        /// Q, Qe and Elementi are cleared first, so a run that stops because Qe is zero leaves
        /// zeros rather than earlier results; Lt and Verifica are not cleared. Example: Te 70 and
        /// Tr 60 give Tm 65, and Ta 20 gives DT 45. With Q50 = 150 and n = 1.3, Qe = 150 * 0.9^1.3
        /// ≈ 130.8. For Qamb = 1000, 1000 / 130.8 ≈ 7.65 truncates to 7, and adding one gives 8
        /// sections. Q = round(1046.4) = 1046 and Lt = 8 * B.
        /// </summary>
        public override bool recalc(string name)
        {
            setVar("Q", 0);
            setVar("Qe", 0);
            setVar("Elementi", 0);

            double Qe = Q50 * Math.Pow(DT / 50, n);
            if (Qe == 0) return false;
            // Truncating and adding one always lands above the quotient, so an exact fit such as
            // 1000 / 125 = 8 still gives 9 sections.
            double E = Math.Truncate(Qamb / Qe)+1;
            // Qe and Q are stored rounded to whole units, but Q is computed from the unrounded Qe.
            setVar("Qe", Math.Round(Qe,0));
            setVar("Elementi", E);
            setVar("Q", Math.Round(Qe * E, 0));
            setVarD("Lt", B * E);
            string verifica = "Soddisfatta";
            // Q is read back through the property, so the check compares the stored, rounded total
            // with Qamb. The message shows both without decimals.
            if (Q<Qamb) verifica="Potenza insufficiente "+Q.ToString("0")+"<"+Qamb.ToString("0");
            setVarS("Verifica", verifica);
            return true;
        }
        /// <summary>
        /// Qamb and Ta, the two properties with the calculation editor, get their values by
        /// resolving the named expressions through csiParser against the component. Any other name
        /// returns value unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qamb")) return csiParser.resolveD(component,"CalcCarichiTermici.Qti");
            else if (varname.Equals("Ta")) return csiParser.resolveD(component, "CalcCarichiTermici.Ti");
            else return value;
        }
        /// <summary>
        /// For Tipologia, it opens a list selector filtered to the caloriferi category. A pick
        /// stores the name, copies its parameters through loadParametriTipologia and returns the
        /// name; cancelling returns an empty string. Any other name returns value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tipologia"))
            {
                csiTipologia x = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista Tipologie", 208, "Categoria Like 'Materiali.caloriferi'", true, component, false);
                if (x != null)
                {
                    Tipologia = x.Nome;
                    loadParametriTipologia();
                    return x.Nome;
                }
                else return "";
            }
            else return value;
        }
        /// <summary>
        /// Returns an empty array, so this override hides no property.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            return list.ToArray();
        }

        /// <summary>
        /// Does nothing when Tipologia is empty or no type is found under that name. n and Q50 go
        /// through their range-checked setters, so a catalogue value outside the range is rejected
        /// with showRange and the old value stays. H and B are read from the type's 3D shape in
        /// millimetres, matching their unit attribute.
        /// </summary>
        public void loadParametriTipologia()
        {
            if (!Tipologia.Equals(""))
            {
                csiTipologia x = component.getTipologia(Tipologia, false);
                if (x != null)
                {
                    n = x.getParameter("n");
                    Q50 = x.getParameter("Q50");
                    H = x.Forma3D.getAltezza(uSdM_L.mm);
                    B = x.Forma3D.getLarghezza(uSdM_L.mm);
                    H2O = x.getParameter("H2O");
                }
            }
        }
      
        #endregion
        #region PROPRIETA'
        #region Ambiente
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [SdMAttribute(uSdM.W, uSdM.W)]
        [RangeAttribute("[0;100000]")]
        [DisplayName("Fabbisogno termico")]
        [Description("Potenza richiesta dall'ambiente")]
        [Category(csiCalcCalorifero.catAmbiente)]
        public double Qamb
        {
            get { return getVarD("Qamb"); }
            set { if (checkRange("Qamb", value)) setVar("Qamb", value); else showRange("Qamb"); }
        }
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura ambiente")]
        [Description("Temperatura ambiente")]
        [Category(csiCalcCalorifero.catAmbiente)]
        public double Ta
        {
            get { return getVarD("Ta"); }
            set { if (checkRange("Ta", value)) setVar("Ta", value); else showRange("Ta"); }
        }
        #endregion
        #region Progetto
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[50;80]")]
        [DisplayName("Temperatura entrata")]
        [Description("Temperatura di entrata nel radiatore")]
        [Category(csiCalcCalorifero.catProgetto)]
        public double Te
        {
            get { return getVarD("Te"); }
            set { if (checkRange("Te", value)) setVar("Te", value); else showRange("Te"); }
        }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[50;80]")]
        [DisplayName("Temperatura uscita")]
        [Description("Temperatura di uscita dal radiatore")]
        [Category(csiCalcCalorifero.catProgetto)]
        public double Tr
        {
            get { return getVarD("Tr"); }
            set { if (checkRange("Tr", value)) setVar("Tr", value); else showRange("Tr"); }
        }
        /// <summary>
        /// Computed on every read and also stored under Tm through setVarD, whose result the getter
        /// returns. DT does the same and reads Tm, so reading DT refreshes both.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura media")]
        [Description("Temperatura media")]
        [Category(csiCalcCalorifero.catProgetto)]
        public double Tm
        {
            get { return setVarD("Tm", (Te + Tr) / 2); }
        }
        [DisplayName("Salto termico")]
        [Description("Salto termico")]
        [Category(csiCalcCalorifero.catProgetto)]
        public double DT
        {
            get { return setVarD("DT", Tm - Ta); }
        }
        #endregion
        #region Radiatore
        /// <summary>
        /// The setter only stores the name; the section parameters are loaded when a type is picked
        /// through find.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tipologia")]
        [Description("Tipologia del pannello")]
        [Category(csiCalcCalorifero.catRadiatore)]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza elemento")]
        [Description("Altezza dell'elemento")]
        [Category(csiCalcCalorifero.catRadiatore)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Larghezza elemento")]
        [Description("Larghezza dell'elemento")]
        [Category(csiCalcCalorifero.catRadiatore)]
        public double B
        {
            get { return getVarD("B"); }
            set { setVar("B", value); }
        }
        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [DisplayName("Contenuto di acqua")]
        [Description("Contenuto d'acqua dell'elemento")]
        [Category(csiCalcCalorifero.catRadiatore)]
        public double H2O
        {
            get { return getVarD("H2O"); }
            set { setVar("H2O", value); }
        }
        [SdMAttribute(uSdM.W, uSdM.W)]
        [RangeAttribute("[0;1000]")]
        [DisplayName("Potenza nominale")]
        [Description("Potenza nominale per singolo elemento con DT=50°C \r\n(da tabelle del costruttore secondo le EN442)")]
        [Category(csiCalcCalorifero.catRadiatore)]
        public double Q50
        {
            get { return getVarD("Q50"); }
            set { if (checkRange("Q50", value)) setVar("Q50", value); else showRange("Q50"); }
        }
        [RangeAttribute("[1.2;1.4]")]
        [DisplayName("Coeff.n")]
        [Description("Valore dell'esponente n\r\n(da tabelle del costruttore mediamente 1.3)")]
        [Category(csiCalcCalorifero.catRadiatore)]
        public double n
        {
            get { return getVarD("n"); }
            set { if (checkRange("n", value)) setVar("n", value); else showRange("n"); }
        }
        #endregion
        #region Calcolo
        /// <summary>
        /// The results below are read-only and written only by recalc, so they hold the last
        /// computed values.
        /// </summary>
        [SdMAttribute(uSdM.W, uSdM.W)]
        [DisplayName("Potenza effettiva")]
        [Description("Potenza effettiva per singolo elemento\r\nQ=Qn*(DT/50)^n")]
        [Category(csiCalcCalorifero.catCalcolo)]
        public double Qe
        {
            get { return getVarD("Qe"); }
        }
        [DisplayName("Numero di elementi")]
        [Description("Numero di elementi richiesti")]
        [Category(csiCalcCalorifero.catCalcolo)]
        public int Elementi
        {
            get { return getVarI("Elementi"); }
        }
        [SdMAttribute(uSdM.W, uSdM.W)]
        [DisplayName("Potenza totale")]
        [Description("Potenza totale emessa dal radiatore")]
        [Category(csiCalcCalorifero.catCalcolo)]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Lunghezza totale")]
        [Description("Lunghezza totale del calorifero")]
        [Category(csiCalcCalorifero.catCalcolo)]
        public double Lt
        {
            get { return getVarD("Lt"); }
        }
        [Description("Verifica")]
        [Category(csiCalcCalorifero.catCalcolo)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
        #endregion
        #endregion
    }
}
