/*
 * Checks uniform free-surface flow in a trapezoidal channel by extending the rectangular check. It
 * reuses that check's base B, height H, roughness K, roughness reset and recalculation, and adds
 * only the bank slope Scarpa. createSez builds a sezTrap from these values. A typology change
 * first applies the rectangular dimensions and then takes the bank slope from the typology's 2D
 * shape.
 */
using selviRen;using selneNor.Properties;using EDSDB;using selneNor.Components;
using selneNor.Geom;using selneNor.SOL3;using selneNor.Parameters;using selneNor.LabelInfo;
using System;using System.Collections.Generic;using System.ComponentModel;
using System.Diagnostics;using System.Drawing;using System.Drawing.Drawing2D;
using System.IO;using System.Linq;using System.Runtime.InteropServices;
using System.Data;using System.Globalization;using selneNor;using selneNor.core;using System.Text;using selneNor.Gis;
namespace selneNor
{
    public class csiVerIdrUniformePeloLiberoTrap : csiVerIdrUniformePeloLiberoRett
    {
        #region vars
        #endregion

        #region costruttori

        public csiVerIdrUniformePeloLiberoTrap(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoTrap(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion

        #region Object

        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoTrap";
        }

        public override int csiType()
        {
            return (int)DefType.dfIdrUniformPelLibTrap;
        }

        public override int getIcon(int mode)
        {
            return 82;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiCommands.cmdEditNameDate)
            {
                // The rectangular columns plus Scarpa.
                if (ac.mode == 0 || ac.mode == 1)
                    ac.columns = "Nome;Base;Altezza;Scarpa;K;Pendenza;Qmax";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Base;Altezza;Scarpa;K;Pendenza;Qmax;Q,h";
            }
            return ac;
        }
        #endregion

        #region class attributes

        [DisplayName("Scarpa")]
        [Description("Tangente dell'angolo della sponda con la verticale [m/m]")]
        [Category("B) Sezione")]
        public double Scarpa
        {
            // Scarpa is the horizontal run per unit of height. For example, a bank rising H = 2 m
            // with Scarpa = 0.5 spreads 1 m horizontally. The setter only stores the value.
            get { return getVarD("Scarpa"); }
            set { setVar("Scarpa", value); }
        }
        #endregion

        #region Methods

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }
        public override void createSez()
        {
            sez = new sezTrap("Sez", B, H, Scarpa, DefNet.getTipoFormula(Formula), K);
        }
        public override void onChangeTipologia()
        {
            // The base call copies B, H and K from the typology before Scarpa is set, and both
            // steps share the same requirement of a typology with a 2D shape.
            base.onChangeTipologia();
            csiTipologia tp = component.getTipologia(Tipologia, true);
            if ((tp != null) && (tp.Forma2D != null))
                setVar("Scarpa", tp.Forma2D.getPendenza());
        }
        #endregion

    }
}
