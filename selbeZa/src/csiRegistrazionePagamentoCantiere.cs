/*
 * Models a payment record with a date, a Tipo from a fixed list, a Beneficiario code, Descrizione,
 * Importo and Riferimento. Tipo decides which picker find opens for Beneficiario: addetti for
 * "manodopera", fornitori for the other three tipi. The nested objStringConverter limits Tipo in
 * the property grid to the entries of _ListofTipo. Records come from add or from the database
 * through the index constructors.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Descrizione di csiRegistrazionePagamentoCantiere
    /// </summary>
    public class csiRegistrazionePagamentoCantiere : csiObject
    {

        /// <summary>
        /// Nuovo oggetto non in database
        /// </summary>
        public csiRegistrazionePagamentoCantiere(csiComponent component) : base(component, 0)
        {
        }


        /// <summary>
        /// Nuovo oggetto dal database
        /// </summary>
        public csiRegistrazionePagamentoCantiere(csiComponent component, int index)
          : base(component, index)
        {
            // Database-loaded objects are initialised at once; the component-only constructor does
            // not call init.
            init();
        }

        /// <summary>
        /// Nuovo oggetto dal database
        /// </summary>
        public csiRegistrazionePagamentoCantiere(csiComponent component, int index, bool bInit)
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
            return "RegistrazionePagamentoCantiere";
        }


        /// <summary>
        /// csiType
        /// </summary>
        public override int csiType()
        {
            return 397;
        }


        public override int getIcon(int mode)
        {
            return 118;
        }






        public override csiCheck getCheck(checkMode mode)
        {
            // Only insert mode is checked; an empty Beneficiario blocks the insert.
            if (mode == checkMode.insert)
                if (Beneficiario.Equals(""))
                    return csiCheck.getFalse("Beneficiario non assegnato");
            return csiCheck.getTrue();
        }



        public override string find(object sender, string varname, string value)
        {


            if (varname.Equals("Beneficiario"))
            {
                // For "manodopera" the picker uses code 363, the same code getBeneficiario uses,
                // and the result is cast to csiAddetto.
                if (Tipo.Equals("manodopera"))
                {
                    csiAddetto s = (csiAddetto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 363, "", true);
                    if (s != null)
                        return s.Codice;
                    else return value;
                }

                else if (Tipo.Equals("materiale") || Tipo.Equals("lavoro") || Tipo.Equals("attrezzatura"))
                {

                    // For "materiale", "lavoro" and "attrezzatura" a fornitore is picked; a cancel
                    // in either branch keeps the current value.
                    csiFornitore s = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", enumCsiType.Fornitore, "", true);
                    if (s != null)
                        return s.Codice;
                    
                    else
                        return value;
                }
                
              
            }
           

            // Any other property name, or a Tipo outside the list, returns the value unchanged.
            return value;

        }







        public static csiRegistrazionePagamentoCantiere add(csiComponent component, DateTime data, string Codice,string tipo,  string Beneficiario, string Descrizione, string Riferimento)
        {
            // createDataRow precedes setDefault and the setters; Importo is not among the
            // arguments and keeps its default.
            csiRegistrazionePagamentoCantiere c = new csiRegistrazionePagamentoCantiere(component, 0);
            c.createDataRow();
            c.setDefault();


            c.Data = data;
            
            c.Tipo = tipo;
            c.Beneficiario = Beneficiario;
            c.Descrizione = Descrizione;
            c.Riferimento = Riferimento;
       

            component.addNewObject(c);

            return c;
        }




        public csiAddetto getBeneficiario(string Nome)
        {
            return (csiAddetto)component.getObject(363, "Codice", Nome);
        }


        public override bool setData(string[] parameters)
        {
            // Returns false for any length other than three, or when no record with the second
            // string as Codice exists; on success only Data is written.
            if (parameters.Length == 3)
            {
                Data = Convert.ToDateTime(parameters[0]);

                csiAddetto a = getBeneficiario(parameters[1]);
                if (!object.Equals(a, null))
                {
                   
                }
                else return false;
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


        /// <summary>
        /// Order matters: the first entry, "manodopera", is the fallback that the Tipo getter
        /// passes to getCheckString.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "manodopera" , "lavoro", "materiale", "attrezzatura" };

       /// <summary>
       /// Returning true from both methods below makes the grid offer only these values as a fixed
       /// drop-down instead of free text.
       /// </summary>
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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {


                // Only properties whose names start with "Tipo" get the list; for any other
                // property, null is returned.
                if (context.PropertyDescriptor.Name.StartsWith("Tipo"))

                    return new StandardValuesCollection(_ListofTipo);

                else
                    return null;


            }

        }



        [TypeConverterAttribute(typeof(objStringConverter)),Description("Tipo di pagamento: manodopera,lavoro,materiale o attrezzatura"), CategoryAttribute("A) Generale")]
        public string Tipo
        {
            get
            {
                // getCheckString is given "manodopera" as the fallback for Tipo.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }




        [EditorAttribute(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Beneficiario del pagamento: addetto o fornitore"), CategoryAttribute("A) Generale")]
        public string Beneficiario
        {
            get
            {
                return getVarS("Beneficiario");
            }
            set
            {
                // The value may be an addetto or a fornitore code, depending on the Tipo in force
                // when it was picked.
                setVar("Beneficiario", value);
            }
        }

        [Description("Descrizone"), CategoryAttribute("A) Generale")]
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

        [Description("Importo del pagamento (IVA e tasse comprese)"), CategoryAttribute("A) Generale")]
        public double Importo
        {
            get
            {
                // Importo is stored as entered; no code here derives it from other records.
                return getVarD("Importo");
            }
            set
            {
                setVar("Importo", value);
            }
        }

        [Description("Documento di pagamento: fattura,busta paga,ricevuta"), CategoryAttribute("A) Generale")]
        public string Riferimento
        {
            get
            {
                return getVarS("Riferimento");
            }
            set
            {
                setVar("Riferimento", value);
            }
        }

       


    }

}
