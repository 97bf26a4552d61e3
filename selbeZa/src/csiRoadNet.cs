/*
 * Registers the road-network object types and builds their instances on request. After a file is
 * loaded it makes sure the single project, territory, network and global-constant objects exist
 * and are current. Sub-components follow the host's order: they receive this component and
 * register their objects before the data set is created, set up their access schema after the base
 * one, and get OnLoad after the single-object checks. AnalisiTracciati walks every road axis and
 * its horizontal and vertical alignment elements. It compares lengths, radii and slopes against
 * limits from Strade and returns the accumulated message list.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiRoadNet : csiComponent
    {
        /// <summary>
        /// Set on the first call to AnalisiTracciati and reused by later calls; nothing else in
        /// this class assigns it.
        /// </summary>
        private csiTerritorio territorio = null;
        /// <summary>
        /// Network object with index 1, cached in the same way as territorio.
        /// </summary>
        private csiReteStradale rete = null;

        public csiRoadNet(string path)
            : base(path, "")
        {
        }

        public override void registerObjects()
        {
            // Base registrations come first, followed by the five road-network prototypes and then
            // those of every non-null sub-component.
            base.registerObjects();

            registerObject(new csiProgetto(this));
            registerObject(new csiReteStradale(this));
            registerObject(new csiSezioneStradale(this));
            registerObject(new csiElementoSezioneStradale(this));
            registerObject(new csiStratoSezioneStradale(this));

            foreach (ISubComponent subComponent in subComponents)
            {
                if (!object.Equals(subComponent, null))
                {
                    // Each sub-component is given this host before its registerObjects call.
                    subComponent.setComponent(this);
                    subComponent.registerObjects();
                }
            }

            // The data set is built only after every own and sub-component prototype is
            // registered. The warning list is then replaced with a fresh, empty one.
            createDataSet();

            warnings = new List<csiObjectMsgLink>();
        }

        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            // Each recognised type code yields a newly constructed object with the given index.
            // Any other code is delegated to the base lookup.
            csiObject obj = null;
            switch (ot_type)
            {
                case csiCodeOT.OT_RN_RETESTRADALE:
                    obj = new csiReteStradale(this, index);
                    break;
                case csiCodeOT.OT_GEO_SEZIONISTRADALI:
                    obj = new csiSezioneStradale(this, index);
                    break;
                case csiCodeOT.OT_GEO_ELEMENTISEZIONESTRADALE:
                    obj = new csiElementoSezioneStradale(this, index);
                    break;
                case csiCodeOT.OT_GEO_STRATISEZIONESTRADALE:
                    obj = new csiStratoSezioneStradale(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }
            // A data row is created for whatever object came back, own or base, as long as it is
            // not null.
            if (!object.Equals(obj, null)) obj.createDataRow();
            return obj;
        }

        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "ReteStradale";
        }

        public override int getCodeApp()
        {
            return csiApp.COD_RN;
        }

        public override string getDriverName()
        {
            return "RoadNet";
        }

        public override int getRootImage()
        {
            return csiResources.ICON_RN_ROOTINPUT;
        }


        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand cmd = new csiActionCommand(this, sender);
            Dictionary<string, string> prm = new Dictionary<string, string>();
            // No action code is handled here; every action goes to the base implementation.
            switch (action)
            {                
                default:
                    base.ExecuteAction(sender, action, param1, param2, param3);
                    break;
            }
        }

        public override void Load(string filename, bool bNew)
        {
            // After the base load: ensure one each of project, territory, network and global
            // constant, then notify sub-components with the same bNew flag. Next, select index 1
            // of the first three as current, and finally clear the modified flag after all these
            // steps.
            base.Load(filename, bNew);

            checkSingleObj(csiCodeOT.OT_PROJECT);
            checkSingleObj(csiCodeOT.OT_GEO_TERRITORIO);
            checkSingleObj(csiCodeOT.OT_RN_RETESTRADALE);
            checkSingleObj(csiCodeOT.OT_GLOBALCONSTANT);

            foreach (ISubComponent subComponent in subComponents)
                if (!object.Equals(subComponent, null))
                    subComponent.OnLoad(bNew);

            setCurrentObject(csiCodeOT.OT_PROJECT, 1);
            setCurrentObject(csiCodeOT.OT_GEO_TERRITORIO, 1);
            setCurrentObject(csiCodeOT.OT_RN_RETESTRADALE, 1);
            setModified(false);
        }

        public override void initializeAccessSchema(string schemaName)
        {
            // Sub-components set up their own access schema only after the base one for
            // schemaName, and they receive no schema name.
            base.initializeAccessSchema(schemaName);
            List<csiObjectAccess> lst;
            foreach (ISubComponent subComponent in subComponents)
                if (!object.Equals(subComponent, null))
                    subComponent.initializeAccessSchema();
        }

        public List<csiObjectMsgLink> AnalisiTracciati( int mode) 
        {
            // Lazy lookup of index 1 for both objects; later calls use the cached references.
            if (object.Equals(rete, null)) rete = (csiReteStradale)getObject(csiCodeOT.OT_RN_RETESTRADALE, 1);
            if (object.Equals(territorio, null)) territorio = (csiTerritorio)getObject(csiCodeOT.OT_GEO_TERRITORIO, 1);

            // Messages accumulate in the component's shared list, so that list is cleared before
            // the report is built, and the same list is returned at the end.
            clearMessages();

            addMessage(@"#### ANALISI DELLA RETE");
            
            // Axes are numbered from 1 in the report, hence the i - 1 array index.
            csiObject[] assi = getObjects(csiCodeOT.OT_RN_STRADA);
            if (!Utility.isNullOrEmpty(assi))
            {
                addMessage("Numero di assi stradali: " + assi.Length.ToString());
                addMessage("");                
                for (int i = 1; i <= assi.Length; i++)
                {
                    csiStrada ass = assi[i - 1] as csiStrada;
                    // A length of zero or less from the alignment is reported as an axis with no
                    // defined alignment.
                    double lungTraccia = ass.getLunghezzaByTracciato();
                    addMessage("Assi stradale: " + (i).ToString());
                    addMessage("Lunghezza asse: " + ExtConvert.ToString(ass.getLunghezza(0)));
                    addMessage(lungTraccia > 0 ? "Lunghezza tracciato: " + ExtConvert.ToString(lungTraccia) : "L'asse non ha un tracciato definito");
                    addMessage("Vmin/Vmax: " + "[" + ExtConvert.ToString(ass.Vmin) + "," + ExtConvert.ToString(ass.Vmax) + "]");
                    // Horizontal elements are those whose Elemento field equals the axis link
                    // name.
                    csiObject[] eltracc = getObjects(csiCodeOT.OT_RN_ELEMENTOTRACCIATO, "Elemento", ass.getLinkName());
                    if (!Utility.isNullOrEmpty(eltracc))
                    {
                        addMessage("* ELEMENTI DI TRACCIATO PLANIMETRICO: " + eltracc.Length.ToString());
                        for (int j = 1; j <= eltracc.Length; j++)
                        {
                            csiElementoTracciato el = eltracc[j-1] as csiElementoTracciato;
                            addMessage("** Elemento #" + j.ToString() + ": "+ el.Tipo);
                            // Type matching is case-insensitive: exactly rettifilo for straights,
                            // and any name starting with curva for curves. Other types are listed
                            // with no check.
                            if (el.Tipo.ToLower().Equals("rettifilo"))
                            {
                                addMessage("Lunghezza: " + ExtConvert.ToString(el.Lunghezza));
                                // A straight passes when LRmin(Vmin) <= length <= LRmax(Vmax),
                                // both ends inclusive. For example, with limits 30 and 2000 a
                                // length of 25 gets only the below-minimum message.
                                double LRmin = Strade.getLRmin(ass.Vmin);
                                double LRmax = Strade.getLRmax(ass.Vmax);
                                if (el.Lunghezza >= LRmin && el.Lunghezza <= LRmax)
                                    addMessage("La lunghezza è nei limiti: [" + ExtConvert.ToString(LRmin) + "," + ExtConvert.ToString(LRmax) +"]");
                                else
                                {
                                    if (el.Lunghezza < LRmin)
                                        addMessage("La lunghezza è inferiore al valore minimo: " + ExtConvert.ToString(LRmin));
                                    if (el.Lunghezza > LRmax)
                                            addMessage("La lunghezza è superiore al valore massimo: " + ExtConvert.ToString(LRmax));
                                }
                            }
                            else if (el.Tipo.ToLower().StartsWith("curva"))
                            {
                                addMessage("Raggio: " + ExtConvert.ToString(el.Raggio) + " Lunghezza: " + ExtConvert.ToString(el.Lunghezza));
                                // The minimum radius depends on the axis Tipo and Ambito rather
                                // than on speed; a radius equal to Rmin passes.
                                double Rmin = Strade.getRmin(ass.Tipo, ass.Ambito);
                                if (el.Raggio >= Rmin)
                                    addMessage("Il raggio è nei limiti: >=" + ExtConvert.ToString(Rmin));
                                else
                                    addMessage("Il raggio è inferiore a quello minimo: " + ExtConvert.ToString(Rmin));
                            }
                        }
                    }
                    // Vertical elements use the same Elemento filter on a separate type code,
                    // reusing the list variable.
                    eltracc = getObjects(csiCodeOT.OT_RN_ELEMENTOTRACCIATOALT, "Elemento", ass.getLinkName());
                    if (!Utility.isNullOrEmpty(eltracc))
                    {
                        addMessage("* ELEMENTI DI TRACCIATO ALTIMETRICO: " + eltracc.Length.ToString());
                        // Imax is computed once per axis and applies to every grade element of
                        // that axis.
                        double Imax = Strade.getImax(ass.Tipo, ass.Ambito);
                        for (int j = 1; j <= eltracc.Length; j++)
                        {
                            csiElementoTracciatoAltimetrico el = eltracc[j - 1] as csiElementoTracciatoAltimetrico;
                            addMessage("** Elemento #" + j.ToString() + ": " + el.Tipo);
                            if (el.Tipo.ToLower().Equals("livelletta"))
                            {
                                addMessage("Lunghezza: " + ExtConvert.ToString(el.Lunghezza));
                                // Only livelletta elements are checked, with slopes up to and
                                // including Imax accepted. Vertical curves report radius and
                                // length without any limit.
                                if (el.Pendenza <= Imax)
                                    addMessage("La pendenza è nei limiti: <" + ExtConvert.ToString(Imax));
                                else
                                    addMessage("La pendenza è superiore al valore massimo: " + ExtConvert.ToString(Imax));
                            }
                            else if (el.Tipo.ToLower().StartsWith("curva"))
                            {
                                addMessage("Raggio: " + ExtConvert.ToString(el.Raggio) + " Lunghezza: " + ExtConvert.ToString(el.Lunghezza));
                            }
                        }
                    }
                    // A blank line separates the report of one axis from the next.
                    addMessage("");
                }
            }
            else
                addMessage("Non sono presenti assi stradali"); 

            return messages;
        }

        public double[] calcStatisticheRete(csiReteStradale rete)
        {
            double[] arPercorrenza = new double[1];

            return arPercorrenza;
        }

        public List<csiObjectMsgLink> check()
        {
            warnings.Clear();
            return warnings;
        }


            public bool calculate( int mode)
        {
            return false;
        }

    }
}
