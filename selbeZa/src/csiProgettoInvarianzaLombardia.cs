/*
 * Calculates a storage basin whose runoff figures come from a companion verification object, and
 * turns them into outflow and emptying time. init fetches that object into inv and copies its
 * Qmax, so init must run before recalc, which reads inv to get the minimum volume. recalc stores
 * Vmin, the outlet flow Qu from calcQu and the emptying time to, which getDataEditTemplate then
 * writes into a Word report. The derived class adds rainfall-law parameters and hides whichever
 * set the chosen law does not use.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace selbeZa
{
  public class csiProgettoInvarianzaLombardia : csiObject
  {
    public const string catRegolamento = "A) Regolamento";
    public const string catLeggePioggia = "B) Legge di pioggia";
    public const string catIetogramma = "C) Ietogramma di pioggia";
    public const string catProgetto = "P) Progetto";
    public const string catVerifica = "V) Verifica";

    /// <summary>
    /// Set only by init; recalc dereferences it without a check, while calcQu checks it only in the
    /// constant-discharge branch.
    /// </summary>
    public csiVerificaInvarianzaLombardia inv = null;

    /// <summary>
    /// Skips init, so inv stays null and recalc would throw a NullReferenceException until init is
    /// called.
    /// </summary>
    public csiProgettoInvarianzaLombardia(csiComponent component) : base(component, 0) { }
    public csiProgettoInvarianzaLombardia(csiComponent component, int index) : base(component, index) { init(); }
    public csiProgettoInvarianzaLombardia(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

    public override void setDefault()
    {
      base.setDefault();
    }
    public override void init()
    {
      base.init();
      // A null result casts to null and makes the next line throw; an object of another type
      // throws InvalidCastException here.
      inv = (csiVerificaInvarianzaLombardia)component.getObject(607, 1);
      // Qmax is copied once; later changes in inv show up only after init runs again, since this
      // Qmax property has no setter.
      setVar("Qmax", inv.Qmax);
      if (mu == 0) mu = 0.600;
      if (mu_bazin == 0) mu_bazin = 0.400;
      // to_max is read-only and stored in hours; recalc writes the same 48.
      setVar("to_max", 48);
    }
    public override bool isSingle() { return true; }
    /// <summary>
    /// Same rules as the substring tests in calcQu, but Vmin and to_max stay visible because recalc
    /// fills them. For "Luce a battente sotto paratoia", mu, L, ap and H show, and mu_bazin, Alfa,
    /// Area and b are hidden.
    /// </summary>
    public override string[] getHideProperties()
    {
      List<string> hp = new List<string>();
      if (!Svuotamento.Contains("Bazin")) hp.Add("mu_bazin");
      if (!Svuotamento.Contains("Thompson") && !Svuotamento.Contains("circolare") && !Svuotamento.Contains("paratoia"))
        hp.Add("mu");
      if (!Svuotamento.Contains("Thompson")) hp.Add("Alfa");
      if (!Svuotamento.Contains("Bazin") && !Svuotamento.Contains("paratoia")) hp.Add("L");
      if (!Svuotamento.Contains("circolare")) hp.Add("Area");
      if (!Svuotamento.Contains("larga soglia")) hp.Add("b");
      if (!Svuotamento.Contains("paratoia")) hp.Add("ap");
      if (Svuotamento.Contains("costante")) hp.Add("H");
      return hp.ToArray();
    }
    public override string getDataEditTemplate(int mode)
    {
      component.setCurrentObject(csiType(), index);
      // Recalculating first makes the report carry current Vmin, Qu and to values.
      recalc("");
      int it = 1;
      // Template number is 1 unless the object type is 609 (2) or 610 (3).
      if (csiType() == 609) it = 2; else if (csiType() == 610) it = 3;
      // The number indexOf returns for Svuotamento against the six-entry list picks the
      // Progetto.<i>.docx template in the model's output folder.
      int i = Svuotamento.indexOf(_ListofTipoSvuotamento);
      string fodt = component.getOutputPath() + component.getModelExt().Substring(1) + @"\Progetto." + i.ToString() + ".docx";
      string ret;
      try
      {
        csiPrintDocument pd = new csiPrintDocument(component, objectName(), index);
        pd.setFormatExt("docx");
        pd.open(fodt);
        pd.expandTables(true);
        pd.convertText();
        pd.close();
        // The filled document overwrites any earlier Progetto.docx.
        System.IO.File.Copy(pd.getOutput(), component.getOutputPath() + component.getModelExt().Substring(1) + @"\Progetto.docx", true);
      }
      catch 
      {
        // Any exception ends the call with ""; callers must treat an empty string as failure.
        return "";
      }
      // Unlike the success path of the base project class, the returned template name has no
      // "_Gen" suffix.
      ret = component.getOutputPath() + component.getModelExt().Substring(1) + @"\object.Template." + it.ToString() + ".docx";
      return ret;
    }

    public double calcQStramazzoThompson(double mu, double alfa, double H)
    {
      // 0.5333… is 2/3·0.8, so Q = 2/3·0.8·mu·tan(alfa)·√(2g)·H^2.5 with alfa in degrees.
      return 0.5333333333333333 * mu * Math.Tan(alfa * Math.PI / 180) * Math.Sqrt(2 * ExtMath._g) * Math.Pow(H, 2.5);
    }

    public double calcQStramazzoBazin(double mu, double L, double H)
    {
      // 0.6666… is 2/3, so Q = 2/3·mu·L·√(2g)·H^1.5 in m³/s.
      return 0.6666666666666666 * mu * L * Math.Sqrt(2 * ExtMath._g) * Math.Pow(H, 1.5);
    }

    public double calcQStramazzoLargaSoglia(double mu, double b, double H)
    {
      // Q = 0.385·b·√(2g)·H^1.5.
      return 0.385 * b * Math.Sqrt(2 * ExtMath._g) * Math.Pow(H, 1.5);
    }

    public double calcQBattenteCircolare(double mu, double A, double H)
    {
      // Q = mu·A·√(2gH); a negative head yields NaN.
      return mu * A * Math.Sqrt(2 * ExtMath._g * H);
    }

    public double calcQBattenteParatoia(double mu, double a, double L, double H)
    {
      // Rectangular opening of height a and width L under a gate.
      return mu * a * L * Math.Sqrt(2 * ExtMath._g * H);
    }

    /// <summary>
    /// Returns l/s. The constant case takes surface, coefficient and Qmax from inv. If inv is null
    /// there, no later branch matches "Portata costante", so the result is 0. Example for Bazin:
    /// mu_bazin 0.4, L 1 m, H 0.1 m and g 9.81 give 0.0373 m³/s, which is 37.3 l/s.
    /// </summary>
    public double calcQu()
    {
      double Qu = 0;
      if (Svuotamento.Contains("costante") && inv != null)
        Qu = inv.Stot / 10000 * inv.Phi * inv.Qmax;
      else if (Svuotamento.Contains("Thompson")) Qu = calcQStramazzoThompson(mu, Alfa, H) * 1000;
      else if (Svuotamento.Contains("Bazin")) Qu = calcQStramazzoBazin(mu_bazin, L, H) * 1000;
      else if (Svuotamento.Contains("larga soglia")) Qu = calcQStramazzoLargaSoglia(mu, b, H) * 1000;
      else if (Svuotamento.Contains("circolare")) Qu = calcQBattenteCircolare(mu, Area, H) * 1000;
      else if (Svuotamento.Contains("paratoia")) Qu = calcQBattenteParatoia(mu, ap, L, H) * 1000;
      return Qu;
    }
    /// <summary>
    /// Qu must be stored before the next line reads it back through the Qu property; the method
    /// always returns true.
    /// </summary>
    public override bool recalc(string name)
    {
      // Vmin is recomputed from inv on every recalc.
      setVar("Vmin", inv.getVmin());
      setVar("Qu", calcQu());
      // Qu·3600/1000 turns l/s into m³/h, so to is in hours: Vol 500 m³ at 37.3 l/s (134.3 m³/h)
      // gives about 3.72 h; a zero or negative Qu stores 0 instead of dividing.
      if (Qu > 0) setVar("to", Vol / (Qu * 3600/1000));
      else setVar("to", 0);
      setVar("to_max", 48);
      return true;
    }

    #region variabili outputt

    /// <summary>
    /// Read-only copy of the verification object's value, set in init.
    /// </summary>
    [selbeZa.SdMAttribute(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
    [DisplayName("Q.massima scaricabile")]
    [Description("Portata massima scaricabile")]
    [Category(catRegolamento)]
    public double Qmax { get { return getVarD("Qmax"); } }

    /// <summary>
    /// Read-only; written by recalc from inv.getVmin.
    /// </summary>
    [selbeZa.SdMAttribute(uSdM.mc, uSdM.mc)]
    [DisplayName("Volume minimo")]
    [Description("Volume minimo")]
    [Category(catRegolamento)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double Vmin { get { return getVarD("Vmin"); } }

    /// <summary>
    /// Design volume entered by the user; recalc divides it by the outflow to get to.
    /// </summary>
    [selbeZa.SdMAttribute(uSdM.mc, uSdM.mc)]
    [DisplayName("Volume di progetto")]
    [Description("Volume di progetto")]
    [Category(catProgetto)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double Vol
    {
      get { return getVarD("Vol"); }
      set { setVar("Vol", value); }
    }

    /// <summary>
    /// Entry order sets the template number in getDataEditTemplate, and the substrings in each
    /// entry select the branch in calcQu and getHideProperties.
    /// </summary>
    public static string[] _ListofTipoSvuotamento = new string[] { "Portata costante", "Stramazzo di tipo Thompson", "Stramazzo di tipo Bazin", "Stramazzo larga soglia", "Luce a battente circolare", "Luce a battente sotto paratoia" };
    /// <summary>
    /// Gives Svuotamento a closed drop-down of the six entries; for any other property name the
    /// list is null.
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
        if (context.PropertyDescriptor.Name.Equals("Svuotamento"))
          return new TypeConverter.StandardValuesCollection(_ListofTipoSvuotamento);
        return null;
      }
    }

    /// <summary>
    /// Tipologia di svuotamento
    /// </summary>
    [DisplayName("Tipologia di svuotamento")]
    [Description("Tipologia di svuotamento")]
    [Category(catProgetto)]
    [TypeConverter(typeof(objStringConverter))]
    [Refresh(true, false, false)]
    public string Svuotamento
    {
      // The first entry, constant discharge, is passed as the fallback value.
      get { return getCheckString("Svuotamento", _ListofTipoSvuotamento[0]); }
      set { setVar("Svuotamento", value); }
    }

    /// <summary>
    /// Used by the Thompson, circular and gate formulas; init sets 0.6 when unset.
    /// </summary>
    [DisplayName("Coefficiente di efflusso")]
    [Description("Coefficiente di efflusso")]
    [Category(catProgetto)]
    public double mu { get { return getVarD("mu"); } set { setVar("mu", value); } }
    /// <summary>
    /// Used only by the Bazin formula; init sets 0.4 when unset.
    /// </summary>
    [DisplayName("Coefficiente di efflusso")]
    [Description("Coefficiente di efflusso")]
    [Category(catProgetto)]
    public double mu_bazin { get { return getVarD("mu_bazin"); } set { setVar("mu_bazin", value); } }
    /// <summary>
    /// Degrees, converted to radians inside calcQStramazzoThompson.
    /// </summary>
    [selbeZa.SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
    [DisplayName("Inclinazione sponde")]
    [Description("Angolo di inclinazione sponde")]
    [Category(catProgetto)]
    public double Alfa { get { return getVarD("Alfa"); } set { setVar("Alfa", value); } }
    [selbeZa.SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Apertura paratoia")]
    [Description("Apertura paratoia rispetto al fondo")]
    [Category(catProgetto)]
    public double ap { get { return getVarD("ap"); } set { setVar("ap", value); } }
    [selbeZa.SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Larghezza soglia")]
    [Description("Larghezza della soglia")]
    [Category(catProgetto)]
    public double b { get { return getVarD("b"); } set { setVar("b", value); } }
    /// <summary>
    /// Shared by the Bazin and gate formulas.
    /// </summary>
    [selbeZa.SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Lunghezza della soglia")]
    [Description("Lunghezza della soglia")]
    [Category(catProgetto)]
    public double L { get { return getVarD("L"); } set { setVar("L", value); } }
    [selbeZa.SdMAttribute(uSdM.mq, uSdM.mq)]
    [DisplayName("Area bocca di uscita")]
    [Description("Area della bocca di uscita")]
    [Category(catProgetto)]
    public double Area { get { return getVarD("Area"); } set { setVar("Area", value); } }
    /// <summary>
    /// Head used by every branch except constant discharge.
    /// </summary>
    [selbeZa.SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Battente idrico")]
    [Description("Battente idrico")]
    [Category(catProgetto)]
    public double H { get { return getVarD("H"); } set { setVar("H", value); } }
    /// <summary>
    /// Written by recalc from calcQu, in l/s.
    /// </summary>
    [selbeZa.SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [DisplayName("Portata uscente")]
    [Description("Portata uscente dall'invaso")]
    [Category(catVerifica)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double Qu { get { return getVarD("Qu"); } }
    /// <summary>
    /// Written by recalc in hours, and 0 when Qu is not positive.
    /// </summary>
    [selbeZa.SdMAttribute(uSdM.ore, uSdM.ore)]
    [DisplayName("Tempo di svuotamento")]
    [Description("Tempo di svuotamento")]
    [Category(catVerifica)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double to { get { return getVarD("to"); } }
    [selbeZa.SdMAttribute(uSdM.ore, uSdM.ore)]
    [DisplayName("Tempo di svuotamento massimo")]
    [Description("Tempo di svuotamento massimo\nart.11 comma2 lettera f")]
    [Category(catVerifica)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double to_max { get { return getVarD("to_max"); } }

    #endregion variabili outputt
  }

    /// <summary>
    /// Adds rainfall-law inputs on top of the inherited storage and outflow logic; init only runs
    /// the base init, so inv and the defaults are set the same way.
    /// </summary>
    public class csiProgettoInvarianzaLombardiaPiogge : csiProgettoInvarianzaLombardia
    {

        /// <summary>
        /// Skips init like the base single-argument constructor, so inv stays null.
        /// </summary>
        public csiProgettoInvarianzaLombardiaPiogge(csiComponent component) : base(component, 0) { }
        public csiProgettoInvarianzaLombardiaPiogge(csiComponent component, int index) : base(component, index) { init(); }
        public csiProgettoInvarianzaLombardiaPiogge(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Starts from the base list so the outlet-type rules still apply. A law containing
        /// "Lombardia" hides only the plain coefficient a; any other law hides a1, the three GEV
        /// values, Tr, wT and aT. The default, and only, entry "Arpa Lombardia" therefore hides a;
        /// n is never hidden.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hp = new List<string>();
            hp.AddRange(base.getHideProperties());
            if (!TipoLP.Contains("Lombardia"))
            {
                hp.Add("a1");
                hp.Add("GEV_alfa");
                hp.Add("GEV_K");
                hp.Add("GEV_eps");
                hp.Add("Tr");
                hp.Add("wT");
                hp.Add("aT");
            }
            else
                hp.Add("a");
            return hp.ToArray();
        }

        #region variabili output


        /// <summary>
        /// One entry, which is also the fallback used by the TipoLP getter.
        /// </summary>
        public static string[] _ListofTipoLP = new string[] { "Arpa Lombardia" };
        /// <summary>
        /// A separate nested type from the base class's converter; it lists values only for TipoLP
        /// and returns null for any other property.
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
                if (context.PropertyDescriptor.Name.Equals("TipoLP"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoLP);
                return null;
            }
        }

        /// <summary>
        /// Tipologia di LP
        /// </summary>
        [DisplayName("Legge di pioggia")]
        [Description("Legge di pioggia adottata")]
        [Category(catLeggePioggia)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoLP
        {
            get { return getCheckString("TipoLP", _ListofTipoLP[0]); }
            set { setVar("TipoLP", value); }
        }

        /// <summary>
        /// Shown only when the selected law contains "Lombardia".
        /// </summary>
        [selbeZa.SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico orario")]
        [Description("Coefficiente pluviometrico orario a1")]
        [Category(catLeggePioggia)]
        public double a1 { get { return getVarD("a1"); } set { setVar("a1", value); } }

        [DisplayName("GEV alfa")]
        [Description("Coefficiente GEV alfa")]
        [Category(catLeggePioggia)]
        public double GEV_alfa { get { return getVarD("GEV_alfa"); } set { setVar("GEV_alfa", value); } }

        [DisplayName("GEV K")]
        [Description("Coefficiente GEV K")]
        [Category(catLeggePioggia)]
        public double GEV_K { get { return getVarD("GEV_K"); } set { setVar("GEV_K", value); } }
        [DisplayName("GEV eps")]
        [Description("Coefficiente GEV eps")]
        [Category(catLeggePioggia)]
        public double GEV_eps { get { return getVarD("GEV_eps"); } set { setVar("GEV_eps", value); } }
        [selbeZa.SdMAttribute(uSdM.anno, uSdM.anno)]
        [DisplayName("Tempo di ritorno adottato")]
        [Description("Tempo di ritorno adottato")]
        [Category(catLeggePioggia)]
        public double Tr { get { return getVarD("Tr"); } set { setVar("Tr", value); } }
        /// <summary>
        /// Read-only; the getter only reads the stored "wT" value.
        /// </summary>
        [DisplayName("Coefficiente di crescita")]
        [Description("Coefficiente di crescita con Tr")]
        [Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double wT { get { return getVarD("wT"); } }
        /// <summary>
        /// Never listed by getHideProperties, so it shows for every law.
        /// </summary>
        [DisplayName("Coefficiente di scala n")]
        [Description("Coefficiente di scala n")]
        [Category(catLeggePioggia)]
        public double n { get { return getVarD("n"); } set { setVar("n", value); } }
        /// <summary>
        /// Read-only and hidden unless the law contains "Lombardia".
        /// </summary>
        [selbeZa.SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico a")]
        [Description("Coefficiente pluviometrico a")]
        [Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double aT { get { return getVarD("aT"); } }
        /// <summary>
        /// Editable, and hidden when the law contains "Lombardia", which is the case for the
        /// default law.
        /// </summary>
        [selbeZa.SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico a")]
        [Description("Coefficiente pluviometrico a")]
        [Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double a { get { return getVarD("a"); } set { setVar("a", value); } }

        #endregion variabili output
    }
}
