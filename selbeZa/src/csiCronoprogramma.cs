/*
 * Draws a cost-loaded schedule chart into a CAD view for the csiWp items of the static ot_type
 * that fall between DataInizio and DataFine. Layout lengths, band heights, text heights and
 * options are stored as object variables; initL, initH and inith reset them to fixed values, and
 * inith(bool) derives them from the dates and item count. draw loads the items and calls split to
 * copy origin, row height, duration and dates into static fields. It then draws the calendar
 * header, the item table with costs and percentages, the monthly and cumulative cost rows, and
 * either each item's own drawing or a cumulative cost curve. getChildRif and getWpIndex read those
 * static fields, and the two cost helpers prorate item costs over date windows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCronoprogramma : csiObject
    {
        /// <summary>
        /// Property grid category names; the property grid sorts categories alphabetically, so the
        /// letter and number prefixes fix their order.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catDiagramma = "B) Diagramma";
        public const string catDiagrammaL = "B.1) Diagramma - lunghezze";
        public const string catDiagrammaH = "B.2) Diagramma - altezze";
        public const string catDiagrammaC = "B.3) Diagramma - caratteri";
        public const string catDiagrammaO = "B.4) Diagramma - opzioni";
        public const string catRiepilogo = "C) Riepilogo";

        /// <summary>
        /// Uses index 0 and does not call init.
        /// </summary>
        public csiCronoprogramma(csiComponent component) : base(component, 0)
        {
        }

        public csiCronoprogramma(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCronoprogramma(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The title gets the current year appended.
            Titolo = "Cronoprogramma " + DateTime.Now.Year.ToString();
            DataInizio = System.DateTime.Now;
            // Setting DataInizio first recomputes Durata against the old DataFine; the DataFine
            // setter then recomputes it against the new start.
            DataFine = DataInizio.AddMonths(6);
            // Durata counts both end days: a six-month span whose dates are 181 days apart gives
            // Durata 182.
            setVar("Durata", (DataFine - DataInizio).Days + 1);
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "Cronoprogramma";
        }

        public override int csiType()
        {
            return 359;
        }

        public override int getIcon(int mode)
        {
            return 250;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override csiRifInfo getChildRif(csiObject elem)
        {
            // With no items in the shared wbs array, a fixed default reference is returned.
            if (wbs == null || wbs.Length == 0) return new csiRifInfo(0, 0, 0, 1, 0);

            // rif.sc, which is used as the width of one day, moves the reference right by the
            // item's whole days from DataInizioSplit; its 1-based row moves it down by hRigaLav
            // per row. Example: if rif.sc is 2 (LAreaDiag 200 over DurataSplit 100), an item
            // starting 10 days in, in row 3 with hRigaLav 2, lands at x = Xo + 20, y = Yo - 6. An
            // item not in wbs gets row 0.
            csiRifInfo rif = new csiRifInfo(Xo, Yo, 0, LAreaDiag / DurataSplit, hRigaLav, 0);
            DateTime dt = ((csiWp)elem).DataInizio;
            TimeSpan tp = dt - DataInizioSplit;
            rif.x = rif.x + tp.Days * rif.sc;
            rif.y = rif.y - getWpIndex(elem) * hRigaLav;
               
            return rif;
        }

        /// <summary>
        /// Builds a fresh dictionary keyed by title on every call, and ExecuteAction rebuilds it to
        /// map an action number back to a title. A duplicate title would make Dictionary.Add throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> commands = new Dictionary<String, csiActionCommand>();
            csiActionCommand command = null;

            command = new csiActionCommand(component, this);
            command.cmd = 6;
            command.ot_type = csiType();
            command.objID = ID;
            command.title = "Proprietà";
            command.icon = 14;
            command.bCADView = true;
            commands.Add(command.title, command);

            command = new csiActionCommand(component, this);
            // Numbered from the current count, so Reset gets 2 and Imposta date gets 3; reordering
            // these additions changes their numbers.
            command.cmd = commands.Count + 1;
            command.bSend2obj = true;
            command.title = "Reset";
            command.bDataEditView = true;
            command.bCADView = true;
            command.bDataTreeView = false;
            command.icon = 1079;
            commands.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.cmd = commands.Count + 1;
            command.bSend2obj = true;
            command.title = "Imposta date";
            command.bDataEditView = true;
            command.bCADView = true;
            command.bDataTreeView = false;
            command.icon = 85;
            commands.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.cmd = 1;
            // Carries the static ot_type, the same object type that draw and the cost helpers
            // query.
            command.ot_type = ot_type;
            command.order = "Pos";
            command.title = "Lavorazioni";
            command.bDataEditView = true;
            command.bCADView = true;
            command.bDataTreeView = false;
            command.icon = 1197;
            commands.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.cmd = 5;
            command.title = "Disegna";
            command.ot_type = 359;
            command.objID = 1;
            command.bDataEditView = true;
            command.icon = 250;
            commands.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.cmd = 17;
            command.cmd_cad = 22;
            // Action 1 is the value ExecuteAction treats as chart placement, before any title
            // lookup.
            command.action = 1;
            command.title = "Posiziona grafico";
            command.ot_type = 359;
            command.objID = 1;
            command.bCADView = true;
            command.icon = 1088;
            commands.Add(command.title, command);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // param3 must hold four numbers separated by ';', read as x1;y1;x2;y2. Example:
            // "10;5;210;25" sets Xo 10, Yo 25 (the upper edge), LAreaDiag 200 and HAreaDiag 20,
            // then regenerates the view passed as sender, which must be an IEdsCADView.
            if(action == 1) //posiziona grifico
            {
                double[] d = ExtStrings.splitToDoubles(param3, ';', 4);
                if(d != null)
                {
                    double L = d[2] - d[0];
                    double H = d[3] - d[1];
                    Xo = d[0];
                    Yo = d[3];
                    LAreaDiag = L;
                    HAreaDiag = H;
                    ((IEdsCADView)sender).regen();
                }
                // Returns true even when param3 could not be parsed and nothing changed.
                return true;
            }

            string sCommand = component.getCommandKey(getCommands(), action);
            if (sCommand.Equals("Reset")) //sch
            {
                // Reset restores the fixed lengths, band heights and text heights, then refreshes
                // the open edit views.
                initL();
                initH();
                inith();
                component.UpdateDataEditViews(this);
                return true;
            }
            else if (sCommand.Equals("Imposta date")) //sch
            {
                initDate();
                component.UpdateDataEditViews(this);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #region desc
        //Indici di posizione per legenda fronte  nome descrizione_____________
        public static double XoSplit = 0; //  XoSplit              XoSplitToLav=- /
        public static double YoSplit = 0; //  YoSplit =Yo
                                          //FRONTE______________________________
                                          //    ^     ^       ^       ^
                                          // HAreaSts HAreaCrs HAreaLav HAreaP
                                          //    v     v       v       v
                                          //SCOPO_______________________________
        public double[] getBounds()
        {
            // The third and fourth entries are the summed column lengths and band heights; after
            // initL and initH these are 260 and 32.
            double[] plan = new double[4];
            plan[0] = 0;
            plan[1] = 0;
            plan[2] = LAreaLav + LAreaDiag + LAreaTot;
            plan[3] = HAreaTempi + HAreaDiag + HAreaProg;

            return plan;
        }
        #endregion
        #region init
        public void initDate() //sch
        {
            // Takes the earliest start and latest end over every object of the static ot_type,
            // group entries included, and stores them; each date setter recomputes Durata. With no
            // objects the dates stay unchanged, and every object must be a csiWp for the casts to
            // succeed.
            csiObject[] ascArray = component.getObjects(ot_type);
            if (ascArray == null || ascArray.Length == 0) return;
            // The first item seeds the range, so the loop only has to widen it.
            csiWp wp = (csiWp)ascArray[0];
            DateTime from = wp.DataInizio;
            DateTime to = wp.DataFine;
            foreach(csiObject obj in ascArray)
            {
                wp = (csiWp)obj;
                if (wp.DataInizio < from) from = wp.DataInizio;
                if (wp.DataFine > to) to = wp.DataFine;
            }
            this.DataInizio = from;
            this.DataFine = to;
        }

        public void initL()//sch
        {
            LAreaLav = 30;
            LAreaDiag = 200;
            LAreaTot = 30;
        }

        public void initH()//sch
        {
            this.HAreaTempi = 6;
            this.HAreaDiag = 20;
            this.HAreaProg = 6;
        }

        public void inith()//sch
        {
            // Fixed text heights used by Reset; wCarLav is not recomputed here, so it keeps its
            // last value.
            this.hCarTitolo = 2;
            this.hCarMM = 1;
            this.hCarSS = 1;
            this.hCarGG = 0.3;
            this.hCarGGs = 0.5;
            this.hCarProg = 1;
            this.hCarLav = 1;
        }

        /// <summary>
        /// Derives text heights from the current areas and Durata, changing a height only when it
        /// is zero or bForce is set. Each calendar height starts from a share of HAreaTempi and is
        /// capped so that its label fits its column, taking 0.8 of the height as the width of one
        /// character.
        /// </summary>
        public void inith(bool bForce)//sch
        {
            // Nothing is derived for a zero duration or a zero hCarLav. Because a zero hCarLav
            // returns here, the row-height block below only runs when bForce is set.
            if (Durata == 0 || hCarLav == 0) return;
            /*Title*/
            if (hCarTitolo == 0 | bForce)
                hCarTitolo = Math.Round(HAreaTempi / 2, 1);
            /*giorni*/
            double tmp;
            if (hCarGG == 0 | bForce)
            {
                // Day numbers get two characters per day column. Example with LAreaDiag 200 and
                // HAreaTempi 6: for Durata 100, tmp is 1 and the start value 0.75 stays, since 0.6
                // is not above 1. For Durata 400, tmp is 0.25 and hCarGG becomes 0.3125.
                tmp = LAreaDiag / Durata / 2; //24 si riferisce a 12->2 caratteri label x 01 e 02
                this.hCarGG = HAreaTempi / 4 / 2;
                if (hCarGG * 0.8 > tmp) hCarGG = tmp / 0.8;
            }
            /*giorni Sett*/
            if (hCarGGs == 0 | bForce)
            {
                // Weekday letters get one character per day column.
                tmp = LAreaDiag / Durata / 1;
                hCarGGs = HAreaTempi / 4 / 2;
                if (hCarGGs * 0.8 > tmp) hCarGGs = tmp / 0.8;
            }

            /*Settimane*/
            if (hCarSS == 0 | bForce)
            {
                // Durata / 7 is integer division: Durata 100 gives 14 weeks and tmp of about 2.86,
                // so with HAreaTempi 6 the start value 1.2 stays. Below 7 days the quotient is 0,
                // the double division gives infinity, and no cap applies.
                tmp = LAreaDiag / (Durata / 7) / 5;// 24 si riferisce a 12/31/2009->5 caratteri Label
                this.hCarSS = HAreaTempi / 4 * 0.8;
                if (hCarSS * 0.8 > tmp) hCarSS = tmp / 0.8;
            }

            /*Mesi*/
            if (hCarMM == 0 | bForce)
            {
                // Months use Durata / 31, again integer division, and a 13-character label width.
                tmp = LAreaDiag / (Durata / 31) / 13; // 12 si riferisce a "settembre 2009" -> 12 caratteri Label
                this.hCarMM = HAreaTempi / 4 * 0.8;
                if (hCarMM * 0.8 > tmp) hCarMM = tmp / 0.8;
            }

            /*Progressivi*/
            if (hCarProg == 0 | bForce)
            {
                // Example: HAreaProg 6 gives round(6 / 2 * 0.6, 2) = 1.8.
                this.hCarProg = Math.Round(HAreaProg / 2 * 0.6, 2);
            }

            /*Lavorazioni altezza*/
            if (hCarLav == 0 | bForce)
            {
                //Determino l'altezza delle lavorazioni
                if (hRigaLav == 0 | bForce)
                {
                    // Row height is HAreaDiag shared among the loaded items, but never among fewer
                    // than 10 rows: with HAreaDiag 20, 4 items give 2 and 25 items give 0.8.
                    if (wbs != null)
                    {
                        int lav = wbs.Length;
                        if (lav < 10) lav = 10;
                        hRigaLav = HAreaDiag / lav;
                    }
                    else
                        hRigaLav = HAreaDiag / 10;
                }
                //-------------------------------
                hCarLav = Math.Round(hRigaLav * 0.6, 2);


                /*Lavorazioni lunghezza*/
                tmp = (LAreaTot / (hCarLav * 0.6));
                //--------------------------------------
            }
            // Runs on every call that passes the early return, so the character width used by draw
            // follows the current hCarLav; 1.2 gives 0.72.
            wCarLav = hCarLav * 0.6; //cartello con un rapporto di 0.6

        }
        #endregion
        #region variables
        [Category(catGenerale)]
        [Description("Titolo")]
        public String Titolo
        {
            get { return getVarS("Titolo"); }
            set { setVar("Titolo", value); }
        }

        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [DisplayName("Data iniziale")]
        [Description("Data iniziale del grafico")]
        [Category(catGenerale)] //sch
        public DateTime DataInizio
        {
            get { return getVarDateTime("DataInizio"); } //sch
            set
            {
                // Stored as a short date string, so only the date part is kept. The setter also
                // updates the shared csiWp.KO and recomputes Durata against the current DataFine.
                setVar("DataInizio", value.ToShortDateString());
                csiWp.KO = DataInizio;//sch
                setVar("Durata", this.DataFine.Subtract(this.DataInizio).Days + 1);
            }
        }

        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [DisplayName("Data finale")]
        [Description("Data finale del grafico")]
        [Category(catGenerale)] //sch
        public DateTime DataFine
        {
            get { return getVarDateTime("DataFine"); } //sch
            set
            {
                setVar("DataFine", value.ToShortDateString());
                // Recomputes Durata against the stored start, counting both end days.
                setVar("Durata", this.DataFine.Subtract(this.DataInizio).Days + 1);
            }
        }

        [Description("Durata del grafico in giorni")]
        [Category(catGenerale)] //sch
        public int Durata
        {
            // Read-only; in this class its value is written only by the two date setters and
            // setDefault.
            get { return getVarI("Durata"); }
        }

        [Description("Costo totale delle attività")]
        [Category(catGenerale)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Costo
        {
            get
            {
                // Recomputed over the whole chart range on every read and stored in "Costo"; draw
                // reads it as the divisor of every percentage.
                return setVarD("Costo", getCostoTotalePeriodo(DataInizio, DataFine));
            }
        }

        [Description("Origine X del grafico")]
        [Category(catGenerale)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Xo
        {
            get { return getVarD("Xo"); }
            // setVarD is used as the setter and its result is discarded.
            set { setVarD("Xo", value); }
        }

        [Description("Origine Y del grafico")]
        [Category(catGenerale)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Yo
        {
            get { return getVarD("Yo"); }
            set { setVarD("Yo", value); }
        }

        /// <summary>
        /// The first entry is the default Tipo; draw compares Tipo with entry 0 to let each item
        /// draw itself and with entry 1 to draw the cumulative curve. The array is public and
        /// static, so changing an entry affects both.
        /// </summary>
        public static String[] _ListofTipo = new String[] { "Gantt", "Cumulato" };
        /// <summary>
        /// Offers _ListofTipo as a closed drop-down in the property grid, only for a property named
        /// Tipo; for any other property it returns null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiCronoprogramma._ListofTipo);
                else
                    return null;
            }
        }
        [Description("Tipo di diagramma")]
        [Category(catDiagramma)] //sch
        [TypeConverter(typeof(objStringConverter))]
        public String Tipo
        {
            // The first list entry is passed as the fallback value.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [DisplayName("Lunghezza area lavorazioni")]
        [Description("L1: Lunghezza area delle lavorazioni")]
        [Category(catDiagrammaL)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double LAreaLav
        {
            get { return getVarD("LAreaLav"); }
            set { setVar("LAreaLav", value); }
        }

        [DisplayName("Lunghezza area diagramma")]
        [Description("L2: Lunghezza area diagramma")]
        [Category(catDiagrammaL)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double LAreaDiag
        {
            get { return getVarD("LAreaDiag"); }
            set { setVar("LAreaDiag", value); }
        }

        [DisplayName("Lunghezza area totali")]
        [Description("L3: Lunghezza area totali")]
        [Category(catDiagrammaL)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double LAreaTot
        {
            get { return getVarD("LAreaTot"); }
            set { setVar("LAreaTot", value); }
        }


        [DisplayName("Altezza area tempi")]
        [Description("H1: Altezza area dei tempi")]
        [Category(catDiagrammaH)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HAreaTempi
        {
            get { return getVarD("HAreaTempi"); }
            set { setVar("HAreaTempi", value); }
        }

        [DisplayName("Altezza area diagramma")]
        [Description("H2: Altezza area diagramma")]
        [Category(catDiagrammaH)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HAreaDiag
        {
            get { return getVarD("HAreaDiag"); }
            set { setVar("HAreaDiag", value); }
        }

        [DisplayName("Altezza area progressivi")]
        [Description("H3: Altezza area progressivi")]
        [Category(catDiagrammaH)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HAreaProg
        {
            get { return getVarD("HAreaProg"); }
            set { setVar("HAreaProg", value); }
        }


        [DisplayName("Altezza carattere titolo")]
        [Description("h1: Altezza carattere titolo")]
        [Category(catDiagrammaC)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hCarTitolo
        {
            get { return getVarD("hCarTitolo"); }
            set { setVar("hCarTitolo", value); }
        }

        [DisplayName("Altezza carattere mesi")]
        [Description("h5: Altezza carattere mesi")]
        [Category(catDiagrammaC)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hCarMM
        {
            get { return getVarD("hCarMM"); }
            set { setVar("hCarMM", value); }
        }

        [DisplayName("Altezza carattere settimane")]
        [Description("h4: Altezza carattere settimane")]
        [Category(catDiagrammaC)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hCarSS
        {
            get { return getVarD("hCarSS"); }
            set { setVar("hCarSS", value); }
        }

        [DisplayName("Altezza carattere giorni")]
        [Description("h2: Altezza carattere giorni")]
        [Category(catDiagrammaC)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hCarGG
        {
            get { return getVarD("hCarGG"); }
            set { setVar("hCarGG", value); }
        }

        [DisplayName("Altezza carattere giorni della settimana")]
        [Description("h3: Altezza carattere giorni della settimana")]
        [Category(catDiagrammaC)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hCarGGs
        {
            get { return getVarD("hCarGGs"); }
            set { setVar("hCarGGs", value); }
        }

        [DisplayName("Altezza carattere progressivi")]
        [Description("h6: Altezza carattere progressivi")]
        [Category(catDiagrammaC)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hCarProg
        {
            get { return getVarD("hCarProg"); }
            set { setVar("hCarProg", value); }
        }

        [DisplayName("Altezza carattere lavorazioni")]
        [Description("h7: Altezza carattere lavorazioni")]
        [Category(catDiagrammaC)] //sch
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hCarLav
        {
            get { return getVarD("hCarLav"); }
            set { setVar("hCarLav", value); }
        }

        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Includi date")]
        [Description("Includi date nella descrizione delle lavorazioni")]
        [Category(catDiagrammaO)] //sch
        public bool DateInTitoli
        {
            get { return getVarB("DateInTitoli"); }
            set { setVar("DateInTitoli", value); }
        }
        #endregion
        #region drawing
        /// <summary>
        /// Static drawing state shared by every instance: draw and split fill these fields and the
        /// split origin and dates, and getChildRif and getWpIndex read them. They hold whatever the
        /// most recent draw left.
        /// </summary>
        public static int ot_type = coObjectType.cotLavorazione;
        public static csiObject[] wbs = null;
        public static int DurataSplit = 0;
        public static double hRigaLav = 0;
        /// <summary>
        /// Starts at 1 and is changed only by inith(bool); draw uses it as the width of one text
        /// character.
        /// </summary>
        public static double wCarLav = 1;
        public override void draw(csiDrawMode mode)
        {
            IEdsCADView cad = mode.cadView;
            // Loads the items within the chart dates; split loads them again with the same
            // arguments.
            wbs = csiWp.getWpRange(component, ot_type, DataInizio, DataFine, false);
            if (wbs == null)
            {
                csiActionCommand.ShowMessage(component, this, "Non sono presenti attività!");
                return;
            }

            cad.setPenStyle(PenStyle.solid);
            // getNSplit returns 1, so the body runs once with i = 1.
            for (int i = 1; i <= getNSplit(); i++)
            {
                split(i);

                // The total is the divisor of every percentage below, so a zero total gives NaN or
                // infinite percentages.
                double costoTotale = Costo;

                //Disegno
                double hCar = 0;

                int durata = DurataSplit;
                // Week and month counts round down, with months taken as 30 days. Example: Durata
                // 182 gives 26 weeks and 6 months, and with LAreaDiag 200 a day is about 1.1 wide.
                int numSetti = (int)Math.Truncate(((double)durata) / 7);
                int numMesi = (int)Math.Truncate(((double)durata) / 30);

                double wD = LAreaDiag / durata; // Larghezza giorno
                double dSett = wD * 7; //Larghezza settimana
                double dMese = wD * 30; //Larghezza mese

                int nLarghLav = 6; //larghezza codice lavorazione
                double wCarCod = wCarLav * nLarghLav; // larghezza cartello codici lavorazioni
                // Example with LAreaLav 30 and wCarLav 0.6: the code column is 3.6 wide and the
                // description column fits (30 - 3.6) / 0.6 = 44 characters; with LAreaTot 30, each
                // half of the totals column fits 25.
                int numcarlav = (int)((LAreaLav - wCarCod) / wCarLav); //numero caratteri descrizione lavoro

                int numcarCosto = (int)((LAreaTot / 2) / wCarLav); //numero caratteri Costo

                // The time band above YoSplit is cut into quarters. From the bottom up they hold
                // the weekday letters (yt1 to yt2), the day numbers (yt3 to yt4), the week labels
                // (yt5 to yt6) and the month labels (yt7 to yt8).
                double yt1 = YoSplit + 0 * ((double)HAreaTempi / 4); // 8
                double yt2 = YoSplit + 1 * ((double)HAreaTempi / 4); // 6
                double yt3 = YoSplit + 1 * ((double)HAreaTempi / 4); // 6
                double yt4 = YoSplit + 2 * ((double)HAreaTempi / 4); // 4
                double yt5 = YoSplit + 2 * ((double)HAreaTempi / 4); // 4
                double yt6 = YoSplit + 3 * ((double)HAreaTempi / 4); // 2
                double yt7 = YoSplit + 3 * ((double)HAreaTempi / 4); // 2
                double yt8 = YoSplit + 4 * ((double)HAreaTempi / 4); // 0//diente chiusura area Tempi
                double hA1p = (double)HAreaProg / 2; //area legenda progressivi 1
                // Baselines for the monthly row (yp6) and the cumulative row (yp7) in the band
                // below the diagram, each lifted by a tenth of hCarProg.
                double yp6 = YoSplit - HAreaDiag - hA1p + hCarProg / 10;
                double yp7 = YoSplit - HAreaDiag - 2 * hA1p + hCarProg / 10;

                cad.setLink(0, 0);//sch
                cad.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);//sch
                // The title sits at twice HAreaTempi above the origin, clear of the time band.
                cad.addText(XoSplit + LAreaDiag / 2, YoSplit + (HAreaTempi * 2) ,Titolo, hCarTitolo);//sch

                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit, YoSplit, LAreaDiag, -HAreaDiag, 0);//Rettangolo del diagramma
                
                /*AREE TEMPI*/
                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav, YoSplit, wCarCod, -HAreaDiag, 0);//rettangolino piccolo codice//sch
                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav + wCarCod, YoSplit, LAreaLav - wCarCod, -HAreaDiag, 0);
                // Yo and YoSplit are equal here because split copies Yo into YoSplit.
                cad.addText(XoSplit - LAreaLav + wCarCod / 2, Yo + HAreaTempi / 2, "COD.", hCarLav);//sch
                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav, YoSplit, wCarCod, HAreaTempi, 0);
                cad.addText(XoSplit - LAreaLav / 2, Yo + HAreaTempi / 2, "Descrizione", hCarLav);//sch
                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav + wCarCod, YoSplit, LAreaLav - wCarCod, HAreaTempi, 0);
                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit, YoSplit, LAreaDiag, HAreaTempi, 0);
                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit + LAreaDiag, YoSplit, LAreaTot, -HAreaDiag, 0);
                // Splits the totals column into cost and percent halves across all three bands.
                cad.addLine(XoSplit + LAreaDiag + LAreaTot / 2, YoSplit + HAreaTempi, XoSplit + LAreaDiag + LAreaTot / 2, YoSplit - HAreaDiag - HAreaProg);
                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit + LAreaDiag, YoSplit, LAreaTot, HAreaTempi, 0);
                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit + LAreaDiag, YoSplit - HAreaDiag, LAreaTot, -HAreaProg, 0);
                cad.addText(XoSplit + LAreaDiag + LAreaTot / 4, YoSplit + HAreaTempi / 2, "Costo", hCarLav);//sch
                cad.addText(XoSplit + LAreaDiag + 3 * LAreaTot / 4, YoSplit + HAreaTempi / 2, "%", hCarLav); //sch

                cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
                double tCostoTotale_P = costoTotale;
                // The grand total goes in the cost half of the totals box below the diagram, two
                // thirds of HAreaProg down.
                cad.addText(XoSplit + LAreaDiag + LAreaTot / 4, YoSplit - HAreaDiag - 2 * HAreaProg / 3, tCostoTotale_P.ToString("0"), hCarLav);

                cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
                /*Area Prog*/
                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit, YoSplit - HAreaDiag, LAreaDiag, -HAreaProg, 0);//Rettangolo tot mesi
                cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav, YoSplit - HAreaDiag, LAreaLav, -HAreaProg, 0);//Rettangolo tot mesi

                cad.addLine(XoSplit - LAreaLav, YoSplit - HAreaDiag - HAreaProg / 2, XoSplit, YoSplit - HAreaDiag - HAreaProg / 2);//linea di metà area legenda
                cad.addText(XoSplit - LAreaLav, YoSplit - HAreaDiag - HAreaProg / 2, "Costo/% mensile", hCarLav);//sch
                cad.addText(XoSplit - LAreaLav, YoSplit - HAreaDiag - HAreaProg, "Costo/% progressivi", hCarLav);//sch
                cad.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
                /*Calendario*/
                DateTime dtt;

                cad.addLine(XoSplit, yt3, XoSplit + LAreaDiag, yt3); //linea settimane

                // One column per day from DataInizioSplit: the day number is centred at (gg - 0.5)
                // * wD with the weekday letter below it, and a divider is drawn at each day's left
                // edge.
                for (int gg = 1; gg <= durata; gg++)
                {
                    dtt = DataInizioSplit.AddDays(gg - 1);
                    String dd = dtt.Day.ToString();
                    hCar = hCarGG / 2;
                    cad.addText(XoSplit + ((gg - 1) * wD + gg * wD) / 2, (yt3 + yt4) / 2 - hCar, dd, hCarGG);//sch

                    String wo = this.getDayOfWeek(dtt);
                    hCar = hCarGGs / 2;
                    cad.setTooltip(dd);//Aggiungo tooltip per giustificazione carattere piccolo
                    cad.addText(XoSplit + ((gg - 1) * wD + gg * wD) / 2, (yt1 + yt2) / 2 - hCar, wo, hCarGGs);

                    cad.addLine(XoSplit + (gg - 1) * wD, yt1, XoSplit + (gg - 1) * wD, yt4); //sch
                }

                cad.addLine(XoSplit, yt5, XoSplit + LAreaDiag, yt5);

                // Weeks count from DataInizio in 7-day steps and are labelled day/month of their
                // first day. Only full weeks are drawn, and the right edge of the last one is
                // closed.
                for (int ss = 1; ss <= numSetti; ss++)
                {
                    DateTime dtt1 = DataInizio.AddDays((ss - 1) * 7);
                    DateTime dtt2 = DataInizio.AddDays((ss) * 7);

                    String dd = dtt1.Day.ToString() + "/" + dtt1.Month.ToString();
                    hCar = hCarSS / 2;
                    cad.setTooltip(dd);
                    cad.addText(XoSplit + ((ss - 1) * dSett + ss * dSett) / 2, (yt5 + yt6) / 2 - hCar, dd, hCarSS); //sch
                    cad.addLine(XoSplit + (ss - 1) * dSett, yt6, XoSplit + (ss - 1) * dSett, yt5);//sch
                    if (ss == numSetti)
                        cad.addLine(XoSplit + (ss) * dSett, yt6, XoSplit + (ss) * dSett, yt5);//sch
                }

                cad.addLine(Xo, yt7, XoSplit + LAreaDiag, yt7);//linea di separazione settimane e mesi sch
                int nGiorniTot_C = 0;
                double nDistanza = 0;
                // Each month column is as wide as the calendar month of its start date, not 30
                // days, and nDistanza tracks its right edge. Example: starting on the 1st of
                // January with Durata 182, six months take the 181 days of a non-leap January to
                // June, leaving one day over.
                for (int mm = 1; mm <= numMesi; mm++)
                {
                    DateTime dtt1 = DataInizio.AddMonths(mm - 1);
                    DateTime dtt2 = DataInizio.AddMonths(mm);
                    int nGgMm = System.DateTime.DaysInMonth(dtt1.Year, dtt1.Month);

                    dMese = wD * nGgMm; //sch
                    nDistanza += dMese; //sch

                    String dd = (mm).ToString();
                    // The "Y" standard format gives the current culture's year-month pattern.
                    dd = dtt1.ToString("Y");
                    hCar = hCarMM / 2;
                    cad.setTooltip(dd);
                    cad.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
                    cad.addText(XoSplit + nDistanza - dMese / 2, (yt7 + yt8) / 2 - hCar, dd, hCarMM);//sch

                    cad.addLine(XoSplit + nDistanza, yt8, XoSplit + nDistanza, yt7);//sch

                    nGiorniTot_C += nGgMm; //sch
                }
                // Leftover days after the whole months get a month label only when more than 10
                // remain, and no divider is drawn for them.
                int nGmr =  durata - nGiorniTot_C; //sch
                if (nGmr > 10)
                {
                    DateTime dtt1 = DataInizio.AddMonths(numMesi);
                    String dd = (numMesi).ToString();
                    dd = dtt1.ToString("Y");
                    // hCar still holds its last value, which is hCarMM / 2 when at least one month
                    // was drawn.
                    cad.addText(XoSplit + (nGiorniTot_C + nGmr / 2.0) * wD, (yt7 + yt8) / 2 - hCar, dd, hCarMM);//sch
                }
                cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);


                /*Scrittura Lavorazioni*/
                if (wbs != null)
                {
                    // Row w has its baseline at YoSplit - w * hRigaLav, so the first row sits one
                    // row height below the top of the diagram.
                    for (int w = 1; w <= wbs.Length; w++)
                    {
                        csiObject obj = wbs[w - 1];
                        csiWp wp_ = (csiWp)obj;
                        double costo = obj.getVarD("Costo");
                        double percentuale = costo / costoTotale * 100;
                        double yy = hRigaLav * w;

                        String wpCOD = obj.getVarS("Codice");
                        String wpTitle = obj.getVarS("Titolo");
                        String cCosto = costo.ToString("0");
                        String cPerc = percentuale.ToString("0.00") + "%";
                        DateTime dt1 = obj.getVarDateTime("DataInizio");
                        DateTime dt2 = obj.getVarDateTime("DataFine");

                        int wpLevel = wp_.getLevel();

                        if (DateInTitoli == true)
                            wpTitle = wpTitle + "(" + dt1.ToShortDateString() + "-" + dt2.ToShortDateString() + ")";

                        cad.setLink(0, 0);
                        //Attenzione il letty rappresenta la euri2000 non una lunghezza in m o cm
                        if (wpCOD.Length <= nLarghLav)
                            cad.addText(XoSplit - LAreaLav, YoSplit - yy, wpCOD, hCarLav);//sch
                        else cad.addText(XoSplit - LAreaLav, YoSplit - yy, wpCOD.Substring(0, nLarghLav-1) + ".", hCarLav);//sch

                        /*Attenzione il letty rappresenta la euri 2000 che ritorna non una lunghezza in m o cm che uso nel programma.*/
                        cad.setTooltip(wpTitle);
                        // Each hierarchy level adds one leading space. This runs after the tooltip
                        // is set, so the tooltip holds the title without indentation.
                        for (int l = 1; l <= wpLevel; l++)
                            wpTitle = " " + wpTitle;
                        // Titles longer than numcarlav are cut to numcarlav - 1 characters
                        // followed by "...".
                        if (wpTitle.Length <= numcarlav)
                            cad.addText(XoSplit - LAreaLav + wCarCod, YoSplit - yy, wpTitle, hCarLav);
                        else
                            cad.addText(XoSplit - LAreaLav + wCarCod, YoSplit - yy, wpTitle.Substring(0, numcarlav-1) + "...", hCarLav);

                        // Group items have their cost and percent centred on the quarter points of
                        // the totals column; the others are left-justified there.
                        if (wp_.Raggruppamento)
                            cad.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
                        else
                            cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);

                        // Values too long for their half column are cut to numcarCosto - 1
                        // characters and marked with "#".
                        if (cCosto.Length <= numcarCosto)
                            cad.addText(XoSplit + LAreaDiag + LAreaTot * 1 / 4, YoSplit - yy, cCosto, hCarLav);
                        else
                            cad.addText(XoSplit + LAreaDiag + LAreaTot * 1 / 4, YoSplit - yy, cCosto.Substring(0, numcarCosto-1)+"#", hCarLav);

                        if (cPerc.Length <= numcarCosto)
                            cad.addText(XoSplit + LAreaDiag + LAreaTot * 3 / 4, YoSplit - yy, cPerc, hCarLav);
                        else
                            cad.addText(XoSplit + LAreaDiag + LAreaTot * 3 / 4, YoSplit - yy, cPerc.Substring(0, numcarCosto-1) + "#", hCarLav);

                        cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);

                        // In Gantt mode every listed item is asked to draw itself into the same
                        // mode.
                        if (Tipo.Equals(_ListofTipo[0])) obj.draw(mode);
                    }
                }

                cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
                cad.addLine(XoSplit, YoSplit - HAreaDiag - HAreaProg / 2, XoSplit + LAreaDiag, YoSplit - HAreaDiag - HAreaProg / 2);

                double perc_p = 0;
                double perc_cump = 0;
                nGiorniTot_C = 0;
                nDistanza = 0;
                // Repeats the month widths of the calendar. For each month it prints that month's
                // cost with its share of the total on yp6, and the running sum with its cumulative
                // share on yp7.
                for (int mm = 1; mm <= numMesi; mm++)
                {
                    DateTime dtt1 = DataInizioSplit.AddMonths(mm - 1);
                    DateTime dtt2 = DataInizioSplit.AddMonths(mm);
                    int nGgMm = System.DateTime.DaysInMonth(dtt1.Year, dtt1.Month);

                    dMese = wD * nGgMm; //sch
                    nDistanza += dMese; //sch

                    cad.addLine(XoSplit + nDistanza, YoSplit - HAreaDiag, XoSplit + nDistanza, YoSplit - HAreaDiag - HAreaProg);


                    // Costs are taken month by month from DataInizio while the columns step from
                    // DataInizioSplit; split sets both to the same date.
                    double xC = getCostoTotalePeriodo(DataInizio.AddMonths(mm - 1), DataInizio.AddMonths(mm));
                    double perc_m = xC / costoTotale * 100;
                    perc_p += xC;
                    perc_cump = perc_p / costoTotale * 100;

                    double cxC = (((XoSplit + (nDistanza - dMese)) + (XoSplit + nDistanza)) / 2);

                    String strP = (xC.ToString("0")) + "(" + perc_m.ToString("0.##") + "%)";

                    double hCar2 = hCarProg;
                    // Width is estimated as 0.8 of the height per character, and a label wider
                    // than its month is shrunk to fit. Example: a 12-character label at height 1
                    // needs 9.6; in a month 6 wide its height drops to 6 / 12 / 0.8 = 0.625.
                    double tRec = strP.Length * (hCar2) * 0.8; //0.8 è il rapporto della dimensione del cratttere per Instar+Euro2000
                    if (tRec > dMese) hCar2 = dMese / (strP.Length) / 0.8;
                    // strP.Length / 2 is integer division, so a 13-character label is shifted left
                    // by six character widths, the same as a 12-character one.
                    cad.addText(cxC - strP.Length / 2 * hCar2 * 0.8, yp6, strP, hCar2);

                    strP = (perc_p.ToString("0")) + "(" + perc_cump.ToString("0.##") + "%)";
                    hCar2 = hCarProg;
                    tRec = strP.Length * (hCar2) * 0.8; //0.8 è il rapporto della dimensione del cratttere per Instar+Euro2000
                    if (tRec > dMese) hCar2 = dMese / (strP.Length) / 0.8;
                    cad.addText(cxC - strP.Length / 2 * hCar2 * 0.8, yp7, strP, hCar2);


                    nGiorniTot_C += nGgMm; //sch
                }
                nGmr =  durata - nGiorniTot_C; //sch
                // Any days left after the whole months get a last column covering nGmr days from
                // DataInizio plus numMesi months, with the same two labels and a closing divider.
                if (nGmr > 0)
                {
                    DateTime dtt1 = DataInizio.AddMonths(numMesi);
                    DateTime dtt2 = dtt1.AddDays(nGmr);
                    dMese = wD * nGmr;
                    nDistanza += dMese;

                    cad.addLine(XoSplit + nDistanza, YoSplit - HAreaDiag, XoSplit + nDistanza, YoSplit - HAreaDiag - HAreaProg);

                    double xC = getCostoTotalePeriodo(dtt1, dtt2);
                    double perc_m = xC / costoTotale * 100;
                    perc_p += xC;
                    perc_cump = perc_p / costoTotale * 100;

                    double cxC = (((XoSplit + (nDistanza - dMese)) + (XoSplit + nDistanza)) / 2);

                    double hCar2 = hCarProg;
                    String strP = (xC.ToString("0")) + "(" + perc_m.ToString("0.##") + "%)";
                    double tRec = strP.Length * (hCar2) * 0.8; //0.8 è il rapporto della dimensione del cratttere per Instar+Euro2000
                    if (tRec > dMese) hCar2 = dMese / (strP.Length) / 0.8;
                    cad.addText(cxC - strP.Length / 2 * hCar2 * 0.8, yp6, xC.ToString("0") + "(" + perc_m.ToString("0.##") + "%)", hCar2);

                    hCar2 = hCarProg;
                    strP = perc_p.ToString("0") + "(" + perc_cump.ToString("0.##") + "%)";
                    tRec = strP.Length * (hCar2) * 0.8;
                    if (tRec > dMese) hCar2 = dMese / (strP.Length) / 0.8;
                    cad.addText(cxC - strP.Length / 2 * hCar2 * 0.8, yp7, perc_p.ToString("0") + "(" + perc_cump.ToString("0.##") + "%)", hCar2);
                }

                // For each day, the progressive cost at the day's start and end gives a line
                // segment rising with the cumulative share of HAreaDiag, plus a bar of the average
                // share. Example: 40% and 42% of a 20-high diagram give a segment from 8 to 8.4
                // above the bottom and a bar 8.2 high.
                if (Tipo.Equals(_ListofTipo[1]))
                {
                    /*Calcola grafico ad area cumulata Gantt*/
                    for (int gg = 1; gg <= durata; gg++)
                    {
                        double xC1 = getCostoProgressivo(DataInizio.AddDays(gg - 1));
                        double xC2 = getCostoProgressivo(DataInizio.AddDays(gg));

                        double percP1 = xC1 / costoTotale;
                        double percP2 = xC2 / costoTotale;

                        double x1 = XoSplit + (gg - 1) * wD;
                        double x2 = XoSplit + (gg) * wD;
                        double centrox = (x1 + x2) / 2;
                        double height = ((percP1 + percP2) / 2)*100;
                        double valv = (xC1 + xC2) / 2;
                        cad.setTooltip(valv.ToString("0") + "(" + height.ToString("0.00") + "%)");
                        cad.addLine(x1, Yo - HAreaDiag + (percP1 * HAreaDiag), x2, Yo - HAreaDiag + (percP2 * HAreaDiag));
                        cad.addRectangle(csiColor.byLayer, "X", centrox, YoSplit - HAreaDiag, wD, (height / 100) * HAreaDiag, 0);
                    }
                }
                cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
                // Prints the final cumulative share, which stays 0 when neither a month nor a
                // leftover column was drawn.
                cad.addText(XoSplit + LAreaDiag + LAreaTot * 3 / 4, Yo - HAreaDiag - 2 * HAreaProg / 3, perc_cump.ToString("0.00") + "%", hCarLav);//sch

            }
        }
        #endregion
        //________________________________________________________

        //Metodi per lo split sul diagramma__________________________
        private int getNSplit()
        {
            // A single split, so draw lays out one chart.
            return 1;
        }

        private void split(int i)
        {

            // Copies origin, duration and dates into the static fields. The row height is
            // HAreaDiag / 10, or HAreaDiag divided by the item count when more than 10 items fall
            // in the range: HAreaDiag 20 with 25 items gives 0.8.
            XoSplit = Xo;
            YoSplit = Yo;
            hRigaLav = HAreaDiag / 10;
            wbs = csiWp.getWpRange(component, ot_type, DataInizio, DataFine, false);
            if (wbs != null && wbs.Length > 10) hRigaLav = HAreaDiag / wbs.Length;
            
            DurataSplit = this.Durata;
            DataInizioSplit = this.DataInizio;
            DataFineSplit = this.DataFine;
        }

        public static DateTime DataInizioSplit;
        public static DateTime DataFineSplit;
        //_________________________________________


        //metodi getters
        public double getCostoTotalePeriodo(DateTime fromDate, DateTime toDate)//sch
        {
            // Sums the cost of each non-group item prorated to its whole days inside the window.
            // Items with both dates on or before fromDate, or both on or after toDate, add
            // nothing. Example: Costo 3100 and Durata 31 clipped to 20 days adds 20 / 31 * 3100 =
            // 2000; a Durata of 0 adds the whole Costo.
            double min = 0;
            csiObject[] array = component.getObjects(ot_type);
            if (array != null)
            {
                foreach (csiObject obj in array)
                {
                    csiWp wp = (csiWp)obj;
                    if (wp.Raggruppamento) continue;
                    if (wp.DataInizio <= fromDate && wp.DataFine <= fromDate) continue;
                    if (wp.DataInizio >= toDate && wp.DataFine >= toDate) continue;
                    DateTime d1 = wp.DataInizio;
                    DateTime d2 = wp.DataFine;
                    if (d1 < fromDate) d1 = fromDate;
                    if (d2 > toDate) d2 = toDate;
                    TimeSpan ts = d2 - d1;
                    if(wp.Durata>0) min = min + (ts.Days/(double)wp.Durata*wp.Costo);
                    else min = min + wp.Costo;
                }
            }
            return min;
        }

        public double getCostoProgressivo(DateTime toDate)//sch
        {
            // Cost accrued by toDate: each non-group item adds its whole days from its own start
            // up to toDate or its end, over Durata, times Costo, with no lower date bound.
            // Example: Costo 1000, Durata 10 and 4 days elapsed give 400. A Durata of 0, or more
            // elapsed days than Durata, counts the whole Costo.
            double min = 0;
            csiObject[] array = component.getObjects(ot_type);
            if (array != null)
            {
                foreach (csiObject obj in array)
                {
                    csiWp wp = (csiWp)obj;
                    if (wp.Raggruppamento) continue;
                    if (wp.DataInizio >= toDate && wp.DataFine >= toDate) continue;
                    DateTime d1 = wp.DataInizio;
                    DateTime d2 = wp.DataFine;
                    if (d2 > toDate) d2 = toDate;
                    TimeSpan ts = d2 - d1;
                    if (wp.Durata == 0||wp.Durata < ts.Days) min = min + wp.Costo;
                    else min = min + (ts.Days / (double)wp.Durata * wp.Costo);
                    
                }
            }
            return min;
        }

        public String getDayOfWeek(DateTime t)
        {
            // Returns one-letter Italian day initials for the calendar; Tuesday and Wednesday both
            // give "M".
            if (t.DayOfWeek == DayOfWeek.Monday)
                return "L";
            else if (t.DayOfWeek == DayOfWeek.Tuesday)
                return "M";
            else if (t.DayOfWeek == DayOfWeek.Wednesday)
                return "M";
            else if (t.DayOfWeek == DayOfWeek.Thursday)
                return "G";
            else if (t.DayOfWeek == DayOfWeek.Friday)
                return "V";
            else if (t.DayOfWeek == DayOfWeek.Saturday)
                return "S";
            else if (t.DayOfWeek == DayOfWeek.Sunday)
                return "D";
            else
                return "Ops";

        }

        public int getWpIndex(csiObject obj)
        {
            // Returns the 1-based position of the object in the static wbs array by ID, or 0 when
            // it is absent. It expects wbs to be non-null, as loaded by draw or split.
            for (int i = 1; i <= wbs.Length; i++)
            {
                if (obj.ID == wbs[i - 1].ID) return i;
            }
            return 0;
        }

    }
}
