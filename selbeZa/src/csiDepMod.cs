/*
 * Builds the wastewater treatment plant model: it registers the plant and treatment-unit object
 * types, creates them on request by numeric type code, and runs the design calculation. The host
 * is expected to call registerObjects first, which also wires up sub-components, builds the
 * dataset and a fresh wizard object. onLoad then makes sure each single-instance unit exists and
 * selects the plant as the main object. calculate reads the plant's flags and unit objects, asks
 * each active unit to recalc, and reports its checks. Installed power, yearly energy and area are
 * summed along the way and written back to the plant as variables.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiDepMod : csiComponent
    {
        // variabili private
        private csiTerritorio territorio = null;
        /// <summary>
        /// Filled only by checkModel and then kept. calculate and canAddNode declare locals with
        /// the same name, so they fetch the plant again instead of reading this cached value.
        /// </summary>
        private csiImpiantoDepurazione impianto = null;

        // costruttori
        public csiDepMod(string path) : base (path, "") { }

        // overrides
        public override void registerObjects()
        {
            base.registerObjects(); // oggetti comuni csiComponent
            // Registers one prototype per handled type, each built with this component as owner.
            // The order is base objects first, then network elements, then treatment units and the
            // regulation object.
            registerObject(new csiImpiantoDepurazione(this));
            registerObject(new csiCollettoreScarico(this));
            registerObject(new csiPozzettoFogna(this));
            registerObject(new csiSollevamento(this));
            registerObject(new csiScaricatore(this));
            registerObject(new csiVascaAccumulo(this));
            registerObject(new csiDepGrigliatura(this));
            registerObject(new csiDepDissabbiatura(this));
            registerObject(new csiDepSollevamento(this));
            registerObject(new csiDepSedimentazionePrimaria(this));
            registerObject(new csiDepOssidazione(this));
            registerObject(new csiDepSedimentazioneSecondaria(this));
            registerObject(new csiDepClorazione(this));
            registerObject(new csiDepContattoStabilizzazione(this));
            registerObject(new csiDepPreispessimento(this));
            registerObject(new csiDepDigestioneAerobica(this));
            registerObject(new csiDepDigestioneAnaerobica(this));
            registerObject(new csiDepStabilizzazioneChimica(this));
            registerObject(new csiDepNormativa(this));
            // Any wizard object left from an earlier call is dropped here, so a new one is always
            // built further down once the dataset exists.
            if (!Object.Equals(wizardData, null)) wizardData = null;
            // Sub-components get their owner set before they register their own objects. Null
            // entries in the list are skipped.
            for (int i = 0; i < subComponents.Count; i++)
            {
                ISubComponent comp = subComponents[i];
                if (!Object.Equals(comp, null))
                {
                    comp.setComponent(this);
                    comp.registerObjects();
                }
            }
            // la creazione dei dataset viene eseguita a valle di registerObjects (necessari service_sql) mentre il onLoad precede la registrazione dei service_sql
            createDataSet();
            // alla createDataSet precede questo passaggio perchè la funzione può chiamare material.init che richiede il dataset presente
            if (Object.Equals(wizardData, null)) wizardData = new csiWizardDataImpianto(this);

            // Starts a new empty warnings list on every registration, discarding earlier warnings.
            warnings = new List<csiObjectMsgLink>();
        }

        /// <summary>
        /// Maps a numeric type code to a new instance bound to this component at the given index.
        /// Named constants and literals share one switch, so a new case whose value equals an
        /// existing label will not compile. Codes not listed here go to the base class.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject obj = null;
            switch (ot_type)
            {
                case enum_OT.IMPIANTODEPURAZIONE: obj = new csiImpiantoDepurazione(this, index); break;
                case 115: obj = new csiCollettoreScarico(this, index); break;
                case csiPozzettoFogna.__OT_POZZETTO_FOGNA: obj = new csiPozzettoFogna(this, index); break;
                case 575: obj = new csiVascaAccumulo(this, index); break;
                // Only the discharge device receives the caller's bInit flag. Treatment units
                // always get true, and the remaining types get no flag.
                case 174: obj = new csiScaricatore(this, index, bInit); break;
                case 173: obj = new csiSollevamento(this, index); break;
                case csiCsiType.DEP_GRIGLIATURA: obj = new csiDepGrigliatura(this, index, true); break;
                case eEntityType.CSI_DEP_DISSAB: obj = new csiDepDissabbiatura(this, index, true); break;
                case 272: obj = new csiDepSollevamento(this, index, true); break;
                case 274: obj = new csiDepSedimentazionePrimaria(this, index, true); break;
                case csiCsiType.DEP_OSSIDAZIONE: obj = new csiDepOssidazione(this, index, true); break;
                case 275: obj = new csiDepSedimentazioneSecondaria(this, index, true); break;
                case 273: obj = new csiDepClorazione(this, index, true); break;
                case 281: obj = new csiDepContattoStabilizzazione(this, index, true); break;
                case csiCsiType.DEP_PREISPESSIMENTO: obj = new csiDepPreispessimento(this, index, true); break;
                case 278: obj = new csiDepDigestioneAerobica(this, index, true); break;
                case 279: obj = new csiDepDigestioneAnaerobica(this, index, true); break;
                case 280: obj = new csiDepStabilizzazioneChimica(this, index, true); break;
                case 823: obj = new csiDepNormativa(this, index); break;
                default: obj = base.getObject(ot_type, index, bInit); break;
            }
            // Every object returned, including those from the base class, gets its data row
            // created before it is handed back. A null result is returned as is.
            if (!Object.Equals(obj, null)) obj.createDataRow();
            return obj;
        }

        public override void onLoad(bool bNew)
        {
            // Base loading runs first, so the single-object checks below see the loaded data.
            base.onLoad(bNew);
            // verifica degli oggetti singoli
            checkSingleObj(enum_OT.IMPIANTODEPURAZIONE);
            // Each checkSingleObj call covers one type that exists at most once per plant. The
            // codes match the treatment-unit cases in getObject, plus the plant and regulation
            // objects.
            checkSingleObj(823);
            checkSingleObj(csiCsiType.DEP_GRIGLIATURA);
            checkSingleObj(eEntityType.CSI_DEP_DISSAB);
            checkSingleObj(272);
            checkSingleObj(274);
            checkSingleObj(csiCsiType.DEP_OSSIDAZIONE);
            checkSingleObj(275);
            checkSingleObj(273);
            checkSingleObj(281);
            checkSingleObj(csiCsiType.DEP_PREISPESSIMENTO);
            checkSingleObj(278);
            checkSingleObj(279);
            checkSingleObj(280);
            // imposta lo stato dell'ultimo oggetto acceduto
            setCurrentObject(enum_OT.IMPIANTODEPURAZIONE, 1);
            // The plant at index 1 is both the current object and the main object, matching
            // getMainObject.
            mainObject = getObject(enum_OT.IMPIANTODEPURAZIONE, 1);
            // Cleared last so that the checks and lookups above do not leave the model marked as
            // changed just by loading it.
            setModified(false);
        }

        public override void initializeAccessSchema(string schemaName)
        {
            base.initializeAccessSchema(schemaName);
            // After the base schema is set, each non-null sub-component sets up its own, without
            // being passed the schema name.
            for (int i = 0; i < subComponents.Count; i++)
            {
                var comp = subComponents[i];
                if (!Object.Equals(comp, null)) comp.initializeAccessSchema();
            }
        }

        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "ImpiantoDepurazione";
        }

        public override int getCodeApp()
        {
            return 76; //Dep, non cambiare il valore !!!
        }

        public override string getDriverName()
        {
            return "DepMod";
        }

        public override int getRootImage()
        {
            return 1311;
        }

        public override csiObject getMainObject()
        {
            return getObject(enum_OT.IMPIANTODEPURAZIONE, 1);
        }

        public override bool canAddNode(csiDataNode node)
        {
            // verifica quali rami aggiunti
            csiImpiantoDepurazione impianto = (csiImpiantoDepurazione)getMainObject();
            // A null plant skips the branch flags and falls through to the base rule. A result
            // that is not a plant object would make the cast above throw.
            if (impianto != null)
            {
                // The first matching type code decides: the node may be added only if the plant's
                // matching section flag is true. Types without a flag here go to the base class.
                if (node.ot_type == 289) return impianto.FiltriPercolatori;
                if (node.ot_type == 288) return impianto.StrippaggioAzoto;
                if (node.ot_type == 286) return impianto.Disoleazione;
                if (node.ot_type == 291) return impianto.Sfioratore;
                if (node.ot_type == 274) return impianto.SedimentazionePrimaria;
                if (node.ot_type == 275) return impianto.SedimentazioneSecondaria;
                if (node.ot_type == csiCsiType.DEP_PREISPESSIMENTO) return impianto.Preispessimento;
                if (node.ot_type == 280) return impianto.StabilizzazioneChimica;
                if (node.ot_type == 278) return impianto.DigestioneAerobica;
                if (node.ot_type == 279) return impianto.DigestioneAnaerobica;
                if (node.ot_type == 281) return impianto.ContattoStabilizzazione;
                if (node.ot_type == 287) return impianto.Denitrificazione;
                if (node.ot_type == csiCsiType.DEP_OSSIDAZIONE) return impianto.Ossidazione;
            }
            return base.canAddNode(node);
        }

        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand actCmd = new csiActionCommand(this, sender);
            base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // methodi public
        public void checkModel()
        {
            // legge le tabelle esterne: da verificare se occorre caricare i dati dalle tabelle esterne oppure se è già stata eseguita al gioco
            // l'associazione tra i componenti
            if (Object.Equals(impianto, null)) impianto = (csiImpiantoDepurazione)getObject(enum_OT.IMPIANTODEPURAZIONE, 1);
            // Each lookup runs only while its field is still null, so repeated calls reuse the
            // first objects found.
            if (Object.Equals(territorio, null)) territorio = (csiTerritorio)getObject(csiTerritorio.CSI_TYPE, 1);
        }

        public List<csiObjectMsgLink> check()
        {
            // Messages are cleared first, so the confirmation text is added only when nothing
            // remains after clearing.
            clearMessages();
            // esegue il check locale
            if (getCountMessages() == 0) addMessage("controllo impianto effettuato");
            return messages;
        }

        public List<csiObjectMsgLink> calculate(int mode)
        {
            csiImpiantoDepurazione impianto = (csiImpiantoDepurazione)getObject(enum_OT.IMPIANTODEPURAZIONE, 1);
            // Returns null instead of a message list when no plant exists at index 1, so callers
            // must handle both cases.
            if (impianto == null) return null;
            // imposta i link agli oggetti (i.e.: collettori attualmente) per ora non essendoci collettori gli effetti sono quelli di pulisce i dati
            // ogni volta che viene chiamato il calcolo
            impianto.checkComparti();
            // esegue il calcolo mostrando i risultati della linea acque poi quella dei fanghi
            clearMessages();
            // Stays false while the calculation runs. It is set back to true only when the method
            // reaches its end, so an exception leaves it false.
            bCalculate = false;
            // esegue il calcolo locale

            addMessage("Tipo di impianto: " + impianto.Tipo);
            addMessage("Tipo di fognatura: " + impianto.TipoFognatura);
            addMessage("Abitanti equivalenti: " + impianto.ab.ToString());
            addMessage("Carico idraulico[g/l /(abxd)]: " + impianto.Cidr.ToString());
            addMessage("Carico organico[gBDO5 /(abxd)]: " + impianto.Co.ToString());

            // executeProcess and executeProcessLabel carry a progress percentage and a label. They
            // go 30, then 80, then 100 at the end.
            executeProcess = 30;
            executeProcessLabel = "Calcolo impianto";

            // ******************* P A R T   W A T E R ******************* //
            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";
            addMessage("#### L I N E A   A C Q U E");
            // These running totals collect a contribution from each active unit below and are
            // stored on the plant in the summary.
            double Ptot = 0;    // kW installati
            double Etot = 0;    // Etot kWh/anno
            double Stot = 0;    // Mq sup
            double DHtot = 0;   // DH perdita! head loss totale
            // Each unit block runs only when its plant flag is set and its object is present.
            // recalc("@calc") runs first, so the messages and totals read values computed just
            // now.
            if (impianto.Grigliatura && impianto.oGrigliatura != null)
            {
                impianto.oGrigliatura.recalc("@calc");
                addMessage("#### COMPARTO GRIGLIATURA", impianto.oGrigliatura.csiType(), impianto.oGrigliatura.ID);
                addMessage("Adduzione tubazione [mm]: " + ExtConvert.ToString(impianto.oGrigliatura.D) + " pendenza [m/m]: " + ExtConvert.ToString(impianto.oGrigliatura.Pendenza));
                addMessage("Verifica Qmax: " + impianto.oGrigliatura.Verifica1);
                addMessage("Verifica Vmax: " + impianto.oGrigliatura.Verifica2);
                addMessage("Verifica Qnera: " + impianto.oGrigliatura.Verifica3);
                addMessage("Verifica a griglia pulita: " + impianto.oGrigliatura.Verifica4);
                addMessage("Verifica a griglia sporca: " + impianto.oGrigliatura.Verifica5);
                // aerazione
                Etot += 0; // KWh/anno
                // Screening contributes fixed amounts: 0.5 kW and 10 square metres, with no
                // energy.
                Ptot += 0.5; // kW installati
                Stot += 10;
            }
            if (impianto.Dissabbiatura && impianto.oDissabiatura != null)
            {
                impianto.oDissabiatura.recalc("@calc");
                addMessage("#### COMPARTO DISSABBIATURA", impianto.oDissabiatura.csiType(), impianto.oDissabiatura.ID);
                addMessage("Adduzione tubazione [mm]: " + ExtConvert.ToString(impianto.oDissabiatura.D) + " pendenza [m/m]: " + ExtConvert.ToString(impianto.oDissabiatura.Pendenza));
                addMessage("Volume di sedimentazione [mc]: " + ExtConvert.ToString(impianto.oDissabiatura.Vol));
                addMessage("LxBxH =>" + ExtConvert.ToString(impianto.oDissabiatura.Lung) + "x" + ExtConvert.ToString(impianto.oDissabiatura.Larg) + "x" + ExtConvert.ToString(impianto.oDissabiatura.Alt));
                addMessage("Verifica tempo di detenzione: " + impianto.oDissabiatura.Verifica2);
                addMessage("Verifica carico idrico superficiale: " + impianto.oDissabiatura.Verifica3);
                addMessage("Verifica potenza specifica in vasca: " + impianto.oDissabiatura.Verifica4);
                // aerazione
                Etot += 0; // KWh/anno
                // Tank power is divided by 1000, and 4 is added. For example, W_vasca 2000 gives 2
                // + 4 = 6 kW.
                Ptot += impianto.oDissabiatura.W_vasca / 1000 + 4; // kW installati
                Stot += impianto.oDissabiatura.Sup; // mq
            }
            // Unlike the other units, the lifting station is not recalculated here. Its current
            // Etot and plan size L×B are used as they are, and it adds no installed power.
            if (impianto.Sollevamento && impianto.oSollevamento != null)
            {
                addMessage("#### STAZIONE DI SOLLEVAMENTO", impianto.oSollevamento.csiType(), impianto.oSollevamento.ID);
                Etot += impianto.oSollevamento.Etot; // Etot kWh/anno
                Stot += impianto.oSollevamento.Lung * impianto.oSollevamento.Larg;
            }
            // The primary and secondary settling blocks add only their surface. Their power and
            // energy contributions are zero.
            if (impianto.SedimentazionePrimaria && impianto.oSedimentazione1 != null)
            {
                impianto.oSedimentazione1.recalc("@calc");
                addMessage("#### SEDIMENTAZIONE PRIMARIA", impianto.oSedimentazione1.csiType(), impianto.oSedimentazione1.ID);
                addMessage("Volume di sedimentazione [mc]: " + ExtConvert.ToString(impianto.oSedimentazione1.Vol));
                addMessage("Numero di vasche: " + ExtConvert.ToString(impianto.oSedimentazione1.nVasche) + ": LxBxH =>" + ExtConvert.ToString(impianto.oSedimentazione1.Lung) + "x" + ExtConvert.ToString(impianto.oSedimentazione1.Larg) + "x" + ExtConvert.ToString(impianto.oSedimentazione1.Alt));
                addMessage("Verifica carico idraulico superficiale: " + impianto.oSedimentazione1.Verifica1);
                addMessage("Verifica velocità ascenzionale: " + impianto.oSedimentazione1.Verifica2);
                addMessage("Verifica tempo di detenzione minimo: " + impianto.oSedimentazione1.Verifica3);
                addMessage("Verifica velocità orizzontale: " + impianto.oSedimentazione1.Verifica4);
                addMessage("Verifica massima portata dello stramazzo: " + impianto.oSedimentazione1.Verifica5);
                // aerazione
                Ptot += 0; // kW installati
                Etot += 0; // KWh/anno
                Stot += impianto.oSedimentazione1.Sup; // mq
            }
            if (impianto.Ossidazione && impianto.oOssidazione != null)
            {
                impianto.oOssidazione.recalc("@calc");
                addMessage("#### OSSIDAZIONE", impianto.oOssidazione.csiType(), impianto.oOssidazione.ID);
                addMessage("Tipologia di aerazione: " + impianto.oOssidazione.TipoAerazione);
                addMessage("Portata BOD5: " + impianto.oOssidazione.QBOD5.ToString());
                addMessage("Volume vasca [mc]: " + ExtConvert.ToString(impianto.oOssidazione.Volume));
                addMessage("Numero di vasche: " + ExtConvert.ToString(impianto.oOssidazione.nVasche) + ": LxBxH =>" + ExtConvert.ToString(impianto.oOssidazione.Lunghezza) + "x" + ExtConvert.ToString(impianto.oOssidazione.Larghezza) + "x" + ExtConvert.ToString(impianto.oOssidazione.Altezza));
                addMessage("Numero di turbine: " + impianto.oOssidazione.NumTurbine.ToString());
                addMessage("Verifica del volume della vasca: " + impianto.oOssidazione.Verifica1);
                // aerazione
                Ptot += impianto.oOssidazione.Pmax; // kW installati
                Etot += impianto.oOssidazione.Etot; // KWh/anno
                // Area is tanks × length × width. For example, 2 tanks of 20 by 10 m give 400
                // square metres.
                Stot += impianto.oOssidazione.nVasche * impianto.oOssidazione.Lunghezza * impianto.oOssidazione.Larghezza; // mq
            }
            if (impianto.SedimentazioneSecondaria && impianto.oSedimentazione2 != null)
            {
                impianto.oSedimentazione2.recalc("@calc");
                addMessage("#### SEDIMENTAZIONE SECONDARIA", impianto.oSedimentazione2.csiType(), impianto.oSedimentazione2.ID);
                addMessage("Volume di sedimentazione [mc]: " + ExtConvert.ToString(impianto.oSedimentazione2.Vol));
                addMessage("Numero di vasche: 1: LxBxH =>" + ExtConvert.ToString(impianto.oSedimentazione2.Lung) + "x" + ExtConvert.ToString(impianto.oSedimentazione2.Larg) + "x" + ExtConvert.ToString(impianto.oSedimentazione2.Alt));
                addMessage("Verifica carico idraulico superficiale: " + impianto.oSedimentazione2.Verifica1);
                addMessage("Verifica velocità ascenzionale: " + impianto.oSedimentazione2.Verifica2);
                addMessage("Verifica tempo di detenzione minimo: " + impianto.oSedimentazione2.Verifica3);
                addMessage("Verifica velocità orizzontale: " + impianto.oSedimentazione2.Verifica4);
                addMessage("Verifica massima portata dello stramazzo: " + impianto.oSedimentazione2.Verifica5);
                // aerazione
                Ptot += 0; // kW installati
                Etot += 0; // KWh/anno
                Stot += impianto.oSedimentazione2.Sup; // mq
            }
            // Chlorination reports dosage and storage figures before adding its contributions.
            if (impianto.Clorazione && impianto.oClorazione != null)
            {
                impianto.oClorazione.recalc("@calc");
                addMessage("#### CLORAZIONE", impianto.oClorazione.csiType(), impianto.oClorazione.ID);
                addMessage("Dosaggio ipoclorito [mg/l]: " + ExtConvert.ToString(impianto.oClorazione.dosaggio));
                addMessage("Concentrazione della soluzione ipoclorito [%]: " + ExtConvert.ToString(impianto.oClorazione.concentrazione) + " diluita al " + ExtConvert.ToString(impianto.oClorazione.diluizione));
                addMessage("Periodo di stoccaggio ipoclorito [gg]: " + ExtConvert.ToString(impianto.oClorazione.Tstoc));
                addMessage("Volume di stoccaggio ipoclorito [mc]: " + ExtConvert.ToString(impianto.oClorazione.VStoc));
                addMessage("Potenza installata per il gruppo di miscelazione [kW]: " + ExtConvert.ToString(impianto.oClorazione.Pinst));
                addMessage("Volume minimo vasca di stoccaggio [mc]: " + ExtConvert.ToString(impianto.oClorazione.Vcont_min));
                addMessage("Verifica superficie vaschetta di miscelazione: " + impianto.oClorazione.Verifica1);
                addMessage("Verifica superficie vasca di contatto: " + impianto.oClorazione.Verifica2);
                addMessage("Verifica velocità del flusso nella vasca di contatto: " + impianto.oClorazione.Verifica3);
                // Installed power Pinst goes to the power total, while the absorbed power Pass is
                // used for energy.
                Ptot += impianto.oClorazione.Pinst; // kW installati
                // Pass runs for 24 hours a day, 365 days a year. For example, 1.5 kW gives 1.5 ×
                // 8760 = 13140 kWh per year.
                Etot += impianto.oClorazione.Pass * 24 * 365; // kWh/anno
                // The contact area is channel count × channel length × channel width.
                Stot += impianto.oClorazione.NumCanali * impianto.oClorazione.Lcanale * impianto.oClorazione.Bcanale; // mq
            }
            // At 54 g of suspended solids per inhabitant per day divided by 1000, 10000
            // inhabitants give 540 kg per day.
            impianto.setVar("Qfs", 54 * impianto.ab / 1000.0);                                         // Produzione giornaliera di fango in kg di SST *** 54 gr SST/ab.die
            impianto.setVar("Cfs", 4);                                                   // Percentuale in peso di SST (stima)
            double Rs = 0.3;   // (0.25)
            double Rss = 0.8;   // (0.85)
            double Ry = 0.89;   // (0.96)
            // The factor is (1 − 0.3) × 0.89 × 0.8 = 0.4984. For example, QBOD5 600 gives about
            // 299 kg of sludge.
            impianto.setVar("Qfs2", impianto.QBOD5 * (1 - Rs) * Ry * Rss);          // Produzione di fango in Kg SST
            // Richiede i link agli entrambi gli oggetti del componente collettore
            if ((impianto.SedimentazionePrimaria && impianto.Ossidazione))
            {
                // Looks up a collector by the link names of its origin and destination units. The
                // three lookups follow the water line order: primary settling, oxidation,
                // secondary settling, chlorination.
                csiCollettoreScarico link = (csiCollettoreScarico)getObject(115, "Origine", impianto.oSedimentazione1.getLinkName(), "Recapito", impianto.oOssidazione.getLinkName());
                if (link != null)
                {
                }
            }
            if (impianto.Ossidazione && impianto.SedimentazioneSecondaria)
            {
                csiCollettoreScarico link = (csiCollettoreScarico)getObject(115, "Origine", impianto.oOssidazione.getLinkName(), "Recapito", impianto.oSedimentazione2.getLinkName());
                if (link != null)
                {
                }
            }
            if (impianto.SedimentazioneSecondaria && impianto.Clorazione)
            {
                csiCollettoreScarico link = (csiCollettoreScarico)getObject(115, "Origine", impianto.oSedimentazione2.getLinkName(), "Recapito", impianto.oClorazione.getLinkName());
                if (link != null)
                {
                }
            }

            // ******************* S L U D G E   W A T E R ******************* //
            addMessage("#### L I N E A   F A N G H I");
            // Only anaerobic digestion is handled on the sludge line here. Its totals add
            // installed power, energy, and the surfaces of the primary and secondary digesters.
            if (impianto.DigestioneAnaerobica && impianto.oDigestioneAnaerobica != null)
            {
                impianto.oDigestioneAnaerobica.recalc("@calc");
                addMessage("#### DIGESTIONE ANAEROBICA", impianto.oDigestioneAnaerobica.csiType(), impianto.oDigestioneAnaerobica.ID);
                addMessage("Fango di supero [kg SST/giorno]: " + impianto.oDigestioneAnaerobica.Qfs.ToString());
                addMessage("Concentrazione del fango [%]: " + impianto.oDigestioneAnaerobica.Cfs.ToString());
                addMessage("Volume del fango giornaliero [mc/giorno]: " + impianto.oDigestioneAnaerobica.Vfs.ToString());
                addMessage("Dimensioni digestore primario [Diametro|Altezza|Volume]: " + impianto.oDigestioneAnaerobica.Dprim.ToString() + " " + ExtConvert.ToString(impianto.oDigestioneAnaerobica.HPrim) + " " + impianto.oDigestioneAnaerobica.VminR.ToString());
                addMessage("Dimensioni digestore secondario [Diametro|Altezza|Volume]: " + impianto.oDigestioneAnaerobica.Dsec.ToString() + " " + ExtConvert.ToString(impianto.oDigestioneAnaerobica.HSec) + " " + impianto.oDigestioneAnaerobica.VminRSec.ToString());
                Ptot += impianto.oDigestioneAnaerobica.Pinst; // kW installati
                Etot += impianto.oDigestioneAnaerobica.Etot; // kWh/anno
                Stot += impianto.oDigestioneAnaerobica.SupPrim + impianto.oDigestioneAnaerobica.SupSec; // mq
            }

            // ******************* R E P O R T   F I N A L E ******************* //
            addMessage("#### R I E P I L O G O");
            // Energy per equivalent inhabitant, in kWh per year. Because Etot is a double, zero
            // inhabitants give infinity or NaN instead of an exception.
            double Etotspec = Etot / impianto.ab;   // kWh/anno/abitante
            // The totals are stored on the plant under these variable names, in addition to being
            // shown in the messages below.
            impianto.setVar("Etot", Etot);          // Consumo annuo
            impianto.setVar("Ptot", Ptot);          // Potenza installata
            impianto.setVar("Etotspec", Etotspec);  // Consumo specifico (kWh/anno per abitante equivalente)
            impianto.setVar("Stot", Stot);          // Area totale impianto
            impianto.setVar("DHtot", DHtot);        // Perdita di carico totale [m]
            addMessage("Perdita di carico totale linea acque [m]: " + ExtConvert.ToString(DHtot));
            addMessage("Superficie totale [mq]: " + ExtConvert.ToString(Stot));
            addMessage("Potenza installata [kW]: " + ExtConvert.ToString(Ptot));
            addMessage("Consumo annuale [kWh/anno]: " + ExtConvert.ToString(Etot));
            addMessage("Consumo annuale specifico [kWh/anno x ab]: " + ExtConvert.ToString(Etotspec));
            

            // Progress reaches 100 before the flag below is set.
            executeProcess = 100;
            executeProcessLabel = "Calcolo terminato";
            int nwarn = getCountMessages(csiObjectMsgLink.Tipo.warning);
            int nerr = getCountMessages(csiObjectMsgLink.Tipo.error);
            bCalculate = true;
            // The same messages list that check returns, now holding the full report in
            // calculation order.
            return messages;
        }
    }
}
