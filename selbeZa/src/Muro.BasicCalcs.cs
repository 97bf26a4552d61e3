/*
 * Computes a retaining wall's earth thrusts, pressures and reinforced-concrete checks at a given
 * depth z, passing every result through fields of the partial class Muro rather than return
 * values. CalcolaMuro resets state through InitCalcolaMuro and temporarily sets FH and hw for
 * depth z. It then runs the coefficient, thrust, load, water, cohesion, seismic and passive steps,
 * then CalcolaSpinteTotali and CalcolaPressioni, and for structural combinations the section
 * checks; afterwards it restores FH and hw. CalcolaAltezzaC bisects on depth, calling CalcolaMuro
 * repeatedly to find where FPress changes sign, and CalcolaDiagrammaNeg stores the thrust found
 * there in SpintaN. CalcolaSpinteTotali subtracts that thrust when cohesion is on, so
 * CalcolaDiagrammaNeg must run first for that subtraction to use it.
 */
using System;
using System.Drawing.Drawing2D;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using static selbeZa.Muro;


/* [INDICE ARGOMENTI]
 * 1.	CalcolaVerificheCA 
 * 2.	CalcolaSpinteTotali
 * 3.	CalcolaPressioni 
 * 4.	CalcolaBetaMuro 
 * 5.	CalcolaMuro
 * 6.	CalcolaAltezzaC 
 * 7.	CalcolaDiagrammaNeg  
 * 8.	calcQlimMeyerhof 
 * 9.   CalcolaRisultantiInFondazione
 */

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// Builds a horizontal segment at height y starting at the midpoint between the x of
        /// Vertici[3] and Vertici[4] and running 2 units toward increasing x. It adds the area of
        /// every paramentoMonte bar segment that crosses it. Each crossing segment adds
        /// num·π·(d/10)²/4, e.g. 5 bars with d=16 give 5·π·1.6²/4 ≈ 10.05.
        /// </summary>
        double GetAfParMonte(double y)
        {
            // ricava l'area dell'armatura presente nel paramento di monte
            // all'altezza Y
            double ret = 0;

            double comodo = (Vertici[3, 0] + Vertici[4, 0]) / 2;

            retta r0 = new retta(comodo, y, comodo + 2, y, true);
            retta r;

            // A bar whose polyline crosses the test segment more than once contributes once per
            // crossing segment, because there is no break after a hit.
            for (int j = 1; j <= Ferri.Count; j++)
            {
                Ferro ferro = Ferri[j - 1];
                if (ferro.pos != PosFerro.paramentoMonte) continue;

                // Segment i joins vertex i-1 to vertex i, so vertices nv1-1 through nv2-1 are
                // walked.
                for (int i = ferro.nv1; i < ferro.nv2; i++)
                {
                    r = new retta(ferro.x[i - 1], ferro.y[i - 1], ferro.x[i], ferro.y[i], true);

                    // interseca2 returns null when the two segments do not meet; only a non-null
                    // result counts the bar.
                    if (!object.Equals(r0.interseca2(r), null)) ret += ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same scan as GetAfParMonte, but the test segment runs 2 units from the wall midpoint
        /// toward decreasing x and only paramentoValle bars are summed.
        /// </summary>
        double GetAfParValle(double y)
        {
            // ricava l'area dell'armatura presente nel paramento di Valle
            // all'altezza y
            double ret = 0;
            double comodo = (Vertici[3, 0] + Vertici[4, 0]) / 2;
            retta r0 = new retta(comodo - 2, y, comodo, y, true);
            retta r;

            for (int j = 1; j <= Ferri.Count; j++)
            {
                Ferro ferro = Ferri[j - 1];
                if (ferro.pos != PosFerro.paramentoValle) continue;

                for (int i = ferro.nv1; i < ferro.nv2; i++)
                {
                    r = new retta(ferro.x[i - 1], ferro.y[i - 1], ferro.x[i], ferro.y[i], true);

                    if (!object.Equals(r0.interseca2(r), null)) ret += ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                }
            }
            return ret;
        }

        /// <summary>
        /// Sums FondazioneInf bars that run along the footing underside, offset upward by the
        /// cover, at abscissa x. Only segments whose first vertex is left of or at x and second
        /// vertex right of or at x qualify, so segments drawn right to left are not found.
        /// </summary>
        double GetAfInfFondMonte(double x)
        {
            // ricava l'area dell'armatura presente nella fondaz. inferiore  di monte all'ascissa  x

            double ret = 0;
            // Cover is divided by 100 to match the vertex coordinates, e.g. 4 becomes 0.04.
            double co = sezStructCA.copriferro / 100;
            double y, y1;
            double verifica = Vertici[7, 1] + co; // ordinata base fondazione lato monte

            for (int j = 1; j <= Ferri.Count; j++)
            {
                Ferro ferro = Ferri[j - 1];
                if (ferro.pos != PosFerro.FondazioneInf) continue;

                for (int i = ferro.nv1; i < ferro.nv2; i++)
                {
                    if (ferro.x[i - 1] <= x && ferro.x[i] >= x)
                    {
                        // With a flat base the segment must be horizontal and lie at Vertici[0,1]
                        // plus cover, within 0.00001.
                        if (FAlfa == 0)
                        {
                            y = Vertici[0, 1] + co;

                            if (Math.Abs(ferro.y[i - 1] - y) < 0.00001 && Math.Abs(ferro.y[i - 1] - ferro.y[i]) < 0.00001)
                                ret = ret + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                        }
                        else
                        {
                            // With an inclined base the reference line drops by tan(FAlfa) per
                            // unit of x from Vertici[0]. For example, FAlfa=5°, Vertici[0]=(0,0),
                            // cover 0.04 and x=1 give y = 0.04 − 0.0875 = −0.0475, and both
                            // segment ends must sit on this line.
                            y = Vertici[0, 1] + co - (ferro.x[i - 1] - Vertici[0, 0]) * Math.Tan(FAlfa * Math.PI / 180);
                            y1 = Vertici[0, 1] + co - (ferro.x[i] - Vertici[0, 0]) * Math.Tan(FAlfa * Math.PI / 180);
                            if (Math.Abs(ferro.y[i - 1] - y) < 0.00001 && Math.Abs(ferro.y[i] - y1) < 0.00001)
                                ret = ret + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Sums FondazioneSup bars near the footing top at abscissa x. The top line starts at
        /// Vertici[5] minus cover and rises with slope d. With Hestm=0.6, Hintm=0.4 and Lm=2,
        /// d=0.1, so one unit right of Vertici[5] the target y is 0.1 higher.
        /// </summary>
        double GetAfSupFondMonte(double x)
        {
            // ricava l'area dell'armatura presente nella fondaz. superiore  di monte all'ascissa  x

            double ret = 0;
            double co = sezStructCA.copriferro / 100;
            double y, x1, x2, ys1, ys2;
            double d = (Hestm - Hintm) / Lm;

            y = Vertici[5, 1] - co + (x - Vertici[5, 0]) * d;

            for (int j = 1; j <= Ferri.Count; j++)
            {
                Ferro ferro = Ferri[j - 1];
                if (ferro.pos != PosFerro.FondazioneSup) continue;
                for (int i = ferro.nv1; i < ferro.nv2; i++)
                {
                    // Segments whose GetDirectionI magnitude exceeds 60 are ignored, leaving only
                    // the flatter runs of the bar.
                    if (Math.Abs(ferro.GetDirectionI(i)) > 60) continue;
                    x1 = Math.Min(ferro.x[i - 1], ferro.x[i]);
                    x2 = Math.Max(ferro.x[i - 1], ferro.x[i]);
                    ys1 = Math.Min(ferro.y[i - 1], ferro.y[i]);
                    ys2 = Math.Max(ferro.y[i - 1], ferro.y[i]);
                    // A segment matches when x lies in its x range and the target y lies within
                    // its y range widened by the cover on both sides.
                    if (x >= x1 && x <= x2 && y >= ys1 - co && y <= ys2 + co)
                    {
                        ret += ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                        // The break stops after the first matching segment, so each bar is counted
                        // at most once.
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Applies the same underside test as GetAfInfFondMonte: a FondazioneInf segment spanning x
        /// must lie on the base line through Vertici[0] offset by the cover.
        /// </summary>
        double GetAfInfFondValle(double x)
        {
            // ricava l'area dell'armatura presente nella fondaz. inferiore  di valle all'ascissa  x

            double ret = 0;
            double co = sezStructCA.copriferro / 100;
            double y, y1;
            for (int j = 1; j <= Ferri.Count; j++)
            {
                Ferro ferro = Ferri[j - 1];
                if (ferro.pos != PosFerro.FondazioneInf) continue;

                for (int i = ferro.nv1; i < ferro.nv2; i++)
                {
                    if (ferro.x[i - 1] <= x && ferro.x[i] >= x)
                    {
                        if (FAlfa == 0)
                        {
                            y = Vertici[0, 1] + co;

                            if (Math.Abs(ferro.y[i - 1] - y) < 0.00001 && Math.Abs(ferro.y[i - 1] - ferro.y[i]) < 0.00001)
                                ret = ret + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                        }
                        else
                        {
                            y = Vertici[0, 1] + co - (ferro.x[i - 1] - Vertici[0, 0]) * Math.Tan(FAlfa * Math.PI / 180);
                            y1 = Vertici[0, 1] + co - (ferro.x[i] - Vertici[0, 0]) * Math.Tan(FAlfa * Math.PI / 180);
                            if (Math.Abs(ferro.y[i - 1] - y) < 0.00001 && Math.Abs(ferro.y[i] - y1) < 0.00001)
                                ret = ret + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Mirrors GetAfSupFondValle's monte counterpart, but the top line starts at Vertici[2] and
        /// its height falls as x grows, with slope (Hestv − Hintv)/Lv.
        /// </summary>
        double GetAfSupFondValle(double x)
        {
            // ricava l'area dell'armatura presente nella fondaz. superiore  di valle all'ascissa  x

            double ret = 0;
            double co = sezStructCA.copriferro / 100;
            double y, x1, x2, ys1, ys2;
            double d = (Hestv - Hintv) / Lv;
            y = Vertici[2, 1] - co - (x - Vertici[2, 0]) * d;

            for (int j = 1; j <= Ferri.Count; j++)
            {
                Ferro ferro = Ferri[j - 1];
                if (ferro.pos != PosFerro.FondazioneSup) continue;

                for (int i = ferro.nv1; i < ferro.nv2; i++)
                {
                    if (Math.Abs(ferro.GetDirectionI(i)) > 60) continue;
                    x1 = Math.Min(ferro.x[i - 1], ferro.x[i]);
                    x2 = Math.Max(ferro.x[i - 1], ferro.x[i]);
                    ys1 = Math.Min(ferro.y[i - 1], ferro.y[i]);
                    ys2 = Math.Max(ferro.y[i - 1], ferro.y[i]);
                    if (x >= x1 && x <= x2 && y >= ys1 - co && y <= ys2 + co)
                    {
                        ret += ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Checks the stem section at depth z below the top. It resets all results, reads the steel
        /// on both faces at that height, builds a 100-wide section and runs the check that matches
        /// combMuro.verifica.
        /// </summary>
        void CalcolaVerificheCA(double z)
        {
            double co = sezStructCA.copriferro;
            Ftau = SigmaStPar = Fsigmaf = Fsigmaf = Fsigmac = AfStPar = 0;
            // Safety factors start at 1000, so any check that does not run leaves a large factor
            // rather than a stale one.
            FKpf = 1000;
            FKt = 1000;
            FKtens = 1000;
            FKfess = 1000;

            double AfsupM, AfsupV;

            Verifica = VerificaTaglio = 1;
            double fv = Inclv * Math.PI / 180;
            double fm = Inclm * Math.PI / 180;

            // Stem thickness grows with depth on both faces. For example, Lsommita=0.3, z=3,
            // Inclv=5° and Inclm=0 give 0.3 + 3·0.0875 = 0.5625.
            FHsez = Lsommita + z * Math.Tan(fv) + z * Math.Tan(fm);

            // calcolo distanza dal diametro più esterno
            double ym;
            // Near the crest (z smaller than the cover) steel is sampled at cover depth, so bars
            // that start at the cover are still found.
            if (z < co / 100)
                ym = HParamInt + Hintm - co / 100;
            else
                ym = HParamInt + Hintm - z;
            AfsupM = GetAfParMonte(ym);

            if (z < co / 100)
                ym = Hpar + Hintv - co / 100;
            else
                ym = Hpar + Hintv - z;
            AfsupV = GetAfParValle(ym);  // lato valle
            double Hs = Lsommita + z * Math.Tan(fv) + z * Math.Tan(fm);


            // The section is 100 wide and Hs scaled by 100 deep.
            sezRettCA sez = new sezRettCA("?", 100, Hs * 100);

            // The monte-face steel is taken as the tension steel and the valle-face steel as the
            // compression steel. FAfinf and FAfsup keep the same pairing for the SLU test below.
            sez.setAfTesa(AfsupM);
            sez.setAfCompressa(AfsupV);

            FAfinf = AfsupM;
            FAfsup = AfsupV;
            // The chosen check receives FM, FN and FT scaled by 1E+5, 1E+3 and 1E+3, the units the
            // section methods expect (daNcm and daN, per the comments in the SLU routine).
            FHsez = Hs;

            // scelta della verifica da effettuare
            if (combMuro.verifica == TipoVerifica.SLU_str)
                CalcolaVerificheCA_SLU(sez, FM * 1E+5, FN * 1E+3, FT * 1E+3, passoStaffePar, StaffePar);
            else if (combMuro.verifica == TipoVerifica.tens_QPERM || combMuro.verifica == TipoVerifica.tens_RARA)
                CalcolaVerificheCA_Tensioni(sez, FM * 1E+5, FN * 1E+3, FT * 1E+3);
            else if (combMuro.IsVerificaFessurazione())
                CalcolaVerificheCA_Fessurazione(sez, FM * 1E+5, FN * 1E+3, FT * 1E+3);
        }



        /// <summary>
        /// Ultimate-limit-state check. It splits on whether only N, only M or both exceed 0.0001.
        /// Without tension steel (FAfinf not positive) FMu and FNu are zeroed and FKpf keeps its
        /// reset value.
        /// </summary>
        void CalcolaVerificheCA_SLU(sezRettCA sez, double MSez, double NSez, double TSez, double passoStaffe, double diamStaffe)
        {
            // verifica slu =====================================
            if (Math.Abs(MSez) >= 0.0001 || Math.Abs(NSez) >= 0.0001)
            {
                if (Math.Abs(MSez) < 0.0001 && Math.Abs(NSez) > 0.0001)
                {
                    // sl-normale
                    if (FAfinf > 0)
                    {
                        sez.SLU(NSez, 0, 0);
                        // 10000 stands in for the neutral-axis depth when the section carries
                        // axial force only.
                        Fxc = 10000;
                        FNu = sez.Nu[0];
                        FMu = 0;
                        FKpf = Math.Abs(sez.Ks[0]);
                    }
                    else
                    {
                        FMu = 0;
                        FNu = 0;
                    }
                }
                else if (Math.Abs(MSez) > 0.0001 && Math.Abs(NSez) < 0.0001)
                {
                    // sl-ticola
                    if (FAfinf > 0)
                    {
                        sez.SLU(0, 0, MSez);
                        Fxc = sez.xcl[0];
                        FMu = sez.Mu[0];
                        FNu = 0;
                        FKpf = Math.Abs(sez.Ks[0]);
                    }
                    else
                    {
                        FMu = 0;
                        FNu = 0;
                    }
                }
                else
                {
                    // sl-deviata
                    if (FAfinf > 0)
                    {
                        sez.SLU(NSez, 0, MSez);
                        // For combined M and N, every result is read at index ver_coeffmin of the
                        // section's arrays.
                        Fxc = sez.xcl[sez.ver_coeffmin];
                        FMu = sez.Mu[sez.ver_coeffmin];	// [daNcm]
                        FNu = sez.Nu[sez.ver_coeffmin]; // [daN]
                        FKpf = Math.Abs(sez.Ks[sez.ver_coeffmin]);
                    }
                    else
                    {
                        FMu = 0;
                        FNu = 0;
                    }
                }
            }

            // verifica slu-taglio ==============================

            if (TSez != 0)
            {
                if (!bArmTaglioPar)
                {
                    // calcolo il taglio senza considerare le staffe
                    double Vcd = 0;
                    // Shear capacity without stirrups. N is scaled by 10 going in and the result
                    // divided by 10; a zero capacity triggers the warning that shear reinforcement
                    // is needed.
                    FTu = sez.calcTlim(NSez * 10, out Vcd) / 10;
                    if (FTu == 0)
                        AddWarning("Taglio fuori limite =>> necessaria armatura a taglio");
                    FKt = Math.Abs(FTu / TSez);
                }
                else
                {
                    // calcolo il taglio limite per lo sperone anteriore
                    double Vwd = 0;
                    double Vcd = 0;

                    // k stirrup sets fit in 100 units of length, each with 3 legs. With
                    // passoStaffe=20 and diamStaffe=8, k=5 and Asw = 3·5·π·0.8²/4 ≈ 7.54.
                    int k = (int)(100 / passoStaffe);
                    double Asw = 3 * k * Math.Pow(diamStaffe / 10, 2) / 4 * Math.PI; // 3 rami per ogni passo specificato
                    FTu = sez.calcTlim(NSez * 10, Asw, passoStaffe, out Vcd, out Vwd) / 10;
                    FKt = Math.Abs(FTu / TSez);
                }
            }
            else FKt = 0;
        }

        /// <summary>
        /// Allowable-stress check. It returns at once when M and N are both negligible, leaving
        /// FKtens at 1000.
        /// </summary>
        void CalcolaVerificheCA_Tensioni(sezRettCA sez, double MSez, double NSez, double TSez)
        {
            if (Math.Abs(MSez) < 0.0001 && Math.Abs(NSez) < 0.0001) return;

            if (Math.Abs(MSez) < 0.0001 && Math.Abs(NSez) > 0.0001)
            {
                // sl-normale
                Fxc = 10000;
                Fsigmac = sez.GetNSigmaC(NSez);
                Fsigmaf = sez.GetNSigmaF(NSez);
            }
            else if (Math.Abs(MSez) > 0.0001 && Math.Abs(NSez) < 0.0001)
            {
                // sl-ticola
                Fxc = sez.GetFlsRXc();
                Fsigmac = sez.GetFlsRSigmaC(Math.Abs(MSez));
                Fsigmaf = sez.GetFlsRSigmaFt(Math.Abs(MSez));
            }
            else
            {
                // sl-deviata
                Fxc = sez.GetPFlsRXc(Math.Abs(MSez), NSez);
                Fsigmac = sez.GetPFlsRSigmaC(Math.Abs(MSez), NSez, Fxc, 0);
                Fsigmaf = sez.GetPFlsRSigmaF(Math.Abs(MSez), NSez, Fxc, sez.Geth());
            }
            // A computed stress of zero keeps its ratio at 1000. Otherwise the ratio is allowable
            // over computed, e.g. |97.5 / −50| = 1.95, and FKtens is the smaller of the concrete
            // and steel ratios.
            double ktc = 1000;
            double ktf = 1000;
            if (Fsigmac != 0)
                ktc = Math.Abs(sigmacamm / Fsigmac);

            if (Fsigmaf != 0)
                ktf = Math.Abs(sigmafamm / Fsigmaf);

            FKtens = Math.Min(ktc, ktf);
        }

        /// <summary>
        /// Cracking check. It computes the cracking moment FM1fess and, when bending is present,
        /// the crack width FWk from the steel stress, using the tensile strength read from Cls
        /// under "fctk".
        /// </summary>
        void CalcolaVerificheCA_Fessurazione(sezRettCA sez, double MSez, double NSez, double TSez)
        {
            double kt = Cls.get("fctk", 1.6);

            if (Math.Abs(MSez) < 0.0001 && Math.Abs(NSez) < 0.0001) return;

            if (Math.Abs(MSez) < 0.0001 && Math.Abs(NSez) > 0.0001)
            {
                // sl-normale
                FM1fess = sez.calcM1f(kt);
                FWk = 0;
            }
            else if (Math.Abs(MSez) > 0.0001 && Math.Abs(NSez) < 0.0001)
            {
                // sl-ticola
                FM1fess = sez.calcM1f(kt);
                Fsigmaf = sez.GetFlsRSigmaFt(MSez);
                double d = 0, e = 0;

                FWk = sez.calcWk(1, Fsigmaf, kt, ref d, ref e);
            }
            else
            {
                // sl-deviata
                FM1fess = sez.calcM1f(kt);
                Fxc = sez.GetPFlsRXc(MSez, NSez);
                Fsigmaf = sez.GetPFlsRSigmaF(MSez, NSez, Fxc, sez.Geth());
                double d = 0, e = 0;

                FWk = sez.calcWk(1, Fsigmaf, kt, ref d, ref e);
            }
            // FKfess is Wlim divided by the crack width and is set only when a moment acts. Under
            // pure axial force FWk is 0 and FKfess keeps its reset value.
            if (MSez != 0)
                FKfess = Math.Abs(Wlim / FWk);
        }

        /// <summary>
        /// Combines the partial thrusts at depth z into the active thrust SpintaA and the total
        /// SpintaG. With cohesion on, it also removes the negative thrust SpintaN below the depth
        /// AltezzaC.
        /// </summary>
        void CalcolaSpinteTotali(double z)
        {
            SpintaA = Spinta.Sum(SpintaT, SpintaQ, SpintaC);
            if (Kh != 0)
            {
                // The seismic increment acts at the active thrust's point, or at mid-height when
                // bPali is set. The seismic thrust's point is then the force-weighted mean of the
                // two.
                if (!bPali)
                    SpintaDelta.y = SpintaA.y;
                else
                    SpintaDelta.y = FH / 2;
                if (SpintaS.R != 0)
                    SpintaS.y = (SpintaA.R * SpintaA.y + SpintaDelta.R * SpintaDelta.y) / SpintaS.R;
                else
                    SpintaS.y = 0;
            }

            if (FlagCoes)
            {
                if (SpintaN.R != 0 && z > AltezzaC)
                {
                    // SpintaN's point is moved by FH − AltezzaC only for the subtraction and then
                    // restored, so later calls still see SpintaN's own arm.
                    double yN = SpintaN.y;
                    SpintaN.y = FH - AltezzaC + yN;
                    SpintaA = Spinta.Sub(SpintaA, SpintaN);
                    SpintaN.y = yN;
                    if (Kh != 0)
                    {
                        // After removing SpintaN, the seismic thrust is rebuilt from the reduced
                        // SpintaA scaled by ksisma/ka and split by the angle beta minus the wall
                        // friction.
                        FSspit = SpintaA.R / ka * ksisma;
                        FSspitOR = FSspit * Math.Sin(beta - strato._deltaR());
                        FSspitVER = FSspit * Math.Cos(beta - strato._deltaR());
                        FDelta = FSspit - SpintaA.R;
                        if (FSspit != 0)
                            FLsism = (Spa * Lstat + FDelta * FLan1) / FSspit;
                        else
                            FLsism = 0;

                        SpintaS.set(FSspit, FSspitOR, FSspitVER, FLsism);
                        FDeltas = FDelta + FSIner + FSInerT + FSFW;
                        double Hacqua = 0.401 * hw;
                        // FLans is the force-weighted arm of the increment, soil inertia, fill
                        // inertia and water seismic force; it is 0 when their sum is 0.
                        if (FDeltas != 0)
                            FLans = (FDelta * FLan1 + FSIner * FLaner + FSInerT * FLanerT + FSFW * Hacqua) / FDeltas;
                        else FLans = 0;
                        SpintaDelta.set(FDelta, FDelta, 0, 0);
                        SpintaDeltas.set(FDeltas, FDeltas, 0, FLans);
                    }
                }
                else if (SpintaN.R != 0 && z <= AltezzaC)
                    SpintaA.set(0, 0, 0, 0);
            }

            // With Kh set, the total is seismic + water + increments; otherwise it is active +
            // water.
            if (Kh != 0)
                SpintaG = Spinta.Sum(SpintaS, SpintaW, SpintaDeltas);
            else
                SpintaG = Spinta.Sum(SpintaA, SpintaW);
        }

        /// <summary>
        /// Computes the horizontal pressure FPress at depth z from the first soil layer's pressure
        /// parts. It scales them by ksisma/ka under seismic action and adds water pressure when hw
        /// is set.
        /// </summary>
        void CalcolaPressioni(double z) // 09/09/12
        {
            strato = Strati[0];
            double pt = strato.pt;
            double pqunif = strato.pqunif;
            double pqlin = strato.pqlin;
            double pqconc = strato.pqconc;
            double pc = strato.pc;
            if (ksisma != 0)
            {
                pt = pt / ka * ksisma;
                pqunif = pqunif / ka * ksisma;
                pc = pc / ka * ksisma;
            }
            double pq = pqunif + pqlin + pqconc;
            if (hw == 0)
            {
                // The pressure is zero where cohesion outweighs soil and load pressure. For
                // example, pt=10, pq=5 and pc=−20 give 20 − 15 = 5 > 0, so FPress=0 when SpNeg is
                // nonzero.
                if (SpNeg != 0 && Math.Abs(pc) - (pt + pq) > 0)
                    // caso a:
                    FPress = 0;
                else
                    FPress = (pt + pq + pc) * Math.Cos(strato._deltaR());  // caso b:
            }
            else
            {
                if (SpNeg != 0 && Math.Abs(pc) - (pt + pq) > 0 && z <= AltezzaC)
                    FPress = 0;
                else if (SpNeg != 0 && z > AltezzaC)
                    FPress = strato.pw + (pt + pq) * Math.Cos(strato._deltaR());
                else
                    FPress = strato.pw + (pt + pq + pc) * Math.Cos(strato._deltaR());
            }
            // Inertia pressure is added in every branch.
            FPress += PressInerzia;
        }

        /// <summary>
        /// Sets beta, the angle in radians of the back face used by the thrust coefficients; π/2
        /// means vertical.
        /// </summary>
        void CalcolaBetaMuro()
        {
            // caso mensola semplice senza inclinazione
            if (Tipo == 1 && Hestm < 0.005 && Hintm < 0.005)
            {
                // This gives atan(cot Inclm), i.e. 90° − Inclm; Inclm=10° gives 80° ≈ 1.396 rad.
                if (Inclm == 0)
                    beta = Math.PI / 2;
                else
                    beta = Math.Atan(HParamInt / (HParamInt * Math.Tan(Inclm * Math.PI / 180)));
            }
            else if (Tipo == 1 && Hestm < 0.005 && Hintm >= 0.005)
            {
                // mensola con mezzasoletta e pend<inclinazione de paramento
                if (Inclm == 0 || FH == 0)
                    beta = Math.PI / 2;
                else
                {
                    // Hmax is raised to FH when smaller, and the change stays in the field. beta
                    // is 90° minus the angle whose tangent is the stem's horizontal offset over
                    // Hmax.
                    if (FH > Hmax) Hmax = FH;
                    double comodo = Math.Atan(HParamInt * Math.Tan(Inclm * Math.PI / 180) / Hmax) * 180 / Math.PI;
                    beta = Math.PI / 2 - comodo * Math.PI / 180;
                }
            }
            else // in tutti gli altri casi
                beta = Math.PI / 2;
        }

        /// <summary>
        /// Zeroes all thrust accumulators and each layer's per-layer thrusts. It then sets each
        /// layer's top height and marks the layer that contains depth z.
        /// </summary>
        void InitCalcolaMuro(double z)
        {
            StratoTerreno strato = Strati[0];
            double eps = eps_terreno * Math.PI / 180;
            SpintaA.set(0, 0, 0, 0);
            SpintaW.set(0, 0, 0, 0);
            SpintaT.set(0, 0, 0, 0);
            SpintaQ.set(0, 0, 0, 0);
            SpintaC.set(0, 0, 0, 0);

            SpintaS.set(0, 0, 0, 0);
            SpintaG.set(0, 0, 0, 0);

            Spiq = Spit = Spiw = Spip = Swc = SpiqUnif = SpiqLin = SpiqConc = OrqUnif = OrqLin = OrqConc = VeqUnif = VeqLin = VeqConc = SIner = SInerT = 0;
            VeqUnif = VeqLin = VeqConc = LaqqUnif = LaqqLin = LaqqConc = InerVPm = InerVPt = OrqUnif = OrqLin = OrqConc = FSIner = FSInerT = Deltas = Delta = 0;

            FSpavert = FVet = FVeq = FVec = FLant = FLanq = FLanc = FLant = FLanq = FLanc = FLwc = FLans = FLan1 = FOrt = FOrq = FOrc = OrqUnif = OrqLin = OrqConc = VeqUnif = VeqLin = VeqConc = LaqqUnif = LaqqLin = LaqqConc = FOrw = FLanw = Spaoriz = OrqUnif = OrqLin = OrqConc = FSpor = 0;

            Spic = 0;
            FLaner = FLanerT = FLap = FPiph = FPipv = FVec = FLanc = FOrc = FSpve = 0;
            FSspitOR = FLsism = FSspit = 0;
            SFW = 0;

            SpiqUnif = SpiqLin = SpiqConc = 0;
            OrqUnif = OrqLin = OrqConc = 0;
            VeqUnif = VeqLin = VeqConc = 0;
            LaqqUnif = LaqqLin = LaqqConc = 0;

            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                strato.Spit = 0;
                strato.Spic = 0;
                strato.Spiq = 0;
                strato.SpiqUnif = 0;
                strato.SpiqLin = 0;
                strato.SpiqConc = 0;
                strato.pq = strato.pqunif = strato.pqlin = strato.pqconc = 0;
                strato.SpitSisma = strato.SpiqUnifSisma = strato.SpicSisma = 0;
                strato.z = 0;
            }

            // The first layer's top is FH, raised by Lm·tan(eps_terreno) when the fill slopes and
            // FlagFeps is set. Each later top is the previous top minus the previous layer's _s().
            for (int i = 0; i < Strati.Count; i++)
            {
                strato = Strati[i];
                if (!((i == 0 && eps_terreno == 0) || (i == 0 && eps_terreno != 0 && !FlagFeps)))
                {
                    if (i == 0 && eps_terreno != 0 && FlagFeps == true)
                        strato.y = FH + Lm * Math.Tan(eps_terreno * Math.PI / 180);
                    else
                        strato.y = Strati[i - 1].y - Strati[i - 1]._s();
                }
                else
                    strato.y = FH;
            }
            // Walks the cumulative thickness s. For layers 2 and 3 thick and z=3.5, the second
            // layer gets z=3.5. If z exceeds the total thickness, no layer is marked.
            double d = 0;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                if (d + strato.s >= z)
                {
                    strato.z = z;
                    return;
                }
                else
                    d = d + strato.s;
            }
        }

        void AzzeraSpinte()
        {
        }

        

        /// <summary>
        /// Runs the full wall analysis with height z.
        /// </summary>
        void CalcolaMuro(double z)
        {
            AddLog("CalcolaMuro(H=" + z.ToString() + ")");
            InitCalcolaMuro(z);

            // FH holds z only for this run and is reset to Hmuro at the end. hw is raised here for
            // a front key and for a sloped base, and lowered again afterwards.
            FH = z;
            // considera sperone davanti
            if (PosSper == 1 && hw != 0) hw += Hsper;

            // inclinazione dell'acqua
            if (Alfa != 0 && hw != 0) hw += Lfond * Math.Tan(Alfa * Math.PI / 180);


            CalcolaBetaMuro();

            // calcola Ka per sisma
            if (La != 0)
                CalcolaCoeffTerrenoSpezzato();
            else
                CalcolaCoeffCoulomb();

            CalcolaSpintaTerreno();

            if (Carichi.Count > 0) CalcolaCarichi();

            if (hw != 0) CalcolaSpintaIdrostatica(z);

            if (FlagCoes) CalcolaCoesione(0);

            CalcolaPrismaTerra();

            if (Kh != 0)
                CalcolaSpintaSismaNTC08();

            //calcolo FPpt FPpq FLap
            if (PercSpip > 0) CalcolaSpintaPassiva();

            CalcolaSpinteTotali(z); // questa funzione viene chiamata sempre per ripristinare i valori
            CalcolaPressioni(z);

            // Internal forces and section checks run only for structural combinations.
            if (combMuro.IsVerificaStrutturale())
            {
                CalcolaSollecitazioni(z);
                CalcolaVerificheCA(z);
            }

            // ripristina valori iniziali
            FH = Hmuro;
            // The restore subtracts amounts built from FPosSper, FHsper and FAlfa, and only when
            // hw is nonzero.
            if (FPosSper == 1 && hw != 0) hw -= FHsper;

            if (FAlfa != 0 && hw != 0) hw -= Lfond * Math.Tan(FAlfa * Math.PI / 180);

            IsCalc = true;
        }

        /// <summary>
        /// Calcola altezza della zona eventualmente negativa
        /// </summary>
        /// <returns></returns>
        int CalcolaAltezzaC()
        {
            // Because CalcolaMuro resets FH to Hmuro, this second call and the bisection's upper
            // bound both use the full wall height.
            CalcolaMuro(0); // calcola spinta senza terreno e con sola parte superiorie di acqua
            double f1 = FPress;
            CalcolaMuro(FH); // calcola spinta con sola parte inferiore di acqua
            double f2 = FPress;

            // A sign change between top and bottom means a zero exists. Bisection evaluates the
            // pressure at a and at the midpoint x0 and keeps the half where the sign changes.
            if (f1 * f2 < 0)
            {
                // prosegue il calcolo con Bisezione
                double a = 0;
                double b = FH;
                double x0 = (a + b) / 2, b1;
                double x1;
                int i;
                // Runs at most 101 rounds. It stops on an exact zero product, on a zero midpoint,
                // or when the midpoint moves by less than 0.001 percent.
                for (i = 0; i <= 100; i++)
                {
                    CalcolaMuro(a);
                    f1 = FPress;
                    CalcolaMuro(x0);
                    f2 = FPress;
                    x1 = f1 * f2;
                    if (x1 == 0)
                    {
                        // a e/o b sono soluzioni dell'equazione: calcolo concluso
                        break;
                    }
                    if (x1 < 0)
                        b = x0; // la soluzione viene cercata tra i valori di a e x0
                    else if (x1 > 0)
                        a = x0; // la soluzione viene cercata tra x0 e b

                    x1 = (a + b) / 2; // x1 è il nuovo punto fisso
                    if (x1 == 0)
                    {
                        // x1 è soluzione dell'equazione - calcolo concluso
                        break;
                    }
                    b1 = Math.Abs((x1 - x0) / x1) * 100;
                    if (b1 < 0.001)
                    {
                        // la relazione a<=x0<=b è verificata con buona approssimazione
                        break;
                    }
                    x0 = x1;
                }
                // Returns 0 with AltezzaC at the final midpoint, −1 when the pressure is negative
                // over the whole height, and 1 when it never turns negative (AltezzaC is then left
                // unchanged).
                AltezzaC = (a + b) / 2;
                return 0;
            }
            else if (f1 < 0)
            {
                // non clacola collasso non accettabile
                return -1;
            }
            return 1;
        }





        void CalcolaDiagrammaNeg()
        {
            // Fills SpNeg, SpNegOr, SpNegV and LNeg from the active thrust at the end of the
            // zero-pressure search and copies them into SpintaN.
            int risult = CalcolaAltezzaC();

            if (risult == 0)
            {
                // SpintaA still holds the values from the last CalcolaMuro call inside the
                // bisection.
                SpNeg = SpintaA.R;
                SpNegOr = SpintaA._H();
                SpNegV = SpintaA._V();
                LNeg = SpintaA.y;

                if (hw != 0)
                {
                    // When AltezzaC falls below the water surface (FH − hw), it is clamped to that
                    // level and the thrust is recomputed there.
                    if (AltezzaC > FH - hw)
                    {
                        SpNeg = SpNegOr = SpNegV = LNeg = 0;
                        AltezzaC = FH - hw;
                        CalcolaMuro(AltezzaC);
                        SpNeg = SpintaA.R;
                        SpNegOr = SpintaA._H();
                        SpNegV = SpintaA._V();
                        LNeg = SpintaA.y;
                    }
                }

            }
            else if (risult < 0)
            {
                // With negative pressure over the whole height, the thrust over the full wall is
                // taken as the negative thrust. When the result is 1, the SpNeg fields keep their
                // previous values.
                AltezzaC = FH;
                CalcolaMuro(AltezzaC);
                SpNeg = SpintaA.R;
                SpNegOr = SpintaA._H();
                SpNegV = SpintaA._V();
                LNeg = SpintaA.y;
            }

            SpintaN.set(SpNeg, SpNegOr, SpNegV, LNeg);

        }

        /// <summary>
        /// Meyerhof-style bearing capacity. Kp uses StratoFond's friction angle while Nq, Nc and Ng
        /// use fiRAD. When the two match at 30°: Kp=3, Nq≈18.40, Nc≈30.14 and Ng≈15.67.
        /// </summary>
        double calcQlimMeyerhof(double fiRAD, double tetaRAD)
        {
            double Kp = Math.Pow(Math.Tan((45 + StratoFond._fiR() * 180 / Math.PI / 2) * Math.PI / 180), 2);
            double Nq = Math.Exp(Math.PI * Math.Tan(fiRAD)) * Kp;
            double Nc = (Nq - 1) * Math.Cos(fiRAD) / Math.Sin(fiRAD);
            double Ng = (Nq - 1) * Math.Tan(1.4 * fiRAD);
            // Shape factors grow with FLar2/FLun and depth factors with FHpc/FLar2. With fiRAD
            // equal to 0, the q and c factors are 1.
            double fKp = 1 + 0.2 * Kp * FLar2 / FLun;
            double fKpq=0;
            double fKpc=0;
            if (fiRAD == 0) fKpq = fKpc = 1;
            else if (fiRAD > 0)
                fKpq = fKpc = 1 + 0.1 * Kp * FLar2 / FLun;
            double fKpica = 1 + 0.2 * Math.Sqrt(Kp) * FHpc / FLar2;
            double fKpicq=0;
            double fKpicc=0;
            if (fiRAD == 0) fKpicq=fKpicc=1;
            else if (fiRAD > 0)
                fKpicq = fKpicc = 1 + 0.1 * Math.Sqrt(Kp) * FHpc / FLar2;

            // Load-inclination factors come from theta over 90° and over the friction angle in
            // degrees. With fiRAD equal to 0, fTetq is 0.
            double fTeta = 1 - Math.Abs(tetaRAD) * 180 / Math.PI / 90;
            double fTetFi = 1 - Math.Abs(tetaRAD) * 180 / Math.PI / (StratoFond._fiR() * 180 / Math.PI);
            double fTetg=0;
            double fTetc=0;
            double fTetq=0;
            fTetg = fTetc = Math.Pow(fTeta, 2);

            if (fiRAD == 0) fTetq = 0;
            else if (fiRAD > 0)
                fTetq = Math.Pow(fTetFi, 2);
            double NqSGG=0;
            double NcSGG=0;
            double NgSGG=0;
            // For a practically vertical load (under 0.001 rad) the shape factors are applied;
            // otherwise the inclination factors replace them.
            if (Math.Abs(tetaRAD) < 0.001)
            {
                NqSGG = Ng * fKpq * fKpicq;
                NcSGG = Nc * fKp * fKpica;
                NgSGG = Nq * fKpq * fKpicc;
            }
            else
            {
                NqSGG = Ng * fTetq * fKpicq;
                NcSGG = Nc * fTetc * fKpica;
                NgSGG = Nq * fTetg * fKpicc;
            }

            // The width term uses NqSGG (built on Ng), cohesion uses NcSGG, and the surcharge
            // FSovr plus soil over depth FHpc uses NgSGG (built on Nq).
            return 0.5 * FLar2 * StratoFond._gammaR() * NqSGG + StratoFond._cR() * NcSGG + (FSovr + FHpc * StratoFond._gammaR()) * NgSGG;
        }
        
        /// <summary>
        /// Collects the vertical and horizontal forces on the footing and projects them onto a base
        /// inclined at FAlfa.
        /// </summary>
        void CalcolaRisultantiInFondazione(double VSGm)
        {
            // riporta i risultati all'asse verticale passante per il punto D-OR
            // diretta normale a E 
            double alfa = FAlfa * Math.PI / 180;

            // The vertical sum includes the factored VSGm, the soil prisms, the vertical parts of
            // the total and passive thrusts, and the vertical inertia.
            double Vver = Fvert + VSGm*gammaA_Gm + (FPpt * gammaA_Ppt + FPpq*gammaA_Ppq) + SpintaG._V() - SpintaP._V() + InerVPm*gammaA_Gm + InerVPt*gammaA_Ppt;
            double OrEG = SpintaG._H()-SpintaP._H();
            // dirette normale a E
            FSnv = Vver * Math.Cos(alfa) + OrEG * Math.Sin(alfa) - hw * Base / Math.Cos(alfa);
            //dirette parallela a E
            FTaglio = OrEG * Math.Cos(alfa) - Vver * Math.Sin(alfa)+Fo;
        }

         
    }
}
