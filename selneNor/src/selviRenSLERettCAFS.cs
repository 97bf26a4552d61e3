/*
 * Computes service-state stresses in a rectangular reinforced concrete section under a bending
 * moment: the neutral axis, the concrete stress and the stresses in tension and compression steel.
 * recalc builds a sezRettCA named after the item, sets the shared sezStructCA material values and
 * covers, calls the stress methods and stores the results with setVar. The read-only properties
 * below read those stored results back for the grid.
 */
using System;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class selviRenSLERettCAFS : selviRenRettCA
    {
        public selviRenSLERettCAFS(zenlelixComponent component) : base(component,0) { }
        public selviRenSLERettCAFS(zenlelixComponent component, int index) : base(component, index) {}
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
            return "CalcSLERettCAFS";
        }
        public override int zenlelixType()
        {
            return 3309;
        }
        public override bool recalc(string name)
        {
            if (name.StartsWith("@create"))
                return false;
            if (Base == 0 || Altezza == 0)
                return false;
            selviRen.sezRettCA sez = new selviRen.sezRettCA(Nome,Base, Altezza);
            sez.setAfTesa(Aft.area);
            sez.setAfCompressa(Afc.area);
            // Shared sezStructCA settings are assigned before any section call, with strengths and
            // modulus scaled by 10 and covers passed as they are.
            selviRen.sezStructCA.Rb_primo = fcd * 10;
            selviRen.sezStructCA.Ra_star = fyd * 10;
            selviRen.sezStructCA.Ea = Es * 10;
            selviRen.sezStructCA.copriferro = c;
            selviRen.sezStructCA.copriferro2 = c2;
            try {
                if (M != 0) {
                    double xc = 0;
                    double sciC=0;
                    double sft=0;
                    double sfc=0;
                    try {
                        // xc is stored without scaling, while the stresses take M times 100*100
                        // and are divided by 10, e.g. M = 30 is passed as 300000.
                        xc = sez.GetFlsRXc();
                        sciC = sez.GetFlsRSigmaC(M * 100 * 100)/10;
                        sft = sez.GetFlsRSigmaFt(M * 100 * 100) /10;
                        // The sign returned for the compressed steel is flipped before it is
                        // stored.
                        sfc = - sez.GetFlsRSigmaFc(M * 100 * 100) /10;
                    } catch {
                        // A failure shows a message and returns false before any result is stored.
                        zenlelixActionCommand.ShowMessage(component,this,"Errore interno SLE");
                        return false;
                    }
                    setVar("xc", xc);
                    setVar("sigmac", sciC);
                    setVar("sigmaft", sft);
                    setVar("sigmafc", sfc);
                }
            } catch {
                zenlelixActionCommand.ShowMessage(component, this, "Errore interno SLE");
                return false;
            }
            return true;
        }
        [SdM(uSdM.cm, uSdM.inch), DisplayName("Asse neutro"),
                Description("Posizione asse neutro"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter)),
                Decimal(4)]
        public double xc
        {
            get { return getVarD("xc"); }
        }
        [SdM(uSdM.MPa,uSdM.MPa), DisplayName("Sigma cls"),
                Description("Sigmac"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigmac
        {
            get { return getVarD("sigmac"); }
        }
        [SdM(uSdM.MPa,uSdM.MPa), DisplayName("Sigmaf teso"),
                Description("Sigma del ferro in zona tesa"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigmaft
        {
            get { return getVarD("sigmaft"); }
        }
        [SdM(uSdM.MPa,uSdM.MPa), DisplayName("Sigmaf compresso"),
                Description("Sigma del ferro in zona compressa"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigmafc
        {
            get { return getVarD("sigmafc"); }
        }
        [SdM(uSdM.kNm,uSdM.kNm), DisplayName("Momento applicato"),
                Description("Momento applicato"), Category("F) Sollecitazioni")]
        public double M
        {
            get { return getVarD("M"); }
            set { setVar("M", value); }
        }
    }
}
