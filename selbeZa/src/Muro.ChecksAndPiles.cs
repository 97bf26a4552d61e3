/*
 * Computes the wall's sliding, overturning and bearing checks and the forces in its pile
 * foundation. ImpostaDatiCombinazione sets partial factors, soil coefficients, Kh and Kv for the
 * current combination. The checks read them through the shared resultant fields (FSnv, FTaglio,
 * FMstab, FMrib) and store ratios in Fktt, Fkrr and Fkqq. The bearing check also leaves the base
 * pressure diagram in FQQ1, FQQ2 and FAsseN for the foundation load routines. CreaListaPali lays
 * the piles out, CalcolaSforziNPali loads them and AssegnaForzeConcentrate groups their forces by
 * row, while the geometry helpers measure section depths on the Vertici polygon.
 */
using System;


using selbeZa;
using System.Xml.Serialization;


using DocumentFormat.OpenXml.Wordprocessing;

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// Builds FMrib and FMstab as sums of tCol terms, each a force times a lever arm. The signs
        /// of Fo, Fvert and Mo decide which sum their terms join.
        /// </summary>
        private void CalcolaMomentiRS(double VSGm)
        {
            double a = FAlfa * System.Math.PI / 180d;
            double tCol3r = 0d;
            double tCol4r = 0d;
            double tCol8r = 0d;
            double tCol9r = 0d;
            double tCol10r = 0d;
            double tCol13r = 0d;
            double tCol14r = 0d;
            double tCol15r = 0d;
            double tCol16r = 0d;
            double tCol18r = 0d;
            double tCol19r = 0d;
            double tCol20r = 0d;

            //Mstab
            //Mrib
            FMrib = 0d;
            FMstab = 0d;
            // The thrust arm is reduced by Base · tan(a) for the base inclination.
            if (FPosSper == 0d) tCol3r = SpintaG.H * (SpintaG.y - Base * System.Math.Tan(a));
            else if (FPosSper == 1d)
            {
                // With the spur the wall is recomputed at Hparz and then at FH. The thrust added
                // between the two, r4 − r1, acts at r6, the arm that balances the two moments, and
                // its lever r7 gives tCol8r. The second call leaves SpintaG in the full-height
                // state that tCol16r reads later, so the call order matters.
                CalcolaMuro(Hparz);
                double r1 = SpintaG.H;
                double r2 = SpintaG.y;
                double r3 = r2 + FHsper;
                tCol3r = SpintaG.H * (SpintaG.y - Base * System.Math.Tan(a));
                CalcolaMuro(FH);
                double r4 = SpintaG.H;
                double r5 = SpintaG.y;
                double r6 = (r4 * r5 - r1 * r3) / (r4 - r1);
                double r7 = r6 - FHsper;
                tCol8r = (r4 - r1) * r7;
                tCol13r = -tCol8r;
            }
            if (hw <= 0.0001) tCol4r = 0d;
            else if (hw > 0.0001)
            {
                // Above hw 0.0001 a trapezoid of end heights r8 and r9 spans the inclined base;
                // r10 is its centroid distance and r11 its resultant. On a level base with hw 1
                // and Base 3, r10 = 1.5 and r11 = 3, so tCol4r = 4.5.
                double r8 = hw - Base * System.Math.Tan(a) / 2d;
                double r9 = hw + Base * System.Math.Tan(a) / 2d;
                double r10 = Base * (2d * r8 + r9) / (3d * (r8 + r9));
                double r11 = hw * Base / System.Math.Cos(a);
                tCol4r = r11 * r10;
            }
            // Non-negative Fo joins the overturning sum (tCol9r) and negative Fo the stabilising
            // one (tCol19r), both with arm FH.
            if (Fo >= 0d)
            {
                tCol9r = System.Math.Abs(Fo) * FH;
                tCol19r = 0d;
            }
            else
            {
                tCol9r = 0d;
                tCol19r = System.Math.Abs(Fo) * FH;
            }
            // FPpq and FPpt loads act at FTxb, and the VSGm term at Xb, each with its factor from
            // ImpostaDatiCombinazione.
            tCol14r = (FPpq * gammaA_Ppq + (FPpt + InerVPt) * gammaA_Ppt) * FTxb;
            tCol15r = (VSGm + InerVPm) * gammaA_Gm * Xb;
            // tCol16r uses SpintaG as the last CalcolaMuro call left it. The passive term exists
            // only when FSpip is nonzero and acts at HPiede / 3.
            tCol16r = SpintaG.V * (Base - SpintaG.y * System.Math.Cos(beta));
            if (FSpip == 0d) tCol18r = 0d;
            else tCol18r = SpintaP.H * HPiede / 3d;
            // Fvert at arm Lv + Lsommita / 2 stabilises when non-negative and overturns when
            // negative.
            if (Fvert >= 0d)
            {
                tCol20r = System.Math.Abs(Fvert) * (Lv + Lsommita / 2d);
                tCol10r = 0d;
            }
            else
            {
                tCol10r = System.Math.Abs(Fvert) * (Lv + Lsommita / 2d);
                tCol20r = 0d;
            }
            // Non-negative Mo is added to the overturning sum; negative Mo goes by its absolute
            // value to the stabilising sum.
            if (Mo >= 0d)
            {
                FMrib = System.Math.Abs(Mo) + tCol3r + tCol4r + tCol9r + tCol10r + tCol8r;
                FMstab = tCol14r + tCol15r + tCol16r + tCol18r + tCol20r + tCol19r;
            }
            else
            {
                FMrib = tCol3r + tCol4r + tCol9r + tCol10r + tCol8r;
                FMstab = System.Math.Abs(Mo) + tCol14r + tCol15r + tCol16r + tCol18r + tCol20r + tCol19r;
            }
        }

        /// <summary>
        /// Every factor is reset to 1 first, and only the static block changes them, so seismic
        /// analyses leave loads and thrusts unfactored. In static analysis FPpt, FPpq and the VSGm
        /// term take the favourable factors and the thrusts the unfavourable ones. The bearing
        /// check is the exception and uses the unfavourable factors throughout.
        /// </summary>
        private void ImpostaDatiCombinazione()
		{
            gammaA_Gm = 1d;
            gammaA_Ppt = 1d;
            gammaA_Ppq = 1d;
            SpintaW.gammaAH = 1d;
            SpintaQ.gammaAH = 1d;
            SpintaQ.gammaAV = 1d;
            SpintaT.gammaAH = 1d;
            SpintaT.gammaAV = 1d;
            if (combMuro.analisi == TipoAnalisi.statica)
            {
                if (combMuro.verifica == TipoVerifica.scorrimento)
                {
                    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1.0);
                    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1.0);
                    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1.0);
                    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1.0);
                    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1.0);
                    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1.0);
                    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1.0);
                    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1.0);
                }
                else if (combMuro.verifica == TipoVerifica.portanza)
                {
                    gammaA_Gm = combMuro.condizioni.get("G1_sfav", 1.0);
                    gammaA_Ppt = combMuro.condizioni.get("G1_sfav", 1.0);
                    gammaA_Ppq = combMuro.condizioni.get("Q_sfav", 1.0);
                    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1.0);
                    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1.0);
                    SpintaQ.gammaAV = combMuro.condizioni.get("Q_sfav", 1.0);
                    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1.0);
                    SpintaT.gammaAV = combMuro.condizioni.get("G1_sfav", 1.0);
                }
                else if (combMuro.verifica == TipoVerifica.ribaltamento)
                {
                    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1.0);
                    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1.0);
                    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1.0);
                    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1.0);
                    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1.0);
                    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1.0);
                    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1.0);
                    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1.0);
                }
                else if (combMuro.verifica == TipoVerifica.SLU_str)
                {
                    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1.0);
                    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1.0);
                    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1.0);
                    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1.0);
                    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1.0);
                    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1.0);
                    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1.0);
                    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1.0);
                }
                else if (combMuro.verifica == TipoVerifica.stabilità_globale)
                {
                    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1.0);
                    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1.0);
                    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1.0);
                    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1.0);
                    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1.0);
                    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1.0);
                    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1.0);
                    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1.0);
                }
            }
            // The tanPhi and c factors go to both StratoFond and Strati[0]. For a check type not
            // listed here setCoeffParziali is not called, and earlier values remain.
            if (combMuro.verifica == TipoVerifica.scorrimento)
            {
                StratoFond.setCoeffParziali((double)combMuro.condizioni.get("tanPhi", 1.0), (double)combMuro.condizioni.get("c", 1.0), 1d, 1d);
                Strati[0].setCoeffParziali((double)combMuro.condizioni.get("tanPhi", 1.0), (double)combMuro.condizioni.get("c", 1.0), 1d, 1d);
            }
            else if (combMuro.verifica == TipoVerifica.portanza)
            {
                StratoFond.setCoeffParziali((double)combMuro.condizioni.get("tanPhi", 1.0), (double)combMuro.condizioni.get("c", 1.0), 1d, 1d);
                Strati[0].setCoeffParziali((double)combMuro.condizioni.get("tanPhi", 1.0), (double)combMuro.condizioni.get("c", 1.0), 1d, 1d);
            }
            else if (combMuro.verifica == TipoVerifica.ribaltamento)
            {
                StratoFond.setCoeffParziali((double)combMuro.condizioni.get("tanPhi", 1.0), (double)combMuro.condizioni.get("c", 1.0), 1d, 1d);
                Strati[0].setCoeffParziali((double)combMuro.condizioni.get("tanPhi", 1.0), (double)combMuro.condizioni.get("c", 1.0), 1d, 1d);
            }
            else if (combMuro.verifica == TipoVerifica.stabilità_globale)
            {
                StratoFond.setCoeffParziali((double)combMuro.condizioni.get("tanPhi", 1.0), (double)combMuro.condizioni.get("c", 1.0), 1d, 1d);
                Strati[0].setCoeffParziali((double)combMuro.condizioni.get("tanPhi", 1.0), (double)combMuro.condizioni.get("c", 1.0), 1d, 1d);
            }
            else if (combMuro.IsVerificaStrutturale())
            {
                StratoFond.setCoeffParziali((double)combMuro.condizioni.get("tanPhi", 1.0), (double)combMuro.condizioni.get("c", 1.0), 1d, 1d);
                Strati[0].setCoeffParziali((double)combMuro.condizioni.get("tanPhi", 1.0), (double)combMuro.condizioni.get("c", 1.0), 1d, 1d);
            }
            // Kh and Kv are zero in static analysis. Otherwise the SLV, Stab, Rib or SLD pair is
            // chosen by check type, with any other check falling to SLD. The negative case flips
            // only Kv's sign.
            if (combMuro.analisi == TipoAnalisi.statica)
            {
                Kv = Kh = 0.0;
            }
            else if (combMuro.analisi == TipoAnalisi.sismica_positiva)
            {
                if (combMuro.verifica == TipoVerifica.scorrimento || combMuro.verifica == TipoVerifica.portanza || combMuro.verifica == TipoVerifica.SLU_str)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_SLV", 0.0);
                    Kv = combMuro.opzioniSismiche.get("Kv_SLV", 0.0);
                }
                else if (combMuro.verifica == TipoVerifica.stabilità_globale)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_Stab", 0.0);
                    Kv = combMuro.opzioniSismiche.get("Kv_Stab", 0.0);
                }
                else if (combMuro.verifica == TipoVerifica.ribaltamento)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_Rib", 0.0);
                    Kv = combMuro.opzioniSismiche.get("Kv_Rib", 0.0);
                }
                else
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_SLD", 0.0);
                    Kv = combMuro.opzioniSismiche.get("Kv_SLD", 0.0);
                }
            }
            else if (combMuro.analisi == TipoAnalisi.sismica_negativa)
            {
                if (combMuro.verifica == TipoVerifica.scorrimento || combMuro.verifica == TipoVerifica.portanza || combMuro.verifica == TipoVerifica.SLU_str)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_SLV", 0.0);
                    Kv = -(double)combMuro.opzioniSismiche.get("Kv_SLV", 0.0);
                }
                else if (combMuro.verifica == TipoVerifica.stabilità_globale)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_Stab", 0.0);
                    Kv = -(double)combMuro.opzioniSismiche.get("Kv_Stab", 0.0);
                }
                else if (combMuro.verifica == TipoVerifica.ribaltamento)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_Rib", 0.0);
                    Kv = -(double)combMuro.opzioniSismiche.get("Kv_Rib", 0.0);
                }
                else
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_SLD", 0.0);
                    Kv = -(double)combMuro.opzioniSismiche.get("Kv_SLD", 0.0);
                }
            }
        }
        /// <summary>
        /// Fktt = Rd / Ed, where Rd is the normal force times tan(StratoFond._deltaR()) plus the
        /// term d over the inclined base, divided by TauMuro. FSnv 100, tangent 0.5, d 10, TauMuro
        /// 1.1 and FTaglio 40 give Rd 54.5 and Fktt ≈ 1.36.
        /// </summary>
        private void VerificaScorrimento(double VSGm)
        {
            AddLog("Verifica allo scorrimento");
            double TauGeot = (double)combMuro.condizioni.get("TauMuro", 1.0);
            double a = FAlfa * System.Math.PI / 180d;
            CalcolaRisultantiInFondazione(VSGm);
            double d = FFad * Base / System.Math.Cos(a);
            Fcoeff = System.Math.Tan(StratoFond._deltaR());
            // A horizontal force below 1e-4 sets the ratio to 1000 in place of a division by a
            // near-zero value.
            if (FTaglio < 0.0001) Fktt = 1000d;
            else
            {
                if (PosSper == 0)
                {
                    Rd = (FSnv * Fcoeff + d) / TauGeot;
                    Ed = FTaglio;

                    Fktt = Rd / Ed;
                }
                else if (PosSper == 1)
                {
                    // With a spur the plane is tilted by delta, taken from the spur depth and the
                    // vertex coordinates. The wedge term r4 is added to FSnv, and the forces are
                    // resolved into Tn and Tt with _fiR used for friction. If PosSper is neither 0
                    // nor 1, Fktt keeps its earlier value.
                    double R = Vertici[7, 0] - Bsper;
                    double r3 = System.Math.Abs(Vertici[0, 1] - FHsper);
                    double delta = System.Math.Atan2(r3, R);
                    double r4 = StratoFond._gammaR() * FHsper * (Base - Bsper) / 2d;
                    double Tn = (FSnv + r4) * System.Math.Cos(delta) + FTaglio * System.Math.Sin(delta);
                    double Tt = FTaglio * System.Math.Cos(delta) - (FSnv + r4) * System.Math.Sin(delta);
                    if (Tt < 0.0001) Fktt = 1000d;
                    else Fktt = (Tn * System.Math.Tan(StratoFond._fiR()) + d) / (Tt * TauGeot);
                }
            }
            AddLog("N=" + FSnv.ToString() + " F=" + Fcoeff.ToString() +
                            " T=" + FTaglio.ToString() + " k=" + Fktt.ToString());
        }
        /// <summary>
        /// Refreshes resultants and moments, then Fkrr = (FMstab / RibMuro) / FMrib, or 1000 when
        /// FMrib is below 1e-4. FMstab 300, RibMuro 1.15 and FMrib 200 give Fkrr ≈ 1.30.
        /// </summary>
        private void VerificaRibaltamento(double VSGm)
        {
            AddLog("Verifica a ribaltamento");
            CalcolaRisultantiInFondazione(VSGm);
            CalcolaMomentiRS(VSGm);
           
            if (FMrib < 0.0001) Fkrr = 1000d; 
            else
            {
                double GamRib = (double)combMuro.condizioni.get("RibMuro", 1.0);

                Rd = FMstab / GamRib;
                Ed = FMrib;
                Fkrr = Rd/Ed;
            }
            AddLog("Mstab=" + FMstab.ToString() + " MRib=" + FMrib.ToString() + " k=" + Fkrr.ToString());
        }
        /// <summary>
        /// Locates the resultant from the net moment, derives the base pressure diagram, and
        /// compares FSnv with calcQlimMeyerhof's value over the reduced width.
        /// </summary>
        private void VerificaPortanza(double VSGm)
        {
            AddLog("Verifica portanza suolo-fondazione");
            double GQlim = (double)combMuro.condizioni.get("QlimMuro", 1.0);
            double a = FAlfa * System.Math.PI / 180d;
            CalcolaRisultantiInFondazione(VSGm);
            CalcolaMomentiRS(VSGm);
            // FLar2 and FHpc are set here only when FFlagSottofond is 0; otherwise they keep
            // earlier values.
            if (FFlagSottofond == 0)
            {
                FLar2 = Base / System.Math.Cos(a);
                if (FPosSper == 0d)
                {
                    if (FAlfa == 0d) FHpc = HPiede;
                    else FHpc = Hintv - Lv * System.Math.Tan(a);
                }
                else
                {
                    if (FAlfa == 0d) FHpc = HPiede + FHsper;
                    else FHpc = Hintv - Lv * System.Math.Tan(a) + FHsper;
                }
            }
            // FU is the resultant's distance from the edge the moments are taken about, and FEcc
            // is its offset from mid-base. FSnv = 0 makes FU infinite or NaN.
            FU = (FMstab - FMrib) / FSnv;
            FEcc = Base / System.Math.Cos(a) / 2d - FU;
            // Inside the middle third the whole base is compressed, and FAsseN = 10000 flags the
            // trapezoid. A level base of 3 with FSnv 100 and FU 1.2 gives FEcc 0.3 ≤ 0.5, FQQ1 =
            // 53.3 and FQQ2 = 13.3.
            if (System.Math.Abs(FEcc) <= Base / System.Math.Cos(a) / 6d)
            {
                FQQ1 = FSnv / FLar2 * (1d + 6d * FEcc / FLar2);
                FQQ2 = FSnv / FLar2 * (1d - 6d * FEcc / FLar2);
                FAsseN = 10000d;
            }
            else if (FEcc > 0d)
            {
                // Outside the middle third only a triangle of length FAsseN is compressed, 3·FU
                // or, for FEcc < 0, 3 times the distance from the other edge. Its peak is 2·FSnv /
                // FAsseN.
                FQQ1 = 2d * FSnv / (3d * FU * 1d);
                FQQ2 = 0d;
                FAsseN = 3d * FU;
            }
            else
            {
                FQQ1 = 0d;
                FQQ2 = 2d * FSnv / (3d * (Base / System.Math.Cos(a) - FU) * 1d);
                FAsseN = 3d * (Base / System.Math.Cos(a) - FU);
            }
            // R and FTheta record the resultant and its inclination; delta is also passed to
            // calcQlimMeyerhof.
            R = System.Math.Sqrt(System.Math.Pow(FSnv, 2d) + System.Math.Pow(FTaglio, 2d));
            double delta = System.Math.Atan2(FTaglio, FSnv);
            FTheta = delta * 180d / System.Math.PI;
            if (FFlagSottofond == 0) FLar2 = Base / System.Math.Cos(a);
            // Reduced width FLar2 − 2|FEcc|: width 3 and FEcc 0.3 give 2.4, so Fqlimite = 2.4 ·
            // qlim and Fkqq = Fqlimite / QlimMuro / FSnv.
            double r3 = FLar2 - 2d * System.Math.Abs(FEcc);
            double qlim = calcQlimMeyerhof(StratoFond._fiR(), delta);

            Fqlimite = r3 * qlim;
            Rd = Fqlimite / GQlim;
            Ed = FSnv;

            Fkqq = Rd/Ed;

            AddLog("Pressione limite: qlim=" + Fqlimite.ToString() + " k=" + Fkqq.ToString());
        }
        /// <summary>
        /// Row i sits at deltaXPali + DiamPali/2 + iPaliX·(i−1), and the first row whose edge
        /// reaches Lfond ends the layout. Along FLun piles sit at iPaliY/2 + iPaliY·(j−1), and with
        /// alignPali 1 even rows shift by half a spacing. FLun 10 and iPaliY 2.5 give 1.25, 3.75,
        /// 6.25, 8.75; a shifted row gives 2.5, 5, 7.5 and stops at 10. Piles are appended without
        /// clearing Pali.
        /// </summary>
        private void CreaListaPali()
        {
            double r1, r2;
            // Convert.ToInt16 rounds to the nearest integer and throws OverflowException above
            // 32767.
            int Nmax = System.Convert.ToInt16(FLun / iPaliY);
            for (int i = 1; i <= nFilePali; i++)
            {
                r2 = deltaXPali + DiamPali / 2d + iPaliX * (i - 1);
                if (r2 + DiamPali / 2d >= Lfond) return;
                for (int j = 1; j <= Nmax; j++)
                {
                    if (alignPali == 1 && i % 2 == 0) r1 = iPaliY + iPaliY * (j - 1);
                    else r1 = iPaliY / 2d + iPaliY * (j - 1);
                    if (r1 + DiamPali / 2d >= FLun)
                    {
                        break;
                    }
                    Palo item = new Palo(r1, r2);
                    item.filay = i;
                    this.Pali.Add(item);
                }
            }
        }
        /// <summary>
        /// Tests whether every pile lies on one line within 0.001 and stores it as coeffy·y +
        /// coeffm·x + coeffn = 0. A vertical line x = xi gives (0, −1, xi) and y = m·x + q gives
        /// (−1, m, q). The first two piles fix the line, so with fewer than two Pali[1] throws.
        /// </summary>
        bool IsPaliUnicaDirezione()
        {
            double x1, y1, x2, y2, m, q, dj, xi;
            double maxdist = 0.001;
            Muro.Palo palo;
            palo = this.Pali[0]; // come primo palo prendo il primo
         

            x1 = palo.x; //coordinate
            y1 = palo.y;

            palo = this.Pali[1]; // parto dal secondo per cercarne 1 diverso dal primo
            x2 = palo.x; // e ne uso le coordinate
            y2 = palo.y;
            xi = x2; // per i pali verticali salvo qui la prima x
            // Equal abscissas in the first two piles mean a vertical line, and each further pile
            // must share that x.
            if (Math.Abs(x2 - x1) < maxdist) // caso dei pali verticali
            {
                if (this.Pali.Count > 2)     // se almeno 3 
                {
                    xi = palo.x; // riprendo la x salvata
                    for (int i = 3; i <= this.Pali.Count; i++)
                    {
                        palo = this.Pali[i - 1];
                        if (Math.Abs(xi - palo.x) > maxdist)
                        {
                            return false;  // ne trovo uno di ascissa diversa esco e ritorno false
                        }
                    }
                }
                this.coeffy = 0;
                this.coeffm = -1;
                this.coeffn = xi;
                return true;
            }


            //caso pali non verticali
            m = (y2 - y1) / (x2 - x1);     // coeff. angolare
            q = y1 - (m * x1);    // intercetta
            // Piles (0,0) and (1,1) fix y = x; (2, 2.0005) passes and (2, 2.1) fails.
            if (this.Pali.Count > 2)
            {
                for (int i = 3; i <= this.Pali.Count; i++)
                {
                    palo = this.Pali[i - 1];
                    dj = m * palo.x + q;
                    if (Math.Abs(dj - palo.y) > maxdist)
                    {
                        return false;
                    }
                }
            }
            this.coeffy = -1;
            this.coeffm = m;
            this.coeffn = q;
            return true;
        }
        /// <summary>
        /// Compares the far edge of the last row with Lfond: deltaX 0.5, three rows of diameter 0.6
        /// at spacing 1.8 reach 0.5 + 1.8 + 2·1.2 = 4.7.
        /// </summary>
        private bool VerificaDisposizionePali(int nFile, double D, double intX, double deltaX)
        {
          
           double yUltimaFila = deltaX + nFile*DiamPali + (nFile - 1)*(intX - DiamPali);
           return yUltimaFila <= Lfond;

        }
        /// <summary>
        /// Forms the vertical and horizontal totals over FLun and overwrites FSnv, FTaglio, FTheta
        /// and FEcc. The moment combines the vertical load's offset from mid-foundation with the
        /// horizontal moments. Axial forces follow u2 plus moment terms over the group's second
        /// moments about the pile centroid, with separate handling when all piles are collinear.
        /// Shear is shared equally.
        /// </summary>
        private void CalcolaSforziNPali()
        {
            double dx, dy;
            double Psvx = 0d;
            double Psvy = 0d;
            double momx = 0d;
            double momy = 0d;
            double Sigf = 0d;
            double Sigt = 0d;
            double Skx = 0d;
            double Sky = 0d;
            double Sx = 0d;
            double Sy = 0d;
            double Sp = 0d;
            double Sq = 0d;
            double Sm = 0d;
            double Sn = 0d;
            double SoPp = 0d;
            double SoPq = 0d;
            int upNp = -1;
            double Stemp = 0d;
            double Psh = (FSpor + Fo - FPiph) * FLun;
            Sigt = Psh;
            double Psv = (Fvert + Gm + FSpve + FPpt - FPipv - FLun * 0 * Base + InerVPm + InerVPt) * FLun;
            double b1 = Lv + Hpar * System.Math.Tan(Inclv * System.Math.PI / 180d) + Lsommita / 2d;
            // momspint is the load-weighted mean arm of the vertical loads; Psv = 0 makes it
            // non-finite.
            double momspint = (Fvert * b1 + Gm * Xb + FSpve * Lfond + FPpt * FTxb - FPipv * 0d - FLun * 0 * Base * 0d) / (Psv / FLun);
            double xspint = momspint - Lfond / 2d;
            double momspv = Psv / FLun * xspint;
            double momsph = FSpor * FLda + Fo * FH - FPiph * 0d;
            // mom is the vertical load times its offset from mid-foundation minus the horizontal
            // moments; Mtot scales it by FLun.
            double mom = momspv - momsph;
            double Mtot = mom * FLun;
            double Ttot = 0d;
            Sigf = Ttot;
            // Sigf is zero, so Stemp equals |Sigt|.
            Stemp = System.Math.Sqrt(Sigf * Sigf + Sigt * Sigt);
            FSnv = Psv / FLun;
            FTaglio = Stemp / FLun;
            FTheta = System.Math.Atan2(FTaglio, FSnv) * 180d / System.Math.PI;
            FEcc = Mtot / FLun / FSnv;
            // The pile centroid is the mean of the coordinates; an empty Pali gives NaN.
            for (int j = 1; j <= this.Pali.Count; j++)    //baricentro
            {
                Palo palo = this.Pali[j - 1];
                Skx += palo.x;
                Sky += palo.y;
            }
            double xb = Skx / this.Pali.Count;  // coordinate baricentriche
            double yb = Sky / this.Pali.Count;

            // Dividing these moments by Psv gives the load point (x1, y1); with Psv = 0 the
            // moments themselves are used.
            Psvx = Mtot + Psv * Lfond / 2d; //Momenti dei carichi esterni rispetto all'asse x e y 
            Psvy = 0d + Psv * FLun / 2d;
            double x1, y1, dyb, dxb;
            if (0d != Psv)
            {
                x1 = Psvx / Psv;
                y1 = Psvy / Psv;
                dyb = y1 - xb;
                dxb = x1 - yb;

                momx = dyb * Psv;
                momy = dxb * Psv;
            }
            else
            {
                x1 = 0d;
                y1 = 0d;
                dyb = 0;
                dxb = 0;

                momx = Psvy;   // Psv = 0 
                momy = Psvx;  // Psv = 0
            } 
            // Sx, Sy and Sm sum dx², dy² and dx·dy about the centroid.
            for (int i = 1; i <= this.Pali.Count; i++)   // momenti di inerzia 
            {
                Palo palo = this.Pali[i - 1];
                dx = palo.x - xb;
                dy = palo.y - yb;
                Sy += dy*dy;
                Sx += dx*dx;
                Sm += dx*dy;
            }
            double miY = Sy;
            double miX = Sx;
            double miXY = Sm;
            double miX1 = this.Pali.Count * (System.Math.PI * System.Math.Pow(this.DiamPali, 4d) / 64d) + System.Math.PI * System.Math.Pow(this.DiamPali, 2d) / 4d * Sy;
            double miY1 = this.Pali.Count * (System.Math.PI * System.Math.Pow(this.DiamPali, 4d) / 64d) + System.Math.PI * System.Math.Pow(this.DiamPali, 2d) / 4d * Sx;

            // With load and both moments zero, no palo.N is assigned.
            if (Psv != 0d || momx != 0d || momy != 0d)
            {
                // u2 is the equal share of Psv: 600 on 6 piles gives 100 each.
                double u2 = Psv / this.Pali.Count;  // precarico Psv
                if (IsPaliUnicaDirezione())
                {
                 
                    // All piles share one x. Only when y1 is within 0.001 of coeffn does N = u2 +
                    // Psv·(x1 − yb)·dy / Σdy². With Psv 0 and momy nonzero, N = momy·dy / Σdy².
                    // Other cases go to SetError.
                    if (coeffy == 0.0)
                    {
                        double miy = 0d;
                        if (Psv != 0 && Math.Abs(y1 - coeffn) < 0.001)
                        {
                            for (int i = 1; i <= this.Pali.Count; i++)
                            {
                                Palo p = this.Pali[i - 1];
                                dy = p.y - yb;
                                miy += dy * dy;
                            }
                            for (int i = 1; i <= this.Pali.Count; i++)
                            {
                                Palo palo = this.Pali[i - 1];
                                dy = palo.y - yb;
                                if (miy != 0d) palo.N = u2 + Psv * (x1 - yb) * dy / miy;
                                else SetError(Err.Internal);
                            }
                        }
                        else if (Psv == 0.0 && momy != 0.0)
                        {
                            for (int i = 1; i <= this.Pali.Count; i++)
                            {
                                Palo palo = this.Pali[i - 1];
                                dy = palo.y - yb;
                                miy += dy * dy;
                            }
                            for (int i = 1; i <= this.Pali.Count; i++)
                            {
                                Palo palo = this.Pali[i - 1];
                                dy = palo.y - yb;
                                if (miy != 0d) palo.N = momy * dy / miy;
                                else SetError(Err.Internal);
                            }
                        }
                        else
                        {
                            SetError(Err.Internal);
                        }
                    }
                    else if (coeffm == 0.0)
                    {
                        // For coeffm 0 the same scheme is mirrored with dx, x1 and momx.
                        double mix = 0d;
                        if (Psv != 0d && Math.Abs(x1 - coeffn) < 0.001)
                        {
                            for (int i = 1; i <= this.Pali.Count; i++)
                            {
                                Palo p = this.Pali[i - 1];
                                dx = p.x - xb;
                                mix += dx * dx;
                            }
                            for (int i = 1; i <= this.Pali.Count; i++)
                            {
                                Palo palo = this.Pali[i - 1];
                                dx = palo.x - xb;
                                if (mix != 0d) palo.N = u2 + Psv * (y1 - xb) * dx / mix;
                                else SetError(Err.Internal);
                            }
                        }
                        else if (Psv == 0.0 && momx != 0.0)
                        {
                            for (int i = 1; i <= this.Pali.Count; i++)
                            {
                                Palo palo = this.Pali[i - 1];
                                dx = palo.x - xb;
                                mix += dx * dx;
                            }
                            for (int i = 1; i <= this.Pali.Count; i++)
                            {
                                Palo palo = this.Pali[i - 1];
                                dx = palo.x - xb;
                                if (mix != 0d) palo.N = momx * dx / mix;
                                else SetError(Err.Internal);
                            }
                        }
                        else
                        {
                            SetError("Equilibrio impossibile");
                        }
                    }
                    else
                    {
                        // For a sloping line, m1 is compared with x1 within 0.001. Each pile's
                        // force then grows with its distance from the centroid, scaled by r9 − r8,
                        // the difference between the load point's and the centroid's distances
                        // from the origin.
                        double m1 = coeffm * y1 + coeffn;
                        double lunghmin;
                        double r4 = 0d;
                        if (Psv != 0d && Math.Abs(m1 - x1) < 0.001)
                        {
                            double r8 = System.Math.Sqrt(System.Math.Pow(yb, 2d) + System.Math.Pow(xb, 2d));
                            double r9 = System.Math.Sqrt(System.Math.Pow(x1, 2d) + System.Math.Pow(y1, 2d));
                            for (int i = 1; i <= this.Pali.Count; i++)
                            {
                                Palo palo = this.Pali[i - 1];
                                dx = palo.x - xb;
                                dy = palo.y - yb;
                                lunghmin = System.Math.Sqrt(System.Math.Pow(dy, 2d) + System.Math.Pow(dx, 2d));
                                r4 += lunghmin * lunghmin;
                            }
                            for (int i = 1; i <= this.Pali.Count; i++)
                            {
                                Palo palo = this.Pali[i - 1];
                                dx = palo.x - xb;
                                dy = palo.y - yb;
                                lunghmin = System.Math.Sqrt(System.Math.Pow(dy, 2d) + System.Math.Pow(dx, 2d));
                                if (r4 != 0d) palo.N = u2 + Psv * (r9 - r8) * lunghmin / r4;
                                else SetError(Err.Internal);
                            }


                        }
                        else 
                        {
                            SetError(Err.Internal);

                        }
                    }
                }
                else
                {
                    // Non-collinear piles use secc = Σdx²·Σdy² − (Σdx·dy)², the determinant of the
                    // second-moment sums. upNp and SoPq track the most loaded pile, starting from
                    // 0.
                    double secc = miY * miX - miXY * miXY;  // momento ecc di 2 ordine
                    if (secc == 0d)
                    {
                        SetError(Err.Internal);
                    }
                    for (int i = 1; i <= this.Pali.Count; i++)
                    {
                        Palo palo = this.Pali[i - 1];
                        dx = palo.x - xb;
                        dy = palo.y - yb;
                        palo.N = u2 + momy * (miX * dy - miXY * dx) / secc + momx * (miY * dx - miXY * dy) / secc;
                        if (palo.N > SoPq)
                        {
                            upNp = i;
                            SoPq = palo.N;
                        }
                    }
                }
            }
            // Tx takes Sigf / n (zero here) and Ty takes Sigt / n; T is their vector sum and SoPp
            // keeps the largest.
            double psq = Sigf / this.Pali.Count;
            double psp = Sigt / this.Pali.Count;
            for (int i = 1; i <= this.Pali.Count; i++)
            {
                Palo palo = this.Pali[i - 1];
                palo.Tx = psq;
                palo.Ty = psp;
                palo.T = System.Math.Sqrt(System.Math.Pow(palo.Tx, 2d) + System.Math.Pow(palo.Ty, 2d));
                if (palo.T > SoPp) SoPp = palo.T;
            }
           
            // The first pile in Pali with each row number supplies PaloN and PaloT; a row with no
            // piles leaves its entries unchanged.
            for (int i = 1; i <= nFilePali; i++)
            {
                for (int j = 1; j <= this.Pali.Count; j++)
                {
                    Palo palo = this.Pali[j - 1];
                    if (palo.filay == i)
                    {
                        this.PaloN[i - 1] = palo.N;
                        this.PaloT[i - 1] = palo.T;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Sums N and T of the piles whose filay is i and divides by FLun, giving the per-length
        /// row forces that GetSollecitazioniFond* apply at y[i−1]. y comes from the last matching
        /// pile; a row with none gets zero forces and keeps its old y.
        /// </summary>
        private void AssegnaForzeConcentrate()
        {
            double pn, pt;
            for (int i = 1; i <= nFilePali; i++)
            {
                pn = pt = 0;
                for (int j = 1; j <= this.Pali.Count; j++)
                {
                    Palo palo = this.Pali[j - 1];
                    if (palo.filay == i)
                    {
                        y[i - 1] = palo.y;
                        pn += palo.N;
                        pt += palo.T;
                    }
                }
                this.N[i - 1] = pn/FLun;
                this.T[i - 1] = pt/FLun;
            }
        }
        /// <summary>
        /// Reads Wlim from a table keyed by AmbFess 1–3, frequent or quasi-permanent crack check,
        /// and ArmFess 1 or 2. AmbFess 2, quasi-permanent, ArmFess 2 gives 0.2; pairs outside the
        /// table leave Wlim at 0.
        /// </summary>
        private void calcWlimFessurazione()
        {
            this.Wlim = 0d;
            double WlimQPerm = 0.2;
            double WlimFreq = 0.3;
            double WlimSLUMax = 0.4;
            if (AmbFess == 1)
            {
                if (combMuro.verifica == TipoVerifica.fess_FREQ)
                {
                    if (ArmFess == 1) Wlim = WlimFreq;
                    else if (ArmFess == 2) Wlim = WlimSLUMax;
                }
                else if (combMuro.verifica == TipoVerifica.fess_QPERM)
                {
                    if (ArmFess == 1) Wlim = WlimQPerm;
                    else if (ArmFess == 2) Wlim = WlimFreq;
                }
            }
            else if (AmbFess == 2)
            {
                if (combMuro.verifica == TipoVerifica.fess_FREQ)
                {
                    if (ArmFess == 1) Wlim = WlimQPerm;
                    else if (ArmFess == 2) Wlim = WlimFreq;
                }
                else if (combMuro.verifica == TipoVerifica.fess_QPERM)
                {
                    if (ArmFess == 1) Wlim = 0d;
                    else if (ArmFess == 2) Wlim = WlimQPerm;
                }
            }
            else if (AmbFess == 3)
            {
                if (combMuro.verifica == TipoVerifica.fess_FREQ)
                {
                    if (ArmFess == 1) Wlim = 0d;
                    else if (ArmFess == 2) Wlim = WlimQPerm;
                }
                else if (combMuro.verifica == TipoVerifica.fess_QPERM)
                {
                    if (ArmFess == 1) Wlim = 0d;
                    else if (ArmFess == 2) Wlim = WlimQPerm;
                }
            }
        }
        /// <summary>
        /// Vertex numbers are 1-based: getVertice(1) reads row 0 of Vertici, column 0 as x and
        /// column 1 as y.
        /// </summary>
        private point3D getVertice(int i)
        {
            return new point3D(Vertici[i - 1, 0], Vertici[i - 1, 1]);

        }

        /// <summary>
        /// Cuts a horizontal line z below vertex 4 with the faces through vertices 3–4 and 5–6. If
        /// either intersection is null, the 4–5 distance is used. The result is scaled by 100,
        /// matching the 100 width given to sezRettCA.
        /// </summary>
        private double getBaseParamento(double z)
        {
            double res = geometry.calcDist(getVertice(4), getVertice(5));

            double z1 = getVertice(4).y - z;
            retta r1 = new retta(getVertice(1).x, z1, getVertice(8).x, z1,true);
            retta rParSx=new retta(getVertice(3),getVertice(4),true);
            retta rParDx=new retta(getVertice(5),getVertice(6),true);
            point3D p1 = r1.interseca2(rParSx);
            point3D p2 = r1.interseca2(rParDx);

            if (!Object.Equals(p1, null) && !Object.Equals(p2, null)) res = geometry.calcDist(p1,p2);

            return res * 100;
        }

        /// <summary>
        /// A vertical line x from vertex 8, reaching 1 past vertices 8 and 7, is cut by edge 6–7
        /// and base 1–8. The 7–8 distance is the fallback, and the result is scaled by 100.
        /// </summary>
        private double getHFondMonte(double x)
        {
            double res = geometry.calcDist(getVertice(7), getVertice(8));

            double x1 = getVertice(8).x - x;
            double z1 = getVertice(8).y - 1;
            double z2 = getVertice(7).y + 1;
            retta r1 = new retta(x1, z1, x1, z2, true);
            retta rPorta = new retta(getVertice(6), getVertice(7), true);
            retta rBase = new retta(getVertice(1), getVertice(8), true);
            point3D p1 = r1.interseca2(rPorta);
            point3D p2 = r1.interseca2(rBase);

            if (!Object.Equals(p1, null) && !Object.Equals(p2, null)) res = geometry.calcDist(p1, p2);

            return res * 100;
        }

        /// <summary>
        /// Same method at x from vertex 1, cut by edge 2–3 and base 1–8, with the 1–2 distance as
        /// the fallback.
        /// </summary>
        private double getHFondValle(double x)
        {
            double res = geometry.calcDist(getVertice(1), getVertice(2));

            double x1 = getVertice(1).x + x;
            double z1 = getVertice(1).y - 1;
            double z2 = getVertice(2).y + 1;
            retta r1 = new retta(x1, z1, x1, z2, true);
            retta rMezzaLuna = new retta(getVertice(2), getVertice(3), true);
            retta rBase = new retta(getVertice(1), getVertice(8), true);
            point3D p1 = r1.interseca2(rMezzaLuna);
            point3D p2 = r1.interseca2(rBase);

            if (!Object.Equals(p1, null) && !Object.Equals(p2, null)) res = geometry.calcDist(p1, p2);

            return res * 100;
        }
    }
}
