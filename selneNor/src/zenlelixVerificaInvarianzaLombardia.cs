/*
 * Classifies a development for the hydraulic-invariance check and derives its regulatory limits.
 * update sums area and area-weighted runoff over every type-530 object. From those sums and the
 * criticality zone Livello it sets the intervention class, the proposed procedure, Qmax and the
 * specific and total minimum volume. Setting Livello reruns update. printAllegato fills an annex
 * template that needs the objects of types 608, 609 and 610. The design object reads Stot, Phi,
 * Qmax and getVmin from here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

using selneNor.core;

using ZenlelixDxf;
using ZenlelixDxf.Entities;
using ZenlelixDxf.Calc;

namespace selneNor
{
    public class zenlelixVerificaInvarianzaLombardia : zenlelixObject
    {
        public zenlelixVerificaInvarianzaLombardia(zenlelixComponent component) : base(component) { }
        public zenlelixVerificaInvarianzaLombardia(zenlelixComponent component, int index) : base(component, index) { init(); }
        public override void setDefault()
        {
            base.setDefault();
        }
        //registrazione-------------------------------------------------------------
        public override void init()
        {
            base.init();

            // Cp becomes 1 only when zero, which leaves zone A volumes unscaled until the user
            // sets it.
            if (Cp == 0) Cp = 1;

            // Stot and Phi are cleared because update writes them only when type-530 objects
            // exist.
            setVar("Stot", 0);
            setVar("Phi", 0);
            setVar("Qmax", getQmax());

            update();
        }
        public override string objectName() { return "VerificaInvarianzaLombardia"; }
        /// <summary>
        /// The design object looks this object up by this type number.
        /// </summary>
        public override int zenlelixType() { return 607; }
        public override int getIcon(int mode) { return 1037; }
        public override bool isSingle() { return true; }

        private const string catGenerale = "A) Generale";

        public override string printDocument(int index, string title, int mode)
        {
            // The template number is the print index, so only object.Template.4.docx and
            // object.Template.5.docx are used.
            string template = component.getOutputPath() + "invarianza\\object.Template." + index + ".docx";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            // Indices 4 and 5 hand printAllegato to PrintProcess; any other index prints nothing.
            // An empty string is returned in every case.
            switch (index)
            {
                case 4:
                case 5:
                    cmd.PrintProcess(title, printAllegato, template, mode);
                    break;
            }

            return "";
        }

        public string printAllegato(string template, int mode)
        {
            // Progress starts at 15, and the document steps below raise it through 30 to 100.
            component.printProcess = 15;
            zenlelixObject[] objs = new zenlelixObject[3];
            objs[0] = component.getObject(608, 1);
            objs[1] = component.getObject(609, 1);
            objs[2] = component.getObject(610, 1);

            // The annex is produced only when all three objects exist. Otherwise, or on any
            // exception while rendering, an empty string replaces the output path.
            if (objs[0] != null && objs[1] != null && objs[2] != null)
            {
                try
                {
                    zenlelixPrintDocument docpr = new zenlelixPrintDocument(component, objs[0].objectName(), 1);
                    // Mode 0 uses the configured viewing format, pdf by default; any other mode
                    // uses the editing format, docx by default.
                    if (mode == 0) //pdf
                        docpr.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
                    else
                        docpr.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));
                    docpr.open(template);
                    docpr.setProcess(30);
                    docpr.testConditionalBlocks();
                    docpr.setProcess(50);
                    docpr.expandBlocks();
                    docpr.setProcess(60);
                    docpr.expandTables(true);
                    docpr.setProcess(80);
                    docpr.convertText();
                    docpr.trim();
                    docpr.setProcess(100);
                    docpr.close();
                    return docpr.getOutput();
                }
                catch
                {
                    return "";
                }
            }
            else
                return "";
        }

        #region ------------------ Livello criticità -----------------
        /// <summary>
        /// checkProceduraProposta compares Livello to these names exactly, while the volume and
        /// discharge rules match only the substrings Area A and Area B.
        /// </summary>
        public static string[] _ListofLivelloCriticità = new string[] { "Area A - criticità alta", "Area B - criticità media", "Area C - criticità bassa" };
        public static string[] _ListofClasseIntervento = new string[] { "Classe 0 - Impermeabilizzazione potenziale qualsiasi", "Classe 1 - Impermeabilizzazione potenziale bassa", "Classe 2 - Impermeabilizzazione potenziale media", "Classe 3 - Impermeabilizzazione potenziale alta" };
        /// <summary>
        /// checkProceduraProposta picks from these by position.
        /// </summary>
        public static string[] _ListofProcedura = new string[] { "Requisiti minimi (art.12 c.1)", "Requisiti minimi (art.12 c.2)", "Metodo delle sole piogge (art.11 c.2d)", "Procedura dettagliata (art.11 c.2d)" };
        
        public void checkCriticità()
        {
        }

        public void checkClasseIntervento()
        {
            // Thresholds on Stot in m² and on Phi. Up to 300 m² is class 0. Up to 1000 m² is class
            // 1 when Phi ≤ 0.4, class 2 otherwise. Up to 10000 m² is class 2. Up to 100000 m² is
            // class 2 when Phi ≤ 0.4, class 3 otherwise. Anything larger is class 3. For example,
            // 800 m² at Phi 0.6 gives class 2.
            if (Stot <= 300)
                setVar("Classe", _ListofClasseIntervento[0]);
            else if (Stot <= 1000 && Phi <= 0.4)
                setVar("Classe", _ListofClasseIntervento[1]);
            else if (Stot <= 1000)
                setVar("Classe", _ListofClasseIntervento[2]);
            else if (Stot <= 10000)
                setVar("Classe", _ListofClasseIntervento[2]);
            else if (Stot <= 100000 && Phi <= 0.4)
                setVar("Classe", _ListofClasseIntervento[2]);
            else if (Stot <= 100000)
                setVar("Classe", _ListofClasseIntervento[3]);
            else if (Stot > 100000)
                setVar("Classe", _ListofClasseIntervento[3]);

        }
        public void checkProceduraProposta()
        {
            // Reads Classe, so checkClasseIntervento must run first. Class 0 maps to art.12 c.1
            // and class 1 to art.12 c.2. Class 2 gets the rain-only method in zone A or B, and
            // class 3 gets the detailed procedure there; any other zone gets art.12 c.2. If no
            // prefix matches, the stored proposal is left unchanged.
            if (Classe.StartsWith("Classe 0"))
                setVar("ProceduraProposta", _ListofProcedura[0]);
            else if (Classe.StartsWith("Classe 1"))
                setVar("ProceduraProposta", _ListofProcedura[1]);
            else if (Classe.StartsWith("Classe 2"))
            {
                if (Livello.Equals(_ListofLivelloCriticità[0]) || Livello.Equals(_ListofLivelloCriticità[1]))
                    setVar("ProceduraProposta", _ListofProcedura[2]);
                else
                    setVar("ProceduraProposta", _ListofProcedura[1]);
            }
            else if (Classe.StartsWith("Classe 3"))
            {
                if (Livello.Equals(_ListofLivelloCriticità[0]) || Livello.Equals(_ListofLivelloCriticità[1]))
                    setVar("ProceduraProposta", _ListofProcedura[3]);
                else
                    setVar("ProceduraProposta", _ListofProcedura[1]);
            }

        }

        public double getVminSpecifico()
        {
            // Specific volume per hectare of runoff area: 800 for zone A, 500 for zone B, 400 for
            // any other zone.
            if (Livello.Contains("Area A"))
                return 800;
            else if (Livello.Contains("Area B"))
                return 500;
            else
                return 400;
        }

        public double getVmin()
        {
            // The minimum volume in m³ is Stot in hectares times Phi times the specific volume,
            // with Cp applied only in zone A. For 5000 m² at Phi 0.8: 0.5·0.8·800·Cp = 320·Cp in
            // zone A, and 0.5·0.8·500 = 200 in zone B.
            if (Livello.Contains("Area A"))
                return Stot / 10000.0 * Phi * getVminSpecifico() * Cp;
            else
                return Stot / 10000.0 * Phi * getVminSpecifico();
        }

        public double getQmax()
        {
            // Discharge limit in l/s/ha: 10 in zone A, 20 in every other zone.
            if (Livello.Contains("Area A"))
                return 10.0;
            else if (Livello.Contains("Area B"))
                return 20.0;
            else
                return 20.0;
        }
        #endregion

        public void update()
        {
            //calcolo
            double Stot = 0.0;
            // These locals shadow the Stot and Phi properties; only the setVar calls below change
            // the stored values.
            double Phi = 0.0;
            // Phi becomes the area-weighted mean: 1000 m² at 0.9 and 3000 m² at 0.3 give Stot 4000
            // and Phi (900 + 900) / 4000 = 0.45. When getObjects returns null, the stored Stot and
            // Phi are kept.
            zenlelixObject[] objects = component.getObjects(530);
            if (objects != null)
            {
                foreach (zenlelixObject obj in objects)
                {
                    Stot += obj.getVarD("Superficie");
                    Phi += obj.getVarD("Superficie") * obj.getVarD("Phi");
                }
                setVar("Stot", Stot);
                setVar("Phi", Stot > 0 ? Phi / Stot : 0);
            }

            // Order matters: the class is set before the procedure that reads it, and the limits
            // below use the Stot and Phi just stored.
            checkCriticità();
            checkClasseIntervento();
            checkProceduraProposta();
            //tot
            setVar("Qmax", getQmax());
            setVar("Vmin_spec", getVminSpecifico());
            setVar("Vmin", getVmin());
        }

        #region ------------------ verifica regolamento ------------------
        #region ------------------ attribute ------------------

        /// <summary>
        /// Multiplies the minimum volume in zone A only.
        /// </summary>
        [DisplayName("Coefficiente P")]
        [Description("Coefficiente P")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cp { get { return getVarD("Cp"); } set { setVar("Cp", value); update(); } }

        /// <summary>
        /// Closed drop-down lists for ProceduraAdottata and Livello; other properties get none.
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
                if (context.PropertyDescriptor.Name.Equals("ProceduraAdottata"))
                    return new StandardValuesCollection(_ListofProcedura);
                else if (context.PropertyDescriptor.Name.Equals("Livello"))
                    return new StandardValuesCollection(_ListofLivelloCriticità);
                else
                    return null;
            }
        }

        /// <summary>
        /// The setter calls update, so choosing a zone recomputes the class, the procedure, Qmax
        /// and the volumes together.
        /// </summary>
        [DisplayName("Livello di criticità")]
        [Description("Livello di criticità")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(0, 0, 0)]
        public string Livello { get { return getVarS("Livello"); } set { setVar("Livello", value); update(); } }

        [SdMAttribute(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        [DisplayName("Q.massima scaricabile")]
        [Description("Portata massima scaricabile")]
        [Category(catGenerale)]
        public double Qmax { get { return getVarD("Qmax"); } }

        [SdMAttribute(uSdM.mc_ha, uSdM.mc_ha)]
        [DisplayName("Volume minimo specifico")]
        [Description("Volume minimo specifica")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin_spec { get { return getVarD("Vmin_spec"); } }


        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo")]
        [Description("Volume minimo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin { get { return getVarD("Vmin"); } }

        /// <summary>
        /// Sum of Superficie over the type-530 objects, written by update.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie totale")]
        [Description("Superficie totale")]
        [Category(catGenerale)]
        public double Stot { get { return getVarD("Stot"); } }

        /// <summary>
        /// Area-weighted mean of the type-530 Phi values, written by update.
        /// </summary>
        [DisplayName("Coefficiente di afflusso medio")]
        [Description("Coefficiente di afflusso medio")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Phi { get { return getVarD("Phi"); } }
        
        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Tempo di corrivazione medio")]
        [Description("Tempo di corrivazione medio")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tc { get { return getVarD("Tc"); } set { setVar("Tc", value); } }     

        [DisplayName("Classe di intervento")]
        [Description("Classe di intervento")]
        [Category(catGenerale)]
        public string Classe { get { return getVarS("Classe"); } }

        /// <summary>
        /// Written by checkProceduraProposta; the user's own choice is kept apart in
        /// ProceduraAdottata.
        /// </summary>
        [DisplayName("Procedura proposta")]
        [Description("Procedura di calcolo suggerita dal regolamento in base alla classe di intervento e all'ambito territoriale")]
        [Category(catGenerale)]
        public string ProceduraProposta { get { return getVarS("ProceduraProposta"); } }

        /// <summary>
        /// Chosen independently of the proposal; getCheckString falls back to the first procedure.
        /// </summary>
        [DisplayName("Procedura adottata")]
        [Description("Procedura di calcolo adottata")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string ProceduraAdottata { get { return getCheckString("ProceduraAdottata", _ListofProcedura[0]); } set { setVar("ProceduraAdottata", value); } }

        #endregion

        #region ------------------ verifica ------------------

        #endregion
        #endregion

    }
}
