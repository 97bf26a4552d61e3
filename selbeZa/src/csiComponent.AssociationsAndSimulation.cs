/*
 * Handles associations, type parameters, floor elevations, simulation playback and import/export
 * checks for the component. Associations are type 162 objects that link a Link1 name to a Link2
 * name through a Tipo. queryAssociazioni filters them, and the other association methods resolve
 * the linked names through csiObjectLink. Simulation records carry a date, an hour text, an object
 * Link, a variable name and a value. They feed charts and tables, or are applied to the objects
 * window by window. rec_simulate slices the interval using the simulation step and calls
 * play_simulate for each slice.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace selbeZa
{
    // forme 2D e 3D standard create nell'archivio (ID della forma)
    public enum Standard2DShape { shape_circle = 1, shape_rectangle = 2 }
    public enum Standard3DShape { shape_cylinder = 1, shape_prism = 2 }

    // tipi degli oggetti di archivio usati dal componente
    public enum ot_cost
    {
        ot_anagrafica = 100,
        ot_categoria_elemento = 105,
        ot_tipologia = 208,
        ot_parametro = 225,
        ot_categoria_tipologia = 226,
        ot_tipo = 262,
        ot_forma2D = 264,
        ot_forma3D = 265,
        ot_unit = 6900,
        ot_umidita = 6901,
        ot_temperatura = 6902,
        ot_vento = 6903,
        ot_unita_temporale = 6904,
        ot_currency = 6905,
        ot_stile_rendering = 6906
    }

    //ASSOCIAZIONI, SIMULAZIONE, TIPOLOGIE, IMPORTAZIONE/ESPORTAZIONE
    public partial class csiComponent
    {
        //liste per le combobox
        public static string[] _ListofQacc = new string[] { "(non assegnato)" };
        public static string[] _ListofTipoRetini = new string[] { "(non assegnato)" };
        public static string[] _ListofUserRetini = new string[] { "(non assegnato)" };
        // tipi di oggetto ridisegnati al cambio di uno stile
        public static int[] _ListofUpdateStile = new int[] { };

        // ultimo albero caricato (ReloadXMLIni)
        private string xmlIniFileName = "", xmlIniTreeViewName = "", xmlIniExt = "";

        //ASSOCIAZIONI (Link1 --Tipo--> Link2)
        // link1: nome oggetto ("Addetto"), oppure "Addetto.*"
        public csiObject[] queryAssociazioni(string link1, string tipo, string link2)
        {
            // The prefix matches sub-names: "Addetto" gives prefix "Addetto.", and "Addetto.*"
            // also gives "Addetto." once the asterisk is dropped. Either form matches Link1 values
            // such as "Addetto.Rossi".
            string prefix = link1.EndsWith("*") ? link1.Substring(0, link1.Length - 1) : link1 + ".";
            List<csiObject> list = new List<csiObject>();
            // Type 162 associations are pre-filtered on both Tipo and Link2. getObjects returns
            // null rather than an empty array when nothing matches, hence the check below.
            csiObject[] objs = getObjects(162, "Tipo", tipo, "Link2", link2, false);
            if (!Equals(objs, null))
                foreach (csiObject obj in objs)
                {
                    string s = obj.getVarS("Link1");
                    // With the "Addetto.*" form, the Equals test compares against the literal text
                    // that includes the asterisk, so only the prefix test matches.
                    if (s.Equals(link1) || s.StartsWith(prefix)) list.Add(obj);
                }
            // Returns an empty array, never null, when nothing matches.
            return list.ToArray();
        }

        // selezione (ot_type.ID) degli oggetti indicati dal campo link delle associazioni
        public List<string> getSelectionByAssociazioni(csiObject[] associazioni, string linkName)
        {
            List<string> list = new List<string>();
            foreach (csiObject ass in associazioni)
            {
                // Names that no longer resolve to an object are skipped. Contains removes
                // duplicates while keeping the order in which links are first seen.
                csiObject obj = csiObjectLink.getCsiObjectByName(this, ass.getVarS(linkName));
                if (!Equals(obj, null) && !list.Contains(obj.getLink())) list.Add(obj.getLink());
            }
            return list;
        }

        // seleziona nelle liste gli oggetti associati
        public void selectedObjectsAssociate(string link2, string tipo, string link1)
        {
            // Arguments are passed to queryAssociazioni in its own link1, tipo, link2 order. Only
            // the Link1 side of each association is marked.
            foreach (csiObject ass in queryAssociazioni(link1, tipo, link2))
            {
                csiObject obj = csiObjectLink.getCsiObjectByName(this, ass.getVarS("Link1"));
                if (Equals(obj, null)) continue;
                DataTable table = getDataTable(obj.csiType());
                // The flag is set only for objects whose data table has a "selected" column; other
                // types are left untouched.
                if (!Equals(table, null) && table.Columns.Contains("selected")) obj.setVar("selected", true);
            }
        }

        //LISTE DI NOMI DI COLLEGAMENTO (Oggetto.Nome)
        public string[] fillLinkNameList(int[] ot_types, bool bNotAssigned)
        {
            List<string> list = new List<string>();
            // The placeholder, when requested, is always the first entry.
            if (bNotAssigned) list.Add("(non assegnato)");
            foreach (int ot_type in ot_types)
            {
                csiObject[] objs = getObjects(ot_type);
                if (Equals(objs, null)) continue;
                // Names follow the order of ot_types, then the order of each type's rows. Types
                // with no objects add nothing.
                foreach (csiObject obj in objs) list.Add(obj.getLinkName());
            }
            return list.ToArray();
        }

        //TIPOLOGIE
        public void ClearUtilizzoTipologie()
        {
            // Object indexes are 1-based, so the loop runs from 1 to the row count inclusive.
            for (int I = 1; I <= getDataCount((int)ot_cost.ot_tipologia); I++)
                getObject((int)ot_cost.ot_tipologia, I).setVar("Utilizzata", false);
        }

        // parametro del tipo di nome dato nella categoria (es. "Acciai.carpenteria"): dal file, dal suo archivio o dai tipi base
        public double getTipoParameter(string categoria, string nome, string param, double def)
        {
            csiTipo tipo = getTipo(categoria, nome);
            // The lookup order is this component first, then the base types component if one is
            // attached.
            if (Equals(tipo, null) && !Equals(cmpTipiBase, null)) tipo = cmpTipiBase.getTipo(categoria, nome);
            // An empty parameter text counts as missing. For example, a type with no "E" value
            // returns def rather than 0.
            if (Equals(tipo, null) || tipo.getParameterS(param).Equals("")) return def;
            return tipo.getParameter(param);
        }

        // quote dei piani del modello in ordine crescente
        public double[] getQuotePiani()
        {
            // Elevations come from the type 400 objects. The method returns null, not an empty
            // array, when there are none.
            csiObject[] piani = getObjects(400);
            if (Equals(piani, null) || piani.Length == 0) return null;
            List<double> quote = new List<double>();
            foreach (csiObject piano in piani) quote.Add(piano.getVarD(csiObject.__PROP_QUOTAPC));
            // Sorting puts the floors in ascending elevation; equal elevations stay as separate
            // entries.
            quote.Sort();
            return quote.ToArray();
        }

        // oggetto modificato da codice: dati modificati e viste aggiornate
        public void changeObject(csiObject obj)
        {
            // Marks the object's whole type as modified before refreshing the views that show the
            // object.
            setModified(obj.csiType(), true);
            UpdateViews(obj, new csiRefreshMode(false, true, true), false);
        }

        // ricarica l'albero dall'ultimo file letto
        public void ReloadXMLIni()
        {
            // An empty file name means no tree has been loaded yet, so there is nothing to reload.
            if (!xmlIniFileName.Equals("")) LoadXMLIni(xmlIniFileName, xmlIniTreeViewName, xmlIniExt);
        }

        //SIMULAZIONE (registrazioni SimulRec: data, ora, Link, var, value)
        private static DateTime getSimulRecTime(csiObject rec)
        {
            DateTime t = rec.getVarDateTime("data");
            // "ora" is read as "H" or "H:MM". For example, "14:30" adds 14 hours and then 30
            // minutes to the record's date.
            string[] ora = rec.getVarS("ora").Split(':');
            // An empty or non-numeric hour makes Convert.ToInt16 throw a FormatException.
            t = t.AddHours(Convert.ToInt16(ora[0]));
            if (ora.Length > 1) t = t.AddMinutes(Convert.ToInt16(ora[1]));
            return t;
        }

        // grafico nel tempo di una variabile simulata dell'oggetto
        public csiChartData getSimulChartData(csiChartMode mode, csiObject obj, string var)
        {
            csiSimulazione sim = getSimulObject();
            csiObject[] recs = getSimulRec(obj.getLinkName(), var);
            // Returns null when there is no simulation object or no records for this object and
            // variable.
            if (Equals(sim, null) || Equals(recs, null)) return null;
            DateTime t0 = sim.getDataInizioSimul();
            csiChartData chart = new csiChartData();
            chart.Title = obj.getLinkName() + "." + var;
            csiSeriesDataChart serie = new csiSeriesDataChart(var + "(t)", "t(sec)", var, csiChartType.Line);
            foreach (csiObject rec in recs)
                serie.addPoint((getSimulRecTime(rec) - t0).TotalSeconds, rec.getVarD("value"));
            chart.addSeries(serie);
            return chart;
        }

        // tabella: una riga per istante, una colonna per variabile
        public DataTable getSimulDataTable(csiObject obj, string[] vars)
        {
            DataTable table = new DataTable(obj.getLinkName());
            table.Columns.Add("t", typeof(DateTime));
            foreach (string var in vars) table.Columns.Add(var, typeof(double));
            // Records of different variables that share a timestamp are merged into one row. Rows
            // appear in first-seen order, and variables with no record at that instant stay
            // DBNull.
            Dictionary<DateTime, DataRow> rows = new Dictionary<DateTime, DataRow>();
            foreach (string var in vars)
            {
                csiObject[] recs = getSimulRec(obj.getLinkName(), var);
                if (Equals(recs, null)) continue;
                foreach (csiObject rec in recs)
                {
                    DateTime t = getSimulRecTime(rec);
                    DataRow dr;
                    if (!rows.TryGetValue(t, out dr))
                    {
                        dr = table.NewRow();
                        dr["t"] = t;
                        rows.Add(t, dr);
                        table.Rows.Add(dr);
                    }
                    dr[var] = rec.getVarD("value");
                }
            }
            return table;
        }

        // applica agli oggetti i valori registrati nell'intervallo
        public void play_simulate(DateTime from, DateTime to, bool bUpdateDraw)
        {
            csiRefreshMode rm = new csiRefreshMode(false, true, true);
            // Each record's value is written as text onto the object named in its Link field.
            // Records whose Link does not resolve are skipped.
            foreach (csiObject rec in getSimulRec(from, to, "", ""))
            {
                csiObject obj = csiObjectLink.getCsiObjectByName(this, rec.getVarS("Link"));
                if (Equals(obj, null)) continue;
                obj.setVar(rec.getVarS("var"), rec.getVarS("value"));
                if (bUpdateDraw) UpdateViews(obj, rm, true);
            }
        }

        // riproduce le registrazioni passo per passo dall'inizio alla fine
        public void rec_simulate(DateTime from, DateTime to, bool bUpdateDraw)
        {
            csiSimulazione sim = getSimulObject();
            if (Equals(sim, null)) return;
            // A step of zero or less would keep t from advancing and loop forever, so the method
            // returns early.
            double passo = ExtDateTime.getTotalSeconds(sim.Passo);
            if (passo <= 0) return;
            // Both ends are inclusive. For example, from 0s to 10s with a 5s step plays the
            // windows [0,5], [5,10] and [10,15].
            for (DateTime t = from; t <= to; t = t.AddSeconds(passo))
            {
                play_simulate(t, t.AddSeconds(passo), bUpdateDraw);
                // The simulation's current date tracks the start of the window just played.
                sim.DataCorrente = t;
            }
            if (bUpdateDraw)
            {
                // When drawing is on, views 2 and 3 are refreshed once after the whole run, in
                // addition to the per-object updates.
                UpdateViews(2);
                UpdateViews(3);
            }
        }

        //IMPORTAZIONE/ESPORTAZIONE: prevista se convert.ini ha la sezione Import.<Oggetto><ext> / Export.<Oggetto><ext>
        public bool CanImportShapefile(int ot_type) { return new csiConvert(this).readImportConvertInfo(ot_type, ".shp"); }
        public bool CanImportExcel(int ot_type) { return new csiConvert(this).readImportConvertInfo(ot_type, ".xls"); }
        public bool CanImportLandXML(int ot_type) { return new csiConvert(this).readImportConvertInfo(ot_type, ".landxml"); }
        public bool CanExportShapefile(int ot_type) { return new csiConvert(this).readExportConvertInfo(ot_type, ".shp"); }
        public bool CanExportExcel(int ot_type) { return new csiConvert(this).readExportConvertInfo(ot_type, ".xls"); }
    }
}
