/*
 * Builds an ultimate-limit-state check record for one structural member and shows it in a property
 * grid. The static add method reads the member's distributed load, axial force and section
 * parameters, along with the structure's material values. It then computes the axial, buckling and
 * bending/shear resistances and stores every input and result as a named variable before
 * registering the object with the component. The read-only properties read those same variables
 * back. Because add reads q, L, Ned, Nrd, Nbrd, M, T, Mrd and Vrd back through those properties
 * while it calculates, each variable must be set before the step that reads it. checkActionCommand
 * chooses which variables become table columns for each of the three checks.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml.Serialization;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Wordprocessing;
using selbeZa.core;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace selbeZa
{
    public class csiVerificaAstaStruttura : csiObject
    {
        #region "Categorie proprietà"
        /// <summary>
        /// The letter prefixes give the categories a fixed A-to-D order when the property grid
        /// sorts them by name.
        /// </summary>
        const string catGenerale            = "A) Generale";
        const string catSLU_SforzoNormale   = "B) Verifica SLU sforzo normale";
        const string catSLU_Instabilità   = "C) Verifica SLU instabilità a compressione";
        const string catSLU_LocalePTF   = "D) Verifica SLU locale a presso/tensoflessione";
        #endregion
        /// <summary>
        /// Unlike the indexed overload, this constructor does not call init; add calls
        /// createDataRow and setDefault on the new object itself.
        /// </summary>
        public csiVerificaAstaStruttura(csiComponent component) : base(component, 0)
        {

        }
        public csiVerificaAstaStruttura(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "VerificaAstaStruttura";
        }

        public override int csiType()
        {
            return 3248;
        }

        /// <summary>
        /// Returns the same icon index whatever the mode.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 147;
        }

        #region "Aggiunta oggetti di tipo csiVerificaAstaStruttura"
        /// <summary>
        /// Computes all three checks in one pass; each result is written with setVar and then read
        /// back through its property for the next comparison.
        /// </summary>
        public static csiVerificaAstaStruttura add(csiComponent component, csiStruttura struttura,csiAstaStruttura asta)
        {

            csiVerificaAstaStruttura verifica = new csiVerificaAstaStruttura(component);
            csiTipologia tip = asta.getTipologia();
            verifica.createDataRow();
            verifica.setDefault();
            verifica.setVar("Asta", asta.Nome);
            verifica.setVar("Tipologia",tip.Nome);
            verifica.setVar("L", asta.getLunghezza(0));
            // Only the component of Qy along cos(rotZ) is kept, with the angle in degrees: rotZ =
            // 60 gives cos = 0.5, so q is half of Qy.
            verifica.setVar("q", ((asta.getQy() *Math.Cos(asta.getRotZ()*Math.PI/180))));
            // N1 is negated so that compression comes out positive, as the Ned property describes.
            verifica.setVar("Ned", -asta.N1);
            // Simply supported beam values: q = 10 and L = 6 give M = 10·36/8 = 45 and T = 10·6/2
            // = 30.
            verifica.setVar("M", verifica.q * Math.Pow(verifica.L,2)/8);
            verifica.setVar("T", verifica.q * verifica.L / 2);

            double gammaM = struttura.getGammaM();
            double fyk = struttura.getfyk();
            double Ey = struttura.getEs();

            double alfa = tip.getParameter("alfa");
            // A zero parameter is treated as missing and replaced by the default.
            if(alfa==0) alfa=0.21; // Acciaio laminato a caldo --> 0.21 -- Acciaio formato a freddo --> 0.34
            double riy = tip.getParameter("riy");
            // The factors turn cm⁴, cm² and cm³ into mm⁴, mm² and mm³, so the section values share
            // the millimetre unit of the width read below.
            double Iy = tip.getParameter("Iy")*10000; // cm4
            double A = tip.getParameter("A")*100; //cm2
            double Wely = tip.getParameter("Wely") * 1000; //cm3
            double Wply = tip.getParameter("Wply") * 1000; //cm3
            double Avz = tip.getParameter("Avz") * 100; //cm2
            double tf = tip.getParameter("tf"); // cm
            double sez= tip.Forma2D.getLarghezza(uSdM_L.mm);
            double hez = tip.Forma2D.getLunghezza(uSdM_L.mm);

            // With A = 10 cm² (1000 mm²), fyk = 355 and gammaM = 1.05, the product is 338095 and
            // the division by 1000 leaves Nrd ≈ 338.1 in the kN unit of the property.
            double Nrd = A* fyk/gammaM;
            Nrd /= 1000;

            verifica.setVar("Nrd", Nrd);
            // Both sides are compared as absolute values, so tension and compression are checked
            // alike, and equality counts as passing.
            if (Math.Abs(verifica.Ned) <= Math.Abs(verifica.Nrd)) verifica.setVar("VerificaSN", "SI");
            else verifica.setVar("VerificaSN", "NO");

            verifica.setVar("alfa", alfa);

            // The buckling length is 0.7 times L, so L = 5 gives Scr = 3.5.
            double kappa = 0.7;
            double Scr = kappa * verifica.L;
            // The chain runs from lamdas (built from Scr, Ey, fyk, Iy and A) to fi (from alfa and
            // lamdas) and then to chi (from fi and lamdas). The lambda stored below is computed
            // separately from Scr and riy.
            double lamdas = selbeZa.verStruct.getLamdas(Scr,Ey, fyk, Iy, A);
            double fi = selbeZa.verStruct.getFi(alfa, lamdas);
            double chi = selbeZa.verStruct.getChi(fi, lamdas);

            verifica.setVar("lambda", selbeZa.verStruct.getLamda(Scr,riy));
            verifica.setVar("fi", fi);
            verifica.setVar("chi", chi);

            // Nbrd reuses Nrd, which is already in kN, scaled by chi.
            double Nbrd = chi*Nrd;

            verifica.setVar("Nbrd", Nbrd);
            if (Math.Abs(verifica.Ned) <= Math.Abs(verifica.Nbrd)) verifica.setVar("VerificaNc", "SI");
            else verifica.setVar("VerificaNc", "NO");

            double Mrd = 0;
            // Classes 1 and 2 use the plastic modulus reduced by the axial ratio; higher classes
            // use the elastic modulus with no axial reduction.
            if (asta.Classe <= 2)
            {
                // The ratio uses the local Nrd, which has already been divided by 1000, so it
                // matches Ned in kN.
                double N_Rapporto = Math.Abs(verifica.Ned / Nrd);
                double Mply = Wply * fyk / gammaM;
                if (tip.Forma2D.Tipo.Equals("IPE") || tip.Forma2D.Tipo.StartsWith("HE"))
                {
                    // tf is in cm, so the factor 10 turns it into mm to match sez. With n = 0.2
                    // and Asa = 0.4, Mrd = Mply·0.8/0.8, which equals Mply.
                    double Asa = (A - 2 * sez * tf * 10) / A;
                    Mrd = Mply * (1 - N_Rapporto) / (1 - 0.5 * Asa);
                }
                else
                {
                    Mrd = Mply * (1 - N_Rapporto);
                }
                // An axial ratio above 1 would make the moment negative, so it is floored at zero.
                if (Mrd < 0) Mrd = 0;
            }
            else
            {
                Mrd = Wely * fyk / gammaM;
            }
            
            // Dividing by 10⁶ turns the N·mm product into the kNm unit declared on Mrd.
            Mrd /= 1000000;
            verifica.setVar("Mrd", Mrd);

            // Shear resistance is the shear area times the design yield stress divided by √3, then
            // scaled to kN by the division below.
            double Vrd = (Avz * fyk / gammaM) / Math.Sqrt(3);

            Vrd /= 1000;
            verifica.setVar("Vrd", Vrd);
            // The check passes only if both the moment and the shear are within their resistances;
            // one failure gives NO.
            if (Math.Abs(verifica.M) <= Math.Abs(verifica.Mrd)  && (Math.Abs(verifica.T) <= Math.Abs(verifica.Vrd))) verifica.setVar("VerificaPTF", "SI");
            else verifica.setVar("VerificaPTF", "NO");


            // The object is added to the component only after every variable has been written.
            component.addNewObject(verifica);
            return verifica;
        }




        #endregion

        #region Commandi Actions
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 the mode picks the column list of one check section: 1 for axial
            // force, 2 for buckling and 3 for bending/shear. Any other mode leaves columns as they
            // were.
            if (ac.cmd == 1)
            {
                if (ac.mode == 1) ac.columns = "Asta;Tipologia;L;Ned;Nrd;VerificaSN";
                else if (ac.mode == 2) ac.columns = "Asta;Tipologia;L;lambda;alfa;fi;chi;Ned;Nbrd;VerificaNc";
                else if (ac.mode == 3) ac.columns = "Asta;Tipologia;L;q;Ned;M;T;Mrd;Vrd;VerificaPTF";
            }
            return ac;
        }
        #endregion

        #region "Proprietà oggetto"

        #region "A) Generale"

        /// <summary>
        /// None of these properties has a setter; each one returns a variable that add wrote, so
        /// they stay empty until add has run.
        /// </summary>
        [Description("Nome asta")]
        [Category(catGenerale)]
        public string Asta
        {
            get { return getVarS("Asta"); }
        }

        [Description("Tipologia")]
        [Category(catGenerale)]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
        }

        [SdM(uSdM.m,uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'asta")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double L
        {
            get { return (double)getVarD("L"); }
        }

    
        #endregion
        #region "B) Verifica SLU sforzo normale"
        /// <summary>
        /// Ned and Nrd are stored in kN and compared by magnitude in add.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Ned")]
        [Description("Sforzo normale di calcolo: positivo di compressione/negativo di trazione")]
        [Category(catSLU_SforzoNormale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ned
        {
            get { return (double)getVarD("Ned"); }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Nrd")]
        [Description("Sforzo normale resistente")]
        [Category(catSLU_SforzoNormale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Nrd
        {
            get { return (double)getVarD("Nrd"); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica a sforzo normale")]
        [Category(catSLU_SforzoNormale)]
        public string VerificaSN
        {
            get { return getVarS("VerificaSN"); }
        }
        #endregion
        #region "C) Verifica SLU instabilità a compressione"
        [DisplayName("lambda")]
        [Description("Snellezza")]
        [Category(catSLU_Instabilità)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double lambda
        {
            get { return (double)getVarD("lambda"); }
        }
        [DisplayName("alfa")]
        [Description("Coeff. alfa")]
        [Category(catSLU_Instabilità)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double alfa
        {
            get { return (double)getVarD("alfa"); }
        }
        [DisplayName("fi")]
        [Description("Coeff. fi")]
        [Category(catSLU_Instabilità)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fi
        {
            get { return (double)getVarD("fi"); }
        }
        [DisplayName("chi")]
        [Description("Coeff. chi")]
        [Category(catSLU_Instabilità)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double chi
        {
            get { return (double)getVarD("chi"); }
        }
        /// <summary>
        /// Nbrd is the buckling-reduced resistance, chi times Nrd, compared against Ned for
        /// VerificaNc.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Nbrd")]
        [Description("Sforzo normale resistente per asta compressa")]
        [Category(catSLU_Instabilità)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Nbrd
        {
            get { return (double)getVarD("Nbrd"); }
        }
        [DisplayName("Verifica")]
        [Description("Verifica instabilità")]
        [Category(catSLU_Instabilità)]
        public string VerificaNc
        {
            get { return getVarS("VerificaNc"); }
        }
       
        #endregion
        #region "D) Verifica SLU locale a presso/tensoflessione"

        /// <summary>
        /// q is the load component computed from Qy and rotZ, in kN per metre.
        /// </summary>
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("q")]
        [Description("Carico distribuito agente direttamente sull'asta")]
        [Category(catSLU_LocalePTF)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double q
        {
            get { return (double)getVarD("q"); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("M")]
        [Description("Momento agente nell'asta")]
        [Category(catSLU_LocalePTF)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double M
        {
            get { return (double)getVarD("M"); }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("T")]
        [Description("Sforzo di taglio agente nell'asta")]
        [Category(catSLU_LocalePTF)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double T
        {
            get { return (double)getVarD("T"); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Mrd")]
        [Description("Momento resistente dell'asta")]
        [Category(catSLU_LocalePTF)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mrd
        {
            get { return (double)getVarD("Mrd"); }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Vrd")]
        [Description("Taglio resistente dell'asta")]
        [Category(catSLU_LocalePTF)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vrd
        {
            get { return (double)getVarD("Vrd"); }
        }
        /// <summary>
        /// This result combines the moment and shear comparisons made in add.
        /// </summary>
        [DisplayName("Verifica")]
        [Description("Verifica instabilità")]
        [Category(catSLU_LocalePTF)]
        public string VerificaPTF
        {
            get { return getVarS("VerificaPTF"); }
        }
        #endregion





        #endregion
    }
}
