/*
 * Defines the typology category record, which holds a description, the kind of element the
 * typology applies to, and a free Rischi text, all stored through getVarS/setVar. Defaults come
 * from the object the component returns for this type. Elemento is then replaced by the first key
 * of csiTipologia.elementi when that collection has any. In the property grid, Elemento is
 * edited through a nested converter that offers only those same keys, and getCheck requires a
 * non-empty description that is also unique on insert.
 */
using System;

namespace selbeZa
{
    public class csiCategoriaTipologia : csiObject
    {
        public csiCategoriaTipologia(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCategoriaTipologia(csiComponent component, int index)
            : base(component, index)
        {
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies Descrizione and Elemento from the object the component returns for this type,
            // so the lines below can override just Elemento.
            copyFrom(component.getObject(csiType()));

            // Takes only the first enumerated key and then breaks; if elementi is null or empty,
            // the copied Elemento is kept.
            if(csiTipologia.elementi != null && csiTipologia.elementi.Keys.Count > 0)
            {
                foreach(string key in csiTipologia.elementi.Keys)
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
        public override int csiType()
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
        public override void copyFrom(csiObject csiObj)
        {
            csiCategoriaTipologia srcObj = (csiCategoriaTipologia)csiObj;

            Descrizione = srcObj.Descrizione;
            Elemento = srcObj.Elemento;
        }
        /// <summary>
        /// Duplicates of Descrizione are refused only when inserting, while an empty one is refused
        /// in every mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
                return csiCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return csiCheck.getFalse("Descrizione non assegnata");
            else
                return csiCheck.getTrue();
        }

        public override string ToString()
        {
            return Descrizione;
        }

        /// <summary>
        /// Aggiunge un nuova categoria tipologia...
        /// </summary>
        public static csiCategoriaTipologia add(csiComponent component, string Descrizione, string Elemento)
        {
            // Defaults are applied after the row is created and before the arguments are set, so
            // the given Descrizione and Elemento overwrite whatever setDefault chose.
            csiCategoriaTipologia obj = new csiCategoriaTipologia(component);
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
                // Only Elemento gets a list, made of the keys of csiTipologia.elementi; for
                // any other property null is returned.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiTipologia.elementi.Keys);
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
