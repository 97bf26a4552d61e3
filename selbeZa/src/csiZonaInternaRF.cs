/*
 * Models an indoor zone of the structure and computes its share of each lightning risk. Inputs are
 * stored flags, counts, money values and labels chosen from fixed lists, and each label maps to a
 * coefficient through ExtStrings.lookup with a value array kept parallel to its list. The calcR…L…
 * methods combine those coefficients with occupancy fractions or value ratios. calcRa and calcRb
 * multiply them by Nd and the structure's probabilities, while calcRc to calcRz sum over the
 * internal systems that serve this zone, in some cases using their line's NL and NDJ. forcesUpdate
 * writes coefficients and loss terms into stored variables that the hidden properties return.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiZonaInternaRF : csiObject
    {
        public const string catZona = "A) Zona";
        public const string catRischio1 = "R1) Rischio perdita di vite umane";
        public const string catRischio2 = "R2) Rischio perdita di servizio pubblico";
        public const string catRischio3 = "R3) Rischio perdita di patrimonio culturale";
        public const string catRischio4 = "R4) Rischio perdita economica";
        public const string catMisure = "S) Misure di prevenzione";
        public const string catRisultati = "T) Risultati";
        /// <summary>
        /// Parallel to _ListofTipoPavimento, with four entries; the coefficient at index i belongs
        /// to the label at index i.
        /// </summary>
        private double[] _Rt = { 0.01, 0.001, 0.0001, 0.00001 };
        /// <summary>
        /// Parallel to _ListofRidMP. Explosion risk and no protection both give 1, manual measures
        /// give 0.5 and automatic systems give 0.2.
        /// </summary>
        private double[] _Rp = { 1, 1, 0.5, 0.2 };
        /// <summary>
        /// Parallel to the seven entries of _ListofRidRI. The last value is 0, for no fire or
        /// explosion risk, and it zeroes every loss that multiplies by rf.
        /// </summary>
        private double[] _Rf = { 1, 0.1, 0.001, 0.1, 0.01, 0.001, 0 };
        /// <summary>
        /// Parallel to _ListofRisPart; the medium-panic and evacuation labels both map to 5.
        /// </summary>
        private double[] _Hz = { 1, 2, 5, 5, 10 };
        /// <summary>
        /// _R2Lo and _R2Lf both pair with the two-entry _ListofRisDanni. The same label therefore
        /// yields 0.01 as R2Lo but 0.1 as R2Lf.
        /// </summary>
        private double[] _R2Lo = { 0.01, 0.001 };
        private double[] _R2Lf = { 0.1, 0.01 };
        /// <summary>
        /// _R4Lf pairs with _ListofRisDanni2 and _R4Lo with _ListofRisDanni3, four entries each.
        /// </summary>
        private double[] _R4Lf = { 1, 0.5, 0.2, 0.1 };
        private double[] _R4Lo = { 0.1, 0.01, 0.001, 0.0001 };
        /// <summary>
        /// Reassigned by each structure getter that tests it, so it only carries the structure
        /// found by the latest call.
        /// </summary>
        private csiStrutturaRF _str = null;

        public csiZonaInternaRF(csiComponent component) : base(component)
        {

        }
        public csiZonaInternaRF(csiComponent component, int index) : base(component, index)
        {
        }
        public csiZonaInternaRF(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Stores no derived values. The cached coefficients come from the label setters and
        /// forcesUpdate.
        /// </summary>
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies the object the component returns for this type; Num is overwritten on the
            // next line.
            copyFrom(component.getObject(csiType()));
            Num = Convert.ToInt32(component.getNextName(csiType(), "Num", ""));
        }
        public override string objectName()
        {
            return "ZonaInternaRF";
        }
        public override int csiType()
        {
            return csiElements.edsESMalg_RF_Zona;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override int getIcon(int mode)
        {
            return (int)ebiIcons.bitmapIndex.ie_ZonaInterna;
        }
        /// <summary>
        /// Builds a zone from 25 positional strings. Indexes 0 to 6 are the booleans RFE, ROL, RAL
        /// and PTA0 to PTA3; 7, 8 and 15 are integers; 18 to 22 are money values; the rest are
        /// positions in the matching label lists. Any parse failure or bad index, a short array
        /// included, is rethrown as one generic exception, so the zone never reaches addNewObject.
        /// </summary>
        public static void add(csiComponent component,string[] parameters)
        {
            csiZonaInternaRF zone = new csiZonaInternaRF(component);
            zone.createDataRow();
            zone.setDefault();
            try
            {
                // Numbers the zone one past the component's count of zones of this type, replacing
                // the number from setDefault.
                zone.Num = component.getDataCount(csiElements.edsESMalg_RF_Zona) + 1;
                zone.RFE = Convert.ToBoolean(parameters[0]);
                zone.ROL = Convert.ToBoolean(parameters[1]);
                zone.RAL = Convert.ToBoolean(parameters[2]);
                zone.PTA0 = Convert.ToBoolean(parameters[3]);
                zone.PTA1 = Convert.ToBoolean(parameters[4]);
                zone.PTA2 = Convert.ToBoolean(parameters[5]);
                zone.PTA3 = Convert.ToBoolean(parameters[6]);
                zone.R1nz = Convert.ToInt32(parameters[7]);
                zone.R1tz = Convert.ToInt32(parameters[8]);
                // Indexes 9 and 10 choose labels from _ListofRD2 and _ListofRD3. The label is
                // stored, not the index.
                zone.R1Lf = _ListofRD2[Convert.ToInt16(parameters[9])];
                zone.R1Lo = _ListofRD3[Convert.ToInt16(parameters[10])];
                zone.rt = _ListofTipoPavimento[Convert.ToInt16(parameters[11])];
                zone.rp = _ListofRidMP[Convert.ToInt16(parameters[12])];
                zone.rf = _ListofRidRI[Convert.ToInt16(parameters[13])];
                zone.hz = _ListofRisPart[Convert.ToInt16(parameters[14])];
                zone.R2nz = Convert.ToInt32(parameters[15]);
                // R2Lf and R2Lo both index _ListofRisDanni, taking parameters 16 and 17.
                zone.R2Lf = _ListofRisDanni[Convert.ToInt16(parameters[16])];
                zone.R2Lo = _ListofRisDanni[Convert.ToInt16(parameters[17])];
                zone.R3cz = Convert.ToDouble(parameters[18]);
                zone.R4Ca = Convert.ToDouble(parameters[19]);
                zone.R4Cb = Convert.ToDouble(parameters[20]);
                zone.R4Cc = Convert.ToDouble(parameters[21]);
                zone.R4Cs = Convert.ToDouble(parameters[22]);
                zone.R4Lf = _ListofRisDanni2[Convert.ToInt16(parameters[23])];
                zone.R4Lo = _ListofRisDanni3[Convert.ToInt16(parameters[24])];
            }
            catch
            {
                throw new Exception("formato zona interna errata");
            }
            component.addNewObject(zone);
        }

        public csiStrutturaRF getStruttura()
        {
            // Always asks for structure index 1 of the structure type, so every zone shares the
            // same structure figures.
            return (csiStrutturaRF)component.getObject(csiElements.edsESMalg_RF_Struttura, 1);
        }
        /// <summary>
        /// Returns the D2 coefficients parallel to _ListofRD2; when the structure's VersIta flag is
        /// on, every value is a tenth of the base set, so 0.1 becomes 0.01. The structure must
        /// exist, because its result is dereferenced without a check.
        /// </summary>
        private double[] getR1LfValues()
        {
            double[] Rx = { 0.1, 0.1, 0.05, 0.02, 0.01 };
            if (getStruttura().VersIta)
                Rx = new double[] { 0.01, 0.01, 0.005, 0.002, 0.001 };
            return Rx;
        }
        /// <summary>
        /// Applies the same VersIta switch to the three D3 coefficients parallel to _ListofRD3.
        /// </summary>
        private double[] getR1LoValues()
        {
            double[] Rx = { 0.1, 0.01, 0.001 };
            if (getStruttura().VersIta)
                Rx = new double[] { 0.01, 0.001, 0.0001 };
            return Rx;
        }
        public double getR1Lf()
        {
            // Each get… coefficient method pairs a stored label with its list and value array in
            // the same order. Editing one array without the other shifts every mapping.
            return ExtStrings.lookup(R1Lf, _ListofRD2, getR1LfValues());
        }
        public double getR1Lo()
        {
            return ExtStrings.lookup(R1Lo.ToString(), _ListofRD3.ToArray(), getR1LoValues());
        }
        public double getR2Lf()
        {
            return ExtStrings.lookup(R2Lf.ToString(), _ListofRisDanni.ToArray(), _R2Lf);
        }
        public double getR2Lo()
        {
            return ExtStrings.lookup(R2Lo.ToString(), _ListofRisDanni.ToArray(), _R2Lo);
        }
        /// <summary>
        /// R3 reuses the R1 label list and D2 values, VersIta scaling included.
        /// </summary>
        public double getR3Lf()
        {
            return ExtStrings.lookup(R3Lf.ToString(), _ListofRD2.ToArray(), getR1LfValues());
        }
        public double getR4Lf()
        {
            return ExtStrings.lookup(R4Lf.ToString(), _ListofRisDanni2.ToArray(), _R4Lf);
        }
        public double getR4Lo()
        {
            return ExtStrings.lookup(R4Lo.ToString(), _ListofRisDanni3.ToArray(), _R4Lo);
        }

        /// <summary>
        /// These structure readers return 0 when no structure exists, which drives percPersone and
        /// the ratio-based losses to 0.
        /// </summary>
        public int getR1nt()
        {
            return ((_str = getStruttura()) != null) ? _str.R1nt : 0;
        }
        public int getR1lfe()
        {
            return ((_str = getStruttura()) != null) ? _str.R1Lfe : 0;
        }
        public int getR1te()
        {
            return ((_str = getStruttura()) != null) ? _str.R1te : 0;
        }
        public int getR2nt()
        {
            return ((_str = getStruttura()) != null) ? _str.R2nt : 0;
        }
        public int getR3ct()
        {
            return ((_str = getStruttura()) != null) ? _str.R3ct : 0;
        }
        public int getR4ct()
        {
            return ((_str = getStruttura()) != null) ? _str.R4ct : 0;
        }
        public int getR4ce()
        {
            return ((_str = getStruttura()) != null) ? _str.R4ce : 0;
        }
        public int getR4lfe()
        {
            return ((_str = getStruttura()) != null) ? _str.R4Lfe : 0;
        }
        public double getRt()
        {
            // Same lookup as the rt setter uses for crt.
            return ExtStrings.lookup(rt, _ListofTipoPavimento, _Rt);
        }
        public double getRp()
        {
            return ExtStrings.lookup(rp.ToString(), _ListofRidMP.ToArray(), _Rp);
        }
        public double getRf()
        {
            return ExtStrings.lookup(rf.ToString(), _ListofRidRI.ToArray(), _Rf);
        }
        public double gethz()
        {
            return ExtStrings.lookup(hz.ToString(), _ListofRisPart.ToArray(), _Hz);
        }

        /// <summary>
        /// Signs divide by 10, insulation and ground equipotential by 100 each, and PTA3 zeroes the
        /// product in calcPTA.
        /// </summary>
        public double calcPTA0()
        {
            return (!PTA0) ? 1.0 : 0.1;
        }
        public double calcPTA1()
        {
            return (!PTA1) ? 1.0 : 0.01;
        }
        public double calcPTA2()
        {
            return (!PTA2) ? 1.0 : 0.01;
        }
        public double calcPTA3()
        {
            return (PTA3) ? 0 : 1;
        }
        /// <summary>
        /// Example: PTA0 and PTA2 set give 0.1 × 1 × 0.01 × 1 = 0.001.
        /// </summary>
        public double calcPTA()
        {
            return calcPTA0() * calcPTA1() * calcPTA2() * calcPTA3();
        }
        /// <summary>
        /// Unlike the readers above, getNd and getNm dereference the structure directly and need it
        /// present.
        /// </summary>
        public double getNd()
        {
            return getStruttura().Nd;
        }
        public double getNm()
        {
            return getStruttura().Nm;
        }
        public double calcPA()
        {
            // Example: a PTA of 0.001 with a structure PB of 0.2 gives 0.0002; without a
            // structure, PB reads 0 and so does PA.
            return calcPTA() * getPb();
        }
        public double getPb()
        {
            return ((_str = getStruttura()) != null) ? _str.getPB() : 0.0;
        }
        /// <summary>
        /// Gives the share of the structure's people who are in this zone, using double division,
        /// and 0 when the structure total is 0. Example: 5 of 20 gives 0.25.
        /// </summary>
        public double percPersone()
        {
            int nt = getR1nt();
            return (nt == 0) ? 0.0 : R1nz / (double)nt;
        }
        /// <summary>
        /// Divides the hours present by the 8760 hours of a 365-day year, so 876 h gives 0.1.
        /// </summary>
        public double percPresenza()
        {
            return (double)R1tz / 8760;
        }
        /// <summary>
        /// These wrappers turn stored inputs and structure totals into doubles for the ratios
        /// below.
        /// </summary>
        public double utentiServiti()
        {
            return R2nz;
        }
        public double utentiTotali()
        {
            return getR2nt();
        }
        public double valorePatrimonioCulturale()
        {
            return (double)R3cz;
        }
        public double valoreAnimali()
        {
            return (double)R4Ca;
        }
        public double valoreEdificio()
        {
            return (double)R4Cb;
        }
        public double valoreContenuto()
        {
            return (double)R4Cc;
        }
        public double valoreImpianti()
        {
            return (double)R4Cs;
        }
        /// <summary>
        /// valoreStruttura and valoreStrutturaImpianti are the structure totals R3ct and R4ct,
        /// which serve as denominators.
        /// </summary>
        public double valoreStruttura()
        {
            return getR3ct();
        }
        public double valoreStrutturaImpianti()
        {
            return getR4ct();
        }
        /// <summary>
        /// Touch and step loss: floor coefficient × 0.01 × persons share × time share. Example:
        /// Marmo,ceramica with 0.25 and 0.1 gives 0.001 × 0.01 × 0.25 × 0.1 = 2.5e-7. It feeds
        /// calcRa and calcRu.
        /// </summary>
        public double calcR1LAU()
        {
            return ExtStrings.lookup(rt, _ListofTipoPavimento, _Rt) * R1LT * percPersone() * percPresenza();
        }
        /// <summary>
        /// Physical damage loss: protection × fire risk × hazard × D2 × occupancy. Example: 0.5 ×
        /// 0.01 × 2 × 0.01 × 0.025 = 2.5e-6.
        /// </summary>
        public double calcR1LBV()
        {
            double Rp = ExtStrings.lookup(rp.ToString(), _ListofRidMP.ToArray(), _Rp);
            double Rf = ExtStrings.lookup(rf.ToString(), _ListofRidRI.ToArray(), _Rf);
            double Hz = ExtStrings.lookup(hz.ToString(), _ListofRisPart.ToArray(), _Hz);
            double Lf = ExtStrings.lookup(R1Lf, _ListofRD2.ToArray(), getR1LfValues());
            double PP = percPersone() * percPresenza();
            return Rp * Rf * Hz * Lf * PP;
        }
        /// <summary>
        /// Counted only when RFE is set: structure Lfe × te / 8760. Dividing by 8760.0 keeps the
        /// integer te from truncating to 0.
        /// </summary>
        public double calcR1LBVE()
        {
            if (!RFE)
                return 0.0;
            return (getR1lfe() * (getR1te() / 8760.0));
        }
        /// <summary>
        /// This total is the risk 1 loss used by calcRb and calcRv.
        /// </summary>
        public double calcR1LBVT()
        {
            return calcR1LBV() + calcR1LBVE();
        }
        /// <summary>
        /// Failure loss of internal systems, counted only when ROL is set: the D3 coefficient ×
        /// occupancy. calcRc, calcRm, calcRw and calcRz all share it.
        /// </summary>
        public double calcR1LCMWZ()
        {
            if (!ROL)
                return 0.0;
            double Lo = ExtStrings.lookup(R1Lo, _ListofRD3.ToArray(), getR1LoValues());
            double PP = percPersone() * percPresenza();
            return Lo * PP;
        }
        /// <summary>
        /// Public service loss scaled by served users over structure users. A zero in either count
        /// returns 0, which also avoids dividing by zero.
        /// </summary>
        public double calcR2LBV()
        {
            double US = utentiServiti();
            double UT = utentiTotali();
            if (US == 0.0 || UT == 0.0)
                return 0.0;
            else
                return ExtStrings.lookup(rp.ToString(), _ListofRidMP.ToArray(), _Rp) *
                        ExtStrings.lookup(rf.ToString(), _ListofRidRI.ToArray(), _Rf) *
                        ExtStrings.lookup(R2Lf.ToString(), _ListofRisDanni.ToArray(), _R2Lf) * US / UT;
        }
        /// <summary>
        /// Failure counterpart of calcR2LBV, using the R2Lo coefficient with the same user ratio
        /// and zero guard.
        /// </summary>
        public double calcR2LCMWZ()
        {
            double US = utentiServiti();
            double UT = utentiTotali();
            if (US == 0.0 || UT == 0.0)
                return 0.0;
            else
                return ExtStrings.lookup(R2Lo.ToString(), _ListofRisDanni.ToArray(), _R2Lo) * US / UT;
        }
        /// <summary>
        /// Uses the stored cR3Lf instead of a fresh lookup, so the result reflects R3Lf as of the
        /// last forcesUpdate. It returns 0 when the zone or structure value is 0.
        /// </summary>
        public double calcR3LBV()
        {
            double RP = valorePatrimonioCulturale();
            double RT = valoreStruttura();
            if (RP == 0.0 || RT == 0.0)
                return 0.0;
            else
                return ExtStrings.lookup(rp.ToString(), _ListofRidMP.ToArray(), _Rp) *
                        ExtStrings.lookup(rf.ToString(), _ListofRidRI.ToArray(), _Rf) *
                        cR3Lf * RP / RT;
        }
        /// <summary>
        /// Counted only when RAL is set and both values are nonzero: floor coefficient × 0.01 ×
        /// animal value / structure value. Example: 0.01 × 0.01 × 200 / 1000 = 2e-5.
        /// </summary>
        public double calcR4LAU()
        {
            if (!RAL)
                return 0.0;
            double Ca = valoreAnimali();
            double Ci = valoreStrutturaImpianti();
            if (Ca == 0.0 || Ci == 0.0)
                return 0.0;
            else
                return ExtStrings.lookup(rt, _ListofTipoPavimento, _Rt) * R4LT * Ca / Ci;
        }
        /// <summary>
        /// The sum of animals, building, contents and systems over the structure value, times three
        /// coefficients. Example: (0 + 100 + 50 + 50) / 1000 = 0.2, then 0.2 × 1 × 0.01 × 0.1 =
        /// 0.0002.
        /// </summary>
        public double calcR4LBV()
        {
            double Ci = valoreStrutturaImpianti();
            if (Ci == 0.0)
                return 0.0;
            else
                return ExtStrings.lookup(rp.ToString(), _ListofRidMP.ToArray(), _Rp) *
                        ExtStrings.lookup(rf.ToString(), _ListofRidRI.ToArray(), _Rf) *
                        ExtStrings.lookup(R4Lf.ToString(), _ListofRisDanni2.ToArray(), _R4Lf) *
                        ((valoreAnimali() + valoreEdificio() + valoreContenuto() + valoreImpianti()) / Ci);
        }
        /// <summary>
        /// No flag gates this term; only a zero structure value returns 0. The int ce is divided by
        /// the double Ci, so the ratio is not truncated.
        /// </summary>
        public double calcR4LBVE()
        {
            double Ci = valoreStrutturaImpianti();
            if (Ci == 0.0)
                return 0.0;
            return getR4lfe() * (getR4ce() / Ci);
        }
        public double calcR4LBVT()
        {
            return calcR4LBV() + calcR4LBVE();
        }
        /// <summary>
        /// Risk 4 failure loss counts only the systems value R4Cs over the structure value.
        /// </summary>
        public double calcR4LCMWZ()
        {
            double Ci = valoreStrutturaImpianti();
            if (Ci == 0.0)
                return 0.0;
            else
                return ExtStrings.lookup(R4Lo.ToString(), _ListofRisDanni3.ToArray(), _R4Lo) * (R4Cs / Ci);
        }
        /// <summary>
        /// Touch and step risk, Nd × PA × loss, for indexes 1 and 4 only. Nd is read first, so a
        /// missing structure fails even for index 2.
        /// </summary>
        public double calcRa(int R)
        {
            double ND = getNd();
            double PA = calcPA();
            if (R == 1)
                return ND * PA * calcR1LAU();
            else if (R == 2)
                return 0.0; //no animali
            else if (R == 3)
                return 0.0; //no animali
            else if (R == 4)
                return ND * PA * calcR4LAU();
            else
                return 0.0;
        }
        /// <summary>
        /// Every index from 1 to 4 has a physical damage term, Nd × PB × the matching loss; other
        /// indexes give 0.
        /// </summary>
        public double calcRb(int R)
        {
            double ND = getNd();
            double PB = getPb();
            if (R == 1)
                return ND * PB * calcR1LBVT();
            else if (R == 2)
                return ND * PB * calcR2LBV();
            else if (R == 3)
                return ND * PB * calcR3LBV();
            else if (R == 4)
                return ND * PB * calcR4LBVT();
            else
                return 0.0;
        }
        /// <summary>
        /// Sums Nd × PC × failure loss over each internal system whose serveZona accepts this
        /// zone's Num. A null list gives 0, and index 3 adds nothing.
        /// </summary>
        public double calcRc(int R)
        {
            double rc = 0.0;
            double ND = getNd();
            csiObject[] impList = component.getObjects(csiElements.edsESMalg_RF_Impianto);
            if (impList != null)
            {
                foreach (csiObject source in impList)
                {
                    // Each object of the system type is cast directly, so the list must hold only
                    // csiImpiantoInternoRF objects.
                    csiImpiantoInternoRF imp2 = (csiImpiantoInternoRF)(source);
                    if (!imp2.serveZona(Num))
                        continue;
                    double PC = imp2.calcPC();
                    if (R == 1)
                        rc += ND * PC * calcR1LCMWZ();
                    else if (R == 2)
                        rc += ND * PC * calcR2LCMWZ();
                    else if (R == 4)
                        rc += ND * PC * calcR4LCMWZ();
                }
            }
            return rc;
        }
        /// <summary>
        /// Same loop as calcRc, with each system's PM in place of PC.
        /// </summary>
        public double calcRm(int R)
        {
            double rm = 0.0;
            double ND = getNd();
            csiObject[] impList = component.getObjects(csiElements.edsESMalg_RF_Impianto);
            if (impList != null)
            {
                foreach (csiObject source in impList)
                {
                    csiImpiantoInternoRF imp2 = (csiImpiantoInternoRF)(source);
                    if (!imp2.serveZona(Num))
                        continue;
                    double PM = imp2.calcPM();
                    if (R == 1)
                        rm += ND * PM * calcR1LCMWZ();
                    else if (R == 2)
                        rm += ND * PM * calcR2LCMWZ();
                    else if (R == 4)
                        rm += ND * PM * calcR4LCMWZ();
                }
            }
            return rm;
        }
        /// <summary>
        /// For each served system, finds the line whose Numero matches the system's Linea and adds
        /// (NL + NDJ) × PU × touch loss for indexes 1 and 4. A system with no matching line
        /// contributes nothing. calcRv, calcRw and calcRz follow this pattern without Nd.
        /// </summary>
        public double calcRu(int R)
        {
            double ru = 0.0;
            csiObject[] impList = component.getObjects(csiElements.edsESMalg_RF_Impianto);
            if (impList != null)
            {
                foreach (csiObject source in impList)
                {
                    csiImpiantoInternoRF imp2 = (csiImpiantoInternoRF)(source);
                    if (!imp2.serveZona(Num))
                        continue;
                    double PU = imp2.calcPU();
                    // Looks the line up by the system's Linea number converted to text.
                    csiLineaRF Linea = (csiLineaRF)component.getObject(csiElements.edsESMalg_RF_Linea, "Numero", imp2.Linea.ToString());
                    if (Linea != null)
                    {
                        double NL = Linea.NL;
                        double NDJ = Linea.NDJ;
                        if (R == 1)
                            ru += (NL + NDJ) * PU * calcR1LAU();
                        else if (R == 4)
                            ru += (NL + NDJ) * PU * calcR4LAU();
                    }
                }
            }
            return ru;
        }
        /// <summary>
        /// Same line lookup with PV and the physical damage losses, covering all four indexes.
        /// </summary>
        public double calcRv(int R)
        {
            double rv = 0.0;
            csiObject[] impList = component.getObjects(csiElements.edsESMalg_RF_Impianto);
            if (impList != null)
            {
                foreach (csiObject source in impList)
                {
                    csiImpiantoInternoRF imp2 = (csiImpiantoInternoRF)(source);
                    if (!imp2.serveZona(Num))
                        continue;
                    double PV = imp2.calcPV();
                    csiLineaRF Linea = (csiLineaRF)component.getObject(csiElements.edsESMalg_RF_Linea, "Numero", imp2.Linea.ToString());
                    if (Linea != null)
                    {
                        double NL = Linea.NL;
                        double NDJ = Linea.NDJ;
                        if (R == 1)
                            rv += (NL + NDJ) * PV * calcR1LBVT();
                        else if (R == 2)
                            rv += (NL + NDJ) * PV * calcR2LBV();
                        else if (R == 3)
                            rv += (NL + NDJ) * PV * calcR3LBV();
                        else if (R == 4)
                            rv += (NL + NDJ) * PV * calcR4LBVT();
                    }
                }
            }
            return rv;
        }
        /// <summary>
        /// Same line lookup with PW and the failure losses, for indexes 1, 2 and 4.
        /// </summary>
        public double calcRw(int R)
        {
            double rw = 0.0;
            csiObject[] impList = component.getObjects(csiElements.edsESMalg_RF_Impianto);
            if (impList != null)
            {
                foreach (csiObject source in impList)
                {
                    csiImpiantoInternoRF imp2 = (csiImpiantoInternoRF)(source);
                    if (!imp2.serveZona(Num))
                        continue;
                    double PW = imp2.calcPW();
                    csiLineaRF Linea = (csiLineaRF)component.getObject(csiElements.edsESMalg_RF_Linea, "Numero", imp2.Linea.ToString());
                    if (Linea != null)
                    {
                        double NL = Linea.NL;
                        double NDJ = Linea.NDJ;
                        if (R == 1)
                            rw += (NL + NDJ) * PW * calcR1LCMWZ();
                        else if (R == 2)
                            rw += (NL + NDJ) * PW * calcR2LCMWZ();
                        else if (R == 4)
                            rw += (NL + NDJ) * PW * calcR4LCMWZ();
                    }
                }
            }
            return rw;
        }
        /// <summary>
        /// Same line lookup with PZ and the failure losses, for indexes 1, 2 and 4.
        /// </summary>
        public double calcRz(int R)
        {
            double rz = 0.0;
            csiObject[] impList = component.getObjects(csiElements.edsESMalg_RF_Impianto);
            if (impList != null)
            {
                foreach (csiObject source in impList)
                {
                    csiImpiantoInternoRF imp2 = (csiImpiantoInternoRF)(source);
                    if (!imp2.serveZona(Num))
                        continue;
                    double PZ = imp2.calcPZ();
                    csiLineaRF Linea = (csiLineaRF)component.getObject(csiElements.edsESMalg_RF_Linea, "Numero", imp2.Linea.ToString());
                    if (Linea != null)
                    {
                        double NL = Linea.NL;
                        double NDJ = Linea.NDJ;
                        if (R == 1)
                            rz += (NL + NDJ) * PZ * calcR1LCMWZ();
                        else if (R == 2)
                            rz += (NL + NDJ) * PZ * calcR2LCMWZ();
                        else if (R == 4)
                            rz += (NL + NDJ) * PZ * calcR4LCMWZ();
                    }
                }
            }
            return rz;
        }
        /// <summary>
        /// Refreshes every stored coefficient and loss term from the current inputs. The hidden
        /// properties return these copies, so they lag behind input changes until this runs. It is
        /// also the only writer of cR3Lf, on which calcR3LBV depends.
        /// </summary>
        public override void forcesUpdate()
        {
            setVar("cR1Lf", getR1Lf());
            setVar("cR1Lo", getR1Lo());
            setVar("cR2Lf", getR2Lf());
            setVar("cR2Lo", getR2Lo());
            setVar("cR3Lf", getR3Lf());
            setVar("cR4Lf", getR4Lf());
            setVar("cR4Lo", getR4Lo());

            // crt, crp, crf and chz are also written by their label setters, and are refreshed
            // here too.
            setVar("crt", getRt());
            setVar("crp", getRp());
            setVar("crf", getRf());
            setVar("chz", gethz());
            // Pa is recomputed from calcPA rather than from the PTA just stored, so the order of
            // these lines does not matter.
            setVar("PTA", calcPTA());
            setVar("Pa", calcPA());
            setVar("R1Lau", calcR1LAU());
            setVar("R1Lbv", calcR1LBV());
            setVar("R1Lbve", calcR1LBVE());
            setVar("R1Lbvt", calcR1LBVT());
            setVar("R1Lcmwz", calcR1LCMWZ());
            setVar("R4Lau", calcR4LAU());
            setVar("R4Lbv", calcR4LBV());
            setVar("R4Lbve", calcR4LBVE());
            setVar("R4Lbvt", calcR4LBVT());
            setVar("R4Lcmwz", calcR4LCMWZ());
        }

        /// <summary>
        /// Num is the key that serveZona matches systems against in calcRc to calcRz.
        /// </summary>
        [DisplayName("Numero"), Description("Numero di zona"), Category(catZona)]
        public int Num
        {
            get { return getVarI("Num"); }
            set { setVar("Num", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Description("Descrizione"), Category(catZona)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Presenza di cartelli"), Description("Presenza di cartelli monitori"), Category(catMisure)]
        public bool PTA0
        {
            get { return getVarB("PTA0"); }
            set { setVar("PTA0", value); }
        }

        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Isolamento elettrico"), Description("Isolamento elettrico delle parti pericolose"), Category(catMisure)]
        public bool PTA1
        {
            get { return getVarB("PTA1"); }
            set { setVar("PTA1", value); }
        }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Equipotenzializzazione"), Description("Equipotenzializzazione del suolo"), Category(catMisure)]
        public bool PTA2
        {
            get { return getVarB("PTA2"); }
            set { setVar("PTA2", value); }
        }

        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Barriere e/o calate"), Description("Barriere e/o calate: ferri d'armatura"), Category(catMisure)]
        public bool PTA3
        {
            get { return getVarB("PTA3"); }
            set { setVar("PTA3", value); }
        }

        [Browsable(false),TypeConverter(typeof(selneNorDoubleConverter)), Category(catMisure)]
        public double PTA
        {
            // Written only by forcesUpdate.
            get { return getVarD("PTA"); }
        }

        /// <summary>
        /// RFE gates the extra R1 term added in calcR1LBVE.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Rischio esterno"), Description("Rischio per le strutture circostanti o l'ambiente"), Category(catRischio1)]
        public bool RFE
        {
            get { return getVarB("RFE"); }
            set { setVar("RFE", value); }
        }

        /// <summary>
        /// ROL gates calcR1LCMWZ and, through it, the risk 1 parts of calcRc, calcRm, calcRw and
        /// calcRz.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Rischio di guasto"), Description("Rischio di guasto degli impianti interni"), Category(catRischio1)]
        public bool ROL
        {
            get { return getVarB("ROL"); }
            set { setVar("ROL", value); }
        }

        [DisplayName("Numero persone"), Description("Numero di persone nella zona"), Category(catRischio1)]
        public int R1nz
        {
            get { return getVarI("R1nz"); }
            set { setVar("R1nz", value); }
        }
        [DisplayName("Tempo di presenza"), Description("Tempo di presenza di persone nella zona [h/anno]"), Category(catRischio1)]
        public int R1tz
        {
            get { return getVarI("R1tz"); }
            set { setVar("R1tz", value); }
        }
        [DisplayName("Danno per contatto o passo"), Description("D1 dovuto a tensione di contatto o passo"), Category(catRischio1)]
        public double R1LT
        {
            get { return setVarD("R1LT", 0.01); }
        }

        [DisplayName("Danni fisici"), Description("D2 dovuto a danni fisici"), Category(catRischio1)]
        [TypeConverter(typeof(objStringConverter))]
        public string R1Lf
        {
            // The first list entry is passed as the default label.
            get { return getCheckString("R1Lf", _ListofRD2[0]); }
            set { setVar("R1Lf", value); }
        }

        /// <summary>
        /// The hidden c… properties return values stored by forcesUpdate or by a label setter, not
        /// fresh lookups.
        /// </summary>
        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio1)]
        public double cR1Lf
        {
            get { return getVarD("cR1Lf"); }
        }

        [DisplayName("Guasti"), Description("D3 dovuto al guasto degli impianti interni"), Category(catRischio1)]
        [TypeConverter(typeof(objStringConverter))]
        public string R1Lo
        {
            get { return getCheckString("R1Lo", _ListofRD3[0]); }
            set { setVar("R1Lo", value); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio1)]
        public double cR1Lo
        {
            get { return getVarD("cR1Lo"); }
        }

        [DisplayName("Riduzione per suolo"), Description("Coefficiente di riduzione relativo al tipo di suolo/pavimento"), Category(catRischio1)]
        [TypeConverter(typeof(objStringConverter))]
        public string rt
        {
            get { return getCheckString("rt", _ListofTipoPavimento[0]); }
            set
            {
                // The label is stored before crt is refreshed, because getRt reads it back through
                // rt.
                setVar("rt", value);
                setVar("crt", getRt());
            }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio1)]
        public double crt
        {
            get { return getVarD("crt"); }
        }

        [DisplayName("Riduzione per protezione"), Description("Coefficiente di riduzione relativo alle misure di protezione prese per ridurre il rischio incendio"), Category(catRischio1)]
        [TypeConverter(typeof(objStringConverter))]
        public string rp
        {
            get { return getCheckString("rp", _ListofRidMP[0]); }
            set
            {
                // Same order as for rt: store the label, then derive crp from it.
                setVar("rp", value);
                setVar("crp", getRp());
            }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio1)]
        public double crp
        {
            get { return getVarD("crp"); }
        }

        [DisplayName("Riduzione esplosione"), Description("Coefficiente di riduzione relativo al rischio incendio ed esplosione della struttura"), Category(catRischio1)]
        [TypeConverter(typeof(objStringConverter))]
        public string rf
        {
            get { return getCheckString("rf", _ListofRidRI[0]); }
            set
            {
                setVar("rf", value);
                setVar("crf", getRf());
            }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio1)]
        public double crf
        {
            get { return getVarD("crf"); }
        }

        [DisplayName("Incremento rischio"), Description("Coefficiente di incremento in presenza di rischi particolari"), Category(catRischio1)]
        [TypeConverter(typeof(objStringConverter))]
        public string hz
        {
            get { return getCheckString("hz", _ListofRisPart[0]); }
            set
            {
                setVar("hz", value);
                setVar("chz", gethz());
            }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio1)]
        public double chz
        {
            get { return getVarD("chz"); }
        }

        [DisplayName("Utenti serviti"), Description("Numero di utenti serviti nella zona"), Category(catRischio2)]
        public int R2nz
        {
            get { return getVarI("R2nz"); }
            set { setVar("R2nz", value); }
        }

        [DisplayName("Danni fisici"), Description("R2Lf: D2 dovuto a danni fisici"), Category(catRischio2)]
        [TypeConverter(typeof(objStringConverter))]
        public string R2Lf
        {
            get { return getCheckString("R2Lf", _ListofRisDanni[0]); }
            set { setVar("R2Lf", value); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio2)]
        public double cR2Lf
        {
            get { return getVarD("cR2Lf"); }
        }

        [DisplayName("Guasti"), Description("R2Lo: D3 dovuto al guasto degli impianti interni"), Category(catRischio2)]
        [TypeConverter(typeof(objStringConverter))]
        public string R2Lo
        {
            // Defaults to the same first label as R2Lf but maps through _R2Lo, giving 0.01 instead
            // of 0.1.
            get { return getCheckString("R2Lo", _ListofRisDanni[0]); }
            set { setVar("R2Lo", value); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio2)]
        public double cR2Lo
        {
            get { return getVarD("cR2Lo"); }
        }

        [DisplayName("Valore patrimonio culturale"), Description("Valore del patrimonio culturale nella zona"), Category(catRischio3)]
        public double R3cz
        {
            get { return getVarD("R3cz"); }
            set { setVar("R3cz", value); }
        }

        [DisplayName("Danni fisici"), Description("R2Lf: D2 dovuto a danni fisici"), Category(catRischio3)]
        [TypeConverter(typeof(objStringConverter))]
        public string R3Lf
        {
            // Has no setter hook, so cR3Lf changes only in forcesUpdate.
            get { return getCheckString("R3Lf", _ListofRD2[0]); }
            set { setVar("R3Lf", value); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio3)]
        public double cR3Lf
        {
            get { return getVarD("cR3Lf"); }
        }

        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Rischio animali"), Description("Rischio di perdita animali"), Category(catRischio4)]
        public bool RAL
        {
            // RAL gates only calcR4LAU; the other risk 4 terms ignore it.
            get { return getVarB("RAL"); }
            set { setVar("RAL", value); }
        }

        [DisplayName("Valore animali"), Description("Valore degli animali nella zona"), Category(catRischio4)]
        public double R4Ca
        {
            get { return getVarD("R4Ca"); }
            set { setVar("R4Ca", value); }
        }

        [DisplayName("Valore edificio"), Description("Valore dell'edificio relativo nella zona"), Category(catRischio4)]
        public double R4Cb
        {
            get { return getVarD("R4Cb"); }
            set { setVar("R4Cb", value); }
        }

        [DisplayName("Valore contenuto"), Description("Valore del contenuto della zona"), Category(catRischio4)]
        public double R4Cc
        {
            get { return getVarD("R4Cc"); }
            set { setVar("R4Cc", value); }
        }

        /// <summary>
        /// R4Cs is used both in the sum in calcR4LBV and alone in calcR4LCMWZ.
        /// </summary>
        [DisplayName("Valore impianti"), Description("Valore degli impianti interni e delle attività svolte"), Category(catRischio4)]
        public double R4Cs
        {
            get { return getVarD("R4Cs"); }
            set { setVar("R4Cs", value); }
        }

        [DisplayName("Danno per contatto o passo"), Description("D1 dovuto a tensione di contatto o passo"), Category(catRischio4)]
        public double R4LT
        {
            get { return setVarD("R4LT", 0.01); }
        }

        [DisplayName("Danni fisici"), Description("R4Lf: D2 dovuto a danni fisici"), Category(catRischio4)]
        [TypeConverter(typeof(objStringConverter))]
        public string R4Lf
        {
            get { return getCheckString("R4Lf", _ListofRisDanni2[0]); }
            set { setVar("R4Lf", value); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio4)]
        public double cR4Lf
        {
            get { return getVarD("cR4Lf"); }
        }

        [DisplayName("Guasti"), Description("R4Lo: D3 dovuto al guasto degli impianti interni"), Category(catRischio4)]
        [TypeConverter(typeof(objStringConverter))]
        public string R4Lo
        {
            get { return getCheckString("R4Lo", _ListofRisDanni3[0]); }
            set { setVar("R4Lo", value); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRischio4)]
        public double cR4Lo
        {
            get { return getVarD("cR4Lo"); }
        }

        /// <summary>
        /// Hidden copies of the loss terms, valid as of the last forcesUpdate.
        /// </summary>
        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pa
        {
            get { return getVarD("Pa"); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R1Lau
        {
            get { return getVarD("R1Lau"); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R1Lbv
        {
            get { return getVarD("R1Lbv"); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R1Lbve
        {
            get { return getVarD("R1Lbve"); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R1Lbvt
        {
            get { return getVarD("R1Lbvt"); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R1Lcmwz
        {
            get { return getVarD("R1Lcmwz"); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R4Lau
        {
            get { return getVarD("R4Lau"); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R4Lbv
        {
            get { return getVarD("R4Lbv"); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R4Lbve
        {
            get { return getVarD("R4Lbve"); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R4Lbvt
        {
            get { return getVarD("R4Lbvt"); }
        }

        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R4Lcmwz
        {
            get { return getVarD("R4Lcmwz"); }
        }

        /// <summary>
        /// Private here, unlike the other label lists, but the nested converter can still reach it.
        /// </summary>
        static private string[] _ListofTipoPavimento = new string[] { "Terreno vegetale,cemento", "Marmo,ceramica", "Ghiaia,moquette,tappeti", "Asfalto,linoleum,legno" };
        /// <summary>
        /// Each list's order must stay aligned with its coefficient array and with the indexes
        /// passed to add; inserting a label shifts every later mapping.
        /// </summary>
        public static string[] _ListofRD2 = new string[] { "Rischio di esplosione", "Ospedali,hotel,scuole,edifici civili", "Pubblico spettacolo,chiese,musei", "Industriale,commerciale", "Altro" };
        public static string[] _ListofRD3 = new string[] { "Rischio di esplosione", "Blocchi operatori e reparti di animazione", "Altre parti di ospedali" };
        public static string[] _ListofRidMP = new string[] { "Rischio di esplosione", "Nessuna misura di protezione", "Estintori, impianti ad intervento manuale,impianti di segnalazione manuale,idranti,compartimenti,vie di fuga", "Impianti di intervento o di segnalazione automatici" };
        public static string[] _ListofRidRI = new string[] { "Esplosione Zone 0,20 ed esplosivi solidi", "Esplosione Zone 1,21", "Esplosione Zone 2,22", "Incendio - Alto", "Incendio - Ordinario", "Incendio - Basso", "Nessun rischio di esplosione o incendio" };
        public static string[] _ListofRisPart = new string[] { "Nessun rischio particolare", "Basso livello di panico", "Medio livello di panico", "Difficoltà di evacuazione", "Alto livello di panico" };
        public static string[] _ListofRisDanni = new string[] { "Gas,acqua,energia", "TV,TLC" };
        public static string[] _ListofRisDanni2 = new string[] { "Rischio di esplosione", "Ospedali,industriale,musei,edifici ad uso agricolo", "Hotel,scuole,uffici,chiese,pubblico spettacolo,commerciale", "Altro" };
        public static string[] _ListofRisDanni3 = new string[] { "Rischio di esplosione", "Ospedali,industriale,uffici,hotel,commerciale", "Musei,edifici ad uso agricolo,scuole,chiese,pubblico spettacolo", "Altro" };

        /// <summary>
        /// Supplies the exclusive drop-down for each label property, chosen by property name. R1Lf
        /// and R3Lf share _ListofRD2, R2Lf and R2Lo share _ListofRisDanni, and any other name gets
        /// null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("rt"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoPavimento);
                else if (context.PropertyDescriptor.Name.Equals("rp"))
                    return new TypeConverter.StandardValuesCollection(_ListofRidMP);
                else if (context.PropertyDescriptor.Name.Equals("rf"))
                    return new TypeConverter.StandardValuesCollection(_ListofRidRI);
                else if (context.PropertyDescriptor.Name.Equals("hz"))
                    return new TypeConverter.StandardValuesCollection(_ListofRisPart);
                else if (context.PropertyDescriptor.Name.Equals("R1Lf"))
                    return new TypeConverter.StandardValuesCollection(_ListofRD2);
                else if (context.PropertyDescriptor.Name.Equals("R1Lo"))
                    return new TypeConverter.StandardValuesCollection(_ListofRD3);
                else if (context.PropertyDescriptor.Name.Equals("R2Lf"))
                    return new TypeConverter.StandardValuesCollection(_ListofRisDanni);
                else if (context.PropertyDescriptor.Name.Equals("R2Lo"))
                    return new TypeConverter.StandardValuesCollection(_ListofRisDanni);
                else if (context.PropertyDescriptor.Name.Equals("R3Lf"))
                    return new TypeConverter.StandardValuesCollection(_ListofRD2);
                else if (context.PropertyDescriptor.Name.Equals("R4Lf"))
                    return new TypeConverter.StandardValuesCollection(_ListofRisDanni2);
                else if (context.PropertyDescriptor.Name.Equals("R4Lo"))
                    return new TypeConverter.StandardValuesCollection(_ListofRisDanni3);
                return null;
            }
        };
    }
}
