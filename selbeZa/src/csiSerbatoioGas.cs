/*
 * Models a gas tank of type GPL or Metano, with a volume in litres. It checks its name and volume
 * through getCheck and picks type and drawing style for new objects from the creation query. It
 * answers plant queries as an end point: getImpiantoProperty returns 0, and the next and previous
 * elements are null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Drawing.Design;
using System.Windows.Forms;
using selbeZa.Properties;

namespace selbeZa
{
    public class csiSerbatoioGas : csiFlowTerminal
    {
        public const string catGeometria = "G) Geometria";

        public csiSerbatoioGas(csiComponent component) : base(component) { }
        public csiSerbatoioGas(csiComponent component, int index) : base(component, index) { init(); }
        public csiSerbatoioGas(csiComponent component, int index, bool bInit) : base(component, index)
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

            // onBeforeGraphCreate sets Tipo to one of these two entries.
            _ListofTipo = new string[] { "GPL", "Metano" };
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "SerbatoioGas";
        }

        public override string objectListName()
        {
            return "SerbatoiGas";
        }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            return edsCsiType.SerbatoioGas;
        }
        
        public override string getLinkName()
        {
            return "SerbatoioGas." + Nome;
        }
        
        public override int getIcon(int mode)
        {
            return 1263;
        }

        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] { "rotX", "rotY","Tipologia"});
            return l.ToArray();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string txt = objectName() + "." + Nome;
            // Elevation is added only in draw mode 2.
            if (mode.drawmode == 2) txt += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " m)";
            txt += "\r\n" + getTipologia().Nome + " (" + getTipologia().Descrizione + ")";
            return txt;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiSerbatoioGas s = (csiSerbatoioGas)csiObj;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // In verify mode a zero volume fails before any base check runs; otherwise the base
            // check decides.
            if (mode == csiObject.checkMode.verify)
            {
                if (Volume == 0)
                    return csiCheck.getFalse("Volume nullo");
                else
                    return base.getCheck(mode);
            }
            else
            {
                // Duplicate names fail only on insert, e.g. renaming a tank to a name in use
                // passes here. An empty name fails in any non-verify mode.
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
            return "Crea serbatoio GPL";
        }

        public override string[] getNewObjectList()
        {
            return new string[] { "Crea serbatoio Metano"};
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if(req.ac.csiObj != null)
                if (req.query.Equals("") || req.query.Contains("GPL"))
                {
                    req.ac.csiObj.setVar("Tipo", "GPL");
                    req.ac.csiObj.setVar("Stile", "Serbatoio");
                }
                else if (req.query.Equals("") || req.query.Contains("Metano"))
                {
                    req.ac.csiObj.setVar("Tipo", "Metano");
                    req.ac.csiObj.setVar("Stile", "Serbatoio");
                }
        }

        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double value = 0;

            return value;
        }

        public point3D getImpiantoPoint()
        {
            // The base point is used with no draw mode.
            return getBasePoint();
        }

        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)edsCmdListMnu.cmd_Aggiungi)
            {
                if (ac.mode == 0) ac.columns = "Nome;Volume";
            }

            return ac;
        }

        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [System.ComponentModel.Description("Volume del serbatoio")]
        [System.ComponentModel.Category(catGeometria)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Volume
        {
            // Must be non-zero for the verify check to pass.
            get { return getVarD("Volume"); }
            set { setVar("Volume", value); }
        }
   }
}
