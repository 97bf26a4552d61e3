/*
 * Models a generic work record: a date, a free-text Descrizione, a Costo and optional Fornitore
 * and Lavorazione codes. Records come from add, or from the database through the index
 * constructors. getCheck blocks inserting a record whose Descrizione is empty. find drives the
 * Fornitore and Lavorazione pickers, which store only the chosen Codice.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Descrizione di csiRegistrazioneLavoroCantiere
    /// </summary>
    public class csiRegistrazioneLavoroCantiere : csiObject
    {

        /// <summary>
        /// Nuovo oggetto non in database
        /// </summary>
        public csiRegistrazioneLavoroCantiere(csiComponent component) : base(component, 0)
        {
        }


        /// <summary>
        /// Nuovo oggetto dal database
        /// </summary>
        public csiRegistrazioneLavoroCantiere(csiComponent component, int index)
          : base(component, index)
        {
            // Database-loaded objects are initialised at once; the component-only constructor does
            // not call init.
            init();
        }

        /// <summary>
        /// Nuovo oggetto dal database
        /// </summary>
        public csiRegistrazioneLavoroCantiere(csiComponent component, int index, bool bInit)
          : base(component, index)
        {
            if (bInit)
                init();

        }




        public override void setDefault()
        {
            base.setDefault();           
        }


        /// <summary>
        /// Inizialize
        /// </summary>
        public override void init()
        {
            base.init();
        }



        /// <summary>
        /// ObjectName
        /// </summary>
        public override string objectName()
        {
            return "RegistrazioneLavoroCantiere";
        }


        /// <summary>
        /// csiType
        /// </summary>
        public override int csiType()
        {
            return 399;
        }




        public override int getIcon(int mode)
        {
            return 478;
        }


        public override csiCheck getCheck(checkMode mode)
        {
            // Only insert mode is checked: the Descrizione must not be empty, and other modes
            // always pass.
            if (mode == checkMode.insert)
                if (Descrizione.Equals(""))
                    return csiCheck.getFalse("Descrizione del lavoro non assegnata");
            return csiCheck.getTrue();
        }



        public override string find(object sender, string varname, string value)
        {

            // Both pickers return an empty string when cancelled, clearing the field; any other
            // property name keeps its value.
            if (varname.Equals("Fornitore"))
            {

                csiFornitore s = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", enumCsiType.Fornitore, "", true);
                if (s != null)
                {
                    return s.Codice;

                }
                else
                    return "";
            }

            else if (varname.Equals("Lavorazione"))
            {

                csiLavorazione s = (csiLavorazione)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", coObjectType.cotLavorazione, "", true);


                if (s != null)
                    return s.Codice;
                else return "";
            }
            else
                return value;

        }




        /// <summary>
        /// createDataRow precedes the setters so they have a row to write to; Fornitore and
        /// Lavorazione are not set here and keep their defaults.
        /// </summary>
        public static csiRegistrazioneLavoroCantiere add(csiComponent component, DateTime data,  string descrizione, double costo)
        {
            csiRegistrazioneLavoroCantiere c = new csiRegistrazioneLavoroCantiere(component, 0);
            c.createDataRow();
            c.setDefault();

            c.Data = data;
            c.Descrizione = descrizione;
            c.Costo = costo;

            component.addNewObject(c);

            return c;
        }





        [EditorAttribute(typeof(csiDateTimeEditor), typeof(UITypeEditor)), Description("Data"), CategoryAttribute("A) Generale")]
        public DateTime Data
        {
            get
            {
                return getVarDateTime("Data");
            }
            set
            {
                setVar("Data", value);
            }
        }



        [EditorAttribute(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Fornitore"), CategoryAttribute("A) Generale")]
        public string Fornitore
        {
            get
            {
                return getVarS("Fornitore");
            }
            set
            {
                setVar("Fornitore", value);
            }
        }

    



        /// <summary>
        /// The text editor with the multiline converter lets Descrizione hold several lines in the
        /// property grid.
        /// </summary>
        [EditorAttribute(typeof(edsTextEditor), typeof(UITypeEditor)),TypeConverter(typeof(edsMultilineStringConverter)), Description("Descrizione"), CategoryAttribute("A) Generale")]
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
        /// Costo is a single amount entered directly; this record has no quantity or total.
        /// </summary>
        [ Description("Costo del lavoro"), CategoryAttribute("A) Generale")]
        public double Costo
        {
            get
            {
                return getVarD("Costo");
            }
            set
            {
                setVar("Costo", value);
            }
        }



        [EditorAttribute(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Lavorazione"), CategoryAttribute("A) Generale")]
        public string Lavorazione
        {
            get
            {
                return getVarS("Lavorazione");
            }
            set
            {
                setVar("Lavorazione", value);
            }
        }

    }

}
