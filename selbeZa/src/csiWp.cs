/*
 * Base of the work packages of a schedule (activities, works): code, title, start and end dates,
 * duration in days, cost, and whether the package only groups others (Raggruppamento).
 * fDurata/fCosto, when set, give the duration from the cost and the cost from the duration;
 * KO is the start date of the schedule being drawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiWp : csiObject
    {
        public delegate double wpFunction(double value);

        /// <summary>
        /// durata in funzione del costo (se assegnata)
        /// </summary>
        public static wpFunction fDurata = null;
        /// <summary>
        /// costo in funzione della durata (se assegnata)
        /// </summary>
        public static wpFunction fCosto = null;
        /// <summary>
        /// data di inizio del cronoprogramma
        /// </summary>
        public static DateTime KO = DateTime.Today;

        public csiWp(csiComponent component) : base(component)
        {
        }

        public csiWp(csiComponent component, int index) : base(component, index)
        {
        }

        [Category("A) Generale")]
        [Description("Codice WBS (livelli separati da .)")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }

        [Category("A) Generale")]
        [Description("Titolo")]
        public string Titolo
        {
            get { return getVarS("Titolo"); }
            set { setVar("Titolo", value); }
        }

        [Category("A) Generale")]
        [Description("Raggruppamento di altre attività")]
        public bool Raggruppamento
        {
            get { return getVarB("Raggruppamento"); }
            set { setVar("Raggruppamento", value); }
        }

        [Category("B) Tempi")]
        [Description("Data di inizio")]
        public DateTime DataInizio
        {
            get { return getVarDateTime("DataInizio"); }
            set
            {
                setVar("DataInizio", value.ToShortDateString());
                setVar("Durata", DataFine.Subtract(value).Days + 1);
            }
        }

        [Category("B) Tempi")]
        [Description("Data di fine")]
        public DateTime DataFine
        {
            get { return getVarDateTime("DataFine"); }
            set
            {
                setVar("DataFine", value.ToShortDateString());
                setVar("Durata", value.Subtract(DataInizio).Days + 1);
            }
        }

        [Category("B) Tempi")]
        [Description("Durata in giorni")]
        public int Durata
        {
            get { return getVarI("Durata"); }
            set
            {
                setVar("Durata", value);
                setVar("DataFine", DataInizio.AddDays(value > 0 ? value - 1 : 0).ToShortDateString());
            }
        }

        [Category("C) Costi")]
        [Description("Costo")]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }

        /// <summary>
        /// livello nella WBS: numero delle parti del codice
        /// </summary>
        public int getLevel()
        {
            return Codice.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        /// <summary>
        /// attività di tipo ot_type che cadono (anche in parte) tra from e to, in ordine di codice;
        /// bSoloLavorazioni esclude i raggruppamenti
        /// </summary>
        public static csiObject[] getWpRange(csiComponent component, int ot_type, DateTime from, DateTime to, bool bSoloLavorazioni)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (objs == null || objs.Length == 0) return null;
            List<csiObject> list = new List<csiObject>();
            foreach (csiObject obj in objs)
            {
                csiWp wp = obj as csiWp;
                if (wp == null) continue;
                if (bSoloLavorazioni && wp.Raggruppamento) continue;
                if (wp.DataFine < from || wp.DataInizio > to) continue;
                list.Add(wp);
            }
            list.Sort(delegate (csiObject a, csiObject b) { return string.Compare(((csiWp)a).Codice, ((csiWp)b).Codice, StringComparison.Ordinal); });
            if (list.Count == 0) return null;
            return list.ToArray();
        }
    }
}
