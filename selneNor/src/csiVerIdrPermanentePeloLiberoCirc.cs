/*
 * Models a circular pipe section for the steady free-surface hydraulic check, with diameter D and
 * roughness K stored through the inherited variable store. setDefault copies stored values, then
 * fills each still-zero value with a default. getSez builds the circular section from D, the
 * formula type and K. The K setter checks roughness against the current Formula.
 */
using System;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class csiVerIdrPermanentePeloLiberoCirc : csiVerIdrPermanentePeloLibero
    {
        public csiVerIdrPermanentePeloLiberoCirc(csiComponent component) : base(component, 0)
        {
        }

        public csiVerIdrPermanentePeloLiberoCirc(csiComponent component, int index) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            // Values copied here take priority: the zero checks below fill only fields still
            // unset, e.g. a copied D of 0.5 stays 0.5.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            if (D == 0) D = 0.3;
            // Formula must be assigned before K, because K's setter validates the roughness
            // against the current formula.
            Formula = selviRen.AcqNet._ListofFormulaEx[0];
            if (K == 0) K = 90.0;
            if (L == 0) L = 100.0;
            if (Q == 0) Q = 5.0;
        }

        public override string objectName()
        {
            return "VerIdrPermanentePeloLiberoCirc";
        }

        public override int csiType()
        {
            return 3266;
        }

        public override int getIcon(int mode)
        {
            return 76;
        }

        public override selviRen.sezIdr getSez()
        {
            // Stores the new section in the inherited sez field as well as returning it, so
            // callers and later code see the same instance.
            sez = new selviRen.sezCirc("Sez", D, selviRen.DefNet.getTipoFormula(Formula), K);
            return sez;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    // Only command 1 in mode 0 gets this column list; any other command is
                    // returned unchanged.
                    ac.columns = "Nome;Diametro;Pendenza;L;Q;Alveo";
                }
            }

            return ac;
        }

        public override bool recalc(string name)
        {
            return base.recalc(name);
        }

        #region Proprieta o variabili locali

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Diametro")]
        [Description("Diametro")]
        [Category("B) Sezione")]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [DisplayName("Scabrezza")]
        [Description("Coefficiente di scabrezza")]
        [Category("C) Condotta")]
        public double K
        {
            get { return getVarD("K"); }
            set
            {
                string msg = selviRen.DefNet.checkScabrezza(this.Formula, value);
                // A non-empty message means the value is rejected: K keeps its previous value and
                // the message is shown instead.
                if (!msg.Equals("")) csiActionCommand.ShowMessage(component, this, msg); else setVar("K", value);
            }
        }

        #endregion

        public override void draw(csiDrawMode mode)
        {
            var link = new csiShape2D();
            link.setLink(csiType(), ID);
            link.setTooltip("Sezione");
            double xOrigine = 0.1;
            double yOrigine = 2;
            // Rebuilds the section from the current D, Formula and K before the linked shape is
            // drawn.
            getSez();

            if (link != null)
                link.draw(mode.cadView);
        }
    }
}
