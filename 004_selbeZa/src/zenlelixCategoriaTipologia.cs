/*
 * Defines the typology category record, which holds a description, the kind of element the
 * typology applies to, and a free Rischi text, all stored through getVarS/setVar. Defaults come
 * from the object the component returns for this type. Elemento is then replaced by the first key
 * of zenlelixTipologia.elementi when that collection has any. In the property grid, Elemento is
 * edited through a nested converter that offers only those same keys, and getCheck requires a
 * non-empty description that is also unique on insert.
 */
using System;

namespace selbeZa
{
    public class zenlelixCategoriaTipologia : zenlelixObject
    {
        public zenlelixCategoriaTipologia(zenlelixComponent component)
            : base(component, 0)
        {
        }
        public zenlelixCategoriaTipologia(zenlelixComponent component, int index)
            : base(component, index)
        {
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies Descrizione and Elemento from the object the component returns for this type,
            // so the lines below can override just Elemento.
            copyFrom(component.getObject(zenlelixType()));

            // Takes only the first enumerated key and then breaks; if elementi is null or empty,
            // the copied Elemento is kept.
            if(zenlelixTipologia.elementi != null && zenlelixTipologia.elementi.Keys.Count > 0)
            {
                foreach(string key in zenlelixTipologia.elementi.Keys)
                {
                    Elemento = key;
                    break;
                }
            }
        }
        public override string objectName()
        {
            return "CategoriaTipologia";
        }
        public override string objectListName()
        {
            return "Categorie Tipologia";
        }
        public override int zenlelixType()
        {
            return 226;
        }

        public override string getPropKeyName()
        {
            return "Descrizione";
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }

        /// <summary>
        /// Rischi is not copied, so the target keeps its own Rischi value; the cast fails for any
        /// other record type.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixCategoriaTipologia srcObj = (zenlelixCategoriaTipologia)zenlelixObj;

            Descrizione = srcObj.Descrizione;
            Elemento = srcObj.Elemento;
        }
        /// <summary>
        /// Duplicates of Descrizione are refused only when inserting, while an empty one is refused
        /// in every mode.
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            else
                return zenlelixCheck.getTrue();
        }

        public override string ToString()
        {
            return Descrizione;
        }

        /// <summary>
        /// Aggiunge un nuova categoria tipologia...
        /// </summary>
        public static zenlelixCategoriaTipologia add(zenlelixComponent component, string Descrizione, string Elemento)
        {
            // Defaults are applied after the row is created and before the arguments are set, so
            // the given Descrizione and Elemento overwrite whatever setDefault chose.
            zenlelixCategoriaTipologia obj = new zenlelixCategoriaTipologia(component);
            obj.createDataRow();
            obj.setDefault();

            obj.Descrizione = Descrizione;
            obj.Elemento = Elemento;

            component.addNewObject(obj);

            return obj;
        }

        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        /// <summary>
        /// Marks the values as both supported and exclusive, so the property grid shows a drop-down
        /// that accepts only the listed values rather than free text.
        /// </summary>
        class objStringConverter : System.ComponentModel.StringConverter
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
                // Only Elemento gets a list, made of the keys of zenlelixTipologia.elementi; for
                // any other property null is returned.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(zenlelixTipologia.elementi.Keys);
                else
                    return null;
            }
        }

        [System.ComponentModel.DisplayName("Applicabile a")]
        [System.ComponentModel.Description("Definisce il tipo di elemento a cui è applicabile la tipologia")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Elemento
        {
            get
            {
                return getCheckString("Elemento", "(non assegnato)");
            }
            set
            {
                setVar("Elemento", value);
            }
        }

        [System.ComponentModel.Description("Rischi")]
        public string Rischi
        {
            get
            {
                return getVarS("Rischi");
            }
            set
            {
                setVar("Rischi", value);
            }
        }

    }
}
