/*
 * Lets the user pick an existing wall and a design wall, each chosen by name from a list shared by
 * every instance, and compares their stiffness, ultimate resistance and ultimate displacement as
 * percentage changes. Settings are kept through getVar/setVar. Each derived read-only property
 * looks up the selected wall, writes the value it shows back into the store, and returns it.
 * calculate builds the segments of each found wall and then runs its calculation, so the derived
 * values and segment counts reflect the latest run. printRelazioneCalcolo fills a template and
 * appends each wall's own printout. csiFerriCA turns bar descriptions such as "1f10+2f12" into an
 * area in cm² and saves it on its owning object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    public class csiProgettoAperturaVani : csiObject
    {
        /// <summary>
        /// The letter prefixes make the property categories sort as general, existing wall, design
        /// wall, then summary when they are ordered by name.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catMuroEsistente = "E) Muro esistente";
        public const string catMuroProgetto = "P) Muro di progetto";
        public const string catRiepilogo = "R) Riepilogo";
        /// <summary>
        /// Static, so every instance and the nested converter share one list of wall names; each
        /// init reloads it, and the last init wins for all instances.
        /// </summary>
        public static string[] _ListofMuri;

        /// <summary>
        /// Cached walls, refreshed by the derived getters and by calculate; getMuroEsistente and
        /// getMuroProgetto reuse them only while the names still match.
        /// </summary>
        csiMuro _muroEsistente = null;
        csiMuro _muroProgetto = null;

        #region New

        /// <summary>
        /// Unlike the other constructors this one never calls init, so the defaults and the shared
        /// wall list stay unset until init runs.
        /// </summary>
        public csiProgettoAperturaVani(csiComponent component) : base(component, 0) { }

        public csiProgettoAperturaVani(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Lets a caller build the object without initialising it, for example when init is to be
        /// called later.
        /// </summary>
        public csiProgettoAperturaVani(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Each default is applied only when the stored value is zero, so values already saved
        /// survive re-initialisation; FC starts at the top of its [1;1.35] range and mu1/mu2 at the
        /// bottom of [1.5;2].
        /// </summary>
        public override void init()
        {
            base.init();

            component.updateAnagrafica("Nominativo", false);

            // The wall list must be filled here before MuroEsistente or MuroProgetto is read,
            // since their getters index its first entry.
            _ListofMuri = component.fillStringList(_ListofMuri, 401, "Nome", true);

            if (GammaFe == 0)
                GammaFe = 1.05;
            if (FC == 0)
                FC = 1.35;
            if (CM1 == 0)
                CM1 = 1;
            if (mu1 == 0)
                mu1 = 1.5;
            if (CM2 == 0)
                CM2 = 1;
            if (mu2 == 0)
                mu2 = 1.5;
        }

        #endregion

        #region Property

        public override String objectName() { return "ProgettoAperturaVani"; }
        public override int csiType() { return 3219; }

        public override bool isSingle() { return true; }

        /// <summary>
        /// For Committente and Progettista it opens a selection list and returns the chosen
        /// Nominativo, or "" when nothing is chosen; any other variable gets its current value back
        /// unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                csiAnagrafica anagrafica = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", false, component.getCmpArchivio("anagrafica"), false);
                if (anagrafica != null)
                    return anagrafica.Nominativo;
                else
                    return "";
            }
            else
                return value;
        }

        [Range("[1;1.5]")]
        [DisplayName("Coefficiente acciaio")]
        [Description("Coefficiente di parzializzazione dell'acciaio")]
        [Category(catGenerale)]
        public double GammaFe
        {
            get { return getVarD("GammaFe"); }
            // A value outside [1;1.5] is not stored; showRange is called and the previous value
            // stays, so setting 1.6 leaves GammaFe as it was.
            set { if (checkRange("GammaFe", value)) setVar("GammaFe", value); else showRange("GammaFe"); }
        }

        [Range("[1;1.35]")]
        [DisplayName("Fattore di confidenza")]
        [Description("Fattore di confidenza in funzione del livello di conoscenza:\r\nLC1(limitate indagini in situ)=1.35\r\nLC2(Estese indagini in situ))=1.20\r\nLC3(Esaustive indagini in situ)=1.00")]
        [Category(catGenerale)]
        public double FC
        {
            get { return getVarD("FC"); }
            // Same guard as GammaFe: 1.40 is rejected because the range tops out at 1.35.
            set { if (checkRange("FC", value)) setVar("FC", value); else showRange("FC"); }
        }

        [DisplayName("Riduzione dovuta a fessurazione")]
        [Description("Considera una riduzione del 50% dei moduli di elasticità dovuto alla fessurazione della muratura")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public Boolean RF
        {
            // When true, calculate passes 0.5 instead of 1 as the reduction factor to both walls.
            get { return getVarB("RF"); }
            set { setVar("RF", value); }
        }

        /// <summary>
        /// Marking the standard values exclusive gives the grid a closed drop-down; both wall
        /// properties share one name list, the two people fields use the component's anagrafica
        /// list, and any other property gets null.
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
                // Matches on the property name, so renaming MuroEsistente, MuroProgetto,
                // Progettista or Committente also needs a change here.
                if (context.PropertyDescriptor.Name.Equals("MuroEsistente"))
                    return new StandardValuesCollection(_ListofMuri);
                else if (context.PropertyDescriptor.Name.Equals("MuroProgetto"))
                    return new StandardValuesCollection(_ListofMuri);
                else if (context.PropertyDescriptor.Name.Equals("Progettista"))
                    return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Committente"))
                    return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                else
                    return null;
            }
        }

        [DisplayName("Muro esistente")]
        [Description("Muro esistente")]
        [Category(catMuroEsistente)]
        [TypeConverter(typeof(objStringConverter))]
        public String MuroEsistente
        {
            // Passes the first name in the shared list to getCheckString, which requires the list
            // to be non-empty.
            get { return getCheckString("MuroEsistente", _ListofMuri[0]); }
            set { setVar("MuroEsistente", value); }
        }

        [DisplayName("Muro di progetto")]
        [Description("Muro di progetto")]
        [Category(catMuroProgetto)]
        [TypeConverter(typeof(objStringConverter))]
        public String MuroProgetto
        {
            get { return getCheckString("MuroProgetto", _ListofMuri[0]); }
            set { setVar("MuroProgetto", value); }
        }

        [Range("[1;2.5]")]
        [DisplayName("Coefficiente migliorativo")]
        [Description("Coefficiente migliorativo da applicare in caso di buone condizioni della muratura (malta, giunti)")]
        [Category(catMuroEsistente)]
        public double CM1
        {
            get { return getVarD("CM1"); }
            set { if (checkRange("CM1", value)) setVar("CM1", value); else showRange("CM1"); }
        }

        [Range("[1.5;2]")]
        [DisplayName("Fattore di duttilità")]
        [Description("Fattore di duttilità:\r\nMurature non consolidate=1.5\r\nMurature consolidate=2\r\nMurature nuove=2")]
        [Category(catMuroEsistente)]
        public double mu1
        {
            get { return getVarD("mu1"); }
            set { if (checkRange("mu1", value)) setVar("mu1", value); else showRange("mu1"); }
        }

        [DisplayName("Tipologia")]
        [Description("Tipologia del muro esistente")]
        [Category(catMuroEsistente)]
        public string TipologiaEsistente
        {
            // Each read also stores the shown text under TipologiaEsistente, so the stored value
            // is refreshed whenever the grid reads it; with no wall found both show "(non
            // assegnato)".
            get
            {
                _muroEsistente = getMuroEsistente();
                if (_muroEsistente != null)
                    return setVarS("TipologiaEsistente", _muroEsistente.getVarS("Tipologia"));
                else
                    return setVarS("TipologiaEsistente", "(non assegnato)");
            }
        }

        [DisplayName("Lunghezza")]
        [Description("Lunghezza del muro esistente")]
        [Category(catMuroEsistente)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double LunghezzaEsistente
        {
            get
            {
                // With no wall found the length is stored and shown as 0, which also drives the
                // summary percentages to zero.
                _muroEsistente = getMuroEsistente();
                if (_muroEsistente != null)
                    return setVarD("LunghezzaEsistente", _muroEsistente.getLunghezza(0));
                else
                    return setVarD("LunghezzaEsistente", 0);
            }
        }

        [DisplayName("Setti murari")]
        [Description("Numero di setti murari del muro esistente")]
        [Category(catMuroEsistente)]
        public int nSettiMurariEsistente
        {
            // Written only by calculate, which resets it to 0 at the start of every run, so it
            // reads 0 until a calculation has found the existing wall.
            get { return getVarI("nSettiMurariEsistente"); }
        }

        [DisplayName("Setti apertura")]
        [Description("Numero di setti aperture del muro esistente")]
        [Category(catMuroEsistente)]
        public int nSettiAperturaEsistente
        {
            get { return getVarI("nSettiAperturaEsistente"); }
        }

        [DisplayName("Rigidezza")]
        [Description("Rigidezza del muro esistente")]
        [Category(catMuroEsistente)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ke
        {
            // Ke feeds percK as its base; a missing wall gives 0, and percK then reports 0 rather
            // than dividing by it.
            get
            {
                _muroEsistente = getMuroEsistente();
                if (_muroEsistente != null)
                    return setVarD("Ke", _muroEsistente.K);
                else
                    return setVarD("Ke", 0);
            }
        }

        [DisplayName("Resistenza ultima")]
        [Description("Resistenza ultima del muro esistente")]
        [Category(catMuroEsistente)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vue
        {
            // Vue is the base of percVu; like Ke, it falls back to 0 with no wall.
            get 
            {
                _muroEsistente = getMuroEsistente();
                if (_muroEsistente != null)
                     return setVarD("Vue", _muroEsistente.Vu);
                else
                    return setVarD("Vue", 0);
           }
        }

        [DisplayName("Spostamento ultimo")]
        [Description("Spostamento ultimo del muro esistente")]
        [Category(catMuroEsistente)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Due
        {
            // Due is the base of percDu and falls back to 0 with no wall.
            get
            {
                _muroEsistente = getMuroEsistente();
                if (_muroEsistente != null)
                    return setVarD("Due", _muroEsistente.Du);
                else
                    return setVarD("Due", 0);
            }
        }

        //MURO DI PROGETTO

        [Range("[1;2.5]")]
        [DisplayName("Coefficiente migliorativo")]
        [Description("Coefficiente migliorativo da applicare in caso di buone condizioni della muratura (malta, giunti)")]
        [Category(catMuroProgetto)]
        public double CM2
        {
            // Same guarded setter as CM1: values outside [1;2.5] are rejected and the previous
            // value kept.
            get { return getVarD("CM2"); }
            set { if (checkRange("CM2", value)) setVar("CM2", value); else showRange("CM2"); }
        }

        [Range("[1.5;2]")]
        [DisplayName("Fattore di duttilità")]
        [Description("Fattore di duttilità:\r\nMurature non consolidate=1.5\r\nMurature non consolidate=2\r\nMurature nuove=2")]
        [Category(catMuroProgetto)]
        public double mu2
        {
            get { return getVarD("mu2"); }
            // Same guarded setter as mu1, limited to [1.5;2].
            set { if (checkRange("mu2", value)) setVar("mu2", value); else showRange("mu2"); }
        }

        [DisplayName("Tipologia")]
        [Description("Tipologia del muro di progetto")]
        [Category(catMuroProgetto)]
        public string TipologiaProgetto
        {
            // Mirrors TipologiaEsistente for the design wall, storing and returning "(non
            // assegnato)" when no wall is found.
            get
            {
                _muroProgetto = getMuroProgetto();
                if (_muroProgetto != null)
                    return setVarS("TipologiaProgetto", _muroProgetto.getVarS("Tipologia"));
                else
                    return setVarS("TipologiaProgetto", "(non assegnato)");
            }
        }

        [DisplayName("Lunghezza")]
        [Description("Lunghezza del muro di progetto")]
        [Category(catMuroProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double LunghezzaProgetto
        {
            get
            {
                // Refreshes the cached design wall on every read, so the grid always reflects the
                // currently selected name.
                _muroProgetto = getMuroProgetto();
                if (_muroProgetto != null)
                    return setVarD("LunghezzaProgetto", _muroProgetto.getLunghezza(0));
                else
                    return setVarD("LunghezzaProgetto", 0);
            }
        }

        [DisplayName("Setti murari")]
        [Description("Numero di setti murari del muro di progetto")]
        [Category(catMuroProgetto)]
        public int nSettiMurariProgetto
        {
            // Like the existing-wall count, this is zero until calculate finds the design wall.
            get { return getVarI("nSettiMurariProgetto"); }
        }

        [DisplayName("Setti apertura")]
        [Description("Numero di setti aperture del muro di progetto")]
        [Category(catMuroProgetto)]
        public int nSettiAperturaProgetto
        {
            get { return getVarI("nSettiAperturaProgetto"); }
        }

        [DisplayName("Rigidezza")]
        [Description("Rigidezza del muro di progetto")]
        [Category(catMuroProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Kp
        {
            get
            {
                // Kp is compared against Ke in percK; no wall gives 0, which reads as a -100%
                // change when Ke is positive.
                _muroProgetto = getMuroProgetto();
                if (_muroProgetto != null)
                    return setVarD("Kp", _muroProgetto.K);
                else
                    return setVarD("Kp", 0);
            }
        }

        [DisplayName("Resistenza ultima")]
        [Description("Resistenza ultima del muro di progetto")]
        [Category(catMuroProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vup
        {
            get
            {
                _muroProgetto = getMuroProgetto();
                if (_muroProgetto != null)
                    return setVarD("Vup", _muroProgetto.Vu);
                else
                    return setVarD("Vup", 0);
            }
        }

        [DisplayName("Spostamento ultimo")]
        [Description("Spostamento ultimo del muro di progetto")]
        [Category(catMuroProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Dup
        {
            get
            {
                _muroProgetto = getMuroProgetto();
                if (_muroProgetto != null)
                    return setVarD("Dup", _muroProgetto.Du);
                else
                    return setVarD("Dup", 0);
            }
        }

        [DisplayName("%Rigidezza")]
        [Description("Percentuale di variazione rigidezza")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double percK
        {
            // Percentage change of design against existing stiffness: with Ke = 200 and Kp = 150
            // the result is (150-200)/200*100 = -25; a non-positive Ke gives 0, so there is no
            // division by zero.
            get 
            {
                double x = Ke;
                if (x > 0)
                    return setVarD("percK", (Kp - x) / x * 100);
                else
                    return setVarD("percK", 0);
            }
        }

        [DisplayName("%Resistenza")]
        [Description("Percentuale di variazione della resistenza ultima")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double percVu
        {
            // Same formula for resistance: Vue = 40 and Vup = 50 give (50-40)/40*100 = 25.
            get 
            {
                double x = Vue;
                if (x > 0)
                    return setVarD("percVu", (Vup - x) / x * 100);
                else
                    return setVarD("percVu", 0);
            }
        }

        [DisplayName("%Spostamento")]
        [Description("Percentuale di variazione dello spostamento ultimo")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double percDu
        {
            // Same formula for displacement; Due = 0, as with no existing wall, yields 0.
            get 
            {
                double x = Due;
                if (x > 0)
                    return setVarD("percDu", (Dup - x) / x * 100);
                else
                    return setVarD("percDu", 0);
            }
        }

        #endregion

        #region DataGrid

        /// <summary>
        /// Hides the rows of whichever wall is unassigned; the summary percentages are hidden only
        /// when the design wall is unassigned, and with no existing wall they stay visible and read
        /// 0.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> aprop = new List<string>();
            if (MuroEsistente.Equals("(non assegnato)"))
                aprop.AddRange(new string[] {"CM1","mu1","TipologiaEsistente"    ,"LunghezzaEsistente" ,"nSettiMurariEsistente" ,"nSettiAperturaEsistente" 
                                            ,"Ke","Vue","Due" });  
            if (MuroProgetto.Equals("(non assegnato)"))
                {
                aprop.AddRange(new string[] {"CM2","mu2","TipologiaProgetto"    ,"LunghezzaProgetto" ,"nSettiMurariProgetto" ,"nSettiAperturaProgetto" 
                                            ,"Kp","Vup","Dup" });  
                aprop.AddRange(new string[] {"percK","percVu","percDu"});  
                }

            return aprop.ToArray();
        }

        #endregion

        #region Export

        #endregion

        #region Commands

        /// <summary>
        /// Builds on the base commands; titles are dictionary keys, so Dictionary.Add throws if the
        /// base already holds "Dati progetto" or "Calcola".
        /// </summary>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> commands = base.getCommands();
            if (commands == null)
                commands = new Dictionary<String, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3131;
            cmd.objID = 1;
            cmd.icon = 35;
            cmd.title = "Dati progetto";
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            // Numbers the Calcola command one past the commands already present, so it follows
            // whatever the base and "Dati progetto" added.
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 1055;
            cmd.title = "Calcola";
            cmd.bDataEditView = true;
            cmd.bDataTreeView = true;
            cmd.bDataTreeView = false;
            commands.Add(cmd.title, cmd);

            return commands;
        }

        /// <summary>
        /// The command key is resolved from a freshly built command dictionary, so it matches the
        /// numbering that getCommands gives.
        /// </summary>
        public override Boolean ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Action 99 is accepted and reports success without doing any work.
            if (action == 99)
            {
                return true;
            }
            else if (key.Contains("Calcola"))
            {
                // Runs calculate through CalculateProcess with mode 0; calculate returns the
                // component's messages for that process to handle.
                csiActionCommand cmdThread = new csiActionCommand(component, sender);
                cmdThread.CalculateProcess("Calcola", calculate, 0);
                return true;
            }

            // Anything that is neither 99 nor Calcola is left to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }



        #endregion

        #region METODI

        //Recupero il muro esistente
        public csiMuro getMuroEsistente()
        {
            // Returns the cached wall only if its Nome still equals the selected name; otherwise
            // it looks the wall up again but leaves the cache to the caller, as the derived
            // getters do.
            if (_muroEsistente != null && MuroEsistente.Equals(_muroEsistente.Nome))
                return _muroEsistente;
            else
                return (csiMuro)component.getObject(401, "Nome", MuroEsistente);
        }

        //Recupero il muro di progetto
        public csiMuro getMuroProgetto()
        {
            // Same reuse rule as getMuroEsistente, applied to the design wall.
            if (_muroProgetto != null && MuroProgetto.Equals(_muroProgetto.Nome))
                return _muroProgetto;
            else
                return (csiMuro)component.getObject(401, "Nome", MuroProgetto);
        }

        public virtual List<csiObjectMsgLink> calculate(int mode)
        {
            // Clears old messages so the returned list holds only this run's messages.
            component.clearMessages();

            //Inizializzo le variabili interne al nstema per evitare eventuali problematiche nei setti di tipo rettangolare
            setVarI("nSettiMurariEsistente", 0);
            // The counts are reset before any check so that an early return or a missing wall
            // leaves zeros instead of the previous run's results.
            setVarI("nSettiAperturaEsistente", 0);
            setVarI("nSettiMurariProgetto", 0);
            setVarI("nSettiAperturaProgetto", 0);

            // Both unassigned is an error, and so is choosing the same wall twice; with only one
            // wall assigned the run continues and only the other side is skipped.
            if (MuroEsistente.Equals("(non assegnato)") && MuroProgetto.Equals("(non assegnato)"))
            {
                component.addError("Muro esistente e di progetto non assegnati");
                return component.messages;
            }
            else if (MuroEsistente.Equals(MuroProgetto))
            {
                component.addError("Muro esistente e di progetto identici!");
                return component.messages;
            }

            component.addCommentMessage("Generazione setti");

            //Recupero il muro esistente
            _muroEsistente = (csiMuro)component.getObject(401, "Nome", MuroEsistente);

            //Recupero il muro di progetto
            _muroProgetto = (csiMuro)component.getObject(401, "Nome", MuroProgetto);

            // The run stops only when neither name resolves to a wall; a single missing wall just
            // skips its section.
            if (_muroEsistente == null && _muroProgetto == null)
            {
                component.addError("Muro esistente e di progetto non disponibili");
                return component.messages;
            }

            component.addCommentMessage("### CALCOLO RIGIDEZZE E RESISTENZE SETTI");

            //Parte relativa muro esistente

            if (_muroEsistente != null)
            {
                // makeSetti must run before calc, with the same CM1, FC and reduction factor (0.5
                // when RF is set, else 1); calc adds mu1, and only then are the segment counts
                // read back.
                component.addCommentMessage("MURO ESISTENTE: " + _muroEsistente.Nome);

                //Genero i setti
                _muroEsistente.makeSetti(CM1, FC, RF ? 0.5 : 1);

                //Eseguo i calcoli
                _muroEsistente.calc(CM1, FC, RF ? 0.5 : 1, mu1);

                //Variabili interne
                setVarI("nSettiMurariEsistente", _muroEsistente.getNumSettiMurari());
                setVarI("nSettiAperturaEsistente", _muroEsistente.getNumSettiApertura());
            }

            //Parte relativa muro di progetto

            if (_muroProgetto != null)
            {

                // The design wall goes through the same two steps, using CM2 and mu2 but sharing
                // FC and the RF reduction with the existing wall.
                component.addCommentMessage("MURO DI PROGETTO: " + _muroProgetto.Nome);

                //Genero i setti
                _muroProgetto.makeSetti(CM2, FC, RF ? 0.5 : 1);

                //Eseguo i calcoli
                _muroProgetto.calc(CM2, FC, RF ? 0.5 : 1, mu2);

                //Variabili interne
                setVarI("nSettiMurariProgetto", _muroProgetto.getNumSettiMurari());
                setVarI("nSettiAperturaProgetto", _muroProgetto.getNumSettiApertura());
            }


            //Percentuali rigidezze e resistenze
            //Le lascio per comodità ma i valori percentuali vengono aggiornati in automatico

            double x = percK;
            // Reading the percentage properties stores the new comparisons computed from the walls
            // just calculated; the local values themselves are not used.
            double y = percVu;
            double z = percDu;

            //segnalo che i calcoli sono completi
            component.addCommentMessage("Confronto rigidezze e resistenze dei muri");
            // Sets the process progress to 100, marking the calculation as complete.
            component.executeProcess = 100;

            return component.messages;
        }

        /// <summary>
        /// Builds the template path as output path + model extension without its first character +
        /// "\object.Template.&lt;index&gt;.docx", so ".abc" gives "abc\object.Template.1.docx";
        /// only index 1 prints anything, and the return value is "" either way.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            var cmd = new csiActionCommand(component, this);

            var path = component.getOutputPath();
            var template = path + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";
            switch (index)
            {
                case 1:
                    cmd.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
                default:
                    break;
            }
            return "";
        }

        /// <summary>
        /// Funzione per stampare le specifiche del progetto in formato word o pdf
        /// </summary>
        /// <returns>
        /// Return il path dell'oggetto stampato
        /// </returns>
        /// <param name="template">
        /// Template di word
        /// </param>
        /// <param name="mode">
        /// 0 per il formato di visualizzazione, !=0 per il formato di modifica
        /// </param> 

        public string printRelazioneCalcolo(string template, int mode)
        {
            // Mode 0 picks the view format from configuration (default pdf), any other mode the
            // edit format (default docx); the output name joins two parts of the active file name
            // with ".Relazione di calcolo." and that extension.
            csiPrintDocument doc = new csiPrintDocument(component, objectName(), 1);
            if (mode == 0)
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));  
            //Nome file di output
            var nomefile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + doc.formatExt;

            doc.open(template);

            // Steps run in a fixed order with progress updates at 30, 50, 60, 80 and 100:
            // conditional blocks 1 and 2, block expansion, tables, then text conversion.
            doc.setProcess(30);
            doc.testConditionalBlocks(1);
            doc.testConditionalBlocks(2);

            doc.setProcess(50);
            doc.expandBlocks();
            doc.setProcess(60);

            doc.expandTables(true);

            doc.setProcess(80);
            doc.convertText();
            //Stampo i due muri
            if (!MuroEsistente.Equals("") && !MuroEsistente.Equals("(non assegnato)"))
            {
                // Each assigned wall prints itself; its file is copied over a fixed name in the
                // output folder, replacing any earlier copy, then appended, and an empty printout
                // path means nothing is appended.
                csiMuro m = (csiMuro)component.getObject(401, "Nome", MuroEsistente);
                if (m != null)
                {
                    var filename = m.printObject(1);
                    string templateful = component.getOutputPath() + getExt() + "\\object.MuroEsistente.docx";
                    if (!filename.Equals("")){
                        File.Copy(filename, templateful, true);
                        doc.appendDocument(templateful);}
               }
            }
            if (!MuroProgetto.Equals("") && !MuroProgetto.Equals("(non assegnato)"))
            {
                // Same steps for the design wall, with its own fixed file name so the two appended
                // copies do not overwrite each other.
                csiMuro m = (csiMuro)component.getObject(401, "Nome", MuroProgetto);
                if (m != null)
                {
                    var filename = m.printObject(1);
                    string templateful = component.getOutputPath() + getExt() + "\\object.MuroProgetto.docx";
                    if (!filename.Equals("")){
                        File.Copy(filename, templateful, true);
                        doc.appendDocument(templateful);}
                }
            }
            // The document is trimmed and closed before its output is moved, so the file is
            // complete when it is copied.
            doc.trim();
            doc.setProcess(100);
            doc.close();
            try
            {
                // Copies the result to the final name, overwriting any earlier report, and deletes
                // the working file; if either step throws, the working file's path is returned
                // instead.
                File.Copy(doc.getOutput(), nomefile, true);
                File.Delete(doc.getOutput());
                return nomefile;
            }
            catch
            {
                return doc.getOutput();
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds a reinforcing-bar description together with its area, bound to one variable of an
    /// owning csiObject that save writes into.
    /// </summary>
    public class csiFerriCA{
	public string varname;
        public string _ferri;
        private double _area;
        /// <summary>
        /// When true, the area setter ignores writes, so the area can only come from a bar
        /// description.
        /// </summary>
        public bool bROArea = false;
        public csiObject csiObj;

        /// <summary>
        /// Starts from an empty description and zero area, then parses initvalue in any of the
        /// forms split accepts.
        /// </summary>
        public csiFerriCA(csiObject csiObj, string varname, string initvalue, bool bROArea)
        {
            this.csiObj = csiObj;
            this.varname = varname;
            _ferri = "";
            _area = 0;
            this.bROArea = bROArea;
            split(initvalue);
        }

        /// <summary>
        /// Accepts "" (nothing changes), a plain number such as "3.5" (used as the area), a bar
        /// string such as "2f12", or the "bars;area" form that save writes, whose area part is
        /// ignored and recomputed from the bars.
        /// </summary>
        public void split(string sferri)
        {
            if (sferri.Equals("")) return;
            if (!sferri.Contains(";"))
            {
                if (!sferri.Contains("f"))
                    _area = Convert.ToDouble(sferri);
                else
                {
                    _ferri = sferri;
                    calcAf(sferri);
                }
            }
            else
            {
                var aVar = sferri.Split(';');
                if (aVar != null)
                {
                    _ferri = aVar[0];
                    calcAf(_ferri);
                }
            }
        }
        /// <summary>
        /// Sums n·π·d²/4 for each "nfd" term and divides by 100 to turn mm² into cm²: "1f10+2f12"
        /// gives 0.785 + 2.262 = 3.047, rounded to 3.05.
        /// </summary>
        public void calcAf(string sferri)
        {
            if (sferri.Equals("")) return;
            double areaCalc = 0;
            var aVar = sferri.Split('+');
            if (aVar == null)
            {
                _area = areaCalc;
                return;
            }
            for (var i = 1; i <= aVar.Length; i++){
                var Ferri = aVar[i - 1].Split('f');
                // A term that does not split into exactly two parts stops the loop and keeps the
                // unrounded sum so far, so "2f12+x" yields about 2.2619.
                if (Ferri == null || Ferri.Length!=2)
                {
                    _area = areaCalc;
                    return;//errore
                }
                // Convert.ToInt16 throws on parts that are not whole numbers, such as "2f12.5",
                // and on values beyond its 16-bit range.
                var n = Convert.ToInt16(Ferri[0]);
                var df = Convert.ToInt16(Ferri[1]);
                areaCalc = areaCalc + n * Math.PI * Math.Pow(df, 2) / 4 /100;       //cmq
            }
            _area = Math.Round(areaCalc,2);
        }

        /// <summary>
        /// Returns the bar diameter weighted by bar area, Σn·d²/Σn·d: "1f10+2f12" gives 388/34 ≈
        /// 11.41 mm.
        /// </summary>
        public double calcDe(string sferri)
        {
            if (sferri.Equals("")) return 0;
            double defer = 0;
            double sumd2 = 0;
            double sumd = 0;
            var aVar = sferri.Split('+');
            if (aVar == null) {
                defer = Math.Sqrt(4 * _area / Math.PI);
                return defer;
            }
            for (var i = 1; i <= aVar.Length; i++){
                var Ferri = aVar[i - 1].Split('f');
                if (Ferri == null || Ferri.Length != 2)
                {
                    // For a malformed term it falls back on the diameter of a single circle whose
                    // area equals _area, √(4·A/π).
                    defer = Math.Sqrt(4 * _area / Math.PI);
                    return defer;
                }
                var n = Convert.ToInt16(Ferri[0]);
                var df = Convert.ToInt16(Ferri[1]);
                sumd2 += n * Math.Pow(df, 2);
                sumd += n * df;
            }
            if (sumd > 0)
                defer = sumd2 / sumd;

            return defer;  //mm
        }

        /// <summary>
        /// Recomputes the area from the bars before formatting, giving "1f10+2f12-&gt;3.05", or
        /// just "3.50" when only an area is known.
        /// </summary>
        public override string ToString()
        {
            if (!_ferri.Equals(""))
                calcAf(_ferri);
            if (!_ferri.Equals(""))
                return _ferri + "->" + _area.ToString("0.00");
            else
                return _area.ToString("0.00");
        }
        /// <summary>
        /// Writes "bars;area" or the bare area number, the two forms split reads back.
        /// </summary>
        public void save()
        {
            if (!_ferri.Equals(""))
                csiObj.setVar(varname, _ferri + ";" +  _area.ToString());
            else
                csiObj.setVar(varname, _area);
        }

        [Description("Descrizione numero e diametro ferri\n\rEs: 1f10+2f12")]
        public string ferri
        {
            get { return _ferri; }
            // The area is computed before the text is stored; setting "" returns early from
            // calcAf, so the previous area is kept and saved as a plain number.
            set { calcAf(value); _ferri = value;save(); }
        }
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [Description("Area dei ferri in cmq")]
        public double area
        {
            get { return Math.Round(_area, 2); }
            // An explicit area drops the bar description so the two cannot disagree, unless
            // bROArea blocks the write altogether.
            set { if (!bROArea) { _area = value; _ferri = ""; save(); } }
        }
    }
}
