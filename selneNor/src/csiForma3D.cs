/*
 * Holds a shape whose type is one of the names in _ListofForme ("Cubo", "Cilindro" or "Sfera"),
 * with dimensions and a point list, all read and written as named variables through the inherited
 * getVar/setVar calls. A semicolon-separated parameter string is parsed by set and rebuilt by get,
 * and ToString gives a readable summary with metre suffixes. The property grid offers only the
 * listed type names, and getHideProperties hides the dimensions that the current type does not
 * use. Points are kept as one flat x;y;z string that saveCoords writes and loadCoords parses.
 */
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;
using System;
using System.Collections.Generic;

namespace selneNor
{
    public class csiForma3D
        : csiObject
    {
        /// <summary>
        /// Passes index 0 to the base and does not call init, unlike the index constructor.
        /// </summary>
        public csiForma3D(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Runs set after base construction, so the parsed values are written through the normal
        /// property setters.
        /// </summary>
        public csiForma3D(csiComponent component, string parameters) : base(component, 0) { set(parameters); }
        public csiForma3D(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// The first entry is the default type in the Tipo getter, and getHideProperties picks its
        /// cases by position in this array, so reordering it changes both.
        /// </summary>
        public static string[] _ListofForme = new string[] { "Cubo", "Cilindro", "Sfera" };

        //#CATEGORIA:Geometria
        [TypeConverter(typeof(objStringConverter))]
        [Description("Tipo di geometria della forma"), Category("C) Geometria")]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofForme[0]); }
            set { setVar("Tipo", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Larghezza"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4)]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Altezza"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4)]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Raggio"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4)]
        public double Raggio
        {
            get { return getVarD("Raggio"); }
            set { setVar("Raggio", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Description("Punti"), Category("C) Geometria"), Decimal(4)]
        public point3D[] Punti
        {
            get
            {
                string punti = getVarS("Punti");
                // The value comes from parsing the stored "Punti" string, so a missing, empty or
                // too-short string yields null.
                return loadCoords();
            }
            set
            {
                saveCoords(value);
            }
        }

        public override string objectName()
        {
            return "Forma3D";
        }
        public override string objectListName()
        {
            return "Forme3D";
        }

        public override int csiType()
        {
            return 265;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// The data row is created before setDefault runs, and the ID is replaced only when a
        /// positive ID is given; otherwise it keeps whatever the object already holds.
        /// </summary>
        public static csiForma3D add(csiComponent component, int ID)
        {
            csiForma3D v = new csiForma3D(component);
            v.createDataRow();
            v.setDefault();
            if (ID > 0) v.ID = ID;

            component.addNewObject(v);
            return v;
        }

        /// <summary>
        /// Lists the properties to hide for the current type; a type outside the list hides
        /// nothing.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> toHide = new List<string>();

            if (Tipo.Equals(_ListofForme[0])) // Cubo
                toHide.AddRange(new string[] { "Raggio", "Punti" });
            else if (Tipo.Equals(_ListofForme[1])) // Cilindro
                toHide.AddRange(new string[] { "Lunghezza", "Larghezza", "Punti" });
            else if (Tipo.Equals(_ListofForme[2])) // Sfera
                toHide.AddRange(new string[] { "Lunghezza", "Larghezza", "Altezza", "Punti" });

            return toHide.ToArray();
        }

        public void set(string parameters)
        {
            // Fields are split on ';', so "Cilindro;0.5;2" gives Tipo "Cilindro", Raggio 0.5 and
            // Altezza 2.
            string[] pars = parameters.Split(';');
            if (pars == null) return;
            if (pars.Length < 2) return;

            // Tipo is stored before the field count for the type is checked, so "Cubo;2;3" changes
            // the type but leaves all dimensions untouched.
            Tipo = pars[0];

            if (Tipo.Equals("Cubo") && pars.Length >= 4)
            {
                Lunghezza = ExtConvert.ToDouble(pars[1]);
                Larghezza = ExtConvert.ToDouble(pars[2]);
                Altezza = ExtConvert.ToDouble(pars[3]);
            }
            else if (Tipo.Equals("Cilindro") && pars.Length >= 3)
            {
                Raggio = ExtConvert.ToDouble(pars[1]);
                Altezza = ExtConvert.ToDouble(pars[2]);
            }
            else if (Tipo.Equals("Sfera") && pars.Length >= 2)
            {
                Raggio = ExtConvert.ToDouble(pars[1]);
            }
        }

        /// <summary>
        /// Produces the same layout that set reads, so get and set round-trip; an unrecognised type
        /// yields the literal "Cubo;1;1;1" rather than the stored values.
        /// </summary>
        public string get()
        {
            if (Tipo.Equals("Cubo"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza) + ";" + ExtConvert.ToString(Larghezza) + ";" + ExtConvert.ToString(Altezza);
            else if (Tipo.Equals("Cilindro"))
                return Tipo + ";" + ExtConvert.ToString(Raggio) + ";" + ExtConvert.ToString(Altezza);
            else if (Tipo.Equals("Sfera"))
                return Tipo + ";" + ExtConvert.ToString(Raggio);
            else return "Cubo;1;1;1";
        }

        public override string ToString()
        {
            if (Tipo.Equals("Cubo"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m x" + ExtConvert.ToString(Altezza) + "m)";
            else if (Tipo.Equals("Cilindro"))
                return Tipo + "(" + ExtConvert.ToString(Raggio) + "m x" + ExtConvert.ToString(Altezza) + "m)";
            else if (Tipo.Equals("Sfera"))
                return Tipo + "(" + ExtConvert.ToString(Raggio) + "m)";
            // An unrecognised type is shown by its name alone, with no dimensions.
            return Tipo;
        }

        public override point3D[] loadCoords()
        {
            string punti = getVarS("Punti");
            if (punti == null) return null;
            if (punti.Equals("")) return null;
            string[] coords = punti.Split(';');
            // At least nine fields, that is three points, are required or null is returned.
            if (coords.Length < 9) return null;
            point3D[] retVal = new point3D[coords.Length / 3];
            // n steps 1, 4, 7, … and reads fields n-1, n and n+1 as x, y and z; with nine fields
            // it fills retVal[0] to retVal[2].
            for (int n = 1, m = 1; n <= coords.Length; n += 3, m++)
                retVal[m - 1] = new point3D(ToDouble(coords[n - 1]), ToDouble(coords[n]), ToDouble(coords[n + 1]));
            return retVal;
        }

        /// <summary>
        /// Returns a single command, keyed by its title, that refers back to this object through
        /// its type code and ID.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand c = new csiActionCommand(component, this);
            c.cmd = 5;
            c.ot_type = csiType();
            c.objID = ID;
            c.drawmode = 1;
            c.title = "Disegna 3D";
            c.icon = 1058;
            commands.Add(c.title, c);

            return commands;
        }

        public override void saveCoords(point3D[] coords)
        {
            // Does nothing when there is no data row or no array, so the stored points stay as
            // they were.
            if (row == null || coords == null) return;

            string retval = "";
            // Points are joined with the same separator as their coordinates, so two points become
            // "x1;y1;z1;x2;y2;z2"; an empty array stores "", which loadCoords reads back as null.
            for (int n = 1; n <= coords.Length; n++)
            {
                if (n > 1) retval += ";";
                retval += coords[n - 1].x.ToString() + ";" + coords[n - 1].y.ToString() + ";" + coords[n - 1].z.ToString();
            }
            setVar("Punti", retval);
        }

        /// <summary>
        /// Dimensions are treated as stored in metres and converted to the requested unit on each
        /// call.
        /// </summary>
        public double getLunghezza(uSdM_L u) { return SdM.Convert(uSdM_L.m, u, Lunghezza); }
        public double getLarghezza(uSdM_L u) { return SdM.Convert(uSdM_L.m, u, Larghezza); }
        public double getAltezza(uSdM_L u) { return SdM.Convert(uSdM_L.m, u, Altezza); }
        public double getRaggio(uSdM_L u) { return SdM.Convert(uSdM_L.m, u, Raggio); }

        /// <summary>
        /// Makes the grid show a closed drop-down of _ListofForme for Tipo, so free text cannot be
        /// typed; any other property gets no standard values.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofForme);

                return null;
            }
        }
    }
}
