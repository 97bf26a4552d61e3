/*
 * Models a vertical flue or air duct as a flow segment whose stored per-level temperature,
 * velocity and pressure-loss results are shown as read-only properties, with roughness and
 * insulation thickness read from its tipologia. Several behaviours are switched off: the Origine
 * and Recapito properties are hidden, verification always passes and a verify check always
 * succeeds. getTooltip joins the temperature arrays with the component's buildings, one line per
 * building plus a final roof line. addToSchema is the entry point for creating one: it builds the
 * data row, names it, lays out a vertical polyline across the buildings' quota_pc levels and
 * registers it with the component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCondottoImpiantoFumi : csiFlowSegment
    {
        /// <summary>
        /// The letter prefixes fix the order of the categories when they are sorted by name.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catGeometria = "C) Geometria";
        const string catFumi = "R.1) Fumi";
        const string catAria = "R.2) Aria";

        public csiCondottoImpiantoFumi(csiComponent component) : base(component)
        {
        }
        public csiCondottoImpiantoFumi(csiComponent component, int index) : base(component, index)
        {
        }
        /// <summary>
        /// Only this overload runs init, so objects built with the other two constructors keep
        /// whatever type list was set last.
        /// </summary>
        public csiCondottoImpiantoFumi(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }
        public override void init()
        {
            base.init();
            // The list is assigned through the class name, so it replaces the type list shared by
            // every distribution element, not just this duct.
            csiDistributionFlowElement._ListofTipo = new string[] { "fumo", "aria", "coassiale" };
        }
        public override void setDefault()
        {
            base.setDefault();
            // Must run after base.setDefault so the generated name is the one that remains.
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName() { return "CondottoImpiantoFumi"; }
        public override string objectListName() { return "CondottiImpiantoFumi"; }
        public override Int32 csiType() { return OggettoType.OT_CondottoImpiantoFumi; }
        public override Int32 getIcon(int mode) { return Icons.IM_CondottoImpiantoFumi; }

        public override String[] getHideProperties()
        {
            // The base list is copied so the two extra entries don't change what the base returns.
            List<String> hidden = new List<String>(base.getHideProperties());

            hidden.Add("Origine");
            hidden.Add("Recapito");

            return hidden.ToArray();
        }
        public override String getTooltip(csiDrawMode mode)
        {
            String info;

            csiObject[] edifici = component.getObjectsFS(OggettoType.OT_Edificio, "","quota_pc");
            info = "Camino " + Nome;
            info += "\r\n" + Tipologia;
            info += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";

            // Without buildings only name, tipologia and length are shown, even if result arrays
            // exist.
            if (edifici != null && edifici.Length > 0)
            {
                // Sections follow the type: "fumo" shows only flue gas, "aria" only air, and
                // "coassiale" contains neither word, so both are shown.
                if (!Tipo.Contains("aria"))
                {
                    info += "\r\nFumi";
                    if (T_fumi != null && Ti_fumi != null && Tu_fumi != null)
                    {
                        // The row count is the shortest array, capped at buildings + 1. With 3
                        // buildings and arrays of length 5 it prints 4 rows: the three building
                        // names, then "Tetto".
                        for (int i = 1; i <= ExtMath.Min(Ti_fumi.Length, T_fumi.Length, Tu_fumi.Length, edifici.Length + 1); i++)
                        {
                            String _fiName = "Tetto";
                            // Indices past the last building keep the "Tetto" label, so the extra
                            // array entry is read as the roof level.
                            if (i <= edifici.Length) _fiName = edifici[i - 1].getVarS("Nome");
                            info += "\r\n" + _fiName + ": Ti=" + Ti_fumi[i - 1].ToString("0.##") + " Tmedia=" + T_fumi[i - 1].ToString("0.##") + " Tu=" + Tu_fumi[i - 1].ToString("0.##");
                        }

                    }
                }
                if (!Tipo.Contains("fumo"))
                {
                    info += "\r\nAria";
                    if (T_aria != null && Ti_aria != null && Tu_aria != null)
                    {
                        for (int i = 1; i <= ExtMath.Min(Ti_aria.Length, T_aria.Length, Tu_aria.Length, edifici.Length + 1); i++)
                        {
                            String _fiName = "Tetto";
                            if (i <= edifici.Length) _fiName = edifici[i - 1].getVarS("Nome");

                            info += "\r\n" + _fiName + ": Ti=" + Ti_aria[i - 1].ToString("0.##") + " Tmedia=" + T_aria[i - 1].ToString("0.##") + " Tu=" + Tu_aria[i - 1].ToString("0.##");
                        }

                    }
                }

            }

            return info;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // In verify mode the check always succeeds; every other mode uses the base check.
            if (mode == csiObject.checkMode.verify)
            {
                csiCheck check = csiCheck.getTrue();
                return check;
            }
            else
                return base.getCheck(mode);
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        public override Boolean IsVertical()
        {
            return true;
        }
        public static csiCondottoImpiantoFumi addToSchema(csiComponent component, String Nome)
        {
            // The object at index 0 of this type serves as the template that is filled and then
            // added.
            csiCondottoImpiantoFumi _pipe = (csiCondottoImpiantoFumi)component.getObject(OggettoType.OT_CondottoImpiantoFumi, 0);
            _pipe.createDataRow();
            _pipe.setDefault();
            if (!Nome.Equals("")) _pipe.Nome = Nome;
            // The current count of these ducts sets the x coordinate, so each new duct sits 10
            // units to the right of the one before.
            Int32 progr = component.getDataCount(OggettoType.OT_CondottoImpiantoFumi);

            csiObject[] edifici = component.getObjects(OggettoType.OT_Edificio);
            // With no buildings this returns null and the object is not added to the component,
            // although its data row and default name have already been set.
            if (edifici == null || edifici.Length == 0) return null;
            List<point3D> pts = new List<point3D>();
            // Points run from 1 above the last building's quota_pc, through each building's level
            // in reverse array order, to 1 below the first one. For buildings at 0 and 3 with count 2 this
            // gives (20,4), (20,3), (20,0), (20,-1).
            pts.Add(new point3D(progr * 10, edifici[edifici.Length - 1].getVarD("quota_pc") + 1));
            for (int i = edifici.Length; i >= 1; i--)
            {
                Double x = edifici[i - 1].getVarD("quota_pc");
                pts.Add(new point3D(progr * 10, x));
            }
            pts.Add(new point3D(progr * 10, edifici[0].getVarD("quota_pc") - 1));
            _pipe.saveCoords(4, pts.ToArray());
            _pipe.Tipologia = "inoxCoassiale-80-130c";
            component.addNewObject(_pipe);
            return _pipe;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == actionView.ACT_DATA)
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Stile;Origine;Recapito";
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> _dict = base.getCommands();
            // A null base dictionary is replaced so the tipologia command can still be added.
            if (Object.Equals(_dict, null)) _dict = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            csiTipologia tipologia = this.getTipologia();
            // The command appears only when a tipologia is assigned, and it opens that tipologia's
            // own object by its ID.
            if (!Object.Equals(tipologia, null))
            {
                ac = new csiActionCommand(tipologia.component, this);
                ac.cmd = actionView.ACT_APPLICATION;
                ac.ot_type = OggettoType.OT_Tipologia;
                ac.objID = tipologia.ID;
                ac.icon = Icons.IM_Tipologie;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                ac.title = "Parametri tipologia";
                ac.bMultipleAction = false;
                // The title is the key, and Dictionary.Add throws if the base already returned a
                // command with the same title.
                _dict.Add(ac.title, ac);
            }


            return _dict;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string _cmdKey = component.getCommandKey(getCommands(), action);
            // The action is always handled by the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public void OnChangeTipo()
        {
        }
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
        }
        public csiEdificio getEdificio()
        {
            return (csiEdificio)component.getObject(408, 1);
        }
        public override void initResult()
        {
        }
        public Double getImpiantoProperty(String Name, int dir, ICsiElementoImpianto end)
        {
            Double value = 0;
            return value;
        }
        public override csiVerifica getVerifica(int mode)
        {
            // Verification never reports a problem for this duct.
            return csiVerifica.getTrue("OK");
        }
        public Boolean updateDiramazioni(csiDrawMode mode)
        {
            Boolean updated = false;
            return updated;
        }
        [DisplayName("Rugosità")]
        [Description("Rugosità della tubazione")]
        [Category(catGeometria)]
        [SdMAttribute(uSdM.mm)]
        public Double K { get { csiTipologia tipologia = getTipologia(); return setVarD("K", Object.Equals(tipologia, null) ? 1 : component.getTipologiaParameter(tipologia.Nome, "Kcw", 1, true)); } }
        [DisplayName("Spessore dell'isolante")]
        [Description("Spessore dell'isolante termico")]
        [Category(catGeometria)]
        [SdMAttribute(uSdM.mm)]
        public Double iso_spess { get { csiTipologia tipologia = getTipologia(); return setVarD("iso_spess", Object.Equals(tipologia, null) ? 0 : component.getTipologiaParameter(tipologia.Nome, "iso-spess", 0, true)); } }
        [DisplayName("Accidentalità")]
        [Description("Valore della accidentalità lungo il canale")]
        [Category(catGeometria)]
        public Double kconcV { get { return getVarD("kconcV"); } set { setVar("kconcV", value); } }
        [SdM(uSdM.cm, uSdM.cm), DisplayName("Lunghezza di calcolo"), Description("Lunghezza di calcolo"), Category(catGeometria)]
        public double Lc { get { return getVarD("Lc"); } set { setVar("Lc", value); } }
        [DisplayName("Temperatura media")]
        [Description("Temperatura")]
        [Category(catFumi)]
        [SdMAttribute(uSdM.gradoc)]
        public double[] T_fumi { get { return getVarDA("T_fumi"); } }
        [DisplayName("Temperatura ingresso")]
        [Description("Temperatura di ingresso")]
        [Category(catFumi)]
        [SdMAttribute(uSdM.gradoc)]
        public double[] Ti_fumi { get { return getVarDA("Ti_fumi"); } }
        [DisplayName("Temperatura uscita")]
        [Description("Temperatura di uscita")]
        [Category(catFumi)]
        [SdMAttribute(uSdM.gradoc)]
        public double[] Tu_fumi { get { return getVarDA("Tu_fumi"); } }
        [DisplayName("Temperatura parete interna")]
        [Description("Temperatura della parete interna")]
        [Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.gradoc)]
        public double Tiob_fumi { get { return getVarD("Tiob_fumi"); } }
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category(catFumi)]
        [SdMAttribute(uSdM.m_sec)]
        public double[] V_fumi { get { return getVarDA("V_fumi"); } }
        [DisplayName("Perdita di carico a metro")]
        [Description("Perdita di carico totale a metro nella montante")]
        [Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.kPa)]
        public double DH_m_fumi { get { return getVarD("DH_m_fumi"); } }
        [DisplayName("Perdita di carico")]
        [Description("Perdita di carico totale nella montante")]
        [Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.kPa)]
        public double DH_fumi { get { return getVarD("H_fumi"); } }
        [DisplayName("Temperatura media")]
        [Description("Temperatura")]
        [Category(catAria)]
        [SdMAttribute(uSdM.gradoc)]
        public double[] T_aria { get { return getVarDA("T_aria"); } }
        [DisplayName("Temperatura ingresso")]
        [Description("Temperatura di ingresso")]
        [Category(catAria)]
        [SdMAttribute(uSdM.gradoc)]
        public double[] Ti_aria { get { return getVarDA("Ti_aria"); } }
        [DisplayName("Temperatura uscita")]
        [Description("Temperatura di uscita")]
        [Category(catAria)]
        [SdMAttribute(uSdM.gradoc)]
        public double[] Tu_aria { get { return getVarDA("Tu_aria"); } }
        [DisplayName("Temperatura parete interna")]
        [Description("Temperatura della parete interna")]
        [Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.gradoc)]
        public double Tiob_aria { get { return getVarD("Tiob_aria"); } }
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.m_sec)]
        public double V_aria { get { return getVarD("V_aria"); } }
        [DisplayName("Perdita di carico a metro")]
        [Description("Perdita di carico totale a metro nella montante")]
        [Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.kPa)]
        public double DH_m_aria { get { return getVarD("DH_m_aria"); } }
        [DisplayName("Perdita di carico")]
        [Description("Perdita di carico totale nella montante")]
        [Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.kPa)]
        public double DH_aria { get { return getVarD("H_aria"); } }
    }
}
