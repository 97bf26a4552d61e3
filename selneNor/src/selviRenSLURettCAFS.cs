/*
 * Checks the ultimate bending resistance of a rectangular reinforced concrete section under a
 * moment. recalc sets up a sezRettCA and the shared sezStructCA settings, then runs SLU. It reads
 * the neutral axis, ultimate moment and safety factor from the section's result arrays into stored
 * values, which the read-only properties show.
 */
using System;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class selviRenSLURettCAFS : selviRenRettCA
    {
        public selviRenSLURettCAFS(zenlelixComponent component) : base(component,0) { }
        public selviRenSLURettCAFS(zenlelixComponent component, int index) : base(component, index) {}
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Defaults to a 30 by 60 section with a cover of 3 on each face.
            Base = 30;
            Altezza= 60;
            c= 3.0;
            c2= 3.0;
        }
        public override String objectName()
        {
            return "CalcSLURettCAFS";
        }
        public override int zenlelixType()
        {
            return 3307;
        }
        public override bool recalc(string name)
        {
            // Unlike the service-state items, names starting with @create return true here, still
            // without computing anything.
            if (name.StartsWith("@create"))
                return true;
            if (Base == 0 || Altezza == 0)
                return false;
            selviRen.sezRettCA sez = new selviRen.sezRettCA(Nome,Base, Altezza);
            sez.setAfTesa(Aft.area);
            sez.setAfCompressa(Afc.area);
            selviRen.sezStructCA.Rb_primo = fcd * 10;
            selviRen.sezStructCA.Ra_star = fyd * 10;
            selviRen.sezStructCA.Ea = Es * 10;
            selviRen.sezStructCA.copriferro = c;
            selviRen.sezStructCA.copriferro2 = c2;
            try {
                if (M != 0) {
                    try {
                        // SLU gets zero for its first two arguments and the moment scaled by
                        // 100*100.
                        sez.SLU(0, 0, M * 100 * 100);
                    } catch {
                        zenlelixActionCommand.ShowMessage(component,this, "Errore interno SLU");
                        return false;
                    }
                    // Results come from the first entry of xcl and Mu; Mu is scaled back by
                    // 100*100 and rounded to 4 places, e.g. 2500000 becomes 250.
                    setVar("xc", Math.Round(sez.xcl[0],4));
                    setVar("Mu", Math.Round(sez.Mu[0] / 100 / 100, 4));
                    // Ks is taken at the index ver_coeffmin, which sez sets during SLU, and is
                    // rounded to 2 places.
                    setVar("Ks", Math.Round(sez.Ks[sez.ver_coeffmin], 2));
                }
            } catch {
                zenlelixActionCommand.ShowMessage(component, this, "Errore interno SLU");
                return false;
            }
            return true;
        }
        [SdM(uSdM.kNm,uSdM.kNm), DisplayName("Momento applicato"),
                Description("Momento applicato"), Category("F) Sollecitazioni")]
        public double M
        {
            get { return getVarD("M"); }
            set { setVar("M", value); }
        }
        [SdM(uSdM.cm, uSdM.inch), DisplayName("Asse neutro"),
                Description("Posizione asse neutro"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double xc
        {
            get { return getVarD("xc"); }
        }
        [SdM(uSdM.kNm,uSdM.kNm), DisplayName("Momento ultimo"),
                Description("Momento ultimo"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mu
        {
            get { return getVarD("Mu"); }
        }
        [DisplayName("Coefficiente di sicurezza"),
                Description("Coefficiente di sicurezza"), Category("G) Verifiche")]
        public double Ks
        {
            get { return getVarD("Ks"); }
        }
    }
}
