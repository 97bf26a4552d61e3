/*
 * Defines two calculation objects for reinforced concrete sections whose inputs and results live
 * in named variables read and written through getVarD, getVarS and setVar. selviRenRettCA holds a
 * rectangular section: its geometry, its covers and two reinforcement objects, Aft and Afc.
 * selviRenSLUSezTCAFS runs a calculation on each recalc. It builds a sezTCA from its dimensions
 * and reinforcement areas, sets static material values on sezStructCA, and runs SLU with the
 * applied moment. It then stores xc, Mu and Ks, which its read-only properties expose.
 */
namespace selneNor
{
    using System;
    using selviRen;
    using selneNor.core;

    public class selviRenSLUSezTCAFS : selviRenSezTCA
    {
        /// <summary>
        /// This constructor passes index 0 and does not call init(), unlike the indexed constructor
        /// below.
        /// </summary>
        public selviRenSLUSezTCAFS(zenlelixComponent component) :
            base(component, 0)
        {
        }
        public selviRenSLUSezTCAFS(zenlelixComponent component, int index) :
           base(component, index)
        {
            init();
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Default section is 30 by 60 with cover 3 on both faces, and s_ala and s_nervatura
            // set to 20.
            Base = 30;
            Altezza = 60;
            c = 3;
            c2 = 3;
            s_ala = 20;
            s_nervatura = 20;
        }
        public override string objectName()
        {
            return "CalcSLUSezTCAFS";
        }
        public override int zenlelixType()
        {
            return 3308;
        }

        public override bool recalc(string name)
        {
            // Names starting with "@create" skip the calculation and return false.
            if (name.StartsWith("@create")) return false;
            // A zero in any of these four dimensions returns false before a section is built.
            if (Base == 0 || Altezza == 0 || s_nervatura == 0 || s_ala == 0) return false;
            // A new section is built from the current values on every recalc, so no state carries
            // over from earlier runs.
            sezTCA S1 = new sezTCA("T1", Base, Altezza, s_ala, s_nervatura);
            S1.setAfTesa(Aft.area); S1.setAfCompressa(Afc.area);
            // These are static fields on sezStructCA, so they must be assigned before SLU runs,
            // and they stay set for any section computed afterwards. Each is scaled by 10, for
            // example fcd 1.5 becomes Rb_primo 15.
            sezStructCA.Rb_primo = fcd * 10;
            sezStructCA.Ra_star = fyd * 10;
            sezStructCA.Ea = Es * 10;
            sezStructCA.copriferro = c;
            sezStructCA.copriferro2 = c2;

            try
            {
                // With M equal to 0 nothing is computed, so xc, Mu and Ks keep their previous
                // values and recalc still returns true.
                if (M != 0)
                {
                    try 
                    {
                        // The moment is scaled by 100 * 100, so M = 150 is passed as 1,500,000,
                        // and Mu is divided by the same 10,000 below so it comes back in the scale
                        // of M.
                        S1.SLU(0, 0, M * 100 * 100); 
                    }
                    catch
                    {
                        // A failure inside SLU shows a message and returns false, leaving the
                        // stored results untouched.
                        zenlelixActionCommand.ShowMessage(component, this,"Errore interno"); return false;
                    }
                    // Results are rounded to 2 decimals for xc and Ks and to 4 decimals for Mu.
                    setVar("xc", System.Math.Round(S1.xcl[0], 2));
                    setVar("Mu", System.Math.Round(S1.Mu[0] / 100 / 100, 4));
                    // Ks is taken at index ver_coeffmin of the section's Ks array.
                    setVar("Ks", System.Math.Round(S1.Ks[S1.ver_coeffmin], 2));
                }
            }
            catch
            {
            }
            return true;
        }
        [SdM(uSdM.kNm, uSdM.kNm), System.ComponentModel.DisplayName("Momento applicato"), System.ComponentModel.Description("Momento applicato"),
        System.ComponentModel.Category("F) Sollecitazioni")]
        public double M
        {
            get { return getVarD("M"); }
            set { setVar("M", value); }
        }

        /// <summary>
        /// Read-only, because only recalc writes "xc", "Mu" and "Ks" through setVar.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch), System.ComponentModel.DisplayName("Asse neutro"), System.ComponentModel.Description("Posizione asse neutro"),
       System.ComponentModel.Category("G) Verifiche"), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double xc { get { return getVarD("xc"); } }

        [SdM(uSdM.kNm, uSdM.kNm), System.ComponentModel.DisplayName("Momento ultimo"), System.ComponentModel.Description("Momento ultimo"),
        System.ComponentModel.Category("G) Verifiche"), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mu { get { return getVarD("Mu"); } }

        [System.ComponentModel.DisplayName("Coefficiente di sicurezza"), System.ComponentModel.Description("Coefficiente di sicurezza"),
       System.ComponentModel.Category("G) Verifiche")]
        public double Ks { get { return getVarD("Ks"); } }
    };

    public class selviRenRettCA : selviRenVerCA
    {
        public selviRenRettCA(zenlelixComponent component) :
            base(component, 0)
        {
        }
        public selviRenRettCA(zenlelixComponent component, int index) :
           base(component, index)
        {
            init();
        }
        public override void init()
        {
            base.init();
            // The reinforcement objects are rebuilt from the stored "Aft" and "Afc" strings each
            // time init runs.
            iAft = new zenlelixFerriCA(this, "Aft", getVarS("Aft"), false);
            iAfc = new zenlelixFerriCA(this, "Afc", getVarS("Afc"), false);
        }
        public override void setDefault()
        {
            base.setDefault();
            Base = 30;
            Altezza = 60;
            c = 3;
            c2 = 3;
        }
        public override int getIcon(int mode)
        {
            // Returns the fixed icon id 1103 for every mode.
            return 1103;
        }
        [SdM(uSdM.cm, uSdM.inch), System.ComponentModel.Description("Base sezione"), System.ComponentModel.Category("D) Geometria"), RangeAttribute("[10;200]")]
        public double Base
        {
            get { return getVarD("Base"); }
            // Base and Altezza store through setVarRange, matching their RangeAttribute bounds of
            // 10 to 200. The covers c and c2 use plain setVar.
            set { setVarRange("Base", value); }
        }

        [SdM(uSdM.cm, uSdM.inch), System.ComponentModel.Description("Altezza sezione"), System.ComponentModel.Category("D) Geometria"), RangeAttribute("[10;200]")]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVarRange("Altezza", value); }
        }

        [SdM(uSdM.cmq, uSdM.cmq), System.ComponentModel.Description("Area di ferro tesa" + "\r\ninserire i tipi di ferro oppure l'area"),
        System.ComponentModel.Category("E) Armature"), System.ComponentModel.DisplayName("Area di ferro tesa"),
        System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public zenlelixFerriCA Aft
        {
            get
            {
                if (iAft._ferri.Equals("")) { string s = getVarS("Aft"); if (s.Equals("0")) s = ""; }
                // The getter always returns the instance built in init.
                return iAft;
            }
            // Assignments to Aft are ignored, so the grid edits the returned instance through its
            // expanded sub-properties.
            set 
            {
            }
        }
        [SdM(uSdM.cmq, uSdM.cmq), System.ComponentModel.Description("Area di ferro compressa" + "\r\ninserire i tipi di ferro oppure l'area"),
        System.ComponentModel.Category("E) Armature"), System.ComponentModel.DisplayName("Area di ferro compressa"),
        System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public zenlelixFerriCA Afc
        {
            get
            {
                if (iAfc._ferri.Equals("")) { string s = getVarS("Afc"); if (s.Equals("0")) s = ""; }
                // The getter always returns the instance built in init, and assignments to Afc are
                // likewise ignored.
                return iAfc;
            }
            set
            {
            }
        }

        [SdM(uSdM.cm, uSdM.inch), System.ComponentModel.Description("Copriferro in zona tesa"), System.ComponentModel.Category("D) Geometria"), System.ComponentModel.DisplayName("Copriferro in zona tesa")]
        public double c
        {
            get { return getVarD("c"); }
            set { setVar("c", value); }
        }
        [SdM(uSdM.cm, uSdM.inch), System.ComponentModel.Description("Copriferro in zona compressa"), System.ComponentModel.Category("D) Geometria"), System.ComponentModel.DisplayName("Copriferro in zona compressa")]
        public double c2
        {
            get { return getVarD("c2"); }
            set { setVar("c2", value); }
        }
        [SdM(uSdM.cm, uSdM.inch), System.ComponentModel.Description("Interferro"), System.ComponentModel.Category("D) Geometria"), RangeAttribute("[1;5]")]
        public double Interferro
        {
            get { return getVarD("Interferro"); }
            // Interferro is stored through setVarRange, paired with its RangeAttribute bounds of 1
            // to 5.
            set { setVarRange("Interferro", value); }
        }
    };
}
