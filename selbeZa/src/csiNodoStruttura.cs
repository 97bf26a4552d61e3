/*
 * Models one node of the 2D structure. It stores the node's constraint type, the name of an
 * optional nodal load and the read-only displacements u, v and fi, and it takes its reference
 * system from the structure object loaded in init. Nodes are made either one at a time in the
 * graphics, where onBeforeGraphCreate maps the chosen creation entry to a constraint and a style,
 * or in bulk by loadExternalData, which first wipes all nodes and nodal loads and then rebuilds
 * them from a delimited text file. The static find looks up an existing node near a point, and
 * getShape2D draws any linked load as force blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiNodoStruttura : csiElement
    {
        private const string catGenerale = "A) Generale";
        private const string catSpostamenti = "S) Spostamenti";

        /// <summary>
        /// Set only by init; stays null for objects built with the first constructor or with bInit
        /// false, so getRif needs init to have run first.
        /// </summary>
        private csiStruttura struttura = null;//3236

        #region Costruttore

        // crea un oggetto non inserito in un component
        public csiNodoStruttura(csiComponent component)
            : base(component, 0)
        {

        }

        // inizializza un oggetto che sarà poi associato ad un component
        public csiNodoStruttura(csiComponent component, int index)
            : base(component, index)
        {
            // Runs init here, so struttura is resolved as soon as the object exists.
            init();
        }

        // inizializza un oggetto che sarà poi associato ad un component
        public csiNodoStruttura(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Lets the caller build the object without init, leaving struttura null until init is
            // called.
            if (bInit) init();
        }

        #endregion

        #region csiObject

        public override void init()
        {
            base.init();
            // Takes the structure object at index 1 of type csiStruttura2D; getRif and getRif(x,
            // y) delegate to it.
            struttura = (csiStruttura2D)component.getObject(TipoOggetto.csiStruttura2D, 1);
            Tipologia = "";
        }

        public override void setDefault()
        {
            base.setDefault();
            // Must run before any explicit name is set, because it overwrites Nome with the next
            // free name, as loadExternalData relies on.
            Nome = component.getNextName(csiType(), ""); // il default è Nodo00 o simili
        }

        public override string objectName()
        {
            return "NodoStruttura";
        }

        public override int csiType()
        {
            return 3234;
        }

        // usato nella grafica ad albero per indicare l'icona da usare per l'oggetto
        public override int getIcon(int mode)
        {
            return 1072;
        }

        public override int csiParent()
        {// chi è il padre?
            return 3236;
        }

        public override string[] csiParentRelation()
        {// chi è la relazione tra struttura e nodoStruttura?
            return new string[] { "$ID", "1" }; // relazione tra ID di NodoStruttura e 1 riferito a Struttura
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            string msg = "Nodo " + Nome;
            // An "Appoggio" node reads "Appoggio" plus the name; any other constraint containing
            // "Y", such as "Carrello blocca Y", reads as a Y-blocking roller; the rest, such as
            // "Libero" or "Carrello blocca X", keep "Nodo " plus the name.
            if (TipoVincolo.Equals("Appoggio"))
                msg = "Appoggio" + Nome;
            else if (TipoVincolo.Contains("Y"))
                msg = "Carrello blocca Y " + Nome;
            return msg;
        }

        // ritorna il sistema di riferimento corrente
        public override csiRifInfo getRif()
        {
            return struttura.getChildRif();
        }

        // ritorna il sistema di riferimento in base all'appartenenza 
        public override csiRifInfo getRif(double x, double y)
        {
            return struttura.getChildRif(x, y);
        }

        // informazioni che non devono apparire nella visualizzazione
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            // Adds these names to the base hidden list, so the grid shows none of the 3D
            // coordinates, rotations or type fields for a 2D node.
            list.AddRange(new string[] { "rotX", "rotY", "Tipo", "Tipologia", "Z", "rotZ", "ribalta" });
            return list.ToArray();
        }

        public override string find(object sender, string varname, string value)
        {
            // Only the load field opens a picker: the user chooses among nodal loads and the
            // chosen Nome is written back, or "" if nothing is picked; every other field keeps the
            // value it came with.
            if (varname.StartsWith("TipoCarico"))
            {
                csiCaricoNodoStruttura data = (csiCaricoNodoStruttura)csiActionCommand.SelectByListEditor(component, this, "Seleziona carico", csiEnums.ot_type.CARICO_NODO_STRUTTURA, "", true);
                if (!object.Equals(data, null))
                    return data.Nome;
                else return "";
            }
            else return value;
        }

        public override string getNewObjectName()
        {
            return "Crea nodo";
        }

        public override string[] getNewObjectList()
        {
            return new string[] { "Crea appoggio", "Crea carrello blocca Y" };
        }

        /// <summary>
        /// Returns the first node, in getObjects order, whose first point lies within prec of pt on
        /// both x and y (a square, not a circle), or null if none is found or there are no nodes.
        /// With prec 0.01, a node at (1, 1) matches pt (1.005, 0.995).
        /// </summary>
        public static csiNodoStruttura find(csiComponent component, point3D pt, double prec)
        {
            csiObject[] nodi = component.getObjects(3234); // carica tutti i nodi
            if (nodi != null)
            {
                foreach (csiObject o in nodi)
                {
                    // Only the first vertex (index 0) of each node is compared; pt.z is ignored.
                    point3D n = new point3D((o as csiElement).getX(0), (o as csiElement).getY(0));
                    if (Math.Abs(n.x - pt.x) <= prec && Math.Abs(n.y - pt.y) <= prec)
                        return (csiNodoStruttura)o;// ho trovato un nodo nell'intorno della precisione impostata.
                }
            }
            return null;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    // For cmd 1 with mode 0, limits the columns to name, coordinates and
                    // constraint.
                    ac.columns = "Nome;X;Y;TipoVincolo";
                }
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Adds no node-specific commands; it only makes sure a non-null dictionary is
            // returned.
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (object.Equals(list, null))
                list = new Dictionary<string, csiActionCommand>();

            return list;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string th = component.getCommandKey(getCommands(), action);
            return false;
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Applies a constraint only when the request carries an object; otherwise nothing is
            // changed.
            if (req.ac.csiObj != null)
            {
                Stile = "NodoStruttura";
                // The match is case-sensitive against the entries of getNewObjectList: an empty
                // query or "Crea appoggio" gives a pinned support, and "Crea carrello blocca Y"
                // gives a Y roller. Any other query keeps the NodoStruttura style and leaves
                // TipoVincolo unchanged.
                if (req.query.Equals("") || req.query.Contains("appoggio"))
                {
                    TipoVincolo = "Appoggio";
                    Stile = "Appoggio";
                }
                else if (req.query.Contains("blocca Y"))
                {
                    TipoVincolo = "Carrello blocca Y";
                    Stile = "CarrelloBloccaY";
                }
            }
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = base.getShape2D(mode, rif);
            // A load is drawn only when the base shape exists and TipoCarico names a load; a name
            // that matches no load draws nothing extra.
            if (shape != null && !TipoCarico.Equals(""))
            { // calcolo eventuale carico concentrato sul nodo e lo aggiungo come blocco al plot corrente (non è precompilato nella cartella e quindi serve per adesso una gestione così)
                double blockangle = 0.0;
                // Scale used for both axes of the force block.
                double d = 0.5;

                csiCaricoNodoStruttura carico = (csiCaricoNodoStruttura)component.getObject(csiEnums.ot_type.CARICO_NODO_STRUTTURA, "Nome", TipoCarico); // cerca carico
                if (!object.Equals(null, carico))
                {
                    // Each non-zero component adds its own force.dwg block at the node origin,
                    // labelled with its value, e.g. Fx = 5 gives a block at 0 degrees labelled "5
                    // kN". Fy is drawn at -90 degrees, so a load with both components gives two
                    // blocks.
                    if (carico.Fx != 0)
                    {
                        blockangle = 0;
                        shape.addAuxiliaryBlock(0, 0, component.getBlocksPath() + "forza.dwg", d, d, blockangle, "", carico.Fx.ToString() + " kN");
                    }
                    if (carico.Fy != 0)
                    {
                        blockangle = -90;
                        shape.addAuxiliaryBlock(0, 0, component.getBlocksPath() + "forza.dwg", d, d, blockangle, "", carico.Fy.ToString() + " kN");
                    }
                }
            }
            return shape;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "Nodi (Nome;X;Y;TipoVincolo;TipoCarico)|*.csv;*.dat;*.txt";
        }

        public override bool loadExternalData(string filename)
        {
            // A missing file returns false before anything is cleared, so existing data survive.
            if (!System.IO.File.Exists(filename))
                return false;

            // cancella tutto
            component.clearData(3234);
            component.clearData(csiEnums.ot_type.CARICO_NODO_STRUTTURA);

            System.IO.FileInfo fi = new System.IO.FileInfo(filename);
            long bytes = fi.Length;

            System.IO.StreamReader fn = new System.IO.StreamReader(filename);
            try
            {
            string line = fn.ReadLine();
            int linecount = 0;

            while (!object.Equals(line, null))
            {
                // Skips blank lines and lines starting with '#'.
                if (line.Equals("") || line[0] == '#')
                {
                    line = fn.ReadLine();
                    continue;
                }
                // Fields may be split by comma or semicolon, so decimals must use a dot, matching
                // the invariant culture used for X and Y.
                string[] data = line.Split(new char[] { ',', ';' });
                string sNome = "";
                double fx = 0.0;
                double fy = 0.0;

                string sBC = "";
                double fvx = 0.0;
                double fvy = 0.0;

                // Columns read: name, X, Y, then an optional two-digit constraint code and
                // optional load components Fx and Fy in columns 5 and 6. If X or Y fails to parse,
                // the whole line is skipped.
                if (data.Length >= 3)
                {
                    sNome = data[0];
                    try
                    {
                        fx = Convert.ToDouble(data[1], System.Globalization.CultureInfo.InvariantCulture);
                        fy = Convert.ToDouble(data[2], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { line = fn.ReadLine(); continue; }
                }
                if (data.Length >= 4) sBC = data[3];
                if (data.Length >= 6)
                {
                    // The load components go through ExtConvert instead of the invariant-culture
                    // parse used for X and Y.
                    fvx = ExtConvert.ToDouble(data[4]);
                    fvy = ExtConvert.ToDouble(data[5]);
                }

                // Lines with fewer than three fields create no node and are passed over silently.
                if (data.Length >= 3)
                {
                    #region Inserimento nodo
                    // The order matters: take a fresh object, create its data row, apply defaults,
                    // and only then set the fields, because setDefault would otherwise overwrite
                    // Nome.
                    csiNodoStruttura nodo = (csiNodoStruttura)component.getObject(3234, 0);
                    nodo.createDataRow();
                    nodo.setDefault();
                    nodo.Nome = sNome;
                    nodo.X = fx;
                    nodo.Y = fy;

                    // The two digits give the X and Y restraint: "11" pins both, "01" blocks Y
                    // only, "10" blocks X only and "00" leaves the node free. Any other code keeps
                    // the default from getCheckString.
                    if (sBC.Equals("00"))
                        nodo.TipoVincolo = "Libero";
                    else if (sBC.Equals("11"))
                        nodo.TipoVincolo = "Appoggio";
                    else if (sBC.Equals("01"))
                        nodo.TipoVincolo = "Carrello blocca Y";
                    else if (sBC.Equals("10"))
                        nodo.TipoVincolo = "Carrello blocca X";

                    // A load object is created only if a component is non-zero, under a generated
                    // name that the node then stores as TipoCarico. For example,
                    // "N1;1.5;2.0;11;0;-10" makes a pinned node at (1.5, 2.0) linked to a new load
                    // with Fy = -10.
                    if (fvx != 0.0 || fvy != 0.0)
                    {
                        csiCaricoNodoStruttura carico = (csiCaricoNodoStruttura)component.getObject(csiEnums.ot_type.CARICO_NODO_STRUTTURA, 0);
                        carico.createDataRow();
                        carico.setDefault();
                        carico.Nome = component.getNextName(csiEnums.ot_type.CARICO_NODO_STRUTTURA, "");
                        carico.Fx = fvx;
                        carico.Fy = fvy;
                        component.addNewObject(carico);
                        nodo.TipoCarico = carico.Nome;
                    }

                    component.addNewObject(nodo);

                    // Shows the 1-based count of nodes inserted so far; skipped lines are not
                    // counted.
                    component.executeProcessLabel = ((linecount + 1)).ToString();
                    linecount++;
                    #endregion

                }
                line = fn.ReadLine();
            }
            }
            finally
            {
                // Closes the reader even when an exception escapes the loop.
                fn.Close();
            }

            return true;
        }

        #endregion

        #region Proprieta

        [DisplayName("Vincolo"),
        Description("Tipo di vincolo\nLa struttura deve essere isostatica ed avere ad esempio: un appoggio ed un carrelloY\nI nodi interni alla struttura non devono essere vincolati (liberi)"),
         Category(catGenerale), TypeConverter(typeof(objStringConverter))]
        public string TipoVincolo
        {
            // When nothing is stored, this returns the first entry of the shared constraint list.
            get { return getCheckString("TipoVincolo", Struct2D._ListofTipiVincolo[0]); }
            set { setVar("TipoVincolo", value); }
        }

        [DisplayName("Carichi"),
        Description("Tipo di carico nodale"),
         Category(catGenerale), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string TipoCarico
        {
            // Holds the Nome of a csiCaricoNodoStruttura, not the load itself; getShape2D looks
            // the load up by this name.
            get { return getVarS("TipoCarico"); }
            set { setVar("TipoCarico", value); }
        }
        #endregion

        /// <summary>
        /// Turns TipoVincolo into a closed drop-down of Struct2D._ListofTipiVincolo; free text is
        /// rejected because the list is exclusive.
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
                if (context.PropertyDescriptor.Name.Equals("TipoVincolo"))
                    return new StandardValuesCollection(Struct2D._ListofTipiVincolo);
                return null;
            }
        }

        #region Proprieta di verifica

        [DisplayName("u"),
        Description("Valore dello spostamento lungo x"),
         Category(catSpostamenti), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(100)]
        public double u
        {
            // Get-only: the value is read from the stored variable "u", and this class never sets
            // it.
            get { return getVarD("u"); }
        }

        [DisplayName("v"),
        Description("Valore dello spostamento lungo y"),
         Category(catSpostamenti), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(100)]
        public double v
        {
            get { return getVarD("v"); }
        }

        [DisplayName("fi"),
        Description("Valore della rotazione nel piano XY"),
         Category(catSpostamenti), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(100)]
        public double fi
        {
            get { return getVarD("fi"); }
        }
        #endregion

    }
}
