/*
 * Drives the calculation of a floor section whose model is a SolaioLC. calculate is the entry
 * point: it builds the model with creaSchemaDiCalcolo, copies material and project options into it
 * with setParametriDiCalcolo, attaches the linked bars with setArmature, runs Verifica and writes
 * a log, then sets NomeSchema so that isCalcolato reports success. getRisultatiSLU and
 * getRisultatiSLE read the computed model back and replace this section's result rows with one row
 * per verification abscissa of each span. All of these steps share the solaio model inherited from
 * csiSezioneSolaio.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// Schema di calcolo di un solaio in laterocemento (type 578): la sezione attraverso travi e campi LC
    /// che crea il modello SolaioLC, lo calcola con le opzioni del progetto e dei materiali e genera le verifiche SLU/SLE
    /// </summary>
    public class csiSezioneSolaioLC : csiSezioneSolaio
    {
        public csiSezioneSolaioLC(csiComponent component) : base(component)
        {
        }

        public csiSezioneSolaioLC(csiComponent component, int index) : base(component, index)
        {
        }

        public csiSezioneSolaioLC(csiComponent component, int index, bool bInit) : base(component, index, bInit)
        {
        }

        public override string objectName() { return "SezioneSolaioLC"; }
        public override string objectListName() { return "SezioniSolaioLC"; }
        public override int csiType() { return 578; }

        /// <summary>
        /// Type number of the project options object this section reads its settings from.
        /// </summary>
        public override csiTypes getProjectOptions()
        {
            return (csiTypes)3103;
        }

        /// <summary>
        /// Supplies the model that is filled later; calculate and both result methods cast solaio
        /// back to SolaioLC and stop when the cast fails.
        /// </summary>
        public override Solaio createSolaio()
        {
            return new SolaioLC(true);
        }

        /// <summary>
        /// True only when a model exists, has been computed, and was computed under the current
        /// name; renaming the section after calculate makes this false, because NomeSchema still
        /// holds the old name.
        /// </summary>
        public override bool isCalcolato()
        {
            return !object.Equals(solaio, null) && solaio.bIsCalc && NomeSchema.Equals(Nome);
        }

        public override int getNumCondizioni()
        {
            // Falls back to 1 both when no model exists and when the model reports 0 conditions,
            // so callers always get at least one condition.
            if (object.Equals(solaio, null) || solaio.getMaxCondizione() == 0) return 1;
            return solaio.getMaxCondizione();
        }

        public override string getNomeCombinazione(int cc)
        {
            // cc counts from 1 into _ListofCombinazioniSL; e.g. cc = 1 gives the first name, while
            // cc = 0 or a value past the end gives the number as text, "0".
            if (cc >= 1 && cc <= Solaio._ListofCombinazioniSL.Length) return Solaio._ListofCombinazioniSL[cc - 1];
            return cc.ToString();
        }

        /// <summary>
        /// Assegna al modello materiali e opzioni del progetto
        /// </summary>
        public bool setParametriDiCalcolo(SolaioLC sl)
        {
            // Must run before progetto is read below.
            checkProgetto();
            // Materials come from the options object with index 1; if either concrete or steel is
            // missing, an error is logged and the model is left without materials.
            csiOpzioniMateriali mat = (csiOpzioniMateriali)component.getObject(csiObjType.CSI_OPZIONIMATERIALI, 1);
            csiTipo cls = object.Equals(mat, null) ? null : mat.getCls();
            csiTipo fe = object.Equals(mat, null) ? null : mat.getAcciaio();
            if (object.Equals(cls, null) || object.Equals(fe, null))
            {
                component.addError("Materiali non assegnati");
                return false;
            }
            sl.Cls = cls.getParameters();
            sl.Acciaio = fe.getParameters();
            component.addMessage("Calcestruzzo: " + sl.Cls.Nome + " Acciaio: " + sl.Acciaio.Nome);
            csiProgettoSolaioLC p = progetto as csiProgettoSolaioLC;
            if (!object.Equals(p, null))
            {
                // A standard whose text starts with "NTC" selects the NTC08 method; any other text
                // selects the allowable-stress method.
                sl.Metodo = p.Normativa.StartsWith("NTC") ? metodoVerifica.NTC08 : metodoVerifica.ammissibili;
                sl.csup = p.copr_sup;
                sl.cinf = p.copr_inf;
                sl.interf = p.interferro;
                sl.bOpt_AfCompr = p.Afcompressa;
                sl.bOpt_SLUTaglio = p.SLU_VerArmTaglio;
                // Lowers the list position by one and clamps at zero: a lookup result of 3 gives
                // 2, while 0 or any negative result gives 0.
                sl.iOpt_AmbFess = Math.Max(0, ExtStrings.indexOf(p.SLF_ambiente, Solaio._ListofTipoAmbiente) - 1);
                sl.iOpt_ArmFess = Math.Max(0, ExtStrings.indexOf(p.SLF_armatura, SolaioLC._ListofTipoArmatura) - 1);
                sl.bFasce = p.Fasce;
                sl.FasciaMin = p.FLmin;
                sl.FasciaMax = p.FLmax;
                sl.Lanc = p.Lanc;
                component.addMessage("Normativa: " + p.Normativa);
            }
            return true;
        }

        /// <summary>
        /// Consegna al modello i ferri (FerroCA) collegati a ogni campo (inferiori) e a ogni appoggio (superiori):
        /// dall'ascissa Xo per la lunghezza del tratto utile (cm), con il link del ferro
        /// </summary>
        public void setArmature(SolaioLC sl)
        {
            // One loop walks spans first and then supports: with 3 spans and 2 supports, i = 1..3
            // gives spans k = 1..3, and i = 4..5 gives supports k = 1..2.
            for (int i = 1; i <= sl.tratti.Count + sl.appoggi.Count; i++)
            {
                bool campata = i <= sl.tratti.Count;
                int k = campata ? i : i - sl.tratti.Count;
                csiObject[] ferri = component.getObjects(csiObject.otFerroCA, "Link", campata ? sl.getLinkLuce(k) : sl.getLinkAppoggio(k));
                // A span or support with no linked bars is skipped.
                if (object.Equals(ferri, null)) continue;
                foreach (csiFerroCA fc in ferri)
                {
                    // The bar runs from Xo to Xo plus the first length returned by getLen0.
                    double xend = fc.Xo + fc.getLen0()[0].ro;
                    // With a left cantilever the span index passed on is one lower, so span 2 of
                    // the section reaches the model as k = 1.
                    if (campata) sl.addFerroCampata(fc.getLink(), sl.bSbalzoSx ? k - 1 : k, fc.Qta, fc.Diametro, fc.Xo, xend);
                    else sl.addFerroAppoggio(fc.getLink(), k, fc.Qta, fc.Diametro, fc.Xo, xend);
                }
            }
        }

        public override bool calculate()
        {
            // Old messages are cleared so that the log shown afterwards covers only this run.
            component.clearMessages();
            component.addMessage("******** VERIFICA SCHEMA SOLAIO <" + Nome + "> ********");
            try
            {
                // A failure while building the schema is reported as an error and stops the
                // calculation before any parameters are set.
                creaSchemaDiCalcolo(Inclinazione, false, false);
            }
            catch (Exception err)
            {
                component.addError("Errore: " + err.Message);
                return false;
            }
            // A model that is not a SolaioLC, or no model at all, ends the calculation with false.
            SolaioLC sl = solaio as SolaioLC;
            if (object.Equals(sl, null))
                return false;
            if (!setParametriDiCalcolo(sl))
                return false;
            setArmature(sl);
            try
            {
                sl.Verifica();
            }
            catch (Exception err)
            {
                // The log is written on failure as well, to the temp path plus the active file
                // name plus ".log", so the failed run can be inspected.
                sl.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
                component.addError("Errore: " + err.Message);
                return false;
            }
            sl.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
            // Setting NomeSchema only after a successful Verifica is what makes isCalcolato true.
            NomeSchema = Nome;
            component.addMessage("Luce del solaio [m]: " + sl.getLtot().ToString("0.##"));
            component.addMessage("Condizioni di carico: " + sl.getMaxCondizione().ToString());
            foreach (string w in sl.warnings)
                component.addMessage(w);
            return true;
        }

        /// <summary>
        /// Verifiche SLU alle progressive di ogni tratto (type 531)
        /// </summary>
        public void getRisultatiSLU()
        {
            SolaioLC sl = solaio as SolaioLC;
            if (object.Equals(sl, null))
                return;
            sl.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            sl.setCombinazione((int)tipocombinazioni.SLU);
            sl.setCondizione(1);
            // Only result rows of this type whose Sezione equals this section's Nome are removed,
            // so other sections' rows stay.
            component.clearData(531, csiStrings.Sezione, Nome);
            // Spans and positions count from 1; each abscissa of span t produces one verification
            // row filled from the model.
            for (int t = 1; t <= sl.getNumLuci(); t++)
            {
                // getProgVerificheSLU must return an array for every span; an empty array adds no
                // rows for that span.
                double[] prog = sl.getProgVerificheSLU(t);
                for (int i = 1; i <= prog.Length; i++)
                {
                    csiSezioneVerificaSolaioLCSLU s = new csiSezioneVerificaSolaioLCSLU(component);
                    s.createDataRow();
                    s.setDefault();
                    s.Sezione = Nome;
                    s.fill(sl, t, prog[i - 1]);
                    component.addNewObject(s);
                }
            }
        }

        /// <summary>
        /// Verifiche SLE alle progressive di ogni tratto (type 532)
        /// </summary>
        public void getRisultatiSLE()
        {
            SolaioLC sl = solaio as SolaioLC;
            if (object.Equals(sl, null))
                return;
            sl.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            // Unlike the SLU pass, no combination is set here, so the rows use whatever
            // combination the model currently holds.
            sl.setCondizione(1);
            component.clearData(532, csiStrings.Sezione, Nome);
            for (int t = 1; t <= sl.getNumLuci(); t++)
            {
                double[] prog = sl.getProgVerificheSLE(t);
                for (int i = 1; i <= prog.Length; i++)
                {
                    csiSezioneVerificaSolaioLCSLE s = new csiSezioneVerificaSolaioLCSLE(component);
                    s.createDataRow();
                    s.setDefault();
                    s.Sezione = Nome;
                    s.fill(sl, t, prog[i - 1]);
                    component.addNewObject(s);
                }
            }
        }
    }
}
