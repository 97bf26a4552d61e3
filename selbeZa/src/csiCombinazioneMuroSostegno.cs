/*
 * Defines a wall-check combination record and two foundation part types, all of which keep their
 * values as named variables on the owning component's data through getVar/setVar. A combination is
 * created through add, or edited in a property grid, where Nome, Analisi, Verifica and
 * Combinazione are the editable inputs. Analisi and Verifica offer drop-down lists from Muro's
 * static arrays, and Combinazione is picked from objects of type 140. The thrust, weight, inertia,
 * resultant, pressure and check values are read-only here; within this file only reset writes
 * them, setting its listed names to zero. getParameters hands back the parameters of the linked
 * type-140 combination when one is found by name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using static selbeZa.csiComponent;
using System.Data.Common;

#region csiCombinazioneMuroSostegno
namespace selbeZa
{
    /// <summary>
    /// Record of type 501: one named combination tying an analysis type and a check type to a
    /// type-140 load combination, plus the computed results for that case.
    /// </summary>
    public class csiCombinazioneMuroSostegno : csiObject
    {
#region Commands
        /// <summary>
        /// Static, so one array is shared by every instance in the process; it is not read or
        /// written anywhere else in this class.
        /// </summary>
        public static string[] _ListofAnalisi = null;
        /// <summary>
        /// Static and shared across all instances: refreshed by each call to init and read by the
        /// Combinazione getter as its fallback.
        /// </summary>
        public static string[] _ListofCombinazioni = null;
        #endregion

        #region Category
        /// <summary>
        /// Category labels group the read-only results in the property grid; their leading letters
        /// make the groups sort in this order.
        /// </summary>
        private const string catKSpinte = "K) Coeff. di Spinta";
        private const string catInerzie = "I) Inerzie";
        private const string catPesi = "P) Pesi";
        private const string catSpinteH = "S.1) Componente orizzontale spinte";
        private const string catSpinteV = "S.2) Componente verticale spinte";
        private const string catRisultanti = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";
        #endregion

        #region Converter
        /// <summary>
        /// Turns Analisi and Verifica into closed drop-down lists in the property grid. Exclusive
        /// returning true means only listed values can be picked, with no free typing.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            // Set to 'False' if you also want to allow free-entry
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            // Populate the combobox drop-down
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by the name of the property being edited. Any property other
                // than Analisi or Verifica that uses this converter gets null, so it has no list.
                if (context.PropertyDescriptor.Name.Equals("Analisi"))
                    return new StandardValuesCollection(Muro._ListofAnalisi);
                else if (context.PropertyDescriptor.Name.Equals("Verifica"))
                    return new StandardValuesCollection(Muro._ListofVerifica);
                else
                    return null;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Passes index 0 to the base and skips init, so the shared combination list is not
        /// refreshed. add uses this form and then creates the data row itself.
        /// </summary>
        public csiCombinazioneMuroSostegno(csiComponent component) : base(component, 0) { }
        public csiCombinazioneMuroSostegno(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Same as the index constructor, except that bInit set to false leaves the object
        /// uninitialised.
        /// </summary>
        public csiCombinazioneMuroSostegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Runs the base defaults first, so a new combination always starts enabled.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Disabilitato = false;
        }
        public override void init()
        {
            base.init();
            // Rebuilds the shared list from the Descrizione field of every type-140 object,
            // passing the current array and keeping the returned one. Since the field is static,
            // this refresh affects all instances.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 140, "Descrizione",false);
        }

        #endregion

        #region Overrides csiObject
        public override string objectName() { return "CombinazioneMuroSostegno"; }
        public override int csiType() { return 501; }
        /// <summary>
        /// In insert mode, a Nome already used by another type-501 record is rejected. In any mode,
        /// an empty Nome is rejected, and that check only runs once the duplicate test has passed.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }
        /// <summary>
        /// Invoked by the find editor for a property. Only Combinazione is handled: it opens a
        /// selection list of type-140 objects and returns the chosen object's Nome, or "" if
        /// nothing is chosen. For any other variable the current value is returned unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Combinazione"))
            {
                csiCombinazioneCaricoGEO _item = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                if (!Equals(_item, null))
                    return _item.Nome;
                return "";
            }
            return value;
        }

        #endregion

        #region static add
        /// <summary>
        /// Creates and registers a combination in one step. The row must exist before setDefault
        /// writes into it, and the caller's values are assigned after setDefault so that the
        /// defaults do not overwrite them. init is never called on this path, so the shared
        /// combination list stays as it was.
        /// </summary>
        public static csiCombinazioneMuroSostegno add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
        {
            csiCombinazioneMuroSostegno _item = new csiCombinazioneMuroSostegno(component);

            _item.createDataRow();
            _item.setDefault();
            _item.Nome = Nome;
            _item.Verifica = Verifica;
            _item.Analisi = Analisi;
            _item.Combinazione = comb;

            // Registration comes last, so the object joins the component only once all inputs are
            // set.
            component.addNewObject(_item);
            return _item;
        }

        #endregion

        #region Parameters
        /// <summary>
        /// Looks up the type-140 combination whose Nome equals Combinazione. If it is found, that
        /// object's parameter list is returned and the list built here is discarded. If it is not
        /// found, an empty list labelled with this record's Nome is returned.
        /// </summary>
        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList list = new csiParameter.ParametersList(Nome);
            // Carichi in fondazione 
            csiCombinazioneCaricoGEO cm = (csiCombinazioneCaricoGEO)component.getObject(140, "Nome", Combinazione);
            if (!Equals(cm, null))
                return cm.getParameters();
            return list;
        }
        /// <summary>
        /// Zeroes the stored result values named below, such as the thrust coefficients, weights,
        /// inertias, thrust components, resultants, foundation pressures and check values, so they
        /// read as 0 through their getters.
        /// </summary>
        public void reset()
        {
            // Coefficienti di spinta
            setVar("ka", 0);        // Spinta Attiva Statica
            setVar("ksisma", 0);    // Spinta Attiva Sismica
             // Forze resistenti
             // Peso 
            setVar("Gm", 0);
            setVar("Ppt", 0);
            // Forze Inerziali
            setVar("InerziaGmV", 0);
            setVar("InerziaPptV", 0);
            setVar("InerziaGmH", 0);
            setVar("InerziaPptH", 0);
            // Forze Instabilizzanti
            // Spinta 
            setVar("SpintaT_H", 0);
            setVar("SpintaQ_H", 0);
            setVar("SpintaC_H", 0);
            setVar("SpintaA_H", 0);
            setVar("SpintaW_H", 0);
            setVar("SpintaS_H", 0);
            setVar("SpintaG_H", 0);
            setVar("SpintaT_V", 0);
            setVar("SpintaQ_V", 0);
            setVar("SpintaC_V", 0);
            setVar("SpintaA_V", 0);
            setVar("SpintaS_V", 0);
            setVar("SpintaG_V", 0);
            // Risultanti
            setVar("Snv", 0);
            setVar("Taglio", 0);
            // Pressione fondazione
            setVar("QQ1", 0);
            setVar("QQ2", 0);
            // Verifiche
            setVar("Rd", 0);
            setVar("Ed", 0);
            setVar("k", 0);
        }
        #endregion

        #region Properties
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // The value is stored only if checkPrimaryKey accepts it. Otherwise showPrimaryKey
                // is called and the previous Nome is kept.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }
        [Description("Abilita/Disabilita la combinazione")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            // Reads the raw string first, so that a missing ("") or "0" value counts as false
            // without going through the boolean conversion. For example, "" gives false, while any
            // other text is passed to getVarB.
            get
            {
                string a = getVarS("Disabilitato");
                if (a.Equals("0") || a.Equals(""))
                    return false;
                else
                    return getVarB("Disabilitato");
            }
            set { setVar("Disabilitato", value); }
        }
        [Description("Tipo di analisi")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Analisi
        {
            // Falls back to the first entry of Muro._ListofAnalisi, the same array that feeds the
            // drop-down list.
            get { return getCheckString("Analisi", Muro._ListofAnalisi[0]); }
            set { setVar("Analisi", value); }
        }
        [Description("Tipo di verifica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Verifica
        {
            // Falls back to the first entry of Muro._ListofVerifica, the list shown by
            // objStringConverter.
            get { return getCheckString("Verifica", Muro._ListofVerifica[0]); }
            set { setVar("Verifica", value); }
        }
        [Description("Combinazione")]
        [Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Combinazione
        {
            // With no shared list, or an empty one, the getter returns "" outright. Otherwise the
            // first Descrizione in the list is passed as the fallback to getCheckString. Values
            // chosen through find are Nome values, and getParameters looks objects up by Nome.
            get { if (_ListofCombinazioni != null && _ListofCombinazioni.Length > 0) return getCheckString("Combinazione", _ListofCombinazioni[0]); else return ""; }
            // No check on the value is made here; validity is tested only when getParameters looks
            // the name up.
            set { setVar("Combinazione", value); }
        }
        /// <summary>
        /// This and the properties that follow have getters only, so the property grid shows them
        /// as read-only. Writes go through setVar by name, as reset does.
        /// </summary>
        [Description("Coeff. spinta attiva statiche")]
        [Category(catKSpinte)]
        [Decimal(3)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ka { get { return getVarD("ka"); } }
        [Description("Coeff. spinta attiva in condizioni sismiche")]
        [Decimal(3)]
        [Category(catKSpinte)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ksisma { get { return getVarD("ksisma"); } }
        [Description("Peso del muro")]
        [DisplayName("Peso muro")]
        [Category(catPesi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Gm { get { return getVarD("Gm"); } }
        [Description("Peso del terreno stabilizzante")]
        [DisplayName("Peso terreno")]
        [Category(catPesi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Ppt { get { return getVarD("Ppt"); } }
        /// <summary>
        /// Ppq is not among the names that reset sets to zero.
        /// </summary>
        [Description("Peso del sovraccarico stabilizzante")]
        [DisplayName("Peso sovraccarico")]
        [Category(catPesi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Ppq { get { return getVarD("Ppq"); } }
        [Description("Componente verticale dell'inerzia del muro")]
        [DisplayName("Inerzia muro verticale")]
        [Category(catInerzie)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double InerziaGmV { get { return getVarD("InerziaGmV"); } }
        [Description("Componente verticale dell'inerzia del terrapieno")]
        [DisplayName("Inerzia terrapieno verticale")]
        [Category(catInerzie)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double InerziaPptV { get { return getVarD("InerziaPptV"); } }
        [Description("Componente orizzontale dell'inerzia del muro")]
        [DisplayName("Inerzia muro orizzontale")]
        [Category(catInerzie)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double InerziaGmH { get { return getVarD("InerziaGmH"); } }
        [Description("Componente orizzontale dell'inerzia del terrapieno")]
        [DisplayName("Inerzia terrapieno orizzontale")]
        [Category(catInerzie)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double InerziaPptH { get { return getVarD("InerziaPptH"); } }
        [Description("Componente orizzontale spinta del terreno")]
        [DisplayName("Spinta terreno")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaT_H { get { return getVarD("SpintaT_H"); } }
        [Description("Componente orizzontale spinta del sovraccarico")]
        [DisplayName("Spinta sovraccarico")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaQ_H { get { return getVarD("SpintaQ_H"); } }
        [Description("Componente orizzontale spinta coesione")]
        [DisplayName("Spinta coesione")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaC_H { get { return getVarD("SpintaC_H"); } }
        /// <summary>
        /// SpintaN_H and SpintaN_V are read here but are not among the names reset writes.
        /// </summary>
        [Description("Componente orizzontale spinta negativa")]
        [DisplayName("Spinta negativa")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaN_H { get { return getVarD("SpintaN_H"); } }
        [Description("Componente orizzontale spinta attiva")]
        [DisplayName("Spinta attiva")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaA_H { get { return getVarD("SpintaA_H"); } }
        [Description("Spinta idrostatica")]
        [DisplayName("Spinta idrostatica")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaW_H { get { return getVarD("SpintaW_H"); } }
        [Description("Componente orizzontale spinta sismica")]
        [DisplayName("Spinta sismica")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.kN, uSdM.kN)]
        public double SpintaS_H { get { return getVarD("SpintaS_H"); } }
        /// <summary>
        /// The global horizontal thrust is stored as its own variable. This class does not compute
        /// it from the other components.
        /// </summary>
        [Description("Componente orizzontale spinta globale")]
        [DisplayName("Spinta globale")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaG_H { get { return getVarD("SpintaG_H"); } }
        [Description("Componente verticale spinta del terreno")]
        [DisplayName("Spinta terreno")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaT_V { get { return getVarD("SpintaT_V"); } }
        [Description("Componente verticale spinta del sovraccarico")]
        [DisplayName("Spinta sovraccarico")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaQ_V { get { return getVarD("SpintaQ_V"); } }
        [Description("Componente verticale spinta coesione")]
        [DisplayName("Spinta coesione")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaC_V { get { return getVarD("SpintaC_V"); } }
        [Description("Componente verticale spinta negativa")]
        [DisplayName("Spinta negativa")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaN_V { get { return getVarD("SpintaN_V"); } }
        [Description("Componente verticale spinta attiva")]
        [DisplayName("Spinta attiva")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaA_V { get { return getVarD("SpintaA_V"); } }
        [Description("Componente verticale spinta sismica")]
        [DisplayName("Spinta sismica")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaS_V { get { return getVarD("SpintaS_V"); } }
        [Description("Componente verticale spinta globale")]
        [DisplayName("Spinta globale")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaG_V { get { return getVarD("SpintaG_V"); } }
        /// <summary>
        /// Shown as "N" in the grid; the total of the vertical forces as stored by name.
        /// </summary>
        [Description("Risultante delle forze verticali")]
        [DisplayName("N")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Snv { get { return getVarD("Snv"); } }
        /// <summary>
        /// Has no DisplayName, so the grid shows the property name Taglio, with "T" as its
        /// description.
        /// </summary>
        [Description("T")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Taglio { get { return getVarD("Taglio"); } }
        /// <summary>
        /// QQ1 and QQ2 carry kNm unit attributes, unlike the kN forces above.
        /// </summary>
        [Description("Pressione max sul terreno di fondazione\r\nverifica portanza")]
        [DisplayName("Pressione max")]
        [Category(catPressioniFondazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kNm, uSdM.kNm)]
        public double QQ1 { get { return getVarD("QQ1"); } }
        [Description("Pressione min sul terreno di fondazione\r\nverifica portanza")]
        [DisplayName("Pressione min")]
        [Category(catPressioniFondazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kNm, uSdM.kNm)]
        public double QQ2 { get { return getVarD("QQ2"); } }
        /// <summary>
        /// AltezzaC is not among the names that reset sets to zero.
        /// </summary>
        [Description("Altezza critica in caso di presenza di coesione")]
        [DisplayName("Altezza critica")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double AltezzaC { get { return getVarD("AltezzaC"); } }
        [Description("Resistenza di progetto")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rd { get { return getVarD("Rd"); } }
        [Description("Azione di progetto")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ed { get { return getVarD("Ed"); } }
        /// <summary>
        /// Stored check value k, shown next to Rd and Ed. This class does not derive it from them.
        /// </summary>
        [Description("Coefficiente di sicurezza per la verifica")]
        [DisplayName("Coefficiente di Sicurezza")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double k { get { return getVarD("k"); } }

        #endregion
    }
}
#endregion

#region csiFondazioneMonteMuroSostegno
namespace selbeZa
{
    /// <summary>
    /// Foundation part of type 469. It takes all its behaviour from
    /// csiStrutturaAMensolaMuroSostegno and only sets its own object name, type code and icon;
    /// getIcon returns 101 for every mode.
    /// </summary>
    public class csiFondazioneMonteMuroSostegno : csiStrutturaAMensolaMuroSostegno
    {
        /// <summary>
        /// Same constructor pattern as the combination class: index 0 with no init, an explicit
        /// index with init, or an explicit index with optional init.
        /// </summary>
        public csiFondazioneMonteMuroSostegno(csiComponent component) : base(component, 0) { }
        public csiFondazioneMonteMuroSostegno(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiFondazioneMonteMuroSostegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override string objectName() { return "FondazioneMonteMuroSostegno"; }
        public override int csiType() { return 469; }
        public override int getIcon(int mode)
        {
            return 101;
        }
    }
}
#endregion

#region csiFondazioneValleMuroSostegno
namespace selbeZa
{
    /// <summary>
    /// Foundation part of type 470. Apart from its name and type code it matches the type-469
    /// class, including the fixed icon 101.
    /// </summary>
    public class csiFondazioneValleMuroSostegno : csiStrutturaAMensolaMuroSostegno
    {
        public csiFondazioneValleMuroSostegno(csiComponent component) : base(component, 0) { }
        public csiFondazioneValleMuroSostegno(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiFondazioneValleMuroSostegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override string objectName() { return "FondazioneValleMuroSostegno"; }
        public override int csiType() { return 470; }
        public override int getIcon(int mode)
        {
            return 101;
        }
    }
}
#endregion
