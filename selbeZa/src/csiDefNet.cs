/*
 * Component for a runoff network. It registers its object types, builds them by type code and
 * keeps one network, rain law and set of calculation options, each at index 1. calculate turns
 * every channel into a reach between two nodes of a DefNet model, runs the model, and writes flows
 * and hydraulic checks back onto the channels. The SWMM and HEC-RAS exports use private fields as
 * shared state: makeModelSWMM or makeModelHECRAS must first refill the territory, options,
 * channels and areas before their helper methods read them. Imports clear the network objects and
 * rebuild channels, and for SWMM also areas and rain stations, from a parsed model.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Text;
using System.IO;

namespace selbeZa
{
    public class csiDefNet : csiComponent
    {
        /// <summary>
        /// Action code handled by ExecuteAction itself; every other code goes to the base class.
        /// </summary>
        private const int ACT_CHECKRETE = 2001;

        /// <summary>
        /// The fields below are a cache filled by the makeModel methods and used by their helpers.
        /// They hold only what the last export loaded.
        /// </summary>
        private csiTerritorio territorio = null;
        private csiReteDeflusso rete = null;
        /// <summary>
        /// Model being built by makeModelSWMM; the rain, link and subcatchment helpers write into
        /// it, so it must be created before they run.
        /// </summary>
        private SWMM swmm = null;
        private csiObject[] stazioni = null;
        private csiObject[] areeColanti = null;
        private csiObject[] canali = null;
        private csiLeggePioggia lp = null;
        private csiCalcoloReteDeflusso calcOptions = null;
        private csiSwmmOptions swmmOptions = null;
        private csiSimulazioneReteDeflusso simulOptions = null;
        /// <summary>
        /// Name of the rain gage made from the rain law. Every subcatchment uses it as its gage, so
        /// makeModelRainSWMM must run before makeModelSubcatchmentSWMM. It is not reset, so an
        /// unmatched law leaves the earlier value, "" at first.
        /// </summary>
        private string curRainGage = "";
        private HECRAS hecras = null;
        private csiHecRasPlan hecrasPlan = null;
        private csiHecRasSteadyFlow hecrasSteadyFlow = null;      
        private csiProgettoReteDeflusso progetto = null;

        public csiDefNet(string path) : base(path, "")
        {
        }
        /// <summary>
        /// Adds prototypes of the network's own types after the base types. Pumping stations and
        /// overflows also get a typology path and a display name.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiReteDeflusso(this));
            registerObject(new csiSollevamento(this), "Materiali.apparecchiature.pompe", "Sollevamento");
            registerObject(new csiScaricatore(this), "Manufatti.scaricatori", "Scolmatore");
            registerObject(new csiCalcoloReteDeflusso(this));
            registerObject(new csiLeggePioggia(this));
            registerObject(new csiCalcoloReteDeflusso(this));
            registerObject(new csiAnalisiReteDeflusso(this));
            registerObject(new csiProgettoReteDeflusso(this));
            registerObject(new csiComputoReteDeflusso(this));
            registerObject(new csiSimulazioneReteDeflusso(this));
            registerObject(new csiSwmmOptions(this));
            registerObject(new csiHecRasPlan(this));
            registerObject(new csiHecRasSteadyFlow(this));
            registerObject(new csiHecRasJunction(this));
            registerObject(new csiHecRasStation(this));
            registerObject(new csiMassimiAnnualiPioggia(this));
            registerObject(new csiStatisticaPioggia(this));
            registerObject(new csiProbabilitaPioggia(this));
            registerObject(new csiDatoEventoPioggia(this));

            // The wizard data is dropped before registration and rebuilt afterwards, so each
            // registration ends with a new wizard bound to this component.
            if (!Object.Equals(wizardData, null)) wizardData = null;
            // Only a plain csiDefNet attaches subcomponents and builds the data set here; a
            // subclass does not get this step from this method.
            if (this.GetType().Name.Equals("csiDefNet"))
            {
                foreach (ISubComponent scomp in subComponents)
                {
                    if (!Object.Equals(scomp, null))
                    {
                        // The component is set before registerObjects so the subcomponent
                        // registers its types against this one.
                        scomp.setComponent(this);
                        scomp.registerObjects();
                    }
                }
                // Built only after every type, including the subcomponents' types, has been
                // registered.
                createDataSet();
            }
            if (Object.Equals(wizardData, null)) wizardData = new csiWizardDataDefNet(this);
            // Starts with an empty warning list each time objects are registered.
            warnings = new List<csiObjectMsgLink>();
        }
        /// <summary>
        /// Factory keyed on the type code. Only pumping stations and overflows receive bInit; any
        /// code not listed falls through to the base factory.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject o = null;
            switch (ot_type)
            {
                case csiObjectType.ReteDeflusso:
                    o = new csiReteDeflusso(this, index);
                    break;
                case csiObjectType.Sollevamento:
                    o = new csiSollevamento(this, index, bInit);
                    break;
                case csiObjectType.Scaricatore:
                    o = new csiScaricatore(this, index, bInit);
                    break;
                case csiObjectType.LeggePioggia:
                    o = new csiLeggePioggia(this, index);
                    break;
                case csiObjectType.CalcoloReteDeflusso:
                    o = new csiCalcoloReteDeflusso(this, index);
                    break;
                case csiObjectType.VerificaReteDeflusso:
                    o = new csiAnalisiReteDeflusso(this, index);
                    break;
                case csiObjectType.ProgettoReteDeflusso:
                    o = new csiProgettoReteDeflusso(this, index);
                    break;
                case csiObjectType.ComputoReteDeflusso:
                    o = new csiComputoReteDeflusso(this, index);
                    break;
                case csiObjectType.SwmmOptions:
                    o = new csiSwmmOptions(this, index);
                    break;
                case csiObjectType.HecRasJunction:
                    o = new csiHecRasJunction(this, index);
                    break;
                case csiObjectType.HecRasStation:
                    o = new csiHecRasStation(this, index);
                    break;
                case csiObjectType.MassimiAnnualiPioggia:
                    o = new csiMassimiAnnualiPioggia(this, index);
                    break;
                case csiObjectType.StatisticaPioggia:
                    o = new csiStatisticaPioggia(this, index);
                    break;
                case csiObjectType.ProbabilitaPioggia:
                    o = new csiProbabilitaPioggia(this, index);
                    break;
                case csiObjectType.DatoEventoPioggia:
                    o = new csiDatoEventoPioggia(this, index);
                    break;
                default:
                    o = base.getObject(ot_type, index, bInit);
                    break;
            }
            // Every object returned, including those from the base factory, gets its data row
            // before the caller sees it.
            if (!Object.Equals(o, null)) o.createDataRow();
            return o;
        }
        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "ReteDeflusso";
        }

        public override int getCodeApp()
        {
            return 28;
        }

        public override string getDriverName()
        {
            return "DefNet";
        }

        /// <summary>
        /// The check action returns right after check(), so the base class never sees it; its
        /// result stays in the component's messages.
        /// </summary>
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand cAction = new csiActionCommand(this, sender);
            switch (action)
            {
                case (ACT_CHECKRETE):
                    check();
                    return;
            }
            base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// After the base load, checkSingleObj runs for each of the ten settings and network types.
        /// Index 1 of the network becomes the current object.
        /// </summary>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(csiObjectType.ReteDeflusso);
            checkSingleObj(csiObjectType.LeggePioggia);
            checkSingleObj(csiObjectType.CalcoloReteDeflusso);
            checkSingleObj(csiObjectType.VerificaReteDeflusso);
            checkSingleObj(csiObjectType.ProgettoReteDeflusso);
            checkSingleObj(csiObjectType.ComputoReteDeflusso);
            checkSingleObj(csiObjectType.SimulazioneReteDeflusso);
            checkSingleObj(csiObjectType.SwmmOptions);
            checkSingleObj(csiObjectType.HecRasPlan);
            checkSingleObj(csiObjectType.HecRasSteadyFlow);
            setCurrentObject(csiObjectType.ReteDeflusso, 1);
            // Cleared last, so changes made by the checks above do not leave a freshly loaded
            // document marked as changed.
            setModified(false);
        }

        /// <summary>
        /// Index 1 of the network type is the main object; getRete and getNomeRete read the same
        /// slot.
        /// </summary>
        public override csiObject getMainObject()
        {
            return getObject(csiObjectType.ReteDeflusso, 1);
        }

        public csiReteDeflusso getRete()
        {
            return (csiReteDeflusso)getObject(csiObjectType.ReteDeflusso, 1);
        }

        public csiCalcoloReteDeflusso getCalcoloRete()
        {
            return (csiCalcoloReteDeflusso)getObject(csiObjectType.CalcoloReteDeflusso, 1);
        }

        /// <summary>
        /// The cast and the Nome read throw if there is no network at index 1.
        /// </summary>
        public string getNomeRete()
        {
            return ((csiReteDeflusso)getMainObject()).Nome;
        }

        public override void importFrom(string filename, int mode)
        {
        }

        /// <summary>
        /// Result layout: [0] total length, [1] total Ac, [2] Ac-weighted mean Phi, [3] channel
        /// count, [4] pumping stations, [5] overflows, [6] minimum slope, [7] maximum slope.
        /// </summary>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            double[] a = new double[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
            csiObject[] Ccanali = getObjects(csiObjectType.Canale);
            if (Ccanali != null)
            {
                foreach (csiCanale c in Ccanali)
                {
                    a[0] += c.Lunghezza;
                    a[1] += c.Ac;
                    a[2] += c.Ac * c.Phi;
                    // The first channel seeds the minimum, so it does not stay at the starting 0.
                    // Example: slopes 2, 0.5 and 3 give a[6] = 0.5 and a[7] = 3.
                    if (Object.ReferenceEquals(c, Ccanali[0]) || c.pendenza < a[6]) a[6] = c.pendenza;
                    if (c.pendenza > a[7]) a[7] = c.pendenza;
                }
                // Turns the sum of Ac·Phi into a weighted mean. Example: Ac 2 with Phi 0.5 and Ac
                // 6 with Phi 0.9 give (1 + 5.4) / 8 = 0.8. With total Ac 0 the division is
                // skipped.
                if (a[1] > 0) a[2] /= a[1];
                a[3] = Ccanali.Length;
            }
            csiObject[] CSollevamenti = getObjects(csiObjectType.Sollevamento);
            if (CSollevamenti != null) a[4] = CSollevamenti.Length;
            csiObject[] CScaricatori = getObjects(csiObjectType.Scaricatore);
            if (CScaricatori != null) a[5] = CScaricatori.Length;
            return a;
        }
        /// <summary>
        /// Messages are cleared first, so the returned list reports this run only. With no
        /// channels, the missing-channel message is the only per-channel entry.
        /// </summary>
        public List<csiObjectMsgLink> check()
        {
            clearMessages();
            if (getDataCount(csiObjectType.Canale) == 0)
                addCheckMessage("Non sono presenti canali");
            // Channels are numbered from 1 to the count. A channel whose input check returns null
            // is skipped.
            for (int i = 1; i <= getDataCount(csiObjectType.Canale); i++)
            {
                csiObject cobj = getObject(csiObjectType.Canale, i);
                csiCheck cc = cobj.getCheck(csiObject.checkMode.input);
                if (!object.Equals(cc, null))
                    if (!cc.bResult)
                        addCheckMessage($"{cobj.objectName()}.{cobj.getName()}: {cc.status}", cobj.csiType(), cobj.ID);
            }
            // The closing comment depends only on how many checkmodel messages are present after
            // the loop.
            if (getCountMessages(csiObjectMsgLink.Tipo.checkmodel) == 0)
                addCommentMessage("CONTROLLO EFFETTUATO");
            else
                addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");
            return messages;
        }
        /// <summary>
        /// Accepts only the form "Pozzetto.&lt;name&gt;". Example: "Pozzetto.P12" is true when some
        /// manhole has Nome "P12". A name with a second dot splits into three parts and gives
        /// false, and a null recapito throws.
        /// </summary>
        public bool checkRecapito(string recapito)
        {
            if (recapito.Equals("(non assegnato)")) return false;
            string[] a = recapito.Split('.');
            if (a.Length != 2) return false;
            int otype = 0;
            if (a[0].Equals("Pozzetto")) otype = csiObjectType.Pozzetto;
            if (otype != 0) return getDataCount(otype, "Nome", a[1]) > 0;
            return false;
        }
        public DefNet makeNet()
        {            
            return null;
        }

        /// <summary>
        /// Each standard file is loaded only if it exists in the folder. A failed load adds a
        /// warning and the remaining files are still tried.
        /// </summary>
        public override void importStandardFiles(string path)
        {
            territorio = getTerritorio();
            rete = getRete();
            csiCalcoloReteDeflusso calcolo = getCalcoloRete();
            csiLeggePioggia legpio = (csiLeggePioggia)getObject(csiObjectType.LeggePioggia, 1);
            clearMessages();
            string filename = path + "\\territorio.txt";
            // The territory, network, calculation and rain-law files are skipped when the matching
            // object does not exist.
            if (File.Exists(filename)) if (territorio !=null && !territorio.loadExternalData(filename)) addWarning("Impossibile caricare i dati del territorio");
            filename = path + "\\rete.txt";
            if (File.Exists(filename)) if (rete != null && !rete.loadExternalData(filename)) addWarning("Impossibile caricare i dati della rete");
            filename = path + "\\calcolo.txt";
            if (File.Exists(filename)) if (calcolo != null && !calcolo.loadExternalData(filename)) addWarning("Impossibile caricare i dati del calcolo");
            filename = path + "\\legge_pioggia.txt";
            if (File.Exists(filename)) if (legpio != null && !legpio.loadExternalData(filename)) addWarning("Impossibile caricare i dati della legge di pioggia");
            filename = path + "\\tipologie_sezioni.xml";
            if (File.Exists(filename)) if (!getObject(csiObjectType.Tipologia).loadExternalData(filename)) addWarning("Impossibile caricare i dati delle tipologie");
            // Points, channels and profiles are cleared before their files are looked for, so they
            // end up empty even when those files are missing.
            clearData(csiObjectType.Punto);
            clearData(csiObjectType.Canale);
            clearData(csiObjectType.Profilo);
            filename = path + "\\punti.txt";
            if (File.Exists(filename)) if (!getObject(csiObjectType.Punto).loadExternalData(filename)) addWarning("Impossibile caricare i dati dei punti topografici");
            filename = path + "\\canali.txt";
            if (File.Exists(filename)) if (!getObject(csiObjectType.Canale).loadExternalData(filename)) addWarning("Impossibile caricare i dati dei canali");
            filename = path + "\\profili.txt";
            if (File.Exists(filename))
            {
                // The profile object is fetched at index 0 and loaded only if that call returns
                // one.
                csiProfilo profilo = (csiProfilo)getObject(csiObjectType.Profilo, 0);
                if (profilo != null)
                {
                    profilo.Tipo = 3;
                    if (!profilo.loadExternalData(filename)) addWarning("Impossibile caricare i dati dei profili");
                }
            }
        }
        public override void export2Kml(string filename)
        {
            XmlTextWriter textWriter = new XmlTextWriter(filename, Encoding.UTF8);
            if (textWriter == null) return;
            textWriter.Close();
        }
        /// <summary>
        /// Saves first because the external converter reads the document from disk. Both paths are
        /// quoted so names with spaces survive the shell command.
        /// </summary>
        public override void export2Excel(string filename)
        {
            Save();
            csiActionCommand.ShellCommand(this, this, getBinPath() + "Def2Xls.exe", "_240364 \"" +
                getActiveFileName(0) + "\" \"" + filename + "\"", false);
        }
        #region Export SWMM INP
        /// <summary>
        /// Refreshes every cached field the helpers read, then builds the model in a set order.
        /// Links run before subcatchments because makeModelLinksSWMM writes each channel's Origine,
        /// which the subcatchments use as their outlet.
        /// </summary>
        private SWMM makeModelSWMM()
        {
            territorio = getTerritorio();
            calcOptions = (csiCalcoloReteDeflusso)getObject(csiObjectType.CalcoloReteDeflusso, 1);
            simulOptions = (csiSimulazioneReteDeflusso)getObject(csiObjectType.SimulazioneReteDeflusso, 1);
            swmmOptions = (csiSwmmOptions)getObject(csiObjectType.SwmmOptions, 1);
            areeColanti = getObjects(csiObjectType.AreaColante);
            canali = getObjects(csiObjectType.Canale);

            // titolo
            swmm = new SWMM();
            // simulOptions must exist; a missing simulation object makes this line throw.
            swmm.title="EXPORT FROM EVNOVO RETI DI BONIFICA: "+  getActiveFileName(0) + " - " + simulOptions.Titolo;
            // sezione opzioni
            swmmOptions.save(swmm.options);
            // sezione raingages          
            makeModelRainSWMM();
            // sezione conduits
            makeModelLinksSWMM();
            // sezione subcatchments
            makeModelSubcatchmentSWMM();
            return swmm;
        }
        /// <summary>
        /// Replaces rain stations, areas, channels and nodes with objects built from an imported
        /// SWMM model. Only gages, subcatchments and conduits create new objects.
        /// </summary>
        private void fill(SWMM swmm)
        {
            csiReteDeflusso rete = null;

            swmmOptions = ((csiSwmmOptions)this.getObject(csiObjectType.SwmmOptions, 1));
            clearData(csiObjectType.StazionePioggia);
            clearData(csiObjectType.AreaColante);
            clearData(csiObjectType.Canale);      
            clearData(csiObjectType.Nodo);
            swmmOptions.fill(swmm.options);
            foreach (SWMM.RainGage rg in swmm.raingages)
            {
                csiStazionePioggia stp = csiStazionePioggia.add(this, rg.name);
            }
            foreach (SWMM.Subcatchment sc in swmm.subcatchments)
            {
                // Model coordinates are scaled by 100 into drawing coordinates, the inverse of the
                // division by 100 in saveNet.
                csiAreaColante ac = csiAreaColante.add(this, sc.Name, point3D.toScale(sc.vertices.ToArray(), 100));
            }
            foreach (SWMM.Conduit c in swmm.conduits)
            {
                point3D[] pts = swmm.getLinkPolyline(c);
                // A conduit whose polyline cannot be built is left out.
                if (!Object.Equals(pts, null))
                {
                    csiCanale.add(this, c.Name, point3D.toScale(pts, 100));
                }
            }
        }
        /// <summary>
        /// attua l'importazione dati da SWMM per una rete di drenaggio.
        /// Se c'è male return false
        /// </summary>                                
        public bool ImportFromSwmmInp( string filename)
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
                catch (Exception e)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Model building runs outside the try and its exceptions reach the caller. False comes
        /// only from getAsInpFile; a null result returns true with no file written.
        /// </summary>
        public bool SaveAsSWMMInp(string filename)
        {
            SWMM newswmm = makeModelSWMM();
            string[] sarray = null;
            try
            {
                sarray = newswmm.getAsInpFile();
            }
            catch (Exception e)
            {     
                return false;
            }
            if (!Object.Equals(sarray, null))
                File.WriteAllLines(filename, sarray);
            return true;
        }      
        /// <summary>
        /// Turns the rain law into a rectangular hyetograph with Dt = 6 and step dT = 1. Each entry
        /// becomes a point of series "TS1", referenced by a gage named after the law type. Each
        /// external rain station is then added as an intensity gage with a "0:15" interval and no
        /// series.
        /// </summary>
        private void makeModelRainSWMM()
        {
            stazioni = getObjects(csiObjectType.StazionePioggia);
            lp = (csiLeggePioggia)getObject(csiObjectType.LeggePioggia, 1);
            if (!Object.Equals(lp, null))
            {
                double Dt = 6;
                double dT = 1;
                // Compared by text with the first and second entries of the law-type list.
                // One-segment laws pass a and n; two-segment laws also pass to, _a and _n.
                if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[0]))
                {
                    LeggePioggia h = new LeggePioggia(lp.a, lp.n);
                    Ietogramma Ieto = new Ietogramma(Dt, dT, h, Ietogramma.IetoType.rett);
                    foreach (var item in Ieto.F)
                        swmm.addTimeSerieTIME("TS1", item.Key.ToString(), item.Value);
                    curRainGage = "LP_Monomia";
                    // The "0.##" format writes 1.0 as "1", the same text that dT.ToString() gives
                    // in the two-segment branch.
                    swmm.addRainGageTimeSeries(curRainGage, "INTENSITY", dT.ToString("0.##"), 1, "TS1");
                }
                else if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[1]))
                {
                    LeggePioggia h = new LeggePioggia(lp.a, lp.n, lp.to, lp._a, lp._n);
                    Ietogramma Ieto = new Ietogramma(Dt, dT, h, Ietogramma.IetoType.rett);
                    foreach (var item in Ieto.F)
                        swmm.addTimeSerieTIME("TS1", item.Key.ToString(), item.Value);
                    curRainGage = "LP_2Tratti";
                    swmm.addRainGageTimeSeries(curRainGage, "INTENSITY", dT.ToString(), 1, "TS1");
                }
                else
                {

                }
            }
            // aggiungo le rain gages esterne
            if (!Object.Equals(stazioni, null))
            {
                foreach (csiStazionePioggia stp in stazioni)
                {
                    swmm.addRainGageTimeSeries(stp.Nome, "INTENSITY", "0:15", 1, "");
                }
            }
        }
        /// <summary>
        /// Fixed Horton infiltration and subarea values are shared by every subcatchment. The
        /// variables are reused across loop passes, and only Name, Outlet, Area, Imperv and Width
        /// change between subcatchments.
        /// </summary>
        private void makeModelSubcatchmentSWMM()
        {string Name = "";
            string RainGage = curRainGage;
            string Outlet = "";

            double Area = 0;
            double Imperv = 0;
            double Width = 0;
            double Slope = 0.01;
            double SnowPack = 0.0;

            double N_Imperv = 0.01;
            double N_Perv = 0.1;
            double S_Imperv = 0.05;
            double S_Perv = 0.05;
            double PctZero = 25.0;
            string RouteTo = "OUTLET";

            double MaxRate = 3;
            double MinRate = 0.5;
            double Decay = 4;
            double DryTime = 7;
            double MaxInfil = 0;

            List<string> editedCanals = new List<string>();

            //
            //---------------------------------------------- BACINI COLANTI
            //
            if (!Object.Equals(areeColanti, null))
            {
                foreach (csiObject obj in areeColanti)
                {
                    csiAreaColante areac = (csiAreaColante)obj;

                    // Areas with an empty or unassigned destination produce no subcatchment; so do
                    // areas whose destination names no existing channel.
                    if ((!Object.Equals(areac.Recapito, "")) && ((!Object.Equals(areac.Recapito, "(non assegnato)"))))
                    {
                        csiCanale canale = (csiCanale)getElementByLinkName(csiObjectType.Canale, areac.Recapito);
                        if (!Object.Equals(canale, null))
                        {
                            Name = areac.Nome;
                            // Origine holds the start junction name written by makeModelLinksSWMM.
                            Outlet = canale.Origine;    //l'outlet è ad inizio canale
                            Area = areac.Superficie;
                            // Phi is the runoff share, so Imperv is its complement. Example: Phi
                            // 0.6 gives Imperv 0.4.
                            Imperv = 1.0 - areac.Phi;
                            // Width is the side of a square of the same area. Example: 10000 gives
                            // 100.
                            Width = Math.Sqrt(areac.Superficie);
                            Slope = 0.01;
                            swmm.addSubcatchment( Name, RainGage, Outlet, Area, Imperv, Width, Slope, SnowPack, areac.getLinkName());
                            swmm.addSubarea( Name, N_Imperv, N_Perv, S_Imperv, S_Perv, PctZero, RouteTo);
                            swmm.addInfiltrationHorton( Name, MaxRate, MinRate, Decay, DryTime, MaxInfil);
                            // Recorded so the second pass does not add another subcatchment for a
                            // channel that already drains a drawn area.
                            editedCanals.Add(canale.Nome);
                        }
                    }
                }
            }
            //
            //---------------------------------------------- BACINI ADDOTTATI
            //
            if (!Object.Equals(canali, null))
            {
                foreach (csiObject obj in canali)
                {
                    csiCanale channel = (csiCanale)obj;
                    // A channel with its own Ac > 0 and no drawn area gets a subcatchment named
                    // "<channel>_Ac".
                    if ((channel.Ac > 0) && (!editedCanals.Contains(channel.Nome)))
                    {
                        Name = channel.Nome + "_Ac";
                        Outlet = channel.Origine;    //l'outlet è ad inizio canale
                        Area = channel.Ac;
                        Imperv = 1.0 - channel.Phi;
                        Width = Math.Sqrt(channel.Ac);
                        Slope = 0.01;
                        swmm.addSubcatchment(Name, RainGage, Outlet, Area, Imperv, Width, Slope, SnowPack, channel.getLinkName());
                        swmm.addSubarea(Name, N_Imperv, N_Perv, S_Imperv, S_Perv, PctZero, RouteTo);
                        swmm.addInfiltrationHorton(Name, MaxRate, MinRate, Decay, DryTime, MaxInfil);
                    }
                }
            }
        }
        /// <summary>
        /// Builds one conduit per channel. Each end gets a junction, shared by channels whose end
        /// points fall within 0.1 of each other. The interior vertices become conduit vertices, and
        /// the cross-section is always an open rectangle sized from the typology.
        /// </summary>
        private void makeModelLinksSWMM()
        {
            int _i = 0;
            string Forma = "MS";  //equazione di Manning - Strickler
            string Coef = "Kms";
            if (!Object.Equals(canali, null))
            {
                foreach (csiObject obj in canali)
                {
                    // Counted before any skip, so junction names such as "3i" and "3e" follow each
                    // channel's position in the list even when earlier channels were skipped.
                    _i++;
                    csiCanale cnl = (csiCanale)obj;
                    csiForma2D tfc = cnl.getTipologia().Forma2D;
                    cnl.coords = cnl.loadCoords(0);
                    // nodo iniziale
                    string Name_I = "";
                    double Elev_I = 0.0;
                    // Depth and width come from the typology's 2D shape in metres. A zero depth
                    // only warns, and the conduit is still written.
                    double Depth_I = tfc.getAltezza(uSdM_L.m);
                    double Width_I = tfc.getLunghezza(uSdM_L.m);
                    if (Depth_I == 0.0)
                    {
                        addWarning("Il progetto del canale: " + cnl.Nome + " ha altezza nulla");
                    }
                    double Roughness = cnl.getTipologia().getParameter(Coef);
                    // With no Manning coefficient the channel gets no junctions and no conduit,
                    // and its Origine is left unchanged.
                    if (Roughness==0.0)
                    {
                        addError("coefficiente di Manning non corretto nel canale: "+cnl.Nome);
                        continue;
                    }
                    point3D p = csiRappresentazioneMultiLinea.getFirstVertex(cnl);
                    if (Object.Equals(p, null)) continue;
                    // The territory field must already be set by makeModelSWMM; this reads ground
                    // level under the first vertex.
                    double Z = territorio.getZ(p.x, p.y, uSdM.m, false);
                    double InitDepth = 0.0;
                    double SurDepth = 0.0;
                    double Aponded = 0.0;
                    // Ground minus the vertex z minus the channel depth gives the bed level.
                    // Example: ground 100, z 1.5 and depth 2 give an invert of 96.5 and a rim
                    // depth of 100 − 96.5 = 3.5.
                    double InvertElev_I = Z - p.z - Depth_I; // quota fondo, il franco è profondità-altezza icanale.
                    double Rim_I = Z - InvertElev_I;  // quota sponda
                    Name_I = "";
                    // An existing junction within 0.1 is reused, which joins channels that meet at
                    // this point.
                    SWMM.Junction j1 = swmm.findJunction(p.x, p.y, 0.1);
                    string JunctionName_I ="";
                    if (Object.Equals(j1, null))
                    {
                        JunctionName_I = _i.ToString() + "i";
                        Name_I = cnl.getLinkName();
                        swmm.addJunction(JunctionName_I, InvertElev_I, Rim_I, InitDepth, SurDepth, Aponded, Name_I);
                        swmm.addCoord(JunctionName_I, p.x, p.y);
                    }
                    else
                    {
                        JunctionName_I = j1.Name;
                    }
                    // nodo finale
                    string Name_E = "";
                    
                    double Elev_E = Z - cnl.coords[0].z;
                    double Depth_E = Elev_E - Depth_I;
                    double OffsetElev = 0;
                    // When the model's link offsets start with "ELEV", the start offset is the
                    // absolute invert; otherwise it stays 0.
                    if (swmm.options.LINK_OFFSETS.StartsWith("ELEV"))
                        OffsetElev = InvertElev_I;
                    Name_E = "";
                    point3D p1 = csiRappresentazioneMultiLinea.getLastVertex(cnl);
                    if (Object.Equals(p1, null)) continue;
                    double ZZ = territorio.getZ(p1.x, p1.y, uSdM.m, false);
                    double Depth_E1 = Depth_I;
                    // Same bed-level rule at the last vertex, using its own ground level but the
                    // depth of the start section.
                    double InvertElev_E = ZZ - p1.z - Depth_I; // quota fondo, il franco è profondità-altezza icanale.
                    double Rim_E = ZZ - InvertElev_E;  // quota sponda
                    double ALT_E = 0.0;
                    double SUR_E = 0.0;
                    double APO_E = 0.0;
                    SWMM.Junction j2 = swmm.findJunction(p1.x, p1.y, 0.1);
                    string JunctionName_E = "";
                    if (Object.Equals(j2, null))
                    {
                        JunctionName_E = _i.ToString() + "e"; ;
                        Name_E = cnl.getLinkName();
                        swmm.addJunction(JunctionName_E, InvertElev_E, Rim_E, ALT_E, SUR_E, APO_E, Name_E);
                        swmm.addCoord(JunctionName_E, p1.x, p1.y);
                    }
                    else
                    {
                        JunctionName_E = j2.Name;
                    }
                    double OffsetElev_E = ZZ - cnl.coords[cnl.coords.Length - 1].z;
                    double Depth_1 = OffsetElev_E - Depth_E1;
                    double OffsetElev_1 = 0;
                    if (swmm.options.LINK_OFFSETS.StartsWith("ELEV"))
                        OffsetElev_1 = InvertElev_E;
                    swmm.addConduit(cnl.Nome, JunctionName_I, JunctionName_E, cnl.Lunghezza, Roughness, OffsetElev, OffsetElev_1, Elev_I, cnl.getLinkName());
                    // Written here so makeModelSubcatchmentSWMM can use the start junction as
                    // outlet.
                    cnl.Origine = JunctionName_I;
                    // Vertices 2 to n−1 only: the first and last are already placed as junction
                    // coordinates.
                    for (int i=2;i<=csiRappresentazioneMultiLinea.getNumVertex(cnl)-1;i++) 
                    {
                        point3D p2 = cnl.getVertex(i);
                        if (Object.Equals(p2, null)) continue;
                        swmm.addVertex(cnl.Nome, p2.x, p2.y);
                    }                   
                    string Shape = "RECT_OPEN";
                    double H = Depth_I; //Altezza
                    double G = Width_I; // Lunghezza
                    swmm.addXSection(cnl.Nome, Shape, H, G);
                }
            }
        }
        #endregion
        #region Export Hec-Ras
        /// <summary>
        /// Same pattern as the SWMM export. The plan "p01" refers to geometry "g01" and flow "f01",
        /// so the three identifiers must match the ones used in the helpers below.
        /// </summary>
        private HECRAS makeModelHECRAS()
        {
            territorio = getTerritorio();
            calcOptions = (csiCalcoloReteDeflusso)getObject(csiObjectType.CalcoloReteDeflusso, 1);
            simulOptions = (csiSimulazioneReteDeflusso)getObject(csiObjectType.SimulazioneReteDeflusso, 1);
            hecrasPlan = (csiHecRasPlan)getObject(csiObjectType.HecRasPlan, 1);
            hecrasSteadyFlow = (csiHecRasSteadyFlow)getObject(csiObjectType.HecRasSteadyFlow, 1);
            areeColanti = getObjects(csiObjectType.AreaColante);
            canali = getObjects(csiObjectType.Canale);

            // project                 
            hecras = new HECRAS();
            hecras.project.title = "EXPORT FROM EVNOVO RETI DI BONIFICA: " + getActiveFileName(0) + " - " + simulOptions.Titolo;
            // add plan
            makePlanHECRAS();
            makeFlowHECRAS();
            //add geom
            makeGeometryHECRAS();
            return hecras;
        }
        /// <summary>
        /// Replaces rain stations, areas, channels and nodes. Only the reaches of the first
        /// geometry become channels, scaled by 100 into drawing coordinates.
        /// </summary>
        private void fill(HECRAS swmm)
        {
            clearData(csiObjectType.StazionePioggia);
            clearData(csiObjectType.AreaColante);
            clearData(csiObjectType.Canale);
            clearData(csiObjectType.Nodo);
            foreach (HECRAS.Geom.Reach reach in swmm.geoms[0].reachs)
            {
                csiCanale.add(this, reach.Name, point3D.toScale(point3D.getList3D(reach.points), 100));
            }
        }
        /// <summary>
        /// attua l'importazione dati da HEC-RAS per una rete di drenaggio.
        /// Se c'è male return false
        /// </summary>                                
        public bool ImportFromHecRasPrj(string filename)
        {
            string[] txtInpFile = File.ReadAllLines(filename);
            if (!Object.Equals(txtInpFile, null))
            {
                HECRAS hecras = new HECRAS();
                try
                {
                    using (StreamReader sr = new StreamReader(filename)) hecras.importProjectFile(sr);
                    using (StreamReader sr = new StreamReader(Path.ChangeExtension(filename, hecras.getCurGeom().file))) hecras.getCurGeom().import(sr);
                    fill(hecras);
                }
                catch (Exception e)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes up to four files from one base name: the project at filename, and the geometry,
        /// flow and plan files beside it with the extensions taken from their file entries. Only
        /// errors while producing the text return false.
        /// </summary>
        public bool SaveAsHecRasPrj(string filename)
        {
            HECRAS newhecras = makeModelHECRAS();
            string[] sarray = null;
            string[] sgeom = null;
            string[] sflow = null;
            string[] splan = null;
            try
            {
                
                sarray = newhecras.getAsPrjFile();
                splan = newhecras.getCurPlan().getAsStrings();
                sgeom = newhecras.getCurGeom().getAsStrings();
                sflow = newhecras.getCurFlow().getAsStrings();
            }
            catch (Exception e)
            {
                return false;
            }
            if (!Object.Equals(sarray, null))
                File.WriteAllLines(filename, sarray);
            if (!Object.Equals(sgeom, null))
                File.WriteAllLines(Path.ChangeExtension(filename,newhecras.getCurGeom().file), sgeom);
            if (!Object.Equals(sflow, null))
                File.WriteAllLines(Path.ChangeExtension(filename, newhecras.getCurFlow().file), sflow);
            if (!Object.Equals(splan, null))
                File.WriteAllLines(Path.ChangeExtension(filename, newhecras.getCurPlan().file), splan);
            return true;
        }
        private void makePlanHECRAS()
        {
            hecras.addPlan("p01", hecrasPlan.PlanTitle, hecrasPlan.ShortIdentifier,
                hecrasPlan.TypeFlow, "g01", "f01");
        }
        private void makeFlowHECRAS()
        {
            hecras.addSteadyFlow("f01", hecrasSteadyFlow.Title);
        }
        /// <summary>
        /// Adds geometry "g01" and then takes the current geometry, expecting it to be the one just
        /// added.
        /// </summary>
        private void makeGeometryHECRAS()
        {            
            hecras.addGeometry("g01");
            HECRAS.Geom geom = hecras.getCurGeom();
            // ciclo sui canali
            if (!Object.Equals(canali, null))
            {
                HECRAS.Geom.Station station;
                foreach (csiObject obj in canali)
                {
                    csiCanale cnl = (csiCanale)obj;
                    csiTipologia tpl = cnl.getTipologia();
                    if (Object.Equals(tpl, null)) continue;
                    point3D[] proj = null;
                    if (Object.Equals(proj, null)) continue;
                    // converto da m a cm
                    cnl.coords = cnl.loadCoords(0);
                    cnl.coords = point3D.toScale(cnl.coords, 0.01);
                    geom.addReach(cnl.Nome, cnl.Categoria, point2D.getList2D(cnl.coords, 1.0, 1.0), "");
                    double cutLnRaise = 10.0;
                    int nCrossSection = 5;
                    double esc = 1;
                    point2D[] bcut = point2D.getList2D(proj, 1, 1);
                    double minX = bcut.Min(p => p.x);
                    for (int i = 1; i <= bcut.Length; i++) bcut[i - 1].x += Math.Abs(minX);
                    for (int i = 1; i < cnl.coords.Length; i++)
                    {
                        station = new HECRAS.Geom.Station(esc.ToString(), cnl.Nome);

                        point3D[] cutLine = cnl.getSection(i, 0, cutLnRaise, nCrossSection);
                        station.setCutLine(cutLine);
                        station.setCrossSection(bcut);
                        station.setMainChannel(proj[0].x, proj[proj.Length - 1].x);
                        station.setManning(0.07, 0.04, 0.07);
                        geom.stations.Add(station);
                        esc++;
                        station = new HECRAS.Geom.Station(esc.ToString(), cnl.Nome);

                        cutLine = cnl.getSection(i, 0.5, cutLnRaise, nCrossSection);
                        station.setCutLine(cutLine);
                        station.setCrossSection(bcut);
                        station.setMainChannel(proj[0].x, proj[proj.Length - 1].x);
                        station.setManning(0.07, 0.04, 0.07);
                        geom.stations.Add(station);
                        esc++;
                        station = new HECRAS.Geom.Station(esc.ToString(), cnl.Nome);

                        cutLine = cnl.getSection(i, 1.0, cutLnRaise, nCrossSection);
                        station.setCutLine(cutLine);
                        station.setCrossSection(bcut);
                        station.setMainChannel(proj[0].x, proj[proj.Length - 1].x);
                        station.setManning(0.07, 0.04, 0.07);
                        geom.stations.Add(station);
                        esc++;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Builds a DefNet model without calculating it. Each channel becomes a reach between nodes
        /// "i_1" and "i_2" at its end vertices. x and y are divided by 100 and the slope goes from
        /// percent to a fraction. Channels missing an end vertex are skipped.
        /// </summary>
        public DefNet saveNet(int mode)
        {
            DefNet defnet = new DefNet();
            for (int i = 1; i <= getDataCount(csiObjectType.Canale); i++)
            {
                csiCanale cnl = (csiCanale)getObject(csiObjectType.Canale, i);
                string n_id = cnl.objectName() + "." + cnl.Nome;
                point3D p = csiRappresentazioneMultiLinea.getFirstVertex(cnl);
                if (Object.Equals(p, null)) continue;
                string n1 = i.ToString() + "_1";
                string n2 = i.ToString() + "_2";
                DefNet.Picchetto centrale1 = defnet.AddNodo(n1, p.x / 100, p.y / 100, p.z);
                if (Object.Equals(centrale1, null)) continue;
                p = csiRappresentazioneMultiLinea.getLastVertex(cnl);
                if (Object.Equals(p, null)) continue;
                DefNet.Picchetto centrale2 = defnet.AddNodo(n2, p.x / 100, p.y / 100, p.z);
                if (Object.Equals(centrale2, null)) continue;
                int n = defnet.getTrattiCount();
                try
                {
                    DefNet.Tratto t = defnet.AddTratto(cnl.Nome, centrale1.Nome,
                        centrale2.Nome, cnl.getTipologia().Nome, cnl.pendenza / 100,
                        cnl.Lunghezza, 0, 0, 0, 0);
                    // A rejected reach stops the loop, and the reaches added so far are returned.
                    if (Object.Equals(t, null)) return defnet;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return defnet;
        }
        /// <summary>
        /// Runs the network calculation. It builds a DefNet model from every channel, stops on the
        /// errors collected (or also on warnings when mode is 1), runs it, then copies flows and
        /// hydraulic checks back onto the channels. It returns the message list, or null when the
        /// calculation settings are missing.
        /// </summary>
        public List<csiObjectMsgLink> calculate(int mode)
        {
            clearMessages();
            string forma = "GS";
            string Coef = "Kgs";
            List<string> editedTp = new List<string>();
            csiReteDeflusso rete = (csiReteDeflusso)getObject(csiObjectType.ReteDeflusso, 1);
            if (Object.Equals(rete, null))
            {
                addError("Impossibile trovare la rete!");
                return messages;
            }
            csiLeggePioggia legge = (csiLeggePioggia)getObject(csiObjectType.LeggePioggia, 1);
            if (Object.Equals(legge, null))
            {
                addError("Impossibile trovare la legge di pioggia!");
                return messages;
            }
            clearMessages();
            addMessage("#PARAMETRI DELLA RETE");
            csiCalcoloReteDeflusso calcoloRete = (csiCalcoloReteDeflusso)getObject(csiObjectType.CalcoloReteDeflusso, 1);
            // Unlike the other early exits, this one returns null, not the message list.
            if (Object.Equals(calcoloRete, null)) return null;
            int nch = getDataCount(csiObjectType.Canale);
            if (nch == 0)
            {
                addError("Non sono presenti canali!");
                return messages;
            }
            // The chosen formula decides the section form code and the typology parameter read as
            // roughness. A formula matching none of the four keeps "GS" and "Kgs".
            if (calcoloRete.Formula.Equals(DefNet._ListofFormula[0]))
            {
                forma = "GS";
                Coef = "Kgs";
            }
            else if (calcoloRete.Formula.Equals(DefNet._ListofFormula[1]))
            {
                forma = "MS";
                Coef = "Kms";
            }
            else if (calcoloRete.Formula.Equals(DefNet._ListofFormula[2]))
            {
                forma = "CB";
                Coef = "Kcb";
            }
            else if (calcoloRete.Formula.Equals(DefNet._ListofFormula[3]))
            {
                forma = "CK";
                Coef = "Kck";
            }
            // Stays false on every early return; only a run that reaches the end sets it back to
            // true.
            bCalculate = false;            
            addMessage("Metodo di calcolo: " + calcoloRete.Metodo);
            if (calcoloRete.Metodo.Equals("Razionale"))
                addMessage("Formula per il calcolo delle portate: " + calcoloRete.FormulaQ);
            addMessage("Formula di resistenza: " + calcoloRete.Formula);
            ClearViews(0, csiObjectType.Canale);
            // Progress goes from 0 to 30, 60, 80 and 100, each step with its own label.
            executeProcess = 0;
            executeProcessLabel = "Creazione modello di calcolo";
            DefNet net = null;
            try
            {
                // A failure to create the model is reported as an error message, not thrown.
                net = new DefNet(true);
            }
            catch (Exception e)
            {
                addError("Impossibile usare il modulo di calcolo: "+e.Message);
                return messages;
            }
            net.setPrecisione(calcoloRete.Precisione);
            addMessage("Precisione: " + calcoloRete.Precisione.ToString());
            // Only when isEI is true can Metodo choose the method; otherwise the rational method
            // is used whatever Metodo says. An unknown method adds an error, and the model is
            // still built.
            if (csiTaskManager.isEI())
            {
                if (calcoloRete.Metodo.Equals("Invaso-Iannelli"))
                {
                    net.setMetodoIannelli(calcoloRete.Cotecchia);
                }
                else if (calcoloRete.Metodo.Equals("Invaso"))
                {
                    net.setMetodoInvaso();
                }
                else if (calcoloRete.Metodo.Equals("Corrivazione"))
                {
                    net.setMetodoCorrivazione();
                }
                else if (calcoloRete.Metodo.Equals("Razionale"))
                {
                    net.setMetodoRazionale();
                }
                else
                    addError("Metodo di calcolo <" + calcoloRete.Metodo + "> non previsto in questa versione");
            }
            else net.setMetodoRazionale();
            // Law descriptions are compared as fixed text. The three-parameter and VAPI laws exist
            // only under isEI, and they add an error unless the method is Corrivazione.
            if (legge.Descrizione.Equals("monomia ad un tratto"))
            {
                net.setLeggePioggiaMonomia1(legge.a, legge.n);
                addMessage("Legge di pioggia monomia: a=" + legge.a.ToString() + " n=" + legge.n.ToString());
            }
            else if (legge.Descrizione.Equals("monomia a due tratti"))
            {
                net.setLeggePioggiaMonomia2(legge.a, legge.n, legge.to, legge._a, legge._n);
                addMessage("Legge di pioggia binomia: a=" + legge.a.ToString() + " n=" + legge.n.ToString()+" a'="+legge._a.ToString()+" n'="+legge._n.ToString());
            }
            else if (csiTaskManager.isEI() && legge.Descrizione.Equals("a tre parametri"))
            {
                net.setLeggePioggia3Parametri(legge.a, legge.b, legge.m);
                if (!calcoloRete.Metodo.Equals("Corrivazione"))
                    addError("Legge di pioggia a 3 parametri disponibile solo per il metodo della Corrivazione");
            }
            else if (csiTaskManager.isEI() && legge.Descrizione.Equals("vapi"))
            {
                net.setLeggePioggiaVAPI(legge.Compartimento, legge.ValoriVAPI);
                if (!calcoloRete.Metodo.Equals("Corrivazione"))
                    addError("Legge di pioggia VAPI disponibile solo per il metodo della Corrivazione");
            }
            else
                addError("Legge di pioggia non supportata");
            net.setPuppini(legge.Puppini);
            if (legge.Puppini) addMessage("Puppini attivo");
            net.setFantoli(legge.Fantoli);
            if (legge.Fantoli) addMessage("Fantoli attivo");
            // Every channel becomes reach i between nodes "i_1" and "i_2" at its end vertices, in
            // real coordinates, unlike saveNet. A channel missing an end vertex is skipped without
            // any message.
            for (int i = 1; i <= nch; i++)
            {
                csiCanale cnl = (csiCanale)getObject(csiObjectType.Canale, i);
                csiForma2D tfc = cnl.getTipologia().Forma2D;
                string n_id = cnl.objectName() + "." + cnl.Nome;
                point3D p = csiRappresentazioneMultiLinea.getFirstVertex(cnl);
                if (Object.Equals(p, null)) continue;
                string n1 = i.ToString() + "_1";
                string n2 = i.ToString() + "_2";
                DefNet.Picchetto centrale1 = net.AddNodo(n1, p.x, p.y, p.z);
                if (Object.Equals(centrale1, null)) continue;
                p = csiRappresentazioneMultiLinea.getLastVertex(cnl);
                if (Object.Equals(p, null)) continue;
                DefNet.Picchetto centrale2 = net.AddNodo(n2, p.x, p.y, p.z);
                if (Object.Equals(centrale2, null)) continue;
                int n = net.getTrattiCount();
                csiTipologia T = cnl.getTipologia();
                // Each typology's section is added once, keyed by name.
                if (!editedTp.Contains(T.Nome))
                {
                    double k = T.getParameter(Coef);
                    if (k==0)
                    {
                        addError("La tipologia " + T.Nome + " non ha un coefficiente di scabrezza valido", csiObjectType.Tipologia, cnl.getTipologia().ID);
                        // The typology is not marked as done, so every later channel using it
                        // reports the same error and is skipped too.
                        continue;
                    }
                    if (tfc.Tipo.Equals("Scatolare"))
                        net.AddSezioneScat(T.Nome, tfc.getLunghezza(uSdM_L.m), tfc.getAltezza(uSdM_L.m), forma, k);
                    else if (tfc.Tipo.Equals("Trapezia"))
                        net.AddSezioneTrap(T.Nome, tfc.getLunghezza(uSdM_L.m), tfc.getAltezza(uSdM_L.m),
                            Math.Tan(tfc.getInclinazione() * Math.PI / 180.0), forma, k);
                    else if (tfc.Tipo.StartsWith("Rettangolare"))
                        net.AddSezioneRett(T.Nome, tfc.getLunghezza(uSdM_L.m), tfc.getAltezza(uSdM_L.m), forma, k);
                    else if (tfc.Tipo.StartsWith("Poligonale") && (T.Forma2D != null) && (T.Forma2D.Punti != null))
                        net.AddSezioneGenerica(T.Nome, T.Forma2D.Punti, forma, k);
                    else
                        addError("La tipologia " + tfc.Tipo + " non è supportata", csiObjectType.Tipologia, cnl.getTipologia().ID);
                    // Also marked after an unsupported shape, so that error appears once per
                    // typology.
                    editedTp.Add(T.Nome);
                }
                double Ac;
                double Phi;
                double Wp;
                double tr;
                DefNet.Tratto trat;
                try
                {
                    Ac = cnl.Ac;
                    Phi = cnl.Phi;
                    Wp = cnl.Wp;
                    tr = cnl.tr;
                    // With automatic length or slope, the geometric value replaces the calculation
                    // value before it is used.
                    if (rete.LungCalcAutom) cnl.lunghezza_calc = cnl.Lunghezza;
                    if (rete.PendCalcAutom) cnl.pendenza_calc = cnl.pendenza;
                    // Accepted slopes are above 0 and at most 10 percent. The value is divided by
                    // 100 for the model, so 2 becomes 0.02.
                    if ((cnl.pendenza_calc <= 0) || (cnl.pendenza_calc > 10)) addError("La pendenza di calcolo non è corretta", csiObjectType.Canale, cnl.ID);
                    if (Ac == 0) addWarning("Canale <" + cnl.Nome + "> con Ac=0", cnl.csiType(), cnl.ID);
                    trat = net.AddTratto(cnl.Nome, centrale1.Nome, centrale2.Nome, cnl.getTipologia().Nome, cnl.pendenza_calc / 100, cnl.lunghezza_calc, Ac, Phi, Wp, tr);
                    // A rejected reach ends the calculation at once.
                    if (Object.Equals(trat, null))
                    {
                        addError("Impossibile inserire il canale <" + cnl.Nome + ">", cnl.csiType(), cnl.ID);
                        return messages;
                    }
                }
                catch (Exception e)
                {
                    addError("Impossibile inserire il canale <" + cnl.Nome + ">: " + e.Message, cnl.csiType(), cnl.ID);
                    return messages;
                }
                // Interior vertices 2 to n−1 give the reach its shape; the ends are the two nodes.
                for (int j = 2; j <= (csiRappresentazioneMultiLinea.getNumVertex(cnl) - 1);j++ )
                {
                    p = cnl.getVertex(j);
                    if (Object.Equals(p, null)) continue;
                    net.AddVerticeTratto(cnl.Nome, new point3D(p.x, p.y, p.z));
                }
            }
            addMessage("Numero di canali: " + nch.ToString());
            // Per-channel checks in verify mode add errors, and those errors can stop the run just
            // below.
            for (int i=1; i<=nch;i++)
            {
                csiObject cobj = this.getObject(csiObjectType.Canale, i);
                csiCheck cc = cobj.getCheck(csiObject.checkMode.verify);
                if (!object.Equals(cc, null))
                    if (!cc.bResult)
                        addError($"{cobj.objectName()}.{cobj.getName()}: {cc.status}", cobj.csiType(), cobj.ID);
            }
            // Mode 1 stops on any warning or error; every other mode stops only on errors.
            if ((mode == 1) && ((getCountMessages(csiObjectMsgLink.Tipo.warning) != 0) || (getCountMessages(csiObjectMsgLink.Tipo.error) != 0)))
            {
                this.executeProcess = 100;                
                calcoloRete.verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
                addCommentMessage(calcoloRete.verifica);
                return messages;            }
            else if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                this.executeProcess = 100;
                calcoloRete.verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                addCommentMessage(calcoloRete.verifica);
                return messages;
            }

            // Reached only without errors. A channel skipped silently for a missing vertex still
            // leaves fewer reaches than channels, and this throws.
            if (nch != net.Tratti.Count) throw new System.ApplicationException("Errore durante la generazione del modello");
            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            addMessage("#CALCOLO");
            try
            {
                net.Calculate();                
                // The log goes to the temp folder under the active file name plus "_Rete.log", and
                // it is written again when the calculation fails.
                net.saveLog(getTempPath() + getActiveFileName(2) + "_Rete.log");
            }
            catch (Exception e)
            {
                int otype = 0;
                int ind = 0;
                // The failing reach name is mapped back to the channel with that Nome, so the
                // error message links to it; when none is found, type and index stay 0.
                if (!net.err.objName.Equals(""))
                {
                    csiObject ob = getObject(csiObjectType.Canale, "Nome", net.err.objName);
                    if (!Object.Equals(ob, null))
                    {
                        otype = ob.csiType();
                        ind = ob.ID;
                    }
                }
                if (net.err.errno == DefNet.Err.NonConverge)
                    addError("Non converge nel tratto: <" + net.err.objName + "> " + net.err.msg, otype, ind);
                else if (net.err.errno == DefNet.Err.SezInsuffQPioggia)
                    addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, otype, ind);
                else if (net.err.errno == DefNet.Err.SezInsuffQmax)
                    addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, otype, ind);
                else
                    addError("Errore di calcolo: " + e.Message);
                net.saveLog(getTempPath() + getActiveFileName(2) + "_Rete.log");
                return messages;
            } 
            executeProcess = 60;
            executeProcessLabel = "Calcolo portate";
            addMessage("#VERIFICHE CANALI");
            // Results are read by position i, matching the order in which the reaches were added
            // above, which the count check guarantees.
            for (int i=1; i<=getDataCount(csiObjectType.Canale); i++)
            {
                csiCanale cnl = (csiCanale)getObject(csiObjectType.Canale, i);
                cnl.Qo=net.getQtotTratto(i);             
                cnl.setVarD("u",net.getUTratto(i));
                cnl.setVarD("tc", net.getDurataCriticaTratto(i));
                cnl.setVarD("intensità", net.getIntensitàTratto(i));
                cnl.setVarD("SumAc", net.getSumAcTratto(i));
                cnl.setVarD("AvgPhi", net.getAvgPhiTratto(i));
                cnl.setVarD("Wo", net.getWoTratto(i));
                // Qmax and SumAc are read back from the channel after SumAc has been stored.
                addMessage("Canale<" + cnl.Nome + "> Q/Qmax=" + cnl.Qo.ToString("0.####") + "/" + cnl.Qmax.ToString("0.####") + " mc/s Ac/Actot=" + cnl.Ac.ToString("0.####") + "/" + cnl.SumAc.ToString("0.####"));
            }
            this.executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";
            // Compio tutte le verifiche dei prodotti coinvolti nell'idraulica
            for (int i = 1; i <= getDataCount(csiObjectType.Canale); i++)
            {
                csiProduct p = (csiProduct)getObject(csiObjectType.Canale, i);

                csiVerifica v = p.getVerifica(0);
                if (!Object.Equals(v, null))
                {
                    // Controllo sulla velocità
                    if (calcoloRete.Vmax > 0.0)
                    {
                        if (p.getVarD("V") > calcoloRete.Vmax)
                        {
                            string comm = "V>Vmax(" + (p.getVarD("V")).ToString("0.##") + ">" + calcoloRete.Vmax.ToString() + ")";
                            if (v.bResult)
                            {
                                v.bResult = false;
                                v.status = comm;
                            }
                            else
                                v.status = v.status + " " + comm;
                        }
                    }
                    // controllo sul franco minimo
                    if (calcoloRete.Fmin > 0.0)
                    {
                        if (p.getVarD("Franco") < calcoloRete.Fmin)
                        {
                            string comm = "Franco<Fmin(" + (p.getVarD("Franco")).ToString("0.##") + "<" + calcoloRete.Fmin.ToString() + ")";
                            if (v.bResult)
                            {
                                v.bResult = false;
                                v.status = comm;
                            }
                            else
                                v.status = v.status + " " + comm;
                        }
                    }
                    // The status text is stored on the channel whether or not it passed. A failure
                    // becomes a warning, and a pass calls veridr.
                    p.setVarS("VerificaIdraulica", v.status);
                    if (!v.bResult)                    
                        addWarning(p.objectName() + "." + p.Nome + ": " + v.status, p.csiType(), p.ID);                    
                    else
                        ((csiCanale)(p)).veridr();
                }
            }

            executeProcess = 100;
            executeProcessLabel = "";
            int nw = getCountMessages(csiObjectMsgLink.Tipo.warning);
            int ne = getCountMessages(csiObjectMsgLink.Tipo.error);
            if ((ne > 0) && (nw > 0 )) calcoloRete.verifica = "ATTENZIONE " + ne.ToString() + " errori " + nw.ToString() + " avvertenze";
            if (ne > 0) calcoloRete.verifica = "ATTENZIONE " + ne.ToString() + " errori";
            if (nw > 0) calcoloRete.verifica = "ATTENZIONE " + nw.ToString() + " avvertenze";
            else
            {
                calcoloRete.verifica = "Verifica OK";
                addMessage("Calcolo effettuato con successo");
            }
            // Set only here, after the calculation and every check have run.
            bCalculate = true;
            return messages;
        }
        /// <summary>
        /// Caches the design object at index 1 in the progetto field.
        /// </summary>
        public void initProgetto()
        {
            progetto = (csiProgettoReteDeflusso)getObject(csiObjectType.ProgettoReteDeflusso, 1);
        }
        public void definisciProfili()
        {
        }
    }
}
