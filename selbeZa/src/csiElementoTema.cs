/*
 * Theme element (type 261, "ElementoTema"), kept with the styles and labels in the typology archive:
 * the element kind a theme applies to, chosen among the kinds that application.xml marks theme="true"
 * (csiComponent.checkElementiTema).
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiElementoTema : csiObject
    {
        /// <summary>
        /// Static, so it is shared by every instance; each call to init replaces it with the list
        /// from component.checkElementiTema, and the property grid then offers that list to all
        /// theme elements.
        /// </summary>
        public static string[] _ListofElementiTema = new string[] { "(non assegnato)" };

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so the shared list keeps
        /// whatever value it last had.
        /// </summary>
        public csiElementoTema(csiComponent component) : base(component, 0)
        {
        }

        public csiElementoTema(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            // base.init runs first; only then is the shared list overwritten.
            _ListofElementiTema = component.checkElementiTema();
        }

        public override string objectName()
        {
            return "ElementoTema";
        }

        public override string objectListName()
        {
            return "ElementiTema";
        }

        public override int csiType()
        {
            return 261;
        }

        public override string getPropKeyName()
        {
            return "Nome";
        }

        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [DisplayName("Applicato a")]
        [Description("Tipo di elemento a cui si applica il tema")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Elemento
        {
            // The first list entry is passed to getCheckString as the default. An empty list gives
            // an empty string instead, so index 0 is never read past the end.
            get { return getCheckString("Elemento", _ListofElementiTema.Length > 0 ? _ListofElementiTema[0] : ""); }
            set { setVar("Elemento", value); }
        }

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Because the values are exclusive, the grid limits Elemento to the current list.
                // Other properties get null, meaning no list.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new StandardValuesCollection(_ListofElementiTema);
                return null;
            }
        }
    }
}
