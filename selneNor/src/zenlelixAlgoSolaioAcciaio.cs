/*
 * Two classes hold the results of a steel floor check at one point of one span, one for the SLE
 * check and one for the SLU check. Each keeps its values in the named variable store of
 * zenlelixObject through getVar and setVar calls. Its fill method takes a selviRen.SolaioInAcciaio
 * solver, a span index and an abscissa, reads loads, moments, deflections or stresses from it,
 * rounds them, stores them and writes a verdict string. getSezione finds the parent section,
 * object type 595, by the name held in Sezione. draw marks the point with a circle on the object's
 * own layer, then switches back to the layer that was active before.
 */
using selneNor.core;
using selneNor.reinfTypes;
using selneNor.zenlelixCad;
using System.ComponentModel;
using System;

namespace selneNor
{
    /// <summary>
    /// One record of the SLE check: the load, moment and deflection at abscissa x of span Tratto,
    /// under the two combinations read in fill, plus the deflection verdict Ver_def.
    /// </summary>
    public class zenlelixSezioneVerificaSolaioAcciaioSLE: zenlelixObject
    {
        private const string catPosizione = "B) Posizione";
        private const string catSezione = "C) Sezione";
        private const string catCarichi = "D) Carichi";
        private const string catVerificaTensioni = "V.1) Verifica alle punte tensionali";
        private const string catVerificaDeformazione = "V.3) Verifica alla deformazione";
        
        
        /// <summary>
        /// Leaves init uncalled; the index constructor always runs it, and the three-argument one
        /// runs it only when bInit is true.
        /// </summary>
        public zenlelixSezioneVerificaSolaioAcciaioSLE(zenlelixComponent component): base(component)
        {
        }

        public zenlelixSezioneVerificaSolaioAcciaioSLE(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixSezioneVerificaSolaioAcciaioSLE(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "SezioneVerificaSolaioAcciaioSLE";
        }

        public override string objectListName()
        {
            return "SezioniVerificaSolaiAcciaioSLE";
        }

        public override int zenlelixType()
        {
            return 631;
        }

        public override int getIcon(int mode)
        {
            return 1103;
        }

        public override int zenlelixParent()
        {
            return 595;
        }

        /// <summary>
        /// Links this record to its parent by matching its own Sezione variable against the
        /// parent's Nome.
        /// </summary>
        public override string[] zenlelixParentRelation()
        {
            string[] parentRelation = { "Sezione", "Nome" };
            return parentRelation;
        }

        /// <summary>
        /// Looks up the section of type 595 whose Nome equals Sezione; when none is found it falls
        /// back to the component's current object of that type.
        /// </summary>
        public zenlelixSezioneSolaioAcciaio getSezione()
        {
            var cLib = (zenlelixSezioneSolaioAcciaio)component.getObject(595, "Nome", Sezione);
            if (!Object.Equals(cLib, null)) return cLib;
            return (zenlelixSezioneSolaioAcciaio)component.getCurrentObject2(595);
        }

        // fill zenlelixSezioneVerificaSolaioAcciaioSLE object
        public void fill(selviRen.SolaioInAcciaio solaio, int t, double x)
        {
            Tratto = t;
            this.x = Math.Round(x, 2);

            // getQ takes only the span, so the load it reports follows the combination selected
            // just before; setCombinazione must come first for each block of reads.
            solaio.setCombinazione(1);
            Q_qp = Math.Round(solaio.getQ(t), 2);
            Me_qp = Math.Round(solaio.getInvInfM(t, x, selviRen.tCombinazione.qpermanente),2);
            // The solver's deflection is scaled by 1000 to match the mm unit shown for f_diff,
            // e.g. 0.01234 becomes 12.34.
            f_diff = Math.Round(solaio.getFreccia(t, x, selviRen.tCombinazione.qpermanente)*1000, 2);

            // Switching to combination 2 changes the solver's state for every later call that does
            // not pass a combination of its own.
            solaio.setCombinazione(2);
            Q_freq = Math.Round(solaio.getQ(t), 2);
            Me_freq = Math.Round(solaio.getInvInfM(t, x, selviRen.tCombinazione.frequente),2);
            f_ist = Math.Round(solaio.getFreccia(t, x, selviRen.tCombinazione.frequente) * 1000, 2);

            // The final deflection adds 0.6 of the quasi-permanent deflection to the frequent one,
            // e.g. f_ist 8.00 and f_diff 5.00 give f_fin = 8.00 + 0.6 × 5.00 = 11.00.
            double Kdef = 0.6;
            f_fin = f_ist + Kdef * f_diff;
            // The limit is scaled by 1000 and rounded to a whole number, e.g. 0.0166 becomes 17.
            flim = Math.Round(solaio.getFlim(t) * 1000,0);

            // Equality counts as passing, e.g. f_fin 17.00 against flim 17 stores "SI".
            if (f_fin <= flim)
                Ver_def = "SI";
            else
                Ver_def = "NO";
        }

        #region Proprietï¿½
        /// <summary>
        /// Hidden from the property grid; RefKey ties the value to a section's Nome, and getSezione
        /// uses it for the parent lookup.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }
        
        [SdM(uSdM.m,uSdM.inch)]
        [Description("Tratto")]
        [Category(catPosizione)]
        public int Tratto
        {
            get { return getVarI("Tratto"); }
            set { setVar("Tratto", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa del tratto")]
        [Category(catPosizione)]
        public double x
        {
            get { return getVarD("x"); }
            set { setVar("x", value); }
        }
        /// <summary>
        /// Every value below is written only by fill, already rounded to two decimals except f_fin,
        /// which is built from values that are already rounded.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Q freq.")]
        [Description("Carico distribuito in condizione frequente")]
        [Category(catCarichi)]
        public double Q_freq
        {
            get { return getVarD("Q_freq"); }
            set { setVar("Q_freq", value); }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Q q.p.")]
        [Description("Carico distribuito in condizione quasi permanente")]
        [Category(catCarichi)]
        public double Q_qp
        {
            get { return getVarD("Q_qp"); }
            set { setVar("Q_qp", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Me freq.")]
        [Description("Momento di esercizio in condizione frequente")]
        [Category(catVerificaTensioni)]
        public double Me_freq
        {
            get { return getVarD("Me_freq"); }
            set { setVar("Me_freq", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Me quasi permanente")]
        [Description("Momento di esercizio in condizione quasi permanente")]
        [Category(catVerificaTensioni)]
        public double Me_qp
        {
            get { return getVarD("Me_qp"); }
            set { setVar("Me_qp", value); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("freccia istantanea")]
        [Description("freccia istantanea in condizione frequente")]
        [Category(catVerificaDeformazione)]
        public double f_ist
        {
            get { return getVarD("f_ist"); }
            set { setVar("f_ist", value); }

        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("freccia differita")]
        [Description("freccia differita in condizione quasi permanente")]
        [Category(catVerificaDeformazione)]
        public double f_diff
        {
            get { return getVarD("f_diff"); }
            set { setVar("f_diff", value); }
        }
        /// <summary>
        /// Holds f_ist + 0.6 × f_diff as computed in fill.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("freccia finale")]
        [Description("freccia finale fist+Kdef x fdiff")]
        [Category(catVerificaDeformazione)]
        public double f_fin
        {
            get { return getVarD("f_fin"); }
            set { setVar("f_fin", value); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("freccia limite")]
        [Description("freccia massima ammissibile")]
        [Category(catVerificaDeformazione)]
        public double flim
        {
            get { return getVarD("flim"); }
            set { setVar("flim", value); }
        }
        /// <summary>
        /// Holds "SI" when f_fin does not exceed flim and "NO" otherwise.
        /// </summary>
        [DisplayName("Verifica")]
        [Description("Verifica alla deformazione")]
        [Category(catVerificaDeformazione)]
        public string Ver_def
        {
            get { return getVarS("Ver_def"); }
            set { setVar("Ver_def", value); }
        }






        #endregion

        #region Drawing

        /// <summary>
        /// Creates the layer named for this mode, draws on it and then restores the previous layer,
        /// so later drawing goes on where it was.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixObject cAnc = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(getLayerName(mode));

            // Only the important draw mode draws anything: a clickable circle of radius 1 at (x,
            // 0), with a link to this object's type and ID and a tooltip showing x to at most two
            // decimals, e.g. "X=2.5".
            if (mode.drawmode == zenlelixDrawMode.DrawMode.important)
            {
                mode.cadView.setLink(zenlelixType(), ID);
                mode.cadView.setTooltip("X=" + x.ToString("0.##"));
                mode.cadView.addCircle(x, 0, 1);
            }

            mode.cadView.changeLayer(oldLayer);
        }
        #endregion

        /// <summary>
        /// Used by the Sezione property; it reports standard values as supported and exclusive and
        /// returns null for the list.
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
                return null;
            }
        }

    }

    /// <summary>
    /// One record of the SLU check at abscissa x of span Tratto: profile size, load, moment, shear,
    /// peak stresses, design strengths and a verdict. Its properties are read-only, so fill writes
    /// every value through setVar.
    /// </summary>
    public class zenlelixSezioneVerificaSolaioAcciaioSLU : zenlelixObject
    {
        private const string catPosizione = "B) Posizione";
        private const string catSezione = "C) Sezione";
        private const string catCarichi = "D) Carichi";
        private const string catSollecitazioni = "S) Sollecitazioni";
        private const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
        private const string catResistenza = "U) Resistenza";
        private const string catVerifica = "V) Verifica";

        public zenlelixSezioneVerificaSolaioAcciaioSLU(zenlelixComponent component): base(component)
        {
        }

        public zenlelixSezioneVerificaSolaioAcciaioSLU(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixSezioneVerificaSolaioAcciaioSLU(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "SezioneVerificaSolaioAcciaioSLU";
        }

        public override string objectListName()
        {
            return "SezioniVerificaSolaiAcciaioSLU";
        }

        public override int zenlelixType()
        {
            return 630;
        }

        public override int getIcon(int mode)
        {
            return 1103;
        }

        public override int zenlelixParent()
        {
            return 595;
        }

        public override string[] zenlelixParentRelation()
        {
            string[] parentRelation = { "Sezione", "Nome" };
            return parentRelation;
        }
        public zenlelixSezioneSolaioAcciaio getSezione()
        {
            var cLib = (zenlelixSezioneSolaioAcciaio)component.getObject(595, "Nome", Sezione);
            if (!Object.Equals(cLib, null)) return cLib;
            return (zenlelixSezioneSolaioAcciaio)component.getCurrentObject2(595);
        }
        /// <summary>
        /// Fetches the object of type 3250 at index 1; fill passes the material factor to it.
        /// </summary>
        public zenlelixProgettoSolaioAcciaio getProgetto()
        {
            return (zenlelixProgettoSolaioAcciaio)component.getObject(3250,1);
        }

        // fill zenlelixSezioneVerificaSolaioAcciaioSLU object
        public void fill(selviRen.SolaioInAcciaio solaio, int t, double x)
        {
            selviRen.verStruct verSLU;
            // When the solver returns no result for this point, nothing is written and any values
            // stored earlier stay unchanged.
            verSLU = solaio.getVerificaSLU(t, x);
            if (!Object.Equals(verSLU, null))
            {
                setVar("Tratto", t);
                setVar("x", Math.Round(x, 2));
                // The section in the result is cast to a rolled-profile section; its width and
                // height go to Base and H rounded to two decimals.
                setVar("Base", Math.Round(((selviRen.sezStructProfilato)verSLU.sez).profilato.getb(), 2));
                setVar("H", Math.Round(((selviRen.sezStructProfilato)verSLU.sez).profilato.geth(), 2));
                setVar("Q", Math.Round(solaio.getQ(t), 2));
                setVar("M", Math.Round(verSLU.My, 2));
                setVar("T", Math.Round(verSLU.T, 2));
                // sigma and tau read back M and T, which were stored and rounded on the lines
                // above, so this order is needed. For example, a My of 12.3456 is stored as 12.35,
                // and the stress is computed from 12.35.
                setVar("sigma", Math.Round(((selviRen.sezStructProfilato)verSLU.sez).getSigmaMax(M), 4));
                setVar("tau", Math.Round(((selviRen.sezStructProfilato)verSLU.sez).getTauMax(T), 4));
                // Only the first entry of the section's SLU material factors is kept. It goes to
                // the project object at the end of fill and is not stored on this record.
                double gammaMat = getSezione().getGammaMatSLU()[0];
                // fmd comes from the section's fyd and fvd from its fyt, both rounded to four
                // decimals like sigma and tau, so the checks below compare rounded values.
                setVar("fmd", Math.Round(getSezione().fyd, 4));
                setVar("fvd", Math.Round(getSezione().fyt, 4));
                string sVer = "";

                // Each failed check appends its own text. Both failing gives "sigma>fmd tau>fvd",
                // only shear gives " tau>fvd" with a leading space, and no failure gives "sezione
                // verificata".
                if (sigma > fmd) sVer += "sigma>fmd";
                if (tau > fvd) sVer += " tau>fvd";
                if (sVer.Equals("")) sVer = "sezione verificata";

                setVar("Verifica", sVer);

                // passa a libreria
                getProgetto().setVar("gammaMat", gammaMat);

            }

        }
        
        #region Proprietï¿½
        /// <summary>
        /// Has only a getter; the value is set elsewhere through setVar, and getSezione uses it for
        /// the parent lookup.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category(catPosizione)]
        public int Tratto
        {
            get { return getVarI("Tratto"); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa parziale del tratto")]
        [Category(catPosizione)]
        public double x
        {
            get { return getVarD("x"); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Base della sezione di verifica")]
        [Category(catSezione)]
        public double Base
        {
            get { return getVarD("Base"); }
        }
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Altezza totale della sezione di verifica")]
        [Category(catSezione)]
        public double H
        {
            get { return getVarD("H"); }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Carico distribuito")]
        [Category(catCarichi)]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento flettente del calcolo elastico")]
        [Category(catSollecitazioni)]
        public double M
        {
            get { return getVarD("M"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio di calcolo elastico")]
        [Category(catSollecitazioni)]
        public double T
        {
            get { return getVarD("T"); }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigma")]
        [Description("Sigma in condizione ultima")]
        [Category(catTensioniDeformazioni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigma
        {
            get { return getVarD("sigma"); }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Tau")]
        [Description("Tau in condizione ultima")]
        [Category(catTensioniDeformazioni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tau
        {
            get { return getVarD("tau"); }
        }

        /// <summary>
        /// fill never writes Kmod, so it shows whatever the variable store already holds.
        /// </summary>
        [DisplayName("Kmod")]
        [Description("Coefficiente di modello in funzione della classe di servizio e della durata del carico")]
        [Category(catResistenza)]
        public double Kmod
        {
            get { return getVarD("Kmod"); }
        }


        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fmd")]
        [Description("Resistenza di calcolo a sollecitazioni di compressione: kmod*fmk/gammaM")]
        [Category(catResistenza)]
        public double fmd
        {
            get { return getVarD("fmd"); }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fvd")]
        [Description("Resistenza di calcolo a sollecitazioni taglianti: kmod*fvk/gammaM")]
        [Category(catResistenza)]
        public double fvd
        {
            get { return getVarD("fvd"); }
        }

        [Description("Verifica sigma<=fmt tau<=fvd")]
        [Category(catVerifica)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }

        #endregion

        #region Drawing

        /// <summary>
        /// The important mode draws a circle at (x, 0) as in the SLE class. The referenced mode
        /// draws only when child objects are shown, and then places the circle at x*100, e.g. x =
        /// 2.5 puts it at 250, with x, M and T in the tooltip.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixObject cAnc = component.getDrawObject(mode.cadView);

            mode.cadView.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(getLayerName(mode));

            if (mode.drawmode == zenlelixDrawMode.DrawMode.important)
            {
                mode.cadView.setLink(zenlelixType(), ID);
                mode.cadView.setTooltip("X=" + x.ToString("0.##"));
                mode.cadView.addCircle(x, 0, 1);
            }
            if (mode.drawmode == zenlelixDrawMode.DrawMode.referenced)
            {
                if (mode.bShowChildreen)
                {
                    mode.cadView.setLink(zenlelixType(), ID);
                    mode.cadView.setTooltip("X=" + ExtStrings.ToString(x, 2) + " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));
                    mode.cadView.addCircle(x*100, 0, 1);

                }
            }

            mode.cadView.changeLayer(oldLayer);
        }
        #endregion


        /// <summary>
        /// Used by the Sezione property; it reports an exclusive list of standard values but
        /// returns null for the list itself.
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
                return null;
            }
        }

    }

}
