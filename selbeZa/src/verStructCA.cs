/*
 * Wraps a reinforced concrete section for an SLU or SLE check. setSLU and setSLE convert user
 * loads given in tm or kNm into the section's internal units and store them. setSLU also runs the
 * section's SLU solution, whose arrays (xcl, Mu, Ks) are then read by the getters. The getters
 * divide by the same factors to return user units. Most getters return 0 when the stored check
 * type does not match the one they serve.
 */
using System;

namespace selbeZa {
    public class verStructCA : verStruct {
        public verStructCA(sezStruct sez) : base(sez) { }
        /// <summary>
        /// The base constructor has already run. This one recreates the section by matching its
        /// exact runtime type name against three names, so any other type leaves sez null. For an
        /// SLU copy it reruns SLU, so the new section holds its own results.
        /// </summary>
        public verStructCA(verStructCA ver) : base(ver) {
            if (ver.sez.GetType().Name.Equals("sezRettCA"))
                sez = new sezRettCA((sezRettCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTCA"))
                sez = new sezTCA((sezTCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTravettoCA"))
                sez = new sezTravettoCA((sezTravettoCA)ver.sez);
            else
                sez = null;
            this.verifica = ver.verifica;
            this.SN = ver.SN;
            this.Mx = ver.Mx;
            this.My = ver.My;
            this.T = ver.T;
            if (ver.verifica == tv.SLU && this.sez != null)
                ((sezStructCA)this.sez).SLU(SN, Mx, My);
        }

        /// <summary>
        /// With tm, forces ×1000 and moments ×100000; with kNm, forces ×100 and moments ×10000. Any
        /// other unit leaves the values unchanged. Example: My=2 kNm is stored as 20000.
        /// </summary>
        public void setSLU(uSdM u, double SN, double Mx, double My, double T) {
            verifica = tv.SLU;
            if (u == uSdM.tm) {
                SN *= 1000;
                Mx *= 100 * 1000;
                My *= 100 * 1000;
                T *= 1000;
            } else if (u == uSdM.kNm) {
                SN *= 100;
                Mx *= 10000;
                My *= 10000;
                T *= 100;
            }
            this.SN = SN;
            this.Mx = Mx;
            this.My = My;
            this.T = T;
            ((sezStructCA)sez).SLU(SN, Mx, My);
        }

        /// <summary>
        /// Only stores the loads. SLE results are computed later on demand by the getters.
        /// </summary>
        public void setSLE(uSdM u, double SN, double Mx, double My, double T) {
            verifica = tv.SLE;
            if (u == uSdM.tm) {
                SN *= 1000;
                Mx *= 100 * 1000;
                My *= 100 * 1000;
                T *= 1000;
            } else if (u == uSdM.kNm) {
                SN *= 100;
                Mx *= 10000;
                My *= 10000;
                T *= 100;
            }
            this.SN = SN;
            this.Mx = Mx;
            this.My = My;
            this.T = T;

        }

        /// <summary>
        /// For SLU, reads the neutral-axis depth xcl[0] left by the last SLU run. For SLE, the
        /// section computes it from its cracked geometry. The result is in internal units.
        /// </summary>
        public double getXc() {
            double xc = 0;
            if (verifica == tv.SLU)
                xc = ((sezStructCA)sez).xcl[0];
            else if (verifica == tv.SLE)
                xc = ((sezStructCA)sez).GetFlsRXc();

            return xc;
        }

        /// <summary>
        /// The stored moment is passed to GetFlsRSigmaFt divided by 10. calcWk returns the crack
        /// width and fills Srm by ref.
        /// </summary>
        public double getWk(double fi) {
            double wk = 0;

            double sigmas = ((sezStructCA)sez).GetFlsRSigmaFt(My / 10);
            double fctm = sezStructCA.fctm;

            double Srm = 0, Eps_sm_m_Eps_cm = 0;
            double wk_un = ((sezStructCA)sez).calcWk(fi, sigmas, fctm, ref Srm, ref Eps_sm_m_Eps_cm);
            wk = wk_un;
            return wk;
        }

        /// <summary>
        /// Repeats the getWk computation, keeping only the Srm value that calcWk writes back.
        /// </summary>
        public double getSrm(double fi) {
            double srm = 0;

            double sigmas = ((sezStructCA)sez).GetFlsRSigmaFt(My / 10);
            double fctm = sezStructCA.fctm;

            double Srm = 0, Eps_sm_m_Eps_cm = 0;
            double wk_un = ((sezStructCA)sez).calcWk(fi, sigmas, fctm, ref Srm, ref Eps_sm_m_Eps_cm);
            srm = Srm;
            return srm;
        }


        /// <summary>
        /// Unlike getWk, this passes My unscaled. It returns 0 outside SLE.
        /// </summary>
        public double getSigmaF() {
            double s = 0;
            if (verifica == tv.SLE)
                s = ((sezStructCA)sez).GetFlsRSigmaFt(My);
            return s;
        }

        public double getSigmaC() {
            double s = 0;
            if (verifica == tv.SLE)
                s = ((sezStructCA)sez).GetFlsRSigmaC(My);
            return s;
        }

        public double getTau() {
            double s = 0;
            if (verifica == tv.SLE)
                s = ((sezStructCA)sez).GetTauMax(T);
            return s;
        }

        /// <summary>
        /// Reverses the setSLU scaling. Example: 20000 internal with kNm gives 2.
        /// </summary>
        public double getMy(uSdM u) {
            double my = My;
            if (u == uSdM.tm) {
                my /= 100 * 1000;
            } else if (u == uSdM.kNm) {
                my /= 10000;
            }
            return my;
        }

        public double getT(uSdM u) {
            double t = T;
            if (u == uSdM.tm) {
                t /= 1000;
            } else if (u == uSdM.kNm) {
                t /= 100;
            }
            return t;
        }

        /// <summary>
        /// Returns 0 with no tension steel Aft. Otherwise it returns Mu[0] from the last SLU run,
        /// scaled to user units.
        /// </summary>
        public double getMlim(uSdM u) {
            double mlim = 0;
            if (((sezStructCA)sez).Aft == 0) return 0;
            if (verifica == tv.SLU)
                mlim = ((sezStructCA)sez).Mu[0];
            if (u == uSdM.tm) {
                mlim /= 100 * 1000;
            } else if (u == uSdM.kNm) {
                mlim /= 10000;
            }
            return mlim;
        }

        /// <summary>
        /// Returns 0 when Aft is 0 or My is 0. Otherwise it returns the safety factor Ks[0] from
        /// SLU.
        /// </summary>
        public double getKs() {
            double ks = 0;
            if (((sezStructCA)sez).Aft == 0) return 0;
            if (My == 0) return ks;
            if (verifica == tv.SLU)
                ks = ((sezStructCA)sez).Ks[0];
            return ks;
        }

        /// <summary>
        /// SN is passed ×10, and the result is the out value Cotg_teta divided by 10, scaled to
        /// user units. The calcTlim return value is not used here.
        /// </summary>
        public double getVrdmin(uSdM u) {
            double Vrd = 0;
            if (verifica == tv.SLU) {
                double Cotg_teta;
                ((sezStructCA)sez).calcTlim(SN * 10, out Cotg_teta);
                Vrd = Cotg_teta / 10;
            }
            if (u == uSdM.tm) {
                Vrd /= 1000;
            } else if (u == uSdM.kNm) {
                Vrd /= 100;
            }
            return Vrd;
        }



        /// <summary>
        /// Uses the calcTlim return value, divided by 10 and then scaled to user units.
        /// </summary>
        public double getVrd(uSdM u) {
            double Vrd = 0;
            if (verifica == tv.SLU) {
                double Cotg_teta, Vrd_un;
                Vrd_un = ((sezStructCA)sez).calcTlim(SN * 10, out Cotg_teta);
                Vrd = Vrd_un / 10;
            }
            if (u == uSdM.tm) {
                Vrd /= 1000;
            } else if (u == uSdM.kNm) {
                Vrd /= 100;
            }
            return Vrd;
        }

        /// <summary>
        /// This calcTlim overload also takes the section's steel areas Aft and Afs.
        /// </summary>
        public double getVrsd(uSdM u) {
            double Vrsd = 0;
            if (verifica == tv.SLU) {
                double cotg_teta, cotg_teta_min, Vrsd_un;
                Vrsd_un = ((sezStructCA)sez).calcTlim(SN * 10, ((sezStructCA)sez).Aft, ((sezStructCA)sez).Afs, out cotg_teta, out cotg_teta_min);
                Vrsd = Vrsd_un / 10;
            }
            if (u == uSdM.tm) {
                Vrsd /= 1000;
            } else if (u == uSdM.kNm) {
                Vrsd /= 100;
            }
            return Vrsd;
        }



        public static verStructCA createVerSLU(sezStructCA sez, uSdM u, double SN, double Mx, double My, double T) {
            verStructCA verifprog;
            verifprog = new verStructCA(sez);
            verifprog.setSLU(u,SN, Mx, My, T);
            return verifprog;
        }

        /// <summary>
        /// A zero My becomes 1 (in user units) before setSLU. In the shown sezTCA.SLU, Mx=My=0
        /// takes the pure axial branch, which divides by |N| = 0.
        /// </summary>
        public static verStructCA createVerSLU(sezStructCA sez, uSdM u, double My, double T) {
            verStructCA verifprog;
            verifprog = new verStructCA(sez);
            if (My == 0) My = 1;
            verifprog.setSLU(u, 0, 0, My, T);
            return verifprog;
        }

        /// <summary>
        /// Builds an SLE check; no section calculation is run at creation.
        /// </summary>
        public static verStructCA createVerSLE(sezStructCA sez, uSdM u, double My, double T) {
            verStructCA verifprog;
            verifprog = new verStructCA(sez);
            verifprog.setSLE(u, 0, 0, My, T);
            return verifprog;
        }
    }
}
