/*
 * Designs the outlet of a detention basin. It takes the discharge limit and the minimum volume
 * from the single type-607 verification object. From the chosen emptying device and its geometry
 * it computes the outflow Qu in l/s and the emptying time in hours, then renders a Word report.
 * init links inv and seeds defaults. recalc refreshes Vmin, Qu and to, and getHideProperties trims
 * the property grid to the fields the chosen device uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

using selneNor.core;

using ZenlelixDxf;
using ZenlelixDxf.Entities;
using ZenlelixDxf.Calc;

namespace selneNor
{
    public class zenlelixProgettoInvarianzaLombardia : zenlelixObject
    {
        /// <summary>
        /// Supplies Stot, Phi, Qmax and getVmin; set in init and read by calcQu and recalc.
        /// </summary>
        public zenlelixVerificaInvarianzaLombardia inv = null;

        public const string catRegolamento = "A) Regolamento";
        public const string catLeggePioggia = "B) Legge di pioggia";
        public const string catIetogramma = "C) Ietogramma di pioggia";
        public const string catProgetto = "P) Progetto";
        public const string catVerifica = "V) Verifica";

        public zenlelixProgettoInvarianzaLombardia(zenlelixComponent component) : base(component) { }
        public zenlelixProgettoInvarianzaLombardia(zenlelixComponent component, int index) : base(component, index) { init(); }
        public override void setDefault()
        {
            base.setDefault();
        }

        //registrazione-------------------------------------------------------------
        public override void init()
        {
            base.init();

            // Type 607 is the type zenlelixVerificaInvarianzaLombardia reports, so this links the
            // design to that verification and copies its discharge limit.
            inv = (zenlelixVerificaInvarianzaLombardia)component.getObject(607, 1);
            setVar("Qmax", inv.Qmax);

            // Coefficients are seeded only when zero, so values already entered survive a reload.
            if (mu == 0) mu = 0.6;
            if (mu_bazin == 0) mu_bazin = 0.4;
            // The emptying-time limit is fixed at 48 hours; recalc writes it again on every call.
            setVar("to_max",48);
        }

        public override bool isSingle() { return true; }

        public override string[] getHideProperties()
        {
            // Hides every input the chosen Svuotamento does not use, matching by substring. With
            // Stramazzo di tipo Bazin, mu, Alfa, Area, b and ap are hidden while mu_bazin, L and H
            // stay; with Portata costante, H is hidden as well.
            List<string> prp = new List<string>();
            if (!Svuotamento.Contains("Bazin")) prp.Add("mu_bazin");
            if (!Svuotamento.Contains("Thompson") && !Svuotamento.Contains("circolare") && !Svuotamento.Contains("paratoia")) prp.Add("mu");
            if (!Svuotamento.Contains("Thompson")) prp.Add("Alfa");
            if (!Svuotamento.Contains("Bazin") && !Svuotamento.Contains("paratoia")) prp.Add("L");
            if (!Svuotamento.Contains("circolare")) prp.Add("Area");
            if (!Svuotamento.Contains("larga soglia")) prp.Add("b");
            if (!Svuotamento.Contains("paratoia")) prp.Add("ap");
            if (Svuotamento.Contains("costante")) prp.Add("H");

            return prp.ToArray();
        }

        public override string getDataEditTemplate(int mode)
        {
            component.setCurrentObject(zenlelixType(), index);
            // Results are refreshed first so the report shows current values.
            recalc("");

            // tp picks the editing template: 2 for type 609, 3 for type 610, otherwise 1.
            int tp = 1;
            if (zenlelixType() == 609)
                tp = 2;
            else if (zenlelixType() == 610)
                tp = 3;
            
            // The report template number is the index ExtStrings.indexOf gives for Svuotamento in
            // _ListofTipoSvuotamento, so the list order and the Progetto.<n>.docx numbering must
            // stay aligned.
            int iSvuotamento = ExtStrings.indexOf(Svuotamento, _ListofTipoSvuotamento);
            string templateFile = component.getOutputPath() + "invarianza\\Progetto." + iSvuotamento + ".docx";
            string tmFile;

            try
            {
                // Renders the project report and overwrites Progetto.docx with it; any exception
                // makes the method return an empty string instead of a template path.
                zenlelixPrintDocument pr = new zenlelixPrintDocument(component, objectName(), index);
                
                pr.setFormatExt("docx");
                pr.open(templateFile);
                pr.expandTables(true);
                pr.convertText();
                pr.close();
                System.IO.File.Copy(pr.getOutput(), component.getOutputPath() + "Progetto.docx", true);
            }
            catch
            {
                return "";
            }

            tmFile = component.getOutputPath() + "invarianza\\object.Template." + tp + ".docx";

            return tmFile;
        }

        /// <summary>
        /// V-notch weir in m³/s: alfa in degrees is converted to radians and H in metres is raised
        /// to 2.5; calcQu scales the result to l/s.
        /// </summary>
        public double calcQStramazzoThompson(double mu, double alfa, double H) 
        { 
            return (8.0 / 15.0) * mu * Math.Tan(alfa * Math.PI / 180.0) * Math.Sqrt(2.0 * ExtMath._g) * Math.Pow(H, 2.5);
        }
        /// <summary>
        /// Sharp-crested weir of length L: 2/3·mu·L·sqrt(2g)·H^1.5, in m³/s.
        /// </summary>
        public double calcQStramazzoBazin(double mu, double L, double H) 
        { 
            return (2.0 / 3.0) * mu * L * Math.Sqrt(2.0 * ExtMath._g) * Math.Pow(H, 1.5); 
        }
        /// <summary>
        /// Broad-crested weir of width b with the fixed coefficient 0.385, in m³/s.
        /// </summary>
        public double calcQStramazzoLargaSoglia(double mu, double b, double H)
        {
            return 0.385 * b * Math.Sqrt(2.0 * ExtMath._g) * Math.Pow(H, 1.5);
        }
        /// <summary>
        /// Orifice of area A in m² under head H: mu·A·sqrt(2gH), in m³/s.
        /// </summary>
        public double calcQBattenteCircolare(double mu, double A, double H) 
        { 
            return mu * A * Math.Sqrt(2.0 * ExtMath._g*H);
        }
        /// <summary>
        /// Gate opening a over width L under head H: mu·a·L·sqrt(2gH), in m³/s.
        /// </summary>
        public double calcQBattenteParatoia(double mu, double a, double L, double H) 
        { 
            return mu * a * L * Math.Sqrt(2.0 * ExtMath._g * H); 
        }
        /// <summary>
        /// The substrings costante, Thompson, Bazin, larga soglia, circolare and paratoia in these
        /// names are what calcQu and getHideProperties match on.
        /// </summary>
        public static string[] _ListofTipoSvuotamento = new string[] { "Portata costante", "Stramazzo di tipo Thompson", "Stramazzo di tipo Bazin", "Stramazzo larga soglia", "Luce a battente circolare", "Luce a battente sotto paratoia" };

        
        public double calcQu()
        {
            // Only the first matching branch runs. If none matches, or if inv is null for constant
            // discharge, Qu stays 0. Constant discharge is the area in hectares times Phi times
            // Qmax in l/s/ha: 5000 m², Phi 0.8 and Qmax 10 give 0.5·0.8·10 = 4 l/s. The device
            // formulas return m³/s and are multiplied by 1000.
            double Qu = 0;
            if (Svuotamento.Contains("costante") && inv!=null) Qu = inv.Stot/10000.0 * inv.Phi * inv.Qmax;
            else if (Svuotamento.Contains("Thompson")) Qu = calcQStramazzoThompson(mu, Alfa, H) * 1000.0;
            else if (Svuotamento.Contains("Bazin")) Qu = calcQStramazzoBazin(mu_bazin, L, H) * 1000.0;
            else if (Svuotamento.Contains("larga soglia")) Qu = calcQStramazzoLargaSoglia(mu, b, H) * 1000.0;
            else if (Svuotamento.Contains("circolare")) Qu = calcQBattenteCircolare(mu, Area, H) * 1000.0;
            else if (Svuotamento.Contains("paratoia")) Qu = calcQBattenteParatoia(mu, ap, L, H) * 1000.0; 
            return Qu;
        }

        public override bool recalc(string name)
        {
            // Qu is stored before to is derived, because to reads the stored Qu.
            setVar("Vmin", inv.getVmin());
            setVar("Qu", calcQu());
            // The time in hours is Vol in m³ divided by Qu converted to m³/h: 100 m³ at 5 l/s
            // gives 100 / 18 ≈ 5.6 h. A Qu of zero or less sets to to 0 instead of dividing.
            if (Qu > 0)
                setVar("to", Vol / (Qu * 3600 / 1000.0));
            else
                setVar("to", 0);
            setVar("to_max", 48);
            return true;
        }

        #region ------------------ verifica regolamento ------------------
        #region ------------------ attribute ------------------
        /// <summary>
        /// Read-only copy of the verification Qmax, set in init.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        [DisplayName("Q.massima scaricabile")]
        [Description("Portata massima scaricabile")]
        [Category(catRegolamento)]
        public double Qmax { get { return getVarD("Qmax"); } }
        
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo")]
        [Description("Volume minimo")]
        [Category(catRegolamento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin { get { return getVarD("Vmin"); } }
        #endregion

        #region ------------------ progetto ------------------
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume di progetto")]
        [Description("Volume di progetto")]
        [Category(catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vol { get { return getVarD("Vol"); } set { setVar("Vol", value);} }

        /// <summary>
        /// Shows Svuotamento as a closed drop-down of _ListofTipoSvuotamento; other properties get
        /// no list.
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
                if (context.PropertyDescriptor.Name.Equals("Svuotamento"))
                    return new StandardValuesCollection(_ListofTipoSvuotamento);
                else
                    return null;
            }
        }

        /// <summary>
        /// Refresh(true) redraws the grid on change, so getHideProperties can show the fields of
        /// the new device; getCheckString falls back to Portata costante.
        /// </summary>
        [DisplayName("Tipologia di svuotamento")]
        [Description("Tipologia di svuotamento")]
        [Category(catProgetto)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]

        public string Svuotamento { get { return getCheckString("Svuotamento", _ListofTipoSvuotamento[0]); } set { setVar("Svuotamento", value); } }
        
        /// <summary>
        /// Shared by the Thompson, circular-orifice and gate formulas; defaults to 0.6.
        /// </summary>
        [DisplayName("Coefficiente di efflusso")]
        [Description("Coefficiente di efflusso")]
        [Category(catProgetto)]
        public double mu { get { return getVarD("mu"); } set { setVar("mu", value); } }

        /// <summary>
        /// Used only by the Bazin weir; defaults to 0.4.
        /// </summary>
        [DisplayName("Coefficiente di efflusso")]
        [Description("Coefficiente di efflusso")]
        [Category(catProgetto)]
        public double mu_bazin { get { return getVarD("mu_bazin"); } set { setVar("mu_bazin", value); } }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Inclinazione sponde")]
        [Description("Angolo di inclinazione sponde")]
        [Category(catProgetto)]
        public double Alfa { get { return getVarD("Alfa"); } set { setVar("Alfa", value); } }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Apertura paratoia")]
        [Description("Apertura paratoia rispetto al fondo")]
        [Category(catProgetto)]
        public double ap { get { return getVarD("ap"); } set { setVar("ap", value); } }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza soglia")]
        [Description("Larghezza della soglia")]
        [Category(catProgetto)]
        public double b { get { return getVarD("b"); } set { setVar("b", value); } }

        /// <summary>
        /// Used by both the Bazin weir and the gate.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza della soglia")]
        [Description("Lunghezza della soglia")]
        [Category(catProgetto)]
        public double L { get { return getVarD("L"); } set { setVar("L", value); } }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area bocca di uscita")]
        [Description("Area della bocca di uscita")]
        [Category(catProgetto)]
        public double Area { get { return getVarD("Area"); } set { setVar("Area", value); } }

        /// <summary>
        /// Head in metres for every device formula; not used for constant discharge.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Battente idrico")]
        [Description("Battente idrico")]
        [Category(catProgetto)]
        public double H { get { return getVarD("H"); } set { setVar("H", value); } }
        #endregion

        #region ------------------ verifica ------------------
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata uscente")]
        [Description("Portata uscente dall'invaso")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qu { get { return getVarD("Qu"); } }

        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di svuotamento")]
        [Description("Tempo di svuotamento")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double to { get { return getVarD("to"); } }

        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di svuotamento massimo")]
        [Description("Tempo di svuotamento massimo\nart.11 comma2 lettera f")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double to_max { get { return getVarD("to_max");} }

        #endregion
        #endregion

    }
}
