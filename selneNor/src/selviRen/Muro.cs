/*
 * Runs the per-combination checks of the partial Muro class. ImpostaDatiCombinazione first loads
 * partial factors and seismic coefficients from combMuro. VerificaScorrimento,
 * VerificaRibaltamento and VerificaPortanza then call CalcolaRisultantiInFondazione and, for the
 * latter two, CalcolaMomentiRS. Each of these reads shared fields such as FSnv, FTaglio, FMrib and
 * FMstab and stores a resistance-over-demand ratio. For piles, CreaListaPali lays out Palo objects
 * in rows, CalcolaSforziNPali turns the wall loads into axial and shear forces per pile, and
 * AssegnaForzeConcentrate sums those per row per unit length. The remaining helpers pick a limit
 * value from a table and measure widths and heights of the polygon stored in Vertici by
 * intersecting lines.
 */
using System.Xml.XPath;
using System;
using System.Data.OleDb;
using static System.Math;
using System.Linq.Expressions;
using selneNor.csIO;
using selneNor;
using selneNor.Elements;
using selneNor.SuoliFilanti4;
using selneNor.SuoloFilanteSemiInfinito2;
using selneNor.SuoloFilanteBidimensionale;

namespace selviRen
{
    public partial class Muro
    {
        /// <summary>
        /// Sums overturning moments into FMrib and stabilizing moments into FMstab, each term being
        /// a force times its lever arm; VSGm is the weight taken at arm Xb. With FPosSper == 1 the
        /// method reruns CalcolaMuro twice, so afterwards SpintaG holds the full-height FH results,
        /// and the later terms that read SpintaG use those.
        /// </summary>
        private void CalcolaMomentiRS(double VSGm)
        {
            // FAlfa is in degrees; u is the same angle in radians for the Tan and Cos calls below.
            double u = FAlfa * PI / 180;

            // Every term starts at zero, so a branch that skips a term leaves it out of the
            // totals.
            double MSper = 0, MIndW = 0, MIndQ = 0, MIndG = 0, MIndP = 0;
            double MsQ = 0, MsP = 0, MsG = 0, MsSpv = 0, MsPpt = 0;
            double MsVert = 0;
            // Both totals are cleared so nothing from an earlier combination leaks into the sums
            // at the end.
            FMrib = 0; FMstab = 0;

            //. MSper

            if (FPosSper == 0)
                MSper = SpintaG.H * (SpintaG.y - Base * Tan(u));
            else if (FPosSper == 1)
            {

                //. primo "muro" con altezza Hparz
                CalcolaMuro(Hparz);
                // SpintaG now reflects CalcolaMuro(Hparz); its force and arm are saved before the
                // second call overwrites them.
                double Htr1 = SpintaG.H;
                double ytr1 = SpintaG.y;
                // Arm of the partial-height force shifted up by FHsper.
                double ztr2 = ytr1 + FHsper;

                // MSper has to be taken here, while SpintaG still holds the Hparz results.
                MSper = SpintaG.H * (SpintaG.y - Base * Tan(u));

                //. muro totale con altezza H
                CalcolaMuro(FH);
                double Htr2 = SpintaG.H;
                double ytr2 = SpintaG.y;

                // ztr1 places the extra force Htr2 - Htr1 so that its moment plus the partial
                // force's moment equals the full-height moment: Htr2*ytr2 = Htr1*ztr2 + (Htr2 -
                // Htr1)*ztr1. Example: Htr1 = 40, ytr1 = 1.0, FHsper = 0.5 give ztr2 = 1.5; with
                // Htr2 = 100 and ytr2 = 1.6, ztr1 = (160 - 60) / 60 ≈ 1.667.
                double ztr1 = (Htr2*ytr2-Htr1*ztr2)/(Htr2-Htr1);
                double PosSper = ztr1-FHsper;
                // With the example numbers PosSper ≈ 1.167 and MIndP = 60 * 1.167 ≈ 70; MIndP
                // joins the overturning total at the end.
                MIndP = (Htr2 - Htr1) * PosSper;
                MsP = -MIndP;
            }

            //. MIndW
            if (hw <= 0.0001)
                MIndW = 0;
            else if (hw > 0.0001)
            {
                // D1 and D2 are hw at the two ends of a base tilted by u, so the loaded area is a
                // trapezoid.
                double D1 = hw - Base * Tan(u) / 2;
                double D2 = hw + Base * Tan(u) / 2;
                // Arm of the trapezoid's centroid along the base. Example: hw = 2, Base = 3, u = 0
                // give D1 = D2 = 2, y = 3*6/12 = 1.5, A = 6 and MIndW = 9.
                double y = Base * (2 * D1 + D2) / (3 * (D1 + D2));
                double A = hw * Base / Cos(u);
                MIndW = A * y;
            }

            //. MIndQ
            if (Fo >= 0)
            {
                // The sign of Fo decides the side: a non-negative Fo overturns with arm FH, while
                // a negative one stabilizes with the same arm.
                MIndQ = Abs(Fo) * FH;
                MsQ = 0;
            }
            else
            {
                MIndQ = 0;
                MsQ = Abs(Fo) * FH;
            }

            //. MIndG
            MIndG = (FPpq * gammaA_Ppq + (FPpt + InerVPt) * gammaA_Ppt) * FTxb;

            // VSGm plus InerVPm, scaled by gammaA_Gm from ImpostaDatiCombinazione, acts at arm Xb.
            MsG = (VSGm + InerVPm) * gammaA_Gm * Xb;

            // The vertical component of SpintaG acts at Base less SpintaG.y projected by
            // Cos(beta).
            MsSpv = SpintaG.V * (Base - SpintaG.y * Cos(beta));

            //. MIndSpip
            double MIndSpip = 0;
            // FSpip == 0 drops this term; otherwise SpintaP.H acts at a third of HPiede.
            if (FSpip == 0)
                MIndSpip = 0;
            else
                MIndSpip = SpintaP.H * HPiede / 3;

            // A non-negative Fvert goes to MsVert and a negative one to MsPpt, both with arm Lv +
            // Lsommita/2; MsPpt is summed with the overturning terms.
            if ((Fvert >= 0))
            {
                MsVert = Abs(Fvert) * (Lv + Lsommita / 2);
            }
            else
            {
                MsPpt = Abs(Fvert) * (Lv + Lsommita / 2);
            }

            // Mo enters as its magnitude: into FMrib when Mo >= 0, into FMstab when negative.
            if (Mo >= 0)
            {
                FMrib = Abs(Mo) + MSper + MIndW + MIndQ + MsPpt + MIndP;
                FMstab = MIndG + MsG + MsSpv + MIndSpip + MsVert + MsQ;
            }
            else
            {
                FMrib = MSper + MIndW + MIndQ + MsPpt + MIndP;
                FMstab = Abs(Mo) + MIndG + MsG + MsSpv + MIndSpip + MsVert + MsQ;
            }

        }
        /// <summary>
        /// Sets partial factors and seismic coefficients for combMuro before a check runs. Factors
        /// start at 1 and are replaced only for static analysis. The soil coefficients of
        /// StratoFond and Strati[0] get the tanPhi and c values for the listed check types, so
        /// Strati needs at least one element. Kh and Kv follow the analysis and check type.
        /// </summary>
        private void ImpostaDatiCombinazione()
        {
            // Unit values here are what seismic combinations run with, since they never enter the
            // block below, and they replace whatever an earlier combination left.
            gammaA_Gm = 1;
            gammaA_Ppt = 1;
            gammaA_Ppq = 1;
            SpintaW.gammaAH = 1;
            SpintaQ.gammaAH = 1;
            SpintaQ.gammaAV = 1;
            SpintaT.gammaAH = 1;
            SpintaT.gammaAV = 1;

            if (combMuro.analisi == Muro.TipoAnalisi.statica)
            {
                if (combMuro.verifica == Muro.TipoVerifica.scorrimento)
                {
                    // Sliding: the weights use the G1_fav and Q_fav keys, the horizontal thrust
                    // components use the sfav keys, and the vertical components of SpintaQ and
                    // SpintaT use fav.
                    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1);
                    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1);
                    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1);

                    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
                    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1);
                    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1);

                    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
                    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1);
                }
                else if (combMuro.verifica == Muro.TipoVerifica.portanza)
                {
                    // Bearing differs from the other checks: every factor here comes from an sfav
                    // key.
                    gammaA_Gm = combMuro.condizioni.get("G1_sfav", 1);
                    gammaA_Ppt = combMuro.condizioni.get("G1_sfav", 1);
                    gammaA_Ppq = combMuro.condizioni.get("Q_sfav", 1);

                    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
                    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1);
                    SpintaQ.gammaAV = combMuro.condizioni.get("Q_sfav", 1);

                    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
                    SpintaT.gammaAV = combMuro.condizioni.get("G1_sfav", 1);
                }
                else if (combMuro.verifica == Muro.TipoVerifica.ribaltamento)
                {
                    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1);
                    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1);
                    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1);

                    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
                    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1);
                    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1);

                    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
                    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1);
                }
                else if (combMuro.verifica == Muro.TipoVerifica.SLU_str)
                {
                    // SLU_str and stabilità_globale follow the same key pattern as sliding and
                    // overturning.
                    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1);
                    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1);
                    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1);

                    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
                    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1);
                    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1);

                    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
                    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1);
                }
                else if (combMuro.verifica == Muro.TipoVerifica.stabilità_globale)
                {
                    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1);
                    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1);
                    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1);

                    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
                    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1);
                    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1);

                    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
                    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1);
                }
            }


            // Each branch passes the same tanPhi and c factors, with 1 for the other two
            // arguments, to both StratoFond and Strati[0]. A check type that matches no branch
            // leaves their coefficients as they were.
            if (combMuro.verifica == Muro.TipoVerifica.scorrimento)
            {
                StratoFond.setCoeffParziali(combMuro.condizioni.get("tanPhi", 1),
                    combMuro.condizioni.get("c", 1), 1, 1);
                Strati[0].setCoeffParziali(combMuro.condizioni.get("tanPhi", 1),
                    combMuro.condizioni.get("c", 1), 1, 1);
            }
            else if (combMuro.verifica == Muro.TipoVerifica.portanza)
            {
                StratoFond.setCoeffParziali(combMuro.condizioni.get("tanPhi", 1),
                    combMuro.condizioni.get("c", 1), 1, 1);
                Strati[0].setCoeffParziali(combMuro.condizioni.get("tanPhi", 1),
                    combMuro.condizioni.get("c", 1), 1, 1);
            }
            else if (combMuro.verifica == Muro.TipoVerifica.ribaltamento)
            {
                StratoFond.setCoeffParziali(combMuro.condizioni.get("tanPhi", 1),
                    combMuro.condizioni.get("c", 1), 1, 1);
                Strati[0].setCoeffParziali(combMuro.condizioni.get("tanPhi", 1),
                    combMuro.condizioni.get("c", 1), 1, 1);
            }
            else if (combMuro.verifica == Muro.TipoVerifica.stabilità_globale)
            {
                StratoFond.setCoeffParziali(combMuro.condizioni.get("tanPhi", 1),
                    combMuro.condizioni.get("c", 1), 1, 1);
                Strati[0].setCoeffParziali(combMuro.condizioni.get("tanPhi", 1),
                    combMuro.condizioni.get("c", 1), 1, 1);
            }
            else if (combMuro.IsVerificaStrutturale())
            {
                StratoFond.setCoeffParziali(combMuro.condizioni.get("tanPhi", 1),
                    combMuro.condizioni.get("c", 1), 1, 1);
                Strati[0].setCoeffParziali(combMuro.condizioni.get("tanPhi", 1),
                    combMuro.condizioni.get("c", 1), 1, 1);
            }

            // Static analysis zeroes both coefficients; an analysis type not handled below leaves
            // Kh and Kv unchanged.
            if (combMuro.analisi == Muro.TipoAnalisi.statica)
            {
                Kh = 0;
                Kv = 0;
            }
            else if (combMuro.analisi == Muro.TipoAnalisi.sismica_positiva)
            {
                //. Sismica positiva
                if (combMuro.verifica == Muro.TipoVerifica.scorrimento || combMuro.verifica == Muro.TipoVerifica.SLU_str|| combMuro.verifica == Muro.TipoVerifica.portanza)
                {
                    // Sliding, structural and bearing checks share the SLV keys, and any check not
                    // listed in this chain falls to the SLD keys.
                    Kh = combMuro.opzioniSismiche.get("Kh_SLV", 0);
                    Kv = combMuro.opzioniSismiche.get("Kv_SLV", 0);
                }
                else if (combMuro.verifica == Muro.TipoVerifica.stabilità_globale)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_Stab", 0);
                    Kv = combMuro.opzioniSismiche.get("Kv_Stab", 0);
                }
                else if (combMuro.verifica == Muro.TipoVerifica.ribaltamento)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_Rib", 0);
                    Kv = combMuro.opzioniSismiche.get("Kv_Rib", 0);
                }
                else
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_SLD", 0);
                    Kv = combMuro.opzioniSismiche.get("Kv_SLD", 0);
                }
            }
            else if (combMuro.analisi == Muro.TipoAnalisi.sismica_negativa)
            {
                //. Sismica negativa
                if (combMuro.verifica == Muro.TipoVerifica.scorrimento || combMuro.verifica == Muro.TipoVerifica.SLU_str || combMuro.verifica == Muro.TipoVerifica.portanza)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_SLV", 0);
                    // The negative case reads the same keys but flips only the sign of Kv; Kh
                    // keeps its sign.
                    Kv = -combMuro.opzioniSismiche.get("Kv_SLV", 0);
                }
                else if (combMuro.verifica == Muro.TipoVerifica.stabilità_globale)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_Stab", 0);
                    Kv = -combMuro.opzioniSismiche.get("Kv_Stab", 0);
                }
                else if (combMuro.verifica == Muro.TipoVerifica.ribaltamento)
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_Rib", 0);
                    Kv = -combMuro.opzioniSismiche.get("Kv_Rib", 0);
                }
                else
                {
                    Kh = combMuro.opzioniSismiche.get("Kh_SLD", 0);
                    Kv = -combMuro.opzioniSismiche.get("Kv_SLD", 0);
                }
            }
        }
        /// <summary>
        /// Computes the sliding ratio Fktt as design resistance over the shear FTaglio. With
        /// PosSper == 0 the resistance is FSnv times Fcoeff plus FpGcu, divided by the TauMuro
        /// factor. Example: FSnv = 200, Fcoeff = 0.5, FpGcu = 0, factor 1.1 and FTaglio = 60 give
        /// Rd ≈ 90.9 and Fktt ≈ 1.52.
        /// </summary>
        private void VerificaScorrimento(double VSGm)
        {
            AddLog("Verifica allo scorrimento");

            double gammaA_Rs = combMuro.condizioni.get("TauMuro", 1);
            double u = FAlfa * PI / 180;
            // Runs before FSnv and FTaglio are read below.
            CalcolaRisultantiInFondazione(VSGm);

            //. coefficiente di scorrimento Ktt
            double FpGcu;

            // FFad acts over the inclined base length Base / Cos(u), adding a term that does not
            // depend on the normal force.
            FpGcu = FFad * Base / Cos(u);
            Fcoeff = Tan(StratoFond._deltaR());

            // A shear under 0.0001 skips the ratio and stores 1000 in Fktt, so Ed is never near
            // zero in the division.
            if (FTaglio < 0.0001) Fktt = 1000; else
            {
                if (PosSper == 0)
                {
                    Rd = (FSnv * Fcoeff + FpGcu) / gammaA_Rs;
                    Ed = FTaglio;
                    Fktt = Rd / Ed;
                }
                else if (PosSper == 1)
                {
                    // Vertici is indexed here by zero-based row, so row 7 is the eighth vertex and
                    // row 0 the first. alfa1 = Atan2(xx, yy) is the slope angle of the plane the
                    // forces are resolved on.
                    double yy = Vertici[7, 0] - Bsper;
                    double xx = Abs(Vertici[0, 1] - FHsper);
                    double alfa1 = Atan2(xx, yy);

                    // Fextra adds the soil weight over a triangle of height FHsper and width Base
                    // - Bsper to the normal force.
                    double Fextra = StratoFond._gammaR() * FHsper * (Base - Bsper) / 2;
           
                    // N1 and T1 rotate the vertical load and the shear into normal and tangential
                    // components on the plane tilted by alfa1. A T1 under 0.0001 again stores
                    // 1000, and the friction term here uses Tan of _fiR.
                    double N1 = (FSnv + Fextra) * Cos(alfa1) + FTaglio * Sin(alfa1);
                    double T1 = FTaglio * Cos(alfa1) - (FSnv + Fextra) * Sin(alfa1);
                    if (T1 < 0.0001) Fktt = 1000;
                    else Fktt = ((N1 * Tan(StratoFond._fiR()) + FpGcu) / (T1 * gammaA_Rs));
                }
            }
            AddLog("N=" + FSnv + " F=" + Fcoeff + " T=" + FTaglio + " k=" + Fktt);
        }
        /// <summary>
        /// Overturning ratio Fkrr = FMstab / RibMuro factor / FMrib. Example: FMstab = 300, FMrib =
        /// 120 and factor 1.15 give Rd ≈ 260.9 and Fkrr ≈ 2.17. An FMrib under 0.0001 stores 0
        /// instead.
        /// </summary>
        private void VerificaRibaltamento(double VSGm)
        {
            AddLog("Verifica a ribaltamento");

            CalcolaRisultantiInFondazione(VSGm);
            // CalcolaMomentiRS comes after CalcolaRisultantiInFondazione; with FPosSper == 1 it
            // calls CalcolaMuro and changes SpintaG.
            CalcolaMomentiRS(VSGm);

            if (FMrib < 0.0001) Fkrr = 0; else
            {
                double gammaA_Rr = combMuro.condizioni.get("RibMuro", 1);

                Rd = FMstab / gammaA_Rr;
                Ed = FMrib;
                Fkrr = Rd / Ed;
            }
            AddLog("Mstab=" + FMstab + " MRib=" + FMrib + " k=" + Fkrr);
        }
        /// <summary>
        /// Bearing check. It locates the resultant on the base from the moment balance and derives
        /// the edge pressures FQQ1 and FQQ2. It then compares the limit load over the reduced width
        /// with FSnv.
        /// </summary>
        private void VerificaPortanza(double VSGm)
        {
            AddLog("Verifica portanza suolo-fondazione");

            double gammaA_Rv = combMuro.condizioni.get("QlimMuro", 1);

            double u = FAlfa * PI / 180;

            CalcolaRisultantiInFondazione(VSGm);
            CalcolaMomentiRS(VSGm);

            //. limite pressione
            if (FFlagSottofond == 0)
            {
                // FLar2 and FHpc are set here only when FFlagSottofond is 0; otherwise the values
                // already in those fields are used.
                FLar2 = Base / Cos(u);

                if (FPosSper == 0)
                {
                    // FHpc adds FHsper in the FPosSper != 0 case; with a nonzero FAlfa it is Hintv
                    // reduced by Lv * Tan(u).
                    if (FAlfa == 0) FHpc = HPiede;
                    else FHpc = Hintv - Lv * Tan(u);
                }
                else
                {
                    if (FAlfa == 0) FHpc = HPiede + FHsper;
                    else FHpc = Hintv - Lv * Tan(u) + FHsper;
                }
            }
            // FU is the distance of the resultant from the base edge, as net moment over normal
            // force. FEcc is its offset from the midpoint of the inclined base length.
            FU = (FMstab - FMrib) / FSnv;
            FEcc = (Base / Cos(u) / 2 - FU);

            // Within the middle third the pressure is trapezoidal and FAsseN gets 10000. Example:
            // FSnv = 200, FLar2 = 4 and FU = 1.5 give FEcc = 0.5 ≤ 0.667, FQQ1 = 50*1.75 = 87.5
            // and FQQ2 = 50*0.25 = 12.5.
            if (Abs(FEcc) <= (Base / Cos(u) / 6))
            {
                FQQ1 = FSnv / FLar2 * (1 + 6 * FEcc / FLar2);
                FQQ2 = (FSnv / FLar2 * (1 - 6 * FEcc / FLar2));
                FAsseN = 10000;
            }
            else if (FEcc > 0)
            {
                // Outside the middle third only part of the base is compressed: a triangle of
                // length 3*FU with peak 2N/(3*FU). Example: FSnv = 200 and FU = 1 give FQQ1 ≈
                // 133.3 and FAsseN = 3.
                FQQ1 = 2.0 / 3.0 * FSnv / (FU * 1);
                FQQ2 = 0.0;
                FAsseN = 3 * FU;
            }
            else
            {
                // A negative FEcc mirrors the case on the other edge, using the distance
                // Base/Cos(u) - FU.
                FQQ1 = 0.0;
                FQQ2 = 2.0 / 3.0 * FSnv / ((Base / Cos(u) - FU) * 1);
                FAsseN = 3 * (Base / Cos(u) - FU);
            }

            // R and W give the resultant's size and its angle from the normal direction; FTheta
            // stores W in degrees, and W in radians feeds calcQlimMeyerhof.
            R = Sqrt(Pow(FSnv, 2) + Pow(FTaglio, 2));
            double W = Atan2(FTaglio, FSnv);
            FTheta = W * 180 / PI;
            
            if (FFlagSottofond == 0) FLar2 = Base / Cos(u);
            // Reduced width with the eccentricity taken off both sides: FLar2 = 4 and FEcc = 0.5
            // give Ba = 3.
            double Ba = FLar2 - 2 * Abs(FEcc);

            // pressione limite
            double FNqluf = calcQlimMeyerhof(StratoFond._fiR(), W);
            // Fqlimite is Ba times the per-width value from calcQlimMeyerhof, and Fkqq is its
            // factored value over FSnv.
            Fqlimite = Ba * FNqluf;
            Rd = Fqlimite / gammaA_Rv;
            Ed = FSnv;

            Fkqq = Rd / Ed;

            AddLog("Pressione limite: qlim=" + Fqlimite + " k=" + Fkqq);
        }
        /// <summary>
        /// Places Palo objects in rows f = 1..nFilePali, row f at yp = deltaXPali + DiamPali/2 +
        /// iPaliX*(f-1). The first row whose edge reaches Lfond ends the whole method, so later
        /// rows are not tried. Within a row, piles are spaced iPaliY apart, and a pile whose edge
        /// reaches FLun ends that row.
        /// </summary>
        private void CreaListaPali()
        {
            double xp, yp;
            // Convert.ToInt16 rounds the quotient to the nearest integer, half to even, and throws
            // OverflowException beyond the Int16 range. Example: FLun = 10 and iPaliY = 2.5 give 4
            // slots at 1.25, 3.75, 6.25, 8.75; a staggered row tries 2.5, 5, 7.5 and then 10,
            // whose edge stops it at three piles.
            int nFperF = Convert.ToInt16(FLun / iPaliY);

            for (int f = 1; f <= nFilePali; f++)
            {
                yp = deltaXPali + DiamPali / 2 + iPaliX * (f - 1);

                if (yp + DiamPali / 2 >= Lfond) return;
                else
                {
                    for (int i = 1; i <= nFperF; i++)
                    {
                        // With alignPali == 1, even rows start half a spacing further along,
                        // staggering them against odd rows.
                        if (alignPali == 1 && f % 2 == 0)
                            xp = iPaliY + iPaliY * (i - 1);
                        else
                            xp = iPaliY / 2 + iPaliY * (i - 1);

                        if (xp + DiamPali / 2 >= FLun)
                        {
                            break;
                        }
                        else
                        {
                            Palo p = new Palo(xp, yp);
                            // filay records the row number; CalcolaSforziNPali and
                            // AssegnaForzeConcentrate group piles by it.
                            p.filay = f;
                            this.Pali.Add(p);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Tests whether every pile lies within 0.001 of one straight line and, if so, stores it in
        /// coeffy, coeffm, coeffn as coeffy*y + coeffm*x + coeffn = 0. Pali[0] and Pali[1] are read
        /// directly, so at least two piles are needed.
        /// </summary>
        private bool IsPaliUnicaDirezione()
        {
            double x1, y1, x2, y2, m, n, y;
            double epsilon = 0.001; //.millimetro

            Palo p = this.Pali[0];
            x1 = p.x;
            y1 = p.y;

            p = this.Pali[1];
            x2 = p.x;
            y2 = p.y;

            y = x2;
            // A near-equal x for the first two piles means a vertical line x = coeffn, and each
            // further pile must share that x.
            if (Abs(x2 - x1) < epsilon)
            {
                if (this.Pali.Count > 2)
                {
                    y = p.x; //.x2
                    for (int i = 3; i <= this.Pali.Count; i++)
                    {
                        p = this.Pali[i - 1];
                        if (Abs(y - p.x) > epsilon)
                        {
                            return false;
                        }
                    }
                }

                // Vertical line: 0*y - x + coeffn = 0.
                coeffy = 0;
                coeffm = -1;
                coeffn = y;
                return true;
            }

            else
            {
                // Otherwise the first two piles define y = m*x + n and each further pile must lie
                // within epsilon of it. A false result leaves the coefficients untouched.
                m = (y2 - y1) / (x2 - x1);
                n = y1 - m * x1;

                if (this.Pali.Count > 2)
                {
                    for (int i = 3; i <= this.Pali.Count; i++)
                    {
                        p = this.Pali[i - 1];
                        y = m * p.x + n;
                        if (Abs(y - p.y) > epsilon)
                        {
                            return false;
                        }
                    }
                }

                // Sloped line: -y + m*x + n = 0.
                coeffy = -1;
                coeffm = m;
                coeffn = n;
                return true;
            }
        }
        /// <summary>
        /// Tests whether nFile rows fit within Lfond, taking the diameter from DiamPali. The span
        /// simplifies to deltaX + DiamPali + (nFile-1)*intX. Example: deltaX = 0.5, nFile = 3,
        /// DiamPali = 0.6 and intX = 1.8 give 4.7.
        /// </summary>
        private bool VerificaDisposizionePali(int nFile, double D, double intX,
            double deltaX)
        {
            double L = deltaX + nFile * DiamPali + (nFile - 1) * (intX - DiamPali);
            return L <= Lfond;
        }
        /// <summary>
        /// Turns the wall loads into pile forces. Fv and Fhz are totals over FLun, and the point
        /// where Fv acts is found from moments. Its offset from the pile centroid gives the moments
        /// Mtx and Mty. Axial N uses the single-line formulas when IsPaliUnicaDirezione holds and
        /// the two-axis formula otherwise, while shear is split evenly. Also writes FSnv, FTaglio,
        /// FTheta and FEcc per unit length, and PaloN and PaloT per row.
        /// </summary>
        private void CalcolaSforziNPali()
        {
            double dx, dy, 
                sumX = 0, sumY = 0, sumX2, sumY2, sumXY, 
                barx, bary, 
                Mpx, Mpy, 
                Smz, Sby;

            double rFTotx = 0, rFToty = 0; //. (risultanti)

            double maxTi = 0; //.per individuare il palo critico (per decomprimere sez in testa)
            int iMaxTi = -1;

            double Fhz, Fvr, Fv, Vx;
            double Mtx = 0, Mty = 0;

            //. ----------
            //. palificata caricata da forze esterne 
            //. ----------

            Fhz = FLun * (FSpor + Fo - FPiph);

            // Sum of vertical forces per unit length multiplied by FLun; FPipv enters with a minus
            // sign.
            Fv = (Fvert + Gm + FSpve + FPpt
                - FPipv + InerVPm + InerVPt) * FLun;

            //. (60), (65)
            double z0 = Lv + Hpar * Tan(Inclv * PI / 180) + Lsommita / 2;
            // x0 is the arm of the resultant vertical force: each term's moment summed, divided by
            // Fv per unit length.
            double x0 = ((Fvert * z0 + Gm * Xb + FSpve * Lfond + FPpt * FTxb - FPipv * 0)
                / (Fv / FLun));

            // OmegaFv measures x0 from the middle of Lfond and Vy is the moment it produces per
            // unit length. Subtracting the horizontal forces' moment FEhz gives the net moment,
            // which Fvr holds over FLun.
            double OmegaFv = x0 - Lfond / 2;
            double Vy = Fv / FLun * OmegaFv; //.ecc tot
            double FEhz = (FSpor * FLda + Fo * FH - FPiph * 0);
            Fvr = (Vy - FEhz) * FLun;

            // Vx is zero, so the horizontal resultant has only the rFToty component and Ftot is
            // the magnitude of Fhz.
            Vx = 0;

            //. Eqv - (17)
            rFTotx = Vx;
            rFToty = Fhz;
            double Ftot = Sqrt(rFTotx * rFTotx + rFToty * rFToty);

            FSnv = Fv / FLun;
            // FTaglio is a square root, so it is non-negative even when Fhz is negative.
            FTaglio = Ftot / FLun;
            FTheta = Atan2(FTaglio, FSnv) * 180 / PI;
            FEcc = Fvr / FLun / FSnv;

            //. ----------
            //. premessa
            //. ----------

            sumX2 = sumXY = sumY2 = 0;

            //. baricentro dei pali (eqv barr.pont.)
            for (int i = 1; i <= Pali.Count; i++)
            {
                Palo p = Pali[i - 1];
                sumX += p.x;
                sumY += p.y;
            }

            // Centroid of the pile positions.
            barx = sumX / (double)Pali.Count;
            bary = sumY / (double)Pali.Count;

            // Smz works out to Fv*x0 - FEhz*FLun, a moment along Lfond; Sby puts Fv at mid FLun.
            // Dividing by Fv gives the load point, Mpx along the piles' y and Mpy along their x.
            // The offset of that point from the centroid, times Fv, gives Mty and Mtx.
            Smz = Fvr + Fv * Lfond / 2;
            Sby = Fv * FLun / 2;

            if (Fv != 0)
            {
                Mpx = Smz / Fv;
                Mpy = Sby / Fv;

                Mtx = (Mpy - barx) * Fv;
                Mty = (Mpx - bary) * Fv;
            }
            else
            {
                // With no vertical load the moments are used directly as Mtx and Mty, and the load
                // point stays at 0.
                Mpx = Mpy = 0;
                Mtx = Sby;
                Mty = Smz;
            }

            //. Omogeneizza i pali
            //. Coll: [inerz pali su eqv barr.pont.]
            for (int i = 1; i <= Pali.Count; i++)
            {
                // Second moments of the pile offsets about the centroid, used by the two-axis
                // formula.
                Palo p = Pali[i - 1];
                dx = p.x - barx;
                dy = p.y - bary;

                sumY2 += dy * dy;
                sumX2 += dx * dx;
                sumXY += dx * dy;
            }

            if (Fv != 0 || Mtx != 0 || Mty != 0)
            {
                // Each pile first gets an equal share of Fv, and the eccentric terms are added on
                // top.
                double NmPali = Fv / Pali.Count;

                //. pali caricati nella direzione o nel punto (baricentro eqv)
                if (IsPaliUnicaDirezione())
                {
                    // Vertical pile line. With Fv nonzero, the load point must lie on the line
                    // within 0.001, and N_i = Fv/n + Fv*(Mpx - bary)*dy_i/Σdy². Example: three
                    // piles at dy = -1, 0, 1, Fv = 300 and Mpx - bary = 0.2 give N = 70, 100, 130.
                    if (coeffy == 0) //. verticale, inclinaz <0 o >0
                    {
                        //. imposta se ci sono dy <> 0
                        double sumdy2 = 0;

                        if (Fv != 0 && Abs(Mpy - coeffn) < 0.001)
                        {
                            for (int i = 1; i <= Pali.Count; i++)
                            {
                                Palo p = Pali[i - 1];
                                dy = p.y - bary;
                                sumdy2 += dy * dy;
                            }

                            for (int i = 1; i <= Pali.Count; i++)
                            {
                                Palo p = Pali[i - 1];
                                dy = p.y - bary;

                                if (sumdy2 != 0) p.N = NmPali + (Fv * (Mpx - bary) * dy / sumdy2);
                                else
                                {
                                    SetError(Err.Internal);
                                }
                            }
                        }
                        else if (Fv == 0 && Mty != 0) //. paloritto caricato da Mty
                        {
                            for (int i = 1; i <= Pali.Count; i++)
                            {
                                Palo p = Pali[i - 1];
                                dy = p.y - bary;
                                sumdy2 += dy * dy;
                            }

                            for (int i = 1; i <= Pali.Count; i++)
                            {
                                Palo p = Pali[i - 1];
                                dy = p.y - bary;

                                // With Fv zero only Mty is shared out, in proportion to each
                                // pile's dy.
                                if (sumdy2 != 0) p.N = Mty * dy / sumdy2;
                                else
                                {
                                    SetError(Err.Internal);
                                }
                            }
                        }
                        else
                        {
                            // Any other case on a vertical line goes to SetError and leaves N as
                            // it was.
                            SetError(Err.Internal);
                        }
                    }
                    else if (coeffm == 0) //. orizzontale, inclinaz =0
                    {
                        //. imposta se ci sono dx <> 0
                        double sumdx2 = 0;

                        // Horizontal pile line: the same scheme along x, comparing Mpx with coeffn
                        // and spreading Fv*(Mpy - barx) over the dx offsets.
                        if (Fv != 0 && Abs(Mpx - coeffn) < 0.001)
                        {
                            for (int i = 1; i <= Pali.Count; i++)
                            {
                                Palo p = Pali[i - 1];
                                dx = p.x - barx;
                                sumdx2 += dx * dx;
                            }

                            for (int i = 1; i <= Pali.Count; i++)
                            {
                                Palo p = Pali[i - 1];
                                dx = p.x - barx;

                                if (sumdx2 != 0) p.N = NmPali + (Fv * (Mpy - barx) * dx / sumdx2);
                                else
                                {
                                    SetError(Err.Internal);
                                }
                            }
                        }
                        else if (Fv == 0 && Mtx != 0) //. palo orizz caricato da Mtx
                        {
                            for (int i = 1; i <= Pali.Count; i++)
                            {
                                Palo p = Pali[i - 1];
                                dx = p.x - barx;
                                sumdx2 += dx * dx;
                            }

                            for (int i = 1; i <= Pali.Count; i++)
                            {
                                Palo p = Pali[i - 1];
                                dx = p.x - barx;

                                if (sumdx2 != 0) p.N = Mtx * dx / sumdx2;
                                else
                                {
                                    SetError(Err.Internal);
                                }
                            }
                        }
                        else
                        {
                            // This case reports a message string rather than Err.Internal.
                            SetError("Equilibrio impossibile");
                        }
                    }
                    else //. unica dir inclinatz  != 0  and != infinito
                    {
                        // Inclined line: y2, the line evaluated at Mpy, must match Mpx within
                        // 0.001. The extra moment is Fv times the difference of the load point's
                        // and the centroid's distances from the origin. It is shared in proportion
                        // to each pile's distance dm from the centroid, so every pile's extra term
                        // has the sign of Fv*(r2 - r1).
                        double y2 = coeffm * Mpy + coeffn;
                        double dm;
                        double sum_dm2 = 0;

                        if (Fv != 0 && Abs(y2 - Mpx) < 0.001) //. questo controllo è superfluo, lo lascio 
                        {
                            double r1 = Sqrt(Pow(bary, 2) + Pow(barx, 2));
                            double r2 = Sqrt(Pow(Mpx, 2) + Pow(Mpy, 2));

                            for (int i = 1; i <= Pali.Count; i++)
                            {
                                Palo p = Pali[i - 1];
                                dx = p.x - barx;
                                dy = p.y - bary;

                                dm = Sqrt(Pow(dy, 2) + Pow(dx, 2));
                                sum_dm2 += dm * dm;
                            }

                            for (int i = 1; i <= Pali.Count; i++)
                            {
                                Palo p = Pali[i - 1];
                                dx = p.x - barx;
                                dy = p.y - bary;

                                dm = Sqrt(Pow(dy, 2) + Pow(dx, 2));
                                if (sum_dm2 != 0) p.N = NmPali + Fv * (r2 - r1) * dm / sum_dm2;
                                else
                                {
                                    SetError(Err.Internal);
                                }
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
                    //. N col det (55)
                    double det = sumX2 * sumY2 - sumXY * sumXY;

                    // det is the determinant of the second-moment matrix; it is zero only when all
                    // piles lie on one line.
                    if (det == 0)
                    {
                        SetError(Err.Internal);
                    }

                    for (int i = 1; i <= Pali.Count; i++)
                    {
                        Palo p = Pali[i - 1];
                        dx = p.x - barx;
                        dy = p.y - bary;

                        // N_i = Fv/n + Mty*(Σdx²*dy_i - Σdxdy*dx_i)/det + Mtx*(Σdy²*dx_i -
                        // Σdxdy*dy_i)/det, which reduces to the single-axis form when Σdxdy is 0.
                        p.N = NmPali + ((Mty * (sumX2 * dy - sumXY * dx)) / det) +
                                       ((Mtx * (sumY2 * dx - sumXY * dy)) / det);

                        // maxTi and iMaxTi track the most loaded pile; maxTi is reset before the
                        // shear loop.
                        if (p.N > maxTi)
                        {
                            iMaxTi = i; //.indice palo critico 
                            maxTi = p.N;
                        }
                    }
                }
            }

            //. calcola T sul palo dividendo equamente 
            //. il tiro Fhz tra tutti i pali
            maxTi = 0;
            // Shear is split evenly: Tx gets the share of rFTotx, which is zero, and Ty the share
            // of Fhz, so every pile has the same T. Example: Fhz = 120 over 4 piles gives T = 30
            // each.
            double Ti = rFTotx / Pali.Count;
            double Ty = rFToty / Pali.Count;

            for (int i = 1; i <= Pali.Count; i++)
            {
                Palo p = Pali[i - 1];
                p.Tx = Ti;
                p.Ty = Ty;
                p.T = Sqrt(Pow(p.Tx, 2) + Pow(p.Ty, 2));
                if (p.T > maxTi) maxTi = p.T;
            }

            //. ------------
            //. imposta dati per PaloSing/ImpalcatoRigido
            //. ------------
            for (int i = 1; i <= nFilePali; i++)
            {
                // Each row's PaloN and PaloT take N and T from the first pile found in that row; a
                // row with no piles keeps its earlier entry.
                for (int j = 1; j <= Pali.Count; j++)
                {
                    Palo p = Pali[j - 1];
                    if (p.filay == i)
                    {
                        PaloN[i - 1] = p.N;
                        PaloT[i - 1] = p.T;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Sums N and T over each row's piles and divides by FLun to get per-length forces, and
        /// stores the row's y. CreaListaPali gives every pile in a row the same y. A row with no
        /// piles gets N and T of 0 and keeps its earlier y.
        /// </summary>
        private void AssegnaForzeConcentrate()
        {
            double sommaN, sommaT;

            for (int i = 1; i <= nFilePali; i++)
            {
                sommaN = sommaT = 0;
                for (int j = 1; j <= Pali.Count; j++)
                {
                    Palo p = Pali[j - 1];
                    if (p.filay == i)
                    {
                        y[i - 1] = p.y;
                        sommaN += p.N;
                        sommaT += p.T;
                    }
                }

                N[i - 1] = sommaN / FLun;
                T[i - 1] = sommaT / FLun;
            }
        }
        /// <summary>
        /// Picks Wlim from AmbFess (1 to 3), ArmFess (1 or 2) and whether combMuro.verifica is
        /// fess_FREQ or fess_QPERM. Any other combination leaves Wlim at 0. Example: AmbFess = 1
        /// and ArmFess = 2 under fess_FREQ give 0.4.
        /// </summary>
        private void calcWlimFessurazione()
        {
            Wlim = 0;

            double d1 = 0.2;
            double d2 = 0.3;
            double d4 = 0.4;

            if (AmbFess == 1)
            {
                if (combMuro.verifica == Muro.TipoVerifica.fess_FREQ)
                {
                    if (ArmFess == 1) Wlim = d2;
                    else if (ArmFess == 2) Wlim = d4;
                }
                else if (combMuro.verifica == Muro.TipoVerifica.fess_QPERM)
                {
                    if (ArmFess == 1) Wlim = d1;
                    else if (ArmFess == 2) Wlim = d2;
                }
            }
            else if (AmbFess == 2)
            {
                if (combMuro.verifica == Muro.TipoVerifica.fess_FREQ)
                {
                    if (ArmFess == 1) Wlim = d1;
                    else if (ArmFess == 2) Wlim = d2;
                }
                else if (combMuro.verifica == Muro.TipoVerifica.fess_QPERM)
                {
                    if (ArmFess == 1) Wlim = 0;
                    else if (ArmFess == 2) Wlim = d1;
                }
            }
            else if (AmbFess == 3)
            {
                if (combMuro.verifica == Muro.TipoVerifica.fess_FREQ)
                {
                    if (ArmFess == 1) Wlim = 0;
                    else if (ArmFess == 2) Wlim = d1;
                }
                else if (combMuro.verifica == Muro.TipoVerifica.fess_QPERM)
                {
                    if (ArmFess == 1) Wlim = 0;
                    else if (ArmFess == 2) Wlim = d1;
                }
            }
        }
        /// <summary>
        /// Vertices are numbered from 1: vertex i is row i-1 of Vertici, with column 0 as x and
        /// column 1 as y.
        /// </summary>
        private selneNor.core.point3D getVertice(int i)
        {
            return new selneNor.core.point3D(Vertici[i-1,0], Vertici[i-1, 1]);
        }
        /// <summary>
        /// Width between the edges through vertices 3-4 and 5-6 at depth z below vertex 4, scaled
        /// by 100. A line at height getVertice(4).y - z, spanning from vertex 1's x to vertex 8's
        /// x, is intersected with both edges. If either intersection is null, the vertex 4 to 5
        /// distance is used. The local Base hides the field of the same name.
        /// </summary>
        private double getBaseParamento(double z)
        {
            double Base = selneNor.core.geometry.calcDist(getVertice(4), getVertice(5));
            double dh = getVertice(4).y - z;
            
            selneNor.core.retta pt_y_z = new selneNor.core.retta(getVertice(1).x, dh, getVertice(8).x, dh, true);
            selneNor.core.retta vrtx_x = new selneNor.core.retta(getVertice(3), getVertice(4), true);
            selneNor.core.retta vrtx_xt = new selneNor.core.retta(getVertice(5), getVertice(6), true);
            selneNor.core.point3D p1 = pt_y_z.interseca2(vrtx_x);
            selneNor.core.point3D p2 = pt_y_z.interseca2(vrtx_xt);

            if (!Object.Equals(p1, null) && !Object.Equals(p2, null))
                Base = selneNor.core.geometry.calcDist(p1, p2);

            return Base * 100;
        }
        /// <summary>
        /// Vertical distance between edge 6-7 and edge 1-8 at x measured back from vertex 8's x,
        /// scaled by 100. The probing line runs from one unit below vertex 8 to one unit above
        /// vertex 7. If either intersection is null, the vertex 7 to 8 distance is used.
        /// </summary>
        private double getHFondMonte(double x)
        {
            double H = selneNor.core.geometry.calcDist(getVertice(7), getVertice(8));
            double dx = getVertice(8).x - x;

            double y1 = getVertice(8).y - 1;
            double y2 = getVertice(7).y + 1;
            
            selneNor.core.retta perp_y = new selneNor.core.retta(dx, y1, dx, y2, true);
            selneNor.core.retta vrtx_yt = new selneNor.core.retta(getVertice(6), getVertice(7), true);
            selneNor.core.retta vrtx_xt = new selneNor.core.retta(getVertice(1), getVertice(8), true);

            selneNor.core.point3D p1 = perp_y.interseca2(vrtx_yt);
            selneNor.core.point3D p2 = perp_y.interseca2(vrtx_xt);

            if (!Object.Equals(p1, null) && !Object.Equals(p2, null))
                H = selneNor.core.geometry.calcDist(p1, p2);
            
            return H * 100;
        }
        /// <summary>
        /// Same measurement from the other side: x is counted forward from vertex 1, the edges are
        /// 2-3 and 1-8, and the fallback is the vertex 1 to 2 distance.
        /// </summary>
        private double getHFondValle(double x)
        {

            double H = selneNor.core.geometry.calcDist(getVertice(1), getVertice(2));
            double dx = getVertice(1).x + x;

            double y1 = getVertice(1).y - 1;
            double y2 = getVertice(2).y + 1;

            selneNor.core.retta perp_y = new selneNor.core.retta(dx, y1, dx, y2, true);
            selneNor.core.retta vrtx_y = new selneNor.core.retta(getVertice(2), getVertice(3), true);
            selneNor.core.retta vrtx_x = new selneNor.core.retta(getVertice(1), getVertice(8), true);

            selneNor.core.point3D p1 = perp_y.interseca2(vrtx_y);
            selneNor.core.point3D p2 = perp_y.interseca2(vrtx_x);

            if (!Object.Equals(p1, null) && !Object.Equals(p2, null))
                H = selneNor.core.geometry.calcDist(p1, p2);
  
            return H * 100;
        }
    }
}
