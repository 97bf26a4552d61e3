/*
 * Models a steel floor-slab section that links walls and steel slab fields, builds a shared
 * calculation scheme from them, checks it and writes readable results to the component's message
 * log. calculate() builds the scheme through the base class into the static
 * csiSezioneSolaio.solaio and pushes parameters into it with setParametriDiCalcolo. It then runs
 * Verifica, creates one tratto per span with generaTratti, records this section in
 * csiSezioneSolaio.NomeSchema, and reads back verification rows created by getRisultatiSLU and
 * getRisultatiSLE. NomeSchema is shared state: the result readers and the SLU/SLE commands refuse
 * to work unless it equals this section's Nome, so calculate must run first. Several property
 * getters recompute values from tipologie and store them with setVarD, so reading a property also
 * updates the stored variables.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using selbeZa;

#endregion

namespace selbeZa
{
    /// <summary>
    /// The class derives from csiSezioneSolaio and uses its static solaio and NomeSchema. Static
    /// fields are shared by every instance, so calculating one section replaces the scheme and the
    /// owner name that any other section's results depend on.
    /// </summary>
    public class csiSezioneSolaioAcciaio : csiSezioneSolaio
    {
        /// <summary>
        /// This bare constructor does no work of its own. add follows it with createDataRow and
        /// setDefault, so an object built this way needs those calls before its variables are used.
        /// </summary>
        public csiSezioneSolaioAcciaio(csiComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// Clears _ListofPiani and then runs init. Through the override, init does the base
        /// initialisation and then fixes Condizione at 1.
        /// </summary>
        public csiSezioneSolaioAcciaio(csiComponent component, int index)
            : base(component, index)
        {
            _ListofPiani = null;
            init();
        }
        /// <summary>
        /// Behaves like the indexed constructor, but with bInit false it skips init entirely. In
        /// that case Condizione and whatever the base init sets are left as they are.
        /// </summary>
        public csiSezioneSolaioAcciaio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            _ListofPiani = null;
            if (bInit)
                init();
        }
        //########################################################################### inizializzazioni
        public override void setDefault()
        {
            // The base defaults go first so that the values set below override them. Each
            // list-backed field takes entry 0 of its list, which is also the fallback that the
            // matching property getter passes to getCheckString.
            base.setDefault();
            Materiale = "S235";
            Tipo = _ListofTipo[0];
            ClasseServizio = NTC18._ListofClasseServizio[0];
            DurataCarico = NTC18._ListofDurataCarico[0];
            // This call must come last because it reads Materiale and the field's tipologia to
            // fill ftk, fyk, Bt, Ht and It.
            onUpdateTipologia();
        }
        public override void init()
        {
            base.init();
            // The section works with one load condition: getNumCondizioni returns 1 and the result
            // readers call setCondizione(1). The current condition is set to match.
            Condizione = 1;
        }
        public override string objectName() { return "SezioneSolaioAcciaio"; }
        public override string objectListName() { return "SezioniSolaiAcciaio"; }
        public override int csiType() { return (int)csiTypes.ot_SezioneSolaioAcciaio; }
        /// <summary>
        /// Lists the inherited properties that are kept out of the property grid. Geometry is set
        /// by add and moveLocation, MaxCombinazioni and MaxCondizioni by calculate, and Condizione
        /// by init.
        /// </summary>
        public override string[] getHideProperties()
        {
            string[] prop = { "Piano",
                              "X", "Y", "X2", "Y2", "rotZ", "VisualizzaArea",
                              "Elementi", "SbalzoSx", "SbalzoDx",
                              "MaxCombinazioni", "MaxCondizioni", "Combinazione", "NomeCombinazione", "Condizione"
                            };
            return prop;
        }

        /// <summary>
        /// The base copy runs before the cast. If csiObj is not a csiSezioneSolaioAcciaio, the cast
        /// throws InvalidCastException after the base fields have already been overwritten.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiSezioneSolaioAcciaio s = (csiSezioneSolaioAcciaio)csiObj;
            Tipo = s.Tipo;
            ClasseServizio = s.ClasseServizio;
            DurataCarico = s.DurataCarico;
            Materiale = s.Materiale;
        }

        public override csiTypes getPrintOptions()
        {
            return csiTypes.ot_OpzioniStampaSolaio;
        }
        public override csiTypes getProjectOptions()
        {
            return csiTypes.ot_ProgettoSolaioAcciaio;
        }
        //************************************************
        // gestione elementi cad
        //************************************************
        public override List<string> getViewMode(int drawmode)
        {
            // Views are offered only in the cadM_Femmina draw mode. Every other mode gets null,
            // not an empty list, so callers must handle null as "no views".
            if (drawmode != csiDrawMode.cadM_Femmina)
                return null;
            List<string> lmode = new List<string>();
            lmode.Add("Schema");
            lmode.Add("Sezione");
            lmode.Add("Diagrammi");
            return lmode;
        }
        public override object getViewOptionObject(IEdsView view)
        {
            return null;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // No input check is done for this section type: it always reports valid.
            return csiCheck.getTrue();
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            return "Sez." + Nome;
        }
        //************************************************
        // gestione grafica
        //************************************************
        public override bool isAlternativeNew() { return true; }
        /// <summary>
        /// Creates a section at the origin without registering it (bReg false) and passes it to the
        /// wizard, which later calls setWizardData on it. add always returns a new object, so the
        /// wizard branch is the one taken.
        /// </summary>
        public override void onAlternativeNewObject()
        {
            csiSezioneSolaioAcciaio sezS = add(component, new point3D(0, 0), new point3D(0, 0), false);
            if (sezS != null)
                csiActionCommand.ShowWizard(component, this, sezS);
            else
                csiActionCommand.ShowMessage(component, this, "Impossibile creare l'elemento");
        }
        public override string find(object sender, string varname, string value)
        {
            // Only Materiale has a lookup. Every other variable name returns the incoming value
            // unchanged, so its property keeps what the user typed.
            if (varname.Equals("Materiale"))
            {
                // The list is limited to steel types whose Categoria is 'Acciai.Carpenteria'.
                csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista",
                                                                            (int)csiTypes.ot_TipoAcciaio, "Categoria = 'Acciai.Carpenteria'",
                                                                            false);
                if (!object.Equals(tipo, null))
                {                
                    // Copies the chosen type's strength values into this section. Its Es parameter
                    // is stored as E, which is the only way E gets a value in this class, because
                    // the E property only reads.
                    setVar("ftk", tipo.getParameter("ftk"));
                    setVar("fyk", tipo.getParameter("fyk"));
                    setVar("E", tipo.getParameter("Es"));
                    return tipo.Nome;
                }
                else
                {
                    // If the selection is cancelled, the result is an empty string, not the
                    // previous material name.
                    return "";
                }
            }
            return value;
        }
        public override void setWizardData(object data)
        {
            // The data must be a csiWizardDataSezioneSolaio, because the "as" cast result is used
            // without a null check. Only a one-span layout is built: any other NumCampate does
            // nothing. Nothing is built either when no plane with index 1 exists.
            csiWizardDataSezioneSolaio wdata = data as csiWizardDataSezioneSolaio;
            if (wdata.NumCampate == 1)
            {
                // All layout values are in cm. dSezX is both the section's Y position and how far
                // the section line extends past the outer walls. dSezY is the wall length along Y,
                // so the section at y = 50 crosses the walls at mid-length.
                double dSezX = 50;
                double dSezY = 100;
                csiPiano piano = (csiPiano)component.getObject((int)csiTypes.ot_Piano, 1);
                if (piano != null)
                {
                    csiMuro muro1 = csiMuro.add(component, piano.Nome, 
                                                        new point3D(0, 0, 0), new point3D(0, dSezY, 0), 
                                                        false);
                    muro1.Tipologia = wdata.tMuro;
                    // w1 is the first wall's width in cm. It positions the field and the second
                    // wall.
                    double w1 = muro1.getTipologia().Forma3D.getLarghezza(uSdM_L.cm);
                    //
                    csiCampoSolaioAcciaio campo = csiCampoSolaioAcciaio.add(component);
                    // The field rectangle is given x = w1, y = 0, the first span converted from
                    // metres to cm (times 100) and the wall length dSezY.
                    csiRappresentazioneArea.createRectangle(campo, w1, 0, wdata.LuciCampate[0] * 100, dSezY);
                    campo.Tipologia = wdata.tSolaio;
                    //
                    csiMuro muro2 = csiMuro.add(component, piano.Nome, 
                                                        new point3D(w1 + w1 / 2 + wdata.LuciCampate[0] * 100, 0, 0), 
                                                        new point3D(w1 + w1 / 2 + wdata.LuciCampate[0] * 100, dSezY, 0), 
                                                        false);
                    muro2.Tipologia = wdata.tMuro;

                    // This section is registered (bReg true) and runs along y = dSezX from -(dSezX
                    // + w1) to the second wall's x + dSezX, so it cuts all three elements. With
                    // the numbers above it runs from -80 to 495.
                    csiSezioneSolaioAcciaio sezS = add(component,   new point3D(-dSezX - w1, dSezX, 0), 
                                                                    new point3D(w1 + w1 / 2 + wdata.LuciCampate[0] * 100 + dSezX, dSezX, 0), 
                                                                    true);
                    sezS.Piano = piano.Nome;
                    // Elements are written as "type.ID" entries separated by ';' in the order
                    // wall, field, wall. getCampo and getNomeTipologiaCampo depend on exactly
                    // three entries with the field in the middle.
                    string strIDMuroSolaioMuro = muro1.csiType().ToString() + "." + muro1.ID.ToString() + ";" +
                                       campo.csiType().ToString() + "." + campo.ID.ToString() + ";" +
                                       muro2.csiType().ToString() + "." + muro2.ID.ToString();
                    sezS.setElements(strIDMuroSolaioMuro);
                    sezS.bAuto = true;
                }
            }
        }
        //*************************************************************
        //comandi di elemento
        //*************************************************************
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the inherited commands and appends SLU and SLE. Each cmd number is the
            // dictionary count plus one at the time of insertion, so with three base commands SLU
            // gets 4 and SLE gets 5.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand action = null;
            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = commands.Count + 1;
            action.bCADView = true;
            action.icon = 1175;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "SLU";
            // The title is the dictionary key, so Dictionary.Add throws ArgumentException if the
            // base list already holds a command with the same title.
            commands.Add(action.title, action);
            //
            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = commands.Count + 1;
            action.bCADView = true;
            action.icon = 1174;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "SLE";
            commands.Add(action.title, action);
            return commands;
        }
        public override bool ExecuteAction
        (
             object sender,
             int action,
             int param1, int param2,
             string param3
        )
        {
            // The numeric action is mapped back to a title through a fresh getCommands() call, so
            // the branch is decided by title, not by number. A title not handled here falls
            // through to the base class.
            string commandName = component.getCommandKey(getCommands(), action);
            if (commandName.Equals("Verifica"))
            {
                try
                {
                    // Verifica runs calculate through ExecuteProcess. Any exception is reported as
                    // a message, and the action still counts as handled.
                    csiActionCommand.ExecuteProcess(component, this, "Verifica", calculate);
                }
                catch (Exception err)
                {
                    csiActionCommand.ShowMessage(component, this, err.Message);
                }
                return true;
            }
            else if (commandName.Equals("SLU"))
            {
                // The shared scheme must have been calculated for this section. Otherwise the
                // results would come from another section's scheme, so the user is told to
                // calculate first.
                if (!csiSezioneSolaio.NomeSchema.Equals(this.Nome))
                {
                    csiActionCommand.ShowMessage(component, this, "Calcolare lo schema prima di visualizzare i risultati");
                    return true;
                }
                //
                getRisultatiSLU();
                //
                component.setCurrentObject(csiType(), index);
                // This section is made current before the result table command runs. The command
                // lists objects of the SLU verification type and hides the parent combo.
                csiActionCommand cmdAction = new csiActionCommand(component, this);
                cmdAction.cmd = 1;
                cmdAction.bHideParentCombo = true;
                cmdAction.ot_type = (int)csiTypes.ot_SezioneSolaioAcciaioSLU;
                cmdAction.title = "Verifiche di resistenza SLU";
                component.handleCommand(cmdAction);
                return true;
            }
            else if (commandName.Equals("SLE"))
            {
                if (!csiSezioneSolaio.NomeSchema.Equals(this.Nome))
                {
                    csiActionCommand.ShowMessage(component, this, "Calcolare lo schema prima di visualizzare i risultati");
                    return true;
                }
                //
                getRisultatiSLE();
                //
                component.setCurrentObject(csiType(), index);
                // This mirrors the SLU branch but lists the SLE verification rows.
                csiActionCommand cmdAction = new csiActionCommand(component, this);
                cmdAction.cmd = 1;
                cmdAction.bHideParentCombo = true;
                cmdAction.ot_type = (int)csiTypes.ot_SezioneSolaioAcciaioSLE;
                cmdAction.title = "Verifiche di resistenza SLE";
                component.handleCommand(cmdAction);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in output mode is changed: its visible columns become Nome, Tipo and
            // Ltot, given as a ';'-separated string. Every other command is returned unchanged.
            if (ac.cmd == 1) //sezione
            {
                if (ac.mode == (int)csiCommand.cmd_Output)
                    ac.columns = "Nome;" + "Tipo;" + "Ltot";
            }
            return ac;
        }
        /// <summary>
        /// progetto must be a csiProgettoSolaioAcciaio for the cast to succeed. The result is a
        /// one-element array, and fyd, fyt and setParametriDiCalcolo all read index 0.
        /// </summary>
        public override double[] getGammaMatSLU()
        {
            string sol = ((csiProgettoSolaioAcciaio)progetto).tab4_4_III;
            double gammaM = ExtConvert.ToDouble(NTC18.getPrintTab4_4_III(sol));
            gammaM = 1.05d; // fisso per solaio acciaio
            double[] vect = { gammaM };
            return vect;
        }
        public override double[] getGammaMatSLE()
        {
            // There are no SLE material factors for this section, so callers get null and must not
            // index it.
            return null;
        }

        /// <summary>
        /// Looks up kmod by where ClasseServizio and DurataCarico sit in the NTC18 lists. Classes
        /// at index 0 and 1 give 0.6, 0.7, 0.8, 0.9 and 1 for durations 0 to 4. The class at index
        /// 2 gives 0.5, 0.55, 0.65, 0.7 and 0.9. Any value found in neither list returns the 0.6
        /// default. For example, class index 2 with duration index 3 returns 0.7.
        /// </summary>
        public override double getKmod()
        {
            double kmod = 0.6d;
            if (ClasseServizio.Equals(NTC18._ListofClasseServizio[0])) //Servizio 1
            {
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.6;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[1]))
                    return 0.7;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[2]))
                    return 0.8;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[3]))
                    return 0.9;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[4]))
                    return 1;
            }
            else if (ClasseServizio.Equals(NTC18._ListofClasseServizio[1])) //Servizio 2
            {
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.6;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[1]))
                    return 0.7;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[2]))
                    return 0.8;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[3]))
                    return 0.9;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[4]))
                    return 1;
            }
            else if (ClasseServizio.Equals(NTC18._ListofClasseServizio[2])) //Servizio 3
            {
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.5;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[1]))
                    return 0.55;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[2]))
                    return 0.65;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[3]))
                    return 0.7;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[4]))
                    return 0.9;
            }
            return kmod;
        }
        public override List<int> getFilter()
        {
            // When elements are picked, only walls and steel slab fields are accepted.
            List<int> filter = new List<int>();
            filter.Add((int)csiTypes.ot_Muro);
            filter.Add((int)csiTypes.ot_CampoSolaioAcciaio);
            return filter;
        }
        public override void saveElements(csiObjectInSelection[] list)
        {
            // Keeps a picked object only if checkSection accepts it for this section and getDist
            // gives a value above zero. Objects with a distance of zero or less are dropped. Every
            // picked object is cast to csiProduct, so the filter from getFilter must admit only
            // product types.
            List<csiObjectInSelection> newList = new List<csiObjectInSelection>();
            foreach (csiObjectInSelection el in list)
            {
                csiProduct csiObj = (csiProduct)el.getCsiObject(component);
                if (!csiObj.checkSection(this))
                {
                    continue;
                }
                double dist = getDist(csiObj);
                if (dist <= 0)
                {
                    continue;
                }
                newList.Add(el);
            }
            base.saveElements(newList.ToArray());
        }

        public override csiTypes getTipoAppoggio()
        {
            return csiTypes.ot_Muro;
        }
        public override csiTypes getTipoCampo()
        {
            // getCampo and getNomeTipologiaCampo also use this to check the type of the middle
            // element.
            return csiTypes.ot_CampoSolaioAcciaio;
        }
        public csiCampoSolaioAcciaio getCampo()
        {
            // Returns the field only when exactly three elements are stored and the middle one has
            // the field type, as in the wall-field-wall list built by setWizardData. In any other
            // case it returns null, and calculate then stops with "Nessuna campata!".
            if ((Elementi.Length == 3) && (Elementi[1].ot_type == (int)getTipoCampo()))
                return (csiCampoSolaioAcciaio)component.getObject((int)getTipoCampo(),
                                                                    "ID", Elementi[1].objID.ToString());
            return null;
        }
        public string getNomeTipologiaCampo()
        {
            // Follows the same three-element rule as getCampo. No elements, no field or a field
            // without a tipologia each give an empty string, which the profile lookups in the
            // properties below then receive as the tipologia name.
            if (Elementi != null)
            {
                if ((Elementi.Length == 3) && (Elementi[1].ot_type == (int)getTipoCampo()))
                {
                    csiCampoSolaioAcciaio campo = (csiCampoSolaioAcciaio)component.getObject((int)getTipoCampo(),
                                                                         "ID", Elementi[1].objID.ToString());
                    if (campo != null)
                        if (!object.Equals(campo.Tipologia, null))
                            return campo.getTipologia().Nome;
                }
            }
            return "";
        }

        public static csiSezioneSolaioAcciaio add(csiComponent component, point3D pt, point3D pt2, bool bReg)
        {
            // The data row is created before setDefault so the defaults have a row to be stored
            // in. Only x and y are taken from the points; z is ignored.
            csiSezioneSolaioAcciaio obj = new csiSezioneSolaioAcciaio(component);
            obj.createDataRow();
            obj.setDefault();
            obj.X = pt.x;
            obj.Y = pt.y;
            obj.X2 = pt2.x;
            obj.Y2 = pt2.y;
            // With bReg false the object is returned without being added to the component.
            // onAlternativeNewObject relies on this to hand a not-yet-registered object to the
            // wizard.
            if (bReg)
                component.addNewObject(obj);
            return obj;
        }
        public override void moveLocation(csiDrawMode mode, double X1, double Y1, double X2, double Y2)
        {
            // Absolute move: stored coordinates are relative to the reference point from getRif.
            // For example, rif (100, 50) and X1 = 130, Y1 = 70 store X = 30, Y = 20. Both ends are
            // changed between syncronize(false) and syncronize(true).
            csiRifInfo rif = getRif();
            syncronize(false);
            X = X1 - rif.x;
            Y = Y1 - rif.y;
            this.X2 = X2 - rif.x;
            this.Y2 = Y2 - rif.y;
            syncronize(true);
        }
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // Relative move: both ends shift by the same offset, so the section keeps its length
            // and direction.
            syncronize(false);
            X += dx;
            Y += dy;
            X2 += dx;
            Y2 += dy;
            syncronize(true);
        }

        public override bool isCalcolato()
        {
            // Always reports the section as calculated, whether or not calculate has run. The
            // actual guard against reading stale results is the NomeSchema check.
            return true;
        }
        public override int getNumCondizioni()
        {
            // One condition, matching Condizione = 1 from init and setCondizione(1) in the result
            // readers.
            return 1;
        }
        public void setParametriDiCalcolo()
        {
            // Must run after the scheme exists, because it writes into csiSezioneSolaio.solaio. It
            // logs the section and project options, chooses the method, and hands the SLU load
            // factors both to the scheme and to the project.
            component.addMessage("#PARAMETRI DI CALCOLO: ");
            component.addMessage("Opzioni progetto: ");
            component.addMessage("Tipo solaio: " + getVarS("Tipo"));
            component.addMessage("Normativa: " + progetto.getVarS("Normativa"));
            component.addMessage("Classe di servizio: " + getVarS("ClasseServizio"));
            component.addMessage("Durata del carico: " + getVarS("DurataCarico"));
            // Any Normativa value starting with "NTC" selects the NTC method. Every other value,
            // including an empty one, selects Eurocodes.
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
                csiSezioneSolaio.solaio.Metodo = (int)metodi_solaio.NTC;
            else
                csiSezioneSolaio.solaio.Metodo = (int)metodi_solaio.Eurocodes;
            component.addMessage("Opzioni materiali: ");
            component.addMessage("Acciaio: " + Tipo + " >> " +
                                        "gammaSLU =" + getGammaMatSLU()[0].ToString("0.##"));
            component.addMessage("Opzioni azioni: ");
            // The same three factors go to the scheme, to the log and to the project variables
            // gammaG1, gammaG2 and gammaQ, so all three places stay consistent.
            csiSezioneSolaio.solaio.setCoefficientiAzioniSLU(gammaG1slu, gammaG2slu, gammaQslu);
            component.addMessage("Coeff.azioni SLU: " + "G1=" + gammaG1slu.ToString("0.##"));
            component.addMessage("Coeff.azioni SLU: " + "G2=" + gammaG2slu.ToString("0.##"));
            component.addMessage("Coeff.azioni SLU: " + "Q=" + gammaQslu.ToString("0.##"));
            progetto.setVar("gammaG1", gammaG1slu);
            progetto.setVar("gammaG2", gammaG2slu);
            progetto.setVar("gammaQ", gammaQslu);
        }
        /// <summary>
        /// SLU load factors: 1.3 for G1 and 1.5 for G2 and Q. They are private and nothing in this
        /// class assigns them after initialisation, so they act as fixed values.
        /// </summary>
        private double gammaG1slu = 1.3d, gammaG2slu = 1.5d, gammaQslu = 1.5d;
        // numeri delle combinazioni (Combinazione, setCombinazione)
        public const int cSLE_C_Permanente = 1, cSLE_C_Frequente = 2, cSLE_C_Rara = 3, cSLU_C_Ultima = 4, cSLU_C_UltimaSismica = 5;
        /// <summary>
        /// Builds the scheme object that the base class stores in the shared solaio.
        /// getRisultatiSLU and getRisultatiSLE cast solaio to SolaioInAcciaio, which succeeds only
        /// when this factory created it.
        /// </summary>
        public override Solaio createSolaio()
        {
            return new SolaioInAcciaio(true);
        }
        public override void fillTratto(Tratto tratto, csiTipologia tipologia)
        {
            // Takes the profile nested in the span's tipologia and copies into the tratto its form
            // type, its three sizes in cm, its weight and its A, Iy and Wely parameters. calculate
            // prints the same lunghezza and larghezza as B and H. If there is no nested profile,
            // the tratto's profilato is left unchanged.
            csiTipologia profilato = component.getNestedTipologia(tipologia.Nome, "profilato", true);
            if (profilato != null)
                tratto.profilato = new Profilato(profilato.Forma2D.Tipo,
                                                    profilato.Forma2D.getLunghezza(uSdM_L.cm),
                                                    profilato.Forma2D.getLarghezza(uSdM_L.cm),
                                                    profilato.Forma2D.getSpessore(uSdM_L.cm),
                                                    profilato.Peso,
                                                    profilato.getParameter("A"),
                                                    profilato.getParameter("Iy"),
                                                    profilato.getParameter("Wely"));
        }
        public override bool calculate()
        {
            // The log is cleared first so it holds only this run. Every failure below returns
            // false, with the reason as the last error in the log.
            component.clearMessages();
            component.addMessage("******** VERIFICA SCHEMA SOLAIO <" + Nome + "> ********");
            component.addMessage("");
            try
            {
                // An exception while building the scheme stops the run before any parameters or
                // results are produced.
                creaSchemaDiCalcolo(Inclinazione, false, false);
            }
            catch (Exception err)
            {
                component.addError("Errore: " + err.Message);
                return false;
            }
            // A null scheme after creation means no scheme could be formed from the elements, and
            // the else branch reports it.
            if (!object.Equals(csiSezioneSolaio.solaio, null))
            {
                setParametriDiCalcolo();
                // Old SLU section views and tratto views are cleared in both draw modes before
                // verifying, so views are not left showing the previous run.
                component.ClearViews(csiDrawMode.cadM_Maschio,
                                      (int)csiTypes.ot_SezioneSolaioSLU);
                component.ClearViews(csiDrawMode.cadM_Maschio,
                                      (int)csiTypes.ot_Tratto);
                component.ClearViews(csiDrawMode.cadM_Femmina,
                                      (int)csiTypes.ot_SezioneSolaioSLU);
                component.ClearViews(csiDrawMode.cadM_Femmina,
                                      (int)csiTypes.ot_Tratto);
                checkNormativa();
                component.ClearViews(csiDrawMode.cadM_Maschio,
                                      (int)csiTypes.ot_Tratto);
                component.ClearViews(csiDrawMode.cadM_Maschio,
                                      (int)csiTypes.ot_SezioneFondazioneSLU);
                component.ClearViews(csiDrawMode.cadM_Maschio,
                                      (int)csiTypes.ot_SezioneSolaioSLU);
                //verifico
                try
                {
                    // The log is saved on the failure path as well, so a failed Verifica still
                    // leaves a .log file in the temp path, named after the active file.
                    csiSezioneSolaio.solaio.Verifica();
                }
                catch (Exception err)
                {
                    csiSezioneSolaio.solaio.SaveLog(component.getTempPath() + component.getActiveFileName(csiDrawMode.cadM_Femmina) + ".log");
                    component.addError("Errore: " + err.Message);
                    return false;
                }
                csiSezioneSolaio.solaio.SaveLog(component.getTempPath() + component.getActiveFileName(csiDrawMode.cadM_Femmina) + ".log");
                // Tratti are rebuilt only after Verifica succeeds, because they read the span
                // results from the scheme.
                generaSezioniDiCalcolo();
                // The combination and condition counts come from the verified scheme. Both are
                // hidden properties (see getHideProperties).
                MaxCombinazioni = csiSezioneSolaio.solaio.getMaxCombinazione();
                MaxCondizioni = csiSezioneSolaio.solaio.getMaxCondizione();
                // Marks the shared scheme as belonging to this section. The calls to
                // getRisultatiSLU and getRisultatiSLE below would throw without this.
                csiSezioneSolaio.NomeSchema = Nome;
                //****************************************ANALISI DEI CARICHI

                csiCampoSolaioAcciaio campo = getCampo();
                // The scheme and tratti have already been generated when a missing field stops the
                // run here. They stay in place even though false is returned.
                if (object.Equals(campo, null)) { component.addError("Nessuna campata!"); return false; }
                component.setCurrentObject((int)csiTypes.ot_CampoSolaioAcciaio, campo.index);
                component.addMessage("");
                component.addMessage("#CARATTERISTICHE GEOMETRICHE");
                component.addMessage("Luce del solaio [m]: " + csiSezioneSolaio.solaio.getLtot().ToString());
                component.addMessage("Inclinazione del solaio [°]: " + Inclinazione.ToString());
                //tipologia profilato
                csiTipologia profilato = component.getNestedTipologia(campo.getTipologia().Nome, "profilato",false);
                if (profilato == null) {
                    component.addError("profilato non presente");
                    return false;
                }
                component.addMessage("PROFILATO " + profilato.Nome);
                component.addMessage("-B=" + profilato.Forma2D.getLunghezza(uSdM_L.cm).ToString()+" cm");
                component.addMessage("-H=" + profilato.Forma2D.getLarghezza(uSdM_L.cm).ToString()+" cm");
                component.addMessage("#ANALISI DEI CARICHI a metro lineare di solaio");
                // Only load types with a value above zero are listed. A field with all loads at
                // zero prints just the heading.
                if(campo.G1 > 0)
                {
                    component.addMessage("CARICHI PERMANENTI");
                    component.addMessage("-G1=" + campo.G1.ToString()+" kN/mq");
                }
                if(campo.G2 > 0)
                {
                    component.addMessage("CARICHI PERMANENTI NON STRUTTURALI");
                    component.addMessage("-G2=" + campo.G2.ToString() + " kN/mq");
                }
                if(campo.Qk > 0)
                {
                    component.addMessage("CARICHI VARIABILI");
                    component.addMessage("-Qk=" + campo.Qk.ToString() + " kN/mq");
                }
                if(campo.Qneve > 0)
                {
                    component.addMessage("NEVE");
                    component.addMessage("-Qneve=" + campo.Qneve.ToString() + " kN/mq");
                }
                if(campo.Qvento > 0)
                {
                    component.addMessage("VENTO");
                    component.addMessage("-Qvento=" + campo.Qvento.ToString()+" kN/mq");
                }
                component.addMessage("");
                component.addMessage("#VERIFICHE S.L.U.");
                //************SLU**************
                getRisultatiSLU();
                // Exactly three SLU rows are required. Shear T and Vrd are read from row 0 and
                // moment M and Mrd from row 1; row 2 is not printed.
                object[] results = component.getObjects((int)csiTypes.ot_SezioneSolaioAcciaioSLU);
                if (object.Equals(results, null) || 
                        results.Length != 3)
                {
                    component.addError("Errore: Nessun risultato o risultati errati SLU");
                    return false;
                }
                double cosendo = Math.Cos(Inclinazione * Math.PI / 180);
                csiSezioneVerificaSolaioAcciaioSLU trS = (csiSezioneVerificaSolaioAcciaioSLU)results[0];
                csiSezioneVerificaSolaioAcciaioSLU tmS = (csiSezioneVerificaSolaioAcciaioSLU)results[1];
                component.addMessage("VERIFICA TRAVI");
                component.addMessage("Q=" + tmS.Q.ToString()+ " kN/m (carico a metro x interasse)");
                component.addMessage("Verifica alle tensioni normali in mezzeria");
                component.addMessage("M=" + tmS.M.ToString()+" kNm");
                component.addMessage("Mrd=" + tmS.Mrd.ToString("0.##") + " kNm");
                // A check passes when demand does not exceed resistance, so equality passes. The
                // same rule is used for shear below.
                if (tmS.M <= tmS.Mrd)
                    component.addMessage(">> SEZIONE VERIFICATA");
                else
                    component.addMessage(">> SEZIONE NON VERIFICATA");
                component.addMessage("Verifica a taglio");
                component.addMessage("T=" + trS.T.ToString()+" kN");
                component.addMessage("Vrd=" + trS.Vrd.ToString("0.##") + " kN");
                if (trS.T <= trS.Vrd)
                    component.addMessage(">> SEZIONE VERIFICATA");
                else
                    component.addMessage(">> SEZIONE NON VERIFICATA");
                //************SLE**************
                component.addMessage("");
                component.addMessage("#VERIFICHE S.L.E.");
                getRisultatiSLE();
                object[] slesResults = component.getObjects((int)csiTypes.ot_SezioneSolaioAcciaioSLE);
                if (object.Equals(slesResults, null))
                {
                    component.addError("Errore: Nessun risultato SLE");
                    return false;
                }
                component.addMessage("VERIFICA DEFORMAZIONE TRAVI");
                // Only the first SLE row is reported. The total deflection printed is f_perm +
                // f_var with format "0.##", so 4.2 + 3.1 prints as 7.3.
                csiSezioneVerificaSolaioAcciaioSLE tmSLE = (csiSezioneVerificaSolaioAcciaioSLE)slesResults[0];
                component.addMessage("Qfreq=" + tmSLE.Q_freq.ToString() + " kN/m (carico a metro x interasse)");
                component.addMessage("Qqp=" + tmSLE.Q_qp.ToString() + " kN/m (carico a metro x interasse)");
                component.addMessage("freccia permanente=" + tmSLE.f_perm.ToString("0.##") + " mm");
                component.addMessage("freccia variabile=" + tmSLE.f_var.ToString("0.##") + " mm");
                component.addMessage("freccia totale=" + (tmSLE.f_perm + tmSLE.f_var).ToString("0.##") + " mm");
                component.addMessage("freccia limite variabile=" + tmSLE.flim_var.ToString() + " mm");
                component.addMessage("freccia limite totale=" + tmSLE.flim_tot.ToString() + " mm");
                component.addMessage(">> VERIFICA: " + tmSLE.Ver_def);
                component.addMessage("Calcolo effettuato con successo");
            }
            else
            {
                component.addMessage("Impossibile creare lo schema");
                return false;
            }
            return true;
        }

        public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            // Local and global coordinates are the same for this section. A new point3D with the
            // same x, y and z is returned instead of pt itself.
            point3D ptnew = new point3D(pt.x, pt.y, pt.z);
            return ptnew;
        }
        public void generaSezioniDiCalcolo()
        {
            csiSezioneVerificaSolaioAcciaioSLU sezS = null;
            // Calls clearData for the SLU row type without a section filter, unlike
            // getRisultatiSLU, which filters by Sezione = Nome. The SLU rows are created again
            // later by getRisultatiSLU.
            component.clearData((int)csiTypes.ot_SezioneSolaioAcciaioSLU);
            //TRATTI
            generaTratti();
        }
        public override void generaTratti()
        {
            // Deletes only this section's tratti, then creates one csiTrattoSezioneSolaio per span
            // of the shared scheme. Spans are numbered from 1. Each tratto gets a name, the names
            // of its two supports, its geometry and the loads of its field, plus the internal
            // forces from the scheme.
            component.clearData((int)csiTypes.ot_Tratto, "Sezione", Nome);
            string linkname;
            for (int c = 1; c <= csiSezioneSolaio.solaio.getNumLuci(); c++)
            {
                csiTrattoSezioneSolaio tratto = new csiTrattoSezioneSolaio(component);
                // Finds the span's field through the scheme's link string. Its loads are copied
                // into the tratto further down.
                csiCampoSolaio campo = (csiCampoSolaio)csiObjectLink.getCsiObject(component,
                                               csiSezioneSolaio.solaio.getLinkLuce(c));
                tratto.createDataRow();
                tratto.setDefault();
                tratto.Sezione = Nome;
                tratto.setVar("CampoSolaio", csiObjectLink.getCsiObject(
                                                     component,
                                                     csiSezioneSolaio.solaio.getLinkLuce(c)).getName());
                //
                if (c == 1)
                {
                    if (csiSezioneSolaio.solaio.bSbalzoSx)
                    {
                        tratto.Nome = "Sbalzo a sinistra";
                        tratto.setVar("Appoggio1", "");
                        linkname = csiSezioneSolaio.solaio.getLinkAppoggio(1);
                        csiObject obj = csiObjectLink.getCsiObject(component, linkname);
                        if (!object.Equals(obj, null))
                            tratto.setVar("Appoggio2", obj.getVarS("Nome"));
                    }
                    else
                    {
                        tratto.Nome = "Campata 1";
                        linkname = csiSezioneSolaio.solaio.getLinkAppoggio(1);
                        csiObject obj = csiObjectLink.getCsiObject(component, linkname);
                        if (!object.Equals(obj, null))
                            tratto.setVar("Appoggio1", obj.getVarS("Nome"));
                        linkname = csiSezioneSolaio.solaio.getLinkAppoggio(2);
                        obj = csiObjectLink.getCsiObject(component, linkname);
                        if (!object.Equals(obj, null))
                            tratto.setVar("Appoggio2", obj.getVarS("Nome"));
                    }
                }
                else if (c == csiSezioneSolaio.solaio.getNumLuci())
                {
                    // A right cantilever has only its inner support: link c, or c-1 when a left
                    // cantilever shifts the numbering. For example, three spans with cantilevers
                    // on both sides give c=3 support 2. With a single span only the c == 1 branch
                    // runs.
                    if (csiSezioneSolaio.solaio.bSbalzoDx)
                    {
                        int ncampo = c;
                        if (csiSezioneSolaio.solaio.bSbalzoSx) ncampo = c-1;
                        tratto.Nome = "Sbalzo a destra";
                        tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(
                                                            component,
                                                            csiSezioneSolaio.solaio.getLinkAppoggio(ncampo)).getVarS("Nome"));
                        tratto.setVar("Appoggio2", "");
                    }
                    else
                    {
                        if(csiSezioneSolaio.solaio.bSbalzoSx)
                        {
                            tratto.Nome = "Campata " + (c-1).ToString();
                            tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(
                                                                component,
                                                                csiSezioneSolaio.solaio.getLinkAppoggio(c-1)).getVarS("Nome"));
                            tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(
                                                                component,
                                                                csiSezioneSolaio.solaio.getLinkAppoggio(c)).getVarS("Nome"));
                        }
                        else
                        {
                            tratto.Nome = "Campata " + c.ToString();
                            tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(
                                                                component,
                                                                csiSezioneSolaio.solaio.getLinkAppoggio(c)).getVarS("Nome"));
                            tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(
                                                                component,
                                                                csiSezioneSolaio.solaio.getLinkAppoggio(c + 1)).getVarS("Nome"));
                        }
                    }
                }
                else
                {
                    if (csiSezioneSolaio.solaio.bSbalzoSx)
                    {
                        tratto.Nome = "Campata " + (c - 1).ToString();
                        tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(
                                                            component,
                                                            csiSezioneSolaio.solaio.getLinkAppoggio(c - 1)).getVarS("Nome"));
                        tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(
                                                            component,
                                                            csiSezioneSolaio.solaio.getLinkAppoggio(c)).getVarS("Nome"));
                    }
                    else
                    {
                        tratto.Nome = "Campata " + c.ToString();
                        tratto.setVar("Appoggio1", csiObjectLink.getCsiObject(
                                                            component,
                                                            csiSezioneSolaio.solaio.getLinkAppoggio(c)).getVarS("Nome"));
                        tratto.setVar("Appoggio2", csiObjectLink.getCsiObject(
                                                            component,
                                                            csiSezioneSolaio.solaio.getLinkAppoggio(c + 1)).getVarS("Nome"));
                    }
                }
                tratto.Luce = csiSezioneSolaio.solaio.getLuceTratto(c);
                tratto.H = csiSezioneSolaio.solaio.getHTratto(c);
                tratto.Lt = csiSezioneSolaio.solaio.getLtTratto(c);
                tratto.It = csiSezioneSolaio.solaio.getItTratto(c);
                tratto.setVar("G1", campo.G1);
                tratto.setVar("G2", campo.G2);
                tratto.setVar("Qk", campo.Qk);
                tratto.setVar("TipoQk", campo.TipoQk);
                tratto.setVar("Qneve", campo.Qneve);
                tratto.setVar("Qvento", campo.Qvento);
                // The scheme's load and force results are stored divided by 100. For example, a
                // scheme M1 of 2500 is stored as 25.
                tratto.Q = csiSezioneSolaio.solaio.getQ(c) / 100;
                tratto.M1 = csiSezioneSolaio.solaio.getM1(c) / 100;
                tratto.M2 = csiSezioneSolaio.solaio.getM2(c) / 100;
                tratto.T1 = csiSezioneSolaio.solaio.getT1(c) / 100;
                tratto.T2 = csiSezioneSolaio.solaio.getT2(c) / 100;
                tratto.M12 = csiSezioneSolaio.solaio.getM12(c) / 100;
                component.addNewObject(tratto);
            }
        }
        //**********************************************************************************
        // calcoli
        //**********************************************************************************
        public override void checkNormativa()
        {

        }
        public void getRisultatiSLU()
        {
            // With no scheme at all, the method returns silently. A scheme that belongs to another
            // section makes it throw. This difference lets the SLU command show its own message
            // before ever reaching here.
            if (object.Equals(csiSezioneSolaio.solaio, null))
                return;
            if (!csiSezioneSolaio.NomeSchema.Equals(this.Nome))
                throw new Exception("Calcolare lo schema prima di visualizzare i risultati");
            // Sets the output units and the SLU combination with condition 1 before reading,
            // because the fill calls read values from the scheme in its current state.
            csiSezioneSolaio.solaio.setOutputSdM(uSdM.m, uSdM.cmq,
                                uSdM.kN_mq, uSdM.kN,
                                uSdM.kNm);
            csiSezioneSolaio.solaio.setCombinazione((int)tipocombinazioni.SLU);
            csiSezioneSolaio.solaio.setCondizione(1);
            // Replaces only this section's SLU rows. calculate then expects exactly three SLU rows
            // from getObjects.
            component.clearData((int)csiTypes.ot_SezioneSolaioAcciaioSLU, "Sezione", Nome);
            double totale = 0;
            for (int c = 1; c <= csiSezioneSolaio.solaio.getNumLuci(); c++)
            {
                double[] arrprog = csiSezioneSolaio.solaio.getProgVerificheSLU(c);
                // A span with no verification positions (null) adds no rows. Positions are read
                // from a 0-based array while spans are counted from 1.
                if(arrprog != null)
                for (int i = 1; i <= arrprog.Length; i++)
                {
                    csiSezioneVerificaSolaioAcciaioSLU s = new csiSezioneVerificaSolaioAcciaioSLU(component);
                    s.createDataRow();
                    s.setDefault();
                    s.setVar("Sezione", Nome);
                    s.fill((SolaioInAcciaio)csiSezioneSolaio.solaio, 
                            c, arrprog[i-1]);
                    component.addNewObject(s);
                }
                totale += csiSezioneSolaio.solaio.getLuceTratto(c);
            }
        }
        public void getRisultatiSLE()
        {
            // Works like getRisultatiSLU, but for SLE rows. No combination is selected here, so
            // the scheme is read with whatever combination it currently has.
            if (object.Equals(csiSezioneSolaio.solaio, null))
                return;
            if (!csiSezioneSolaio.NomeSchema.Equals(this.Nome))
                throw new Exception("Calcolare lo schema prima di visualizzare i risultati");
            csiSezioneSolaio.solaio.setOutputSdM(uSdM.m, uSdM.cmq,
                                uSdM.kN_mq, uSdM.kN,
                                uSdM.kNm);
            csiSezioneSolaio.solaio.setCondizione(1);
            component.clearData((int)csiTypes.ot_SezioneSolaioAcciaioSLE, "Sezione", Nome);
            double totale = 0;
            for (int c = 1; c <= csiSezioneSolaio.solaio.getNumLuci(); c++)
            {
                double[] arrprog = csiSezioneSolaio.solaio.getProgVerificheSLE(c);
                for (int i = 1; i <= arrprog.Length; i++)
                {
                    csiSezioneVerificaSolaioAcciaioSLE s = new csiSezioneVerificaSolaioAcciaioSLE(component);
                    s.createDataRow();
                    s.setDefault();
                    s.Sezione = Nome;
                    s.fill((SolaioInAcciaio)csiSezioneSolaio.solaio, c, 
                            arrprog[i - 1]);
                    component.addNewObject(s);
                }
                totale += csiSezioneSolaio.solaio.getLuceTratto(c);
            }
        }
        public override string[] getPosizioni()
        {
            // This section defines no positions, so it always returns an empty array, never null.
            List<string> posizioni = new List<string>();
            return posizioni.ToArray();
        }
        //******************************************************************
        // stampa
        //******************************************************************
        public void makeResults(csiPrintDocument print)
        {
            // Nothing is prepared unless a print options object of the type given by
            // getPrintOptions exists with index 1.
            csiObject opzioni = component.getObject((int)getPrintOptions(), 1);
            if (object.Equals(opzioni, null)) return;
            csiPrintDocument.Document doc = null;
            bool[] pcond = { true, true, true, true, true };
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                pcond[0] = opzioni.getVarB("CondizioniQP");
                pcond[1] = opzioni.getVarB("CondizioniF");
                pcond[2] = opzioni.getVarB("CondizioniR");
                pcond[3] = opzioni.getVarB("CondizioniU");
                pcond[4] = opzioni.getVarB("CondizioniUS");
            }
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                pcond[0] = opzioni.getVarB("InviluppiQP");
                pcond[1] = opzioni.getVarB("InviluppiF");
                pcond[2] = opzioni.getVarB("InviluppiR");
                pcond[3] = opzioni.getVarB("InviluppiU");
                pcond[4] = opzioni.getVarB("InviluppiUS");
            }
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                pcond[0] = opzioni.getVarB("VerificheQP");
                pcond[1] = opzioni.getVarB("VerificheF");
                pcond[2] = opzioni.getVarB("VerificheR");
                pcond[3] = opzioni.getVarB("VerificheU");
                pcond[4] = opzioni.getVarB("VerificheUS");
            }
        }

        //************************************************
        // gestione variabili
        //************************************************
        public static string[] _ListofTipo = { "Semplice", "Con tavelloni e cls" };
        /// <summary>
        /// Turns the string properties marked with it into drop-down lists limited to fixed values,
        /// because both the supported and exclusive checks return true. Values are chosen by
        /// property name: ClasseServizio and DurataCarico take the NTC08 lists and Tipo takes
        /// _ListofTipo. Any other name gets null.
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
            public override StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("ClasseServizio"))
                    return new StandardValuesCollection(NTC08._ListofClasseServizio);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new
                            StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("DurataCarico"))
                    return new
                            StandardValuesCollection(NTC08._ListofDurataCarico);
                return null;
            }
        }
        /// <summary>
        /// Caches derived values into the variable store. ftk and fyk come from the steel
        /// tipologia's Fmk and Fvk parameters, called with 0 as the fallback argument. Bt and Ht
        /// come from the field's nested profile in cm and are left unchanged when there is no
        /// profile. It comes from the field tipologia's trave_It.
        /// </summary>
        private void onUpdateTipologia()
        {
            //categoria acciai
            setVarD("ftk", component.getTipologiaParameter(Materiale, "Fmk", 0, true));
            setVarD("fyk", component.getTipologiaParameter(Materiale, "Fvk", 0, true));
            //tipologia profilato - associata alla tipologia del campo
            csiTipologia profilato = component.getNestedTipologia(getNomeTipologiaCampo(), "profilato", true);
            if (profilato != null)
            {
                setVarD("Bt", profilato.Forma2D.getLunghezza(uSdM_L.cm));
                setVarD("Ht", profilato.Forma2D.getLarghezza(uSdM_L.cm));
            }
            //trave INTERASSE
            setVarD("It", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_It", 0, true));
        }
        //**** tipo solaio
        [DisplayName("Tipo")]
        [Description("Tipo di solaio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Entry 0 of _ListofTipo is passed to getCheckString as the fallback value. setDefault
            // stores that same entry.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }        
        [DisplayName("Classe di servizio")]
        [Description("Classe di servizio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string ClasseServizio 
        {
            // The NTC18 list entry at index 0 is the fallback. getKmod compares against the same
            // list, so a value outside it gives the 0.6 default.
            get { return getCheckString("ClasseServizio", NTC18._ListofClasseServizio[0]); }
            set { setVar("ClasseServizio", value); }
        }
        [DisplayName("Durata del carico")]
        [Description("Durata del carico prevalente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string DurataCarico 
        {
            // The same fallback pattern as ClasseServizio, using the NTC18 load-duration list that
            // getKmod compares against.
            get { return getCheckString("DurataCarico", NTC18._ListofDurataCarico[0]); }
            set { setVar("DurataCarico", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Acciaio travi")]
        [Description("Acciaio utilizzato per le travi")]
        [Category("D) Calcolo")]
        public string Materiale
        {
            // Set by the find editor to the chosen steel type's name. The strength properties
            // below use it to look up parameters.
            get { return getVarS("Materiale"); }
            set { setVar("Materiale", value); }
        }
        
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("ftk")]
        [Description("Tensione caratteristica di rottura")]
        [Category("D) Calcolo")]
        public double ftk
        {
            get
            {
                // The getter has a side effect: each read re-queries the tipologia and stores the
                // result with setVarD, whose return value is what the getter returns.
                return setVarD("ftk", component.getTipologiaParameter(Materiale, "ftk", 0, true));
            }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fyk")]
        [Description("Tensione di snervamento caratteristica")]
        [Category("D) Calcolo")]
        public double fyk
        {
            get
            {
                // Read from the type in the carpentry steel category, not from the tipologia, and
                // stored on each read like ftk. fyd and fyt both depend on it.
                return setVarD("fyk", component.getTipoParameter("Acciai.carpenteria",Materiale, "fyk", 0));
            }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fyd")]
        [Description("Tensione di calcolo a flessione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fyd
        {
            get
            {
                // Bending design strength fyk / γM. For example, 235 / 1.05 ≈ 223.8 N/mm².
                return setVarD("fyd", fyk / getGammaMatSLU()[0]);
            }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fyt")]
        [Description("Tensione di calcolo a taglio")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fyt
        {
            get
            {
                // Shear design strength fyk / (√3 · γM). For example, 235 / (1.732 · 1.05) ≈ 129.2
                // N/mm².
                return setVarD("fyt", fyk / (Math.Sqrt(3) * getGammaMatSLU()[0]));
            }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Modulo E")]
        [Description("Modulo di young")]
        [Category("D) Calcolo")]
        public double E
        {
            get
            {
                // This property only reads back the stored E. The value is written by find when a
                // material is picked from the list.
                return getVarD("E");
            }
        }
        [DisplayName("Profilato")]
        [Description("Profilato utilizzato per le travi")]
        [Category("D) Calcolo")]
        public string Profilato
        {
            get
            {
                // The name of the profile nested in the field's tipologia, or an empty string when
                // the field or its profile is missing. It is stored each time it is read.
                csiTipologia profilato = component.getNestedTipologia(getNomeTipologiaCampo(), "profilato", true);
                if (profilato != null)
                    return setVarS("Profilato", profilato.Nome);
                return setVarS("Profilato", "");
            }
        }
        [SdM(uSdM.cm, uSdM.cm)]
        [DisplayName("B")]
        [Description("Larghezza della sezione")]
        [Category("D) Calcolo")]
        public double Bt
        {
            get
            {
                // The profile's lunghezza in cm, or 0 without a profile. calculate prints the same
                // value as B.
                csiTipologia profilato = component.getNestedTipologia(getNomeTipologiaCampo(), "profilato", true);
                if (profilato != null)
                    return setVarD("Bt", profilato.Forma2D.getLunghezza(uSdM_L.cm));
                return setVarD("Bt", 0);
            }
        }
        [SdM(uSdM.cm, uSdM.cm)]
        [DisplayName("Ht")]
        [Description("Altezza della sezione")]
        [Category("D) Calcolo")]
        public double Ht
        {
            get
            {
                // The profile's larghezza in cm, or 0 without a profile. calculate prints the same
                // value as H.
                csiTipologia profilato = component.getNestedTipologia(getNomeTipologiaCampo(), "profilato",true);
                if (profilato != null)
                    return setVarD("Ht", profilato.Forma2D.getLarghezza(uSdM_L.cm));
                return setVarD("Ht", 0);
            }
        }
        [SdM(uSdM.cm, uSdM.cm)]
        [DisplayName("Interasse")]
        [Description("Interasse della sezione")]
        [Category("D) Calcolo")]
        public double It
        {
            get
            {
                // The beam spacing from the field tipologia's trave_It parameter, called with 0 as
                // the fallback argument. It is recomputed and stored on every read.
                return setVarD("It", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_It", 0, true));
            }
        }
    }
}
