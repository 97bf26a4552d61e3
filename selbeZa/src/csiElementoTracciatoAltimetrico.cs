/*
 * Holds one element of the vertical profile of an axis: a straight grade ("Livelletta") or a curve
 * ("Raccordo"), stored as a start and end progressiva, a start height, a slope in percent and a
 * radius. Static lookups find the element covering a progressiva and give a height there.
 * getCommands publishes editing commands and ExecuteAction maps the chosen command back by its
 * title: shifting height or slope, aligning to the previous element, splitting, and inserting a
 * curve between this grade and the next one. draw turns the element into a polyline on the
 * longitudinal profile, using the sections of the linked axis as vertices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// L'oggetto csiElementoTracciatoAltimetrico rappresenta un elemento dell'asse di tracciato.
    /// </summary>
    public class csiElementoTracciatoAltimetrico : csiObject
    {
        /// <summary>
        /// Category labels for the property grid; the letter prefix sets the order, since the grid
        /// sorts categories alphabetically.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catGeometria = "G) Geometria";
        private const string catProgetto = "P) Progetto";

        /// <summary>
        /// Costruttore per nuovo ElementoTracciatoAltimetrico.
        /// </summary>
        /// <param name="component">Componente su cui è inserito l'oggetto</param>
        public csiElementoTracciatoAltimetrico(csiComponent component) : base(component) { }

        /// <summary>
        /// Costruttore per ElementoTracciatoAltimetrico in un componente con un indice
        /// </summary>
        /// <param name="component">Componente</param>
        /// <param name="index">indice</param>     
        public csiElementoTracciatoAltimetrico(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// Costruttore per ElementoTracciatoAltimetrico in un componente con indice e inizializzazione
        /// </summary>
        /// <param name="component">Componente</param>
        /// <param name="index">Indice</param>
        /// <param name="bInit">Se true inizializza l'oggetto</param>    
        public csiElementoTracciatoAltimetrico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Imposta le caratteristiche di default del nuovo elemento.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Recupera il nome dell'oggetto.
        /// </summary>
        /// <returns>Nome dell'oggetto</returns>
        public override string objectName()
        {
            return "ElementoTracciatoAltimetrico";
        }

        /// <summary>
        /// Recupera il nome della collezione di oggetti di questo tipo.
        /// </summary>
        /// <returns>Nome della collezione</returns>
        public override string objectListName()
        {
            return "ElementiTracciatoAltimetrico";
        }

        /// <summary>
        /// Recupera il codice univoco dell'oggetto.
        /// </summary>
        /// <returns>Codice univoco</returns>
        public override int csiType()
        {
            // This code must match the literal 247 passed to getObjects in getQuotaProgetto and
            // getElemento; changing one without the other makes those lookups find nothing.
            return 247;
        }

        /// <summary>
        /// Recupera l'icona associata all'oggetto.
        /// <param name="mode">mode di visualizzazione</param>  
        /// </summary>
        /// <returns>Icona</returns>
        public override int getIcon(int mode)
        {
            return 1082;
        }

        /// <summary>
        /// Recupera eventuali controlli di congruenza sulle variabili di un oggetto.
        /// </summary>
        /// <param name="mode">Modalità del controllo di congruenza</param>
        /// <returns>Lista dei controlli di congruenza</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Recupera il tipo di oggetto asse su cui appoggia l'elemento di tracciato.
        /// </summary>
        /// <returns>Codice univoco</returns>
        public static int getElementoType(csiComponent component)
        {
            // Chooses the axis object type from the runtime class name of the component, so a
            // renamed or derived component class falls through to 0. The result is the type filter
            // used by find, getElemento() and draw to resolve the Elemento link.
            if (component.GetType().Name.Equals("csiRoadNet"))
                return 192;
            else if (component.GetType().Name.Equals("csiDefNet"))
                return 127;
            return 0;
        }

        /// <summary>
        /// Testo descrittivo associato all'oggetto
        /// </summary>
        /// <param name="mode">modalità di visualizzazione: 0-lista file; 1-lista dati; 2-cad 
        /// </param>
        /// <returns>Testo descrittivo</returns>
        public override string getTooltip(csiDrawMode mode)
        {
            // Tipo is compared case-insensitively with entries 0 and 1 of
            // _ListofElementiTracciato, so that order is relied on here; any other Tipo gives an
            // empty first part.
            string s = ""; ;
            if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower())) // Livelletta rettilinea
                s += "Livelletta L=" + ExtConvert.ToString(ProgEnd - ProgIni);
            else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower())) // Raccordo
                s += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(ProgEnd - ProgIni);
            // The height and slope line is added only in draw mode 2, the profile view, where draw
            // also uses this text for the polyline tooltip.
            if (mode.drawmode == 2)
                s += "\nQuota=" + ExtConvert.ToString(QuotaIni) + " P=" + ExtConvert.ToString(Pendenza) + "%";
            return s;
        }

        /// <summary>
        /// Finestra di ricerca di un oggetto fuori dalla variabile
        /// </summary>
        /// <param name="sender">Oggetto mittente del comando</param>
        /// <param name="varname">Nome variabile</param>
        /// <param name="value">Valore della variabile</param>
        /// <returns>Valore della variabile</returns>
        public override string find(object sender, string varname, string value)
        {
            // Only the Elemento variable opens a picker, limited to the axis type for this
            // component. Cancelling returns an empty string, which clears the link; every other
            // variable keeps its current value.
            if (varname.Equals("Elemento")) // Asse
            {
                csiEMTrasporto obj = (csiEMTrasporto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", csiElementoTracciatoAltimetrico.getElementoType(component), "", true);
                if (!Equals(obj, null))
                    return obj.getLinkName();
                else
                    return "";
            }
            return value;
        }

        /// <summary>
        /// Restituisce la stringa informativa sulla 1 e 2 righe degli elementi di tracciato,
        /// da visualizzare nella lista degli elementi di tracciato
        /// </summary>
        /// <param name="row">Riga =1 livelletta rettilinea o raccordo parabolico
        /// =2 Quota e pendenza</param>
        /// <returns>stringa</returns>
        public string getInfo(int row)
        {
            // Same text as getTooltip but split into two rows, with lengths and slope rounded to 2
            // decimals; any row other than 1 or 2 gives an empty string.
            string s = "";
            if (row == 1)
            {
                if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower())) // Livelletta rettilinea
                    s += "Livelletta L=" + ExtConvert.ToString(ProgEnd - ProgIni, 2);
                else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower())) // Raccordo
                    s += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(ProgEnd - ProgIni, 2);
            }
            else if (row == 2)
                s += "Quota=" + ExtConvert.ToString(QuotaIni) + " P=" + ExtConvert.ToString(Pendenza, 2) + "%";
            return s;
        }

        //-----------------------------------------
        // Static methods
        //-----------------------------------------

        /// <summary>
        /// Legge la quota dall'asse di progetto.
        /// </summary>
        /// <param name="component">Componente su cui si vuole cercare</param>
        /// <param name="Elemento">Nome dell'asse</param>     
        /// <param name="prog">Progressiva</param>                        
        /// <returns>Quota dall'asse di progetto</returns>                     
        static public double getQuotaProgetto(csiComponent component, string Elemento, double prog)
        {
            // Walks the elements of the named axis in the order getObjects returns them and
            // interpolates linearly on the first one whose closed range [ProgIni, ProgEnd] holds
            // prog. At a shared boundary the first match wins. Example: ProgIni 200, QuotaIni 100,
            // Pendenza 2, prog 250 gives 100 + 50 * 2 / 100 = 101. Tipo is not checked, so a curve
            // is also treated as a straight line. Returns 0 when no element covers prog.
            double quota = 0;
            csiObject[] objs = component.getObjects(247, "Elemento", Elemento);
            if (!Equals(objs, null) && objs.Length != 0)
            {
                foreach (csiObject o in objs)
                {
                    csiElementoTracciatoAltimetrico elem = (csiElementoTracciatoAltimetrico)o;
                    if (prog >= elem.ProgIni && prog <= elem.ProgEnd)
                    {
                        return elem.QuotaIni + (prog - elem.ProgIni) * elem.Pendenza / 100.0;
                    }
                }
            }
            return quota;
        }

        /// <summary>
        /// Legge l'elemento di tracciato di progetto .
        /// </summary>
        /// <param name="component">Componente su cui si vuole cercare</param>
        /// <param name="Elemento">Nome dell'asse</param>     
        /// <param name="prog">Progressiva</param>                        
        /// <returns>Elemento di tracciato alla progressiva</returns>                     
        static public csiElementoTracciatoAltimetrico getElemento(csiComponent component, string Elemento, double prog)
        {
            // Uses the same closed-range match as getQuotaProgetto and returns null when no
            // element of the axis covers prog.
            csiObject[] objs = component.getObjects(247, "Elemento", Elemento);
            if (!Equals(objs, null) && objs.Length != 0)
            {
                foreach (csiObject o in objs)
                {
                    csiElementoTracciatoAltimetrico elem = (csiElementoTracciatoAltimetrico)o;
                    if (prog >= elem.ProgIni && prog <= elem.ProgEnd)
                        return elem;
                }
            }
            return null;
        }

        /// <summary>
        /// Restituisce Rmin
        /// </summary>
        /// <param name="liv">livello</param>                        
        /// <returns>Rmin</returns>                     
        public double getRmin(int liv)
        {
            // Returns the fixed value 40 whatever level is passed.
            return 40;
        }

        /// <summary>
        /// Restituisce Vp
        /// </summary>    
        /// <returns>Vp</returns>                     
        public double getVp()
        {
            // The fixed value 80 is what inserisci_raccordo passes to Strade.getDa and
            // Strade.getLraccordo.
            return 80;
        }

        /// <summary>
        /// Restituisce l'oggetto componente sotto-componente per l'elemento
        /// </summary>    
        /// <returns>Oggetto</returns>
        public csiEMTrasporto getElemento()
        {
            // Resolves the Elemento link name among objects of the axis type chosen by
            // getElementoType.
            return (csiEMTrasporto)component.getElementoByLinkName(
                new int[] { getElementoType(component) }, Elemento);
        }

        /// <summary>
        /// Elemento tracciato alimetrico precedente
        /// </summary>    
        /// <returns>Oggetto</returns>
        public csiElementoTracciatoAltimetrico getPrevious()
        {
            // Single quotes in the axis name are doubled so the name stays one literal inside the
            // filter. The result is sorted by Pos, so the last entry is the element with the
            // largest Pos below this one.
            csiObject[] objs = component.getObjectsFS(csiType(),
                "Elemento='" + (Elemento ?? "").Replace("'", "''") + "' AND " +
                "Pos<" + Pos.ToString(), "Pos");
            if (!Equals(objs, null) && objs.Length != 0)
            {
                return (csiElementoTracciatoAltimetrico)objs[objs.Length - 1];
            }
            return null;
        }
        /// <summary>
        /// Elemento tracciato alimetrico successivo
        /// </summary>    
        /// <returns>Oggetto</returns>
        public csiElementoTracciatoAltimetrico getNext()
        {
            // Picks the nearest following element of the same axis: among those starting at or
            // after this ProgEnd, sorted by ProgIni, the first. A gap between elements is allowed,
            // while an overlapping successor is not found.
            csiObject[] objs = component.getObjectsFS(csiType(),
                "Elemento='" + (Elemento ?? "").Replace("'", "''") + "' AND " +
                "ProgIni>=" + ProgEnd.ToString(), "ProgIni");
            if (!Equals(objs, null) && objs.Length != 0)
            {
                return (csiElementoTracciatoAltimetrico)objs[0];
            }
            return null;
        }
        //-----------------------------------------
        // Commands
        //-----------------------------------------
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base commands come first. The edit commands below number themselves from
            // lc.Count + 1 when they are added, so their codes depend on how many base commands
            // exist and on the order of additions. Dictionary.Add throws if a title repeats.
            Dictionary<string, csiActionCommand> lc = base.getCommands();
            if (Equals(lc, null))
                lc = new Dictionary<string, csiActionCommand>();
            csiActionCommand ao;

            // "Proprietà" and "Aggiorna" use fixed command codes 6 and 17 instead of the running
            // count.
            ao = new csiActionCommand(component, this);
            ao.cmd = 6;
            ao.ot_type = csiType();
            ao.objID = ID;
            ao.title = "Proprietà";
            ao.icon = 14;
            ao.bCADView = true;
            ao.bDataListView = true;
            lc.Add(ao.title, ao);

            ao = new csiActionCommand(component, this);
            ao.cmd = 17;
            ao.cmd_cad = 6;
            ao.ot_type = csiType();
            ao.objID = ID;
            ao.title = "Aggiorna";
            ao.icon = 1087;
            ao.bCADView = true;
            ao.bDataEditView = true;
            lc.Add(ao.title, ao);

            //--------------------
            // Comandi di modifica
            //--------------------
            ao = new csiActionCommand(component, this);
            // bSend2obj commands are the ones handled in ExecuteAction, which matches them by
            // title; renaming a title here requires the same change there.
            ao.bSend2obj = true;
            ao.cmd = lc.Count + 1;
            ao.bRefreshView = false;
            ao.bCADView = true;
            ao.icon = 169;
            ao.ot_type = csiType();
            ao.objID = ID;
            ao.title = "Sposta su";
            lc.Add(ao.title, ao);

            ao = new csiActionCommand(component, this);
            ao.bSend2obj = true;
            ao.cmd = lc.Count + 1;
            ao.bRefreshView = false;
            ao.bCADView = true;
            ao.icon = 170;
            ao.ot_type = csiType();
            ao.objID = ID;
            ao.title = "Sposta giù";
            lc.Add(ao.title, ao);

            ao = new csiActionCommand(component, this);
            ao.bSend2obj = true;
            ao.cmd = lc.Count + 1;
            ao.bRefreshView = false;
            ao.bCADView = true;
            ao.ot_type = csiType();
            ao.objID = ID;
            ao.icon = 1208;
            ao.title = "Allinea al precedente";
            lc.Add(ao.title, ao);

            ao = new csiActionCommand(component, this);
            ao.bSend2obj = true;
            ao.cmd = lc.Count + 1;
            ao.bRefreshView = false;
            ao.bCADView = true;
            ao.icon = 1079;
            ao.ot_type = csiType();
            ao.objID = ID;
            ao.title = "Aumenta pendenza";
            lc.Add(ao.title, ao);

            ao = new csiActionCommand(component, this);
            ao.bSend2obj = true;
            ao.cmd = lc.Count + 1;
            ao.bRefreshView = false;
            ao.bCADView = true;
            ao.icon = 1215;
            ao.ot_type = csiType();
            ao.objID = ID;
            ao.title = "Diminuisci pendenza";
            lc.Add(ao.title, ao);

            ao = new csiActionCommand(component, this);
            // Unlike the other edit commands, the running number goes into action while cmd stays
            // 17 and cmd_cad is 5.
            ao.cmd = 17;     
            ao.cmd_cad = 5;
            ao.action = lc.Count + 1;
            ao.ot_type = csiType();
            ao.objID = ID;
            ao.title = "Dividi da grafico";
            ao.icon = 443;
            ao.bCADView = true;
            lc.Add(ao.title, ao);

            ao = new csiActionCommand(component, this);
            ao.bSend2obj = true;
            ao.cmd = lc.Count + 1;
            ao.bRefreshView = false;
            ao.bDataListView = true;
            ao.icon = 443;
            ao.ot_type = csiType();
            ao.objID = ID;
            ao.title = "Dividi";
            lc.Add(ao.title, ao);

            ao = new csiActionCommand(component, this);
            ao.bSend2obj = true;
            ao.cmd = lc.Count + 1;
            ao.bRefreshView = false;
            ao.bCADView = true;
            ao.icon = 1307;
            ao.ot_type = csiType();
            ao.objID = ID;
            ao.title = "Inserisci raccordo";
            ao.bDataListView = true;
            lc.Add(ao.title, ao);

            return lc;
        }

        /// <summary>
        /// Esegue un'azione
        /// </summary>
        /// <param name="sender">Oggetto mittente</param>
        /// <param name="action">Codice azione</param>
        /// <param name="param1">Parametro</param>
        /// <param name="param2">Parametro</param>
        /// <param name="param3">Parametro</param>
        /// <returns>TRUE se il comando è riconosciuto, FALSE se non riconosciuto e passato a default</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action code is turned back into the command title through the current command
            // list, so the numbering built in getCommands must be reproduced identically here. The
            // branches that call redraw cast sender to IEdsCADView, so they expect to be invoked
            // from a CAD view.
            string k = component.getCommandKey(getCommands(), action);
            if (k.Equals("Sposta su"))
            {
                // Moves the start height by 0.1 height units with the slope unchanged, so the
                // whole element shifts up.
                this.QuotaIni = this.QuotaIni  + 0.1;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (k.Equals("Sposta giù"))
            {
                this.QuotaIni = this.QuotaIni - 0.1; ;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (k.Equals("Allinea al precedente"))
            {
                // Aligns the start height to the end height of the previous object of this type:
                // its start height plus its stored length times its slope. Example: 100 + 200 *
                // 1.5 / 100 = 103. With no previous object (prevID not positive) nothing changes,
                // but the command still counts as handled.
                int prevID = component.getPreviousObject(this.csiType(), base.ID);
                if (prevID > 0)
                {
                    csiElementoTracciatoAltimetrico p = (csiElementoTracciatoAltimetrico)component.getObject(this.csiType(), "ID", prevID.ToString());
                    this.QuotaIni = p.QuotaIni + p.Lunghezza * p.Pendenza / 100.0;
                    redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            else if (k.Equals("Aumenta pendenza"))
            {
                // Changes the slope by 0.1 percentage points around the fixed start, so the end of
                // the element moves while QuotaIni stays.
                this.Pendenza = this.Pendenza + 0.1;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (k.Equals("Diminuisci pendenza"))
            {
                this.Pendenza = this.Pendenza - 0.1;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (k.Equals("Dividi da grafico"))
            {
                point3D p = new point3D(param3);
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (k.Equals("Dividi"))
            {
                // The proposed value is half the element length, and the prompt shows the allowed
                // interval [ProgIni;ProgEnd]. An empty answer skips the split; dividi itself
                // ignores values not strictly inside the range.
                string val = ExtConvert.ToString((this.ProgEnd - this.ProgIni) / 2);
                val = csiActionCommand.getInputNumber(component, this, "Progressiva",
                    "[" + ExtConvert.ToString(this.ProgIni) +
                    ";" + ExtConvert.ToString(this.ProgEnd) + "]", val, 300);
                if (!val.Equals(""))
                    dividi(ExtConvert.ToDouble(val));
                return true;
            }
            else if (k.Equals("Inserisci raccordo"))
            {

                // Any failure is reported to the user by inserisci_raccordo itself, so the command
                // is always reported as handled.
                inserisci_raccordo();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Aggiunge un ElementoTracciatoAltimetrico.
        /// </summary>
        /// <param name="component">Rete di appartenenza</param>
        /// <returns>Elemento creato</returns>   
        public static csiElementoTracciatoAltimetrico add(csiComponent component, string Elemento,
            string Tipo, double ProgIni, double ProgEnd, double QuotaIni, double Pendenza, double Raggio)
        {
            // The data row is created and the defaults are set before the explicit values, so the
            // values passed in override the defaults. Lunghezza has no setter and is stored
            // through setVar as ProgEnd - ProgIni. The element is added to the component only at
            // the end, once fully filled.
            csiElementoTracciatoAltimetrico ao = new csiElementoTracciatoAltimetrico(component); // oggetto da aggiungere
            ao.createDataRow(); // Crea la riga di default prevista nella tabella
            ao.setDefault();
            ao.Elemento = Elemento;
            ao.Tipo = Tipo;
            ao.ProgIni = ProgIni;
            ao.ProgEnd = ProgEnd;
            ao.QuotaIni = QuotaIni;
            ao.Pendenza = Pendenza;
            ao.setVar("Lunghezza", ProgEnd - ProgIni);
            ao.Raggio = Raggio;
            component.addNewObject(ao); // lo aggiunge al componente      
            return ao;
        }
        /// <summary>
        /// Divide un elemento in due
        /// </summary>
        /// <param name="prog">Progressiva</param>
        public void dividi(double prog)
        {
            // Only a point strictly inside the element splits it; at or beyond the ends nothing
            // happens. The new element takes the part from prog to the old end, with a start
            // height found on this slope, and it copies Tipo, Pendenza and Raggio. Example:
            // ProgIni 0, ProgEnd 100, QuotaIni 50, Pendenza 2, prog 40 gives a new element 40–100
            // starting at 50.8. This element then ends at 40 with Lunghezza 40. Lunghezza is
            // rewritten right after ProgEnd because other code reads it as a stored value.
            if (prog > this.ProgIni && prog < this.ProgEnd)
            {
                csiElementoTracciatoAltimetrico ob2 = csiElementoTracciatoAltimetrico.add(component, this.Elemento, this.Tipo, prog,
                    this.ProgEnd, this.QuotaIni + (prog - this.ProgIni) * this.Pendenza / 100,
                    this.Pendenza, this.Raggio);
                if (ob2 != null)
                {
                    this.ProgEnd = prog;
                    this.setVar("Lunghezza", this.ProgEnd - this.ProgIni);
                }
            }
        }
        /// <summary>
        /// Inserisce un raccordo convesso o concavo
        /// </summary>
        public void inserisci_raccordo()
        {
            // The curve can only go between this element and a following element whose Tipo is
            // exactly "Livelletta" (case-sensitive); otherwise the user gets a message and nothing
            // changes.
            double Vp = Strade.getDa(this.getVp(), Pendenza);
            csiElementoTracciatoAltimetrico obj2 = this.getNext();
            if (Equals(obj2, null) || !obj2.Tipo.Equals("Livelletta"))
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo");
            }
            else
            {
                // Slopes go in as fractions here, but as percent in the radius formulas below. The
                // computed length is kept only if it is nonzero and shorter than both adjacent
                // elements, since half of it is cut from each. Otherwise the user is asked for a
                // length, with half the shorter element proposed.
                double LRapRatio = Strade.getLraccordo(this.Pendenza / 100, obj2.Pendenza / 100, this.getVp());
                if (LRapRatio == 0 || LRapRatio >= this.Lunghezza || LRapRatio >= obj2.Lunghezza)
                {
                    string val = ExtConvert.ToString(System.Math.Min(Lunghezza, obj2.Lunghezza) / 2);
                    val = csiActionCommand.getInputNumber(component, this, "Lunghezza" , "", val, 300);
                    if (!val.Equals(""))
                    {
                        LRapRatio = ExtConvert.ToDouble(val);
                    }
                }
                // Checked again because the typed value may also be invalid; a cancelled prompt
                // leaves the computed length, which fails here the same way.
                if (LRapRatio == 0 || LRapRatio >= this.Lunghezza || LRapRatio >= obj2.Lunghezza)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo");
                    return;
                }

                double R = 0;
                // Strade.isDosso picks the crest or the sag formula; either way the radius comes
                // from the slope difference in percent, the curve length and the value from
                // Strade.getDa.
                if (Strade.isDosso(this.Pendenza, obj2.Pendenza))
                {
                    R = Strade.calcRvDosso(this.Pendenza - obj2.Pendenza, LRapRatio, Vp);
                }
                else
                {
                    R = Strade.calcRvSacca(this.Pendenza - obj2.Pendenza, LRapRatio, Vp);
                }
                //estensione ed arretramento delle linee per dimensionare opportunamente il raccordo
                this.ProgEnd -= LRapRatio / 2;
                this.setVar("Lunghezza", this.ProgEnd - this.ProgIni);
                obj2.ProgIni += LRapRatio / 2;
                obj2.QuotaIni += LRapRatio / 2 * obj2.Pendenza / 100;
                obj2.setVar("Lunghezza", obj2.ProgEnd - obj2.ProgIni);
                csiElementoTracciatoAltimetrico oraccordo = csiElementoTracciatoAltimetrico.add(component, this.Elemento,
                    "Raccordo", 
                    this.ProgEnd, obj2.ProgIni, 
                    this.QuotaIni + (this.ProgEnd - this.ProgIni) * Pendenza / 100,
                    this.Pendenza, R);
            }
        }
        //-----------------------------------------
        // Variabili di tipo  "A) Generale"
        //-----------------------------------------

        /// <summary>
        /// Elemento principale a cui si riferisce l'elemento tracciato
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Elemento principale a cui si riferisce l'elemento tracciato")]
        [Category(catGenerale)]
        public string Elemento
        {
            get
            {
                // Holds the link name of the axis object, as returned by find and resolved by
                // getElemento() and draw.
                return getVarS("Elemento");
            }
            set
            {
                setVar("Elemento", value);
            }
        }

        /// <summary>
        /// Tipo di elemento di tracciato
        /// </summary>
        public static string[] _ListofElementiTracciato = new string[] { "Livelletta", "Raccordo" };
        /// <summary>
        /// Because the values are exclusive, the property grid limits Tipo to the two list entries.
        /// Other properties get null, meaning no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofElementiTracciato);
                return null;
            }
        }

        /// <summary>
        /// getTooltip and getInfo rely on the position of each entry in _ListofElementiTracciato,
        /// while draw and inserisci_raccordo compare with the literals "Livelletta" and "Raccordo";
        /// reordering or renaming the entries breaks those checks.
        /// </summary>
        [DisplayName("Tipo di elemento")]
        [Description("Tipo di elemento del tracciato")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // The first list entry, "Livelletta", is passed to getCheckString as the default.
            get { return getCheckString("Tipo", _ListofElementiTracciato[0]); }
            set
            {
                setVar("Tipo", value);
            }
        }
      
        /// <summary>
        /// Progressiva iniziale dell'elemento altimetrico
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Progressiva iniziale")]
        [Description("Progressiva iniziale dell'elemento altimetrico")]
        [Category(catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ProgIni
        {
            // Setting ProgIni or ProgEnd through the property does not update the stored
            // Lunghezza; the methods in this class that move an end rewrite Lunghezza themselves.
            get { return this.getVarD("ProgIni"); }
            set { setVar("ProgIni", value); }

        }

        /// <summary>
        /// Progressiva finale dell'elemento altimetrico
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Progressiva finale")]
        [Description("Progressiva finale dell'elemento altimetrico")]
        [Category(catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ProgEnd
        {
            get { return this.getVarD("ProgEnd"); }
            set { setVar("ProgEnd", value); }
        }

        /// <summary>
        /// Quota iniziale
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Quota iniziale")]
        [Description("Quota iniziale dell'elemento altimetrico")]
        [Category(catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QuotaIni
        {
            get { return this.getVarD("QuotaIni"); }
            set { setVar("QuotaIni", value); }
        }

        /// <summary>
        /// Pendenza
        /// </summary>
        [DisplayName("Pendenza")]
        [Description("Pendenza %")]
        [Category(catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]        
        public double Pendenza
        {
            // Stored in percent, so every height calculation here divides by 100.
            get { return this.getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }


        /// <summary>
        /// Pendenza trasversale dell'oggetto
        /// </summary>
        [DisplayName("Pendenza trasversale")]
        [Description("Pendenza trasversale [%] dell'elemento rettifilo o curva")]
        [Category(catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PendenzaT
        {
            get { return getVarD("PendenzaT"); }
        }

        /// <summary>
        /// Lunghezza dell'elemento altimetrico
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'elemento altimetrico")]
        [Category(catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lunghezza
        {
            // Read-only. It is written only through setVar by add, dividi and inserisci_raccordo,
            // and inserisci_raccordo and "Allinea al precedente" read it back.
            get { return getVarD("Lunghezza"); }
        }

        /// <summary>
        /// Raggio di curvatura dell'elemento altimetrico
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Raggio di curvatura")]
        [Description("Raggio di curvatura dell'elemento altimetrico")]
        [Category(catProgetto)]
        public double Raggio
        {
            // Used only by curve elements: draw builds the curve shape from it, and getTooltip and
            // getInfo show it.
            get { return getVarD("Raggio"); }
            set { setVar("Raggio", value); }
        }

        /// <summary>
        /// Coordinata X del centro
        /// </summary>
        [Browsable(false)]
        [Category(catProgetto)]
        public double xC
        {
            get { return getVarD("xC"); }
        }

        /// <summary>
        /// Coordinata Y del centro
        /// </summary>
        [Browsable(false)]
        [Category(catProgetto)]
        public double yC
        {
            get { return getVarD("yC"); }
        }

        /// <summary>
        /// Angolo fra asse X e raggio (radianti)
        /// </summary>
        [Browsable(false)]
        [Category(catProgetto)]
        public double alfaC
        {
            get { return getVarD("alfaC"); }
        }

        /// <summary>
        /// Coordinata X del primo tangente
        /// </summary>
        [Browsable(false)]
        [Category(catProgetto)]
        public double xT1
        {
            get { return getVarD("xT1"); }
        }

        /// <summary>
        /// Coordinata Y del primo tangente
        /// </summary>
        [Browsable(false)]
        [Category(catProgetto)]
        public double yT1
        {
            get { return getVarD("yT1"); }
        }

        /// <summary>
        /// Coordinata X del secondo tangente
        /// </summary>
        [Browsable(false)]
        [Category(catProgetto)]
        public double xT2
        {
            get { return getVarD("xT2"); }
        }

        /// <summary>
        /// Coordinata Y del secondo tangente
        /// </summary>
        [Browsable(false)]
        [Category(catProgetto)]
        public double yT2
        {
            get { return getVarD("yT2"); }
        }

        /// <summary>
        /// Se oggetto Rettilineo il valore e' 1 altrimenti 0
        /// </summary>
        [Browsable(false)]
        [Category(catProgetto)]
        public int Rettifilo
        {
            get { return getVarI("Rettifilo"); }
        }

        //---------------------------------
        // Altri metodi ereditati da csiObject
        //---------------------------------

        /// <summary>
        /// Aggiorna graficamente l'oggetto associato a un mode.
        /// </summary>       
        /// <param name="mode">Modalità di visualizzazione</param>   
        public override void draw(csiDrawMode mode)
        {
            // The current layer name is saved in n and restored at the end, so drawing this
            // element does not change the active layer of the view.
            csiObject obj = component.getDrawObject(mode.cadView);
            IEdsCADView v = mode.cadView;

            string layer = getLayerName(mode);
            mode.cadView.addLayer(layer, csiColor.foreground, 0, true);
            string n = mode.cadView.changeLayer(layer);

            csiEMTrasporto elem = (csiEMTrasporto)component.getElementoByLinkName(
               new int[] { getElementoType(component) }, Elemento);
          
            // Draw mode 0 draws nothing; only mode 2, the longitudinal profile, produces geometry.
            if (mode.drawmode == 0)
            {
            }
            else if (mode.drawmode == 2 && !Equals(elem, null))
            {
                
                    // ri holds the profile origin and scales for the axis: x = ri.x + progressiva
                    // * ri.sc and y = ri.y + height * ri.sc2. Vertices come only from the axis
                    // sections found between ProgIni and ProgEnd; with no sections found the point
                    // list stays empty.
                    csiRifInfo ri = obj.getChildRif(elem);
                    csiProfilo.ViewOption o = (csiProfilo.ViewOption)mode.viewObjectOptions;
                    double p, p0 = 0;
                    List<point3D> l = new List<point3D>();
                    p = ProgIni; // Punto corrente
                    // Draw tratti
                    csiObject[] profs = csiSezioneTracciato.find(component, elem.getLink(), ProgIni, ProgEnd);
                    if (!Equals(profs, null) && profs.Length != 0)
                    {
                        for (int i = 1; i <= profs.Length; i++)
                        {
                            csiSezioneTracciato o1 = (csiSezioneTracciato)profs[i - 1];

                            // A grade gives a height that is linear in the distance from ProgIni.
                            if (Tipo.Equals("Livelletta"))
                                p0 = QuotaIni + (o1.Progressiva - ProgIni) * Pendenza / 100;
                            else if (Tipo.Equals("Raccordo"))
                            {
                                // A curve follows the parabola QuotaIni + p*d - d²/(2R), starting
                                // with slope p. Example: Pendenza 2, Raggio 1000, d 40 gives 0.8 -
                                // 1600/2000 = 0, so the curve is back at its start height. A
                                // positive radius bends the line downward.
                                double pend = Pendenza / 100;
                                double rv = 1 / (2 * Raggio);
                                double dist = o1.Progressiva - ProgIni;
                                double quodist = pend*dist - rv*dist*dist;
                                p0 = QuotaIni + quodist;
                            }
                            l.Add(new point3D(ri.x + o1.Progressiva * ri.sc,
                             ri.y + p0 * ri.sc2));
                        }
                    }
                    // The polyline is emitted only when the profile option for the design grade
                    // line is on. The current colour is saved and restored afterwards, and the pen
                    // is set back to solid.
                    if (o.bFondoProgetto)
                    {
                        csiColor ct = v.getColor();
                        // Prendo l'elemento di tracciato a partire da ProgIni (aggiungo 1 di sicurezza)
                        string t = getTooltip(mode);
                        if (!Equals(elem, null))
                        {
                            // The plan element is looked up one unit past ProgIni so that the one
                            // starting just after this element's start is picked, and its tooltip
                            // is added to the height tooltip.
                            csiElementoTracciato et = elem.getElementoTracciatoByProg(ProgIni + 1);
                            if (!Equals(et, null))
                                t += "\n\r" + et.getTooltip(mode);                              
                        }
                        v.setTooltip(t);
                        v.setLink(csiType(), ID);
                        if (!Equals(o, null))
                        {
                            v.setColor(o.colFP);
                            v.setPenStyle(o.psFP);
                        }
                        // The polyline is left open (false), running from the first section to the
                        // last.
                        v.polyline3DStart(csiColor.foreground, "VUOTO", l.Count);
                        foreach (point3D p2 in l)
                            v.polyline3DAdd(p2.x, p2.y, p2.z);
                        v.polyline3DEnd(false);
                        v.setColor(ct);
                        v.setPenStyle(PenStyle.solid);
                    }
            }
            mode.cadView.changeLayer(n);           
        }
    }
}
