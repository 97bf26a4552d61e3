/*
 * Models the use of a materiale on a record, holding a date, the materiale code, quantity, unit
 * cost, Lavorazione and Fornitore. setData and calc take the unit cost from the csiMateriale found
 * by getMateriale. Udm and Descrizione are not entered: they are read from that materiale and
 * written back on each access. CostoTot multiplies Costo by Qta.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Descrizione di csiRegistrazioneMaterialeCantiere
    /// </summary>
    public class csiRegistrazioneMaterialeCantiere : csiObject
    {

        /// <summary>
        /// Nuovo oggetto non in database
        /// </summary>
        public csiRegistrazioneMaterialeCantiere(csiComponent component) : base(component, 0)
        {
        }


        /// <summary>
        /// Nuovo oggetto dal database
        /// </summary>
        public csiRegistrazioneMaterialeCantiere(csiComponent component, int index)
          : base(component, index)
        {
            // Database-loaded objects are initialised at once; the component-only constructor does
            // not call init.
            init();
        }

        /// <summary>
        /// Nuovo oggetto dal database
        /// </summary>
        public csiRegistrazioneMaterialeCantiere(csiComponent component, int index, bool bInit)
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
            return "RegistrazioneMaterialeCantiere";
        }


        /// <summary>
        /// csiType
        /// </summary>
        public override int csiType()
        {
            return 366;
        }



        public override int getIcon(int mode)
        {
            return 478;
        }






        public override csiCheck getCheck(checkMode mode)
        {
            // Only insert mode is checked; an empty Materiale code blocks the insert.
            if (mode == checkMode.insert)
                if (Materiale.Equals(""))
                    return csiCheck.getFalse("Materiale non assegnato");
            return csiCheck.getTrue();
        }



        public override string find(object sender, string varname, string value)
        {

            if (varname.Equals("Materiale"))
            {

                // Code 227 is the same code getMateriale uses for lookup; a cancelled picker
                // returns "" and clears the field.
                csiMateriale s = (csiMateriale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 227, "", true);

                if (s != null)
                    return s.Codice;
                else
                    return "";
            }
            else if (varname.Equals("Lavorazione"))
            {

                // The Lavorazione picker result is cast to csiActivity, as in the addetto record.
                csiActivity s = (csiActivity)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", coObjectType.cotLavorazione, "", true);

                if (s != null)
                    return s.Codice;
                else return "";
            }
            else if (varname.Equals("Fornitore"))
            {

                // Fornitore is chosen by enumCsiType.Fornitore; cancelling clears it.
                csiFornitore s = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", enumCsiType.Fornitore, "", true);
                if (s != null)
                {
                    return s.Codice;

                }
                else
                    return "";

            }



            else
                return value;

        }




        /// <summary>
        /// The calculation editor on Costo gets the current materiale's Costo, or the unchanged
        /// value when no materiale is set or found.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
         
            if (varname.Equals("Costo"))
            {
                csiMateriale s = getMateriale(Materiale);
                if (s != null)
                    return s.Costo;
                else return value;
            }
            

            else
                return value;

        }



        public csiMateriale getMateriale(string Name)
        {

            // An empty string and "0" both mean no materiale and return null without a lookup; a
            // null Name would throw on Equals.
            if (Name.Equals("") || Name.Equals("0")) return null;
            else
                return (csiMateriale)component.getObject(227, "Codice", Name);
        }
        public csiVoceElencoPrezzi getArticolo()
        {
            return null;
        }



        public override bool setData(string[] parameters)
        {
            // Expects exactly date, materiale code and quantity; any other length returns false.
            if (parameters.Length == 3)
            {
                Data = Convert.ToDateTime(parameters[0]);

                // Data is already written when this lookup fails and false is returned; on success
                // Costo is copied before Materiale is assigned.
                csiMateriale a = getMateriale(parameters[1]);
                if (!object.Equals(a, null))
                {
                    Costo = a.Costo;
                    Materiale = a.Codice;
                }
                else return false;
                // Qta is parsed by component.convertToDouble; Lavorazione and Fornitore are not
                // touched.
                Qta = component.convertToDouble(parameters[2]);
                return true;
            }
            else
                return false;
        }








        public static csiRegistrazioneMaterialeCantiere add(csiComponent component, DateTime data, string Codice, double qta, double costo)
        {
            // createDataRow precedes the setters and setDefault; the costo argument is written
            // last, so it is the stored unit cost.
            csiRegistrazioneMaterialeCantiere c = new csiRegistrazioneMaterialeCantiere(component, 0);
            c.createDataRow();
            c.setDefault();


            c.Data = data;
            c.Materiale = Codice;
            c.Qta = qta;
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



        [EditorAttribute(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Materiale"), CategoryAttribute("A) Generale")]
        public string Materiale
        {
            get
            {
                return getVarS("Materiale");
            }
            set
            {
                // The previous code is read before writing, so the follow-up runs only when the
                // code actually changes.
                string old = getVarS("Materiale");
                setVar("Materiale", value);
                if (!value.Equals(old))
                {
                    csiVoceElencoPrezzi l = getArticolo();
                    if (!object.Equals(l, null))
                        Costo = l.Prezzo;
                }
            }
        }




        [Description("Unità di misura"), CategoryAttribute("A) Generale")]
        public string Udm
        {
            get
            {
                // Each read stores and returns the materiale's Udm, or "" when there is none.
                csiMateriale l = getMateriale(Materiale);
                if (!object.Equals(l, null))
                    return setVarS("Udm", l.Udm);
                else return setVarS("Udm", "");
            }

        }



        [Description("Descrizione"), CategoryAttribute("A) Generale")]
        public string Descrizione
        {
            get
            {
                // Descrizione also follows the materiale, so changing Materiale changes what the
                // next read stores here.
                csiMateriale l = getMateriale(Materiale);
                if (!object.Equals(l, null))
                    return setVarS("Descrizione", l.Descrizione);
                else return setVarS("Descrizione", "");
            }

        }

       



        [Description("Quantità utilizzata"), CategoryAttribute("A) Generale")]
        public double Qta
        {
            get
            {
                return getVarD("Qta");
            }
            set
            {
                setVar("Qta", value);
            }
        }



        [EditorAttribute(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), Description("Costo applicato per la quantità utilizzata"), CategoryAttribute("A) Generale")]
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



        [DisplayName("Costo totale"),Description("Costo totale"), CategoryAttribute("A) Generale")]
        public double CostoTot
        {
            get
            {
                // Example: a Costo of 2.5 with a Qta of 40 gives 100, stored under CostoTot.
                return setVarD("CostoTot", Costo * Qta);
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


    }

}
