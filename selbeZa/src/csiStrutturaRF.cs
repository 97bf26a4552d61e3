/*
 * Models a single structure for lightning-risk assessment, keeping its inputs as named variables
 * through the csiObject base and showing them as property-grid fields. Three drop-down text
 * choices (position, protection and equipotential bonding) map by position to coefficient tables,
 * and each setter caches the chosen coefficient as cCD, cPb or cPEb. Geometry and ground flash
 * density give the collection areas and the direct and nearby strike frequencies. calculate walks
 * the external and internal zone objects for four risk types, sums each zone's risk per type,
 * stores the totals R1 to R4 and compares them with the tolerable values R1t to R4t. Data can also
 * be loaded from a space-separated text file, where the token count of each line picks the object
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;

namespace selbeZa
{
    public class csiStrutturaRF:csiObject
    {
        /// <summary>
        /// Position descriptions for the CD drop-down; their order matches _Cd, so reordering one
        /// table without the other changes which coefficient is picked.
        /// </summary>
        public static string[] _ListofPosizione = new string[]
        {
            "Struttura circondata da oggetti di altezza maggiore",
            "Struttura circondata da oggetti di altezza uguale o minore",
            "Struttura isolata non ci sono oggetti nelle vicinanze",
            "Struttura isolata sulla cima di una collina o montagna"
        };
        /// <summary>
        /// Protection choices for Pb; the seven entries pair in order with the seven values of _Pb.
        /// </summary>
        public static string[] _ListofPb = new string[]
        {
            "No LPS",
            "LPS classe IV",
            "LPS classe III",
            "LPS classe II",
            "LPS classe I",
            "Captatori: classe I;calate: ferri d'armatura",
            "Captatori: schermo metallico continuo;calate: ferri d'armatura",
        };
        /// <summary>
        /// Bonding choices for PEb; the seven entries pair in order with the seven values of _PEb.
        /// </summary>
        public static string[] _ListofPEb = new string[]
        {
            "Nessun SPD",
            "LPL III-IV",
            "LPL II",
            "LPL I",
            "SPD a protezione rinforzata (1,5x)",
            "SPD a protezione rinforzata (2x)",
            "SPD a protezione rinforzata (3x)"
        };

        /// <summary>
        /// Supplies fixed drop-down lists to the property grid, choosing the list by the name of
        /// the property being edited.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returning true makes the list exclusive, so the grid accepts only one of the listed
            /// strings rather than free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The names tested here must match the property names CD, Pb and PEb exactly; any
                // other property using this converter gets null instead of a list.
                if (context.PropertyDescriptor.Name.Equals("CD")) return new StandardValuesCollection(csiStrutturaRF._ListofPosizione);
                else if (context.PropertyDescriptor.Name.Equals("Pb")) return new StandardValuesCollection(csiStrutturaRF._ListofPb);
                else if (context.PropertyDescriptor.Name.Equals("PEb")) return new StandardValuesCollection(csiStrutturaRF._ListofPEb);
                return null;
            }
        }
        /// <summary>
        /// Coefficient tables read by getCD, getPB and getPEB; they are private and nothing in this
        /// class writes to them.
        /// </summary>
        private double[] _Cd = new double[] { 0.25, 0.5, 1.0, 2.0 };
        private double[] _Pb = new double[] { 1.0, 0.2, 0.1, 0.05, 0.02, 0.01, 0.001 };
        private double[] _PEb = new double[] { 1.0, 0.05, 0.02, 0.01, 0.005, 0.002, 0.001 };
        public const string catGenerale = "A) Generale";
        public const string catStruttura = "B.1) Struttura - geometria";
        public const string catStrutturaProtezione = "B.2) Struttura - protezione";
        public const string catRischio = "C) Rischio";
        public const string catRischioT = "D) Rischi tollerabili";
        public const string catRisultati = "R) Risultati";

        public csiStrutturaRF(csiComponent component) : base(component)
        {
        }
        public csiStrutturaRF(csiComponent component,int index) : base(component,index)
        {
        }
        /// <summary>
        /// Only this overload runs init, so objects built with the other two constructors get cCD,
        /// cPb and cPEb only when init or a setter writes them.
        /// </summary>
        public csiStrutturaRF(csiComponent component,int index,bool bInit) : base(component,index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// After the base initialisation, stores the coefficients matching the current text
        /// choices, so the cached values exist even if no setter has run; when no text is stored,
        /// the getters fall back to the first list entry.
        /// </summary>
        public override void init()
        {
            base.init();
            setVar("cCD",getCD());
            setVar("cPb",getPB());
            setVar("cPEb",getPEB());
        }

        public override string objectName()
        {
            return("StrutturaRF");
        }
        public override int csiType()
        {
            return(560);
        }
        public override bool isSingle()
        {
            return(true);
        }
        public override int getIcon(int mode)
        {
            return(1195);
        }

        #region LangI
        /// <summary>
        /// verR1 to verR4 are hidden from the grid and only read back the "SI", "NO" or "-"
        /// verdicts that calculate writes.
        /// </summary>
        [Browsable(false)]
        [Category(catRisultati)]
        public string verR1
        {
            get { return(getVarS("verR1")); }
        }
        [Browsable(false)]
        [Category(catRisultati)]
        public string verR2
        {
            get { return (getVarS("verR2")); }
        }
        [Browsable(false)]
        [Category(catRisultati)]
        public string verR3
        {
            get { return (getVarS("verR3")); }
        }
        [Browsable(false)]
        [Category(catRisultati)]
        public string verR4
        {
            get { return (getVarS("verR4")); }
        }
        #endregion

        /// <summary>
        /// Looks up the position text in _ListofPosizione and reads _Cd at one less than the index
        /// ExtStrings.indexOf returns; getPB and getPEB do the same with their own list and table.
        /// </summary>
        public double getCD()
        {
            return (_Cd[ExtStrings.indexOf(CD,_ListofPosizione)-1]);
        }
        public double getPB()
        {
            return (_Pb[ExtStrings.indexOf(Pb, _ListofPb) - 1]);
        }
        public double getPEB()
        {
            return (_PEb[ExtStrings.indexOf(PEb, _ListofPEb) - 1]);
        }

        /// <summary>
        /// Direct collection area: the larger of L*W + 6H(L+W) + 9πH² and 9πHP². Example: L=20,
        /// W=10, H=5 and HP=0 give 200 + 900 + about 706.9, so about 1806.9 m².
        /// </summary>
        public double calcAD()
        {
            return (Math.Max(L*W+(6*H*(L+W))+(9*Math.PI*Math.Pow(H,2)),9*Math.PI*Math.Pow(HP,2)));
        }
        /// <summary>
        /// Nearby collection area 2·RL·(L+W) + π·RL². With L=20 and W=10 it is about 815398 m² for
        /// RL=500 and about 405845 m² for RL=350.
        /// </summary>
        public double calcAM()
        {
            double RL=500;//m
            // This is the only place in this class where VersIta is read; it changes RL only, not
            // the direct area.
            if (VersIta) RL=350;//m
            return ((2*RL*(L+W))+(Math.PI*Math.Pow(RL,2)));
        }
        /// <summary>
        /// Direct frequency NG·Ad·Cd scaled by 0.000001. Example: NG=4, Ad about 1806.9 and Cd 0.5
        /// give about 0.0036 per year.
        /// </summary>
        public double calcND()
        {
            return (NG*calcAD()*getCD()*0.000001);//è in kmq per NG (1/kmq*anno)
        }
        /// <summary>
        /// Like calcND but with Am and no position coefficient, so Nm does not change with CD.
        /// </summary>
        public double calcNM()
        {
            return (NG*calcAM()*0.000001);//è in kmq per NG (1/kmq*anno)
        }

        /// <summary>
        /// Builds a structure from 17 tokens in fixed order: NG, position index, L, W, H, HP,
        /// protection index, bonding index, Ks1, R1nt, R1Lfe, R1te, R2nt, R3ct, R4ct, R4Lfe and
        /// R4ce. The three index tokens are zero-based positions in the lists, not the texts
        /// themselves.
        /// </summary>
        public static void add(csiComponent component,string[] parameters)
        {
            csiStrutturaRF ds=new csiStrutturaRF(component);
            ds.createDataRow();
            ds.setDefault();
            // Any conversion failure, missing token or out-of-range list index is replaced by one
            // generic exception, and the object is added to the component only when every field
            // has been set.
            try
            {
                ds.NG=Convert.ToInt32(parameters[0]);
                // Assigning through the CD, Pb and PEb setters also refreshes cCD, cPb and cPEb
                // for the chosen entries.
                ds.CD=_ListofPosizione[Convert.ToInt16(parameters[1])];
                ds.L=Convert.ToDouble(parameters[2]);
                ds.W=Convert.ToDouble(parameters[3]);
                ds.H=Convert.ToDouble(parameters[4]);
                ds.HP=Convert.ToDouble(parameters[5]);
                ds.Pb=_ListofPb[Convert.ToInt16(parameters[6])];
                ds.PEb=_ListofPEb[Convert.ToInt16(parameters[7])];
                ds.Ks1 = Convert.ToInt32(parameters[8]);

                ds.R1nt = Convert.ToInt32(parameters[9]);
                ds.R1Lfe = Convert.ToInt32(parameters[10]);
                ds.R1te = Convert.ToInt32(parameters[11]);
                ds.R2nt = Convert.ToInt32(parameters[12]);

                ds.R3ct = Convert.ToInt32(parameters[13]);

                ds.R4ct = Convert.ToInt32(parameters[14]);
                ds.R4Lfe = Convert.ToInt32(parameters[15]);
                ds.R4ce = Convert.ToInt32(parameters[16]);
            }
            catch
            {
                throw new Exception("formato struttura errata");
            }
            component.addNewObject(ds);
        }
        /// <summary>
        ///  carica il file generato da LARS3 in versione 0.1
        /// </summary>
        public static void importFromLARS3(csiComponent component,string filename)
        {
            // Removes existing objects of these five types before reading, so the import replaces
            // rather than appends. If a line later throws, the old data is already gone and the
            // lines read before it stay loaded.
            component.clearData(560);
            component.clearData(561);
            component.clearData(562);
            component.clearData(csiElements.edsESMalg_RF_Zona);
            component.clearData((int)csiApp.Types.cINT);
            
            string s;
            string []parameters;
            StreamReader sr=new StreamReader(filename);
            while ((s=sr.ReadLine())!=null)
            {
                // Splitting on a single space means doubled or trailing spaces add empty tokens
                // and change the count, so such a line is routed to another type or skipped.
                parameters=s.Split(' ');
                // The token count alone decides the object type; a line whose count matches none
                // of the five cases is ignored without any message.
                if (parameters.Length==17)
                {
                    csiStrutturaRF.add(component,parameters);
                }
                else if (parameters.Length==15)
                {
                    csiLineaRF.add(component,parameters);
                }
                else if (parameters.Length==11)
                {
                    csiZonaEsternaRF.add(component,parameters);
                }
                else if (parameters.Length==27)
                {
                    csiZonaInternaRF.add(component,parameters);
                }
                else if (parameters.Length==14)
                {
                    csiImpiantoInternoRF.add(component,parameters);
                }
            }
            sr.Close();
        }

        /// <summary>
        /// Runs the risk evaluation and returns the component's message list. For each risk index R
        /// from 1 to 4 it creates one csiRischiRF record per zone, logs it and adds the record's R
        /// to RSTOT[R-1]. Totals and verdicts are stored only after all four passes.
        /// </summary>
        public List<csiObjectMsgLink> calculate(int mode)
        {
            // Clearing messages first limits the returned list to what this run adds.
            component.clearMessages();
            component.addMessage("Valutazione rischio fulminazione...");
            component.executeProcessLabel = "Valutazione rischi";
            component.executeProcess = 10;
            // Clears all data of type 589 at the start of every run; the "Rischi" command in
            // getCommands opens that same type.
            component.clearData(589);

            csiObject[] lobDs=component.getObjects(561);
            csiObject[] lobZe=component.getObjects(562);
            csiObject[] lobZi=component.getObjects(csiElements.edsESMalg_RF_Zona);
            csiObject[] lobIni=component.getObjects((int)csiApp.Types.cINT);

            csiRischiRF rischiRF=null;
            double[] RSTOT = new double[4];

            double Ra, Rb, Rc, Rm, Ru, Rv, Rw, Rz;
            int nwar, nerr;
            // Objects of type 561 and cINT are refreshed once before the loops, while each
            // internal zone is refreshed again inside every R pass.
            if (lobDs!=null) foreach(csiObject o in lobDs) o.forcesUpdate();
            if (lobIni != null) foreach (csiObject o in lobIni) o.forcesUpdate();
            for (int R=1;R<=4;R++)
            {
                // External zones contribute only Ra; the remaining seven risk arguments are passed
                // as zero.
                if (lobZe!=null)
                {
                    foreach(csiObject o in lobZe)
                    {
                        csiZonaEsternaRF ze=(csiZonaEsternaRF)o;
                        Ra=ze.calcRa(R);
                        rischiRF=csiRischiRF.add(component,"R"+R.ToString(),ze.Descrizione,Ra,0,0,0,0,0,0,0);
                        component.addMessage("Zona: "+ze.Descrizione+" R"+R.ToString()+": "+rischiRF.R.ToString("E"));
                        component.addMessage(" -Ra: "+Ra.ToString("E"));
                        // The total sums the record's R rather than Ra itself, so whatever
                        // csiRischiRF.add derives from its arguments is what gets accumulated.
                        RSTOT[R - 1] += rischiRF.R;
                    }
                }
                if (lobZi!=null)
                {
                    foreach(csiObject o in lobZi)
                    {
                        csiZonaInternaRF zi=(csiZonaInternaRF)o;
                        zi.forcesUpdate();
                        Ra=zi.calcRa(R);
                        Rb=zi.calcRb(R);
                        Rc=zi.calcRc(R);
                        Rm=zi.calcRm(R);
                        Ru=zi.calcRu(R);
                        Rv=zi.calcRv(R);
                        Rw=zi.calcRw(R);
                        Rz=zi.calcRz(R);
                        rischiRF=csiRischiRF.add(component,"R"+R.ToString(),zi.Descrizione,Ra,Rb,Rc,Rm,Ru,Rv,Rw,Rz);
                        component.addMessage("Zona: " + zi.Descrizione + " R" + R.ToString() + ": " + rischiRF.R.ToString("E"));
                        component.addMessage(" -Ra: "+Ra.ToString("E"));
                        component.addMessage(" -Rb: "+Rb.ToString("E"));
                        component.addMessage(" -Rc: "+Rc.ToString("E"));
                        component.addMessage(" -Rm: "+Rm.ToString("E"));
                        component.addMessage(" -Ru: "+Ru.ToString("E"));
                        component.addMessage(" -Rv: "+Rv.ToString("E"));
                        component.addMessage(" -Rw: "+Rw.ToString("E"));
                        component.addMessage(" -Rz: "+Rz.ToString("E"));
                        RSTOT[R-1]+=rischiRF.R;
                    }
                }
            }
            setVar("R1",RSTOT[0]);
            setVar("R2",RSTOT[1]);
            setVar("R3",RSTOT[2]);
            setVar("R4",RSTOT[3]);
            // Each total gets one of three verdicts: exactly 0 gives "-", a value up to and
            // including the tolerable limit gives "SI", and anything above it gives "NO". Example:
            // a total of 2E-06 with R1t = 1E-05 gives "SI", and 3E-05 gives "NO".
            if (RSTOT[0]==0)
            {
                setVar("verR1","-");
            }
            else if (RSTOT[0]<=R1t)
            {
                setVar("verR1","SI");
            }
            else
            {
                setVar("verR1","NO");
            }
            if (RSTOT[1]==0)
            {
                setVar("verR2","-");
            }
            else if (RSTOT[1]<=R2t)
            {
                setVar("verR2","SI");
            }
            else
            {
                setVar("verR2","NO");
            }
            if (RSTOT[2]==0)
            {
                setVar("verR3","-");
            }
            else if (RSTOT[2]<=R3t)
            {
                setVar("verR3","SI");
            }
            else
            {
                setVar("verR3","NO");
            }
            if (RSTOT[3]==0)
            {
                setVar("verR4","-");
            }
            else if (RSTOT[3]<=R4t)
            {
                setVar("verR4","SI");
            }
            else
            {
                setVar("verR4","NO");
            }
            //fine
            component.executeProcess=100;
            component.executeProcessLabel="";
            // Warnings and errors are counted before the summary warning is added, so the summary
            // does not count itself.
            nwar=component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            nerr=component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if ((nwar>0)||(nerr>0))
            {
                component.addWarning("WARNING("+nwar.ToString()+") ERROR("+nerr.ToString()+"): sono presenti warning/errori");
            }
            else
            {
                component.addWarning("Calcolo eseguito");
            }
            return(component.messages);
        }

        /// <summary>
        /// Builds three commands keyed by title. Because the dictionary key is the title, each
        /// title must be unique or Add throws.
        /// </summary>
        public override Dictionary<string,csiActionCommand> getCommands()
        {
            Dictionary<string,csiActionCommand> cmds=new Dictionary<string,csiActionCommand>();
            csiActionCommand cmd=null;
            cmd=new csiActionCommand(component,this);
            cmd.cmd=6;
            cmd.ot_type=3131;
            cmd.objID=1;
            cmd.title="Dati di progetto";
            cmd.icon=342;
            cmd.bDataEditView=true;
            cmds.Add(cmd.title,cmd);
            cmd=new csiActionCommand(component,this);
            cmd.bSend2obj=true;//esegue i comandi senza effettuare il test 
            // cmds.Count+1 evaluates to 2 here, since only "Dati di progetto" has been added so
            // far.
            cmd.cmd=cmds.Count+1;//pos comando 
            cmd.ot_type=csiType();//tipo di comando eseguito sull'oggetto 
            cmd.objID=1;
            cmd.icon=1055;
            cmd.bDataEditView=true;
            cmd.title="Calcola";
            cmds.Add(cmd.title,cmd);
            cmd=new csiActionCommand(component,this);
            cmd.cmd=1;
            cmd.ot_type=589;
            cmd.title="Rischi";
            cmd.icon=1061;
            cmd.bDataEditView=true;
            cmds.Add(cmd.title,cmd);
            return(cmds);
        }

        #region LangI
        [Category(csiStrutturaRF.catGenerale)]
        [Description("Descrizione")]
        [EditorAttribute(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return (getVarS("Descrizione")); }
            set { setVar("Descrizione", value); }
        }
        [Category(csiStrutturaRF.catGenerale)]
        [DisplayName("Versione italiana")]
        [Description("Versione italiana della norma")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool VersIta
        {
            get { return (getVarB("VersIta")); }
            set { setVar("VersIta", value); }
        }
        [Category(csiStrutturaRF.catGenerale)]
        [DisplayName("Densità di fulmini al suolo")]
        [Description("Densità di fulmini al suolo 1/kmq*anno")]
        public double NG
        {
            get { return (getVarD("NG")); }
            set { setVar("NG", value); }
        }
        [Category(csiStrutturaRF.catGenerale)]
        [DisplayName("Posizione")]
        [Description("Posizione della struttura")]
        [TypeConverter(typeof(objStringConverter))]
        public string CD
        {
            // Reading passes the first position as the fallback to getCheckString. The setter
            // writes the text and then recomputes cCD, so the cached coefficient follows each new
            // choice.
            get { return (getCheckString("CD", _ListofPosizione[0])); }
            set { setVar("CD", value); setVar("cCD",getCD()); }
        }
        [Category(csiStrutturaRF.catStruttura)]
        [Browsable(false)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double cCD
        {
            // Read-only cache written by init and the CD setter; calcND calls getCD directly
            // rather than reading this value.
            get { return (getVarD("cCD")); }
        }
        [Category(csiStrutturaRF.catStruttura)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della struttura")]
        public double L
        {
            get { return (getVarD("L")); }
            set { setVar("L", value); }
        }
        [Category(csiStrutturaRF.catStruttura)]
        [DisplayName("Larghezza")]
        [Description("Larghezza della struttura")]
        public double W
        {
            get { return (getVarD("W")); }
            set { setVar("W", value); }
        }
        [Category(csiStrutturaRF.catStruttura)]
        [DisplayName("Altezza")]
        [Description("Altezza della struttura")]
        public double H
        {
            get { return (getVarD("H")); }
            set { setVar("H", value); }
        }
        [Category(csiStrutturaRF.catStruttura)]
        [DisplayName("Altezza protusione")]
        [Description("Altezza protusione della struttura")]
        public double HP
        {
            get { return (getVarD("HP")); }
            set { setVar("HP", value); }
        }
        [Category(csiStrutturaRF.catStrutturaProtezione)]
        [DisplayName("Protezione")]
        [Description("Impianti di protezione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Pb
        {
            get { return (getCheckString("Pb", _ListofPb[0])); }
            // As with CD, the setter keeps cPb in step with the chosen protection text.
            set { setVar("Pb", value); setVar("cPb", getPB()); }
        }
        [Category(csiStrutturaRF.catStrutturaProtezione)]
        [Browsable(false)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double cPb
        {
            get { return (getVarD("cPb")); }
        }
        [Category(csiStrutturaRF.catStrutturaProtezione)]
        [DisplayName("Collegamenti")]
        [Description("Collegamenti equipotenziali")]
        [TypeConverter(typeof(objStringConverter))]
        public string PEb
        {
            get { return (getCheckString("PEb", _ListofPEb[0])); }
            // As with CD, the setter keeps cPEb in step with the chosen bonding text.
            set { setVar("PEb", value); setVar("cPEb",getPEB()); }
        }
        [Category(csiStrutturaRF.catStrutturaProtezione)]
        [Browsable(false)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double cPEb
        {
            get { return (getVarD("cPEb")); }
        }
        [Category(csiStrutturaRF.catRischio)]
        [DisplayName("LPS")]
        [Description("LPS o schermatura esterna")]
        public int Ks1
        {
            get { return (getVarI("Ks1")); }
            set { setVar("Ks1", value); }
        }
        [Category(csiStrutturaRF.catRischio)]
        [DisplayName("Numero di persone")]
        [Description("Totale persone nella struttura")]
        public int R1nt
        {
            get { return (getVarI("R1nt")); }
            set { setVar("R1nt", value); }
        }
        [Category(csiStrutturaRF.catRischio)]
        [DisplayName("% vittime")]
        [Description("Percentuale media di vittime da danni fisici nell'area circostante la struttura")]
        public int R1Lfe
        {
            get { return (getVarI("R1Lfe")); }
            set { setVar("R1Lfe", value); }
        }
        [Category(csiStrutturaRF.catRischio)]
        [DisplayName("Tempo di presenza")]
        [Description("Tempo di presenza di persone nell'area a rischio,circostante la struttura [h/anno]")]
        public int R1te
        {
            get { return (getVarI("R1te")); }
            set { setVar("R1te", value); }
        }
        [Category(csiStrutturaRF.catRischio)]
        [DisplayName("Utenti serviti")]
        [Description("Numero totale utenti serviti")]
        public int R2nt
        {
            get { return (getVarI("R2nt")); }
            set { setVar("R2nt", value); }
        }
        [Category(csiStrutturaRF.catRischio)]
        [DisplayName("Valore struttura")]
        [Description("Valore totale della struttura e del suo contenuto")]
        public int R3ct
        {
            get { return (getVarI("R3ct")); }
            set { setVar("R3ct", value); }
        }
        [Category(csiStrutturaRF.catRischio)]
        [DisplayName("Valore struttura e impianti")]
        [Description("Valore totale della struttura (animali,edificio,contenuto,impianti interni e attività svolte)")]
        public int R4ct
        {
            get { return (getVarI("R4ct")); }
            set { setVar("R4ct", value); }
        }
        [Category(csiStrutturaRF.catRischio)]
        [DisplayName("% valore economico danneggiato")]
        [Description("Perentuale media del valore economico dei beni danneggiati da danni fisici nell'area circostante la struttura")]
        public int R4Lfe
        {
            get { return (getVarI("R4Lfe")); }
            set { setVar("R4Lfe", value); }
        }
        [Category(csiStrutturaRF.catRischio)]
        [DisplayName("Valore beni esterni")]
        [Description("Valore totale dei beni nella zona a rischio esterna alla struttura")]
        public int R4ce
        {
            get { return (getVarI("R4ce")); }
            set { setVar("R4ce", value); }
        }
        /// <summary>
        /// R1t to R4t are the limits calculate compares the totals against; a total equal to its
        /// limit still counts as "SI".
        /// </summary>
        [Category(csiStrutturaRF.catRischioT)]
        [DisplayName("R1")]
        [Description("Valore tollerabile del rischio di perdita di vite umane (inclusi danni permanenti)")]
        public double R1t
        {
            get { return (getVarD("R1t")); }
            set { setVar("R1t", value); }
        }
        [Category(csiStrutturaRF.catRischioT)]
        [DisplayName("R2")]
        [Description("Valore tollerabile del rischio di perdita di servizio pubblico")]
        public double R2t
        {
            get { return (getVarD("R2t")); }
            set { setVar("R2t", value); }
        }
        [Category(csiStrutturaRF.catRischioT)]
        [DisplayName("R3")]
        [Description("Valore tollerabile del rischio di patrimonio culturale insostituibile")]
        public double R3t
        {
            get { return (getVarD("R3t")); }
            set { setVar("R3t", value); }
        }
        [Category(csiStrutturaRF.catRischioT)]
        [DisplayName("R4")]
        [Description("Valore tollerabile del rischio di perdita economica")]
        public double R4t
        {
            get { return (getVarD("R4t")); }
            set { setVar("R4t", value); }
        }
        [Category(csiStrutturaRF.catRisultati)]
        [DisplayName("Area diretta")]
        [Description("Area diretta di raccolta fulmini")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.mq,uSdM.mq)]
        public double Ad
        {
            // Reading Ad recomputes calcAD and stores it through setVarD, whose return value is
            // passed back, so every read refreshes the stored Ad. Am, Nd and Nm work the same way.
            get { return (setVarD("Ad",calcAD())); }
        }
        [Category(csiStrutturaRF.catRisultati)]
        [DisplayName("Area in prossimità")]
        [Description("Area di raccolta fulmini in prossimità della struttura")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        public double Am
        {
            get { return (setVarD("Am",calcAM())); }
        }
        [Category(csiStrutturaRF.catRisultati)]
        [DisplayName("Frequenza fulminazione diretta")]
        [Description("Frequenza di fulminazione diretta della struttura")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(4)]
        public double Nd
        {
            get {  return (setVarD("Nd",calcND())); }
        }
        [Category(csiStrutturaRF.catRisultati)]
        [DisplayName("Frequenza fulminazione indiretta")]
        [Description("Frequenza di fulminazione indiretta della struttura")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(4)]
        public double Nm
        {
            get {  return (setVarD("Nm",calcNM())); }
        }
        [Category(csiStrutturaRF.catRisultati)]
        [DisplayName("Rischio R1")]
        [Description("Rischio di perdita di vite umane (inclusi danni permanenti)")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(100)]
        public double R1
        {
            // R1 to R4 only read the totals calculate stores, so they keep their last saved values
            // until calculate runs again.
            get { return (getVarD("R1")); }
        }
        [Category(csiStrutturaRF.catRisultati)]
        [DisplayName("Rischio R2")]
        [Description("Rischio di perdita di servizio pubblico")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(100)]
        public double R2
        {
            get { return (getVarD("R2")); }
        }
        [Category(csiStrutturaRF.catRisultati)]
        [DisplayName("Rischio R3")]
        [Description("Rischio di patrimonio culturale insostituibile")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(100)]
        public double R3
        {
            get { return (getVarD("R3")); }
        }
        [Category(csiStrutturaRF.catRisultati)]
        [DisplayName("Rischio R4")]
        [Description("Rischio di perdita economica")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(100)]
        public double R4
        {
            get { return (getVarD("R4")); }
        }
        #endregion

        /// <summary>
        /// Maps the action number to a command key through getCommands; keys not handled here fall
        /// through to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3)
        {
            string c;
            csiActionCommand ca;
            string obj_id=component.getCommandKey(getCommands(),action);
            // A key starting with "Importa" asks for a .project file, and an empty path starts no
            // import. Import exceptions, including the generic format error from add, are shown as
            // a message instead of propagating, and true is returned either way.
            if (obj_id.StartsWith("Importa"))
            {
                c=csiActionCommand.OpenFileDialog(component,this,"Seleziona File LARS","Project file|*.project","");
                if (!c.Equals(""))
                {
                    try
                    {
                        importFromLARS3(component,c);
                    }
                    catch(Exception E)
                    {
                        csiActionCommand.ShowMessage(component,this,"Errore di importazione: "+E.Message);
                    }
                }
                return(true);
            }
            else if (obj_id.Equals("Calcola"))
            {
                ca=new csiActionCommand(component,sender);
                // calculate is run through CalculateProcess with mode 0 rather than being called
                // directly.
                ca.CalculateProcess("Calcola rischio",new executeProcess2DelegateI(calculate),0);
                return(true);
            }
            return(base.ExecuteAction(sender,action,param1,param2,param3));
        }
    }
}
