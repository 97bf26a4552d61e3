/*
 * Produces a professional's invoice. recalc passes fees, expenses and the pension-fund, VAT and
 * withholding percentages to FatturaProfessionista and stores its six amounts as named variables
 * that read-only properties expose. Issuer and client are held by their Nominativo. Their address
 * and tax fields are looked up in the anagrafica archive each time they are read, and written into
 * the variable store as they are read. init fills a static list of invoice templates from the
 * .docx files in the module's output\modelli_fattura folder. The Modello choice draws on that
 * list, and getDataEditTemplate turns the chosen name back into a file path. The "Aggiorna"
 * command recalculates and refreshes the data edit views.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
    /// <summary>
    /// Calcolo fattura professionista
    /// </summary>
    public class csiCalcFatturaProfessionista : csiObject
    {
        /// <summary>
        /// Set to the last record fetched by an issuer getter or by PIVACliente, and overwritten on
        /// every such read.
        /// </summary>
        private csiAnagrafica anagrafica;

        /// <summary>
        /// Holds the calculation from the last recalc. A new one replaces it each time.
        /// </summary>
        private FatturaProfessionista fattura;

        /// <summary>
        /// Shared by every instance and rebuilt by each init. It holds template names without
        /// folder or extension, or the single placeholder "(non assegnato)".
        /// </summary>
        public static string[] _ListofModelli;

        public const string catGenerale = "A) Generale";
        public const string catIntestatario = "A.1) Dati intestatario";
        public const string catCliente = "A.2) Dati cliente";
        public const string catFattura = "B) Fattura";
        public const string catAliquote = "Q) Aliquote";
        public const string catImporti = "R) Importi";

        public class objStringConverter : StringConverter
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
                // Issuer and client both choose from the same anagrafica name list, and Modello
                // chooses from the template list. The choices are exclusive, so only listed values
                // can be picked.
                if (context.PropertyDescriptor.Name == "Intestatario")
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name == "Cliente")
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name == "Modello")
                    return new TypeConverter.StandardValuesCollection(csiCalcFatturaProfessionista._ListofModelli);
                else
                    return null;
            }
        }


        /// <summary>
        /// This constructor skips init, so the template list and anagrafica refresh are left as the
        /// last init call set them.
        /// </summary>
        public csiCalcFatturaProfessionista(csiComponent component) : base(component, 0) { }

        public csiCalcFatturaProfessionista(csiComponent component, int index) : base(component, index) 
        { 
          init();
        }

        public override void setDefault()
        {
          // The defaults overwrite the fields unconditionally: fees 1000, expenses 100, fund 2 %,
          // VAT 21 % and withholding 20 %.
          base.setDefault();
          Competenze = 1000.0;
          Spese = 100.0;
          PercCassa = 2.0;
          PercIVA = 21.0;
          PercRitenuta = 20.0;
        }

        public override void init()
        {
          component.updateAnagrafica("Nominativo", true);
          // Any error while listing the folder, such as a missing directory, is swallowed. The
          // list then keeps its earlier value or stays null, and the check below handles it.
          try
          {
            _ListofModelli = Directory.GetFiles(component.getModulePath() + "output\\modelli_fattura\\", "*.docx");
          }
          catch
          {
          }
          // With no template found, the list holds only the placeholder. Modello also defaults to
          // it, and getDataEditTemplate treats it as no template.
          if (_ListofModelli == null || (_ListofModelli.Length == 0))
          {
            _ListofModelli = new string[1];
            _ListofModelli[0] = "(non assegnato)";
          }
          else
          {
            // Rewrites each entry in place from a full path to the bare name, so a path ending in
            // Base.docx becomes Base.
            for (int i = 1; i <= _ListofModelli.Length; i++)
                _ListofModelli[i - 1] = Path.GetFileNameWithoutExtension(_ListofModelli[i - 1]);
          }
        }

        public override string objectName() { return "CalcFatturaProfessionista"; }

        public override int csiType() { return 3294; }
        public override int getIcon(int mode) { return 347; }

        public override bool isSingle() { return true; }
        
        public override string getDataEditTemplate(int mode)
        {
          // This reverses init's stripping by rebuilding module path, folder, name and .docx. The
          // placeholder or an empty choice falls back to the base template.
          if (!Modello.Equals("(non assegnato)") && !Modello.Equals(""))
            return component.getModulePath() + "output\\modelli_fattura\\" + Modello + ".docx";
          else
            return base.getDataEditTemplate(mode);

        }

        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category(catGenerale)]
        public DateTime Data
        {
          get { return getVarDateTime("Data"); }
          // The date is stored as short-date text in the current culture, so any time of day is
          // dropped.
          set { setVar("Data", value.ToShortDateString()); }
        }

        [Description("Luogo")]
        [Category(catGenerale)]
        public string Luogo
        {
          get { return getVarS("Luogo"); }
          set { setVar("Luogo", value); }
        }

        /// <summary>
        /// The name argument is ignored, and all six results are recomputed from the five inputs on
        /// every call.
        /// </summary>
        public override bool recalc(string name)
        {
          fattura = new FatturaProfessionista(Competenze, Spese, PercCassa, PercIVA, PercRitenuta);
          setVar("Imponibile", fattura.imponibileIVA);
          setVar("ImpCassa", fattura.cassa);
          setVar("ImpIVA", fattura.iva);
          setVar("ImpRitenuta", fattura.ritenuta);
          setVar("Netto", fattura.netto);
          setVar("Totale", fattura.totale);
          return true;
        }


        public override string find(Object sender, string varname, string value)
        {
          // For the two name fields, this opens a selection list over the anagrafica archive. It
          // returns the chosen Nominativo, or an empty string when the selection comes back null.
          if (varname.Equals("Intestatario") || varname.Equals("Cliente"))
          {
            csiAnagrafica a = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica",
                                                                                 (int)csiTypes.CSI_ANAGRAFICA, "", true, component.getCmpArchivio("anagrafica"), false);
            if (!Object.Equals(a, null))
              return a.Nominativo;
            else
              return "";
          }
          else
            return value;
        }


        [Description("Numero")]
        [Category(catGenerale)]
        public string Numero
        {
          get { return getVarS("Numero"); }
          set { setVar("Numero", value); }
        }

        [Description("Modello di fattura")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Modello
        {
          get { return getCheckString("Modello", "(non assegnato)"); }
          set { setVar("Modello", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Intestatario")]
        [Category(catGenerale)]
        [RefKey(2, "Anagrafica.Nominativo")]
        public string Intestatario
        {
          get { return getVarS("Intestatario"); }
          set { setVar("Intestatario", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Cliente")]
        [Category(catGenerale)]
        [RefKey(2, "Anagrafica.Nominativo")]
        public string Cliente
        {
          get { return getVarS("Cliente"); }
          set { setVar("Cliente", value); }
        }

        private csiAnagrafica getIntestatario()
        {
          // Finds the record whose Nominativo matches the issuer. The getters treat a null result
          // as no match.
          return (csiAnagrafica)component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", Intestatario);
        }

        private csiAnagrafica getCliente()
        {
          // Same lookup for the client name.
          return (csiAnagrafica)component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", Cliente);
        }


        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Oggetto")]
        [Category(catGenerale)]
        public string Oggetto
        {
          get { return getVarS("Oggetto"); }
          set { setVar("Oggetto", value); }
        }

        #region anagrafica

        [Description("Indirizzo")]
        [Category(catIntestatario)]
        public string IndirizzoIntestatario
        {
          get
          {
            // An empty issuer yields an empty string without touching the archive.
            if (Intestatario.Equals(""))
              return "";
            else
            {
              anagrafica = getIntestatario();
              // With no matching record the getter returns empty, and the stored variable keeps
              // whatever it held before.
              if (Object.Equals(anagrafica, null))
                return "";
              // Each read stores the record's field under the variable of the same name before
              // returning it, so reading the property also updates the store.
              setVar("IndirizzoIntestatario", anagrafica.Indirizzo);
              return anagrafica.Indirizzo;
            }
          }
        }
        [Description("Comune")]
        [Category(catIntestatario)]
        public string ComuneIntestatario
        {
          get
          {
            if (Intestatario.Equals(""))
              return "";
            else
            {
              anagrafica = getIntestatario();
              if (Object.Equals(anagrafica, null))
                return "";
              // Same lookup-and-store pattern as the address, for the municipality.
              setVar("ComuneIntestatario", anagrafica.Comune);
              return anagrafica.Comune;
            }
          }
        }
        [Description("Provincia")]
        [Category(catIntestatario)]
        public string ProvIntestatario
        {
          get
          {
            if (Intestatario.Equals(""))
              return "";
            else
            {
              anagrafica = getIntestatario();
              if (Object.Equals(anagrafica, null))
                return "";
              // Same pattern, for the province.
              setVar("ProvIntestatario", anagrafica.Provincia);
              return anagrafica.Provincia;
            }
          }
        }
        [Description("CAP")]
        [Category(catIntestatario)]
        public string CAPIntestatario
        {
          get
          {
            if (Intestatario.Equals(""))
              return "";
            else
            {
              anagrafica = getIntestatario();
              if (Object.Equals(anagrafica, null))
                return "";
              // Same pattern, for the postal code.
              setVar("CAPIntestatario", anagrafica.CAP);
              return anagrafica.CAP;
            }
          }
        }

        [Description("P.IVA")]
        [Category(catIntestatario)]
        public string PIVAIntestatario
        {
          get
          {
            if (Intestatario.Equals(""))
              return "";
            else
            {
              anagrafica = getIntestatario();
              if (Object.Equals(anagrafica, null))
                return "";
              // Same pattern, for the VAT number.
              setVar("PIVAIntestatario", anagrafica.PIVA);
              return anagrafica.PIVA;
            }
          }
        }
        [Description("Codice fiscale")]
        [Category(catIntestatario)]
        public string CF
        {
          get
          {
            if (Intestatario.Equals(""))
              return "";
            else
            {
              anagrafica = getIntestatario();
              if (Object.Equals(anagrafica, null))
                return "";
              // Same pattern, for the tax code, stored under the plain name "CF".
              setVar("CF", anagrafica.CF);
              return anagrafica.CF;
            }
          }
        }
        [Description("Email")]
        [Category(catIntestatario)]
        public string Email
        {
          get
          {
            if (Intestatario.Equals(""))
              return "";
            else
            {
              anagrafica = getIntestatario();
              if (Object.Equals(anagrafica, null))
                return "";
              // Same pattern, for the email, stored under "Email".
              setVar("Email", anagrafica.Email);
              return anagrafica.Email;
            }
          }
        }
        [Description("Telefono")]
        [Category(catIntestatario)]
        public string Telefono
        {
          get
          {
            if (Intestatario.Equals(""))
              return "";
            else
            {
              anagrafica = getIntestatario();
              if (Object.Equals(anagrafica, null))
                return "";
              setVar("Telefono", anagrafica.Telefono);
              return anagrafica.Telefono;
            }
          }
        }
        [Description("Fax")]
        [Category(catIntestatario)]
        public string Fax
        {
          get
          {
            if (Intestatario.Equals(""))
              return "";
            else
            {
              anagrafica = getIntestatario();
              if (Object.Equals(anagrafica, null))
                return "";
              setVar("Fax", anagrafica.Fax);
              return anagrafica.Fax;
            }
          }
        }

        
        [Description("Indirizzo")]
        [Category(catCliente)]
        public string IndirizzoCliente
        {
          get
          {
            if (Cliente.Equals(""))
              return "";
            else
            {
              // The client getters up to the postal code look up into a local variable, so they
              // leave the shared anagrafica field untouched.
              csiAnagrafica a = (csiAnagrafica)component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", Cliente);
              if (Object.Equals(a, null))
                return "";
              else
              {
                // As with the issuer, reading stores the client's address under IndirizzoCliente.
                setVar("IndirizzoCliente", a.Indirizzo);
                return a.Indirizzo;
              }
            }
          }
        }
        [Description("Comune")]
        [Category(catCliente)]
        public string ComuneCliente
        {
          get
          {
            if (Cliente.Equals(""))
              return "";
            else
            {
              csiAnagrafica a = (csiAnagrafica)component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", Cliente);
              if (Object.Equals(a, null))
                return "";
              else
              {
                setVar("ComuneCliente", a.Comune);
                return a.Comune;
              }
            }
          }
        }
        [Description("Provincia")]
        [Category(catCliente)]
        public string ProvCliente
        {
          get
          {
            if (Cliente.Equals(""))
              return "";
            else
            {
              csiAnagrafica a = (csiAnagrafica)component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", Cliente);
              if (Object.Equals(a, null))
                return "";
              else
              {
                setVar("ProvCliente", a.Provincia);
                return a.Provincia;
              }
            }
          }
        }
        [Description("CAP")]
        [Category(catCliente)]
        public string CAPCliente
        {
          get
          {
            if (Cliente.Equals(""))
              return "";
            else
            {
              csiAnagrafica a = (csiAnagrafica)component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", Cliente);
              if (Object.Equals(a, null))
                return "";
              else
              {
                setVar("CAPCliente", a.CAP);
                return a.CAP;
              }
            }
          }
        }
        [Description("P.IVA")]
        [Category(catCliente)]
        public string PIVACliente
        {
          get
          {
            if (Cliente.Equals(""))
              return "";
            else
            {
              // Unlike the other client getters, this one goes through getCliente and overwrites
              // the shared anagrafica field.
              anagrafica = getCliente();
              if (Object.Equals(anagrafica, null))
                return "";
              setVar("PIVACliente", anagrafica.PIVA);
              return anagrafica.PIVA;
            }
          }
        }

        #endregion

        [Description("Competenze [euro]")]
        [Category(catFattura)]
        public Double Competenze
        {
          // Changing an input does not update the amounts until recalc runs, either through action
          // 99 or through "Aggiorna".
          get { return getVarD("Competenze"); }
          set { setVar("Competenze", value); }
        }

        [Description("Rimborsi e spese [euro]")]
        [Category(catFattura)]
        public Double Spese
        {
          get { return getVarD("Spese"); }
          set { setVar("Spese", value); }
        }


        [DisplayName("Cassa di previdenza")]
        [Description("Cassa di previdenza [%]")]
        [Category(catAliquote)]
        public Double PercCassa
        {
          get { return getVarD("PercCassa"); }
          set { setVar("PercCassa", value); }
        }

        [DisplayName("IVA")]
        [Description("Aliquota IVA [%]")]
        [Category(catAliquote)]
        public Double PercIVA
        {
          get { return getVarD("PercIVA"); }
          set { setVar("PercIVA", value); }
        }

        [DisplayName("Ritenuta d'acconto")]
        [Description("Ritenuta d'acconto [%]")]
        [Category(catAliquote)]
        public Double PercRitenuta
        {
          get { return getVarD("PercRitenuta"); }
          set { setVar("PercRitenuta", value); }
        }


        [Description("Imponibile [euro]")]
        [Category(catImporti)]
        public Double Imponibile
        {
          // This and the other amount properties have no setters, and recalc is their only writer
          // in this class.
          get { return getVarD("Imponibile"); }
        }

        [DisplayName("Cassa di previdenza")]
        [Description("Importo cassa di previdenza [euro]")]
        [Category(catImporti)]
        [TypeConverter(typeof(Double2DecConverter))]
        public Double ImpCassa
        {
          get { return getVarD("ImpCassa"); }
        }

        [DisplayName("IVA")]
        [Description("Importo IVA [euro]")]
        [Category(catImporti)]
        public Double ImpIVA
        {
          get { return getVarD("ImpIVA"); }
        }

        [DisplayName("Ritenuta d'acconto")]
        [Description("Importo ritenuta d'acconto [euro]")]
        [Category(catImporti)]
        public Double ImpRitenuta
        {
          get { return getVarD("ImpRitenuta"); }
        }

        [Description("Totale fattura [euro]")]
        [Category(catImporti)]
        public Double Totale
        {
          get { return getVarD("Totale"); }
        }

        [Description("Netto da pagare [euro]")]
        [Category(catImporti)]
        public Double Netto
        {
          get { return getVarD("Netto"); }
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
          Dictionary<string, csiActionCommand> d = base.getCommands();
          csiActionCommand cmd = null;

          cmd = new csiActionCommand(component, this);
          cmd.bSend2obj = true;
          // The new command takes the number one past the base commands, so three base commands
          // give it number 4.
          cmd.cmd = (d.Count + 1);
          cmd.bRefreshView = false;
          cmd.ot_type = csiType();
          cmd.title = "Aggiorna";
          cmd.icon = 1087;
          cmd.bDataEditView = true;
          // The command is keyed by its title, which is how ExecuteAction recognises it through
          // getCommandKey.
          d.Add(cmd.title, cmd);

          return d;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
          string k = component.getCommandKey(getCommands(), action);
          // Action 99 is tested before the command key, and it passes param3 to recalc as the
          // changed field.
          if (action == 99)
          {
            recalc(param3);
            return true;
          }
          else if (k.Equals("Aggiorna"))
          {
            // recalc ignores "@refresh". The following call redraws the data edit views with the
            // new amounts.
            recalc("@refresh");
            component.UpdateDataEditViews(this);
            return true;
          }
          else
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

    }
}
