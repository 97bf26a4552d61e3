/*
 * Defines a hole object that inherits its storage and lifecycle from csiObject. Fixed overrides
 * supply its name, list name, type code and icon. Its position and size properties read and write
 * named variables through getVarS, getVarD and setVar, and their attributes set how a property
 * grid labels, groups, converts or hides them.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiHoleObject : csiObject
    {
        /// <summary>
        /// Unlike the indexed overload, this constructor does not call init().
        /// </summary>
        public csiHoleObject(csiComponent component) : base(component)
        {
        }

        public csiHoleObject(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "Foro";
        }

        public override string objectListName()
        {
            return "Fori";
        }

        public override int csiType()
        {
            return 161;
        }

        public override int getIcon(int mode)
        {
            // Ignores mode and returns the same icon for every mode.
            return 460;
        }

        public string getTooltip()
        {
            // Uses current-culture ToString, so B=20, H=10 and Y=5 give "20x10/5", and fractional
            // values use the culture's decimal separator.
            return B.ToString() + "x" +
                  H.ToString() + "/" +
                  Y.ToString();
        }

        #region Proprieta
        /// <summary>
        /// Browsable(false) keeps Link out of the property grid, while code can still read and
        /// write it.
        /// </summary>
        [Description("Elemento proprietario")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string Link
        {
            get
            {
                return getVarS("Link");
            }

            set { setVar("Link", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Posizione del foro")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            get
            {
                return getVarD("X");
            }

            set { setVar("X", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Posizione del foro")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y
        {
            get
            {
                return getVarD("Y");
            }

            set
            {
                setVar("Y", value);
                // Only the Y setter raises UpdateDraw; changing X, B or H stores the value without
                // setting that flag.
                UpdateDraw = true;
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Base del foro rettangolare")]
        [Category("C) Geometria")]
        public double B
        {
            get
            {
                return getVarD("B");
            }

            set { setVar("B", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Altezza del foro rettangolare")]
        [Category("C) Geometria")]
        public double H
        {
            get
            {
                return getVarD("H");
            }

            set { setVar("H", value); }
        }

        
        #endregion
    }    
}
