/*
 * Keeps this component's seed data, its named selections and its tipologia lookups together.
 * checkOnLoadArchivio and checkOnLoad make sure placeholder records marked "(non assegnato)"
 * exist, and they rebuild the standard 2D and 3D shape tables on every call. Selections map a key
 * to a list of "type.ID" strings; the selection methods split each entry back into an object type
 * and an ID before resolving it through getObject. Tipologie are looked up first in this
 * component's ot_tipologia table and then, when cmpTipologie is set and the caller allows it, in
 * that archive component. createTipologiaFromArchivio and copyTipologieCondivise add local copies
 * of archive entries, and LoadViews fills TreeViews from XML for the 1-based view getters.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using selbeZa.core;
using System.Data;

namespace selbeZa
{
    public partial class csiComponent : IComponent
    {
        /// <summary>
        /// check (create) if some data or object missce in archvio
        /// </summary>
        public void checkOnLoadArchivio()
        {
            //standard
            if (tArchivio.Equals("") || tArchivio.Equals("anagrafica"))
            {
                //anagrafica
                checkCategoriaAnagrafica("Generico");
                // The three anagrafica categories are ensured by name. This branch runs when
                // tArchivio is "" or "anagrafica", so an empty tArchivio also runs the tipologie
                // branch below, and any other value makes the method do nothing.
                checkCategoriaAnagrafica("Cliente");
                checkCategoriaAnagrafica("Fornitore");
                // The placeholder anagrafica is found by its Codice value and created only when
                // absent, so repeated loads do not add a second one.
                csiAnagrafica obj = (csiAnagrafica)getObject((int)ot_cost.ot_anagrafica, "Codice", "(non assegnato)");
                if (obj == null)
                {
                    // New objects in this file follow one order: construct with this component,
                    // createDataRow, setDefault, set the identifying fields, then addNewObject to
                    // register the object.
                    obj = new csiAnagrafica(this);
                    obj.createDataRow();
                    obj.setDefault();
                    obj.setVar("Codice", "(non assegnato)");
                    addNewObject(obj);
                }
            }

            // Reached for "" as well as "tipologie". The category placeholder is created only
            // once, while both shape tables are rebuilt unconditionally.
            if (tArchivio.Equals("") || tArchivio.Equals("tipologie"))
            {
                //tipologie
                csiCategoriaTipologia catTip = (csiCategoriaTipologia)getObject((int)ot_cost.ot_categoria_tipologia, "Descrizione", "(non assegnato)");
                if (catTip == null)
                {
                    catTip = new csiCategoriaTipologia(this);
                    catTip.createDataRow();
                    catTip.setDefault();
                    catTip.setVar("Descrizione", "(non assegnato)");
                    addNewObject(catTip);
                }

                //forme 2D
                clearData((int)ot_cost.ot_forma2D);
                // The 2D shape table is emptied just before this and refilled with the circle and
                // rectangle entries, so shapes stored by an earlier load are not kept.
                csiForma2D.add(this, (int)Standard2DShape.shape_circle); //cerchio
                csiForma2D.add(this, (int)Standard2DShape.shape_rectangle); //rettangolo

                //forme 3D
                clearData((int)ot_cost.ot_forma3D);
                // The same rebuild for 3D shapes: after clearing, the cylinder and prism entries
                // are added.
                csiForma3D.add(this, (int)Standard3DShape.shape_cylinder); //cilindro
                csiForma3D.add(this, (int)Standard3DShape.shape_prism); //prisma
            }
        }//end check archivio

        /// <summary>
        /// check (create) if some data or object missce in the main zenlelix class
        /// </summary>
        public void checkOnLoad()
        {
            //categorie elementi
            csiCategoriaElemento catEle = (csiCategoriaElemento)getObject((int)ot_cost.ot_categoria_elemento, "Descrizione", "(non assegnato)");
            // The placeholder element category is located by Descrizione "(non assegnato)" and
            // created only when absent.
            if (catEle == null)
            {
                catEle = new csiCategoriaElemento(this);
                catEle.createDataRow();
                catEle.setDefault();
                catEle.setVar("Descrizione", "(non assegnato)");
                addNewObject(catEle);
            }

            //unit
            checkSingleObj((int)ot_cost.ot_unit);

            //forme 2D
            clearData((int)ot_cost.ot_forma2D);
            // The shape tables are rebuilt here exactly as in the tipologie branch of
            // checkOnLoadArchivio, so each load discards any shapes stored before.
            csiForma2D.add(this, (int)Standard2DShape.shape_circle); //cerchio
            csiForma2D.add(this, (int)Standard2DShape.shape_rectangle); //rettangolo

            //forme 3D
            clearData((int)ot_cost.ot_forma3D);
            csiForma3D.add(this, (int)Standard3DShape.shape_cylinder); //cilindro
            csiForma3D.add(this, (int)Standard3DShape.shape_prism); //prisma

            //umidita
            checkSingleObj((int)ot_cost.ot_umidita);

            //temperature
            checkSingleObj((int)ot_cost.ot_temperatura);

            //vento
            checkSingleObj((int)ot_cost.ot_vento);

            //unita temporali
            checkSingleObj((int)ot_cost.ot_unita_temporale);

            //set current umidita
            //versione per unico RH
            setCurrentObject((int)ot_cost.ot_umidita, 1);

            //set current temperature
            setCurrentObject((int)ot_cost.ot_temperatura, 1);

            //set current vento
            setCurrentObject((int)ot_cost.ot_vento, 1);

            //set current unita temporali
            setCurrentObject((int)ot_cost.ot_unita_temporale, 1);

            //valute
            checkSingleObj((int)ot_cost.ot_currency);

            //set current valuta
            setCurrentObject((int)ot_cost.ot_currency, 1);

            //stili di rendering
            checkSingleObj((int)ot_cost.ot_stile_rendering);
            // Each setCurrentObject call in this method comes after the checkSingleObj call for
            // the same type and selects position 1 of that type as current. Position 1 is
            // therefore read only after its type has been checked.
            setCurrentObject((int)ot_cost.ot_stile_rendering, 1);
            
            //stili etichette
            initStili();
            // Styles, label styles and themes are initialised last, after every single-object
            // check and current selection above.
            initStiliEtichette();

            //temi
            initTemi();
        }//end chekOnLoad

        /// <summary>
        /// aggiunge o sostituisce una selezione
        /// </summary>
        /// <param name="key">chiave di accesso</param>
        /// <param name="selection">selezione</param>
        public void addSelection(string key, List<string> selection)
        {
            // Any list already stored under key is removed first, so the Add below never meets a
            // duplicate key. The effect is a replace-or-insert.
            List<string> selection_used = null;
            if (Selections.TryGetValue(key, out selection_used))
                this.Selections.Remove(key);
            // The list is stored as passed, not copied. Later changes the caller makes to it show
            // up in this selection.
            this.Selections.Add(key, selection);
        }//end addSelection

        /// <summary>
        /// rimuove una selezione
        /// </summary>
        /// <param name="key">chiave di accesso</param>
        public void removeSelection(string key)
        {
            Selections.Remove(key);
        }

        /// <summary>
        /// restituisce il numero di elementi in selezione
        /// </summary>
        /// <param name="key">chiave di accesso</param>
        public int getCountSelection(string key)
        {
            // An unknown key counts as an empty selection and returns 0 instead of failing.
            List<string> selection = null;
            if (Selections.TryGetValue(key, out selection))
                return selection.Count;
            else
                return 0;
        }//end getCountSelection

        /// <summary>
        /// restituisce puntatore dati in selezione
        /// </summary>
        /// <param name="key">chiave di accesso</param>
        public string getDataSelection(string key, int index)
        {
            List<string> selection = null;
            // index is 1-based, as index - 1 shows: index 1 returns the first entry. An unknown
            // key yields "", but on a known key the index goes straight to the list indexer, so it
            // must lie in 1..Count.
            if (Selections.TryGetValue(key, out selection))
                return selection[index - 1];
            else
                return "";
        }//end getDataSelection

        /// <summary>
        /// restituisce tutti elementi dello stesso tipo
        /// </summary>
        /// <param name="key">chiave di accesso</param>
        public bool isMonoSelection(string key)
        {
            List<string> selection = null;
            if (Selections.TryGetValue(key, out selection))
            {
                // An empty list, like an unknown key, is not a mono selection.
                if (selection.Count == 0) return false;
                else
                {
                    string first = selection[0];
                    // Only the first entry is checked for the "type.ID" shape. It must split on
                    // '.' into exactly two parts; for example "12.345" gives "12" and "345", and
                    // any other shape returns false.
                    string[] stringarray = first.Split(new Char[] { '.' });
                    if (stringarray.Length != 2) return false;
                    // The prefix keeps the trailing dot, so type 1 does not match entries of type
                    // 12: "1." is not a prefix of "12.345".
                    first = stringarray[0] + ".";
                    // Every entry, the first included, must start with the same type prefix. A
                    // single entry of another type makes the result false.
                    foreach (string value in selection) if (!value.StartsWith(first)) return false;
                    return true;
                }
            }
            else
                return false;
        }//end isMonoSelected

        /// <summary>
        /// restituisce tutti elementi oggetto in selezione
        /// </summary>
        /// <param name="key">chiave di accesso</param>
        public csiObject[] getSelectionObjects(string key, int ot_type)
        {
            List<string> selection = null;
            // l collects the resolved objects. It is returned only when the key exists and its
            // list is not empty.
            List<csiObject> l = new List<csiObject>();
            if (Selections.TryGetValue(key, out selection))
            {
                // An unknown key and an empty list both give null, not an empty array. A non-empty
                // list whose entries all fail to resolve gives an empty array.
                if (selection.Count == 0) return null;
                else
                {
                    foreach (string value in selection)
                    {
                        string[] stringarray = value.Split(new Char[] { '.' });
                        // Each entry must read "type.ID": the text before the first dot goes
                        // through Convert.ToInt32 and the text after it is the ID. An entry
                        // without a dot, or with a non-numeric type, therefore throws here.
                        int value_ot_type = Convert.ToInt32(stringarray[0]);
                        // ot_type 0 means any type. Otherwise only entries of that type are
                        // resolved; for example ot_type 12 keeps "12.345" and skips "7.9".
                        if (ot_type == 0 || ot_type == value_ot_type) 
                        {
                            // Objects are fetched by their ID column. IDs that no longer resolve
                            // are dropped without error, so the array can be shorter than the
                            // selection.
                            csiObject obj = getObject(value_ot_type, "ID", stringarray[1]);
                            if (obj != null) l.Add(obj);
                        }
                    }

                    return l.ToArray();
                }
            }
            else
                return null;
        }//end getSelectionObjects

        /// <summary>
        /// determina count elementi in selezione, somma e media su propName
        /// </summary>
        /// <param name="key">chiave di accesso</param>
        public double[] getStatisticSelection(string key, string propName)
        {
            List<string> selection = null;
            if (Selections.TryGetValue(key, out selection))
            {
                // An unknown key or an empty list returns null, so the division below never sees a
                // zero count.
                if (selection.Count == 0) return null;
                else
                {
                    double sum = 0;
                    double val = 0;
                    foreach (string value in selection)
                    {
                        string[] stringarray = value.Split(new Char[] { '.' });
                        // Uses the same "type.ID" parsing as getSelectionObjects, but every entry
                        // is used whatever its type.
                        csiObject obj = getObject(Convert.ToInt32(stringarray[0]), "ID", stringarray[1]);
                        // val is reset for each entry. A missing object or a property value that
                        // Double.TryParse rejects therefore adds 0, not the previous entry's
                        // value.
                        val = 0;
                        if (obj != null) Double.TryParse(obj.getPropertyValue(propName), out val);
                        if (val != 0) sum += val;
                    }
                    double[] ret = new double[3];
                    // The result is [count, sum, mean], and count is the full selection length,
                    // including entries that resolved to nothing. For example, values 2 and 4 plus
                    // one missing object give [3, 6, 2].
                    ret[0] = selection.Count;
                    ret[1] = sum;
                    ret[2] = sum / selection.Count;
                    return ret;
                }
            }
            else
                return null;
        }//end getStatisticSelection

        /// <summary>
        /// clears all objects selected flag
        /// </summary>
        /// <param name="ot_type">object type</param>
        public void clearObjectSelected(int ot_type)
        {
            csiObject[] list = getObjects(ot_type);
            // A null from getObjects is treated as "no objects", and nothing is cleared.
            if (list != null)
            {
                // Every object of the type is set to unselected. setObjectsSelected, by contrast,
                // changes only the items it is given.
                foreach (csiObject obj in list)
                    obj.setVar("selected", false);
            }
        }//end clearObjectSelected

        /// <summary>
        /// set all objects selected flag
        /// </summary>
        /// <param name="ot_type">object type</param>
        public void setObjectsSelected(csiObjectInSelection[] list, int ot_type, bool bSelected)
        {
            foreach (csiObjectInSelection item in list)
            {
                // Items of any type other than ot_type are skipped, so a mixed list can be passed
                // and only one type changes per call.
                if (item.ot_type == ot_type)
                {
                    // getCsiObject resolves the item against this component. Items that resolve to
                    // null are skipped instead of raising an error.
                    csiObject obj = item.getCsiObject(this);
                    if (obj != null) obj.setVar("selected", bSelected);
                }
            }
        }//end setObjectsSelected

        /// <summary>
        /// returns selected objects 
        /// </summary>
        /// <param name="ot_type">object type</param>
        public csiObjectInSelection[] getObjectsInSelection(csiObjectInSelection[] list, int ot_type)
        {
            // Filters the given list by ot_type without resolving any objects. The result is
            // always a new array, empty when nothing matches.
            List<csiObjectInSelection> l = new List<csiObjectInSelection>();
            foreach (csiObjectInSelection item in list)
            {
                if (item.ot_type == ot_type)
                    l.Add(item);
            }
            return l.ToArray();
        }//end getObjectsInSelection

        /// <summary>
        /// restituisce oggetto tipologia -> archiviazione eventuale
        /// </summary>
        /// <param name="Name">nome oggetto</param>
        /// <param name="bArchivio">inizializza archivio?</param>
        public csiTipologia getTipologia(string Name, bool bArchivio)
        {
            csiTipologia tipologia = null;
            // Name is split on ':' and read as Nome, Modello:Nome or Marca:Modello:Nome. For
            // example "A:B:C" searches Marca A, Modello B, Nome C, while four or more parts skip
            // the local search entirely.
            string[] stringarray = Name.Split(new Char[] { ':' });
            if (stringarray.Length == 1)
                tipologia = getTipologia("", "", stringarray[0]);
            else if (stringarray.Length == 2)
                tipologia = getTipologia("", stringarray[0], stringarray[1]);
            else if (stringarray.Length == 3)
                tipologia = getTipologia(stringarray[0], stringarray[1], stringarray[2]);
            // The archive component is consulted only when the local search fails and bArchivio is
            // true. It is called with false, so its own archive fallback is not followed, and a
            // result from there belongs to cmpTipologie, not to this component.
            if (tipologia != null)
                return tipologia; 
            else 
                if (bArchivio && cmpTipologie != null) 
                    return cmpTipologie.getTipologia(Name, false);
                else 
                    return null;
        }//end getTipologia

        /// <summary>
        /// restituisce oggetto tipologia
        /// </summary>
        /// <param name="Name">nome oggetto</param>
        /// <param name="NestedName">nome oggetto</param>
        /// <param name="bArchivio">inizializza archivio?</param>
        public csiTipologia getNestedTipologia(string Name, string NestedName, bool bArchivio)
        {
            csiTipologia ret = null;
            // The outer tipologia is found with the same archive rule. Its parameter named
            // NestedName holds the name of the second tipologia.
            csiTipologia tipologia = getTipologia(Name, bArchivio);
            if (tipologia != null)
            {
                string nestedName = tipologia.getParameterS(NestedName);
                // An empty parameter value means there is no nested tipologia, and null is
                // returned. The nested name is resolved with the same bArchivio, so it may come
                // from the archive even when the outer one was local.
                if (!nestedName.Equals(""))
                {
                    ret = getTipologia(nestedName, bArchivio);
                }
            }
            return ret;
        }//end getNestedTipologia

        /// <summary>
        /// restituisce oggetto tipologia di ot_type deafult class o prima esistente
        /// </summary>
        /// <param name="ot_type">type object</param>
        public csiTipologia getFirstTipologia(int ot_type, string tipo)
        {
            // getObject with only a type yields one object of that type; its default class for
            // tipo supplies a category name. Without such an object the result is null.
            csiObject tipologia = getObject(ot_type);
            if (tipologia == null)
                return null; 
            string Nome = (string)tipologia.getDefaultClass(tipo);
            // A null or empty default class also returns null before any search, so the LIKE
            // filter below never runs with an empty prefix.
            if (object.Equals(Nome, null) || Nome.Equals("")) 
                return null;

            // Categoria LIKE 'Nome%' is a prefix match: Nome "Tub" also matches category
            // "Tubazioni". The first local match wins, and the archive is searched only when there
            // is none.
            csiTipologia ct = (csiTipologia)getObjectF((int)ot_cost.ot_tipologia, "Categoria LIKE '" + escapeFilterValue(Nome) + "%'");
            if (ct != null)
                return ct; 
            else 
                if (cmpTipologie != null) 
                    return (csiTipologia)(cmpTipologie.getObjectF((int)ot_cost.ot_tipologia, "Categoria LIKE '" + escapeFilterValue(Nome) + "%'"));
                else 
                    return null;
        }//end getFirstTipologia

        /// <summary>
        /// raddoppia gli apici per l'uso in un filtro DataTable
        /// </summary>
        /// <param name="value">valore</param>
        private static string escapeFilterValue(string value)
        {
            // DataTable filter expressions delimit strings with single quotes, so each quote is
            // doubled: "l'acqua" becomes "l''acqua". Null passes through as null.
            return value == null ? value : value.Replace("'", "''");
        }//end escapeFilterValue

        /// <summary>
        /// verifica esistenza tipologia, nir scritto su due colonne perchè sia univoco
        /// </summary>
        /// <param name="Marca">nome tastierino marca</param>
        /// <param name="Modello">nome tastierino modello</param>
        /// <param name="Nome">nome tastierino nome</param>
        public bool checkTipologia(string Marca, string Modello, string Nome)
        {
            // Requires an exact match on all three columns, with no fallback, unlike getTipologia
            // with the same arguments. The one- and two-argument checkTipologia overloads do
            // something else: they ensure a category exists.
            DataTable data = getDataTable((int)ot_cost.ot_tipologia);
            string filter = "Marca='" + escapeFilterValue(Marca) + "' AND Modello='" + escapeFilterValue(Modello) + "' AND Nome='" + escapeFilterValue(Nome) + "'";
            DataRow[] list = data.Select(filter);
            return (list.Length != 0);
        }//end checkTipologia

        /// <summary>
        /// restituisce oggetto tipologia -> null se non trovato, nir scritto su due colonne perchè sia univoco
        /// </summary>
        /// <param name="Marca">nome tastierino marca</param>
        /// <param name="Modello">nome tastierino modello</param>
        /// <param name="Nome">nome tastierino nome</param>
        public csiTipologia getTipologia(string Marca, string Modello, string Nome)
        {
            // Only this component's ot_tipologia table is searched; callers such as
            // getTipologia(Name, bArchivio) handle the archive.
            DataTable data = getDataTable((int)ot_cost.ot_tipologia);
            string filter = "Marca='" + escapeFilterValue(Marca) + "' AND Modello='" + escapeFilterValue(Modello) + "' AND Nome='" + escapeFilterValue(Nome) + "'";
            DataRow[] list = data.Select(filter);
            if (list.Length != 0)
            {
                // The object is addressed by row position. The DataTable index is 0-based and
                // getObject takes a 1-based position, hence index + 1; for example the third row
                // maps to object 3.
                int index = data.Rows.IndexOf(list[0]);
                csiTipologia obj = (csiTipologia)getObject((int)ot_cost.ot_tipologia, index + 1);
                obj.createDataRow(); //perchè usato in getNestedTipologia
                return obj;
            }
            else
            {
                // When Marca and Modello are both empty, a second search on Nome alone lets a bare
                // name find a tipologia that does carry a brand or model. If several rows match,
                // the first in table order wins.
                if (list.Length == 0 && Marca.Equals("") && Modello.Equals(""))
                {
                    filter = "Nome='" + escapeFilterValue(Nome) + "'";
                    list = data.Select(filter);
                    if (list.Length != 0)
                    {
                        int index = data.Rows.IndexOf(list[0]);
                        csiTipologia obj = (csiTipologia)getObject((int)ot_cost.ot_tipologia, index + 1);
                        obj.createDataRow(); //perchè usato in getNestedTipologia
                        return obj;
                    }
                }
                return null;
            }
        }//end getTipologia

        /// <summary>
        /// restituisce oggetto tipologia usando la sola descrizione
        /// </summary>
        /// <param name="descrizione">descrizione</param>
        public csiTipologia getTipologiaByDescrizione(string descrizione)
        {
            // Matches the Descrizione column exactly and returns the object for the first matching
            // row. The search is local only, with no archive fallback.
            DataTable data = getDataTable((int)ot_cost.ot_tipologia);
            string filter = "Descrizione='" + escapeFilterValue(descrizione) + "'";
            DataRow[] list = data.Select(filter);
            if (list.Length != 0)
            {
                int index = data.Rows.IndexOf(list[0]);
                csiTipologia obj = (csiTipologia)getObject((int)ot_cost.ot_tipologia, index + 1);
                obj.createDataRow(); //perchè usato in getNestedTipologia
                return obj;
            }
            else return null;
        }//end getTipologiaByDescrizione

        /// <summary>
        /// restituisce oggetto tipo -> null se non trovato, cerca anche in archivio
        /// </summary>
        /// <param name="Categoria">nome tastierino marca</param>
        /// <param name="Nome">nome tastierino nome</param>
        public csiTipo getTipo(string Categoria, string Nome)
        {
            DataTable data = getDataTable((int)ot_cost.ot_tipo);
            // Nome must match exactly, while Categoria is a prefix match; for example Categoria
            // "Tub" accepts "Tubazioni".
            string filter = "Nome='" + escapeFilterValue(Nome) + "' AND Categoria LIKE '" + escapeFilterValue(Categoria) + "%'";
            DataRow[] list = data.Select(filter);
            // If no local row matches, the same call is repeated on cmpTipologie when it is set.
            // Unlike getTipologia, there is no flag to turn that archive search off.
            if (list.Length != 0)
            {
                int index = data.Rows.IndexOf(list[0]);
                // Uses the same mapping from row position to 1-based object position as
                // getTipologia.
                csiTipo obj = (csiTipo)getObject((int)ot_cost.ot_tipo, index + 1);
                obj.createDataRow(); 
                return obj;
            }
            else 
                if (cmpTipologie != null) 
                    return cmpTipologie.getTipo(Categoria, Nome); 
                else 
                    return null;
        }//end getTipo

        /// <summary>
        /// separa il nome completo nelle sue parti
        /// </summary>
        /// <param name="NomeCompleto">nome completo</param>
        /// <param name="Nome">nome</param>
        /// <param name="Descrizione">descrizione</param>
        /// <param name="Marca">marca</param>
        /// <param name="Modello">modello</param>
        public void splitTipologiaFromToString(string NomeCompleto, out string Nome, out string Descrizione, out string Marca, out string Modello)
        {
            // All four out values start as "", so every out parameter is assigned even when parts
            // of the input are missing.
            string[] stringarray = null;
            string list = NomeCompleto;
            Nome = "";
            Descrizione = "";
            Marca = "";
            Modello = "";
            // The expected form is "Nome:Descrizione [Marca:Modello]". Example "Tubo:PVC [M1:X]":
            // pos is 9, the space at 8 is dropped to give "Tubo:PVC", and the bracket part becomes
            // "M1:X".
            int pos = NomeCompleto.IndexOf('[');
            if (pos > -1)
            {
                // Only a single space directly before '[' is removed. pos > 0 guards that
                // look-back when '[' is the first character.
                list = (pos > 0 && NomeCompleto[pos - 1] == ' ') ? NomeCompleto.Substring(0, pos - 1) : NomeCompleto.Substring(0, pos);
                string value = "";
                value = NomeCompleto.Substring(pos + 1, NomeCompleto.Length - pos - 1);
                // The closing ']' is turned into a space and trimmed away. Text after it stays
                // attached to the bracket part and ends up in Modello.
                value = value.Replace(']', ' '); //per eliminare
                value = value.Trim(); //per eliminare
                // Split returns at least one element, so Marca is always taken from the bracket
                // part. Modello stays "" when there is no ':' inside; for example "[M1]" gives
                // only Marca "M1".
                stringarray = value.Split(new Char[] { ':' });
                if (stringarray.Length >= 1)
                    Marca = stringarray[0];
                if (stringarray.Length > 1)
                    Modello = stringarray[1];
            }
            // Without '[', the whole input is the name part. "Tubo:PVC" gives Nome "Tubo" and
            // Descrizione "PVC", and any text after a second ':' is ignored.
            stringarray = list.Split(new Char[] { ':' });
            if (stringarray.Length >= 1)
                Nome = stringarray[0];
            if (stringarray.Length > 1)
                Descrizione = stringarray[1];
        }

        /// <summary>
        /// restituisce oggetto tipologia usando il nome completo del tipo di oggetto -> null se non trovato
        /// </summary>
        /// <param name="NomeCompleto">nome completo</param>
        public csiTipologia getTipologiaByNome(string NomeCompleto)
        {
            string Nome;
            string Descrizione;
            string Marca;
            string Modello;
            // The lookup keys are Marca, Modello and Nome. With no bracket part, Marca and Modello
            // are both empty, so getTipologia's Nome-only fallback applies.
            splitTipologiaFromToString(NomeCompleto, out Nome, out Descrizione, out Marca, out Modello);
            return (getTipologia(Marca, Modello, Nome));
        }//end getTipologiaByNome

        /// <summary>
        /// restituisce oggetto tipologia di ot_type deafult class o prima esistente
        /// </summary>
        /// <param name="ot_type">type object</param>
        public csiTipologia getDefaultTipologia(int ot_type)
        {
            // An unknown type returns null.
            csiTypeObject type_obj = getTypeObject(ot_type);
            if (type_obj == null)
                return null;
            // With no stored name, falls back to getFirstTipologia using the "Tipologia" default
            // class of the type.
            string Nome = type_obj.defaultTipologia;
            if (object.Equals(Nome, null))
                return (getFirstTipologia(ot_type, "Tipologia"));

            // A stored name is matched against the Nome column, first locally and then in
            // cmpTipologie. A name found nowhere also falls back to getFirstTipologia, so a stale
            // default does not by itself give null.
            csiTipologia ct = (csiTipologia)getObject((int)ot_cost.ot_tipologia, "Nome", Nome);
            if (ct == null && cmpTipologie != null) 
                    ct = (csiTipologia)(cmpTipologie.getObject((int)ot_cost.ot_tipologia, "Nome", Nome));
            if (ct == null)
                return (getFirstTipologia(ot_type, "Tipologia"));
            return ct;
        }//end getDefaultTipologia

        /// <summary>
        /// aggiorna tipologia di default per la classe
        /// </summary>
        /// <param name="ot_type">object type</param>
        /// <param name="defaultTipologia">default tipologia</param>
        public void setDefaultTipologia(int ot_type, string defaultTipologia)
        {
            // Unknown types are ignored. getDefaultTipologia reads the stored name, and storing
            // null sends it back to the getFirstTipologia fallback.
            csiTypeObject type_obj = getTypeObject(ot_type);
            if (type_obj != null)
                type_obj.defaultTipologia = defaultTipologia;
        }//end setDefaultTipologia

        /// <summary>
        /// restituisce se la tipologia è utilizzata
        /// </summary>
        /// <param name="name">nome tipologia</param>
        public bool isTipologiaUtilizzata(string name)
        {
            int utilizzo = 0;
            // Each registered object whose class derives from csiProduct (IsSubclassOf excludes
            // csiProduct itself) adds the count of rows of its type whose Tipologia equals name.
            // The first positive count returns true.
            foreach (csiObject value in csiObjects.Values)
                if (value.GetType().IsSubclassOf(Type.GetType("selbeZa.csiProduct")))
                {
                    utilizzo += getDataCount(value.csiType(), "Tipologia", name);
                    if (utilizzo > 0) return true;
                    // The part after the last ':' is tried as well, so "A:B:Tubo" also matches
                    // rows whose Tipologia is just "Tubo".
                    int pos = name.LastIndexOf(':');
                    if (pos > -1)
                    {
                        string value1 = name.Substring(pos + 1); //esclude marca/modello
                        utilizzo += getDataCount(value.csiType(), "Tipologia", value1);
                        if (utilizzo > 0) return true;
                    }
                }
            return false;
        }//end isTipologiaUtilizzata

        /// <summary>
        /// restituisce grado di utilizzo della tipologia
        /// </summary>
        /// <param name="name">nome tipologia</param>
        public int getUtilizzoTipologia(string name)
        {
            int utilizzo = 0;
            // Unlike isTipologiaUtilizzata, this counts csiElemento subclasses, matches the full
            // name only and sums over every entry in csiObjects without stopping early. The count
            // for a type is added once per such entry.
            foreach (csiObject value in csiObjects.Values) 
                if (value.GetType().IsSubclassOf(Type.GetType("selbeZa.csiElemento")))
                    utilizzo += getDataCount(value.csiType(), "Tipologia", name);
            return utilizzo;
        }//end getUtilizzoTipologia

        /// <summary>
        /// aggiorna il flag utilizzo per ogni tipologia
        /// </summary>
        public void UpdateUtilizzoTipologie()
        {
            List<string> ignoreTipologie = new List<string>();
            // Tipologie are addressed by 1-based position up to getDataCount, matching getObject's
            // positional indexing.
            for (int I = 1; I <= getDataCount((int)ot_cost.ot_tipologia); I++)
            {
                csiTipologia obj = (csiTipologia)getObject((int)ot_cost.ot_tipologia, I);
                bool uso = isTipologiaUtilizzata(obj.getName());
                obj.setVar("Utilizzata", uso);
                // Names found in use locally are remembered so that the archive pass below can
                // skip them.
                if (uso)
                    ignoreTipologie.Add(obj.getName());
            }
            if (cmpTipologie != null)
            {
                for (int I = 1; I <= cmpTipologie.getDataCount((int)ot_cost.ot_tipologia); I++)
                {
                    csiTipologia obj = (csiTipologia)cmpTipologie.getObject((int)ot_cost.ot_tipologia, I);
                    // An archive tipologia whose name is already in use locally gets Utilizzata
                    // false, so a name used in both places is flagged only on the local copy.
                    if (!ExtStrings.existsString(obj.getName(), ignoreTipologie.ToArray()))
                    {
                        // Usage is measured against this component's objects even for archive
                        // tipologie, because isTipologiaUtilizzata scans the csiObjects of this
                        // component.
                        bool uso = isTipologiaUtilizzata(obj.getName());
                        obj.setVar("Utilizzata", uso);
                        if (uso)
                            ignoreTipologie.Add(obj.getName());
                    }
                    else
                        obj.setVar("Utilizzata", false);
                }
            }
        }//end UpdateUtilizzoTipologie

        /// <summary>
        /// aggiorna il flag utilizzo per ogni tipologia in base al tipo di forma e coupling
        /// </summary>
        /// <param name="tipoForma2D">tipo forma</param>
        /// <param name="elemento">tipo elemento</param>
        public int UpdateUtilizzoTipologie(string tipoForma2D, string elemento)
        {
            int count = 0;
            List<string> ignoreTipologie = new List<string>();
            for (int I = 1; I <= getDataCount((int)ot_cost.ot_tipologia); I++)
            {
                csiTipologia obj = (csiTipologia)getObject((int)ot_cost.ot_tipologia, I);
                // A tipologia is flagged only if it is in use, its 2D shape type equals
                // tipoForma2D and, unless elemento is "", its Elemento equals elemento. All other
                // tipologie are set to false.
                bool uso = ((isTipologiaUtilizzata(obj.getName())) &&
                    (obj.Forma2D.Tipo.Equals(tipoForma2D) && (elemento.Equals("") || elemento.Equals(obj.Elemento))));
                obj.setVar("Utilizzata", uso);
                if (uso)
                {
                    ignoreTipologie.Add(obj.getName());
                    // count totals every tipologia flagged true in both passes. Archive entries
                    // whose name was already flagged locally are not counted again.
                    count++;
                }
            }
            if (cmpTipologie != null)
            {
                for (int I = 1; I <= cmpTipologie.getDataCount((int)ot_cost.ot_tipologia); I++)
                {
                    csiTipologia obj = (csiTipologia)cmpTipologie.getObject((int)ot_cost.ot_tipologia, I);
                    if (!ExtStrings.existsString(obj.getName(), ignoreTipologie.ToArray()))
                    {
                        bool uso = ((isTipologiaUtilizzata(obj.getName())) &&
                            (obj.Forma2D.Tipo.Equals(tipoForma2D) && (elemento.Equals("") || elemento.Equals(obj.Elemento))));
                        obj.setVar("Utilizzata", uso);
                        if (uso)
                        {
                            ignoreTipologie.Add(obj.getName());
                            count++;
                        }
                    }
                    else
                        obj.setVar("Utilizzata", false);
                }
            }
            return count;
        }//end UpdateUtilizzoTipologie

        /// <summary>
        /// crea categoria tipologia su core in archivio
        /// </summary>
        public void checkCategoriaTipologia(string Descrizione, string Parameters, int scala, string Forme)
        {
            // Forwards to the five-argument overload with an empty Rischi.
            checkCategoriaTipologia(Descrizione, Parameters, scala, Forme, "");
        }

        /// <summary>
        /// crea categoria tipologia su core in archivio
        /// </summary>
        public void checkCategoriaTipologia(string Descrizione, string Parameters, int scala, string Forme, string Rischi)
        {
            // The category is looked up by Descrizione and created only when absent; an existing
            // category is left unchanged.
            csiCategoriaTipologia catTip = (csiCategoriaTipologia)getObject((int)ot_cost.ot_categoria_tipologia, "Descrizione", Descrizione);
            if (catTip == null)
            {
                catTip = new csiCategoriaTipologia(this);
                catTip.createDataRow();
                catTip.setDefault();
                catTip.Descrizione = Descrizione;
                addNewObject(catTip);
            }
        }//end checkCategoriaTipologia

        /// <summary>
        /// crea tipologia su core in archivio
        /// </summary>
        public csiTipologia checkDefaultTipologiaEx(string Categoria, string extName, string Descrizione, string Elemento, string Geometria, string Forma, string Udm, double costo, string Parameters, 
            bool bArchivio)
        {
            // The category named by Categoria is ensured first, taking Elemento when it is
            // created. It stays in place even if extName turns out to hold no name below.
            csiCategoriaTipologia catTip = (csiCategoriaTipologia)getObject((int)ot_cost.ot_categoria_tipologia, "Descrizione", Categoria);
            if (catTip == null)
            {
                catTip = new csiCategoriaTipologia(this);
                catTip.createDataRow();
                catTip.setDefault();
                catTip.Descrizione = Categoria;
                catTip.Elemento = Elemento;
                addNewObject(catTip);
            }
            // RemoveEmptyEntries drops blank segments, so "::Tubo" is read as Nome "Tubo" alone.
            // Two parts are read as Modello:Nome, as in getTipologia(Name, bArchivio), and an
            // empty or all-colon extName returns null.
            string[] stringarray = extName.Split(new Char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            string Marca = "";
            string Modello = "";
            string Nome = "";
            if (stringarray.Length == 3)
            {
                Marca = stringarray[0];
                Modello = stringarray[1];
                Nome = stringarray[2];
            }
            else if (stringarray.Length == 2)
            {
                Modello = stringarray[0];
                Nome = stringarray[1];
            }
            else if (stringarray.Length == 1)
            {
                Nome = stringarray[0];
            }
            else
                return null;
            // The existence check uses the full extName and, when bArchivio is true, may find the
            // tipologia in the archive. An existing tipologia is returned as it is, without the
            // given fields being applied.
            csiTipologia tip = getTipologia(extName, bArchivio);
            if (tip == null)
            {
                tip = new csiTipologia(this);
                tip.createDataRow();
                tip.setDefault();
                tip.Nome = Nome;
                tip.Marca = Marca;
                tip.Modello = Modello;
                tip.Descrizione = Descrizione;
                tip.Elemento = Elemento;
                tip.TipoGeometria = Geometria;
                // The "(non assegnato)" placeholder leaves Forma2D at the value setDefault gave
                // it.
                if (!Forma.Equals("(non assegnato)"))
                {
                    tip.setVar("Forma2D", Forma);
                }
                tip.Udm = Udm;
                tip.Costo = costo;
                tip.Parametri = Parameters;
                tip.Categoria = Categoria;
                addNewObject(tip);
            }
            return tip;
        }//end checkDefaultTipologiaEx

        /// <summary>
        /// restituisce le categorie di tipologie standard
        /// </summary>
        public static string[] getTipologiaCategorieStandard()
        {
            // A new array is built on each call, so callers may change it freely. For names in
            // this list that they do not handle, getTipologiaParameters and getTipologiaShapes
            // return ""; for example Pozzetti has shapes but no parameters.
            return (new string[] {
                    "Tubazioni", "Montanti", "Fecali", "Pluviali","Diramazioni",
                    "Canali",
                    "Terreni",
                    "Pozzetti",
                    "Picchetti",
                    "SezioniScavo",
                    "Apparecchiature", "Pompe", "PezziSpeciali", "BlocchiAncoraggio",
                    "Varie",
                    "Murature esistenti", "Acciai carpenteria", "Profilati H",
                    "Travi", "Solai", "Pilastri",
                    "Muri", "Termoisolanti", "Intonaci", "Murature", 
                    "Calcestruzzi", "Acciai", "AreeEsterne",
                    "Falde", "Massetti", "Gronde",
                    "Pareti", "Infissi", "Punti",
                    "Strutture murarie"
                }
            );
        }//end getTipologiaCategorieStandard

        /// <summary>
        /// Maps a category name, matched exactly and case-sensitively, to a semicolon-separated
        /// list of parameter names; bracketed entries come back as literal text. Example:
        /// "Montanti" gives "DN;Kcw", which splits into two names.
        /// </summary>
        public static string getTipologiaParameters(string Descrizione)
        {
            if (Descrizione.Equals("Tubazioni"))
                return ("Kgs;Kms;Kcb;Kck;Kcw;Khw;DN;Et");
            else
                if (Descrizione.Equals("Montanti"))
                    return ("DN;Kcw");
                else
                    if (Descrizione.Equals("Fecali"))
                        return ("DN");
                    else
                        if (Descrizione.Equals("Pluviali"))
                            return ("DN");
                        else
                            if (Descrizione.Equals("Diramazioni"))
                                return ("DN;Kcw");
                            else
                                if (Descrizione.Equals("Canali"))
                                    return ("Kgs;Kms;Kcb;Kck;Kpattern");
                                else
                                    if (Descrizione.Equals("Terreni"))
                                        return ("Et;ps;phi");
                                    else
                                        if (Descrizione.Equals("SezioniScavo"))
                                            return ("sp_usura;sp_binder;sp_base;sp_misto;sp_fondazione;sp_ricoprimento;sp_posa");
                                        else
                                            if (Descrizione.Equals("Apparecchiature"))
                                                return ("DN;K");
                                            else
                                                if (Descrizione.Equals("Pompe"))
                                                    return ("CurvaPompa");
                                                else
                                                    if (Descrizione.Equals("PezziSpeciali"))
                                                        return ("DN;K");
                                                    else
                                                        if (Descrizione.Equals("Murature esistenti"))
                                                            return ("[murature_esistenti]");
                                                        else
                                                            if (Descrizione.Equals("Acciai carpenteria"))
                                                                return ("[acciai_carpenteria]");
                                                            else
                                                                if (Descrizione.Equals("Profilati H"))
                                                                    return ("[profilati]");
                                                                else
                                                                    if (Descrizione.Equals("Solai"))
                                                                        return ("It;Lt;Lb;Ht;Hc;Htral;Ttral;Ptral;Acctral;ps;[termotecnica]");
                                                                    else
                                                                        if (Descrizione.Equals("Muri"))
                                                                            return ("[termotecnica]");
                                                                        else
                                                                            if (Descrizione.Equals("Termoisolanti"))
                                                                                return ("[termotecnica]");
                                                                            else
                                                                                if (Descrizione.Equals("Intonaci"))
                                                                                    return ("[termotecnica]");
                                                                                else
                                                                                    if (Descrizione.Equals("Murature"))
                                                                                        return ("[termotecnica]");
                                                                                    else
                                                                                        if (Descrizione.Equals("Pareti"))
                                                                                            return ("[termotecnica]");
                                                                                        else
                                                                                            if (Descrizione.Equals("Strutture murarie"))
                                                                                                return ("ps;[termotecnica]");
                                                                                            else
                                                                                                if (Descrizione.Equals("Infissi"))
                                                                                                    return ("[termotecnica]");
                                                                                                else
                                                                                                    if (Descrizione.Equals("Acciai"))
                                                                                                        return ("[FeB]");
                                                                                                    else
                                                                                                        if (Descrizione.Equals("Calcestruzzi"))
                                                                                                            return ("Rck;Cls_E;Cls_G;ps;eck;[cls]");
                                                                                                        else
                                                                                                            if (Descrizione.Equals("Gronde"))
                                                                                                                return ("GR_S;GR_W;GR_T");
            // Any name not matched above, such as Pozzetti, Travi or Varie, falls through to "".
            return ("");
        }//end getTipologiaParameters

        /// <summary>
        /// Uses the same lookup style for section shape names, also semicolon-separated; for
        /// example "Pilastri" gives "Rettangolare;Circolare".
        /// </summary>
        public static string getTipologiaShapes(string Descrizione)
        {
            if (Descrizione.Equals("Tubazioni"))
                return ("Circolare;Ovoidale;Scatolare");
            else
                if (Descrizione.Equals("Montanti"))
                    return ("Circolare");
                else
                    if (Descrizione.Equals("Fecali"))
                        return ("Circolare");
                    else
                        if (Descrizione.Equals("Pluviali"))
                            return ("Circolare");
                        else
                            if (Descrizione.Equals("Diramazioni"))
                                return ("Circolare");
                            else
                                if (Descrizione.Equals("Canali"))
                                    return ("U;Trapezia;Polilinea");
                                else
                                    if (Descrizione.Equals("Pozzetti"))
                                        return ("Rettangolare;Circolare");
                                    else
                                        if (Descrizione.Equals("SezioniScavo"))
                                            return ("U;Trapezia");
                                        else
                                            if (Descrizione.Equals("Travi"))
                                                return ("Rettangolare;T");
                                            else
                                                if (Descrizione.Equals("Pilastri"))
                                                    return ("Rettangolare;Circolare");
                                                else
                                                    if (Descrizione.Equals("Solai"))
                                                        return ("Rettangolare");
                                                    else
                                                        if (Descrizione.Equals("Muri"))
                                                            return ("Rettangolare");
                                                        else
                                                            if (Descrizione.Equals("Termoisolanti"))
                                                                return ("Rettangolare");
                                                            else
                                                                if (Descrizione.Equals("Intonaci"))
                                                                    return ("Rettangolare");
                                                                else
                                                                    if (Descrizione.Equals("Murature"))
                                                                        return ("Rettangolare");
                                                                    else
                                                                        if (Descrizione.Equals("Pareti"))
                                                                            return ("Rettangolare");
                                                                        else
                                                                            if (Descrizione.Equals("Strutture murarie"))
                                                                                return ("Rettangolare");
                                                                            else
                                                                                if (Descrizione.Equals("Infissi"))
                                                                                    return ("Rettangolare");
                                                                                else
                                                                                    if (Descrizione.Equals("Gronde"))
                                                                                        return ("Polilinea");
            // Names without shapes, such as Terreni, Pompe or Acciai, get "".
            return ("");
        }//end getTipologiaShapes

        /// <summary>
        /// crea categoria tipologia su core in archivio
        /// </summary>
        public void checkTipologia(string Descrizione, int scala)
        {
            // Passes the caller's scale, together with the table values for Descrizione, to the
            // four-argument checkCategoriaTipologia.
            checkCategoriaTipologia(Descrizione, getTipologiaParameters(Descrizione), scala, getTipologiaShapes(Descrizione));
        }
        /// <summary>
        /// Chooses the scale per category (1, 10 or 100) and either fixed strings or the table
        /// lookups. Categories not listed, such as Travi or Solai, use scale 10 with both lookups,
        /// while Terreni, Picchetti, Punti, Apparecchiature, Pompe, PezziSpeciali and
        /// BlocchiAncoraggio get no shapes.
        /// </summary>
        public void checkTipologia(string Descrizione)
        {
            
            //tipo categoria da oggetto ma con default diversi
            if (Descrizione.Equals("Tubazioni"))
                checkCategoriaTipologia(Descrizione, getTipologiaParameters(Descrizione), 1, getTipologiaShapes(Descrizione));
            else
                if (Descrizione.Equals("Montanti"))
                    checkCategoriaTipologia(Descrizione, getTipologiaParameters(Descrizione), 10, getTipologiaShapes(Descrizione));
                else
                    if (Descrizione.Equals("Fecali"))
                        checkCategoriaTipologia(Descrizione, getTipologiaParameters(Descrizione), 10, getTipologiaShapes(Descrizione));
                    else
                        if (Descrizione.Equals("Pluviali"))
                            checkCategoriaTipologia(Descrizione, getTipologiaParameters(Descrizione), 10, getTipologiaShapes(Descrizione));
                        else
                            if (Descrizione.Equals("Diramazioni"))
                                checkCategoriaTipologia(Descrizione, getTipologiaParameters(Descrizione), 1, getTipologiaShapes(Descrizione));
                            else
                                if (Descrizione.Equals("Canali"))
                                    checkCategoriaTipologia(Descrizione, "Kgs;Kms;Kcb;Kck;Kpattern", 1, getTipologiaShapes(Descrizione));
                                else
                                    if (Descrizione.Equals("Terreni"))
                                        checkCategoriaTipologia(Descrizione, "Et;ps;phi", 1, "");
                                    else
                                        if (Descrizione.Equals("Pozzetti"))
                                            checkCategoriaTipologia(Descrizione, "", 10, getTipologiaShapes(Descrizione));
                                        else
                                            if (Descrizione.Equals("Picchetti") || Descrizione.Equals("Punti"))
                                                checkCategoriaTipologia(Descrizione, "", 10, "");
                                            else
                                                if (Descrizione.Equals("SezioniScavo"))
                                                    checkCategoriaTipologia(Descrizione, "sp_usura;sp_binder;sp_base;sp_misto;sp_fondazione;sp_ricoprimento;sp_posa", 1, getTipologiaShapes(Descrizione));
                                                else
                                                    if (Descrizione.Equals("Apparecchiature"))
                                                        checkCategoriaTipologia(Descrizione, "DN;K", 100, "");
                                                    else
                                                        if (Descrizione.Equals("Pompe"))
                                                            checkCategoriaTipologia(Descrizione, "CurvaPompa", 1, "");
                                                        else
                                                            if (Descrizione.Equals("PezziSpeciali"))
                                                                checkCategoriaTipologia(Descrizione, "DN;K", 100, "");
                                                            else
                                                                if (Descrizione.Equals("BlocchiAncoraggio"))
                                                                    checkCategoriaTipologia(Descrizione, "", 100, "");
                                                                else
                                                                    if (Descrizione.Equals("Varie"))
                                                                        checkCategoriaTipologia(Descrizione, "", 1, "");
                                                                    else
                                                                        if (Descrizione.Equals("Murature esistenti"))
                                                                            checkCategoriaTipologia(Descrizione, "[murature_esistenti]", 1, "");
                                                                        else
                                                                            if (Descrizione.Equals("Acciai carpenteria"))
                                                                                checkCategoriaTipologia(Descrizione, "[acciai_carpenteria]", 1, "");
                                                                            else
                                                                                if (Descrizione.Equals("Profilati H"))
                                                                                    checkCategoriaTipologia(Descrizione, "[profilati]", 1, "");
                                                                                else
                                                                                    checkCategoriaTipologia(Descrizione, getTipologiaParameters(Descrizione), 10, getTipologiaShapes(Descrizione));
        }//end checkTipologia

        /// <summary>
        /// crea parametro su core in archivio
        /// </summary>
        public void checkParametro(string Nome, string Categoria, string Descrizione, string Udm, string Tipo, string Limiti, string Default)
        {
            // Inserts or updates by Nome. A new parameter gets every field, and an existing one
            // has every field except Nome overwritten, so repeated calls keep the definition in
            // step with the arguments.
            csiParametro par = (csiParametro)getObject((int)ot_cost.ot_parametro, "Nome", Nome);
            if (par == null)
            {
                par = new csiParametro(this);
                par.createDataRow();
                par.setDefault();
                par.Nome = Nome;
                par.Categoria = Categoria;
                par.Descrizione = Descrizione;
                par.Udm = Udm;
                par.Tipo = Tipo;
                par.Limiti = Limiti;
                par.Default = Default;
                addNewObject(par);
            }
            else
            {
                par.Categoria = Categoria;
                par.Descrizione = Descrizione;
                par.Udm = Udm;
                par.Tipo = Tipo;
                par.Limiti = Limiti;
                par.Default = Default;
            }
        }//end checkParametro

        /// <summary>
        /// restituisce oggetto tipologia copiata dall'archivio
        /// </summary>
        /// <param name="tipologia_archivio">tipologia_archivio</param>
        /// <param name="newName">newName</param>
        public csiTipologia createTipologiaFromArchivio(csiTipologia tipologia_archivio, string newName)
        {
            // cmpTipologie must be set before this is called, because it is used directly here.
            // Both category lookups run before the new tipologia is added.
            csiCategoriaTipologia catTip_archivio = (csiCategoriaTipologia)cmpTipologie.getObject((int)ot_cost.ot_categoria_tipologia, "Descrizione", tipologia_archivio.Categoria);
            csiCategoriaTipologia catTip_core = (csiCategoriaTipologia)getObject((int)ot_cost.ot_categoria_tipologia, "Descrizione", tipologia_archivio.Categoria);

            csiTipologia tipologia_core = new csiTipologia(this);
            tipologia_core.createDataRow();
            tipologia_core.setDefault();
            // Values are copied from the archive object first, and then Nome is overwritten with
            // newName.
            tipologia_core.copyFrom(tipologia_archivio);
            tipologia_core.Nome = newName;
            addNewObject(tipologia_core);

            // The category is copied only when the archive has it and this component does not.
            // Here addNewObject runs before copyFrom, the reverse of the order used for the
            // tipologia above.
            if (catTip_archivio != null && catTip_core == null)
            {
                catTip_core = new csiCategoriaTipologia(this); 
                catTip_core.createDataRow();
                catTip_core.setDefault();
                addNewObject(catTip_core);
                catTip_core.copyFrom(catTip_archivio);
            }
            return tipologia_core;
        }//end createTipologiaFromArchivio

        /// <summary>
        /// crea tipologie da archivio se condivisa
        /// </summary>
        /// <param name="ot_type">type object</param>
        public void copyTipologieCondivise(int ot_type)
        {
            csiObject[] list = getObjects(ot_type);
            // A null from getObjects means there is nothing to copy.
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    string name = item.getVarS("Tipologia");
                    // The stored Tipologia name is resolved with archive fallback. A result owned
                    // by another component is copied in under the same Nome.
                    csiTipologia tipologia_arc = getTipologia(name, true);
                    if (tipologia_arc != null && tipologia_arc.component != this)
                    {
                        // The source category is read through tipologia_arc.component, the
                        // component that owns the tipologia that was found.
                        csiCategoriaTipologia catTip_archivio = (csiCategoriaTipologia)tipologia_arc.component.getObject((int)ot_cost.ot_categoria_tipologia, "Descrizione", tipologia_arc.Categoria);
                        csiCategoriaTipologia catTip_core = (csiCategoriaTipologia)getObject((int)ot_cost.ot_categoria_tipologia, "Descrizione", tipologia_arc.Categoria);
                        
                        csiTipologia tipologia_core = new csiTipologia(this);
                        tipologia_core.createDataRow();
                        tipologia_core.setDefault();
                        tipologia_core.copyFrom(tipologia_arc);
                        tipologia_core.Nome = tipologia_arc.Nome;
                        addNewObject(tipologia_core);

                        // As in createTipologiaFromArchivio, a local category is created and
                        // filled only when it is missing here and present at the source.
                        if (catTip_archivio != null && catTip_core == null)
                        {
                            catTip_core = new csiCategoriaTipologia(this);
                            catTip_core.createDataRow();
                            catTip_core.setDefault();
                            addNewObject(catTip_core);
                            catTip_core.copyFrom(catTip_archivio);
                        }
                    }
                }
            }
        }//end copyTipologieCondivise

        /// <summary>
        /// crea tipologie da archivio se condivisa, da sovrascrivere in subs
        /// </summary>
        public virtual void copyTipologieCondivise()
        {
            
        }//end copyTipologieCondivise

        /// <summary>
        /// restituisce valore tipologia
        /// </summary>
        /// <param name="TipologiaNome">nome tipologia</param>
        /// <param name="VarName">parameter name</param>
        /// <param name="defaultValue">default value</param>
        /// <param name="bArchivio">inizializza archivio?</param>
        public double getTipologiaValue(string TipologiaNome, string VarName, double defaultValue, bool bArchivio)
        {
            // An unresolved name returns defaultValue, and so does any exception from getVarD.
            // Callers cannot tell a stored value equal to the default from a missing one.
            double ret = defaultValue;
            csiTipologia tipologia = getTipologia(TipologiaNome, bArchivio);
            if (tipologia == null)
                return ret;
            try
            {
                ret = tipologia.getVarD(VarName);
            }
            catch
            {
            }
            return ret;
        }//end getTipologiaValue

        /// <summary>
        /// restituisce valore parametro tipologia
        /// </summary>
        /// <param name="TipologiaNome">nome tipologia</param>
        /// <param name="ParameterName">parameter name</param>
        /// <param name="defaultValue">default value</param>
        /// <param name="bArchivio">inizializza archivio?</param>
        public double getTipologiaParameter(string TipologiaNome, string ParameterName, double defaultValue, bool bArchivio)
        {
            // Follows the same pattern as getTipologiaValue, but reads a tipologia parameter
            // through getParameter instead of a variable.
            double ret = defaultValue;
            csiTipologia tipologia = getTipologia(TipologiaNome, bArchivio);
            if (tipologia == null)
                return ret;
            try
            {
                ret = tipologia.getParameter(ParameterName);
            }
            catch
            {
            }
            return ret;
        }//end getTipologiaParameter

        /// <summary>
        /// restituisce i nodi dati
        /// </summary>
        public List<csiDataNode> getDataNodes()
        {
            // Returns the TreeNodes list itself, so additions or removals by the caller change the
            // component's nodes.
            return TreeNodes;
        }//end getDataNodes

        /// <summary>
        /// controlla possibilita di inserire nodo in treenodes, da sovrascrivere in subs
        /// </summary>
        /// <param name="node">node</param>
        public virtual bool canAddNode(csiDataNode node)
        {
            // The base rule accepts every node; subclasses can override it to decide what goes
            // into TreeNodes.
            return true;
        }//end canAddNode

        /// <summary>
        /// carica le viste accessibili
        /// </summary>
        /// <param name="FileName">file name</param>
        public void LoadViews(string FileName)
        {
            string listName = "";
            string listDesc = "";
            string listDom = "";
            XmlDocument xmlDoc = new XmlDocument();
            // A null XmlResolver stops XmlDocument from resolving external resources, such as DTDs
            // or external entities, while loading.
            xmlDoc.XmlResolver = null;
            XmlNodeList nodes;
            try
            {
                xmlDoc.Load(FileName);
            }
            catch (Exception ex)
            {
                // Any load error, from a missing file to malformed XML, is rethrown as a plain
                // Exception with this prefix and the original message. The original exception is
                // not attached as the inner exception.
                throw new Exception("impossibile caricare il file tree: " + ex.Message);
            }
            // Only TreeView elements directly under a root TreeViewDataSet element are read, for
            // example <TreeViewDataSet><TreeView Name="a" Description="b"/></TreeViewDataSet>.
            nodes = xmlDoc.SelectNodes("TreeViewDataSet/TreeView");
            foreach (XmlNode node in nodes)
            {
                // The three values are reset for each element, so an attribute missing on one
                // TreeView does not keep the previous element's value.
                listName = "";
                listDesc = "";
                listDom = "";
                //leggo gli attribute di treeview
                foreach (XmlAttribute attr in node.Attributes)
                {
                    // Attribute names are matched exactly and case-sensitively, and any other
                    // attributes are ignored.
                    if (attr.Name.Equals("Name"))
                        listName = attr.Value;
                    else if (attr.Name.Equals("Description"))
                        listDesc = attr.Value;
                    else if (attr.Name.Equals("Domain"))
                        listDom = attr.Value;
                }//fine lettura singolo attributo treeview
                // The key is Name alone, or Name.Domain when Domain is present; for example Name
                // "plan" with Domain "water" gives "plan.water". Description is stored as the
                // value.
                if (listDom.Equals(""))
                    TreeViews.Add(listName, listDesc);
                else
                    TreeViews.Add(listName + "." + listDom, listDesc);
            }//fine ciclo estensione
        }//end LoadViews

        /// <summary>
        /// restituisce il numero di viste
        /// </summary>
        public int getTreeViewsCount()
        {
            return TreeViews.Count;
        }//end getTreeViewsCount

        /// <summary>
        /// restituisce il nome interno della vista
        /// </summary>
        /// <param name="index">row index</param>
        public string getTreeViewName(int index)
        {
            // index is 1-based: index 1 reads position 0 through the collection's integer indexer.
            return TreeViews[index - 1];
        }//end getTreeViewName

        /// <summary>
        /// restituisce la chiave della vista
        /// </summary>
        /// <param name="index">row index</param>
        public string getTreeViewKey(int index)
        {
            // Uses the same 1-based convention and returns the key that LoadViews stored at that
            // position, either Name or Name.Domain.
            return TreeViews.GetKey(index - 1);
        }//end getTreeViewKey

    }//end csiComponent class
}
