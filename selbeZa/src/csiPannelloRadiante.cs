/*
 * Models a radiant heating panel as a flow terminal. Its area and required heat load live in the
 * object's variable store, and its pipe data is read from the assigned tipologia. Nominal output
 * is the tipologia's per-square-metre output, interpolated by getQTipologia, times the area.
 * calcQnom takes its temperatures from the collector reached through getCollettore: first the type
 * 549 link whose Recapito matches this panel's link name, then the type 481 element named by that
 * link's Origine. Qcalc, Gcalc and DTcalc are only read in this class, and getVerifica compares
 * Qcalc with Qfab. Two commands are added to the base list in getCommands and dispatched by title
 * in ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace selbeZa
{
    /// <summary>
    /// Pannelli radianti
    /// </summary>
    public class csiPannelloRadiante : csiFlowTerminal, ICsiElementoImpianto
    {
        #region Proprietà
        /// <summary>
        /// Area di riferimento del pannello (default e eventuale)
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq), Category(catProgetto), DisplayName("Superficie"), Description("Superficie  dell'area")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Superficie
        {
            // Stored under the key "Superficie". getSuperficie returns it, and both calcQnom and
            // calcQeff multiply the per-square-metre output by it.
            get { return getVarD("Superficie"); }
            set { setVar("Superficie", value); }
        }
        [SdM(uSdM.mm, uSdM.mm), Category(catTipologia), Description("Diametro esterno")]
        public double De
        {
            get
            {
                // The value comes from the tipologia parameter "De" and is handed to setVarD under
                // the same key. The getter returns whatever setVarD returns, so every read goes
                // back to the tipologia.
                double val = this.getTipologia().getParameter("De");
                return setVarD("De", val);
            }

        }
        [SdM(uSdM.mm, uSdM.mm), Category(catTipologia), Description("Diametro interno")]
        public double Di
        {
            get
            {
                // Same pattern as De, using the tipologia parameter and key "Di".
                double val = this.getTipologia().getParameter("Di");
                return setVarD("Di", val);
            }

        }
        [SdM(uSdM.cm, uSdM.cm), Category(catTipologia), Description("Interasse")]
        public double Interasse
        {
            get
            {
                // Same pattern as De, using the key "Interasse".
                double val = this.getTipologia().getParameter("Interasse");
                return setVarD("Interasse", val);
            }

        }
        /// <summary>
        /// Fabbisogno termico in funzione dell'ambiente da riscaldare 
        /// </summary>
        [SdM(uSdM.W, uSdM.W), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), Category(catProgetto), DisplayName("Fabbisogno termico"), Description("Fabbisogno termico in funzione dell'ambiente da riscaldare pari a:\r\nfabbisogno termico del vano se è presente un solo pannello\r\nfabbisogno parziale se ne sono presenti più di uno")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qfab
        {
            // Can be entered directly or estimated through calc when edited with the calc editor.
            // getVerifica compares it with Qcalc, and copyFrom carries it over.
            get { return getVarD("Qfab"); }
            set { setVar("Qfab", value); }
        }

        /// <summary>
        /// Potenza termica nominale di progetto
        /// </summary>
        [SdM(uSdM.W, uSdM.W), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), Category(catProgetto), DisplayName("Potenza termica nominale"), Description("Potenza termica nominale in funzione delle caratteristiche del pannello e delle impostazioni al collettore")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qnom
        {
            // Recomputed by calcQnom on every read and passed through setVarD under "Qnom". There
            // is no setter, so the value always follows the current tipologia, collector and area.
            get { return setVarD("Qnom", this.calcQnom()); }
        }
        
        /// <summary>
        /// Potenza termica in fase di calcolo
        /// </summary>
        [SdM(uSdM.W, uSdM.W), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), Category(catCalcolo), DisplayName("Potenza termica effettiva"), Description("Potenza termica risultante dal calcolo dell'impianto in funzione della effettiva portata circolante")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qcalc
        {
            // No setter and nothing in this class writes "Qcalc", so it returns whatever is stored
            // under that key. getImpiantoProperty and getVerifica both depend on it.
            get { return getVarD("Qcalc"); }
        }

        /// <summary>
        /// Portata in fase di calcolo
        /// </summary>
        [SdM(uSdM.litri_h, uSdM.litri_h), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), Category(catCalcolo), DisplayName("Portata"), Description("Portata risultante dal calcolo dell'impianto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Gcalc
        {
            // Read-only here, returning the value stored under "Gcalc".
            get { return getVarD("Gcalc"); }
        }

        /// <summary>
        /// DT in fase di calcolo
        /// </summary>
        [SdM(uSdM.gradoc, uSdM.grado_c), Category(catCalcolo), DisplayName("DT"), Description("DT effettivo risultante dal calcolo dell'impianto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DTcalc
        {
            // Read-only here, returning the value stored under "DTcalc".
            get { return getVarD("DTcalc"); }
        }

        #endregion

        /// <summary>
        /// Starts as null and is not filled in this class. It supplies the choices that
        /// objStringConverter offers for a property named Interasse.
        /// </summary>
        public static string[] _ListofInterassi = null;
        /// <summary>
        /// A PropertyGrid sorts categories alphabetically, so the K), P) and T) prefixes fix the
        /// order of these three groups.
        /// </summary>
        public const string catTipologia = "K) Tipologia";
        public const string catProgetto = "P) Progetto";
        public const string catCalcolo = "T) Calcolo";

        #region Comuni
        /// <summary>
        /// Makes a string property a closed drop-down, since both methods return true. Only a
        /// property named "Interasse" gets values; any other name gets null.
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
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The choices come from the static _ListofInterassi, so every instance shares one
                // list.
                if (context.PropertyDescriptor.Name.Equals("Interasse")) return new StandardValuesCollection(_ListofInterassi);
                else return null;
            }
        }

        /// <summary>
        /// Unlike the other two constructors, this one never calls init.
        /// </summary>
        public csiPannelloRadiante(csiComponent component) : base(component)
        {
        }
        public csiPannelloRadiante(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// init runs only when bInit is true, so a caller passing false must initialise the object
        /// itself.
        /// </summary>
        public csiPannelloRadiante(csiComponent component, int index, bool bInit) : base(component, index, bInit)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        public override void init()
        {
            // The base initialisation runs first, then csiEdificio.checkVani is called on the
            // owning component.
            base.init();
            csiEdificio.checkVani(this.component);
        }
        public override string objectName()
        {
            return "PannelloRadiante";
        }
        public override string objectListName()
        {
            return "PannelliRadianti";
        }
        public override int csiType()
        {
            return 552;
        }
        public override int getIcon(int mode)
        {
            return 1219;
        }
        public override int csiParent()
        {
            return 407;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Vano", "Nome" };
        }
        #endregion

        #region Funzioni
        public override string getTooltip(csiDrawMode mode)
        {
            // Example result: "PannelloRadiante.P1", the tipologia name and description in
            // brackets, "Superficie=12.5 mq" and "Qfab/Qcalc=1620/1500", one per line. The "0.##"
            // format drops trailing zeros, so an area of 12.50 prints as 12.5. The tipologia line
            // is skipped when there is none.
            string S = objectName() + "." + Nome;
            csiTipologia tp = this.getTipologia();
            if (tp != null) S += "\r\n" + tp.Nome + " (" + tp.Descrizione + ")";
            S += "\r\nSuperficie=" + this.getSuperficie().ToString("0.##") + " mq";
            S += "\r\nQfab/Qcalc=" + Qfab.ToString("0") + "/" + Qcalc.ToString("0") ;
            return S;
        }

        /// <summary>
        /// Copia variabili
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException if csiObj is not a csiPannelloRadiante. Beyond
            // the base copy, only Qfab and Superficie are copied; the other values are derived or
            // read-only.
            csiPannelloRadiante obj = (csiPannelloRadiante)csiObj;
            Qfab = obj.Qfab;
            Superficie = obj.Superficie;
        }
        /// <summary>
        /// Raggruppa le proprietà di questo oggetto 
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            // Keeps every property hidden by the base class and also hides "Tipo".
            List<string> list = new List<string>(base.getHideProperties());
            list.Add("Tipo");
            return list.ToArray();
        }

        public override string getGeometryType(string viewtype)
        {
            // The comparisons are case-sensitive. "pianta" yields "areale", "schema" and "3D"
            // yield "puntuale", and any other view gets an empty string.
            if (viewtype.Equals("pianta")) return "areale";
            else if (viewtype.Equals("schema") || viewtype.Equals("3D")) return "puntuale";
            else return "";
        }
        public override double getSuperficie()
        {
            return this.Superficie;
        }
        /// <summary>
        /// restituisce il punto del pannello (centro)
        /// </summary>
        /// <returns></returns>
        public point3D getImpiantoPoint(int drawmode)
        {
            // drawmode is not used, so the first point is returned in every draw mode.
            return getPoint(0);
        }
        /// <summary>
        /// Restituisce l'elemento successivo dell'impianto
        /// </summary>
        /// <returns></returns>
        public override ICsiElementoImpianto getImpiantoNext()
        {
            // The next element is the type 549 object whose Origine equals this panel's link name.
            // A match that does not implement ICsiElementoImpianto makes the cast throw, while
            // null passes through.
            return (ICsiElementoImpianto)component.getObject(549, "Origine", getLinkName());
        }
        /// <summary>
        /// Restituisce l'elemento precedente dell'impianto
        /// </summary>
        /// <returns></returns>
        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            // Mirrors getImpiantoNext by matching on Recapito instead. getCollettore uses the same
            // lookup as its first step.
            return (ICsiElementoImpianto)component.getObject(549, "Recapito", getLinkName());
        }
        /// <summary>
        /// Restituisce proprietà dell'impianto in propagazione normale o inversa (dir=1 normale, dir=-1 inversa, end ultimo elemento giunto)
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="dir"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            // Only "Q" is answered, with Qcalc. dir and end are ignored, and any other name yields
            // 0.
            double val = 0;
            if (Name.Equals("Q")) return this.Qcalc;
            return val;
        }
        /// <summary>
        /// Verifica di corretto funzionamento dell'impianto
        /// </summary>
        /// <param name="mode"></param>
        /// <returns>Soddisfazione dei requisiti</returns>
        public override csiVerifica getVerifica(int mode)
        {
            // mode is not consulted. The initial "Non disponibile" status is always replaced, by
            // "OK" or by the shortfall message.
            csiVerifica cv = new csiVerifica("Non disponibile", false);
            //mode 0 verifica energetica fabbisogno/potenza nominale
            cv.bResult = this.Qcalc >= this.Qfab;
            cv.status = "OK";            
            if (this.Qcalc < this.Qfab) cv.status = "Potenza termica di calcolo < Fabbisogno termico di progetto " + this.Qcalc.ToString("0") + "<" + this.Qfab.ToString("0");

            return cv;
        }
        /// <summary>
        /// Potenza termica teorica in base alle caratteristiche del pannello e del collettore
        /// </summary>
        /// <returns></returns>
        public double calcQnom()
        {
            double q = 0;
            
            csiTipologia t = this.getTipologia();
            if(t != null)
            {
                // Defaults used when no collector is found: 45 for the flow temperature and 5 for
                // the temperature difference.
                double vmax = 45;
                double dt = 5;
                csiCollettoreTermico coll = this.getCollettore();
                if (coll != null)
                {
                    // With a collector, Tm becomes the flow temperature and Tm minus Tr the
                    // difference. For example, Tm 40 and Tr 35 give vmax 40 and dt 5.
                    vmax = coll.getVarD("Tm");
                    double vmin = coll.getVarD("Tr");
                    dt = vmax - vmin;
                }
                double qp = getQTipologia(this.getTipologia(), vmax, dt);
                // Without a tipologia the method returns 0 and skips the collector lookup
                // entirely.
                q = qp * this.getSuperficie();
            }
            return q;
        }
        /// <summary>
        /// Potenza termica effettiva in base alle caratteristiche del pannello e temperature impianto
        /// </summary>
        /// <param name="Tmax"></param>
        /// <param name="DT"></param>
        /// <param name="Ta"></param>
        /// <returns></returns>
        public double calcQeff(double Tmax, double DT, double Ta)
        {
            double q = 0;
            // Uses the same interpolation as calcQnom, but with the caller's temperatures instead
            // of the collector's.
            double qp = getQTipologia(this.getTipologia(), Tmax, DT);
            q = qp * this.getSuperficie();
            return q;
        }
        /// <summary>
        /// Variabili di calcolo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override double calc(object sender, string varname, double value)
        {
            // Only "Qfab" is handled; every other variable returns the incoming value unchanged.
            if (varname.Equals("Qfab"))
            {
                // Asks for the room area within "[1,100]" with a default of "20". An empty reply
                // leaves the current value.
                string S = csiActionCommand.getInputNumber(component, this, "Superficie vano mq", "[1,100]", "20", 300);
                if (!S.Equals(""))
                {
                    return System.Convert.ToDouble(S) * 2.7 * 30;
                }
                else return value;
            }
            else return value;
        }
        public csiCollettoreTermico getCollettore()
        {
            csiObject o = component.getObject(549, "Recapito", this.getLinkName());
            if (o != null)
            {
                // The collector is the type 481 element whose link name equals the link's Origine.
                // It returns null if either the link or the element is missing, and the cast
                // throws if the element is some other class.
                csiObject o1 = component.getElementByLinkName(481, o.getVarS("Origine"));
                if (o1 != null) return (csiCollettoreTermico)o1;
            }
            return null;
        }
        /// <summary>
        /// Restituisce la Potenza termica del pannello al m2 di superficie funzione delle procedure di calcolo
        /// </summary>
        /// <param name="tipologia"></param>
        /// <param name="Tm"></param>
        /// <param name="dT"></param>
        /// <returns></returns>
        public static double getQTipologia(csiTipologia tipologia, double Tm, double dT)
        {
            // Qmin and Qmax each hold five '#'-separated numbers: dT, a first Tm and its Q, then a
            // second Tm and its Q. A missing parameter, or a count other than five, yields 0.
            string Qmin = tipologia.getParameterS("Qmin");
            string Qmax = tipologia.getParameterS("Qmax");
            if(Qmin.Equals("") || Qmax.Equals(""))return 0;        

            string[] min = Qmin.Split(new char[] { '#' }); 
            string[] max = Qmax.Split(new char[] { '#' }); 
            if (min == null || max == null) return 0;
            if (min.Length != 5 || max.Length != 5) return 0;
            double dT1 = Convert.ToDouble(min[0]);
            double Tm1 = Convert.ToDouble(min[1]);
            double Q1 = Convert.ToDouble(min[2]);
            double Tm2 = Convert.ToDouble(min[3]);
            double Q2 = Convert.ToDouble(min[4]);

            double dT2 = Convert.ToDouble(max[0]);
            double Tm3 = Convert.ToDouble(max[1]);
            double Q3 = Convert.ToDouble(max[2]);
            double Tm4 = Convert.ToDouble(max[3]);
            double Q4 = Convert.ToDouble(max[4]);

            // Each line gives a straight-line Q at the requested Tm, extrapolating outside the two
            // points. For example, min "10#40#50#50#80" at Tm 45 gives 50 + 30/10*5 = 65.
            double QdTm1 = Q1 + (Q2 - Q1) / (Tm2 - Tm1) * (Tm - Tm1);
            // Likewise, max "5#40#80#50#120" at Tm 45 gives 80 + 40/10*5 = 100.
            double QdTm0 = Q3 + (Q4 - Q3) / (Tm4 - Tm3) * (Tm - Tm3);

            // Interpolates linearly in dT between the two lines. With the figures above, dT 5
            // gives 100 and dT 10 gives 100 - 35/5*5 = 65, matching the Qmax and Qmin rows at
            // their own dT.
            double Qwanted = QdTm0 - (QdTm0 - QdTm1) / (dT1 - dT2) * (dT - dT2);
            return Qwanted;
        }
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Presets Stile and Tipologia on the object being created, and does nothing when the
            // request carries no object.
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "PannelloRadiante");
                req.ac.csiObj.setVar("Tipologia", "PANRAD-Pex17x2-I10-R392");
            }
        }
        /// <summary>
        /// Restituisce il comando da usare nel caso della passaggio negli schemi idraulici
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Only cmd 1 in mode 0 gets the column list "Nome;Tipologia;Stile"; every other
                // command is returned unchanged.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Stile";
            }
            return ac;
        }
        /// <summary>
        /// Restituisce la lista dei comandi
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> list = base.getCommands();
            // The base list may be null, so an empty dictionary is used in its place.
            if (Object.Equals(list, null)) list = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = null;
            ac = new csiActionCommand(this.component, this);
            // Numbering continues after the base entries: with three base commands, "Dimensiona"
            // is 4 and "Carico termico" is 5. Titles are the keys, so a base entry with the same
            // title would make Add throw ArgumentException.
            ac.cmd = list.Count + 1;
            ac.bSend2obj = true;
            ac.icon = 1219;
            ac.bCADView = true;
            ac.title = "Dimensiona";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            list.Add(ac.title, ac);
            ac = new csiActionCommand( this.component, this);
            ac.cmd = list.Count + 1;
            ac.bSend2obj = true;
            ac.icon = 1133;
            ac.bCADView = true;
            ac.title = "Carico termico";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            list.Add(ac.title, ac);
            return list;
        }
        /// <summary>
        /// Eseguire azioni
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a title using a freshly built getCommands
            // list. Titles other than the two added here fall through to the base class.
            string itemName = component.getCommandKey(getCommands(), action);
            if (itemName.Equals("Dimensiona"))
            {//dimensionamento
                // Fetches the calculator object of type 3288 at index 1 and passes it Qfab and the
                // tipologia before sending command 6, targeted by the calculator's csiType.
                csiCalcPannelloRadiante cal = (csiCalcPannelloRadiante)component.getObject(3288, 1);
                if (cal != null)
                {
                    cal.Qamb = Qfab;
                    cal.Tipologia = Tipologia;
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.cmd = 6;
                    ac.ot_type = cal.csiType();
                    this.component.handleCommand(ac);
                }
                // Returns true even when no calculator was found, so the base class never sees
                // this action.
                return true;
            }
            else if (itemName.Equals("Carico termico"))
            {//carico termico
                // Like "Dimensiona", but the type 3286 calculator receives no values before
                // command 6 is sent, and true is returned either way.
                csiCalcCarichiTermici cal = (csiCalcCarichiTermici)component.getObject(3286, 1);
                if (cal != null)
                {
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.cmd = 6;
                    ac.ot_type = cal.csiType();
                    this.component.handleCommand(ac);
                }
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

    }
}
