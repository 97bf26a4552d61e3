/*
 * Holds road design values for a chosen road type and setting, and the minimum clothoid parameter.
 * The property setters call each other in a chain. Setting Tipo resets Ambito to the first setting
 * allowed for that type. Setting Ambito loads Vmin, Vmax and Imax from Strade and sets Vp to their
 * mean. Setting Vp or Raggio recomputes Amin from Raggio, Vp and the qmax and fT values Strade
 * returns for the current type and setting. The nested converter limits both string properties to
 * drop-down lists taken from Strade.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace selbeZa
{
    public class csiCalcParametriStradali : csiCalcObject
    {
        private const string catStrada = "B) Strada";
        private const string catClotoide = "C) Clotoide";

        public csiCalcParametriStradali(csiComponent component) : base(component) { }
        /// <summary>
        /// Only this constructor runs init, which goes through onChangeTipo and so resets Ambito
        /// and fills every derived value.
        /// </summary>
        public csiCalcParametriStradali(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            onChangeTipo();
        }
        public override int getIcon(int mode) { return 1082; }
        public override String objectName() { return "CalcParametriStradali"; }
        public override int csiType() { return 3295; }

        /// <summary>
        /// Esegue il ricalcolo degli elementi dell'oggetto a seguito di una modifica proveniente dall'esterno
        /// </summary>
        /// <param name="name">Reference dell'attributo modificato</param>
        public override Boolean recalc(String name)
        {
            return true;
        }

 
        /// <summary>
        /// Static, so one list is shared by all instances. onChangeTipo overwrites it, and the
        /// converter reads it only when the edited object is not of this class.
        /// </summary>
        public static String[] _ListofAmbito = Strade._ListofAmbitoStradaA;

        /// <summary>
        /// Compares Tipo with the five entries of Strade._ListofTipoStrada. If none match, the
        /// shared list keeps its previous value. Ambito is assigned in every case, and its setter
        /// starts the chain that refreshes speeds, slope and Amin, so changing the type always
        /// discards the earlier setting.
        /// </summary>
        private void onChangeTipo()
        {
            if (Tipo.Equals(Strade._ListofTipoStrada[0]))
                _ListofAmbito = Strade._ListofAmbitoStradaA;
            else if (Tipo.Equals(Strade._ListofTipoStrada[1]))
                _ListofAmbito = Strade._ListofAmbitoStradaB;
            else if (Tipo.Equals(Strade._ListofTipoStrada[2]))
                _ListofAmbito = Strade._ListofAmbitoStradaC;
            else if (Tipo.Equals(Strade._ListofTipoStrada[3]))
                _ListofAmbito = Strade._ListofAmbitoStradaD;
            else if (Tipo.Equals(Strade._ListofTipoStrada[4]))
                _ListofAmbito = Strade._ListofAmbitoStradaE;

            Ambito = Strade.getListofAmbito(Tipo)[0];
        }

        private void onChangeAmbito()
        {
            setVar("Vmin", Strade.getVmin(Tipo, Ambito));
            setVar("Vmax", Strade.getVmax(Tipo, Ambito));
            setVar("Imax", Strade.getImax(Tipo, Ambito));
            // For example, Vmin 40 and Vmax 60 km/h give Vp 50. Assigning through the property
            // rather than setVar makes onChangeVelocità recompute Amin.
            Vp = (Vmin + Vmax) / 2;
        }

        private void onChangeRaggio()
        {
            // Reads the stored Vp, so after a change of type or setting Amin is based on the mean
            // speed until Vp is edited.
            setVar("Amin", Strade.getAminClotodide(Raggio, Vp, Strade.getqmax(Tipo, Ambito), Strade.getfT(Tipo, Ambito, Vp)));
        }


        private void onChangeVelocità()
        {
            setVar("Amin", Strade.getAminClotodide(Raggio, Vp, Strade.getqmax(Tipo, Ambito), Strade.getfT(Tipo, Ambito, Vp)));
        }

        [DisplayName("Ambito territoriale"), Description("Ambito territoriale"), Category(catStrada)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(-1, 1, -1)]
        public String Ambito { get { return getCheckString("Ambito", Strade.getListofAmbito(Tipo)[0]); } set { setVar("Ambito", value); onChangeAmbito(); } }

        [DisplayName("Tipo di strada"), Description("Tipo di strada di progetto"), Category(catStrada)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(-1, 2, -1)]
        public String Tipo { get { return getCheckString("Tipo", Strade._ListofTipoStrada[0]); } set { setVar("Tipo", value); onChangeTipo(); } }

        /// <summary>
        /// Read-only. Only onChangeAmbito writes Vmin, Vmax and Imax, through setVar.
        /// </summary>
        [SdM(uSdM.km_h, uSdM.km_h)]
        [DisplayName("Velocità minima"), Description("Velocità minima di progetto"), Category(catStrada)]
        public double Vmin { get { return getVarD("Vmin"); } }

        [SdM(uSdM.km_h, uSdM.km_h)]
        [DisplayName("Velocità massima"), Description("Velocità massima di progetto"), Category(catStrada)]
        public double Vmax { get { return getVarD("Vmax"); } }

        [DisplayName("Pendenza massima"), Description("Pendenza massima ammissibile da normativa in %"), Category(catStrada)]
        public double Imax { get { return getVarD("Imax"); } }

        [SdM(uSdM.km_h, uSdM.km_h)]
        [DisplayName("Velocità di progetto"), Description("Velocità massima di progetto"), Category(catStrada)]
        public double Vp { get { return getVarD("Vp"); } set { setVar("Vp", value); onChangeVelocità(); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Raggio della clotoide"), Description("Raggio della clotoide"), Category(catClotoide)]
        public double Raggio { get { return getVarD("Raggio"); } set { setVar("Raggio", value); onChangeRaggio(); } }

        [DisplayName("Parametro minimo A"), Description("Valore minimo del parametro A della clotoide"), Category(catClotoide)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Amin { get { return getVarD("Amin"); } }

        //------------------------------------------------------------------------------------------
        // CLASSI PRIVATE
        //------------------------------------------------------------------------------------------
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            /// <summary>
            /// Returning true here means the grid accepts only the listed values, not free text.
            /// </summary>
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Tipo offers every road type. Ambito offers the settings of the edited object's
                // own Tipo, or the shared static list when context.Instance is not of this class.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(Strade._ListofTipoStrada);
                else if (context.PropertyDescriptor.Name.Equals("Ambito"))
                {
                    csiCalcParametriStradali obj = context.Instance as csiCalcParametriStradali;
                    return new TypeConverter.StandardValuesCollection(obj != null ? Strade.getListofAmbito(obj.Tipo) : _ListofAmbito);
                }

                // Any other property name gets no list.
                return null;
            }
        }
    }
}
