/*
 * Models a gas consumer, either a cooker (Fornello) or a generic appliance, as a terminal of a
 * flow network. The nominal power Qn drives validation, the tooltip, the add-command columns and
 * the flow value that getImpiantoProperty derives from it. init fills the list of allowed types.
 * onBeforeGraphCreate sets Tipo and Stile on a new object from the text of its creation query.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Linq;
using System.Drawing.Design;
using System.Windows.Forms;
using selbeZa.Properties;
using DocumentFormat.OpenXml.Drawing.Charts;

namespace selbeZa
{
    public class csiUtenzaGas : csiFlowTerminal
    {
        private const string catACS = "C) ACS";
        private const string catElettrico = "E) Alimentazione";
        private const string catGAS = "G) Gas";
        private const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";
        public static string _current = "";
        
        public csiUtenzaGas(csiComponent component) : base(component) { }
        /// <summary>
        /// This constructor always runs init. The three-argument one runs it only when bInit is
        /// true, and the one-argument one never runs it.
        /// </summary>
        public csiUtenzaGas(csiComponent component, int index) : base(component, index) { init(); }
        public csiUtenzaGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
          }

        public override void init()
        {
            base.init();

            // These are the two Tipo values that onBeforeGraphCreate assigns.
            _ListofTipo = new string[] { "Fornello","Utenza generica" };
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "UtenzaGas";
        }

        public override string objectListName()
        {
            return "UtenzeGas";
        }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            return edsCsiType.UtenzaGas;
        }
        
        public override string getLinkName()
        {
            return "UtenzaGas." + Nome;
        }

        public override int getIcon(int mode)
        {
            return 1296;
        }
       
        /// <summary>
        /// Keeps every property the base class hides and also hides the two rotations and
        /// Tipologia.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] { "rotX","rotY","Tipologia"});
            return l.ToArray();
        }

        /// <summary>
        /// Builds text such as "UtenzaGas.F1 (Fornello)" and adds the height only in draw mode 2.
        /// It ends with Qn on a new line, for example "Qn=12.5 kW"; the 0.## format drops trailing
        /// zeros.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string txt = objectName() + "." + Nome+" ("+Tipo+")";
            if (mode.drawmode == 2) txt += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " m)";
            txt += "\r\nQn=" + Qn.ToString("0.##") + " kW";
            return txt;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiUtenzaGas u = (csiUtenzaGas)csiObj;
        }

        /// <summary>
        /// In verify mode, a zero Qn fails before the base checks run. In any other mode only the
        /// name is checked: in insert mode a name already used by this type fails first, then an
        /// empty name fails.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == csiObject.checkMode.verify)
            {
                if (Qn == 0)
                    return csiCheck.getFalse("Potenza nominale nulla");
                else
                    return base.getCheck(mode);
            }
            else
            {
                if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                else if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");
                else
                    return csiCheck.getTrue();
            }
        }

        public override string getNewObjectName()
        {
            return "Crea fornello";
        }

        public override string[] getNewObjectList()
        {
            return new string[] { "Crea utenza generica"};
        }

        /// <summary>
        /// Returns Qn for "Qn" and Qn * 3600 / 38162 for "Qv", so 10 kW gives 36000 / 38162, about
        /// 0.943. Any other name gives 0, and dir and end are not used.
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double value = 0;
            if (Name.Equals("Qn"))
            {
                value = Qn;
            }
            else if (Name.Equals("Qv"))
            {
                double Hi = 38162;
                value = Qn * 3600/ Hi;
            }
            return value;
        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only the add command in mode 0 gets its columns set to Nome and Qn. Every other
            // command is returned unchanged.
            if (ac.cmd == (int)edsCmdListMnu.cmd_Aggiungi)
            {
                if (ac.mode == 0) ac.columns = "Nome;Qn";
            }

            return ac;
        }

        /// <summary>
        /// Runs only when the request carries an object. An empty query, or one containing
        /// "fornello", makes a cooker with the Fuochi4 style. Otherwise a query containing "utenza
        /// generica" makes a generic appliance. Contains is case-sensitive, so other spellings
        /// leave Tipo and Stile unset.
        /// </summary>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
                if (req.query.Equals("") || req.query.Contains("fornello"))
                {
                    req.ac.csiObj.setVar("Tipo", "Fornello");
                    req.ac.csiObj.setVar("Stile", "Fuochi4");
                }
                else if (req.query.Equals("") || req.query.Contains("utenza generica"))
                {
                    req.ac.csiObj.setVar("Tipo", "Utenza generica");
                    req.ac.csiObj.setVar("Stile", "UtenzaGenerica");
                }
        }

        /// <summary>
        /// Left empty, so a change of base point triggers no action in this class.
        /// </summary>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            
        }

        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [System.ComponentModel.DisplayName("Pressione residua")]
        [System.ComponentModel.Description("Pressione residua")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pr
        {
            // Read-only here: the residual pressure can only be read from the stored variable, not
            // set through this property.
            get { return getVarD("Pr"); }
        }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [System.ComponentModel.DisplayName("Potenza termica")]
        [System.ComponentModel.Description("Potenza termica nominale")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qn
        {
            get { return getVarD("Qn"); }
            set
            {
                setVar("Qn", value);
            }
        }
    }
}
