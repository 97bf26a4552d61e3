/*
 * Represents one profile segment between two stations, PicIni and PicEnd, and computes its cut and
 * fill volumes from two linked objects. calcolaVolumi resolves Link1 and Link2, and continues only
 * when both have the same csiType. It reads a section at the position named by Link1Pos or
 * Link2Pos, derives start and end areas, and turns them into volumes with Movimenti_Terra using
 * Lunghezza. For road-alignment sections the areas come from calcAree, which slices the design and
 * ground polylines along x. The segment also feeds bills of quantities: addVoceComputo and
 * addRigoComputo resolve a criterion's quantity expression against this object and create the voce
 * and rigo entries. init refreshes the static _ListofProfili, which is shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Linq;


namespace selbeZa
{
    /// <summary>
    /// selbeZa.csiObject
    /// </summary>
    public class csiTrattoProfilo : csiObject, IComputable
    {
        #region Variabili statiche

        /// <summary>
        /// Shared across all instances and rebuilt by every init call. It stays null until the
        /// first init.
        /// </summary>
        public static string[] _ListofProfili = null;

        #endregion

        #region Costruttori

        /// <summary>
        /// This overload passes index 0 and skips init, so _ListofProfili is not refreshed.
        /// </summary>
        public csiTrattoProfilo(csiComponent component)
            : base(component, 0)
        {}
        public csiTrattoProfilo(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiTrattoProfilo(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        #region Funzioni di base

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            // After the base init, the static profile list is refilled from the component's
            // type-5026 objects using their Nome field. This is the same type code that csiParent
            // returns.
            base.init();

            // Reset della lista dei profili
            _ListofProfili = component.fillStringList(_ListofProfili, 5026, "Nome", false);
        }

        public override string objectName()
        {
            return "TrattoProfilo"; // Nome
        }

        public override string objectListName()
        {
            return "TrattiProfilo"; // Nome della Lista di questi oggetti
        }

        public override int csiType()
        {
            return 483; // Identificativo numerico
        }

        public override int csiParent()
        {
            return 5026;
        }

        public override string[] csiParentRelation()
        {
            // Returns the pair Profilo and Nome, the same names used by the Profilo property and
            // by the fillStringList call in init.
            string[] strPar = { "Profilo", "Nome" };
            return strPar;
        }


        public override int getIcon(int mode)
        {
            return 172; // Identificativo numerico dell'icona associata all'oggetto
        }

        public string getArticolo()
        {
            return "";
        }

        /// <summary>
        ///  Restituisce il tooltip
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public override string getTooltip(csiDrawMode drawmode)
        {
            // Tooltip shows the station range, the length, and the stored cut and fill volumes. It
            // reflects the last calcolaVolumi run and does not recompute anything.
            string tooltip = "Tratto " + PicIni + "-" + PicEnd;
            tooltip += "\nL=" + ExtConvert.ToString(Lunghezza);
            tooltip += "\nVscavo=" + ExtConvert.ToString(Vscavo) + " Vriporto=" + ExtConvert.ToString(Vriporto);
            return tooltip;
        }


        /// <summary>
        /// Evaluates the criterion's Qtà expression with this object as context. Any exception is
        /// swallowed and gives 0, so a malformed expression looks the same as a zero quantity.
        /// </summary>
        public virtual double resolveCriterioComputo(csiCriterioComputo criterio)
        {
            double qta = 0;
            try
            {
                qta = csiParser.resolveExpression(component, this, criterio.Qtà);
            }
            catch
            { }
            return qta;
        }
        /// <summary>
        /// Aggiunta di una voce di computo alla computoelementare
        /// </summary>
        /// <param name="cmpComponent"></param>
        /// <returns></returns>
        public virtual csiVoceComputo addVoceComputo(csiComponent cmpComponent, csiCriterioComputo criterio)
        {
            // Rounded to two decimals before the test. For example, 0.004 rounds to 0.00, so no
            // voce is created; zero and negative quantities are skipped too.
            double dQta = Math.Round(resolveCriterioComputo(criterio), 2);

            if (dQta > 0)
            {

                String Categoria = criterio.Categoria;
                String Articolo = criterio.Articolo;

                // The article must exist as a type-101 object matched on Articolo. If it is
                // missing, nothing is added and null is returned.
                csiVoceElencoPrezzi voceElencoPrezzi = (csiVoceElencoPrezzi)cmpComponent.getObject(101, "Articolo", criterio.Articolo);
                // Controllo voce in elenco prezzi
                if (Object.Equals(voceElencoPrezzi, null))
                    return null;

                csiVoceComputo newVC = csiVoceComputo.add(cmpComponent, Categoria, Articolo, "Tratto", dQta);

                // Copio le variabili dell'articolo
                if (!Object.Equals(newVC, null))
                    newVC.setVar("UnMisura", voceElencoPrezzi.UnMisura);

                return newVC;
            }
            return null;
        }

        /// <summary>
        /// Aggiunta di un rigo di computo elementare e dimensiona la qta di voce di computo
        /// </summary>
        /// <param name="cmpComponent"></param>
        /// <param name="voce"></param>
        /// <param name="criterio"></param>
        /// <returns></returns>
        public virtual csiRigoComputo addRigoComputo(csiComponent cmpComponent, csiVoceComputo voce, csiCriterioComputo criterio)
        {
            // Length, width and height stay 0, so the whole measure is carried by dQta. Unlike
            // addVoceComputo, a row is created even when the quantity is zero.
            double dL = 0;
            double dP = 0;
            double dH = 0;
            double dQta = 0;
            String strDesc = "-Tratto L=" + Lunghezza.ToString("0.##");
            // Special case for the exact expression "Vscavo". The description writes out the
            // average-end-area formula with this segment's values; for example, Ai=10, Af=14, L=20
            // prints "(10+14) / 2 x 20". The quantity is the stored Vscavo, without rounding.
            if (criterio.Qtà.Equals("Vscavo"))
            {
                StringBuilder text = new StringBuilder();

                text.AppendLine("Profilo: " + Profilo +
                    " da pic: " + PicIni + " a pic: " + PicEnd + " ");
                text.AppendLine("Volume = (Ai+Af) / 2 x L ");
                text.AppendLine("(" + AreaIni.ToString("0.##") + "+" + AreaEnd.ToString("0.##") + ") / 2 x " + Lunghezza.ToString("0.##"));

                strDesc = text.ToString();
                dQta = Vscavo;
            }
            else
                dQta = Math.Round(resolveCriterioComputo(criterio), 2);

            // Aggiunta del rigo di computo elementare
            csiRigoComputo newRC = csiRigoComputo.add(cmpComponent,
                voce,
                strDesc,
                dL,
                dP,
                dH,
                dQta);

            return newRC;
        }
        #endregion

        #region Variabili esposte

        /// <summary>
        /// Profilo
        /// </summary>
        [Description("Profilo")]
        [Category("A) Generale")]
        public String Profilo
        {
            // Read-only here; the value comes only from the variable store.
            get { return getVarS("Profilo"); }
        }

        [Browsable(false)]
        public String Link1
        {
            // Reference resolved through csiObjectLink.getCsiObject in calcolaVolumi. Link1Pos and
            // Link2Pos then choose the section inside each linked object.
            get { return getVarS("Link1"); }
            set { setVar("Link1", value); }
        }

        [Browsable(false)]
        public String Link1Pos
        {
            // Either a plain integer index, or, for collector links only, "p" followed by a number
            // that calcolaVolumi divides by 100.
            get { return getVarS("Link1Pos"); }
            set { setVar("Link1Pos", value); }
        }

        [Browsable(false)]
        public String Link2
        {
            get { return getVarS("Link2"); }
            set { setVar("Link2", value); }
        }

        [Browsable(false)]
        public String Link2Pos
        {
            get { return getVarS("Link2Pos"); }
            set { setVar("Link2Pos", value); }
        }

        /// <summary>
        /// Picchetto iniziale
        /// </summary>
        [Description("Picchetto iniziale")]
        [Category("A) Generale")]
        public String PicIni
        {
            get { return getVarS("PicIni"); }
        }

        /// <summary>
        /// Picchetto finale
        /// </summary>            
        [Description("Picchetto finale")]
        [Category("A) Generale")]
        public String PicEnd
        {
            get { return getVarS("PicEnd"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Lunghezza")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Area della sezione nel picchetto iniziale")]
        [Category("A) Generale")]
        public double AreaIni
        {
            get { return getVarD("AreaIni"); }
            set { setVar("AreaIni", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Area della sezione nel picchetto finale")]
        [Category("A) Generale")]
        public double AreaEnd
        {
            get { return getVarD("AreaEnd"); }
            set { setVar("AreaEnd", value); }
        }


        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di scavo")]
        [Category("A) Generale")]
        public double Vscavo
        {
            get { return getVarD("Vscavo"); }
            set { setVar("Vscavo", value); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di riporto")]
        [Category("A) Generale")]
        public double Vriporto
        {
            get { return getVarD("Vriporto"); }
            set { setVar("Vriporto", value); }
        }

        // Variabili dei volumi di solo scavo 
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di posa")]
        [Category("V) Volumi di scavo elementari")]
        public double Vposa
        {
            get { return getVarD("Vposa"); }
            set { setVar("Vposa", value); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di rinfianco")]
        [Category("V) Volumi di scavo elementari")]
        public double Vrinfianco
        {
            get { return getVarD("Vrinfianco"); }
            set { setVar("Vrinfianco", value); }
        }


        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di ricoprimento")]
        [Category("V) Volumi di scavo elementari")]
        public double Vricoprimento
        {
            get { return getVarD("Vricoprimento"); }
            set { setVar("Vricoprimento", value); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di rinterro")]
        [Category("V) Volumi di scavo elementari")]
        public double Vrinterro
        {
            get { return getVarD("Vrinterro"); }
            set { setVar("Vrinterro", value); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume relativo allo strato di fondazione")]
        [Category("V) Volumi di scavo elementari")]
        public double Vfondazione
        {
            get { return getVarD("Vfondazione"); }
            set { setVar("Vfondazione", value); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume relativo allo strato di misto")]
        [Category("V) Volumi di scavo elementari")]
        public double Vmisto
        {
            get { return getVarD("Vmisto"); }
            set { setVar("Vmisto", value); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume relativo allo strato di base")]
        [Category("V) Volumi di scavo elementari")]
        public double Vbase
        {
            get { return getVarD("Vbase"); }
            set { setVar("Vbase", value); }
        }


        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume relativo allo strato di binder")]
        [Category("V) Volumi di scavo elementari")]
        public double Vbinder
        {
            get { return getVarD("Vbinder"); }
            set { setVar("Vbinder", value); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume relativo allo strato di usura")]
        [Category("V) Volumi di scavo elementari")]
        public double Vusura
        {
            get { return getVarD("Vusura"); }
            set { setVar("Vusura", value); }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Restituisce area progetto e area terreno
        /// </summary>
        /// <param name="progetto">Polilinea del progetto</param>
        /// <param name="terreno">Polilinea del terreno</param>
        /// <returns></returns>
        public static double[] calcAree(point2D[] progetto, point2D[] terreno)
        {
            // Result [0] sums the slices where the ground is higher than the design, and [1] sums
            // the slices where the design is higher than the ground. Breakpoints are every design
            // x, plus ground x values and intersection x values strictly inside the design's x
            // range. They are sorted, and duplicates are dropped, so slices run between
            // consecutive ascending x values. Because intersections are breakpoints, the two
            // profiles do not cross inside a slice, so one comparison per slice decides its side.
            // An empty progetto makes Min throw.
            double[] arr_aree = new double[2];
            List<double> lsx = new List<double>();
            // Calcolo length asse x delle polilinee
            foreach (point2D pt in progetto)
                lsx.Add(pt.x);
            // Imposto Xmin e Xmax
            double xMin = lsx.Min();
            double xMax = lsx.Max();

            // Aggiungo le x di terreno contenute nella polilinea progetto
            foreach (point2D pt in terreno)
                if (pt.x > xMin && pt.x < xMax)
                    lsx.Add(pt.x);

            // Calcolo le x delle intersezioni
            point2D[] arrIntersect = geometry.intersecaPolilinee(progetto, terreno);
            // A null intersection result just means no crossing breakpoints are added.
            if (arrIntersect != null)
            {
                // Aggiungo solo le intersezioni all'interno
                foreach (point2D pt in arrIntersect)
                    if (pt.x > xMin && pt.x < xMax)
                        lsx.Add(pt.x);
            }
            // Ordino la lista dei punti
            lsx.Sort();
            // Elimino i punti ripetuti
            lsx = lsx.Distinct().ToList();

            // Calcolo le aree
            for (int x = 2; x <= lsx.Count; x++)
            {
                double x1 = lsx[x - 2];
                double x2 = lsx[x - 1];

                double hp = geometry.getAreaProfilo(progetto, x1, x2);
                double ht = geometry.getAreaProfilo(terreno, x1, x2);
                if (ht > hp)
                    arr_aree[0] += ht - hp;
                else
                    arr_aree[1] += hp - ht;
            }

            return arr_aree;
        }
        /// <summary>
        /// Every branch below requires both linked objects to have the same csiType. Mixed types,
        /// or types other than 115, 124, 171 and 484, leave all stored areas and volumes unchanged.
        /// </summary>
        public void calcolaVolumi()
        {
            // Controllo che link1 e link2 siano CollettoriScarico
            csiObject obj1 = csiObjectLink.getCsiObject(component, Link1);
            csiObject obj2 = csiObjectLink.getCsiObject(component, Link2);
            // If either link does not resolve, the method stops before touching any stored value.
            if (Object.Equals(obj1, null) || Object.Equals(obj2, null))
                return;
            // quote del terreno delle sezioni di scavo
            csiEMTrasporto.territorio = component.getTerritorio();

            // Sets the static csiEMTrasporto.territorio for the section calculations that follow.
            if (obj1.csiType() == 115 && obj2.csiType() == 115) // CollettoreScarico
            {
                // Converto da csiObject in CollettoreScarico
                csiCollettoreScarico cs1 = (csiCollettoreScarico)obj1;
                csiCollettoreScarico cs2 = (csiCollettoreScarico)obj2;

                if (Object.Equals(cs1, null) || Object.Equals(cs2, null))
                    return;

                // Each collector's elemInterni is filled with its linked manholes before its
                // excavation section is requested.
                cs1.elemInterni = component.getObjects(csiPozzettoFogna.__OT_POZZETTO_FOGNA, "Link", cs1.getLink());
                cs2.elemInterni = component.getObjects(csiPozzettoFogna.__OT_POZZETTO_FOGNA, "Link", cs2.getLink());

                csiSezioneScavo sezioneScavo1 = null;
                csiSezioneScavo sezioneScavo2 = null;

                // Controllo se le Link1Pos e Link2Pos iniziano per p e verifico se faccio riferimento a r oppure a p
                if (!Link1Pos.StartsWith("p"))
                    sezioneScavo1 = cs1.getSezioneScavo(Convert.ToInt16(Link1Pos));
                else
                    sezioneScavo1 = cs1.getSezioneScavo(Convert.ToDouble(Link1Pos.Substring(1)) / 100);

                if (!Link2Pos.StartsWith("p"))
                    sezioneScavo2 = cs2.getSezioneScavo(Convert.ToInt16(Link2Pos));
                else
                    sezioneScavo2 = cs2.getSezioneScavo(Convert.ToDouble(Link2Pos.Substring(1)) / 100);

                // Both sections are needed; if either is missing, every stored value keeps its
                // previous content.
                if (sezioneScavo1 != null && sezioneScavo2 != null)
                {
                    // Aree are computed on both sections before Ascavo and Aree are read.
                    sezioneScavo1.calcolaAree();
                    sezioneScavo2.calcolaAree();
                    // Aree complessive di scavo 
                    AreaIni = sezioneScavo1.Ascavo;
                    AreaEnd = sezioneScavo2.Ascavo;

                    Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);

                    // The nine partial volumes pair Aree[0] to Aree[8] of the two sections index
                    // by index, so each section needs at least nine areas.
                    Vposa = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[0], sezioneScavo2.Aree[0], Lunghezza);
                    Vrinfianco = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[1], sezioneScavo2.Aree[1], Lunghezza);
                    Vricoprimento = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[2], sezioneScavo2.Aree[2], Lunghezza);
                    Vrinterro = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[3], sezioneScavo2.Aree[3], Lunghezza);
                    Vfondazione = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[4], sezioneScavo2.Aree[4], Lunghezza);
                    Vmisto = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[5], sezioneScavo2.Aree[5], Lunghezza);
                    Vbase = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[6], sezioneScavo2.Aree[6], Lunghezza);
                    Vbinder = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[7], sezioneScavo2.Aree[7], Lunghezza);
                    Vusura = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[8], sezioneScavo2.Aree[8], Lunghezza);
                }
            }


            // Same calculation as the collector branch, except that only integer positions are
            // accepted and no elemInterni are loaded.
            if (obj1.csiType() == 124 && obj2.csiType() == 124) // Condotta
            {
                // Converto da csiObject in csiCondotta
                csiCondotta cs1 = (csiCondotta)obj1;
                csiCondotta cs2 = (csiCondotta)obj2;

                if (Object.Equals(cs1, null) || Object.Equals(cs2, null))
                    return;

                csiSezioneScavo sezioneScavo1 = cs1.getSezioneScavo(Convert.ToInt16(Link1Pos));
                csiSezioneScavo sezioneScavo2 = cs2.getSezioneScavo(Convert.ToInt16(Link2Pos));

                if (sezioneScavo1 != null && sezioneScavo2 != null)
                {
                    sezioneScavo1.calcolaAree();
                    sezioneScavo2.calcolaAree();

                    // Aree complessive di scavo 
                    AreaIni = sezioneScavo1.Ascavo;
                    AreaEnd = sezioneScavo2.Ascavo;

                    Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);

                    Vposa = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[0], sezioneScavo2.Aree[0], Lunghezza);
                    Vrinfianco = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[1], sezioneScavo2.Aree[1], Lunghezza);
                    Vricoprimento = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[2], sezioneScavo2.Aree[2], Lunghezza);
                    Vrinterro = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[3], sezioneScavo2.Aree[3], Lunghezza);
                    Vfondazione = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[4], sezioneScavo2.Aree[4], Lunghezza);
                    Vmisto = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[5], sezioneScavo2.Aree[5], Lunghezza);
                    Vbase = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[6], sezioneScavo2.Aree[6], Lunghezza);
                    Vbinder = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[7], sezioneScavo2.Aree[7], Lunghezza);
                    Vusura = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezioneScavo1.Aree[8], sezioneScavo2.Aree[8], Lunghezza);
                }
            }

            // Gets one excavation area per position. Only AreaIni, AreaEnd, Vscavo and Vriporto
            // are updated; the partial volumes keep their previous values.
            if (obj1.csiType() == 171 && obj2.csiType() == 171) // TrinceaScavo
            {
                csiTrinceaScavo tr1 = (csiTrinceaScavo)obj1;
                csiTrinceaScavo tr2 = (csiTrinceaScavo)obj2;

                if (tr1 != null && tr2 != null)
                {

                    AreaIni = tr1.getAreaScavo(Convert.ToInt32(Link1Pos));
                    AreaEnd = tr2.getAreaScavo(Convert.ToInt32(Link2Pos));

                    Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                }
            }
            // The road comes from the first section's LinkET and is used for the design elevation
            // at both Progressiva values. Ground profiles are read in metres.
            if (obj1.csiType() == 484 && obj2.csiType() == 484) // SezioneTracciato
            {
                csiSezioneTracciato st1 = (csiSezioneTracciato)obj1;
                csiSezioneTracciato st2 = (csiSezioneTracciato)obj2;
                if (st1 != null && st2 != null)
                {
                    csiStrada st = (csiStrada)csiObjectLink.getCsiObject(component, st1.LinkET);
                    if (st == null)
                        return;

                    // Tipo sezione stradale
                    csiSezioneStradale sez1 = (csiSezioneStradale)component.getObject(csiDB.DB.ot_SezioneEMT, "Nome", st1.SezioneTipo);
                    csiSezioneStradale sez2 = (csiSezioneStradale)component.getObject(csiDB.DB.ot_SezioneEMT, "Nome", st2.SezioneTipo);

                    //Sezioni di progetto
                    double quotap1 = st.getQuotaProgettoTracciato(st1.Progressiva);
                    double quotap2 = st.getQuotaProgettoTracciato(st2.Progressiva);

                    //Profilo del terreno
                    point2D[] terreno1 = st1.getProfiloTerreno(uSdM_L.m, uSdM_L.m);
                    point2D[] terreno2 = st2.getProfiloTerreno(uSdM_L.m, uSdM_L.m);

                    //Calcolo sagome scavo
                    point2D[] prg1 = sez1.calcSagoma(quotap1, terreno1);
                    point2D[] prg2 = sez2.calcSagoma(quotap2, terreno2);

                    //Calcolo area scavo
                    double[] arr_aree1 = calcAree(prg1, terreno1);
                    double[] arr_aree2 = calcAree(prg2, terreno2);

                    // Net area is cut minus fill. For example, arr_aree1 = {12, 3} gives AreaIni =
                    // 9.
                    AreaIni = arr_aree1[0] - arr_aree1[1];
                    AreaEnd = arr_aree2[0] - arr_aree2[1];

                    //Calcolo volume
                    Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(arr_aree1[0], arr_aree2[0], Lunghezza);
                    Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(-arr_aree1[1], -arr_aree2[1], Lunghezza);
                }
            }
        }

        #endregion

        #region ObjectString Converter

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

            /// <summary>
            /// Dropdown values come from csiPicchettoProfilo._ListofProfili, and only for a
            /// property named Profilo; any other name gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Profilo"))
                    return new StandardValuesCollection(csiPicchettoProfilo._ListofProfili);
                else
                    return null;
            }
        }

        #endregion
    } // Fine csiTrattoProfilo
}
