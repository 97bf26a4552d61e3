/*
 * Models a drainage trench as a storage element of a csiLaminazione and runs a one-second water
 * balance over it. recalc clears earlier results through changeData and prepares inflow through
 * initCalc. Then, for each second, it takes inflow from calcQin and outflow from calcQu,
 * accumulates volumes, turns the stored volume into a level over the trench footprint and
 * periodically hands the values to storeResult. The instance field H carries the current level
 * from recalc into storeResult. When inflow follows a rainfall law, bacino, built by initCalc,
 * must exist before calcQin or storeResult run. Inputs and outputs are stored by name through
 * getVarD and setVar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selbeZa.Properties;
using selbeZa.core;
using selbeZa;

namespace selbeZa
{
    public class csiLaminazioneTrinceaDrenante : csiLaminazione
    {
        /// <summary>
        /// Category label shared by every trench property; the leading letter sets its place when
        /// the property grid sorts categories alphabetically.
        /// </summary>
        public const string catTrincea = "P) Caratteristiche trincea drenante";

        /// <summary>
        /// Catchment model, created by initCalc only when TipoQe contains "Legge", and null
        /// otherwise, so calcQin and storeResult use it only in that branch.
        /// </summary>
        Bacini bacino = null;
        /// <summary>
        /// Current water level over the trench footprint. recalc writes it each step and
        /// storeResult reads it for Htot and W; it is reset to 0 at the start of every full recalc.
        /// </summary>
        double H = 0;

        /// <summary>
        /// Passes index 0 to the base and does not call init, unlike the indexed constructor.
        /// </summary>
        public csiLaminazioneTrinceaDrenante(csiComponent component)  : base(component, 0)
        {
        }

        /// <summary>
        /// Runs init once the base constructor has returned.
        /// </summary>
        public csiLaminazioneTrinceaDrenante(csiComponent component, int index)  : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Trench width in metres. BTrincea times LTrincea is the plan area that turns stored
        /// volume into level, and a zero product makes recalc return false.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza trincea")]
        [Description("Larghezza della trincea")]
        [Category(catTrincea)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double BTrincea
        {
            get { return getVarD("BTrincea"); }
            set { setVar("BTrincea", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza trincea")]
        [Description("Lunghezza della trincea")]
        [Category(catTrincea)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double LTrincea
        {
            get { return getVarD("LTrincea"); }
            set { setVar("LTrincea", value); }
        }

        /// <summary>
        /// Vertical permeability; the soil preset in ExecuteAction sets it to 1.
        /// </summary>
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Permeabilità verticale")]
        [Description("Valore della permeabilità verticale in funzione del tipo di terreno")]
        [Category(catTrincea)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double K
        {
            get { return getVarD("K"); }
            set { setVar("K", value); }
        }

        /// <summary>
        /// Saturation given as a percentage, not a fraction; the soil preset writes 50.
        /// </summary>
        [DisplayName("Saturazione")]
        [Description("Valore della saturazione [%]")]
        [Category(catTrincea)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double saturazione
        {
            get { return getVarD("saturazione"); }
            set { setVar("saturazione", value); }
        }

        /// <summary>
        /// Soil porosity, expected strictly between 0 and 1 as its description states; the soil
        /// preset writes 0.35.
        /// </summary>
        [DisplayName("Porosità terreno")]
        [Description("Indice di porosità del terreno ]0;1[")]
        [Category(catTrincea)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double nt
        {
            get { return getVarD("nt"); }
            set { setVar("nt", value); }
        }

        [DisplayName("Porosità riempimento")]
        [Description("Indice di porosità del riempimento ]0;1[")]
        [Category(catTrincea)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double nr
        {
            get { return getVarD("nr"); }
            set { setVar("nr", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Carico di suzione")]
        [Description("Valore del carico di suzione")]
        [Category(catTrincea)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double cs
        {
            get { return getVarD("cs"); }
            set { setVar("cs", value); }
        }

        /// <summary>
        /// Read-only output: recalc stores the peak stored volume here, and changeData resets it to
        /// 0.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume max invasato")]
        [Description("Volume max invasato")]
        [Category(catTrincea)]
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
            return "LaminazioneTrinceaDrenante";
        }
        public override int csiType()
        {
            return CSIIcons.OT.OT_LAMINAZIONE_TRINCEA_DRENANTE;
        }
        public override int getIcon(int mode)
        {
            return CSIIcons.OT.ICON_LAMINAZIONE_TRINCEA_DRENANTE;
        }
        /// <summary>
        /// Copies the base list of hidden names and adds none, so this class hides exactly what
        /// csiLaminazione hides.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> properties = new List<string>(base.getHideProperties());
            return properties.ToArray();
        }
        /// <summary>
        /// Adds the soil-preset command after the base commands. Its number is one past the base
        /// count, so 2 base commands give cmd 3. The map is keyed by title, so Dictionary.Add
        /// throws if the base already holds that title.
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
            w_command.icon = CSIIcons.OT.ICON_LAMINAZIONE;
            w_command.bDataEditView = true;
            commands.Add(w_command.title, w_command);
            return commands;
        }
        /// <summary>
        /// Rebuilds the command map to turn the numeric action into its title. The soil preset
        /// matches by prefix and overwrites only K, saturazione, nt and cs, leaving the geometry as
        /// it is; any other action goes to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Assegna valori terreno"))
            {
                this.K = 1;
                this.saturazione = 50;
                this.nt = 0.35;
                this.cs = 0.3;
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
        /// Sets the flags through the class name, so they are shared by every instance and the
        /// latest call decides them. bPioggia becomes true only when TipoQe contains "Legge", and
        /// only then is a catchment built.
        /// </summary>
        public void initCalc()
        {
            csiAfflussoDeflusso.bPioggia = false;
            csiAfflussoDeflusso.bTirante = true;
            csiAfflussoDeflusso.bVolume = true;

            if (TipoQe.Contains("Legge"))
            {
                bacino = new Bacini();
                // Monomia is tested before Arpa; if TipoLP contains neither, no rainfall law is
                // set on the new catchment.
                if (TipoLP.Contains("Monomia"))
                    bacino.setLeggePioggia(a, n);
                else  if (TipoLP.Contains("Arpa"))
                    bacino.setLeggePioggia(aT, n);
                bacino.setArea(Stot, Phi, Tc);
                // Tp is divided by 60 before it is passed as the duration.
                bacino.setDurata(Tp / 60, 0);
                csiAfflussoDeflusso.bPioggia = true;
            }
        }

        /// <summary>
        /// Clears the stored inflow-outflow series of the component and resets the outputs, so a
        /// rerun does not add to the previous results.
        /// </summary>
        public override void changeData()
        {
            component.clearData(CSIIcons.OT.OT_DATA_AFFLUSSO_DEFLUSSO);
            setVar("Vmax_inv", 0);
            setVar("Verifica", "-");
        }

        public double getCaricoEfflusso(double H)
        {
            double eff = 0;
            return eff;
        }

        /// <summary>
        /// Runs the simulation only when name is empty; any other name returns true without doing
        /// anything. When the plan area is 0, it clears the results and returns false.
        /// </summary>
        public override bool recalc(String name)
        {
            if (name.Equals(""))
            {
                changeData();

                H = 0;
                double H_prec = 0;
                // The level cap is fixed at 3 m, so with a 20 m² plan area the stored volume can
                // reach at most 60 m³.
                double Hmax = 3.0;
                double Qin = 0;
                double Qout = 0;
                double passoIniziale = 1;
                // Simulation length in seconds: Ts = 2 gives 7200 one-second steps.
                double durata_sec = Ts * 3600;
                double sumVolIn = 0;
                double sumVolOut = 0;

                double VolIn = 0;
                double VolOut = 0;
                double Vinv = 0;
                double Vmax_inv = 0;

                double useArea = BTrincea * LTrincea;

                if (useArea == 0)
                    return false;

                // Must run before the loop, because in rainfall-law mode both calcQin and
                // storeResult read bacino.
                initCalc();

                // ciclo runs from 1 to durata_sec. With passoIniziale at 1, t equals ciclo in
                // seconds, and a double counter stepped by 1 stays exact for any realistic
                // duration.
                for (double ciclo = 1; ciclo <= durata_sec; ciclo += passoIniziale)
                {
                    double t = ciclo * passoIniziale;

                    Qin = calcQin(t);
                    // Outflow uses H_prec, the value getCaricoEfflusso returned at the end of the
                    // previous step; on the first step it is 0.
                    Qout = calcQu(H_prec);

                    VolIn = Qin * passoIniziale;
                    VolOut = Qout * passoIniziale;
                    sumVolIn += VolIn;
                    sumVolOut += VolOut;

                    // Level from net cumulative volume: 5 m³ in and 1 m³ out over 20 m² give H =
                    // 0.2 m. The clamps keep H within 0..3, so the sums can keep growing while H
                    // stays at 3.
                    H = (sumVolIn - sumVolOut) / useArea;

                    if (H < 0)
                        H = 0;
                    if (H > Hmax)
                        H = Hmax;

                    H_prec = getCaricoEfflusso(H);

                    // Records only on multiples of passo, so passo = 60 stores t = 60, 120 and so
                    // on. A passo of 0 makes the remainder NaN, and then nothing is stored.
                    if (t % passo == 0)
                        storeResult(t, H_prec, Qin, Qout, VolIn, VolOut, sumVolIn, sumVolOut);

                    // The peak is taken from the clamped H, so it never exceeds useArea times 3.
                    Vinv = useArea * H;
                    if (Vinv > Vmax_inv)
                        Vmax_inv = Vinv;
                }

                setVar("Vmax_inv", Vmax_inv);
                // The verdict compares the peak volume with the plan area BTrincea times LTrincea.
                if (Vmax_inv <= BTrincea * LTrincea)
                    setVar("Verifica", "Volume sufficiente");
                else
                    setVar("Verifica", "Volume insufficiente");
            }
            return true; // OK
        }

        public double calcQu(double h)
        {
            double u = 0;
            if (h == 0)
            {
                return u;
            }
            else
                return u / 1000;

        }

        /// <summary>
        /// Inflow at t seconds. In constant mode it is Qe until t passes Te hours: Te = 0.5 gives
        /// Qe through t = 1800 and 0 from 1801. In rainfall-law mode it reads the catchment
        /// hydrograph at t in hours. Any other TipoQe gives 0.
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
            double areaUtile = BTrincea * LTrincea;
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
