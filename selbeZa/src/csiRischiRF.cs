/*
 * Holds one risk record whose values live in named variables of the base object, read with getVarS
 * and getVarD and written with setVar. Only the static add method fills the eight components and
 * stores their sum as R. The numeric properties have no setters, so a property grid shows them
 * read-only and R keeps the sum written at creation. canNew returns false, so records come only
 * from add, which registers each one through addNewObject.
 */
#define USE_PROPERTY

using System.ComponentModel;
using System;

namespace selbeZa
{
    public class csiRischiRF : csiObject
    {
        public csiRischiRF(csiComponent component) : base(component) { }
        public csiRischiRF(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this constructor calls init, and only when bInit is true; the other two leave that
        /// step to the caller.
        /// </summary>
        public csiRischiRF(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Base defaults are applied first, and then the values of the object that the
            // component returns for this type number are copied over them.
            copyFrom(component.getObject(csiType()));
        }

        public override string objectName()
        {
            return "RischiRF";
        }

        public override int csiType()
        {
            return 589;
        }

        public override int getIcon(int mode)
        {
            return 1064;
        }

        public override bool canNew()
        {
            return false;
        }

        /// <summary>
        /// The data row is created before setDefault and setVar, and the passed values are written
        /// after the defaults so that they overwrite them. addNewObject runs last, so the component
        /// receives the object with every value already set.
        /// </summary>
        public static csiRischiRF add(csiComponent component, string Rischio, string Descrizione, double Ra, double Rb, double Rc, double Rm, double Ru, double Rv, double Rw, double Rz)
        {
            csiRischiRF obj = new csiRischiRF(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Rischio = Rischio;
            obj.Descrizione = Descrizione;
            obj.setVar("Ra", Ra);
            obj.setVar("Rb", Rb);
            obj.setVar("Rc", Rc);
            obj.setVar("Rm", Rm);
            obj.setVar("Ru", Ru);
            obj.setVar("Rv", Rv);
            obj.setVar("Rw", Rw);
            obj.setVar("Rz", Rz);
            // R is summed from the arguments rather than read back, so Ra=0.1, Rb=0.2 and zero for
            // the rest store R=0.3.
            obj.setVar("R", Ra + Rb + Rc + Rm + Ru + Rv + Rw + Rz);
            component.addNewObject(obj);
            return obj;
        }

        #region PROPERTY

        [Category("A) Generale")]
        [DisplayName("Rischio")]
        [Description("Tipologia di rischio: R1,R2,R3,R4")]
        public string Rischio { get { return getVarS("Rischio"); } set { setVar("Rischio", value); } }

        [Category("A) Generale")]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

        /// <summary>
        /// Ra to Rz are set only through add, because each has a getter alone.
        /// </summary>
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(100)]
        public double Ra { get { return getVarD("Ra"); } }

        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(100)]
        public double Rb { get { return getVarD("Rb"); } }

        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(100)]
        public double Rc { get { return getVarD("Rc"); } }

        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(100)]
        public double Rm { get { return getVarD("Rm"); } }

        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(100)]
        public double Ru { get { return getVarD("Ru"); } }

        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(100)]
        public double Rv { get { return getVarD("Rv"); } }

        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(100)]
        public double Rw { get { return getVarD("Rw"); } }

        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(100)]
        public double Rz { get { return getVarD("Rz"); } }

        /// <summary>
        /// R has no setter, so it stays at the sum written in add.
        /// </summary>
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(100)]
        public double R { get { return getVarD("R"); } }

        #endregion
    }
}
