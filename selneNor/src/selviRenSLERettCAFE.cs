/*
 * Computes service-state crack checks for a rectangular reinforced concrete section under a
 * bending moment. It finds the neutral axis and inertia of the section with concrete not taking
 * tension, the steel tension, the first-cracking moment and the crack width. recalc builds a
 * sezRettCA from the inherited geometry and bar areas, pushes material values and covers into the
 * shared sezStructCA settings, runs the section methods and writes each result with setVar. The
 * read-only properties below only read those stored values back, so they show the results of the
 * last recalc that completed.
 */
using System;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class selviRenSLERettCAFE : selviRenRettCA
    {
        public selviRenSLERettCAFE(zenlelixComponent component):base (component,0) { }
        public selviRenSLERettCAFE(zenlelixComponent component, int index) : base(component, index) {}
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override String objectName()
        {
            return "CalcSLERettCAFE";
        }
        public override int zenlelixType()
        {
            return 3311;
        }
        public override bool recalc(string name)
        {
            if (name.StartsWith("@create"))
                return false;
            if (Base == 0 || Altezza == 0)
                return false;
            selviRen.sezRettCA sez = new selviRen.sezRettCA("R1", Base, Altezza);
            sez.setAfTesa(Aft.area);
            sez.setAfCompressa(Afc.area);
            // These values are assigned on sezStructCA, not on sez, so they are shared by every
            // section and must be set before the calculations below; each recalc overwrites what
            // the previous one set. Strengths and modulus are scaled by 10, while covers and bar
            // spacing are passed as they are.
            selviRen.sezStructCA.Rb_primo = fcd * 10;
            selviRen.sezStructCA.Ra_star = fyd * 10;
            selviRen.sezStructCA.Ea = Es * 10;
            selviRen.sezStructCA.copriferro = c;
            selviRen.sezStructCA.copriferro2 = c2;
            selviRen.sezStructCA.interferro = Interferro;
            try {
                if (M != 0) {
                    double Ict = 0;
                    double xct = 0;
                    double sc = 0;
                    double sft = 0;
                    double M1f = 0;
                    double wk = 0;
                    double sm = 0;
                    double epsm = 0;
                    // The mean tensile strength is divided by 1.2 before it is used in both M1f
                    // and calcWk, e.g. fctm 2.4 gives 2.0.
                    double fctmRid = fctm / 1.2;
                    // calcDe on the tension bar description gives the phi passed to calcWk.
                    double phi = Aft.calcDe(Aft._ferri);
                    try {
                        Ict = sez.getIct();
                        xct = sez.getXct();
                        // The moment is scaled by 100*100 going in and the stresses are divided by
                        // 10 coming out, e.g. M = 50 is passed as 500000.
                        sc = sez.GetFlsRSigmaC(M * 100 * 100)/10;
                        sft = sez.GetFlsRSigmaFt(M * 100 * 100)/10;
                        M1f = sez.calcM1f(fctmRid);
                        // calcWk also fills sm and epsm through its ref arguments, so those two
                        // values exist only after this call.
                        wk = sez.calcWk(phi, sft, fctmRid, ref sm, ref epsm);
                    } catch {
                        // Any failure in the section calls shows a message and returns false
                        // before any setVar, so earlier results are never partly overwritten.
                        zenlelixActionCommand.ShowMessage(component, this, "Errore interno SLE");
                        return false;
                    }
                    // Inertia is divided by 100^4, e.g. 20000000 becomes 0.2, matching the m4 in
                    // its description; M1f is divided by the same 100*100 applied to M on the way
                    // in.
                    setVar("Ict", Ict / Math.Pow(100, 4));
                    setVar("xct", xct / 100);
                    setVar("M1f", M1f / 10000);
                    setVar("Wk", wk);
                    setVar("sigmaft", sft);
                    setVar("sm", sm);
                    setVar("epsm", epsm);
                }
            } catch {
                zenlelixActionCommand.ShowMessage(component, this, "Errore interno SLE");
                return false;
            }
            return true;
        }
        [SdM(uSdM.cm, uSdM.inch), DisplayName("Asse neutro"),
                Description("Posizione asse neutro della sezione non reagente a trazione"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter)),
                Decimal(4)]
        public double xct
        {
            get { return getVarD("xct"); }
        }
        [DisplayName("Momento di inerzia"),
                Description("Momento di inerzia della sezione non reagente a trazione[m4]"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter)),
                Decimal(4)]
        public double Ict
        {
            get { return getVarD("Ict"); }
        }
        /// <summary>
        /// Input moment; recalc skips all calculation while it is zero.
        /// </summary>
        [SdM(uSdM.kNm,uSdM.kNm), DisplayName("Momento applicato"),
                Description("Momento applicato"), Category("F) Sollecitazioni")]
        public double M
        {
            get { return getVarD("M"); }
            set { setVar("M", value); }
        }
        [SdM(uSdM.MPa,uSdM.MPa), DisplayName("sigma del ferro teso"),
                Description("Sigma del ferro in zona tesa"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigmaft
        {
            get { return getVarD("sigmaft"); }
        }
        [SdM(uSdM.kNm,uSdM.kNm), DisplayName("Momento di prima fessurazione"),
                Description("Momento di prima fessurazione"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double M1f
        {
            get { return getVarD("M1f"); }
        }
        [SdM(uSdM.mm,uSdM.mm), DisplayName("Distanza media fessure"),
                Description("Distanza media tra le fessure"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter)),
                Decimal(0)]
        public double sm
        {
            get { return getVarD("sm"); }
        }
        [SdM(uSdM.mm,uSdM.mm), DisplayName("Deformazione media"),
                Description("Deformazione media dell'acciaio"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter)),
                Decimal(6)]
        public double epsm
        {
            get { return getVarD("epsm"); }
        }
        [SdM(uSdM.mm,uSdM.mm), DisplayName("Larghezza fessure"),
                Description("Larghezza apertura fessure"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter)),
                Decimal(3)]
        public double Wk
        {
            get { return getVarD("Wk"); }
            set { setVar("Wk", value); }
        }
    }
}
