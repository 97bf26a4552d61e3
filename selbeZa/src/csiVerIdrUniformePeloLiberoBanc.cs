/*
 * Dimensions and roughness values live in the base object's variable store and are reached through
 * getVarD and setVar under each property's own name. setDefault seeds the berm depth and both side
 * slopes on top of the base defaults. createSez reads the current property values into a new
 * sezBanc, resolving the Formula name through DefNet.getTipoFormula. The two roughness setters
 * reject values that DefNet.checkScabrezza flags for the current Formula. checkActionCommand only
 * fills in the result-table column list, adding a discharge/depth column in mode 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiVerIdrUniformePeloLiberoBanc : csiVerIdrUniformePeloLibero
    {
        /// <summary>
        /// Without an index argument the section is registered at index 0 of the base.
        /// </summary>
        public csiVerIdrUniformePeloLiberoBanc(csiComponent component) : base(component, 0)
        {

        }

        public csiVerIdrUniformePeloLiberoBanc(csiComponent component, int index) : base(component, index)
        {

        }
        public csiVerIdrUniformePeloLiberoBanc(csiComponent component, int index, bool bInit) : base(component, index)
        {

        }
        #region Internal 
        public override void setDefault()
        {
            // The base defaults run first, so the three values set below override whatever the
            // base assigned to h, ScarpaS and ScarpaB.
            base.setDefault();
            h = 0.5;
            ScarpaS = 1.0;
            ScarpaB = 1.0;
        }
        #endregion
        #region  csiObject

        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoBanc";
        }
        public override int csiType()
        {
            return 3264;
        }
        public override int getIcon(int mode)
        {
            return 83;
        }
        public override string[] getHideProperties()
        {
            List<string> hideProperties = new List<string>();
            // Htot is the only hidden property, and the list is rebuilt on every call, so callers
            // may modify the returned array.
            hideProperties.AddRange(new String[] { "Htot" });
            return hideProperties.ToArray();
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 sets columns; for other commands, or for modes outside 0 to 2, the
            // incoming columns value is returned unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0 || ac.mode == 1)
                    ac.columns = "Nome;Bs;Hs;ScarpaS;Lb;H;ScarpaB;Ks;Kb;Pendenza;Qmax";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Bs;Hs;ScarpaS;Lb;H;ScarpaB;Ks;Kb;Pendenza;Qmax;Q,h";
            }
            return ac;
        }
        public override void createSez()
        {
            // Each call replaces sez with a new geometry built from the values at that moment, so
            // property edits made afterwards take effect only at the next call. The constructor
            // receives H before Lb, which is the reverse of their order in the column lists above.
            sez = new sezBanc(Nome, Bs, Hs, ScarpaS, H, Lb, ScarpaB, DefNet.getTipoFormula(Formula), Ks, Kb); ;
        }
        #endregion
        #region Proprieta
        [SdM(uSdM.m, uSdM.yd)]
        [System.ComponentModel.DisplayName("Base savanella")]
        [System.ComponentModel.Description("Base savanella")]
        [System.ComponentModel.Category("B) Sezione")]
        public double Bs
        {
            get { return getVarD("Bs"); }
            set
            {
                setVar("Bs", value);
            }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [System.ComponentModel.DisplayName("Altezza savanella")]
        [System.ComponentModel.Description("Altezza savanella")]
        [System.ComponentModel.Category("B) Sezione")]
        public double Hs
        {
            get { return getVarD("Hs"); }
            set
            {
                setVar("Hs", value);
            }
        }

        [System.ComponentModel.DisplayName("Scarpa savanella")]
        [System.ComponentModel.Description("Tangente dell'angolo della sponda savanella con la verticale [m/m]")]
        [System.ComponentModel.Category("B) Sezione")]
        public double ScarpaS
        {
            get { return getVarD("ScarpaS"); }
            set
            {
                setVar("ScarpaS", value);
            }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [System.ComponentModel.DisplayName("Larghezza Banchina")]
        [System.ComponentModel.Description("Larghezza banchina")]
        [System.ComponentModel.Category("B) Sezione")]
        public double Lb
        {
            get { return getVarD("Lb"); }
            set
            {
                setVar("Lb", value);
            }
        }

        [System.ComponentModel.DisplayName("Scarpa banchina")]
        [System.ComponentModel.Description("Tangente dell'angolo della sponda banchina con la verticale [m/m]")]
        [System.ComponentModel.Category("B) Sezione")]
        public double ScarpaB
        {
            get { return getVarD("ScarpaB"); }
            set
            {
                setVar("ScarpaB", value);
            }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [System.ComponentModel.DisplayName("Altezza totale")]
        [System.ComponentModel.Description("Altezza totale")]
        [System.ComponentModel.Category("B) Sezione")]
        public double H
        {
            get { return getVarD("H"); }
            set
            {
                setVar("H", value);
            }
        }

        [System.ComponentModel.DisplayName("Scabrezza savanella")]
        [System.ComponentModel.Description("Coefficiente di scabrezza")]
        [System.ComponentModel.Category("C) Tratto")]
        public double Ks
        {
            get { return getVarD("Ks"); }
            set
            {
                // An empty string from checkScabrezza means the value is accepted. Any other
                // string is shown as a message and the value is not stored, so Ks keeps its
                // previous value. The check uses whatever Formula is set when the assignment
                // happens.
                string ret = DefNet.checkScabrezza(Formula, value);
                if(!ret.Equals(""))
                    csiActionCommand.ShowMessage(component, this, ret);
                else
                    setVar("Ks", value);
            }
        }

        [System.ComponentModel.DisplayName("Scabrezza banchina")]
        [System.ComponentModel.Description("Coefficiente di scabrezza")]
        [System.ComponentModel.Category("C) Tratto")]
        public double Kb
        {
            get { return getVarD("Kb"); }
            set
            {
                // Kb follows the same rule as Ks and is checked against the same Formula, so both
                // roughness values share one allowed range.
                string ret = DefNet.checkScabrezza(Formula, value);
                if (!ret.Equals(""))
                    csiActionCommand.ShowMessage(component, this, ret);
                else
                    setVar("Kb", value);
            }
        }
        #endregion
        #region Draw
        public override void draw(csiDrawMode mode)
        {
            // Drawing is handled entirely by the base class; this override adds nothing for the
            // berm geometry.
            base.draw(mode);
        }

        #endregion
    }
}
