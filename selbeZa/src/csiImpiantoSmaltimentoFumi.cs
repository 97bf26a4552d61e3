/*
 * Models a flue system object inside the component's data model and drives its check and its
 * calculation. registerObjects and getObject tie numeric type codes to this class and to the
 * generator, caminetto, canale, condotto and condition classes. check walks the element lists and
 * verifies each enabled element, then accepts or rejects the chosen project type and chimney mode.
 * calculate builds a selbeZa.ImpiantoSmaltimentoFumi network of Generatore, Tratto and Comignolo
 * objects from the linked elements and runs the single-chimney or the collective calculation. It
 * then rebuilds the condition objects and the per-section result records, and prints result
 * tables. The static _ListofCondizioni is filled by init from the condition objects and feeds both
 * CondizioneCorrente and the property-grid dropdown.
 */
using System;
using System.Collections.Generic;
using selbeZa.core;
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// Object with type code 822, as in csiType and getObject. Its settings are written with setVar
    /// and read back with getVarD or getCheckString under the same names, so the properties below
    /// hold no fields of their own.
    /// </summary>
    public class csiImpiantoSmaltimentoFumi : csiImpianto
    {
        /// <summary>
        /// Index 0 overload, used for the prototype in registerObjects. Unlike the indexed
        /// constructor it does not call init, so creating it leaves _ListofCondizioni as it is.
        /// </summary>
        public csiImpiantoSmaltimentoFumi(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Binds the object to an element index in the component's data and refreshes the shared
        /// condition list through init.
        /// </summary>
        public csiImpiantoSmaltimentoFumi(csiComponent component, int index) : base(component, index) { init(); }

        public override void init()
        {
            base.init();
            // _ListofCondizioni is static, so each indexed construction rebuilds the list seen by
            // every instance. It is built from the Nome field of the type 245 objects, which
            // getObject builds as csiCondizioneImpiantoSmaltimentoFumi. The current list is passed
            // in and replaced by the result.
            _ListofCondizioni = component.fillStringList(_ListofCondizioni, 245, "Nome", true);
        }

        /// <summary>
        /// These are the names the framework uses for one object and for a list of them. csiType
        /// must stay 822 to match the case in getObject.
        /// </summary>
        public override string objectName() { return "ImpiantoSmaltimentoFumi"; }
        public override string objectListName() { return "ImpiantiSmaltimentoFumi"; }
        public override int csiType() { return 822; }
        public override int getIcon(int mode) { return 1258; }

        /// <summary>
        /// Extends the base command set with one entry that opens the data-edit view of the type
        /// 245 condition objects. Entries are keyed by title, so Dictionary.Add throws if the base
        /// set already holds a "Condizioni" key.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();

            csiActionCommand cmd;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 245;
            cmd.icon = 1135;
            cmd.bDataEditView = true;
            cmd.title = "Condizioni";
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        /// <summary>
        /// Registers one prototype for each object kind that getObject can build, so the two lists
        /// must stay in step. Generator, caminetto, condotto and canale are registered with two
        /// extra strings, and condotto and canale share the same pair. This class and the condition
        /// class take none.
        /// </summary>
        public static void registerObjects(csiComponent component)
        {
            component.registerObject(new csiImpiantoSmaltimentoFumi(component));
            component.registerObject(new csiGeneratoreCalore(component),"Materiali.generatoricalore","CaldaiaMurale");
            component.registerObject(new csiCaminetto(component), "Materiali.caminetti", "Caminetto1");
            component.registerObject(new csiCondottoImpiantoFumi(component),"Materiali.cannefumarie","inoxMono-100");
            component.registerObject(new csiCanaleImpiantoFumi(component),"Materiali.cannefumarie","inoxMono-100");
            component.registerObject(new csiCondizioneImpiantoSmaltimentoFumi(component));
        }

        /// <summary>
        /// Factory from a type code to a new instance at the given index. It returns null for any
        /// code it does not handle, and creates the data row of every object it builds before
        /// returning it. bInit is forwarded only to the condotto and canale constructors.
        /// </summary>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            csiObject o;
            switch (ot_type)
            {
                case 822: o = new csiImpiantoSmaltimentoFumi(component, index); break;
                case 542: o = new csiGeneratoreCalore(component, index); break;
                    
                case csiObj._Caminetto: o = new csiCaminetto(component, index); break;
                case OggettoType.OT_CondottoImpiantoFumi: o = new csiCondottoImpiantoFumi(component, index, bInit); break;
                case 586: o = new csiCanaleImpiantoFumi(component, index, bInit); break;

                case 245: o = new csiCondizioneImpiantoSmaltimentoFumi(component, index); break;
                default: return null;
            }

            if (!object.Equals(o, null)) o.createDataRow();
            return o;
        }

        /// <summary>
        /// Verifies every element of the four listed type codes, then the project settings. Results
        /// go into the component's message list, which is cleared first and returned. Progress runs
        /// from 10 toward 80 while elements are checked and is set to 100 at the end.
        /// </summary>
        public override List<csiObjectMsgLink> check(int mode)
        {
            int[] ots = new int[] { 542, 587, 586, 585 };

            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;
            component.clearMessages();

            // The total counts disabled elements too, but it is only the denominator of the
            // progress label. When some elements are disabled, the bar therefore stops short of
            // 80.
            int count = 0;
            for(int n=1; n<=ots.Length; n++)
                count += component.getDataCount(ots[n-1]);

            csiDrawMode drawmode = new csiDrawMode();
            int countProcess = 0;
            for (int n = 1; n <= ots.Length; n++)
            {
                int length = component.getDataCount(ots[n - 1]);
                for (int i = 1; i <= length; i++)
                {
                    // Indices are 1-based. Each object is loaded with init and cast to csiProduct,
                    // so all four types must derive from it for the cast to succeed.
                    csiProduct o = (csiProduct)component.getObject(ots[n - 1], i, true);
                    if (!o.Disabilitato)
                    {
                        csiCheck result = o.getCheck(csiObject.checkMode.verify);
                        if (!object.Equals(result, null))
                        {
                            // A null check result adds nothing. A failed one adds a warning
                            // carrying the element's type and ID, so the message is tied to that
                            // element.
                            if (!result.bResult) component.addWarning("Warning: " + o.getLinkName() + " " + result.status, o.csiType(), o.ID);
                        }

                        countProcess++;
                        // Progress maps the fraction of enabled elements checked onto 70 points
                        // above the base of 10. For example, 3 of 6 gives 10 + 0.5 × 100 × 0.7 =
                        // 45, and the last element gives 80.
                        component.executeProcessLabel = "Check elementi (" + countProcess + "/" + count + ")"; component.executeProcess = 10 + (Convert.ToInt16((Convert.ToDouble(countProcess) / count) * 100 * 0.7));
                    }
                }
                
                    // Adds one count line per type, using the list name of that type's object from
                    // getObject. Types with no elements print nothing. The count is the raw data
                    // count, disabled elements included.
                    if (length > 0) component.addMessage(component.getObject(ots[n-1]).objectListName() + " n." + length);
            }


            //verifiche ammissibili
            component.addCommentMessage("Progetto: " + TipoProgetto + " con funzionamento camino in " + FunzionamentoCamino);
            // Four combinations of the first two project types and the first two chimney modes are
            // tested. Only the second project type with the first chimney mode adds an error; the
            // other three blocks are empty. Values that match none of these entries add nothing.
            if (TipoProgetto.Equals(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]) && FunzionamentoCamino.Equals(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[0]))
            {
                //tutto ok
            }
            if (TipoProgetto.Equals(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]) && FunzionamentoCamino.Equals(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[1]))
            {
                //tutto ok
            }
            if (TipoProgetto.Equals(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoProgetto[1]) && FunzionamentoCamino.Equals(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[1]))
            {
                //tutto ok
            }
            if (TipoProgetto.Equals(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoProgetto[1]) && FunzionamentoCamino.Equals(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[0]))
            {
                component.addError("Funzionalità non prevista");
            }


            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;
            return component.messages;
        }

        [System.ComponentModel.DisplayName("Tipo di progetto")]
        [System.ComponentModel.Description("Tipo di progetto")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string TipoProgetto
        {
            // Passes the first entry of _ListofTipoProgetto to getCheckString as the default.
            // objStringConverter limits edits to the same list.
            get { return getCheckString("TipoProgetto", selbeZa.ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]); }
            set { setVar("TipoProgetto", value); }
        }

        [System.ComponentModel.DisplayName("Funzionamento camino")]
        [System.ComponentModel.Description("Funzionamento del camino")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string FunzionamentoCamino
        {
            // The default passed is the first chimney mode. check and calculate compare this
            // string against entries 0 and 1 of _ListofTipoFunzionamentoCamino, so the order of
            // that list carries meaning.
            get { return getCheckString("FunzionamentoCamino", selbeZa.ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[0]); }
            set { setVar("FunzionamentoCamino", value); }
        }

        [System.ComponentModel.Description("Altitudine s.l.m.m. del sito sul quale è progettato l'impianto")]
        [System.ComponentModel.Category("A) Generale")]
        public double Altitudine
        {
            // Read-only. The getter calls setVarD with the altitude of the component's location
            // and returns its result, so every read goes through getLocalita.
            get { return setVarD("Altitudine", component.getLocalita().Altitudine); }
        }

        [SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
        [System.ComponentModel.DisplayName("Temperatura esterna massima")]
        [System.ComponentModel.Description("Temperatura esterna massima")]
        [System.ComponentModel.Category("A) Generale")]
        public double TeMax
        {
            // calculate uses this for conditions A and B and as the temperature given to every
            // Comignolo it creates. It is read on each use, so an edit takes effect on the next
            // calculation.
            get { return getVarD("TeMax"); }
            set { setVar("TeMax", value); }
        }

        [SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
        [System.ComponentModel.DisplayName("Temperatura esterna minima")]
        [System.ComponentModel.Description("Temperatura esterna minima")]
        [System.ComponentModel.Category("A) Generale")]
        public double TeMin
        {
            // calculate uses this for conditions C and D; it is read on each calculation.
            get { return getVarD("TeMin"); }
            set { setVar("TeMin", value); }
        }

        [System.ComponentModel.DisplayName("Condizione corrente")]
        [System.ComponentModel.Description("Condizione corrente")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string CondizioneCorrente
        {
            get
            {
                string ccorrente = "";
                // The default is the first condition name when the shared list is loaded, and an
                // empty string while the list is null.
                if (_ListofCondizioni != null) ccorrente = _ListofCondizioni[0];
                return getCheckString("CondizioneCorrente", ccorrente);
            }
            set
            {
                setVar("CondizioneCorrente", value);
                // The value is stored first and then passed to getResult. The placeholder "(non
                // assegnato)" is stored but skips getResult. calculate assigns "A" through this
                // setter after it rebuilds the conditions.
                if (!value.Equals("(non assegnato)")) getResult(value);
            }
        }

        /// <summary>
        /// Shared by all instances and by objStringConverter. It stays null until an indexed
        /// constructor runs init.
        /// </summary>
        public static string[] _ListofCondizioni = null;

        /// <summary>
        /// Builds a calculation network from the component's elements and runs it. Every early
        /// return hands back the messages gathered so far, with an error or warning saying why the
        /// run stopped. Entry 0 of _ListofTipoProgetto selects the single-chimney path; any other
        /// TipoProgetto takes the collective path.
        /// </summary>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            component.clearMessages();
            component.executeProcessLabel = "Calcolo impianto";
            component.executeProcess = 10;

            string ctemp = "";
            csiCaminetto caminetto = null;
            csiGeneratoreCalore generatore = null;
            csiCanaleImpiantoFumi canale = null;
            csiCondottoImpiantoFumi condotto = null;

            //check ci vuole un caminetto o almeno un generatore
            csiObject[] clist = component.getObjects(csiObj._Caminetto);
            // Both lists are read up front. The single-chimney branch uses at most their first
            // entries, while the collective branch uses every generator in glist.
            csiObject[] glist = component.getObjects(542);


            if (TipoProgetto.Equals(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]))
            {

                // True only for chimney mode entry 1. It sets the static Funzionamento flag and is
                // passed to calculateCaminoSingolo.
                bool bCaminoCondizionato = FunzionamentoCamino.Equals(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[1]);
                // True when the source is a generator and false when it is a caminetto; the
                // validation below fixes its value.
                bool bCaldaiaCond = false;

                component.addMessage("#CALCOLO " + selbeZa.ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]);
                component.addMessage("#CREAZIONE SCHEMA");

                // Only the first caminetto and the first generator are taken. The validation below
                // rejects having both, so on the paths that go on, ctemp holds the link name of
                // the single source present.
                if (clist!=null && clist.Length > 0)
                {
                    caminetto = (csiCaminetto)clist[0];
                    ctemp = caminetto.getLinkName();
                }
                if (glist != null && glist.Length > 0)
                {
                    generatore = (csiGeneratoreCalore)glist[0];
                    ctemp = generatore.getLinkName();
                }

                //verifichiamo che ci sia almeno un caminetto oppure un generatore e non tutti e due
                if (caminetto != null && generatore == null) bCaldaiaCond = false;
                else if (caminetto == null && generatore != null) bCaldaiaCond = true;
                else if (caminetto == null && generatore == null)
                {
                    // Reached when both lists are null or empty. This case is an error, while
                    // having both kinds is only a warning, but both stop the calculation.
                    component.addError("Non sono presenti caminetti nè generatori -> impossibile calcolare l'impianto");
                    return component.messages;
                }
                else if (caminetto != null && generatore != null)
                {
                    component.addWarning("Sono presenti caminetti e generatori -> impossibile calcolare l'impianto");
                    return component.messages;
                }


                //verifichiamo che ci sia almeno un canale da fumo
                canale = (csiCanaleImpiantoFumi)component.getObject(586, "Origine", ctemp);
                // The canale is the type 586 object whose Origine equals the source's link name.
                // When none is found, the calculation stops with a warning.
                if (object.Equals(canale, null))
                {
                    component.addWarning("Error: Non esiste un canale da fumo collegato al caminetto impossibile calcolare l'impianto");
                    return component.messages;
                }

                //verifichiamo che ci sia almeno un condotto da fumo connesso al canale da fumo
                if (canale.Recapito.Equals("(non assegnato)"))
                {
                    // "(non assegnato)" is the unassigned placeholder for Recapito. Otherwise
                    // Recapito holds a link name, and the condotto is looked up by that link name.
                    component.addWarning("Error: Il canale <" + canale.Nome + "> non ha un recapito assegnato");
                    return component.messages;
                }

                condotto = (csiCondottoImpiantoFumi)component.getElementByLinkName(OggettoType.OT_CondottoImpiantoFumi, canale.Recapito);
                if (object.Equals(condotto, null))
                {
                    component.addWarning("Error: Non esiste un condotto collegato al canale da fumo impossibile calcolare l'impianto");
                    return component.messages;
                }

                //creiamo l'impianto e la rete

                //generatore
                string generatorename = "";
                // co2 and etag start with fixed values. co2 is overwritten from the source's
                // tipologia parameter "CO2" and reset to 6 only when that parameter reads 0; etag
                // stays 100 on every run.
                double co2 = 6;
                double potenza2 = 0;
                double etag = 100;
                if (!bCaldaiaCond)
                {
                    co2 = caminetto.getTipologia().getParameter("CO2");
                    potenza2 = caminetto.getTipologia().getParameter("Pw");
                }
                else
                {
                    co2 = generatore.getTipologia().getParameter("CO2");
                    potenza2 = generatore.getTipologia().getParameter("Pw");
                }
                if (co2 == 0) co2 = 6;

                double arial = 4; //resistenza percorso aria comburente
                selbeZa.ImpiantoSmaltimentoFumi.Generatore caldaia;
                if (bCaldaiaCond)
                {
                    // A generator supplies its maximum Qf and Tw, while a caminetto supplies its
                    // single Qf and Tw. In both cases the Generatore also gets the element's name,
                    // its link name and the fixed air resistance.
                    caldaia = new selbeZa.ImpiantoSmaltimentoFumi.Generatore(generatore.Nome,selbeZa.ImpiantoSmaltimentoFumi.tGeneratore.generatore, generatore.Qfmax, co2, generatore.Twmax, potenza2, arial, etag,generatore.getLinkName());
                    generatorename = generatore.Nome;
                }
                else
                {
                    caldaia = new selbeZa.ImpiantoSmaltimentoFumi.Generatore(caminetto.Nome,selbeZa.ImpiantoSmaltimentoFumi.tGeneratore.caminetto, caminetto.Qf, co2, caminetto.Tw, potenza2, arial, etag,caminetto.getLinkName());
                    generatorename = caminetto.Nome;
                }
                //tratti
                selbeZa.ImpiantoSmaltimentoFumi.Tratto _fumi1=null;
                selbeZa.ImpiantoSmaltimentoFumi.Tratto _fumi2=null;
                selbeZa.ImpiantoSmaltimentoFumi.Tratto _aria1=null;
                selbeZa.ImpiantoSmaltimentoFumi.Tratto _aria2=null;


                //comignolo
                selbeZa.ImpiantoSmaltimentoFumi.Comignolo comignolo = new selbeZa.ImpiantoSmaltimentoFumi.Comignolo("COM",TeMax);

                //canale fumi
                _fumi1 = new selbeZa.ImpiantoSmaltimentoFumi.Tratto(canale.Nome,selbeZa.ImpiantoSmaltimentoFumi.tElemento.canale_fumi,caldaia,null, canale.Lc / 100, canale.DH/100, canale.getLinkName(), "");
                // The canale section starts at the Generatore and has no destination yet. Its
                // length and height difference are Lc and DH divided by 100, so Lc 150 gives 1.5.
                // Its insulation thickness comes from the tipologia parameter iso-spess.
                _fumi1.setFormaCircolare(canale.diametro_interno, canale.getTipologia().getParameter("iso-spess"));

                //condotto fumi
                _fumi2 = new selbeZa.ImpiantoSmaltimentoFumi.Tratto(condotto.Nome,selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_fumi,_fumi1,comignolo, condotto.Lc / 100, condotto.Lc/100, condotto.getLinkName(),"");
                // The condotto section runs from the canale section to the comignolo. It uses
                // Lc/100 for both its length and its height difference, unlike the canale, which
                // takes its height difference from DH.
                _fumi2.setFormaCircolare(condotto.diametro_interno, condotto.getTipologia().getParameter("iso-spess"));
                // Links the canale section to the condotto section here, because the condotto
                // section did not exist yet when the canale section was built.
                _fumi1.Destinazione = _fumi2;

                // Air sections exist only for elements whose Tipo contains "concentrici". Air runs
                // the opposite way to the flue gas: the condotto air section goes from the
                // comignolo into the canale air section, which feeds the Generatore. Each air
                // section shares its element's name, link and diameter with the matching flue
                // section.
                if(canale.Tipo.Contains("concentrici"))
                {
                    //canale aria concentrico

                    _aria2 = new selbeZa.ImpiantoSmaltimentoFumi.Tratto(canale.Nome, selbeZa.ImpiantoSmaltimentoFumi.tElemento.canale_aria,null,caldaia, canale.Lc/100, canale.DH/100, canale.getLinkName() , "");
                    _aria2.setFormaCircolare(canale.diametro_interno, canale.getTipologia().getParameter("iso-spess"));
                }
                if(condotto.Tipo.Contains("concentrici"))
                {
                    //condotto aria
                    _aria1 = new selbeZa.ImpiantoSmaltimentoFumi.Tratto(condotto.Nome, selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_aria, comignolo, _aria2, condotto.Lc / 100, condotto.Lc / 100, condotto.getLinkName(),"");
                    _aria1.setFormaCircolare(condotto.diametro_interno, condotto.getTipologia().getParameter("iso-spess"));
                    // _aria2 was built with no origin, so it is linked back to _aria1 here when
                    // both exist.
                    if (_aria2 != null) _aria2.Origine = _aria1;
                }

                // The calculation trace goes to a file in the temp folder, named after the active
                // file with the suffix "_rete.dat". The log is stopped and saved on every exit
                // path below, including failure.
                Log.init(component.getTempPath() + component.getActiveFileName(2) + "_rete.dat", true);
                Log.start();

                selbeZa.ImpiantoSmaltimentoFumi impianto;

                impianto = new selbeZa.ImpiantoSmaltimentoFumi();
                // Reading Altitudine here goes through its getter, which calls setVarD.
                impianto.ambiente.QUOTA = this.Altitudine;

                // Funzionamento is static on ImpiantoSmaltimentoFumi, so it is shared by every
                // network. Each calculation sets it again; the collective branch always sets it to
                // 1.
                selbeZa.ImpiantoSmaltimentoFumi.Funzionamento = bCaminoCondizionato ? 1 : 0;

                // A generator yields four conditions, pairing Qfmax/Twmax and Qfmin/Twmin with
                // TeMax and TeMin. A caminetto has one power level, so only A and C are added. The
                // condition objects created after the calculation must be added in this same
                // order, because they are matched by position.
                if (bCaldaiaCond)
                {
                    impianto.addCondizione("A", "CASO A - Max potenza con temperatura esterna massima", TeMax, generatore.Qfmax, generatore.Twmax);
                    impianto.addCondizione("B", "CASO B - Mmin potenza con temperatura esterna massima", TeMax, generatore.Qfmin, generatore.Twmin);
                    impianto.addCondizione("C", "CASO C - Max potenza con temperatura esterna minima", TeMin, generatore.Qfmax, generatore.Twmax);
                    impianto.addCondizione("D", "CASO D - Mmin potenza con temperatura esterna minima", TeMin, generatore.Qfmin, generatore.Twmin);
                }
                else
                {
                    impianto.addCondizione("A", "CASO A - Max potenza con temperatura esterna massima", TeMax, caminetto.Qf, caminetto.Tw);
                    impianto.addCondizione("C", "CASO C - Max potenza con temperatura esterna minima", TeMin, caminetto.Qf, caminetto.Tw);
                }

                impianto.addGeneratore(caldaia);
                impianto.addComignolo(comignolo);
                // Sections are added as the condotto flue section, then the canale flue section.
                // Air sections are added only when both concentric parts were built, so a single
                // concentric air section stays out of the network.
                impianto.addTratto(_fumi2);
                impianto.addTratto(_fumi1);
                if (_aria2 != null && _aria1 != null)
                {
                    impianto.addTratto(_aria2);
                    impianto.addTratto(_aria1);
                }


                component.addMessage("#CALCOLO IMPIANTO");

                try
                {
                    // A false return and an exception both stop the run with an error, and in both
                    // cases the log is saved first.
                    if (!impianto.calculateCaminoSingolo(bCaminoCondizionato))
                    {
                        component.addError("Errore interno di calcolo");
                        Log.stop();
                        Log.save();
                        return component.messages;
                    }
                }
                catch(Exception ex)
                {
                    component.addError("Errore interno di calcolo: " + ex.Message);
                    Log.stop();
                    Log.save();
                    return component.messages;
                }

                Log.stop();
                Log.save();


                // The condition objects are rebuilt from scratch after a successful calculation,
                // in the same order as the addCondizione calls. The loop below depends on this,
                // because it pairs the p-th object with impianto.condizioni[p - 1].
                component.clearData(245); //inizializza la lista delle condizioni

                if (bCaldaiaCond)
                {
                    csiCondizioneImpiantoSmaltimentoFumi.add(component, "A", "Potenza al focolare max/Temperatura esterna di progetto massima", generatore.Qfmax, generatore.Twmax, TeMax);
                    csiCondizioneImpiantoSmaltimentoFumi.add(component, "B", "Potenza al focolare min/Temperatura esterna di progetto massima", generatore.Qfmin, generatore.Twmin, TeMax);
                    csiCondizioneImpiantoSmaltimentoFumi.add(component, "C", "Potenza al focolare max/Temperatura esterna di progetto minima", generatore.Qfmax, generatore.Twmax, TeMin);
                    csiCondizioneImpiantoSmaltimentoFumi.add(component, "D", "Potenza al focolare min/Temperatura esterna di progetto minima", generatore.Qfmin, generatore.Twmin, TeMin);
                }
                else //senza generatore
                {
                    csiCondizioneImpiantoSmaltimentoFumi.add(component, "A", "Potenza al focolare max/Temperatura esterna di progetto massima", caminetto.Qf, caminetto.Tw, TeMax);
                    csiCondizioneImpiantoSmaltimentoFumi.add(component, "C", "Potenza al focolare max/Temperatura esterna di progetto minima", caminetto.Qf, caminetto.Tw, TeMin);
                }


                // Type 244 data is cleared just before the loop that adds the csiConditionRec
                // entries for this run.
                component.clearData(244);
                for (int p = 1; p <= component.getDataCount(245); p++)
                {
                    csiObject o = component.getObject(245, p);
                    // Each condition gets its verification text. Each section then gets one record
                    // per value, keyed by condition name, section link and value name. Canale and
                    // condotto flue sections store five values including Tiob; air sections store
                    // four. Vel, Ti and the other arrays hold one value per condition, indexed
                    // like impianto.condizioni.
                    o.setVar("Verifica", impianto.condizioni[p - 1].verifica);

                    for (int n = 1; n <= impianto.tratti.Count; n++)
                    {
                        if (impianto.tratti[n - 1].tipo == selbeZa.ImpiantoSmaltimentoFumi.tElemento.canale_fumi || impianto.tratti[n - 1].tipo == selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                        {
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, "V_fumi", impianto.tratti[n - 1].Vel[p - 1].ToString());
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, "Ti_fumi", impianto.tratti[n - 1].Ti[p - 1].ToString());
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, "T_fumi", impianto.tratti[n - 1].Tmedia[p - 1].ToString());
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, "Tu_fumi", impianto.tratti[n - 1].Tu[p - 1].ToString());
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, "Tiob_fumi", impianto.tratti[n - 1].Tiob[p - 1].ToString());
                        }
                        else //aria
                        {
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, "V_aria", impianto.tratti[n - 1].Vel[p - 1].ToString());
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, "Ti_aria", impianto.tratti[n - 1].Ti[p - 1].ToString());
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, "T_aria", impianto.tratti[n - 1].Tmedia[p - 1].ToString());
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, "Tu_aria", impianto.tratti[n - 1].Tu[p - 1].ToString());
                        }
                    }
                }
                // Selecting condition A goes through the property setter, which stores the name
                // and calls getResult with it.
                CondizioneCorrente = "A";


                // Column widths for the text tables. Each label is padded on the right to 50
                // characters, and each per-condition value is padded on the left to 14 and
                // followed by a bar.
                int l1 = 50;
                int l2 = 14;

                component.addMessage("Altitudine[m.s.l.m]=" + impianto.ambiente.QUOTA.ToString("0.##"));
                // The dew point is computed from the Generatore's co2p.
                component.addMessage("Temperatura di rugiada[°C]=" + selbeZa.ImpiantoSmaltimentoFumi.trugiada(caldaia.co2p).ToString("0.##"));
                component.addMessage("Resistenza aria comburente[Pa]=" + arial.ToString("0.##"));

                // The header row lists the condition names, which sets one column per condition
                // for every row that follows.
                string msg = "#RISULTATI CASO ".PadRight(l1) + "|";
                for (int n = 1; n <= impianto.condizioni.Count; n++)
                    msg += impianto.condizioni[n - 1].nome.PadLeft(l2) + "|";
                component.addMessage(msg);

                msg = "Temperatura esterna[°C] ".PadRight(l1) + "|";
                for (int n = 1; n <= impianto.condizioni.Count; n++)
                    msg += impianto.condizioni[n - 1].Te.ToString("0.####").PadLeft(l2) + "|";
                component.addMessage(msg);

                msg = "Temperatura generatore[°C] ".PadRight(l1) + "|";
                for (int n = 1; n <= impianto.condizioni.Count; n++)
                    msg += impianto.condizioni[n - 1].Tfumi.ToString("0.####").PadLeft(l2) + "|";
                component.addMessage(msg);

                msg = "Potenza al focolare[kW] ".PadRight(l1) + "|";
                for (int n = 1; n <= impianto.condizioni.Count; n++)
                    msg += impianto.condizioni[n - 1].qfoc.ToString("0.####").PadLeft(l2) + "|";
                component.addMessage(msg);

                component.addMessage("");

                for (int n = 1; n <= impianto.tratti.Count; n++)
                {
                    component.addMessage("TRATTI: " + impianto.tratti[n - 1].Nome + " tipo: " + impianto.tratti[n - 1].tipo);

                    // Only circular sections with a shape print diameter and insulation. The value
                    // repeats in every column because the shape does not change between
                    // conditions, and it is multiplied by 1000 for the [mm] label.
                    if (impianto.tratti[n-1].forma != null && impianto.tratti[n - 1].forma.forma == selbeZa.ImpiantoSmaltimentoFumi.tForma.circolare)
                    {

                        msg = "Diametro interno [mm] ".PadRight(l1) + "|";
                        for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                            msg += (impianto.tratti[n - 1].forma.dimensione1 * 1000).ToString("0").PadLeft(l2) + "|";
                        component.addMessage(msg);

                        msg = "Spessore isolamento [mm] ".PadRight(l1) + "|";
                        for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                            msg += (impianto.tratti[n - 1].forma.iso_spess * 1000).ToString("0").PadLeft(l2) + "|";
                        component.addMessage(msg);
                    }

                    // rugosità is multiplied by 1000 for display. In the collective branch it is
                    // set from K / 1000, so the printed figure there equals K.
                    msg = "Rugosità [mm] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += (impianto.tratti[n - 1].rugosità * 1000).ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Portata massica M[kg/s] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].M[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Velocità media V[m/s] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].Vel[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Numero di Reynolds Re[-] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].Reynolds[n2 - 1].ToString("0").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Fattore di raffreddamento fr[-] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].fr[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Temperatura ingresso [°C] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].Ti[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Temperatura media [°C] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].Tmedia[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Temperatura uscita [°C] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].Tu[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    // The inner wall temperature is printed only for condotto flue sections,
                    // although the records above also store Tiob for canale flue sections.
                    if (impianto.tratti[n - 1].tipo == selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                    {
                        msg = "Temperatura parete interna [°C] ".PadRight(l1) + "|";
                        for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                            msg += impianto.tratti[n - 1].Tiob[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                        component.addMessage(msg);

                    }

                    msg = "Pressione statica [Pa] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].pst[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Resistenza tratto [Pa] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].prc[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Tiraggio Pz[Pa] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].pz[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    component.addMessage("");
                }

                // The last row shows the verification text for each condition, the same strings
                // stored on the condition objects.
                msg = "Verifica ".PadRight(l1) + "|";
                for (int n = 1; n <= impianto.condizioni.Count; n++)
                    msg += impianto.condizioni[n - 1].verifica.PadLeft(l2) + "|";
                component.addMessage(msg);

            }
            else //canne collettive
            {
                // Collective branch: one condotto stack is split into one section per piano plus a
                // top section, and each generator's canale is joined to the section at its piano.
                component.addMessage("#CALCOLO " + selbeZa.ImpiantoSmaltimentoFumi._ListofTipoProgetto[1]);
                if (glist == null)
                {
                    component.addError("Non sono presenti generatori -> impossibile calcolare l'impianto");
                    return component.messages;
                }
                // Type 400 objects are read as csiPiano. Every stack section takes its diameter,
                // insulation, roughness and kconcV from the first condotto in cdlist.
                csiObject[] plist = component.getObjects(400);
                csiObject[] clist2 = component.getObjects(586);
                csiObject[] cdlist = component.getObjects(OggettoType.OT_CondottoImpiantoFumi);
                if (clist2==null || cdlist==null)
                {
                    component.addError("Non sono presenti canali e/o condotti -> impossibile calcolare l'impianto");
                    return component.messages;
                }
                // There must be at least as many canale objects as generators. Only the counts are
                // compared here; each generator is paired with its canale further down.
                if (clist2.Length < glist.Length)
                {
                    component.addError("Ci deve essere almeno un canale per ogni generatore -> impossibile calcolare l'impianto");
                    return component.messages;
                }

                //creaiamo l'impianto generico
                selbeZa.ImpiantoSmaltimentoFumi impianto;

                impianto = new selbeZa.ImpiantoSmaltimentoFumi();
                // Collective flues always run with Funzionamento 1, whatever FunzionamentoCamino
                // is set to.
                selbeZa.ImpiantoSmaltimentoFumi.Funzionamento = 1;
                //aggiungiamo un comignolo per il fumo e uno per l'aria
                selbeZa.ImpiantoSmaltimentoFumi.Comignolo comignoloF = new selbeZa.ImpiantoSmaltimentoFumi.Comignolo("ComF", TeMax);
                // Two separate comignoli are added: comignoloF ends the flue stack and comignoloA
                // starts the air stack.
                impianto.addComignolo(comignoloF);
                selbeZa.ImpiantoSmaltimentoFumi.Comignolo comignoloA = new selbeZa.ImpiantoSmaltimentoFumi.Comignolo("ComA", TeMax);
                impianto.addComignolo(comignoloA);

                //aggiungiamo i tratti principali a partire dall'ultimo piano fino al comignolo
                //il piano corrisponde con l'altezza in metri
                condotto = (csiCondottoImpiantoFumi)cdlist[0];
                // Builds plist.Length + 1 flue sections named condotto.Nome + "f" + n. Section n,
                // for n up to plist.Length, takes its length and height difference from piano n's
                // h. The extra top section has length 1 and no height difference. With three
                // piani, f1 to f3 follow the piani heights and f4 ends at comignoloF.
                for (int n = 1; n <= plist.Length+1; n++)
                {
                    double DH = 1.0f;
                    double dislivello = 0;

                    if (n <= plist.Length)
                    {
                        csiPiano piano = (csiPiano)plist[n - 1];
                        DH = piano.h;
                        dislivello = DH;
                    }

                    //creiamo il tratto fumi
                    selbeZa.ImpiantoSmaltimentoFumi.Tratto fumiT = new selbeZa.ImpiantoSmaltimentoFumi.Tratto(condotto.Nome + "f" + n, selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_fumi,impianto.getLastTratto(selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_fumi),null, DH, dislivello, condotto.getLinkName(), n.ToString());
                    if (fumiT != null)
                    {
                        fumiT.setFormaCircolare(condotto.diametro_interno, condotto.getTipologia().getParameter("iso-spess"));
                        // rugosità stores K / 1000, so K 1.5 gives 0.0015; kconcV is copied as it
                        // is.
                        fumiT.rugosità = condotto.K / 1000;
                        fumiT.kconcV = condotto.kconcV;
                    }
                    // Each new section takes the previous last flue section as its origin, and
                    // that section's Destinazione is pointed at the new one. This must run before
                    // addTratto; otherwise getLastTratto would return fumiT itself.
                    if (n > 1) impianto.getLastTratto(selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_fumi).Destinazione = fumiT;
                    if (n == plist.Length + 1) fumiT.Destinazione = comignoloF;
                    impianto.addTratto(fumiT);
                }

                //creiamo i tratti aria
                for (int n = 1; n <= plist.Length + 1; n++)
                {
                    // The air stack mirrors the flue stack with names ending in "a" + n, but its
                    // links run downward. Each new section's destination is the previous last air
                    // section, that section's Origine becomes the new one, and the top section's
                    // origin is comignoloA.
                    double DH = 1.0f;
                    double dislivello = 0;

                    if (n <= plist.Length)
                    {
                        csiPiano piano = (csiPiano)plist[n - 1];
                        DH = piano.h;
                        dislivello = DH;
                    }

                    selbeZa.ImpiantoSmaltimentoFumi.Tratto ariaT = new selbeZa.ImpiantoSmaltimentoFumi.Tratto(condotto.Nome + "a" + n, selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_aria, null,impianto.getLastTratto(selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_aria), DH, dislivello, condotto.getLinkName(), n.ToString());
                    if (ariaT != null)
                    {
                        ariaT.setFormaCircolare(condotto.diametro_interno, condotto.getTipologia().getParameter("iso-spess"));
                        ariaT.rugosità = condotto.K / 1000;
                        ariaT.kconcV = condotto.kconcV;
                    }
                    // Same ordering rule as the flue stack: the link is set before addTratto,
                    // while getLastTratto still returns the previous section.
                    if (n > 1) impianto.getLastTratto(selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_aria).Origine = ariaT;
                    if (n == plist.Length + 1) ariaT.Origine = comignoloA;
                    impianto.addTratto(ariaT);
                }

                //aggiungiamo i collegamenti ai piani
                for (int n = 1; n <= glist.Length; n++)
                {
                    csiGeneratoreCalore generatorex = (csiGeneratoreCalore)glist[n-1];
                    // The generator's piano is found by Nome. A generator without a piano is
                    // skipped with a warning, while a missing canale or condotto stops the whole
                    // calculation.
                    csiPiano piano = (csiPiano)component.getObject(400, "Nome", generatorex.getNomePiano());
                    if (object.Equals(piano, null))
                    {
                        component.addWarning("Il generatore non ha un piano di riferimento!");
                        continue;
                    }
                    csiCanaleImpiantoFumi canalex = (csiCanaleImpiantoFumi)component.getObject(586, "Origine", generatorex.getLinkName());
                    if (object.Equals(canalex, null))
                    {
                        component.addError("Impossibile trovare il canale collegato al generatore <" + generatorex.Nome + "> -> impossibile calcolare l'impianto");
                        return component.messages;
                    }
                    // condotto is reassigned here to the condotto fed by this canale, so the
                    // lookup keys below use its name.
                    condotto = (csiCondottoImpiantoFumi)component.getElementByLinkName(OggettoType.OT_CondottoImpiantoFumi, canalex.Recapito);
                    if (object.Equals(condotto, null))
                    {
                        component.addError("Impossibile trovare il condotto collegato al canale <" + canalex.Nome + "> -> impossibile calcolare l'impianto");
                        return component.messages;
                    }

                    // Same CO2 fallback as the single branch: 6 unless the tipologia gives a
                    // non-zero value. Each generator is added at its Qfmax and Twmax.
                    double co2c = 6;
                    double potenza2c = 0;
                    double etag2 = 100;
                    co2c = generatorex.getTipologia().getParameter("CO2");
                    potenza2c = generatorex.getTipologia().getParameter("Pw");
                    if (co2c == 0) co2c = 6;
                    double arial2 = 4; //resistenza percorso aria comburente
                    selbeZa.ImpiantoSmaltimentoFumi.Generatore caldaiax = new selbeZa.ImpiantoSmaltimentoFumi.Generatore(generatorex.Nome,selbeZa.ImpiantoSmaltimentoFumi.tGeneratore.generatore, generatorex.Qfmax, co2c, generatorex.Twmax, potenza2c, arial2, etag2,generatorex.getLinkName());
                    impianto.addGeneratore(caldaiax);

                    // The keys match the stack names built above, with piano.index + 1 as the
                    // section number; for example, index 1 finds "f2". When findTratto returns
                    // null, no canale flue section is added for this generator.
                    string lfkey = condotto.Nome + "f" + (piano.index + 1);
                    selbeZa.ImpiantoSmaltimentoFumi.Elemento eF = impianto.findTratto(selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_fumi, lfkey);
                    if (eF != null)
                    {
                        // The canale flue section runs from this generator into the stack section
                        // at its piano, with Lc and DH divided by 100 as in the single branch.
                        selbeZa.ImpiantoSmaltimentoFumi.Tratto canaleT = new selbeZa.ImpiantoSmaltimentoFumi.Tratto(canalex.Nome, selbeZa.ImpiantoSmaltimentoFumi.tElemento.canale_fumi, caldaiax, eF, canalex.Lc / 100, canalex.DH / 100, canalex.getLinkName() , "");
                        if (canaleT != null)
                        {
                            canaleT.setFormaCircolare(canalex.diametro_interno, canalex.getTipologia().getParameter("iso-spess"));
                            canaleT.rugosità = canalex.K / 1000;
                            canaleT.kconcV = canalex.kconcV;
                        }
                        impianto.addTratto(canaleT);
                    }

                    string laKey = condotto.Nome + "a" + (piano.index + 1);
                    selbeZa.ImpiantoSmaltimentoFumi.Elemento eA = impianto.findTratto(selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_aria, laKey);
                    if (eA != null)
                    {
                        // The matching air section runs the other way, from the stack's air
                        // section at the same piano into the generator.
                        selbeZa.ImpiantoSmaltimentoFumi.Tratto canaleT = new selbeZa.ImpiantoSmaltimentoFumi.Tratto(canalex.Nome, selbeZa.ImpiantoSmaltimentoFumi.tElemento.canale_aria, eA, caldaiax, canalex.Lc / 100, canalex.DH / 100, canalex.getLinkName(), "");
                        if (canaleT != null)
                        {
                            canaleT.setFormaCircolare(canalex.diametro_interno, canalex.getTipologia().getParameter("iso-spess"));
                            canaleT.rugosità = canalex.K / 1000;
                            canaleT.kconcV = canalex.kconcV;
                        }
                        impianto.addTratto(canaleT);
                    }

                }

                //aggiungiamo le condizioni di verifica
                generatore = (csiGeneratoreCalore)glist[0];
                // The conditions use only the first generator's Qf and Tw values, in the fixed
                // order A, B, C, D, which the condition objects below must follow for position
                // matching.
                impianto.addCondizione("A", "CASO A - Max potenza con temperatura esterna massima", TeMax, generatore.Qfmax, generatore.Twmax);
                impianto.addCondizione("B", "CASO B - Mmin potenza con temperatura esterna massima", TeMax, generatore.Qfmin, generatore.Twmin);
                impianto.addCondizione("C", "CASO C - Max potenza con temperatura esterna minima", TeMin, generatore.Qfmax, generatore.Twmax);
                impianto.addCondizione("D", "CASO D - Mmin potenza con temperatura esterna minima", TeMin, generatore.Qfmin, generatore.Twmin);


                Log.init(component.getTempPath() + component.getActiveFileName(2) + "_rete.dat", true);
                Log.start();

                // The collective calculation runs between Log.start and Log.stop and writes to the
                // same _rete.dat path as the single branch.
                impianto.calculateCanneCollettive();

                Log.stop();
                Log.save();

                component.clearData(245); //inizializza la lista delle condizioni
                csiCondizioneImpiantoSmaltimentoFumi.add(component, "A", "Potenza al focolare max/Temperatura esterna di progetto massima", generatore.Qfmax, generatore.Twmax, TeMax);
                csiCondizioneImpiantoSmaltimentoFumi.add(component, "B", "Potenza al focolare min/Temperatura esterna di progetto massima", generatore.Qfmin, generatore.Twmin, TeMax);
                csiCondizioneImpiantoSmaltimentoFumi.add(component, "C", "Potenza al focolare max/Temperatura esterna di progetto minima", generatore.Qfmax, generatore.Twmax, TeMin);
                csiCondizioneImpiantoSmaltimentoFumi.add(component, "D", "Potenza al focolare min/Temperatura esterna di progetto minima", generatore.Qfmin, generatore.Twmin, TeMin);

                component.clearData(244);
                for (int p = 1; p <= component.getDataCount(245); p++)
                {
                    csiObject o = component.getObject(245, p);
                    o.setVar("Verifica", impianto.condizioni[p - 1].verifica);

                    for (int n = 1; n <= impianto.tratti.Count; n++)
                    {
                        if (impianto.tratti[n - 1].tipo == selbeZa.ImpiantoSmaltimentoFumi.tElemento.canale_fumi || impianto.tratti[n - 1].tipo == selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                        {
                            // Here each record's value name is whatever the section's getVar
                            // returns for V_fumi and the other names, and values are formatted to
                            // three decimals. The single branch uses the literal names and default
                            // formatting instead.
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, impianto.tratti[n - 1].getVar("V_fumi"), impianto.tratti[n - 1].Vel[p - 1].ToString("0.###"));
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, impianto.tratti[n - 1].getVar("Ti_fumi"), impianto.tratti[n - 1].Ti[p - 1].ToString("0.###"));
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, impianto.tratti[n - 1].getVar("T_fumi"), impianto.tratti[n - 1].Tmedia[p - 1].ToString("0.###"));
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, impianto.tratti[n - 1].getVar("Tu_fumi"), impianto.tratti[n - 1].Tu[p - 1].ToString("0.###"));
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, impianto.tratti[n - 1].getVar("Tiob_fumi"), impianto.tratti[n - 1].Tiob[p - 1].ToString("0.###"));
                        }
                        else //aria
                        {
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, impianto.tratti[n - 1].getVar("V_aria"), impianto.tratti[n - 1].Vel[p - 1].ToString("0.###"));
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, impianto.tratti[n - 1].getVar("Ti_aria"), impianto.tratti[n - 1].Ti[p - 1].ToString("0.###"));
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, impianto.tratti[n - 1].getVar("T_aria"), impianto.tratti[n - 1].Tmedia[p - 1].ToString("0.###"));
                            csiConditionRec.add(component, o.getVarS("Nome"), impianto.tratti[n - 1].link, impianto.tratti[n - 1].getVar("Tu_aria"), impianto.tratti[n - 1].Tu[p - 1].ToString("0.###"));
                        }
                    }
                }

                int l1 = 50;
                int l2 = 14;

                string msg = "#RISULTATI CASO ".PadRight(l1) + "|";
                for (int n = 1; n <= impianto.condizioni.Count; n++)
                    msg += n.ToString().PadLeft(l2) + "|";
                component.addMessage(msg);

                msg = "Temperatura generatore[°C] ".PadRight(l1) + "|";
                for (int n = 1; n <= impianto.condizioni.Count; n++)
                    msg += impianto.condizioni[n - 1].Tfumi.ToString("0.####").PadLeft(l2) + "|";
                component.addMessage(msg);

                msg = "Potenza al focolare[kW] ".PadRight(l1) + "|";
                for (int n = 1; n <= impianto.condizioni.Count; n++)
                    msg += impianto.condizioni[n - 1].qfoc.ToString("0.####").PadLeft(l2) + "|";
                component.addMessage(msg);

                component.addMessage("");

                for (int n = 1; n <= impianto.tratti.Count; n++)
                {
                    component.addMessage("TRATTI: " + impianto.tratti[n - 1].Nome+" tipo: "+impianto.tratti[n-1].tipo);
                    // Before the per-condition rows, each section lists its endpoints, its shape,
                    // an optional second shape forma2, and its roughness, kconcV, length and
                    // height difference.
                    component.addMessage("Da: "+impianto.tratti[n-1].getNomeOrigine()+" a: "+impianto.tratti[n-1].getNomeDestinazione());

                    if (impianto.tratti[n - 1].forma.forma == selbeZa.ImpiantoSmaltimentoFumi.tForma.circolare)
                        component.addMessage("Forma: circolare => diametro interno[mm]: " + (impianto.tratti[n-1].forma.dimensione1 * 1000));
                    else if (impianto.tratti[n - 1].forma.forma == selbeZa.ImpiantoSmaltimentoFumi.tForma.rettangolare)
                        component.addMessage("Forma: rettangolare => base[mm]: " + impianto.tratti[n-1].forma.dimensione1*1000+" altezza[mm]: "+ impianto.tratti[n-1].forma.dimensione2*1000);

                    component.addMessage("Spessore isolamento [mm]: " + (impianto.tratti[n-1].forma.iso_spess*1000));

                    if (impianto.tratti[n - 1].forma2 != null)
                    {
                        if (impianto.tratti[n - 1].forma2.forma == selbeZa.ImpiantoSmaltimentoFumi.tForma.circolare)
                            component.addMessage("Forma: circolare => diametro[mm]: " + (impianto.tratti[n - 1].forma2.dimensione1*1000));
                        else if (impianto.tratti[n - 1].forma2.forma == selbeZa.ImpiantoSmaltimentoFumi.tForma.rettangolare)
                            component.addMessage("Forma: rettangolare => base[mm]: " + impianto.tratti[n - 1].forma2.dimensione1 * 1000 + " altezza[mm]: " + impianto.tratti[n - 1].forma2.dimensione2 * 1000);
                    }

                    component.addMessage("Rugosità [mm]: " + (impianto.tratti[n - 1].rugosità*1000));
                    component.addMessage("Accidentalità [mm]: " + impianto.tratti[n - 1].kconcV);
                    component.addMessage("Lunghezza [m]: " + impianto.tratti[n - 1].lunghezza);
                    component.addMessage("Dislivello [m]: " + impianto.tratti[n - 1].h);

                    msg = "Portata massica M[kg/s] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].M[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Velocità media V[m/s] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].Vel[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Numero di Reynolds Re[-] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].Reynolds[n2 - 1].ToString("0").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Fattore di raffreddamento fr[-] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].fr[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Temperatura ingresso [°C] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].Ti[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Temperatura media [°C] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].Tmedia[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    msg = "Temperatura uscita [°C] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].Tu[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    if (impianto.tratti[n - 1].tipo == selbeZa.ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                    {
                        msg = "Temperatura parete interna [°C] ".PadRight(l1) + "|";
                        for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                            msg += impianto.tratti[n - 1].Tiob[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                        component.addMessage(msg);
                    }

                    msg = "Tiraggio Pz[Pa] ".PadRight(l1) + "|";
                    for (int n2 = 1; n2 <= impianto.condizioni.Count; n2++)
                        msg += impianto.tratti[n - 1].pz[n2 - 1].ToString("0.####").PadLeft(l2) + "|";
                    component.addMessage(msg);

                    component.addMessage("");
                }

            }

            // Warnings and errors are counted before the summary line is added, so the summary
            // line does not count itself.
            component.executeProcess = 100;
            component.executeProcessLabel = "";

            int cwarning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int cerror = component.getCountMessages(csiObjectMsgLink.Tipo.error);

            if(cwarning > 0 || cerror > 0) component.addWarning("WARNING(" + cwarning + ") ERROR(" + cerror + "): sono presenti warning/errori");
            else component.addWarning("Verifica eseguita");


            return component.messages;
        }

        /// <summary>
        /// Turns the three string properties into dropdowns. Standard values are exclusive, so
        /// edits are limited to the list returned for that property name, and any other property
        /// gets null.
        /// </summary>
        public class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoProgetto"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoProgetto);
                else if (context.PropertyDescriptor.Name.Equals("FunzionamentoCamino"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(selbeZa.ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino);
                else if(context.PropertyDescriptor.Name.Equals("CondizioneCorrente"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiImpiantoSmaltimentoFumi._ListofCondizioni);
                else return null;
            }
        }

        /// <summary>
        /// Action 173 with param3 "calcCond" appends one temp document per condition object to the
        /// sender, which must be a csiPrintDocument. The files are named calc.cond1.docx,
        /// calc.cond2.docx and so on. Every other action goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if(action==173 && param3.Equals("calcCond"))
            {
                csiPrintDocument doc = (csiPrintDocument)sender;
                csiObject[] clist = component.getObjects(245);
                if(clist!=null)
                {
                    for(int n=1; n<=clist.Length; n++)
                    {
                        // File numbers follow the 1-based position of the condition objects, and
                        // nothing is appended when there are none.
                        csiPrintDocument.Document doc2 = new csiPrintDocument.Document(component.getTempPath() + "calc.cond" + n + ".docx");
                        if (!object.Equals(doc2, null)) doc.AppendDocument(doc2);
                    }
                }
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
