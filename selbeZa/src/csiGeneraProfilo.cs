/*
 * Builds a longitudinal profile from the component's stake-point records (type 618) sorted by
 * Progressiva. It turns each run of points that shares a Tratto into one transport element
 * (collector, pipe or channel), chosen by the static tipo that init sets from the file extension.
 * It also places a topographic point per stake and links the elements into a csiProfilo. The
 * profile is built by the "Genera" command through ExecuteAction, which calls genera.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    #region csiGeneraProfilo

    public class csiGeneraProfilo : csiObject
    {
        /// <summary>
        /// Static, so one value is shared by every instance, and the most recent init call sets it
        /// for all of them.
        /// </summary>
        public static int tipo = 2;
        public csiProfilo profilo = null;
        public csiGeneraProfilo(csiComponent component)
            : base(component, 0)
        {
        }
        public csiGeneraProfilo(csiComponent component, int index)
            : base(component, index)
        {
            // Only this constructor runs init; the single-argument one leaves tipo unchanged.
            init();
        }
        public override void init()
        {
            base.init();
            string ext = getExt();
            // An extension that matches none of the three pairs leaves tipo at its previous value.
            if (ext.Equals("fgn") || ext.Equals("prffgn")) tipo = 1;
            if (ext.Equals("acq") || ext.Equals("prfacq")) tipo = 2;
            if (ext.Equals("def") || ext.Equals("prfdef")) tipo = 3;
        }
        public override void setDefault()
        {
            base.setDefault();
            // Takes its default values from the component's existing object of this same type.
            copyFrom(component.getObject(csiType()));
        }
        public override string objectName() { return "GeneraProfilo"; }
        public override int csiType() { return 3184; }
        public override bool isSingle() { return true; }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
      Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1; cmd.bDataEditView = true;
            cmd.ot_type = 618;
            cmd.icon = 264;
            cmd.title = "Dati";
            cmds.Add(cmd.title, cmd);

            // cmd is 2 here because one command is already stored; its ot_type and objID point at
            // this object.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bDataEditView = true; cmd.bSend2obj = true;
            cmd.ot_type = csiType(); cmd.objID = ID;
            cmd.icon = 1056;
            cmd.title = "Genera";
            cmds.Add(cmd.title, cmd);
            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Maps the numeric action back to a title by rebuilding the same command dictionary,
            // so titles must stay unique and match the string tested below.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Genera"))
            {
                // Cleared first so a failed generation leaves no earlier profile behind.
                profilo = null;
                genera(sender);
                return true;
            }
            return base.ExecuteAction(sender,action, param1, param2, param3);
        }
        private csiEMTrasporto getElem(point3D[] coords, string tratto, string tipologia)
        {
            csiEMTrasporto tol = null;
            if (tipo == 1)
                tol = csiCollettoreScarico.add(component, tratto, coords);
            if (tipo == 2)
                tol = csiCondotta.add(component, tratto, coords);
            if (tipo == 3)
                tol = csiCanale.add(component, tratto, coords);
            // An empty tipologia keeps the element's default typology; a non-empty one is applied
            // only when the component can resolve it.
            if (!tipologia.Equals(""))
            {
                csiTipologia t = component.getTipologia(tipologia,true);
                if (!Object.Equals(t, null)) tol.setVar("Tipologia", tipologia);
            }
            return tol;
        }
        public void genera(object sender)
        {
            //costruzione profilo
            csiObject[] picchetti = component.getObjectsFS(618, "", "Progressiva");
            // No stakes returns silently, while a single stake reaches the message below.
            if (picchetti == null || picchetti.Length == 0) return;
            string tratto = "";
            string tp = "";
            point3D pt = null;
            csiEMTrasporto tol = null;
            csiTipologia tipologia = null;
            List<point3D> pts = new List<point3D>();
            List<string> links = new List<string>();
            csiDatoProfilo dp = null;
            if (picchetti.Length < 2)
                csiActionCommand.ShowMessage(component,
                   this, "Impossibile generare il profilo: meno di due picchetti");
            else
            {
                dp = (csiDatoProfilo)picchetti[0];
                tol = getElem(null, dp.Tratto, dp.Tipologia);
                if (tol == null)
                    csiActionCommand.ShowMessage(component,this, "Impossibile generare il profilo");
                else
                {
                    //loop sui picchetti
                    tratto = tol.Nome;
                    tp = tol.getTipologia().Nome;
                    // Each stake whose Tratto is non-empty and differs from the current one closes
                    // the element. Its collected points are saved, its link is kept, and a new
                    // element is started. The stake that starts a new Tratto becomes the first
                    // point of the new element.
                    for (int i = 1; i <= picchetti.Length; i++)
                    {
                        dp = (csiDatoProfilo)picchetti[i - 1];
                        if (!dp.Tratto.Equals(tratto) && !dp.Tratto.Trim().Equals(""))
                        {
                            tol.saveCoords(0, pts.ToArray());
                            links.Add(tol.getLink());
                            pts.Clear();
                            tratto = dp.Tratto;
                            if (!dp.Tipologia.Trim().Equals("")) tp = dp.Tipologia;
                            tol = getElem(null, tratto, tp);
                        }
                        //genero un punto topografico
                        pt = new point3D(X + dp.Progressiva, Y, dp.Qt);
                        csiPuntoTopografico.add(component, "", pt);//genero punto topografico
                        double altezza = 0, spessore = 0;
                        if (tol != null && tol.Tipologia != null && tol.getTipologia().Forma2D != null)
                        {
                            altezza = tol.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                            spessore = tol.getTipologia().Forma2D.getSpessore(uSdM_L.m);
                        }
                        // The invert level is the terrain level Qt minus depth Qp, section height
                        // and wall thickness. For example, Qt=100, Qp=2, altezza=0.5 and
                        // spessore=0.1 give z=97.4.
                        pt.z = dp.Qt-(dp.Qp+altezza+spessore);
                        pts.Add(pt);
                        if (!dp.Tratto.Trim().Equals("")) tratto = dp.Tratto;
                        if (!dp.Tipologia.Trim().Equals("")) tp = dp.Tipologia;
                    }//for picchetti
                    // The last element is saved only if it collected at least two points.
                    if (pts.Count >= 2)
                    {
                        tol.saveCoords(0, pts.ToArray());
                        links.Add(tol.getLink()); //salvo ultimo trasportatore
                    }
                    string keys = "";
                    // Joins the links with ';', so links A and B give "A;B".
                    for (int i = 1; i <= links.Count; i++)
                        if (i > 1) keys = keys + ";" + links[i - 1];
                        else keys += links[i - 1];
                    if (!keys.Equals(""))//creo profilo
                    {
                        profilo = csiProfilo.add(component, tipo, Descrizione, keys);
                        // Shifts the start Y by 10 so the next generated profile does not overlap
                        // this one.
                        Y = Y + 10;
                        ((IEdsView)sender).RefreshView();
                        csiActionCommand.ShowMessage(component,
                            this, "Profilo <" + profilo.Nome + "> generato con successo");
                    }
                }
            }
        }
        [Description("Descrizione del profilo"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [SdM(uSdM.m, uSdM.inch), Description("Posizione di partenza del profilo coordinata X"), Category("A) Generale")]
        public double X { get { return getVarD("X"); } set { setVar("X", value); } }
        [SdM(uSdM.m, uSdM.inch), Description("Posizione di partenza del profilo coordinata Y"), Category("A) Generale")]
        public double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }
        [Category("A) Generale"), Description("Numero di picchetti"), DisplayName("Numero di picchetti")]
        public int numPicchetti
        {
            get
            {
                int c = component.getDataCount(618);
                // Counts the type-618 records, stores the count through setVarI, and returns its
                // result.
                return setVarI("numPicchetti",c);
            }
        }
    }
    #endregion csiGeneraProfilo
}
