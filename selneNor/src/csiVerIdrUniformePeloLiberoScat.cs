/*
 * Checks uniform free-surface flow in a box culvert, built on the rectangular check so that base
 * B, height H and roughness K are inherited. It adds an optional bottom channel, described by a
 * type picked from a fixed list, a diameter Df, a bottom slope If and its own roughness Kf.
 * createSez turns the chosen type into a position number and passes it, together with the
 * inherited and added geometry, to sezScat. Resetting roughness resets both K, through the base
 * class, and Kf.
 */
using selviRen;using selneNor.Properties;using EDSDB;using selneNor.Components;
using selneNor.Geom;using selneNor.SOL3;using selneNor.Parameters;using selneNor.LabelInfo;
using System;using System.Collections.Generic;using System.ComponentModel;
using System.Diagnostics;using System.Drawing;using System.Drawing.Drawing2D;
using System.IO;using System.Linq;using System.Runtime.InteropServices;
using System.Data;using System.Globalization;using selneNor;using selneNor.core;using System.Text;using selneNor.Gis;
namespace selneNor
{
    public class csiVerIdrUniformePeloLiberoScat : csiVerIdrUniformePeloLiberoRett
    {
        #region vars
        #endregion

        #region costruttori

        public csiVerIdrUniformePeloLiberoScat(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoScat(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
            // Overrides the starting flow depth left by the rectangular defaults.
            h = 0.5;
        }
        #endregion

        #region Object

        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoScat";
        }

        public override int csiType()
        {
            return (int)DefType.dfIdrUniformPelLibScat;
        }

        public override int getIcon(int mode)
        {
            return 1294;
        }
        #endregion

        #region class attributes

        /// <summary>
        /// Turns TipoFondello into a drop-down list in the property grid. Because the values are
        /// exclusive, the user can only pick one of the three entries and cannot type free text.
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
            
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by property name. Any other property using this converter
                // gets null, that is, no standard values.
                if (context.PropertyDescriptor.Name.Equals("TipoFondello"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoFondello);
                else
                    return null;
            }
        }

        /// <summary>
        /// The order of this list matters: createSez derives the number passed to sezScat from an
        /// entry's position, so inserting or reordering entries changes the section that gets
        /// built.
        /// </summary>
        static string[] _ListofTipoFondello = new string[]{"senza fondello", "fondello laterale", "fondello centrale"};
        [DisplayName("Fondello")]
        [Category("B) Sezione")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoFondello
        {
            // The first entry, "senza fondello", is passed to getCheckString as the default value.
            get { return getCheckString("TipoFondello", _ListofTipoFondello[0]); }
            set { setVar("TipoFondello", value); }
        }

  
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Diametro fondello")]
        [Description("Diametro del fondello")]
        [Category("B) Sezione")]
        public double Df
        {
            get { return getVarD("Df"); }
            set
            {
                // The value is stored before onChangeGeometria runs, so any reaction to the change
                // already sees the new diameter.
                setVar("Df", value);
                onChangeGeometria();
            }
        }
        
        [DisplayName("Pendenza fondo")]
        [Description("Pendenza fondo dello scatolare [m/m]")]
        [Category("B) Sezione")]
        public double If
        {
            get { return getVarD("If"); }
            set
            {
                setVar("If", value);
                onChangeGeometria();
            }
        }

        [DisplayName("Scabrezza fondello")]
        [Description("Coefficiente di scabrezza del fondello")]
        [Category("B) Sezione")]
        public double Kf
        {
            get { return getVarD("Kf"); }
            set
            {
                // Uses the same acceptance test as K. A rejected value shows the message and
                // leaves Kf unchanged.
                string s = DefNet.checkScabrezza(Formula, value);
                if (!s.Equals(""))
                    csiActionCommand.ShowMessage(component, this, s);
                else
                    setVar("Kf", value);
            }
        }
        #endregion

        #region Methods

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }
        
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiCommands.cmdEditNameDate)
            {
                // Adds the Fondello column to the rectangular columns. Df, If and Kf are not
                // offered in the table and are edited only through the property grid.
                if (ac.mode == 0 || ac.mode == 1)
                    ac.columns = "Nome;Base;Altezza;Fondello;K;Pendenza;Qmax";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Base;Altezza;Fondello;K;Pendenza;Qmax;Q,h";
            }
            return ac;
        }
        public override void createSez()
        {
            // The number sent to the section is the position that ExtStrings.indexOf reports,
            // minus one. It therefore follows the order of _ListofTipoFondello rather than the
            // text stored.
            int f = ExtStrings.indexOf(TipoFondello, _ListofTipoFondello) - 1;
            // The arguments go in the order width, height, bottom slope, channel diameter, formula
            // type, wall roughness, channel roughness. Both roughness values are passed as stored,
            // without rechecking them.
            sez = new sezScat("Sez", f, B, H, If, Df, DefNet.getTipoFormula(Formula), K, Kf);
        }
        public override void onChangeTipologia()
        {
            base.onChangeTipologia();
        }
        public override void onChangeScabrezza()
        {
            // The base call resets K first, and then Kf gets the same default for the current
            // Formula.
            base.onChangeScabrezza();
            setVar("Kf", DefNet.getDefaultScabrezza(Formula));
        }
        public override bool recalc(string name)
        {
            return base.recalc(name);
        }
        #endregion

    }
}
