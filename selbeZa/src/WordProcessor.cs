/*
 * Loads or creates a Word package through the Open XML SDK and fills it as a template. Paragraphs
 * holding {INCLUDE ...} are swapped for imported documents. Placeholder text in body, header and
 * table paragraphs is rewritten through caller-supplied regex evaluators. Tables whose first row
 * carries directive markers are parsed into csiInfoTable records and then grown by cloning a data
 * row. open or create must run first, because they set the shared wordprocessingDocument, mainPart
 * and body fields that most instance methods read. extractCsiTables and expandCsiTables are paired
 * by table position, so no top-level table may be added or removed between the two calls. Changes
 * are written by save or close, and the static convert passes a saved file to LibreOffice to
 * produce other formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Diagnostics;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Validation;
using System.Xml.Schema;

namespace selbeZa
{
    /// <summary>
    /// Wraps one Word package at a time. Calling open or create again replaces the shared fields
    /// without closing the previous package.
    /// </summary>
    public class csiOpenXml
    {
        /// <summary>
        /// AutoSave lets in-memory part edits be written back when the package is saved or closed.
        /// These settings are passed only to open, not to create.
        /// </summary>
        public OpenSettings openSettings;
        public WordprocessingDocument wordprocessingDocument;
        public MainDocumentPart mainPart;
        public Body body;
        public Header header;

        /// <summary>
        /// Counter for insertDoc. It is incremented before use, so the first id it yields is
        /// AltChunkId1.
        /// </summary>
        public int chunkID = 0;

        /// <summary>
        /// Joined to include names by plain string concatenation, not Path.Combine, so it must end
        /// with a directory separator. For example, "/tpl/" plus "part.docx" gives
        /// "/tpl/part.docx".
        /// </summary>
        public string pathInclude = "";

        /// <summary>
        /// Counter for GetAltChunkFromFile, separate from chunkID. It is incremented after use, so
        /// the first id it yields is AltChunkId0.
        /// </summary>
        public int IdChunk = 0;

        /// <summary>
        /// Matches "{INCLUDE", one whitespace character, then a run of word characters, dots and
        /// spaces up to the closing brace, such as "{INCLUDE part.docx}".
        /// </summary>
        private const string regexInclude = "{INCLUDE\\s[\\w|\\.|\\s]+}";
        public csiOpenXml()
        {
            openSettings = new OpenSettings();
            openSettings.AutoSave = true;
        }
        public void open(string filepath)
        {
            // The true flag opens the file for editing, so later edits can be saved back to the
            // same path.
            wordprocessingDocument = WordprocessingDocument.Open(filepath, true, openSettings);
            mainPart = wordprocessingDocument.MainDocumentPart;
            body = wordprocessingDocument.MainDocumentPart.Document.Body;

        }
        public void create(string filepath)
        {
            // Builds a minimal package with only a main part holding an empty body. It has no
            // settings part, so updateAllFields cannot be used on a document made this way.
            wordprocessingDocument = WordprocessingDocument.Create(filepath, WordprocessingDocumentType.Document);
            mainPart = wordprocessingDocument.AddMainDocumentPart();
            mainPart.Document = new Document();
            body = mainPart.Document.AppendChild(new Body());
        }
        /// <summary>
        /// Word recomputes fields such as tables of contents when a document carrying
        /// UpdateFieldsOnOpen is opened. First() throws if the package has no DocumentSettingsPart.
        /// Each call prepends another element, so repeated calls leave duplicates.
        /// </summary>
        public void updateAllFields()
        {
            // Step 1.
            var documentSettings = wordprocessingDocument.MainDocumentPart.GetPartsOfType<DocumentSettingsPart>().First();

            // Step 2.
            var updateFields = new UpdateFieldsOnOpen { Val = new OnOffValue(true) };
            documentSettings.Settings.PrependChild<UpdateFieldsOnOpen>(updateFields);

            // Step 3.
            documentSettings.Settings.Save();
        }
        /// <summary>
        /// Must be called before replaceInclude for bare include names to resolve against a folder.
        /// </summary>
        public void setPathInclude(string path)
        {
            //...Word file directory
            pathInclude = path;
        }
        public void save()
        {
            wordprocessingDocument.Save();
        }
        /// <summary>
        /// Writes the package to filepath. The package object that SaveAs returns is not kept, so
        /// this instance keeps working on the package it opened.
        /// </summary>
        public void save(string filepath)
        {
            wordprocessingDocument.SaveAs(filepath);
        }
        public void close()
        {
            wordprocessingDocument.Close();
        }
        /// <summary>
        /// scrive il documento salvato filepath (docx) in outfile; un formato diverso (pdf...) lo converte LibreOffice
        /// </summary>
        public static void convert(string filepath, string outfile)
        {
            // Same path in and out means the docx is already in place, so nothing is done.
            if (outfile.Equals(filepath))
                return;
            // The target format is taken from outfile's extension without the dot; for example,
            // "out/report.pdf" gives "pdf".
            string ext = Path.GetExtension(outfile).TrimStart('.');
            // LibreOffice names its output after the input's base name inside --outdir. Because
            // --outdir is the input's own folder, "tmp/doc.docx" converted to pdf lands at
            // "tmp/doc.pdf", which is the path this computes.
            string made = Path.ChangeExtension(filepath, ext);
            // When outfile has the same extension as the input, no conversion is needed and only
            // the copy below runs.
            if (!made.Equals(filepath))
            {
                // Starts the libreoffice executable found on the PATH, with no shell, so the
                // quoted paths reach it unchanged.
                ProcessStartInfo info = new ProcessStartInfo("libreoffice",
                    "--headless --convert-to " + ext + " --outdir \"" + Path.GetDirectoryName(Path.GetFullPath(filepath)) + "\" \"" + filepath + "\"");
                info.UseShellExecute = false;
                // Blocks until LibreOffice exits. The exit code is not read, and the source docx
                // is deleted next, so after a conversion only the converted file remains.
                using (Process process = Process.Start(info))
                    process.WaitForExit();
                File.Delete(filepath);
            }
            // Moves the converted file to outfile, overwriting it. For example, tmp/doc.pdf is
            // copied to out/report.pdf and then removed. If outfile already equals that path, it
            // is left in place.
            if (!made.Equals(outfile))
            {
                File.Copy(made, outfile, true);
                File.Delete(made);
            }
        }
        /// <summary>
        /// The new paragraph becomes the last child of body and holds one unformatted run with the
        /// given text.
        /// </summary>
        public void addParagraphInBody(string txt)
        {
            //Add Paragraph to txt
            Paragraph p = body.AppendChild(new Paragraph());
            Run r = p.AppendChild(new Run());
            r.AppendChild(new Text(txt));
        }
        /// <summary>
        /// Imports a whole Word file as an alternative-format chunk, whose content Word merges in
        /// when it opens the document. The AltChunk is placed after the last body element that is
        /// not SectionProperties, so the section settings stay last. Last() throws when the body
        /// holds nothing else.
        /// </summary>
        public void insertDoc(string filename)
        {
            chunkID++;
            string altchunk = "AltChunkId" + chunkID.ToString();
            AlternativeFormatImportPart chunk = mainPart.AddAlternativeFormatImportPart(
                AlternativeFormatImportPartType.WordprocessingML, altchunk);

            // FileMode.Open requires the file to exist. FeedData copies the stream into the new
            // part before the stream is disposed.
            using (FileStream fileStream = File.Open(filename, FileMode.Open))
                chunk.FeedData(fileStream);

            AltChunk altChunk = new AltChunk();
            altChunk.Id = altchunk;
            mainPart.Document.Body.InsertAfter(altChunk, mainPart.Document.Body.Elements().Last(e => !(e is SectionProperties)));
            mainPart.Document.Save();
        }
        /// <summary>
        /// Creates the import part and returns an AltChunk that refers to it but is not yet in the
        /// tree. The caller must insert it for the imported content to appear.
        /// </summary>
        AltChunk GetAltChunkFromFile(string filename, MainDocumentPart mainDocumentPart)
        {
            string altChunkId = "AltChunkId" + IdChunk++;
            AlternativeFormatImportPart chunk = mainDocumentPart.AddAlternativeFormatImportPart(
                AlternativeFormatImportPartType.WordprocessingML, altChunkId);
            using (FileStream fileStream = File.Open(filename, FileMode.Open))
                chunk.FeedData(fileStream);
            AltChunk altChunk = new AltChunk() { Id = altChunkId };
            return altChunk;
        }
        /// <summary>
        /// Only top-level body paragraphs are searched, so markers inside tables, headers or
        /// footers stay as text. After each replacement the do-while rescans from the first
        /// paragraph, because the tree has changed; it stops after a pass that finds no marker.
        /// </summary>
        public void replaceInclude()
        {
            //Replace con le chunk letti da path
            Boolean trovato = false;
            Regex regex = new Regex(regexInclude);
            do
            {
                trovato = false;
                IEnumerable<Paragraph> paragraphs = body.Elements<Paragraph>();
                foreach (Paragraph par in paragraphs)
                {
                    // InnerText joins the text of all runs, so a marker split across several runs
                    // still matches.
                    MatchCollection matches = regex.Matches(par.InnerText);
                    foreach (Match match in matches)
                    {
                        string filename = match.Value;
                        // Stripping the braces and the first 8 characters turns "{INCLUDE
                        // part.docx}" into "part.docx".
                        filename = filename.Replace("{", "");
                        filename = filename.Replace("}", "");
                        string buf = filename.Substring(8);
                        // GetDirectoryName of "INCLUDE part.docx" is empty, so pathInclude is
                        // prepended. A name such as "sub/part.docx" has a directory and is used as
                        // written, relative to the process working directory.
                        if (Path.GetDirectoryName(filename).Equals(""))
                            buf = pathInclude + filename.Substring(8);
                        AltChunk chunk = GetAltChunkFromFile(buf, mainPart);
                        // The chunk takes the paragraph's place. Any other text or markers in the
                        // same paragraph are removed with it.
                        par.RemoveAllChildren<Run>();
                        par.InsertBeforeSelf(chunk);
                        par.Remove();
                        trovato = true;
                        // Only the first match of a paragraph is used, because that paragraph no
                        // longer exists after the replacement.
                        break;
                    }
                }
            } while (trovato);
        }
        /// <summary>
        /// Uses the file name exactly as given, without pathInclude. The chunk becomes the next
        /// sibling of the body element itself.
        /// </summary>
        public void addfile(string filename)
        {
            AltChunk chunk=GetAltChunkFromFile(filename,mainPart);
            body.InsertAfterSelf(chunk);
        }
        /// <summary>
        /// Collects instruction text (w:instrText) of complex fields from the main part, then every
        /// header and every footer. Simple fields are not included. The returned elements are still
        /// in the tree, so editing their Text edits the document.
        /// </summary>
        public IEnumerable<FieldCode> getMergeFields()
        {
            var ret = new List<FieldCode>();
            ret.AddRange(wordprocessingDocument.MainDocumentPart.RootElement.Descendants<FieldCode>());
            foreach (var part in wordprocessingDocument.MainDocumentPart.HeaderParts)
            {
                ret.AddRange(part.RootElement.Descendants<FieldCode>());
            }
            foreach (var part in wordprocessingDocument.MainDocumentPart.FooterParts)
            {
                ret.AddRange(part.RootElement.Descendants<FieldCode>());
            }

            return ret;
        }
        /// <summary>
        /// Replaces within each Text element on its own, so a phrase split across runs is not
        /// found. Headers and footers are not touched, and the result is true in every case.
        /// </summary>
        public bool replaceTextInBody(string findText, string replaceText)
        {
            foreach (Text text in body.Descendants<Text>())
                if (text.Text.Contains(findText))
                    text.Text = text.Text.Replace(findText, replaceText);

            return true;
        }
        /// <summary>
        /// For each match in a top-level body paragraph, every run is replaced by a single run
        /// holding the rewritten text. Paragraph properties stay, but run formatting is lost. Each
        /// step starts from the current InnerText, so with "{A} {B}" the second match is applied to
        /// the text already changed by the first. String.Replace also replaces repeated copies of a
        /// match in one step.
        /// </summary>
        public void replacePatternInParagraph(Regex regex, MatchEvaluator fc)
        {

            IEnumerable<Paragraph> paragraphs = body.Elements<Paragraph>();
            foreach (Paragraph par in paragraphs)
            {
                MatchCollection matches = regex.Matches(par.InnerText);
                foreach (Match match in matches)
                {
                    string newText = par.InnerText.Replace(match.Value, fc(match));
                    par.RemoveAllChildren<Run>();
                    par.AppendChild(new Run(new Text(newText)));
                }
            }
        }
        /// <summary>
        /// The caller's regex should match a whole "{IF condition THEN text}". For "{IF x&gt;1 THEN
        /// Yes}", start is 0 and end is 8, so the condition is "x&gt;1". If CheckCondition accepts
        /// it, the text after THEN, trimmed and with braces removed, "Yes", replaces the marker.
        /// Otherwise the marker is removed.
        /// </summary>
        public void replaceConditionInParagraph(Regex regex, FuncCheckCondition CheckCondition)
        {
            IEnumerable<Paragraph> paragraphs = body.Elements<Paragraph>();
            foreach (Paragraph par in paragraphs)
            {
                MatchCollection matches = regex.Matches(par.InnerText);
                foreach (Match match in matches)
                {
                    int start = match.Value.IndexOf("{IF");
                    int end = match.Value.IndexOf("THEN");
                    if (start >= 0 && end >= 0)
                    {
                        // The text is read before the runs are removed, so several conditions in
                        // one paragraph are resolved one after another into the same rebuilt run.
                        string tmp = par.InnerText;
                        string newText = "";
                        par.RemoveAllChildren<Run>();
                        string condition = match.Value.Substring(start + 3, end - start - 3).Trim();
                        if (CheckCondition(condition))
                            newText = match.Value.Substring(end + 4).Trim().Replace("}", "");
                        par.AppendChild(new Run(new Text(tmp.Replace(match.Value, newText))));
                    }

                }
            }

        }
        /// <summary>
        /// Works the same way as replacePatternInParagraph, but on the top-level paragraphs of each
        /// header part. Footers and tables inside headers are not visited.
        /// </summary>
        public void replacePatternInHeader(Regex regex, MatchEvaluator fc)
        {
            foreach (var part in wordprocessingDocument.MainDocumentPart.HeaderParts)
            {
                IEnumerable<Paragraph> paragraphs = part.RootElement.Elements<Paragraph>();
                foreach (Paragraph par in paragraphs)
                {
                    MatchCollection matches = regex.Matches(par.InnerText);
                    foreach (Match match in matches)
                    {
                        string newText = par.InnerText.Replace(match.Value, fc(match));
                        par.RemoveAllChildren<Run>();
                        par.AppendChild(new Run(new Text(newText)));
                    }
                }
            }
        }
        /// <summary>
        /// Builds a detached row with numC cells, where cell j holds columns[j-1] as plain text.
        /// columns must have at least numC entries.
        /// </summary>
        public TableRow makeRow(csiInfoTable infotable, int i)
        {
            TableRow tr = new TableRow();
            for (int j = 1; j <= infotable.numC; j++)
            {
                TableCell tc1 = new TableCell();
                tc1.Append(new Paragraph(
                    new Run(
                    new Text(infotable.columns[j - 1]))));
                tr.Append(tc1);
            }
            return tr;
        }
        /// <summary>
        /// Maps the object name from a {List.name} marker to the number stored in list_ot_type.
        /// </summary>
        public delegate int FuncGetType(string text);
        /// <summary>
        /// Decides whether the condition text between IF and THEN holds.
        /// </summary>
        public delegate bool FuncCheckCondition(string condition);
        /// <summary>
        /// Settings read from a template table's first row by extractCsiTables and used by
        /// expandCsiTables.
        /// </summary>
        public class csiInfoTable
        {
            /// <summary>
            /// Number of header rows, set to 1 through 4 by {HEADER=n}. In extractCsiTables, row
            /// len_header+1 is the row whose cell texts go into columns.
            /// </summary>
            public int len_header=1;
            public int len_body=1;
            public int len_footer = 0;

            public bool bArchivio = false;
            /// <summary>
            /// Set by {SUM}. expandCsiTables then clones the second-to-last row and keeps the last
            /// row below the clones, as a totals row.
            /// </summary>
            public bool bSum=false;
            /// <summary>
            /// Condition text built from the Filter markers. The first condition stands alone;
            /// later ones are appended as " AND (...)".
            /// </summary>
            public string filter = "";
            public string sort = "";
            public int list_ot_type=0;
            /// <summary>
            /// Number of data rows expandCsiTables produces. It is not set in this file, so the
            /// caller fills it in between extraction and expansion.
            /// </summary>
            public int numR=0;
            public int numC = 0;
            /// <summary>
            /// makeRow reads the first numC entries. numC and columns are reallocated for each row
            /// scanned in extractCsiTables.
            /// </summary>
            public string[] columns = null;
            /// <summary>
            /// When set, expandCsiTables writes indexes[j-1] into the index markers instead of j,
            /// so it needs at least numR entries.
            /// </summary>
            public int[] indexes = null;
            public int object_ot_type = 0;
            /// <summary>
            /// Taken from {List.name}. While it is empty, expandCsiTables leaves the table
            /// unchanged.
            /// </summary>
            public string objectname="";
            public Table table = null;
        }
        /// <summary>
        /// Returns one record per top-level body table, in body order, including tables without
        /// markers. Row 1 is parsed for directives, and the markers are stripped from its text. Row
        /// len_header+1 supplies column texts. Row 1 is processed first, so a {HEADER=n} marker
        /// there has already chosen which row that is.
        /// </summary>
        public csiInfoTable[] extractCsiTables(FuncGetType fgt)
        {
            List<csiInfoTable> infotables = new List<csiInfoTable>();
            IEnumerable<Table> tables = body.Elements<Table>();
            foreach (Table t in tables)
            {
                csiInfoTable infotable= new csiInfoTable();
                infotable.table = t;
                IEnumerable<TableRow> rows = t.Elements<TableRow>();
                for (int i = 1; i <= rows.Count(); i++)
                {
                    TableRow row = rows.ElementAt(i - 1);
                    IEnumerable<TableCell> cells = row.Elements<TableCell>();
                    infotable.numC = cells.Count();
                    infotable.columns = new string[infotable.numC];
                    for (int j = 1; j <= cells.Count(); j++)
                    {
                        TableCell cell = cells.ElementAt(j - 1);
                        IEnumerable<Paragraph> paragraphs = cell.Elements<Paragraph>();
                        foreach (Paragraph par in paragraphs)
                        {
                            string tmp = par.InnerText;
                            string text = par.InnerText;
                            if (i == 1)
                            {
                                // Markers are tested in order, so when several HEADER markers
                                // appear the last one tested wins; {HEADER=1}{HEADER=3} gives 3.
                                if (text.Contains("{HEADER=1}"))
                                {text = text.Replace("{HEADER=1}", "");infotable.len_header = 1;}
                                if (text.Contains("{HEADER=2}"))
                                { text = text.Replace("{HEADER=2}", ""); infotable.len_header = 2; }
                                if (text.Contains("{HEADER=3}"))
                                { text = text.Replace("{HEADER=3}", ""); infotable.len_header = 3; }
                                if (text.Contains("{HEADER=4}"))
                                { text = text.Replace("{HEADER=4}", ""); infotable.len_header = 4; }

                                if (text.Contains("{SUM}"))
                                { text = text.Replace("{SUM}", ""); infotable.bSum = true; }
                                if (text.Contains("{ARCHIVIO}"))
                                { text = text.Replace("{ARCHIVIO}", ""); infotable.bArchivio = true; }

                                if (text.Contains("{FOOTER=1}"))
                                { text = text.Replace("{FOOTER=1}", ""); infotable.len_footer = 1; }
                                if (text.Contains("{FOOTER=2}"))
                                { text = text.Replace("{FOOTER=2}", ""); infotable.len_footer = 2; }
                                if (tmp.Contains("{FOOTER=3}"))
                                { text = text.Replace("{FOOTER=3}", ""); infotable.len_footer = 3; }

                                if (!text.Equals(""))
                                {
                                    // A LIKE filter is used only when exactly one such marker
                                    // appears. With vet of "Name" and "Ro*", the filter becomes
                                    // "Name LIKE 'Ro*'".
                                    Regex rx = new Regex("{Filter\\.[A-z|*]+\\sLIKE\\s[A-z|*|.]+}");
                                    MatchCollection matches = rx.Matches(text);
                                    if (matches.Count == 1)
                                    {
                                        string[] vet = ExtStrings.getParamsFromTemplate("{Filter.@ LIKE @}", matches[0].Value);
                                        if(vet!=null && vet.Length==2)
                                            infotable.filter = vet[0] + " LIKE '" + vet[1]+"'";
                                        text = text.Replace(matches[0].Value, "");
                                    }
                                }
                                
                                if (!text.Equals(""))
                                {
                                    // Each equality marker is removed from the text even when
                                    // getParamsFromTemplate does not return a pair. With a prior
                                    // filter "City = 'Rome'" and a pair of "Type" and "A", the
                                    // result is "City = 'Rome' AND (Type = 'A')".
                                    Regex rx = new Regex("[\\{Filter]{1}[\\w|\\.]*\\=[\\w |\\.|\\ |\\']*\\}{1}");
                                    MatchCollection matches = rx.Matches(text);
                                    if (matches.Count > 0)
                                    {
                                        foreach (Match match in matches)
                                        {
                                            string[] vet = ExtStrings.getParamsFromTemplate("{Filter.@=@}", match.Value);
                                            if (vet != null && vet.Length == 2)
                                            {
                                                if (infotable.filter.Equals(""))
                                                    infotable.filter = vet[0] + " = '" + vet[1] + "'";
                                                else
                                                    infotable.filter += " AND ("+vet[0] + " = '" + vet[1]+"')";
                                            }
                                            text = text.Replace(match.Value, "");
                                        }
                                    }
                                }
                                if (!text.Equals(""))
                                {
                                    // The <>, <= and >= markers below follow the same scheme as
                                    // equality, each appending to whatever filter the earlier
                                    // steps built.
                                    Regex rx = new Regex("[\\{Filter]{1}[\\w|\\.]*\\<\\>[\\w |\\.|\\ |\\']*\\}{1}");
                                    MatchCollection matches = rx.Matches(text);
                                    if (matches.Count > 0)
                                    {
                                        foreach (Match match in matches)
                                        {
                                            string[] vet = ExtStrings.getParamsFromTemplate("{Filter.@<>@}", match.Value);
                                            if (vet != null && vet.Length == 2)
                                            {
                                                if (infotable.filter.Equals(""))
                                                    infotable.filter = vet[0] + " <> '" + vet[1] + "'";
                                                else
                                                    infotable.filter += " AND (" + vet[0] + " <> '" + vet[1] + "')";
                                            }
                                            text = text.Replace(match.Value, "");
                                        }
                                    }
                                }
                                if (!text.Equals(""))
                                {
                                    Regex rx = new Regex("[\\{Filter]{1}[\\w|\\.]*\\<\\=[\\w |\\.|\\ |\\']*\\}{1}");
                                    MatchCollection matches = rx.Matches(text);
                                    if (matches.Count > 0)
                                    {
                                        foreach (Match match in matches)
                                        {
                                            string[] vet = ExtStrings.getParamsFromTemplate("{Filter.@<=@}", match.Value);
                                            if (vet != null && vet.Length == 2)
                                            {
                                                if (infotable.filter.Equals(""))
                                                    infotable.filter = vet[0] + " <= '" + vet[1] + "'";
                                                else
                                                    infotable.filter += " AND ("+vet[0] + " <= '" + vet[1]+"')";
                                            }
                                            text = text.Replace(match.Value, "");
                                        }
                                    }
                                }
                                if (!text.Equals(""))
                                {
                                    Regex rx = new Regex("[\\{Filter]{1}[\\w|\\.]*\\>\\=[\\w |\\.|\\ |\\']*\\}{1}");
                                    MatchCollection matches = rx.Matches(text);
                                    if (matches.Count > 0)
                                    {
                                        foreach (Match match in matches)
                                        {
                                            string[] vet = ExtStrings.getParamsFromTemplate("{Filter.@>=@}", match.Value);
                                            if (vet != null && vet.Length == 2)
                                            {
                                                if (infotable.filter.Equals(""))
                                                    infotable.filter = vet[0] + " >= '" + vet[1] + "'";
                                                else
                                                    infotable.filter += " AND ("+vet[0] + " >= '" + vet[1]+"')";
                                            }
                                            text = text.Replace(match.Value, "");
                                        }
                                    }
                                }

                                if (!text.Equals(""))
                                {
                                    // "{List.Orders}" gives "List.Orders", which splits into
                                    // "List" and "Orders". objectname becomes "Orders" and
                                    // list_ot_type becomes fgt("Orders"). The marker is used only
                                    // when it appears exactly once and splits into two parts.
                                    Regex rx1 = new Regex("{List.+?[A-z]}");
                                    MatchCollection matches1 = rx1.Matches(text);
                                    if (matches1.Count == 1)
                                    {
                                        string buf = matches1[0].Value.Substring(1, matches1[0].Value.Length - 2);
                                        string[] vet = buf.Split('.');
                                        if(vet!=null && vet.Length==2)
                                        {
                                            infotable.objectname = vet[1];
                                            infotable.list_ot_type = fgt(vet[1]);
                                            text = text.Replace(matches1[0].Value, "");
                                        }
                                    }
                                }

                                // Rewritten only when a marker was removed. The paragraph then
                                // holds one unformatted run, so the original run formatting of row
                                // 1 is lost.
                                if (!tmp.Equals(text))
                                {
                                    par.RemoveAllChildren<Run>();
                                    par.AppendChild(new Run(new Text(text)));
                                }
                            }
                            else if (i == (infotable.len_header + 1))
                            {
                                // Stores the cell's raw text, markers included. A cell with
                                // several paragraphs keeps only the text of the last one.
                                infotable.columns[j - 1] = tmp;


                            }

                        }
                    }
                }
                infotables.Add(infotable);
            }
            return infotables.ToArray();
        }
        
        /// <summary>
        /// infotables is indexed by each table's position in the body, so it must have at least as
        /// many entries as there are top-level tables. Only tables with a non-empty objectname and
        /// more than 2 rows are expanded.
        /// </summary>
        public void expandCsiTables(csiInfoTable[] infotables)
        {
            IEnumerable<Table> tables = body.Elements<Table>();
            for (int i = 1; i <= tables.Count(); i++)
            {
                Table table = tables.ElementAt(i - 1);
                csiInfoTable infotable=infotables[i - 1];
                int nrig=infotable.numR;
                if (infotable.objectname.Equals(""))
                    continue;
                IEnumerable<TableRow> trList = table.Elements<TableRow>();
                if (trList != null && trList.Count() > 2)
                {
                    // The data template is the last row, or the second-to-last row when bSum keeps
                    // a totals row at the bottom.
                    TableRow tr = trList.Last();
                    if(infotable.bSum)
                        tr = trList.ElementAt(trList.Count() - 2);
                    // Creates numR-1 clones. With numR of 0 or 1 none are made, and only the
                    // template is tagged.
                    for (int j = 2; j <= nrig; j++)
                    {
                        TableRow buf = (TableRow)tr.CloneNode(true);
                        TableCell tc1 = buf.GetFirstChild<TableCell>();
                        if (tc1 != null)
                        {
                            Paragraph par = tc1.GetFirstChild<Paragraph>();
                            if (par != null)
                            {
                                // Adds a leading run such as "{Orders.index=2}". When the first
                                // paragraph has no Run, GetFirstChild returns null and
                                // InsertBefore adds the run at the end.
                                if(infotables[i-1].indexes==null)
                                    par.InsertBefore(
                                        new Run(
                                            new Text("{" + infotables[i - 1].objectname + ".index=" + j + "}")), par.GetFirstChild<Run>());
                                else
                                    par.InsertBefore(
                                        new Run(
                                            new Text("{" + infotables[i - 1].objectname + ".index=" + infotables[i - 1].indexes[j - 1] + "}")), par.GetFirstChild<Run>());
                            }
                            // Without bSum, clones are appended after the template in order 2, 3,
                            // and so on. With bSum, InsertAt counts every table child. With a
                            // tblPr and a tblGrid ahead of the rows and len_header 1, j=2 goes to
                            // position 4, right after the template and before the totals row.
                            if (!infotable.bSum)
                                table.Append(buf);
                            else
                                table.InsertAt(buf, infotable.len_header + j + 1);
                        }
                    }

                    // The template is tagged only after cloning, so the clones do not inherit its
                    // index=1 marker. For numR=3 the rows read index 1, 2, 3 from the top.
                    TableCell firstcell = tr.GetFirstChild<TableCell>();
                    if (firstcell != null)
                    {
                        Paragraph par = firstcell.GetFirstChild<Paragraph>();
                        if (par != null)
                        {
                            if(infotables[i - 1].indexes == null)
                                par.InsertBefore(
                                    new Run(
                                        new Text("{" + infotables[i - 1].objectname + ".index=1}")), par.GetFirstChild<Run>());
                            else
                                par.InsertBefore(
                                    new Run(
                                        new Text("{" + infotables[i - 1].objectname + ".index=" + infotables[i - 1].indexes[0] + "}")), par.GetFirstChild<Run>());
                        }
                    }



                }
            }
        }
        /// <summary>
        /// Visits every paragraph in the cells of top-level tables that contains "{". Replacement
        /// repeats until the text stops changing, so if fc turns {A} into {B}, {B} is resolved on
        /// the next pass. The loop has no pass limit. Each change collapses the paragraph into one
        /// plain run.
        /// </summary>
        public void replacePatternInTables(Regex regex, MatchEvaluator fc)
        {
            IEnumerable<Table> tables = body.Elements<Table>();
            foreach (Table table in tables)
            {
                foreach (TableRow row in table.Elements<TableRow>())
                {
                    foreach (TableCell cell in row.Elements<TableCell>())
                    {
                        foreach (Paragraph par in cell.Elements<Paragraph>())
                        {
                            if (!par.InnerText.Equals("") && par.InnerText.Contains("{"))
                            {
                                Boolean bLoop = false;
                                do
                                {
                                    string nuovo = regex.Replace(par.InnerText, fc);
                                    if (!nuovo.Equals(par.InnerText))
                                    {
                                        par.RemoveAllChildren<Run>();
                                        par.AppendChild(new Run(new Text(nuovo)));
                                        bLoop = true;
                                    }
                                    else
                                        bLoop = false;
                                } while (bLoop);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works the same way as the overload above, but on tables the caller supplies, such as the
        /// table field of a csiInfoTable.
        /// </summary>
        public void replacePatternInTables(IEnumerable<Table> tables,Regex regex, MatchEvaluator fc)
        {
            foreach (Table table in tables)
            {
                foreach (TableRow row in table.Elements<TableRow>())
                {
                    foreach (TableCell cell in row.Elements<TableCell>())
                    {
                        foreach (Paragraph par in cell.Elements<Paragraph>())
                        {
                            if (!par.InnerText.Equals("") && par.InnerText.Contains("{"))
                            {
                                Boolean bLoop = false;
                                do
                                {
                                    string nuovo = regex.Replace(par.InnerText, fc);
                                    if (!nuovo.Equals(par.InnerText))
                                    {
                                        par.RemoveAllChildren<Run>();
                                        par.AppendChild(new Run(new Text(nuovo)));
                                        bLoop = true;
                                    }
                                    else
                                        bLoop = false;
                                } while (bLoop);
                            }
                        }
                    }
                }
            }
        }
        public void removeEmptyParagraphs()
        {
            // first, obtain a reference to the current Document object...
            var wdDocument = wordprocessingDocument.MainDocumentPart;
            var document = wdDocument.Document;

            // get the collection of paragraphs from the document.
            List<Paragraph> paragraphs = document.Descendants<Paragraph>().ToList();

            // InnerText counts only text, so a paragraph holding just an image or a break also
            // counts as empty here.
            int removedParagraphsCount = paragraphs.RemoveAll(p => p.InnerText.Trim() == string.Empty);

            // important: don't forget to save the document!
            document.Save();

        }

        /// <summary>
        /// Returns a detached sample table that is not added to the body. Its dashed borders have
        /// Size 24 in eighths of a point, which is 3 pt. Its cells are 2400 dxa wide in twentieths
        /// of a point, which is 1 2/3 inches.
        /// </summary>
        public Table makeTable()
        {
            // Create an empty table.
            Table table = new Table();

            // Create a TableProperties object and specify its border information.
            TableProperties tblProp = new TableProperties(
                new TableBorders(
                    new TopBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Dashed),
                        Size = 24
                    },
                    new BottomBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Dashed),
                        Size = 24
                    },
                    new LeftBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Dashed),
                        Size = 24
                    },
                    new RightBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Dashed),
                        Size = 24
                    },
                    new InsideHorizontalBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Dashed),
                        Size = 24
                    },
                    new InsideVerticalBorder()
                    {
                        Val =
                        new EnumValue<BorderValues>(BorderValues.Dashed),
                        Size = 24
                    }
                )
            );

            // Append the TableProperties object to the empty table.
            table.AppendChild<TableProperties>(tblProp);

            // Create a row.
            TableRow tr = new TableRow();

            // Create a cell.
            TableCell tc1 = new TableCell();

            // Specify the width property of the table cell.
            tc1.Append(new TableCellProperties(
              new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "2400" }));

            // Specify the table cell content.
            tc1.Append(new Paragraph(new Run(new Text("some text"))));

            // Append the table cell to the row.
            tr.Append(tc1);

            // Create a second table cell by copying the OuterXml value of the first table cell.
            TableCell tc2 = new TableCell(tc1.OuterXml);

            // Append the table cell to the row.
            tr.Append(tc2);

            // Append the table row to the table.
            table.Append(tr);

            return table;
        }
        public Table getTable(string name)
        {
            return body.Elements<Table>().Where(t => t.XName.Equals(name)).FirstOrDefault();
        }
        public void setCenterAlignmentTable(Table table,int C)
        {

        }
    }
}
