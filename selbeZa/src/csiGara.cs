/*
 * Models a public tender and works out its result under one of two award criteria. Its settings
 * are kept as named variables, and participants, commissioners, technical elements and score rows
 * are read from the owning component as typed object lists. check() must run before any
 * calculation: it clears the component's messages and loads the participant, commissioner and
 * element arrays that the calc and crea methods then walk, and it refuses to go on once it has
 * posted a message. recalc("@calc") dispatches on Criterio either to the lowest-price routine,
 * which marks excluded, anomalous and winning bids, or to the weighted routine, which adds time,
 * price and technical scores per participant. The static formula lists serve both as dropdown
 * values and as the numbered choices read by the score switches, and ExecuteAction rewrites them
 * with current figures; the print routines fill docx templates with an award report or with
 * pairwise comparison tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Gestisce una gara di appalto
    /// </summary>
    public class csiGara : csiObject
    {

        /// <summary>
        /// The position of each criterion matters. recalc and check compare Criterio with entry 0
        /// (lowest price) and entry 1 (weighted offer), while getHideProperties tests only for the
        /// substrings "basso" and "vantaggiosa".
        /// </summary>
        public static string[] _ListofCriteri = new string[2] {"Prezzo più basso",
                                                               "Offerta economicamente più vantaggiosa" };
        public static string[] _ListofMetodi =  new string[1] {"Aggregativo-compensatore" };

        /// <summary>
        /// calcPunteggioOffertaTecnica runs the pairwise scoring only when ExtStrings.indexOf gives
        /// 1 for AssegnaCoefficienti. The code reads that index as one-based, so this is the first
        /// entry. Any other value falls to calcDiscrezionale.
        /// </summary>
        public static string[] _ListofCriterioCoefficienti = new string[2] { "Confronto a coppie",
                                                                             "Discrezionale" };

        /// <summary>
        /// Positions here must match cases 1 to 6 in calcPunteggioOffertaEconomica, because
        /// calcOffertaEconomica passes the list position of FormulaPrezzo as the formula number.
        /// The array is public and static, and ExecuteAction replaces it with texts carrying
        /// current numbers, so every tender object in the process sees the same list.
        /// </summary>
        public static string[] _ListofFormulePrezzo = new string[6] { "Pb-k*Pb[Pmax-Pi]/[Pmax-Pmin]",
                                                                      "Pb-k*Pb*[Pi-Pmin]/[Pmax-Pmin]",
                                                                      "Pb-k*Pb*[Pi-Pmin]/[BA-Pmin]",
                                                                      "Pb*Pmin/Pi",
                                                                      "Pb*[1+(Pmax/BA)]/[1+Pi/BA]",
                                                                      "[BA+Pmin]/[BA+Pi]" };

        /// <summary>
        /// Same scheme as the price list: position 1 selects the only case in
        /// calcPunteggioOffertaTempo, and ExecuteAction rewrites the entry with the current Durata.
        /// </summary>
        public static string[] _ListofFormuleTempo = new string[1] { "(BA-Ti)/(BA-Tmin)" };

        /// <summary>
        /// Supplies dropdown values for the string properties that carry this converter, picking
        /// the list by property name. Exclusive values mean the grid offers only list entries, not
        /// free text. The static arrays are read at call time, so a list rebuilt by ExecuteAction
        /// shows in the next dropdown. A property name not matched here gets null.
        /// </summary>
        public class GareStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "Metodo")
                    return new TypeConverter.StandardValuesCollection(csiGara._ListofMetodi);
                else if (context.PropertyDescriptor.Name == "Criterio")
                    return new TypeConverter.StandardValuesCollection(csiGara._ListofCriteri);
                else if (context.PropertyDescriptor.Name == "FormulaPrezzo")
                    return new TypeConverter.StandardValuesCollection(csiGara._ListofFormulePrezzo);
                else if (context.PropertyDescriptor.Name == "FormulaTempo")
                    return new TypeConverter.StandardValuesCollection(csiGara._ListofFormuleTempo);
                else if (context.PropertyDescriptor.Name == "AssegnaCoefficienti")
                    return new TypeConverter.StandardValuesCollection(csiGara._ListofCriterioCoefficienti);
                else return null;
            }
        }

        private const string catAppalto = "A) Appalto";
        private const string catPrezzoMinimo = "B) Prezzo più basso";
        private const string catOffertaEconomica = "C) Offerta economicamente più vantaggiosa";
        private const string catRiepilogo = "R) Riepilogo";

        /// <summary>
        /// Filled by check() from the component and reused by the calc and crea methods without
        /// reloading. commissari and elementi are loaded only when Criterio is the second
        /// criterion.
        /// </summary>
        private csiObject[] commissari = null;
        private csiObject[] partecipanti = null;
        private csiObject[] elementi = null;
        private csiObject[] punteggi = null;
        /// <summary>
        /// punteggiCoppie is refreshed by calcPunteggiACoppie and punteggi by
        /// calcPunteggioOffertaTecnica, each from the component's current rows.
        /// </summary>
        private csiObject[] punteggiCoppie = null;

        public csiGara(csiComponent component) : base(component, 0)
        {
        }

        public csiGara(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
        }

        public override string objectName()
        {
            return ("Gara");
        }

        public override int csiType()
        {
            return (331);
        }

        public override int getIcon(int mode)
        {
            return (1112);
        }

        public override bool isSingle()
        {
            return (true);
        }

        /// <summary>
        /// Ente and Aggiudicatario are the two fields that find() fills from the registry list and
        /// that use the find editor. They get mode 1 and every other key gets 0.
        /// </summary>
        public override int getArchivioMode(string key)
        {
            if (key.Equals("Ente") || key.Equals("Aggiudicatario"))
                return (1);
            else return (0);
        }

        /// <summary>
        /// Hides the result fields of the criterion that is not selected, by testing Criterio for a
        /// substring. With Criterio at either list value exactly one of the two groups is hidden.
        /// Example: "Prezzo più basso" contains "basso" but not "vantaggiosa", so the
        /// weighted-score fields are hidden.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            if (!this.Criterio.Contains("basso"))
            {
                list.Add("nOfferte");
                list.Add("sommaRibassi");
                list.Add("mediaRibassi");
                list.Add("mediaScarti");
                list.Add("sogliaAnomalia");
                list.Add("ribassoAggiudicato");
                list.Add("NumAnomali");
            }
            if (!this.Criterio.Contains("vantaggiosa"))
            {
                list.Add("Metodo");
                list.Add("AssegnaCoefficienti");
                list.Add("OffertaTecnica");
                list.Add("OffertaTempo");
                list.Add("FormulaTempo");
                list.Add("OffertaEconomica");
                list.Add("FormulaPrezzo");
                list.Add("k");
                list.Add("NumElementiOffertaTecnica");
            }
            return (list.ToArray());
        }

        public override bool isCalcObj()
        {
            return (true);
        }

        /// <summary>
        /// For Ente and Aggiudicatario, opens a selection list of registry entries. It copies
        /// address, town, province and postal code into the matching hidden fields and returns the
        /// chosen Nominativo as the new field value. If nothing is chosen it returns "" and leaves
        /// the address fields as they were. Any other variable gets its value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Ente"))
            {
                csiAnagrafica obj = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", true);
                if (!object.Equals(obj, null))
                {
                    setVar("EnteIndirizzo", obj.Indirizzo);
                    setVar("EnteComune", obj.Comune);
                    setVar("EnteProvincia", obj.Provincia);
                    setVar("EnteCAP", obj.CAP);
                    return (obj.Nominativo);
                }
                else return ("");
            }
            else if (varname.Equals("Aggiudicatario"))
            {
                csiAnagrafica obj = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", true);
                if (!object.Equals(obj, null))
                {
                    setVar("AggiudicatarioIndirizzo", obj.Indirizzo);
                    setVar("AggiudicatarioComune", obj.Comune);
                    setVar("AggiudicatarioProvincia", obj.Provincia);
                    setVar("AggiudicatarioCAP", obj.CAP);
                    return (obj.Nominativo);
                }
                else return ("");
            }
            else return (value);
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;
            return (cmds);
        }


        /// <summary>
        /// Action 1 builds the score matrix and action 3 the comparison pairs; 4 only returns true,
        /// and 2 falls through to false. Action 99 carries the name of a changed property in param3
        /// and rebuilds whichever formula list shows that value.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (action)
            {
                case 1:
                    this.creaMatricePunteggi();
                    return (true);
                case 2:
                    break;
                case 3:
                    this.creaCoppieDiConfronto();
                    return (true);
                case 4:
                    return (true);
                case 99:
                    if (param3.Equals("Durata") || param3.Equals("OffertaTempo"))
                    {
                        // Takes the current formula's position in the old list, rebuilds the list
                        // with the new figures and selects the entry at the same position, so the
                        // user's choice survives the text change. The result is read as one-based,
                        // and 0 falls back to the first entry. Example: Durata 180 turns the entry
                        // into "(180-Ti)/(180-Tmin)".
                        int val1 = ExtStrings.indexOf(this.FormulaTempo, _ListofFormuleTempo);
                        _ListofFormuleTempo = this.getFormuleTempo();
                        if (val1 > 0)
                            this.FormulaTempo = _ListofFormuleTempo[val1 - 1];
                        else this.FormulaTempo = _ListofFormuleTempo[0];
                    }
                    else if (param3.Equals("OffertaEconomica") || param3.Equals("k") || param3.Equals("ImportoGara"))
                    {
                        // Same position-keeping swap for the price formulas, triggered by any of
                        // the three values that appear in their text.
                        int val1 = ExtStrings.indexOf(this.FormulaPrezzo, _ListofFormulePrezzo);
                        _ListofFormulePrezzo = this.getFormulePrezzo();
                        if(val1 > 0)
                            this.FormulaPrezzo = _ListofFormulePrezzo[val1-1];
                        else this.FormulaPrezzo = _ListofFormulePrezzo[0];
                    }
                    return (true);
            }
            return (false);
        }

        /// <summary>
        /// Puts Durata in place of BA in the single time formula text.
        /// </summary>
        public string[] getFormuleTempo()
        {
            string[] formuleTempo = new string[1];
            formuleTempo[0] = "(" + this.Durata + "-Ti)/(" + this.Durata + "-Tmin)";
            return (formuleTempo);
        }

        /// <summary>
        /// Builds the six price formula texts in the order of the static list, with
        /// OffertaEconomica as Pb, ImportoGara as BA, and k times OffertaEconomica written as one
        /// number. The numbers are formatted by ToString in the current culture. Example:
        /// OffertaEconomica 30, k 0.5 and ImportoGara 100000 give "30-15*[Pmax-Pi]/[Pmax-Pmin]"
        /// first and "[100000+Pmin]/[100000+Pi]" last. When k is 0 the first three texts drop the
        /// subtraction.
        /// </summary>
        public string[] getFormulePrezzo()
        {
            string[] formulePrezzo = new string[6];
            string bal = this.ImportoGara.ToString();
            string oec = this.OffertaEconomica.ToString();
            string oecksh = (this.k * this.OffertaEconomica).ToString();

            if (this.k != 0)
            {
                formulePrezzo[0] = oec + "-" + oecksh + "*[Pmax-Pi]/[Pmax-Pmin]";
                formulePrezzo[1] = oec + "-" + oecksh + "*[Pi-Pmin]/[Pmax-Pmin]";
                formulePrezzo[2] = oec + "-" + oecksh + "*[Pi-Pmin]/[" + this.ImportoGara.ToString() + "-Pmin]";
            }
            else
            {
                formulePrezzo[0] = oec + "*[Pmax-Pi]/[Pmax-Pmin]";
                formulePrezzo[1] = oec + "*[Pi-Pmin]/[Pmax-Pmin]";
                formulePrezzo[2] = oec + "*[Pi-Pmin]/[" + this.ImportoGara.ToString() + "-Pmin]";
            }
            formulePrezzo[3] = oec + "*Pmin/Pi";
            formulePrezzo[4] = oec + "*[1+(Pmax/" + bal + ")]/[1+Pi/" + this.ImportoGara.ToString() + "]";
            formulePrezzo[5] = "[" + bal + "+Pmin]/[" + bal + "+Pi]";
            return (formulePrezzo);
        }

        /// <summary>
        /// Replaces all pair rows (type 337) with one blank row for every commissioner, technical
        /// element and unordered pair of participants, to be scored later. With 2 commissioners, 3
        /// elements and 4 participants that is 2 × 3 × 6 = 36 rows. Nothing changes if check()
        /// fails.
        /// </summary>
        public void creaCoppieDiConfronto()
        {
            if (!this.check()) return;
            this.component.clearData(337);
            foreach (csiObject c in this.commissari)
            {
                foreach (csiObject c1 in this.elementi)
                {
                    // i is one-based and j starts at i + 1, so each pair is made once, with the
                    // earlier participant in list order as A.
                    for (int i = 1; i <= this.partecipanti.Length; i++)
                    {
                        csiObject p1 = this.partecipanti[i - 1];
                        for (int j = i + 1; j <= this.partecipanti.Length; j++)
                        {
                            if (i == j)
                                continue;
                            csiObject p2 = this.partecipanti[j - 1];
                            // Generated rows here and below follow the same order: createDataRow,
                            // setDefault, field values, then addNewObject.
                            csiPunteggioACoppieOffertaTecnica pun = new csiPunteggioACoppieOffertaTecnica(this.component);
                            pun.createDataRow();
                            pun.setDefault();
                            pun.Commissario = c.getVarS("Nominativo");
                            pun.ElementoTecnico = c1.getVarS("Descrizione");
                            pun.PartecipanteA = p1.getVarS("Nominativo");
                            pun.PartecipanteB = p2.getVarS("Nominativo");
                            this.component.addNewObject(pun);
                        }
                    }
                }
            }
            // The count is read back from the component after the loop, so the message reports how
            // many rows of type 337 it now holds.
            int number = this.component.getDataCount(337);
            csiActionCommand.ShowMessage(this.component, this, "Create " + number.ToString() + " coppie di confronto");
        }

        /// <summary>
        /// Replaces all technical score rows (type 335) with one row per commissioner, element and
        /// participant. Punteggio keeps its default for later entry. With 2 commissioners, 3
        /// elements and 4 participants that gives 24 rows.
        /// </summary>
        public void creaMatricePunteggi()
        {
            if (!this.check()) return;
            this.component.clearData(335);
            foreach (csiObject c in this.commissari)
            {
                foreach (csiObject c1 in this.elementi)
                {
                    foreach (csiObject p1 in this.partecipanti)
                    {
                        csiPunteggioOffertaTecnica pun = new csiPunteggioOffertaTecnica(this.component);
                        pun.createDataRow();
                        pun.setDefault();
                        pun.Commissario = c.getVarS("Nominativo");
                        pun.Partecipante = p1.getVarS("Nominativo");
                        pun.ElementoTecnico = c1.getVarS("Descrizione");
                        this.component.addNewObject(pun);
                    }
                }
            }
            int number = this.component.getDataCount(335);
            csiActionCommand.ShowMessage(this.component, this, "Create " + number.ToString() + " voci di punteggio");
        }

        /// <summary>
        /// Shortest offered duration (Tmin), or 0 when there are no participants. It starts from
        /// the first participant's Durata, so the loop only looks for smaller values.
        /// </summary>
        public double calcTmin()
        {
            if (object.Equals(this.partecipanti, null) || this.partecipanti.Length == 0) return (0);
            double tmin = this.partecipanti[0].getVarI("Durata");
            foreach (csiObject p in this.partecipanti)
            {
                csiPartecipanteGara part = (csiPartecipanteGara)p;
                if (part.Durata < tmin)
                    tmin = part.Durata;
            }
            return (tmin);
        }

        /// <summary>
        /// Lowest offer (Pmin) here and highest (Pmax) below, with the same start-from-first scan
        /// and 0 for no participants.
        /// </summary>
        public double calcPmin()
        {
            if (object.Equals(this.partecipanti, null) || this.partecipanti.Length == 0) return (0);
            double pmin = this.partecipanti[0].getVarD("OffertaEconomica");
            foreach (csiObject p in this.partecipanti)
            {
                csiPartecipanteGara part = (csiPartecipanteGara)p;
                if (part.OffertaEconomica < pmin)
                    pmin = part.OffertaEconomica;
            }
            return (pmin);
        }

        public double calcPmax()
        {
            if (object.Equals(this.partecipanti, null) || this.partecipanti.Length == 0) return (0);
            double pmax = this.partecipanti[0].getVarD("OffertaEconomica");
            foreach (csiObject p in this.partecipanti)
            {
                csiPartecipanteGara part = (csiPartecipanteGara)p;
                if (part.OffertaEconomica > pmax)
                    pmax = part.OffertaEconomica;
            }
            return (pmax);
        }

        /// <summary>
        /// Turns the pairwise comparisons into one coefficient per commissioner, element and
        /// participant, replacing the score rows of type 335. A participant earns the absolute
        /// score of each pair it wins: as A when the score is positive, as B when it is negative. A
        /// score of 0 credits neither. Each sum is then divided by the best sum for the same
        /// commissioner and element, so the best participant gets 1.
        /// </summary>
        public void calcPunteggiACoppie()
        {
            // commissari, elementi and partecipanti are used as last loaded by check().
            this.punteggiCoppie = this.component.getObjects(337);
            this.component.clearData(335);
            foreach (csiObject comm in this.commissari)
            {
                foreach (csiObject elem in this.elementi)
                {
                    // The first pass over the participants finds only the largest sum. The second
                    // pass recomputes each sum while writing the rows.
                    int somma_prv_max = 0;
                    foreach (csiObject part in this.partecipanti)
                    {
                        int somma_prv = 0;
                        foreach (csiObject pun in this.punteggiCoppie)
                        {
                            if (pun.getVarS("Commissario").Equals(comm.getVarS("Nominativo")) &&
                                 pun.getVarS("ElementoTecnico").Equals(elem.getVarS("Descrizione")))
                            {
                                int punteggio = pun.getVarI("Punteggio");
                                if (pun.getVarS("PartecipanteA").Equals(part.getVarS("Nominativo")) && (punteggio == 1 || punteggio > 0))
                                    somma_prv += Math.Abs(punteggio);
                                else if (pun.getVarS("PartecipanteB").Equals(part.getVarS("Nominativo")) && (punteggio == 1 || punteggio < 0))
                                    somma_prv += Math.Abs(punteggio);
                            }
                        }
                        if (somma_prv_max < somma_prv)
                            somma_prv_max = somma_prv;
                    }
                    foreach (csiObject part in this.partecipanti)
                    {
                        csiPunteggioOffertaTecnica pun = new csiPunteggioOffertaTecnica(this.component);
                        pun.createDataRow();
                        pun.setDefault();
                        pun.Commissario = comm.getVarS("Nominativo");
                        pun.Partecipante = part.getVarS("Nominativo");
                        pun.ElementoTecnico = elem.getVarS("Descrizione");
                        pun.Punteggi = 0;
                        foreach (csiObject pun2 in this.punteggiCoppie)
                        {
                            if (pun2.getVarS("Commissario").Equals(comm.getVarS("Nominativo")) &&
                                pun2.getVarS("ElementoTecnico").Equals(elem.getVarS("Descrizione")))
                            {
                                int punteggio = pun2.getVarI("Punteggio");
                                if (pun2.getVarS("PartecipanteA").Equals(part.getVarS("Nominativo")) && (punteggio == 1 || punteggio > 0))
                                    pun.Punteggi += Math.Abs(punteggio);
                                else if (pun2.getVarS("PartecipanteB").Equals(part.getVarS("Nominativo")) && (punteggio == 1 || punteggio < 0))
                                    pun.Punteggi += Math.Abs(punteggio);
                            }
                        }
                        // Example: pairs X–Y scored 3, X–Z scored -2 and Y–Z scored 1 give sums X
                        // 3, Y 1, Z 2. The maximum is 3, so the coefficients are 1, 0.333 and
                        // 0.667. When nobody won any points the maximum is 0 and each coefficient
                        // is set to 0 instead of dividing.
                        if (somma_prv_max != 0)
                            pun.Punteggio = (double)pun.Punteggi / somma_prv_max;
                        else pun.Punteggio = 0;
                        pun.Punteggio = pun.Punteggio;
                        this.component.addNewObject(pun);
                    }
                }
            }
            csiActionCommand.ShowMessage(this.component, this, "Calcolo effettuato con successo");
        }

        /// <summary>
        /// Only reports success. The type-335 rows are then used as they stand, so with
        /// discretionary coefficients they must already hold the commissioners' values.
        /// </summary>
        public void calcDiscrezionale()
        {
            csiActionCommand.ShowMessage(this.component, this, "Calcolo effettuato con successo");
        }

        /// <summary>
        /// Sets each participant's time score. tipo is the list position of FormulaTempo, and only
        /// 1 is handled; other values leave the scores as they were. Example: Durata 200, Tmin 150
        /// and an offer of 180 days give (200 - 180) / (200 - 150) = 0.4.
        /// </summary>
        public void calcPunteggioOffertaTempo(int tipo)
        {
            double ba = this.Durata;
            double tmin = this.calcTmin();
            foreach (csiObject p in this.partecipanti)
            {
                csiPartecipanteGara part = (csiPartecipanteGara)p;
                double ti = part.Durata;
                switch (tipo)
                {
                    case 1:
                        part.PunteggioOffertaTempo = (ba - ti) / (ba - tmin);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets each participant's price score with the formula chosen by tipo, the list position
        /// of FormulaPrezzo, using OffertaEconomica as Pb and ImportoGara as BA. A tipo outside 1
        /// to 6 changes nothing. Pmin and Pmax are taken over all participants once, before the
        /// loop.
        /// </summary>
        public void calcPunteggioOffertaEconomica(int tipo, double k)
        {
            double pb = this.OffertaEconomica;
            double ba = this.ImportoGara;
            double pmin = this.calcPmin();
            double pmax = this.calcPmax();

            foreach (csiObject p in this.partecipanti)
            {
                csiPartecipanteGara part = (csiPartecipanteGara)p;
                double pi = part.OffertaEconomica;
                switch (tipo)
                {
                    case 1:
                        // When all offers are equal, cases 1 and 2 give every participant pb -
                        // k*pb instead of dividing by zero. Example for case 1: pb 30, k 0.2, Pmin
                        // 80000, Pmax 100000 and an offer of 90000 give 24 × 10000 / 20000 = 12.
                        part.PunteggioOffertaEconomica = (pmax != pmin) ? (pb - k * pb) * (pmax - pi) / (pmax - pmin) : pb - k * pb;
                        break;
                    case 2:
                        part.PunteggioOffertaEconomica = (pmax != pmin) ? (pb - k * pb) * (pi - pmin) / (pmax - pmin) : pb - k * pb;
                        break;
                    case 3:
                        part.PunteggioOffertaEconomica = (pb - k * pb) * (pi - pmin) / (ba - pmin);
                        break;
                    case 4:
                        // Example: pb 30, Pmin 80000 and an offer of 90000 give 30 × 80000 / 90000
                        // ≈ 26.67.
                        part.PunteggioOffertaEconomica = pb * pmin / pi;
                        break;
                    case 5:
                        part.PunteggioOffertaEconomica = pb * (1 + pmax / ba) / (1 + pi / ba);
                        break;
                    case 6:
                        part.PunteggioOffertaEconomica = (ba + pmin) / (ba + pi);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds each participant's technical score in three passes over the coefficient rows. The
        /// first pass finds the best average per element, the second the weighted total per
        /// participant, and the third writes one row per participant and element. The coefficients
        /// come from the pairwise routine when AssegnaCoefficienti is the first list entry,
        /// otherwise from the rows already entered.
        /// </summary>
        public void calcPunteggioOffertaTecnica()
        {
            if (ExtStrings.indexOf(this.AssegnaCoefficienti, _ListofCriterioCoefficienti) == 1)
                this.calcPunteggiACoppie();
            else this.calcDiscrezionale();
            // The type-335 rows are reloaded here because the pairwise routine may just have
            // rewritten them.
            this.punteggi = this.component.getObjects(335);

            // For each element, PunteggioMax becomes the highest average coefficient any
            // participant reached. Each participant's sum is divided by commissari.Length,
            // whatever number of rows matched.
            foreach (csiObject elem in this.elementi)
            {
                csiElementoOffertaTecnica ee = (csiElementoOffertaTecnica)elem;
                ee.PunteggioMax = 0;
                foreach (csiObject part in this.partecipanti)
                {
                    csiPartecipanteGara pg = (csiPartecipanteGara)part;
                    double somma_prv = 0;
                    foreach (csiObject p in this.punteggi)
                    {
                        csiPunteggioOffertaTecnica po = (csiPunteggioOffertaTecnica)p;
                        if (po.Partecipante.Equals(pg.Nominativo) && po.ElementoTecnico.Equals(ee.Descrizione))
                            somma_prv += po.Punteggio;
                    }
                    somma_prv /= this.commissari.Length;
                    if (ee.PunteggioMax < somma_prv)
                        ee.PunteggioMax = somma_prv;
                }
            }

            // Each participant's total is the sum over elements of average / PunteggioMax × Punti,
            // so the best participant in an element gets its full Punti. Example: element worth
            // 20, best average 0.75; a participant averaging 0.5 gets 0.5 / 0.75 × 20 ≈ 13.33. An
            // element whose maximum is 0 adds nothing and posts a message.
            foreach (csiObject part in this.partecipanti)
            {
                csiPartecipanteGara pg = (csiPartecipanteGara)part;
                double po = 0;
                foreach (csiObject elem in this.elementi)
                {
                    csiElementoOffertaTecnica ee = (csiElementoOffertaTecnica)elem;
                    if (ee.PunteggioMax == 0)
                    {
                        this.component.addMessage("Punteggio max per l'elemento = 0");
                        continue;
                    }
                    double somma_prv = 0;
                    foreach (csiObject p in this.punteggi)
                    {
                        csiPunteggioOffertaTecnica po2 = (csiPunteggioOffertaTecnica)p;
                        if (po2.Partecipante.Equals(pg.Nominativo) && po2.ElementoTecnico.Equals(ee.Descrizione))
                            somma_prv += po2.Punteggio;
                    }
                    somma_prv /= this.commissari.Length;
                    somma_prv /= ee.PunteggioMax;
                    po += somma_prv * ee.Punti;
                }
                pg.PunteggioOffertaTecnica = po;
            }

            // Replaces the per-element rows (type 379). po is reset after each row, so each row
            // holds only that element's share, rounded to two decimals. A zero maximum gives 0
            // here without a message.
            this.component.clearData(379);
            foreach (csiObject part in this.partecipanti)
            {
                csiPartecipanteGara pg = (csiPartecipanteGara)part;
                double po = 0;
                foreach (csiObject elem in this.elementi)
                {
                    csiElementoOffertaTecnica ee = (csiElementoOffertaTecnica)elem;
                    double somma_prv = 0;
                    foreach (csiObject p in this.punteggi)
                    {
                        csiPunteggioOffertaTecnica po2 = (csiPunteggioOffertaTecnica)p;
                        if (po2.Partecipante.Equals(pg.Nominativo) && po2.ElementoTecnico.Equals(ee.Descrizione))
                            somma_prv += po2.Punteggio;
                    }
                    somma_prv /= this.commissari.Length;
                    if (ee.PunteggioMax != 0)
                        somma_prv /= ee.PunteggioMax;
                    else somma_prv = 0;
                    po += somma_prv * ee.Punti;

                    csiPunteggioElementoOffertaTecnica pe = new csiPunteggioElementoOffertaTecnica(this.component, 0);
                    pe.createDataRow();
                    pe.setDefault();
                    pe.setVar("Partecipante", pg.Nominativo);
                    pe.ElementoTecnico = ee.Descrizione;
                    pe.Punteggio = Math.Round(po, 2);
                    this.component.addNewObject(pe);
                    po = 0;
                }
            }
        }

        /// <summary>
        /// Lowest-price award: removes the top and bottom tenth of the bids, averages the rest,
        /// sets the anomaly threshold and awards a bid that is neither removed nor above the
        /// threshold. Results go to the read-only summary fields and to each bid's Stato, which
        /// NumEsclusi and NumAnomali count.
        /// </summary>
        public void calcPrezzoMinimo()
        {
            // soglia is 10% of the participant count rounded up. Example: 12 participants give
            // 1.2, truncated to 1 and then raised to 2; a single participant gives 0.1, so soglia
            // is 1.
            double val = (this.partecipanti.Length) * 0.1;
            int soglia = (int)Math.Truncate(val);
            if (val - (int)val > 0)
                soglia++;

            // Stato is cleared on every bid first, so a rerun starts from scratch. Then the first
            // soglia and the last soglia bids of the list fetched with the Ribasso key are marked
            // Escluso. With very few bids the two ends overlap: a single bid is both first and
            // last, so it is excluded.
            csiObject[] items = this.component.getObjectsFS(332, "", "Ribasso");
            foreach (csiObject item in items)
                item.setVar("Stato", "");
            for (int i = 1; i <= soglia; i++)
                items[i - 1].setVar("Stato", "Escluso");
            for (int i = items.Length; i > items.Length - soglia; i--)
                items[i - 1].setVar("Stato", "Escluso");

            // Sum and mean of the discounts of the bids still in play. With none left, the mean
            // stays 0.
            int numOfferte = 0;
            double sommaRibassi = 0;
            double mediaRibassi = 0;
            for (int i = 1; i <= items.Length; i++)
                if (!items[i - 1].getVarS("Stato").Equals("Escluso"))
                {
                    sommaRibassi += items[i - 1].getVarD("Ribasso");
                    numOfferte++;
                }
            this.setVar("nOfferte", numOfferte);
            this.setVar("sommaRibassi", sommaRibassi);
            if (numOfferte > 0)
                mediaRibassi = sommaRibassi / numOfferte;
            this.setVar("mediaRibassi", mediaRibassi);

            // mediaScarti is the mean amount by which the discounts above the mean exceed it, and
            // the threshold is the mean plus that amount. Example: remaining discounts 10, 12, 14
            // and 20 give a mean of 14, one excess of 6 and a threshold of 20.
            int val2 = 0;
            double mediaScarti = 0;
            for (int i = 1; i <= items.Length; i++)
                if (!items[i - 1].getVarS("Stato").Equals("Escluso"))
                {
                    double ribasso = items[i - 1].getVarD("Ribasso");
                    if (ribasso > mediaRibassi)
                    {
                        mediaScarti += ribasso - mediaRibassi;
                        val2++;
                    }
                }
            if (val2 > 0)
                mediaScarti /= val2;
            this.setVar("mediaScarti", mediaScarti);
            this.setVar("sogliaAnomalia", mediaRibassi + mediaScarti);

            // Only a bid strictly above the threshold becomes Anomalo, so in the example the 20
            // stays valid. The threshold is read back through the property, so the value just
            // stored is the one compared.
            for (int i = 1; i <= items.Length; i++)
                if (!items[i - 1].getVarS("Stato").Equals("Escluso"))
                {
                    double ribasso = items[i - 1].getVarD("Ribasso");
                    if (ribasso > this.sogliaAnomalia)
                        items[i - 1].setVar("Stato", "Anomalo");
                }

            // Walks from the end of the list and awards the first bid that is neither excluded nor
            // anomalous. It copies that bid's name and, when the registry has an entry with that
            // Nominativo, its address. If every bid is excluded or anomalous nothing is awarded
            // and Aggiudicatario keeps its earlier value.
            for (int i = items.Length; i >= 1; i--)
                if (!items[i - 1].getVarS("Stato").Equals("Escluso")
                    && !items[i - 1].getVarS("Stato").Equals("Anomalo"))
                {
                    items[i - 1].setVar("Stato", "Aggiudicatario");
                    this.setVar("Aggiudicatario", items[i - 1].getVar("Nominativo"));
                    csiAnagrafica aggiudicatario = (csiAnagrafica)this.component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", this.Aggiudicatario);
                    if (aggiudicatario != null)
                    {
                        this.setVar("AggiudicatarioIndirizzo", aggiudicatario.Indirizzo);
                        this.setVar("AggiudicatarioComune", aggiudicatario.Comune);
                        this.setVar("AggiudicatarioProvincia", aggiudicatario.Provincia);
                        this.setVar("AggiudicatarioCAP", aggiudicatario.CAP);
                    }
                    this.setVar("ribassoAggiudicato", items[i - 1].getVarD("Ribasso"));
                    break;
                }
        }

        /// <summary>
        /// The three partial scores must all be computed before the total adds them. Time and price
        /// formulas are picked by list position, and the technical step also rewrites the score
        /// rows.
        /// </summary>
        public void calcOffertaEconomica()
        {
            this.calcPunteggioOffertaTempo(ExtStrings.indexOf(this.FormulaTempo, _ListofFormuleTempo));
            this.calcPunteggioOffertaEconomica(ExtStrings.indexOf(this.FormulaPrezzo, _ListofFormulePrezzo), this.k);
            this.calcPunteggioOffertaTecnica();
            foreach (csiObject p in this.partecipanti)
            {
                csiPartecipanteGara part = (csiPartecipanteGara)p;
                part.PunteggioTotale = part.PunteggioOffertaTecnica + part.PunteggioOffertaTempo + part.PunteggioOffertaEconomica;
            }
        }

        public override bool recalc(string name)
        {
            if (name.Equals("@calc"))
            {
                if (!check()) return (true);
                if (this.Criterio.Equals(_ListofCriteri[0]))
                    this.calcPrezzoMinimo();
                else if (this.Criterio.Equals(_ListofCriteri[1]))
                    this.calcOffertaEconomica();
            }
            else if (name.Equals("ImportoGara")||name.Equals("Criterio"))
            {
                setVar("Aggiudicatario", "(non assegnato)");
            }
            return (true);
        }

        /// <summary>
        /// Checks the data before any calculation and loads the arrays the other methods use.
        /// Messages are cleared first, so the final count covers only this run; any message makes
        /// it append "Controllo GARA" and return false. For the weighted criterion the elements'
        /// Punti must add up to OffertaTecnica, and the three weights must total 100, as in 60 + 10
        /// + 30.
        /// </summary>
        public bool check()
        {
            component.clearMessages();

            partecipanti = component.getObjects(332);
            if (object.Equals(partecipanti, null) || partecipanti.Length == 0)
                component.addMessage("Non ci sono partecipanti");
            if (Criterio.Equals(_ListofCriteri[1]))
            {
                commissari = component.getObjects(333);
                elementi = component.getObjects(334);
                if (object.Equals(commissari, null) || commissari.Length == 0)
                    component.addMessage("Non ci sono commissari");
                if (object.Equals(elementi, null) || elementi.Length == 0)
                    component.addMessage("Non ci sono elementi di offerta");
                else
                {
                    int val = 0;
                    foreach (csiObject elem in elementi)
                        val += elem.getVarI("Punti");
                    if (val != this.OffertaTecnica)
                        component.addMessage("I punti degli elementi tecnici(" + val.ToString() + ") non sono pari ai punti dell'offerta tecnica(" + this.OffertaTecnica.ToString() + ")");
                }
                if (this.OffertaTempo + this.OffertaEconomica + this.OffertaTecnica != 100)
                    component.addMessage("Le offerte tecnica,tempo ed economica devono raggiungere il valore del 100% (" + OffertaTempo.ToString() + OffertaEconomica.ToString() + OffertaTecnica.ToString() + ")");
            }
            if (component.getCountMessages() > 0)
            {
                component.addMessage("Controllo GARA");
                return (false);
            }
            else return (true);
        }

        /// <summary>
        /// Ente uses the find editor. A registry choice also fills the hidden address fields below,
        /// which have getters only and are written through find().
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Ente")]
        [Category(catAppalto)]
        public string Ente
        {
            get { return (getVarS("Ente")); }
            set { setVar("Ente", value); }
        }

        [Description("Indirizzo")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string EnteIndirizzo
        {
            get { return (getVarS("EnteIndirizzo")); }
        }

        [Description("Comune")]
        [Category("A) Generale")]
        [Browsable(false)]
        public string EnteComune
        {
            get { return (getVarS("EnteComune")); }
        }

        [Description("Provincia")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string EnteProvincia
        {
            get { return (getVarS("EnteProvincia")); }
        }

        [Description("CAP")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string EnteCAP
        {
            get { return (getVarS("EnteCAP")); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Oggetto")]
        [Category(catAppalto)]
        public string Oggetto
        {
            get { return (getVarS("Oggetto")); }
            set { setVar("Oggetto", value); }
        }

        [Description("C.I.G.")]
        [Category(catAppalto)]
        public string CIG
        {
            get { return (getVarS("CIG")); }
            set { setVar("CIG", value); }
        }

        [Description("C.U.P.")]
        [Category(catAppalto)]
        public string CUP
        {
            get { return (getVarS("CUP")); }
            set { setVar("CUP", value); }
        }

        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [DisplayName("Data")]
        [Description("Data di scadenza")]
        [Category(catAppalto)]
        public DateTime Data
        {
            get { return (getVarDateTime("Data")); }
            set { setVar("Data", value); }
        }

        [DisplayName("Criterio selezione offerta")]
        [Description("Criterio di selezione della migliore offerta")]
        [Category(catAppalto)]
        [TypeConverter(typeof(csiGara.GareStringConverter))]
        [Refresh(true, false, false)]
        public string Criterio
        {
            get { return (getCheckString("Criterio", _ListofCriteri[0])); }
            set { setVar("Criterio", value); }
        }

        [Range("[1000;10000000]")]
        [DisplayName("Lavori a corpo")]
        [Description("Importo lavori a corpo [euro]")]
        [Category(catAppalto)]
        public double ImportoLavCorpo
        {
            get { return (getVarD("ImportoLavCorpo")); }
            set { setVarRange("ImportoLavCorpo", value); }
        }

        [Range("[1000;10000000]")]
        [DisplayName("Lavori a misura")]
        [Description("Importo lavori a misura [euro]")]
        [Category(catAppalto)]
        public double ImportoLavMisura
        {
            get { return (getVarD("ImportoLavMisura")); }
            set { setVarRange("ImportoLavMisura", value); }
        }

        [Range("[1000;10000000]")]
        [DisplayName("Lavori per la sicurezza")]
        [Description("Importo lavori per la sicurezza [euro]")]
        [Category(catAppalto)]
        public double ImportoLavSicurezza
        {
            get { return (getVarD("ImportoLavSicurezza")); }
            set { setVarRange("ImportoLavSicurezza", value); }
        }

        /// <summary>
        /// ImportoGara is BA in the price formulas. A change to it triggers a formula rebuild
        /// through action 99 and a winner reset in recalc.
        /// </summary>
        [Range("[1000;10000000]")]
        [DisplayName("Importo a base di gara")]
        [Description("Importo a base di gara [euro]")]
        [Category(catAppalto)]
        public double ImportoGara
        {
            get { return (getVarD("ImportoGara")); }
            set { setVarRange("ImportoGara", value); }
        }

        /// <summary>
        /// Durata is BA in the time formula and the value getFormuleTempo writes into its text.
        /// </summary>
        [Range("[10;1000]")]
        [Description("Durata dell'appalto [giorni]")]
        [Category(catAppalto)]
        public int Durata
        {
            get { return (getVarI("Durata")); }
            set { setVarRange("Durata", value); }
        }

        // parametri da calcolare per il prezzo minimo

        [DisplayName("Numero di offerte")]
        [Description("Numero di offerte selezionate")]
        [Category(catPrezzoMinimo)]
        public int nOfferte
        {
            // These lowest-price results have getters only. calcPrezzoMinimo stores them with
            // setVar on each run.
            get { return (getVarI("nOfferte")); }
        }

        [DisplayName("Somma ribassi")]
        [Description("Somma dei ribassi relativi alle offerte non escluse")]
        [Category(catPrezzoMinimo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double sommaRibassi
        {
            get { return (getVarD("sommaRibassi")); }
        }

        [DisplayName("Media ribassi")]
        [Description("Media aritmetica dei ribassi relativi alle offerte non escluse")]
        [Category(catPrezzoMinimo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double mediaRibassi
        {
            get { return (getVarD("mediaRibassi")); }
        }

        [DisplayName("Media scarti")]
        [Description("Media aritmetica degli scarti relativi alle offerte non escluse")]
        [Category(catPrezzoMinimo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double mediaScarti
        {
            get { return (getVarD("mediaScarti")); }
        }

        [DisplayName("Soglia anomalia")]
        [Description("Soglia di anomalia")]
        [Category(catPrezzoMinimo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double sogliaAnomalia
        {
            get { return (getVarD("sogliaAnomalia")); }
        }

        [DisplayName("Ribasso aggiudicato")]
        [Description("Ribasso offerto dalla ditta aggiudicataria")]
        [Category(catPrezzoMinimo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double ribassoAggiudicato
        {
            get { return (getVarD("ribassoAggiudicato")); }
        }

        // parametri da utilizzare per il criterio dell'offerta economicamente più vantaggiosa

        [Description("Metodo di calcolo dell'offerta tecnica")]
        [Category(catOffertaEconomica)]
        [TypeConverter(typeof(csiGara.GareStringConverter))]
        public string Metodo
        {
            get { return (getCheckString("Metodo", _ListofMetodi[0])); }
            set { setVar("Metodo", value); }
        }

        [Description("Criterio di assegnazione dei coefficienti")]
        [Category(catOffertaEconomica)]
        [TypeConverter(typeof(csiGara.GareStringConverter))]
        public string AssegnaCoefficienti
        {
            get { return (getCheckString("AssegnaCoefficienti", _ListofCriterioCoefficienti[0])); }
            set { setVar("AssegnaCoefficienti", value); }
        }

        [Range("[0;100]")]
        [Description("Punteggio max dell'offerta tecnica")]
        [Category(catOffertaEconomica)]
        public int OffertaTecnica
        {
            // OffertaTecnica, OffertaTempo and OffertaEconomica are maximum points, and check()
            // requires them to total 100. OffertaTecnica must also equal the sum of the elements'
            // Punti.
            get { return (getVarI("OffertaTecnica")); }
            set { setVarRange("OffertaTecnica", value); }
        }

        [Range("[0;100]")]
        [Description("Punteggio max dell'offerta tempo")]
        [Category(catOffertaEconomica)]
        public int OffertaTempo
        {
            get { return (getVarI("OffertaTempo")); }
            set { setVarRange("OffertaTempo", value); }
        }

        [Description("Formula per il punteggio del tempo")]
        [Category(catOffertaEconomica)]
        [TypeConverter(typeof(csiGara.GareStringConverter))]
        public string FormulaTempo
        {
            get { return (getCheckString("FormulaTempo", _ListofFormuleTempo[0])); }
            set { setVar("FormulaTempo", value); }
        }

        [Range("[0;100]")]
        [Description("Punteggio max dell'offerta economica")]
        [Category(catOffertaEconomica)]
        public int OffertaEconomica
        {
            // OffertaEconomica is also Pb in every price formula, both in the texts and in the
            // score calculation.
            get { return (getVarI("OffertaEconomica")); }
            set { setVarRange("OffertaEconomica", value); }
        }

        [Description("Formula per il punteggio del prezzo")]
        [Category(catOffertaEconomica)]
        [TypeConverter(typeof(csiGara.GareStringConverter))]
        public string FormulaPrezzo
        {
            get { return (getCheckString("FormulaPrezzo", _ListofFormulePrezzo[0])); }
            set { setVar("FormulaPrezzo", value); }
        }

        [Range("[0;1]")]
        [Description("Coefficiente della formula del prezzo")]
        [Category(catOffertaEconomica)]
        public double k
        {
            // k reduces Pb in price cases 1 to 3 as pb - k*pb. With k at 0 those cases use the
            // full Pb.
            get { return (getVarD("k")); }
            set { setVarRange("k", value); }
        }

        // parametri di risultato

        [DisplayName("Partecipanti")]
        [Description("Numero di partecipanti")]
        [Category(catRiepilogo)]
        public int NumPartecipanti
        {
            // Each read stores the component's current row count for that type through setVarI and
            // returns what it yields, so the summary follows the data. printMatriceTriangolare
            // sizes its tables from these counts.
            get { return (setVarI("NumPartecipanti", component.getDataCount(332))); }
        }

        [DisplayName("Commissari")]
        [Description("Numero di commissari")]
        [Category(catRiepilogo)]
        public int NumCommissari
        {
            get { return (setVarI("NumCommissari", component.getDataCount(333))); }
        }

        [DisplayName("Elementi dell'offerta tecnica")]
        [Description("Numero di elementi dell'offerta tecnica")]
        [Category(catRiepilogo)]
        public int NumElementiOffertaTecnica
        {
            get { return (setVarI("NumElementiOffertaTecnica", component.getDataCount(334))); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Aggiudicatario")]
        [Category(catRiepilogo)]
        public string Aggiudicatario
        {
            // Written by find(), by calcPrezzoMinimo when a bid wins, and reset to "(non
            // assegnato)" by recalc.
            get { return (getVarS("Aggiudicatario")); }
            set { setVar("Aggiudicatario", value); }
        }

        [Description("Indirizzo")]
        [Category(catRiepilogo)]
        [Browsable(false)]
        public string AggiudicatarioIndirizzo
        {
            get { return (getVarS("AggiudicatarioIndirizzo")); }
        }

        [Description("Comune")]
        [Category(catRiepilogo)]
        [Browsable(false)]
        public string AggiudicatarioComune
        {
            get { return (getVarS("AggiudicatarioComune")); }
        }

        [Description("Provincia")]
        [Category(catRiepilogo)]
        [Browsable(false)]
        public string AggiudicatarioProvincia
        {
            get { return (getVarS("AggiudicatarioProvincia")); }
        }

        [Description("CAP")]
        [Category(catRiepilogo)]
        [Browsable(false)]
        public string AggiudicatarioCAP
        {
            get { return (getVarS("AggiudicatarioCAP")); }
        }


        [DisplayName("Esclusi")]
        [Description("Numero di offerte escluse")]
        [Category(catRiepilogo)]
        public int NumEsclusi
        {
            // Counts bids whose Stato calcPrezzoMinimo set. The counts reflect the last run of
            // that routine.
            get { return (setVarI("NumEsclusi", component.getDataCount(332, "Stato", "Escluso"))); }
        }

        [DisplayName("Anomali")]
        [Description("Numero di offerte anomale")]
        [Category(catRiepilogo)]
        public int NumAnomali
        {
            get { return (setVarI("NumAnomali", component.getDataCount(332, "Stato", "Anomalo"))); }
        }


        /// <summary>
        /// The template path is the output folder plus gare\object.Template.&lt;index&gt;.docx.
        /// Mode 2 opens that template for editing and returns null. Otherwise index 1 prints the
        /// award report and 2 the comparison tables through PrintProcess, any other index prints
        /// nothing, and "" is returned.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string folderlist = this.component.getOutputPath();
            string template = this.component.getOutputPath() + "gare\\object.Template." + index.ToString() + ".docx";
            csiActionCommand command = new csiActionCommand(this.component, this);
            if (mode == 2)
            {
                command.ShowDocumentEditor(template, false);
                return null;
            }
            switch (index)
            {
                case 1:
                    command.PrintProcess(title, printVerbaleAggiudicazione, template, mode);
                    break;
                case 2:
                    command.PrintProcess(title, printMatriceTriangolare, template, mode);
                    break;
            }
            return ("");
        }

        /// <summary>
        /// The edit format replaces the view format only when mode is 1. printMatriceTriangolare
        /// makes the same choice.
        /// </summary>
        public string printVerbaleAggiudicazione(string template, int mode)
        {
            csiPrintDocument doc = new csiPrintDocument(this.component, "Gara", 1);
            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            doc.open(template);
            doc.expandTables(true);
            doc.convertText();
            doc.close();
            return (doc.getOutput());
        }

        /// <summary>
        /// Prints, for the first commissioner, one triangle table per technical element that has
        /// pair rows, each followed by a table of points per participant. Returns "" with no
        /// document when there are no participants, commissioners or elements.
        /// </summary>
        public string printMatriceTriangolare(string template, int mode)
        {
            csiGara gara = this;
            int num_part = gara.NumPartecipanti;

            int num_comm = gara.NumCommissari;

            int num_elem = gara.NumElementiOffertaTecnica;
            if (num_part == 0 || num_comm == 0 || num_elem == 0)
                return ("");

            // curc stays 1, so only the first commissioner's comparisons are read. The element
            // number moves in the loop.
            int curc = 1;
            int curelem = 1;
            // legge gli oggetti del gruppo "Gara"
            this.component.setCurrentObject(333, curc);
            this.component.setCurrentObject(334, curelem);
            csiCommissarioGara c = (csiCommissarioGara) this.component.getObject(333, curc);
            csiObject[] partecipanti = this.component.getObjects(332);
            csiElementoOffertaTecnica e = null;
            csiObject[] punteggiCoppie = null;
            // Both arrays are indexed by participant position minus one. csiComponent.indexOf is
            // read as one-based, and 0 means not found and is skipped.
            int[] somme = new int[partecipanti.Length];
            double[] punteggi = new double[partecipanti.Length];
            // prepara la stampa
            csiPrintDocument doc = new csiPrintDocument(this.component, "Gara", 1);
            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            doc.open(template);
            doc.convertText();
            for (int i = 1; i <= num_elem; i++)
            {
                e = (csiElementoOffertaTecnica)this.component.getObject(334, i);
                if (object.Equals(e, null))
                    continue;
                // estrae tutti i punteggi relativi al commissario corrente ed elemento corrente
                punteggiCoppie = this.component.getObjects(
                        337,
                        "Commissario", c.Nominativo,
                        "ElementoTecnico", e.Descrizione, true);
                // An element without pair rows for this commissioner produces no tables at all.
                if (object.Equals(punteggiCoppie, null) || punteggiCoppie.Length == 0)
                    continue;
                this.component.setCurrentObject(334, i);
                //azzera il vettore delle somme
                for (int j = 1; j <= num_part; j++)
                    somme[j - 1] = 0;
                // scrive la tabella delle coppie di confronto
                doc.appendText("ELEMENTO TECNICO: " + e.Descrizione);
                // Row 1 is the header, and row p + 1 belongs to participant p, whose label sits in
                // column p. Column c is headed by participant c's label, with OFF in the first
                // cell. A pair with A before B therefore lands right of the row's label, building
                // the upper triangle.
                if (doc.createNewTable(num_part + 1, num_part, 0, 30) > 0)
                {
                    doc.setSingolBorderTable(1); // predispone tutta la tabella per una linea interna
                    for (int row = 1; row <= num_part; row++)
                    {
                        for (int col = 1; col <= num_part; col++)
                            doc.setCenterAlignmentTable(row, col);
                    }
                    // prima colonna della tabella coppie
                    for (int j = 1; j <= num_part; j++)
                    {
                        doc.setBkTable(1, j, Color.Gray);
                        if (j > 1)
                            doc.setTextTable(1, j, csiNumerator.getAAA(j));
                        else doc.setTextTable(1, j, "OFF");
                    }
                    // righe successive della tabella coppie
                    for (int j = 2; j <= num_part; j++)
                    {
                        doc.setTextTable(j, j - 1, csiNumerator.getAAA(j - 1));
                        for (int k = j; k <= num_part; k++)
                            doc.setSingolBorderTable(j, k); // predispone la cella per una linea interna
                    }
                    // riempie la tabella
                    for (int r = 1; r <= punteggiCoppie.Length; r++)
                    {
                        csiPunteggioACoppieOffertaTecnica pun = (csiPunteggioACoppieOffertaTecnica)punteggiCoppie[r - 1];
                        int ca = csiComponent.indexOf(pun.PartecipanteA, partecipanti, "Nominativo"); // riga
                        int cb = csiComponent.indexOf(pun.PartecipanteB, partecipanti, "Nominativo"); // colonna
                        if (ca == 0 || cb == 0)
                            continue;
                        // A positive score credits A with that score, a negative one credits B
                        // with its magnitude, and a tie gives each one point. Example: A =
                        // participant 1, B = participant 3 and a score of -2 add 2 to participant
                        // 3, and the cell in row 2, column 3 shows participant 3's label followed
                        // by 2.
                        if (pun.Punteggio > 0)
                            somme[ca - 1] += System.Convert.ToInt16(pun.Punteggio);
                        else if (pun.Punteggio < 0)
                            somme[cb - 1] -= System.Convert.ToInt16(pun.Punteggio);
                        else if (pun.Punteggio == 0)
                        {
                            somme[ca - 1]++;
                            somme[cb - 1]++;
                        }
                        if (pun.Punteggio > 0)
                            doc.setTextTable(ca + 1, cb, csiNumerator.getAAA(ca) + Math.Abs(pun.Punteggio));
                        else if (pun.Punteggio < 0)
                            doc.setTextTable(ca + 1, cb, csiNumerator.getAAA(cb) + Math.Abs(pun.Punteggio));
                        else if (pun.Punteggio == 0)
                            doc.setTextTable(ca + 1, cb, csiNumerator.getAAA(ca) + "-" + csiNumerator.getAAA(cb));
                    }
                }
                // punteggi is copied straight from somme, so the Coeff column shows the same
                // numbers as Somma.
                for (int j = 1; j <= num_part; j++)
                    punteggi[j - 1] = somme[j - 1];
                // scrive la tabella delle somme e dei punteggi
                if (doc.createNewTable(num_part + 1, 3, 0, 60) > 0)
                {
                    // predispone la tabella perche' abbia linee interne
                    for (int j = 1; j <= num_part + 1; j++)
                        doc.setSingolBorderTable(j);
                    for (int row = 1; row <= num_part + 1; row++)
                    {
                        for (int col = 1; col <= 2; col++)
                            doc.setCenterAlignmentTable(row, col);
                    }
                    // scrive la riga intestazione
                    doc.setTextTable(1, 1, "Part.");
                    doc.setTextTable(1, 2, "Somma");
                    doc.setTextTable(1, 3, "Coeff.");
                    // scrive la parte centrale della tabella somme
                    for (int j = 2; j <= num_part + 1; j++)
                    {
                        // Row j lists participant j - 1, matching the order of the triangle table
                        // above.
                        doc.setTextTable(j, 1, csiNumerator.getAAA(j - 1));
                        doc.setTextTable(j, 2, somme[j - 2].ToString());
                        doc.setTextTable(j, 3, punteggi[j - 2].ToString());
                    }
                }
            }
            // The tables for all elements go into one document, which is closed once after the
            // loop.
            doc.close();
            return (doc.getOutput());
        }
    }
}
