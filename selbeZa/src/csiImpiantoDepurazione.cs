/*
 * Models a wastewater treatment plant as a transport-network object. It stores input loads
 * (equivalent inhabitants, specific loads, runoff coefficient, dilution, flow multiplier) and
 * derives loads, concentrations and flows through getters that also store each result with
 * setVarD. The plant type and sewer type decide which treatment compartments are switched on.
 * checkComparti binds the compartment objects held by component to the fields, and
 * setTipoImpianto, redimImpianto, draw and printRelazioneCalcolo all call it before using them.
 * draw lays the enabled compartments out left to right and joins them with named collectors, and
 * printRelazioneCalcolo builds a calculation report from a per-type template plus one section per
 * compartment.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{   /// <summary>
    /// Classe di definizione per un impianto di trattamento
    /// </summary>
    public class csiImpiantoDepurazione : csiReteTrasporto
    {
        /// <summary>
        /// Category names used by the Category attributes on the properties below; the leading
        /// letter gives each group a fixed place when the groups are sorted by name.
        /// </summary>
        public const string catFognatura = "B) Fognatura";
        public const string catCarichiSpecifici = "C) Carichi specifici";
        public const string catCarichiInquinanti = "D) Carichi inquinanti";
        public const string catConcentrazioneInquinanti = "E) Concentrazione inquinanti";
        public const string catPortate = "F) Portate";
        public const string catLineaAcque = "G) Linea Acque";
        public const string catLineaFanghi = "H) Linea Fanghi";
        public const string catRiepilogo = "R) Riepilogo";
        
        /// <summary>
        /// Inlet and outlet wells. checkComparti finds them by their Nome, "Arrivo" and "Uscita",
        /// not by index, so renaming either object leaves its field null and draw then skips it and
        /// its link.
        /// </summary>
        public csiPozzettoFogna oArrivo;
        public csiPozzettoFogna oUscita;
        /// <summary>
        /// Compartment fields are filled by checkComparti with the object of each type at index 1,
        /// or null when the component has none. Methods that use them call checkComparti first, so
        /// the fields always reflect the component's current objects.
        /// </summary>
        public csiDepGrigliatura oGrigliatura;
        public csiDepDissabbiatura oDissabiatura;
        public csiDepDisoleazione oDisoleazione;
        public csiDepSfioratore oSfioratore;
        public csiDepSollevamento oSollevamento;
        public csiDepSedimentazionePrimaria oSedimentazione1;
        public csiDepOssidazione oOssidazione;
        public csiDepDenitrificazione oDenitrificazione;
        public csiDepStrippaggioAzoto oStrippaggioAzoto;
        public csiDepContattoStabilizzazione oContattoStabilizzazione;
        public csiDepFiltroPercolatore oFiltroPercolatore;
        public csiDepSedimentazioneSecondaria oSedimentazione2;
        public csiDepClorazione oClorazione;
        public csiDepDigestioneAnaerobica oDigestioneAnaerobica;
        public csiDepDigestioneAerobica oDigestioneAerobica;
        public csiDepPreispessimento oPreispessimento;
        public csiDepDisidratazione oDisidratazione;
        public csiDepStabilizzazioneChimica oStabilizzazioneChimica;

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so the zero-replacement
        /// defaults and the switch of _ListofTipo to the plant-type list are not applied here.
        /// </summary>
        public csiImpiantoDepurazione(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Runs init after the base constructor so that the base values are loaded before the zero
        /// checks are made.
        /// </summary>
        public csiImpiantoDepurazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Calls base.init first, then fills each load parameter only where its stored value is
        /// zero, so values read from a saved model are kept and a fresh object gets usable numbers.
        /// </summary>
        public override void init()
        {
            base.init();
            // Worked defaults for a new plant: Phi 0.8, Co 60, Cidr 200, Ctkn 2.2, Cph 2, Csst 90,
            // k 3, ab 1000 and Diluizione 6. With these values Qn works out to 0.8 × (200 / 1000 ×
            // 1000) / 24 ≈ 6.67 mc/h.
            if (Phi == 0) Phi = 0.8;
            if (Co == 0) Co = 60;
            if (Cidr == 0) Cidr = 200;
            if (Ctkn == 0) Ctkn = 2.2;
            if (Cph == 0) Cph = 2;
            if (Csst == 0) Csst = 90;
            if (k == 0) k = 3;
            if (ab == 0) ab = 1000;
            // _ListofTipo is a static field reached through csiReteTrasporto, so assigning the
            // plant-type list here changes the list every reader of that field sees. setWizardData
            // and printRelazioneCalcolo index into it.
            csiReteTrasporto._ListofTipo = ImpDep._ListofTipoImpianto;
            if (Diluizione == 0) Diluizione = 6;
        }
        /// <summary>
        /// Adds nothing of its own; the zero-based defaults live in init instead.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        #region Check OT
        /// <summary>
        /// This name also becomes the document name that printRelazioneCalcolo passes to
        /// csiPrintDocument.
        /// </summary>
        public override string objectName()
        {
            return "ImpiantoDepurazione";
        }
        /// <summary>
        /// getCommands stores this type code in its draw and calculation commands so that those
        /// actions are routed back to this object.
        /// </summary>
        public override int csiType()
        {
            return enum_OT.IMPIANTODEPURAZIONE;
        }
        /// <summary>
        /// Returns the same icon number for every mode.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 1311;
        }
        /// <summary>
        /// ritorna la lista delle variabili che non devono essere viste o editate
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            // Starts from the base list and appends to it, so anything the base hides stays
            // hidden. Nome, Anno, Nord, the automatic length and slope flags,
            // StabilizzazioneChimica and Preispessimento are hidden for every plant type.
            List<string> stringa = new List<string>(base.getHideProperties());
            stringa.AddRange(new string[] { "Nome", "Anno", "Nord", "LungCalcAutom", "PendCalcAutom", "StabilizzazioneChimica", "Preispessimento" });
            // With a separate sewer the dilution coefficient and the overflow flag are hidden.
            // This matches setTipoImpianto, which turns Sfioratore on only for a mixed sewer.
            if (TipoFognatura.Equals("separata")) stringa.AddRange(new string[] { "Diluizione", "Sfioratore"});
            // Tipo is matched by case-sensitive substring in this fixed order, and the first match
            // wins. A Tipo that contains none of the substrings adds nothing beyond the base list
            // and the fixed names above.
            if (Tipo.Contains("classico")) stringa.AddRange(new string[] { "Denitrificazione", "StrippaggioAzoto", "FiltriPercolatori", "ContattoStabilizzazione", "DigestioneAerobica" });
            else
            if (Tipo.Contains("semplificato")) stringa.AddRange(new string[] { "Denitrificazione", "StrippaggioAzoto", "FiltriPercolatori", "SedimentazionePrimaria", "ContattoStabilizzazione", "DigestioneAnaerobica" });
            else
            if (Tipo.Contains("azione prolungata")) stringa.AddRange(new string[] { "Denitrificazione", "StrippaggioAzoto", "FiltriPercolatori", "SedimentazionePrimaria", "ContattoStabilizzazione", "DigestioneAnaerobica" });
            else
            if (Tipo.Contains("stabilizzazione")) stringa.AddRange(new string[] { "Denitrificazione", "StrippaggioAzoto", "FiltriPercolatori", "SedimentazionePrimaria", "Ossidazione", "DigestioneAnaerobica" });
            else
            if (Tipo.Contains("filtri percolatori")) 
            {
                // For the "filtri percolatori" types the separate-sewer case also hides anaerobic
                // digestion and primary sedimentation, on top of the list shared by every sewer
                // type.
                stringa.AddRange(new string[] { "Denitrificazione", "StrippaggioAzoto", "Ossidazione", "ContattoStabilizzazione", "DigestioneAerobica" });
                if (TipoFognatura.Equals("separata")) stringa.AddRange(new string[] {"DigestioneAnaerobica", "SedimentazionePrimaria"});
            }
            else
            if (Tipo.Contains("nitro-denitro")) stringa.AddRange(new string[] { "SedimentazionePrimaria", "FiltriPercolatori", "ContattoStabilizzazione", "DigestioneAnaerobica" });
            else
            if (Tipo.Contains("denitro-nitro")) stringa.AddRange(new string[] { "StrippaggioAzoto", "SedimentazionePrimaria", "FiltriPercolatori", "ContattoStabilizzazione", "DigestioneAnaerobica" });

            return stringa.ToArray();
        }
        /// <summary>
        /// Restituisce un oggetto contenente l'elenco dei dati richiesti dalla finestra di richiesta-dati per la creazione del nuovo oggetto
        /// </summary>
        /// <returns></returns>
        public override object getWizardData()
        {
            // Pre-fills the wizard with 5000 for abEq and 60 for BOD. setWizardData reads the same
            // object back once the window closes.
            csiWizardDataImpianto data = new csiWizardDataImpianto(component);
            data.abEq = 5000;
            data.BOD = 60;
            return data;
        }
        /// <summary>
        /// Imposta le variabili dell'oggetto a partire dalla classe di dati ricavati dalla window di richiesta dati
        /// </summary>
        /// <param name="data"></param>
        public override void setWizardData(object data)
        {
            // The explicit cast throws InvalidCastException if the wizard returns any other type.
            // TipoFognatura is stored first because setTipoImpianto, called at the end, reads it.
            csiWizardDataImpianto ndata = (csiWizardDataImpianto)data;
            setVar("TipoFognatura", ndata.TipoFognatura);
            // Only the choice "fanghi attivi" maps to FANGHIATTIVI; every other wizard choice
            // becomes DENITRONITRO. The entries come from _ListofTipo, which init points at the
            // same list setTipoImpianto compares against.
            if (ndata.TipoImpianto.Equals("fanghi attivi")) setVar("Tipo", _ListofTipo[(int)enum_TipoImpianto.FANGHIATTIVI]);
            else setVar("Tipo", _ListofTipo[(int)enum_TipoImpianto.DENITRONITRO]);
            // These values are written with setVar directly, so the Range checks in the property
            // setters are not applied to wizard input.
            setVar("ab", ndata.abEq);
            setVar("Co", ndata.BOD);
            setVar("Cidr", ndata.Cidr);
            setVar("Ctkn", ndata.Azoto);
            setVar("Cph", ndata.Fosforo);
            setVar("Csst", ndata.SST);
            // Flags must be set before resizing, because redimImpianto acts on the compartments
            // that the chosen type needs.
            setTipoImpianto(); redimImpianto();
        }
        /// <summary>
        /// Esegue il ricalcolo delle grandezze collegate alla variabile variata
        /// </summary>
        /// <param name="name">Nome della variabile che ha subito variazioni</param>
        public override bool recalc(string name)
        {
            // existsString tests name against the semicolon-separated list. A change of plant type
            // or sewer type rebuilds the flags and resizes at once, without asking.
            if (ExtStrings.existsString(name, "Tipo;TipoFognatura")) { setTipoImpianto(); redimImpianto(); }
            else
            if (ExtStrings.existsString(name, "ab;Phi;k;Diluizione;Co;Cidr;Ctkn;Cph;Csst"))
            {
                // A change to any load parameter resizes only if the user agrees. If the user
                // declines, the compartments keep their previous sizing, although the derived
                // getters already use the new value.
                if (csiActionCommand.ShowQueryYesNo(component, this, "Riconfigurare l'intero impianto?")) redimImpianto();
            }

            // The method reports success whatever branch ran, including when name matches neither
            // list.
            return true;
        }
        #endregion Check OT

        #region funzioni particolari

        /// <summary>
        /// For each compartment type, takes the object at index 1 and casts it; a null result
        /// passes through the cast. Each found object has its Nome reset to a fixed short label on
        /// every call, so a renamed compartment is renamed back.
        /// </summary>
        public void checkComparti()
        {
            oGrigliatura = (csiDepGrigliatura)component.getObject(enum_OT.DEPGRIGLIATURA, 1);
            if (oGrigliatura != null) oGrigliatura.Nome = "Gri";
            oDissabiatura = (csiDepDissabbiatura)component.getObject(enum_OT.DEPDISSABBIATURA, 1);
            if (oDissabiatura != null) oDissabiatura.Nome = "Dissab";
            oDisoleazione = (csiDepDisoleazione)component.getObject(enum_OT.DEPDISOLEAZIONE, 1);
            if (oDisoleazione != null) oDisoleazione.Nome = "Disol";
            oSfioratore = (csiDepSfioratore)component.getObject(enum_OT.DEPSFIORATORE, 1);
            if (oSfioratore != null) oSfioratore.Nome = "Sfio";
            oSollevamento = (csiDepSollevamento)component.getObject(enum_OT.DEPSOLLEVAMENTO, 1);
            if (oSollevamento != null) oSollevamento.Nome = "Sollev";
            oSedimentazione1 = (csiDepSedimentazionePrimaria)component.getObject(enum_OT.DEPSEDIMENTAZIONEPRIMARIA, 1);
            if (oSedimentazione1 != null) oSedimentazione1.Nome = "Sed1";
            oOssidazione = (csiDepOssidazione)component.getObject(enum_OT.DEPOSSIDAZIONE, 1);
            if (oOssidazione != null) oOssidazione.Nome = "Ossid";
            oDenitrificazione = (csiDepDenitrificazione)component.getObject(enum_OT.DEPDENITRIFICAZIONE, 1);
            if (oDenitrificazione != null) oDenitrificazione.Nome = "Denit";
            oStrippaggioAzoto = (csiDepStrippaggioAzoto)component.getObject(enum_OT.DEPSTRIPPAGGIOAZOTO, 1);
            if (oStrippaggioAzoto != null) oStrippaggioAzoto.Nome = "StrAz";
            oFiltroPercolatore = (csiDepFiltroPercolatore)component.getObject(enum_OT.DEPFILTROPERCOLATORE, 1);
            if (oFiltroPercolatore != null) oFiltroPercolatore.Nome = "FilPerc";
            oContattoStabilizzazione = (csiDepContattoStabilizzazione)component.getObject(enum_OT.DEPCONTATTOSTABILIZZAZIONE, 1);
            if (oContattoStabilizzazione != null) oContattoStabilizzazione.Nome = "ContStab";
            oSedimentazione2 = (csiDepSedimentazioneSecondaria)component.getObject(enum_OT.DEPSEDIMENTAZIONESECONDARIA, 1);
            if (oSedimentazione2 != null) oSedimentazione2.Nome = "Sed2";
            oClorazione = (csiDepClorazione)component.getObject(enum_OT.DEPCLORAZIONE, 1);
            if (oClorazione != null) oClorazione.Nome = "Cloro";
            oDigestioneAnaerobica = (csiDepDigestioneAnaerobica)component.getObject(enum_OT.DEPDIGESTIONEANAEROBICA, 1);
            if (oDigestioneAnaerobica != null) oDigestioneAnaerobica.Nome = "DigAna";
            oDigestioneAerobica = (csiDepDigestioneAerobica)component.getObject(enum_OT.DEPDIGESTIONEAEROBICA, 1);
            if (oDigestioneAerobica != null) oDigestioneAerobica.Nome = "DigAer";
            oPreispessimento = (csiDepPreispessimento)component.getObject(enum_OT.DEPPREISPESSIMENTO, 1);
            if (oPreispessimento != null) oPreispessimento.Nome = "Preisp";
            oDisidratazione = (csiDepDisidratazione)component.getObject(enum_OT.DEPDISIDRATAZIONE, 1);
            if (oDisidratazione != null) oDisidratazione.Nome = "Disid";
            oStabilizzazioneChimica = (csiDepStabilizzazioneChimica)component.getObject(enum_OT.DEPSTABILIZZAZIONECHIMICA, 1);
            if (oStabilizzazioneChimica != null) oStabilizzazioneChimica.Nome = "StabChim";
            /// elementi fissi
            oArrivo = (csiPozzettoFogna)component.getObject(enum_OT.POZZETTOFOGNA, "Nome", "Arrivo");
            oUscita = (csiPozzettoFogna)component.getObject(enum_OT.POZZETTOFOGNA, "Nome", "Uscita");
        }

        /// <summary>
        /// Esegue il ridimensionamento dell'impianto a partire dalle variabili fornite e il posizionamento dei comparti sulla base degli abitanti equivalenti
        /// </summary>
        public void redimImpianto()
        {
            // The compartment fields must be current before any of them is used.
            checkComparti();
            // Tipo is compared by full string equality with the list entry, unlike
            // getHideProperties, which matches substrings.
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.FANGHIATTIVI]))
            {
                
                // Each compartment is recalculated with the "@default" key and then refreshed, in
                // line order from screening to digestion. These calls have no null checks, so all
                // eight compartments must exist in the component for this branch; a missing one
                // leaves its field null and the call throws NullReferenceException.
                oGrigliatura.recalc("@default"); oGrigliatura.refresh();
                oDissabiatura.recalc("@default"); oDissabiatura.refresh();
                oSollevamento.recalc("@default"); oSollevamento.refresh();
                oSedimentazione1.recalc("@default"); oSedimentazione1.refresh();
                oOssidazione.recalc("@default"); oOssidazione.refresh();
                oSedimentazione2.recalc("@default"); oSedimentazione2.refresh();
                oClorazione.recalc("@default"); oClorazione.refresh();
                oDigestioneAnaerobica.recalc("@default"); oDigestioneAnaerobica.refresh();
            }
            else
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.FANGHIATTIVI_AP]))
            {
            }
            else
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.FILTRIPERCOLATORI]))
            {
            }
            else
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.NITRODENITRO]))
            {
            }
        }

        /// <summary>
        /// In funzione del tipo di impianto imposta le variabili per definire i comparti presenti
        /// </summary>
        public void setTipoImpianto()
        {
            // Binds the compartments first so that the settings written directly on them below
            // (Imhoff, AerazioneProlungata, Nitrificazione, Riscaldato) reach the current objects.
            checkComparti();
            // Imhoff is cleared for every type, and only the NITRODENITRO branch can set it again,
            // so it never stays on after a change to another type.
            if (oSedimentazione1 != null) oSedimentazione1.Imhoff = false;
            // Each branch writes the complete set of line flags, so no value is carried over from
            // the previous type. Most of these properties have only a getter, so setVar is the
            // only way they are written.
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.FANGHIATTIVI]))
            {
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                // The overflow is enabled only when the sewer type is exactly "mista". Every
                // branch uses the same rule.
                setVar("Sfioratore", (TipoFognatura.Equals("mista")));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);
                setVar("Ossidazione", true);
                // Direct settings on compartment objects are null-guarded here, so a missing
                // compartment does not stop the flags from being set.
                if (oOssidazione != null) oOssidazione.AerazioneProlungata = false;
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", true); 
                // In this branch anaerobic digestion is on and heated. The NITRODENITRO branch
                // turns heating off.
                if (oDigestioneAnaerobica != null) oDigestioneAnaerobica.Riscaldato = true;
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            
            }
            else
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.FANGHIATTIVI_AP]))
            {
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", (TipoFognatura.Equals("mista")));
                setVar("Sollevamento", true);
                // This branch has no primary sedimentation. Sludge goes to aerobic digestion
                // instead of anaerobic digestion, and the oxidation object has both extended
                // aeration and nitrification turned off.
                setVar("SedimentazionePrimaria", false);
                setVar("Ossidazione", true);
                if (oOssidazione != null)
                {
                    oOssidazione.AerazioneProlungata = false;
                    oOssidazione.Nitrificazione = false;
                }
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", false);
                setVar("DigestioneAerobica", true);
                setVar("Disidratazione", false);
            
            }
            else
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.CONTATTOSTABILIZZAZIONE]))
            {
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", (TipoFognatura.Equals("mista")));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", false);
                setVar("Ossidazione", true);
                if (oOssidazione != null)
                {
                    // This branch turns extended aeration on for the oxidation object, with
                    // nitrification off. It has neither primary sedimentation nor digestion.
                    oOssidazione.AerazioneProlungata = true;
                    oOssidazione.Nitrificazione = false;
                }
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", false);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            
            }
            else
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.FILTRIPERCOLATORI]))
            {
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", (TipoFognatura.Equals("mista")));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", false);
                setVar("Ossidazione", false);
                // This branch turns off oxidation and sets the ContattoStabilizzazione flag, which
                // is the flag draw checks for this type.
                setVar("ContattoStabilizzazione", true);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", false);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            
            }
            else
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.NITRODENITRO]))
            {
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                // This is the only branch that enables oil removal. It also turns on primary
                // sedimentation and the FiltriPercolatori flag that draw checks for this type.
                setVar("Disoleazione", true);
                setVar("Sfioratore", (TipoFognatura.Equals("mista")));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);
                // Primary settling uses the Imhoff variant only for a separate sewer.
                if (oSedimentazione1 != null) oSedimentazione1.Imhoff = TipoFognatura.Equals("separata");
                setVar("Ossidazione", false);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", true);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                // Anaerobic digestion is enabled only for a mixed sewer, and it is set to unheated
                // whether or not it is enabled.
                setVar("DigestioneAnaerobica", TipoFognatura.Equals("mista"));
                if (oDigestioneAnaerobica != null) oDigestioneAnaerobica.Riscaldato = false;
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            
            }
            else
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.DENITRONITRO]))
            {
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", (TipoFognatura.Equals("mista")));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);
                setVar("Ossidazione", true);
                if (oOssidazione != null)
                {
                    oOssidazione.AerazioneProlungata = false;
                    // Nitrification is turned on in the oxidation object, and both denitrification
                    // and nitrogen stripping are enabled.
                    oOssidazione.Nitrificazione = true;
                }
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", true);
                setVar("StrippaggioAzoto", true);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", true);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            
            }
            else
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.DENITRONITRO_APOST]))
            {
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", (TipoFognatura.Equals("mista")));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);
                setVar("Ossidazione", true);
                if (oOssidazione != null)
                {
                    oOssidazione.AerazioneProlungata = false;
                    // Same flags as DENITRONITRO, except that nitrogen stripping is off.
                    oOssidazione.Nitrificazione = true;
                }
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", true);
                setVar("StrippaggioAzoto", false);
                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", true);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
            // Runs even when Tipo matches no branch. In that case only the Imhoff reset has been
            // applied, and the object is still refreshed, redrawn and the XML settings reloaded.
            refresh();
            redraw();
            component.ReloadXMLIni();
        }

        /// <summary>
        /// Sets the compartment's INIZIO point and draws it. A null compartment is skipped
        /// silently, so callers can pass fields that checkComparti left empty.
        /// </summary>
        public void drawComparto(csiDrawMode mode, csiElementoDep oComparto, double x, double y)
        {
            if (oComparto != null)
            {
                oComparto.setX((int)enum_HeadLevel.INIZIO, x);
                oComparto.setY((int)enum_HeadLevel.INIZIO, y);
                oComparto.draw(mode);
            }
        }
        /// <summary>
        /// Finds the collector by its Nome and creates it only when it is missing and both ends
        /// exist. Its coordinates are rewritten from the two INIZIO points on every call, so a link
        /// follows compartments that have moved.
        /// </summary>
        public void drawLink(csiDrawMode mode, string Nome, csiProduct oComparto1, csiProduct oComparto2)
        {
            csiCollettoreScarico collettore = (csiCollettoreScarico)component.getObject(enum_OT.COLLETTORESCARICO, "Nome", Nome);
            if (collettore == null && oComparto1 != null && oComparto2 != null) collettore = csiCollettoreScarico.add(component, Nome, new point3D[] { oComparto1.getPoint((int)enum_HeadLevel.INIZIO), oComparto2.getPoint((int)enum_HeadLevel.INIZIO) });
            // If either end is null nothing is drawn, and any existing collector with this name
            // stays hidden, because draw has already removed every collector.
            if (collettore != null && oComparto1!=null && oComparto2!=null)
            {
                collettore.saveCoords((int)enum_HeadLevel.INIZIO, new point3D[] { oComparto1.getPoint((int)enum_HeadLevel.INIZIO), oComparto2.getPoint((int)enum_HeadLevel.INIZIO) });
                collettore.draw(mode);
            }
        }

        /// <summary>
        /// Removes the object from the CAD view held by mode; a null object is ignored.
        /// </summary>
        public void hideComparto(csiDrawMode mode, csiProduct oComparto)
        {
            if (oComparto != null) oComparto.removeFromDraw(mode.cadView);
        }
        /// <summary>
        /// Hides the inlet and outlet wells and every compartment that any draw branch can place,
        /// so that draw starts from an empty layout.
        /// </summary>
        public void hideAllComparti(csiDrawMode mode)
        {
            hideComparto(mode, oArrivo);
            hideComparto(mode, oGrigliatura);
            hideComparto(mode, oDissabiatura);
            hideComparto(mode, oSfioratore);
            hideComparto(mode, oSollevamento);
            hideComparto(mode, oSedimentazione1);
            hideComparto(mode, oOssidazione);
            hideComparto(mode, oSedimentazione2);
            hideComparto(mode, oClorazione);
            hideComparto(mode, oDigestioneAnaerobica);
            hideComparto(mode, oDigestioneAerobica);
            hideComparto(mode, oContattoStabilizzazione);
            hideComparto(mode, oFiltroPercolatore);
            hideComparto(mode, oUscita);
        }
        /// <summary>
        /// Removes every collector in the component from the view, not only the collectors named by
        /// this plant. drawLink then shows only the links of the current type.
        /// </summary>
        public void hideAllLink(csiDrawMode mode)
        {
            csiObject[] objs = component.getObjects(enum_OT.COLLETTORESCARICO);
            if (objs != null)
            {
                foreach (csiObject obj in objs) obj.removeFromDraw(mode.cadView);
            }
        }
        /// <summary>
        /// Lays the plant out on a horizontal line. Starting from x = 0, each element on the main
        /// line adds dx = 3 to x before it is placed at y = 10, and sludge digesters sit below at y
        /// = 5 without advancing x. Example for FANGHIATTIVI with a separate sewer: Arrivo 3, Gri
        /// 6, Dissab 9, Sollev 12, Sed1 15, Ossid 18, DigAna 18 at y 5, Sed2 21, Cloro 24, Uscita
        /// 27.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            checkComparti();
            double ySx = 10;
            double ySotto = 5;
            double x = 0;
            double dx = 3;

            // Everything is hidden first, so compartments switched off since the last draw
            // disappear and only the enabled ones are redrawn.
            hideAllComparti(mode);
            hideAllLink(mode);
            /// gestione disegno
            if (oArrivo != null)
            {
                oArrivo.setX((int)enum_HeadLevel.INIZIO, x += dx);
                oArrivo.setY((int)enum_HeadLevel.INIZIO, ySx);
                oArrivo.draw(mode);
            }
            // Each branch compares Tipo with one list entry by full equality. The flags set by
            // setTipoImpianto decide what is placed, and a skipped compartment leaves no gap
            // because x advances only for the elements actually placed.
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.FANGHIATTIVI]))
            {
                if (Grigliatura) drawComparto(mode, oGrigliatura, x += dx, ySx);
                if (Dissabbiatura) drawComparto(mode, oDissabiatura, x += dx, ySx);
                if (Sfioratore) drawComparto(mode, oSfioratore, x += dx, ySx);
                if (Sollevamento) drawComparto(mode, oSollevamento, x += dx, ySx);
                if (SedimentazionePrimaria) drawComparto(mode, oSedimentazione1, x += dx, ySx);
                if (Ossidazione) drawComparto(mode, oOssidazione, x += dx, ySx);
                // The digester uses the current x without advancing it, so it sits directly below
                // oxidation and the next element on the line does not shift.
                if (DigestioneAnaerobica) drawComparto(mode, oDigestioneAnaerobica, x, ySotto);
                if (SedimentazioneSecondaria) drawComparto(mode, oSedimentazione2, x += dx, ySx);
                if (Clorazione) drawComparto(mode, oClorazione, x += dx, ySx);
                if (oUscita != null)
                {
                    oUscita.setX((int)enum_HeadLevel.INIZIO, x += dx);
                    oUscita.setY((int)enum_HeadLevel.INIZIO,  ySx);
                    oUscita.draw(mode);
                }
                // Links read the positions set above, so they must be drawn after placement. Each
                // link needs both end objects to exist; their line flags are not checked.
                drawLink(mode, "Arrivo", oArrivo, oGrigliatura);
                drawLink(mode, "GriDissab", oGrigliatura, oDissabiatura);
                drawLink(mode, "DissabSollev", oDissabiatura, oSollevamento);
                drawLink(mode, "SollevSed1", oSollevamento, oSedimentazione1);
                drawLink(mode, "Sed1Oss", oSedimentazione1, oOssidazione);
                drawLink(mode, "OssSed2", oOssidazione, oSedimentazione2);
                drawLink(mode, "Sed2Clo", oSedimentazione2, oClorazione);
                // Sludge link from oxidation down to the digester placed beneath it.
                drawLink(mode, "OssDigAna", oOssidazione, oDigestioneAnaerobica);
                drawLink(mode, "Exit", oClorazione, oUscita);
                
            }
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.FANGHIATTIVI_AP]))
            {
                if (Grigliatura) drawComparto(mode, oGrigliatura, x += dx, ySx);
                if (Dissabbiatura) drawComparto(mode, oDissabiatura, x += dx, ySx);
                if (Sfioratore) drawComparto(mode, oSfioratore, x += dx, ySx);
                if (Sollevamento) drawComparto(mode, oSollevamento, x += dx, ySx);
                if (Ossidazione) drawComparto(mode, oOssidazione, x += dx, ySx);
                if (DigestioneAerobica) drawComparto(mode, oDigestioneAerobica, x, ySotto);
                if (SedimentazioneSecondaria) drawComparto(mode, oSedimentazione2, x += dx, ySx);
                if (Clorazione) drawComparto(mode, oClorazione, x += dx, ySx);
                if (oUscita != null)
                {
                    oUscita.setX((int)enum_HeadLevel.INIZIO, x += dx);
                    oUscita.setY((int)enum_HeadLevel.INIZIO, ySx);
                    oUscita.draw(mode);
                }
                drawLink(mode, "Arrivo", oArrivo, oGrigliatura);
                drawLink(mode, "GriDissab", oGrigliatura, oDissabiatura);
                drawLink(mode, "DissabSollev", oDissabiatura, oSollevamento);
                drawLink(mode, "SollevOss", oSollevamento, oOssidazione);
                drawLink(mode, "OssSed2", oOssidazione, oSedimentazione2);
                drawLink(mode, "Sed2Clo", oSedimentazione2, oClorazione);
                // Same arrangement as FANGHIATTIVI, but there is no primary sedimentation and the
                // digester below oxidation is the aerobic one.
                drawLink(mode, "OssDigAer", oOssidazione, oDigestioneAerobica);
                drawLink(mode, "Exit", oClorazione, oUscita);
            }
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.CONTATTOSTABILIZZAZIONE]))
            {
                if (Grigliatura) drawComparto(mode, oGrigliatura, x += dx, ySx);
                if (Dissabbiatura) drawComparto(mode, oDissabiatura, x += dx, ySx);
                if (Sfioratore) drawComparto(mode, oSfioratore, x += dx, ySx);
                if (Sollevamento) drawComparto(mode, oSollevamento, x += dx, ySx);
                if (Ossidazione) drawComparto(mode, oOssidazione, x += dx, ySx);
                if (SedimentazioneSecondaria) drawComparto(mode, oSedimentazione2, x += dx, ySx);
                if (Clorazione) drawComparto(mode, oClorazione, x += dx, ySx);
                if (oUscita != null)
                {
                    oUscita.setX((int)enum_HeadLevel.INIZIO, x += dx);
                    oUscita.setY((int)enum_HeadLevel.INIZIO, ySx);
                    oUscita.draw(mode);
                }
                drawLink(mode, "Arrivo", oArrivo, oGrigliatura);
                drawLink(mode, "GriDissab", oGrigliatura, oDissabiatura);
                drawLink(mode, "DissabSollev", oDissabiatura, oSollevamento);
                drawLink(mode, "SollevOss", oSollevamento, oOssidazione);
                drawLink(mode, "OssSed2", oOssidazione, oSedimentazione2);
                drawLink(mode, "Sed2Clo", oSedimentazione2, oClorazione);
                drawLink(mode, "Exit", oClorazione, oUscita);
            }
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.FILTRIPERCOLATORI]))
            {
                if (Grigliatura) drawComparto(mode, oGrigliatura, x += dx, ySx);
                if (Dissabbiatura) drawComparto(mode, oDissabiatura, x += dx, ySx);
                if (Sfioratore) drawComparto(mode, oSfioratore, x += dx, ySx);
                if (Sollevamento) drawComparto(mode, oSollevamento, x += dx, ySx);
                // For this type the main biological stage drawn is the contact-stabilisation
                // compartment, placed after lifting.
                if (ContattoStabilizzazione) drawComparto(mode, oContattoStabilizzazione, x += dx, ySx);
                if (SedimentazioneSecondaria) drawComparto(mode, oSedimentazione2, x += dx, ySx);
                if (Clorazione) drawComparto(mode, oClorazione, x += dx, ySx);
                if (oUscita != null)
                {
                    oUscita.setX((int)enum_HeadLevel.INIZIO, x += dx);
                    oUscita.setY((int)enum_HeadLevel.INIZIO, ySx);
                    oUscita.draw(mode);
                }
                drawLink(mode, "Arrivo", oArrivo, oGrigliatura);
                drawLink(mode, "GriDissab", oGrigliatura, oDissabiatura);
                drawLink(mode, "DissabSollev", oDissabiatura, oSollevamento);
                drawLink(mode, "SollevCont", oSollevamento, oContattoStabilizzazione);
                drawLink(mode, "ContSed2", oContattoStabilizzazione, oSedimentazione2);
                drawLink(mode, "Sed2Clo", oSedimentazione2, oClorazione);
                drawLink(mode, "Exit", oClorazione, oUscita);
            }
            if (Tipo.Equals(ImpDep._ListofTipoImpianto[(int)enum_TipoImpianto.NITRODENITRO]))
            {
                if (Grigliatura) drawComparto(mode, oGrigliatura, x += dx, ySx);
                if (Dissabbiatura) drawComparto(mode, oDissabiatura, x += dx, ySx);
                // In this branch primary sedimentation is placed before the overflow and lifting,
                // unlike the order used by the other branches.
                if (SedimentazionePrimaria) drawComparto(mode, oSedimentazione1, x += dx, ySx);
                if (Sfioratore) drawComparto(mode, oSfioratore, x += dx, ySx);
                if (Sollevamento) drawComparto(mode, oSollevamento, x += dx, ySx);
                if (FiltriPercolatori) drawComparto(mode, oFiltroPercolatore, x += dx, ySx);
                if (DigestioneAnaerobica) drawComparto(mode, oDigestioneAnaerobica, x, ySotto);
                if (SedimentazioneSecondaria) drawComparto(mode, oSedimentazione2, x += dx, ySx);
                if (Clorazione) drawComparto(mode, oClorazione, x += dx, ySx);
                if (oUscita != null)
                {
                    oUscita.setX((int)enum_HeadLevel.INIZIO, x += dx);
                    oUscita.setY((int)enum_HeadLevel.INIZIO, ySx);
                    oUscita.draw(mode);
                }
                drawLink(mode, "Arrivo", oArrivo, oGrigliatura);
                drawLink(mode, "GriDissab", oGrigliatura, oDissabiatura);
                drawLink(mode, "DissabSollev", oDissabiatura, oSollevamento);
                drawLink(mode, "SollevFiltri", oSollevamento, oFiltroPercolatore);
                drawLink(mode, "FiltriSed2", oFiltroPercolatore, oSedimentazione2);
                drawLink(mode, "Sed2Clo", oSedimentazione2, oClorazione);
                // The collector name is the same one the FANGHIATTIVI_AP branch uses, so drawLink
                // reuses that single collector object and points it at the filter and the
                // anaerobic digester.
                drawLink(mode, "OssDigAer", oFiltroPercolatore, oDigestioneAnaerobica);
                drawLink(mode, "Exit", oClorazione, oUscita);
            }
        }

        /// <summary>
        /// Builds a fresh dictionary on every call. The base "Disegna" and "Check modello" commands
        /// are taken out of the tree and edit views, and three commands keyed by their titles are
        /// added.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> coms = base.getCommands();
            // The static object.Equals is true when base returns null, so a new empty dictionary
            // is used in that case.
            if (Equals(coms, null)) coms = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;
            /// modifico comando Disegna
            if (coms.TryGetValue("Disegna", out cmd))
            {
                cmd.bDataTreeView = false;
                cmd.bDataEditView = false;
            }
            /// modifico comando Check modello
            if (coms.TryGetValue("Check modello", out cmd))
            {
                cmd.bDataTreeView = false;
                cmd.bDataEditView = false;
            }
            cmd = new csiActionCommand(component, this);
            cmd.cmd = ActionCode.ACTION_VAR;
            cmd.ot_type = enum_OT.NORMATIVA;
            cmd.objID = 0;
            cmd.title = "Normativa";
            cmd.icon = 14;
            cmd.bDataEditView = true;
            // Dictionary.Add throws ArgumentException if the base already returns a command with
            // the same title.
            coms.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = ActionCode.ACTION_DRAW;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Disegna schema";
            cmd.drawmode = 4;
            cmd.icon = 1293;
            cmd.bDataEditView = true;
            coms.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            // The action code is the number of entries plus one at this point: with four base
            // commands, Count is 6 after the two additions and the code is 7. ExecuteAction
            // rebuilds the dictionary and maps the action back to its title, so both sides match
            // as long as base returns the same set of commands.
            cmd.cmd = coms.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Calcolo";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            coms.Add(cmd.title, cmd);
            return coms;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action code is turned back into a command title by rebuilding the same
            // dictionary getCommands returns.
            string comName = component.getCommandKey(getCommands(), action);

            // The end action only refreshes the object and returns true, without calling base.
            if (action == ActionCode.ACTION_END)
            {
                refresh();
                return true;
            }
            else
            {
                if (comName.Equals("Calcolo"))
                {
                    csiActionCommand com = new csiActionCommand(component, sender);
                    // Runs the calculate method of the component in a progress process; the cast
                    // throws if the component is not a csiDepMod. Control then still falls through
                    // to base.ExecuteAction, as it does for every action other than the end
                    // action.
                    com.CalculateProcess("Calcola", new executeProcess2DelegateI(((csiDepMod)component).calculate), 0);
                }
                return (base.ExecuteAction(sender, action, param1, param2, param3));
            }
        }
        public override string printDocument(int index, string title, int mode)
        {
            string ext = component.getModelExt();
            // The template path is the output path, then the model extension without its first
            // character as a folder name, then object.Template.<index>.docx. For example, an
            // extension ".xyz" with index 1 gives "xyz\object.Template.1.docx".
            string template = component.getOutputPath() + ext.Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            csiObject obj = component.getObject(enum_OT.IMPIANTODEPURAZIONE, 1);
            csiActionCommand action = new csiActionCommand(component, this);
            // Only index 1 produces a document: printRelazioneCalcolo runs inside a print process.
            // Every other index does nothing, and the method returns an empty string in every
            // case.
            switch (index)
            {
                case 1:
                    action.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), template, mode);
                    break;
                default:
                    break;
            }
            return "";
        }

        /// <summary>
        /// Renders one compartment through its own data-edit template into a docx: it expands
        /// tables, blocks and images, converts the text and returns the path of the generated file.
        /// The output goes to this plant's data-edit output when one is set.
        /// </summary>
        public string generaSezione(csiElementoDep oComparto, int mode)
        {
            string template = oComparto.getDataEditTemplate(mode);
            csiPrintDocument docOut = new csiPrintDocument(component, oComparto.objectName(), oComparto.index);
            docOut.setFormatExt("docx");
            docOut.open(template);
            if (!getDataEditOutput().Equals("")) docOut.setOutput(getDataEditOutput());
            docOut.expandTables(true);docOut.expandBlocks();docOut.expandImages();
            docOut.convertText();
            docOut.close();
            return docOut.getOutput();
        }
        public void checkPrint(csiPrintDocument print, int mode, bool bComparto, csiElementoDep oComparto)
        {
            // A section is added only when the compartment's flag is on, its object exists and the
            // generated path is non-empty.
            if (bComparto && oComparto != null)
            {
                string template = generaSezione(oComparto, mode);
                if (!template.Equals("")) print.appendDocument(template);
            }
        }
        public string printRelazioneCalcolo(string template, int mode)
        {
            // The report template depends on the plant type. The index of Tipo in _ListofTipo is
            // used, and index 0 produces no report.
            int comIndex = ExtStrings.indexOf(Tipo, csiReteTrasporto._ListofTipo);
            if (comIndex == 0) return "";
            else
            {
                // ExtPath.AppendTo appends "_" and the index to the template name. When no file
                // exists for that type the report is skipped and an empty string is returned.
                template = ExtPath.AppendTo(template, "_" + comIndex.ToString());
                if (!System.IO.File.Exists(template)) return "";
                else
                {
                    checkComparti();
                    string fileName = "";
                    // printProcess and printProcessLabel report progress on a scale from 0 to 100
                    // while the document is built.
                    component.printProcess = 0;
                    string sPath = component.getOutputPath() + component.getModelExt().Substring(1) + "\\";
                    component.printProcess = 25;
                    csiPrintDocument print = new csiPrintDocument(component, objectName(), index);
                    // The output format comes from configuration, with pdf as the default for
                    // viewing. Mode 1 switches to the edit format, with docx as the default.
                    print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
                    if (mode == 1) print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

                    // Final file name: the two active-file-name parts, then ".Relazione di
                    // calcolo.", then the chosen extension.
                    string sOut = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + print.formatExt;
                    if (print.open(template, component.getOutputPath()+ "dep\\"))
                    {
                        // Sections are appended in line order for the nine main compartments,
                        // before the include, conditional-block and expansion passes run on the
                        // document.
                        checkPrint(print, mode, Grigliatura, oGrigliatura);
                        checkPrint(print, mode, Dissabbiatura, oDissabiatura);
                        checkPrint(print, mode, Sfioratore, oSfioratore);
                        checkPrint(print, mode, Sollevamento, oSollevamento);
                        checkPrint(print, mode, SedimentazionePrimaria, oSedimentazione1);
                        checkPrint(print, mode, Ossidazione, oOssidazione);
                        checkPrint(print, mode, SedimentazioneSecondaria, oSedimentazione2);
                        checkPrint(print, mode, Clorazione, oClorazione);
                        checkPrint(print, mode, DigestioneAnaerobica, oDigestioneAnaerobica);
                        component.printProcessLabel = "Inclusione file...";
                        print.checkInclude();
                        component.printProcess = 30;
                        print.testConditionalBlocks();
                        component.printProcessLabel = "Espansione blocchi...";
                        print.expandBlocks();
                        component.printProcess = 35;
                        component.printProcessLabel = "Espansione tabelle...";
                        print.expandTables(true);
                        component.printProcess = 85;
                        component.printProcessLabel = "Conversione testo...";
                        print.convertText();
                        component.printProcess = 95;
                        component.printProcessLabel = "Aggiunta sezioni...";
                        print.close();
                        component.printProcess = 100;
                        try
                        {
                            // The generated file is copied over any existing report and the
                            // temporary file is deleted. If either step throws, the temporary path
                            // is returned instead, even when the copy itself succeeded.
                            System.IO.File.Copy(print.getOutput(), sOut, true);
                            System.IO.File.Delete(print.getOutput());
                            return sOut;
                        }
                        catch
                        {
                            component.printProcessLabel = "Impossibile creare il documento";
                            component.printProcess = 100;
                            return print.getOutput();
                        }
                    }
                    else
                    {
                        // The template could not be opened, so the progress display is closed and
                        // an empty string is returned.
                        component.printProcessLabel = "Impossibile creare il documento";
                        component.printProcess = 100;
                        return "";
                    }

                }
            }
        }

        /// <summary>
        /// When the flag is on, looks up the product of the given type at index 1 and appends the
        /// document its printObject returns, provided that document is non-empty.
        /// </summary>
        private void checkSection(csiPrintDocument print, int mode, bool bPresent, int ot_type)
        {
            if (bPresent)
            {
                csiProduct prod = (csiProduct)component.getObject(ot_type, 1);
                if (prod != null)
                {
                    string docSec = prod.printObject(mode);
                    if (!docSec.Equals("")) print.appendDocument(docSec);
                }
            }
        }
        #endregion funzioni particolari'
        #region proprieta'
        /// PROPERTIES

        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true here and from GetStandardValuesExclusive makes the property editor
            /// offer a drop-down list that accepts only the values in that list.
            /// </summary>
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
                // The list is chosen by the edited property's name. Any other property name gets
                // null, so it has no standard values.
                if (context.PropertyDescriptor.Name.Equals("TipoFognatura")) return new StandardValuesCollection(ImpDep._ListofTipoFognatura);
                else
                if (context.PropertyDescriptor.Name.Equals("TipoImpianto")) return new StandardValuesCollection(ImpDep._ListofTipoImpianto);
                else return null;
            }
        }
        /// <summary>
        /// Ritorna il tipo di fognatura
        /// </summary>
        [DisplayName("Tipo di fognatura")]
        [Description("Tipo di fognatura")]
        [Category(catFognatura)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoFognatura { get { return getCheckString("TipoFognatura", ImpDep._ListofTipoFognatura[(int)enum_TipoFognatura.MISTA]); } set { setVar("TipoFognatura", value); } }

        /// <summary>
        /// Ritorna il coefficiente di trasformazione da portata nera a portata meteorica in fognatura
        /// </summary>
        [Range("[0.5;1]")]
        [DisplayName("Coefficiente di afflusso")]
        [Description("Coefficiente di afflusso in fognatura")]
        [Category(catFognatura)]
        public double Phi { get { return getVarD("Phi"); } set { if (checkRange("Phi", value)) setVar("Phi", value); else showRange("Phi"); } }

        /// <summary>
        /// Accepts values from 1 to 10 only. Qtot is Qn × Diluizione and Qp is Qn × (Diluizione −
        /// 1), so with the defaults Qtot ≈ 6.67 × 6 = 40 mc/h. The field is hidden for a separate
        /// sewer.
        /// </summary>
        [Range("[1;10]")]
        [DisplayName("Coefficiente di diluizione")]
        [Description("Coefficiente di diluizione per fognatura mista")]
        [Category(catFognatura)]
        public double Diluizione { get { return getVarD("Diluizione"); } set { if (checkRange("Diluizione", value)) setVar("Diluizione", value); else showRange("Diluizione"); } }

        /// <summary>
        /// Ritorna il moltiplicatore di portata nera al depuratore
        /// </summary>
        [Range("[1;10]")]
        [DisplayName("Massima portata nera")]
        [Description("Moltiplicatore massima portata nera all'impianto")]
        [Category(catFognatura)]
        public double k { get { return getVarD("k"); } set { if (checkRange("k", value)) setVar("k", value); else showRange("k"); } }

        /// <summary>
        /// Ritorna il carico organico specifico
        /// </summary>
        [Range("[50;100]")]
        [DisplayName("Carico organico")]
        [Description("Carico organico specifico g BOD5/(ab x d)")]
        [Category(catCarichiSpecifici)]
        public double Co { get { return getVarD("Co"); } set { if (checkRange("Co", value)) setVar("Co", value); else showRange("Co"); } }

        /// <summary>
        /// Ritorna il carico idraulico specifico
        /// </summary>
        [Range("[100;500]")]
        [DisplayName("Carico idraulico")]
        [Description("Carico idraulico specifico g l/(ab x d)")]
        [Category(catCarichiSpecifici)]
        public double Cidr { get { return getVarD("Cidr"); } set { if (checkRange("Cidr", value)) setVar("Cidr", value); else showRange("Cidr"); } }

        /// <summary>
        /// Ritorna il carico specifico di composti azotati
        /// </summary>
        [Range("[1;10]")]
        [DisplayName("Composti azotati")]
        [Description("Carico specifico composti azotati g N(TKN)/(ab x d)")]
        [Category(catCarichiSpecifici)]
        public double Ctkn { get { return getVarD("Ctkn"); } set { if (checkRange("Ctkn", value)) setVar("Ctkn", value); else showRange("Ctkn"); } }

        /// <summary>
        /// Ritorna il carico specifico di composti al fosforo
        /// </summary>
        [Range("[1;10]")]
        [DisplayName("Composti fosforo")]
        [Description("Carico specifico composti fosforo g P/(ab x d)")]
        [Category(catCarichiSpecifici)]
        public double Cph { get { return getVarD("Cph"); } set { if (checkRange("Cph", value)) setVar("Cph", value); else showRange("Cph"); } }
        /// <summary>
        /// Ritorna il carico specifico di solidi sospesi totali
        /// </summary>
        [Range("[10;100]")]
        [DisplayName("Composti solidi sospesi totali")]
        [Description("Carico specifico solidi sospesi totali g /(ab x d)")]
        [Category(catCarichiSpecifici)]
        public double Csst { get { return getVarD("Csst"); } set { if (checkRange("Csst", value)) setVar("Csst", value); else showRange("Csst"); } }

        /// <summary>
        /// Ritorna il valore massimo degli abitanti
        /// </summary>
        [Range("[10;100000]")]
        [DisplayName("Abitanti equivalenti")]
        [Description("Numero di abitanti equivalenti")]
        [Category(catFognatura)]
        public int ab { get { return getVarI("ab"); } set { if (checkRange("ab", value)) setVar("ab", value); else showRange("ab"); } }

        /// <summary>
        /// Ritorna il carico organico in Kg di BOD5
        /// </summary>
        [DisplayName("Carico organico")]
        [Description("Carico organico Kg BOD5/d")]
        [Category(catCarichiInquinanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QBOD5 { get { return setVarD("QBOD5", ((Co * ab) / 1000)); } }
        /// <summary>
        /// Ritorna il carico idraulico portata nera al depuratore in mc/ora
        /// </summary>
        [DisplayName("Carico idraulico")]
        [Description("Carico idraulico mc/h")]
        [Category(catCarichiInquinanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qn { get { return setVarD("Qn", (Phi * ((Cidr / 1000) * ab) / 24)); } }
        /// <summary>
        /// Ritorna il carico di composti al azoto in Kg di N(TKN)
        /// </summary>
        [DisplayName("Composti azotati")]
        [Description("Composti azotati Kg N(TKN)/d")]
        [Category(catCarichiInquinanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qtkn { get { return setVarD("Qtkn", ((Ctkn * ab) / 1000)); } }
        /// <summary>
        /// Ritorna il carico di composti al fosforo in Kg di P
        /// </summary>
        [DisplayName("Composti al fosforo")]
        [Description("Composti al fosforo Kg P/d")]
        [Category(catCarichiInquinanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qph { get { return setVarD("Qph", ((Cph * ab) / 1000)); } }
        /// <summary>
        /// Ritorna il carico di composti solidi sospesi in Kg di SST
        /// </summary>
        [DisplayName("Solidi sospesi totali")]
        [Description("Solidi sospesi totali Kg SST/d")]
        [Category(catCarichiInquinanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qsst { get { return setVarD("Qsst", ((Csst * ab) / 1000)); } }

        /// <summary>
        /// Ritorna il valore della concentrazione BOD in mg BOD5/l a 20°
        /// </summary>
        [DisplayName("Concentrazione BOD")]
        [Description("Concentrazione BOD5 a 20° mg BOD5/l")]
        [Category(catConcentrazioneInquinanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double CcBOD5 { get { return setVarD("CcBOD5", ((((Co * ab) / ((Phi * Cidr) * ab)) * 1000))); } }

        /// <summary>
        /// Ritorna il valore della concentrazione COD in mg COD/l
        /// </summary>
        [DisplayName("Concentrazione COD")]
        [Description("Concentrazione COD mg COD/l")]
        [Category(catConcentrazioneInquinanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double CcCOD { get { return setVarD("CcCOD", (2.5 * CcBOD5)); } }
        /// <summary>
        /// Ritorna il valore della concentrazione TKN in mg N(TKN)/l
        /// </summary>
        [DisplayName("Concentrazione azotati")]
        [Description("Concentrazione composti azotati mg N(TKN)/l")]
        [Category(catConcentrazioneInquinanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cctkn { get { return setVarD("Cctkn", ((((Ctkn * ab) / ((Phi * Cidr) * ab)) * 1000))); } }

        /// <summary>
        /// Ritorna il valore della concentrazione fosforo totale P in mg Ptot/l
        /// </summary>
        [DisplayName("Concentrazione fosforo")]
        [Description("Concentrazione composti al fosforo mg P/l")]
        [Category(catConcentrazioneInquinanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ccph { get { return setVarD("Ccph", ((((Cph * ab) / ((Phi * Cidr) * ab)) * 1000))); } }

        /// <summary>
        /// Ritorna il valore della concentrazione solidi sospesi totali SST in mg SST/l
        /// </summary>
        [DisplayName("Concentrazione solidi sospesi")]
        [Description("Concentrazione solidi sospesi totali mg SST/l")]
        [Category(catConcentrazioneInquinanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ccsst { get { return setVarD("Ccsst", ((((Csst * ab) / ((Phi * Cidr) * ab)) * 1000))); } }
        /// <summary>
        /// Ritorna il valore di portata totale raccolta (nera + meteorica) in mc/h
        /// </summary>
        [DisplayName("Portata totale")]
        [Description("Portata totale")]
        [Category(catPortate)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qtot { get { return setVarD("Qtot", (Qn * Diluizione)); } }
        /// <summary>
        /// The rainwater share is the total flow minus the black flow. With the defaults it is 6.67
        /// × (6 − 1) ≈ 33.3 mc/h, and it is 0 when Diluizione is 1. Each read also stores the value
        /// via setVarD.
        /// </summary>
        [DisplayName("Portata acque meteoriche")]
        [Description("Portata acque meteoriche")]
        [Category(catPortate)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qp { get { return setVarD("Qp", (Qn * (Diluizione - 1))); } }

        /// <summary>
        /// Ritorna il valore di portata ammisibile alla depurazione i mc/h
        /// </summary>
        [DisplayName("Portata in depurazione")]
        [Description("Portata ammessa alla depurazione")]
        [Category(catPortate)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qdep { get { return setVarD("Qdep", (k * Qn)); } }

        /// <summary>
        /// Uses the same formula as Qdep, k × Qn, so with the defaults both are 3 × 6.67 = 20 mc/h.
        /// </summary>
        [DisplayName("Portata alla vasca di pioggia")]
        [Description("Portata massima ammessa alla vasca di pioggia")]
        [Category(catPortate)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qvp { get { return setVarD("Qvp", (k * Qn)); } }

        /// <summary>
        /// Read-only in the property grid. setTipoImpianto turns it on for every plant type, and
        /// draw and the report check it.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Comparto di grigliatura")]
        [Category(catLineaAcque)]
        public bool Grigliatura { get { return getVarB("Grigliatura"); } }

        /// <summary>
        /// Read-only. setTipoImpianto turns it on for every plant type.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Comparto di dissabbiatura")]
        [Category(catLineaAcque)]
        public bool Dissabbiatura { get { return getVarB("Dissabbiatura"); } }

        /// <summary>
        /// Unlike most line flags this one has a setter. setTipoImpianto turns it on only for
        /// NITRODENITRO, and draw never places it.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Comparto di disoleazione")]
        [Category(catLineaAcque)]
        public bool Disoleazione { get { return getVarB("Disoleazione"); } set { setVar("Disoleazione", value); } }

        /// <summary>
        /// setTipoImpianto sets it to true only for a mixed sewer. getHideProperties hides it for a
        /// separate sewer.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Sfioratore dopo i trattamenti primari")]
        [Category(catLineaAcque)]
        public bool Sfioratore { get { return getVarB("Sfioratore"); } }

        /// <summary>
        /// Read-only. setTipoImpianto turns it on for every plant type.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Impianto di sollevamento")]
        [Category(catLineaAcque)]
        public bool Sollevamento { get { return getVarB("Sollevamento"); } }

        /// <summary>
        /// On for FANGHIATTIVI, NITRODENITRO, DENITRONITRO and DENITRONITRO_APOST. It is also
        /// hidden for several type strings in getHideProperties.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Sedimentazione primaria")]
        [Description("Comparto di sedimentazione primaria")]
        [Category(catLineaAcque)]
        public bool SedimentazionePrimaria { get { return getVarB("SedimentazionePrimaria"); } }

        /// <summary>
        /// Off only for the FILTRIPERCOLATORI and NITRODENITRO types; every other type turns it on.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Comparto di ossidazione")]
        [Category(catLineaAcque)]
        public bool Ossidazione { get { return getVarB("Ossidazione"); } }

        /// <summary>
        /// setTipoImpianto turns it on only in the NITRODENITRO branch, which is also the only draw
        /// branch that places the filter.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Filtri percolatori")]
        [Description("Comparto di filtri percolatori")]
        [Category(catLineaAcque)]
        public bool FiltriPercolatori { get { return getVarB("FiltriPercolatori"); } }

        /// <summary>
        /// setTipoImpianto turns it on only in the FILTRIPERCOLATORI branch, which is also the only
        /// draw branch that places this compartment.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Contatto e stabilizzazione")]
        [Description("Comparto di contatto e stabilizzazione")]
        [Category(catLineaAcque)]
        public bool ContattoStabilizzazione { get { return getVarB("ContattoStabilizzazione"); } }

        /// <summary>
        /// On for the DENITRONITRO and DENITRONITRO_APOST types only.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Comparto di denitrificazione")]
        [Category(catLineaAcque)]
        public bool Denitrificazione { get { return getVarB("Denitrificazione"); } }

        /// <summary>
        /// On for DENITRONITRO only; the DENITRONITRO_APOST branch turns it off.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Strippaggio azoto")]
        [Description("Comparto di strippaggio azoto")]
        [Category(catLineaAcque)]
        public bool StrippaggioAzoto { get { return getVarB("StrippaggioAzoto"); } }

        /// <summary>
        /// Read-only. setTipoImpianto turns it on for every plant type.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Sedimentazione secondaria")]
        [Description("Comparto di sedimentazione primaria")]
        [Category(catLineaAcque)]
        public bool SedimentazioneSecondaria { get { return getVarB("SedimentazioneSecondaria"); } }

        /// <summary>
        /// Read-only. setTipoImpianto turns it on for every plant type, and draw always places
        /// chlorination just before the outlet.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Comparto di clorazione")]
        [Category(catLineaAcque)]
        public bool Clorazione { get { return getVarB("Clorazione"); } }

        /// <summary>
        /// A plain read of a stored value; this class never writes Qfs itself.
        /// </summary>
        [DisplayName("Fango di supero primario")]
        [Description("Fango di supero della sedimentazione primaria")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qfs { get { return getVarD("Qfs"); } }
        /// <summary>
        /// A plain read of a stored value; this class never writes Cfs itself.
        /// </summary>
        [DisplayName("Concentrazione fango di supero")]
        [Description("Concentrazione fango di supero")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cfs { get { return getVarD("Cfs"); } }
        /// <summary>
        /// A plain read of a stored value; this class never writes Qfs2 itself.
        /// </summary>
        [DisplayName("Fango di supero secondario")]
        [Description("Fango di supero della sedimentazione secondaria")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qfs2 { get { return getVarD("Qfs2"); } }

        /// <summary>
        /// Always hidden by getHideProperties and never written by setTipoImpianto.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Comparto di preispessimento")]
        [Category(catLineaFanghi)]
        public bool Preispessimento { get { return getVarB("Preispessimento"); } }

        /// <summary>
        /// Has a setter. setTipoImpianto turns it on only for FANGHIATTIVI_AP, where draw places
        /// the aerobic digester under oxidation.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Digestione aerobica")]
        [Description("Comparto di digestione aerobica")]
        [Category(catLineaFanghi)]
        public bool DigestioneAerobica { get { return getVarB("DigestioneAerobica"); } set { setVar("DigestioneAerobica", value); } }

        /// <summary>
        /// On for FANGHIATTIVI, DENITRONITRO and DENITRONITRO_APOST, and for NITRODENITRO only with
        /// a mixed sewer.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Digestione anaerobica")]
        [Description("Comparto di digestione anaerobica")]
        [Category(catLineaFanghi)]
        public bool DigestioneAnaerobica { get { return getVarB("DigestioneAnaerobica"); } }

        /// <summary>
        /// Has a setter. Every branch of setTipoImpianto sets it to false.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Disidratazione e smaltimento")]
        [Description("Comparto di smaltimento e disidratazione fanghi")]
        [Category(catLineaFanghi)]
        public bool Disidratazione { get { return getVarB("Disidratazione"); } set { setVar("Disidratazione", value); } }

        /// <summary>
        /// Always hidden by getHideProperties and never written by this class.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Stabilizzazione chimica")]
        [Description("Comparto di stabilizzazione chimica")]
        [Category(catLineaFanghi)]
        public bool StabilizzazioneChimica { get { return getVarB("StabilizzazioneChimica"); } }

        /// <summary>
        /// Stored result read back in metres, as the SdM unit attribute states; this class does not
        /// compute it.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Perdita di carico")]
        [Description("Perdita di carico nella linea acque")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHtot { get { return getVarD("DHtot"); } }

        /// <summary>
        /// Stored total area, read back in square metres; this class does not compute it.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie totale")]
        [Description("Superficie totale")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Stot { get { return getVarD("Stot"); } }

        /// <summary>
        /// Stored installed power, read back in kW; this class does not compute it.
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza installata")]
        [Description("Potenza installata")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ptot { get { return getVarD("Ptot"); } }

        /// <summary>
        /// Stored yearly consumption, read back in kWh; this class does not compute it.
        /// </summary>
        [SdM(uSdM.kWh, uSdM.kWh)]
        [DisplayName("Consumo annuale")]
        [Description("Consumo annuale del sistema")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Etot { get { return getVarD("Etot"); } }

        /// <summary>
        /// Stored consumption per inhabitant per year, as its description states; this class does
        /// not compute it.
        /// </summary>
        [DisplayName("Consumo specifico")]
        [Description("Consumo annuale specifico del sistema kWh/ab x anno")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Etotspec { get { return getVarD("Etotspec"); } }

        #endregion proprieta'
    }
}
