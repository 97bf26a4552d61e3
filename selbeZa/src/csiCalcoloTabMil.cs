/*
 * Drives the millesimal calculation of a condominium. init loads the technician names and
 * rebuilds, from three coefficient tables, the static description lists used by csiVano,
 * csiUnitaImmobiliare and csiAreaEsterna, choosing per type the first description valued 1 as
 * default. check recomputes each room's and unit's coefficients and posts warnings, failing only
 * when units or rooms are missing. calculate runs check, feeds active table definitions, units
 * with their external areas and rooms into a TabMil object, calls its calc and rewrites the room
 * and unit result tables. The Check and Calcola commands reach check and calculate through
 * ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Reflection.Emit;
using System.Data;
using System.Runtime.CompilerServices;

using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// oggetto csiCalcoloTabMil
    /// </summary>
    public class csiCalcoloTabMil : csiObject
    {
        /// <summary>
        /// Names from the Nominativo column of the anagrafica table, filled by init and offered as
        /// the drop-down list for Tecnico; being static it is shared by every instance and keeps
        /// its previous content when the component returns no table.
        /// </summary>
        static internal string[] _ListofAnagrafica;
        /// <summary>
        /// Defaults for units; each stays "(non assegnato)" until LoadCoefficientiMillesimi meets
        /// the first coefficient of its type with value exactly 1, and setDefaultMillesimi copies
        /// it only into units whose field is still unassigned.
        /// </summary>
        public string _destinazioneUI = "(non assegnato)";
        public string _posizionePianoUI = "(non assegnato)";
        public string _funzionalitaUI = "(non assegnato)";

        /// <summary>
        /// Room defaults, chosen the same way from the room coefficient table; _altezzaVano comes
        /// from rows of Tipo "Altezza".
        /// </summary>
        public string _orientamentoVano = "(non assegnato)";
        public string _luminositaVano = "(non assegnato)";
        public string _prospettoVano = "(non assegnato)";
        public string _altezzaVano = "(non assegnato)";
        public string _utilizzazioneVano = "(non assegnato)";

        /// <summary>
        /// External-area default, chosen the same way from the area coefficient table; with the
        /// seeded values no Utilizzazione is valued 1, so it stays "(non assegnato)".
        /// </summary>
        public string _utilizzazioneAreaEsterna = "(non assegnato)";

        /// <summary>
        /// Static lists of unit descriptions, each with "(non assegnato)" at index 0 followed by
        /// the descriptions of one Tipo; LoadCoefficientiMillesimi rebuilds them and hands the same
        /// arrays to csiUnitaImmobiliare.
        /// </summary>
        public static string[] _ListofDestinazioneUI;
        public static string[] _ListofPosizionePianoUI;
        public static string[] _ListofFunzionalitaUI;

        /// <summary>
        /// Room counterparts, handed to csiVano; the internal height list is built from rows of
        /// Tipo "Altezza".
        /// </summary>
        public static string[] _ListofOrientamentoVano;
        public static string[] _ListofLuminositaVano;
        public static string[] _ListofProspettoVano;
        public static string[] _ListofAltezzaInternaVano;
        public static string[] _ListofUtilizzazioneVano;

        /// <summary>
        /// External-area list; it reaches csiAreaEsterna only through setDefaultMillesimi.
        /// </summary>
        public static string[] _ListofUtilizzazioneAreaEsterna;

        // tipi oggetto del calcolo millesimale
        const int tabAnagrafica = (int)csiTypes.CSI_ANAGRAFICA;
        /// <summary>
        /// Each tab* constant equals the object type it names, so one id serves both for counting
        /// objects and for reading their rows.
        /// </summary>
        const int gruppo = OT_MODELLOGENERALE;
        const int edificio = (int)csiTypes.ID_Edificio;
        const int tabEdifici = edificio;
        const int unitaImmobiliare = GEO.unitaImmobiliare;
        const int tabUnitaImmobiliari = unitaImmobiliare;
        const int vano = GEO.vano;
        const int tabVani = vano;
        const int areaEsterna = GEO.areaEsterna;
        const int tabAreaEsterna = areaEsterna;
        const int tabDefMillesimi = GEO.tabDefMillesimi;
        const int tabMillesimiVano = GEO.tabMillesimiVano;
        const int tabMillesimiUnità = GEO.tabMillesimiUnità;
        /// <summary>
        /// Coefficient tables for units, rooms and external areas; each row holds Tipo, Descrizione
        /// and Valore, and a row is found by the Tipo and Descrizione pair.
        /// </summary>
        const int tabCoeffUnitaMillesimi = 3007;
        const int tabCoeffVanoMillesimi = 3008;
        const int tabCoeffAreaEsternaMillesimi = 3078;

        #region costruttori ###################################################
        /// <summary>
        /// Unlike the constructors taking an index, this one does not call init, so the static
        /// lists and defaults are left as they are.
        /// </summary>
        public csiCalcoloTabMil(csiComponent component)
            : base(component, 0)
        {

        }
        /// <summary>
        /// Runs init on construction, so building the object reloads the shared lists.
        /// </summary>
        public csiCalcoloTabMil(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiCalcoloTabMil(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            init();
        }
        #endregion

        #region metodi obbligatori ########################################

        /// <summary>
        /// impostazione dei valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// inizializzazione dell'oggetto
        /// </summary>
        public override void init()
        {


            // The names list is rebuilt only when the component returns a table; each Nominativo
            // cell is cast straight to string, so a DBNull cell throws InvalidCastException.
            DataTable dt = component.getDataTable((int)csiTypes.CSI_ANAGRAFICA);
            if (dt != null)
            {
                _ListofAnagrafica = new string[dt.Rows.Count];
                for (int i = 1; i <= dt.Rows.Count; i++)
                    _ListofAnagrafica[i - 1] = (string)dt.Rows[i - 1]["Nominativo"];
            }

            // Component defaults are applied before the coefficient lists are reloaded; the lists
            // reflect the coefficient rows present at this moment, so rows added later appear only
            // after another load.
            component.setDefault(this);
            LoadCoefficientiMillesimi();
        }

        public override string objectName()
        {
            return "CalcoloTabMil";
        }
     

        /// <summary>
        /// ritorna il tipo di csiObject
        /// </summary>
        public override int csiType()
        {
            // The type id the print methods use to fetch instance 1 of this object.
            return GEO.tabCalcoloMillesimi;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// azione di ricerca di una variabile
        /// </summary>
        /// <param name="sender">pulsante che ha generato l'evento</param>
        /// <param name="varname">nome della variabile</param>
        /// <param name="value">valore della variabile</param>
        public override string find(object sender, String varname, string value)
        {
            // Only Tecnico has a search: the anagrafica list editor opens and the chosen entry's
            // Nominativo is returned, or an empty string when nothing is chosen; any other
            // variable keeps the value passed in.
            if (varname.Equals("Tecnico"))
            {
                csiAnagrafica p = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", tabAnagrafica, "", true);
                if (!object.Equals(p, null))
                    return p.Nominativo;
                else return "";
            }

            return value;
        }

        /// <summary>
        /// ritorna l'id dell'immagine da associare all'oggetto
        /// </summary>
        public override int getIcon(int mode)
        {
            return DEF.ICO32_MILLESIMI;
        }


        /// <summary>
        /// Adds five commands after the base ones, keyed by title, so a title already in the
        /// dictionary makes Add throw. The table commands share cmd 1 and differ by ot_type, while
        /// Check and Calcola take the count plus one: with no base commands, Definizione tabelle
        /// gets 1, Check 2 and Calcola 3.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            csiActionCommand cmd = null;

            // Points at the table definitions through ot_type; the unit and room result commands
            // below do the same for the tables calculate rewrites.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = GEO.tabDefMillesimi;
            cmd.title = "Definizione tabelle";
            cmd.icon = DEF.ICO32_MILLESIMI_DEFTAB;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            // Check and Calcola are sent to this object and shown only in the data edit view;
            // ExecuteAction tells them apart by title text.
            cmd.bSend2obj = true;
            cmd.title = "Check";
            cmd.icon = DEF.ICO32_CHECK;
            cmd.bDataEditView = true;
            cmd.bDataTreeView = false;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Calcola";
            cmd.icon = DEF.ICO32_CALCOLA;
            cmd.bDataEditView = true;
            cmd.bDataTreeView = false;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = GEO.tabMillesimiUnità;
            cmd.title = "Millesimi per unità";
            cmd.icon = DEF.ICO32_TAB_MIL_UI;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = GEO.tabMillesimiVano;
            cmd.title = "Millesimi per vano";
            cmd.icon = DEF.ICO32_TAB_MIL_VANO;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            return commands;
        }

        /// <summary>
        /// gestione dell'azione associata al pulsante premuto
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Base actions take precedence; anything the base handles never reaches the tests
            // below.
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;

            // The key is resolved against a freshly rebuilt command dictionary; matching uses
            // Contains, so any title containing "Check" is caught before the "Calcola" test is
            // reached.
            string actkey = component.getCommandKey(getCommands(), action);
            //**********************************************
            //* comando default
            //**********************************************
            if (action == GEO.defaultCommand)
            {
                
                // The default command is reported as handled without doing any work.
                return true;
            }
            //**********************************************
            //* check
            //**********************************************
            else if (actkey.Contains("Check"))
            {
                // check runs through ExecuteProcess on its own command object; an exception is
                // shown as an error message and the action still counts as handled.
                csiActionCommand cmdcheck = new csiActionCommand(component, sender);
                try
                {
                    cmdcheck.ExecuteProcess("Check", new executeProcessDelegate(check));
                }
                catch (Exception ex)
                {
                    cmdcheck.ShowError("Impossibile eseguire il check: " + ex.Message);
                }
                return true;
            }
            //****************************************************
            //* calcolo tabelle
            //****************************************************
            else if (actkey.Contains("Calcola"))
            {
                csiActionCommand command = new csiActionCommand(component, sender);
                try
                {
                    // calculate runs the same way under the "Calcolo tabelle" label, with
                    // exceptions shown rather than propagated.
                    command.ExecuteProcess("Calcolo tabelle", new executeProcessDelegate(calculate));
                }
                catch (Exception ex)
                {
                    command.ShowError("Impossibile calcolare le tabelle: " + ex.Message);
                }
                return true;
            }
            else return false;
        }



        #endregion
        /// <summary>
        /// Seeds the three coefficient tables with fixed description, type and value triples. Each
        /// call adds a row only when no row with the same Descrizione and Tipo exists, so values
        /// already edited are kept and repeated runs add nothing. The same text may exist under
        /// different types, as "autorimessa" under Luminosità and "Autorimessa" under
        /// Utilizzazione. Since the first row valued 1 becomes a type's default, Piano has two
        /// candidates, piano basso and piano intermedio, and the table order decides.
        /// </summary>
        public void CheckCoefficientiMillesimi()
        {
            //CALCOLO MEILLESIMI UNITA'//
            checkCoefficienteUnitàMillesimi("buona", "Funzionalità", 1.03);
            // "normale" is the only Funzionalità valued 1, so it becomes the default unit
            // functionality once loaded.
            checkCoefficienteUnitàMillesimi("normale", "Funzionalità", 1);
            checkCoefficienteUnitàMillesimi("ottima", "Funzionalità", 1.05);
            checkCoefficienteUnitàMillesimi("pessima", "Funzionalità", 0.90);
            checkCoefficienteUnitàMillesimi("scadente", "Funzionalità", 0.95);

            checkCoefficienteUnitàMillesimi("piano interrato", "Piano", 0.95);
            checkCoefficienteUnitàMillesimi("piano terra", "Piano", 0.98);
            checkCoefficienteUnitàMillesimi("piano basso", "Piano", 1);
            checkCoefficienteUnitàMillesimi("piano intermedio", "Piano", 1);
            checkCoefficienteUnitàMillesimi("piano alto", "Piano", 1.05);
            checkCoefficienteUnitàMillesimi("piano attico", "Piano", 1.1);

            // "abitazioni residenziali" is the only Destinazione valued 1 and so becomes the
            // default destination.
            checkCoefficienteUnitàMillesimi("abitazioni residenziali", "Destinazione", 1);
            checkCoefficienteUnitàMillesimi("autorimesse comuni", "Destinazione", 0.30);
            checkCoefficienteUnitàMillesimi("magazzini", "Destinazione", 0.80);
            checkCoefficienteUnitàMillesimi("negozi", "Destinazione", 1.5);
            checkCoefficienteUnitàMillesimi("laboratori", "Destinazione", 0.90);
            checkCoefficienteUnitàMillesimi("uffici", "Destinazione", 1.2);
            checkCoefficienteUnitàMillesimi("autorimessa", "Destinazione", 0.6);
            checkCoefficienteUnitàMillesimi("giardino", "Destinazione", 0.6);
            checkCoefficienteUnitàMillesimi("spazio comune", "Destinazione", 0.6);
            //CALCOLO MEILLESIMI VANO//
            checkCoefficienteVanoMillesimi("N", "Orientamento", 0.95);
            checkCoefficienteVanoMillesimi("NW", "Orientamento", 0.96);
            checkCoefficienteVanoMillesimi("NE", "Orientamento", 0.96);
            // "S" is the only Orientamento valued 1, so it becomes the default orientation of
            // rooms.
            checkCoefficienteVanoMillesimi("S", "Orientamento", 1);
            checkCoefficienteVanoMillesimi("SW", "Orientamento", 0.99);
            checkCoefficienteVanoMillesimi("SE", "Orientamento", 0.99);
            checkCoefficienteVanoMillesimi("E", "Orientamento", 0.99);
            checkCoefficienteVanoMillesimi("W", "Orientamento", 0.99);

            checkCoefficienteVanoMillesimi("Camera", "Utilizzazione", 1);
            checkCoefficienteVanoMillesimi("Cucina", "Utilizzazione", 1);
            checkCoefficienteVanoMillesimi("Bagno", "Utilizzazione", 1);
            checkCoefficienteVanoMillesimi("Balcone", "Utilizzazione", 0.6);
            checkCoefficienteVanoMillesimi("Loggia", "Utilizzazione", 0.6);
            checkCoefficienteVanoMillesimi("Cantina", "Utilizzazione", 0.5);
            checkCoefficienteVanoMillesimi("Corridoio", "Utilizzazione", 0.7);
            checkCoefficienteVanoMillesimi("Soggiorno", "Utilizzazione", 1);
            checkCoefficienteVanoMillesimi("Pranzo", "Utilizzazione", 1);
            checkCoefficienteVanoMillesimi("WC", "Utilizzazione", 1);
            checkCoefficienteVanoMillesimi("Ripostiglio", "Utilizzazione", 0.6);
            checkCoefficienteVanoMillesimi("Disimpegno", "Utilizzazione", 0.6);
            checkCoefficienteVanoMillesimi("Vano scala", "Utilizzazione", 0.6);
            checkCoefficienteVanoMillesimi("Autorimessa", "Utilizzazione", 0.6);
            checkCoefficienteVanoMillesimi("Ingresso", "Utilizzazione", 0.8);
            checkCoefficienteVanoMillesimi("Portico", "Utilizzazione", 1);

            // Both "vano con luce diretta" and "spazio esterno" are valued 1, so the default
            // luminosity again depends on row order.
            checkCoefficienteVanoMillesimi("vano con luce diretta", "Luminosità", 1);
            checkCoefficienteVanoMillesimi("vano senza finestre", "Luminosità", 0.7);
            checkCoefficienteVanoMillesimi("vano interno", "Luminosità", 0.7);
            checkCoefficienteVanoMillesimi("autorimessa", "Luminosità", 0.8);
            checkCoefficienteVanoMillesimi("spazio esterno", "Luminosità", 1);

            checkCoefficienteVanoMillesimi("molto panoramica", "Prospetto", 1.2);
            checkCoefficienteVanoMillesimi("panoramica", "Prospetto", 1.1);
            checkCoefficienteVanoMillesimi("su strade normali", "Prospetto", 1);
            checkCoefficienteVanoMillesimi("su strade strette", "Prospetto", 0.99);
            checkCoefficienteVanoMillesimi("senza vedute o luci", "Prospetto", 0.75);

            checkCoefficienteVanoMillesimi("inferiore a 200 cm", "Altezza", 0.7);
            checkCoefficienteVanoMillesimi("da 200 a 270 cm", "Altezza", 0.8);
            checkCoefficienteVanoMillesimi("da 270 a 300 cm", "Altezza", 1);
            checkCoefficienteVanoMillesimi("oltre 300 cm", "Altezza", 1.05);

            // No area coefficient is valued 1, and several are 0, which gives those areas a global
            // coefficient of 0 in calcCoeffAreaEsterna.
            checkCoefficienteAreaEsternaMillesimi("Area verde", "Utilizzazione", 0.1);
            checkCoefficienteAreaEsternaMillesimi("Cortile", "Utilizzazione", 0);
            checkCoefficienteAreaEsternaMillesimi("Parcheggio", "Utilizzazione", 0);
            checkCoefficienteAreaEsternaMillesimi("Strada", "Utilizzazione", 0);
            checkCoefficienteAreaEsternaMillesimi("Porticato", "Utilizzazione", 0.1);
            checkCoefficienteAreaEsternaMillesimi("Marciapiedi", "Utilizzazione", 0);
        }
        /// <summary>
        /// Shares this object's current lists with the class of the given object and fills only
        /// fields still "(non assegnato)" with the defaults found by LoadCoefficientiMillesimi; a
        /// null object does nothing. The class is chosen by csiType and the object is then cast to
        /// it. For an external area only the list is shared and no field is filled.
        /// </summary>
        public void setDefaultMillesimi(csiObject csiObj)
        {

            if (!Object.Equals(csiObj, null))
                if (csiObj.csiType() == GEO.vano)
                {
                    csiVano._ListofOrientamento = _ListofOrientamentoVano;
                    csiVano._ListofProspetto = _ListofProspettoVano;
                    csiVano._ListofAltezzaInterna = _ListofAltezzaInternaVano;
                    csiVano._ListofLuminosita = _ListofLuminositaVano;
                    csiVano._ListofUtilizzazione = _ListofUtilizzazioneVano;
                    csiVano vano = (csiVano)csiObj;
                    // When a default is itself "(non assegnato)" the field stays unassigned.
                    if (vano.Orientamento.Equals("(non assegnato)")) vano.Orientamento = _orientamentoVano;
                    if (vano.Prospetto.Equals("(non assegnato)")) vano.Prospetto = _prospettoVano;
                    if (vano.AltezzaInterna.Equals("(non assegnato)")) vano.AltezzaInterna = _altezzaVano;
                    if (vano.Luminosità.Equals("(non assegnato)")) vano.Luminosità = _luminositaVano;
                    if (vano.Utilizzazione.Equals("(non assegnato)")) vano.Utilizzazione = _utilizzazioneVano;


                }
                else if (csiObj.csiType() == GEO.unitaImmobiliare)
                {
                    csiUnitaImmobiliare._ListofDestinazione = _ListofDestinazioneUI;
                    csiUnitaImmobiliare._ListofPosizionePiano = _ListofPosizionePianoUI;
                    csiUnitaImmobiliare._ListofFunzionalita = _ListofFunzionalitaUI;

                    csiUnitaImmobiliare unita = (csiUnitaImmobiliare)csiObj;
                    if (unita.Destinazione.Equals("(non assegnato)")) unita.Destinazione = _destinazioneUI;
                    if (unita.PosizionePiano.Equals("(non assegnato)")) unita.PosizionePiano = _posizionePianoUI;
                    if (unita.Funzionalità.Equals("(non assegnato)")) unita.Funzionalità = _funzionalitaUI;
                }
            if (!Object.Equals(csiObj, null) && csiObj.csiType() == GEO.areaEsterna)
            {
                csiAreaEsterna._ListofUtilizzazione = _ListofUtilizzazioneAreaEsterna;

                csiAreaEsterna area = (csiAreaEsterna)csiObj;
            }
        }

        /// <summary>
        /// Rebuilds every description list in two passes per table: a filtered count per Tipo sizes
        /// each array as count plus one for the placeholder, then one walk over all rows writes
        /// each description into the next free slot of its type. Four Orientamento rows, for
        /// example, give an array of five with "(non assegnato)" in slot 0. Rows of any other Tipo
        /// are ignored. The sizes rely on the filtered count agreeing with Tipo.Equals in the walk.
        /// </summary>
        public void LoadCoefficientiMillesimi()
        {
            #region MILLESIMO PER UNITA
            int k = component.getDataCount(tabCoeffUnitaMillesimi, "Tipo", "Funzionalità");
            int w = component.getDataCount(tabCoeffUnitaMillesimi, "Tipo", "Destinazione");
            int x = component.getDataCount(tabCoeffUnitaMillesimi, "Tipo", "Piano");

            _ListofFunzionalitaUI = new string[k + 1];
            _ListofFunzionalitaUI[0] = "(non assegnato)";

            _ListofDestinazioneUI = new string[w + 1];
            _ListofDestinazioneUI[0] = "(non assegnato)";

            _ListofPosizionePianoUI = new string[x + 1];
            _ListofPosizionePianoUI[0] = "(non assegnato)";

            // Each type keeps its own slot counter, starting at 1 because slot 0 holds the
            // placeholder. A default is taken only while the field is still the placeholder, so a
            // later reload keeps the default already chosen even if coefficient values change.
            for (int i = 1, j = 1, y = 1, z = 1; i <= component.getDataCount(tabCoeffUnitaMillesimi); i++)
            {
                csiCoefficienteUnitaTabMil coeffUnita = (csiCoefficienteUnitaTabMil)component.getObject(tabCoeffUnitaMillesimi, i);
                if (coeffUnita.Tipo.Equals("Funzionalità"))
                {
                    _ListofFunzionalitaUI[j] = coeffUnita.Descrizione;
                    j++;
                    if (_funzionalitaUI.Equals("(non assegnato)") && coeffUnita.Valore == 1)
                        _funzionalitaUI = coeffUnita.Descrizione;
                }
                else if (coeffUnita.Tipo.Equals("Destinazione"))
                {
                    _ListofDestinazioneUI[y] = coeffUnita.Descrizione;
                    y++;
                    if (_destinazioneUI.Equals("(non assegnato)") && coeffUnita.Valore == 1)
                        _destinazioneUI = coeffUnita.Descrizione;
                }
                else if (coeffUnita.Tipo.Equals("Piano"))
                {
                    _ListofPosizionePianoUI[z] = coeffUnita.Descrizione;
                    z++;
                    if (_posizionePianoUI.Equals("(non assegnato)") && coeffUnita.Valore == 1)
                        _posizionePianoUI = coeffUnita.Descrizione;
                }
            }

            // Publishes the rebuilt arrays to csiUnitaImmobiliare, so units read the same lists.
            csiUnitaImmobiliare._ListofDestinazione = _ListofDestinazioneUI;
            csiUnitaImmobiliare._ListofFunzionalita = _ListofFunzionalitaUI;
            csiUnitaImmobiliare._ListofPosizionePiano = _ListofPosizionePianoUI;
            #endregion
            #region MILLESIMO VANI
            // Same sizing for the five room types; rows of Tipo "Altezza" fill the internal height
            // list.
            int d = component.getDataCount(tabCoeffVanoMillesimi, "Tipo", "Orientamento");
            int e = component.getDataCount(tabCoeffVanoMillesimi, "Tipo", "Prospetto");
            int f = component.getDataCount(tabCoeffVanoMillesimi, "Tipo", "Altezza");
            int g = component.getDataCount(tabCoeffVanoMillesimi, "Tipo", "Luminosità");
            int h = component.getDataCount(tabCoeffVanoMillesimi, "Tipo", "Utilizzazione");


            _ListofOrientamentoVano = new string[d + 1];
            _ListofOrientamentoVano[0] = "(non assegnato)";

            _ListofProspettoVano = new string[e + 1];
            _ListofProspettoVano[0] = "(non assegnato)";

            _ListofAltezzaInternaVano = new string[f + 1];
            _ListofAltezzaInternaVano[0] = "(non assegnato)";

            _ListofLuminositaVano = new string[g + 1];
            _ListofLuminositaVano[0] = "(non assegnato)";

            _ListofUtilizzazioneVano = new string[h + 1];
            _ListofUtilizzazioneVano[0] = "(non assegnato)";

            // Five separate counters, one per room type, each starting after the placeholder slot.
            for (int i = 1, a = 1, b = 1, c = 1, d1 = 1, e1 = 1; i <= component.getDataCount(tabCoeffVanoMillesimi); i++)
            {
                csiCoefficienteVanoTabMil coeffVano = (csiCoefficienteVanoTabMil)component.getObject(tabCoeffVanoMillesimi, i);
                if (coeffVano.Tipo.Equals("Orientamento"))
                {
                    _ListofOrientamentoVano[a] = coeffVano.Descrizione;
                    a++;
                    if (_orientamentoVano.Equals("(non assegnato)") && coeffVano.Valore == 1)
                        _orientamentoVano = coeffVano.Descrizione;
                }
                else if (coeffVano.Tipo.Equals("Prospetto"))
                {
                    _ListofProspettoVano[b] = coeffVano.Descrizione;
                    b++;
                    if (_prospettoVano.Equals("(non assegnato)") && coeffVano.Valore == 1)
                        _prospettoVano = coeffVano.Descrizione;
                }
                else if (coeffVano.Tipo.Equals("Altezza"))
                {
                    _ListofAltezzaInternaVano[c] = coeffVano.Descrizione;
                    c++;
                    if (_altezzaVano.Equals("(non assegnato)") && coeffVano.Valore == 1)
                        _altezzaVano = coeffVano.Descrizione;
                }
                else if (coeffVano.Tipo.Equals("Luminosità"))
                {
                    _ListofLuminositaVano[d1] = coeffVano.Descrizione;
                    d1++;
                    if (_luminositaVano.Equals("(non assegnato)") && coeffVano.Valore == 1)
                        _luminositaVano = coeffVano.Descrizione;
                }
                else if (coeffVano.Tipo.Equals("Utilizzazione"))
                {
                    _ListofUtilizzazioneVano[e1] = coeffVano.Descrizione;
                    e1++;
                    if (_utilizzazioneVano.Equals("(non assegnato)") && coeffVano.Valore == 1)
                        _utilizzazioneVano = coeffVano.Descrizione;
                }
            }

            // Publishes the rebuilt room lists to csiVano.
            csiVano._ListofAltezzaInterna = _ListofAltezzaInternaVano;
            csiVano._ListofLuminosita = _ListofLuminositaVano;
            csiVano._ListofOrientamento = _ListofOrientamentoVano;
            csiVano._ListofUtilizzazione = _ListofUtilizzazioneVano;
            csiVano._ListofProspetto = _ListofProspettoVano;
            #endregion
            #region MILLESIMI AREA ESTERNA
            // Only Tipo "Utilizzazione" is read for areas; this list is handed to csiAreaEsterna
            // in setDefaultMillesimi, not here.
            int l = component.getDataCount(tabCoeffAreaEsternaMillesimi, "Tipo", "Utilizzazione");
            _ListofUtilizzazioneAreaEsterna = new string[l + 1];
            _ListofUtilizzazioneAreaEsterna[0] = "(non assegnato)";

            for (int i = 1, w1 = 1; i <= component.getDataCount(tabCoeffAreaEsternaMillesimi); i++)
            {
                csiCoefficienteAreaEsternaTabMil coeffAreaEsterna = (csiCoefficienteAreaEsternaTabMil)component.getObject(tabCoeffAreaEsternaMillesimi, i);
                if (coeffAreaEsterna.Tipo.Equals("Utilizzazione"))
                {
                    _ListofUtilizzazioneAreaEsterna[w1] = coeffAreaEsterna.Descrizione;
                    w1++;
                    if (_utilizzazioneAreaEsterna.Equals("(non assegnato)") && coeffAreaEsterna.Valore == 1)
                        _utilizzazioneAreaEsterna = coeffAreaEsterna.Descrizione;
                }
            }

            #endregion
        }
        /// <summary>
        /// Looks up by Descrizione and Tipo; when absent, a new row is created, defaults are
        /// applied and only then are the three fields set, so setDefault cannot overwrite them,
        /// before the object is added. When a row exists, value is ignored and the stored Valore
        /// stays.
        /// </summary>
        public void checkCoefficienteUnitàMillesimi(string Descrizione, string Tipo, double value)
        {

            csiCoefficienteUnitaTabMil coeff = (csiCoefficienteUnitaTabMil)component.getObject(tabCoeffUnitaMillesimi, "Descrizione", Descrizione, "Tipo", Tipo);

            if (Object.Equals(coeff, null))
            {
                coeff = new csiCoefficienteUnitaTabMil(component);
                if (coeff != null)
                {
                    coeff.createDataRow();
                    coeff.setDefault();
                    coeff.Descrizione = Descrizione;
                    coeff.Tipo = Tipo;
                    coeff.Valore = value;
                    component.addNewObject(coeff);

                }
            }
        }
        /// <summary>
        /// Same lookup-or-create rule for the room coefficient table.
        /// </summary>
        public void checkCoefficienteVanoMillesimi(string Descrizione, string Tipo, double value)
        {

            csiCoefficienteVanoTabMil coeff = (csiCoefficienteVanoTabMil)component.getObject(tabCoeffVanoMillesimi, "Descrizione", Descrizione, "Tipo", Tipo);
            if (Object.Equals(coeff, null))
            {
                coeff = new csiCoefficienteVanoTabMil(component);
                coeff.createDataRow();
                coeff.setDefault();
                coeff.Descrizione = Descrizione;
                coeff.Tipo = Tipo;
                coeff.Valore = value;

                component.addNewObject(coeff);
            }
        }
        /// <summary>
        /// Same lookup-or-create rule for the external-area coefficient table.
        /// </summary>
        public void checkCoefficienteAreaEsternaMillesimi(string Descrizione, string Tipo, double value)
        {
            csiCoefficienteAreaEsternaTabMil coeff = (csiCoefficienteAreaEsternaTabMil)component.getObject(tabCoeffAreaEsternaMillesimi, "Descrizione", Descrizione, "Tipo", Tipo);
            

            if (Object.Equals(coeff, null))
            {
                coeff = new csiCoefficienteAreaEsternaTabMil(component);
                coeff.createDataRow();
                coeff.setDefault();
                coeff.Descrizione = Descrizione;
                coeff.Tipo = Tipo;
                coeff.Valore = value;

                component.addNewObject(coeff);
            }
        }



        /// <summary>
        /// Returns the Valore of the row matching the type and description, or 0 when none matches,
        /// for instance for an unassigned "(non assegnato)" field or a description removed from the
        /// table.
        /// </summary>
        public double getCoeffAreaEsterna(string tipo, string descrizione)
        {
            csiDataRow row = null;
            row = component.getCsiDataRow(tabCoeffAreaEsternaMillesimi, "Tipo",tipo, "Descrizione", descrizione);
            if (!Object.Equals(row, null))
                return row.getD("Valore");
            else
                return 0;
            
        }
        /// <summary>
        /// Same lookup on the room table; a 0 here zeroes the room's product in calcCoeffVano.
        /// </summary>
        public double getCoeffVano(string tipo, string descrizione)
        {
            csiDataRow row = null;
            row = component.getCsiDataRow(tabCoeffVanoMillesimi, "Tipo", tipo, "Descrizione", descrizione);

            if (!Object.Equals(row, null))
                return row.getD("Valore");
            else
                return 0;
            
        }
        /// <summary>
        /// Same lookup on the unit table; a 0 here zeroes the unit's product in calcCoeffUnita.
        /// </summary>
        public double getCoeffUnità(string tipo, string descrizione)
        {
            csiDataRow row = null;
            row = component.getCsiDataRow(tabCoeffUnitaMillesimi, "Tipo", tipo, "Descrizione", descrizione);

            if (!Object.Equals(row, null))
                return row.getD("Valore");
            else
                return 0;
        }
        /// <summary>
        /// An area's global coefficient is its utilization coefficient alone; with the seeded
        /// values "Area verde" gives 0.1 and "Cortile" gives 0.
        /// </summary>
        public void calcCoeffAreaEsterna(csiAreaEsterna area) 
        {
            area.CoeffUtilizzazione = getCoeffAreaEsterna("Utilizzazione", area.Utilizzazione);
     
            area.CoeffGlobale = area.CoeffUtilizzazione;
        }
        /// <summary>
        /// The global coefficient is the product of the three coefficients. With the seeded values,
        /// "normale" (1), "negozi" (1.5) and "piano alto" (1.05) give 1 × 1.5 × 1.05 = 1.575; any
        /// unmatched description gives 0.
        /// </summary>
        public void calcCoeffUnita(csiUnitaImmobiliare unità)
        {
            unità.CoeffFunzionalità = getCoeffUnità("Funzionalità", unità.Funzionalità);
            unità.CoeffDestinazione = getCoeffUnità("Destinazione", unità.Destinazione);
            unità.CoeffPiano = getCoeffUnità("Piano", unità.PosizionePiano);

            unità.CoeffGlobale = unità.CoeffFunzionalità * unità.CoeffDestinazione  * unità.CoeffPiano;


        }


        /// <summary>
        /// Runs only when the room coefficient table has rows; otherwise the room keeps its stored
        /// coefficients. With seeded values S (1), da 270 a 300 cm (1), panoramica (1.1), vano con
        /// luce diretta (1) and Cantina (0.5) give 0.55.
        /// </summary>
        public void calcCoeffVano(csiVano vano)
        {
            if (component.getDataCount(tabCoeffVanoMillesimi) > 0)
            {
                vano.CoeffOrientamento = getCoeffVano("Orientamento", vano.Orientamento);
                vano.CoeffAltezzaInterna = getCoeffVano("Altezza", vano.AltezzaInterna);
                vano.CoeffProspetto = getCoeffVano("Prospetto", vano.Prospetto);
                vano.CoeffLuminosità = getCoeffVano("Luminosità", vano.Luminosità);
                vano.CoeffUtilizzazione = getCoeffVano("Utilizzazione", vano.Utilizzazione);
                vano.CoeffGlobale = vano.CoeffOrientamento * vano.CoeffAltezzaInterna * vano.CoeffProspetto * vano.CoeffLuminosità * vano.CoeffUtilizzazione;
            }
        }
        /// <summary>
        /// ritorna se è un condominio completo
        /// </summary>
        public bool isMultiModel()
        {
            // Compares the runtime type name exactly, so only a component whose class is named
            // csiMultiComponent counts as a full condominium.
            return component.GetType().Name.Equals("csiMultiComponent");
        }
        /// <summary>
        /// Check del modello
        /// </summary>
        public bool check()
        {
            // se è un condominio completo per ora non si fa il check
            if (isMultiModel()) return true;

            // Synchronization is turned off for the whole scan and turned back on before every
            // return below; any new early return must do the same, and an exception inside the
            // loops leaves it off.
            component.setSyncronize(false);
            int numUnit = component.getDataCount(unitaImmobiliare);
            // Missing units or rooms are the only failures; unassigned data below only adds
            // warnings and check still returns true.
            if (numUnit==0)
            {
                csiActionCommand.ShowMessage(component, this, "Non sono presenti unità immobiliari!");
                component.setSyncronize(true);
                return false;
            }

            int numVani = component.getDataCount(vano);
            if (numVani==0)
            {
                csiActionCommand.ShowMessage(component, this, "Non sono presenti vani!");
                component.setSyncronize(true);
                return false;
            }


            int i;
            //controllo vani
            for (i = 1; i <= numVani; i++)
            {
                csiVano _vano = (csiVano)component.getObject(vano, i);
                // Recomputing here writes the coefficients back into each room, so calculate,
                // which calls check first, reads fresh values.
                calcCoeffVano(_vano);

                if (_vano.Luminosità.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + _vano.Nome + " non è stata assegnata la luminosità", _vano.csiType(), _vano.ID);
                if (_vano.Orientamento.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + _vano.Nome + " non è stato assegnato l'orientamento", _vano.csiType(), _vano.ID);
                if (_vano.Prospetto.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + _vano.Nome + " non è stato assegnato il prospetto", _vano.csiType(), _vano.ID);
                if (_vano.AltezzaInterna.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + _vano.Nome + " non è stato assegnato l'altezza interna", _vano.csiType(), _vano.ID);
                if (_vano.Utilizzazione.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + _vano.Nome + " non è stata assegnata l'utilizzazione", _vano.csiType(), _vano.ID);
                if (_vano.getSuperficie() == 0)
                    component.addWarning("Il vano " + _vano.Nome + " ha una superficie nulla", _vano.csiType(), _vano.ID);
                // Rooms come first and progress is measured against rooms plus units: with 3 rooms
                // and 2 units the third room shows 60, the first unit 80 and the last unit 100.
                component.executeProcess = Convert.ToInt16(((Convert.ToDouble(i) / (numVani + numUnit)) * 100));
                component.executeProcessLabel = "Vano " + i.ToString() + "/" + numVani.ToString();
            }
            //controllo unità
            for (i = 1; i <= numUnit; i++)
            {
                csiUnitaImmobiliare _unità = (csiUnitaImmobiliare)component.getObject(unitaImmobiliare, i);
                // Unit coefficients are written back the same way before the unit's fields are
                // tested.
                calcCoeffUnita(_unità);
                if (_unità.Funzionalità.Equals("(non assegnato)"))
                    component.addWarning("All'unità " + _unità.Nome + " non è stata assegnata la funzionalità", _unità.csiType(), _unità.ID);
                if (_unità.PosizionePiano.Equals("(non assegnato)"))
                    component.addWarning("All'unità " + _unità.Nome + " non è stata assegnata la posizione del piano", _unità.csiType(), _unità.ID);
                if (_unità.Destinazione.Equals("(non assegnato)"))
                    component.addWarning("All'unità " + _unità.Nome + " non è stata assegnata la destinazione", _unità.csiType(), _unità.ID);
                // A unit is flagged when it has no rooms and its AreeEsterne array is null or
                // empty.
                if (_unità.getNumVani()==0 && (Object.Equals(_unità.AreeEsterne, null)|| _unità.AreeEsterne.Length == 0))
                    component.addWarning("L'unità " + _unità.Nome + " non ha alcun vano o pertinenza assegnati", _unità.csiType(), _unità.ID);
               
                component.executeProcess = Convert.ToInt16(((Convert.ToDouble(numVani + i) / (numVani + numUnit)) * 100));
                component.executeProcessLabel = "Unità " + i.ToString() + "/" + numUnit.ToString();
            }


            int numAreaEst = component.getDataCount(areaEsterna);

            component.setSyncronize(true);
            return true;
        }
        /// <summary>
        /// calcolo millesimi
        /// </summary>
        public bool calculate()
        {

            // Both values are passed as the last argument of addTabellaAscensore, for Scala and
            // Ascensore tables respectively, and are 0 at each call.
            csiUnitaImmobiliare _unità;
            double HjProprietà = 0;
            double HjAscensore = 0;
            // Names of the processed active definitions in order; a Combinazione resolves Tabella1
            // and Tabella2 to 1-based positions in this list.
            List<string> tabelle = new List<string>();
            // controllo preliminare del modello
            if (!check())
            {
                // Any check failure stops the run here; warnings alone do not, and in a
                // multi-component model check passes without scanning.
                csiActionCommand.ShowMessage(component, this, "Effettuare prima il check per verificare la correttezza del modello!");
                return false;
            }

        
            // si assicura che esistano gli oggetti

            int i;
            
            int numGruppi = component.getDataCount(gruppo);
            int numEdifici = component.getDataCount(edificio);
            int numUnit = component.getDataCount(unitaImmobiliare);
            int numVani = component.getDataCount(vano);
            int numAreaEst = component.getDataCount(areaEsterna);
            // A multi-component model needs only the general structure objects; a single model
            // needs at least one building and one room, units having been required by check.
            if (isMultiModel())
            {
                if (numGruppi==0)
                {
                    csiActionCommand.ShowMessage(component, this, "La struttura del condominio non è presente!");

                    return false;
                }
            } 
            else
            { 
            if (numEdifici==0)
            {
                csiActionCommand.ShowMessage(component, this, "Non è presente alcun edificio!");
                return false;
            }
            
            if (numVani == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Non sono presenti vani!");
                return false;
            }
            }


            // The log file goes to the component's temp path, named after the active file with a
            // "_mill.dat" suffix; it is stopped after a failed calc and stopped and saved on
            // success.
            Log.init(component.getTempPath() + component.getActiveFileName(2) + "_mill.dat", true);

            
            Log.start();

            // inizializza i millesimi
            
            TabMil ms = new TabMil();
            // inizializza le tabelle definite dall'utente
            component.executeProcess = 0;
            // Progress restarts at 0 for the calculation; later steps report 5, 30, 10, 90, 95 and
            // 100.
            component.executeProcessLabel = "Aggiunta tabelle";
            // così prendo tutti quelli attivi
            csiObject[] ditably = component.getObjects(tabDefMillesimi, "Attiva", "true"); 
            // Only definitions whose Attiva matches "true" are used; a null result means no tables
            // and ends the run with a message.
            if (!Object.Equals(ditably,null))
            {
                csiTabellaTabMil _tab;
                for (int k=1;k<=ditably.Length;k++)
                    {
                    // Null entries are skipped before being named, so they take no position; every
                    // other definition takes a position whatever its Tipo, including a Tipo that
                    // matches no branch.
                    if (ditably[k - 1] == null)
                        continue;
                    _tab = (csiTabellaTabMil)ditably[k - 1];
                    tabelle.Add(_tab.Nome);
                    // Scala and Ascensore both become ascensore tables in the calculator,
                    // differing only in the last argument.
                    if (_tab.Tipo.Equals("Proprietà"))
                    {
                        ms.addTabellaProprietà(_tab.Nome, _tab.CoeffUnità  , _tab.CoeffVano );
                        Log.add("Tabella proprietà: " + _tab.Nome);
                    }
                    else if (_tab.Tipo.Equals("Riscaldamento"))
                    {
                        ms.addTabellaRiscaldamento(_tab.Nome,_tab.PercSupRadiante,_tab.PercVolume);
                        Log.add("Tabella riscaldamento: " + _tab.Nome);
                    }
                    else if (_tab.Tipo.Equals("Scala"))
                    {
                        ms.addTabellaAscensore(_tab.Nome, _tab.CoeffUnità, _tab.CoeffVano, _tab.PercTabellaProprietà, _tab.PercAltezzaSuolo , _tab.PianoEscluso, HjProprietà);
                        Log.add("Tabella scala: " + _tab.Nome);
                    }
                    else if (_tab.Tipo.Equals("Ascensore"))
                    {
                        ms.addTabellaAscensore(_tab.Nome, _tab.CoeffUnità, _tab.CoeffVano, _tab.PercTabellaProprietà, _tab.PercAltezzaSuolo, _tab.PianoEscluso, HjAscensore);
                        Log.add("Tabella ascensore: " + _tab.Nome);
                    }
                    else if (_tab.Tipo.Equals("Combinazione"))
                    {
                        // Positions are looked up after this table's own name is added, so only
                        // this table or earlier ones can be found; a missing name gives IndexOf
                        // -1, which becomes 0. For active tables A and B followed by a combination
                        // C of A and B, the indices passed are 1 and 2.
                        ms.addTabellaCombinata(_tab.Nome, tabelle.IndexOf(_tab.Tabella1) + 1, _tab.PercTabella1, tabelle.IndexOf(_tab.Tabella2) + 1, _tab.PercTabella2);
                        Log.add("Tabella combinazione: " + _tab.Nome);
                    }

                }
            }
            else
            {
                csiActionCommand.ShowMessage(component, this, "Non è presente alcuna tabella");
                return false;
            }
            ditably = null;
       
            component.executeProcess = 5;
            component.executeProcessLabel = "Aggiunta unità";
            // memorizza le unità
            ditably = component.getObjects(unitaImmobiliare);
            // A null unit list skips the unit step entirely.
            if (!Object.Equals(ditably, null))
            for (i = 1; i <= ditably.Length; i++)
                {
                _unità = (csiUnitaImmobiliare)ditably[i - 1];
                // Each unit is recalculated before its coefficient, tables, quota_pc and Piano are
                // read.
                _unità.recalc("");
                // The id returned by addUnità is the calculator's key for this unit and links its
                // external areas below.
                int id = ms.addUnità(_unità.Nome, _unità.CoeffGlobale, _unità.Tabelle
                    , _unità.quota_pc
                    , _unità.Piano
                    );
                Log.add("Unità: "+ _unità.Nome +" coeff=" + _unità.CoeffGlobale.ToString() + " tabelle=" + _unità.Tabelle);
                
                if (!Object.Equals(_unità.AreeEsterne, null))
                {
                    for (int k = 1; k <= _unità.AreeEsterne.Length; k++)
                    {
                        string areaEsterna = _unità.AreeEsterne[k - 1];
                        // Only entries prefixed "AreaEsterna." are used, and Substring(12) removes
                        // exactly that 12-character prefix: "AreaEsterna.Giardino1" becomes
                        // "Giardino1". Null or unprefixed entries, and names with no area row, are
                        // skipped.
                        if (!Object.Equals(areaEsterna, null) && areaEsterna.StartsWith("AreaEsterna."))
                            areaEsterna = areaEsterna.Substring(12);
                        else continue;
                       
                        csiDataRow row = component.getCsiDataRow(tabAreaEsterna, "AreaEsterna", "Nome", areaEsterna);
                        if (Object.Equals(row, null)) continue;
                        string Utilizzazione = row.get("Utilizzazione");
                        

                        double SupArea = 0;
                        
                        double CoeffGlobale = 1;
     
                        // The area's coefficient and surface are read from its stored row, not
                        // recomputed here.
                        SupArea = row.getD("SupArea");
                        CoeffGlobale = row.getD("CoeffGlobale");
                        string Tabelle = row.get("Tabelle");
                        ms.addAreaEsterna(areaEsterna, Utilizzazione, _unità.Nome, id, CoeffGlobale,SupArea,Tabelle);
                    }

                }

                }
            ditably = null;

            // memorizza i vani
            component.executeProcess = 30;
            component.executeProcessLabel = "Aggiunta vani";
            for (i = 1; i <= numVani; i++)
            {
                component.executeProcessLabel = "Aggiunta vano(" + i.ToString() + ")";
                csiVano _vano = (csiVano)component.getObject(vano, i,true);
                // Each room is recalculated and then read back from its data row by the same
                // index.
                _vano.recalc("");
                csiDataRow row = component.getCsiDataRow(vano, i, "Vano");

                // Unita and Piano are names, resolved to rows below.
                string name = row.get("Nome");
                string tipo = row.get("Tipo");
                string unitaname = row.get("Unita");
                string piano = row.get("Piano");

                // A room whose Unita names no unit, or whose Piano has no matching Piano row, gets
                // a warning and is left out of the calculation.
                csiDataRow unit = component.getCsiDataRow(unitaImmobiliare,"UnitaImmobiliare","Nome", unitaname);
                if (Object.Equals(unit, null))
                {
                    component.addWarning("Il vano: " + name + " non appartiene ad una unità immobiliare", vano, row.getI("ID"));
                    continue;
                }
                csiDataRow pianoO = component.getCsiDataRow(400, "Piano", "Nome", piano);
                if (Object.Equals(pianoO, null))
                {
                    component.addWarning("Il vano: " + name + " non appartiene ad un piano", vano, row.getI("ID"));
                    continue;
                }
                double quota_pc = pianoO.getD("quota_pc");
                string uname = unit.get("Nome");
                int id = unit.getI("ID");
            
                double supVano = 0 ;
                double volume = 0 ;
                double supRad = 0 ;
                double CoeffGlobale = 1 ;
                // Surface, volume, radiant surface and coefficient come from the row as left by
                // recalc.
                supVano = row.getD("SupVano");
                volume = row.getD("VolumeVano");
                supRad = row.getD("SupRadiante");
                CoeffGlobale = row.getD("CoeffGlobale");

                string tabelleVano = row.get("Tabelle");
                // The id passed to addVano is the calculator's own unit id found by name, the one
                // addUnità returned, not the unit row's ID.
                id = ms.findUnità(uname);
                ms.addVano(name, tipo, uname, id, CoeffGlobale, supVano, volume, supRad,tabelleVano,piano);
                Log.add("Vano: "+name +" unità="+ uname + " tabelle="+ tabelleVano);
                
               
            }
            component.executeProcessLabel = "Aggiunta aree esterne";
            component.executeProcess = 9;
            // effettua i calcoli
            component.executeProcess = 10;
            component.executeProcessLabel = "Calcolo tabelle";
            Log.add("#CALCOLO MILLESIMI");
            try
            {
                // If calc throws, the error is recorded, the log stopped and false returned; the
                // result tables are cleared only after a successful calc, so the previous results
                // survive a failure.
                ms.calc();
            }catch (Exception e)
            {
                component.addError("Impossibile calcolare: " + e.Message);
                Log.stop();
                return false;
            }
            component.executeProcess = 90;
            component.executeProcessLabel = "Millesimi vani";
            // Each run replaces all room result rows with one row per room the calculator
            // returned.
            component.clearData(tabMillesimiVano);

            //visualizza i risultati

            // visualizza su tabella millesimi vano
            Log.add("#TABELLA MILLESIMI VANI");
            for (i = 1; i <= ms.vaniM.Count; i++)
            {


                // Same creation order as the coefficient rows: data row, defaults, fields, then
                // registration with the component.
                csiVanoTabMil _vano = new csiVanoTabMil(component);
                _vano.createDataRow();
                _vano.setDefault();
                _vano.Nome = ms.vaniM[i - 1].name;
                _vano.Tipo = ms.vaniM[i - 1].tipo;
                _vano.Unita = ms.vaniM[i - 1].uname;
                 _vano.SupVirtuale = ms.vaniM[i - 1].getSupVirtuale();
                _vano.SupRadiante = ms.vaniM[i - 1].supRad;
                _vano.Volume = ms.vaniM[i - 1].volume;
                _vano.Millesimi = ms.vaniM[i - 1].millesimi;
                _vano.Tabella = ms.vaniM[i - 1].tab;
                component.addNewObject(_vano);
            }

            // visualizza su tabella millesimi unità
            component.executeProcess = 95;
            component.executeProcessLabel = "Millesimi unità";
            // Unit result rows are replaced the same way, one per calculator unit.
            component.clearData(tabMillesimiUnità);
            Log.add("#TABELLA MILLESIMI UNITA'");
            for (i = 1; i <= ms.unitaM.Count; i++)
            {
                csiUnitaTabMil _unitàTab = new csiUnitaTabMil(component);
                _unitàTab.createDataRow();
                _unitàTab.setDefault();
                _unitàTab.Nome = ms.unitaM[i - 1].name;
                _unitàTab.SupVirtuale = ms.unitaM[i - 1].SupVirtuale;
                _unitàTab.SupRadiante = ms.unitaM[i - 1].SupRadiante;
                _unitàTab.Volume = ms.unitaM[i - 1].Volume;
                _unitàTab.quota_pc = ms.unitaM[i - 1].quota_pc;
                _unitàTab.Millesimi = ms.unitaM[i - 1].millesimi;
                _unitàTab.Tabella = ms.unitaM[i - 1].tab;

                component.addNewObject(_unitàTab);
            }

            component.executeProcess = 100;
            // The log is stopped before it is saved.
            Log.stop();
            Log.save();
            return true;
        }

        //governa i possibili dati comuni a CalcoloMilleSimi
        #region proprietà
        [Description("Estremi delibera assembleare"), Category("A) Generale")]
        public String Delibera
        {
            get
            {
                return getVarS("Delibera");
            }
            set
            {
                setVar("Delibera", value);
            }
        }
        /// <summary>
        /// The edsFindObjectEditor routes the search button to find, which fills Tecnico from the
        /// anagrafica list.
        /// </summary>
        [Description("Tecnico"), Category("B) Anagrafica"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public String Tecnico
        {
            get
            {
                return getVarS("Tecnico");

            }
            set
            {
                setVar("Tecnico", value);
            }
        }
        [Description("Ordine professionale del tecnico"), Category("B) Anagrafica")]
        public String OrdineProfessionale
        {
            get
            {
                // Looks up the anagrafica row whose Nominativo equals Tecnico, stores its
                // OrdineProfessionale on each read and returns it; with no match it returns an
                // empty string and leaves the stored value untouched.
                csiDataRow row = component.getCsiDataRow(tabAnagrafica, "Anagrafica", "Nominativo", Tecnico);
                if (!Object.Equals(row, null))
                {
                    string value = row.getS("OrdineProfessionale", 1);
                    setVar("OrdineProfessionale", value);
                    return value;
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Statistics are counted live from the component on each read and exposed as double.
        /// </summary>
        [Description("Numero di edifici presenti nel condominio"), Category("S) Statistiche"), DisplayName("Numero di edifici")]
        public double  NumEdifici
        {
            get
            {
                return component.getDataCount(tabEdifici);
            }
        }
        [Description("Numero di unità immobiliari"), Category("S) Statistiche"), DisplayName("Numero di unità")]
        public double NumUnita
        {
            get
            {
                return component.getDataCount(tabUnitaImmobiliari);
            }
        }
        [Description("Numero di vani"), Category("S) Statistiche"), DisplayName("Numero di vani")]
        public double NumVani
        {
            get
            {
                return component.getDataCount(tabVani);
            }
        }
        [Description("Numero di tabelle millesimali"), Category("S) Statistiche"), DisplayName("Numero di tabelle millesimali")]
        public double NumTabelle
        {
            get
            {
                return component.getDataCount(tabDefMillesimi);
            }
        }



        #endregion proprietà

        #region metodi comuni con Millesimiali

        /// <summary>
        /// stampa documentazione associata all'oggetto
        /// </summary>
        public override String printDocument(int index, String title, int mode)
        {
            // The template path joins the output path, the model extension without its first
            // character and "\object.Template.<index>.docx"; index 1 gives a path ending in
            // "\object.Template.1.docx".
            string outp = component.getOutputPath();
            string tmplt = outp + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";
            csiActionCommand cmd = new csiActionCommand(component, this);
            // Only index 1 prints, using printRelazioneCalcoloTabelle; 2, 3 and any other index do
            // nothing, and the method returns an empty string in every case.
            switch (index)
            {
                case 1:
                    // stampa doc1 -- Relazione di calcolo
                    cmd.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcoloTabelle), tmplt, mode); 
                    
                    break;
                case 2:
                    {
                        break;
                    }
                case 3:
                    {
                        break;
                    }
            }
            return "";
        }
        /// <summary>
        /// effettua la stampa della descrizione delle unità immobiliari
        /// </summary>
        /// <param name="template">path al template</param>
        /// <param name="mode">se 0  l'output va in view mode=pdf altrimenti in edit mode=doc</param>
        public string printDocumentDescrizioneUnitàImmobiliari(string template, int mode)
        {
            // Output uses the configured view format, pdf by default, and mode 1 switches to the
            // edit format, docx by default; any other mode keeps the view format. A template that
            // fails to open gives an empty string.
            csiPrintDocument csiPD = new csiPrintDocument(component, "UnitàImmobiliare", 1);
            csiPD.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));

            if (mode == 1)
                csiPD.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (!csiPD.open(template)) return "";
            // fine test file inesistente
            // apertura del documento .docx

            csiPD.open(template);
            // fine documento
            // gestione blocchi condizionali BIFIELD
            csiPD.testConditionalBlocks();
            // Passes run in a fixed order: conditional blocks, repeated blocks, tables, then text
            // conversion; setProcess reports progress between them and the output path is read
            // after close.
            csiPD.setProcess(20);
            // fine gestione blocchi cond
            // gestione blocchi foreach
            csiPD.expandBlocks();
            csiPD.setProcess(40);
            //fine gestione blocchi condizionali
            // espansione tabelle
            csiPD.expandTables(true);
            // fine espansione tabelle
            csiPD.setProcess(60);
            // prodotto
            csiPD.convertText();
            csiPD.setProcess(80);
            // fine prodotto
            csiPD.setProcess(100);
            // apertura in view mode
            csiPD.close();
            return csiPD.getOutput();
        }


            /// <summary>
            /// effettua la stampa delle tabelle messilimali
            /// </summary>
            /// <param name="template">path al template</param>
            /// <param name="mode">se 0  l'output va in view mode=pdf altrimenti in edit mode=doc</param>
            public string printDocumentTabelleMillesimali(string template, int mode)
        {
            // Same format and open rules, but this document skips the conditional and repeated
            // block passes and only expands tables and converts text.
            csiPrintDocument csiPD = new csiPrintDocument(component, "UnitàImmobiliare", 1);
            csiPD.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));

            if (mode == 1)
                csiPD.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (!csiPD.open(template)) return "";
            // fine test file inesistente
            // apertura del documento .docx
            csiPD.setProcess(20);
            csiPD.setProcess(40);
            //fine gestione blocchi condizionali
            // espansione tabelle
            csiPD.expandTables(true);
            // fine espansione tabelle
            csiPD.setProcess(60);
            // prodotto
            csiPD.convertText();
            csiPD.setProcess(80);
            // fine prodotto
            csiPD.setProcess(100);
            // apertura in view mode
            csiPD.close();
            return csiPD.getOutput();
        }

        /// <summary>
        /// Documento tipo 1 - relazione di calcolo
        /// </summary>
        public string printRelazioneCalcoloTabelle(string template, int mode)
        {
            //definizione oggetto Print Document
            csiCalcoloTabMil tabMil = (csiCalcoloTabMil)component.getObject(csiType(), 1);
            // The document is keyed by the name of instance 1 of this type; tables are expanded
            // with false, unlike the unit description print.
            csiPrintDocument csiPD = new csiPrintDocument(component, tabMil.objectName(), 1);
            csiPD.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));

            if (mode == 1)
                csiPD.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (!csiPD.open(template)) return "";
            // fine test file inesistente
            // apertura del documento .docx
           
            csiPD.open(template);
            // fine documento

            // gestione blocchi condizionali BIFIELD
            csiPD.testConditionalBlocks();
            csiPD.setProcess(30);
            // fine gestione blocchi cond
            // gestione blocchi foreach
            csiPD.expandBlocks();
            csiPD.setProcess(60);
            //fine gestione blocchi condizionali

            // espansione tabelle
            csiPD.expandTables(false);
            // fine espansione tabelle
            csiPD.setProcess(80);

            // prodotto
            csiPD.convertText();
            csiPD.setProcess(100);
            // fine prodotto

            // apertura in view mode
            csiPD.close();
            return csiPD.getOutput();
        }


        /// <summary>
        /// effettua la stampa della relazione di calcolo definizione tabelle millesimali
        /// </summary>
        /// <param name="template">path al template</param>
        /// <param name="mode">se 0  l'output va in view mode=pdf altrimenti in edit mode=doc</param>
        public string printDefinizioneTabelleMillesimi(string template, int mode)
        {
            //definizione oggetto Print Document
            csiCalcoloTabMil tabMil = (csiCalcoloTabMil)component.getObject(csiType(), 1);
            // Same sequence and progress steps as printRelazioneCalcoloTabelle, applied to the
            // template the caller supplies.
            csiPrintDocument csiPD = new csiPrintDocument(component, tabMil.objectName(), 1);
            csiPD.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));

            if (mode == 1)
                csiPD.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (!csiPD.open(template)) return "";
            // fine test file inesistente
            // apertura del documento .docx
            csiPD.open(template);
            // fine documento

            // gestione blocchi condizionali BIFIELD
            csiPD.testConditionalBlocks();
            csiPD.setProcess(30);
            // fine gestione blocchi cond
            // gestione blocchi foreach
            csiPD.expandBlocks();
            csiPD.setProcess(60);
            //fine gestione blocchi condizionali

            // espansione tabelle
            csiPD.expandTables(false);
            // fine espansione tabelle
            csiPD.setProcess(80);
            // prodotto
            csiPD.convertText();
            csiPD.setProcess(100);
            // fine prodotto
            // apertura in view mode
            csiPD.close();
            return csiPD.getOutput();
        }
        public string printDefinizioneCoefficienti(string template, int mode)
        {
            //definizione oggetto Print Document
            csiCalcoloTabMil tabMil = (csiCalcoloTabMil)component.getObject(csiType(), 1);
            // Same sequence again for the coefficient definition document.
            csiPrintDocument csiPD = new csiPrintDocument(component, tabMil.objectName(), 1);
            csiPD.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));

            if (mode == 1)
                csiPD.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (!csiPD.open(template)) return "";
            // fine test file inesistente
            // apertura del documento .docx
            csiPD.open(template);
            // fine documento

            // gestione blocchi condizionali BIFIELD
            csiPD.testConditionalBlocks();
            csiPD.setProcess(30);
            // fine gestione blocchi cond
            // gestione blocchi foreach
            csiPD.expandBlocks();
            csiPD.setProcess(60);
            //fine gestione blocchi condizionali

            // espansione tabelle
            csiPD.expandTables(false);
            // fine espansione tabelle
            csiPD.setProcess(80);
            // prodotto
            csiPD.convertText();
            csiPD.setProcess(100);
            // fine prodotto
            // apertura in view mode
            csiPD.close();
            return csiPD.getOutput();
        }
        public string printRelazioneCalcoloSuperficiVirtuali(string template, int mode)
        {
            //definizione oggetto Print Document
            csiCalcoloTabMil tabMil = (csiCalcoloTabMil)component.getObject(csiType(), 1);
            // Same sequence again for the virtual surface report.
            csiPrintDocument csiPD = new csiPrintDocument(component, tabMil.objectName(), 1);
            csiPD.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));

            if (mode == 1)
                csiPD.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (!csiPD.open(template)) return "";
            // fine test file inesistente
            // apertura del documento .docx
            csiPD.open(template);
            // fine documento

            // gestione blocchi condizionali BIFIELD
            csiPD.testConditionalBlocks();
            csiPD.setProcess(30);
            // fine gestione blocchi cond
            // gestione blocchi foreach
            csiPD.expandBlocks();
            csiPD.setProcess(60);
            //fine gestione blocchi condizionali

            // espansione tabelle
            csiPD.expandTables(false);
            // fine espansione tabelle
            csiPD.setProcess(80);
            // prodotto
            csiPD.convertText();
            csiPD.setProcess(100);
            // fine prodotto
            // apertura in view mode
            csiPD.close();
            return csiPD.getOutput();
        }
   


        #endregion
        //gestione dei variabili che resituiscono dei valori da delle apposite tabelle
        #region con tabelle
        private class objStringConverter : StringConverter
        {
    
            /// <summary>
            /// Closed list: supported and exclusive are both true, so typed values outside the list
            /// are rejected.
            /// </summary>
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
                // Only Tecnico gets a list, the names loaded by init; if init never ran, that list
                // is null.
                if (context.PropertyDescriptor.Name.Equals("Tecnico"))
                    return new StandardValuesCollection(_ListofAnagrafica);
                else               
                    return null;
            }
            
            
        }


        #endregion tabelle
    }
}
