/*
 * Models the two element kinds of a plane frame: nodes, which carry a constraint type and an
 * optional named point load, and bars, which join two nodes by name and carry an optional named
 * distributed load. Both classes fetch the owning 2D structure from the component in init and take
 * their reference origin from it. Bars look up their end nodes by name every time they are drawn
 * and copy the node coordinates into their own endpoints, so the geometry follows the nodes. Both
 * classes import text files of comma or semicolon separated rows. The node importer first clears
 * all nodes and node loads, while the bar importer appends to what is already there.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;

using csiComponent;
using selviRen;
using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// A structural node, stored as a data row of the component. It holds its X and Y relative to
    /// the structure's child reference, a constraint, the name of a node load, and the read-only
    /// results u, v and fi.
    /// </summary>
    public class csiNodoStruttura : csiProduct
    {
        const string catGenerale = "A) Generale";
        const string catSpostamenti = "S) Spostamenti";

        /// <summary>
        /// The owning 2D structure, set by init. getRif and the drawing code go through it, so init
        /// must have run before a node is positioned or drawn.
        /// </summary>
        private csiStruttura struttura = null;

        /// <summary>
        /// Builds a node with index 0 and does not call init, so struttura stays null until init
        /// runs.
        /// </summary>
        public csiNodoStruttura(csiComponent component)
            : base(component, 0)
        {
        }
        /// <summary>
        /// Builds a node at the given index and calls init at once, so struttura is ready for
        /// getRif.
        /// </summary>
        public csiNodoStruttura(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public override void init()
        {
            base.init();
            // Takes the 2D structure object at index 1 and casts it to csiStruttura2D. A null
            // result stays null, and an object of another type makes the cast throw.
            struttura = (csiStruttura2D)component.getObject(Struct2D._Struttura2D, 1);
        }
        public override void setDefault()
        {
            base.setDefault();
            // The base defaults come first, then the name is replaced with the next name the
            // component generates for this type.
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName() { return "NodoStruttura"; }
        public override int csiType() { return Struct2D._NodoStruttura; }
        public override int getIcon(int mode)
        {
            return 1072;
        }
        public override int csiParent() { return Struct2D._Struttura2D; }
        public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            // The label is chosen from the constraint text. An exact "Appoggio" wins; otherwise
            // any value containing Y, such as "Carrello blocca Y", gets the roller label. "Libero"
            // and "Carrello blocca X" keep the plain node label.
            string ret = "Nodo " + Nome;
            if (TipoVincolo.Equals("Appoggio")) ret = "Appoggio" + Nome;
            else if (TipoVincolo.Contains("Y")) ret = "Carrello blocca Y " + Nome;
            return ret;
        }
        public override csiRifInfo getRif() { return struttura.getChildRif(); }
        public override csiRifInfo getRif(double x, double y) { return struttura.getChildRif(x, y); }
        /// <summary>
        /// These fields are hidden from the property grid, because a plane node uses only X, Y and
        /// its listed properties.
        /// </summary>
        public override string[] getHideProperties()
        {
            return new string[] { "Z", "rotX", "rotY", "rotZ", "ribalta" };
        }
        /// <summary>
        /// The property editor calls this for a field. For TipoCarico it opens a list of node loads
        /// and returns the chosen load's name. It returns an empty string when nothing is picked,
        /// which unlinks the load. Any other field keeps its current value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("TipoCarico"))
            {
                csiCaricoNodoStruttura c = (csiCaricoNodoStruttura)csiActionCommand.SelectByListEditor(component, this, "Seleziona carico", Struct2D._CaricoNodoStruttura, "", true);
                if (!object.Equals(c, null)) return c.Nome;
                else return "";
            }
            else return value;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ret = base.getCommands();
            // The base may return null. An empty dictionary spares callers such as ExecuteAction a
            // null check.
            if (object.Equals(ret, null)) ret = new Dictionary<string, csiActionCommand>();
            return ret;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            Dictionary<string, csiActionCommand> cmds = getCommands();
            string cmdname = component.getCommandKey(cmds, action);

            return false;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Without a tipologia there is no section to size the block from, so no shape is
            // produced.
            csiTipologia tp = getTipologia();
            if (object.Equals(tp, null)) return null;
            string blockname = "";
            bool bFillArea = false;
            int fillType = 0;// assegnatura valore
            if (blockname.Equals("") || blockname.Equals("(non assegnato)")) return null;
            double scale = 1.0;
            csiShape2D shape = new csiShape2D(this);
            // Only plan view (drawmode 0) changes the scale. Without fill, a circular section
            // scales the block to its diameter in metres; with fill, a positive fillType divides
            // the scale.
            if (mode.drawmode == 0)//pianta
                {
                if(!bFillArea)
                {
                    if (tp.Forma2D.Tipo.StartsWith("Circolare")) scale = tp.Forma2D.getDiametro(uSdM_L.m);
                }
                else
                if (fillType > 0) scale /= fillType;
            }
            // A block name with an extension is a file directly under the blocks path. A name
            // without one is treated as a folder holding name\name.xy.dwg.
            string blockfile = component.getBlocksPath() + blockname;
            if (Path.GetExtension(blockname).Equals(""))
                blockfile = component.getBlocksPath() + blockname + "\\" + blockname + ".xy.dwg";
            // A missing block file yields no shape, so draw shows nothing for this node.
            if (!System.IO.File.Exists(blockfile)) return null;

            shape.setBlock(blockfile, scale, scale, 0, "");
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            // Load arrows are drawn only when a load name is set and a load with that name exists.
            if (!TipoCarico.Equals(""))
            {
                double ld = 0.05;
                double fsize = 0.5;
                csiCaricoNodoStruttura cn = (csiCaricoNodoStruttura)component.getObject(Struct2D._CaricoNodoStruttura, "Nome", TipoCarico);
                if(cn!=null)
                {
                    // Each nonzero component adds one force block at the node origin, at scale
                    // 0.5, labelled with its value in kN. Fx is drawn at 0 degrees and Fy rotated
                    // by -90 degrees.
                    if(cn.Fx!=0)
                    {
                        shape.addAuxiliaryBlock(0, 0, component.getBlocksPath() + "forza.dwg", fsize, fsize, 0,"",cn.Fx.ToString()+" kN");
                    }
                    if (cn.Fy != 0)
                    {
                        shape.addAuxiliaryBlock(0, 0, component.getBlocksPath() + "forza.dwg", fsize, fsize, -90, "",cn.Fy.ToString() + " kN");
                    }
                }
            }

            // Rotation is applied before translation, so the block turns about the node's local
            // origin. It is then moved to the reference point plus X and Y scaled by _xyCm().
            if (getRotZ() != 0) shape.rotate(component.getAlfaTXT(getRotZ()));
            if (rif != null) shape.translate(rif.x + X * _xyCm(), rif.y + Y * _xyCm());
            return shape;
        }
        public override void draw(csiDrawMode mode)
        {
            // The drawing object supplies the reference for getRif.
            csiObject obj = component.getDrawObject(mode.cadView);
            // The layer is created if needed and made current. The previous layer name is kept so
            // it can be restored at the end, and later objects then land on their own layers.
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string curr = mode.cadView.changeLayer(getLayerName(mode));
            //parte del codice implementativa
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(obj);
                csiShape2D shape = getShape2D(mode, rif);
                if (!object.Equals(shape, null)) shape.draw(mode.cadView);
            }
            mode.cadView.changeLayer(curr);
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // Starts interactive placement. It sends command 8 to the CAD view with a new,
            // defaulted node of this type. It returns false when handleCommand gives back a
            // non-null result and true otherwise.
            base.newGraphObject(req);
            csiActionCommand xy = new csiActionCommand();
            xy.cmd = 8;
            xy.target = req.cadview;
            xy.csiObj = component.getObject(csiType(), 0);
            xy.csiObj.createDataRow();
            xy.csiObj.setDefault();
            xy.ot_type = csiType();
            xy.component = component;
            if (!object.Equals(component.handleCommand(xy), null)) return false;
            return true;
        }
        public override bool canLoadExternalData(int mode) { return true; }
        public override string getFilterImportData(int mode)
        {
            // The filter text lists the expected column order for the importer below.
            return "Nodi (Nome;X;Y;TipoVincolo;TipoCarico)|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Replaces all nodes with the rows of a file. Blank lines and lines starting with # are
        /// skipped, and fields split on comma or semicolon. A row needs at least Nome, X and Y;
        /// field 4 is a two-digit constraint code, and fields 5 and 6 are Fx and Fy. It returns
        /// false only when the file does not exist.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename)) return false;

            // Nodes and node loads are both cleared before reading, because each imported node
            // with a load creates a fresh load object. A file with no valid rows leaves the model
            // without nodes.
            component.clearData(Struct2D._NodoStruttura);
            component.clearData(Struct2D._CaricoNodoStruttura);

            FileInfo fi = new FileInfo(filename);
            long f1 = fi.Length;
            StreamReader rd = new StreamReader(filename);
            // The finally block closes the reader even when a row throws during parsing.
            try
            {
            string line = rd.ReadLine();
            int iMax = 0;
            while (!object.Equals(line, null))
            {
                if (line.Equals("") || line[0] == '#')
                {
                    line = rd.ReadLine();
                    continue;
                }
                string[] splt = line.Split(new char[] { ',', ';' });
                string Nome = "";
                double X = 0.0;
                double Y = 0.0;
                string TipoVincolo = "";
                double Fx = 0.0;
                double Fy = 0.0;
                if (splt.Length >= 3)
                {
                    Nome = splt[0];
                    try
                    {
                        // Conversion uses the current culture. If it fails, the row is skipped,
                        // and the next line is read here because continue bypasses the read at the
                        // end of the loop.
                        X = Convert.ToDouble(splt[1]);
                        Y = Convert.ToDouble(splt[2]);
                    }
                    catch { line = rd.ReadLine(); continue; }
                }
                if (splt.Length >= 4) TipoVincolo = splt[3];
                // Loads are read only when both Fx and Fy fields are present. A row with five
                // fields keeps a zero load.
                if (splt.Length >= 6)
                {
                    Fx = splt[4].ToDouble();
                    Fy = splt[5].ToDouble();
                }
                if (splt.Length >= 3)
                {
                    csiNodoStruttura n = (csiNodoStruttura)component.getObject(Struct2D._NodoStruttura, 0);
                    n.createDataRow();
                    n.setDefault();
                    n.Nome = Nome;
                    n.X = X;
                    n.Y = Y;
                    // The codes map to constraint names: 00 to Libero, 11 to Appoggio, 01 to
                    // Carrello blocca Y and 10 to Carrello blocca X. Any other code keeps the
                    // default set by setDefault. For example, the row N3;2.5;0;11;0;-10 gives node
                    // N3 at (2.5, 0) as Appoggio, with a new load of Fy -10.
                    if (TipoVincolo.Equals("00")) n.TipoVincolo = "Libero";
                    else if (TipoVincolo.Equals("11")) n.TipoVincolo = "Appoggio";
                    else if (TipoVincolo.Equals("01")) n.TipoVincolo = "Carrello blocca Y";
                    else if (TipoVincolo.Equals("10")) n.TipoVincolo = "Carrello blocca X";

                    // A load object is created only when at least one component is nonzero. It
                    // gets a generated name and is added before the node, so the node's TipoCarico
                    // always names a load that exists.
                    if (!(Fx == 0 && Fy == 0))
                    {
                        csiCaricoNodoStruttura cn = (csiCaricoNodoStruttura)component.getObject(Struct2D._CaricoNodoStruttura, 0);
                        cn.createDataRow();
                        cn.setDefault();
                        cn.Nome = component.getNextName(Struct2D._CaricoNodoStruttura, "");
                        cn.Fx = Fx;
                        cn.Fy = Fy;
                        component.addNewObject(cn);
                        n.TipoCarico = cn.Nome;
                    }



                    component.addNewObject(n);
                    // The progress label shows how many nodes have been added so far, for example
                    // "3" after the third valid row.
                    component.executeProcessLabel = (iMax + 1).ToString();
                    iMax++;
                }
                line = rd.ReadLine();
            }
            }
            finally
            {
                rd.Close();
            }
            return true;
        }

        /// <summary>
        /// Makes the constraint a closed drop-down, because exclusive standard values keep the grid
        /// from accepting typed text. The list is given only for TipoVincolo; other properties get
        /// null.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(
                ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoVincolo"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(Struct2D._ListofTipiVincolo);
                return null;
            }
        }
        // properties ===========================
        [DisplayName("Vincolo"), Description("Tipo di vincolo"), Category(catGenerale)]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string TipoVincolo
        {
            // The first entry of the constraint list is passed as the default value for
            // getCheckString.
            get { return getCheckString("TipoVincolo", Struct2D._ListofTipiVincolo[0]); }
            set { setVar("TipoVincolo", value); }

        }
        [DisplayName("Carichi"), Description("Tipo di carico nodale"), Category(catGenerale)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TipoCarico
        {
            get { return getVarS("TipoCarico"); }
            set { setVar("TipoCarico", value); }
        }

        /// <summary>
        /// The displacements u, v and fi are read-only here. They are read from the data row, and
        /// nothing in these classes writes them.
        /// </summary>
        [Category(catSpostamenti)]
        [DisplayName("u"), Description("Valore dello spostamento lungo x")]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter)), Decimal(100)]
        public double u { get { return getVarD("u"); } }
        [Category(catSpostamenti)]
        [DisplayName("v"), Description("Valore dello spostamento lungo y")]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter)), Decimal(100)]
        public double v { get { return getVarD("v"); } }
        [Category(catSpostamenti)]
        [DisplayName("fi"), Description("Valore della rotazione nel piano XY")]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter)), Decimal(100)]
        public double fi { get { return getVarD("fi"); } }

        //===========================================
    }
    /// <summary>
    /// A bar between two nodes. It is linked to them by name through Nodo1 and Nodo2, and it
    /// carries a named distributed load and read-only end forces N, M and T.
    /// </summary>
    public class csiAstaStruttura : csiElement
    {
        const string catGenerale = "A) Generale";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catVerifiche = "V) verifiche";

        public static string[] _ListofVincoli = null;

        /// <summary>
        /// The owning structure, set by init. setLocation and getRif go through it, so constructors
        /// that skip init leave these methods without a structure.
        /// </summary>
        private csiStruttura struttura = null;

        public csiAstaStruttura(csiComponent component)
            : base(component, 0)
        {
        }
        /// <summary>
        /// Does not call init. Use the bInit constructor, or call init later, before positioning
        /// the bar.
        /// </summary>
        public csiAstaStruttura(csiComponent component, int index)
            : base(component, index)
        {

        }
        public csiAstaStruttura(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // init runs only when bInit is true, so callers choose whether the structure is
            // resolved at construction.
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            struttura = (csiStruttura2D)component.getObject(Struct2D._Struttura2D, 1);
            // A profile class of 0 is raised to 1, so an unset class reads as 1 after init.
            if (Classe == 0) Classe = 1;
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName() { return "AstaStruttura"; }
        public override int csiType() { return Struct2D._AstaStruttura; }
        public override int getIcon(int mode)
        {
            return 431;
        }
        public override int csiParent() { return Struct2D._Struttura2D; }
        public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }

        public override string getTooltip(csiDrawMode drawmode)
        {
            // Builds a multi-line label with the name, the tipologia name, the length in metres to
            // two decimals, and Qy when the load is nonzero. It also adds the end-1 force that
            // matches the current view mode.
            csiCaricoAstaStruttura q = getTipoCarico();
            string ret = "Asta." + Nome;
            if (getTipologia() != null) ret += "\n"+getTipologia().Nome;
            ret += "\nL=" + getLunghezza().ToString("0.##") + " m";
            if (q != null && q.Qy != 0)
                ret += "\nQy=" + q.Qy.ToString("0.##") + " kN/m";
            if(drawmode.viewmodeName.Equals("Sollecitazioni N"))
            {
                // The magnitude of N1 is shown, and its sign picks the word. Positive gives
                // tirante, negative gives puntone and zero gives scarico; for example, N1 =
                // -12.345 shows "N=12.35 kN puntone".
                ret += "\nN=" + Math.Abs(N1).ToString("0.##") + " kN";
                if (N1 > 0) ret += " tirante";
                else if(N1<0) ret += " puntone";
                else ret += " scarico";
            }
            else
            if(drawmode.viewmodeName.Equals("Sollecitazioni M"))
                ret += "\nM=" + M1.ToString("0.##") + " kNm";
            else if(drawmode.viewmodeName.Equals("Sollecitazioni T"))
                ret += "\nT=" + T1.ToString("0.##") + " kN";

            return ret;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Entries are keyed by their title. The tipologia command is added only when a
            // tipologia is assigned. Three SLU check listings follow on the same data type, told
            // apart by mode 1 to 3.
            Dictionary<string, csiActionCommand> ret = base.getCommands();
            if (object.Equals(ret, null)) ret = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;
            csiTipologia tp = getTipologia();
            if (!object.Equals(tp, null))
            {
                // The tipologia command is built on the tipologia's own component, so the template
                // opens in that component.
                cmd = new csiActionCommand(tp.component, this);
                cmd.cmd = csiActionCommand._csi_ShowTemplate;
                cmd.ot_type = Struct2D._Tipologia;
                cmd.objID = tp.ID;
                cmd.icon = Icons.icon_4_1_g;
                cmd.bDataEditView = true;
                cmd.title = "Parametri tipologia";
                cmd.bMultipleAction = false;
                ret.Add(cmd.title, cmd);
            }

            cmd = new csiActionCommand(component, this);
            cmd.cmd = csiActionCommand._csi_ListData;
            cmd.ot_type = Struct2D._ProgettoElementoStruttura_VerificaSLU;
            cmd.mode = 1;
            cmd.icon = Icons.icon_3_6_g;
            cmd.bDataListView = true;
            cmd.title = "Verifica SLU a trazione/compressione";
            ret.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = csiActionCommand._csi_ListData;
            cmd.ot_type = Struct2D._ProgettoElementoStruttura_VerificaSLU;
            cmd.mode = 2;
            cmd.icon = Icons.icon_3_7_g;
            cmd.bDataListView = true;
            cmd.title = "Verifica SLU instabilità a compressione";
            // Mode 2 lists only rows whose Ned is negative. Mode 3 lists only rows whose q is
            // nonzero.
            cmd.filter = "Ned<0";
            ret.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = csiActionCommand._csi_ListData;
            cmd.ot_type = Struct2D._ProgettoElementoStruttura_VerificaSLU;
            cmd.mode = 3;
            cmd.icon = Icons.icon_3_8_g;
            cmd.bDataListView = true;
            cmd.title = "Verifica SLU locale a presso/tenso flessione e taglio";
            cmd.filter = "q<>0";
            ret.Add(cmd.title, cmd);

            return ret;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// End nodes are found by name on every call, and the result is null when no node has that
        /// name. Renaming a node therefore cuts the bar off from it.
        /// </summary>
        public csiNodoStruttura getNodo1() { return (csiNodoStruttura)component.getObject(Struct2D._NodoStruttura, "Nome", Nodo1); }
        public csiNodoStruttura getNodo2() { return (csiNodoStruttura)component.getObject(Struct2D._NodoStruttura, "Nome", Nodo2); }

        [Category(catGenerale),Description("Classe del profilato")]
        public int Classe
        {
            get { return getVarI("Classe"); }
            set { setVar("Classe", value); }
        }
        [DisplayName("Carichi"), Description("Tipo di carico nodale"), Category(catGenerale)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TipoCarico
        {
            get { return getVarS("TipoCarico"); }
            set { setVar("TipoCarico", value); }
        }

        /// <summary>
        /// Returns 0 when no load is named or no load with that name exists.
        /// </summary>
        public double getQy()
        {
            csiCaricoAstaStruttura q = getTipoCarico();
            if (q != null) return q.Qy;
            return 0;
        }
        public csiCaricoAstaStruttura getTipoCarico()
        {
            // An empty name returns at once, without a lookup.
            if(TipoCarico.Equals("")) return null;
            return (csiCaricoAstaStruttura)component.getObject(Struct2D._CaricoAstaStruttura,"Nome",TipoCarico);
        }
        /// <summary>
        /// Multiplies the length and width of the tipologia's 2D shape in centimetres, giving
        /// square centimetres; for example, 20 × 30 gives 600. A tipologia must be assigned.
        /// </summary>
        public double getAreaCmq()
        {
            double ret = 0;
            ret = getTipologia().Forma2D.getLunghezza(uSdM_L.cm) * getTipologia().Forma2D.getLarghezza(uSdM_L.cm);
            return ret;
        }

        /// <summary>
        /// Stores both endpoints relative to the structure's reference, with the edits wrapped in
        /// syncronize(false) and syncronize(true). Each end is then snapped to the nearest node
        /// within 0.1 in the same units, and that node's name is recorded. An end with no node that
        /// close keeps its previous node name.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            csiRifInfo rif = getRif();
            syncronize(false);
            X = X1 - rif.x;
            Y = Y1 - rif.y;
            setX2(X2 - rif.x);
            setY2(Y2 - rif.y);
            csiObject nodo = struttura.getNearestNodo(new point3D(X, Y), 0.1);
            if (nodo != null) Nodo1 = nodo.getVarS("Nome");
            nodo = struttura.getNearestNodo(new point3D(X2 - rif.x, Y2 - rif.y), 0.1);
            if (nodo != null) Nodo2 = nodo.getVarS("Nome");
            syncronize(true);
            return true;
        }

        // drawing
        
        [Description("Nodo iniziale"), Category("B) Posizione"), Position(-1, -1, 0)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Nodo1
        {
            get { return getVarS("Nodo1"); }
            set { setVar("Nodo1", value); }
        }
        [Description("Nodo finale"), Category("B) Posizione"), Position(-1, -1, 0)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Nodo2
        {
            get { return getVarS("Nodo2"); }
            set { setVar("Nodo2", value); }
        }

        public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
        {
            csiShape2D shape = new csiShape2D();
            shape.setTooltip(getTooltip(drawmode));
            shape.setLink(csiType(), ID);
            shape.color = csiColor.byLayer;
            // In the N view the colour shows the axial sign: red for positive N1, blue for
            // negative and black for zero. Other views use the layer colour.
            if (drawmode.viewmodeName.Equals("Sollecitazioni N"))
            {
                if (N1 > 0) shape.color = csiColor.red;
                else if (N1 < 0) shape.color = csiColor.blue;
                else shape.color = csiColor.black;
            }

            _curLayer = getSubLayer("");
            csiNodoStruttura n1 = getNodo1();
            csiNodoStruttura n2 = getNodo2();
            // When either end node is missing, the shape keeps only its tooltip and link. No line
            // is drawn, and the stored endpoints stay as they were.
            if (n1 != null && n2 != null)
            {
                point3D[] pts = new point3D[2];
                pts[0] = new point3D(n1.X, n1.Y);
                pts[1] = new point3D(n2.X, n2.Y);
                // The stored endpoints are overwritten from the nodes on each draw, so a bar
                // follows nodes that have moved.
                X = n1.X;
                Y = n1.Y;
                setX2(n2.X);
                setY2(n2.Y);
                shape.setPolyline("",  csiColor.byLayer, pts, false, 0, _curLayer);
                if(!TipoCarico.Equals(""))
                {
                    double ddx = 0.05;
                    double ddy = 0.10;
                    double dl = Math.Abs(getX2() - X);
                    double ddh = Math.Abs(getY2() - Y);
                    // cx and cy give the midpoint offset from node 1, signed toward node 2. For
                    // example, with nodes (4,0) and (0,0): dl = 4 and X > X2, so cx = -2 and cy =
                    // 0.
                    double cx = dl/2.0;
                    double cy = ddh/2.0;
                    if (X > getX2()) cx = -dl / 2.0;
                    if (Y > getY2()) cy = -ddh / 2.0;
                    csiCaricoAstaStruttura cn = (csiCaricoAstaStruttura)component.getObject(Struct2D._CaricoAstaStruttura, "Nome", TipoCarico);
                    if(cn!=null)
                    {
                        if(cn.Qy!=0)
                        {
                            // The value is written at (cx, cy + 0.025). A rectangle of length dl
                            // and height 0.10 starts at (0, cy), and four vertical ticks are drawn
                            // at 20, 40, 60 and 80 percent of dl. With dl = 4 the ticks fall at
                            // 0.8, 1.6, 2.4 and 3.2.
                            shape.addText(cx, cy+ddy/4, cn.Qy.ToString("0.##"), ddx, 0, _curLayer);
                            shape.addRect(0, cy, cn.Qy.ToString("0.##")+" kN/m", dl, ddy, 0, _curLayer);
                            for(int i=1;i<5;i++)shape.addLine(dl*i*0.2,cy,dl*i*0.2,cy+ddy,PenStyle.solid,"",_curLayer);
                        }
                    }
                }
            }
            return shape;
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            base.newGraphObject(req);
            // Without a parent, the component's drawing object for this view becomes the parent.
            // Then command 9 is sent with a new, defaulted bar, and it returns true only when
            // handleCommand returns null.
            if (object.Equals(req.objParent, null))
                req.objParent = component.getDrawObject(req.cadview);
            csiActionCommand xy = new csiActionCommand();
            xy.cmd = 9;
            xy.target = req.cadview;
            xy.csiObj = component.getObject(csiType(), 0);
            xy.csiObj.createDataRow();
            xy.csiObj.setDefault();
            xy.ot_type = csiType();
            xy.component = component;
            if (!object.Equals(component.handleCommand(xy), null)) return false;
            return true;
        }
        public override csiRifInfo getRif()
        {
            return struttura.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return struttura.getChildRif(x, y);
        }

        public override string[] getHideProperties()
        {
            // Z, Z2 and the rotation fields are hidden because a bar lies in the XY plane.
            return new string[] { "Z", "Z2", "rotX", "rotY", "rotZ" };
        }
        public override bool canLoadExternalData(int mode) { return true; }
        public override string getFilterImportData(int mode)
        {
            return "Aste (Nome;Nodo1;Nodo2;Tipologia)|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Appends bars without clearing the existing ones. Blank lines, lines starting with #, and
        /// rows with fewer than three fields are skipped. The node names in fields 2 and 3 are
        /// stored as given and are not checked against existing nodes. An optional field 4 sets
        /// Tipologia by name.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename)) return false;

            StreamReader rd = new StreamReader(filename);
            int count = 0;
            string line;
            while (!object.Equals(line = rd.ReadLine(), null))
            {
                if (line.Equals("") || line[0] == '#') continue;
                string[] splt = line.Split(new char[] { ',', ';' });
                if (splt.Length < 3) continue;
                string tipologia = "";
                if (splt.Length >= 4) tipologia = splt[3];

                csiAstaStruttura asta = (csiAstaStruttura)component.getObject(Struct2D._AstaStruttura, 0);
                asta.createDataRow();
                asta.setDefault();
                asta.Nome = splt[0];
                asta.Nodo1 = splt[1];
                asta.Nodo2 = splt[2];
                if (!tipologia.Equals("")) asta.setVar("Tipologia", tipologia);
                component.addNewObject(asta);
                count++;
                // The progress label counts the bars added so far.
                component.executeProcessLabel = count.ToString();
            }
            rd.Close();
            return true;
        }
        /// <summary>
        /// Copies the coordinates of node 1 into X and Y, or of node 2 into X2 and Y2. Any other
        /// argument, or a node name that cannot be found, changes nothing.
        /// </summary>
        public void onUpdateXY(int nodo)
        {
            if (nodo == 1)
            {
                csiNodoStruttura n = getNodo1();
                if (n != null)
                {
                    setVar("X", n.X);
                    setVar("Y", n.Y);
                }
            }
            else if (nodo == 2)
            {
                csiNodoStruttura n = getNodo2();
                if (n != null)
                {
                    setVar("X2", n.X);
                    setVar("Y2", n.Y);
                }
            }
        }
        /// <summary>
        /// The end forces are hidden from the grid but still read by the tooltip and by the N
        /// colouring in getShape2D.
        /// </summary>
        [DisplayName("N1"), Description("Sforzo normale alla prima estremità dell'asta"), Category(catSollecitazioni)]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter)), Decimal(100)]
        [Browsable(false)]
        public double N1 { get { return getVarD("N1"); } }
        [DisplayName("M1"), Description("Momento alla prima estremità dell'asta"), Category(catSollecitazioni)]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter)), Decimal(100)]
        [Browsable(false)]
        public double M1 { get { return getVarD("M1"); } }
        [DisplayName("T1"), Description("Taglio alla prima estremità dell'asta"), Category(catSollecitazioni)]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter)), Decimal(100)]
        [Browsable(false)]
        public double T1 { get { return getVarD("T1"); } }

        [DisplayName("N2"), Description("Sforzo normale alla seconda estremità dell'asta"), Category(catSollecitazioni)]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter)), Decimal(100)]
        [Browsable(false)]
        public double N2 { get { return getVarD("N2"); } }
        [DisplayName("M2"), Description("Momento alla seconda estremità dell'asta"), Category(catSollecitazioni)]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter)), Decimal(100)]
        [Browsable(false)]
        public double M2 { get { return getVarD("M2"); } }
        [DisplayName("T2"), Description("Taglio alla seconda estremità dell'asta"), Category(catSollecitazioni)]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter)), Decimal(100),Browsable(false)]
        public double T2 { get { return getVarD("T2"); } }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            Dictionary<string, csiActionCommand> cmds = getCommands();
            string cmdname = component.getCommandKey(cmds, action);
            return false;
        }

        public override void draw(csiDrawMode mode)
        {
            // A disabled bar draws nothing. The tipologia is cached in _tipologia and the layers
            // are made before the incremental check.
            if (Disabilitato) return;
            _tipologia = getTipologia();
            component.makeLayers(mode.cadView, this);
            // In incremental redraw, an unchanged bar returns early. A changed bar first has its
            // old CAD entities removed by link, so it is not drawn twice.
            if (mode.bOnlyModified && !UpdateDraw) return;
            if (mode.bOnlyModified && UpdateDraw)
                mode.cadView.removeLink(csiType(), ID);
            csiObject obj = component.getDrawObject(mode.cadView);
            // drawmode 0 draws the 2D line with its load, and drawmode 1 draws the 3D solid. Any
            // other mode draws nothing.
            if (mode.drawmode == 0)//pianta
            {
                csiRifInfo rif = getRif(obj);
                csiShape2D shape = getShape2D(mode, rif);
                if (!object.Equals(shape, null)) shape.draw(mode.cadView);
            }
            else if (mode.drawmode == 1)
            {
                csiShape3D shape = getShape3D(mode, getRif(obj));
                if (!object.Equals(shape, null)) shape.drawSolid(mode.cadView);
            }
        }

        public override string find(object sender, string varname, string value)
        {
            // Both Nodo1 and Nodo2 open the node list, and the chosen node's name becomes the
            // value. Cancelling returns an empty string, which unlinks that end.
            if(varname.StartsWith("Nodo"))
            {
                csiNodoStruttura c = (csiNodoStruttura)csiActionCommand.SelectByListEditor(component, this, "Seleziona nodo", Struct2D._NodoStruttura, "", true);
                if (!object.Equals(c, null)) return c.Nome;
                else return "";
            }
            // TipoCarico opens the list of bar loads, not node loads. Other fields keep their
            // value.
            if (varname.StartsWith("TipoCarico"))
            {
                csiCaricoAstaStruttura c = (csiCaricoAstaStruttura)csiActionCommand.SelectByListEditor(component, this, "Seleziona carico", Struct2D._CaricoAstaStruttura, "", true);
                if (!object.Equals(c, null)) return c.Nome;
                else return "";
            }
            else return value;
        }
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            // use combobox
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(
                ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
