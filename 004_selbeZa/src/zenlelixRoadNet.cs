using LibUtil;
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class zenlelixRoadNet : zenlelixComponent
    {
        private zenlelixTerritorio territorio = null;
        private zenlelixReteStradale rete = null;

        public zenlelixRoadNet(string path)
            : base(path, "")
        {
        }

        public override void registerObjects()
        {
            base.registerObjects();

            registerObject(new zenlelixReteStradale(this));
            registerObject(new zenlelixSezioneStradale(this));
            registerObject(new zenlelixElementoSezioneStradale(this));
            registerObject(new zenlelixStratoSezioneStradale(this));

            foreach (ISubComponent subComponent in subComponents)
            {
                if (!object.Equals(subComponent, null))
                {
                    subComponent.setComponent(this);
                    subComponent.registerObjects();
                }
            }

            createDataSet();

            warnings = new List<zenlelixObjectMsgLink>();
        }

        public override zenlelixObject getObject(int ot_type, int index, bool bInit)
        {
            zenlelixObject obj = null;
            switch (ot_type)
            {
                case zenlelixCodeOT.OT_RN_RETESTRADALE:
                    obj = new zenlelixReteStradale(this, index);
                    break;
                case zenlelixCodeOT.OT_GEO_SEZIONISTRADALI:
                    obj = new zenlelixSezioneStradale(this, index);
                    break;
                case zenlelixCodeOT.OT_GEO_ELEMENTISEZIONESTRADALE:
                    obj = new zenlelixElementoSezioneStradale(this, index);
                    break;
                case zenlelixCodeOT.OT_GEO_STRATISEZIONESTRADALE:
                    obj = new zenlelixStratoSezioneStradale(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }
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
            return zenlelixApp.COD_RN;
        }

        public override string getDriverName()
        {
            return "RoadNet";
        }

        public override int getRootImage()
        {
            return zenlelixResources.ICON_RN_ROOTINPUT;
        }


        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(this, sender);
            Dictionary<string, string> prm = new Dictionary<string, string>();
            switch (action)
            {                
                default:
                    base.ExecuteAction(sender, action, param1, param2, param3);
                    break;
            }
        }

        public override void Load(string filename, bool bNew)
        {
            base.Load(filename, bNew);

            checkSingleObj(zenlelixCodeOT.OT_PROJECT);
            checkSingleObj(zenlelixCodeOT.OT_GEO_TERRITORIO);
            checkSingleObj(zenlelixCodeOT.OT_RN_RETESTRADALE);
            checkSingleObj(zenlelixCodeOT.OT_GLOBALCONSTANT);

            foreach (ISubComponent subComponent in subComponents)
                if (!object.Equals(subComponent, null))
                    subComponent.OnLoad(bNew);

            setCurrentObject(zenlelixCodeOT.OT_PROJECT, 1);
            setCurrentObject(zenlelixCodeOT.OT_GEO_TERRITORIO, 1);
            setCurrentObject(zenlelixCodeOT.OT_RN_RETESTRADALE, 1);
            setModified(false);
        }

        public override void initializeAccessSchema(string schemaName)
        {
            base.initializeAccessSchema(schemaName);
            List<zenlelixObjectAccess> lst;
            foreach (ISubComponent subComponent in subComponents)
                if (!object.Equals(subComponent, null))
                    subComponent.initializeAccessSchema();
        }

        public List<zenlelixObjectMsgLink> AnalisiTracciati( int mode) 
        {
            if (object.Equals(rete, null)) rete = (zenlelixReteStradale)getObject(zenlelixCodeOT.OT_RN_RETESTRADALE, 1);
            if (object.Equals(territorio, null)) territorio = (zenlelixTerritorio)getObject(zenlelixCodeOT.OT_GEO_TERRITORIO, 1);

            messages.Clear();

            addMessage(@"#### ANALISI DELLA RETE");
            
            zenlelixObject[] assi = getObjects(zenlelixCodeOT.OT_RN_STRADA);
            if (!Utility.isNullOrEmpty(assi))
            {
                addMessage("Numero di assi stradali: " + assi.Length.ToString());
                addMessage("");                
                for (int i = 1; i <= assi.Length; i++)
                {
                    zenlelixStrada ass = assi[i - 1] as zenlelixStrada;
                    double lungTraccia = ass.getLunghezzaByTracciato();
                    addMessage("Assi stradale: " + (i).ToString());
                    addMessage("Lunghezza asse: " + ExtConvert.ToString(ass.getLunghezza(0)));
                    addMessage(lungTraccia > 0 ? "Lunghezza tracciato: " + ExtConvert.ToString(lungTraccia) : "L'asse non ha un tracciato definito");
                    addMessage("Vmin/Vmax: " + "[" + ExtConvert.ToString(ass.Vmin) + "," + ExtConvert.ToString(ass.Vmax) + "]");
                    zenlelixObject[] eltracc = getObjects(zenlelixCodeOT.OT_RN_ELEMENTOTRACCIATO, "Elemento", ass.getLinkName());
                    if (!Utility.isNullOrEmpty(eltracc))
                    {
                        addMessage("* ELEMENTI DI TRACCIATO PLANIMETRICO: " + eltracc.Length.ToString());
                        for (int j = 1; j <= eltracc.Length; j++)
                        {
                            zenlelixElementoTracciato el = eltracc[j-1] as zenlelixElementoTracciato;
                            addMessage("** Elemento #" + j.ToString() + ": "+ el.Tipo);
                            if (el.Tipo.Equals("rettifilo"))
                            {
                                addMessage("Lunghezza: " + ExtConvert.ToString(el.Lunghezza));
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
                            else if (el.Tipo.StartsWith("curva"))
                            {
                                addMessage("Raggio: " + ExtConvert.ToString(el.Raggio) + " Lunghezza: " + ExtConvert.ToString(el.Lunghezza));
                                double Rmin = Strade.getRmin(ass.Tipo, ass.Ambito);
                                if (el.Raggio >= Rmin)
                                    addMessage("Il raggio è nei limiti: >=" + ExtConvert.ToString(Rmin));
                                else
                                    addMessage("Il raggio è inferiore a quello minimo: " + ExtConvert.ToString(Rmin));
                            }
                        }
                    }
                    eltracc = getObjects(zenlelixCodeOT.OT_RN_ELEMENTOTRACCIATOALT, "Elemento", ass.getLinkName());
                    if (!Utility.isNullOrEmpty(eltracc))
                    {
                        addMessage("* ELEMENTI DI TRACCIATO ALTIMETRICO: " + eltracc.Length.ToString());
                        double Imax = Strade.getImax(ass.Tipo, ass.Ambito);
                        for (int j = 1; j <= eltracc.Length; j++)
                        {
                            zenlelixElementoTracciatoAltimetrico el = eltracc[j - 1] as zenlelixElementoTracciatoAltimetrico;
                            addMessage("** Elemento #" + j.ToString() + ": " + el.Tipo);
                            if (el.Tipo.Equals("livelletta"))
                            {
                                addMessage("Lunghezza: " + ExtConvert.ToString(el.Lunghezza));
                                if (el.Pendenza <= Imax)
                                    addMessage("La pendenza è nei limiti: <" + ExtConvert.ToString(Imax));
                                else
                                    addMessage("La pendenza è superiore al valore massimo: " + ExtConvert.ToString(Imax));
                            }
                            else if (el.Tipo.StartsWith("curva"))
                            {
                                addMessage("Raggio: " + ExtConvert.ToString(el.Raggio) + " Lunghezza: " + ExtConvert.ToString(el.Lunghezza));
                            }
                        }
                    }
                    addMessage("");
                }
            }
            else
                addMessage("Non sono presenti assi stradali"); 

            return messages;
        }

        public double[] calcStatisticheRete(zenlelixReteStradale rete)
        {
            double[] arPercorrenza = new double[1];

            return arPercorrenza;
        }

        public List<zenlelixObjectMsgLink> check()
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
