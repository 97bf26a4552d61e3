/*
 * Models a lowered permeable green area as a storage element of a csiLaminazione, drained by
 * infiltration from the Green–Ampt relation. recalc clears earlier results via changeData and
 * prepares inflow in initCalc. Then, for each second, it takes inflow from calcQin and limits
 * outflow both by the infiltration capacity from calcft, which iterates calcFt, and by the water
 * available. What remains becomes a level over AreaPerm. The field H links the steps: the level
 * left after one second feeds the infiltration of the next and is read by storeResult. Peak level
 * and volume are written back by name through setVar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.Properties;
using selneNor.core;
using selviRen;

namespace selneNor
{
    public class csiLaminazioneAreaVerdePermeabile : csiLaminazione
    {
        /// <summary>
        /// Category labels; their leading letters place the soil group before the area group in the
        /// property grid's alphabetical order.
        /// </summary>
        public const string catTerreno = "P) Caratteristiche del terreno";
        public const string catAreaPermeabile = "Q) Caratteristiche area verde permeabile";

        /// <summary>
        /// Catchment model, built by initCalc only when TipoQe contains "Legge" and null otherwise;
        /// calcQin and storeResult use it only in that branch.
        /// </summary>
        Bacini bacino = null;
        /// <summary>
        /// Ponded level over AreaPerm. calcFt and calcft read it, so each step's infiltration uses
        /// the level left by the previous step; recalc resets it to 0.
        /// </summary>
        double H = 0;

        /// <summary>
        /// Passes index 0 to the base and does not call init, unlike the indexed constructor.
        /// </summary>
        public csiLaminazioneAreaVerdePermeabile(csiComponent component)  : base(component, 0)
        {
        }

        public csiLaminazioneAreaVerdePermeabile(csiComponent component, int index)  : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Plan area in m². It turns stored volume into level and scales the infiltration rate into
        /// a flow, and a value of 0 makes recalc return false.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie area permeabile")]
        [Description("Estensione dell'area permeabile ribassata")]
        [Category(catAreaPermeabile)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double AreaPerm
        {
            get { return getVarD("AreaPerm"); }
            set { setVar("AreaPerm", value); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Permeabilità verticale")]
        [Description("Valore della permeabilità verticale in funzione del tipo di terreno")]
        [Category(catTerreno)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double K
        {
            get { return getVarD("K"); }
            set { setVar("K", value); }
        }

        /// <summary>
        /// Saturation in percent. calcFt uses theta / 100, so 50 leaves half of nt as the fillable
        /// pore fraction.
        /// </summary>
        [DisplayName("Saturazione")]
        [Description("Valore della saturazione [%]")]
        [Category(catTerreno)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double theta
        {
            get { return getVarD("theta"); }
            set { setVar("theta", value); }
        }

        [DisplayName("Porosità terreno")]
        [Description("Indice di porosità del terreno ]0;1[")]
        [Category(catTerreno)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double nt
        {
            get { return getVarD("nt"); }
            set { setVar("nt", value); }
        }

        /// <summary>
        /// Suction head, added to H in both infiltration formulas; the soil preset writes 0.3.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Carico di suzione")]
        [Description("Valore del carico di suzione")]
        [Category(catTerreno)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double psi
        {
            get { return getVarD("psi"); }
            set { setVar("psi", value); }
        }
        
        /// <summary>
        /// Read-only output, written only at the end of a full recalc; changeData does not reset
        /// it.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza max")]
        [Description("Altezza massima raggiunta dal battente idraulico nell'area ribassata")]
        [Category(catAreaPermeabile)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Hmax
        {
            get { return getVarD("Hmax"); }
        }

        /// <summary>
        /// Read-only output: peak stored volume from recalc, reset to 0 by changeData.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume max invasato")]
        [Description("Volume max invasato")]
        [Category(catAreaPermeabile)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmax_inv
        {
            get { return getVarD("Vmax_inv"); }
        }
        
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "LaminazioneAreaVerdePermeabile";
        }
        public override int csiType()
        {
            return (int)CSIIcons.OT.OT_LAMINAZIONE_ARER_VERDE_PERMEABILE;
        }
        public override int getIcon(int mode)
        {
            return (int)CSIIcons.OT.ICON_LAMINAZIONE_ARER_VERDE_PERMEABILE;
        }
        public override string[] getHideProperties()
        {
            List<string> properties = new List<string>(base.getHideProperties());
            return properties.ToArray();
        }
        /// <summary>
        /// Adds the soil-preset command numbered one past the base count. The map is keyed by
        /// title, so Add throws if the base already uses that title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand w_command = new csiActionCommand(component, this);
            w_command.bSend2obj = true;
            w_command.cmd = commands.Count + 1;
            w_command.ot_type = csiType();
            w_command.title = "Assegna valori terreno";
            w_command.icon = (int)CSIIcons.OT.ICON_LAMINAZIONE_ARER_VERDE_PERMEABILE;
            w_command.bDataEditView = true;
            commands.Add(w_command.title, w_command);
            return commands;
        }
        /// <summary>
        /// Maps the action number back to its title. The soil preset overwrites only K, theta, nt
        /// and psi; every other action goes to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Assegna valori terreno"))
            {
                this.K = 1;
                this.theta = 50;
                this.nt = 0.35;
                this.psi = 0.3;
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }

        /// <summary>
        /// Cumulative infiltration F by fixed-point iteration of F = K t + k ln(1 + F / k), with k
        /// = nt (1 - theta / 100) (H + psi). It starts at F = 0, so the first pass gives K t, and
        /// it stops when two passes differ by at most 0.001 or after 1000 passes. With K = 1, t =
        /// 1, nt = 0.35, theta = 50, psi = 0.3 and H = 0, k = 0.0525 and the passes give 1, 1.1575,
        /// 1.1647, 1.1650.
        /// </summary>
        public double calcFt(double t)
        {
            double Ft0 = 0;
            double Ft1 = 0;
            int iter = 0;

            do
            {
                Ft0 = Ft1;
                double Be = nt - theta / 100 * nt;
                double k = Be * (H + psi);
                double num = K * t + k * Math.Log(1 + Ft0 / k);
                Ft1 = num;
                iter++;

            } while (Math.Abs(Ft0 - Ft1) > 0.001 && iter < 1000);

            return Ft1;
        }

        /// <summary>
        /// Infiltration rate K (F + k) / F, that is K (1 + k / F), using F from calcFt at the same
        /// t. The calcFt example (F ≈ 1.165, k = 0.0525) gives about 1.045. At t = 0, F is 0 and
        /// the division gives infinity or NaN, but recalc starts at t = 1 s.
        /// </summary>
        public double calcft(double t)
        {
            double Ft = calcFt(t);
            double be = nt - theta / 100 * nt;
            double var = K * (Ft + (be * (H + psi))) / Ft;

            return var;
        }

        /// <summary>
        /// Sets the shared flags through the class name, so the latest call decides them. In
        /// rainfall-law mode it builds the catchment, choosing Monomia before Arpa and setting no
        /// law if neither matches, and divides Tp by 60 for the duration.
        /// </summary>
        public void initCalc()
        {
            csiAfflussoDeflusso.bPioggia = false;
            csiAfflussoDeflusso.bTirante = true;
            csiAfflussoDeflusso.bVolume = true;

            if (TipoQe.Contains("Legge"))
            {
                bacino = new Bacini();
                if (TipoLP.Contains("Monomia"))
                    bacino.setLeggePioggia(a, n);
                else if (TipoLP.Contains("Arpa"))
                    bacino.setLeggePioggia(aT, n);
                bacino.setArea(Stot, Phi, Tc);
                bacino.setDurata(Tp / 60, 0);
                csiAfflussoDeflusso.bPioggia = true;
            }
        }

        /// <summary>
        /// Clears the stored inflow-outflow series and resets Vmax_inv and Verifica, so a rerun
        /// does not add to the old rows.
        /// </summary>
        public override void changeData()
        {
            component.clearData((int)CSIIcons.OT.OT_DATA_AFFLUSSO_DEFLUSSO);
            setVar("Vmax_inv", 0);
            setVar("Verifica", "-");
        }

        public double getCaricoEfflusso(double H)
        {
            double eff = 0;
            return eff;
        }

        /// <summary>
        /// Simulates only for an empty name; any other name returns true at once. A zero AreaPerm
        /// returns false after the results have been cleared.
        /// </summary>
        public override bool recalc(String name)
        {
            if (name.Equals(""))
            {
                changeData();

                H = 0;
                double H_prec = 0;
                double Qin = 0;
                double Qout = 0;
                double passoIniziale = 1;
                double durata_sec = Ts * 3600;
                double sumVolIn = 0;
                double sumVolOut = 0;

                double VolIn = 0;
                double VolOut = 0;
                double Vinv = 0;
                double Vmax_inv = 0;
                double ft_utile = 0;
                double Hmax = 0;
                double useArea = AreaPerm;

                if (useArea == 0)
                    return false;

                initCalc();

                // One-second steps from t = 1 to Ts times 3600; t never reaches 0, which keeps
                // calcft away from F = 0.
                for (double ciclo = 1; ciclo <= durata_sec; ciclo += passoIniziale)
                {
                    double t = ciclo * passoIniziale;

                    Qin = calcQin(t);
                    // Capacity flow: the rate at t converted to hours, divided by 1000 and
                    // multiplied by AreaPerm.
                    ft_utile = calcft((t / 3600)) / 1000 * AreaPerm;
                    // Outflow cannot exceed the stored volume plus this step's inflow. With 0.5 m³
                    // stored and Qin = 0.2, a capacity of 1.0 gives Qout = 0.7 and empties the
                    // area, while a capacity of 0.3 gives 0.3 and leaves 0.4 m³.
                    Qout = Math.Min(ft_utile, (sumVolIn - sumVolOut) / passoIniziale + Qin);

                    VolIn = Qin * passoIniziale;
                    VolOut = Qout * passoIniziale;
                    sumVolIn += VolIn;
                    sumVolOut += VolOut;

                    // No upper cap applies; H follows whatever stays stored and is only kept from
                    // going below 0.
                    H = (sumVolIn - sumVolOut) / useArea;

                    if (H < 0)
                        H = 0;
                    
                    // Passes 0 as h, so the level reaches the row only through Htot, taken from
                    // the field H.
                    if (t % passo == 0)
                        storeResult(t, 0, Qin, Qout, VolIn, VolOut, sumVolIn, sumVolOut);

                    if (H > Hmax)
                        Hmax = H;

                    Vinv = useArea * H;
                    if (Vinv > Vmax_inv)
                        Vmax_inv = Vinv;
                }
                // Locals Hmax and Vmax_inv shadow the read-only properties; these calls write the
                // peaks of this run.
                setVar("Hmax", Hmax);
                setVar("Vmax_inv", Vmax_inv);
                // The verdict compares the peak volume with AreaPerm.
                if (Vmax_inv <= AreaPerm )
                    setVar("Verifica", "Volume sufficiente");
                else
                    setVar("Verifica", "Volume insufficiente");
            }
            return true; // OK
        }

        /// <summary>
        /// Inflow at t seconds. In constant mode it is Qe until t passes Te hours, for example up
        /// to 1800 s for Te = 0.5. In rainfall-law mode it reads the hydrograph at t in hours.
        /// Otherwise it is 0.
        /// </summary>
        public double calcQin(double t)
        {
            double q = 0;
            if (TipoQe.Contains("costante"))
            {
                q = Qe;
                if (t > Te * 3600)
                    q = 0;
            }
            else if (TipoQe.Contains("Legge"))
            {
                q = bacino.idrogrammaQ(t / 3600.0);
            }

            return q;
        }

        public void storeResult(double t, double h, double Qin, double Qout, double VolIn, double VolOut, double SumVolIn, double SumVolOut)
        {
            double areaUtile = AreaPerm;
            csiAfflussoDeflusso csiAD = null;
            if (TipoQe.Contains("costante"))
                csiAD = csiAfflussoDeflusso.add(component, t, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
            else if (TipoQe.Contains("Legge"))
            {
                double I = bacino.ietogrammaChicago(t / 3600.0);
                csiAD = csiAfflussoDeflusso.add(component, t, I, I * Phi, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
            }

            if (csiAD != null)
            {
                csiAD.setVar("Htot", H);
                csiAD.setVar("W", areaUtile * H);
            }
        }
    }
}
