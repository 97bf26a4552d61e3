/*
 * Represents the single 2D structure object that groups nodes and members. It reports how many of
 * each exist, adds a "Disegna" redraw command to its command list, and draws its children by
 * walking the access entries registered for its type. The material getters return default values
 * that derived classes can override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;
namespace selbeZa
{
    public class csiStruttura : csiObject
    {

        public const string catGenerale = "A) Generale";
        public const string catMateriali = "M) Materiali";
        public const string catStruttura = "S) Struttura";
        public const string catVerifica = "V) Verifica";

        public csiStruttura(csiComponent component)
            : base(component, 0)
        {

        }

        public csiStruttura(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        #region Metodi di cad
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
            return "Struttura2D";
        }

        public override int csiType()
        {
            return 3238;
        }

        public override int getIcon(int mode)
        {
            return 1155;
        }

        /// <summary>
        /// Returning true marks this as a single-instance object within the component.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (object.Equals(list, null))
                list = new Dictionary<string, csiActionCommand>();

            // Builds a redraw command aimed at this object, through its type and ID, with
            // bDataEditView set.
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = 5;// redisegna il contenuto
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Disegna";
            ac.icon = 1058;
            ac.bDataEditView = true;
            // Keyed by title; Dictionary.Add throws if the base list already holds a "Disegna"
            // key.
            list.Add(ac.title, ac);
            return list;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command key is looked up but not used; execution is left to the base class.
            string th = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Defaults used when a derived structure does not supply material data: Es and fyk are 0
        /// and the partial factor is 1.
        /// </summary>
        public virtual double getEs() { return 0.0; }
        public virtual double getfyk() { return 0.0; }
        public virtual double getGammaM() { return 1.0; }
        #endregion

        #region Proprieta 

        [Description("Numero di nodi"),
         Category("S) Struttura")]
        public int Nodi
        {
            // Each read stores the current number of type-3234 objects under "Nodi" and returns
            // the result of setVarI, so the value always follows the live data.
            get { return setVarI("Nodi", component.getDataCount(3234)); }
        }

        [Description("Numero di aste"),
         Category("S) Struttura")]
        public int Aste
        {
            // Same pattern for members, counting type 3235 and storing the result under "Aste".
            get { return setVarI("Aste", component.getDataCount(3235)); }
        }

        #endregion

        #region Metodi per la gestione grafica 2D

        public override void draw(csiDrawMode mode)
        { // per default vengono disegnati gli oggetti figli
            // Children are drawn only when the caller's draw mode asks for them; otherwise nothing
            // is drawn.
            if (mode.bShowChildreen)
            {
                List<csiObjectAccess> list = component.getAccessObject(csiType());
                if (!object.Equals(list, null))
                    for (int i = 1; i <= list.Count; i++)
                    {
                        csiObjectAccess oa = list[i - 1];
                        // An access entry is skipped when it is hidden for the current mode:
                        // bDrawShow for 2D (drawmode 0) and bDraw3DShow for 3D (drawmode 1).
                        if (!oa.bDrawShow && mode.drawmode == 0)
                            continue;
                        if (!oa.bDraw3DShow && mode.drawmode == 1)
                            continue;
                        int num = component.getDataCount(oa.ot_type);
                        // Object indices are 1-based, so three nodes are fetched as
                        // getObject(type, 1) to getObject(type, 3).
                        for (int j = 1; j <= num; j++)
                        {
                            csiObject obj = component.getObject(oa.ot_type, j);
                            // The layer is switched before each object so that every object lands
                            // on the layer named after its list.
                            mode.cadView.changeLayer(obj.objectListName());
                            // Each child gets a fresh draw mode that keeps the view and modes but
                            // takes its child and container flags from the access entry.
                            csiDrawMode drawmode = new csiDrawMode(mode.cadView, mode.drawmode, oa.bShowChildreen, oa.bShowContainer, mode.viewmode, mode.viewmodeName);
                            if (!object.Equals(drawmode, null))
                                obj.draw(drawmode);
                        }

                    }
            }
        }
        #endregion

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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }

    }
}
