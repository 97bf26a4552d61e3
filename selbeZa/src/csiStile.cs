/*
 * Holds a named drawing style for one kind of element, with settings for the plan, schema,
 * profile, section and 3D views, all stored as component variables through getVar and setVar. The
 * chosen Elemento drives the rest: onChangeElemento asks the named object for its geometry type in
 * each view and swaps the static option lists that objStringConverter offers in the property grid.
 * getHideProperties uses the same types and the current modes to choose which properties to hide.
 * Most plan and schema setters call updateStile, which asks the component to redraw by style name.
 * The option lists and the element catalogue are static, so the last instance to refresh them
 * decides what every instance's dropdowns show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Styles are keyed by Nome, which getCheck keeps unique on insert and which ToString returns.
    /// </summary>
    public class csiStile : csiObject
    {
        /// <summary>
        /// Supplies the fixed choices for the grid's dropdown properties; both overrides return
        /// true, so the grid offers only the listed values and accepts no free text.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Picks the list by the name of the edited property and reads the static arrays at
                // call time, so a list replaced by onChangeElemento, loadGeometrie or
                // getHideProperties appears the next time the dropdown opens. The four block
                // properties share one list. A property name not matched here gets null and so no
                // list.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                {
                    return new StandardValuesCollection(_ListofElementiStile);
                }
                else if (context.PropertyDescriptor.Name.Equals("VistaPianta"))
                    return new StandardValuesCollection(_ListofTipoVistaPianta);
                else if (context.PropertyDescriptor.Name.Equals("VistaSchema"))
                    return new StandardValuesCollection(_ListofTipoVistaSchema);
                else if (context.PropertyDescriptor.Name.Equals("VistaProfilo"))
                    return new StandardValuesCollection(_ListofTipoVistaProfilo);
                else if (context.PropertyDescriptor.Name.Equals("VistaSezione"))
                    return new StandardValuesCollection(_ListofTipoVistaSezione);
                else if (context.PropertyDescriptor.Name.Equals("Vista3D"))
                    return new StandardValuesCollection(_ListofTipoVista3D);
                else if (context.PropertyDescriptor.Name.Equals("BloccoSchema"))
                    return new StandardValuesCollection(csiComponent._ListofBlocks);
                else if (context.PropertyDescriptor.Name.Equals("BloccoPianta"))
                    return new StandardValuesCollection(csiComponent._ListofBlocks);
                else if (context.PropertyDescriptor.Name.Equals("BloccoSezione"))
                    return new StandardValuesCollection(csiComponent._ListofBlocks);
                else if (context.PropertyDescriptor.Name.Equals("BloccoProfilo"))
                    return new StandardValuesCollection(csiComponent._ListofBlocks);
                else if (context.PropertyDescriptor.Name.Equals("RiempimentoPianta"))
                    return new StandardValuesCollection(csiComponent._ListofTipoRetini);
                else if (context.PropertyDescriptor.Name.Equals("RiempimentoUtentePianta"))
                    return new StandardValuesCollection(csiComponent._ListofUserRetini);
                else if (context.PropertyDescriptor.Name.Equals("TipoColoreLineaPianta"))
                    return new StandardValuesCollection(_ListofTipoColore);
                else if (context.PropertyDescriptor.Name.Equals("TipoColoreBordoPianta"))
                    return new StandardValuesCollection(_ListofTipoColore);
                else if (context.PropertyDescriptor.Name.Equals("TipoColoreRiempimentoPianta"))
                    return new StandardValuesCollection(_ListofTipoColore);
                else if (context.PropertyDescriptor.Name.Equals("Forma2D"))
                    return new StandardValuesCollection(_ListofForme2D);
                else if (context.PropertyDescriptor.Name.Equals("Forma3D"))
                    return new StandardValuesCollection(_ListofForme3D);
                else
                    return null;
            }
        }
        public const string catPianta = "B) Vista pianta";
        public const string catProfilo = "C) Vista profilo";
        public const string catSezione = "D) Vista sezione";
        public const string cat3D = "E) Vista 3D";
        public const string catSchema = "F) Vista schema";
        public static string[] _ListofTipoStile = new string[] { "Elemento puntuale", "Elemento lineare", "Elemento areale" };
        // punto
        public static string[] _ListofTipoVistaPiantaPUNTO = new string[] { "(non assegnato)", "Blocco" };
        // linea
        public static string[] _ListofTipoVistaPiantaLINEA = new string[] { "(non assegnato)", "Polilinea", "Traccia" };
        // area
        public static string[] _ListofTipoVistaPiantaAREA = new string[] { "(non assegnato)", "Poligono" };
        // punto
        public static string[] _ListofTipoVistaSchemaPUNTO = new string[] { "(non assegnato)", "Blocco" };
        // linea       
        public static string[] _ListofTipoVistaSchemaLINEA = new string[] { "(non assegnato)", "Polilinea" };
        /// <summary>
        /// Hold only "(non assegnato)" until onChangeElemento replaces them; the Vista getters use
        /// entry 0 as their default.
        /// </summary>
        public static string[] _ListofTipoVistaPianta = new string[] { "(non assegnato)" };
        public static string[] _ListofTipoVistaSchema = new string[] { "(non assegnato)" };
        public static string[] _ListofTipoVistaProfilo = new string[] { "(non assegnato)", "Blocco" };
        public static string[] _ListofTipoVistaSezione = new string[] { "(non assegnato)", "Blocco" };
        /// <summary>
        /// getHideProperties rebuilds this list, after which it holds at most "(non assegnato)",
        /// "ByTipologia", "Forma2D" and "Forma3D".
        /// </summary>
        public static string[] _ListofTipoVista3D = new string[] { "(non assegnato)", "Forma2D", "Forma3D", "ByTipologia", "Blocco3D", "Ifc" };
        public static string[] _ListofTipoColore = new string[] { "ByLayer", "Fisso" };
        /// <summary>
        /// init replaces this with component.checkElementiStile(), and the Elemento getter falls
        /// back to its first entry.
        /// </summary>
        public static string[] _ListofElementiStile = new string[] { "(non assegnato)" };
        /// <summary>
        /// loadGeometrie replaces these with the shape names of the current element.
        /// </summary>
        public static string[] _ListofForme3D = new string[] { "Cubo", "Cilindro", "Sfera" };
        public static string[] _ListofForme2D = new string[] { "(non assegnato)" };
        /// <summary>
        /// Leaves init to the caller; add uses this form and fills the object through createDataRow
        /// and setDefault.
        /// </summary>
        public csiStile(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// This two-argument form runs init at once, which calls into component and reads this
        /// object's variables.
        /// </summary>
        public csiStile(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiStile(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies every style setting from the object the component returns for this type;
            // copyFrom casts it to csiStile and reads its properties, so that object has to be a
            // non-null csiStile.
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
            // The catalogue is loaded before onChangeElemento below, since getElemento returns
            // null without it and loadGeometrie then changes nothing.
            if (elementi == null) initTypes();
            // Refreshed on every init, so the element dropdown follows the component's current
            // elements.
            _ListofElementiStile = component.checkElementiStile();
            // A fill scale of 0 becomes 1; the setter also calls updateStile, which redraws when
            // the style has a name.
            if (ScalaRiempimentoPianta == 0)
                ScalaRiempimentoPianta = 1;
            // Only an unset element runs the element change here; for any other value the static
            // mode lists keep whatever the last instance set.
            if (Elemento.Equals("") || Elemento.Equals("(non assegnato)"))
                onChangeElemento();
        }
        /// <summary>
        /// Shared element catalogue keyed by element name, read by getElemento and filled by
        /// initTypes only while it is null.
        /// </summary>
        public static Dictionary<string, TipoElemento> elementi;
        /// <summary>
        /// Because of the null test, repeated calls reuse the first loaded catalogue.
        /// </summary>
        public static void initTypes()
        {
            if (elementi == null) elementi = csiComponent.loadTipologie();
        }
        #region overrides
        public override string ToString()
        {
            return Nome;
        }
        #region external data
        /// <summary>
        /// External data can be loaded for this type in any mode, but never saved.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return false;
        }
        #endregion

        #region external storage 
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
        /// <summary>
        /// Nome is the key property, the same field getCheck keeps unique on insert.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Nome";
        }
        #region  Menu Item
        public override int getIcon(int mode)
        {
            return 35;
        }
        #endregion
        #endregion


        #region Property Hide
        /// <summary>
        /// Returns the names of properties to hide, worked out view by view from the element's
        /// geometry type and the current mode values. As a side effect it rebuilds
        /// _ListofTipoVista3D, so the 3D dropdown depends on this call having run.
        /// </summary>
        public override string[] getHideProperties()
        {
            // Each view is asked separately, so an element can be, for instance, lineare in plan
            // and puntuale in schema; an empty Elemento gives puntuale in every view.
            string pianta = getTipoElemento("pianta");
            string schema = getTipoElemento("schema");
            string profilo = getTipoElemento("profilo");
            string sezione = getTipoElemento("sezione");
            string D3 = getTipoElemento("3D");

            // The list always starts with "(non assegnato)"; ByTipologia needs a catalogue entry
            // for the element, and Forma2D or Forma3D need at least one shape of that kind.
            List<string> tipi = new List<string>(new[] { "(non assegnato)" });
            var tipo = getElemento();
            if (tipo != null)
            {
                tipi.Add("ByTipologia");
                if (tipo.forme2D != null && tipo.forme2D.Count > 0) tipi.Add("Forma2D");
                if (tipo.forme3D != null && tipo.forme3D.Count > 0) tipi.Add("Forma3D");
            }
            _ListofTipoVista3D = tipi.ToArray();

            List<string> ph = new List<string>();
            // Type tests use Contains, so any type text containing puntuale takes this branch. A
            // point element in plan hides fill, border, line colour and arrow; the plan mode then
            // decides the rest, so with mode Blocco the block and its scale stay visible and the
            // symbol hides.
            if (pianta.Contains("puntuale"))
            {
                ph.AddRange(new[] {
                    "RiempimentoPianta", "RiempimentoUtentePianta", "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta",
                    "TipoColoreLineaPianta", "ColoreLineaPianta", "TipoColoreBordoPianta", "ColoreBordoPianta",
                    "TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta", "FrecciaPianta", "ScalaFrecciaPianta" });
                if (VistaPianta.Contains("(non assegnato)"))
                    ph.AddRange(new[] { "SimboloPianta", "ScalaSimboloPianta", "BloccoPianta", "ScalaBloccoPianta" });
                else if (VistaPianta.Contains("Simbolo"))
                    ph.AddRange(new[] { "BloccoPianta", "ScalaBloccoPianta" });
                else if (VistaPianta.Contains("Blocco"))
                    ph.AddRange(new[] { "SimboloPianta", "ScalaSimboloPianta" });

            }
            else if (pianta.Contains("lineare"))
            {
                // A linear plan element keeps only its line colour and arrow settings, and the
                // line colours hide too while the plan mode is unassigned.
                ph.AddRange(new[] {
                    "RiempimentoPianta", "RiempimentoUtentePianta", "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta",
                    "TipoColoreBordoPianta", "ColoreBordoPianta", "TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta",
                    "SimboloPianta","ScalaSimboloPianta","BloccoPianta","ScalaBloccoPianta","TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta",
                    "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo"
                });
                if (VistaPianta.Contains("(non assegnato)"))
                    ph.AddRange(new[] { "TipoColoreLineaPianta", "ColoreLineaPianta" });
            }
            else if (pianta.Contains("areale"))
            {
                // An area element hides the point and line settings in plan and also the profile
                // and section modes; with an unassigned plan mode every border and fill setting
                // hides as well.
                ph.AddRange(new[] {
                    "ScalaBloccoPianta", "VistaProfilo", "VistaSezione", "SimboloPianta","ScalaSimboloPianta","BloccoPianta","ScalaBloccoPianta",
                    "TipoColoreLineaPianta", "ColoreLineaPianta",  "SimboloProfilo","ScalaSimboloProfilo","BloccoProfilo",
                    "FrecciaPianta", "ScalaFrecciaPianta"
                });
                if (VistaPianta.Contains("(non assegnato)"))
                    ph.AddRange(new[] { "TipoColoreBordoPianta", "ColoreBordoPianta", "RiempimentoPianta",
                   "TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta" , "RiempimentoUtentePianta", "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta"
                });
                else
                {
                    // With a plan mode set, the user fill name shows only for a fill type
                    // containing PATTERN, and scale and orientation hide for VUOTO or SOLIDO
                    // fills; a fill containing SOLIDO therefore hides all three.
                    if (!RiempimentoPianta.Contains("PATTERN"))
                        ph.Add("RiempimentoUtentePianta");
                    if (RiempimentoPianta.Contains("VUOTO") || RiempimentoPianta.Contains("SOLIDO"))
                        ph.AddRange(new[] { "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta" });
                }
            }
            else
                ph.AddRange(new[] {
                    "RiempimentoPianta", "RiempimentoUtentePianta", "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta",
                    "TipoColoreLineaPianta", "ColoreLineaPianta", "TipoColoreBordoPianta", "ColoreBordoPianta",
                    "TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta", "FrecciaPianta", "ScalaFrecciaPianta"
                });

            // Schema: point elements hide line colour and arrows, linear ones hide the block, area
            // ones hide both, and any other type hides the whole schema group including its mode.
            if (schema.Contains("puntuale"))
            {
                ph.AddRange(new[] {
                    "ColoreLineaSchema", "FrecciaSchema", "ScalaFrecciaSchema"
                });
            }
            else if (schema.Contains("lineare"))
            {
                ph.AddRange(new[] {
                    "BloccoSchema", "ScalaBloccoSchema"
                });
            }
            else if (schema.Contains("areale"))
            {
                ph.AddRange(new[] {
                    "BloccoSchema", "ScalaBloccoSchema", "ColoreLineaSchema", "FrecciaSchema", "ScalaFrecciaSchema"
                });
            }
            else
                ph.AddRange(new[] {
                    "VistaSchema", "BloccoSchema", "ScalaBloccoSchema", "ColoreLineaSchema", "FrecciaSchema", "ScalaFrecciaSchema"
                });

            // Section: the three known types keep every section setting; only another type hides
            // the section mode here, though the area branch in plan has already hidden it.
            if (sezione.Contains("puntuale"))
            {
            }
            else if (sezione.Contains("lineare") || sezione.Contains("areale"))
            {

            }
            else
            {
                ph.AddRange(new[] {
                    "VistaSezione"
                });
            }

            // Profile: linear elements keep every profile setting. For point and area elements an
            // unassigned mode hides symbol and block, and a mode containing Blocco hides only the
            // symbol.
            if (profilo.Contains("puntuale"))
            {
                if (VistaProfilo.Contains("(non assegnato)"))
                    ph.AddRange(new[] { "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo" });
                else if (VistaProfilo.Contains("Simbolo"))
                    ph.AddRange(new[] { "SimboloProfilo", "BloccoProfilo" });
                else if (VistaProfilo.Contains("Blocco"))
                    ph.AddRange(new[] { "SimboloProfilo" });
            }
            else if (profilo.Contains("lineare"))
            {

            }
            else if (profilo.Contains("areale"))
            {
                // For an area element, a profile mode matching none of the three texts also hides
                // the profile mode itself.
                if (VistaProfilo.Contains("(non assegnato)"))
                    ph.AddRange(new[] { "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo" });
                else if (VistaProfilo.Contains("Simbolo"))
                    ph.AddRange(new[] { "BloccoProfilo" });
                else if (VistaProfilo.Contains("Blocco"))
                    ph.AddRange(new[] { "SimboloProfilo" });
                else
                    ph.AddRange(new[] { "VistaProfilo", "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo" });
            }
            else
                ph.AddRange(new[] {
                    "VistaProfilo", "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo",
                    "ScalaBloccoProfilo", "ZBloccoProfilo"
                });

            // 3D: only a type other than puntuale, lineare or areale hides the 3D mode and colour.
            if (D3.Contains("puntuale"))
            {
            }
            else if (D3.Contains("lineare") || D3.Contains("areale"))
            {

            }
            else
            {
                ph.AddRange(new[] {
                    "Vista3D", "Colore3D"
                });
            }

            // Colore3D hides unless existsString finds Vista3D in the semicolon list Forma2D,
            // Forma3D and ByTipologia.
            if (!ExtStrings.existsString(Vista3D, "Forma2D;Forma3D;ByTipologia"))
                ph.Add("Colore3D");

            // The shape editors are compared exactly, so Vista3D "Forma3D" shows Forma3D and hides
            // Forma2D.
            if (!Vista3D.Equals("Forma2D"))
                ph.Add("Forma2D");
            if (!Vista3D.Equals("Forma3D"))
                ph.Add("Forma3D");

            return ph.ToArray();
        }
        #endregion

        /// <summary>
        /// Copies through the property setters, so Elemento goes first: its setter runs
        /// onChangeElemento, which resets the mode lists, may overwrite Forma2D with the element's
        /// first shape and may fill an empty Nome. The later assignments then replace those results
        /// with the source's values, and most of them also call updateStile.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            var sorgente = (csiStile)csiObj;
            Elemento = sorgente.Elemento;
            Nome = sorgente.Nome;
            Layer = sorgente.Layer;
            VistaPianta = sorgente.VistaPianta;
            BloccoPianta = sorgente.BloccoPianta;
            ScalaBloccoPianta = sorgente.ScalaBloccoPianta;
            ColoreBordoPianta = sorgente.ColoreBordoPianta;
            ColoreRiempimentoPianta = sorgente.ColoreRiempimentoPianta;
            RiempimentoPianta = sorgente.RiempimentoPianta;
            ScalaRiempimentoPianta = sorgente.ScalaRiempimentoPianta;
            OrientamentoRiempimentoPianta = sorgente.OrientamentoRiempimentoPianta;
            FrecciaPianta = sorgente.FrecciaPianta;
            ScalaFrecciaPianta = sorgente.ScalaFrecciaPianta;
            ColoreLineaPianta = sorgente.ColoreLineaPianta;
            RiempimentoUtentePianta = sorgente.RiempimentoUtentePianta;
            VistaSchema = sorgente.VistaSchema;
            BloccoSchema = sorgente.BloccoSchema;
            ScalaBloccoSchema = sorgente.ScalaBloccoSchema;
            ColoreLineaSchema = sorgente.ColoreLineaSchema;
            FrecciaSchema = sorgente.FrecciaSchema;
            ScalaFrecciaSchema = sorgente.ScalaFrecciaSchema;
            VistaProfilo = sorgente.VistaProfilo;
            BloccoProfilo = sorgente.BloccoProfilo;
            ScalaBloccoProfilo = sorgente.ScalaBloccoProfilo;
            ZBloccoProfilo = sorgente.ZBloccoProfilo;
            VistaSezione = sorgente.VistaSezione;
            BloccoSezione = sorgente.BloccoSezione;
            ScalaBloccoSezione = sorgente.ScalaBloccoSezione;
            Vista3D = sorgente.Vista3D;
            Colore3D = sorgente.Colore3D;
            // The shapes are copied as raw variable text because the Forma2D and Forma3D setters
            // take their text from objects returned by component.getObject.
            setVar("Forma2D", sorgente.getVarS("Forma2D"));
            setVar("Forma3D", sorgente.getVarS("Forma3D"));
        }

        /// <summary>
        /// Checks in this order: on insert, a name already counted among objects of this type
        /// fails; then an empty name fails in every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode.Equals(checkMode.insert) && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();

        }

        #region Virtual Commands
        /// <summary>
        /// The base version returns an empty string for any mode and operation; derived styles can
        /// override it.
        /// </summary>
        virtual public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }
        #endregion
        #endregion

        static public csiStile add(csiComponent component, string Name, string Descrizione, string Elemento)
        {
            // Built on the no-init constructor; setDefault then copies the component's object of
            // this type, so the new style starts as a copy of it.
            var o = new csiStile(component);
            // load default 
            o.createDataRow();
            o.setDefault();

            // The requested name is applied only when no style of this type has it yet; otherwise
            // the name copied by setDefault stays.
            if (component.getObject(o.csiType(), "Nome", Name) == null) o.Nome = Name;
            // The Elemento setter runs onChangeElemento before registration, which also names the
            // style after the element if the name is still empty.
            o.Elemento = Elemento;

            component.addNewObject(o);
            return o;
        }
        /// <summary>
        /// Returns the block only when the view's mode is exactly Blocco: drawmode 0 reads the plan
        /// settings and 4 the schema settings, and any other drawmode or mode gives def. Drawmode 0
        /// with VistaPianta Polilinea gives def; mode Blocco with no stored block gives "(non
        /// assegnato)" from the getter, not def.
        /// </summary>
        public string getBloccoName(csiDrawMode mode, string def)
        {
            if (mode.drawmode == 0)
            {
                if (VistaPianta.Equals("Blocco"))
                    return BloccoPianta;
            }
            else if (mode.drawmode == 4)
            {
                if (VistaSchema.Equals("Blocco"))
                    return BloccoSchema;
            }
            return def;
        }
        /// <summary>
        /// Follows the same tests as getBloccoName, so the two agree on when def is returned.
        /// </summary>
        public double getScalaBlocco(csiDrawMode mode, double def)
        {
            if (mode.drawmode == 0)
            {
                if (VistaPianta.Equals("Blocco"))
                    return ScalaBloccoPianta;
            }
            else if (mode.drawmode == 4)
            {
                if (VistaSchema.Equals("Blocco"))
                    return ScalaBloccoSchema;
            }
            return def;
        }
        public void updateStile()
        {
            // An empty Nome skips the redraw; otherwise the component redraws by this name using
            // the shared update list.
            if (!Nome.Equals("")) component.redrawStile(csiComponent._ListofUpdateStile, Nome);
        }
        /// <summary>
        /// Points the plan mode list at the array for the element's plan type; any type that is
        /// neither puntuale nor lineare gets the area list. The schema list changes only for
        /// puntuale or lineare and otherwise keeps its current array. Then loads the element's
        /// shapes and names the style after the element when it has no name.
        /// </summary>
        public void onChangeElemento()
        {
            string pianta = getTipoElemento("pianta");
            string schema = getTipoElemento("schema");
            if (pianta.Contains("puntuale"))
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaPUNTO;
            else if (pianta.Contains("lineare"))
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaLINEA;
            else
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaAREA;
            if (schema.Contains("puntuale"))
                _ListofTipoVistaSchema = _ListofTipoVistaSchemaPUNTO;
            else if (schema.Contains("lineare"))
                _ListofTipoVistaSchema = _ListofTipoVistaSchemaLINEA;

            loadGeometrie(getElemento());
            if (string.IsNullOrEmpty(this.Nome)) this.Nome = Elemento;

        }
        /// <summary>
        /// Returns puntuale when Elemento is null or empty, when no object has that name, or when
        /// the lookup throws, since the catch swallows the exception. Territorio gives areale for
        /// every view without a lookup.
        /// </summary>
        public string getTipoElemento(string viewtype)
        {
            string TipoElemento = "puntuale";
            if (this.Elemento != null && !Elemento.Equals(""))
            {
                try
                {
                    if (Elemento.Equals("Territorio")) return "areale";
                    csiObject o = component.getCsiObjectByName(Elemento);
                    if (o != null)
                        TipoElemento = o.getGeometryType(viewtype);
                }
                catch
                {
                }
            }
            return TipoElemento;
        }

        /// <summary>
        /// Returns null when the catalogue is not loaded, Elemento is empty, or the catalogue has
        /// no entry for it.
        /// </summary>
        public TipoElemento getElemento()
        {
            TipoElemento t = null;
            if (elementi != null && Elemento != null && !Elemento.Equals(""))
                elementi.TryGetValue(Elemento, out t);
            return t;
        }
        /// <summary>
        /// Reads a numeric style variable by its key.
        /// </summary>
        public double getShapeParameter(string key)
        {
            return getVarD(key);
        }
        /// <summary>
        /// Replaces the shared shape lists with the keys of the element's dictionaries; a null
        /// element or dictionary leaves a list as it was, and an empty dictionary leaves an empty
        /// list. With at least one 2D shape, Forma2D is reset to the first, so changing Elemento
        /// replaces the stored 2D shape.
        /// </summary>
        public void loadGeometrie(TipoElemento elemento)
        {
            if (elemento != null)
            {
                if (elemento.forme3D != null)
                {
                    _ListofForme3D = new List<string>(elemento.forme3D.Keys).ToArray();
                }

                if (elemento.forme2D != null)
                {
                    _ListofForme2D = new List<string>(elemento.forme2D.Keys).ToArray();
                    if (_ListofForme2D.Length != 0) setVar("Forma2D", csiForma2D.get(_ListofForme2D[0]));
                }
            }
        }
        /// <summary>
        /// Returns the shared array as last set by loadGeometrie on any instance.
        /// </summary>
        public string[] loadForme2D()
        {
            return _ListofForme2D;
        }
        public string[] loadForme3D()
        {
            return _ListofForme3D;
        }


        #region commands
        /// <summary>
        /// There are no commands of this type's own, and ExecuteAction hands every action to the
        /// base class.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            return new Dictionary<string, csiActionCommand>();
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            var key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 is changed, with its columns set to Nome, Elemento and
            // Layer; every other command passes through as it came.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Elemento;Layer";
            }

            return ac;
        }
        #endregion

        #region properties
        //  Properties 
        [Description("Nome"), Category("A) Generale"), Position(1, 1)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        /// <summary>
        /// The getter's default is the first entry of the element list, or an empty string when
        /// that list is null or empty. The setter stores the value before running onChangeElemento,
        /// because that step reads Elemento back.
        /// </summary>
        [DisplayName("Applicabile a"), Description("Definisce il tipo di elemento a cui è applicabile lo stile"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Elemento { get { string def = (_ListofElementiStile != null && _ListofElementiStile.Length != 0) ? _ListofElementiStile[0] : ""; return getCheckString("Elemento", def); } set { setVar("Elemento", value); onChangeElemento(); } }
        [Description("Layer"), Category("A) Generale")]
        public string Layer { get { return getVarS("Layer"); } set { setVar("Layer", value); } }

        #region SCHEMA        
        /// <summary>
        /// Defaults to the first entry of the current schema list. Exceptions from updateStile are
        /// swallowed here, so the mode stays stored even if the redraw fails.
        /// </summary>
        [DisplayName("Modalità"), Description("Modalità di visualizzazione dello schema"), Category("F) Vista schema")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string VistaSchema { get { return getCheckString("VistaSchema", _ListofTipoVistaSchema[0]); } set { setVar("VistaSchema", value); try { updateStile(); } catch { } } }
        [DisplayName("Blocco"), Description("Nome del blocco dwg/dxf"), Category("F) Vista schema")]
        [TypeConverter(typeof(objStringConverter))]

        public string BloccoSchema
        {
            get
            {
                // A stored "0" or empty text is reported as "(non assegnato)", the same text as
                // the unassigned entry of the mode lists.
                var res = getVarS("BloccoSchema");
                if (res.Equals("0") || res.Equals("")) res = "(non assegnato)";
                return res;

            }
            set { setVar("BloccoSchema", value); updateStile(); }
        }
        [DisplayName("Scala"), Description("Scala blocco X/Y/Z"), Category("F) Vista schema")]
        public double ScalaBloccoSchema { get { return getVarD("ScalaBloccoSchema"); } set { setVar("ScalaBloccoSchema", value); updateStile(); } }

        /// <summary>
        /// Colours are stored as the text of csiColor.ToString and rebuilt as a new csiColor on
        /// every read.
        /// </summary>
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Colore linea"), Category("F) Vista schema"), Description("Colore")]
        public csiColor ColoreLineaSchema { get { return new csiColor(getVarS("ColoreLineaSchema")); } set { setVar("ColoreLineaSchema", value.ToString()); updateStile(); } }
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Freccia"), Description("Disegna il verso"), Category("F) Vista schema")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool FrecciaSchema { get { return getVarB("FrecciaSchema"); } set { setVar("FrecciaSchema", value); updateStile(); } }
        [DisplayName("Scala freccia"), Description("Scala freccia"), Category("F) Vista schema")]
        public double ScalaFrecciaSchema { get { return getVarD("ScalaFrecciaSchema"); } set { setVar("ScalaFrecciaSchema", value); updateStile(); } }
        #endregion

        #region RASTER        
        /// <summary>
        /// Defaults to the first entry of the plan list chosen by onChangeElemento, and like
        /// VistaSchema swallows redraw errors.
        /// </summary>
        [DisplayName("Modalità"), Description("Modalità di visualizzazione della pianta"), Category("B) Vista pianta")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string VistaPianta { get { return getCheckString("VistaPianta", _ListofTipoVistaPianta[0]); } set { setVar("VistaPianta", value); try { updateStile(); } catch { } } }
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Colore linea"), Category("B) Vista pianta"), Description("Colore")]
        public csiColor ColoreLineaPianta { get { return new csiColor(getVarS("ColoreLineaPianta")); } set { setVar("ColoreLineaPianta", value.ToString()); updateStile(); } }
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Freccia"), Description("Disegna il verso"), Category("B) Vista pianta")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool FrecciaPianta { get { return getVarB("FrecciaPianta"); } set { setVar("FrecciaPianta", value); updateStile(); } }
        [DisplayName("Scala freccia"), Description("Scala freccia"), Category("B) Vista pianta")]
        public double ScalaFrecciaPianta { get { return getVarD("ScalaFrecciaPianta"); } set { setVar("ScalaFrecciaPianta", value); updateStile(); } }
        [DisplayName("Blocco"), Description("Nome del blocco dwg/dxf"), Category("B) Vista pianta")]
        [TypeConverter(typeof(objStringConverter))]
        public string BloccoPianta
        {
            get
            {
                var res = getVarS("BloccoPianta");
                if (res.Equals("0") || res.Equals("")) res = "(non assegnato)";
                return res;

            }
            set { setVar("BloccoPianta", value); updateStile(); }
        }
      
        [DisplayName("Scala"), Description("Scala blocco X/Y/Z"), Category("B) Vista pianta")]
        public double ScalaBloccoPianta { get { return getVarD("ScalaBloccoPianta"); } set { setVar("ScalaBloccoPianta", value); updateStile(); } }
        /// <summary>
        /// Defaults to the first entry of _ListofTipoRetini; getHideProperties tests this text for
        /// PATTERN, VUOTO and SOLIDO.
        /// </summary>
        [DisplayName("Riempimento"), Description("Tipo di riempimento"), Category("B) Vista pianta")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string RiempimentoPianta { get { return getCheckString("RiempimentoPianta", csiComponent._ListofTipoRetini[0]); } set { setVar("RiempimentoPianta", value); updateStile(); } }
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Colore linea"), Category("B) Vista pianta"), Description("Colore")]
        public csiColor ColoreBordoPianta { get { return new csiColor(getVarS("ColoreBordoPianta")); } set { setVar("ColoreBordoPianta", value.ToString()); updateStile(); } }
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Colore riempimento"), Category("B) Vista pianta"), Description("Colore")]
        public csiColor ColoreRiempimentoPianta { get { return new csiColor(getVarS("ColoreRiempimentoPianta")); } set { setVar("ColoreRiempimentoPianta", value.ToString()); updateStile(); } }
        /// <summary>
        /// Defaults to the first user fill; getHideProperties shows it only for a fill type
        /// containing PATTERN.
        /// </summary>
        [DisplayName("Riempimento utente"), Description("Nome del riempimento utente"), Category("B) Vista pianta")]
        [TypeConverter(typeof(objStringConverter))]
        public string RiempimentoUtentePianta { get { return getCheckString("RiempimentoUtentePianta", csiComponent._ListofUserRetini[0]); } set { setVar("RiempimentoUtentePianta", value); updateStile(); } }
        [DisplayName("Scala"), Description("Scala riempimento"), Category("B) Vista pianta")]
        public double ScalaRiempimentoPianta { get { return getVarD("ScalaRiempimentoPianta"); } set { setVar("ScalaRiempimentoPianta", value); updateStile(); } }
        [DisplayName("Orientamento"), Description("Orientamento riempimento"), Category("B) Vista pianta")]
        public double OrientamentoRiempimentoPianta { get { return getVarD("OrientamentoRiempimentoPianta"); } set { setVar("OrientamentoRiempimentoPianta", value); updateStile(); } }
        #endregion

        #region PROFILO        
        /// <summary>
        /// Unlike most plan and schema settings, the profile setters do not call updateStile, so
        /// changing them triggers no redraw from here.
        /// </summary>
        [DisplayName("Modalità"), Description("Modalità di visualizzazione del profilo"), Category("C) Vista profilo")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string VistaProfilo { get { return getCheckString("VistaProfilo", _ListofTipoVistaProfilo[0]); } set { setVar("VistaProfilo", value); } }
        [DisplayName("Blocco"), Description("Nome del blocco dwg/dxf"), Category("C) Vista profilo")]
        [TypeConverter(typeof(objStringConverter))]
        public string BloccoProfilo
        {
            get
            {
                var res = getVarS("BloccoProfilo");
                if (res.Equals("0") || res.Equals("")) res = "(non assegnato)";
                return res;

            }
            set { setVar("BloccoProfilo", value); }
        }
        [DisplayName("Scala"), Description("Scala blocco"), Category("C) Vista profilo")]
        public double ScalaBloccoProfilo { get { return getVarD("ScalaBloccoProfilo"); } set { setVar("ScalaBloccoProfilo", value); } }
        [DisplayName("Z"), Description("Quota di riferimento del blocco rispetto"), Category("C) Vista profilo")]
        public double ZBloccoProfilo { get { return getVarD("ZBloccoProfilo"); } set { setVar("ZBloccoProfilo", value); } }
        #endregion

        #region SEZIONE        
        /// <summary>
        /// The section mode setter does not call updateStile, while the section block and scale
        /// setters do.
        /// </summary>
        [DisplayName("Modalità"), Description("Modalità di visualizzazione della sezione"), Category("D) Vista sezione")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string VistaSezione { get { return getCheckString("VistaSezione", _ListofTipoVistaSezione[0]); } set { setVar("VistaSezione", value); } }
        [DisplayName("Blocco"), Description("Nome del blocco dwg/dxf"), Category("D) Vista sezione")]
        [TypeConverter(typeof(objStringConverter))]

        public string BloccoSezione
        {
            get
            {
                var res = getVarS("BloccoSezione");
                if (res.Equals("0") || res.Equals("")) res = "(non assegnato)";
                return res;

            }
            set { setVar("BloccoSezione", value); updateStile(); }
        }
        [DisplayName("Scala"), Description("Scala blocco X/Y/Z"), Category("D) Vista sezione")]
        public double ScalaBloccoSezione { get { return getVarD("ScalaBloccoSezione"); } set { setVar("ScalaBloccoSezione", value); updateStile(); } }
        #endregion
        #region 3D        
        /// <summary>
        /// Defaults to the first entry of _ListofTipoVista3D as last rebuilt by getHideProperties;
        /// this setter triggers no redraw, while the Colore3D setter does.
        /// </summary>
        [DisplayName("Modalità"), Description("Modalità di visualizzazione 3D"), Category("E) Vista 3D")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Vista3D { get { return getCheckString("Vista3D", _ListofTipoVista3D[0]); } set { setVar("Vista3D", value); } }
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Colore"), Category("E) Vista 3D"), Description("Colore")]
        public csiColor Colore3D { get { return new csiColor(getVarS("Colore3D")); } set { setVar("Colore3D", value.ToString()); updateStile(); } }

        /// <summary>
        /// The getter loads the stored text into the object component.getObject(264, 1) returns and
        /// hands that object out; the setter stores the text of the object returned for (264, 2).
        /// </summary>
        [DisplayName("Forma 2D"), WDescription("Forma 2D"), Category("E) Vista 3D")]
        [Editor(typeof(edsForma2DEditor), typeof(UITypeEditor))]
        public csiForma2D Forma2D
        {
            get
            {
                var r = (csiForma2D)component.getObject(264, 1);
                r.set(getVarS("Forma2D"));
                return r;
            }
            set
            {
                var r = (csiForma2D)component.getObject(264, 2);
                setVar("Forma2D", r.get());
            }
        }
        /// <summary>
        /// Works as Forma2D does, with component.getObject(265, 1) for reading and (265, 2) for
        /// storing.
        /// </summary>
        [DisplayName("Forma 3D"), Description("Forma 3D"), Category("E) Vista 3D")]
        [Editor(typeof(edsForma3DEditor), typeof(UITypeEditor))]
        public csiForma3D Forma3D
        {
            get
            {
                var r = (csiForma3D)component.getObject(265, 1);
                r.set(getVarS("Forma3D"));
                return r;
            }
            set
            {
                var r = (csiForma3D)component.getObject(265, 2);
                setVar("Forma3D", r.get());
            }
        }
        #endregion        
        #endregion

    }
}
