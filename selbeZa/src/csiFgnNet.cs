/*
 * Registers and creates the object types of the csiFgnNet component, checks its network of
 * collettori, computes network statistics, and converts the collettori and their end nodes to and
 * from a SWMM model and to LandXML. registerObjects and getObject map each object type code to its
 * class, and onLoad then ensures the single-instance objects exist and makes object 5000 index 1
 * current. SaveAsSWMMInp builds the model through makeModelSWMM, which fills the territorio, swmm
 * and curRainGage fields and adds rain, then links, then subcatchments. simulate writes that
 * model, runs the external swmm5 executable and reads its output into the same swmm field before
 * copying peak values back to the collettori. export2LandXML derives node names and inverts the
 * same way as the SWMM export, but on a LandXML pipe network.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace selbeZa
{
    public class csiFgnNet : csiComponent
    {
        /// <summary>
        /// Action code that ExecuteAction answers by running check() instead of passing it to the
        /// base class.
        /// </summary>
        private const int ACT_CHECKRETE = 2001;

        /// <summary>
        /// Terrain set by getTerritorio at the start of makeModelSWMM and export2LandXML; while it
        /// is null, ground elevation Z is taken as 0 in every invert.
        /// </summary>
        private csiTerritorio territorio = null;
        /// <summary>
        /// Model built by the latest makeModelSWMM; simulate reads the swmm5 output into this same
        /// instance, so the model must be built before the output is read.
        /// </summary>
        private SWMM swmm = null;
        /// <summary>
        /// Rain gage name that makeModelRainSWMM sets and makeModelSubcatchmentSWMM gives to every
        /// subcatchment; it stays empty unless a design storm is generated.
        /// </summary>
        private string curRainGage = "";

        public csiFgnNet(string path) : base(path, "")
        {
        }
        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiFognatura(this));
            registerObject(new csiSistemaFognatura(this));
            registerObject(new csiSollevamento(this), "Materiali.apparecchiature.pompe", "Sollevamento");
            registerObject(new csiScaricatore(this), "Manufatti.scaricatori", "Scolmatore");
            registerObject(new csiVascaAccumulo(this));
            registerObject(new csiLeggePioggia(this));
            registerObject(new csiAnalisiReteFognatura(this));
            registerObject(new csiComputoReteFognatura(this));
            registerObject(new csiSimulazioneReteFognatura(this));
            registerObject(new csiSwmmOptions(this));
            registerObject(new csiSwmmRainGage(this));
            registerObject(new csiGeneraFognatura(this));
            registerObject(new csiGeneraPozzetti(this));
            registerObject(new csiCalcoloReteFognatura(this));
            registerObject(new csiBIMManagerReteFognatura(this));

            // Any wizard data left by the base registration is dropped, so the check at the end
            // always installs a new csiWizardDataFgnNet.
            if (!Object.Equals(wizardData, null)) wizardData = null;
            // The exact type-name test means a subclass of csiFgnNet skips this block, so neither
            // sub-component registration nor createDataSet runs from this method for it.
            if (this.GetType().Name.Equals("csiFgnNet"))
            {
                foreach (ISubComponent scomp in subComponents)
                {
                    if (!Object.Equals(scomp, null))
                    {
                        // Each sub-component is bound to this component before it registers its
                        // own objects.
                        scomp.setComponent(this);
                        scomp.registerObjects();
                    }
                }
                // The dataset is created only after every object type, own and from
                // sub-components, has been registered.
                createDataSet();
            }
            if (Object.Equals(wizardData, null)) wizardData = new csiWizardDataFgnNet(this);
            // warnings starts as a new empty list each time registration runs.
            warnings = new List<csiObjectMsgLink>();
        }
        /// <summary>
        /// Maps a type code to a new instance bound to this component, with unknown codes going to
        /// the base class; some constructors take bInit and others ignore it. Every non-null result
        /// has its data row created before return.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject o = null;
            switch (ot_type)
            {
                case 5000: o = new csiFognatura(this, index); break;
                case 5054: o = new csiSistemaFognatura(this, index, bInit); break;
                case 173: o = new csiSollevamento(this, index, bInit); break;
                case 174: o = new csiScaricatore(this, index, bInit); break;
                case 575: o = new csiVascaAccumulo(this, index, bInit); break;
                case ListCsi.csiLeggePioggia: o = new csiLeggePioggia(this, index); break;
                case 3168: o = new csiAnalisiReteFognatura(this, index, bInit); break;
                case 3173: o = new csiComputoReteFognatura(this, index, bInit); break;
                case selbeZa.core.eds.FGNReteFgn: o = new csiSimulazioneReteFognatura(this, index); break;
                case 1005: o = new csiSwmmOptions(this, index, bInit); break;
                case 1003: o = new csiSwmmRainGage(this, index); break;
                case 3120: o = new csiGeneraFognatura(this, index); break;
                case 3175: o = new csiGeneraPozzetti(this, index); break;
                case 3134: o = new csiCalcoloReteFognatura(this, index); break;
                case csiObjType.tObjNot.BIMManagerReteFognatura: o = new csiBIMManagerReteFognatura(this, index); break;
                default: o = base.getObject(ot_type, index, bInit); break;
            }
            if (!Object.Equals(o, null)) o.createDataRow();
            return o;
        }
        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "Fognatura";
        }

        public override int getCodeApp()
        {
            return 2;
        }

        public override string getDriverName()
        {
            return "FgnNet";
        }

        /// <summary>
        /// ACT_CHECKRETE runs check and returns without calling the base; act_Calculate clears the
        /// messages and then still reaches the base handler; every other action goes straight to
        /// the base.
        /// </summary>
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (action)
            {
                case (ACT_CHECKRETE):
                    check();
                    return;
                case act_Calculate:
                    clearMessages();
                    break;
            }
            base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// After the base load, each listed single-instance type is passed to checkSingleObj,
        /// object 5000 index 1 becomes current, and the modified flag is reset last so these steps
        /// do not leave a freshly loaded document marked as changed.
        /// </summary>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(5000);
            checkSingleObj(ListCsi.csiLeggePioggia);
            checkSingleObj(3168);
            checkSingleObj(3173);
            checkSingleObj(1003);
            checkSingleObj(selbeZa.core.eds.FGNReteFgn);
            checkSingleObj(1005);
            checkSingleObj(3134);
            setCurrentObject(5000, 1);
            setModified(false);
        }

        /// <summary>
        /// Returns object 5000 index 1, the same object onLoad makes current.
        /// </summary>
        public override csiObject getMainObject()
        {
            return getObject(5000, 1);
        }

        /// <summary>
        /// statistiche della rete (vedi csiAnalisiReteFognatura.update)
        /// 0 lunghezza, 1 superficie bacino [mq], 2-3 pendenza min/max, 4 pozzetti, 5 pozzetti di salto, 6 collettori, 7 sollevamenti,
        /// 8 scaricatori, 9 phi medio, 10 salti, 11 utenze, 12 volume [mc], 13 Qmax, 14 punti, 15 aree colanti, 16 aree consumo, 17 profili
        /// </summary>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            // One slot per statistic, indexed as listed in the summary above.
            double[] a = new double[18];
            csiObject[] collettori = getObjects(115);
            if (collettori != null && collettori.Length > 0)
            {
                // Minimum slope starts at double.MaxValue so the first conduit replaces it;
                // maximum slope starts at 0 and only rises.
                a[2] = double.MaxValue;
                foreach (csiEMTrasporto c in collettori)
                {
                    // With bEsploraDati, only objects whose "selected" flag is set are counted,
                    // here and in count().
                    if (bEsploraDati && !isSelectedData(c)) continue;
                    double L = c.Lunghezza;
                    double Ac = c.getVarD("Ac");
                    double p = c.pendenza;
                    a[0] += L;
                    a[1] += Ac;
                    // Sums Ac·Phi so that, after the loop, it becomes the area-weighted mean Phi;
                    // e.g. Ac 100 with Phi 0.8 and Ac 300 with Phi 0.4 give (80 + 120) / 400 =
                    // 0.5.
                    a[9] += Ac * c.getVarD("Phi");
                    if (p < a[2]) a[2] = p;
                    if (p > a[3]) a[3] = p;
                    a[6]++;
                    a[11] += c.getVarD("Utenze");
                    // Adds length times internal section area; e.g. 50 m of a circular section
                    // with D 0.4 m adds 50 × 0.1257 ≈ 6.28 mc.
                    a[12] += L * getAreaSezione(c);
                    // Qmax keeps the largest absolute Qo, so a negative flow counts by its
                    // magnitude.
                    double q = Math.Abs(c.getVarD("Qo"));
                    if (q > a[13]) a[13] = q;
                }
                // Divides only when the total area is positive, so a zero total leaves a[9]
                // undivided rather than dividing by zero.
                if (a[1] > 0) a[9] /= a[1];
                // If bEsploraDati skipped every conduit, the minimum slope still holds
                // double.MaxValue and is reset to 0 here.
                if (a[6] == 0) a[2] = 0;
            }
            csiObject[] pozzetti = getObjects(csiPozzettoFogna.__OT_POZZETTO_FOGNA);
            if (pozzetti != null)
            {
                foreach (csiObject p in pozzetti)
                {
                    if (bEsploraDati && !isSelectedData(p)) continue;
                    a[4]++;
                    double salto = p.getVarD("Salto");
                    // Only a positive Salto counts a drop pozzetto and adds to the total drop.
                    if (salto > 0)
                    {
                        a[5]++;
                        a[10] += salto;
                    }
                }
            }
            // The remaining counts go through count(), which applies the same selection filter.
            a[7] = count(173, bEsploraDati);
            a[8] = count(174, bEsploraDati);
            a[14] = count(csiPuntoTopografico.CSI_TYPE, bEsploraDati);
            a[15] = count(eiEntityName.core_RcAreaColante, bEsploraDati);
            a[16] = count(538, bEsploraDati);
            a[17] = count(5026, bEsploraDati);
            return a;
        }
        /// <summary>
        /// Counts objects of a type, optionally only selected ones; returns 0 when getObjects gives
        /// null.
        /// </summary>
        private int count(int ot_type, bool bEsploraDati)
        {
            csiObject[] objs = getObjects(ot_type);
            if (objs == null) return 0;
            int n = 0;
            foreach (csiObject o in objs)
                if (!bEsploraDati || isSelectedData(o)) n++;
            return n;
        }
        private bool isSelectedData(csiObject obj)
        {
            return obj.getVarB("selected");
        }
        // area interna della sezione del collettore [mq]
        private double getAreaSezione(csiObject c)
        {
            csiTipologia t = c.getTipologia();
            // Without a typology or 2D shape the area is 0, so that conduit adds no volume.
            if (t == null || t.Forma2D == null) return 0;
            double D = t.Forma2D.getDiametroInterno(uSdM_L.m);
            // A positive internal diameter means a circular section with area πD²/4; e.g. D 0.6 m
            // gives about 0.283 mq.
            if (D > 0) return Math.PI * D * D / 4;
            // Otherwise width times height; e.g. 1.0 × 0.8 gives 0.8 mq.
            return t.Forma2D.getLarghezza(uSdM_L.m) * t.Forma2D.getAltezza(uSdM_L.m);
        }

        /// <summary>
        /// Clears messages and checks each type 115 object by index from 1 to getDataCount: a
        /// failed input check or a Recapito that does not resolve adds a check message linked to
        /// the object. The closing comment depends on the count of checkmodel messages, and the
        /// messages list is returned.
        /// </summary>
        public List<csiObjectMsgLink> check()
        {
            clearMessages();
            // An empty network adds this single message, and the loop below then does nothing.
            if (getDataCount(115) == 0)
                addCheckMessage("Non sono presenti collettori");
            for (int i = 1; i <= getDataCount(115); i++)
            {
                csiEMTrasporto cobj = (csiEMTrasporto)getObject(115, i);
                csiCheck cc = cobj.getCheck(csiObject.checkMode.input);
                // A null check result is treated as passing.
                if (!object.Equals(cc, null))
                    if (!cc.bResult)
                        addCheckMessage($"{cobj.objectName()}.{cobj.getName()}: {cc.status}", cobj.csiType(), cobj.ID);
                if (!checkRecapito(cobj.Recapito))
                    addCheckMessage($"{cobj.objectName()}.{cobj.getName()}: recapito non assegnato", cobj.csiType(), cobj.ID);
            }
            if (getCountMessages(csiObjectMsgLink.Tipo.checkmodel) == 0)
                addCommentMessage("CONTROLLO EFFETTUATO");
            else
                addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");
            return messages;
        }
        /// <summary>
        /// Valid only in the form Prefix.Name with exactly one dot, a known prefix, and an existing
        /// object of the mapped type whose Nome equals Name; e.g. "Sollevamento.S1" passes only if
        /// a type 173 object named S1 exists, while "PozzettoFogna.A.1" splits into three parts and
        /// fails.
        /// </summary>
        public bool checkRecapito(string recapito)
        {
            // Null, empty and the "(non assegnato)" placeholder all count as unassigned.
            if (object.Equals(recapito, null) || recapito.Equals("") || recapito.Equals("(non assegnato)")) return false;
            string[] a = recapito.Split('.');
            if (a.Length != 2) return false;
            int otype = 0;
            if (a[0].Equals("PozzettoFogna")) otype = 116;
            else if (a[0].Equals("Sollevamento")) otype = 173;
            else if (a[0].Equals("Scaricatore")) otype = 174;
            else if (a[0].Equals("VascaAccumulo")) otype = 575;
            // An unknown prefix leaves otype at 0 and gives false.
            if (otype != 0) return getDataCount(otype, "Nome", a[1]) > 0;
            return false;
        }

        #region SWMM
        /// <summary>
        /// Builds a new SWMM model into the swmm field: the title comes from the active file name
        /// plus the optional simulation title, options are copied from csiSwmmOptions, then rain,
        /// links and subcatchments are added. Subcatchments come last because they look up each
        /// conduit by name and drain into its first node.
        /// </summary>
        private SWMM makeModelSWMM()
        {
            // Set before the links, since addNodeSWMM reads it for ground elevation.
            territorio = getTerritorio();
            csiSimulazioneReteFognatura simulOptions = (csiSimulazioneReteFognatura)getObject(selbeZa.core.eds.FGNReteFgn, 1);
            csiSwmmOptions swmmOptions = (csiSwmmOptions)getObject(1005, 1);
            swmm = new SWMM();
            swmm.title = "EXPORT FROM EVNOVO FOGNATURE: " + getActiveFileName(0) + (simulOptions != null ? " - " + simulOptions.Titolo : "");
            // save writes into swmm.options; without the options object they stay as the new SWMM
            // instance has them.
            if (swmmOptions != null) swmmOptions.save(swmm.options);
            makeModelRainSWMM();
            makeModelLinksSWMM();
            makeModelSubcatchmentSWMM();
            return swmm;
        }
        private void makeModelRainSWMM()
        {
            csiLeggePioggia lp = (csiLeggePioggia)getObject(ListCsi.csiLeggePioggia, 1);
            curRainGage = "";
            // A design storm is generated only when a rain law exists and its Descrizione equals
            // the first entry of LegPio._ListofTipoLeggePioggia.
            if (!Object.Equals(lp, null) && lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[0]))
            {
                // Dt 6 and dT 1, with a rectangular shape, define the hyetograph; each entry of
                // its F becomes a TS1 point keyed by its time.
                double Dt = 6;
                double dT = 1;
                LeggePioggia h = new LeggePioggia(lp.a, lp.n);
                Ietogramma Ieto = new Ietogramma(Dt, dT, h, Ietogramma.IetoType.rett);
                foreach (var item in Ieto.F)
                    swmm.addTimeSerieTIME("TS1", item.Key.ToString(), item.Value);
                curRainGage = "LP_Monomia";
                // The gage interval is dT formatted with at most two decimals, so 1 gives "1".
                swmm.addRainGageTimeSeries(curRainGage, "INTENSITY", dT.ToString("0.##"), 1, "TS1");
            }
            // Each csiStazionePioggia of type 5012 adds a gage with interval "0:15" and an empty
            // series name.
            csiObject[] stazioni = getObjects(5012);
            if (!Object.Equals(stazioni, null))
                foreach (csiStazionePioggia stp in stazioni)
                    swmm.addRainGageTimeSeries(stp.Nome, "INTENSITY", "0:15", 1, "");
        }
        // i nodi sono i pozzetti di origine e recapito, i collettori sono i conduits
        private string addNodeSWMM(string linkName, point3D p, double depth)
        {
            if (Object.Equals(p, null)) return "";
            string name = linkName;
            if (name.Equals("") || name.Equals("(non assegnato)"))
            {
                // An unnamed end reuses any junction within 0.1 of the point, so conduits meeting
                // there share one node.
                SWMM.Junction j = swmm.findJunction(p.x, p.y, 0.1);
                if (!Object.Equals(j, null)) return j.Name;
                // Otherwise it gets N plus the junction count plus 1; e.g. with 4 junctions the
                // new name is N5, and if a node of that name already exists it is returned below.
                name = "N" + (swmm.junctions.Count + 1).ToString();
            }
            else
            {
                string[] a = name.Split('.');
                name = a[a.Length - 1];
            }
            if (!Object.Equals(swmm.findNode(name), null)) return name;
            double Z = territorio != null ? territorio.getZ(p.x, p.y, uSdM.m, false) : 0;
            // invert = ground Z − point z − depth, where depth is the conduit height; e.g. Z 120,
            // z 1.5 and H 0.5 give 118.0, and a max depth Z − invert of 2.0.
            double invert = Z - p.z - depth;
            // linkName is kept as the junction tag and carried over if the junction later becomes
            // an outfall.
            swmm.addJunction(name, invert, Z - invert, 0, 0, 0, linkName);
            swmm.addCoord(name, p.x, p.y);
            return name;
        }
        private void makeModelLinksSWMM()
        {
            csiObject[] collettori = getObjects(115);
            if (Object.Equals(collettori, null)) return;
            List<string> origini = new List<string>();
            List<string> recapiti = new List<string>();
            foreach (csiEMTrasporto c in collettori)
            {
                csiTipologia t = c.getTipologia();
                // A conduit without typology or shape, or with zero roughness, is reported and
                // skipped, so it gets no nodes, no link and therefore no subcatchment.
                if (t == null || t.Forma2D == null) { addError("Tipologia non assegnata al collettore: " + c.getName(), c.csiType(), c.ID); continue; }
                double D = t.Forma2D.getDiametroInterno(uSdM_L.m);
                // H is the internal diameter for circular sections, otherwise the shape height; it
                // is the depth used for the node inverts.
                double H = D > 0 ? D : t.Forma2D.getAltezza(uSdM_L.m);
                // Kms is tried first and Kgs if that is zero; the roughness written is 1/Ks, e.g.
                // Ks 80 gives 0.0125.
                double Ks = t.getParameter("Kms");
                if (Ks == 0) Ks = t.getParameter("Kgs");
                if (Ks == 0) { addError("coefficiente di scabrezza non corretto nel collettore: " + c.getName(), c.csiType(), c.ID); continue; }
                point3D[] coords = c.loadCoords(0);
                // Conduits with fewer than two points are skipped without an error.
                if (Object.Equals(coords, null) || coords.Length < 2) continue;
                string n1 = addNodeSWMM(c.Origine, coords[0], H);
                string n2 = addNodeSWMM(c.Recapito, coords[coords.Length - 1], H);
                // Upstream and downstream node names are collected to find the outfalls after the
                // loop.
                origini.Add(n1);
                recapiti.Add(n2);
                swmm.addConduit(c.getName(), n1, n2, c.Lunghezza, 1 / Ks, 0, 0, 0, c.getLinkName());
                // Interior points become vertices; the two end points are the nodes.
                for (int i = 1; i < coords.Length - 1; i++) swmm.addVertex(c.getName(), coords[i].x, coords[i].y);
                // Circular when D > 0, otherwise a closed rectangle of height H and the shape
                // width.
                if (D > 0) swmm.addXSection(c.getName(), "CIRCULAR", D, 0);
                else swmm.addXSection(c.getName(), "RECT_CLOSED", H, t.Forma2D.getLarghezza(uSdM_L.m));
            }
            // i recapiti che non sono origine di altri collettori sono gli scarichi della rete
            foreach (string n in recapiti)
            {
                // A downstream node that is also upstream of some conduit stays a junction; the
                // others, when found as junctions, are replaced by free outfalls that keep their
                // elevation and tag.
                if (origini.Contains(n)) continue;
                SWMM.Junction j = swmm.findNode(n) as SWMM.Junction;
                if (Object.Equals(j, null)) continue;
                swmm.junctions.Remove(j);
                swmm.addOutfallFree(n, j.Elev, false, j.Tag);
                // Adding the name to origini means a node listed twice in recapiti is converted
                // only once.
                origini.Add(n);
            }
        }
        /// <summary>
        /// For each conduit with positive Ac that became a SWMM link, adds a subcatchment named
        /// Nome_Ac that drains into the link's first node, passing Ac, 1 − Phi and a width of √Ac,
        /// followed by fixed subarea and Horton values; e.g. Ac 400 with Phi 0.7 passes 0.3 and a
        /// width of 20.
        /// </summary>
        private void makeModelSubcatchmentSWMM()
        {
            csiObject[] collettori = getObjects(115);
            if (Object.Equals(collettori, null)) return;
            foreach (csiObject c in collettori)
            {
                double Ac = c.getVarD("Ac");
                if (Ac <= 0) continue;
                SWMM.Link link = swmm.findLink(c.getName());
                if (Object.Equals(link, null)) continue;
                string name = c.getName() + "_Ac";
                // curRainGage is empty here when no design storm was generated.
                swmm.addSubcatchment(name, curRainGage, link.Node1, Ac, 1.0 - c.getVarD("Phi"), Math.Sqrt(Ac), 0.01, 0, c.getLinkName());
                swmm.addSubarea(name, 0.01, 0.1, 0.05, 0.05, 25.0, "OUTLET");
                swmm.addInfiltrationHorton(name, 3, 0.5, 4, 7, 0);
            }
        }
        /// <summary>
        /// Copies an imported model into this component: options go through csiSwmmOptions.fill,
        /// types 5012, 115 and the pozzetti are cleared, then rain gages become stations and each
        /// conduit with a polyline becomes a csiCollettoreScarico with its Nome. swmm here is the
        /// parameter, not the field.
        /// </summary>
        private void fill(SWMM swmm)
        {
            csiSwmmOptions swmmOptions = (csiSwmmOptions)getObject(1005, 1);
            if (swmmOptions != null) swmmOptions.fill(swmm.options);
            clearData(5012);
            clearData(115);
            clearData(csiPozzettoFogna.__OT_POZZETTO_FOGNA);
            foreach (SWMM.RainGage rg in swmm.raingages)
                csiStazionePioggia.add(this, rg.name);
            foreach (SWMM.Conduit c in swmm.conduits)
            {
                point3D[] pts = swmm.getLinkPolyline(c);
                if (Object.Equals(pts, null)) continue;
                csiCollettoreScarico collettore = new csiCollettoreScarico(this);
                // The data row must exist before setDefault and setVar write into it.
                collettore.createDataRow();
                collettore.setDefault();
                collettore.setVar("Nome", c.Name);
                collettore.saveCoords(0, pts);
                addNewObject(collettore);
            }
        }
        /// <summary>
        /// Returns false when import or fill throws; the parsed model stays in a local variable, so
        /// the swmm field used by simulate is unchanged. An exception from File.ReadAllLines is
        /// outside the try and propagates.
        /// </summary>
        public bool ImportFromSwmmInp(string filename)
        {
            string[] txtInpFile = File.ReadAllLines(filename);
            if (!Object.Equals(txtInpFile, null))
            {
                SWMM swmm = new SWMM();
                try
                {
                    swmm.import(txtInpFile);
                    fill(swmm);
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rebuilds the model, and the swmm field, on every call; false is returned only when
        /// getAsInpFile throws.
        /// </summary>
        public bool SaveAsSWMMInp(string filename)
        {
            SWMM newswmm = makeModelSWMM();
            string[] sarray = null;
            try
            {
                sarray = newswmm.getAsInpFile();
            }
            catch (Exception)
            {
                return false;
            }
            if (!Object.Equals(sarray, null))
                File.WriteAllLines(filename, sarray);
            return true;
        }
        /// <summary>
        /// simulazione della rete con SWMM: scrive il file .inp, esegue swmm5 e riporta sui collettori le portate e le velocità massime
        /// </summary>
        public List<csiObjectMsgLink> simulate(int mode)
        {
            // executeProcess and executeProcessLabel report progress, moving through 0, 10, 30,
            // 80, 85 and 100.
            executeProcess = 0;
            executeProcessLabel = "Run...";
            clearMessages();
            // The .inp, .rpt and .out files sit beside the active file with the same name; e.g.
            // rete.x gives rete.inp, rete.rpt and rete.out.
            string filename = getActiveFileName(0);
            // The executable path comes from config key SWMM.Exe, with SWMM\swmm5.exe under
            // edsPath as the default.
            string exe = csiConfig.getValue("SWMM.Exe", edsPath + @"\SWMM\swmm5.exe");
            string fileinp = Path.ChangeExtension(filename, "inp");
            string filerpt = Path.ChangeExtension(filename, "rpt");
            string fileout = Path.ChangeExtension(filename, "out");
            // Old report and output files are deleted first, so the existence check after the run
            // sees only files from this run.
            File.Delete(filerpt);
            File.Delete(fileout);
            executeProcess = 10;
            executeProcessLabel = "Making file .INP...";
            // Besides writing the file, this rebuilds the swmm field that the output is later read
            // into, so the link IDs match this model.
            if (!SaveAsSWMMInp(fileinp))
            {
                addError("Impossibile creare il file " + fileinp);
                return messages;
            }
            if (!File.Exists(exe))
            {
                addError("Programma di simulazione non trovato: " + exe);
                return messages;
            }
            addCommentMessage("Execute external process swmm5");
            Process proc = new Process();
            proc.StartInfo.FileName = exe;
            // The three paths are each quoted so that paths containing spaces stay single
            // arguments.
            proc.StartInfo.Arguments = "\"" + fileinp + "\" \"" + filerpt + "\" \"" + fileout + "\"";
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardOutput = true;
            executeProcess = 30;
            executeProcessLabel = "Executing external process...";
            proc.Start();
            // Standard output is read to the end before WaitForExit, so the child process is not
            // left blocked on a full output pipe.
            addCommentMessage(proc.StandardOutput.ReadToEnd());
            proc.WaitForExit();
            executeProcess = 80;
            if (!File.Exists(fileout))
            {
                addError("File .out non trovato: vedere il file " + filerpt);
                return messages;
            }
            try
            {
                int err;
                using (FileStream fs = File.Open(fileout, FileMode.Open))
                    err = swmm.loadOutput(fs);
                if (err != 0) { addError("SWMM Error: " + err); return messages; }
                executeProcess = 85;
                executeProcessLabel = "Retrieve results...";
                // For each link result, the conduit whose Nome matches gets Qo and V set to the
                // values with the largest magnitude over all periods, sign kept; e.g. flows 0.2,
                // −0.5, 0.3 give Qo −0.5.
                for (int i = 1; i <= swmm.NlinkResults; i++)
                {
                    csiObject c = getObject(115, "Nome", swmm.linksIDs[i - 1]);
                    if (Object.Equals(c, null)) continue;
                    double qmax = 0, vmax = 0;
                    for (int period = 1; period <= swmm.Nperiods; period++)
                    {
                        // Index 0 of the last dimension is converted as flow and index 2 as
                        // velocity.
                        double q = swmm.getConvSimulMC_SEC(swmm.linksResultData[period - 1, i - 1, 0]);
                        double v = swmm.getConvSimulM_SEC(swmm.linksResultData[period - 1, i - 1, 2]);
                        if (Math.Abs(q) > Math.Abs(qmax)) qmax = q;
                        if (Math.Abs(v) > Math.Abs(vmax)) vmax = v;
                    }
                    c.setVar("Qo", qmax);
                    c.setVar("V", vmax);
                }
                addCommentMessage("Execute SWMM successfull");
            }
            catch (Exception e)
            {
                addError("Error: " + e.Message);
            }
            // Reached after the try even when an exception was reported; the early returns leave
            // progress at its last value.
            executeProcess = 100;
            executeProcessLabel = "Ready";
            return messages;
        }
        #endregion

        #region LandXML
        /// <summary>
        /// esporta la rete in LandXML: i collettori sono i Pipe, i pozzetti di origine e recapito gli Struct con la quota
        /// del terreno (elevRim) e le quote di scorrimento dei collettori (Invert), calcolate come per SWMM
        /// </summary>
        public override bool export2LandXML(string filename)
        {
            csiObject[] collettori = getObjects(115);
            if (Object.Equals(collettori, null)) return false;
            // Refreshed here too, since addStructLandXML reads it for ground elevation.
            territorio = getTerritorio();
            LandXML data = new LandXML();
            LandXML.PipeNetwork rete = data.addPipeNetwork(getMainObject().getName(), "sanitary", getInfo());
            foreach (csiEMTrasporto c in collettori)
            {
                point3D[] coords = c.loadCoords(0);
                if (Object.Equals(coords, null) || coords.Length < 2) continue;
                csiTipologia t = c.getTipologia();
                // H stays 0 without typology or shape, so the inverts then equal Z − z.
                double H = 0;
                if (t != null && t.Forma2D != null)
                    H = t.Forma2D.getDiametroInterno(uSdM_L.m) > 0 ? t.Forma2D.getDiametroInterno(uSdM_L.m) : t.Forma2D.getAltezza(uSdM_L.m);
                string n1 = addStructLandXML(rete, c.Origine, coords[0], H, c.getName(), "out");
                string n2 = addStructLandXML(rete, c.Recapito, coords[coords.Length - 1], H, c.getName(), "in");
                // Each pipe carries the Tipologia text, the length and the slope.
                rete.pipes.Add(new LandXML.Pipe(c.getName(), c.getVarS("Tipologia"), n1, n2, c.Lunghezza, c.pendenza));
            }
            data.write(filename);
            // True only if at least one pipe was added; the file is written either way.
            return rete.pipes.Count > 0;
        }
        private string addStructLandXML(LandXML.PipeNetwork rete, string linkName, point3D p, double depth, string pipe, string flowDir)
        {
            // Takes the text after the first dot, or the whole string when there is none; unlike
            // addNodeSWMM, an unassigned end returns empty and no struct is made.
            string name = linkName.Substring(linkName.IndexOf('.') + 1);
            if (name.Equals("") || name.Equals("(non assegnato)")) return "";
            double Z = territorio != null ? territorio.getZ(p.x, p.y, uSdM.m, false) : 0;
            double invert = Z - p.z - depth;
            // A struct is shared by every pipe ending at the same name; its position, ground Z and
            // starting invert come from the pipe that creates it.
            LandXML.Struct s = rete.structs.Find(x => x.name.Equals(name));
            if (Object.Equals(s, null))
            {
                s = new LandXML.Struct(name, linkName, Z, invert);
                s.xc = p.x;
                s.yc = p.y;
                rete.structs.Add(s);
            }
            // elevSump is lowered to the smallest invert among the pipes attached so far.
            s.elevSump = Math.Min(s.elevSump, invert);
            // flowDir is "out" at the pipe's Origine and "in" at its Recapito.
            s.associatePipe(pipe, flowDir, invert);
            return name;
        }
        #endregion
    }
}
