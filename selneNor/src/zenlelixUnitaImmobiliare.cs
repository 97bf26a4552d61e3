/*
 * Models one property unit whose data lives in named variables reached through getVarS, getVarD
 * and setVar, and whose rooms are the type 407 rows with an Unita field equal to this unit's Nome.
 * Counts and surfaces come from those rows: the getters compute them on demand, while recalc,
 * recalc_vani and recalc_sup store them when UsaVani is set. Stored surface fields above zero take
 * priority over room sums in getSuperficie. ExecuteAction turns an action number back into a title
 * through getCommands, so titles also serve as command keys. Units go to and from four-field,
 * semicolon-separated text files, and the nested objStringConverter feeds the shared static lists
 * to property-grid drop-downs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml;
using selneNor.Geometry;
using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// Reports type 406, parent 408 and icon 140 through its overrides. Per-instance state sits in
    /// the data row behind the getVar and setVar calls. The only fields are the constant category
    /// names and the static lists, and the lists are shared by every instance.
    /// </summary>
    public class zenlelixUnitaImmobiliare : zenlelixObject, IZenlelixViewObject
    {
        /// <summary>
        /// Category names for the property grid. The grid sorts categories alphabetically by
        /// default, so the letter prefix sets their order: "K) Caratteristiche" comes before "M)
        /// Tabelle millesimali".
        /// </summary>
        private const string catCaratteristiche = "K) Caratteristiche";
        private const string catMillesimi = "M) Tabelle millesimali";
        private const string catPrezzi = "P) Prezzi";
        private const string catSuperfici = "S) Superfici";
        private const string catDatiCatastali = "T) Dati Catastali";
        private const string catVani = "V) Vani";
        /// <summary>
        /// Builds a unit at index 0 without calling init, so the static lists and component
        /// defaults stay as they were.
        /// </summary>
        public zenlelixUnitaImmobiliare(zenlelixComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Clears the shared floor and stair lists before init refills them. Every construction
        /// through this overload therefore rebuilds those lists for all units and then applies
        /// component defaults.
        /// </summary>
        public zenlelixUnitaImmobiliare(zenlelixComponent component, int index)
            : base(component, index)
        {
            _ListofPiani = null;
            _ListofScale = null;
            init();
        }

        /// <summary>
        /// Works like the index overload, but with bInit false the shared lists stay null after
        /// being cleared. Scala then reads back as (non assegnato) for every unit until a later
        /// init fills _ListofScale again.
        /// </summary>
        public zenlelixUnitaImmobiliare(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            _ListofPiani = null;
            _ListofScale = null;
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies the fields listed in copyFrom from the object the component returns for type
            // 406. Nome is assigned afterwards, so the name from getNextName is the one that
            // remains, whatever the copy carried.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }
        public override void init()
        {
            base.init();
            // Fills the floor list from the Nome field of type 400 rows and the stair list from
            // type 544 rows, with a different last flag for each. The results are stored in static
            // fields, so every unit and objStringConverter see the same lists.
            _ListofPiani = component.fillStringList(_ListofPiani, 400, "Nome", false);
            _ListofScale = component.fillStringList(_ListofScale, 544, "Nome", true);
            // Runs after both lists are filled. copyFrom reads Scala through its getter, and that
            // getter depends on _ListofScale.
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "UnitaImmobiliare";
        }
        public override string objectListName()
        {
            return "Unità Immobiliari";
        }
        public override int zenlelixType()
        {
            return 406;
        }
        public override int getIcon(int mode)
        {
            return 140;
        }
        public override int zenlelixParent()
        {
            return 408;
        }
        public override string getName()
        {
            return Nome;
        }
        /// <summary>
        /// Doubles single quotes so a name can sit inside a quoted filter literal. For example,
        /// L'Aquila becomes L''Aquila, and the filter Unita='L''Aquila' still closes where
        /// intended. A null name becomes the empty string.
        /// </summary>
        private static string escapeFilter(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        public int getNumVani()
        {
            // Counts type 407 rows whose Unita equals Nome. The overload below also requires an
            // exact Tipo match; getNumVani("Cucina") is what recalc_vani uses to set the Cucina
            // flag.
            return component.getDataCount(407, "Unita", Nome);
        }
        public int getNumVani(string Tipo)
        {
            return component.getDataCount(407, "Unita", Nome, "Tipo", Tipo);
        }
        public int getNumLocali()
        {
            // Builds a filter from the escaped name plus a fixed OR list of room types. Cucina is
            // not among them, so rooms of 2 Camera, 1 Soggiorno and 1 Cucina give 3.
            string filter = "Unita='" + escapeFilter(Nome) + "' AND (Tipo='Camera' OR Tipo='Soggiorno' OR Tipo='Pranzo')";
            return component.getDataCount(407, filter);
        }
        public int getNumBagni()
        {
            // Both Bagno and WC count, so a flat with one of each reports 2. getNumServizi adds
            // Lavanderia to the same list.
            string filter = "Unita='" + escapeFilter(Nome) + "' AND (Tipo='Bagno' OR Tipo='WC')";
            return component.getDataCount(407, filter);
        }
        public int getNumServizi()
        {
            string filter = "Unita='" + escapeFilter(Nome) + "' AND (Tipo='Bagno' OR Tipo='WC' OR Tipo='Lavanderia')";
            return component.getDataCount(407, filter);
        }
        public int getNumBalconi()
        {
            // Counts Balcone and Loggia but not Portico, even though getSuperficie(ornamento) sums
            // Portico too. recalc_vani only checks whether the result is above zero.
            string filter = "Unita='" + escapeFilter(Nome) + "' AND (Tipo='Balcone' OR Tipo='Loggia')";
            return component.getDataCount(407, filter);
        }
        public int getNumRipostigli()
        {
            // Counts Cantina and Ripostiglio. getSuperficie puts Ripostiglio in the secondary
            // surface and only Cantina in the service surface.
            string filter = "Unita='" + escapeFilter(Nome) + "' AND (Tipo='Cantina' OR Tipo='Ripostiglio')";
            return component.getDataCount(407, filter);
        }
        public bool includiInTavola()
        {
            return false;
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The cast throws InvalidCastException when the source is a different object type, so
            // only units can be copied from.
            zenlelixUnitaImmobiliare Obj = (zenlelixUnitaImmobiliare)(zenlelixObj);

            // Only these eleven fields are copied. Surfaces, prices, Pertinenze, Conduttore, the
            // room counts and the other characteristics keep this unit's values.
            Descrizione = Obj.Descrizione;
            Piano = Obj.Piano;
            Interno = Obj.Interno;
            // Scala is read through its getter, so when _ListofScale is null the literal (non
            // assegnato) is stored on this unit, not the source's stored value.
            Scala = Obj.Scala;
            Funzionalità = Obj.Funzionalità;
            CoeffPiano = Obj.CoeffPiano;
            CoeffDestinazione = Obj.CoeffDestinazione;
            PosizionePiano = Obj.PosizionePiano;
            Destinazione = Obj.Destinazione;
            Proprietario = Obj.Proprietario;
            // The source getter turns a blank or "0" stored value into false, so that is what gets
            // copied.
            Disabilitato = Obj.Disabilitato;
        }
        #region esportazioneCSV
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "Unità(file in formato unità)|*.txt";
        }

        /// <summary>
        /// Writes one line per unit in the order getObjects returns them. The header starts with #,
        /// so loadExternalData skips it on reload. The filter argument is not read.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            const string separatore = ";";
            // The single-argument StreamWriter creates the file or overwrites an existing one.
            System.IO.StreamWriter file = new System.IO.StreamWriter(filename);
            file.WriteLine("#Nome;Descrizione;Piano;Interno");
            zenlelixObject[] objs = component.getObjects(406);
            if (!object.Equals(objs, null))
            {
                // A one-based loop over a zero-based array, hence objs[i - 1]. When getObjects
                // returns null, only the header is written.
                for (int i = 1; i <= objs.Length; i++)
                {
                    zenlelixUnitaImmobiliare tobj = (zenlelixUnitaImmobiliare)objs[i - 1];
                    // Semicolons in the description become commas and line breaks become spaces,
                    // so each unit stays on one line with four fields, as loadExternalData
                    // requires. "Ingresso; due camere\r\nPiano alto" is written as "Ingresso, due
                    // camere  Piano alto".
                    string descr = tobj.Descrizione.Replace(separatore, ",").Replace("\r", " ").Replace("\n", " ");
                    // Field order matches the header: Nome, Descrizione, Piano, Interno. Piano is
                    // read with getVarS directly rather than through the property.
                    file.WriteLine(tobj.Nome + separatore + descr + separatore + tobj.getVarS("Piano") + separatore + tobj.Interno);
                }
            }
            file.Close();
            return true;
        }
        #endregion

        #region caricamento dati
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "Unità(file in formato unità)|*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            // EndsWith here is case- and culture-sensitive, so a name ending in .TXT is refused
            // and false is returned before the file is opened.
            if (!filename.EndsWith(".txt")) return false;

            zenlelixTerritorio territorio = component.getTerritorio();
            int nLine = 0;
            // Resets the progress counter and label the component exposes. The label is then
            // rewritten for every physical line, blank and comment lines included, so the twelfth
            // line read shows Caricamento dati 12.
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";

            string sline;
            System.IO.StreamReader file = new System.IO.StreamReader(filename);
            while ((sline = file.ReadLine()) != null)
            {
                nLine++;
                component.executeProcessLabel = "Caricamento dati " + nLine.ToString();

                // Skips blank lines and lines starting with #, which covers the header written by
                // saveExternalData.
                if (sline.Equals("") || sline.StartsWith("#")) continue;

                string[] elements = sline.Split(';');
                // Lines with any field count other than four are ignored silently.
                // "U1;Bilocale;P1;3" adds a unit named U1 on floor P1 with interno 3, while
                // "U1;Bilocale;P1" adds nothing.
                if (elements.Length == 4)
                {
                    string Nome = elements[0];
                    string descrizione = elements[1];
                    string piano = elements[2];
                    string interno = elements[3];
                    // Each valid line adds a new unit. No lookup for an existing unit with the
                    // same Nome happens here, so loading the same file twice calls add twice for
                    // each line.
                    add(component, Nome, descrizione, piano, interno);
                }
            }
            file.Close();
            return true;
        }
        #endregion
        #region modello XML
        public override void exportModel(System.Xml.XmlWriter writer, string format)
        {
            // The element name comes from objectName, so it is UnitaImmobiliare. Only Nome,
            // Descrizione and Piano are written; Interno and the other fields are not.
            writer.WriteStartElement(objectName());
            writer.WriteElementString("Nome", Nome);
            writer.WriteElementString("Descrizione", Descrizione);
            writer.WriteElementString("Piano", Piano);
            writer.WriteEndElement();
        }

        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            // Delegates to the component, which serialises the type 407 rows whose Unita equals
            // Nome under the label Vani.
            strJson = component.childrenToJson(strJson, "Vani", 407, "Unita", Nome);
            return strJson;
        }

        //aggiunge una nuova unità immobiliare
        public static zenlelixUnitaImmobiliare add(zenlelixComponent component, string Nome, string descrizione, string piano, string interno)
        {
            // Takes the object the component returns for type 406 at index 0, gives it a fresh
            // data row and defaults, then overwrites the four imported fields. setDefault must run
            // before the assignments, or its generated name and copied fields would replace the
            // imported ones.
            zenlelixUnitaImmobiliare unita = (zenlelixUnitaImmobiliare)component.getObject(406, 0);
            unita.createDataRow();
            unita.setDefault();

            unita.Nome = Nome;
            unita.Descrizione = descrizione;
            unita.Piano = piano;
            unita.Interno = interno;
            // The unit is added to the component only after every field is set.
            component.addNewObject(unita);
            return unita;
        }
        #endregion
        #region Azioni su lista
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // For list command 1 in mode 0, the list columns are set to these five. Any other
            // command is returned unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Descrizione;Piano;Scala;Interno";
            }
            return ac;
        }
        #endregion
        #region ActionCommand
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Builds a fresh dictionary on each call, keyed by title. ExecuteAction relies on this
            // to turn an action number back into a title, and a repeated title would make
            // Dictionary.Add throw ArgumentException.
            Dictionary<string, zenlelixActionCommand> ret = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac;
            // The two drawing commands are added only when their configuration value does not read
            // true. Their presence changes the counts used for the derived cmd values below.
            if (!zenlelixConfig.getValue("View2D.Disable", false))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.drawmode = 0;
                ac.title = "Disegna";
                ac.icon = 1058;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ret.Add(ac.title, ac);
            }

            if (!zenlelixConfig.getValue("View3D.Disable", false))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.drawmode = 1;
                ac.title = "Disegna 3D";
                ac.icon = 413;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ret.Add(ac.title, ac);
            }
            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 42;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Duplica elementi";
            ret.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = 509;
            ac.title = "Elementi disperdenti";
            ac.bDataEditView = true;
            ac.icon = 1133;
            ret.Add(ac.title, ac);

            //Impianti Termici
            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = 801;
            ac.objID = 1;
            ac.title = "Impianto termico";
            ac.bDataEditView = true;
            ac.icon = 1089;

            ret.Add(ac.title, ac);

            //Zone Termiche
            ac = new zenlelixActionCommand(component, this);
            // cmd is one more than the number of entries already added, so it shifts with the
            // configuration. With both drawing commands disabled, three entries precede this one
            // and cmd is 4.
            ac.cmd = ret.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = 508;
            ac.objID = 1;
            ac.title = "Zona termica";
            ac.bDataEditView = true;
            ac.icon = 1065;

            ret.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = 164; //APE
            ac.objID = 1;
            ac.title = "APE";
            ac.bDataEditView = true;
            ac.icon = 264;

            ret.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = 407;
            // Filters on the escaped name so the Vani list shows only this unit's rooms. The same
            // Unita match is used by the count and sum methods.
            ac.filter = "Unita='" + escapeFilter(Nome) + "'";
            ac.bRO = true;
            ac.title = "Vani";
            ac.icon = 1012;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bDataTreeView = false;
            ret.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            // Also derived from the count. Zona termica, APE and Vani add three more entries, so
            // with both drawing commands disabled Aggiorna gets 7.
            ac.cmd = ret.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Aggiorna";
            ac.icon = 1087;
            ac.bDataEditView = true;
            ac.bDataTreeView = false;
            ret.Add(ac.title, ac);

            return ret;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 recalculates the field named by param3, where an empty string means
            // everything, and then still runs the base handler before returning true.
            if (action == 99)
            {
                recalc(param3);
                base.ExecuteAction(sender, action, param1, param2, param3);
                return true;
            }
            // Maps the action number to a title through component.getCommandKey over a newly built
            // command set, and the switch compares titles. Renaming a title in getCommands without
            // changing the matching case stops that command from running here.
            string key = component.getCommandKey(getCommands(), action);
            switch (key)
            {
                case "Aggiorna":
                    // Runs updateVars and then a full recalc, and returns without calling the base
                    // handler.
                    updateVars();
                    recalc("");
                    return true;
                case "Zona termica":
                    // Fills the first thermal zone from this unit. Superficie and Volume are read
                    // through their getters, which recompute and store this unit's own values as a
                    // side effect. After the editor is shown the case breaks, so the base handler
                    // runs as well.
                    zenlelixZonaTermica zona = (zenlelixZonaTermica)component.getObject(508, 1);
                    if (!object.Equals(zona, null))
                    {
                        zona.Descrizione = Descrizione;
                        zona.Apav = Superficie;
                        zona.Vlordo = Volume;
                        zona.GG = 2190;
                        zona.eta = 1;
                        zenlelixActionCommand.ShowDataEdit(component, this, zona.zenlelixType(), zona.ID);
                    }
                    break;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region Eventi
        public override List<zenlelixObjectEvent> getListener()
        {
            List<zenlelixObjectEvent> ret = new List<zenlelixObjectEvent>();
            // Subscribes to removals of type 407 objects so that onEvent sees room deletions.
            ret.Add(new zenlelixObjectEvent(event_type.removeObject, zenlelixType(), 407));
            return ret;
        }
        public override void onEvent(zenlelixObjectEvent objEvent)
        {
            if (objEvent.type == event_type.removeObject && objEvent.ot_type_event == 407)
            {
                // Only the removal of a room whose Unita matches this unit's Nome triggers
                // updateVars; rooms of other units are ignored.
                if (objEvent.toRemove.getVarS("Unita").Equals(Nome)) updateVars();
            }
        }
        #endregion
        #region SWAP
        /// <summary>
        /// Copies this unit's rooms to another unit and returns the number created. A destination
        /// of a different type, or any ot_type other than 407, returns 0, and the source rooms are
        /// never removed.
        /// </summary>
        public override int copyElements(zenlelixObject dest, int ot_type)
        {
            int nelem = 0;
            if (dest.zenlelixType() != zenlelixType()) return nelem;
            if (ot_type == 407)
            {
                zenlelixDataRow[] vani = component.getZenlelixDataRows(407, "Unita", Nome);
                if (object.Equals(vani, null)) return nelem;

                // Each new room takes Tipo and SupVano from the source row but Unita and Piano
                // from the destination unit. Copying 3 rooms from a unit on P1 to one on P2
                // therefore creates 3 rooms on P2 and returns 3.
                string destName = dest.getVarS("Nome");
                for (int i = 1; i <= vani.Length; i++)
                {
                    zenlelixVano newvano = new zenlelixVano(component);
                    // createDataRow and setDefault run before the fields are assigned, so defaults
                    // do not overwrite the copied values.
                    newvano.createDataRow();
                    newvano.setDefault();
                    newvano.Tipo = vani[i - 1].get("Tipo");
                    newvano.SupVano = vani[i - 1].getD("SupVano");
                    newvano.Unita = destName;
                    newvano.Piano = dest.getVarS("Piano");
                    component.addNewObject(newvano);
                    nelem++;
                }
                return nelem;
            }
            return nelem;
        }
        #endregion
        #region getCalcoli
        public double getSuperficie()
        {
            // Asks for the commercial surface, which returns SupComm when it is above zero and 0
            // otherwise, because the commercial branch has no room sum.
            return getSuperficie(TipoSuperficie.commerciale);
        }
        public double getSuperficie(TipoSuperficie ts)
        {
            double superficie = 0;
            string tipo = "";
            zenlelixDataRow[] vani = component.getZenlelixDataRows(407, "Unita", Nome);
            // A null result becomes an empty array, so a unit with no rooms yields 0 for every
            // type unless a stored value above zero applies.
            if (object.Equals(vani, null)) vani = new zenlelixDataRow[0];

            if (ts == TipoSuperficie.commerciale)
            {
                // Only a stored SupComm is checked here. When it is 0 or negative, the method
                // falls through to return 0.
                if (SupComm > 0) return SupComm; //suppongo che se si assegna una sup. commerciale questa ha priorità di calcolo
            }
            else if (ts == TipoSuperficie.principale)
            {
                // A stored SupPrincipale above zero ends the method before any room is read.
                if (SupPrincipale > 0) return SupPrincipale; //suppongo che se si assegna una sup. principale questa ha priorità di calcolo
                foreach (zenlelixDataRow vano in vani)
                {
                    tipo = vano.getS("Tipo");
                    // Principal rooms are Camera, Cucina, Soggiorno and Pranzo. With SupPrincipale
                    // 0 and rooms Camera 14, Cucina 10 and Bagno 5, the result is 24.
                    if (tipo.Equals("Camera") || tipo.Equals("Cucina") || tipo.Equals("Soggiorno") || tipo.Equals("Pranzo")) superficie += vano.getD("SupVano");
                }
            }
            else if (ts == TipoSuperficie.secondaria)
            {
                if (SupSecondaria > 0) return SupSecondaria; //suppongo che se si assegna una sup. secondaria questa ha priorità di calcolo
                foreach (zenlelixDataRow vano in vani)
                {
                    tipo = vano.getS("Tipo");
                    // Secondary rooms are Bagno, Corridoio, WC, Scala, Disimpegno, Ripostiglio and
                    // Ingresso. The rooms from the example above give 5 here.
                    if (tipo.Equals("Bagno") || tipo.Equals("Corridoio") || tipo.Equals("WC") || tipo.Equals("Scala") || tipo.Equals("Disimpegno") || tipo.Equals("Ripostiglio") || tipo.Equals("Ingresso")) superficie += vano.getD("SupVano");
                }
            }
            else if (ts == TipoSuperficie.ornamento)
            {
                if (SupOrnamento > 0) return SupOrnamento;
                foreach (zenlelixDataRow vano in vani)
                {
                    // Balcone, Loggia and Portico count as ornament, unless a stored SupOrnamento
                    // above zero takes priority.
                    if (vano.getS("Tipo").Equals("Balcone") || vano.getS("Tipo").Equals("Loggia") || vano.getS("Tipo").Equals("Portico")) superficie += vano.getD("SupVano");
                }
            }
            else if (ts == TipoSuperficie.servizio)
            {
                if (SupServizio > 0) return SupServizio;
                foreach (zenlelixDataRow vano in vani)
                {
                    // Only Cantina counts as service surface, unless a stored SupServizio above
                    // zero takes priority.
                    if (vano.getS("Tipo").Equals("Cantina")) superficie += vano.getD("SupVano");
                }
            }
            // utile_lorda and utile_netta match no branch, so they return 0.
            return (superficie);
        }
        #endregion
        public void updateVars()
        {
            // Reading SupVirtualeVani runs its getter, which stores the summed room virtual
            // surface in the SupVirtualeVani variable. The commercial surface is computed but not
            // stored here.
            double superficie = getSuperficie();
            double supVirtualeVani = SupVirtualeVani;
        }
        public int getNPiani()
        {
            int nVani = 0;
            // Counts the type 400 floors on which this unit has at least one room, asking getNVani
            // once per floor name. Rooms spread over 2 of 3 floors give 2.
            for (int i = 1; i <= component.getDataCount(400); i++)
            {
                zenlelixPiano _piano = (zenlelixPiano)component.getObject(400, i);
                if (getNVani(_piano.Nome) > 0) nVani++;
            }
            return nVani;
        }
        /// <summary>
        /// ritorna il numero di vani all'interno del piano specificato
        /// </summary>
        /// <param name="Piano">Nome del piano</param>
        public int getNVani(string Piano)
        {
            // Both Unita and Piano must match exactly, so a room whose Piano names no existing
            // floor is never counted by getNPiani.
            return component.getDataCount(407, "Unita", Nome, "Piano", Piano);
        }
        public double getSuperficieLorda()
        {
            // Takes element 1 of the array getStatisticData returns for SupLorda over this unit's
            // rooms. No other element is used.
            double[] x = component.getStatisticData(407, "SupLorda", "Unita", Nome);
            return x[1];
        }
        public double getSuperficieCommerciale()
        {
            double[] x = component.getStatisticData(407, "SupComm", "Unita", Nome);
            // Uses the same statistic over the rooms' SupComm and adds the stored SupMuri.
            // getSuperficieVani returns the same statistic without SupMuri, so if element 1 is 85
            // and SupMuri is 6, the two methods give 91 and 85.
            return x[1] + SupMuri;
        }
        public double getSuperficieVani()
        {
            double[] x = component.getStatisticData(407, "SupComm", "Unita", Nome);
            return x[1];
        }
        public double getSuperficiePrincipale()
        {
            // Rooms with CoeffUtilizzazione exactly 1 are principal and those below 1 are
            // secondary, so a room with a coefficient above 1 falls into neither. The name is
            // escaped because it sits inside a quoted literal.
            double[] x = component.getStatisticData(407, "SupVano", "Unita='" + escapeFilter(Nome) + "' AND CoeffUtilizzazione=1");
            return x[1];
        }
        public double getSuperficieSecondaria()
        {
            double[] x = component.getStatisticData(407, "SupVano", "Unita='" + escapeFilter(Nome) + "' AND CoeffUtilizzazione<1");
            return x[1];
        }
        public double getSuperficieEsterna()
        {
            double sup = 0;
            // Sums the external areas listed in Pertinenze, reading the Pertinenze getter once.
            // That read also rebuilds the editor choices.
            if (!object.Equals(Pertinenze, null))
            {
                foreach (string ss in Pertinenze)
                {
                    // Pertinenze can hold null slots for entries that no longer resolve; those,
                    // and entries that are not areas, are skipped.
                    if (object.Equals(ss, null) || !ss.StartsWith("AreaEsterna.")) continue;
                    zenlelixAreaEsterna ae = (zenlelixAreaEsterna)component.getObject(114, "Nome", ss.Substring(12));
                    // Substring(12) removes the 12-character AreaEsterna. prefix. Each area's
                    // getSuperficie is divided by 10000, so an area reporting 25000 adds 2.5.
                    if (!object.Equals(ae, null)) sup += ae.getSuperficie() / 10000; //ritorno nel sistema di unita di misura mq e ettari
                }
            }
            return sup;
        }
        public bool isAscensore()
        {
            // Reads the lift flag from the first type 408 object. When none is returned, the unit
            // reports no lift.
            zenlelixEdificio ed = (zenlelixEdificio)component.getObject(408,  1);
            if (ed != null) return ed.Ascensore;
            else return false;
        }
        public double getSuperficieVirtualeVani()
        {
            double sup = 0;
            // Sums the SupVirtuale field over this unit's rooms, giving 0 when there are none. The
            // SupVirtualeVani and SupVirtuale getters build on it.
            zenlelixDataRow[] vani = component.getZenlelixDataRows(407, "Unita", Nome);
            if (!object.Equals(vani, null))
            {

                foreach (zenlelixDataRow vano in vani)
                {
                    sup += vano.getD("SupVirtuale");
                }
            }
            return sup;
        }
        public double getSuperficieVirtualeAree()
        {
            double sup = 0;
            if (!object.Equals(Pertinenze,null))
            {
                foreach (string ss in Pertinenze)
                {
                    if (!object.Equals(ss, null) && ss.StartsWith("AreaEsterna."))
                    {
                        // Unlike getSuperficieEsterna, reads the SupVirtuale field of the area's
                        // data row directly, with no division by 10000.
                        zenlelixDataRow arEst = component.getZenlelixDataRow(114, "AreaEsterna", "Nome", ss.Substring(12));
                        if (!object.Equals(arEst, null)) sup += arEst.getD("SupVirtuale");
                    }
                }
            }
            return sup;
        }
        public double getVolumeVani()
        {
            double sup = 0;
            // Sums VolumeVano over this unit's rooms. The Volume getter stores the result, and the
            // thermal zone action copies it into Vlordo.
            zenlelixDataRow[] vani = component.getZenlelixDataRows(407, "Unita", Nome);
            if (!object.Equals(vani, null))
            {
                foreach (zenlelixDataRow vano in vani)
                {
                    sup += vano.getD("VolumeVano");
                }
            }
            return sup;
        }
        public double getQuotaPc()
        {
            // Finds the floor whose Nome equals this unit's Piano and returns its quota_pc. A
            // Piano with no matching floor gives 0.
            zenlelixPiano ps = (zenlelixPiano)component.getObject(400, "Nome", Piano);
            if (!object.Equals(ps, null)) return ps.quota_pc;
            else return 0;
        }
        public double getSuperficieRadianteVani()
        {
            double sup = 0;
            // Sums SupRadiante over this unit's rooms, giving 0 when there are none.
            zenlelixDataRow[] vani = component.getZenlelixDataRows(407, "Unita", Nome);
            if (!object.Equals(vani, null))
            {
                foreach (zenlelixDataRow vano in vani)
                {
                    sup += vano.getD("SupRadiante");
                }
            }
            return sup;
        }
        [DescriptionAttribute("Nome")]
        [Category("A) Generale")]
        [Json(true)]
        public string Nome
        {
            get
            {
                // Every room refers to its unit by this value in its Unita field, so changing it
                // leaves existing rooms pointing at the old name and drops them from all the
                // room-based counts and sums.
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
        }

        /// <summary>
        /// Multi-line text. saveExternalData flattens its line breaks to spaces and its semicolons
        /// to commas.
        /// </summary>
        [Editor(typeof(pellelixTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(pellelixMultilineStringConverter))]
        [DescriptionAttribute("Descrizione dell'unità immobiliare")]
        [Category("A) Generale")]
        [Json(true)]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        /// <summary>
        /// Floor name. getQuotaPc matches it against the Nome of type 400 floors, and copyElements
        /// gives it to the rooms it creates.
        /// </summary>
        [DescriptionAttribute("Piano")]
        [Category("A) Generale")]
        public string Piano
        {
            get
            {
                return getVarS("Piano");
            }
            set
            {
                setVar("Piano", value);
            }
        }

        [DescriptionAttribute("Num. di interno")]
        [Category("A) Generale")]
        [Json(true)]
        public string Interno
        {
            get
            {
                return getVarS("Interno");
            }
            set
            {
                setVar("Interno", value);
            }
        }

        [DescriptionAttribute("Scala")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Scala
        {
            // With _ListofScale filled, the first stair name is passed to getCheckString in place
            // of the (non assegnato) the other list properties pass. With the list null, the
            // getter returns (non assegnato) without reading the stored variable.
            get
            {
                //trasformato il campo da obsoleto a gerarchico: controllo l'esistenza di una lista
                if (!object.Equals(_ListofScale, null)) return getCheckString("Scala", _ListofScale[0]);
                else return "(non assegnato)";
            }
            set
            {
                setVar("Scala", value);
            }
        }

        [DisplayName("Riscaldamento autonomo")]
        [DescriptionAttribute("Riscaldamento autonomo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(pellelixBooleanConverter))]
        public bool RiscAuto
        {
            get
            {
                return getVarB("RiscAuto");
            }
            set
            {
                setVar("RiscAuto", value);
            }
        }

        /// <summary>
        /// When true, recalc_vani and recalc_sup overwrite the room counts and surfaces from the
        /// rooms, and calc derives SupComm from the rooms. When false, those stored values are left
        /// as entered and calc sums the stored surfaces.
        /// </summary>
        [DescriptionAttribute("Usa i vani per il calcolo automatico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(pellelixBooleanConverter))]
        public bool UsaVani
        {
            get
            {
                return getVarB("UsaVani");
            }
            set
            {
                setVar("UsaVani", value);
            }
        }
        //caratteristiche UI
        #region CARATTERISTICHE
        [DescriptionAttribute("Parametro di funzionalità")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Funzionalità
        {
            get
            {
                return getCheckString("Funzionalità", "(non assegnato)");
            }
            set
            {
                setVar("Funzionalità", value);
            }
        }

        [DescriptionAttribute("Dotazione dei servizi")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Servizi
        {
            get
            {
                return getCheckString("Servizi", "(non assegnato)");
            }
            set
            {
                setVar("Servizi", value);
            }
        }

        [DescriptionAttribute("Stato degli impianti")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Impianti
        {
            get
            {
                return getCheckString("Impianti", "(non assegnato)");
            }
            set
            {
                setVar("Impianti", value);
            }
        }

        [DescriptionAttribute("Livello di manutenzione")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Manutenzione
        {
            get
            {
                return getCheckString("Manutenzione", "(non assegnato)");
            }
            set
            {
                setVar("Manutenzione", value);
            }
        }

        [DescriptionAttribute("Classe energetica")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string ClasseEnergetica
        {
            get
            {
                return getCheckString("ClasseEnergetica", "(non assegnato)");
            }
            set
            {
                setVar("ClasseEnergetica", value);
            }
        }

        [DescriptionAttribute("Stato di conservazione")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stato
        {
            get
            {
                return getCheckString("Stato", "(non assegnato)");
            }
            set
            {
                setVar("Stato", value);
            }
        }

        [DescriptionAttribute("Qualità delle finiture")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Finiture
        {
            get
            {
                return getCheckString("Finiture", "(non assegnato)");
            }
            set
            {
                setVar("Finiture", value);
            }
        }

        [DescriptionAttribute("Parametro di piano")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string PosizionePiano
        {
            get
            {
                return getCheckString("PosizionePiano", "(non assegnato)");
            }
            set
            {
                setVar("PosizionePiano", value);
            }
        }

        [DescriptionAttribute("Destinazione d'uso")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Destinazione
        {
            get
            {
                return getCheckString("Destinazione", "(non assegnato)");
            }
            set
            {
                setVar("Destinazione", value);
            }
        }

        [DescriptionAttribute("Parametro di estensione")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Estensione
        {
            get
            {
                return getCheckString("Estensione", "(non assegnato)");
            }
            set
            {
                setVar("Estensione", value);
            }
        }

        [DescriptionAttribute("Caratteristica di luminosità")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Luminosità
        {
            get
            {
                return getCheckString("Luminosità", "(non assegnato)");
            }
            set
            {
                setVar("Luminosità", value);
            }
        }

        [DescriptionAttribute("Caratteristica di prospetto")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Prospetto
        {
            get
            {
                return getCheckString("Prospetto", "(non assegnato)");
            }
            set
            {
                setVar("Prospetto", value);
            }
        }

        [DescriptionAttribute("Caratteristica di orientamento")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Orientamento
        {
            get
            {
                return getCheckString("Orientamento", "(non assegnato)");
            }
            set
            {
                setVar("Orientamento", value);
            }
        }
        [DisplayName("Altezza interna")]
        [DescriptionAttribute("Caratteristica di altezza interna")]
        [Category(catCaratteristiche)]
        [PositionAttribute(0, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string AltezzaInterna
        {
            get
            {
                return getCheckString("AltezzaInterna", "(non assegnato)");
            }
            set
            {
                setVar("AltezzaInterna", value);
            }
        }
        #region coefficienti funzionalità
        [DescriptionAttribute("Coefficiente di funzionalità")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double CoeffFunzionalità
        {
            get
            {
                return getVarD("CoeffFunzionalità");
            }
            set
            {
                setVar("CoeffFunzionalità", value);
            }
        }
        /// <summary>
        /// CoeffGamma and CoeffTot have only getters, so the grid shows them read-only. Nothing in
        /// this class writes them.
        /// </summary>
        [DisplayName("Coeff. Gamma")]
        [DescriptionAttribute("Coefficiente gamma")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double CoeffGamma
        {
            get
            {
                return getVarD("CoeffGamma");
            }
        }
        [DisplayName("Coeff. Totale")]
        [DescriptionAttribute("Coefficiente totale")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double CoeffTot
        {
            get
            {
                return getVarD("CoeffTot");
            }
        }
        [DescriptionAttribute("Coefficiente di piano")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double CoeffPiano
        {
            get
            {
                return getVarD("CoeffPiano");
            }
            set
            {
                setVar("CoeffPiano", value);
            }
        }
        [DescriptionAttribute("Coefficiente di destinazione")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double CoeffDestinazione
        {
            get
            {
                return getVarD("CoeffDestinazione");
            }
            set
            {
                setVar("CoeffDestinazione", value);
            }
        }
        #endregion
        #endregion
        #region caratteristiche PREZZI
        [Editor(typeof(System.ComponentModel.Design.DateTimeEditor), typeof(UITypeEditor))]
        [DisplayName("Data riscontro")]
        [DescriptionAttribute("Data di riscontro dei prezzi")]
        [Category("P) Prezzi")]
        public DateTime DataR
        {
            get
            {
                return getVarDateTime("DataR");
            }
            set
            {
                setVar("DataR", value);
            }
        }
        [DescriptionAttribute("Numero di mesi intercorrenti dalla data di stima e quella della rilevazione")]
        [Category("P) Prezzi")]
        public int nMesi
        {
            get
            {
                // Divides the days elapsed since DataR by 30, and Convert.ToInt16 rounds to the
                // nearest integer with ties to even. The result is stored through setVarI and
                // returned: 75 days gives 2.5 and so 2, while 100 days gives 3. A DataR in the
                // future gives a negative count.
                TimeSpan dif = DateTime.Now.Subtract(DataR);
                int nMesi = Convert.ToInt16((dif.TotalDays) / 30.0);
                return setVarI("nMesi", nMesi);
            }
        }
        /// <summary>
        /// Price per square metre. recalc sets it to Prezzo / SupComm whenever SupComm is above
        /// zero.
        /// </summary>
        [DisplayName("Prezzo unitario")]
        [DescriptionAttribute("Prezzo unitario di vendita [euro/mq]")]
        [Category("P) Prezzi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pu
        {
            get
            {
                return getVarD("Pu");
            }
            set
            {
                setVar("Pu", value);
            }
        }
        [DescriptionAttribute("Prezzo di vendita dell'immobile [euro]")]
        [Category("P) Prezzi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Prezzo
        {
            get
            {
                return getVarD("Prezzo");
            }
            set
            {
                setVar("Prezzo", value);
            }
        }
        [DisplayName("Reddito netto")]
        [DescriptionAttribute("Reddito netto annuo [euro]")]
        [Category("P) Prezzi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rn
        {
            get
            {
                return getVarD("Rn");
            }
            set
            {
                setVar("Rn", value);
            }
        }
        #endregion
        #region caratteristiche MILLESIMI
        [DescriptionAttribute("Coeff.globale")]
        [Category("M) Tabelle millesimali")]
        public double CoeffGlobale
        {
            get
            {
                return getVarD("CoeffGlobale");
            }
            set
            {
                setVar("CoeffGlobale", value);
            }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DescriptionAttribute("Superficie virtuale vani")]
        [Category("M) Tabelle millesimali")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupVirtualeVani
        {
            get
            {
                // Computed on every read and stored as a side effect, so simply displaying the
                // property rewrites the stored value.
                double cv = getSuperficieVirtualeVani();
                setVar("SupVirtualeVani", cv);
                return cv;
            }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DescriptionAttribute("Superficie virtuale")]
        [Category("M) Tabelle millesimali")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupVirtuale
        {
            get
            {
                // Adds the room and area virtual surfaces and multiplies by CoeffGlobale. Values
                // of 80 and 20 with CoeffGlobale 1.1 give 110, and a CoeffGlobale of 0 gives 0
                // whatever the surfaces.
                double cv = getSuperficieVirtualeVani() * CoeffGlobale + getSuperficieVirtualeAree() * CoeffGlobale;
                setVar("SupVirtuale", cv);
                return cv;
            }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DescriptionAttribute("Superficie radiante")]
        [Category("M) Tabelle millesimali")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupRadiante
        {
            get
            {
                double cv = getSuperficieRadianteVani();
                setVar("SupRadiante", cv);
                return cv;
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Quota media dell'unità dal piano campagna")]
        [Category("M) Tabelle millesimali")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double quota_pc
        {
            get
            {
                // Takes the quota_pc of the floor named by Piano and stores it, or 0 when that
                // floor is not found.
                double cv = getQuotaPc();
                setVar("quota_pc", cv);
                return cv;
            }
        }
        [DescriptionAttribute("Tabelle millesimi separate da spazio:\r\nEs: A B P")]
        [Category("M) Tabelle millesimali")]
        public string Tabelle
        {
            get
            {
                return getVarS("Tabelle");
            }
            set
            {
                setVar("Tabelle", value);
            }
        }
        #endregion
        #region caratteristiche ANAGRAFICA

        /// <summary>
        /// The stored value is the Nominativo text of the chosen record, not an ID. find returns
        /// (non assegnato) when nothing is picked, and Conduttore works the same way.
        /// </summary>
        [Editor(typeof(pellelixFindObjectEditor), typeof(UITypeEditor))]
        [DescriptionAttribute("Proprietario")]
        [Category("A) Generale")]
        [RefKeyAttribute(2, "Anagrafica.Nominativo")]
        [Json(true)]
        public string Proprietario
        {
            get
            {
                return getVarS("Proprietario");
            }
            set
            {
                setVar("Proprietario", value);
            }
        }

        [DescriptionAttribute("Unità disabilitato")]
        [Category("A) Generale")]
        [TypeConverter(typeof(pellelixBooleanConverter))]
        [Extended(true)]
        public bool Disabilitato
        {
            get
            {
                //controllo di migrazione che da uno stato vuoto non ha 0 in memoria
                string value = getVarS("Disabilitato");
                // A blank or "0" stored value reads as false before getVarB is consulted, so a
                // unit whose variable was never set counts as enabled.
                if (value.Equals("0") || value.Equals("")) return false;
                else return getVarB("Disabilitato");
            }
            set
            {
                setVar("Disabilitato", value);
            }
        }

        [Editor(typeof(pellelixFindObjectEditor), typeof(UITypeEditor))]
        [DescriptionAttribute("Conduttore")]
        [Category("A) Generale")]
        [RefKeyAttribute(2, "Anagrafica.Nominativo")]
        public string Conduttore
        {
            get
            {
                return getVarS("Conduttore");
            }
            set
            {
                setVar("Conduttore", value);
            }
        }
        #endregion
        #region VANI
        /// <summary>
        /// The counts and flags in this region are plain stored values. recalc_vani overwrites them
        /// from the rooms only when UsaVani is true.
        /// </summary>
        [DescriptionAttribute("Numero di bagni")]
        [Category(catVani)]
        [PositionAttribute(99, 1, 0)]
        public int Bagni
        {
            get
            {
                return getVarI("Bagni");
            }
            set
            {
                setVar("Bagni", value);
            }
        }

        [DescriptionAttribute("Numero di camere")]
        [Category(catVani)]
        [PositionAttribute(99, 1, 0)]
        public int Camere
        {
            get
            {
                return getVarI("Camere");
            }
            set
            {
                setVar("Camere", value);
            }
        }

        [DescriptionAttribute("Cucina")]
        [Category(catVani)]
        [PositionAttribute(99, 1, 0)]
        [TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Cucina
        {
            get
            {
                return getVarB("Cucina");
            }
            set
            {
                setVar("Cucina", value);
            }
        }

        [DescriptionAttribute("Balconi,Terrazzi,Loggie")]
        [Category(catVani)]
        [PositionAttribute(99, 1, 0)]
        [TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Balconi
        {
            get
            {
                return getVarB("Balconi");
            }
            set
            {
                setVar("Balconi", value);
            }
        }

        [DescriptionAttribute("Ripostigli,Cantine")]
        [Category(catVani)]
        [PositionAttribute(99, 1, 0)]
        [TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Ripostigli
        {
            get
            {
                return getVarB("Ripostigli");
            }
            set
            {
                setVar("Ripostigli", value);
            }
        }

        [DescriptionAttribute("Numero di locali")]
        [Category(catVani)]
        [PositionAttribute(99, 1, 0)]
        public int Locali
        {
            get
            {
                return getVarI("Locali");
            }
            set
            {
                setVar("Locali", value);
            }
        }

        #endregion
        #region GEOMETRIA
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DescriptionAttribute("Superficie")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Json(true)]
        public double Superficie
        {
            get
            {
                //il calcolo viene fatto on-the-flight, il dato non viene memorizzato se non a seguito di uno sconto
                double val = getSuperficie();
                // A non-zero computed value, meaning SupComm is above zero, is stored and
                // returned, so SupComm 90 reports and stores 90. Otherwise the value last stored
                // is returned, including one set by hand.
                if (val != 0) return setVarD("Superficie", val);
                return getVarD("Superficie");
            }
            set
            {
                setVar("Superficie", value);
            }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DescriptionAttribute("Volume")]
        [Category("M) Tabelle millesimali")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Volume
        {
            get
            {
                // Recomputed from the rooms on every read and stored. The property has no setter,
                // so a manual value cannot survive a read.
                double cv = getVolumeVani();
                setVar("Volume", cv);
                return cv;
            }
        }
        #endregion
        #region SUPERFICI
        /// <summary>
        /// Above zero, it overrides the room sum in getSuperficie(principale). recalc_sup
        /// overwrites it from the CoeffUtilizzazione split when UsaVani is true, so with UsaVani
        /// set the override tracks the rooms.
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DescriptionAttribute("Superficie principale")]
        [DisplayName("Principale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Extended(true)]
        [Category("S) Superfici")]
        public double SupPrincipale
        {
            get
            {
                return getVarD("SupPrincipale");
            }
            set
            {
                setVar("SupPrincipale", value);
            }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DescriptionAttribute("Superficie secondaria")]
        [DisplayName("Secondaria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Extended(true)]
        [Category("S) Superfici")]
        public double SupSecondaria
        {
            get
            {
                return getVarD("SupSecondaria");
            }
            set
            {
                setVar("SupSecondaria", value);
            }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DescriptionAttribute("Superficie pertinenze esclusive di ornamento: balconi,terrazzi,ecc")]
        [DisplayName("Ornamento")]
        [PositionAttribute(99, 1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Extended(true)]
        [Category("S) Superfici")]
        public double SupOrnamento
        {
            get
            {
                return getVarD("SupOrnamento");
            }
            set
            {
                setVar("SupOrnamento", value);
            }
        }
        /// <summary>
        /// Multiplies SupOrnamento in calc's manual formula. SupServizio is weighted the same way
        /// by CoeffServizio.
        /// </summary>
        [DescriptionAttribute("Coeff. di omogeneizzazione di pertinenze esclusive di ornamento: balconi,terrazze,ecc")]
        [DisplayName("Coeff.Omog.Ornamento")]
        [PositionAttribute(99, 1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Extended(true)]
        [Category("S) Superfici")]
        public double CoeffOrnamento
        {
            get
            {
                return getVarD("CoeffOrnamento");
            }
            set
            {
                setVar("CoeffOrnamento", value);
            }
        }
        [DescriptionAttribute("Superficie pertinenze esclusive di servizio: soffitte,cantine,ecc")]
        [DisplayName("Servizio")]
        [PositionAttribute(99, 1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Extended(true)]
        [Category("S) Superfici")]
        public double SupServizio
        {
            get
            {
                return getVarD("SupServizio");
            }
            set
            {
                setVar("SupServizio", value);
            }
        }
        [DescriptionAttribute("Coeff. di omogeneizzazione di pertinenze esclusive di servizio: soffitte,cantine,ecc")]
        [DisplayName("Coeff.Omog.Servizio")]
        [PositionAttribute(99, 1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Extended(true)]
        [Category("S) Superfici")]
        public double CoeffServizio
        {
            get
            {
                return getVarD("CoeffServizio");
            }
            set
            {
                setVar("CoeffServizio", value);
            }
        }
        /// <summary>
        /// Added unweighted both in calc's manual formula and in getSuperficieCommerciale.
        /// </summary>
        [DescriptionAttribute("Superficie complessiva delle murature")]
        [DisplayName("Muri")]
        [PositionAttribute(99, 1, 0)]
        [Extended(true)]
        [Category("S) Superfici")]
        public double SupMuri
        {
            get
            {
                return getVarD("SupMuri");
            }
            set
            {
                setVar("SupMuri", value);
            }
        }
        /// <summary>
        /// calc returns the computed figure for this property name. A stored value above zero takes
        /// priority in getSuperficie and is the divisor for Pu in recalc.
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DescriptionAttribute("Superficie commerciale")]
        [DisplayName("Commerciale")]
        [Editor(typeof(pellelixCalcObjectEditor), typeof(UITypeEditor))]
        [PositionAttribute(4, 1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category("S) Superfici")]
        public double SupComm
        {
            get
            {
                return getVarD("SupComm");
            }
            set
            {
                setVar("SupComm", value);
            }
        }
        #endregion
        #region PERTINENZE
        [Editor(typeof(pellelixIncludeObjectsEditor), typeof(UITypeEditor))]
        [DescriptionAttribute("Pertinenze")]
        [Category("C) Geometria")]
        [Extended(true)]
        public string[] Pertinenze
        {
            get
            {
                // Every read first rebuilds swap.selections, listing every type 114 area as
                // AreaEsterna. followed by its name, and only then parses the stored string.
                swap.title = "Pertinenze";
                int nT = component.getDataCount(114);
                swap.selections = new string[nT];
                for (int i = 1; i <= nT; i++)
                {
                    zenlelixDataRow r = component.getZenlelixDataRow(114, i);
                    swap.selections[i - 1] = "AreaEsterna." + r.getS("Nome");
                }
                string varString = getVarS("Pertinenze");
                // A blank or "0" stored value returns null rather than an empty array. Callers
                // such as getSuperficieEsterna check for null before looping.
                if (varString.Equals("") || varString.Equals("0")) return null;
                else
                {
                    // Entries keep their position. One that is not exactly the prefix and a name,
                    // or that names an area no longer found, stays null. For example,
                    // AreaEsterna.Box;Garage gives [AreaEsterna.Box, null] when Box exists.
                    string[] vals = varString.Split(';');
                    string[] ret = new string[vals.Length];
                    for (int i = 1; i <= vals.Length; i++)
                    {
                        string[] ss = vals[i-1].Split('.');
                        if (ss.Length == 2 && ss[0].Equals("AreaEsterna"))
                        {
                            zenlelixAreaEsterna ae = (zenlelixAreaEsterna)component.getObject(114, "Nome", ss[1]);
                            // The name is taken from the found object rather than copied from the
                            // stored string.
                            if (!object.Equals(ae, null)) ret[i - 1] = "AreaEsterna." + ae.Nome;
                        }
                    }
                    return ret;
                }
            }
            set
            {
                // Joins the entries with semicolons and no trailing separator, so [AreaEsterna.A,
                // AreaEsterna.B] becomes AreaEsterna.A;AreaEsterna.B. An empty array stores the
                // empty string, which the getter reads back as null.
                string str = "";
                for (int i = 1; i <= value.Length; i++)
                {
                    str += value[i - 1];
                    if (i < value.Length) str += ";";
                }
                setVar("Pertinenze", str);
            }
        }
        #endregion
        #region DATI CATASTALI
        [Editor(typeof(pellelixSelectObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DescriptionAttribute("Dati Catastali")]
        [Category("T) Dati Catastali")]
        [Extended(true)]
        public zenlelixDatiCatastali DatiCatastali
        {
            get
            {
                // With no stored ID (blank or "0"), returns the component's default type 222
                // object rather than null; otherwise returns the one whose ID matches. The setter
                // stores only value.ID.
                string dcatid = getVarS("DatiCatastali");
                if (dcatid.Equals("") || dcatid.Equals("0")) return (zenlelixDatiCatastali)component.getObject(222);
                else return (zenlelixDatiCatastali)component.getObject(222, "ID", dcatid);
            }
            set
            {
                setVar("DatiCatastali", value.ID);
            }
        }
        #endregion
        /// <summary>
        /// utile_lorda and utile_netta have no branch in getSuperficie and give 0.
        /// </summary>
        public enum TipoSuperficie { commerciale, principale, secondaria, ornamento, servizio, utile_lorda, utile_netta };
        #region STATIC
        /// <summary>
        /// Static, so a single set of choices serves every unit. The index constructors clear the
        /// floor and stair lists and init refills them, while the remaining lists are only read
        /// here, by objStringConverter.
        /// </summary>
        internal static string[] _ListofScale = null;
        internal static string[] _ListofPiani = null;
        internal static string[] _ListofAnagrafica = null;
        internal static string[] _ListofImmobili = null;
        public static string[] _ListofEstensione = null;
        public static string[] _ListofOrientamento = null;
        public static string[] _ListofLuminosita = null;
        public static string[] _ListofProspetto = null;
        public static string[] _ListofAltezzaInterna = null;
        public static string[] _ListofStato = null;
        public static string[] _ListofClasseEnergetica = null;
        public static string[] _ListofFiniture = null;
        public static string[] _ListofServizi = null;
        public static string[] _ListofImpianti = null;
        public static string[] _ListofManutenzione = null;
        public static string[] _ListofRiscAutonomo = null;
        public static string[] _ListofDestinazione = null;
        public static string[] _ListofPosizionePiano = null;
        public static string[] _ListofFunzionalita = null;

        /// <summary>
        /// Exclusive standard values make the property grid show a drop-down limited to the list
        /// chosen by property name. Proprietario and Conduttore share the same list, and any name
        /// not covered gets null.
        /// </summary>
        public class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Scala")) return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofScale);
                else if (context.PropertyDescriptor.Name.Equals("Piano")) return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Funzionalità")) return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofFunzionalita);
                else if (context.PropertyDescriptor.Name == "Immobile") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofImmobili);
                else if (context.PropertyDescriptor.Name == "Proprietario") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name == "Conduttore") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Destinazione")) return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofDestinazione);
                else if (context.PropertyDescriptor.Name.Equals("PosizionePiano")) return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofPosizionePiano);
                else if (context.PropertyDescriptor.Name == "Stato") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofStato);
                else if (context.PropertyDescriptor.Name == "Finiture") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofFiniture);
                else if (context.PropertyDescriptor.Name == "Estensione") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofEstensione);
                else if (context.PropertyDescriptor.Name == "Luminosità") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofLuminosita);
                else if (context.PropertyDescriptor.Name == "Orientamento") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofOrientamento);
                else if (context.PropertyDescriptor.Name == "Prospetto") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofProspetto);
                else if (context.PropertyDescriptor.Name == "AltezzaInterna") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofAltezzaInterna);
                else if (context.PropertyDescriptor.Name == "ClasseEnergetica") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofClasseEnergetica);
                else if (context.PropertyDescriptor.Name == "Servizi") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofServizi);
                else if (context.PropertyDescriptor.Name == "Manutenzione") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofManutenzione);
                else if (context.PropertyDescriptor.Name == "Impianti") return new StandardValuesCollection(zenlelixUnitaImmobiliare._ListofImpianti);
                else return null;
            }
        }
        #endregion

        #region Disegno
        public override void draw(zenlelixDrawMode mode)
        {
            // In view mode 2, a text is added at the origin before any room is drawn.
            if (mode.viewmode == 2) mode.cadView.addText(0, 0, "OK", 100);
            double x = 0;

            // For each type 400 floor holding at least one of this unit's rooms, every matching
            // room draws itself, and then setGlobal is called with x increased by 1000. The first
            // floor is drawn at the current origin and the second at x 1000.
            int nPiani = component.getDataCount(400);
            for (int i = 1; i <= nPiani; i++)
            {
                zenlelixPiano _piano = (zenlelixPiano)component.getObject(400, i);
                int n_vani = getNVani(_piano.Nome);
                if (n_vani == 0) continue;

                // Scans every room once per floor, so the work grows with floors times rooms.
                for (int j = 1; j <= component.getDataCount(407); j++)
                {
                    zenlelixVano _vano = (zenlelixVano)component.getObject(407, j);
                    // Each room gets a new draw mode built from the caller's cadView, drawmode and
                    // two flags, not the caller's mode object itself.
                    if (_vano.Piano.Equals(_piano.Nome) && _vano.Unita.Equals(Nome)) _vano.draw(new zenlelixDrawMode(mode.cadView, mode.drawmode, mode.bShowChildreen, mode.bShowContainer));
                }
                x += 1000;
                mode.cadView.setGlobal(x, 0, 1, 0);
            }
        }
        #endregion
        #region zenlelixViewImmobiliare
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Commerciale") || varname.Equals("SupComm"))
            {
                // The manual formula weights ornament and service surfaces. SupPrincipale 70,
                // SupSecondaria 10, SupOrnamento 12 at 0.3, SupServizio 8 at 0.25 and SupMuri 6
                // give 70 + 10 + 3.6 + 2 + 6 = 91.6. Any other varname returns value unchanged.
                if (!UsaVani) return SupPrincipale + SupSecondaria + SupOrnamento * CoeffOrnamento + SupServizio * CoeffServizio + SupMuri;
                else return getSuperficieCommerciale();
            }
            else return value;
        }
        public override bool recalc(string name)
        {
            //se si passa nome vuoto vuole dire che deve essere fatto il ricalcolo di tutti i valori solitamente
            //chiamato per reaggire a eventi di modifica di tutti i valori
            if (name.Equals(""))
            {
                // Pu is computed from the SupComm stored before recalc_sup runs. With Prezzo
                // 180000 and SupComm 90 it becomes 2000, even if recalc_sup then changes SupComm.
                if (SupComm > 0) Pu = Prezzo / SupComm;
                recalc_coeff();
                recalc_vani();
                recalc_sup();
                return true;
            }

            //se il nome è contenuto nella stringa data fa un aggiornamento proporzionale dei campi
            if (ExtStrings.existsString(name, "SupComm;Prezzo"))
            {
                // Reads the raw variables rather than the properties. A SupComm of 0 leaves Pu
                // unchanged.
                if (getVarD("SupComm") > 0) setVar("Pu", getVarD("Prezzo") / getVarD("SupComm"));
                return true;
            }
            if (ExtStrings.existsString(name, "ClasseEnergetica;Stato;Finiture;PosizionePiano;Destinazione;Estensione;Luminosità;Prospetto;Orientamento;AltezzaInterna"))
            {
                recalc_coeff();
                return true;
            }
            if (name.Equals("UsaVani"))
            {
                // Refreshes surfaces before counts, the reverse of the full recalc; neither method
                // reads the fields the other writes.
                recalc_sup();
                recalc_vani();
                return true;
            }
            // Any other name returns false without touching the data.
            return false;
        }
        public void recalc_coeff()
        {
            // Passes this unit's type and ID to the CalcCoeffUnita action of the StiImm
            // application. When that application is not available, nothing is recalculated.
            zenlelixObject stimaImm = component.getApp("StiImm");
            if (!object.Equals(stimaImm, null))
                stimaImm.ExecuteAction(this, stimaImm.getActionByName ("CalcCoeffUnita"), zenlelixType(), ID, "");
        }
        public override string find(object sender, string varname, string value)
        {
            // Only the two people fields open the selector. Every other varname returns value
            // unchanged.
            if (varname.Equals("Proprietario")||varname.Equals("Conduttore"))
            {
                zenlelixAnagrafica an = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true); //la ricerca la faccio nella cartella 100 delle anagrafiche
                if (!object.Equals(an, null)) return an.Nominativo; 
                return "(non assegnato)" ;
            }
            return value;
        }
        public void recalc_vani()
        {
            // Rooms of 2 Camera, 1 Soggiorno, 1 Bagno, 1 WC and 1 Cantina give Bagni 2, Camere 2,
            // Locali 3, Ripostigli true and Cucina false. With UsaVani false, nothing changes.
            if (UsaVani)
            {
                Bagni = getNumBagni();
                Camere = getNumVani("Camera");
                Cucina = getNumVani("Cucina") > 0;
                Balconi = getNumBalconi() > 0;
                Ripostigli = getNumRipostigli() > 0;
                Locali = getNumLocali();
            }
        }
        public void recalc_sup()
        {
            // Stored surfaces above zero take priority in getSuperficie, so running this with
            // UsaVani set makes the room-derived values the ones getSuperficie returns afterwards.
            // With UsaVani false, nothing changes.
            if (UsaVani)
            {
                SupComm = getSuperficieCommerciale();
                SupPrincipale = getSuperficiePrincipale();
                SupSecondaria = getSuperficieSecondaria();
            }
        }
        #endregion
    }
}
