/*
 * Defines named drawing styles that set how one kind of element is shown in plan, schema, profile,
 * section and 3D views; each setting is a named variable of the object. getTipoElemento finds the
 * element's geometry type: "puntuale", "lineare" or "areale". onChangeElemento uses that type to
 * swap the shared lists of allowed view modes, and getHideProperties uses it to hide settings that
 * do not apply. Most plan, schema and colour setters call updateStile, which asks the component to
 * redraw by style name. The nested objStringConverter fills the property grid's drop-down lists
 * from static arrays shared by every style.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using Microsoft.Win32.SafeHandles;
using selneNor;
using selneNor.core;
using selneNor.Components;
using selneNor.Commands;
using selneNor.Themes;

namespace selneNor
{
    /// <summary>Stili di disegno assegnabili agli elementi lineari/puntuali, da associare a layer </summary>
    public class csiStile : csiObject
    {
        /// <summary>
        /// Property-grid category names; the letter prefixes keep the groups in this order when
        /// they are sorted by name.
        /// </summary>
        public const string catPianta = "B) Vista pianta";
        public const string catProfilo = "C) Vista profilo";
        public const string catSezione = "D) Vista sezione";
        public const string cat3D = "E) Vista 3D";
        public const string catSchema = "F) Vista schema";

        /// <summary>
        /// Binds the object to its component without running init; the indexed constructor runs it.
        /// </summary>
        public csiStile(csiComponent component) : base(component, 0)
        {
        }
        public csiStile(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Copies every setting from this type's preset object through copyFrom, so the setters'
        /// redraw and list side effects run as well.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(this.csiType()));       //copia attributi da preset
        }

        /// <summary>
        /// Replaces the shared element list with the component's list and turns a zero fill scale
        /// into 1, whose setter calls updateStile. Then it installs the view-mode lists for this
        /// style's element. The lists are static, so initialising any style changes the choices
        /// offered for all of them.
        /// </summary>
        public override void init()
        {
            base.init();

            _ListofElementiStile = component.checkElementiStile();
            if (ScalaRiempimentoPianta == 0) ScalaRiempimentoPianta = 1;
            onChangeElemento();
        }


        /// <summary>restituisce il nome dello stile come descrizione dell'elemento</summary>
        public override string ToString()
        {
            return Nome;
        }
        /// <summary> consente il caricamento dei dati aggiuntivi</summary>
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        /// <summary> consente il salvataggio dei dati aggiuntivi</summary>
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string objectName()
        {
            return "Stile";
        }
        public override string objectListName()
        {
            return "Stili";
        }

        public override int csiType()
        {
            return 258;
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }

        public override int getIcon(int mode)
        {
            return 35;
        }

        #region sistema properties

        /// <summary>restituisce le proprietà da nascondere</summary>
        public override string[] getHideProperties()
        {
            // Hidden names are chosen by geometry type and by the current view modes. Matching
            // uses Contains, so "Elemento puntuale" counts as "puntuale". For a point style with
            // VistaPianta "Blocco", the symbol settings are hidden and the block settings stay
            // visible.
            string tipo = getTipoElemento();
            List<string> p = new List<string>();

            if (tipo.Contains("puntuale"))
            {
                p.Add("RiempimentoPianta");
                p.Add("RiempimentoUtentePianta");
                p.Add("ScalaRiempimentoPianta");
                p.Add("OrientamentoRiempimentoPianta");

                p.Add("TipoColoreLineaPianta");
                p.Add("ColoreLineaPianta");
                p.Add("TipoColoreBordoPianta");
                p.Add("ColoreBordoPianta");
                p.Add("TipoColoreRiempimentoPianta");
                p.Add("ColoreRiempimentoPianta");

                p.Add("FrecciaPianta");
                p.Add("ScalaFrecciaPianta");

                // With no plan mode, both symbol and block settings go. "Simbolo" hides only the
                // block settings, and "Blocco" only the symbol settings.
                if (VistaPianta.Contains("(non assegnato)"))
                {
                    p.Add("SimboloPianta");
                    p.Add("ScalaSimboloPianta");
                    p.Add("BloccoPianta");
                    p.Add("ScalaBloccoPianta");
                }
                else if (VistaPianta.Contains("Simbolo"))
                {
                    p.Add("BloccoPianta");
                    p.Add("ScalaBloccoPianta");
                }
                else if (VistaPianta.Contains("Blocco"))
                {
                    p.Add("SimboloPianta");
                    p.Add("ScalaSimboloPianta");
                }

                if (VistaProfilo.Contains("(non assegnato)"))
                {
                    p.Add("SimboloProfilo");
                    p.Add("ScalaSimboloProfilo");
                    p.Add("BloccoProfilo");
                }
            }
            else if (tipo.Contains("lineare"))
            {
                // Line styles always hide fills, border colours, plan symbols and blocks; among
                // the plan settings, only the line colour depends on the plan mode.
                p.Add("RiempimentoPianta");
                p.Add("RiempimentoUtentePianta");
                p.Add("ScalaRiempimentoPianta");
                p.Add("OrientamentoRiempimentoPianta");
                p.Add("TipoColoreBordoPianta");
                p.Add("ColoreBordoPianta");

                p.Add("SimboloPianta");
                p.Add("ScalaSimboloPianta");
                p.Add("BloccoPianta");
                p.Add("ScalaBloccoPianta");
                p.Add("TipoColoreRiempimentoPianta");
                p.Add("ColoreRiempimentoPianta");

                p.Add("SimboloProfilo");
                p.Add("ScalaSimboloProfilo");
                p.Add("BloccoProfilo");

                if (VistaPianta.Contains("(non assegnato)"))
                {
                    p.Add("TipoColoreLineaPianta");
                    p.Add("ColoreLineaPianta");
                }
                else
                {
                    if (VistaPianta.Contains("Polilinea"))
                    {
                    }
                    else if (VistaPianta.Contains("Traccia"))
                    {
                    }
                }
                // These profile names were already added above, so the returned array can hold a
                // name twice.
                if (VistaProfilo.Contains("(non assegnato)"))
                {
                    p.Add("SimboloProfilo");
                    p.Add("ScalaSimboloProfilo");
                    p.Add("BloccoProfilo");
                }
                else if (VistaProfilo.Contains("Simbolo"))
                {

                }
            }
            else if (tipo.Contains("areale"))
            {
                // Area styles drop the profile and section modes, symbols, blocks, line colour and
                // arrows. What stays visible depends on whether a plan mode and a fill are chosen.
                p.Add("ScalaBloccoPianta");

                p.Add("VistaProfilo");
                p.Add("VistaSezione");
                
                p.Add("SimboloPianta");
                p.Add("ScalaSimboloPianta");

                p.Add("BloccoPianta");
                p.Add("ScalaBloccoPianta");
                
                p.Add("TipoColoreLineaPianta");
                p.Add("ColoreLineaPianta");

                p.Add("SimboloProfilo");
                p.Add("ScalaSimboloProfilo");
                p.Add("BloccoProfilo");

                p.Add("FrecciaPianta");
                p.Add("ScalaFrecciaPianta");

                if (VistaPianta.Contains("(non assegnato)"))
                {
                    p.Add("TipoColoreBordoPianta");
                    p.Add("ColoreBordoPianta");
                    p.Add("RiempimentoPianta");
                    p.Add("TipoColoreRiempimentoPianta");
                    p.Add("ColoreRiempimentoPianta");

                    p.Add("RiempimentoUtentePianta");
                    p.Add("ScalaRiempimentoPianta");
                    p.Add("OrientamentoRiempimentoPianta");
                }
                else
                {
                    // The user fill name shows only when the fill contains "USER". Fills
                    // containing "VUOTO" or "SOLIDO" also hide scale and orientation, so a fill
                    // "SOLIDO" hides all three.
                    if (!RiempimentoPianta.Contains("USER")) p.Add("RiempimentoUtentePianta");
                    if (RiempimentoPianta.Contains("VUOTO") || RiempimentoPianta.Contains("SOLIDO"))
                    {
                        p.Add("ScalaRiempimentoPianta");
                        p.Add("OrientamentoRiempimentoPianta");
                    }
                }
                if (VistaProfilo.Contains("(non assegnato)"))
                {
                    p.Add("SimboloProfilo");
                    p.Add("ScalaSimboloProfilo");
                    p.Add("BloccoProfilo");
                }
                else
                {
                    if (VistaProfilo.Contains("Simbolo"))
                    {

                    }
                    else if (VistaProfilo.Contains("Blocco"))
                    {

                    }
                }
            }
            return p.ToArray();
        }
        #endregion

        #region proprietà lettura/scrittura
        /// <summary>
        /// Casts the source to csiStile, so any other object type throws. Elemento is copied before
        /// the view modes, so onChangeElemento has already swapped the shared lists when they are
        /// assigned. Many setters call updateStile, so a named style is redrawn once for each such
        /// property copied. RiempimentoUtentePianta is not among the copied settings.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiStile src = (csiStile)csiObj;
            this.Nome = src.Nome;
            this.Elemento = src.Elemento;
            this.Layer = src.Layer;

            VistaPianta = src.VistaPianta;
            SimboloPianta = src.SimboloPianta;
            BloccoPianta = src.BloccoPianta;
            ScalaBloccoPianta = src.ScalaBloccoPianta;
            ColoreBordoPianta = src.ColoreBordoPianta;
            ColoreRiempimentoPianta = src.ColoreRiempimentoPianta;

            RiempimentoPianta = src.RiempimentoPianta;
            ScalaRiempimentoPianta = src.ScalaRiempimentoPianta;
            OrientamentoRiempimentoPianta = src.OrientamentoRiempimentoPianta;

            FrecciaPianta = src.FrecciaPianta;
            ScalaFrecciaPianta = src.ScalaFrecciaPianta;
            ColoreLineaPianta = src.ColoreLineaPianta;
            ScalaSimboloPianta = src.ScalaSimboloPianta;

            VistaSchema = src.VistaSchema;
            BloccoSchema = src.BloccoSchema;
            ScalaBloccoSchema = src.ScalaBloccoSchema;

            VistaProfilo = src.VistaProfilo;
            BloccoProfilo = src.BloccoProfilo;
            ScalaBloccoProfilo = src.ScalaBloccoProfilo;
            ZBloccoProfilo = src.ZBloccoProfilo;

            VistaSezione = src.VistaSezione;
            Vista3D = src.Vista3D;
            Colore3D = src.Colore3D;

        }

        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, a name already present among this type's records fails first. An empty
            // name fails in every mode, and any other style passes.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }

        /// <summary>
        /// Returns an empty string for every mode and operation.
        /// </summary>
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }


        /// <summary>Aggiunge e inizializza uno stile</summary>
        public static csiStile add(csiComponent component, string Name, string Descrizione, string Elemento)
        {
            // Starts from the preset settings and takes Name only if no style of this type already
            // uses it; otherwise the copied name stays. Setting Elemento afterwards fills a
            // still-empty Nome with the element name.
            csiStile stile = new csiStile(component);
            stile.createDataRow();
            stile.setDefault();
            if (Equals(component.getObject(stile.csiType(), "Nome", Name), null)) stile.Nome = Name;
            stile.Elemento = Elemento;
            component.addNewObject(stile);
            return stile;
        }

        /// <summary>Restituisce il blocco cad in funzione del modo di disegno</summary>
        public string getBloccoName(csiDrawMode mode, string def)
        {
            // drawmode 0 is paired with the plan settings and 4 with the schema settings. Any
            // other mode, or a view mode other than "Blocco", returns def. A block left unset
            // reads as "(non assegnato)", which is then returned instead of def.
            if (mode.drawmode == 0)
            {
                if (VistaPianta.Equals("Blocco")) return BloccoPianta;
            }
            else if (mode.drawmode == 4)
            {
                if (VistaSchema.Equals("Blocco")) return BloccoSchema;
            }
            return def;
        }

        public double getScalaBlocco(csiDrawMode mode, double def)
        {
            // Uses the same pairing as getBloccoName and returns the stored scale whenever the
            // matching view mode is "Blocco", without checking its value.
            if (mode.drawmode == 0)
            {
                if (VistaPianta.Equals("Blocco")) return ScalaBloccoPianta;
            }
            else if (mode.drawmode == 4)
            {
                if (VistaSchema.Equals("Blocco")) return ScalaBloccoSchema;
            }
            return def;
        }

        public void updateStile()
        {
            // Passes the component's shared update list and the style name to redrawStile. An
            // unnamed style triggers no redraw.
            if (!Nome.Equals("")) component.redrawStile(csiComponent._ListofUpdateStile, Nome);
        }

        public void onChangeElemento()
        {
            // Point and line styles set both the plan list and the schema list. Any other type,
            // such as "areale", sets only the plan list and leaves the schema list as the last
            // call left it. Because both lists are static, the latest call decides the choices for
            // every style. Afterwards, an empty Nome is filled with the element name.
            string tipo = getTipoElemento();
            if (tipo.Contains("puntuale"))
            {
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaPUNTO;
                _ListofTipoVistaSchema = _ListofTipoVistaSchemaPUNTO;
            }
            else if (tipo.Contains("lineare"))
            {
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaLINEA;
                _ListofTipoVistaSchema = _ListofTipoVistaSchemaLINEA;
            }
            else _ListofTipoVistaPianta = _ListofTipoVistaPiantaAREA;
            if (Nome.Equals("")) Nome = Elemento;
        }

        /// <summary>restituisce il tipo di elemento a cui si riferisce lo stile</summary>
        public string getTipoElemento()
        {
            // Returns "puntuale" when Elemento is null or empty, or when the lookup or
            // getGeometryType throws, because the exception is swallowed. "Territorio" is answered
            // as "areale" without any lookup.
            string tipo = "puntuale";
            if (Elemento != null && !Elemento.Equals(""))
            {
                try
                {
                    if (Elemento.Equals("Territorio")) return "areale";
                    csiObject csiObj = component.getCsiObjectByName(Elemento);
                    tipo = csiObj.getGeometryType();
                }
                catch { }
            }
            return tipo;
        }

        #endregion

        #region comandi
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Returns a new empty dictionary instead of the base commands, so styles offer no
            // commands of their own here.
            Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();
            return list;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Every action is handled by the base implementation.
            string act = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // For command 1 in mode 0, the list shows name, element and layer columns.
                if (ac.mode == 0) ac.columns = "Nome;Elemento;Layer";
            }
            return ac;
        }

        #endregion


        #region data
        /// <summary>Nome dello stile univoco all'interno del component</summary>
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 0)]
        public string Nome
        {
            // Uniqueness of this name is enforced only by getCheck in insert mode.
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        /// <summary>Elemento a cui è applicabile lo stile</summary>
        [DisplayName("Applicabile a")]
        [Description("Definisce il tipo di elemento a cui è applicabile lo stile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Elemento
        {
            get
            {
                string def = "";
                // The default is the first entry of the shared element list, which init replaces
                // with the component's list.
                if (_ListofElementiStile != null) def = _ListofElementiStile[0];
                return getCheckString("Elemento", def);
            }
            // Setting the element reruns onChangeElemento, which swaps the shared view-mode lists
            // and names an unnamed style after the element.
            set { setVar("Elemento", value);
            onChangeElemento();
            }
        }

        /// <summary>Layer di disegno generale dell'oggetto</summary>
        [Description("Layer")]
        [Category("A) Generale")]
        public string Layer
        {
            get { return getVarS("Layer"); }
            set { setVar("Layer", value); }
        }

        #region schema

        /// <summary>Vista dello schema</summary>
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione dello schema")]
        [Category(catSchema)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string VistaSchema
        {
            // Defaults to the first schema mode offered, "(non assegnato)" in each schema list
            // here. This setter swallows redraw errors, unlike the BloccoSchema setter.
            get { return getCheckString("VistaSchema", _ListofTipoVistaSchema[0]); }
            set { setVar("VistaSchema", value); try {updateStile();} catch{} }
        }

        /// <summary>Blocco dello schema</summary>
        [DisplayName("Blocco")]
        [Description("Nome del blocco dwg/dxf")]
        [Category(catSchema)]
        [TypeConverter(typeof(objStringConverter))]
        public string BloccoSchema
        {
            get {
                string BlockName = getVarS("BloccoSchema");
                // An empty or "0" block reads as "(non assegnato)", the same no-choice text the
                // view-mode lists start with.
                if (BlockName.Equals("0") || BlockName.Equals("")) BlockName = "(non assegnato)";
                return BlockName;
            }
            set { setVar("BloccoSchema", value); updateStile(); }
        }

        /// <summary>scala del blocco</summary>
        [DisplayName("Scala")]
        [Description("Scala blocco X/Y/Z")]
        [Category(catSchema)]
        public double ScalaBloccoSchema
        {
            // Stored as a plain double; any value, including 0, triggers a redraw of the named
            // style.
            get { return getVarD("ScalaBloccoSchema"); }
            set { setVar("ScalaBloccoSchema", value); updateStile(); }
        }
        #endregion

        #region pianta
        /// <summary>Vista della Plan</summary>
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione della pianta")]
        [Category(catPianta)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string VistaPianta
        {
            // Defaults to the first entry of whichever plan list onChangeElemento installed last.
            get { return getCheckString("VistaPianta", _ListofTipoVistaPianta[0]); }
            set { setVar("VistaPianta", value); try {updateStile(); } catch{ } }
        }

        /// <summary>Colore della linea</summary>
        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore linea")]
        [Category(catPianta)]
        [Description("Colore")]
        public csiColor ColoreLineaPianta
        {
            get { return new csiColor(getVarS("ColoreLineaPianta")); }
            // A null colour throws at value.ToString() before anything is stored; each colour
            // getter builds a new csiColor from the stored text.
            set { setVar("ColoreLineaPianta", value.ToString()); updateStile(); }
        }
        /// <summary>Colore del contorno</summary>
        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore linea")]
        [Category(catPianta)]
        [Description("Colore")]
        public csiColor ColoreBordoPianta
        {
            get { return new csiColor(getVarS("ColoreBordoPianta")); }
            set { setVar("ColoreBordoPianta", value.ToString()); updateStile(); }
        }

        /// <summary>Freccia del verso</summary>
        [DisplayName("Freccia")]
        [Description("Disegna il verso")]
        [Category(catPianta)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool FrecciaPianta
        {
            get { return getVarB("FrecciaPianta"); }
            set { setVar("FrecciaPianta", value); updateStile(); }
        }

        /// <summary>Scala della freccia</summary>
        [DisplayName("Scala freccia")]
        [Description("Scala freccia")]
        [Category(catPianta)]
        public double ScalaFrecciaPianta
        {
            get { return getVarD("ScalaFrecciaPianta"); }
            set { setVar("ScalaFrecciaPianta", value); updateStile(); }
        }


        /// <summary>Colore del Riempimento</summary>
        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore riempimento")]
        [Category(catPianta)]
        [Description("Colore")]
        public csiColor ColoreRiempimentoPianta
        {
            get { return new csiColor(getVarS("ColoreRiempimentoPianta")); }
            set { setVar("ColoreRiempimentoPianta", value.ToString()); updateStile(); }
        }

        /// <summary>Simbolo della Plan</summary>
        [DisplayName("Simbolo")]
        [Description("Tipo di simbolo")]
        [Category(catPianta)]
        [TypeConverter(typeof(objStringConverter))]
        public string SimboloPianta
        {
            // Defaults to "+", the first symbol. Unlike most plan settings, the symbol and
            // symbol-scale setters do not redraw.
            get { return getCheckString("SimboloPianta", _ListofTipoSimbolo[0]); }
            set { setVar("SimboloPianta", value); }
        }

        /// <summary>scala del simbolo</summary>
        [DisplayName("Scala")]
        [Description("Scala simbolo")]
        [Category(catPianta)]
        public double ScalaSimboloPianta
        {
            get { return getVarD("ScalaSimboloPianta"); }
            set { setVar("ScalaSimboloPianta", value); }
        }

        /// <summary>Blocco pianta</summary>
        [DisplayName("Blocco")]
        [Description("Nome del blocco dwg/dxf")]
        [Category(catPianta)]
        [TypeConverter(typeof(objStringConverter))]
        public string BloccoPianta
        {
            get {
                string BlockName = getVarS("BloccoPianta");
                if (BlockName.Equals("0") || BlockName.Equals("")) BlockName = "(non assegnato)";
                return BlockName;
            }
            set { setVar("BloccoPianta", value); updateStile(); }
        }

        /// <summary>scala del blocco</summary>
        [DisplayName("Scala")]
        [Description("Scala blocco X/Y/Z")]
        [Category(catPianta)]
        public double ScalaBloccoPianta
        {
            get { return getVarD("ScalaBloccoPianta"); }
            set { setVar("ScalaBloccoPianta", value); updateStile(); }
        }



        /// <summary>Riempimento della Plan</summary>
        [DisplayName("Riempimento")]
        [Description("Tipo di riempimento")]
        [Category(catPianta)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string RiempimentoPianta
        {
            // The default fill and the default user fill come from the first entries of the
            // component's shared pattern lists.
            get { return getCheckString("RiempimentoPianta", csiComponent._ListofTipoRetini[0]); }
            set { setVar("RiempimentoPianta", value); updateStile(); }
        }

        /// <summary>Riempimento utente della Plan</summary>
        [DisplayName("Riempimento utente")]
        [Description("Nome del riempimento utente")]
        [Category(catPianta)]
        [TypeConverter(typeof(objStringConverter))]
        public string RiempimentoUtentePianta
        {

            get { return getCheckString("RiempimentoUtentePianta", csiComponent._ListofUserRetini[0]); }
            set { setVar("RiempimentoUtentePianta", value); updateStile(); }
        }

        /// <summary>scala del riempimento</summary>
        [DisplayName("Scala")]
        [Description("Scala riempimento")]
        [Category(catPianta)]
        public double ScalaRiempimentoPianta
        {
            get { return getVarD("ScalaRiempimentoPianta"); }
            // init turns a stored 0 into 1.
            set { setVar("ScalaRiempimentoPianta", value); updateStile(); }
        }

        /// <summary>Orientamento del riempimento</summary>
        [DisplayName("Orientamento")]
        [Description("Orientamento riempimento")]
        [Category(catPianta)]
        public double OrientamentoRiempimentoPianta
        {
            get { return getVarD("OrientamentoRiempimentoPianta"); }
            set { setVar("OrientamentoRiempimentoPianta", value); updateStile(); }
        }

        #endregion

        #region profilo
        /// <summary>Vista del Profilo</summary>
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione del profilo")]
        [Category(catProfilo)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string VistaProfilo
        {
            // The profile, section and 3D mode setters store the value without calling
            // updateStile; among the 3D settings, only Colore3D redraws.
            get { return getCheckString("VistaProfilo", _ListofTipoVistaProfilo[0]); }
            set { setVar("VistaProfilo", value); }
        }


        /// <summary>Blocco del profilo</summary>
        [DisplayName("Blocco")]
        [Description("Nome del blocco dwg/dxf")]
        [Category(catProfilo)]
        [TypeConverter(typeof(objStringConverter))]
        public string BloccoProfilo
        {
            get {
                string BlockName = getVarS("BloccoProfilo");
                if (BlockName.Equals("0") || BlockName.Equals("")) BlockName = "(non assegnato)";
                return BlockName;
            }
            set { setVar("BloccoProfilo", value); }
        }

        /// <summary>scala del blocco</summary>
        [DisplayName("Scala")]
        [Description("Scala blocco")]
        [Category(catProfilo)]
        public double ScalaBloccoProfilo
        {
            get { return getVarD("ScalaBloccoProfilo"); }
            set { setVar("ScalaBloccoProfilo", value); }
        }

        /// <summary>quota del blocco in verticale</summary>
        [DisplayName("Z")]
        [Description("Quota di riferimento del blocco rispetto")]
        [Category(catProfilo)]
        public double ZBloccoProfilo
        {
            get { return getVarD("ZBloccoProfilo"); }
            set { setVar("ZBloccoProfilo", value); }
        }
        #endregion

        #region sezione
        /// <summary>Vista della Sezione</summary>
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione della sezione")]
        [Category(catSezione)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string VistaSezione
        {
            get { return getCheckString("VistaSezione", _ListofTipoVistaSezione[0]); }
            set { setVar("VistaSezione", value); }
        }
        #endregion

        #region 3d
        /// <summary>Vista in 3d</summary>
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione 3D")]
        [Category(cat3D)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Vista3D
        {
            get { return getCheckString("Vista3D", _ListofTipoVista3D[0]); }
            set { setVar("Vista3D", value); }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore")]
        [Category(cat3D)]
        [Description("Colore")]
        public csiColor Colore3D
        {
            get { return new csiColor(getVarS("Colore3D")); }
            set { setVar("Colore3D", value.ToString()); updateStile(); }
        }

        #endregion

        #endregion

        #region static
        /// <summary>
        /// Arrays that back the drop-down lists and the getters' defaults. Each view-mode list
        /// starts with "(non assegnato)", which getHideProperties and the getters treat as no mode.
        /// </summary>
        public static string[] _ListofTipoStile = new string[] { "Elemento puntuale", "Elemento lineare", "Elemento areale" };
        public static string[] _ListofTipoVistaPiantaPUNTO = new string[] { "(non assegnato)", "Blocco", "Simbolo" };
        public static string[] _ListofTipoVistaPiantaLINEA = new string[] { "(non assegnato)", "Polilinea", "Traccia" };
        public static string[] _ListofTipoVistaPiantaAREA = new string[] { "(non assegnato)", "Poligono"};
        
        public static string[] _ListofTipoVistaSchemaPUNTO = new string[] { "(non assegnato)", "Blocco"};
        public static string[] _ListofTipoVistaSchemaLINEA = new string[] { "(non assegnato)", "Polilinea" };



        /// <summary>
        /// Current plan and schema choices, replaced by onChangeElemento with one of the arrays
        /// above; until then, only "(non assegnato)" is offered.
        /// </summary>
        public static string[] _ListofTipoVistaPianta = new string[] { "(non assegnato)"};
        public static string[] _ListofTipoVistaSchema = new string[] { "(non assegnato)"};
        
        public static string[] _ListofTipoVistaProfilo = new string[] { "(non assegnato)", "Simbolo" };
        public static string[] _ListofTipoVistaSezione = new string[] { "(non assegnato)", "Blocco", "Simbolo" };
        public static string[] _ListofTipoVista3D = new string[] { "(non assegnato)", "Semplice", "Blocco", "Ifc" };
        
        public static string[] _ListofTipoColore = new string[] { "ByLayer", "Fisso" };
        public static string[] _ListofTipoSimbolo = new string[] { "+", "*", "x" };
        
        /// <summary>
        /// Replaced by init with the component's list; Elemento defaults to its first entry.
        /// </summary>
        public static string[] _ListofElementiStile = new string[] { "(non assegnato)"};
        #endregion


        #region convertitori
        /// <summary>
        /// Feeds fixed drop-down lists. Standard values are supported and exclusive, so the grid
        /// offers only listed entries. GetStandardValues picks the array by property name. Block
        /// names and fill patterns come from the component's static lists, and the three
        /// colour-type properties share _ListofTipoColore. Any other name gets null.
        /// </summary>
        class objStringConverter : StringConverter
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
                // The static fields are read each time the values are requested, so lists swapped
                // by onChangeElemento or init appear in the next drop-down.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                {
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofElementiStile);
                }
                else if (context.PropertyDescriptor.Name.Equals("VistaPianta"))
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofTipoVistaPianta);
                else if (context.PropertyDescriptor.Name.Equals("VistaSchema"))
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofTipoVistaSchema);
                else if (context.PropertyDescriptor.Name.Equals("VistaProfilo"))
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofTipoVistaProfilo);
                else if (context.PropertyDescriptor.Name.Equals("VistaSezione"))
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofTipoVistaSezione);
                else if (context.PropertyDescriptor.Name.Equals("Vista3D"))
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofTipoVista3D);
                else if (context.PropertyDescriptor.Name.Equals("SimboloPianta"))
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofTipoSimbolo);
                else if (context.PropertyDescriptor.Name.Equals("SimboloProfilo"))
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofTipoSimbolo);

                else if (context.PropertyDescriptor.Name.Equals("BloccoSchema"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofBlocks);
                else if (context.PropertyDescriptor.Name.Equals("BloccoPianta"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofBlocks);
                else if (context.PropertyDescriptor.Name.Equals("BloccoProfilo"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofBlocks);

                else if (context.PropertyDescriptor.Name.Equals("RiempimentoPianta"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofTipoRetini);
                else if (context.PropertyDescriptor.Name.Equals("RiempimentoUtentePianta"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofUserRetini);
                else if (context.PropertyDescriptor.Name.Equals("TipoColoreLineaPianta"))
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofTipoColore);
                else if (context.PropertyDescriptor.Name.Equals("TipoColoreBordoPianta"))
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofTipoColore);
                else if (context.PropertyDescriptor.Name.Equals("TipoColoreRiempimentoPianta"))
                    return new TypeConverter.StandardValuesCollection(csiStile._ListofTipoColore);
                else
                    return null;


            }
        }
        #endregion
    }
}
