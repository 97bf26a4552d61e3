/*
 * Models one hours record for an addetto, holding a date, the addetto code, ordinary, overtime and
 * absence hours, the two unit costs and a Lavorazione code, all kept as named variables of the
 * base csiObject. A record is built either by add, which creates the data row, applies defaults
 * and registers the object with the component, or by setData from three strings. setData takes
 * both unit costs from the csiAddetto it finds, and find does the same when the user picks one.
 * costoOrd and costoStr derive totals from hours times unit cost and write them back on every
 * read.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Descrizione di csiRegistrazioneAddettoCantiere
    /// </summary>
    public class csiRegistrazioneAddettoCantiere : csiObject
    {

        /// <summary>
        /// Nuovo oggetto non in database
        /// </summary>
        public csiRegistrazioneAddettoCantiere(csiComponent component) : base(component, 0)
        {
        }


        /// <summary>
        /// Nuovo oggetto dal database
        /// </summary>
        public csiRegistrazioneAddettoCantiere(csiComponent component, int index)
          : base(component, index)
        {
            // Objects loaded by index are initialised at once; the constructor taking only the
            // component passes index 0 and does not call init.
            init();
        }

        /// <summary>
        /// Nuovo oggetto dal database
        /// </summary>
        public csiRegistrazioneAddettoCantiere(csiComponent component, int index, bool bInit)
          : base(component, index)
        {
            // With bInit false, the object is left as the base constructor made it and init must
            // be called later if needed.
            if (bInit)
                init();

        }



        public override void setDefault()
        {
            base.setDefault();
            // After the base defaults, a new record starts with 8 ordinary hours; add then
            // overwrites hOrd with its own argument.
            hOrd = 8;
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
            return "RegistrazioneAddettoCantiere";
        }


        /// <summary>
        /// csiType
        /// </summary>
        public override int csiType()
        {
            return 365;
        }


        public override int getIcon(int mode)
        {
            return 478;
        }






        public override csiCheck getCheck(checkMode mode)
        {
            // Only insert mode is validated: an empty Addetto code stops the insert with the given
            // message, and every other mode passes.
            if (mode == checkMode.insert)
                if (Addetto.Equals(""))
                    return csiCheck.getFalse("Addetto non assegnato");
            return csiCheck.getTrue();
        }



        public override string find(object sender, string varname, string value)
        {


            // find gets the property name; Addetto and Lavorazione open a list picker and return
            // the chosen Codice, and any other name keeps the current value.
            if (varname.Equals("Addetto"))
            {
                // The picker is opened with code 363, the same code getAddetto uses for lookup,
                // and the result is cast to csiAddetto.
                csiAddetto ag = (csiAddetto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 363, "", true);
                if (ag != null)
                {
                    // Choosing an addetto also copies its CostoOrd and CostoStr into cOrd and
                    // cStr; a cancelled picker returns the old value and leaves both costs
                    // untouched.
                    cOrd = ag.CostoOrd;
                    cStr = ag.CostoStr;
                    return ag.Codice;
                }
                else return value;
            }
            else if (varname.Equals("Lavorazione"))
            {
                csiActivity a = (csiActivity)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", coObjectType.cotLavorazione, "", true);

                if (a != null)
                    return a.Codice;
                else return value;
            }


            else
                return value;

        }






        /// <summary>
        /// The order matters: createDataRow must run before any setter so values have a row to live
        /// in, and setDefault comes next so the arguments below override its hOrd of 8. Codice goes
        /// into Addetto, and the unit costs come from the arguments, not from a lookup.
        /// </summary>
        public static csiRegistrazioneAddettoCantiere add(csiComponent component, DateTime data,  string Codice, double hOrd, double cOrd, double hStr, double cStr, double hAss)
        {
            csiRegistrazioneAddettoCantiere c = new csiRegistrazioneAddettoCantiere(component, 0);
            c.createDataRow();
            c.setDefault();


            c.Data = data;

            c.Addetto = Codice;
            c.hOrd = hOrd;
            c.cOrd = cOrd;
            c.hStr = hStr;
            c.cStr = cStr;
            c.hAss = hAss;

            component.addNewObject(c);

            return c;
        }

        public csiAddetto getAddetto(string Nome)
        {
            // Looks up by the Codice field with code 363 and casts whatever getObject returns.
            return (csiAddetto)component.getObject(363, "Codice", Nome);
        }

        public override bool setData(string[] parameters)
        {
            // Expects exactly date, addetto code and ordinary hours; any other length returns
            // false and changes nothing.
            if (parameters.Length == 3)
            {
                // Convert.ToDateTime throws on text it cannot parse, and Data is already written
                // when the addetto lookup then fails.
                Data = Convert.ToDateTime(parameters[0]);
                csiAddetto a = getAddetto(parameters[1]);
                if (!object.Equals(a, null))
                {
                    cOrd = a.CostoOrd;
                    cStr = a.CostoStr;
                    Addetto = a.Codice;
                }
                else return false;
                // Only hOrd is read from the input; hStr, hAss and Lavorazione keep their current
                // values.
                hOrd = component.convertToDouble(parameters[2]);
                return true;
            }
            else
                return false;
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



        [EditorAttribute(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Addetto"), CategoryAttribute("A) Generale")]
        public string Addetto
        {
            get
            {
                return getVarS("Addetto");
            }
            set
            {
                setVar("Addetto", value);
            }
        }








        [DisplayName("Ore ordinarie"), Description("Numero di ore ordinarie"), CategoryAttribute("A) Generale")]
        public double hOrd
        {
            get
            {
                return getVarD("hOrd");
            }
            set
            {
                setVar("hOrd", value);
            }
        }


        [DisplayName("costo unitario ore ordinarie"), Description("Costo unitario"), CategoryAttribute("A) Generale")]
        public double cOrd
        {
            get
            {
                return getVarD("cOrd");
            }
            set
            {
                setVar("cOrd", value);
            }
        }

        [DisplayName("Ore di assenza"), Description("Numero di ore di assenza"), CategoryAttribute("A) Generale")]
        public double hAss
        {
            get
            {
                return getVarD("hAss");
            }
            set
            {
                setVar("hAss", value);
            }
        }





        [DisplayName("Ore straordinarie"), Description("Numero di ore di straordinario"), CategoryAttribute("A) Generale")]
        public double hStr
        {
            get
            {
                return getVarD("hStr");
            }
            set
            {
                setVar("hStr", value);
            }
        }


        [DisplayName("costo unitario ore straordinarie"), Description("Costo unitario"), CategoryAttribute("A) Generale")]
        public double cStr
        {
            get
            {
                return getVarD("cStr");
            }
            set
            {
                setVar("cStr", value);
            }
        }



        [DisplayName("costo totale ore ordinarie"), Description("Costo unitario"), CategoryAttribute("A) Generale")]
        public double costoOrd
        {
            get
            {
                // Example: 8 ordinary hours at a cOrd of 12.5 give 100, which is stored under
                // costoOrd and returned through setVarD.
                double d = hOrd * cOrd;
                return setVarD("costoOrd",d);
            }
        }



        [DisplayName("costo totale ore straordinarie"), Description("Costo unitario"), CategoryAttribute("A) Generale")]
        public double costoStr
        {
            get
            {
                // Same rule for overtime: 3 hours at a cStr of 20 give 60, stored under costoStr.
                double d = hStr * cStr;
                return setVarD("costoStr", d);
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


        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // No actions of its own: true only when the base class handles the action.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;


            return false;
        }


    }

}
