/*
 * Models the use of an attrezzatura on a record, holding a date, the attrezzatura code, quantity,
 * unit cost, Lavorazione and Fornitore. The unit cost can come from several places. setData copies
 * it from the csiAttrezzatura found by code, calc supplies it to the calculation editor, and the
 * Attrezzatura setter copies it from getTipologia when the code changes. getAttrezzatura is the
 * shared lookup behind calc, setData, getTipo and Udm. CostoTot is Costo times Qta, written back
 * on each read.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Descrizione di csiRegistrazioneAttrezzaturaCantiere
    /// </summary>
    public class csiRegistrazioneAttrezzaturaCantiere : csiObject
    {

        /// <summary>
        /// Nuovo oggetto non in database
        /// </summary>
        public csiRegistrazioneAttrezzaturaCantiere(csiComponent component)
            : base(component, 0)
        {
        }


        /// <summary>
        /// Nuovo oggetto dal database
        /// </summary>
        public csiRegistrazioneAttrezzaturaCantiere(csiComponent component, int index)
          : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Nuovo oggetto dal database
        /// </summary>
        public csiRegistrazioneAttrezzaturaCantiere(csiComponent component, int index, bool bInit)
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
            return "RegistrazioneAttrezzaturaCantiere";
        }


        /// <summary>
        /// csiType
        /// </summary>
        public override int csiType()
        {
            return 367;
        }



        public override int getIcon(int mode)
        {
            return 478;
        }






        public override csiCheck getCheck(checkMode mode)
        {
            // Only insert mode is checked; an empty Attrezzatura code blocks the insert.
            if (mode == checkMode.insert)
                if (Attrezzatura.Equals(""))
                    return csiCheck.getFalse("Attrezzatura non assegnata");
            return csiCheck.getTrue();
        }



        public override string find(object sender, string varname, string value)
        {

            // Unlike the addetto record, a cancelled picker here returns an empty string, so the
            // field is cleared rather than kept.
            if (varname.Equals("Attrezzatura"))
            {

                // Code 318 is the same code getAttrezzatura uses for lookup.
                csiAttrezzatura s = (csiAttrezzatura)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 318, "", true);

               
                if (s != null)
                    return s.Codice;
                else return "";
             
            }
            else if (varname.Equals("Lavorazione"))
            {

                csiLavorazione s = (csiLavorazione)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", coObjectType.cotLavorazione, "", true);
                if (s != null)
                    return s.Codice;
                else return "";
            }
            else if (varname.Equals("Fornitore"))
            {

                // The Fornitore picker selects by enumCsiType.Fornitore and stores only the chosen
                // Codice.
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
        /// Costo uses edsCalcObjectEditor, and this supplies its value: the current attrezzatura's
        /// Costo, or the unchanged value when no attrezzatura is set or found.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {

            if (varname.Equals("Costo"))
            {
                csiAttrezzatura s = getAttrezzatura(Attrezzatura);
                if (s != null)
                    return s.Costo;
                else return value;
            }
           
            else
                return value;

        }


        /// <summary>
        /// Costo is copied before Attrezzatura is assigned. Because the setter may overwrite Costo
        /// from getTipologia when the code changes, a found tipologia's cost wins over the
        /// attrezzatura's.
        /// </summary>
        public override bool setData(string[] parameters)
        {
            if (parameters.Length == 3)
            {
                Data = Convert.ToDateTime(parameters[0]);

                csiAttrezzatura a = getAttrezzatura(parameters[1]);
                if (!object.Equals(a, null))
                {
                    Costo = a.Costo;
                    Attrezzatura = a.Codice;
                }
                else return false;
                // Qta is parsed by component.convertToDouble; Data is already written when the
                // lookup fails and false is returned.
                Qta = component.convertToDouble(parameters[2]);
                return true;
            }
            else
                return false;
        }





        public csiAttrezzatura getAttrezzatura(string Nome)
        {
            // An empty string and "0" both mean no attrezzatura and return null without a lookup;
            // a null Nome would throw on Equals.
            if (Nome.Equals("") || Nome.Equals("0")) return null;
            else
                return (csiAttrezzatura)component.getObject(318, "Codice", Nome);
        }

      



        public csiTipo getTipo()
        {
            csiAttrezzatura a = getAttrezzatura(Attrezzatura);
            // With no attrezzatura, getTipo returns null; otherwise it resolves the tipo from the
            // attrezzatura's Classificazione within "Attrezzature".
            if (object.Equals(a, null)) return null;

            return component.getTipo("Attrezzature",a.Classificazione);
        }












        public static csiRegistrazioneAttrezzaturaCantiere add(csiComponent component, DateTime data, string Codice, double qta, double costo)
        {
            // Costo is assigned after Attrezzatura, so the costo argument replaces any cost the
            // setter took from getTipologia.
            csiRegistrazioneAttrezzaturaCantiere c = new csiRegistrazioneAttrezzaturaCantiere(component, 0);
            c.createDataRow();
            c.setDefault();


            c.Data = data;
            c.Attrezzatura = Codice;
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



        [EditorAttribute(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Attrezzatura"), CategoryAttribute("A) Generale")]
        public string Attrezzatura
        {
            get
            {
                return getVarS("Attrezzatura");
            }
            set
            {
                // The old code is read before writing so that Costo is refreshed only on a real
                // change; assigning the same code leaves Costo alone.
                string old = getVarS("Attrezzatura");
                setVar("Attrezzatura", value);
                if (!value.Equals(old))
                {
                    csiTipologia l = getTipologia();
                    if (!object.Equals(l, null))
                        Costo = l.Costo;
                }
            }
        }



        [Description("Unità di misura"), CategoryAttribute("A) Generale")]
        public string Udm
        {
            get
            {
                // Udm is never set from input: each read takes it from the attrezzatura, stores
                // it, and returns "" when there is none.
                csiAttrezzatura l = getAttrezzatura(Attrezzatura);
                if (!object.Equals(l, null))
                    return setVarS("Udm", l.Udm);
                else return setVarS("Udm", "");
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




        [DisplayName("Costo totale"), Description("Costo totale"), CategoryAttribute("A) Generale")]
        public double CostoTot
        {
            get
            {
                // Example: a Costo of 15 with a Qta of 4 gives 60, stored under CostoTot on each
                // read.
                return setVarD("CostoTot",Costo*Qta);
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
