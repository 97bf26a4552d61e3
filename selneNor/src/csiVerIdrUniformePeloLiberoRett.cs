/*
 * Checks uniform free-surface flow in a rectangular channel and also serves as the base of the
 * trapezoidal and box-culvert checks. The B and H setters notify onChangeGeometria, K is validated
 * against the current Formula, and createSez builds a sezRett from these values. Choosing a
 * typology copies its dimensions and roughness straight into the variables. A recalculation
 * triggered by "D" rebuilds the section and sets the flow depth to its total height before running
 * the base recalculation for "h".
 */
using selviRen;using selneNor.Properties;using EDSDB;using selneNor.Components;
using selneNor.Geom;using selneNor.SOL3;using selneNor.Parameters;using selneNor.LabelInfo;
using System;using System.Collections.Generic;using System.ComponentModel;
using System.Diagnostics;using System.Drawing;using System.Drawing.Drawing2D;
using System.IO;using System.Linq;using System.Runtime.InteropServices;
using System.Data;using System.Globalization;using selneNor;using selneNor.core;using System.Text;using selneNor.Gis;
namespace selneNor
{
    public class csiVerIdrUniformePeloLiberoRett : csiVerIdrUniformePeloLibero
    {
        #region vars
        #endregion

        #region costruttori

        public csiVerIdrUniformePeloLiberoRett(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoRett(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion

        #region Object

        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoRett";
        }

        public override int csiType()
        {
            return (int)DefType.dfIdrUniformPelLibRett;
        }

        public override int getIcon(int mode)
        {
            return 1051;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiCommands.cmdEditNameDate)
            {
                // Modes 0 and 1 list the name, dimensions, roughness, slope and Qmax columns. Mode
                // 2 adds "Q,h".
                if (ac.mode == 0 || ac.mode == 1)
                    ac.columns = "Nome;Base;Altezza;K;Pendenza;Qmax";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Base;Altezza;K;Pendenza;Qmax;Q,h";
            }
            return ac;
        }
        #endregion

        #region class attributes

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Base")]
        [Description("Base")]
        [Category("B) Sezione")]
        public double B
        {
            get { return getVarD("B"); }
            set
            {
                // The value is stored before the geometry-change notification runs, so that
                // notification already sees the new base.
                setVar("B", value);
                onChangeGeometria();
            }
        }
        
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza")]
        [Description("Altezza")]
        [Category("B) Sezione")]
        public double H
        {
            get { return getVarD("H"); }
            set
            {
                setVar("H", value);
                onChangeGeometria();
            }
        }

        [DisplayName("Scabrezza")]
        [Description("Coefficiente di scabrezza")]
        [Category("C) Tratto")]
        public double K
        {
            get { return getVarD("K"); }
            set
            {
                // An empty string means the roughness is accepted for the current Formula.
                // Anything else is shown as a message, and K is left unchanged.
                string s = DefNet.checkScabrezza(Formula, value);
                if (!s.Equals(""))
                    csiActionCommand.ShowMessage(component, this, s);
                else
                    setVar("K", value);
            }
        }
        #endregion

        #region Methods

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }
        public override void createSez()
        {
            // The section is named after Nome, and 0 is passed as the fourth argument.
            sez = new sezRett(Nome, B, H, 0, DefNet.getTipoFormula(Formula), K);
        }
        public override void onChangeTipologia()
        {
            csiTipologia tp = component.getTipologia(Tipologia, true);
            // The dimensions are copied only when the typology exists and has a 2D shape: B comes
            // from the shape's Lunghezza, H from its Larghezza, and K from the "Kgs" parameter.
            // Using setVar skips both the roughness check and onChangeGeometria.
            if (!Equals(tp, null) && tp.Forma2D != null)
            {
                setVar("B", tp.Forma2D.Lunghezza);
                setVar("H", tp.Forma2D.Larghezza);
                setVar("K", tp.getParameter("Kgs"));
            }
        }
        public override void onChangeScabrezza()
        {
            // Resets K to the Formula's default, bypassing the validation done by the K setter.
            setVar("K", DefNet.getDefaultScabrezza(Formula));
        }
        public override bool recalc(string name)
        {
            // A change to "D" rebuilds the section from the current values and sets h to the total
            // height sezRett reports. The base recalculation then runs as if "h" had changed.
            // Rebuilding first matters, because otherwise getHTot would read a section built from
            // older dimensions.
            if (name.Equals("D"))
            {
                createSez();
                h = sez.getHTot();
                return base.recalc("h");
            }
            else
                return base.recalc(name);
        }
        #endregion

    }
}
