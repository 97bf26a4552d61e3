/*
 * Computes the earth-pressure actions on a retaining wall: active coefficients, layered soil
 * thrust, surcharge, cohesion and water contributions, the soil prism over the heel, seismic
 * increments and passive resistance at the toe. All methods share instance state. The Strati list
 * is walked from the top layer down, and the shared strato field is reassigned as a cursor.
 * Results are written both onto the layer objects (ka, Spit, pt, Spiq…, ks, ksw) and into running
 * totals and lever arms. Later steps read what earlier ones leave: ka must exist before the
 * thrusts, per-layer static thrusts before the seismic scaling, and FPpt, FPpq and FTyb before the
 * seismic inertia terms. Each family ends by storing its total, its two components split by the
 * angle beta − δ, and its lever arm with a set call.
 */
using System;

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// Active coefficient for a surface that rises by La·tan(eps) over the length La. h is the
        /// height used for the wedge and dH is the rise. The wedge angle psi comes from tan psi =
        /// −tan φ + X, and then ka = (tan psi − Y)/tan(psi + φ). Only the first layer's ka is
        /// written.
        /// </summary>
        private void CalcolaCoeffTerrenoSpezzato()
        {
            double epsR = eps_terreno * Math.PI / 180;
            double h = FH - (Hintv - Hintv * (Alfa * Math.PI / 180));
            double dH = La * Math.Tan(epsR);
            strato = Strati[0];
            // beta is already in radians. Shifting it by π/2 gives the angle from the vertical,
            // which is 0 for a vertical back.
            double betaR = beta - Math.PI / 2;
            double fiR = strato._fiR();
            double Y = Math.Tan(betaR) + (La - dH * Math.Tan(betaR)) * dH / Math.Pow(h + dH, 2);
            double X = Math.Sqrt(Math.Pow((1 + Math.Tan(fiR)), 2) * (1 + Y / Math.Tan(fiR)));
            double psi = Math.Atan(-Math.Tan(fiR) + X);
            strato.ka = (Math.Tan(psi) - Y) / Math.Tan(psi + fiR);
        }
        /// <summary>
        /// Coulomb-form active coefficient for each layer. For beta = 90°, δ = 0, eps = 0 and φ =
        /// 30°: dS1 = sin²120° = 0.75, dS2 = 1, dS3 = (1 + √(0.5·0.5))² = 2.25, so ka = 0.75/2.25 =
        /// 1/3.
        /// </summary>
        private void CalcolaCoeffCoulomb()
        {
            AddLog($"CalcolaCoeffCoulomb()");
            //..si calcolano i valori del cefficiente di spinta attiva che contempla
            //..ogni strato di terreno
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                double epsR = eps_terreno * Math.PI / 180;
                double dS1 = Math.Pow(Math.Sin(beta + strato._fiR()), 2);
                double dS2 = Math.Pow(Math.Sin(beta), 2) * Math.Sin(beta - strato._deltaR());
                // When φ < eps, sin(φ − eps) is negative and the square root below has no real
                // value. In that case the error is flagged, hw reverts to hw_True and the cursor
                // falls back to the first layer, so the lines below write ka onto that layer.
                if ((strato._fiR() - epsR) < 0)
                {
                    strato = Strati[0];
                    hw = hw_True;
                    //..non si ha soluzione del problema con la pendenza del terreno impostata
                    SetError(Err.Eps);
                }
                double dS3 = Math.Pow((1 + Math.Sqrt(Math.Sin(strato._fiR() + strato._deltaR()) * Math.Sin(strato._fiR() - epsR) / (Math.Sin(beta - strato._deltaR()) * Math.Sin(beta + epsR)))), 2);
                strato.ka = dS1 / (dS2 * dS3);
                // After the loop the instance field ka holds the last layer's coefficient.
                ka = strato.ka;
                AddLog($"ka={ka}");
            }
            return;
        }

        /// <summary>
        /// Calcola la spinta esercitata dal terreno
        /// </summary>
        private void CalcolaSpintaTerreno()
        {
            // Walks the layers top-down and carries the overburden of the layers above as an
            // equivalent height dHE of the current layer's soil. Each layer's thrust is therefore
            // a trapezoid: 0.5·γ·s²·ka·(1 + 2·dHE/s), a triangle plus a rectangle. For γ = 18, s =
            // 2, ka = 1/3 and dHE = 0 this gives 12, and pt = 12 is the pressure at the layer's
            // base.
            AddLog($"CalcolaSpintaTerreno()");
            double dHE = 0;
            double dT = 0;
            double dH = 0; double dTo = 0;
            double dzt;
            double dA1, dKaq, dP, dHst;
            double dz; double dSlant, dOrz;
            // dXall is the depth reached from the top so far. dXmom is the running moment of each
            // thrust about the base, later divided by Spit to give Lant.
            double dXall = 0;
            double dXmom = 0;
            Spit = Ort = Vet = Lant = 0;
            for (int i = 1; i <= Strati.Count; i++)
            {
                Muro.StratoTerreno strato1 = Strati[i - 1];
                if (i != 1)
                {
                    Muro.StratoTerreno strato0 = Strati[i - 2];
                    // Equivalent height: the previous layer's thickness plus its own carried
                    // height dT, rescaled by the ratio of unit weights. For s0 = 2, γ0 = 20, γ1 =
                    // 16 and dT = 0 this gives 2.5.
                    dHE = strato0._gammaR() / strato1._gammaR() * (strato0._s() + dT);
                    // dP feeds only the trapezoid lever-arm formulas below. It is zero for the
                    // first layer, where each arm reduces to s/3 because (dP + dA1)/(dP/2 + dA1) =
                    // 1.
                    dP = 2 * strato0._gammaR() * (dT + strato0._s());
                }
                else { dHE = 0; dP = 0; }
                AddLog($"Strato({i}): z={strato1.z:0.##} gammaR={strato1._gammaR():0.##} s={strato1._s():0.##} ka={strato1.ka:0.##} het={dHE:0.##}");
                // Layer cut by the water table: hw lies between its bottom y − s and its top y.
                // The part y − hw above water uses γ, and the part below uses the submerged weight
                // γ − 1.
                if (hw != 0 && hw > strato1.y - strato1._s() && strato1.y > hw)
                {
                    dXall += strato1.y - hw;
                    if (strato1.y - hw == 0) { dKaq = 0; PressAcqua = 0; }
                    else
                    {
                        // Dry part of the layer, with the same trapezoid form as the dry branch.
                        // When y − hw is zero the branch above sets the thrust and pressure to
                        // zero, which avoids dividing by zero.
                        dKaq = 0.5 * strato1._gammaR() * Math.Pow(strato1.y - hw, 2) * strato1.ka * (1 + 2 * dHE / (strato1.y - hw));
                        PressAcqua = strato1._gammaR() * (strato1.y - hw) * strato1.ka * (1 + dHE / (strato1.y - hw));
                    }
                    dA1 = strato1._gammaR() * (dHE + (strato1.y - hw));
                    if (dA1 == 0) dzt = 0;
                    else dzt = (strato1.y - hw) / 3 * (dP + dA1) / (dP / 2 + dA1);
                    dHst = FH - dXall + dzt;
                    Spit += dKaq;
                    dXmom += dKaq * dHst;
                    dSlant = dKaq * Math.Sin(beta - strato1._deltaR());
                    dTo = dKaq * Math.Cos(beta - strato1._deltaR());
                    Ort += dSlant; Vet += dTo;
                    dT = dHE;
                    // Before the submerged part is computed, the carried height is re-expressed in
                    // submerged soil. Everything above, including this layer's dry part, is
                    // rescaled by γ/(γ − 1).
                    dHE = strato1._gammaR() / (strato1._gammaR() - 1) * (strato1.y - hw + dT);
                    dP = 2 * strato1._gammaR() * (dT + (strato1.y - hw));
                    // dXall moves on by the submerged thickness hw − (y − s). Together with the
                    // dry part added earlier, it has advanced by exactly s for this layer.
                    dXall = dXall + hw - (strato1.y - strato1._s());
                    // pressione spingente
                    double pa = 0.5 * (strato1._gammaR() - 1) * Math.Pow(hw - (strato1.y - strato1._s()), 2) * strato1.ka * (1 + 2 * dHE / (hw - (strato1.y - strato1._s())));
                    // The layer's Spit sums both parts, while pt keeps only the pressure at the
                    // base of the submerged part.
                    strato1.Spit = dKaq + pa;
                    strato1.pt = (strato1._gammaR() - 1) * (hw - (strato1.y - strato1._s())) * strato1.ka * (1 + dHE / (hw - (strato1.y - strato1._s())));
                    dA1 = (strato1._gammaR() - 1) * (dHE + (hw - (strato1.y - strato1._s())));
                    double dzaq = (hw - (strato1.y - strato1._s())) / 3 * (dP + dA1) / (dP / 2 + dA1);
                    double dhstw = FH - dXall + dzaq;
                    Spit += pa;
                    dXmom += pa * dhstw;
                    dKaq = pa * Math.Sin(beta - strato1._deltaR());
                    dTo = pa * Math.Cos(beta - strato1._deltaR());
                    Ort += dKaq; Vet += dTo;
                    dT = dHE; ;
                }
                else if (hw != 0 && strato1.y <= hw)
                {
                    // Layer wholly under water, with its top at or below hw. It uses the same
                    // trapezoid with γ − 1 throughout, and a zero thickness gives no thrust, which
                    // avoids dividing by s.
                    dXall = dXall + strato1._s();
                    if (strato1._s() > 0) dH = 0.5 * (strato1._gammaR() - 1) * Math.Pow(strato1._s(), 2) * strato1.ka * (1 + 2 * dHE / strato1._s());
                    else dH = 0;
                    if (strato1._s() > 0) strato1.pt = (strato1._gammaR() - 1) * strato1._s() * strato1.ka * (1 + dHE / strato1._s());
                    else strato1.pt = 0;
                    dA1 = (strato1._gammaR() - 1) * (dHE + strato1._s());
                    if (dP + dA1 == 0) dz = 0; else dz = strato1._s() / 3 * (dP + dA1) / (dP / 2 + dA1);
                    dzt = FH - dXall + dz;
                    strato1.Spit = dH;
                    Spit += dH;
                    dXmom += dH * dzt;
                    dSlant = dH * Math.Sin((beta - strato1._deltaR()));
                    dOrz = dH * Math.Cos(beta - strato1._deltaR());
                    Ort += dSlant; Vet += dOrz;
                    dT = dHE; ;
                }
                else
                {
                    // Dry layer, or no water table at all (hw = 0).
                    dXall = dXall + strato1._s();
                    if (strato1._s() > 0) dH = 0.5 * strato1._gammaR() * Math.Pow(strato1._s(), 2) * strato1.ka * (1 + 2 * dHE / strato1._s());
                    else dH = 0;
                    if (strato1._s() > 0) strato1.pt = strato1._gammaR() * strato1._s() * strato1.ka * (1 + dHE / strato1._s());
                    else strato1.pt = 0;
                    strato1.Spit = dH;
                    dA1 = strato1._gammaR() * (dHE + strato1._s());
                    if (strato1._s() > 0) dz = (strato1._s() / 3) * (dP + dA1) / (dP / 2 + dA1); else dz = 0;
                    // With a sloping surface and FlagFeps set, the arm is raised by Lm·tan(eps).
                    // The cursor is also moved to the first layer, so that layer's δ is used for
                    // the components below.
                    if ((eps_terreno != 0) && FlagFeps)
                    {
                        double epsR = eps_terreno * Math.PI / 180;
                        strato1 = Strati[0];
                        double delta1 = (Lm * Math.Tan(epsR));
                        dzt = FH + delta1 - dXall + dz;
                    }
                    else dzt = FH - dXall + dz;
                    Spit += dH;
                    dXmom += dH * dzt;
                    // With beta = 90° and δ = 0 the whole thrust goes into Ort and Vet receives
                    // nothing.
                    dSlant = dH * Math.Sin(beta - strato1._deltaR());
                    dOrz = dH * Math.Cos(beta - strato1._deltaR());
                    Ort += dSlant; Vet += dOrz;
                    dT = dHE;
                }
            }
            // Resultant height above the base. A zero total thrust gives a zero arm rather than a
            // division by zero.
            if (Spit > 0) Lant = dXmom / Spit;
            else Lant = 0;
            AddLog($"Spit={Spit:0.##} Ort={Ort:0.##} Vet={Vet:0.##} Lant={Lant:0.##}");
            SpintaT.set(Spit, Ort, Vet, Lant);
        }

        /// <summary>
        /// Calcoln i carichi agenti a tergo del muro attribuendoli al primo strato di terreno
        /// </summary>
        private void CalcolaCarichi()
        {
            // Totals are rebuilt from the per-form sub-totals. Only uniform loads and the three
            // concentrated forms are dispatched. SpiqUnif, SpiqLin, SpiqConc and their companions
            // are only added to here and never zeroed.
            AddLog($"CalcolaCarichi()");
            Laqq = Veq = Orq = Spiq = 0;
            for (int i = 1; i <= Carichi.Count; i++)
            {
                Muro.Carico carico = Carichi[i - 1];
                if (carico.forma == TipoFormaCarico.uniforme)
                    CalcolaCaricoUniforme(carico);
                if (carico.forma == TipoFormaCarico.forza_orizzontale ||
                    carico.forma == TipoFormaCarico.forza_verticale || carico.forma == TipoFormaCarico.coppia)
                    CalcolaCaricoConcentrato(carico);
            }
            Spiq = SpiqUnif + SpiqLin + SpiqConc;
            Orq = OrqUnif + OrqLin + OrqConc;
            Veq = VeqUnif + VeqLin + VeqConc;
            if (Spiq > 0)
                Lanq = (LaqqUnif + LaqqLin + LaqqConc) / Spiq;
            else
                Lanq = 0;

            // Only the first layer's Spiq is refreshed, from that layer's own sub-totals.
            strato = Strati[0];
            strato.Spiq = strato.SpiqUnif + strato.SpiqLin + strato.SpiqConc;

            SpintaQ.set(Spiq, Orq, Veq, Lanq);
            return;
        }

        /// <summary>
        /// Spreads a uniform surcharge q over every layer as a constant pressure q·sinβ/sin(β +
        /// eps)·ka acting on the whole thickness, with its thrust at mid-layer. For q = 10, beta =
        /// 90°, eps = 0, ka = 1/3 and s = 2: pressure 3.33, thrust 6.67.
        /// </summary>
        private void CalcolaCaricoUniforme(Carico carico)
        {
            double dSpiqU, dCoeff, dZz;
            double dozSomma = 0;
            double epsR = eps_terreno * Math.PI / 180;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                dozSomma += strato._s();
                dCoeff = Math.Sin(beta) / Math.Sin(beta + epsR);
                dSpiqU = carico.q * dCoeff * strato._s() * strato.ka;
                strato.pqunif = carico.q * dCoeff * strato.ka;
                // pq accumulates across loads, while pqunif holds only the current load's
                // pressure.
                strato.pq = strato.pq + strato.pqunif;
                strato.SpiqUnif = strato.SpiqUnif + dSpiqU;
                SpiqUnif = SpiqUnif + dSpiqU;
                OrqUnif = OrqUnif + dSpiqU * Math.Sin(beta - strato._deltaR());
                VeqUnif = VeqUnif + dSpiqU * Math.Cos(beta - strato._deltaR());
                // Mid-layer height above the base: FH minus the depth to the layer's bottom plus
                // half its thickness.
                dZz = FH - dozSomma + strato._s() / 2;
                LaqqUnif = LaqqUnif + dSpiqU * dZz;
            }
        }

        /// <summary>
        /// Calcola la spinta idrostatica
        /// </summary>
        /// <param name="z"></param>
        private void CalcolaSpintaIdrostatica(double z)
        {
            AddLog($"CalcolaSpintaIdrostatica(z={z})");
            // d is the part of z beyond Hmuro − hw, the water column that acts. The thrust is
            // triangular, 0.5·gw·d², with arm d/3 and no vertical part. For gw = 10 and d = 3 this
            // gives 45 at an arm of 1.
            double d = z - (Hmuro - hw);
            if (d > 0)
            {
                strato = Strati[0];
                Spiw = 0.5 * gw * Math.Pow(d, 2);
                FLanw = d / 3;
                FOrw = Spiw;
                strato.pw = gw * d;
                strato.Sw = Spiw;
            }
            else { strato.Sw = FLanw = FOrw = Spiw = strato.pw = 0; }
            SpintaW.set(Spiw, FOrw, 0, FLanw);
        }

        /// <summary>
        /// Calcola l'incremento di spinta dovuto alla coesione
        /// </summary>
        /// <param name="modo"></param>
        private void CalcolaCoesione(int modo)
        {
            // Cohesion lowers the active pressure by 2c·√ka on each cohesive layer. With
            // FlagHwCoes only the part above the water table counts, and fully submerged layers
            // get pc = 0. For c = 5, ka = 0.25 and s = 2: pc = −5 and the thrust is −10 at
            // mid-layer.
            AddLog($"CalcolaCoesione(modo={modo})");
            double dSpic = 0;
            double dLant = 0;
            double dY, dSp, dz;
            double dOrc = 0;
            double dVec = 0;
            double dSomma = 0;
            double dSommaElementare;
            double epsR = eps_terreno * Math.PI / 180;
            Vec = Orc = Swc = Lwc = 0;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                if (FlagHwCoes)
                {
                    if (strato.y <= hw) { strato.pc = 0; continue; }
                    else
                    {
                        if (strato._s() < strato.y - hw) dSommaElementare = strato._s();
                        else dSommaElementare = strato.y - hw;
                    }
                }
                else dSommaElementare = strato._s();
                // Depth is advanced before the cohesionless skip, so the arms of later layers stay
                // measured correctly from the top.
                dSomma += dSommaElementare;
                if (strato._cR() == 0) continue;
                dY = Math.Sqrt(strato.ka); strato.pc = -2 * strato._cR() * dY;
                dSp = -2 * strato._cR() * dSommaElementare * dY;
                dz = FH - dSomma + dSommaElementare / 2;
                dSpic = dSpic + dSp; dLant = dLant + dSp * dz;
                dOrc = dSp * Math.Sin(beta - strato._deltaR());
                strato.Spic = dSp;
                dVec = dSp * Math.Cos(beta - strato._deltaR());
                Orc = Orc + dOrc; Vec = Vec + dVec;
            }
            // With no cohesive contribution the method returns before Spic, Lanc and SpintaC are
            // written, so they keep their earlier values. Vec and Orc have already been zeroed.
            if (dSpic == 0) return;
            Spic = dSpic; Lanc = dLant / Spic;

            SpintaC.set(Spic, Orc, Vec, Lanc);
        }

        /// <summary>
        /// Calcola il prisma di terra gravante sulla sezione di base del muro
        /// </summary>
        private void CalcolaPrismaTerra()
        {
            // Weight and centroid of the soil block over the heel. Psm is the thickness-weighted
            // mean unit weight over the top HParamInt. The block's area and centroid then come
            // from edge-by-edge polygon sums.
            AddLog($"CalcolaPrismaTerra()");
            //scrivo vertici senza caric concentrati in una matrice
            double[,] Vert = new double[5, 2];
            double FArea;
            //Inizializzazione delle variabili
            FPpt = 0;
            Psm = 0;

            if (Strati.Count == 0)
                return;
            //Calcolo il peso unitario di volume medio su altezza opera
            double dHst = 0;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                // Layers are counted only down to HParamInt. For HParamInt = 3 with layers (s = 2,
                // γ = 18) and (s = 2, γ = 20): 36 + 20·1 = 56, so Psm = 18.67.
                if (dHst + strato.s < HParamInt)
                    Psm = Psm + strato._gammaR() * strato.s; else
                    Psm = Psm + strato._gammaR() * (HParamInt - dHst);
                dHst = dHst + strato.s;
                if (dHst >= HParamInt)
                    break;
            }
            Psm = Psm / HParamInt;

            FArea = 0;
            FTxb = FTyb = 0;
            // When Tipo is 1 and both Hestm and Hintm are under 0.005, or Lm is under 0.005, the
            // prism is taken as empty rather than built as a degenerate polygon.
            if ((Tipo == 1 && Hestm < 0.005 && Hintm < 0.005) || (Tipo == 1 && Lm < 0.005))
            { FPpt = FTxb = FTyb = 0; }
            else
            {
                // Five vertices, with the last equal to the first so the polygon closes. The third
                // point sits at x = Lfond and is raised by Lm·tan(eps) when the surface slopes.
                Vert[0, 0] = Vertici[5, 0];
                Vert[0, 1] = Vertici[5, 1];
                Vert[1, 0] = Vertici[4, 0];
                Vert[1, 1] = Vertici[4, 1];
                Vert[2, 0] = Lfond;
                Vert[2, 1] = Vert[1, 1];
                if (eps_terreno != 0)
                {
                    double epsR = eps_terreno * Math.PI / 180;
                    double delta1 = (Lm * Math.Tan(epsR));
                    Vert[2, 1] += delta1;
                }
                Vert[3, 0] = Lfond;
                Vert[3, 1] = Vertici[6, 1];
                Vert[4, 0] = Vert[0, 0];
                Vert[4, 1] = Vert[0, 1];
                for (int i = 0; i < 4; i++)
                {
                    double x1 = Vert[i, 0];
                    double x2 = Vert[i + 1, 0];
                    double y1 = Vert[i, 1];
                    double y2 = Vert[i + 1, 1];
                    // Trapezoid rule per edge gives the signed area and the first moments.
                    // Dividing the moments by the area gives the centroid. The guard below uses
                    // the absolute area because the sign follows the vertex order.
                    FArea += (y1 + y2) * (x2 - x1) / 2;
                    FTxb += (x1 * x1 + x1 * x2 + x2 * x2) * (y1 - y2) / 6;
                    FTyb += (y1 * y1 + y1 * y2 + y2 * y2) * (x2 - x1) / 6;
                }

                double carQ=0;
                for (int i = 1; i <= Carichi.Count; i++)
                {
                    Muro.Carico carico = Carichi[i - 1];
                    if (carico.forma == TipoFormaCarico.uniforme)
                        carQ += carico.q * 1 * Lm;
                }
                FPpq = carQ;

                // ricavo il peso del prisma
                FPpt = FArea * Psm;
                if (Math.Abs(FArea) > 0.00001)
                {
                    FTxb = FTxb / FArea;
                    FTyb = FTyb / FArea;
                }
                else
                {
                    FTxb = 0;
                    FTyb = 0;
                }
            }
        }

        /// <summary>
        /// Calcolo del sovraccarico da sisma
        /// </summary>
        private int CalcolaSpintaSisma()
        {
            // An angle dAlfa derived from FaramSisma is added to the slope and subtracted from
            // beta. Each layer's coefficient is recomputed with these rotated angles, and the
            // first layer uses the sloping-ground form when La is set. Each layer's static thrust
            // Spit + Spic + SpiqUnif is then rescaled from ka to that coefficient times dTv.
            AddLog($"CalcolaSpintaSisma()");
            double eps;
            double dAlfa, dTv, dE, dRrez, dRsismav, dKasv;
            double FaramSisma = 0;
            double dS1, dS2, dScriz;
            double dKsh = 0, dKshLa = 0;
            double dSpitSisma, dPaQ, dPaV;
            double FTbseme = 0;
            PressInerzia = 0;
            Delta = Deltas = Lans = 0;
            SspitOR = SspitVER = 0;
            eps = eps_terreno * Math.PI / 180;
            FaramSisma = (Fs - 2) / 100;
            dAlfa = Math.Atan(FaramSisma);
            dRrez = eps + dAlfa;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                dE = Math.PI / 2 - beta;
                if (La != 0 && i == 1)
                {
                    double dRreq = -dE;
                    dRsismav = beta - dAlfa;
                    double dH = La * Math.Tan(dRrez);
                    double dHs = FH - (Hintv - Hintv * (Alfa * Math.PI / 180));
                    double dY1 = Math.Tan(dRreq) + (La - dH * Math.Tan(dRreq)) * dH / Math.Pow(dHs + dH, 2);
                    double dX1 = Math.Sqrt(Math.Pow((1 - Math.Tan(strato._fiR())), 2) * (1 + dY1 / Math.Tan(strato._fiR())));
                    double FLan11 = Math.Atan(-Math.Tan(strato._fiR()) + dX1);
                    dKshLa = (Math.Tan(FLan11) - dY1) / Math.Tan(FLan11 + strato._fiR());
                }
                else
                {
                    dRsismav = beta - dAlfa;
                    // Same no-solution case as the static coefficient: flag Eps_Sisma, reset hw to
                    // Fhw_True and fall back to the first layer.
                    if (strato._fiR() - dRrez < 0)
                    {
                        strato = Strati[0];
                        hw = Fhw_True;
                        //..non si ha soluzione del problema con la pendenza del terreno impostata
                        SetError(Err.Eps_Sisma);
                    }
                    dS1 = Math.Pow(Math.Sin(dRsismav + strato._fiR()), 2);
                    dS2 = Math.Pow(Math.Sin(dRsismav), 2) * Math.Sin(dRsismav - strato._deltaR());
                    dScriz = Math.Sqrt(Math.Sin(strato._fiR() + strato._deltaR()) * Math.Sin(strato._fiR() - dRrez) / Math.Sin(dRsismav - strato._deltaR()) / Math.Sin(dRsismav + dRrez));
                    dKsh = dS1 / dS2 / Math.Pow(1 + dScriz, 2);
                }
                // dTv depends only on beta and dAlfa. With beta = 90°, dE = 0 and it reduces to
                // cos(dAlfa).
                dTv = Math.Pow(Math.Cos(dE + dAlfa), 2) / Math.Pow(Math.Cos(dE), 2) / Math.Cos(dAlfa);
                dKasv = dKsh;
                ksisma = dKasv;
                if (La != 0 && i == 1) dKasv = dKshLa;
                // Dividing by ka removes the static coefficient so the seismic one can replace it.
                // A layer with ka = 0 yields an infinite or undefined value here.
                dSpitSisma = (strato.Spit + strato.Spic + strato.SpiqUnif) / strato.ka * dKasv * dTv;
                dPaQ = dSpitSisma * Math.Sin(beta - strato._deltaR());
                dPaV = dSpitSisma * Math.Cos(beta - strato._deltaR());
                // Delta gathers only the increment over the static thrust, summed over all layers.
                Delta = Delta + (dSpitSisma - (strato.Spit + strato.Spic + strato.SpiqUnif));
                dSpitSisma = dSpitSisma + dSpitSisma;
                SspitOR = SspitOR + dPaQ; SspitVER = SspitVER + dPaV;
            }
            Lan1 = 2 * FH / 3;
            // Full-height section: inertia of the wall weight Gm and of the soil prism plus
            // surcharge at their centroid heights, and a water term 7·hw²·FaramSisma/12 at
            // 0.401·hw.
            if (FH == Hmuro)
            {
                SIner = Gm * FaramSisma;
                if (PosSper == 1 || bMarc) Laner = FYYb;
                else Laner = Yb;
                SInerT = (FPpt + FPpq) * FaramSisma;
                LanerT = FTyb;
                SFW = 7 * hw * hw * FaramSisma / 12;
                FTbseme = 0.401 * hw;
            }
            else
            {
                // Partial section of height FH. The stem weight is a rectangle Lsommita·FH·Ga
                // acting at FH/2 plus two triangles, widened by the angles Inclv and Inclm, acting
                // at FH/3. Laner is their weighted centroid, and PressInerzia spreads the inertia
                // over FH with the triangle terms doubled.
                double dSigz = Lsommita * FH * Ga;
                double p1 = FH / 2;
                double p2 = FH * Math.Tan(Inclv * Math.PI / 180) * FH / 2 * Ga;
                double p3 = FH / 3;
                double p4 = FH * Math.Tan(Inclm * Math.PI / 180) * FH / 2 * Ga;
                double p5 = FH / 3;
                double pi1 = dSigz + p2 + p4;
                SIner = pi1 * FaramSisma;
                if (pi1 != 0)
                    Laner = (dSigz * p1 + p2 * p3 + p4 * p5) / pi1;
                else
                    Laner = 0;
                if (FH != 0)
                    PressInerzia = FaramSisma / FH * (dSigz + p2 * 2 + p4 * 2);
                else
                    PressInerzia = 0;
                SInerT = 0; LanerT = 0;
            }
            // The combined increment and its arm are formed from FDelta, FSIner, FSInerT and FSFW,
            // each weighted by its arm.
            FDeltas = FDelta + FSIner + FSInerT + FSFW;
            if (FDeltas != 0) FLans = (FDelta * FLan1 + FSIner * FLaner + FSInerT * FLanerT + FSFW * FTbseme) / FDeltas;
            else FLans = 0;
            // Always returns 1.
            return 1;
        }

        /// <summary>
        /// Correzione del valore della spinta
        /// </summary>
        private void CorreggiIncrementoSismico()
        {
            // Recomputes the seismic coefficient per layer as above. When SpNeg is non-zero it
            // scales Spa: there is no increment while FH ≤ AltezzaC, otherwise Spa/ka·k·dTv minus
            // Spa. Each pass overwrites dSpitSism and FDelta, so the last layer's values decide
            // the result.
            double dAlfa, dTv;
            double dH, dHs, dKasv, dKsh = 0, dKshLa = 0, dRreq, dRsismav, dScriz;
            double dSpitSism = 0, dRrez, dE = 0, dS1, dS2, dX1, dY1;
            double eps, Faram1;
            double FTbseme = 0;
            PressInerzia = 0;
            FDelta = FDeltas = FLans = 0;
            eps = eps_terreno * Math.PI / 180;
            Faram1 = (Fs - 2) / 100;
            dAlfa = Math.Atan(Faram1);
            dRrez = eps + dAlfa;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                dE = Math.PI / 2 - beta;
                if (La != 0 && i == 1)
                {
                    dRreq = -dE;
                    dRsismav = beta - dAlfa;
                    dH = La * Math.Tan(dRrez);
                    dHs = FH - (Hintv - Hintv * (FAlfa * Math.PI / 180));
                    dY1 = Math.Tan(dRreq) + (La - dH * Math.Tan(dRreq)) * dH / Math.Pow(dHs + dH, 2);
                    dX1 = Math.Sqrt(Math.Pow((1 - Math.Tan(strato._fiR())), 2) * (1 + dY1 / Math.Tan(strato._fiR())));
                    double dPsi = Math.Atan(-Math.Tan(strato._fiR()) + dX1);
                    dKshLa = (Math.Tan(dPsi) - dY1) / Math.Tan(dPsi + strato._fiR());
                }
                else
                {
                    dRsismav = beta - dAlfa;
                    dS1 = Math.Pow(Math.Sin(dRsismav + strato._fiR()), 2);
                    dS2 = Math.Pow(Math.Sin(dRsismav), 2) * Math.Sin(dRsismav - strato._deltaR());
                    dScriz = Math.Sqrt(Math.Sin(strato._fiR() + strato._deltaR()) * Math.Sin(strato._fiR() - dRrez) / Math.Sin(dRsismav - strato._deltaR()) / Math.Sin(dRsismav + dRrez));
                    dKsh = dS1 / dS2 / Math.Pow(1 + dScriz, 2);
                }
                dTv = Math.Pow(Math.Cos(dE + dAlfa), 2) / Math.Pow(Math.Cos(dE), 2) / Math.Cos(dAlfa);
                dKasv = dKsh;
                ksisma = dKasv;
                if (La != 0 && i == 1) dKasv = dKshLa;
                if (SpNeg != 0 && FH <= AltezzaC)
                {
                    dSpitSism = 0;
                    FDelta = 0;
                }
                else if (SpNeg != 0 && FH > AltezzaC)
                {
                    dSpitSism = Spa / strato.ka * dKasv * dTv;
                    FDelta = dSpitSism - Spa;
                }
            }
            FSspit = dSpitSism;
            // FSIner, FSInerT and FSFW are read as they stand here; CalcolaSpintaSismaNTC08 is
            // where they are written.
            FDeltas = FDelta + FSIner + FSInerT + FSFW;
            if (FDeltas != 0) FLans = (FDelta * FLan1 + FSIner * FLaner + FSInerT * FLanerT + FSFW * FTbseme) / FDeltas;
            else FLans = 0;
        }

        /// <summary>
        /// Seismic thrust of one uniform surcharge per layer, using ks above water and ksw below. A
        /// layer cut by the water table is split into d1 under water and d2 above it. For s = 3, y
        /// − s = 0 and hw = 1: d1 = 1 and d2 = 2.
        /// </summary>
        private void CalcolaCaricoUniformeSisma(Carico carico)
        {
            double dSpiqSisma = 0;
            double eps = eps_terreno * Math.PI / 180;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                double dCoeff = Math.Sin(beta) / Math.Sin(beta + eps);
                if (hw != 0 && hw > strato.y - strato._s() && strato.y > hw)
                {
                    double d1 = hw - (strato.y - strato._s());
                    double d2 = strato._s() - d1;
                    dSpiqSisma = carico.q * dCoeff * (d1 * strato.ksw + d2 * strato.ks);
                }
                else if (hw != 0 && strato.y <= hw) dSpiqSisma = carico.q * dCoeff * strato._s() * strato.ksw;
                else dSpiqSisma = carico.q * dCoeff * strato._s() * strato.ks;
                // Adds into SpiqUnifSisma, so several uniform loads sum per layer.
                strato.SpiqUnifSisma = strato.SpiqUnifSisma + dSpiqSisma;
            }
        }

        /// <summary>
        /// Calcola l'incremento dovuto alla coesione
        /// </summary>
        private void CalcolaCoesioneSisma()
        {
            double dH, dY, dS;
            double eps = eps_terreno * Math.PI / 180;
            for (int i = 0; i < Strati.Count; i++)
            {
                strato = Strati[i];
                // With FlagHwCoes the thickness is clamped to the part above water, between 0 and
                // s. For s = 2 and y − hw = 0.5 it is 0.5; for y − hw = −1 it is 0 and the layer
                // is skipped.
                if (FlagHwCoes) dH = Math.Max(0, Math.Min(strato._s(), strato.y - hw));
                else dH = strato._s();
                if (strato._cR() == 0) continue;
                if (dH == 0) continue;
                // The seismic coefficient ks replaces ka in the 2c·√k reduction.
                dY = Math.Sqrt(strato.ks);
                dS = -2 * strato._cR() * dH * dY;
                strato.SpicSisma = dS;
            }
        }

        /// <summary>
        /// Calcolo della spinta sismica secondo NTC2008
        /// </summary>
        private void CalcolaSpintaSismaNTC08()
        {
            // Seismic coefficients per layer use the angle atan(Kh/(1 + Kv)): ks for dry soil and,
            // with a water table, ksw whose angle is scaled by γ/(γ − 1). Both are multiplied by
            // (1 + Kv). Thrusts then follow the same three water cases as the static method, the
            // surcharge and cohesion helpers add their seismic parts, and FDelta is the seismic
            // total minus the static total.
            double dRsism, dS1, dS2, dScriz, dKash, dkah;
            double deps, dRreq, rw, ruv, ksequ = 0;
            double dHE, dT = 0, dPa, dx2, S = 0;
            double dSpitSisma = 0, dSpitStatica = 0;
            double dtSm, dSlant, dSorz;
            double dsigz;
            double FTbseme = 0;
            PressInerzia = 0;
            FSspit = FDelta = FDeltas = FLans = 0;
            FSspitOR = FSspitVER = 0;
            double dALFA = eps_terreno * Math.PI / 180;
            double drez = Math.Atan(Kh / (1 + Kv));
            double dRtot = dALFA + drez;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                dRsism = beta - drez;
                if ((strato._fiR() - dRtot) < 0)
                {
                    // The fallback to the first layer and the hw reset happen only when
                    // CombinazioniMuro has entries; the error is set either way.
                    if (CombinazioniMuro.Count > 0)
                    {
                        strato = Strati[0];
                        hw = Fhw_True;
                    }
                    SetError(Err.Eps_Sisma.ToString());
                }
                dS1 = Math.Pow(Math.Sin(dRsism + strato._fiR()), 2);
                dS2 = Math.Cos(drez) * Math.Pow(Math.Sin(beta), 2) * Math.Sin(dRsism - strato._deltaR());
                dScriz = Math.Sqrt(Math.Sin(strato._fiR() + strato._deltaR()) * Math.Sin(strato._fiR() - dRtot) / Math.Sin(dRsism - strato._deltaR()) / Math.Sin(beta + dALFA));
                dKash = dS1 / dS2 / Math.Pow(1 + dScriz, 2);
                dkah = dKash * (1 + Kv);
                ksisma = dkah;
                strato.ks = dkah;
                if (hw != 0)
                {
                    // For γ = 20, Kh = 0.1 and Kv = 0, deps = atan(0.105), so submerged soil sees
                    // a larger seismic angle than the dry soil's atan(0.1).
                    deps = Math.Atan(strato._gammaR() / (strato._gammaR() - 1) * Kh / (1 + Kv));
                    dRreq = beta - deps;
                    rw = dALFA + deps;
                    dS1 = Math.Pow(Math.Sin(dRreq + strato._fiR()), 2);
                    dS2 = Math.Cos(deps) * Math.Pow(Math.Sin(beta), 2) * Math.Sin(dRreq - strato._deltaR());
                    dScriz = Math.Sqrt(Math.Sin(strato._fiR() + strato._deltaR()) * Math.Sin(strato._fiR() - rw) / Math.Sin(dRreq - strato._deltaR()) / Math.Sin(beta + dALFA));
                    ruv = dS1 / dS2 / Math.Pow(1 + dScriz, 2);
                    ksequ = ruv * (1 + Kv);
                    strato.ksw = ksequ;
                }
                // spinta attiva e sismica sul terreno
                if (i > 1)
                {
                    Muro.StratoTerreno s1 = Strati[i - 2];
                    // Ka(i)
                    dHE = s1._gammaR() / strato._gammaR() * (s1._s() + dT);
                }
                else
                {
                    // Ka(1)
                    dHE = 0;
                }
                if (hw != 0 && hw > strato.y - strato._s() && strato.y > hw)
                {
                    if (strato.y - hw == 0) dPa = 0;
                    else dPa = 0.5 * strato._gammaR() * Math.Pow(strato.y - hw, 2) * ksisma * (1 + 2 * dHE / (strato.y - hw));

                    S += dPa;
                    dT = dHE;
                    // Strato saturo
                    // Ka(i)
                    dHE = strato._gammaR() / (strato._gammaR() - 1) * (strato.y - hw + dT);
                    // come sopra ma per il tratto hw-(the.y-St(i).s)
                    dx2 = 0.5 * (strato._gammaR() - 1) * Math.Pow(hw - (strato.y - strato._s()), 2) * (ksequ + ksisma * 2 * dHE / (hw - (strato.y - strato._s())));
                    // The submerged part applies ksequ to its own weight and ksisma to the carried
                    // height dHE.
                    S += dx2;
                    dT = dHE;
                }
                else if (hw != 0 && strato.y <= hw)
                {
                    if (strato._s() > 0) dPa = 0.5 * (strato._gammaR() - 1) * Math.Pow(strato._s(), 2) * ksequ * (1 + 2 * dHE / strato._s());
                    else dPa = 0;
                    S += dPa;
                    dT = dHE;
                }
                else
                {
                    // Dry soil
                    if (strato._s() > 0) dPa = 0.5 * strato._gammaR() * Math.Pow(strato._s(), 2) * ksisma * (1 + 2 * dHE / strato._s());
                    else dPa = 0;
                    S += dPa;
                    // forza direttamente spingente
                    dT = dHE;
                }
                // S is never reset between layers, so each layer's SpitSisma holds the running
                // total from the top down to that layer.
                strato.SpitSisma = S;
            }
            // incremento di spinta sismica dato dai carichi sul terreno
            for (int i = 1; i <= Carichi.Count; i++)
            {
                Muro.Carico carico = Carichi[i - 1];
                if (carico.forma == TipoFormaCarico.uniforme)
                    CalcolaCaricoUniformeSisma(carico);
            }
            // Calcolo del contributo della coesione
            CalcolaCoesioneSisma();
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                // The per-layer seismic total takes SpiqLin and SpiqConc unchanged from the static
                // sub-totals.
                dtSm = strato.SpitSisma + strato.SpicSisma + strato.SpiqUnifSisma + strato.SpiqLin + strato.SpiqConc;
                dSlant = dtSm * Math.Sin(beta - strato._deltaR());
                dSorz = dtSm * Math.Cos(beta - strato._deltaR());
                dSpitSisma = dSpitSisma + dtSm;
                FSspitOR = FSspitOR + dSlant;
                FSspitVER = FSspitVER + dSorz;
                FSspit = dSpitSisma;
                dSpitStatica = dSpitStatica + (strato.Spit + strato.Spic + strato.SpiqUnif + strato.SpiqLin + strato.SpiqConc);
                // After the loop FDelta is the seismic total minus the static total over all
                // layers.
                FDelta = FSspit - dSpitStatica;
            }
            if (FH == Hmuro)
            {
                FSIner = Gm * Kh;
                if (FPosSper > 0 || bMarc) FLaner = FYYb;
                else FLaner = Yb;
                FSInerT = (FPpt + FPpq) * Kh;
                FLanerT = FTyb;
                FSFW = 7 * hw * hw * Kh / 12;
                FTbseme = 0.401 * hw;
                // Vertical inertia uses Kv on the same weights as the horizontal terms.
                InerVPm = Gm * Kv;
                InerVPt = (FPpt + FPpq) * Kv;
            }
            else
            {
                dsigz = Lsommita * FH * Ga;
                double p1 = FH / 2;
                double p2 = FH * Math.Tan(Inclv * Math.PI / 180) * FH / 2 * Ga;
                double p3 = FH / 3;
                double p4 = FH * Math.Tan(Inclm * Math.PI / 180) * FH / 2 * Ga;
                double p5 = FH / 3;
                double pi1 = dsigz + p2 + p4;
                FSIner = pi1 * Kh;
                if (pi1 != 0) FLaner = (dsigz * p1 + p2 * p3 + p4 * p5) / pi1;
                else FLaner = 0;
                if (FH != 0) PressInerzia = Kh / FH * (dsigz + p2 * 2 + p4 * 2);
                else PressInerzia = 0;
                FSInerT = 0; FLanerT = 0;
                InerVPm = pi1 * Kv;
                InerVPt = 0;
            }
            // Here FDeltas holds only the inertia terms, with arm FLans.
            FDeltas = FSIner + FSInerT + FSFW;
            if (FDeltas != 0) FLans = (FSIner * FLaner + FSInerT * FLanerT + FSFW * FTbseme) / FDeltas;
            else FLans = 0;
            // SpintaS is stored with arm 0, and SpintaDelta stores FDelta as both its total and
            // its horizontal part.
            SpintaS.set(FSspit, FSspitOR, FSspitVER, 0);
            SpintaDelta.set(FDelta, FDelta, 0, 0);
            SpintaDeltas.set(FDeltas, FDeltas, 0, FLans);
        }

        /// <summary>
        /// Calcola l'incremento di spinta passiva
        /// </summary>
        private void CalcolaSpintaPassiva()
        {
            // Coulomb-form passive coefficient for a vertical face and level ground, using the
            // foundation layer's φ and δ. For φ = 30° and δ = 0: dS1 = 0.75, dS2 = 1, dS3 = (1 −
            // 0.5)² = 0.25, so c1 = 3. The unit weight and the δ used for the components come from
            // the last layer in Strati.
            double dYYpp1, beta1, dS1, dS2, dS3;
            double dAlfap = 0;
            beta1 = Math.PI / 2;
            double q = StratoFond._fiR();
            double d = StratoFond._deltaR();
            dS1 = Math.Pow(Math.Sin(beta1 - q), 2);
            dS2 = Math.Pow(Math.Sin(beta1), 2) * Math.Sin(beta1 + d);
            dS3 = Math.Pow(1 - Math.Sqrt(Math.Sin(q + d) * Math.Sin(q + dAlfap) / (Math.Sin(beta1 + d) * Math.Sin(beta1 + dAlfap))), 2);
            double c1 = dS1 / (dS2 * dS3);
            FSpip = Strati[Strati.Count - 1]._gammaR() * HPiede * HPiede * c1 / 2;
            if (FCrp > 0.001)
            {
                // Cohesion adds 2·c·HPiede·√c1, but only when FCrp exceeds 0.001.
                FSpip = FSpip + 2 * FCrp * HPiede * Math.Sqrt(c1);
            }
            // PercSpip scales both the friction and cohesion terms, and the arm is fixed at
            // HPiede/3.
            FSpip = FSpip * PercSpip;
            dYYpp1 = HPiede / 3;
            FLap = dYYpp1;
            // Horizontal part uses cos δ and vertical part uses sin δ, the reverse of the active
            // split on beta − δ.
            FPiph = FSpip * Math.Cos(Strati[Strati.Count - 1]._deltaR());
            FPipv = FSpip * Math.Sin(Strati[Strati.Count - 1]._deltaR());

            SpintaP.set(FSpip, FPiph, FPipv, dYYpp1);
            return;
        }
    }
}
