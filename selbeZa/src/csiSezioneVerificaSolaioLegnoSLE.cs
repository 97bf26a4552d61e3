/*
 * Records the serviceability results of a timber floor section at one position along a span. The
 * results are the distributed load and the service moment under the quasi-permanent and frequent
 * combinations, the instantaneous, deferred and final deflections, the deflection limit and a
 * SI/NO outcome. fill reads every value from a SolaioInLegno and writes it through the property
 * setters. Each setter stores its value in the base object's variable table under a string key,
 * and the getter reads it back with getVarD, getVarI or getVarS. The parent section is the one
 * whose Nome matches this object's Sezione. draw marks the position with a small circle at the
 * stored abscissa.
 */
using System;

namespace selbeZa
{
    public class csiSezioneVerificaSolaioLegnoSLE : csiObject
    {
        /// <summary>
        /// The category strings group the properties in the property grid, and their leading letter
        /// and number order the groups as text.
        /// </summary>
        public const int ot_Type = csiGlobal.csiSezioneVerificaSolaioLegnoSLE;
        private const string catPosizione = "B) Posizione";
        private const string catSezione = "C) Sezione";
        private const string catCarichi = "D) Carichi";
        private const string catVerificaTensioni = "V.1) Verifica alle punte tensionali";
        private const string catVerificaDeformazione = "V.3) Verifica alla deformazione";

        /// <summary>
        /// Leaves all values as the base class sets them, because unlike the other two constructors
        /// it never calls init.
        /// </summary>
        public csiSezioneVerificaSolaioLegnoSLE(csiComponent component) : base(component)
        {

        }
        public csiSezioneVerificaSolaioLegnoSLE(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        // bInit viene utilizzato nel caso in cui i valori dell'oggetto provengano da file e non vogliamo alcun valore di default da init 
        public csiSezioneVerificaSolaioLegnoSLE(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        //Inizializzazione attributi ai valori di default
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        //Identificazione Tipo dell'oggetto
        public override string objectName() // nome stringa del tipo dell'oggetto
        {
            return "SezioneVerificaSolaioLegnoSLE";
        }
        public override string objectListName()		// nome stringa dell'elenco di oggetti dello stesso tipo
        {
            return "SezioniVerificaSolaiLegnoSLE";
        }
        public override int csiType()		// Identificativo del tipo di oggetto
        {
            return csiGlobal.csiSezioneVerificaSolaioLegnoSLE;
        }
        public override int getIcon(int mode)
        {
            return csiIcons.iGREEN_COL;
        }

        /// <summary>
        /// csiParent and csiParentRelation tie this object to a csiSezioneSolaioLegno. The pair
        /// names this object's Sezione property and the parent's Nome, the same pair getSezione
        /// uses in its lookup.
        /// </summary>
        public override int csiParent()
        {
            return csiGlobal.csiSezioneSolaioLegno;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }
        /// <summary>
        /// Looks up the section whose Nome equals Sezione. When none matches, it falls back to the
        /// component's current section object, so the result can be a section other than the one
        /// named in Sezione.
        /// </summary>
        public csiSezioneSolaioLegno getSezione()
        {
            csiSezioneSolaioLegno obj = (csiSezioneSolaioLegno)component.getObject(csiGlobal.csiSezioneSolaioLegno, "Nome", Sezione);
            if (!object.Equals(obj, null)) return obj;
            return (csiSezioneSolaioLegno)component.getCurrentObject2(csiGlobal.csiSezioneSolaioLegno);
        }

        /// <summary>
        /// Fills every result for span t at abscissa x from the floor. Loads, moments and the two
        /// deflections are rounded to two decimals, and the deflections are multiplied by 1000 to
        /// match the millimetre tagging of their properties. For example, f_ist 10.00, f_diff 5.00
        /// and getFlim 0.016 give f_fin 10 + 0.6 × 5 = 13 and flim 16, so Ver_def is SI.
        /// </summary>
        public void fill(SolaioInLegno solaio, int t, double x)
        {

            Tratto = t;
            this.x = Math.Round(x, 2);

            // getQ takes no combination argument, so the combination comes from the
            // setCombinazione call just before it: 1 before the quasi-permanent values and 2
            // before the frequent ones.
            solaio.setCombinazione(1);
            Q_qp = Math.Round(solaio.getQ(t), 2);
            Me_qp = Math.Round(solaio.getInvInfM(t, x, tCombinazione.qpermanente), 2);

            f_diff = Math.Round(solaio.getFreccia(t, x, tCombinazione.qpermanente) * 1000, 2);
            solaio.setCombinazione(2);
            Q_freq = Math.Round(solaio.getQ(t), 2);
            Me_freq = Math.Round(solaio.getInvInfM(t, x, tCombinazione.frequente), 2);
            f_ist = Math.Round(solaio.getFreccia(t, x, tCombinazione.frequente) * 1000, 2);

            // The final deflection combines the two already rounded deflections with a fixed
            // factor of 0.6 and is not rounded again. For example, 1.23 + 0.6 × 0.45 gives 1.5.
            double kdef = 0.6;
            f_fin = f_ist + kdef * f_diff;
            flim = Math.Round(solaio.getFlim(t) * 1000, 0);
            // Equality passes, so an f_fin exactly equal to flim still gives SI.
            if (f_fin <= flim)
                Ver_def = "SI";
            else
                Ver_def = "NO";
        }

        /// <summary>
        /// Holds the Nome of the parent section. It is hidden from the property grid and is the key
        /// that getSezione uses for its lookup.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Sezione")]
        [Position(1, -1)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            // Like every property of this class, Sezione has no field of its own: the value lives
            // in the base object's variable table under this key, so the getter and setter must
            // use the same string.
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }

        /// <summary>
        /// Index of the span the results refer to, as passed to fill and used there in getQ,
        /// getInvInfM, getFreccia and getFlim.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Tratto")]
        [System.ComponentModel.Category(catPosizione)]
        public int Tratto
        {
            get
            {
                return getVarI("Tratto");
            }
            set
            {
                setVar("Tratto", value);
            }
        }

        /// <summary>
        /// Position along the span, stored rounded to two decimals by fill. draw uses it as the
        /// horizontal coordinate of the marker.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Ascissa del tratto")]
        [System.ComponentModel.Category(catPosizione)]
        public double x
        {
            get
            {
                return getVarD("x");
            }
            set
            {
                setVar("x", value);
            }
        }

        /// <summary>
        /// Filled by getQ after setCombinazione(2).
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Q freq.")]
        [System.ComponentModel.Description("Carico distribuito in condizione frequente")]
        [System.ComponentModel.Category(catCarichi)]
        public double Q_freq
        {
            get
            {
                return getVarD("Q_freq");
            }
            set
            {
                setVar("Q_freq", value);
            }
        }

        /// <summary>
        /// Filled by getQ after setCombinazione(1).
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.DisplayName("Q q.p.")]
        [System.ComponentModel.Description("Carico distribuito in condizione quasi permanente")]
        [System.ComponentModel.Category(catCarichi)]
        public double Q_qp
        {
            get
            {
                return getVarD("Q_qp");
            }
            set
            {
                setVar("Q_qp", value);
            }
        }

        /// <summary>
        /// Me_freq and Me_qp come from getInvInfM at the stored abscissa, with the frequent and the
        /// quasi-permanent combination respectively.
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.DisplayName("Me freq.")]
        [System.ComponentModel.Description("Momento di esercizio in condizione frequente")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double Me_freq
        {
            get
            {
                return getVarD("Me_freq");
            }
            set
            {
                setVar("Me_freq", value);
            }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.DisplayName("Me quasi permanente")]
        [System.ComponentModel.Description("Momento di esercizio in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double Me_qp
        {
            get
            {
                return getVarD("Me_qp");
            }
            set
            {
                setVar("Me_qp", value);
            }
        }

        /// <summary>
        /// Read from getFreccia under the frequent combination, scaled by 1000 and rounded to two
        /// decimals.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("freccia istantanea")]
        [System.ComponentModel.Description("freccia istantanea in condizione frequente")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public double f_ist
        {
            get
            {
                return getVarD("f_ist");
            }
            set
            {
                setVar("f_ist", value);
            }
        }


        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("freccia differita")]
        [System.ComponentModel.Description("freccia differita in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public double f_diff
        {
            get
            {
                return getVarD("f_diff");
            }
            set
            {
                setVar("f_diff", value);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("freccia finale")]
        [System.ComponentModel.Description("freccia finale fist+Kdef x fdiff")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public double f_fin
        {
            get
            {
                return getVarD("f_fin");
            }
            set
            {
                setVar("f_fin", value);
            }
        }


        /// <summary>
        /// Rounded to whole millimetres in fill; for example, a value of 0.0163 from getFlim
        /// becomes 16.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("freccia limite")]
        [System.ComponentModel.Description("freccia massima ammissibile")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public double flim
        {
            get
            {
                return getVarD("flim");
            }
            set
            {
                setVar("flim", value);
            }
        }



        /// <summary>
        /// Set by fill to SI when f_fin does not exceed flim and to NO otherwise.
        /// </summary>
        [System.ComponentModel.DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica alla deformazione")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public string Ver_def
        {
            get
            {
                return getVarS("Ver_def");
            }
            set
            {
                setVar("Ver_def", value);
            }
        }

        /// <summary>
        /// Draws on this object's own layer, created with the foreground colour, and switches back
        /// to the previous layer at the end. Only drawmode 0 produces output: a circle of radius 1
        /// at (x, 0), linked to this object's type and ID, with a tooltip such as X=2.5 for x 2.50.
        /// Modes 1 and 2 draw nothing.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            // changeLayer returns the layer that was active before the switch; layer1 keeps it so
            // the last line can restore it.
            string layer1 = mode.cadView.changeLayer(getLayerName(mode));
            if (mode.drawmode == 0)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + x.ToString("0.##"));
                mode.cadView.addCircle(x, 0, 1);
            }
            else if (mode.drawmode == 1)
            {
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen)
            {
            }
            mode.cadView.changeLayer(layer1);
        }
        /// <summary>
        /// String converter attached to Sezione. It declares a standard-value list and marks it
        /// exclusive, so a property grid limits the entry to values from that list rather than free
        /// text.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
