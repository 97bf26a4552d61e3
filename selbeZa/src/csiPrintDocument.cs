/*
 * Fills a Word template with values taken from a component and writes the result to an output
 * file. open copies the template to a temporary .docx, opens it through csiOpenXml and sets the
 * include path. expandTables, convertText, testIFBlocks and checkInclude then rewrite the open
 * document, so they must follow a successful open. close saves the .docx and converts it to the
 * output path. Brace placeholders go through fcText to convertStatement, which reads a variable or
 * runs an assignment through the shared parser, while Filters and baseFilters narrow the rows
 * listed in each table by object type.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using selbeZa;
using selbeZa.Properties;
using selbeZa.core;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Text.RegularExpressions;

namespace selbeZa
{
    #region printDocument
    public class csiPrintDocument
    {
        #region Fields
        //-------------------------------------
        //Open XML
        //-------------------------------------
        csiOpenXml oxml = null;
        
        /// <summary>
        /// Path of the working .docx copy that open creates; the caller's template file is only
        /// read.
        /// </summary>
        private string template;
        /// <summary>
        /// open builds this from formatExt, so setFormatExt must run before open to change the
        /// temporary name; setOutput and setOutputFilename replace it afterwards.
        /// </summary>
        public string outfilename;
        public csiComponent component = null;//destinazione stampa
        /// <summary>
        /// When set, convertStatement points the parser here for reads and assignments instead of
        /// at component.
        /// </summary>
        public csiComponent cmpArchivio = null;//archivio dal quale recuperare i valori
        public csiParser parser = null;
        public string formatExt = "pdf";
        public string defaultObjName;
        public int defaultCurrent = 1;
        /// <summary>
        /// Stays null when the constructor's lookup throws.
        /// </summary>
        public csiObject defaultObj = null;//se ci sono campi senza nome prendo le proprietà da questo oggetto di default
        public string dir;//directory del progetto (utilizzata x i link alle immagini)
        /// <summary>
        /// Keyed by object type; addFilter and AddBaseFilter use Dictionary.Add, so adding a second
        /// filter for the same type throws.
        /// </summary>
        public Dictionary<int, string> Filters;
        public Dictionary<int, string> baseFilters;
        /// <summary>
        /// Passed unchanged to getObjectsFS as the sort order for table rows.
        /// </summary>
        public string sort = "";
        public int currentTable = 0;
        public bool bChangeDoc = false;

        #endregion

        public delegate string printDocDelegate(string template, int mode);
        #region TemplateDocument
        /// <summary>
        /// Wraps a file path so AppendDocument can insert that file into the open document.
        /// </summary>
        public class Document
        {
            public string filename;
            public Document(string filename)
            {
                this.filename = filename;
            }
        }
        #endregion

        #region Constructor
        //--------------------------------------------
        //COSTRUTTORE
        //--------------------------------------------
        public csiPrintDocument(csiComponent component, string objectName, int index)
        {
            this.component = component;
            this.defaultObjName = objectName;
            this.defaultCurrent = index;
            this.parser = new csiParser(component);
            // The parser starts positioned on the object named by objectName at index.
            parser.setCurrent(objectName, index);
            Filters = new Dictionary<int, string>();
            baseFilters = new Dictionary<int, string>();
            // An unknown type name or a missing object raises an exception that is swallowed here,
            // leaving defaultObj null.
            try
            {
                defaultObj = component.getObject(component.getCsiTypeByName(defaultObjName), defaultCurrent);
            }
            catch { }
        }
        #endregion

        #region Class Methods
        //--------------------------------------------
        //CASSE METODO
        //--------------------------------------------
        public bool open(string template)
        {
            return open(template, "");
        }

        //--------------------------------------------
        //PATH INCLUDE
        //--------------------------------------------
        public bool open(string template, string pathInclude)//template percorso al template
        {
            // With formatExt "pdf" this gives <temp>\<guid>.pdf, and the next step derives
            // <temp>\<guid>.docx, so the working copy and the output share a name and differ only
            // in extension.
            outfilename = System.IO.Path.GetTempPath() + Guid.NewGuid().ToString() + "." + formatExt;
            try
            {
                this.template = System.IO.Path.ChangeExtension(outfilename, "docx");
                // Overwrite is true, although the fresh GUID name makes an existing file at that
                // path unlikely.
                System.IO.File.Copy(template, this.template, true);
                oxml = new csiOpenXml();
                oxml.open(this.template);
                updateIncludeTextPath(pathInclude);
            }
            catch (Exception er)
            {
                // On any failure in the steps above, the error is shown to the user and false is
                // returned instead of thrown.
                csiActionCommand ac = new csiActionCommand(this.component, this);
                ac.ShowError("Impossibile aprire il template: " + template + " (" + er.Message + ")");
                return false;
            }
            return true;
        }

        public void close()
        {
            // Does nothing if open never created the document.
            if (oxml != null)
            {
                try
                {
                    oxml.save();
                    oxml.close();
                    // Converts the saved .docx at template into outfilename; failures are reported
                    // to the user, not thrown.
                    csiOpenXml.convert(template, outfilename);
                }
                catch (Exception er)
                {
                    csiActionCommand ac = new csiActionCommand(this.component, this);
                    ac.ShowError("Impossibile salvare il documento: " + outfilename + " (" + er.Message + ")");
                }
            }
        }

        public void AddBaseFilter(int ot_type, string filter)
        {
            baseFilters.Add(ot_type, filter);
        }

        public void AppendDocument(Document insertdoc)
        {
            oxml.insertDoc(insertdoc.filename);
        }

        public void setOutputFilename(string filename)
        {
            this.outfilename = filename;
        }

        public void setFormatExt(string format)
        {
            this.formatExt = format;
        }

        public void addFilter(int ot_type, string filter)
        {
            Filters.Add(ot_type, filter);
        }

        public void setCurDir(string dir)
        {
            this.dir = dir;
        }

        public string getOutput()
        {
            return outfilename;
        }

        public void setOutput(string filename)
        {
            outfilename = filename;
        }

        public bool setCurrent(string objName, int current)
        {
            return parser.setCurrent(objName, current);
        }

        /// <summary>
        /// Splits on '='. "Qo" has one part and returns the parsed value. "x=5" has two and is run
        /// as an assignment, returning "" on success so the placeholder disappears, or the original
        /// text on failure. "a=b=c" is returned unchanged.
        /// </summary>
        public string convertStatement(string cc)
        {
            string[] txt = cc.Split('=');
            if (txt.Length == 1)//variabile
            {
                if (cmpArchivio != null) parser.setComponent(cmpArchivio);
                string tmp = parser.parse_var2(txt[0]);
                // Restores the print component after a read; the assignment branch does not, so it
                // leaves the parser on cmpArchivio when one is set.
                parser.setComponent(component);
                return tmp;
            }
            if (txt.Length == 2)//assegnazione variabile
            {
                if (cmpArchivio != null) parser.setComponent(cmpArchivio);
                if (parser.parse_assignment(txt[0], txt[1]))
                    return "";
                else return cc;
            }
            return cc;
        }

        /// <summary>
        /// Stores the percentage in component.printProcess.
        /// </summary>
        public void setProcess(int percent)
        {
            this.component.printProcess = percent;
        }

        public void testConditionalBlocks()
        {
            testConditionalBlocks(1);
        }

        public void testConditionalBlocks(int type)
        {
        }

        public void checkInclude()
        {
            Regex objNotNaturalPattern = new Regex(@"{INCLUDE\s[\w|\.]+}", RegexOptions.Singleline);
            oxml.replaceInclude();
        }

        public void updateIncludeTextPath(string pathInclude)
        {
            string baseString = @"W:\\AlreRo.NET\\WelteTia";
            string objectString = component.edsPath;
            if (!pathInclude.Equals(""))
            {
                baseString = "$OUTPUT\\\\";
                objectString = pathInclude;
            }
            StringBuilder sc = new StringBuilder();
            for (int i = 1; i <= objectString.Length; i++)
            {
                if (objectString[i - 1] == '\\') sc.Append("\\\\");
                else sc.Append(objectString[i - 1]);
            }
            // With no pathInclude, the component's edsPath plus a trailing backslash is used;
            // otherwise pathInclude is used as given.
            oxml.setPathInclude(pathInclude.Equals("") ? objectString + "\\" : objectString);
        }

        /// <summary>
        /// Strips the braces so "{PozzettoFogna}" becomes a lookup of "PozzettoFogna";
        /// extractCsiTables uses this to resolve table types.
        /// </summary>
        public int funcGetType(string text)
        {
            string txt = text.Replace("{", "");
            txt = txt.Replace("}", "");
            return component.getCsiTypeByName(txt);
        }

        /// <summary>
        /// "{Qo}" is reduced to "Qo", and the string convertStatement returns replaces the whole
        /// match.
        /// </summary>
        public string fcText(Match match)
        {
            string key = match.Value;
            key = key.Replace("{", "");
            key = key.Replace("}", "");
            return convertStatement(key);
        }

        public void expandTables(bool bConverted)
        {
            if (oxml == null) return;
            csiOpenXml.csiInfoTable[] infoTable = oxml.extractCsiTables(funcGetType);
            if (infoTable == null || infoTable.Length == 0)
                return;
            foreach (csiOpenXml.csiInfoTable info in infoTable)
            {
                // Tables without a positive object type are left untouched.
                if (info.list_ot_type <= 0) continue;
                string filter = info.filter;
                // Filters are merged before baseFilters. With an empty table filter, Filters "A"
                // and baseFilters "B" give "A", then "A AND (B)".
                foreach (Dictionary<int, string> f in new Dictionary<int, string>[] { Filters, baseFilters })
                    if (f.ContainsKey(info.list_ot_type))
                        filter = filter.Equals("") ? f[info.list_ot_type] : filter + " AND (" + f[info.list_ot_type] + ")";
                csiObject[] objs = component.getObjectsFS(info.list_ot_type, filter, sort);
                // A null result counts as zero rows and leaves indexes unset.
                info.numR = objs == null ? 0 : objs.Length;
                if (objs != null) info.indexes = Array.ConvertAll(objs, o => o.index);
            }
            //CORPO
            oxml.expandCsiTables(infoTable);
            // Runs after expandCsiTables has consumed numR and indexes. The character class allows
            // word characters, '|', '.', '=' and '$', so "{x=5}" or "{$OUTPUT}" match, but text
            // with spaces such as "{IF a THEN b}" does not and is left for testIFBlocks.
            oxml.replacePatternInTables(new Regex(@"\{{1}[\w|\.|\=|\$]*\}{1}"), fcText);
        }

        public void expandBlocks()
        {
        }
        
        public void convertText()
        {
            // Same pattern as in expandTables, applied to body paragraphs.
            oxml.replacePatternInParagraph(new Regex(@"\{{1}[\w|\.|\=|\$]*\}{1}"), fcText);
        }

        public void trim()
        {
        }
        #endregion

        #region WordOpenXml Methods TEMPLATE
        /// <summary>
        /// Errors are swallowed here, whereas AppendDocument lets them propagate.
        /// </summary>
        public void appendDocument(string path)
        {
            try
            {
                oxml.insertDoc(path);
            }
            catch { }
        }

        public void appendText(string text)
        {
            try
            {
                // Any exception is swallowed, so a failed append leaves the document unchanged
                // without notice.
                oxml.addParagraphInBody(text);
            }
            catch (Exception) {

            }
           
        }
        #endregion


        public int createNewTable(int R, int C, double height, double width)
        {
            if (oxml == null)
                return 0;
            return 0;
        }

        #region ExpandImageMethodsTEMPLATE
        public void expandImages()
        {
            try
            {

            }
            catch (Exception Err)
            {
                csiActionCommand.ShowMessage(component, this, "Errore del comando '$IMAGE': " + Err.Message);
            }
        }
        #endregion

        //table modify
        #region tableModify METHODS
        public void setBkTable(int R, int C, System.Drawing.Color color)
        {
        }

        public void setTextTable(int R, int C, string text)
        {
        }

        public void setBorderTable(int R, int C, object style)
        {
        }

        public void setBorderTable(int R, object style)
        {
        }

        public void setSingolBorderTable(int R)
        {
        }

        public void setSingolBorderTable(int R, int C)
        {
        }

        public void setCenterAlignmentTable(int R, int C)
        {
        }

        public void setAlignmentTable(int R, object style)
        {
        }

        public void setAlignmentTable(int R, int C, object style)
        {
        }
        #endregion
        #region IFMETHODS

            public void testIFBlocks()
            {
                // Matches "{IF ", a lazily matched condition, " THEN ", then text up to the first
                // '}', as in "{IF a>1 THEN ok}"; each match is evaluated by
                // parse_conditionComplex.
                oxml.replaceConditionInParagraph(new Regex(@"\{IF\s.+?\sTHEN\s[^\}]*\}"), parser.parse_conditionComplex);
            }
        #endregion
    }
}
#endregion
