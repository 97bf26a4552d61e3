/*
 * Models a reinforcing bar whose shape is kept as text. Len0 holds the main run and
 * Ancoraggio1/Ancoraggio2 the two anchorage profiles, each as semicolon-separated length;angle
 * pairs, and Lanc caps how much of each anchorage is used. The get/set helpers turn these strings
 * into rpoint2D arrays and back, and ExecuteAction changes the diameter, the offsets Xo/Yo or the
 * first segment length. draw works by draw mode: a 2D block, one extruded solid per segment (the
 * segment index passes through curPoint), or, in distinta mode, makeCoordsFerro builds the
 * polyline from the linked parent's origin and drawFerro draws and labels it. The static lists and
 * settings, _orgDistinta included, are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using selneNor.core;
using selneNor.Utility;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace selneNor
{
    public class csiFerroCA : csiElement
    {
        /// <summary>
        /// Index of the segment's first point for getShape3D, which reads coords[curPoint] and
        /// coords[curPoint + 1]. draw sets it before each call, so it must stay below coords.Length
        /// - 1.
        /// </summary>
        public int curPoint = 0;

        /// <summary>
        /// Passes index 0 to the base constructor; add uses this one.
        /// </summary>
        public csiFerroCA(csiComponent component) : base(component, 0) { }
        public csiFerroCA(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// Replaces the position list for all instances; objStringConverter and the Posizione
        /// getter read it.
        /// </summary>
        public static void setPosizioni(string[] _list)
        {
            _ListofPosizioni = _list;
        }

        /// <summary>
        /// Tipo's getter reads _ListofTipo[0], so the list given here must have at least one entry.
        /// </summary>
        public static void setTipoFerri(string[] _list)
        {
            _ListofTipo = _list;
        }

        public static string[] _ListofTipo = { "diritto orizzontale" };

        public static string[] _ListofPosizioni = null;

        /// <summary>
        /// setDefault writes _DefaultLink into Link after copying from an existing bar, so it
        /// replaces the copied Link. _RadixName is the prefix passed to getNextName there.
        /// </summary>
        public static string _DefaultLink = "";
        public static string _RadixName = "Pos";
        /// <summary>
        /// Text height for drawText and for the quantity label in drawFerro.
        /// </summary>
        public static double _hCar = 7.5;
        /// <summary>
        /// Anchorage factor used in ExecuteAction as Lanc = _dAnc * Diametro / 10, so diameter 16
        /// gives 15 * 16 / 10 = 24.
        /// </summary>
        public static double _dAnc = 15.0;
        /// <summary>
        /// Every drawFerro call writes this, and draw in distinta mode passes it back to drawFerro.
        /// As a result, draw labels the bar only after some earlier call has left a non-null origin
        /// here.
        /// </summary>
        public static selneNor.core.point3D _orgDistinta = null;

        /// <summary>
        /// Creates the data row, applies defaults, then overwrites them with the arguments. An
        /// empty Nome gets the next free name for radixName instead of the _RadixName name chosen
        /// by setDefault. The shape string is stored in Len0 as given.
        /// </summary>
        public static csiFerroCA add(csiComponent component, string link, string Nome, string Posizione, string Tipo, int Qta,
            int diametro, string sagoma, string radixName)
        {
            csiFerroCA e = new csiFerroCA(component);
            e.createDataRow();
            e.setDefault();

            e.Link = link;
            if (Nome.Equals("")) e.Nome = component.getNextName(e.csiType(), radixName); else e.Nome = Nome;
            e.Posizione = Posizione;
            e.Tipo = Tipo;
            e.Qta = Qta;
            e.Diametro = diametro;
            e.Len0 = sagoma;
            
            component.addNewObject(e);
            return e;
        }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Starts from an existing object of the same type through copyFrom, so a new bar takes its
        /// Tipo, Posizione, Diametro and Qta. A zero quantity then becomes 1 and a zero diameter
        /// 16. The name is left as copied if getNextName returns an empty string.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));
            if (Qta == 0) Qta = 1;
            if (Diametro == 0) Diametro = 16;

            string nome = component.getNextName(csiType(), _RadixName);
            if (!nome.Equals("")) Nome = nome;
            Link = _DefaultLink;
        }

        public override string objectName()
        {
            return "FerroCA";
        }
        public override string objectListName()
        {
            return "Ferri";
        }
        public override int csiType()
        {
            return 119;
        }

        public override int getIcon(int mode)
        {
            return 1042;
        }

        /// <summary>
        /// Adds eight commands numbered after the base commands. Titles are dictionary keys, and
        /// ExecuteAction matches them by substring, so a renamed title must also be changed there.
        /// Only the two diameter commands are flagged for the data edit and list views.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (cmds == null) cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);

            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.icon = 1073;
            cmd.ot_type = csiType();
            cmd.objID = ID;

            cmd.title = "Aumenta diametro";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.icon = 1072;
            cmd.ot_type = csiType();
            cmd.objID = ID;

            cmd.title = "Diminuisci diametro";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 169;
            cmd.ot_type = csiType();
            cmd.objID = ID;

            cmd.title = "Sposta su";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 170;
            cmd.ot_type = csiType();
            cmd.objID = ID;

            cmd.title = "Sposta giù";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 138;
            cmd.ot_type = csiType();
            cmd.objID = ID;

            cmd.title = "Sposta a destra";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 137;
            cmd.ot_type = csiType();
            cmd.objID = ID;

            cmd.title = "Sposta a sinistra";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 1092;
            cmd.ot_type = csiType();
            cmd.objID = ID;

            cmd.title = "Aumenta lunghezza";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 1093;
            cmd.ot_type = csiType();
            cmd.objID = ID;

            cmd.title = "Diminuisci lunghezza";
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        #region level: location

        /// <summary>
        /// Stores points relative to the reference from getRif, so a point at (120, 40) with
        /// reference (100, 0) is saved as (20, 40). Y, and Z when given, must be at least as long
        /// as X; a null Z gives z = 0.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiRifInfo rif = getRif();

            coords = new point3D[X.Length];

            if (Object.Equals(Z, null))
            {
                for (int i = 1; i <= X.Length; i++) coords[i-1] = new point3D(X[i-1] - rif.x, Y[i-1] - rif.y, 0.0);                
            }
            else
            {
                for (int i = 1; i <= X.Length; i++) coords[i-1] = new point3D(X[i-1] - rif.x, Y[i-1] - rif.y, Z[i-1] - rif.z);
            }
            saveCoords(coords);

            return true;
        }

        /// <summary>
        /// Same conversion for two points; Z1 and Z2 are not read and z is always 0.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            csiRifInfo rif = getRif();

            coords = new point3D[2];
            coords[0] = new point3D(X1 - rif.x, Y1 - rif.y, 0.0);
            coords[1] = new point3D(X2 - rif.x, Y2 - rif.y, 0.0);

            saveCoords(coords);

            return true;
        }

        public virtual double getRotZ()
        {
            return 0.0;
        }

        /// <summary>
        /// The source must be a csiFerroCA or the cast throws. Only these five properties are
        /// copied here; the shape strings, Lanc and the offsets are not.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiFerroCA csiFer = (csiFerroCA)csiObj;
            Tipo = csiFer.Tipo;
            Link = csiFer.Link;
            Posizione = csiFer.Posizione;
            Diametro = csiFer.Diametro;
            Qta = csiFer.Qta;
        }

        #endregion

        /// <summary>
        /// Drops everything up to the first dot of the name, so "3.Pos7" with Qta 2 and Diametro 16
        /// gives "Ferro Pos7(2f16)". The length from getLunghezza follows on a second line.
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            string nme = Nome;
            int idx = nme.IndexOf('.');
            if (idx >= 0) nme = nme.Substring(idx + 1);
            string msg = "Ferro " + nme + "(" + Qta + "f" + Diametro + ")";
            msg += "\r\nL=" + getLunghezza().ToString("0.##") + " cm";
            return msg;
        }

        #region level: 2D-3D disegni

        /// <summary>
        /// Returns null when there is no tipologia. Otherwise it draws a copy of coords moved so
        /// the first point sits at the origin, sized by the tipologia's 2D diameter in cm. When a
        /// reference is given, the shape is then shifted by rif plus X and Y.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
        {
            csiTipologia tip = getTipologia();
            if (Object.Equals(tip, null)) return null;

            // forma dei ferri col trattino
            string name = "ferroCA.dwg";

            csiShape2D obj = new csiShape2D();
            obj.setTooltip(getTooltip(drawmode));
            obj.setLink(csiType(), ID);
            obj.color = csiColor.black;
            point3D[] newCoords = new point3D[coords.Length];
            for (int i = 1; i <= newCoords.Length; i++) newCoords[i - 1] = new point3D(coords[i-1].x, coords[i-1].y, coords[i-1].z);
            // Runs backwards because newCoords[0] is shifted too: handled last, it still holds its
            // original value while every other point is moved. For (10, 5), (30, 5) the result is
            // (0, 0), (20, 0).
            foreach (var _newCoords in newCoords.Reverse())
            {
                _newCoords.x -= newCoords[0].x;
                _newCoords.y -= newCoords[0].y;
            }
            if (name.Equals("(non assegnato)"))
                obj.setPolyline("SOLIDO", csiColor.black, newCoords, false, tip.Forma2D.getDiametro(uSdM_L.cm), "");
            else
                obj.setPolyBlock(component.getBlocksPath() + name, newCoords, tip.Forma2D.getDiametro(uSdM_L.cm), false);

            if (!Object.Equals(rif, null)) obj.translate(rif.x + X, rif.y + Y);
            

            return obj;
        }

        /// <summary>
        /// Builds one straight solid for the segment from coords[curPoint] to coords[curPoint + 1].
        /// The extrusion length is the segment length and the solid is turned by the segment's
        /// angle. The length is set on the object from clone(), not on getTipologia's result.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif)
        {
            double coefInternalAngleFiller = 0;
            double angleFiller = 3;

            csiTipologia tip = getTipologia();
            if (Object.Equals(tip, null)) return null;

            // tipo 3D dei ferri corti
            csiTipologia tip3d = (csiTipologia)getTipologia().clone();

            // Segment angle in degrees from Atan2, e.g. 90 for a step of (0, 10); a step of (30,
            // 40) has length 50. With coefInternalAngleFiller at 0, angleD is 0, so rotateX turns
            // by 90.
            double angle = Math.Atan2(coords[curPoint + 1].y - coords[curPoint].y, coords[curPoint + 1].x - coords[curPoint].x) * 180 / Math.PI;
            double angleD = Math.Atan(coefInternalAngleFiller / 100) * 180 / Math.PI ;
            double len = Math.Sqrt(Math.Pow(coords[curPoint+1].y - coords[curPoint].y, 2) + Math.Pow(coords[curPoint+1].x - coords[curPoint].x, 2));

            tip3d.Lunghezza_estrusione = len;

            csiShape3D obj = tip3d.getShape3D(drawmode, null);
            obj.setTooltip(getTooltip(drawmode));
            obj.setLink(csiType(), ID);
            obj.rotateX(90.0 + angleD);
            obj.rotateZ(90.0 + angle);

            return obj;
        }

        #endregion
        #region level: calcoli

        /// <summary>
        /// Diametro is in mm, so dividing by 10 gives cm and the area is in cm²: Qta 2 and Diametro
        /// 16 give 2 * π * 1.6² / 4 ≈ 4.02.
        /// </summary>
        public double getArea()
        {
            return (Qta * Math.PI * Math.Pow(Diametro / 10.0, 2.0) / 4.0);
        }
        
        /// <summary>
        /// Counts pairs. Empty entries are kept, so "" gives 0, and a trailing odd value is dropped
        /// by integer division, so "100;0;50" gives 1.
        /// </summary>
        public int getNumLen()
        {
            string[] values = Len0.Split(';');
            if(Object.Equals(values, null) || values.Length == 0) return 0;
            
            return values.Length/2;
        }
        public rpoint2D[] getLen0()
        {
            string[] values = Len0.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (Object.Equals(values, null) || values.Length == 0) return new rpoint2D[] { new rpoint2D(0, 0) };
            if (values.Length == 1) return new rpoint2D[] { new rpoint2D(Convert.ToDouble(values[0]), 0) };
            
            rpoint2D[] coords = new rpoint2D[values.Length / 2];
            for (int i = 1; i <= coords.Length; i++)
            {
                coords[i - 1] = new rpoint2D(0, 0);
                coords[i - 1].ro = Convert.ToDouble(values[2 * i - 2]);
                coords[i - 1].teta = Convert.ToDouble(values[2 * i - 1]);
            }

            return coords;
        }
        /// <summary>
        /// Inverse of getLen0, except that both values are rounded to whole numbers and a null list
        /// writes an empty string.
        /// </summary>
        public void setLen0(rpoint2D[] _list)
        {
            string values = "";
            if (!Object.Equals(_list, null))
            {
                for (int i = 1; i <=  _list.Length; i++)
                {
                    values += _list[i-1].ro.ToString("0") + ";" + _list[i-1].teta.ToString("0");
                    if (i < _list.Length) values += ";";
                }
            }
            Len0 = values;
        }

        /// <summary>
        /// Same pair counting as getNumLen, applied to Ancoraggio1.
        /// </summary>
        public int getNumAncoraggio1()
        {
            string[] values = Ancoraggio1.Split(';');
            if (Object.Equals(values, null) || values.Length == 0) return 0;

            return values.Length / 2;
        }

        /// <summary>
        /// Unlike getLen0, empty entries are kept and empty text has no special case. "" splits
        /// into one empty entry and so gives an empty array, and a trailing semicolon adds one
        /// entry that the pair count drops.
        /// </summary>
        public rpoint2D[] getAncoraggio1()
        {
            string[] values = Ancoraggio1.Split(';');
            if (Object.Equals(values, null) || values.Length == 0) return new rpoint2D[] { new rpoint2D(0, 0) };

            rpoint2D[] coords = new rpoint2D[values.Length / 2];
            for (int i = 1; i <= coords.Length; i++)
            {
                coords[i - 1] = new rpoint2D(0, 0);
                coords[i - 1].ro = Convert.ToDouble(values[2 * i - 2]);
                coords[i - 1].teta = Convert.ToDouble(values[2 * i - 1]);
            }

            return coords;
        }

        /// <summary>
        /// Same pair counting, applied to Ancoraggio2.
        /// </summary>
        public int getNumAncoraggio2()
        {
            string[] values = Ancoraggio2.Split(';');
            if (Object.Equals(values, null) || values.Length == 0) return 0;

            return values.Length / 2;
        }

        /// <summary>
        /// Same parsing as getAncoraggio1, applied to Ancoraggio2.
        /// </summary>
        public rpoint2D[] getAncoraggio2()
        {
            string[] values = Ancoraggio2.Split(';');
            if (Object.Equals(values, null) || values.Length == 0) return new rpoint2D[] { new rpoint2D(0, 0) };

            rpoint2D[] coords = new rpoint2D[values.Length / 2];
            for (int i = 1; i <= coords.Length; i++)
            {
                coords[i - 1] = new rpoint2D(0, 0);
                coords[i - 1].ro = Convert.ToDouble(values[2 * i - 2]);
                coords[i - 1].teta = Convert.ToDouble(values[2 * i - 1]);
            }

            return coords;
        }

        /// <summary>
        /// Adds a segment to a vertex string. If the last pair already has angle teta its length
        /// grows by ro; otherwise a new pair is appended. "100;0;50;90" with (20, 90) gives
        /// "100;0;70;90", and with (20, 0) gives "100;0;50;90;20;0". Empty text returns just
        /// "ro;teta". Angles are compared exactly and output values are rounded to whole numbers.
        /// </summary>
        public string updateVertici(string ListaVertici, double ro, double teta)
        {
            rpoint2D[] coords = null;

            string values = ListaVertici;
            string[] vs = values.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (Object.Equals(vs, null) || vs.Length == 0) return ro.ToString("0") + ";" + teta.ToString("0");

            rpoint2D[] newcoords = new rpoint2D[vs.Length / 2];
            for (int i = 1; i <= newcoords.Length; i++)
            {
                newcoords[i - 1] = new rpoint2D(0, 0);
                newcoords[i - 1].ro = Convert.ToDouble(vs[2 * i - 2]);
                newcoords[i - 1].teta = Convert.ToDouble(vs[2 * i - 1]);
                if (i == newcoords.Length)
                {
                    if (newcoords[i - 1].teta == teta)
                    {
                        newcoords[i - 1].ro += ro;
                        coords = new rpoint2D[newcoords.Length];
                        for (int j = 1; j <= newcoords.Length; j++) coords[j - 1] = newcoords[j - 1];
                    }
                    else
                    {
                        coords = new rpoint2D[newcoords.Length + 1];
                        for (int j = 1; j <= newcoords.Length; j++) coords[j - 1] = newcoords[j - 1];
                        coords[newcoords.Length] = new rpoint2D(ro, teta);
                    }
                }
            }

            // coords stays null when the input has no full pair, for example a single number, and
            // the input string is then returned unchanged.
            if (!Object.Equals(coords, null))
            {
                values = "";
                for (int i = 1; i <= coords.Length; i++)
                {
                    values += coords[i - 1].ro.ToString("0") + ";" + coords[i - 1].teta.ToString("0");
                    if (i < coords.Length) values += ";";
                }
            }

            return values;
        }
        /// <summary>
        /// Applies the change to the first segment that stays positive afterwards. With
        /// "100;0;50;90", -10 gives "90;0;50;90"; with "5;0;50;90" the first segment is skipped and
        /// the result is "5;0;40;90". If no segment qualifies no length changes, but the string is
        /// still rewritten with rounded values.
        /// </summary>
        public void updateLen0(double value)
        {
            rpoint2D[] coords = getLen0();
            if (!Object.Equals(coords, null))
            {
                for (int i = 1; i <= coords.Length; i++)
                {
                    if (coords[i - 1].ro + value > 0)
                    {
                        coords[i - 1].ro += value;

                        // modifica solo se in prima posizione
                        break;
                    }
                }
            }

            setLen0(coords);
        }
        #endregion

        #region parametri dell'oggetto (funzione di get e set della proprieta')
        /// <summary>
        /// Closed drop-down for the property grid: Tipo and Posizione get their static lists, and
        /// every other property gets null.
        /// </summary>
        public class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
                if (context.PropertyDescriptor.Name.Equals("Posizione")) return new StandardValuesCollection(_ListofPosizioni);
                return null;
            }
        }

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "diritto orizzontale;diritto verticale;molla;sagomato;staffa")]
        public string Tipo
        {
            // Reads through getCheckString with the list's first entry, which is why _ListofTipo
            // must not be empty.
            get
            {
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }
        [Description("Elemento proprietario")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string Link
        {
            get
            {
                return getVarS("Link");
            }
            set
            {
                setVar("Link", value);
            }
        }
        [Description("Posizione")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            get
            {
                // Falls back to the raw stored text while the position list is null or empty.
                if (!Object.Equals(_ListofPosizioni, null) && _ListofPosizioni.Length > 0)
                    return getCheckString("Posizione", _ListofPosizioni[0]);
                return getVarS("Posizione");
            }
            set
            {
                setVar("Posizione", value);
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Scostamento lungo x")]
        [Category("B) Posizione")]
        public double Xo
        {
            get
            {
                return getVarD("Xo");
            }
            set
            {
                setVar("Xo", value);
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Scostamento lungo y")]
        [Category("B) Posizione")]
        public double Yo
        {
            get
            {
                return getVarD("Yo");
            }
            set
            {
                setVar("Yo", value);
            }
        }
        /// <summary>
        /// Stored as a whole number marked as mm, which getArea turns into cm by dividing by 10.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro")]
        [Category("A) Generale")]
        public int Diametro
        {
            get
            {
                return getVarI("Diametro");
            }
            set
            {
                setVar("Diametro", value);
            }
        }
        /// <summary>
        /// getLen0, setLen0, updateLen0 and makeCoordsFerro all read this alternating length and
        /// angle text. makeCoordsFerro applies each angle in degrees through cos and sin, so it is
        /// measured from the x axis.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Ferro utile")]
        [Description("Sagoma del tratto principale nel formato:\r\n" +
                     "LISTA di di[cm];ai[gradi]")]
        [Category("A) Generale")]
        public string Len0
        {
            get
            {
                return getVarS("Len0");
            }
            set
            {
                setVar("Len0", value);
            }
        }
        /// <summary>
        /// Total length taken from each anchorage profile in makeCoordsFerro; a value of 0 or less
        /// leaves both anchorages out. ExecuteAction resets it whenever it steps the diameter.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Lunghezza di ancoraggio")]
        [Description("Lunghezza dei tratti di ancoraggio")]
        [Category("A) Generale")]
        public double Lanc
        {
            get
            {
                return getVarD("Lanc");
            }
            set
            {
                setVar("Lanc", value);
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Profilo del cassero per definire l'ancoraggio al 1° estremo")]
        [Category("A) Generale")]
        public string Ancoraggio1
        {
            get
            {
                return getVarS("Ancoraggio1");
            }
            set
            {
                setVar("Ancoraggio1", value);
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Profilo del cassero per definire l'ancoraggio al 1° estremo")]
        [Category("A) Generale")]
        public string Ancoraggio2
        {
            get
            {
                return getVarS("Ancoraggio2");
            }
            set
            {
                setVar("Ancoraggio2", value);
            }
        }
        /// <summary>
        /// Multiplies the area in getArea and appears before "f" in the tooltip and the schedule
        /// label.
        /// </summary>
        [Description("Quantità: numero o passo")]
        [Category("A) Generale")]
        public int Qta
        {
            get 
            {
                return getVarI("Qta");
            } 
            set
            {
                setVar("Qta", value);
            }
        }

        /// <summary>
        /// Read-only: each read computes getArea, stores it through setVarD and returns what
        /// setVarD gives back.
        /// </summary>
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [Description("Area dei ferri")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Area
        {
            get
            {
                return setVarD("Area", getArea());
            }
        }
        #endregion

        #region eventi (funzioni eseguite alla selezione di comandi o alla modifica di dati)
        /// <summary>
        /// Base actions come first. The rest are resolved by rebuilding getCommands, turning the
        /// action number back into a title and matching that title by substring.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;

            // comando da menu'
            string key = component.getCommandKey(getCommands(), action);

            // Steps by 2 only while Diametro is 32 or less, so the largest value reached is 34;
            // Lanc follows, e.g. 16 becomes 18 with Lanc 27. The object named by Link is notified
            // and the view redrawn even when the limit blocks the step.
            if (key.Contains("Aumenta diametro"))
            {
                // aumento diametro
                if (Diametro <= 32)
                {
                    Diametro = Diametro + 2;
                    Lanc = _dAnc * Diametro / 10;
                }
                csiObjectLink.sendUpdateCmd(this, component, Link);

                if (sender.GetType().Name.Equals("edsCADView"))
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }

            // Steps down only from 10 or more, so the smallest value reached is 8.
            if (key.Contains("Diminuisci diametro"))
            {
                // diminirsco diam
                if (Diametro >= 10)
                {
                    Diametro = Diametro - 2;
                    Lanc = _dAnc * Diametro / 10;
                }
                csiObjectLink.sendUpdateCmd(this, component, Link);
                if (sender.GetType().Name.Equals("edsCADView"))
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }

            // These checks match short fragments such as "su" and "destra", so any title
            // containing them that gets this far is handled as a move; the diameter commands are
            // already handled above. Moves change the offset by 10 cm and, unlike the diameter
            // commands, send no update to the linked object.
            if (key.Contains("su"))
            {
                // sposta su
                Yo += 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }

            if (key.Contains("giù"))
            {
                // sposta giu
                Yo -= 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }

            if (key.Contains("destra"))
            {
                // sposta destra
                Xo += 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }

            if (key.Contains("sinistra"))
            {
                // sposta sinistra
                Xo -= 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }

            // Lengthens the first segment of Len0 through updateLen0.
            if (key.Contains("Aumenta lunghezza"))
            {
                // aumenta lunghezza
                updateLen0(10.0);
                if (sender.GetType().Name.Equals("edsCADView"))
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }

            if (key.Contains("Diminuisci lunghezza"))
            {
                // diminuisci lunghezza
                updateLen0(-10.0);
                if (sender.GetType().Name.Equals("edsCADView"))
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }


            // Link is read as two dot-separated integers, so "12.7" passes 12 and 7 to EditObject.
            // Any other form is ignored, but the action still counts as handled.
            switch (action)
            {
                case 1: // tasto sinistro
                    string[] tmp = Link.Split('.');
                    if (tmp.Length == 2)
                    {
                        csiActionCommand elm = new csiActionCommand(component, this);
                        elm.EditObject(Convert.ToInt16(tmp[0]), Convert.ToInt16(tmp[1]), "", false);
                    }
                    return true;
            }
            
            return false;
        }

        #endregion

        #region disegno (funzioni per la gestione della rappresentazione grafica di 2D 3D e distinta)

        /// <summary>
        /// Rotates the view only for a non-zero angle and resets rotation to 0 afterwards, so later
        /// text is not turned.
        /// </summary>
        public void drawText(csiDrawMode mode, double x, double y, string text, double angle)
        {
            if (angle != 0) mode.cadView.setRotation(angle);
            mode.cadView.addText(x, y, text, _hCar);
            if (angle != 0) mode.cadView.setRotation(0);
        }
        /// <summary>
        /// Builds the bar's polyline starting from pto. Anchorage 1 is laid out outward from pto,
        /// then the list is reversed so the bar runs from the anchorage tip back to pto. The Len0
        /// segments continue from pto, and anchorage 2 continues from the end of the last one. The
        /// points go to saveCoords, and drawFerro is called right after it in draw and
        /// drawDistinta.
        /// </summary>
        public void makeCoordsFerro(point3D pto)
        {
            rpoint2D[] coorden = getLen0();
            rpoint2D[] coordan1 = getAncoraggio1();
            rpoint2D[] coordan2 = getAncoraggio2();
            List<point3D> newCoords = new List<point3D>();
            newCoords.Add(new point3D(pto.x, pto.y, 0));
            if (Lanc > 0)
            {
                // Uses anchorage segments in order until Lanc is spent, each clipped to what
                // remains: Lanc 24 with "15;90;30;0" gives 15 at 90° and then 9 at 0°. Zero-length
                // pieces add no point.
                double lenanc = Lanc;
                for (int i = 1; i <= coordan1.Length; i++)
                {
                    double pted = lenanc;
                    if (coordan1[i - 1].ro < pted) pted = coordan1[i - 1].ro;
                    if(pted > 0) 
                        newCoords.Add(new point3D(newCoords[newCoords.Count - 1].x + pted * Math.Cos(coordan1[i-1].teta * Math.PI / 180), newCoords[newCoords.Count - 1].y + pted * Math.Sin(coordan1[i-1].teta * Math.PI / 180), 0));

                    lenanc -= pted;
                    if (lenanc <= 0) break;
                }
            }
            newCoords.Reverse();
            for (int i = 1; i <= coorden.Length; i++)
                newCoords.Add(new point3D(newCoords[newCoords.Count-1].x + coorden[i-1].ro * Math.Cos(coorden[i-1].teta * Math.PI / 180), newCoords[newCoords.Count-1].y + coorden[i-1].ro * Math.Sin(coorden[i-1].teta * Math.PI / 180), 0));
            if (Lanc > 0)
            {
                double lenanc = Lanc;
                for (int i = 1; i <= coordan2.Length; i++)
                {
                    double pted = lenanc;
                    if (coordan2[i - 1].ro < pted) pted = coordan2[i - 1].ro;
                    if(pted > 0) 
                        newCoords.Add(new point3D(newCoords[newCoords.Count - 1].x + pted * Math.Cos(coordan2[i-1].teta * Math.PI / 180), newCoords[newCoords.Count - 1].y + pted * Math.Sin(coordan2[i-1].teta * Math.PI / 180), 0));

                    lenanc -= pted;
                    if (lenanc <= 0) break;
                }
            }

            saveCoords(newCoords.ToArray());
        }
        /// <summary>
        /// Draws coords as one open polyline, offset by orgDistinta when it is given, and stores
        /// orgDistinta in the static _orgDistinta. Length labels and the quantity label are only
        /// added when orgDistinta is not null.
        /// </summary>
        public void drawFerro(csiDrawMode mode, point3D orgDistinta)
        {
            _orgDistinta = orgDistinta;
            double x = 0;
            double y = 0;
            if (!Object.Equals(orgDistinta, null))
            {
                x = orgDistinta.x;
                y = orgDistinta.y;
            }
            mode.cadView.polylineStart(csiColor.black, "VUOTO", coords.Length);
            foreach(point3D pto in coords) mode.cadView.polylineAdd(x + pto.x, y + pto.y);
            mode.cadView.polylineEnd(false);

            if (!Object.Equals(orgDistinta, null)) // se serve disegnare anche etichetta in distinta
            {
                int index = 0;
                double mlen = 0;
                // Labels every segment longer than 3 with its rounded length and remembers the
                // longest one for the quantity label. index stays 0, and that label is skipped,
                // when no segment has a positive length.
                for (int i = 1; i < coords.Length; i++)
                {
                    double len = geometry.getDist(coords[i-1], coords[i], true);
                    if (len > mlen)
                    {
                        index = i;
                        mlen = len;
                    }
                    double angle = geometry.calcAngle(coords[i-1].x, coords[i-1].y, coords[i].x, coords[i].y) * 180 / Math.PI;
                    string str = len.ToString("#");
                    int nlen = str.Length;
                    // nlen / 2 is integer division, so a one-digit label is not shifted back,
                    // while a two- or three-digit one is shifted by one text height along the
                    // segment direction.
                    double xt = (coords[i].x + coords[i-1].x) / 2 - nlen / 2 * _hCar * Math.Cos(angle * Math.PI / 180);
                    double yt = (coords[i].y + coords[i-1].y) / 2;
                    angle = Math.Abs(angle);
                    if (len > 3) drawText(mode, x + xt, y + yt, str, angle);
                }
                if (index > 0)
                {
                    double anglepass = geometry.calcAngle(coords[index-1].x, coords[index-1].y, coords[index].x, coords[index].y);
                    double angle = anglepass * 180 / Math.PI;
                    double xt = (coords[index].x + coords[index-1].x) / 2;
                    double yt = (coords[index].y + coords[index-1].y) / 2;
                    
                    string oldname = mode.cadView.setTextStyle("Symbol");
                    mode.cadView.setRotation(angle);
                    // The label, e.g. "2f16(250)" for Qta 2, Diametro 16 and length 250, sits 20
                    // units along the segment from its midpoint, rotated with it. The previous
                    // text style and a zero rotation are restored afterwards.
                    mode.cadView.addText(x + xt + 20 * Math.Cos(anglepass), y + yt + 20 * Math.Sin(anglepass), Qta.ToString() + "f" + Diametro.ToString() + "(" + getLunghezza().ToString("0") + ")", _hCar);
                    mode.cadView.setRotation(0);
                    mode.cadView.setTextStyle(oldname);
                }
            }
        }

        #region overridden things

        /// <summary>
        /// Nothing is drawn when Disabilitato is set. Coordinates are loaded on first use. The
        /// previous layer is restored at the end and on the early return in distinta mode.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (Disabilitato) return;

            csiObject parent = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldLayerName = mode.cadView.changeLayer(objectName());
            if (Object.Equals(coords, null)) coords = loadCoords();

            if (mode.drawmode.Equals(csiDrawMode.solido2D))
            {
                csiShape2D shape2d = getShape2D(mode, getRif(parent));
                if (!Object.Equals(shape2d, null)) shape2d.draw(mode.cadView);
            }

            if (mode.drawmode.Equals(csiDrawMode.solido3D))
            {
                // ciclo x disegnare sulle parti dritte
                for (int i = 1; i < coords.Length; i++)
                {
                    // curPoint must be set before getShape3D, which reads the segment it names; a
                    // bar with n points gives n - 1 solids.
                    curPoint = i - 1;
                    csiShape3D shape3d = getShape3D(mode, getRif(parent));
                    if (!Object.Equals(shape3d, null)) shape3d.drawSolid(mode.cadView);
                }
            }

            if (mode.drawmode.Equals(csiDrawMode.distinta))
            {
                IEdsCADView vw = mode.cadView;
                // The parent comes from Link; its global origin, moved by Xo and Yo, is where the
                // bar starts.
                csiObject csiParent = csiObjectLink.getCsiObject(component, Link);
                vw.setTooltip(getTooltip(mode));
                vw.setLink(csiType(), ID);

                // nuovo sistema feb2022
                point3D origin = csiParent.getGlobalCoords(mode, this, new point3D(0, 0, 0));
                if (Object.Equals(origin, null)) { mode.cadView.changeLayer(oldLayerName); return; }

                origin.x += Xo;
                origin.y += Yo;
                // fine nuovo sistema feb2022

                // nuova gestione ferro corto e lungo da jun2018
                if (Tipo.Equals("diritto orizzontale"))
                {
                    // Both straight types take the same path, and any other Tipo draws nothing in
                    // this mode. drawFerro gets the static origin left by an earlier call, so
                    // labels appear only once one has been set.
                    makeCoordsFerro(origin);
                    drawFerro(mode, _orgDistinta);
                }
                else if (Tipo.Equals("diritto verticale"))
                {
                    makeCoordsFerro(origin);
                    drawFerro(mode, _orgDistinta);
                }
            }

            mode.cadView.changeLayer(oldLayerName);
        }
        
        /// <summary>
        /// Same as the distinta branch of draw, but the given orgDistinta is used both for the
        /// parent's global coordinates and for drawFerro, which also stores it for later draw
        /// calls.
        /// </summary>
        public void drawDistinta(csiDrawMode mode, point3D orgDistinta)
        {
            if (Disabilitato) return;

            csiObject parent = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldLayerName = mode.cadView.changeLayer(objectName());
            if (Object.Equals(coords, null)) coords = loadCoords();

            IEdsCADView vw = mode.cadView;
            csiObject csiParent = csiObjectLink.getCsiObject(component, Link);
            vw.setTooltip(getTooltip(mode));
            vw.setLink(csiType(), ID);

            // nuovo sistema feb2022
            point3D origin = csiParent.getGlobalCoords(mode, this, orgDistinta);
            if (Object.Equals(origin, null)) return;

            origin.x += Xo;
            origin.y += Yo;
            // fine nuovo sistema feb2022

            // nuova gestione ferro corto e lungo da jun2018
            if (Tipo.Equals("diritto orizzontale"))
            {
                makeCoordsFerro(origin);
                drawFerro(mode, orgDistinta);
            }
            else if (Tipo.Equals("diritto verticale"))
            {
                makeCoordsFerro(origin);
                drawFerro(mode, orgDistinta);
            }

            mode.cadView.changeLayer(oldLayerName);
        }
        
        #endregion

        #endregion
    }
}
