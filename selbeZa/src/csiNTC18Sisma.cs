/*
 * Holds the project's seismic input as a single object (isSingle returns true): soil category,
 * topography and peak ground acceleration ag for the SLV and SLD limit states, each kept as a
 * named variable through the csiObject accessors. When a property editor reports a change to one
 * of these values, ExecuteAction calls update. update copies the values into the static
 * NTC18.Sisma state and runs its calculation first for SLV and then for SLD, after which the view
 * is refreshed. The nested converter turns Suolo and Topografia into closed drop-down lists.
 */
using System;
using System.ComponentModel;
using selbeZa;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    public class csiNTC18Sisma : csiObject
    {
        public const String catGenerale = "A) Generale";
        public const String catSLV = "B) SLV";
        public const String catRib = "B.1) Ribaltamento";
        public const String catStab = "B.2) Stabilità";
        public const String catSLD = "C) SLD";

        public static string[] _ListofCombinazioni;
        /// <summary>
        /// This overload skips init; the index overload always runs it, and the three-argument one
        /// runs it only when bInit is true.
        /// </summary>
        public csiNTC18Sisma(csiComponent component) : base(component, 0) { }
        public csiNTC18Sisma(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiNTC18Sisma(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override String objectName()
        {
            return "NTC18Sisma";
        }
        public override int csiType()
        {
            return csiTipoObject.NTCSISMA;
        }
        public override int getIcon(int mode)
        {
            return 1146;
        }
        public override bool isSingle()
        {
            return true;
        }
        public virtual void update()
        {
            // NTC18.Sisma is static state shared by every caller. The SLV pass sets soil,
            // topography and ag before calc. The SLD pass only swaps ag and reuses the same soil
            // and topography, so once update returns, the shared ag holds ag_SLD.
            NTC18.Sisma.topografia = Topografia;
            NTC18.Sisma.suolo = Suolo;
            NTC18.Sisma.ag = ag_SLV;
            NTC18.Sisma.calc();

            NTC18.Sisma.ag = ag_SLD;
            NTC18.Sisma.calc();
        }

        /// <summary>
        /// Exposes only the two accelerations, under the list name Sisma.
        /// </summary>
        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList p = new csiParameter.ParametersList("Sisma");
            p.set("ag_SLV", ag_SLV);
            p.set("ag_SLD", ag_SLD);
            return p;
        }

        [Description("Categoria suolo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String Suolo
        {
            get
            {
                // The first entry of NTC18.Sisma._ListofCatSuolo is passed as the default value.
                return getCheckString("Suolo", NTC18.Sisma._ListofCatSuolo[0]);
            }
            set
            {
                setVar("Suolo", value);
            }
        }
        [Description("Topografia")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String Topografia
        {
            get
            {
                return getCheckString("Topografia", NTC18.Sisma._ListofTopografia[0]);
            }
            set
            {
                setVar("Topografia", value);
            }
        }

        [DisplayName("ag")]
        [Description("accelerazione orizzontale massima")]
        [Category(catSLV)]
        [Position(-1, 1, -1)]
        public double ag_SLV { get { return getVarD("ag_SLV"); } set { setVar("ag_SLV", value); } }

        /// <summary>
        /// Read-only: divides ag by 9.81 to express it in units of g, stores the ratio through
        /// setVarD and returns it; for example, ag 2.4525 gives 0.25.
        /// </summary>
        [DisplayName("ag(g)")]
        [Description("accelerazione orizzontale massima")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category(catSLV)]
        [DecimalAttribute(4)]
        [Position(-1, 2, -1)]
        public double ag_g_SLV { get { return setVarD("ag_g_SLV", ag_SLV / 9.81); } }

        [DisplayName("ag")]
        [Description("accelerazione orizzontale massima")]
        [Category(catSLD)]
        [Position(-1, 1, -1)]
        public double ag_SLD { get { return getVarD("ag_SLD"); } set { setVar("ag_SLD", value); } }

        [DisplayName("ag(g)")]
        [Description("accelerazione orizzontale massima")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category(catSLD)]
        [DecimalAttribute(4)]
        [Position(-1, 2, -1)]
        public double ag_g_SLD { get { return setVarD("ag_g_SLD", ag_SLD / 9.81); } }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            switch (action)
            {
                // A recalculation runs when the changed property name in param3 starts with ag or
                // Fo, or equals Suolo or Topografia. The sender is cast to IEdsView for the
                // refresh. Other names and other actions fall through, and the method returns
                // false in every case.
                case csiAction.CSI_ACTION_RECALC: //proprietà modificata
                    if (param3.StartsWith("ag_g") || param3.StartsWith("ag") || param3.StartsWith("Fo") || param3.Equals("Suolo") || param3.Equals("Topografia"))
                    {
                        update();
                        ((IEdsView)sender).RefreshView();
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// Standard values are both supported and exclusive, so a property grid offers a drop-down
        /// that accepts only the listed strings. The list is chosen by property name, Suolo or
        /// Topografia; any other property gets null.
        /// </summary>
        public class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Suolo")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(NTC18.Sisma._ListofCatSuolo);
                else if (context.PropertyDescriptor.Name.Equals("Topografia")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(NTC18.Sisma._ListofTopografia);
                else return null;
            }
        }
    }
}
