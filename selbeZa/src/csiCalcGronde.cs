/*
 * Validates and stores the rain intensity, served area and gutter dimensions in the base object's
 * named-variable store, then derives inflow and capacity from them. recalc converts ip into r,
 * skips the capacity step when height or either width is zero, otherwise asks libf_QMeteoriche for
 * Qmax and compares it with Qtot. Qtot is computed on every read from Superficie and the stored r.
 * The read-only r, Qmax and Verifica only change when recalc runs, so they reflect the inputs as
 * of the last recalculation.
 */
using selbeZa;

namespace selbeZa
{
    public class csiCalcGronde : csiCalcObject
    {
        /// <summary>
        /// Shared category name that groups the gutter geometry and the capacity result apart from
        /// the "A) Generale" inputs.
        /// </summary>
        private const string catGronda = "B) Gronda";
        public csiCalcGronde(csiComponent component) : base(component)
        {
        }

        public csiCalcGronde(csiComponent component, int index) : base(component, index)
        {
        }
        public csiCalcGronde(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        override public void setDefault()
        {
            base.setDefault();

        }
        public override string objectName()
        {
            return "CalcGronde";
        }

        public override int csiType()
        {
            // Returns the vCsiType.csitCalcGronde constant.
            return vCsiType.csitCalcGronde;
        }

        public override int getIcon(int mode)
        {
            // Ignores mode and returns the same icon number for every mode.
            return 1030;
        }


        public override bool recalc(string name)
        {
            // Verifica is reset before anything else, so an early return below leaves "-" instead
            // of an earlier verdict.
            setVarS("Verifica", "-");
            //
            setVar("r", ip / 3600);

            // When height or either width is zero, Qmax is not recomputed and keeps whatever value
            // it last held, while Verifica stays "-"; the method still reports success.
            if ((W == 0 || T == 0) || S == 0) return true;

            // L and Pendenza are passed through even when zero, the values the property
            // descriptions reserve for a short gutter.
            var Qmax = libf_QMeteoriche.calcQmaxGrondaTrap(W, T, S, L * 1000, Pendenza);
            setVar("Qmax", Qmax);


            // Reading Qtot here recomputes Superficie * r using the r stored just above; for
            // example 100 m² × 0.05 gives 5 l/s. Only a strictly smaller Qmax fails, so equal
            // flows pass.
            if (Qmax < Qtot) setVarS("Verifica", "gronda insufficiente");
            else setVarS("Verifica", "verifica soddisfatta");

            return true;
        }



        #region proprietà sdProperty

        /// <summary>
        ///  Intensità di pioggia
        /// </summary>
        [RangeAttribute("[1;300]"), SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [System.ComponentModel.DisplayName("Intensità di pioggia")]
        [System.ComponentModel.Description("Intensità di pioggia in mm/h")]
        [System.ComponentModel.Category("A) Generale")]
        public double ip
        {
            get
            {
                return getVarD("ip");
            }
            set
            {
                // A value outside the RangeAttribute interval is not stored: showRange is called
                // and the previous value stays in place. The other input setters follow the same
                // pattern.
                if (checkRange("ip", value)) setVar("ip", value);
                else showRange("ip");
            }

        }
        /// <summary>
        ///  Intensità di pioggia
        /// </summary>
        [System.ComponentModel.DisplayName("Intensità di pioggia")]
        [System.ComponentModel.Description("Intensità di pioggia [l/s/mq]\npari a ip mm/h/mq / 3600")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double r
        {
            // There is no setter; r is written only by recalc, so after ip changes it lags until
            // the next recalculation.
            get { return getVarD("r"); }
        }


        /// <summary>
        ///  Superficie servita dalla gronda
        /// </summary>
        [RangeAttribute("[1;1000]"), SdMAttribute(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.Description("Superficie servita dalla gronda")]
        [System.ComponentModel.Category("A) Generale")]
        public double Superficie
        {
            get
            {
                return getVarD("Superficie");
            }
            set
            {
                if (checkRange("Superficie", value)) setVar("Superficie", value);
                else showRange("Superficie");
            }
        }


        /// <summary>
        ///  Portata totale da smaltire che arriva alla gronda
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Portata affluente alla gronda")]
        [System.ComponentModel.Description("Portata totale da smaltire che arriva alla gronda")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qtot
        {
            // The getter also writes: each read passes Superficie * r to setVarD under "Qtot" and
            // returns that call's result, so the stored Qtot follows the latest read.
            get { return setVarD("Qtot", Superficie * r); }
        }

        /// <summary>
        ///  Altezza
        /// </summary>
        [RangeAttribute("[50;100]"), SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("Altezza")]
        [System.ComponentModel.Description("Altezza d'acqua presente nella gronda")]
        [System.ComponentModel.Category(catGronda)]
        public double W
        {
            get
            {
                return getVarD("W");
            }
            set
            {
                if (checkRange("W", value)) setVar("W", value);
                else showRange("W");
            }
        }

        /// <summary>
        /// Larghezza at he top
        /// </summary>
        [RangeAttribute("[50;100]"), SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("Larghezza in superficie")]
        [System.ComponentModel.Description("Larghezza della gronda in corrispondenza del pelo libero")]
        [System.ComponentModel.Category(catGronda)]
        public double T
        {


            get
            {
                return getVarD("T");
            }
            set
            {
                if (checkRange("T", value)) setVar("T", value);
                else showRange("T");
            }
        }


        /// <summary>
        /// Larghezza at he bottom
        /// </summary>
        [RangeAttribute("[20;100]"), SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("Larghezza fondo")]
        [System.ComponentModel.Description("Larghezza della gronda al fondo")]
        [System.ComponentModel.Category(catGronda)]
        public double S
        {


            get
            {
                return getVarD("S");
            }
            set
            {
                if (checkRange("S", value)) setVar("S", value);
                else showRange("S");
            }
        }

        /// <summary>
        /// Lunghezza
        /// </summary>
        [RangeAttribute("[0;5]"), SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Lunghezza")]
        [System.ComponentModel.Description("Lunghezza della gronda\nUtilizzare il valore 0 in caso di gronda corta")]
        [System.ComponentModel.Category(catGronda)]
        public double L
        {
            get
            {
                return getVarD("L");
            }
            set
            {
                // Zero is inside the allowed interval, so a short gutter can be entered here.
                if (checkRange("L", value)) setVar("L", value);
                else showRange("L");
            }
        }



        /// <summary>
        /// Pendenza
        /// </summary>
        [RangeAttribute("[0;3]"), System.ComponentModel.Description("Pendenza [%] 0=gronda corta")]
        [System.ComponentModel.Category(catGronda)]
        public double Pendenza
        {
            get
            {
                return getVarD("Pendenza");
            }
            set
            {
                // Unlike the other inputs this one carries no SdMAttribute; the value is a
                // percentage limited to the range 0 to 3.
                if (checkRange("Pendenza", value)) setVar("Pendenza", value);
                else showRange("Pendenza");
            }
        }
        /// <summary>
        /// Portata massima defluibile
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), System.ComponentModel.Description("Portata massima")]
        [System.ComponentModel.Category(catGronda), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {

            // Written only by recalc, and only when W, T and S are all nonzero.
            get { return getVarD("Qmax"); }
        }
        /// <summary>
        /// Verifica
        /// </summary>

        [System.ComponentModel.Category(catGronda), System.ComponentModel.Description("Verifica")]
        public string Verifica
        {


            // Holds one of three texts set by recalc: "-", "gronda insufficiente" or "verifica
            // soddisfatta".
            get { return getVarS("Verifica"); }
        }

        #endregion


    }
}
