/*
 * Computes an invariance check from the project's draining areas. update() sums the surface, and
 * the surface weighted by Phi, over every core_RcAreaColante object, and stores the total surface
 * and the mean Phi. From these it picks an intervention class, then a proposed procedure from that
 * class and the chosen criticality level, and finally the specific and total minimum volumes and
 * the maximum discharge. Every value is kept as a named variable through setVar and read back
 * through properties, and the Livello and Cp setters call update() so the derived values follow
 * each edit. printDocument fills templates 4 and 5 using the objects of types 608, 609 and 610.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiVerificaInvarianzaLombardia : csiObject
    {
        /// <summary>
        /// getVminSpecifico and getQmax look for the substrings "Area A" and "Area B", and
        /// checkProceduraProposta compares against entries 0 and 1 exactly, so editing this text
        /// changes those results.
        /// </summary>
        public static string[] _ListofLivelloCriticità = new string[] { "Area A - criticità alta", "Area B - criticità media", "Area C - criticità bassa" };
        /// <summary>
        /// checkProceduraProposta matches these entries by their "Classe N" prefix, so each entry
        /// has to keep that prefix.
        /// </summary>
        public static string[] _ListofClasseIntervento = new string[] { "Classe 0 - Impermeabilizzazione potenziale qualsiasi", "Classe 1 - Impermeabilizzazione potenziale bassa", "Classe 2 - Impermeabilizzazione potenziale media", "Classe 3 - Impermeabilizzazione potenziale alta" };
        /// <summary>
        /// Order is significant: checkProceduraProposta picks entries by index, and entry 0 is the
        /// default passed for ProceduraAdottata.
        /// </summary>
        public static string[] _ListofProcedura = new string[] { "Requisiti minimi (art.12 c.1)", "Requisiti minimi (art.12 c.2)", "Metodo delle sole piogge (art.11 c.2d)", "Procedura dettagliata (art.11 c.2d)" };
        private const string catGenerale = "A) Generale";

        /// <summary>
        /// Uses index 0 and does not call init(), so no variables are seeded and nothing is
        /// computed.
        /// </summary>
        public csiVerificaInvarianzaLombardia(csiComponent component) : base(component, 0) { }

        public csiVerificaInvarianzaLombardia(csiComponent component, int index) : base(component, index) { init(); }

        public csiVerificaInvarianzaLombardia(csiComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }

        public override void setDefault() { base.setDefault(); }
        public override void init()
        {
            base.init();
            // Cp falls back to 1 so that Vmin in Area A is not multiplied by zero; the Cp setter
            // also runs update() at this point.
            if (Cp==0) Cp = 1;
            // Seeds Stot and Phi with 0, because update() only overwrites them when getObjects
            // returns a non-null array.
            setVar("Stot", 0);
            setVar("Phi", 0);
            setVar("Qmax", getQmax());
            update();
        }

        public override string objectName() { return "VerificaInvarianzaLombardia"; }

        public override int csiType() { return 607; }

        public override int getIcon(int mode) { return 1037; }

        public override bool isSingle() { return true; }

        public override string printDocument(int index, string title, int mode)
        {
            // For index 4 the template path is the output path followed by
            // "invarianza\object.Template.4.docx".
            string template = component.getOutputPath() + "invarianza\\object.Template." + index + ".docx";
            csiActionCommand cmd = new csiActionCommand(component, this);
            switch (index)
            {
                // Only indices 4 and 5 print anything, and the method returns "" in every case.
                case (4):
                case (5):
                    cmd.PrintProcess(title, printAllegato, template, mode);
                    break;
            }
            return "";
        }
        public string printAllegato(string template, int mode)
        {
            // Sets printProcess to 15 before the three objects are fetched.
            component.printProcess = 15;
            csiObject[] objects = new csiObject[3];

            objects[0] = component.getObject(608, 1);
            objects[1] = component.getObject(609, 1);
            objects[2] = component.getObject(610, 1);
            // If any of the three objects is missing, nothing is printed and the result is an
            // empty string.
            if (!(objects[0] != null && objects[1] != null && objects[2] != null)) return "";
            try
            {
                csiPrintDocument doc = new csiPrintDocument(component, objects[0].objectName(), 1);
                // Mode 0 selects the view format, which defaults to pdf; any other mode selects
                // the edit format, which defaults to docx.
                if (mode == 0)
                    doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
                else
                    doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
                doc.open(template);
                // The template passes through conditional blocks, block expansion, table expansion
                // and text conversion, in that order, and the progress value rises from 30 to 100
                // along the way.
                doc.setProcess(30);
                doc.testConditionalBlocks();
                doc.setProcess(50);
                doc.expandBlocks();
                doc.setProcess(60);
                doc.expandTables(true);
                doc.setProcess(80);
                doc.convertText();
                doc.trim();
                doc.setProcess(100);
                doc.close();
                return doc.getOutput();
            }
            catch
            {
                // Any exception during rendering gives the same empty result as a missing object.
                return "";
            }

        }

        public void checkCriticità()
        {

        }

        public void checkClasseIntervento()
        {
            // Bounds are inclusive. For example, Stot 300 gives Classe 0; Stot 800 with Phi 0.5
            // gives Classe 2; Stot 50000 gives Classe 2 with Phi 0.3 and Classe 3 with Phi 0.6.
            // Every Stot above 1000 and up to 10000 gives Classe 2 whatever Phi is.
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
            // Reads the Classe that checkClasseIntervento has just stored, so the two must run in
            // that order; if no prefix matches, ProceduraProposta keeps its previous value.
            if (Classe.StartsWith("Classe 0"))
                setVar("ProceduraProposta", _ListofProcedura[0]);
            else if (Classe.StartsWith("Classe 1"))
                setVar("ProceduraProposta", _ListofProcedura[1]);
            else if (Classe.StartsWith("Classe 2"))
            {
                // Comparison is exact, so Livello must be one of the list strings. Area A or B
                // leads to the rain-only method, and any other level leads to requisiti minimi
                // c.2.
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
            // Area A gives 800 and Area B gives 500; Area C, an empty level and any other text
            // give 400.
            if (Livello.Contains("Area A"))
                return 800;
            else if (Livello.Contains("Area B"))
                return 500;
            else
                return 400;
        }

        public double getVmin()
        {
            // Stot in m² is divided by 10000 to get hectares. Example: Stot 20000, Phi 0.5, Area
            // A, Cp 1.2 gives 2 × 0.5 × 800 × 1.2 = 960; in Area B the same figures give 2 × 0.5 ×
            // 500 = 500, since Cp is ignored.
            if (Livello.Contains("Area A"))
                return Stot / 10000 * Phi * getVminSpecifico() * Cp;
            else
                return Stot / 10000 * Phi * getVminSpecifico();
        }

        public double getQmax()
        {
            // Area A gives 10, and every other level gives 20.
            if (Livello.Contains("Area A"))
                return 10;
            else if (Livello.Contains("Area B"))
                return 20;
            else
                return 20;
        }

        public void update()
        {
            // Phi is the mean weighted by area. For example, areas of 1000 m² with Phi 0.9 and
            // 3000 m² with Phi 0.3 give areaphi 1800 and area 4000, so Phi is 0.45.
            double area = 0, areaphi = 0;
            csiObject[] objects = component.getObjects(eiEntityName.core_RcAreaColante);
            if (objects != null)
            {
                foreach (csiObject o in objects)
                {
                    area += o.getVarD("Superficie");
                    areaphi += o.getVarD("Superficie") * o.getVarD("Phi");
                }
                setVar("Stot", area);
                // When the total area is zero, Phi is set to 0 instead of dividing by zero.
                setVar("Phi", area > 0 ? areaphi / area : 0);
            }

            // The class depends on Stot and Phi, the procedure depends on Classe, and the volumes
            // depend on Stot, Phi and Livello, so the aggregation must come first and these calls
            // must stay in this order.
            checkCriticità();
            checkClasseIntervento();
            checkProceduraProposta();

            setVar("Qmax", getQmax());
            setVar("Vmin_spec", getVminSpecifico());
            setVar("Vmin", getVmin());

        }

        /// <summary>
        /// The setter runs update(), so the class, the proposed procedure and the volumes change as
        /// soon as the level is chosen; objStringConverter limits the choices to the criticality
        /// list.
        /// </summary>
        [DisplayName("Livello di criticità")]
        [Description("Livello di criticità")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(0, 0, 0)]
        public string Livello { get { return getVarS("Livello"); } set { setVar("Livello", value); update(); } }

        /// <summary>
        /// Cp only affects Vmin in Area A; its setter runs update() as well.
        /// </summary>
        [DisplayName("Coefficiente P")]
        [Description("Coefficiente P")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cp { get { return getVarD("Cp"); } set { setVar("Cp", value); update(); } }

        /// <summary>
        /// Qmax, Vmin_spec, Vmin, Stot, Phi, Classe and ProceduraProposta are read-only, and only
        /// init() and update() assign them.
        /// </summary>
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

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie totale")]
        [Description("Superficie totale")]
        [Category(catGenerale)]
        public double Stot { get { return getVarD("Stot"); } }

        [DisplayName("Coefficiente di afflusso medio")]
        [Description("Coefficiente di afflusso medio")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Phi { get { return getVarD("Phi"); } }

        /// <summary>
        /// Tc is only stored: its setter does not call update(), and no calculation here reads it.
        /// </summary>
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

        [DisplayName("Procedura proposta")]
        [Description("Procedura di calcolo suggerita dal regolamento in base alla classe di intervento e all'ambito territoriale")]
        [Category(catGenerale)]
        public string ProceduraProposta { get { return getVarS("ProceduraProposta"); } }

        /// <summary>
        /// Kept separate from ProceduraProposta and never changed by update(); the first procedure
        /// entry is passed as its default.
        /// </summary>
        [DisplayName("Procedura adottata")]
        [Description("Procedura di calcolo adottata")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string ProceduraAdottata { get { return getCheckString("ProceduraAdottata", _ListofProcedura[0]); } set { setVar("ProceduraAdottata", value); } }

        /// <summary>
        /// Gives Livello and ProceduraAdottata exclusive drop-down lists, choosing the list by the
        /// edited property's name.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Any other property name gets null rather than a list.
                if (context.PropertyDescriptor.Name.Equals("ProceduraAdottata"))
                    return new StandardValuesCollection(_ListofProcedura);
                else if (context.PropertyDescriptor.Name.Equals("Livello"))
                    return new StandardValuesCollection(_ListofLivelloCriticità);
                else
                    return null;
            }
        }

    }
}
