/*
 * Models a screening grid fed by a circular inlet pipe, and exposes its inputs and derived results
 * as grid properties grouped by the category constants. Each derived getter recomputes from other
 * properties on every read and passes the value through setVarD or setVarS. The chain runs E from
 * b and s, then Au from Qmax and Vg, Seff from Au and E, and Hg from Seff and L. The inlet checks
 * get a circular section from getSezAdduzione, which keeps one per instance and rebuilds it only
 * when D changes. recalc copies that section into the static sez.
 */
using selneNor.core;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace selneNor
{
    public class csiDepGrigliatura : csiElementoDep, ICsiInsert
    {
        /// <summary>
        /// Each category label starts with a letter, so a property grid that sorts categories
        /// alphabetically shows inlet, grid and then checks in that order.
        /// </summary>
        public const string catAdduzione = "E) Adduzione";
        public const string catGriglia = "G) Griglia";
        public const string catVerifiche = "V) Verifiche";

        #region Variabili di appoggio
        /// <summary>
        /// Static, so every instance shares it, and it holds the section from whichever instance
        /// ran recalc last.
        /// </summary>
        public static selviRen.sezCirc sez = null;
        private selviRen.sezCirc sezAdduzione = null;
        /// <summary>
        /// Holds D in millimetres as it was when sezAdduzione was built; when the current D
        /// differs, the section is rebuilt.
        /// </summary>
        private double sezAdduzioneD = 0;
        public csiTerritorio territorio = null;
        public csiObject impianto = null;
        #endregion

        /// <summary>
        /// Unlike the other constructors, skips init, so zero values are not replaced with defaults
        /// here.
        /// </summary>
        public csiDepGrigliatura(csiComponent component) : base(component) { }
        public csiDepGrigliatura(csiComponent component, int index) : base(component, index)
        {
            // eseguo l'inizializzazione
            init();
        }
        public csiDepGrigliatura(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // eseguo l'inizializzazione
            if (bInit) init();
        }
        /// <summary>
        /// After the base defaults, copies values from the object the component returns for this
        /// type's code.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        // inizializzazione / reset frequente
        public override void init()
        {
            // A zero counts as unset, so D becomes 600 mm, Pendenza 1 % and Vg 0.50. A zero
            // entered on purpose is overwritten on every init.
            base.init();

            // Caso di default
            if (D == 0.0) D = 600.0;
            if (Pendenza == 0.0) Pendenza = 1;
            if (Vg == 0)
                Vg = 0.50;
        }
        public override string objectName() { return "DepGrigliatura"; }
        public override int csiType() { return 270; }
        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "Localizza" });
            return lst.ToArray();
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            // Action code 99 is handled here: it recalculates with param3 as the name and returns
            // true without reaching the base handler. All other actions go to the base class.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override bool recalc(string name)
        {
            // Returns false after refreshing the shared section.
            sez = getSezAdduzione();

            return false;
        }
        private selviRen.sezCirc getSezAdduzione()
        {
            // Building a new section only when D differs means repeated property reads, such as
            // both inlet checks, reuse the same section.
            if (sezAdduzione == null || sezAdduzioneD != D)
            {
                // D is in millimetres, so dividing by 1000 gives metres; D = 600 gives a 0.6 m
                // section.
                sezAdduzione = new selviRen.sezCirc("Adduzione", D / 1000, selviRen.sezIdr.TipoFormulaPL.GS, 70d);
                sezAdduzioneD = D;
            }
            return sezAdduzione;
        }

        #region  proprietà
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro")]
        [Description("Diametro dell'adduzione")]
        [Category(csiDepGrigliatura.catAdduzione)]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }
        [DisplayName("Pendenza")]
        [Description("Pendenza della tubazione %")]
        [Category(csiDepGrigliatura.catAdduzione)]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Interasse piattine")]
        [Description("Interasse piattine diritte d'acciaio")]
        [Category(csiDepGrigliatura.catGriglia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double b
        {
            get { return getVarD("b"); }
            set { setVar("b", value); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Spessore piattine")]
        [Description("Spessore piattine diritte d'acciaio")]
        [Category(csiDepGrigliatura.catGriglia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double s
        {
            get { return getVarD("s"); }
            set { setVar("s", value); }
        }
        [SdM(uSdM.cm, uSdM.cm)]
        [DisplayName("Larghezza del canale")]
        [Description("Larghezza del canale")]
        [Category(csiDepGrigliatura.catGriglia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata massima")]
        [Description("Portata massima ammessa in grigliatura")]
        [Category(csiDepGrigliatura.catGriglia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(3)]
        public double Qmax
        {
            get
            {
                double QmaxNeraD = 0;
                return setVarD("Qmax", QmaxNeraD);
            }
        }
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Velocità massima")]
        [Description("Velocità massima di attraversamento della griglia")]
        [Category(csiDepGrigliatura.catGriglia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(3)]
        public double Vg
        {
            get { return getVarD("Vg"); }
            set { setVar("Vg", value); }
        }
        [DisplayName("Efficienza")]
        [Description("Efficienza")]
        [Category(csiDepGrigliatura.catGriglia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(3)]
        public double E
        {
            get
            {
                // Gives the fraction of the width left open between bars; b = 20 mm and s = 10 mm
                // give 20 / 30 ≈ 0.667.
                return setVarD("E", b / (b + s));
            }
        }
        [SdM(uSdM.cmq, uSdM.cmq)]
        [DisplayName("Area utile")]
        [Description("Area utile")]
        [Category(csiDepGrigliatura.catGriglia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Au
        {
            get
            {
                // Qmax in m³/h divided by Vg in m/s, then by 3600, gives m², and multiplying by
                // 10000 gives cm². For example, Qmax = 36 and Vg = 0.5 give 0.02 m², which is 200
                // cm². Because these are doubles, a zero Vg gives an infinite or NaN area rather
                // than an exception.
                return setVarD("Au", Qmax / Vg / 3600 * 10000);
            }
        }
        [SdM(uSdM.cmq, uSdM.cmq)]
        [DisplayName("Sezione effettiva")]
        [Description("Sezione effettiva")]
        [Category(csiDepGrigliatura.catGriglia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Seff
        {
            // Gives the gross section whose open fraction equals Au; with Au = 200 cm² and E ≈
            // 0.667, Seff ≈ 300 cm².
            get
            {
                //  Seff = Au / eta
                return setVarD("Seff", Au / E);
            }
        }
        [SdM(uSdM.cm, uSdM.cm)]
        [DisplayName("Tirante senza perdite")]
        [Description("Tirante")]
        [Category(csiDepGrigliatura.catGriglia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Hg
        {
            get
            {
                // With Seff in cm² and L in cm, the quotient is a depth in cm; 300 cm² over L = 50
                // cm gives 6 cm.
                return setVarD("Hg", Seff / L);
            }
        }
        [SdM(uSdM.cm, uSdM.cm)]
        [DisplayName("Perdita per griglia pulita")]
        [Description("Perdita di carico in caso di griglia pulita")]
        [Category(csiDepGrigliatura.catGriglia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double h
        {
            get
            {
                // The coefficient times Vg² in m/s gives metres, and the factor 100 converts to
                // cm. Vg = 0.5 and E ≈ 0.667 give 0.222 × 0.25 × 0.556 × 100 ≈ 3.08 cm.
                return setVarD("h", 0.222 * Vg * Vg * (1 - E * E) * 100);
            }
        }
        [DisplayName("Qmax")]
        [Description("Verifica portata massima adduzione")]
        [Category(csiDepGrigliatura.catVerifiche)]
        public string Verifica1
        {
            get
            {
                string ris = "-";
                selviRen.sezCirc sezA = getSezAdduzione();
                if (sezA != null)
                {
                    // Pendenza is a percentage, so 1 becomes a slope of 0.01. The section's
                    // maximum flow is multiplied by 3600 so it can be compared with Qmax in m³/h.
                    double Qu = sezA.getQuMax(Pendenza / 100d) * 3600;
                    if (Qmax <= Qu)
                        ris = "Verificata Q<=" + ExtConvert.ToString(Qu);
                    else
                        ris = "Q>" + ExtConvert.ToString(Qu);
                };
                // The text is rebuilt on every read, so it always reflects the current D, Pendenza
                // and Qmax.
                return setVarS("Verifica1", ris);
            }
        }
        [DisplayName("Vmax")]
        [Description("Verifica velocità massima adduzione")]
        [Category(csiDepGrigliatura.catVerifiche)]
        public string Verifica2
        {
            get
            {
                string ris = "-";
                selviRen.sezCirc sezA = getSezAdduzione();
                if (sezA != null)
                {
                    // There is no ×3600 factor here, unlike Verifica1, because Vg and the
                    // section's maximum velocity are both compared as per-second values.
                    double Vu = sezA.getVuMax(Pendenza / 100d);
                    if (Vg <= Vu)
                        ris = "Verificata V<=" + ExtConvert.ToString(Vu);
                    else
                        ris = "V>" + ExtConvert.ToString(Vu);
                }
                return setVarS("Verifica2", ris);
            }
        }
        [DisplayName("Qnera")]
        [Description("Verifica portata nera adduzione")]
        [Category(csiDepGrigliatura.catVerifiche)]
        public string Verifica3
        {
            get
            {
                return setVarS("Verifica3", "-");
            }
        }
        [DisplayName("Griglia pulita")]
        [Description("Verifica griglia pulita")]
        [Category(csiDepGrigliatura.catVerifiche)]
        public string Verifica4
        {
            get
            {
                return setVarS("Verifica4", "-");
            }
        }

        [DisplayName("Griglia sporca")]
        [Description("Verifica griglia sporca")]
        [Category(csiDepGrigliatura.catVerifiche)]
        public string Verifica5
        {
            get
            {
                return setVarS("Verifica5", "-");
            }
        }



        #endregion
    }
}
