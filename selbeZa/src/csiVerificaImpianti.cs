/*
 * Models installation-inspection records and one commission-member record as objects whose
 * property values sit in the base class's keyed store. Values are read with getVarD, getVarI,
 * getVarS or getCheckString and written with setVar, using the property's own name as the key.
 * Each inspection class fixes a type code, object name and icon, and lists its checks as ProvaN
 * strings; a nested objStringConverter makes the property editor offer only the entries of
 * _ListofEsitoProva for those checks. Two-argument constructors call init(), which passes the new
 * object to component.setDefault, while single-argument ones pass index 0 and mostly skip it.
 * csiVerificaImpiantoAntincendio reuses the nine checks of csiVerificaImpiantoAntifurto by
 * inheritance, and csiCommissarioGara ties its Nominativo to CSI_ANAGRAFICA records and serves
 * actions 1 and 2 in ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Checklist whose display strings concern gas appliances: one power value, five ProvaN checks,
    /// and a count-and-description pair each for cooking, water-heating and heating appliances.
    /// </summary>
    public class csiVerificaImpiantoGas : csiVerificaImpianto
    {
        /// <summary>
        /// Passes index 0 and does not call init, so component.setDefault never sees an object
        /// built this way.
        /// </summary>
        public csiVerificaImpiantoGas(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// init runs after the base constructor has finished, so setDefault receives an object
        /// whose base state is already set up; because init is virtual, a subclass override would
        /// be the one that runs here.
        /// </summary>
        public csiVerificaImpiantoGas(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Hands this instance to the owning component; in this class the call is reached only from
        /// the two-argument constructor.
        /// </summary>
        public override void init()
        {
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "VerificaImpiantoGas";
        }

        /// <summary>
        /// Fixed type code; the six inspection classes in this file return 231 to 236, one value
        /// each.
        /// </summary>
        public override int  csiType()
        {
            return 231;
        }

        /// <summary>
        /// mode is ignored, so every mode gets the same icon number.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 1125;
        }

        /// <summary>
        /// Stored as a double under the key "Potenza"; selneNorDoubleConverter handles the text
        /// conversion in the property editor, and the key string must be spelled the same in the
        /// getter and the setter.
        /// </summary>
        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza termica complessiva")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Potenza
        {
            get
            {
                return getVarD("Potenza");
            }
            set
            {
                setVar("Potenza", value);
            }
        }
        /// <summary>
        /// Every ProvaN property follows one pattern: the key equals the property name, the
        /// category groups it in the editor, and objStringConverter supplies the allowed outcomes
        /// because it matches on the "Prova" name prefix, so renaming a property away from that
        /// prefix removes its drop-down.
        /// </summary>
        [DisplayName("Accertata l'esistenza della ventilazione e l'idoneità dei locali")]
        [Category("B) Verifiche")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova1
        {
            get
            {
                // The first entry of _ListofEsitoProva is passed alongside the key, so the outcome
                // list must hold at least one entry or the [0] index fails before getCheckString
                // is even called.
                return getCheckString("Prova1", _ListofEsitoProva[0]);
            }
            set
            {
                setVar("Prova1", value);
            }
        }
        [DisplayName("Accertato l'esistenza e l'idoneità dell'areazione dei locali e di eventuali gas non combusti degli apparecchi di cottura")]
        [Category("B) Verifiche")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova2
        {
            get
            {
                return getCheckString("Prova2", _ListofEsitoProva[0]);
            }
            set
            {
                setVar("Prova2", value);
            }
        }
        [DisplayName("Verificata l'efficienza dell'impianto di addolcimento/depurazione")]
        [Category("B) Verifiche")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova3
        {
            get
            {
                return getCheckString("Prova3", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova3", value);
            }
        }
        [DisplayName("Effettuata la verifica di tenuta dell'impianto interno di adduzione del gas")]
        [Category("B) Verifiche")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova4
        {
            get
            {
                return getCheckString("Prova4", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova4", value);
            }
        }
        [DisplayName("Accertata l'esistenza e la funzionalità dei sistemi di sorveglianza di fiamma")]
        [Category("B) Verifiche")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova5
        {
            get
            {
                return getCheckString("Prova5", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova5", value);
            }
        }

        /// <summary>
        /// The getter and setter add no range check of their own; whatever int is passed goes
        /// straight to setVar.
        /// </summary>
        [DisplayName("Numero apparecchi di cottura")]
        [Category("C) Apparecchi")]
        public int NumAppCottura
        {
            get
            {
                return getVarI("NumAppCottura");
            }
            set
            {
                setVar("NumAppCottura", value);
            }
        }

        [DisplayName("Tipo e modello degli apparecchi di cottura")]
        [Category("C) Apparecchi")]
        public string Cottura
        {
            get
            {
                return getVarS("Cottura");
            }
            set
            {
                setVar("Cottura", value);
            }
        }

        [DisplayName("Numero di apparecchi scalda acqua")]
        [Category("C) Apparecchi")]
        public int NumAppScaldaAcqua
        {
            get
            {
                return getVarI("NumAppScaldaAcqua");
            }
            set
            {
                setVar("NumAppScaldaAcqua", value);
            }
        }

        [DisplayName("Tipo e modello degli apparecchi scalda acqua")]
        [Category("C) Apparecchi")]
        public string ScaldaAcqua
        {
            get
            {
                return getVarS("ScaldaAcqua");
            }
            set
            {
                setVar("ScaldaAcqua", value);
            }
        }

        [DisplayName("Numero di apparecchi di riscaldamento")]
        [Category("C) Apparecchi")]
        public int NumAppRiscaldamento
        {
            get
            {
                return getVarI("NumAppRiscaldamento");
            }
            set
            {
                setVar("NumAppRiscaldamento", value);
            }
        }

        [DisplayName("Tipo e modello degli apparecchi di riscaldamento")]
        [Category("C) Apparecchi")]
        public string Riscaldamento
        {
            get
            {
                return getVarS("Riscaldamento");
            }
            set
            {
                setVar("Riscaldamento", value);
            }
        }

        /// <summary>
        /// Converter named by the Prova attributes above; inside this class the name resolves to
        /// this nested type, not to the same-named ones in the sibling classes. Because it reads
        /// _ListofEsitoProva with no instance at hand, that list must be a static member reachable
        /// from the base.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive standard values make the property editor show a closed drop-down rather
            /// than a free-text field.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only properties whose names begin with "Prova" get the outcome list; for any
                // other property the null return means no standard values are offered.
                if (context.PropertyDescriptor.Name.StartsWith("Prova")) return new TypeConverter.StandardValuesCollection(_ListofEsitoProva);
                return null;
            }
        }
    }

    /// <summary>
    /// Electrical checklist: power and floor-area values, nineteen ProvaN checks spread over four B
    /// categories, and a numeric earth-resistance reading placed next to the Prova19 check.
    /// </summary>
    public class csiVerificaImpiantoElettrico : csiVerificaImpianto
    {
        public csiVerificaImpiantoElettrico(csiComponent component)
            : base(component, 0)
        {
        }

        public csiVerificaImpiantoElettrico(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void init()
        {
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "VerificaImpiantoElettrico";
        }

        public override int csiType()
        {
            return 232;
        }

        public override int getIcon(int mode)
        {
            return 1124;
        }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza impegnata")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Potenza
        {
            get
            {
                return getVarD("Potenza");
            }
            set
            {
                setVar("Potenza", value);
            }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie immobile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Superficie
        {
            get
            {
                return getVarD("Superficie");
            }
            set
            {
                setVar("Superficie", value);
            }
        }


        /// <summary>
        /// The category text prefixes B.1 to B.4 keep these groups in order after "A) Generale",
        /// because the property editor sorts categories by their text.
        /// </summary>
        [DisplayName("Dotato di sezionamento e protezione contro le sovracorrenti poste all'origine dell'impianto")]
        [Category("B.1) Verifiche visive obbligatorie")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova1
        {
            get
            {
                return getCheckString("Prova1", _ListofEsitoProva[0]);
            }
            set
            {
                setVar("Prova1", value);
            }
        }
        [DisplayName("Protezione contro i contatti diretti")]
        [Category("B.1) Verifiche visive obbligatorie")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova2
        {
            get
            {
                return getCheckString("Prova2", _ListofEsitoProva[0]);
            }
            set
            {
                setVar("Prova2", value);
            }
        }
        [DisplayName("Protezione contro i contatti indiretti")]
        [Category("B.1) Verifiche visive obbligatorie")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova3
        {
            get
            {
                return getCheckString("Prova3", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova3", value);
            }
        }
        [DisplayName("Protezione contro interruttore differenziale avente corrente differenziale nominale non superiore a 30mA")]
        [Category("B.1) Verifiche visive obbligatorie")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova4
        {
            get
            {
                return getCheckString("Prova4", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova4", value);
            }
        }
        [DisplayName("Prove interruttori differenziali")]
        [Category("B.2) Verifiche strumentali obbligatorie")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova5
        {
            get
            {
                return getCheckString("Prova5", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova5", value);
            }
        }
        [DisplayName("Scelta e taratura dei dispositivi di protezione")]
        [Category("B.3) Verifiche visive integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova6
        {
            get
            {
                return getCheckString("Prova6", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova6", value);
            }
        }
        [DisplayName("Corretta installazione dei dispositivi di sezionamento e comando")]
        [Category("B.3) Verifiche visive integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova7
        {
            get
            {
                return getCheckString("Prova7", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova7", value);
            }
        }
        [DisplayName("Corretta identificazione degli interruttori (codice dei colori)")]
        [Category("B.3) Verifiche visive integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova8
        {
            get
            {
                return getCheckString("Prova8", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova8", value);
            }
        }
        [DisplayName("Identificazione dei circuiti")]
        [Category("B.3) Verifiche visive integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova9
        {
            get
            {
                return getCheckString("Prova9", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova9", value);
            }
        }
        [DisplayName("Idoneità delle connessioni")]
        [Category("B.3) Verifiche visive integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova10
        {
            get
            {
                return getCheckString("Prova10", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova10", value);
            }
        }
        [DisplayName("Accessibilità dell'impianto per la manutenzione")]
        [Category("B.3) Verifiche visive integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova11
        {
            get
            {
                return getCheckString("Prova11", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova11", value);
            }
        }
        [DisplayName("Scelta delle condutture (portata e caduta di tensione)")]
        [Category("B.4) Verifiche strumentali integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova12
        {
            get
            {
                return getCheckString("Prova12", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova12", value);
            }
        }
        [DisplayName("Continuità dei conduttori PE ed equipotensiali EQP ed EQS")]
        [Category("B.4) Verifiche strumentali integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova13
        {
            get
            {
                return getCheckString("Prova13", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova13", value);
            }
        }
        [DisplayName("Resistenza di isolamento (R+N)/PE")]
        [Category("B.4) Verifiche strumentali integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova14
        {
            get
            {
                return getCheckString("Prova14", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova14", value);
            }
        }
        [DisplayName("Rilevamento corrente cortocircuito")]
        [Category("B.4) Verifiche strumentali integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova15
        {
            get
            {
                return getCheckString("Prova15", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova15", value);
            }
        }
        [DisplayName("Prove di polarità interruttori unipolari sulla fase nei circuiti fase-neutro")]
        [Category("B.4) Verifiche strumentali integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova16
        {
            get
            {
                return getCheckString("Prova16", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova16", value);
            }
        }
        [DisplayName("Controllo nel senso ciclico delle fasi")]
        [Category("B.4) Verifiche strumentali integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova17
        {
            get
            {
                return getCheckString("Prova17", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova17", value);
            }
        }
        [DisplayName("Prove di funzionamento")]
        [Category("B.4) Verifiche strumentali integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova18
        {
            get
            {
                return getCheckString("Prova18", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova18", value);
            }
        }

        [DisplayName("Misura della resistenza di terra")]
        [Category("B.4) Verifiche strumentali integrative")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova19
        {
            get
            {
                return getCheckString("Prova19", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova19", value);
            }
        }

        /// <summary>
        /// Kept apart from the Prova19 outcome: that check stores a list entry, this stores a
        /// double under "Resistenza", and nothing here ties one value to the other.
        /// </summary>
        [DisplayName("Resistenza di terra in ohm")]
        [Category("B.4) Verifiche strumentali integrative")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Resistenza
        {
            get
            {
                return getVarD("Resistenza");
            }
            set
            {
                setVar("Resistenza", value);
            }
        }
        /// <summary>
        /// Same body as the gas class's converter; a change to how outcomes are offered has to be
        /// repeated in every nested copy, including those in the antenna and anti-theft classes.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.StartsWith("Prova")) return new TypeConverter.StandardValuesCollection(_ListofEsitoProva);
                return null;
            }
        }
    }

    /// <summary>
    /// Adds no properties of its own, so its editor shows only what csiVerificaImpianto exposes; it
    /// differs from its siblings only in name, type code 233 and icon.
    /// </summary>
    public class csiVerificaImpiantoRiscaldamento : csiVerificaImpianto
    {
        public csiVerificaImpiantoRiscaldamento(csiComponent component)
            : base(component, 0)
        {
        }

        public csiVerificaImpiantoRiscaldamento(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void init()
        {
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "VerificaImpiantoRiscaldamento";
        }

        public override int csiType()
        {
            return 233;
        }

        public override int getIcon(int mode)
        {
            return 1127;
        }
    }


    /// <summary>
    /// Antenna checklist with five ProvaN checks; two of them carry a Description attribute, which
    /// the property editor shows as help text for the selected item.
    /// </summary>
    public class csiVerificaImpiantoAntenna : csiVerificaImpianto
    {
        public csiVerificaImpiantoAntenna(csiComponent component)
            : base(component, 0)
        {
        }

        public csiVerificaImpiantoAntenna(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void init()
        {
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "VerificaImpiantoAntenna";
        }

        public override int csiType()
        {
            return 234;
        }

        public override int getIcon(int mode)
        {
            return 1123;
        }

        [DisplayName("Situazione di autoprotezione dell'immobile")]
        [Description("Protezione contro le scariche atmosferiche")]
        [Category("B) Verifiche")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova1
        {
            get
            {
                return getCheckString("Prova1", _ListofEsitoProva[0]);
            }
            set
            {
                setVar("Prova1", value);
            }
        }
        [DisplayName("Adeguata sezione del palo")]
        [Category("B) Verifiche")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova2
        {
            get
            {
                return getCheckString("Prova2", _ListofEsitoProva[0]);
            }
            set
            {
                setVar("Prova2", value);
            }
        }
        [DisplayName("Adeguato controventamento del palo")]
        [Description("Ancoraggi del palo")]
        [Category("B) Verifiche")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova3
        {
            get
            {
                return getCheckString("Prova3", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova3", value);
            }
        }
        [DisplayName("Equipotenzialità dell'impianto")]
        [Category("B) Verifiche")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova4
        {
            get
            {
                return getCheckString("Prova4", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova4", value);
            }
        }
        [DisplayName("Corretta calibratura dell'impianto")]
        [Category("B) Verifiche")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova5
        {
            get
            {
                return getCheckString("Prova5", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova5", value);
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
                if (context.PropertyDescriptor.Name.StartsWith("Prova")) return new TypeConverter.StandardValuesCollection(_ListofEsitoProva);
                return null;
            }
        }
    }

    /// <summary>
    /// Anti-theft checklist with nine ProvaN checks, five in B.1 and four in B.2;
    /// csiVerificaImpiantoAntincendio derives from this class and so shows the same nine checks
    /// with the same labels.
    /// </summary>
    public class csiVerificaImpiantoAntifurto : csiVerificaImpianto
    {
        public csiVerificaImpiantoAntifurto(csiComponent component)
            : base(component, 0)
        {
        }

        public csiVerificaImpiantoAntifurto(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void init()
        {
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "VerificaImpiantoAntifurto";
        }

        public override int csiType()
        {
            return 235;
        }

        public override int getIcon(int mode)
        {
            return 1121;
        }
        [DisplayName("Idonea calibratura dell'impianto")]
        [Category("B.1) Verifiche visive")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova1
        {
            get
            {
                return getCheckString("Prova1", _ListofEsitoProva[0]);
            }
            set
            {
                setVar("Prova1", value);
            }
        }
        [DisplayName("Idoneità degli apparati di rilevazione in base al luogo di installazione")]
        [Category("B.1) Verifiche visive")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova2
        {
            get
            {
                return getCheckString("Prova2", _ListofEsitoProva[0]);
            }
            set
            {
                setVar("Prova2", value);
            }
        }
        [DisplayName("Idoneità dei dispositivi senza filo alle norme vigenti all'epoca dell'impianto")]
        [Category("B.1) Verifiche visive")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova3
        {
            get
            {
                return getCheckString("Prova3", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova3", value);
            }
        }
        [DisplayName("Sufficienti numero degli apparati in relazione alla copertura")]
        [Category("B.1) Verifiche visive")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova4
        {
            get
            {
                return getCheckString("Prova4", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova4", value);
            }
        }
        [DisplayName("Presenza ed idoneità dei dispositivi di segnalazione di allarme")]
        [Description("Sirene lampeggianti, combinatori telefonici")]
        [Category("B.1) Verifiche visive")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova5
        {
            get
            {
                return getCheckString("Prova5", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova5", value);
            }
        }
        [DisplayName("Verifica del funzionamento dei dispositivi di rilevazione")]
        [Category("B.2) Verifiche strumentali")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova6
        {
            get
            {
                return getCheckString("Prova6", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova6", value);
            }
        }
        [DisplayName("Verifica del funzionamento dei dispositivi di segnalazione")]
        [Description("sirene lampeggianti, combinatori telefonici")]
        [Category("B.2) Verifiche strumentali")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova7
        {
            get
            {
                return getCheckString("Prova7", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova7", value);
            }
        }
        [DisplayName("Verifica del funzionamento complessivo dell'impianto")]
        [Category("B.2) Verifiche strumentali")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova8
        {
            get
            {
                return getCheckString("Prova8", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova8", value);
            }
        }
        [DisplayName("Verifica autonomia batteria tampone")]
        [Category("B.2) Verifiche strumentali")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova9
        {
            get
            {
                return getCheckString("Prova9", _ListofEsitoProva[0]);
            }

            set
            {
                setVar("Prova9", value);
            }
        }
        /// <summary>
        /// The derived fire class declares no converter, so the TypeConverter attributes on the
        /// inherited Prova properties keep pointing at this type.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.StartsWith("Prova")) return new TypeConverter.StandardValuesCollection(_ListofEsitoProva);
                return null;
            }
        }
    }

    /// <summary>
    /// Inherits every Prova property and the converter from the anti-theft class and overrides only
    /// init, the object name, type code 236 and the icon.
    /// </summary>
    public class csiVerificaImpiantoAntincendio : csiVerificaImpiantoAntifurto
    {
        /// <summary>
        /// Unlike the other single-argument constructors, this one forwards to the base
        /// two-argument constructor, which calls init; since init is virtual, that call already
        /// runs this class's override.
        /// </summary>
        public csiVerificaImpiantoAntincendio(csiComponent component)
    : base(component, 0)
        {
        }

        /// <summary>
        /// The base constructor has already called init through virtual dispatch, so
        /// component.setDefault(this) runs twice for objects built here: once from the base and
        /// once from the line below.
        /// </summary>
        public csiVerificaImpiantoAntincendio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Body matches the anti-theft override; in both, the object passed to setDefault is this
        /// instance, whose runtime type is this class.
        /// </summary>
        public override void init()
        {
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "VerificaImpiantoAntincendio";
        }

        public override int csiType()
        {
            return 236;
        }

        public override int getIcon(int mode)
        {
            return 1122;
        }
    }


    /// <summary>
    /// Record holding a single stored value, Nominativo, chosen from CSI_ANAGRAFICA records; it
    /// offers one command and handles actions that open type-335 objects filtered by that value or
    /// print through the "Gare" subcomponent.
    /// </summary>
    public class csiCommissarioGara : csiObject
    {
        public csiCommissarioGara(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Only this constructor runs init; the single-argument one passes index 0 and stops there.
        /// </summary>
        public csiCommissarioGara(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// After the base defaults, copies values from the object the component returns for type
        /// code 333; copyFrom then casts that object to csiCommissarioGara, so the lookup has to
        /// yield this type.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        /// <summary>
        /// Unlike the inspection classes, init does not call component.setDefault; it only calls
        /// component.updateAnagrafica with the key "Nominativo" and false.
        /// </summary>
        public override void init()
        {
            component.updateAnagrafica("Nominativo", false);
        }
        public override string objectName()
        {
            return "CommissarioGara";
        }

        public override int csiType()
        {
            return 333;
        }

        public override int getIcon(int mode)
        {
            return 1114;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when the argument is some other csiObject
            // subtype, and by then the base copy has already run; a null argument passes the cast.
            csiCommissarioGara c = ((csiCommissarioGara)csiObj);
        }
        /// <summary>
        /// Every mode returns the true check, so getCheck never reports a problem for this object.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Only "Nominativo" triggers a lookup; for every other varname the incoming value is
        /// returned unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Nominativo"))
            {
                // Opens a list of CSI_ANAGRAFICA objects; the result is cast to csiAnagrafica, so
                // the selector must return that type or null.
                csiAnagrafica pers = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", true);
                // When the selection yields null the result is an empty string, not the previous
                // value, so the field ends up cleared.
                if (!object.Equals(pers, null)) return pers.Nominativo;
                return "";
            }
            else return value;
        }
        /// <summary>
        /// Builds a new dictionary on every call, keyed by the command title; a second command with
        /// the same title would make Add throw ArgumentException.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> atipoActions = new Dictionary<string, csiActionCommand>();
            csiActionCommand newActCmd = null;
            newActCmd = new csiActionCommand(component, this);
            newActCmd.bSend2obj = true;
            // Uses the same value as case 2 of ExecuteAction below.
            newActCmd.cmd = 2;
            newActCmd.ot_type = csiType();
            newActCmd.title = "Visualizza Matrici";
            newActCmd.bDataEditView = true;
            newActCmd.bDataListView = true;
            newActCmd.icon = 1116;
            atipoActions.Add(newActCmd.title, newActCmd);
            return atipoActions;
        }

        /// <summary>
        /// Action 1 opens type-335 objects filtered by Nominativo and returns true; action 2 asks
        /// the "Gare" subcomponent to print and returns false; every other action number falls
        /// through to false.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (action)
            {
                case 1:
                    // A fresh command object on each call, so settings from earlier calls never
                    // carry over.
                    csiActionCommand aComm = new csiActionCommand(component, this);
                    aComm.cmd = 1;
                    aComm.ot_type = 335;
                    // Builds the filter as a quoted literal: a null Nominativo becomes an empty
                    // string and each single quote is doubled, so abc'd gives Commissario='abc''d'
                    // and the literal stays closed.
                    aComm.filter = "Commissario='" + (this.Nominativo ?? "").Replace("'", "''") + "'";
                    aComm.title = "Assegnazione punteggi";
                    aComm.bDataEditView = true;
                    aComm.bDataListView = true;
                    aComm.icon = 85;
                    component.handleCommand(aComm);
                    return true;
                case 2:
                    ISubComponent appGare = component.getSubComp("Gare");
                    // Without a "Gare" subcomponent nothing is printed; either way the case breaks
                    // and the method returns false.
                    if (!object.Equals(appGare, null)) appGare.printDocument(2, "Visualizza matrici", 0);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Edited through edsFindObjectEditor and stored as plain text; getNominativo and the
        /// action-1 filter both match against this exact string.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Nominativo")]
        [Category("A) Generale")]
        public string Nominativo
        {
            get
            {
                return getVarS("Nominativo");
            }
            set
            {
                setVar("Nominativo", value);
            }
        }

        /// <summary>
        /// Looks up the CSI_ANAGRAFICA object whose "Nominativo" equals this record's Nominativo;
        /// the cast requires the component to return a csiAnagrafica or null.
        /// </summary>
        private csiAnagrafica getNominativo()
        {
            return (csiAnagrafica)component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", Nominativo);
        }

        /// <summary>
        /// Public, unlike the inspection converters; it offers csiComponent._ListofAnagrafica for a
        /// property named exactly "Nominativo".
        /// </summary>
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
                // Exact name comparison rather than a prefix match, so a property called, say,
                // NominativoBis gets null and no list.
                if (context.PropertyDescriptor.Name == "Nominativo") return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                return null;
            }
        }
    }
}
