/*
 * Represents one compartment (its tooltip reads "Comparto di" plus its name) of the plant held by
 * csiImpiantoDepurazione. It is placed as a single point, linked to the terrain and the plant, and
 * takes its graphic reference from the terrain. Property-grid edits and the "Imposta default"
 * command both go through ExecuteAction, which calls recalc with the edited property name or
 * "@default" and then refreshes. Placement, moving and shapes go to csiRappresentazionePunto, and
 * in plan the element is drawn as a hatched W by H rectangle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Newtonsoft.Json;


namespace selbeZa
{
    public class csiElementoDep : csiProduct
    {
        public csiTerritorio territorio = null;
        public csiImpiantoDepurazione impianto = null;

        public const string catGenerale = "A) Generale";
        public const string catIngressi = "C) Ingressi";
        public const string catGeometria = "D) Geometria";
        public const string catAdduzione = "E) Adduzione";
        public const string catGriglia = "G) Griglia";
        public const string catVasca = "F) Vasca";
        public const string catPompe = "P) Pompe";
        public const string catAereazione = "S) Sistema di aereazione";
        public const string catEnergia = "T) Potenze e consumi";
        public const string catVerifiche = "V) Verifiche";

        /// <summary>
        /// This constructor skips init, so territorio and impianto stay null until init runs;
        /// getRif and getRif(x, y) both read territorio.
        /// </summary>
        public csiElementoDep(csiComponent component) : base(component)
        {

        }

        public csiElementoDep(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiElementoDep(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// The base defaults are applied first and are then overwritten by copying from the object
        /// the component returns for this type number.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }

        /// <summary>
        /// A territorio that is already set is kept, and only a null one is filled from the
        /// component. impianto is looked up again on every call, as the plant object at index 1.
        /// </summary>
        public override void init()
        {
            base.init();
            if (territorio == null)
                territorio = component.getTerritorio();
            impianto = getImpianto();
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string l = "Comparto di " + objectName();
            return l;
        }

        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        public override bool isSingle() { return true; }

        //Restituisce un insieme di proprietà da nascondere nel PropertyGrid
        public override string[] getHideProperties()
        {
            // Twelve names are appended, then XLog and YLog are removed. List.Remove drops only
            // the first match, so if the base list already held one of them, one copy stays
            // hidden.
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] {  "Tipologia",
                                        "X", "Y", "Z","X2", "Y2","rotZ", "ZLog", "Stile", "XLog", "YLog","Nome"});
            list.Remove("XLog");
            list.Remove("YLog");
            return list.ToArray();
        }

        public override bool isCalcObj() { return false; }

        public csiImpiantoDepurazione getImpianto()
        {
            return (csiImpiantoDepurazione)component.getObject(enum_OT.IMPIANTODEPURAZIONE, 1);
        }

        /// <summary>
        /// Width and height of the plan rectangle, 5 by default; derived classes may override them.
        /// </summary>
        public virtual double getW()
        {
            return 5;
        }
        public virtual double getH()
        {
            return 5;
        }


        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            // The command is numbered one past the existing ones: with three base commands it gets
            // 4. Its title is the dictionary key, so a base command with the same title would make
            // Add throw.
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 446;
            cmd.title = "Imposta default";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 is tested before the command title, so it always leads to recalc with the
            // edited property name. Any other action that is not the default command goes to the
            // base.
            string callerView = component.getCommandKey(getCommands(), action);
            if (action == 99)
            {
                //la variabile param3 è la proprietà modificata nel PropertyGrid. Il suo valore può dire cosa ricalcolare.
                recalc(param3);
                refresh();

                return true;
            }
            else if (callerView.Equals("Imposta default"))
            {
                recalc("@default");
                refresh();
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index = 0)
        {
            return csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
        }
        /// <summary>
        /// Only the first point is used, and only its X and Y. Z, req and index are ignored, and
        /// the call always reports success.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index = 0)
        {
            setX(mode.drawmode, X[0]);
            setY(mode.drawmode, Y[0]);
            return true;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject drawObj = component.getDrawObject(mode.cadView);
            string layerName = getLayerName(mode);
            //add layer if not exist
            mode.cadView.addLayer(layerName, csiColor.foreground, 0, true);
            // The previous layer is saved here and restored at the end, so drawing that follows
            // goes back to it.
            string old_layerName = mode.cadView.changeLayer(layerName);

            component.drawReferences(mode, getLink());

            // Drawmode 0 draws the W by H rectangle at X, Y with the name as text. Drawmode 4
            // draws the point shape in the reference of the view's draw object. Other modes draw
            // only the references.
            if (mode.drawmode == 0)
            {
                mode.cadView.setTooltip(getTooltip(mode));
                mode.cadView.setLink(getLink());
                mode.cadView.addRectangle(csiColor.acqua, "//", X, Y, getW(), getH(), 0);
                mode.cadView.addText(getX(), getY(), objectName(), 1);
            }
            else if (mode.drawmode == 4)
            {
                csiRifInfo rif = getRif(drawObj);
                csiShape2D I = getShape2D(mode, rif);
                if (I != null)
                    I.draw(mode.cadView);
            }

            mode.cadView.changeLayer(old_layerName);

        }
    }
}
