/*
 * Models a water manifold in the plant. It sets the drawing style of newly created manifolds and
 * adds a "Diramazioni" command that lists the branches leaving it. It also totals cold and hot
 * load units from those branches. Every value is kept in the object's named variable store through
 * getVarD and setVar, so copyFrom, the property grid and the calculation all share one store.
 * Branches are tied to the manifold by matching their Origine field against getLinkName, which
 * links ExecuteAction, getImpiantoProperty and naming together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Drawing.Design;
using System.Windows.Forms;
using selbeZa.Properties;
using System.Runtime.Remoting.Contexts;
using DocumentFormat.OpenXml.Packaging;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCollettoreIdrico : csiFlowController, ICsiElementoImpianto
    {

        /// <summary>
        /// Unlike the other two constructors, this one never runs init.
        /// </summary>
        public csiCollettoreIdrico(csiComponent component) : base(component) { }
        public csiCollettoreIdrico(csiComponent component, int index) : base(component, index) { init(); }
        public csiCollettoreIdrico(csiComponent component, int index, bool bInit) : base(component,index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "CollettoreIdrico";
        }

        public override string objectListName()
        {
            return "CollettoriIdrici";
        }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            return edsCsiType.CollettoreIdrico;
        }

        public override int getIcon(int mode)
        {
            return 1090;
        }

        public override string getLinkName()
        {
            // The link name is objectName() followed directly by Nome with no separator, e.g. Nome
            // "C1" gives "CollettoreIdricoC1". Branches are matched on this text, so changing it
            // changes which branches ExecuteAction and getImpiantoProperty find.
            return objectName() + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string txt = "Collettore " + Nome;
            // UCf and UCc show whatever getImpiantoProperty last stored, with at most two
            // decimals.
            txt += "\r\nUCf=" + UCf.ToString("0.##") + " UCc=" + UCc.ToString("0.##");
            return txt;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws InvalidCastException if csiObj is not a manifold.
            csiCollettoreIdrico c = (csiCollettoreIdrico)csiObj;
            Qo = c.Qo;
            UCf = c.UCf;
            UCc = c.UCc;
        }

        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            // Hides rotation around X and Y and the type fields, then shows the logical
            // coordinates and Z rotation again. List.Remove drops only the first match and does
            // nothing when the name is absent.
            l.AddRange(new string[] { "rotX","rotY","Tipo","Tipologia"});
            l.Remove("XLog");
            l.Remove("YLog");
            l.Remove("RotZ");
            return l.ToArray();
        }

        public override bool isRotation(string viewtype)
        {
            // The comparison is exact and case-sensitive, so only "pianta" allows rotation.
            if (viewtype.Equals("pianta"))
                return true;
            return false;
        }

        public override string getNewObjectName()
        {
            return "Crea collettore acqua fredda/calda";
        }

        public override string[] getNewObjectList()
        {
            return new string[] { "Crea collettore acqua fredda" };
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // "calda" is tested first, so the default entry "Crea collettore acqua
                // fredda/calda", which contains both words, gets CollettoreFC8. "Crea collettore
                // acqua fredda" falls through to CollettoreF8. An empty query also gets
                // CollettoreFC8, and other text leaves the style unchanged.
                if (req.query.Equals("") || req.query.Contains("calda"))
                {
                    req.ac.csiObj.setVar("Stile", "CollettoreFC8");
                }
                else if (req.query.Contains("fredda"))
                {
                    req.ac.csiObj.setVar("Stile", "CollettoreF8");
                }
            }
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)edsCmdListMnu.cmd_Aggiungi)
            {
                if (ac.mode == 0) ac.columns = "Nome;Piano;Stile";
            }

            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(component, this);
            // The id is one past the number of inherited commands. Add throws ArgumentException if
            // a command titled "Diramazioni" already exists.
            ac.cmd = commands.Count + 1;
            ac.bSend2obj = true;
            ac.icon = 1020;
            ac.title = "Diramazioni";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bRefreshView = false;

            commands.Add(ac.title, ac);

            return commands;
        }

        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The numeric action is mapped back to a title, so the test below relies on
            // getCommands building the same dictionary on each call.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Diramazioni"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                // Single quotes are doubled so the filter stays a valid quoted literal, e.g.
                // "CollettoreIdricoA'1" becomes 'CollettoreIdricoA''1'. Return branches are left
                // out of the list.
                ac.ShowListEditor("Elenco diramazioni", getTipoDiramazione(), "Origine='" + getLinkName().Replace("'", "''") + "' AND Tipo<>'ritorno'", 0, true);

                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public int getTipoDiramazione()
        {
            return edsCsiType.DiramazioneIdrico;
        }

        public point3D getImpiantoPoint(int drawmode)
        {
            return getPoint(drawmode);
        }

        /// <summary>
        /// Each call resets UCf or UCc and rebuilds it as the sum of that property over branches
        /// whose Origine is this manifold and whose Tipo is cold or hot water. For example, two
        /// cold branches returning 3 and 5 leave UCf at 8. Any other name returns 0 and stores
        /// nothing.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            csiObject[] objs = null;
            if (Name.Equals("UCf"))
            {
                UCf = 0;
                objs = component.getObjects(edsCsiType.DiramazioneIdrico, "Origine", getLinkName(), "Tipo", "acqua fredda", false);
                if (!Equals(objs, null))
                {
                    foreach (csiObject o in objs) UCf += ((csiDiramazioneIdrico)o).getImpiantoProperty(Name, dir, end);
                }
                return UCf;
            }
            else if (Name.Equals("UCc"))
            {
                UCc = 0;
                objs = component.getObjects(edsCsiType.DiramazioneIdrico, "Origine", getLinkName(), "Tipo", "acqua calda", false);
                if (!Equals(objs, null))
                {
                    foreach (csiObject o in objs) UCc += ((csiDiramazioneIdrico)o).getImpiantoProperty(Name, dir, end);
                }
                return UCc;
            }
            return 0;
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Capacità idraulica richiesta")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Unità di carico fredde")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double UCf
        {
            // Written by getImpiantoProperty, so a typed value is replaced at the next
            // calculation.
            get { return getVarD("UCf"); }
            set { setVar("UCf", value); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Unità di carico calde")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double UCc
        {
            get { return getVarD("UCc"); }
            set { setVar("UCc", value); }
        }


    }
}
