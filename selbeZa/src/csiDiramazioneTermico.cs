/*
 * Models one branch of a heated and chilled water circuit as a flow segment whose length, fittings
 * and computed flow feed the plant's hydraulic calculation. The inputs La, csiLoc and Kv and the
 * results G, T, DH and DH_m live in the inherited named-variable store. Results are written
 * through setVar by initResult, copyFrom and the flow propagation in getImpiantoProperty. The Tipo
 * value is checked against the three entries that init places in a static list shared by all flow
 * elements, and it decides whether flow is requested downstream or upstream, whether the length is
 * doubled and which colour and pen the drawing gets. checkOrigini and checkRecapiti fill the pick
 * lists of connectable elements, filtering some types by floor, and getVerifica judges the stored
 * results against limits read from the thermal plant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json;

namespace selbeZa
{
    /// <summary>
    /// Diramazione di un impianto termico ad acqua riscaldata e raffreddata
    /// </summary>
    public class csiDiramazioneTermico : csiFlowSegment
    {
        #region Comuni

        /// <summary>
        /// This overload does not call init itself; the index overload below always calls it, and
        /// the bInit overload calls it only when bInit is true.
        /// </summary>
        public csiDiramazioneTermico(csiComponent component) : base(component)
        {
        }
        public csiDiramazioneTermico(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDiramazioneTermico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        
        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        public override void init()
        {
            base.init();
            // Replaces a static array on csiDistributionFlowElement, so every flow element sees
            // this list once any branch is initialised. getShape2D and getShape3D compare Tipo
            // with entries 0 and 1, so the order combined, supply, return must stay as written.
            csiDistributionFlowElement._ListofTipo = new string[] { "mandata/ritorno", "mandata", "ritorno" };
        }
        /// <summary>
        /// Imposta i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "DiramazioneTermico";
        }
        public override string objectListName()
        {
            return "Diramazioni impianto termico";
        }
        public override int csiType()
        {
            return 549;
        }
        public override int csiParent()
        {
            return 407;
        }
        #endregion

        #region Proprietà
        /// <summary>
        /// Lunghezza aggiuntiva
        /// </summary>
        [SdM(uSdM.m, uSdM.m), Category("D) Calcolo"), DisplayName("Lunghezza aggiuntiva"), Description("Lunghezza aggiuntiva equivalente per il calcolo delle perdite di carico")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double La
        {
            // Stored under "La" in the variable store; copied by copyFrom and listed in the
            // tooltip only when positive.
            get { return getVarD("La"); }
            set { setVar("La", value); }
        }
        /// <summary>
        /// Coefficiente di perdita localizzata
        /// </summary>
        [Category("D) Calcolo"), DisplayName("Coeff. perdita localizzata"), Description("Coefficiente di perdita localizzata\r\nL'effettiva perdita verrà calcolata con la formula DH=csiLoc*V^2/2g")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double csiLoc
        {
            // Kept under "csiLoc"; calc_csiLoc shows how a coefficient becomes a loss, using the
            // fluid density at T and the squared velocity divided by 19.62, which is 2g.
            get { return getVarD("csiLoc"); }
            set { setVar("csiLoc", value); }
        }
        /// <summary>
        /// Coefficiente di portata Cv
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h), Category("D) Calcolo"), DisplayName("Coefficiente volumetrico valvole"), Description("Coefficiente volumetrico valvole sulla diramazione")]
        public double Kv
        {
            // Stored under "Kv" and shown in the tooltip only when positive; no calculation in
            // this class reads it.
            get { return getVarD("Kv"); }
            set { setVar("Kv", value); }
        }
        /// <summary>
        /// Portata che fluisce nella diramazione
        /// </summary>
        [SdM(uSdM.litri_h, uSdM.litri_h), Category("D) Calcolo"), DisplayName("Portata"), Description("Portata circolante")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G
        {
            // There is no setter: the value is written with setVar by getImpiantoProperty,
            // copyFrom and initResult. Zero makes getVerifica fail with "Portata nulla" and hides
            // the hydraulic line of the tooltip.
            get { return getVarD("G"); }
        }
        /// <summary>
        /// Temperatura media del fluido nella diramazione 
        /// </summary>
        [SdM(uSdM.gradoc, uSdM.gradoc), Category("D) Calcolo"), DisplayName("Temperatura media"), Description("Temperatura media del fluido nella diramazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double T
        {
            // Written only through setVar. getImpiantoProperty passes it to the connected heat
            // source or thermal fitting, and calc_csiLoc uses it to look up the water density.
            get { return getVarD("T"); }
        }
        /// <summary>
        /// Perdita di carico a metro
        /// </summary>
        [SdM(uSdM.kPa, uSdM.kPa), DecimalAttribute(4), Category("D) Calcolo"), DisplayName("Perdita totale a metro"), Description("Perdita di carico totale a metro nella diramazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH_m
        {
            // Compared with the plant limit rmax_dir in getVerifica. It is not computed in this
            // class, and initResult resets it to zero.
            get { return getVarD("DH_m"); }
        }
        /// <summary>
        /// Perdita di carico
        /// </summary>
        [SdM(uSdM.kPa, uSdM.kPa), DecimalAttribute(4), Category("D) Calcolo"), DisplayName("Perdita totale"), Description("Perdita di carico totale nella diramazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH
        {
            // Returned by getImpiantoProperty for "DH" with dir 0, and used as this branch's share
            // of every "Hct" sum.
            get { return getVarD("DH"); }
        }
        #endregion
        #region Funzioni

        /// <summary>
        /// Builds CRLF-separated lines: name, Tipologia, origin--&gt;destination and computed
        /// length. Flow and losses appear only when G is positive. A further line lists La, csi and
        /// Kv, each only when positive; for example G=120, La=0, csiLoc=1.5, Kv=0 adds the line "
        /// csi=1.5".
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string S = "Diramazione " + this.Nome;
            S += "\r\n" + this.Tipologia;
            S += "\r\n" + this.Origine + "-->" + this.Recapito;
            S += "\r\nL=" + this.lunghezza_calc.ToString("0.##") + " m";
            if (this.G > 0)
            {
                S += "\r\nG=" + this.G.ToString("0.##") + " l/h DH=" + this.DH.ToString("0.##") + " kPa DH/m=" + this.DH_m.ToString("0.##") + " kPa/m";
                if (this.La > 0 || this.csiLoc > 0 || Kv > 0)
                {
                    S += "\r\n";
                    if (this.La > 0) S += " La=" + this.La.ToString("0.##");
                    if (this.csiLoc > 0) S += " csi=" + this.csiLoc.ToString("0.##");
                    if (this.Kv > 0) S += " Kv=" + this.Kv.ToString("0.##");
                }
            }
            return S;
        }

        /// <summary>
        /// Verifica la correttezza dei dati
        /// </summary>
        /// <param name="mode">Verifica o correzione</param>
        /// <returns>Soddisfazione dei requisiti</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Only verify mode runs the extra checks, and the first failure is returned. Kcw of
            // the Tipologia is tested before the length: Kcw 0 or 1.2 gives the range message, 0.5
            // gives the high roughness warning, and 0.05 with a length of 0 gives the length
            // message. Only when every test passes does the base check decide.
            if (mode == csiObject.checkMode.verify)
            {
                double val = this.getParamDTipologia("Kcw");
                if (val <= 0 || val > 1) return csiCheck.getFalse("Valore della scabrezza non corretto ]0;1]: " + val.ToString("0.##"));
                else if (val > 0.2) return csiCheck.getFalse("Attenzione tubazione ad alta rugosità eps > 0.2 mm: " + val.ToString("0.##"));
                else if (lunghezza_calc <= 0) return csiCheck.getFalse("Attenzione la lunghezza non e valida");
                else return base.getCheck(mode);
            }
            return base.getCheck(mode);
        }
        /// <summary>
        /// Copia le variabili da una diramazione
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when the source is not a csiDiramazioneTermico.
            // G and T have no setters, so they are copied through setVar; DH, DH_m and V are not
            // copied here.
            csiDiramazioneTermico d = (csiDiramazioneTermico)csiObj;
            //variabili
            this.Tipo = d.Tipo;
            setVar("G", d.G);
            setVar("T", d.T);
            this.La = d.La;
            this.csiLoc = d.csiLoc;
            this.Kv = d.Kv;
        }
        /// <summary>
        /// Restituisce la lunghezza del segmento
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public override double getLunghezza(int drawmode)
        {
            // A Tipo containing '/' (the combined supply/return value) counts two pipes, so a base
            // length of 12.5 m becomes 25 m; supply-only and return-only keep the base length.
            double l = base.getLunghezza(drawmode);
            if (!Tipo.Contains('/')) return l;
            else return l * 2;
        }
        /// <summary>
        /// Restituisce l'impianto a cui appartiene
        /// </summary>
        /// <returns></returns>
        public override csiObject getImpianto()
        {
            return component.getObject(csiFactory.TIPO_IMPIANTOTERMICO, 1);
        }
        /// <summary>
        /// Stringa con il nome da visualizzare per la creazione di un nuovo oggetto
        /// </summary>
        /// <returns></returns>
        public override string getNewObjectName()
        {
            // Default creation label; onBeforeGraphCreate chooses Tipo by searching req.query for
            // "mandata/ritorno", then "mandata", then "ritorno".
            return "Crea diramazione mandata/ritorno";
        }
        /// <summary>
        /// Lista dei nomi dei possibili forme flowchart per la creazione
        /// </summary>
        /// <returns></returns>
        public override string[] getNewObjectList()
        {
            // Each of these labels contains only one of the words "mandata" or "ritorno", which
            // are the substrings onBeforeGraphCreate tests.
            return new string[] {
                "Crea diramazione mandata", 
                "Crea diramazione ritorno"
            };
        }
        /// <summary>
        /// Tipi degli elementi iniziali oggetto possibili
        /// </summary>
        /// <returns></returns>
        public override List<int> getTipiOrigine()
        {
            // Type codes accepted as a start element. The destination list below holds the same
            // codes plus 552, so that code is accepted only at the end of a branch.
            List<int> tipi = new List<int>();
            tipi.Add(542);
            tipi.Add(550);
            tipi.Add(481);
            tipi.Add(551);
            tipi.Add(535);
            return tipi;
        }
        /// <summary>
        /// Tipi degli elementi finali oggetto possibili
        /// </summary>
        /// <returns></returns>
        public override List<int> getTipiRecapito()
        {
            List<int> tipi = new List<int>();
            tipi.Add(542);
            tipi.Add(481);
            tipi.Add(535);
            tipi.Add(552);
            tipi.Add(551);
            tipi.Add(550);
            return tipi;
        }
        /// <summary>
        /// Tipi degli elementi intermedi oggetto possibili
        /// </summary>
        /// <returns></returns>
        public override List<int> getTipoElementiInterni()
        {
            // An empty list, so no element type is offered as an intermediate element of a branch.
            List<int> tipi = new List<int>();
            return tipi;
        }
        /// <summary>
        /// Annulla i dati di calcolo
        /// </summary>
        public override void initResult()
        {
            // Clears only the computed values; the inputs La, csiLoc and Kv and the geometry stay.
            // Afterwards G is 0, so getVerifica reports "Portata nulla" until flow is propagated
            // again.
            setVar("G", 0);
            setVar("V", 0);
            setVar("DH", 0);
            setVar("DH_m", 0);
            setVar("T", 0);
        }
        /// <summary>
        /// Attribuisce le possibili orgini valide per questo oggetto
        /// </summary>
        public override void checkOrigini()
        {
            // Floor name of this branch. Without a floor it stays empty, so the floor-filtered
            // types below match only elements whose floor name is also empty.
            string nomepiano = "";
            csiPiano piano = (csiPiano)getObjPiano();
            if (piano != null) nomepiano = piano.Nome;

            csiObject[] objs = null;
            List<string> list = new List<string>();
            // Placeholder kept as the first entry. getShape2D and getShape3D treat an end equal to
            // it as unassigned and skip recolouring.
            list.Add("(non assegnato)");
            //SISTEMA TERMICO
            objs = component.getObjects(550); //sorgenti di calore 					
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    list.Add(((csiProduct)o).getLinkName());
                }
            }
            objs = component.getObjects(481); //terminali termici
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    list.Add(((csiProduct)o).getLinkName());
                }
            }
            objs = component.getObjects(542); //collettore termico			
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    list.Add(((csiProduct)o).getLinkName());
                }
            }
            objs = component.getObjects(551); //Test ingresso raccordo termico
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    // Floor match uses String.Equals, which is ordinal and case sensitive.
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(nomepiano)) list.Add(((csiProduct)o).getLinkName());
                }
            }
            objs = component.getObjects((int)csiTypes.ID_Calorifero); //raccordo semplice impianto termico
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(nomepiano)) list.Add(((csiProduct)o).getLinkName());
                }
            }
            // Replaces the previous list as a whole, so it reflects only the objects present at
            // this call and has to be rebuilt after elements are added or renamed.
            _ListofOrigini = list.ToArray();
        }
        /// <summary>
        /// Attribuisce le possibili destinazioni valide per questo oggetto
        /// </summary>
        public override void checkRecapiti()
        {
            string nomepiano = "";
            csiPiano piano = (csiPiano)getObjPiano();
            if (piano != null) nomepiano = piano.Nome;

            csiObject[] objs = null;
            List<string> list = new List<string>();
            list.Add("(non assegnato)");
            // Same floor rule as checkOrigini, except that terminals of type 481 are also filtered
            // by floor here. Collectors 542 and heat sources 550 are still taken from every floor.
            objs = component.getObjects((int)csiTypes.ID_Calorifero); //raccordo termico
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(nomepiano)) list.Add(((csiProduct)o).getLinkName());
                }
            }
            objs = component.getObjects(552); //pannello radiante
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(nomepiano)) list.Add(((csiProduct)o).getLinkName());
                }
            }
            objs = component.getObjects(481); //radiatori
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(nomepiano)) list.Add(((csiProduct)o).getLinkName());
                }
            }
            objs = component.getObjects(542); //manifold collettore
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    list.Add(((csiProduct)o).getLinkName());
                }
            }
            objs = component.getObjects(550); //sorgenti di calore 					
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    list.Add(((csiProduct)o).getLinkName());
                }
            }
            objs = component.getObjects(551); //Test ingresso raccordo termico
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(nomepiano)) list.Add(((csiProduct)o).getLinkName());
                }
            }
            _ListofRecapiti = list.ToArray();
        }
        /// <summary>
        /// Restituisce il comando da usare nel caso della passaggio negli schemi idraulici
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 is changed, and it gets this semicolon-separated list of
            // variable names as columns. The same ac instance is modified and returned, and any
            // other command passes through untouched.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Tipo;Origine;Recapito;lunghezza_calc;G;DH_m;Stile";
            }
            return ac;
        }
        /// <summary>
        /// Impostazione nuovo oggetto dopo la creazione della forma flowchart
        /// </summary>
        /// <param name="req"></param>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Nothing is configured when the request carries no object. "mandata/ritorno" is
            // tested first because it also contains the other two words, and an empty query also
            // gives the combined grey branch. Each case falls back to Tipologia "MS20-DN15" when
            // it is empty or "0".
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "DiramazioneTermico");
                if (req.query.Equals("") || req.query.Contains("mandata/ritorno"))
                {
                    req.ac.csiObj.setVar("Tipo", "mandata/ritorno");
                    req.cadview.setColor(csiColor.grey);
                    if (Tipologia.Equals("") || Tipologia.Equals("0")) setVar("Tipologia", "MS20-DN15");
                }
                else if (req.query.Equals("") || req.query.Contains("mandata"))
                {
                    req.ac.csiObj.setVar("Tipo", "mandata");
                    req.cadview.setColor(csiColor.red);
                    if (Tipologia.Equals("") || Tipologia.Equals("0")) setVar("Tipologia", "MS20-DN15");
                }
                else if (req.query.Equals("") || req.query.Contains("ritorno"))
                {
                    req.ac.csiObj.setVar("Tipo", "ritorno");
                    req.cadview.setColor(csiColor.blue);
                    if (Tipologia.Equals("") || Tipologia.Equals("0")) setVar("Tipologia", "MS20-DN15");
                }
            }
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D sh = base.getShape2D(mode, rif);
            if (sh != null)
            {
                // Recolouring happens only when both ends are assigned; otherwise the base shape
                // is returned as built.
                if (!this.Origine.Equals("(non assegnato)") && !this.Recapito.Equals("(non assegnato)"))
                {
                    if (this.Tipo.Equals(csiDistributionFlowElement._ListofTipo[0]))
                    { 
                        //mandata e ritorno in grigio
                        csiColor color = new csiColor();
                        color.setByName("Grigio");
                        sh.color = color;
                        // The combined branch drops its first auxiliary block, while supply and
                        // return recolour that block to match the line.
                        if (sh.AuxiliaryBlocks.Count > 0) sh.AuxiliaryBlocks.Remove(sh.AuxiliaryBlocks[0]);
                    }
                    else if (this.Tipo.Equals(csiDistributionFlowElement._ListofTipo[1]))
                    {
                        //mandata in rosso
                        csiColor color = new csiColor();
                        color.setByName("Rosso");
                        sh.color = color;
                        if (sh.AuxiliaryBlocks.Count > 0) sh.AuxiliaryBlocks[0].color = color;
                    }
                    else
                    {
                        //ritorno in blu
                        csiColor color = new csiColor();
                        // Any Tipo other than the first two entries, normally "ritorno", is drawn
                        // blue with a dashed pen.
                        color.setByName("Blu");
                        sh.color = color;
                        sh.setPenStyle(PenStyle.dash);
                        if (sh.AuxiliaryBlocks.Count > 0) sh.AuxiliaryBlocks[0].color = color;
                    }
                }
            }
            return sh;
        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape3D sh = base.getShape3D(mode, rif);
            if (sh != null)
            {
                // Same colour rule as getShape2D, without auxiliary blocks or a dashed pen.
                if (!this.Origine.Equals("(non assegnato)") && !this.Recapito.Equals("(non assegnato)"))
                {
                    if (this.Tipo.Equals(csiDistributionFlowElement._ListofTipo[0]))
                    {
                        //mandata e ritorno in grigio
                        csiColor color = new csiColor();
                        color.setByName("Grigio");
                        sh.color = color;
                    }
                    else if (this.Tipo.Equals(csiDistributionFlowElement._ListofTipo[1]))
                    {
                        //mandata in rosso
                        csiColor color = new csiColor();
                        color.setByName("Rosso");
                        sh.color = color;
                    }
                    else
                    {
                        //ritorno in blu
                        csiColor color = new csiColor();
                        color.setByName("Blu");
                        sh.color = color;
                    }
                }
            }
            return sh;
        }
        /// <summary>
        /// Propagazioni del moto
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="dir"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            // Answers plant queries by walking the network. "G" pulls flow from the next element,
            // "Q" yields 0, and "DH" with dir 0 gives this branch's loss. "Hct" sums losses along
            // the path toward end. Unhandled queries, and a flow query with no connected element,
            // return 0.
            double val = 0;
            if (Name.Equals("G"))//portata
            {
                // Anything not exactly "ritorno", including the combined branch, takes its flow
                // from the destination with dir 1.
                if (!this.Tipo.Equals("ritorno"))
                {//mandata
                    ICsiElementoImpianto elcoll = getRecapito();
                    if (!object.Equals(elcoll, null))
                    {
                        // Before asking for flow, the branch passes its temperature on. A 551
                        // fitting receives it in a static field of csiRaccordoTermico shared by
                        // every such fitting, so the last branch asked wins. A 550 source stores
                        // it as its own T variable.
                        if (elcoll.csiType() == 551) csiRaccordoTermico._temperatura = this.T;
                        else if (elcoll.csiType() == 550) ((csiObject)elcoll).setVar("T", this.T);
                        // The answer is stored in G first, and the returned value is then read
                        // back from the variable store.
                        setVar("G", elcoll.getImpiantoProperty(Name, 1, end));
                        return this.G;
                    }
                }
                else
                {//ritorno
                    // A return branch reverses the walk and asks its origin with dir -1.
                    ICsiElementoImpianto elcoll = getOrigine();
                    if (!Object.Equals(elcoll, null))
                    {
                        if (elcoll.csiType() == 551) csiRaccordoTermico._temperatura = this.T;
                        else if (elcoll.csiType() == 550) ((csiObject)elcoll).setVar("T", this.T);
                        setVar("G", elcoll.getImpiantoProperty(Name, -1, end));
                        return this.G;
                    }
                }
            }
            else if (Name.Equals("Q"))//potenza termica terminali
            {
                // No power is summed here: with or without a connected element this query ends
                // with 0.
                if (!this.Tipo.Equals("ritorno"))
                {//mandata                 
                    ICsiElementoImpianto elcoll = this.getRecapito();
                    if (!Object.Equals(elcoll, null))
                    {
                        return 0;
                    }
                }
                else
                {//ritorno
                    ICsiElementoImpianto elcoll = this.getOrigine();
                    if (!Object.Equals(elcoll, null))
                    {
                        return 0;
                    }
                }                
            }
            else if (Name.Equals("DH") && dir == 0)//perdita di carico nella diramazione
            {
                return DH;
            }
            else if (Name.Equals("Hct") && dir > 0)
            {
                //calcolo perdita distribuita in diramazione da collettore a destinazione
                val = this.DH;
                // Starts from this branch's DH and walks toward the destination. Trace: this DH is
                // 2 and the destination is another branch with DH 3 whose destination is end; that
                // branch adds end's Hct asked with dir 0, so the total is 2 + 3 + that value. A
                // type 550 or 481 destination that is not end stops the walk with the sum so far.
                ICsiElementoImpianto elrec = this.getRecapito();
                if (!object.Equals(elrec, null))
                {
                    // Ends are matched by link name. The matching element is asked with dir 0, and
                    // the walk does not continue from here; a branch asked for Hct with dir 0
                    // matches neither Hct case and yields 0.
                    if (elrec.getLinkName() == end.getLinkName()) val += elrec.getImpiantoProperty(Name, 0, end); //diramazione
                    else
                    {
                        if (elrec.csiType() == 550 || elrec.csiType() == 481) return val; //diramazione
                        else val += elrec.getImpiantoProperty(Name, dir, end);
                    }
                }
            }
            else if (Name.Equals("Hct") && dir < 0)
            {
                //calcolo perdita distribuita in diramazione da collettore a origine
                val = this.DH;
                // Mirror of the walk above, toward the origin. Here only a 550 element stops it
                // early, so 481 terminals are passed through with dir -1.
                ICsiElementoImpianto elori = this.getOrigine();
                if (!object.Equals(elori, null))
                {
                    if (elori.getLinkName() == end.getLinkName()) val += elori.getImpiantoProperty(Name, 0, end); //diramazione
                    else
                    {
                        if (elori.csiType() == 550) return val; //diramazione
                        else val += elori.getImpiantoProperty(Name, dir, end);
                    }
                }
            }
            #region debug
            // Positive Hct sums are logged at level 2 with this branch's link name; the early
            // returns above skip this log.
            if (val > 0)
            {
                this.component.addLog(getLinkName() + ": " + val.ToString("0.##"), 2);
            }
            #endregion
            return val;
        }
        /// <summary>
        /// Verifica idraulica
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica vi = new csiVerificaIdraulica();
            // A limit of 0 or less disables its check. The checks run in order and the first
            // failure wins: with G 300, Vmax 1.5 and V 2 the status is "Velocità fuori limite
            // 2>1.5", even if DH_m also exceeds rmax.
            double Vmax = csiParser.resolveD(this.component, "ImpiantoTermico.Vmax_dir");
            double rmax = csiParser.resolveD(this.component, "ImpiantoTermico.rmax_dir");
            //verifica perdite distribuite a metro
            if (this.G == 0)
            {
                vi.bResult = false;
                vi.status = "Portata nulla";
            }
            else if (Vmax > 0 && this.V > Vmax)
            {
                vi.bResult = false;
                vi.status = "Velocità fuori limite " + this.V.ToString("0.##") + ">" + Vmax.ToString("0.##");
            }
            else if (rmax > 0 && this.DH_m > rmax)
            {
                vi.bResult = false;
                vi.status = "Perdita distribuita unitaria fuori limite " + this.DH_m.ToString("0.##") + ">" + rmax.ToString("0.##");
            }
            else
            {
                vi.bResult = true;
                vi.status = "Verifica soddisfatta";
            }
            // The status text is also stored as the "Verifica" variable, so it stays on the object
            // after the call.
            this.setVar("Verifica", vi.status);
            return vi;
        }
        public double calc_csiLoc(double csi)
        {
            // Computes csi·ρ·V²/19.62, with the density taken from H2O.ro at the branch
            // temperature. Example: csi 2, ρ 1000 and V 0.5 give 2·1000·0.25/19.62 ≈ 25.5. With V
            // 0, as after initResult, the result is 0.
            double ro = selbeZa.H2O.ro(this.T);
            return csi * ro * this.V * this.V / 19.62;
        }
        public double calc_DHa()
        {
            // Finds the fittings on this branch by TipoPos "DiramazioneTermico" and NomePos equal
            // to this branch's name, so renaming the branch detaches them. Coefficients are summed
            // and converted once, while HLoc values are added directly. Example: fittings with
            // csiLoc 0.5 and 1.0 and HLoc 0.2 each give 0.4 + calc_csiLoc(1.5).
            double Hc = 0;
            double HL = 0;
            //raccordi semplici
            csiObject[] objs = this.component.getObjects(196, "TipoPos", "DiramazioneTermico", "NomePos", this.Nome, false);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    Hc += o.getVarD("csiLoc");
                    HL += o.getVarD("HLoc");
                }
            }
            //raccordi termici
            objs = this.component.getObjects(551, "TipoPos", "DiramazioneTermico", "NomePos", this.Nome, false);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject o in objs)
                {
                    Hc += o.getVarD("csiLoc");
                    HL += o.getVarD("HLoc");
                }
            }
            return HL + this.calc_csiLoc(Hc);
        }
        #endregion
    
    }
}
