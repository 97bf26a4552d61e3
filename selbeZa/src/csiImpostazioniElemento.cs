/*
 * Holds one set of defaults for a named element (category, tipology, root name, info block) and
 * shows them in a property grid. Every instance shares the static _ListofElementi list. add()
 * fills that list, and the nested converter offers it as the drop-down for Elemento. The same
 * converter offers csiComponent._ListofBlocks for BloccoInfo. New objects come from add(): it
 * records the name, builds a data row with defaults, stores the name and registers the object with
 * the component.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

#endregion
namespace selbeZa
{
    public class csiImpostazioniElemento: csiObject
    {
		

        /// <summary>
        /// Passes index 0 and does not call init, unlike the two-argument constructor; add() uses
        /// this form and then builds the row itself.
        /// </summary>
        public csiImpostazioniElemento(csiComponent component):base(component, 0)
		{
		}

        public csiImpostazioniElemento(csiComponent component, int index) : base(component, index) 
		{
			init();
		}

        public const string catGenerale = "A) Generale";
        public const string catColore = "W.1) Colori";
        public const string catBlk = "W.2) Blocco principale";
        public const string catBlkInfo = "W.3) Blocco info";
        public const string catBlkVerso = "W.4) Blocco verso";
        public const string catBlkRetino = "W.5) Retino";

        /// <summary>
        /// Shared by every instance and by objStringConverter; it stays null until the first add()
        /// and then grows by one entry per new name.
        /// </summary>
        public static string[] _ListofElementi = null;

        public override void setDefault()
        {
            base.setDefault();

        }

        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "ImpostazioniElemento";
        }
		
		/// <summary>
		/// Appends the name to the shared list only when existsString reports it absent, then
		/// always creates and registers a new object, so adding an existing name twice gives two
		/// objects but one list entry.
		/// </summary>
		public static csiImpostazioniElemento add(csiComponent component, string nome)
        {
            if (!selbeZa.core.ExtStrings.existsString(nome, _ListofElementi))
            {
                if (_ListofElementi != null)
                {
                    // Arrays cannot grow, so a copy one slot longer is built: with {"A","B"} and
                    // nome "C" the loop copies indices 0 and 1 and "C" goes into index 2.
                    string[] newlist = new string[_ListofElementi.Length + 1];
                    for (int i = 1; i <= _ListofElementi.Length; i++) newlist[i - 1] = _ListofElementi[i - 1];
                    newlist[newlist.Length - 1] = nome;
                    _ListofElementi = newlist;
                }
                else
                {
                    _ListofElementi = new string[] { nome };
                }
            }

            // The name is written after setDefault, so the defaults run first and Elemento is set
            // last.
            csiImpostazioniElemento new_librarycatalog = new csiImpostazioniElemento(component);
            new_librarycatalog.createDataRow();
            new_librarycatalog.setDefault();
            new_librarycatalog.setVar("Elemento", nome);

            component.addNewObject(new_librarycatalog);
            return new_librarycatalog;
        }

        #region set-get

        /// <summary>
        /// Read-only here; its value comes only from add(), and the converter only supplies the
        /// list of names shown for it.
        /// </summary>
        [Category(catGenerale), TypeConverterAttribute(typeof(objStringConverter))]
        [Description("Elemento")]
        public string Elemento
        {
            get
            {
                return getVarS("Elemento");
            }
        }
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Picks the value list by property name; any property other than Elemento and
                // BloccoInfo gets null, meaning no list.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofElementi);
                }
                else
                    if (context.PropertyDescriptor.Name.Equals("BloccoInfo"))
                    {
                        return new TypeConverter.StandardValuesCollection(csiComponent._ListofBlocks);
                    }
                    else
                    return null;
            }
        }
        [Description("imposta il default della categoria tipologia")]
        [Category(catGenerale)]
        [DisplayName("Categoria tipologia")]
        public string CategoriaTipologia
        {
            get
            {
                return getVarS("CategoriaTipologia");
            }
            set
            {
                setVar("CategoriaTipologia", value);
            }
        }
        [Description("imposta il default della tipologia")]
        [Category(catGenerale)]
        [DisplayName("Tipologia")]
        public string Tipologia
        {
            get
            {
                return getVarS("Tipologia");
            }
            set
            {
                setVar("Tipologia", value);
            }
        }
        [Description("imposta il default del nome radice")]
        [Category(catGenerale)]
        [DisplayName("Nome radice")]
        public string RadixName
        {
            get
            {
                return getVarS("RadixName");
            }
            set
            {
                setVar("RadixName", value);
            }
        }
        [Category(catBlkInfo), TypeConverterAttribute(typeof(objStringConverter))]
        [Description("Nome del blocco che indica le informazioni")]
        [DisplayName("Nome")]
        public string BloccoInfo
        {
            get
            {
                string ret = getVarS("BloccoInfo");
                // A stored "0" or empty value is shown as "(non assegnato)"; the setter stores
                // whatever it receives, so choosing that text stores it literally.
                if (ret.Equals("0") || ret.Equals("")) ret = "(non assegnato)";
                return ret;
            }
            set
            {
                setVar("BloccoInfo", value);
            }
        }

        #endregion
        #region graphics
        public override int csiType()
        {
            return 3223;
        }

        public override int getIcon(int mode)
        {
            return 342;
        }
        #endregion

    }
}
