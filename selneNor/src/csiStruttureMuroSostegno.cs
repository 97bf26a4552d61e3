/*
 * Exposes stored results for the cantilever parts of a retaining wall as read-only properties. A
 * base class holds the section data and the bending, shear, stress and crack checks. Three
 * subclasses add an identity, a type code and an icon, and one of them also adds axial and
 * pressure values. Each getter reads a value from the inherited store by a string key equal to its
 * own property name, so renaming a property without renaming the stored key stops the two from
 * matching.
 */
using System;
using System.ComponentModel;
using selneNor.ComponentModel.Design;

namespace selneNor
{
    #region STRUTTURE A MENSOLA

    /// <summary>
    /// Shared base for the three cantilever parts. It computes nothing itself; its properties only
    /// read values that must already be in the inherited store under the matching keys.
    /// </summary>
    [Serializable]
    public class csiStrutturaAMensolaMuroSostegno : csiObject
    {
        /// <summary>
        /// The letter prefixes of the category strings (A, C, S, V1 to V4) keep the groups in a
        /// fixed order wherever categories are sorted by name.
        /// </summary>
        protected const string catSezione = "C) Caratteristiche sezione a quota z";

        /// <summary>
        /// catSollecitazioni is declared but no property in this file uses it.
        /// </summary>
        protected const string catSollecitazioni = "S) Sollecitazioni massime";

        protected const string catVerificaFls = "V1) Verifica a flessione più gravosa";
        protected const string catVerificaTaglio = "V2) Verifica a taglio più gravosa";

        protected const string catVerificaTensioni = "V3) Verifica tensionale più gravosa";

        protected const string catVerificaFessurazione = "V4) Verifica a fessurazione più gravosa";

        /// <summary>
        /// Passes index 0 and, unlike the indexed overload, does not call init(), so the values are
        /// not set up through init() on this path.
        /// </summary>
        public csiStrutturaAMensolaMuroSostegno(csiComponent component) : base(component, 0) { }
        public csiStrutturaAMensolaMuroSostegno(csiComponent component, int index) : base(component, index) { init(); }

        /// <summary>
        /// The one property in the general group, measured in metres or feet, while the section
        /// sizes below use centimetres.
        /// </summary>
        [CategoryAttribute("A) Generale"),
        DescriptionAttribute("z"),
        SdMAttribute(core.uSdM.m, core.uSdM.ft),
        PositionAttribute(1, 1)]
        public double z { get { return getVarD("z"); } }

        [CategoryAttribute(catSezione),
        DescriptionAttribute("Base"),
        SdMAttribute(core.uSdM.cm, core.uSdM.cm)]
        public double B { get { return getVarD("B"); } }


        [CategoryAttribute(catSezione),
        DescriptionAttribute("Altezza"),
        SdMAttribute(core.uSdM.cm, core.uSdM.cm)]
        public double H { get { return getVarD("H"); } }

        /// <summary>
        /// Afinf and Afsup are read as areas (cmq), kept apart from the B and H lengths in cm.
        /// </summary>
        [CategoryAttribute(catSezione),
        DescriptionAttribute("Afinf"),
        SdMAttribute(core.uSdM.cmq, core.uSdM.cmq)]
        public double Afinf { get { return getVarD("Afinf"); } }

        [CategoryAttribute(catSezione),
        DescriptionAttribute("Afsup"),
        SdMAttribute(core.uSdM.cmq, core.uSdM.cmq)]
        public double Afsup { get { return getVarD("Afsup"); } }

        [CategoryAttribute(catVerificaFls),
        DescriptionAttribute("Momento"),
        SdMAttribute(core.uSdM.kNm, core.uSdM.kNm)]
        public double M { get { return getVarD("M"); } }

        [CategoryAttribute(catVerificaFls),
        DescriptionAttribute("Mu"),
        SdMAttribute(core.uSdM.kNm, core.uSdM.kNm)]
        public double Mu { get { return getVarD("Mu"); } }



        /// <summary>
        /// Several properties in different groups share the display name K or Verifica; the
        /// category tells them apart on screen, while the property names and store keys stay
        /// unique.
        /// </summary>
        [CategoryAttribute(catVerificaFls),
        DisplayName("K"),
        DescriptionAttribute("K a pressoflessione")]
        public double Kfls { get { return getVarD("Kfls"); } }

        /// <summary>
        /// Results of the checks are strings, read with getVarS, while every other value here is a
        /// double read with getVarD.
        /// </summary>
        [CategoryAttribute(catVerificaFls),
        DisplayName("Verifica"),
        DescriptionAttribute("Verifica")]
        public string VerificaFls { get { return getVarS("VerificaFls"); } }



        [CategoryAttribute(catVerificaTaglio),
        DescriptionAttribute("T"),
        SdMAttribute(core.uSdM.kN, core.uSdM.kN)]
        public double T { get { return getVarD("T"); } }


        [CategoryAttribute(catVerificaTaglio),
        DescriptionAttribute("Tu"),
        SdMAttribute(core.uSdM.kN, core.uSdM.kN)]
        public double Tu { get { return getVarD("Tu"); } }


        [CategoryAttribute(catVerificaTaglio),
        DisplayName("K"),
        DescriptionAttribute("K a taglio")]
        public double Kt { get { return getVarD("Kt"); } }

        [CategoryAttribute(catVerificaTaglio),
        DisplayName("Verifica"),
        DescriptionAttribute("Verifica")]
        public string VerificaT { get { return getVarS("VerificaT"); } }



        /// <summary>
        /// Only the stress and crack groups set selneNorDoubleConverter, so their values may be
        /// shown in a different format from the bending and shear values.
        /// </summary>
        [CategoryAttribute(catVerificaTensioni),
        TypeConverter(typeof(selneNorDoubleConverter)),
        DescriptionAttribute("Momento"),
        SdMAttribute(core.uSdM.kNm, core.uSdM.kNm)]
        public double Mtens { get { return getVarD("Mtens"); } }

        [CategoryAttribute(catVerificaTensioni),
        TypeConverter(typeof(selneNorDoubleConverter)),
        DescriptionAttribute("Tensione nel calcestruzzo"),
        SdMAttribute(core.uSdM.N_mmq, core.uSdM.N_mmq)]
        public double SigmaC { get { return getVarD("SigmaC"); } }

        [CategoryAttribute(catVerificaTensioni),
        TypeConverter(typeof(selneNorDoubleConverter)),
        DescriptionAttribute("Tensione nell'acciaio"),
        SdMAttribute(core.uSdM.N_mmq, core.uSdM.N_mmq)]
        public double SigmaF { get { return getVarD("SigmaF"); } }

        [CategoryAttribute(catVerificaTensioni),
        DisplayName("K"),
        DescriptionAttribute("K min tensionale")]
        public double Ktens { get { return getVarD("Ktens"); } }

        [CategoryAttribute(catVerificaTensioni),
        DisplayName("Verifica"),
        DescriptionAttribute("Verifica")]
        public string VerificaSigma { get { return getVarS("VerificaSigma"); } }


        [CategoryAttribute(catVerificaFessurazione),
        TypeConverter(typeof(selneNorDoubleConverter)),
        DescriptionAttribute("Momento di prima fessurazione"),
        SdMAttribute(core.uSdM.kNm, core.uSdM.kNm)]
        public double M1fess { get { return getVarD("M1fess"); } }

        /// <summary>
        /// Crack width is the only value given DecimalAttribute(4), because a width in cm needs
        /// more decimals than the other results.
        /// </summary>
        [CategoryAttribute(catVerificaFessurazione),
        TypeConverter(typeof(selneNorDoubleConverter)),
        DescriptionAttribute("Apertura fessura"),
        DecimalAttribute(4),
        SdMAttribute(core.uSdM.cm, core.uSdM.cm)]
        public double Wk { get { return getVarD("Wk"); } }

        [CategoryAttribute(catVerificaFessurazione),
        DisplayName("K"),
        DescriptionAttribute("Coeff. di sicurezza alla fessurazione")]
        public double Kfess { get { return getVarD("Kfess"); } }

        [CategoryAttribute(catVerificaFessurazione),
        DisplayName("Verifica"),
        DescriptionAttribute("Verifica")]
        public string VerificaFess { get { return getVarS("VerificaFess"); } }



        /// <summary>
        /// Browsable(false) hides the crack width limit from property browsing, but code can still
        /// read it like any other value.
        /// </summary>
        [CategoryAttribute(catVerificaFessurazione),
        Browsable(false),
        TypeConverter(typeof(selneNorDoubleConverter)),
        SdMAttribute(core.uSdM.mm, core.uSdM.mm)]
        public double Wlim { get { return getVarD("Wlim"); } }
    }


    /// <summary>
    /// The wall stem part. objectName returns "ParamentoMuroSostegno", which differs from the class
    /// name, so lookups by object name must use that string.
    /// </summary>
    [Serializable]
    public class obbeLiaentoMuroSostegno : csiStrutturaAMensolaMuroSostegno
    {
        public obbeLiaentoMuroSostegno(csiComponent component) : base(component, 0) { }
        public obbeLiaentoMuroSostegno(csiComponent component, int index) : base(component, index) { init(); }
        public override string objectName() { return "ParamentoMuroSostegno"; }
        public override int csiType() { return (int)core.selteLixType.ParamentoMuroSostegno; }

        /// <summary>
        /// The mode argument is ignored; the same icon comes back for every mode.
        /// </summary>
        public override int getIcon(int mode)
        {
            return (int)core.selteLixIcon.FOGLIO_MURI_SOSTEGNO;
        }

        /// <summary>
        /// Adds a pressure in MPa to the general group, next to z from the base class.
        /// </summary>
        [CategoryAttribute("A) Generale"),
        DescriptionAttribute("Pressione"),
        SdMAttribute(core.uSdM.MPa, core.uSdM.MPa)]
        public double p { get { return getVarD("p"); } }


        //NORMALE

        [CategoryAttribute(catVerificaFls),
        DescriptionAttribute("Sforzo normale"),
        SdMAttribute(core.uSdM.kN, core.uSdM.kN)]
        public double N { get { return getVarD("N"); } }

        /// <summary>
        /// Ntens is the axial force that goes with Mtens in the stress check, kept apart from N in
        /// the bending check.
        /// </summary>
        [CategoryAttribute(catVerificaTensioni),
        TypeConverter(typeof(selneNorDoubleConverter)),
        DescriptionAttribute("Sforzo normale"),
        SdMAttribute(core.uSdM.kN, core.uSdM.kN)]
        public double Ntens { get { return getVarD("Ntens"); } }


        /// <summary>
        /// Nu sits with N in the bending group, matching the Mu and M pair of the base class for
        /// the axial side.
        /// </summary>
        [CategoryAttribute(catVerificaFls),
        DescriptionAttribute("Nu"),
        SdMAttribute(core.uSdM.kN, core.uSdM.kN)]
        public double Nu { get { return getVarD("Nu"); } }
    }
    

    /// <summary>
    /// Upslope foundation slab. It adds no properties of its own and differs from the downslope
    /// class only in its object name and type code.
    /// </summary>
    [Serializable]
    public class csiFondazioneMonteMuroSostegno : csiStrutturaAMensolaMuroSostegno
    {
        public csiFondazioneMonteMuroSostegno(csiComponent component) : base(component, 0) { }
        public csiFondazioneMonteMuroSostegno(csiComponent component, int index) : base(component, index) { init(); }
        public override string objectName() { return "FondazioneMonteMuroSostegno"; }
        public override int csiType() { return (int)core.selteLixType.FondazioneMonteMuroSostegno; }

        /// <summary>
        /// Returns the PLATEA icon for every mode, the same icon the downslope foundation uses.
        /// </summary>
        public override int getIcon(int mode)
        {
            return (int)core.selteLixIcon.PLATEA;
        }

    }


    /// <summary>
    /// Downslope foundation slab. It has the same shape as the upslope class, but a distinct
    /// objectName and csiType let the two be told apart.
    /// </summary>
    [Serializable]
    public class csiFondazioneValleMuroSostegno : csiStrutturaAMensolaMuroSostegno
    {
        public csiFondazioneValleMuroSostegno(csiComponent component) : base(component, 0) { }
        public csiFondazioneValleMuroSostegno(csiComponent component, int index) : base(component, index) { init(); }
        public override string objectName() { return "FondazioneValleMuroSostegno"; }
        public override int csiType() { return (int)core.selteLixType.FondazioneValleMuroSostegno; }

        public override int getIcon(int mode)
        {
            return (int)core.selteLixIcon.PLATEA;
        }
    }
    #endregion
}
