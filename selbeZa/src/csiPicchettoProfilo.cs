/*
 * Defines a survey stake: a point at a given chainage along a named profile, with its ground
 * elevation. Each instance reads and writes its values as named fields of its data row. The
 * profile name can only be picked from the names of type 5026 records. That list is kept in a
 * static array, refreshed on every init() and read by the nested converter when the property grid
 * opens the dropdown.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Picchetto di un profilo (type 467): punto del profilo 5026 a una progressiva, con la sua quota
    /// </summary>
    public class csiPicchettoProfilo : csiObject
    {
        #region Variabili statiche

        /// <summary>
        /// Shared by all stakes and overwritten by every init(), so its contents are the profile
        /// names current at the most recent initialisation; it stays null until some instance has
        /// been initialised.
        /// </summary>
        public static string[] _ListofProfili = null;

        #endregion

        #region Costruttori

        /// <summary>
        /// Unlike the other two constructors this one never calls init(), so the profile list is
        /// not refreshed by it.
        /// </summary>
        public csiPicchettoProfilo(csiComponent component)
            : base(component, 0)
        { }
        public csiPicchettoProfilo(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiPicchettoProfilo(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        #region Funzioni di base

        public override void init()
        {
            base.init();
            // The current array is passed in along with the type 5026 and the "Nome" column, and
            // the returned array replaces the static list.
            _ListofProfili = component.fillStringList(_ListofProfili, 5026, "Nome", false);
        }

        public override string objectName()
        {
            return "PicchettoProfilo";
        }

        public override string objectListName()
        {
            return "PicchettiProfilo";
        }

        public override int csiType()
        {
            return 467;
        }

        public override int csiParent()
        {
            return 5026;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Profilo", "Nome" };
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            // Produces two lines: the stake name, then chainage and elevation, each formatted by
            // ExtConvert.ToString.
            return "Picchetto " + getName() + "\nProgressiva=" + ExtConvert.ToString(Progressiva) + " Quota=" + ExtConvert.ToString(Quota);
        }

        #endregion

        #region Proprietà

        [Category("A) Generale"), Description("Profilo")]
        [TypeConverter(typeof(objStringConverter))]
        public string Profilo
        {
            get { return getVarS("Profilo"); }
            set { setVar("Profilo", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category("B) Posizione"), Description("Progressiva del picchetto lungo il profilo")]
        public double Progressiva
        {
            get { return getVarD("Progressiva"); }
            set { setVar("Progressiva", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category("B) Posizione"), Description("Quota del terreno al picchetto")]
        public double Quota
        {
            get { return getVarD("Quota"); }
            set { setVar("Quota", value); }
        }

        #endregion

        #region objStringConverter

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

            /// <summary>
            /// Only the Profilo property gets a list; any other property using this converter gets
            /// null, so no dropdown is offered for it.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Profilo"))
                    return new StandardValuesCollection(_ListofProfili);
                return null;
            }
        }

        #endregion
    }
}
