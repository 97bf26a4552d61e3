/*
 * Groups a single two-dimensional structure over nodes and members held in the component as
 * objects of types 3234 and 3235. It reports their counts, finds a node near a point, adds a
 * Disegna command to the object's command list, and draws the child objects whose access settings
 * allow it. Its check always passes, and the material getters return neutral defaults that
 * subclasses can override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class csiStruttura:csiObject
    {
        public const string catGenerale = "A) Generale";
        public const string catMateriali = "M) Materiali";
        public const string catStruttura = "S) Struttura";
        public const string catVerifica = "V) Verifica";

        public csiStruttura(csiComponent component) : base(component, 0)
        {
        }

        public csiStruttura(csiComponent component, int index) : base(component, index)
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

        #region standadard csiObject commands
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
            Dictionary<string, csiActionCommand> res = base.getCommands();
            // The base list may be null, so an empty dictionary is used instead. Add throws if the
            // base list already holds a Disegna key.
            if (object.Equals(res, null)) res = new Dictionary<string, csiActionCommand>();
            csiActionCommand actDesegna = new csiActionCommand(component, this);
            actDesegna.cmd = 5;
            actDesegna.ot_type = this.csiType();
            actDesegna.objID = ID;
            actDesegna.title = "Disegna";
            actDesegna.icon = 1058;
            actDesegna.bDataEditView = true;
            res.Add(actDesegna.title, actDesegna);
            return res;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region standadard property widgets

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
        #endregion

        #region Funzioni esterne da chiamare

        public virtual double getEs()
        {
            return 0.0;
        }

        public virtual double getfyk()
        {
            return 0.0;
        }

        /// <summary>
        /// Defaults to 1, so dividing by it leaves a value unchanged.
        /// </summary>
        public virtual double getGammaM()
        {
            return 1;
        }

        /// <summary>
        /// Returns the first type-3234 object, in the order getObjects gives, whose x and y each
        /// lie within prec of pt. The z coordinate is not compared. The result is null when nothing
        /// matches or there are no objects.
        /// </summary>
        public virtual csiNodoStruttura getNearestNodo(point3D pt, double prec)
        {
            csiObject[] objs = component.getObjects(3234);
            if (objs != null)
            {
                foreach (var i in objs)
                {
                    point3D pi = i.getBasePoint();
                    if (Math.Abs(pi.x - pt.x) <= prec && Math.Abs(pi.y - pt.y) <= prec)
                        return (csiNodoStruttura)i;
                }
            }
            return null;
        }

        #endregion

        [Description("Numero di nodi")]
        [Category(catStruttura)]
        public int Nodi
        {
            // Recounted from the component on each read and written through setVarI; Aste below
            // works the same way.
            get { return setVarI("Nodi", component.getDataCount(3234)); }
        }

        [Description("Numero di aste")]
        [Category(catStruttura)]
        public int Aste
        {
            get { return setVarI("Aste", component.getDataCount(3235)); }
        }

        public override void draw(csiDrawMode mode)
        {
            // Children are drawn only when the caller asks for them; the structure itself draws
            // nothing here.
            if (mode.bShowChildreen)
            { 
                List<csiObjectAccess> scope = component.getAccessObject(csiType());
                if (!object.Equals(scope, null))
                {
                    for (int i = 1; i <= scope.Count; i++)
                    {
                        csiObjectAccess acc = scope[i - 1];
                        // drawmode 0 respects bDrawShow and drawmode 1 respects bDraw3DShow. Any
                        // other mode skips neither check and draws every type in scope.
                        if (!acc.bDrawShow && mode.drawmode == 0)
                            continue;
                        if (!acc.bDraw3DShow && mode.drawmode == 1)
                            continue;

                        int count = component.getDataCount(acc.ot_type);
                        // Objects are fetched by 1-based index up to getDataCount. Each one is
                        // drawn on the layer named after its list name, with a new draw mode that
                        // takes its child and container flags from the access entry.
                        for (int j = 1; j <= count; j++)
                        {
                            csiObject csiObj = component.getObject(acc.ot_type, j);
                            mode.cadView.changeLayer(csiObj.objectListName());
                            csiDrawMode dm = new csiDrawMode(mode.cadView, mode.drawmode, acc.bShowChildreen, acc.bShowContainer, mode.viewmode, mode.viewmodeName);
                            if (!object.Equals(dm, null))
                                csiObj.draw(dm);
                        }
                    }
                }
            }
        }

    }

}
