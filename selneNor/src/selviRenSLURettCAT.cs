/*
 * Checks the shear resistance of a rectangular reinforced concrete section with an axial load,
 * both without shear reinforcement and with the stirrups held in iStaffe. recalc sets the shared
 * sezStructCA values and calls calcTlim once without stirrups. If the stirrups have area, it calls
 * calcTlim a second time with them. It then stores one result as text and one as a number.
 */
using System;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class selviRenSLURettCAT : selviRenRettCA
    {
        /// <summary>
        /// Stirrup object built by init from the stored Staffe text; recalc reads its area and
        /// passo, so init must run before recalc.
        /// </summary>
        private zenlelixStaffeCA iStaffe;
        public selviRenSLURettCAT(zenlelixComponent component) : base(component,0) { }
        public selviRenSLURettCAT(zenlelixComponent component, int index) : base(component, index) {}
        public override void init()
        {
            base.init();
            iStaffe=new zenlelixStaffeCA(this, "Staffe", getVarS("Staffe"),false);
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override String objectName()
        {
            return "CalcSLURettCAT";
        }
        public override int zenlelixType()
        {
            return 3310;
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
            selviRen.sezStructCA.Rb_primo = fcd * 10;
            selviRen.sezStructCA.Ra_star = fyd * 10;
            selviRen.sezStructCA.Ea = Es * 10;
            selviRen.sezStructCA.copriferro = c;
            selviRen.sezStructCA.copriferro2 = c2;
            // Besides the values scaled by 10, this item also sets fck, fcd, fyk and fyd unscaled
            // on sezStructCA.
            selviRen.sezStructCA.fck = fck;
            selviRen.sezStructCA.fcd = fcd;
            selviRen.sezStructCA.fyk = fyk;
            selviRen.sezStructCA.fyd = fyd;

            try {
                double fiS = iStaffe.area;
                double sS = iStaffe.passo;
                double Vrdnafe = 0;
                double Vrd = 0;
                double Vrd_nafet = 0;
                double Vrcd = 0, Vrsd = 0;
                try {
                    // N is scaled by 1000 going in and the shear values are divided by 1000 coming
                    // out. A zero return means shear reinforcement is needed, and the out value
                    // then holds the limit shown in the message.
                    Vrd_nafet=sez.calcTlim(N*1000, out Vrdnafe);
                    // With no stirrup area Vrd stays 0; Vrcd and Vrsd are filled but not stored.
                    if (fiS > 0)
                        Vrd = sez.calcTlim(N * 1000, fiS, sS, out Vrcd,out Vrsd);
                } catch {
                    zenlelixActionCommand.ShowMessage(component, this, "Errore di calcolo");
                    return false;
                }
                // Example: a zero return with Vrdnafe 85000 stores the reinforcement message
                // followed by Vrd<85; a return of 120000 stores 120.
                if (Vrd_nafet == 0)
                    setVar("Vrd_NoFe", "Occorre armare a taglio\r\nVrd<" + (Vrdnafe / 1000).ToString("0.##"));
                else
                    setVar("Vrd_NoFe", (Vrd_nafet / 1000).ToString("0.##"));
                setVar("Vrd", Math.Round(Vrd/1000,2));
            } catch {
                zenlelixActionCommand.ShowMessage(component, this, "Errore di calcolo");
                return false;
            }
            return true;
        }
        [SdM(uSdM.cmq,uSdM.cmq), TypeConverter(typeof(ExpandableObjectConverter)),
                Description("Area di ferro tesa"), Category("E) Armature")]
        public zenlelixStaffeCA Staffe
        {
            get { return iStaffe; }
            // The empty setter lets the grid expand and edit the stirrup object but never replace
            // it.
            set { }
        }
        [SdM(uSdM.kN,uSdM.kN), DisplayName("Carico assiale"),
                Description("Carico assiale applicato"), Category("F) Sollecitazioni")]
        public double N
        {
            get { return getVarD("N"); }
            set { setVar("N", value); }
        }
        [SdM(uSdM.kN,uSdM.kN), DisplayName("Vrd senza armatura a taglio"),
                Description("Resistenza a taglio per sezioni non armate"), Category("G) Verifiche")]
        public string Vrd_NoFe
        {
            get { return getVarS("Vrd_NoFe"); }
        }
        [SdM(uSdM.kN,uSdM.kN), DisplayName("Vrd con armatura a taglio"),
                Description("Resistenza a taglio per sezioni armate a taglio"), Category("G) Verifiche"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vrd
        {
            get { return getVarD("Vrd"); }
        }
    }
}
