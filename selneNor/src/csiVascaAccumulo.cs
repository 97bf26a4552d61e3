/*
 * Stores every tank value as a named variable read through getVarD or getCheckString and written
 * through setVar, and exposes those values as grid properties grouped by Category attributes. add
 * builds a new tank: it creates the data row, applies defaults, sets name and coordinates, then
 * registers the tank with the component. calc recomputes only "Qu" from the outlet shape, size,
 * coefficient and depth. find scans the component's objects of a given type and returns the first
 * one inside a planar radius.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selneNor
{
    // ___________________________________________________________________
    public class csiVascaAccumulo : csiVasca
    {
        /// <summary>
        /// These constants repeat the category texts, but the attributes below use their own
        /// literals, so editing a constant does not move any property in the grid.
        /// </summary>
        public const string catScarico = "H) Scarico";
        public const string catScaricoR = "H.1) Luce rettangolare";
        public const string catScaricoC = "H.2) Luce circolare";
        public const string catCalcolo = "K) Calcolo";


        public csiVascaAccumulo(csiComponent component) :
            base(component)
        {
        }

        public csiVascaAccumulo(csiComponent component, int index)
            : base(component, index)
        {

        }

        /// <summary>
        /// Only this constructor calls init(); the other two leave initialization to the base
        /// constructor or the caller.
        /// </summary>
        public csiVascaAccumulo(csiComponent  component, int index, bool bInit)
            : base(component, index, bInit)
        {
            init();
        }

        //------------------------------------------------------------
        public override void setDefault()
        {
            base.setDefault();
        }

        //-------------------------------------------------------
        public override void init()
        {
            base.init();
        }

        //-------------------------------------------------------
        public override string objectName()
        {
            return "VascaAccumulo";
        }

        //-------------------------------------------------------
        public override string objectListName()
        {
            return "VascaAccumulo";
        }

        //-------------------------------------------------------
        public override int csiType()
        {
            return 575;
        }

        //-------------------------------------------------------
        public override int getIcon(int mode)
        {
            return 292;
        }

        //-------------------------------------------------------
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 with mode 0 or 1 gets the semicolon-separated column list of property
            // names; any other command is returned unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode <= 1)
                    ac.columns = "Nome;Tipologia;Superficie;Volume;LivelloMax";

            }
            return ac;
        }
        //---------------------------------------------------------
        public static csiVascaAccumulo add(csiComponent component, string Nome, double x, double y, double z)
        {
            // This uses the two-argument constructor, so init() is not run here; the row is
            // created before setDefault and before the property setters write values.
            csiVascaAccumulo vascaAccumulo = new csiVascaAccumulo(component, 0);
            vascaAccumulo.createDataRow();
            vascaAccumulo.setDefault();

            // An empty name keeps whatever name setDefault assigned; a null Nome would throw on
            // Equals.
            if (!Nome.Equals("")) vascaAccumulo.Nome = Nome;
            vascaAccumulo.X = x;
            vascaAccumulo.Y = y;
            vascaAccumulo.Z = z;

            component.addNewObject(vascaAccumulo);

            return vascaAccumulo;
        }

        /// <summary>
        /// Any variable other than "Qu" passes through untouched; for "Qu" the value is mu times
        /// outlet area times Math.Sqrt(2 * 9.81 * yLuce).
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qu"))
            {
                double res = value;
                // FormaLuce is compared case-sensitively against the list entries; if neither
                // shape matches, res keeps the incoming value and is only rounded.
                if (FormaLuce.Equals("Rettangolare"))
                { res = mu * BLuce * HLuce * Math.Sqrt(2 * 9.81 * yLuce); }

                else if (FormaLuce.Equals("Circolare"))
                { res = mu * Math.PI * Math.Pow(DLuce, 2) / 4 * Math.Sqrt(2 * 9.81 * yLuce); }

                // Worked case: with mu 0.6, B 0.5, H 0.2 and yLuce 2, the area is 0.1 and the
                // square root is about 6.264, giving 0.3759, which rounds to 0.38; a negative
                // yLuce gives NaN.
                return Math.Round( res,2);
            }
            else
                return value;
        }

        //----------------------------------------------------
        public static csiVascaAccumulo find(csiComponent component, int ot_type, selneNor.core.point3D pt, double prec)
        {
            // A null result yields null; otherwise the loop is 1-based and indexes i-1, and it
            // returns the first match in list order, not the closest one.
            csiObject[] obj = component.getObjects(ot_type);
            if (!object.Equals(obj, null))
            {
                for (int i = 1; i <= obj.Length; i++)
                {
                    // The cast throws if ot_type selects objects that are not csiVascaAccumulo.
                    csiVascaAccumulo oTmp = (csiVascaAccumulo)obj[i - 1];
                    // Distance is measured in X and Y only, and Z is ignored; a tank at (3,4) seen
                    // from (0,0) is 5 away, so it matches with prec 5.1 but not with prec 5
                    // because the test is strict.
                    double d = Math.Sqrt(Math.Pow(oTmp.X - pt.x, 2) + Math.Pow(oTmp.Y - pt.y, 2));
                    if (d < prec)
                        return oTmp;
                }
            }
            return null;

        }

        // ------- G) Geometria

        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.ft)]
        [Description("Livello della vasca")]
        [Category("G) Geometria")]
        public double Livello { get { return getVarD("Livello"); } set { setVar("Livello", value); } }
        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.ft)]
        [DisplayName("Livello minimo")]
        [Description("Livello minimo della vasca")]
        [Category("G) Geometria")]
        public double LivelloMin { get { return getVarD("LivelloMin"); } set { setVar("LivelloMin", value); } }
        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.ft)]
        [DisplayName("Livello massimo")]
        [Description("Livello massimo della vasca")]
        [Category("G) Geometria")]
        public double LivelloMax { get { return getVarD("LivelloMax"); } set { setVar("LivelloMax", value); } }

        /// <summary>
        /// There is no setter, so the grid shows Qe as read-only.
        /// </summary>
        [SdM(selneNor.core.uSdM.litri_sec, selneNor.core.uSdM.litri_sec)]
        [Description("Portata entrante")]
        [Category("K) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qe { get { return getVarD("Qe"); } }
        /// <summary>
        /// This stores the value that calc produces when it is called with the name "Qu".
        /// </summary>
        [SdM(selneNor.core.uSdM.litri_sec, selneNor.core.uSdM.litri_sec)]
        [Description("Portata massima in uscita")]
        [Category("K) Calcolo")]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double Qu { get { return getVarD("Qu"); } set { setVar("Qu", value); ; } }
        /// <summary>
        /// Like Qe, Vu has only a getter and is read-only in the grid.
        /// </summary>
        [SdM(selneNor.core.uSdM.litri_sec, selneNor.core.uSdM.litri_sec)]
        [Description("Volume utile")]
        [Category("K) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vu { get { return getVarD("Vu"); } }

        //  ------- H) Scarico
        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.ft)]
        [DisplayName("Posizione")]
        [Description("Posizione della luce di scarico")]
        [Category("H) Scarico")]
        public double xLuce { get { return getVarD("xLuce"); } set { setVar("xLuce", value); } }
        /// <summary>
        /// This is the head under the square root in calc, so it must not be negative.
        /// </summary>
        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.ft)]
        [DisplayName("Affondamento")]
        [Description("Affondamento della luce di scarico")]
        [Category("H) Scarico")]
        public double yLuce { get { return getVarD("yLuce"); } set { setVar("yLuce", value); } }
        /// <summary>
        /// The property has no SdM attribute; calc uses it as a plain multiplier on the outlet
        /// area.
        /// </summary>
        [DisplayName("Coeff.mu")]
        [Description("Coeff.mu della luce di scarico")]
        [Category("H) Scarico")]
        public double mu { get { return getVarD("mu"); } set { setVar("mu", value); } }
        /// <summary>
        /// When the stored value is missing, getCheckString is given the first list entry,
        /// "Rettangolare", as its fallback.
        /// </summary>
        [DisplayName("Forma")]
        [Description("Forma della luce")]
        [Category("H) Scarico")]
        [TypeConverter(typeof(objStringConverter))]
        public string FormaLuce { get { return getCheckString("FormaLuce", _ListofFormaLuce[0]); } set { setVar("FormaLuce", value); } }

        /// <summary>
        /// The order of the entries matters, because index 0 is the default shape for FormaLuce.
        /// </summary>
        public static String[] _ListofFormaLuce = {
            "Rettangolare",
            "Circolare"
        };
        /// <summary>
        /// The converter returns true for both flags, which gives a dropdown restricted to the list
        /// entries.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(
                    ITypeDescriptorContext context)
            {
                return true; //true means show a combobox
            }

            public override bool GetStandardValuesExclusive(
                   ITypeDescriptorContext context)
            {
                return true; //true will limit to list. false will show the list, but allow free-form entry
            }

            public override System.ComponentModel.TypeConverter.
                   StandardValuesCollection GetStandardValues(
                   ITypeDescriptorContext context)
            {
                // Standard values are supplied only for the FormaLuce property; for any other
                // property null is returned.
                if (context.PropertyDescriptor.Name.Equals("FormaLuce"))
                {
                    return new StandardValuesCollection(_ListofFormaLuce);
                }
                else
                    return null;
            }
        }
        //---------------------------------------------------
        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.ft)]
        [DisplayName("B")]
        [Description("Larghezza della luce rettangolare")]
        [Category("H.1) Luce rettangolare")]
        public double BLuce {get { return getVarD("BLuce"); }    set { setVar("BLuce", value); }}
        /// <summary>
        /// BLuce and HLuce are read only when the shape is rectangular, and the area is B times H.
        /// </summary>
        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.ft)]
        [DisplayName("H")]
        [Description("Altezza della luce rettangolare")]
        [Category("H.1) Luce rettangolare")]
        public double HLuce{get { return getVarD("HLuce"); }    set { setVar("HLuce", value); }}
        /// <summary>
        /// DLuce is read only when the shape is circular; the area is PI*D²/4, so D 0.2 gives about
        /// 0.0314.
        /// </summary>
        [SdM(selneNor.core.uSdM.m, selneNor.core.uSdM.ft)]
        [DisplayName("D")]
        [Description("Diametro della luce circolare")]
        [Category("H.2) Luce circolare")]
        public double DLuce { get { return getVarD("DLuce"); } set { setVar("DLuce", value); } }
    }
}
