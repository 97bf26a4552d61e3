/*
 * Models a steady free-surface check for a rectangular channel whose section comes from base B,
 * height H, a resistance formula and roughness K. setDefault seeds a new object from an existing
 * object of the same type and fills any zero inputs. getSez turns the current values into a
 * selviRen.sezRett kept in sez, and draw rebuilds that section before drawing a shape linked to
 * this object.
 */
using System.ComponentModel;
using selviRen;
using selneNor.core;

namespace selneNor
{
    public class csiVerIdrPermanentePeloLiberoRett : csiVerIdrPermanentePeloLibero
    {
        public csiVerIdrPermanentePeloLiberoRett(csiComponent component) : base(component, 0)
        {

        }

        public csiVerIdrPermanentePeloLiberoRett(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Values copied from the existing object are kept, and only those still zero get the
        /// fallbacks (B 1, H 1, K 90, L 100, Q 5). Formula is always reset to the first entry of
        /// AcqNet._ListofFormulaEx, and it is assigned before K because the K setter validates
        /// against it. If that check rejects 90, K stays zero.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");

            if (B == 0.0) B = 1;
            if (H == 0.0) H = 1;
            Formula = AcqNet._ListofFormulaEx[0];
            if (K == 0.0) K = 90;
            if (L == 0.0) L = 100;
            if (Q == 0.0) Q = 5;
        }

        public override string objectName()
        {
            return ("VerIdrPermanentePeloLiberoRett");
        }

        public override int csiType()
        {
            return (3267);
        }

        public override int getIcon(int mode)
        {
            return (1051);
        }

        public override selviRen.sezIdr getSez()
        {
            // Each call replaces the sez field with a new section built from the current B, H,
            // formula type and K, so later edits reach the section only on the next call.
            sez = new selviRen.sezRett(
                "Sez",
                B,
                H,
                0.0,
                DefNet.getTipoFormula(Formula),
                K
            );
 
            return (sez);
        }

        [SdM(uSdM.m, uSdM.yd), DisplayName("Base"), Description("Base"), Category("B) Sezione")]
        public double B
        {
            get
            {
                return getVarD("B");
            }

            set
            {
                setVar("B", value);
            }
        }

        [SdM(uSdM.m, uSdM.yd), DisplayName("Altezza"), Description("Altezza"), Category("B) Sezione")]
        public double H
        {
            get
            {
                return getVarD("H");
            }

            set
            {
                setVar("H", value);
            }
        }

        [DisplayName("Scabrezza"), Description("Coefficiente di scabrezza"), Category("C) Condotta")]
        public double K
        {
            get
            {
                return getVarD("K");
            }
            set
            {
                // An empty message means the value is accepted; otherwise the message is shown and
                // the previous K remains.
                string msg = DefNet.checkScabrezza(Formula, value);

                if (!msg.Equals(""))
                    csiActionCommand.ShowMessage(component, this, msg);
                else
                    setVar("K", value);
            }
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only the csiOldList command in mode 0 gets its column list; Base and Altezza match
            // the DisplayName of B and H. All other commands are returned unchanged.
            if (ac.cmd == (int)csiCommands.csiOldList)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Base;Altezza;Pendenza;L;Q;Alveo";
            }
            
            return (ac);
        }

        public override bool recalc(string name)
        {
            return (base.recalc(name));
        }

        public override void draw(csiDrawMode mode)
        {
            csiShape2D shape = new csiShape2D();

            shape.setLink(csiType(), ID);
            shape.setTooltip("Sezione");

            // Called to rebuild sez from the current values; the returned section is not used
            // here.
            getSez();
            if (shape != null)
                shape.draw(mode.cadView);
        }

    }
}
