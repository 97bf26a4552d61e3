/*
 * Checks uniform free-surface flow in an egg-shaped sewer, built on the circular check. The
 * section is sized only by the inherited D and roughness K, and createSez builds a sezOvoid from
 * them under the section name Nome.
 */
using selviRen;using selneNor.Properties;using EDSDB;using selneNor.Components;
using selneNor.Geom;using selneNor.SOL3;using selneNor.Parameters;using selneNor.LabelInfo;
using System;using System.Collections.Generic;using System.ComponentModel;
using System.Diagnostics;using System.Drawing;using System.Drawing.Drawing2D;
using System.IO;using System.Linq;using System.Runtime.InteropServices;
using System.Data;using System.Globalization;using selneNor;using selneNor.core;using System.Text;using selneNor.Gis;
namespace selneNor
{
    public class csiVerIdrUniformePeloLiberoOvoid : csiVerIdrUniformePeloLiberoCirc
    {
        #region vars
        #endregion

        #region costruttori

        public csiVerIdrUniformePeloLiberoOvoid(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoOvoid(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
            // Overrides the starting flow depth left by the circular defaults, so it must run
            // after base.setDefault.
            h = 0.5;
        }
        #endregion

        #region Object

        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoOvoid";
        }

        public override int csiType()
        {
            return (int)DefType.dfIdrUniformPelLibOvoid;
        }

        public override int getIcon(int mode)
        {
            return 78;
        }
        #endregion

        #region Methods

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }
        public override void createSez()
        {
            // Only D, the formula type and K define the section. No other dimension of the egg
            // shape is stored on this object.
            sez = new sezOvoid(Nome, D, DefNet.getTipoFormula(Formula), K);
        }
        #endregion
    }
}
