/*
 * Checks uniform free-surface flow in a compound channel: a main channel (savanella) of base Bs,
 * height Hs and bank slope ScarpaS, with a berm (banchina) of width Lb and bank slope ScarpaB, up
 * to a total height H. Each part has its own roughness, Ks and Kb. The class derives directly from
 * the free-surface base rather than the rectangular check, so it defines its own H. createSez
 * passes all of these to sezBanc in one call.
 */
using selviRen;using selneNor.Properties;using EDSDB;using selneNor.Components;
using selneNor.Geom;using selneNor.SOL3;using selneNor.Parameters;using selneNor.LabelInfo;
using System;using System.Collections.Generic;using System.ComponentModel;
using System.Diagnostics;using System.Drawing;using System.Drawing.Drawing2D;
using System.IO;using System.Linq;using System.Runtime.InteropServices;
using System.Data;using System.Globalization;using selneNor;using selneNor.core;using System.Text;using selneNor.Gis;
namespace selneNor
{
    public class csiVerIdrUniformePeloLiberoBanc : csiVerIdrUniformePeloLibero
    {
        #region vars
        #endregion

        #region costruttori

        public csiVerIdrUniformePeloLiberoBanc(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoBanc(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
            h = 0.5;
            // Both bank slopes start at 1. Since a slope is the tangent of the bank's angle to the
            // vertical, 1 gives a 45° bank.
            ScarpaS = 1;
            ScarpaB = 1;
        }

        #endregion

        #region Object

        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoBanc";
        }

        public override int csiType()
        {
            return (int)DefType.dfIdrUniformPelLibBanc;
        }

        public override int getIcon(int mode)
        {
            return 83;
        }

        public override string[] getHideProperties()
        {
            // Only Htot is hidden. The returned list is built fresh and does not include anything
            // the base class may hide.
            List<string> props = new List<string>();
            props.AddRange(new string[] { "Htot" });
            return props.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiCommands.cmdEditNameDate)
            {
                // Offers every geometry and roughness field in the table. Modes 0 and 1 omit the
                // "Q,h" column that mode 2 adds.
                if (ac.mode == 0 || ac.mode == 1)
                    ac.columns = "Nome;Bs;Hs;ScarpaS;Lb;H;ScarpaB;Ks;Kb;Pendenza;Qmax";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Bs;Hs;ScarpaS;Lb;H;ScarpaB;Ks;Kb;Pendenza;Qmax;Q,h";
            }
            return ac;
        }
        #endregion

        #region class attributes

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Base savanella")]
        [Description("Base savanella")]
        [Category("B) Sezione")]
        public double Bs
        {
            // The geometry setters in this class only store the value. No onChangeGeometria call
            // follows them, unlike B and H in the rectangular check.
            get { return getVarD("Bs"); }
            set { setVar("Bs", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza savanella")]
        [Description("Altezza savanella")]
        [Category("B) Sezione")]
        public double Hs
        {
            get { return getVarD("Hs"); }
            set { setVar("Hs", value); }
        }

        /// <summary>
        /// Worked example: with ScarpaS = 1.5 and Hs = 1 m, each bank of the main channel spreads
        /// 1.5 m horizontally across its height.
        /// </summary>
        [DisplayName("Scarpa savanella")]
        [Description("Tangente dell'angolo della sponda savanella con la verticale [m/m]")]
        [Category("B) Sezione")]
        public double ScarpaS
        {
            get { return getVarD("ScarpaS"); }
            set { setVar("ScarpaS", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza Banchina")]
        [Description("Larghezza banchina")]
        [Category("B) Sezione")]
        public double Lb
        {
            get { return getVarD("Lb"); }
            set { setVar("Lb", value); }
        }

        [DisplayName("Scarpa banchina")]
        [Description("Tangente dell'angolo della sponda banchina con la verticale [m/m]")]
        [Category("B) Sezione")]
        public double ScarpaB
        {
            get { return getVarD("ScarpaB"); }
            set { setVar("ScarpaB", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza totale")]
        [Description("Altezza totale")]
        [Category("B) Sezione")]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        /// <summary>
        /// Main-channel roughness, checked with the same test as the other roughness setters. A
        /// rejected value is reported and not stored.
        /// </summary>
        [DisplayName("Scabrezza savanella")]
        [Description("Coefficiente di scabrezza")]
        [Category("C) Tratto")]
        public double Ks
        {
            get { return getVarD("Ks"); }
            set
            {
                string s = DefNet.checkScabrezza(Formula, value);
                if (!s.Equals(""))
                    csiActionCommand.ShowMessage(component, this, s);
                else
                    setVar("Ks", value);
            }
        }
        [DisplayName("Scabrezza banchina")]
        [Description("Coefficiente di scabrezza")]
        [Category("C) Tratto")]
        public double Kb
        {
            get { return getVarD("Kb"); }
            set
            {
                // Berm roughness, accepted or rejected by the same rule for the current Formula.
                string s = DefNet.checkScabrezza(Formula, value);
                if (!s.Equals(""))
                    csiActionCommand.ShowMessage(component, this, s);
                else
                    setVar("Kb", value);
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
            // The section is named after Nome, not "Sez". In the argument list the total height H
            // comes before the berm width Lb, which is a different order from the table columns.
            sez = new sezBanc(Nome, Bs, Hs, ScarpaS, H, Lb, ScarpaB, DefNet.getTipoFormula(Formula), Ks, Kb);
        }
        #endregion

    }
}
