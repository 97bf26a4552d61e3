/*
 * Defines an event record tied to a parent station object of type 5012, holding a date, a time
 * string and an intensity value in mm/h, all stored through the base object's variables. A static
 * list of station names is shared by every instance. It is refilled from the component on each
 * init and is used both as the fallback for the read-only Stazione property and as the dropdown
 * offered by the nested converter. The static add helper builds a record step by step and
 * registers it with the component.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiDatoEventoPioggia : csiObject
    {
        public static string[] _ListofStazioni;
        #region COSTRUTTORI
        /// <summary>
        /// Does not call init, so the shared station list is not refreshed; add builds records
        /// through this form.
        /// </summary>
        public csiDatoEventoPioggia(csiComponent component)
            : base(component, 0)
        {
        }

        public csiDatoEventoPioggia(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Lets the caller skip the station-list refresh when bInit is false.
        /// </summary>
        public csiDatoEventoPioggia(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        #endregion

        #region SCRIPT
        public override void setDefault()
        {
            base.setDefault();
            // Takes the component's current object of type 5012 and copies its Nome into Stazione,
            // which links the new record to that station; with no current station, Stazione is
            // left as it was.
            csiObject objstaz = component.getCurrentObject2(5012);
            if (!Object.Equals(objstaz, null))
                setVar("Stazione", objstaz.getVarS("Nome"));
        }
        public override void init()
        {
            base.init();
            // The existing array is passed in and the returned one replaces it, so every instance
            // sees the latest station names.
            _ListofStazioni = component.fillStringList(_ListofStazioni,
                5012, "Nome", false);
        }
        public override string objectName()
        {
            return "DatoEventoPioggia";
        }
        public override int csiType()
        {
            return 5041;
        }
        public override int getIcon(int mode)
        {
            return 85;
        }
        public override int csiParent()
        {
            return 5012;
        }
        /// <summary>
        /// Pairs this record's Stazione field with the parent's Nome field, matching the parent
        /// type 5012 returned above.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Stazione", "Nome" };
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // Every check passes, whatever the mode.
            return csiCheck.getTrue();
        }
        public static csiDatoEventoPioggia add(csiComponent component,
            string stazione, DateTime data, string orario,  double i)
        {
            csiDatoEventoPioggia dato = new csiDatoEventoPioggia(component);
            dato.createDataRow();
            // setDefault runs before the explicit setVar below, so the given station overrides the
            // current-station default.
            dato.setDefault();
            dato.setVar("Stazione", stazione);
            dato.Data = data;
            dato.Orario = orario;
            dato.i = i;
            component.addNewObject(dato);
            return dato;
        }
        #endregion

        #region DATA
        [Description("Stazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Stazione.Nome")]
        public string Stazione
        {
            // The first station name in the shared list is the fallback passed to getCheckString.
            get { return getCheckString("Stazione", _ListofStazioni[0]); }
        }
        [Description("Data")]
        [Category("A) Generale")]
        [Position(1, -1)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        [Description("Orario")]
        [Category("A) Generale")]
        [Position(1, -1)]
        public string Orario
        {
            get { return getVarS("Orario"); }
            set { setVar("Orario", value); }
        }
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Description("intensità di pioggia")]
        [Category("A) Generale")]
        public double i
        {
            get { return getVarD("i"); }
            set { setVar("i", value); }
        }
        #endregion

        #region LIST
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
            public override StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the Stazione property gets the station dropdown; any other property name
                // gets null.
                if (context.PropertyDescriptor.Name.Equals("Stazione"))
                    return new StandardValuesCollection(
                        _ListofStazioni);
                return null;
            }
        }
        #endregion
    }
}
