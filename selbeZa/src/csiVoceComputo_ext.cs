/*
 * Exports all lines to CSV or to an XPWE XML document, keeps the measurement rows (type 103) tied
 * to a line in step with it, and derives quantities and prices. Measurement rows are attached to a
 * line through a link value. calcQta sums their quantities, and update writes that sum back into
 * every line. The XPWE export writes only the price-list items that some line uses, then each line
 * with its measurement rows or, when it has none, a single synthesized row. getPrezzo is the price
 * lookup behind the Prezzo and Importo properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Xml;

namespace selbeZa
{
    public partial class csiVoceComputo : csiObject
    {
        /// <summary>
        /// Extension tests here are case-sensitive, unlike loadExternalData. saveXPWE contains no
        /// await, so it runs to completion before returning; its result is not checked, and this
        /// method returns false in every case.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            if (filename.EndsWith(".xpwe"))
            {
                Task task = saveXPWE(filename);
            }
            else if (filename.EndsWith(".csv") || filename.EndsWith(".txt"))
                saveCSV(filename);

            return false;
        }

        /// <summary>
        /// Writes Num;Descrizione;UnMisura;Quantita;Prezzo;Importo with no header, with numbers in
        /// the current culture. Reading UnMisura, Prezzo and Importo also stores the looked-up
        /// values. With no lines, a message is shown and no file is created.
        /// </summary>
        public void saveCSV(string filename)
        {
            string strLine;

            var voci = component.getObjects(102);
            if (voci != null && voci.Length > 0)
            {
                var sw = new StreamWriter(filename);
                foreach (var item in voci)
                {
                    var voce = item as csiVoceComputo;
                    strLine = voce.Num.ToString() + ";" + voce.Descrizione + ";" + voce.UnMisura + ";" + voce.Quantita.ToString() + ";" + voce.Prezzo.ToString() + ";" + voce.Importo.ToString();
                    sw.WriteLine(strLine);
                }
                sw.Close();
            }
            else
                csiActionCommand.ShowMessage(component, this, "Non ci sono voci da esportare");
        }

        /// <summary>
        /// Builds a PweDocumento with empty PweDatiGenerali sections and a PweMisurazioni that
        /// holds the price list and the lines. Save errors are reported to the user and give false.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> saveXPWE(string filename)
        {
            // Create xml dom
            XmlDocument doc = new XmlDocument();

            // Create the XML declaration.
            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // The document has no element yet, so root is null and InsertBefore places the
            // declaration as the first node.
            XmlElement root = doc.DocumentElement;
            // Add the new node to the document.
            doc.InsertBefore(xmldecl, root);

            XmlElement _elemDocumento = doc.CreateElement(string.Empty, "PweDocumento", string.Empty);
            doc.AppendChild(_elemDocumento);

            XmlElement _elemDatiGenerali = doc.CreateElement(string.Empty, "PweDatiGenerali", string.Empty);
            _elemDocumento.AppendChild(_elemDatiGenerali);

            XmlElement _elemDGProgetto = doc.CreateElement(string.Empty, "PweDGProgetto", string.Empty);
            _elemDatiGenerali.AppendChild(_elemDGProgetto);

            XmlElement _elemDGCapitoliCategorie = doc.CreateElement(string.Empty, "PweDGCapitoliCategorie", string.Empty);
            _elemDatiGenerali.AppendChild(_elemDGCapitoliCategorie);

            XmlElement _elemDGWBS = doc.CreateElement(string.Empty, "PweDGWBS", string.Empty);
            _elemDatiGenerali.AppendChild(_elemDGWBS);

            XmlElement _elemDGModuli = doc.CreateElement(string.Empty, "PweDGModuli", string.Empty);
            _elemDatiGenerali.AppendChild(_elemDGModuli);

            XmlElement _elemDGConfigurazione = doc.CreateElement(string.Empty, "PweDGConfigurazione", string.Empty);
            _elemDatiGenerali.AppendChild(_elemDGConfigurazione);

            XmlElement _elemMisurazioni = doc.CreateElement(string.Empty, "PweMisurazioni", string.Empty);
            _elemDocumento.AppendChild(_elemMisurazioni);

            // Creo ElencoPrezzi

            var _vociComputo = component.getObjects(102);

            // Distinct price codes in line order, e.g. lines with A, B, A give [A, B]; used below
            // to filter the price list.
            var ElencoPrezzi = new List<string>();
            if (_vociComputo != null && _vociComputo.Length > 0)
            {
                for (int i = 1; i <= _vociComputo.Length; i++)
                {
                    var _voce = _vociComputo[i - 1] as csiVoceComputo;
                    if (!ElencoPrezzi.Exists(p => p.Equals(_voce.Articolo))) ElencoPrezzi.Add(_voce.Articolo);
                }
            }

            XmlElement _elemElencoPrezzi = doc.CreateElement(string.Empty, "PweElencoPrezzi", string.Empty);
            var _vociEP = component.getObjects(101);
            _elemMisurazioni.AppendChild(_elemElencoPrezzi);
            if (_vociEP != null && _vociEP.Length > 0)
            {
                for (int i = 1; i <= _vociEP.Length; i++)
                {
                    var _voce = _vociEP[i - 1] as csiVoceElencoPrezzi;
                    // Price items that no line refers to are left out of the export.
                    if (!ElencoPrezzi.Exists(p => p.Equals(_voce.Articolo))) continue;

                    var _elemEPItem = doc.CreateElement("EPItem");
                    // The ID written here is what each line's IDEP refers to.
                    _elemEPItem.SetAttribute("ID", _voce.ID.ToString());
                    _elemElencoPrezzi.AppendChild(_elemEPItem);

                    var _elemArticolo = doc.CreateElement("Articolo");
                    _elemArticolo.AppendChild(doc.CreateTextNode(_voce.Articolo));
                    var _elemTariffa = doc.CreateElement("Tariffa");
                    _elemTariffa.AppendChild(doc.CreateTextNode(_voce.Tariffa));
                    var _elemDesRidotta = doc.CreateElement("DesRidotta");
                    _elemDesRidotta.AppendChild(doc.CreateTextNode(_voce.Descrizione));
                    var _elemUnMisura = doc.CreateElement("UnMisura");
                    _elemUnMisura.AppendChild(doc.CreateTextNode(_voce.UnMisura));
                    var _elemPrezzo1 = doc.CreateElement("Prezzo1");
                    // InvariantCulture keeps "." as the decimal separator, e.g. 12.5 rather than
                    // "12,5".
                    _elemPrezzo1.AppendChild(doc.CreateTextNode(_voce.Prezzo.ToString(CultureInfo.InvariantCulture)));

                    _elemEPItem.AppendChild(_elemArticolo);
                    _elemEPItem.AppendChild(_elemTariffa);
                    _elemEPItem.AppendChild(_elemDesRidotta);
                    _elemEPItem.AppendChild(_elemUnMisura);
                    _elemEPItem.AppendChild(_elemPrezzo1);
                }
            }

            // Creo localmente VociComputo

            XmlElement _elemVociComputo = doc.CreateElement(string.Empty, "PweVociComputo", string.Empty);
            _elemMisurazioni.AppendChild(_elemVociComputo);
            if (_vociComputo != null && _vociComputo.Length > 0)
            {
                for (int i = 1; i <= _vociComputo.Length; i++)
                {
                    var _voce = _vociComputo[i - 1] as csiVoceComputo;

                    // The element is created first but appended only once a matching price item is
                    // found, so lines whose Articolo is missing from the price list are dropped.
                    var _elemVCItem = doc.CreateElement("VCItem");
                    _elemVCItem.SetAttribute("ID", _voce.ID.ToString());

                    var _art = component.getObject(101, "Articolo", _voce.Articolo);
                    if (_art == null)
                        continue;
                    _elemVociComputo.AppendChild(_elemVCItem);

                    var _elemEP = doc.CreateElement("IDEP");
                    _elemEP.AppendChild(doc.CreateTextNode(_art.ID.ToString()));

                    var _elemQta = doc.CreateElement("Quantita");
                    _elemQta.AppendChild(doc.CreateTextNode(_voce.Quantita.ToString(CultureInfo.InvariantCulture)));

                    _elemVCItem.AppendChild(_elemEP);
                    _elemVCItem.AppendChild(_elemQta);

                    var _elemVCMisure = doc.CreateElement(string.Empty, "PweVCMisure", string.Empty);
                    _elemVCItem.AppendChild(_elemVCMisure);

                    int cnt = 0;
                    // All measurement rows are fetched again and scanned for each line; a row
                    // belongs to the line when its Link is "102." plus the line ID, e.g. "102.7"
                    // for ID 7.
                    var _righiComputo = component.getObjects(103);
                    if (_righiComputo != null && _righiComputo.Length > 0)
                    {
                        for (int j = 1; j <= _righiComputo.Length; j++)
                        {
                            var _rigo = _righiComputo[j - 1] as csiRigoComputo;
                            if (_rigo.Link.Equals("102." + _voce.ID.ToString()))
                            {
                                // Dimensions are converted with InvariantCulture, so text values
                                // must use "." as the decimal separator.
                                double _NPS = Convert.ToDouble(_rigo.NPS, CultureInfo.InvariantCulture);
                                double _Lung = Convert.ToDouble(_rigo.Lung, CultureInfo.InvariantCulture);
                                double _Larg = Convert.ToDouble(_rigo.Larg, CultureInfo.InvariantCulture);
                                double _Alt = Convert.ToDouble(_rigo.Alt, CultureInfo.InvariantCulture);

                                var _elemRGItem = doc.CreateElement("RGItem");
                                _elemVCMisure.AppendChild(_elemRGItem);

                                var _elemDescrizione = doc.CreateElement("Descrizione");
                                _elemDescrizione.AppendChild(doc.CreateTextNode(_rigo.Descrizione));

                                var _elemNPS = doc.CreateElement("PartiUguali");
                                // A zero dimension leaves its element empty rather than writing 0.
                                if (_NPS != 0)
                                    _elemNPS.AppendChild(doc.CreateTextNode(_NPS.ToString(CultureInfo.InvariantCulture)));

                                var _elemLung = doc.CreateElement("Lunghezza");
                                if (_Lung != 0)
                                    _elemLung.AppendChild(doc.CreateTextNode(_Lung.ToString(CultureInfo.InvariantCulture)));

                                var _elemLarg = doc.CreateElement("Larghezza");
                                if (_Larg != 0)
                                    _elemLarg.AppendChild(doc.CreateTextNode(_Larg.ToString(CultureInfo.InvariantCulture)));

                                var _elemAlt = doc.CreateElement("HPeso");
                                if (_Alt != 0)
                                    _elemAlt.AppendChild(doc.CreateTextNode(_Alt.ToString(CultureInfo.InvariantCulture)));

                                _elemQta = doc.CreateElement("Quantita");
                                // _elemQta is reused here for the row's own quantity from getQta,
                                // after the line-level element was appended.
                                _elemQta.AppendChild(doc.CreateTextNode(_rigo.getQta().ToString(CultureInfo.InvariantCulture)));

                                _elemRGItem.AppendChild(_elemDescrizione);
                                _elemRGItem.AppendChild(_elemNPS);
                                _elemRGItem.AppendChild(_elemLung);
                                _elemRGItem.AppendChild(_elemLarg);
                                _elemRGItem.AppendChild(_elemAlt);
                                _elemRGItem.AppendChild(_elemQta);

                                cnt += 1;
                            }
                        }
                    }

                    // A line with no measurement rows gets one row whose Lunghezza equals its
                    // quantity, e.g. Quantita 12.5 gives Lunghezza 12.5 and Quantita 12.5, with
                    // the other dimensions empty.
                    if (cnt == 0)
                    {
                        var _elemRGItem = doc.CreateElement("RGItem");
                        _elemVCMisure.AppendChild(_elemRGItem);

                        var _elemDescrizione = doc.CreateElement("Descrizione");
                        _elemDescrizione.AppendChild(doc.CreateTextNode(_voce.Descrizione));

                        var _elemNPS = doc.CreateElement("PartiUguali");

                        var _elemLung = doc.CreateElement("Lunghezza");
                        _elemLung.AppendChild(doc.CreateTextNode(_voce.Quantita.ToString(CultureInfo.InvariantCulture)));

                        var _elemLarg = doc.CreateElement("Larghezza");

                        var _elemAlt = doc.CreateElement("HPeso");

                        _elemQta = doc.CreateElement("Quantita");
                        _elemQta.AppendChild(doc.CreateTextNode(_voce.Quantita.ToString(CultureInfo.InvariantCulture)));

                        _elemRGItem.AppendChild(_elemDescrizione);
                        _elemRGItem.AppendChild(_elemNPS);
                        _elemRGItem.AppendChild(_elemLung);
                        _elemRGItem.AppendChild(_elemLarg);
                        _elemRGItem.AppendChild(_elemAlt);
                        _elemRGItem.AppendChild(_elemQta);
                    }
                }
            }

            try
            {
                doc.Save(filename);
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, this, "Errore nel salvataggio del file: " + ex.Message);
                return false;
            }

            return true;
        }

        public override int onRemoving()
        {
            int retInt = 0;

            // Deleting a line removes its linked measurement rows first; the count returned by
            // removeObjects is passed on.
            retInt += component.removeObjects(103, "LINK", getLink());

            return retInt;
        }

        public double calcQta()
        {
            // Sums the quantities of the linked rows, e.g. 2, 3.5 and -1 give 4.5. If the sum is
            // zero or less (2 and -3 give -1), or there are no rows, the stored Quantita is
            // returned unchanged.
            var rigs = component.getObjects(103, "LINK", getLink());
            if (rigs != null)
            {
                double dSum = 0;
                foreach (var item in rigs)
                {
                    var rigo = (csiRigoComputo)item;
                    double dQta = rigo.getQta();
                    if (dQta != 0)
                        dSum += dQta;
                }
                if (dSum > 0)
                    return dSum;
                else
                    return getVarD("Quantita");
            }
            else
                return getVarD("Quantita");
        }

        /// <summary>
        /// Writes calcQta into every line of type 102, so lines without a positive row total keep
        /// their stored quantity.
        /// </summary>
        public static void update(csiComponent component)
        {
            var vci = component.getObjects(102);
            if (vci != null)
            {
                foreach (var item in vci)
                {
                    var comp = (csiVoceComputo)item;
                    comp.setVar("Quantita", comp.calcQta());
                }
            }
        }

        /// <summary>
        /// Returns 0 when csiVoceElencoPrezzi.find has no item for this Articolo; runs on every
        /// read of Prezzo and Importo.
        /// </summary>
        public double getPrezzo()
        {
            double Prz = 0;

            var voce = csiVoceElencoPrezzi.find(component, Articolo);
            if (voce != null)
                Prz = voce.Prezzo;

            return Prz;
        }
    }
}
