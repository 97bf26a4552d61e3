using System;
using System.Collections.Generic;

using System.ComponentModel;


namespace selbeZa
{
    /// <summary>
    /// Element with type code 279. The cat* constants hold the same text as the Category attributes
    /// below, but those attributes repeat it as literals, so editing a constant does not regroup
    /// the properties.
    /// </summary>
    public class csiDepDigestioneAnaerobica : csiElementoDep
    {
        public const string catDigestorePrimario = "F) Digestore primario";
        public const string catDigestoreSecondario = "G) Digestore secondario";
        public const string catSistemaAgitazione = "H) Sistema di agitazione";
        public const string catRiscaldamento = "I) Riscaldamento";
        public const string catProduzioneGas = "L) Produzione gas";

        /// <summary>
        /// Builds the element without calling init.
        /// </summary>
        public csiDepDigestioneAnaerobica(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Always runs init after the base constructor.
        /// </summary>
        public csiDepDigestioneAnaerobica(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Runs init only when bInit is true, so callers can skip initialisation.
        /// </summary>
        public csiDepDigestioneAnaerobica(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            // Base defaults are applied first, so the values copied from the object
            // component.getObject returns for csiType() override them.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "DepDigestioneAnaerobica";
        }

        public override int csiType()
        {
            // setDefault uses this code as the key to fetch the object it copies from.
            return 279;
        }

        public override int getIcon(int mode)
        {
            return 1310;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Digestione anaerobica";
            return tooltip;
        }

        public override string[] getHideProperties()
        {
            List<string> hidden = new List<string>(base.getHideProperties());
            // Index 0 is the only list entry containing "pompa", so this test, the one in
            // "@default" and the "pompa" test in "@calc" take the same branch for both listed
            // values. Screw-pump mixing hides the compressor inputs and Contropressione; any other
            // value hides PotSpecPV and etaMR.
            if (TipoAgitazione.Equals(_ListofTipoAgitazione[0]))
                hidden.AddRange(new string[] { "PotSpecCompr", "QSpecVasca", "Contropressione" });
            else
                hidden.AddRange(new string[] { "PotSpecPV", "etaMR" });
            return hidden.ToArray();
        }

        public override bool recalc(string name)
        {
            // A rename needs no recomputation, so recalc reports success without touching any
            // value.
            if (name.Equals("Nome"))
                return true;
            else if (name.Equals("@default"))
            {
                // Seeds fixed design inputs over whatever the user had entered, so "@default"
                // resets the whole design.
                Te = 35;
                percSSV = 50;
                tdet = 35;
                nVaschePrim = 1;
                Dprim = 12;
                // Surface of one circular tank, pi*D²/4; for Dprim = 12 this is about 113.1.
                SupPrim = Math.PI * Dprim * Dprim / 4;
                // The surplus flow is the sum of impianto's Qfs and Qfs2, while the concentration
                // comes from Cfs alone.
                setVar("Qfs", impianto.Qfs + impianto.Qfs2);
                setVar("Cfs", impianto.Cfs);

                // Daily sludge volume from the mass flow (kg SST/day) and the concentration (%):
                // Qfs*100/(Cfs*1000). For Qfs = 500 and Cfs = 2 this gives 25. Because this is
                // double division, a Cfs of zero gives infinity, or NaN when Qfs is also zero.
                double volFango = Qfs * 100 / (Cfs * 1000);
                // The minimum volume is the daily volume times tdet, and the required volume adds
                // 40%: 25*35 = 875 and 875*1.4 = 1225.
                double volMin = volFango * tdet;
                double volRichiesto = volMin * 1.4;
                setVar("Vmin", volMin);
                setVar("VminR", volRichiesto);
                // Height is required volume over surface, 1225/113.1 ≈ 10.83. HPrim adds 1 to the
                // HminPrim value just stored, giving ≈ 11.83.
                setVar("HminPrim", volRichiesto / SupPrim);
                setVar("HPrim", HminPrim + 1);

                // The secondary tank gets half the primary minimum volume, again plus 40%: 437.5
                // and 612.5 in the example. On a 10 m diameter (≈ 78.54 m²) this gives HminSec ≈
                // 7.80, and HSec ≈ 9.30 after adding 1.5.
                double volMinSec = volMin / 2;
                double volRichiestoSec = volMinSec * 1.4;
                Dsec = 10;
                nVascheSec = 1;
                SupSec = Math.PI * Dsec * Dsec / 4;
                setVar("VminSec", volMinSec);
                setVar("VminRSec", volRichiestoSec);
                setVar("HminSec", volRichiestoSec / SupSec);
                setVar("HSec", HminSec + 1.5);

                // The pump's specific power depends on the load type: 15 for "Medio carico" and 30
                // for anything else, including "Alto carico".
                if (TipoAgitazione.Equals(_ListofTipoAgitazione[0]))
                {
                    if (Tipo.Equals("Medio carico"))
                        PotSpecPV = 15;
                    else
                        PotSpecPV = 30;
                    etaMR = 0.8;
                    tmedioP = 3;
                }
                else
                {
                    // Gas-mixing defaults leave PotSpecPV and etaMR untouched; getHideProperties
                    // hides both for this type.
                    tmedioP = 20;
                    PotSpecCompr = 19;
                    QSpecVasca = 0.12;
                }
                // The "@calc" branch recomputes the derived quantities from the inputs just
                // seeded.
                return recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                // VminR and VminRSec are not recalculated here. An edited or previously seeded
                // required volume is therefore kept and drives the heights.
                double volFango = Qfs * 100 / (Cfs * 1000);
                setVar("Vfs", volFango);
                // Surfaces are recomputed in case the diameters changed. VminSec is half of the
                // Vmin just stored.
                SupPrim = Math.PI * Dprim * Dprim / 4;
                setVar("Vmin", volFango * tdet);
                setVar("HminPrim", VminR / SupPrim);
                SupSec = Math.PI * Dsec * Dsec / 4;
                setVar("VminSec", Vmin / 2);
                setVar("HminSec", VminRSec / SupSec);

                // Screw-pump branch: absorbed power is Vmin*PotSpecPV/(1000*etaMR). With 875, 15
                // and 0.8 that is 16.41; installed power adds 30% (21.33), and yearly consumption
                // is 16.41*3*365 ≈ 17965. An etaMR of zero divides by zero.
                if (TipoAgitazione.Contains("pompa"))
                {
                    double potAssorbita = Vmin * PotSpecPV / (1000 * etaMR);
                    setVar("Pass", potAssorbita);
                    double potInstallata = potAssorbita * 1.3;
                    setVar("Pinst", potInstallata);
                    double consumo = potAssorbita * tmedioP * 365;
                    setVar("Etot", consumo);
                }
                else
                {
                    // Gas branch: Contropressione is overwritten from the tank height as
                    // HPrim/3+1, about 4.94 for 11.83. Absorbed power is
                    // Vmin*QSpecVasca*PotSpecCompr/1000 = 875*0.12*19/1000 = 1.995; installed
                    // power adds 50% (2.99), and yearly consumption is 1.995*20*365 ≈ 14564.
                    Contropressione = HPrim / 3 + 1;
                    double potAssorbita = Vmin * QSpecVasca * PotSpecCompr / 1000;
                    setVar("Pass", potAssorbita);
                    double potInstallata = potAssorbita * 1.5;
                    setVar("Pinst", potInstallata);
                    double consumo = potAssorbita * tmedioP * 365;
                    setVar("Etot", consumo);
                }
                // Every calculation replaces a zero heat loss with 0.5, so zero can never stay
                // stored.
                if (PerditeCalore == 0) PerditeCalore = 0.5;
                return true;
            }
            else
                return recalc("@calc");
        }

        #region properties


        /// <summary>
        /// Values offered for Tipo. recalc compares only against "Medio carico".
        /// </summary>
        [Browsable(false)] public static string[] _ListofTipo = new string[] { "Medio carico", "Alto carico" };

        /// <summary>
        /// Supplies drop-down values to the property grid, chosen by the name of the property being
        /// edited.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive means the grid accepts only the listed strings, not free text.
                return true;
            }

            public override StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                // Returns null for any other property name, so the converter only yields values on
                // Tipo and TipoAgitazione.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("TipoAgitazione"))
                    return new StandardValuesCollection(_ListofTipoAgitazione);
                else
                    return null;
            }
        }

        #region generale
        [DisplayName("Tipo di carico")]
        [Description("Tipo di carico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // The first entry, "Medio carico", is passed as the fallback and is also the value
            // recalc tests for.
            get => getCheckString("Tipo", _ListofTipo[0]);
            set => setVar("Tipo", value);
        }

        [Description("Riscaldato per fanghi attivi. Non riscaldato per filtri percolatori")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Riscaldato
        {
            get => getVarB("Riscaldato");
            set => setVar("Riscaldato", value);
        }

        [DisplayName("Temperatura di esercizio")]
        [Description("Temperatura di esercizio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        public double Te
        {
            get => getVarD("Te");
            set => setVar("Te", value);
        }

        [DisplayName("Riduzione SSV")]
        [Description("Riduzione SSV in %")]
        [Category("A) Generale")]
        public double percSSV
        {
            get => getVarD("percSSV");
            set => setVar("percSSV", value);
        }

        [DisplayName("Età del fango")]
        [Description("Età del fango")]
        [Category("A) Generale")]
        [SdM(uSdM.gg, uSdM.gg)]
        public int tdet
        {
            get => getVarI("tdet");
            set => setVar("tdet", value);
        }

        #endregion generale

        #region ingressi

        [DisplayName("Fango di supero")]
        [Description("Fango di supero giornaliero da digerire kg SST/giorno")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qfs
        {
            // Read-only in the grid. "@default" writes it through setVar from impianto, and Cfs is
            // filled the same way.
            get => getVarD("Qfs");
        }

        [DisplayName("Concentrazione fango")]
        [Description("Concentrazione di fango di supero %")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cfs
        {
            get => getVarD("Cfs");
        }

        [DisplayName("Volume fango")]
        [Description("Volume di fango di supero mc/giorno")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vfs
        {
            // "@calc" fills this with the daily sludge volume.
            get => getVarD("Vfs");
        }
        #endregion ingressi

        #region primario

        [DisplayName("Volume utile minimo")]
        [Description("Volume utile minimo")]
        [Category("F) Digestore primario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.mc, uSdM.mc)]
        public double Vmin
        {
            // Only recalc writes this value. The other getter-only results (HminPrim, VminSec,
            // HminSec, Pass, Pinst, Etot) are likewise stored through setVar in recalc.
            get => getVarD("Vmin");
        }

        [DisplayName("Volume utile richiesto")]
        [Description("Volume utile richiesto circa 40% in più del volume minimo")]
        [Category("F) Digestore primario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.mc, uSdM.mc)]
        public double VminR
        {
            // Editable, and "@calc" never overwrites it, so a value entered here sets HminPrim
            // directly.
            get => getVarD("VminR");
            set => setVar("VminR", value);
        }

        [DisplayName("Numero di vasche")]
        [Description("Numero vasche in parallelo")]
        [Category("F) Digestore primario")]
        public int nVaschePrim
        {
            get => getVarI("nVaschePrim");
            set => setVar("nVaschePrim", value);
        }

        [DisplayName("Diametro")]
        [Description("Diametro del digestore primario")]
        [Category("F) Digestore primario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Dprim
        {
            get => getVarD("Dprim");
            set => setVar("Dprim", value);
        }

        [DisplayName("Superficie")]
        [Description("Superficie del digestore primario")]
        [Category("F) Digestore primario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.mq, uSdM.mq)]
        public double SupPrim
        {
            get => getVarD("SupPrim");
            set => setVar("SupPrim", value);
        }

        [DisplayName("Altezza minima")]
        [Description("Altezza minima richiesta del digestore primario")]
        [Category("F) Digestore primario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double HminPrim
        {
            get => getVarD("HminPrim");
        }

        [DisplayName("Altezza")]
        [Description("Altezza del digestore primario")]
        [Category("F) Digestore primario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double HPrim
        {
            get => getVarD("HPrim");
            // Editable, but "@default" resets it to HminPrim + 1. In the gas branch it drives
            // Contropressione.
            set => setVar("HPrim", value);
        }



        #endregion primario


        #region secondario

        [DisplayName("Volume utile minimo")]
        [Description("Volume utile minimo")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.mc, uSdM.mc)]
        public double VminSec
        {
            get => getVarD("VminSec");
        }

        [DisplayName("Volume utile richiesto")]
        [Description("Volume utile richiesto circa 40% in più del volume minimo")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.mc, uSdM.mc)]
        public double VminRSec
        {
            get => getVarD("VminRSec");
            // Like VminR, it survives "@calc" and determines HminSec.
            set => setVar("VminRSec", value);
        }

        [DisplayName("Numero di vasche")]
        [Description("Numero vasche in parallelo")]
        [Category("G) Digestore secondario")]
        public int nVascheSec
        {
            get => getVarI("nVascheSec");
            set => setVar("nVascheSec", value);
        }

        [DisplayName("Diametro")]
        [Description("Diametro del digestore secondario")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Dsec
        {
            get => getVarD("Dsec");
            set => setVar("Dsec", value);
        }

        [DisplayName("Superficie")]
        [Description("Superficie del digestore secondario")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.mq, uSdM.mq)]
        public double SupSec
        {
            get => getVarD("SupSec");
            set => setVar("SupSec", value);
        }

        [DisplayName("Altezza minima")]
        [Description("Altezza minima richiesta del digestore secondario")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double HminSec
        {
            get => getVarD("HminSec");
        }

        [DisplayName("Altezza")]
        [Description("Altezza del digestore secondario")]
        [Category("G) Digestore secondario")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double HSec
        {
            get => getVarD("HSec");
            set => setVar("HSec", value);
        }


        #endregion secondario


        #region agitazione

        [Browsable(false)] public static string[] _ListofTipoAgitazione = new string[] { "Agitatore con pompa a vite", "Insufflazione gas biologico" };

        [DisplayName("Tipo")]
        [Description("Tipo di sistema per l'agitazione del fango")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoAgitazione
        {
            // Passes the screw-pump entry as the fallback value.
            get => getCheckString("TipoAgitazione", _ListofTipoAgitazione[0]);
            set => setVar("TipoAgitazione", value);
        }

        [DisplayName("Potenza specifica")]
        [Description("Potenza specifica della pompa a vite W/mc")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PotSpecPV
        {
            get => getVarD("PotSpecPV");
            set => setVar("PotSpecPV", value);
        }

        [DisplayName("Rendimento gruppo")]
        [Description("Rendimento del gruppo moto riduttore")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double etaMR
        {
            get => getVarD("etaMR");
            // Divisor in the pump power formula, so a zero here makes the pump results infinite or
            // NaN.
            set => setVar("etaMR", value);
        }

        [DisplayName("Potenza assorbita")]
        [Description("Potenza assorbita")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pass
        {
            get => getVarD("Pass");
        }

        [DisplayName("Potenza installata")]
        [Description("Potenza installata")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pinst
        {
            get => getVarD("Pinst");
        }

        [DisplayName("Tempo medio")]
        [Description("Tempo medio di funzionamento della pompa")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tmedioP
        {
            get => getVarD("tmedioP");
            // Multiplied by Pass and 365 to give Etot. "@default" sets it to 3 for the pump and 20
            // for gas mixing.
            set => setVar("tmedioP", value);
        }

        [DisplayName("Consumo annuale")]
        [Description("Consumo annuale del sistema")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double Etot
        {
            get => getVarD("Etot");
        }

        [DisplayName("Contropressione")]
        [Description("Contropressione")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Contropressione
        {
            get => getVarD("Contropressione");
            // "@calc" sets this from HPrim whenever gas mixing is selected, so edits are
            // overwritten on the next recalculation.
            set => setVar("Contropressione", value);
        }

        [DisplayName("Potenza specifica")]
        [Description("Potenza specifica del compressore Wh/mc")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PotSpecCompr
        {
            get => getVarD("PotSpecCompr");
            set => setVar("PotSpecCompr", value);
        }

        [DisplayName("Portata specifica")]
        [Description("Portata specifica di gas per la vasca mc/h x mc di vasca")]
        [Category("H) Sistema di agitazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QSpecVasca
        {
            get => getVarD("QSpecVasca");
            set => setVar("QSpecVasca", value);
        }


        #endregion agitazione

        #region riscaldamento

        [DisplayName("Perdite di calore")]
        [Description("Perdite di calore attraverso le pareti della vasca")]
        [Category("I) Riscaldamento")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PerditeCalore
        {
            get => getVarD("PerditeCalore");
            set => setVar("PerditeCalore", value);
        }


        #endregion riscaldamento


        #endregion properties
    }


}
