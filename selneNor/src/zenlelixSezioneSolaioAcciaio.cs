/*
 * Models a steel floor section that runs across a wall, a floor field and a second wall, and
 * checks it at the ultimate (SLU) and serviceability (SLE) limit states. calculate builds the
 * calculation scheme in the static zenlelixSezioneSolaio.solaio, which all sections share. It
 * pushes project options and action factors into that scheme, runs Verifica, and then rebuilds
 * three sets of result objects from it: one tratto per luce, the SLU verifications (type 630) and
 * the SLE verifications (type 631). It writes a text report from those results. The static
 * NomeSchema records which section filled the shared scheme last, so calculate must run for a
 * section before its SLU and SLE results can be read. Most properties are backed by the
 * getVar/setVar store, and several getters compute a value and store it through setVarD each time
 * they are read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using selneNor;
using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// A floor section whose supports are walls (getTipoAppoggio) and whose field is a
    /// zenlelixCampoSolaioAcciaio (getTipoCampo). Its Elementi are expected in the order left
    /// support, field, right support.
    /// </summary>
    public class zenlelixSezioneSolaioAcciaio : zenlelixSezioneSolaio
    {
        //_TAB 4.4.III (p.118 c.r.)
        private double gammaG1slu = 1.3;// azioni permanenti strutturali
        private double gammaG2slu = 1.5;// 1.5 = azioni permanenti non strutturali
        private double gammaQslu = 1.5;

        /// <summary>
        /// Allowed values for Tipo. Entry 0 is the default used by setDefault and by the Tipo
        /// getter, and objStringConverter offers the whole array in the editor.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Semplice", "Con tavelloni e cls" };
        /// <summary>
        /// Static, so one value serves every section. calculate sets it to the section's Nome once
        /// Verifica succeeds. ExecuteAction, getRisultatiSLU and getRisultatiSLE compare it with
        /// Nome, so calculating another section blocks result views for this one until it is
        /// recalculated.
        /// </summary>
        public static string NomeSchema = "(non assegnato)";

        /// <summary>
        /// Builds the object without calling init. add uses it and then creates the data row and
        /// applies defaults itself.
        /// </summary>
        public zenlelixSezioneSolaioAcciaio(zenlelixComponent component) : base(component) { }
        /// <summary>
        /// Crea la sezione ed esegue init()
        /// </summary>
        /// <param name="component">zenlelixComponent</param>
        /// <param name="index">indice</param>
        public zenlelixSezioneSolaioAcciaio(zenlelixComponent component, int index) : base(component, index)
        {
            _ListofPiani = null; this.init();
        }
        /// <summary>
        /// Crea la sezione specificando se eseguire init()
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        public zenlelixSezioneSolaioAcciaio(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Passing bInit = false builds the section without running init, for callers that set
            // the object up another way.
            _ListofPiani = null; if (bInit) this.init();
        }
        /// <summary>
        /// Calls the base defaults first and then fills Materiale, Tipo, ClasseServizio and
        /// DurataCarico. onUpdateTipologia must come last because it reads Materiale and the
        /// field's tipologia to derive ftk, fyk, Bt, Ht and It.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Materiale = "S235";
            Tipo = zenlelixSezioneSolaioAcciaio._ListofTipo[0];
            ClasseServizio = selviRen.NTC18._ListofClasseServizio[0];
            DurataCarico = selviRen.NTC18._ListofDurataCarico[0];
            onUpdateTipologia();
        }
        /// <summary>
        /// Fixes the active load condition at 1, the only one this section offers (see
        /// getNumCondizioni).
        /// </summary>
        public override void init()
        {
            base.init();
            this.Condizione = 1;
        }
        #region "Proprietà"

        public override string objectName() { return "SezioneSolaioAcciaio"; }
        public override string objectListName() { return "SezioniSolaiAcciaio"; }
        public override int zenlelixType() { return 595; }
        /// <summary>
        /// Names of inherited properties hidden for this section, such as coordinates, the plane,
        /// the element list and the combination/condition counters that calculate fills.
        /// </summary>
        public override string[] getHideProperties()
        {
            string[] list = new string[]{
				"Piano", "X", "Y", "X2", "Y2", "rotZ","VisualizzaArea","Elementi",
				"SbalzoSx","SbalzoDx","MaxCombinazioni","MaxCondizioni","Combinazione","NomeCombinazione","Condizione"};
            return list;
        }
        #endregion
        /// <summary> Copia parametri autocalcolati oltre a quelli dell'oggetto base </summary>
        /// <param name="zenlelixObj"></param>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixSezioneSolaioAcciaio X = (zenlelixSezioneSolaioAcciaio)zenlelixObj;
            this.Tipo = X.Tipo;
            this.ClasseServizio = X.ClasseServizio;
            this.DurataCarico = X.DurataCarico;
            this.Materiale = X.Materiale;
        }
        #region "Menu commands"
        public override zenlelixTypes getPrintOptions() { return zenlelixTypes.ot_OpzioniStampaSolaio; }
        public override zenlelixTypes getProjectOptions() { return zenlelixTypes.ot_ProgettoSolaioAcciaio; }
        /// <summary>
        /// Ritorna le opzioini di visualizzazione in funzione del tipo di draw<para />
        /// drawmode = 2 ritorna tutte le viste
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public override List<string> getViewMode(int drawmode)
        {
            if (drawmode == 2)
            {
                List<string> mode = new List<string>();
                mode.Add("Schema"); mode.Add("Sezione"); mode.Add("Diagrammi");
                return mode;
            }
            else
                return null;
        }
        /// <summary>
        /// Nessuna opzione di visualizzazione per la sezione
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override object getViewOptionObject(IPellelixView view)
        {
            return null;
        }
        /// <summary>
        /// Returns zenlelixCheck.getTrue() whatever the mode, so no check blocks this section.
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            if (mode == zenlelixObject.checkMode.alternativaNew)
                return zenlelixCheck.getTrue();
            else
                return zenlelixCheck.getTrue();
        }
        /// <summary>
        /// The tooltip is "Sez." followed by the section name, e.g. "Sez.S1".
        /// </summary>
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            return "Sez." + this.Nome;
        }
        /// <summary>
        /// Returning true marks this type as having the wizard-style creation in
        /// onAlternativeNewObject.
        /// </summary>
        public override bool isAlternativeNew()
        {
            return true;
        }
        /// <summary>
        /// Chiede le luci e le tipologie, quindi 
        /// crea una sezione in funzione del numero di luci.. WIZARD...
        /// </summary>
        public override void onAlternativeNewObject()
        {
            // n is the number of spans asked for. With n = 1 the loop runs once and only the
            // single-span layout below is built.
            int n = 1;
            double[] aL = new double[n];
            for (int i = 1; i <= n; i++)
            {
                // The prompt takes metres and the value is stored times 100; e.g. "3" becomes 300
                // in aL[0]. An empty string means the user cancelled.
                string s = zenlelixActionCommand.getInputNumber(component, this, "Luce[m]", "[0.5;6]", "3", 200);
                if (s.Equals(""))
                {
                    zenlelixActionCommand.ShowMessage(component, this, "Comando annullato"); return;
                }
                else aL[i - 1] = Convert.ToDouble(s) * 100;
            }
            // Only tipologie in the category 'Modelli.strutture.solai.acciaio' are listed. A null
            // result or an empty Nome aborts the command.
            zenlelixTipologia ts = (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this,
                "Selezionare tipologia di solaio", 208, "Categoria = 'Modelli.strutture.solai.acciaio'",
                false, component.getCmpArchivio("tipologie"), false);
            if (ts == null || ts.Equals("(non assegnato)") || ts.Nome.Equals(""))
            {
                zenlelixActionCommand.ShowMessage(component, this, "Comando annullato"); return;
            }
            // The same selection for the walls, limited to the category
            // 'Modelli.strutture.murature'.
            zenlelixTipologia tm = (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this,
                "Selezionare tipologia di muro", 208, "Categoria = 'Modelli.strutture.murature'",
                false, component.getCmpArchivio("tipologie"), false);
            if (tm == null || tm.Equals("(non assegnato)") || tm.Nome.Equals(""))
            {
                zenlelixActionCommand.ShowMessage(component, this, "Comando annullato"); return;
            }
            if (n == 1)
            {
                // sL is how far the section line extends past the outer walls and also its y
                // position. sH is the length along y of the walls and of the field rectangle.
                double sL = 50.0, sH = 100.0; // altezza muri

                // The model is placed on the first plane object of type 400. If there is none, the
                // command ends silently without creating anything.
                zenlelixPiano piano = (zenlelixPiano)component.getObject(400, 1);
                if (piano != null)
                {
                    zenlelixMuro muro = zenlelixMuro.add(component, piano.Nome, new point3D(0, 0, 0), new point3D(0, sH, 0), true);
                    muro.Tipologia = tm.Nome;
                    // L is the length of the wall tipologia's 2D shape. It sets the field's start
                    // x and the position of the second wall.
                    double L = muro.getTipologia().Forma2D.getLunghezza(uSdM_L.m);
                    zenlelixCampoSolaioAcciaio campo = zenlelixCampoSolaioAcciaio.add(component);
                    zenlelixRappresentazioneArea.createRectangle(campo,L, 0, aL[0], sH);
                    campo.Tipologia = ts.Nome;
                    // The second wall sits at x = L + L/2 + aL[0]. With L = 30 and aL[0] = 300,
                    // the field spans x 30 to 330 and this wall is at x = 375.
                    zenlelixMuro muro2 = zenlelixMuro.add(component, piano.Nome, new point3D(L +( L/2) + aL[0], 0, 0), new point3D(L + (L / 2) + aL[0], sH, 0), true);
                    muro2.Tipologia = tm.Nome;
                    // The section line runs at y = sL from x = -sL - L to the second wall plus sL.
                    // With the numbers above it goes from -80 to 425, so it crosses both walls and
                    // the field.
                    zenlelixSezioneSolaioAcciaio ss = zenlelixSezioneSolaioAcciaio.add(component, new point3D(0 - sL - L, sL, 0),
                        new point3D(L + (L / 2) + aL[0] + sL, sL, 0));
                    ss.Piano = piano.Nome; //fondamentale
                    // Elements are encoded as "type.ID" items joined by semicolons. They are
                    // listed in the order wall, field, wall because getCampo and
                    // getNomeTipologiaCampo expect the field at Elementi[1].
                    string els = muro.zenlelixType() + "." + muro.ID + ";";
                    els += campo.zenlelixType() + "." + campo.ID + ";";
                    els += muro2.zenlelixType() + "." + muro2.ID;
                    ss.setElements(els);
                    ss.bAuto = true;
                }
            }
        }

        /// <summary>
        /// Apre la finestra di dialogo per ricerca tipologie...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Materiale"))
            {
                zenlelixTipologia tipologia =
                    (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this,
                    "Seleziona da lista", 208, "Categoria = 'Materiali.acciai'", false,
                    component.getCmpArchivio("tipologie"), false);
                if (!object.Equals(tipologia, null))
                {
                    setVar("ftk", tipologia.getParameter("ftk"));
                    setVar("fyk", tipologia.getParameter("fyk"));
                    return tipologia.Nome;
                }
                else return "";
            }
            return value;
        }
        /// <summary>
        /// Adds the SLU and SLE commands after whatever the base returns, starting from an empty
        /// dictionary if the base gives null. Each cmd number is the dictionary count plus one, so
        /// the numbers follow on from the base entries. The commands are keyed by title, so
        /// Dictionary.Add throws if the base already holds an "SLU" or "SLE" key.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmds = base.getCommands();
            if (Object.Equals(cmds, null)) cmds = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd = null;
            cmd = new zenlelixActionCommand(component, this);
            cmd.bSend2obj = true; cmd.cmd = cmds.Count + 1;
            cmd.bCADView = true; cmd.icon = 1175; cmd.ot_type = this.zenlelixType();
            cmd.objID = this.ID; cmd.title = "SLU"; cmds.Add(cmd.title, cmd);
            cmd = new zenlelixActionCommand(component, this);
            cmd.bSend2obj = true; cmd.cmd = cmds.Count + 1;
            cmd.bCADView = true; cmd.icon = 1174; cmd.ot_type = this.zenlelixType();
            cmd.objID = this.ID; cmd.title = "SLE"; cmds.Add(cmd.title, cmd);
            return cmds;
        }
        /// <summary>
        /// Se il titolo dell'action è Verifica esegue il metodo 'calculate' del solaio, altrimenti si comporta come la funzione specializzata
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(this.getCommands(), action);
            if (cmd.Equals("Verifica"))
            {
                try { zenlelixActionCommand.ExecuteProcess(component, this, "Verifica", new executeProcessDelegate(this.calculate)); }
                catch (Exception e) { zenlelixActionCommand.ShowMessage(component, this, e.Message); }
                return true;
            }
            else if (cmd.Equals("SLU"))
            {
                // The shared solaio holds the results of the last section calculated, so they are
                // shown only if that section is this one. Otherwise getRisultatiSLU would throw.
                if (!NomeSchema.Equals(this.Nome))
                {
                    zenlelixActionCommand.ShowMessage(component, this, "Calcolare lo schema prima di visualizzare i risultati"); return true;
                }
                // The SLU objects are rebuilt before the list of type 630 opens, so the list
                // reflects the current shared scheme.
                this.getRisultatiSLU();
                component.setCurrentObject(zenlelixType(), this.index);
                zenlelixActionCommand cmdObj = new zenlelixActionCommand(component, this);
                cmdObj.cmd = 1;
                cmdObj.bHideParentCombo = true;
                cmdObj.ot_type = 630;
                cmdObj.title = "Verifiche di resistenza SLU";
                component.handleCommand(cmdObj);
                return true;
            }
            else if (cmd.Equals("SLE"))
            {
                if (!NomeSchema.Equals(this.Nome))
                {
                    zenlelixActionCommand.ShowMessage(component, this, "Calcolare lo schema prima di visualizzare i risultati"); return true;
                }
                // Same sequence as SLU, but with the SLE builder and result type 631.
                this.getRisultatiSLE();
                component.setCurrentObject(zenlelixType(), this.index);
                zenlelixActionCommand cmdObj = new zenlelixActionCommand(component, this);
                cmdObj.cmd = 1;
                cmdObj.bHideParentCombo = true;
                cmdObj.ot_type = 631;
                cmdObj.title = "Verifiche di resistenza SLE";
                component.handleCommand(cmdObj);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Modifica le proprietà di zenlelixActionCommand
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipo;Ltot";
            }
            return ac;
        }
        #endregion
        //-------------- OVERRIDE ---------------//

        /// <summary>
        /// Coefficiente di sicurezza del materiale a SLU
        /// </summary>
        /// <returns></returns>
        public override double[] getGammaMatSLU()
        {
            string id = ((zenlelixProgettoSolaioAcciaio)progetto).tab4_4_III;
            double g = selneNor.core.ExtConvert.ToDouble(selviRen.NTC18.getPrintTab4_4_III(id));
            g = 1.05;
            return new double[] { g };
        }
        /// <summary>
        /// Nessun coefficiente del materiale a SLE
        /// </summary>
        /// <returns></returns>
        public override double[] getGammaMatSLE()
        {
            return null;
        }
        /// <summary>
        /// Coefficiente kmod in funzione della classe di servizio e della durata del carico
        /// </summary>
        /// <returns></returns>
        public override double getKmod()
        {
            double km = 0.6;
            if (ClasseServizio.Equals(selviRen.NTC18._ListofClasseServizio[0]))
            {
                if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[0]))// permanente
                    return 0.6;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[1])) // lunga durata
                    return 0.7;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[2]))// media durata
                    return 0.8;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[3]))// breve durata
                    return 0.9;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[4]))// ist.
                    return 1.0;
            }
            else if (ClasseServizio.Equals(selviRen.NTC18._ListofClasseServizio[1]))
            {
                if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[0]))// permanente
                    return 0.6;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[1])) // lunga durata
                    return 0.7;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[2]))// media durata
                    return 0.8;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[3]))// breve durata
                    return 0.9;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[4]))// ist.
                    return 1.0;
            }
            else if (ClasseServizio.Equals(selviRen.NTC18._ListofClasseServizio[2]))
            {
                if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[0]))// permanente
                    return 0.5;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[1])) // lunga durata
                    return 0.55;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[2]))// media durata
                    return 0.65;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[3]))// breve durata
                    return 0.7;
                else if (DurataCarico.Equals(selviRen.NTC18._ListofDurataCarico[4]))// ist.
                    return 0.9;
            }
            return km;
        }

        /// <summary>
        /// Le tipologie che possono contenere gli elementi
        /// </summary>
        /// <returns></returns>
        public override List<int> getFilter()
        {
            List<int> list = new List<int>();
            list.Add(401);
            list.Add(559);
            return list;
        }
        /// <summary>
        /// Salva gli elementi che appartengono alla sezione
        /// </summary>
        /// <param name="list"></param>
        public override void saveElements(zenlelixObjectInSelection[] list)
        {
            List<zenlelixObjectInSelection> ol = new List<zenlelixObjectInSelection>();
            foreach (zenlelixObjectInSelection o in list)
            {
                zenlelixProduct p = (zenlelixProduct)o.getZenlelixObject(component);
                if (!p.checkSection(this)) continue;
                double d = getDist(p);
                if (d <= 0) continue;
                ol.Add(o);
            }
            base.saveElements(ol.ToArray());
        }
        //-------------- OVERRIDE ---------------//
        public override zenlelixTypes getTipoAppoggio() { return zenlelixTypes.ot_Muro; }
        /// <summary>
        /// The field type returned here is compared with Elementi[1].ot_type by getCampo and
        /// getNomeTipologiaCampo.
        /// </summary>
        public override zenlelixTypes getTipoCampo() { return zenlelixTypes.ot_CampoSolaioAcciaio; }

        /// <summary>
        /// La campo di solaio! se esiste! chiamata a getObject alquanto inutile... ma employata per chiarezza al lettore.<para />
        /// Il campo di solaio fa parte degli elementi del zenlelixSezioneSolaio. E' sempre il secondo di tre (0-appoggioSx,1-campo,2-appoggioDx)
        /// </summary>
        /// <returns></returns>
        public zenlelixCampoSolaioAcciaio getCampo()
        {
            if (Elementi.Length == 3 && Elementi[1].ot_type == (int)getTipoCampo())
            {
                return (zenlelixCampoSolaioAcciaio)component.getObject(559, "ID", Elementi[1].objID.ToString());
            }
            return null;
        }
        /// <summary>
        /// Name of the field's tipologia. It returns "" when Elementi is null or not exactly three,
        /// the middle element is not a field, the field is missing or its Tipologia is null.
        /// onUpdateTipologia, Profilato, Bt, Ht and It all depend on this name.
        /// </summary>
        public string getNomeTipologiaCampo()
        {
            if (Elementi != null && Elementi.Length == 3)
            {
                if (Elementi[1].ot_type == (int)getTipoCampo())
                {
                    zenlelixCampoSolaioAcciaio cs = (zenlelixCampoSolaioAcciaio)component.getObject(559, "ID", Elementi[1].objID.ToString());
                    if (cs != null && cs.Tipologia != null) return cs.getTipologia().Nome;
                    else return "";
                }
            }
            return "";
        }

        #region "Static"
        /// <summary>
        /// Aggiunge la sezione
        /// </summary>
        /// <param name="component"></param>
        /// <param name="pt"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static zenlelixSezioneSolaioAcciaio add(zenlelixComponent component, point3D pt, point3D pt2)
        {
            zenlelixSezioneSolaioAcciaio zenlelixSezioneSolaio = new zenlelixSezioneSolaioAcciaio(component);
            zenlelixSezioneSolaio.createDataRow();
            zenlelixSezioneSolaio.setDefault();
            zenlelixSezioneSolaio.X = pt.x;
            zenlelixSezioneSolaio.Y = pt.y;
            zenlelixSezioneSolaio.X2 = pt2.x;
            zenlelixSezioneSolaio.Y2 = pt2.y;
            component.addNewObject(zenlelixSezioneSolaio);
            return zenlelixSezioneSolaio;
        }
        #endregion

        /// <summary>
        /// Sincronizza la sezione prima di spostare le coordinate.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="X1"></param>
        /// <param name="Y1"></param>
        /// <param name="X2"></param>
        /// <param name="Y2"></param>
        public override void moveLocation(zenlelixDrawMode mode, double X1, double Y1, double X2, double Y2)
        {
            zenlelixRifInfo rib = this.getRif(); //sposta la sezione = muovi gli elementi collegati....
            this.syncronize(false);
            X = X1 - rib.x; Y = Y1 - rib.y;
            this.X2 = X2 - rib.x; this.Y2 = Y2 - rib.y;
            this.syncronize(true);
        }
        /// <summary>
        /// Sincronizza la sezione prima di spostare le coordinate.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
        {
            this.syncronize(false);
            X += dx; Y += dy;
            this.X2 += dx; this.Y2 += dy;
            this.syncronize(true);
        }
        public override bool isCalcolato()
        {
            return true;
        }
        /// <summary>
        /// A single load condition, matching Condizione = 1 set in init and setCondizione(1) in the
        /// result builders.
        /// </summary>
        public override int getNumCondizioni()
        {
            return 1;
        }

        #region "Calcolo"

        /// <summary>
        /// Scrive i parametri generici di calcolo
        /// </summary>
        public void setParametriDiCalcolo()
        {
            this.component.addMessage("#PARAMETRI DI CALCOLO: ");
            this.component.addMessage("Opzioni progetto: ");
            this.component.addMessage("Tipo solaio: " + this.progetto.getVarS("TipoSolaio"));
            this.component.addMessage("Normativa: " + this.progetto.getVarS("Normativa"));
            // Any Normativa starting with "NTC" selects Metodo 1 and anything else selects 0; e.g.
            // "NTC18" gives 1.
            if (progetto.getVarS("Normativa").StartsWith("NTC")) zenlelixSezioneSolaio.solaio.Metodo = 1; else zenlelixSezioneSolaio.solaio.Metodo = 0;
            // The semi-fixed-end moment flag and its factor FSemiInc come straight from the
            // project.
            zenlelixSezioneSolaio.solaio.bOpt_Semincastro = this.progetto.getVarB("MomSemiInc");
            zenlelixSezioneSolaio.solaio.FSemiInc = this.progetto.getVarD("FSemiInc");

            this.component.addMessage("Opzione momento di semi-incastro: " + zenlelixSezioneSolaio.solaio.bOpt_Semincastro.ToString());
            this.component.addMessage("Opzioni materiali: ");
            this.component.addMessage("Acciaio: " + this.Tipo + " >> gammaSLU =" + this.getGammaMatSLU()[0].ToString("0.##"));

            this.component.addMessage("Opzioni azioni: ");
            // The action factors must reach the solaio before calculate calls Verifica, because
            // the verification runs on the shared scheme.
            zenlelixSezioneSolaio.solaio.setCoefficientiAzioniSLU(gammaG1slu, gammaG2slu, gammaQslu);
            this.component.addMessage("Coeff.azioni SLU: G1=" + gammaG1slu.ToString("0.##"));
            this.component.addMessage("Coeff.azioni SLU: G2=" + gammaG2slu.ToString("0.##"));
            this.component.addMessage("Coeff.azioni SLU: Q=" + gammaQslu.ToString("0.##"));
            this.progetto.setVar("gammaG1", this.gammaG1slu);
            this.progetto.setVar("gammaG2", this.gammaG2slu);
            this.progetto.setVar("gammaQ", this.gammaQslu);
        }
        /// <summary>
        /// The shared scheme must be a SolaioInAcciaio: getRisultatiSLU, getRisultatiSLE and the
        /// fill calls of the verification objects cast it to that type.
        /// </summary>
        public override selviRen.Solaio createSolaio()
        {
            return new selviRen.SolaioInAcciaio(true);
        }
        /// <summary>
        /// Completa il tratto in funzione della tipologia specifica.
        /// </summary>
        /// <param name="tratto"></param>
        /// <param name="tipologia"></param>
        public override void fillTratto(selviRen.Tratto tratto, zenlelixTipologia tipologia)
        {
            zenlelixTipologia xTipo = this.component.getNestedTipologia(tipologia.Nome, "profilato", true);
            if (xTipo != null)//ad esempio per inserire uno sbalzo non serve di caricare il profilato che non viene utilizzato..
                tratto.profilato = new selviRen.Profilato(xTipo.Forma2D.Tipo, xTipo.Forma2D.getLunghezza(uSdM_L.cm), xTipo.Forma2D.getLarghezza(uSdM_L.cm),
                    xTipo.Forma2D.getSpessore(uSdM_L.cm), xTipo.Peso, xTipo.getParameter("A"), xTipo.getParameter("Iy"), xTipo.getParameter("Wely"));
        }
        /// <summary>
        /// Le fasi del calcolo: crea lo schema, esegue le verifiche SLU e SLE e ne scrive gli esiti
        /// </summary>
        /// <returns></returns>
        public override bool calculate()
        {
            //--//
            component.clearMessages();
            component.addMessage("******** VERIFICA SCHEMA SOLAIO <" + Nome + "> ********");
            component.addMessage("");

            // Fills the static zenlelixSezioneSolaio.solaio using the section's Inclinazione.
            // Everything after it reads that shared object.
            this.creaSchemaDiCalcolo(Inclinazione, false, false);

            if (!Object.Equals(zenlelixSezioneSolaio.solaio, null))
            {
                this.setParametriDiCalcolo();
                component.ClearViews(0, 629);
                component.ClearViews(0, 462);
                component.ClearViews(2, 629);
                component.ClearViews(2, 462);

                checkNormativa();

                component.ClearViews(0, 462);
                component.ClearViews(0, 627);
                component.ClearViews(0, 629);

                #region "Calcolo"

                string sErr;
                try
                {
                    zenlelixSezioneSolaio.solaio.Verifica();
                }
                catch (Exception e)
                {
                    // The log is saved before returning false, so a failed run still leaves a log
                    // named after the active file in the temp path.
                    zenlelixSezioneSolaio.solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
                    component.addError("Errore: " + e.Message);
                    return false;
                }

                zenlelixSezioneSolaio.solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");

                // Tratti are generated only after a successful Verifica, because they read
                // moments, shears and loads from the solved scheme.
                generaSezioniDiCalcolo();
                MaxCombinazioni = zenlelixSezioneSolaio.solaio.getMaxCombinazione();
                MaxCondizioni = zenlelixSezioneSolaio.solaio.getMaxCondizione();
                // NomeSchema is set here, before the report checks below. If the report stops
                // later for lack of a field, profilato or results, the SLU and SLE commands still
                // accept this section.
                NomeSchema = Nome;
                zenlelixCampoSolaioAcciaio campo = getCampo();
                if (Object.Equals(campo, null))
                {
                    this.component.addError("Nessuna campata!");
                    return false;
                }
                // Makes the field the current object of type 559 before its tipologia and loads
                // are read.
                this.component.setCurrentObject(559, campo.index);
                this.component.addMessage("");
                this.component.addMessage("#CARATTERISTICHE GEOMETRICHE");
                this.component.addMessage("Luce del solaio [m]: " + zenlelixSezioneSolaio.solaio.getLtot());
                this.component.addMessage("Inclinazione del solaio [°]: " + this.Inclinazione);
                zenlelixTipologia xTipo = this.component.getNestedTipologia(campo.getTipologia().Nome, "profilato", true);
                if (xTipo == null)
                { this.component.addError("profilato non presente"); return false; }
                this.component.addMessage("TRAVI");
                // B is taken from the profilato's getLunghezza and H from getLarghezza, the same
                // mapping Bt and Ht use.
                this.component.addMessage("-B=" + xTipo.Forma2D.getLunghezza(uSdM_L.cm) + " cm");
                this.component.addMessage("-H=" + xTipo.Forma2D.getLarghezza(uSdM_L.cm) + " cm");
                this.component.addMessage("#ANALISI DEI CARICHI a metro lineare di solaio");
                // Each load group is printed only when its value is positive. Zero or negative
                // loads leave no line in the report.
                if (campo.G1 > 0)
                {
                    this.component.addMessage("CARICHI PERMANENTI");
                    this.component.addMessage("-G1=" + campo.G1 + " kN/mq");
                }
                if (campo.G2 > 0)
                {
                    this.component.addMessage("CARICHI PERMANENTI NON STRUTTURALI");
                    this.component.addMessage("-G2=" + campo.G2 + " kN/mq");
                }
                if (campo.Qk > 0)
                {
                    this.component.addMessage("CARICHI VARIABILI");
                    this.component.addMessage("-Qk=" + campo.Qk + " kN/mq");
                }
                if (campo.Qneve > 0)
                {
                    this.component.addMessage("NEVE");
                    this.component.addMessage("-Qneve=" + campo.Qneve + " kN/mq");
                }
                if (campo.Qvento > 0)
                {
                    this.component.addMessage("VENTO");
                    this.component.addMessage("-Qvento=" + campo.Qvento + " kN/mq");
                }
                this.component.addMessage("");
                this.component.addMessage("#VERIFICHE S.L.U.");

                // Rebuilds the SLU objects for this section. Exactly three are expected: the first
                // gives the shear check and the second the midspan bending check.
                this.getRisultatiSLU();
                //calcola le verifiche sui tratti del solaio...
                zenlelixObject[] xObj = component.getObjects(630);// zenlelixTypes.ot_VerificaSezioneSolaioAcciaioSLU
                if (Object.Equals(xObj, null) || xObj.Length != 3)
                { component.addError("Errore: Nessun risultato o risultati errati SLU"); return false; }

                double cosseno = Math.Cos(this.Inclinazione * Math.PI / 180);
                zenlelixSezioneVerificaSolaioAcciaioSLU Tv = (zenlelixSezioneVerificaSolaioAcciaioSLU)xObj[0];
                zenlelixSezioneVerificaSolaioAcciaioSLU Tm = (zenlelixSezioneVerificaSolaioAcciaioSLU)xObj[1];

                this.component.addMessage("VERIFICA TRAVI");
                this.component.addMessage("Q=" + Tm.Q + " kN/m (carico a metro x interasse)");
                this.component.addMessage("Verifica alle tensioni normali in mezzeria");
                this.component.addMessage("M=" + Tm.M + " kNm");
                this.component.addMessage("sigma=" + Tm.sigma + " N/mmq");
                this.component.addMessage("fmd=" + Tm.fmd + " N/mmq");
                // The bending check passes when sigma ≤ fmd, so equality counts as verified.
                if (Tm.sigma <= Tm.fmd)
                    this.component.addMessage(">> SEZIONE VERIFICATA");
                else this.component.addMessage(">> SEZIONE NON VERIFICATA");
                this.component.addMessage("Verifica a taglio");

                this.component.addMessage("T=" + Tv.T + " kN");
                this.component.addMessage("tau=" + Tv.tau + " N/mmq");
                // The shear check passes when tau ≤ fvd, equality included.
                if (Tv.tau <= Tv.fvd)
                    this.component.addMessage(">> SEZIONE VERIFICATA");
                else this.component.addMessage(">> SEZIONE NON VERIFICATA");

                this.component.addMessage("");
                this.component.addMessage("#VERIFICHE S.L.E.");

                // Rebuilds the SLE objects; the first one gives the deflection values and the
                // outcome printed below.
                this.getRisultatiSLE();
                xObj = component.getObjects(631);// zenlelixTypes.ot_VerificaSezioneSolaioAcciaioSLE

                if (Object.Equals(xObj, null))
                { component.addError("Errore: Nessun risultato SLE"); return false; }
                sErr = ""; this.component.addMessage("VERIFICA DEFORMAZIONE TRAVI");
                zenlelixSezioneVerificaSolaioAcciaioSLE Tm2 = (zenlelixSezioneVerificaSolaioAcciaioSLE)xObj[0];
                this.component.addMessage("Qfreq=" + Tm2.Q_freq + " kN/m (carico a metro x interasse)");
                this.component.addMessage("Qqp=" + Tm2.Q_qp + " kN/m (carico a metro x interasse)");
                this.component.addMessage("freccia istantanea=" + Tm2.f_ist + " mm");
                this.component.addMessage("freccia differita=" + Tm2.f_diff + " mm");
                this.component.addMessage("freccia finale=" + Tm2.f_fin + " mm");
                this.component.addMessage("freccia limite=" + Tm2.flim + " mm");
                // The outcome is printed exactly as Ver_def holds it; no comparison of f_fin with
                // flim is made here.
                this.component.addMessage(">> VERIFICA: " + Tm2.Ver_def);

                component.addMessage("Calcolo effettuato con successo");
                //--//
                #endregion
            }
            else component.addMessage("Impossibile creare lo schema");
            return true;
        }
        /// <summary>
        /// Returns a new point with the same coordinates as pt, whatever the mode and object.
        /// </summary>
        public override point3D getGlobalCoords(zenlelixDrawMode mode, zenlelixObject zenlelixObj, point3D pt)
        {
            point3D p = new point3D(pt.x, pt.y, pt.z);
            return p;
        }
        /// <summary>
        /// Svuota le verifiche SLU e genera i tratti di calcolo
        /// </summary>
        public void generaSezioniDiCalcolo()
        {
            zenlelixSezioneVerificaSolaioAcciaioSLU sezione = null;
            component.clearData(630);
            generaTratti();
        }
        /// <summary>
        /// Deletes this section's type-462 tratti and creates one zenlelixTrattoSezioneSolaio per
        /// luce of the shared scheme. Each takes its name, the names of its two supports, its
        /// geometry, the loads of the field linked to that luce and the solved forces. Luci are
        /// numbered from 1, and getNumLuci is evaluated on every pass.
        /// </summary>
        public override void generaTratti()
        {
            component.clearData(462, "Sezione", this.Nome);

            string link;
            zenlelixObject xObject;
            for (int I = 1; I <= zenlelixSezioneSolaio.solaio.getNumLuci(); I++)
            {
                zenlelixTrattoSezioneSolaio zenlelixObj = new zenlelixTrattoSezioneSolaio(component);
                zenlelixCampoSolaio campo = ((zenlelixCampoSolaio)zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkLuce(I)));
                zenlelixObj.createDataRow();
                zenlelixObj.setDefault();
                zenlelixObj.Sezione = this.Nome;
                zenlelixObj.setVar("CampoSolaio", zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkLuce(I)).getName());
                // The first luce is handled before the last-luce test, so with a single luce only
                // this branch runs and a right cantilever is never labelled.
                if (I == 1)
                {
                    // A left cantilever has no left support; its right support is appoggio 1.
                    if (zenlelixSezioneSolaio.solaio.bSbalzoSx)
                    {
                        zenlelixObj.Nome = "Sbalzo a sinistra";
                        zenlelixObj.setVar("Appoggio1", "");//supporre sbalzo infinitamente rigido...
                        link = zenlelixSezioneSolaio.solaio.getLinkAppoggio(1);
                        xObject = zenlelixObjectLink.getZenlelixObject(component, link);
                        if (!Object.Equals(xObject, null))
                            zenlelixObj.setVar("Appoggio2", xObject.getVarS("Nome"));
                    }
                    else
                    {
                        zenlelixObj.Nome = "Campata 1";
                        link = zenlelixSezioneSolaio.solaio.getLinkAppoggio(1);
                        xObject = zenlelixObjectLink.getZenlelixObject(component, link);
                        if (!Object.Equals(xObject, null))
                            zenlelixObj.setVar("Appoggio1", xObject.getVarS("Nome"));
                        link = zenlelixSezioneSolaio.solaio.getLinkAppoggio(2);
                        xObject = zenlelixObjectLink.getZenlelixObject(component, link);
                        if (!Object.Equals(xObject, null))
                            zenlelixObj.setVar("Appoggio2", xObject.getVarS("Nome"));
                    }
                }
                else if (I == zenlelixSezioneSolaio.solaio.getNumLuci())
                {
                    if (zenlelixSezioneSolaio.solaio.bSbalzoDx)
                    {
                        // nsx is the support at the root of the right cantilever. With a left
                        // cantilever and 3 luci, luce 3 hangs from appoggio 2; without one, 3 luci
                        // give appoggio 3.
                        int nsx = I; if (zenlelixSezioneSolaio.solaio.bSbalzoSx) nsx = I - 1;
                        zenlelixObj.Nome = "Sbalzo a destra";
                        zenlelixObj.setVar("Appoggio1", zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkAppoggio(nsx)).getVarS("Nome"));
                        zenlelixObj.setVar("Appoggio2", ""); //supporre sbalzo infinitamente rigido...
                    }
                    else
                    {
                        if (zenlelixSezioneSolaio.solaio.bSbalzoSx)
                        {
                            // A left cantilever takes the first number, so spans are renumbered
                            // from 1; e.g. luce 3 becomes "Campata 2" between appoggi 2 and 3.
                            zenlelixObj.Nome = "Campata " + (I - 1).ToString();
                            zenlelixObj.setVar("Appoggio1", zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkAppoggio(I - 1)).getVarS("Nome"));
                            zenlelixObj.setVar("Appoggio2", zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkAppoggio(I)).getVarS("Nome"));
                        }
                        else
                        {
                            zenlelixObj.Nome = "Campata " + I.ToString();
                            zenlelixObj.setVar("Appoggio1", zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkAppoggio(I)).getVarS("Nome"));
                            zenlelixObj.setVar("Appoggio2", zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkAppoggio(I + 1)).getVarS("Nome"));
                        }
                    }
                }
                else
                {
                    if (zenlelixSezioneSolaio.solaio.bSbalzoSx)
                    {
                        zenlelixObj.Nome = "Campata " + (I - 1).ToString();
                        zenlelixObj.setVar("Appoggio1", zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkAppoggio(I - 1)).getVarS("Nome"));
                        zenlelixObj.setVar("Appoggio2", zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkAppoggio(I)).getVarS("Nome"));
                    }
                    else
                    {
                        zenlelixObj.Nome = "Campata " + I.ToString();
                        zenlelixObj.setVar("Appoggio1", zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkAppoggio(I)).getVarS("Nome"));
                        zenlelixObj.setVar("Appoggio2", zenlelixObjectLink.getZenlelixObject(component, zenlelixSezioneSolaio.solaio.getLinkAppoggio(I + 1)).getVarS("Nome"));
                    }
                }
                zenlelixObj.Luce = zenlelixSezioneSolaio.solaio.getLuceTratto(I);
                zenlelixObj.H = zenlelixSezioneSolaio.solaio.getHTratto(I);
                zenlelixObj.Lt = zenlelixSezioneSolaio.solaio.getLtTratto(I);
                zenlelixObj.It = zenlelixSezioneSolaio.solaio.getItTratto(I);
                // The loads come from the field linked to this luce, read through getLinkLuce at
                // the start of the pass.
                zenlelixObj.setVar("G1", campo.G1);
                zenlelixObj.setVar("G2", campo.G2);
                zenlelixObj.setVar("Qk", campo.Qk);
                zenlelixObj.setVar("TipoQk", campo.TipoQk);
                zenlelixObj.setVar("Qneve", campo.Qneve);
                zenlelixObj.setVar("Qvento", campo.Qvento);
                // Q, M1, M2, T1, T2 and M12 are stored as the solaio's values divided by 100.
                zenlelixObj.Q = zenlelixSezioneSolaio.solaio.getQ(I) / 100;
                zenlelixObj.M1 = zenlelixSezioneSolaio.solaio.getM1(I) / 100;
                zenlelixObj.M2 = zenlelixSezioneSolaio.solaio.getM2(I) / 100;
                zenlelixObj.T1 = zenlelixSezioneSolaio.solaio.getT1(I) / 100;
                zenlelixObj.T2 = zenlelixSezioneSolaio.solaio.getT2(I) / 100;
                zenlelixObj.M12 = zenlelixSezioneSolaio.solaio.getM12(I) / 100;
                component.addNewObject(zenlelixObj);
            }
        }
        public override void checkNormativa()
        {
        }
        /// <summary>
        /// Returns without doing anything when no scheme exists. It throws if the scheme belongs to
        /// another section. Otherwise it sets the output units to m, cmq, kN/mq, kN and kNm,
        /// selects combination 4 and condition 1, and clears this section's type-630 objects. It
        /// then creates one verification object for each progressive value returned by
        /// getProgVerificheSLU on each luce, and a luce returning null adds none.
        /// </summary>
        public void getRisultatiSLU()
        {
            if (Object.Equals(zenlelixSezioneSolaio.solaio, null))
                return;
            if (!NomeSchema.Equals(this.Nome))
                throw new Exception("Calcolare lo schema prima di visualizzare i risultati");
            zenlelixSezioneSolaio.solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            // Combination and condition must be selected before getProgVerificheSLU and fill,
            // which read from the current selection of the solaio.
            zenlelixSezioneSolaio.solaio.setCombinazione(4);
            zenlelixSezioneSolaio.solaio.setCondizione(1);
            component.clearData(630/*zenlelixTypes.ot_VerificaSezioneSolaioAcciaioSLU*/, "Sezione", this.Nome);

            //per ogni campata verifico le UC
            double dist = 0;
            for (int I = 1; I <= zenlelixSezioneSolaio.solaio.getNumLuci(); I++)
            {
                double[] vals = zenlelixSezioneSolaio.solaio.getProgVerificheSLU(I);
                if (vals != null)
                {
                    for (int J = 1; J <= vals.Length; J++)
                    {
                        zenlelixSezioneVerificaSolaioAcciaioSLU temp = new zenlelixSezioneVerificaSolaioAcciaioSLU(component);
                        temp.createDataRow();
                        temp.setDefault();
                        temp.setVar("Sezione", this.Nome);
                        // Each object is filled from the shared scheme using the luce index and
                        // one progressive value.
                        temp.fill((selviRen.SolaioInAcciaio)zenlelixSezioneSolaio.solaio, I, vals[J - 1]);
                        component.addNewObject(temp);
                    }
                }
                dist += zenlelixSezioneSolaio.solaio.getLuceTratto(I);
            }
        }
        /// <summary>
        /// Works like getRisultatiSLU for type 631, using getProgVerificheSLE. It selects only the
        /// condition, not a combination.
        /// </summary>
        public void getRisultatiSLE()
        {
            if (Object.Equals(zenlelixSezioneSolaio.solaio, null)) return;
            if (!NomeSchema.Equals(this.Nome))
                throw new Exception("Calcolare lo schema prima di visualizzare i risultati");
            zenlelixSezioneSolaio.solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            zenlelixSezioneSolaio.solaio.setCondizione(1);
            component.clearData(631/*zenlelixTypes.ot_VerificaSezioneSolaioAcciaioSLE*/, "Sezione", this.Nome);

            //per ogni campata verifico le UC
            double dist = 0;
            for (int I = 1; I <= zenlelixSezioneSolaio.solaio.getNumLuci(); I++)
            {
                double[] vals = zenlelixSezioneSolaio.solaio.getProgVerificheSLE(I);
                for (int J = 1; J <= vals.Length; J++)
                {
                    zenlelixSezioneVerificaSolaioAcciaioSLE temp = new zenlelixSezioneVerificaSolaioAcciaioSLE(component);
                    temp.createDataRow();
                    temp.setDefault();
                    temp.Sezione = this.Nome;
                    temp.fill((selviRen.SolaioInAcciaio)zenlelixSezioneSolaio.solaio, I, vals[J - 1]);
                    component.addNewObject(temp);
                }
                dist += zenlelixSezioneSolaio.solaio.getLuceTratto(I);
            }
        }
        /// <summary>
        /// The section defines no positions and returns an empty array.
        /// </summary>
        public override string[] getPosizioni()
        {
            List<string> l = new List<string>();
            return l.ToArray();
        }
        /// <summary>
        /// Legge le opzioni di stampa dei risultati da getPrintOptions
        /// </summary>
        /// <param name="print"></param>
        public void makeResults(zenlelixPrintDocument print)
        {
            zenlelixObject option = this.component.getObject((int)this.getPrintOptions(), 1);
            if (Object.Equals(option, null))
                return;

            zenlelixPrintDocument.Document doc = null;

            bool[] b = { true, true, true, true, true };

            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                b[0] = option.getVarB("CondizioniQP");
                b[1] = option.getVarB("CondizioniF");
                b[2] = option.getVarB("CondizioniR");
                b[3] = option.getVarB("CondizioniU");
                b[4] = option.getVarB("CondizioniUS");
            }

            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                b[0] = option.getVarB("InviluppiQP");
                b[1] = option.getVarB("InviluppiF");
                b[2] = option.getVarB("InviluppiR");
                b[3] = option.getVarB("InviluppiU");
                b[4] = option.getVarB("InviluppiUS");
            }

            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                b[0] = option.getVarB("VerificheQP");
                b[1] = option.getVarB("VerificheF");
                b[2] = option.getVarB("VerificheR");
                b[3] = option.getVarB("VerificheU");
                b[4] = option.getVarB("VerificheUS");
            }
        }
        #endregion
        #region "Events"
        /// <summary>
        /// Esegue specializzato: modifica la tipologia
        /// </summary>
        private void onUpdateTipologia()
        {
            this.setVarD("ftk", this.component.getTipologiaParameter(this.Materiale, "Fmk", 0.0, true));
            this.setVarD("fyk", this.component.getTipologiaParameter(this.Materiale, "Fvk", 0.0, true));
            //recupero profilato negli oggetti nested...
            zenlelixTipologia tp = this.component.getNestedTipologia(getNomeTipologiaCampo(), "profilato", true);
            if (tp != null)
            {
                this.setVarD("Bt", tp.Forma2D.getLunghezza(uSdM_L.cm));
                this.setVarD("Ht", tp.Forma2D.getLarghezza(uSdM_L.cm));
            }
            this.setVarD("It", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_It", 0.0, true));
        }
        #endregion
        #region "Proprietà"
        /// <summary>
        /// Acciaio
        /// </summary>
        [DisplayName("Tipo"), Description("Tipo di solaio"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo { get { return this.getCheckString("Tipo", zenlelixSezioneSolaioAcciaio._ListofTipo[0]); } set { this.setVar("Tipo", value); } }
        /// <summary>
        /// Acciaio
        /// </summary>
        [DisplayName("Classe di servizio"), Description("Classe di servizio"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string ClasseServizio { get { return getCheckString("ClasseServizio", selviRen.NTC18._ListofClasseServizio[0]); } set { this.setVar("ClasseServizio", value); } }

        /// <summary>
        /// DurataCarico
        /// </summary>
        [DisplayName("Durata del carico"), Description("Durata del carico prevalente"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string DurataCarico { get { return getCheckString("DurataCarico", selviRen.NTC18._ListofDurataCarico[0]); } set { this.setVar("DurataCarico", value); } }

        /// <summary>
        /// Materiale.. per verifiche SLU...Calculate
        /// </summary>
        [Editor(typeof(pellelixFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), DisplayName("Acciaio travi"), Description("Acciaio utilizzato per le travi"), Category("D) Calcolo")]
        public string Materiale { get { return getVarS("Materiale"); } set { this.setVar("Materiale", value); } }
        /// <summary>
        /// Read-only. Each read looks up the "ftk" parameter of the Materiale tipologia (0 when
        /// missing), stores it and returns it.
        /// </summary>
        [DisplayName("ftk"), Description("Tensione caratteristica di rottura"), Category("D) Calcolo")]
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        public double ftk { get { return this.setVarD("ftk", this.component.getTipologiaParameter(this.Materiale, "ftk", 0.0, true)); } }
        /// <summary>
        /// Computed like ftk from the "fyk" parameter. fyd and fyt are derived from this value.
        /// </summary>
        [DisplayName("fyk"), Description("Tensione di snervamento caratteristica"), Category("D) Calcolo")]
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        public double fyk { get { return this.setVarD("fyk", this.component.getTipologiaParameter(this.Materiale, "fyk", 0.0, true)); } }
        /// <summary>
        /// fyd = fyk / gamma_M. With fyk = 235 and the factor of 1.05 it is 235 / 1.05 ≈ 223.8
        /// N/mm².
        /// </summary>
        [DisplayName("fyd"), Description("Tensione di calcolo a flessione"), Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        public double fyd { get { return this.setVarD("fyd", this.fyk / this.getGammaMatSLU()[0]); } }
        /// <summary>
        /// fyt = fyk / (√3 · gamma_M). With fyk = 235 and 1.05 it is 235 / 1.819 ≈ 129.2 N/mm².
        /// </summary>
        [DisplayName("fyt"), Description("Tensione di calcolo a taglio"), Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        public double fyt { get { return this.setVarD("fyt", this.fyk / (Math.Sqrt(3.0) * this.getGammaMatSLU()[0])); } }
        /// <summary>
        /// Each read looks up the field's nested profilato and stores its name, or "" when there is
        /// none.
        /// </summary>
        [DisplayName("Profilato"), Description("Profilato utilizzato per le travi"), Category("D) Calcolo")]
        public string Profilato
        {
            get
            {
                zenlelixTipologia tp = this.component.getNestedTipologia(getNomeTipologiaCampo(), "profilato", true);
                if (tp != null) return this.setVarS("Profilato", tp.Nome);
                else return this.setVarS("Profilato", "");
            }
        }
        /// <summary>
        /// Stores and returns the profilato's getLunghezza in cm, or 0 when there is no profilato.
        /// </summary>
        [DisplayName("B"), Description("Larghezza della sezione"), Category("D) Calcolo")]
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        public double Bt
        {
            get
            {
                zenlelixTipologia tp = this.component.getNestedTipologia(getNomeTipologiaCampo(), "profilato", true);
                if (tp != null) return this.setVarD("Bt", tp.Forma2D.getLunghezza(uSdM_L.cm));
                else return this.setVarD("Bt", 0);
            }
        }
        /// <summary>
        /// Stores and returns the profilato's getLarghezza in cm, or 0 when there is no profilato.
        /// </summary>
        [DisplayName("Ht"), Description("Altezza della sezione"), Category("D) Calcolo")]
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        public double Ht
        {
            get
            {
                zenlelixTipologia tp = this.component.getNestedTipologia(getNomeTipologiaCampo(), "profilato", true);
                if (tp != null) return this.setVarD("Ht", tp.Forma2D.getLarghezza(uSdM_L.cm));
                else return this.setVarD("Ht", 0);
            }
        }
        /// <summary>
        /// Taken from the "trave_It" parameter of the field's tipologia, stored and returned; 0
        /// when the parameter or tipologia is missing.
        /// </summary>
        [DisplayName("Interasse"), Description("Interasse della sezione"), Category("D) Calcolo")]
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        public double It { get { return this.setVarD("It", this.component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_It", 0.0, true)); } }
        #endregion

        /// <summary>
        /// Elenchi dei valori ammessi per Tipo, ClasseServizio e DurataCarico
        /// </summary>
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
                // The list is chosen by the property's name; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("ClasseServizio"))
                    return new StandardValuesCollection(selviRen.NTC08._ListofClasseServizio);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(zenlelixSezioneSolaioAcciaio._ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("DurataCarico"))
                    return new StandardValuesCollection(selviRen.NTC08._ListofDurataCarico);
                else return null;
            }
        }
    }
}
