/*
 * Computes and draws a stability check for a concrete block that holds a pipe, with its inputs
 * (block geometry, pipe, soil) and its results all kept as named variables through setVar/getVar.
 * recalc derives Lint and r, then hydrostatic thrust, passive soil thrust, weights and moments,
 * and finally three Rd/Ed ratios with a pass string for each. The read-only result properties and
 * drawVerifica only read those stored values, so they show whatever the last recalc wrote. recalc
 * depends on init having fetched combGEO, whose factors it passes on before any design value is
 * formed. getCommands exposes drawing commands whose drawmode selects the plan, 3D or section
 * branch of draw, and printRelazioneCalcolo builds a report that appends one sub-document for each
 * object flagged InRelazione.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using selneNor.core;
using selneNor;
using System.ComponentModel;
using System.Drawing.Design;
using DocumentFormat.OpenXml.Drawing.ChartDrawing;

namespace selneNor
{
    public class csiVerificaBloccoAncoraggio : csiObject
    {
        /// <summary>
        /// Drop-down converter for the property grid. It supplies the fixed _ListofTipoPosizione
        /// values only for the property named TipoPosizione. Because the values are exclusive, free
        /// text cannot be typed.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // For any other property this returns null, so no list is offered even though
                // GetStandardValuesSupported reports true.
                if (context.PropertyDescriptor.Name.Equals("TipoPosizione"))
                    return new StandardValuesCollection(_ListofTipoPosizione);
                return null;
            }
        }

        /// <summary>
        /// The letter prefixes decide where each group lands, because a property grid sorts
        /// categories alphabetically (A, C, D, E, G, R, V.1 to V.3).
        /// </summary>
        private const String catGenerale = "A) Generali";
        private const String catTubazione = "C) Tubazione";
        private const String catBlocco = "D) Blocco";
        private const String catTerreno = "E) Terreno";
        private const String catCalcoli = "G) Calcoli";
        private const String catRisultanti = "R) Risultanti";
        private const String catVerificaScorrimento = "V.1) Verifica scorrimento";
        private const String catVerificaRibaltamento = "V.2) Verifica ribaltamento";
        private const String catVerificaCaricoLimite = "V.3) Verifica carico limite";

        /// <summary>
        /// Both references are filled by init, and combGEO must be non-null before recalc reaches
        /// its calculation block.
        /// </summary>
        private csiProgettoBlocchiAncoraggio progetto = null;
        private csiCombinazioneCaricoGEO combGEO = null;

        /// <summary>
        /// This overload uses index 0 and skips init, so progetto, combGEO and _ListofTerreni stay
        /// unset until init is called explicitly.
        /// </summary>
        public csiVerificaBloccoAncoraggio(csiComponent component) : base(component, 0) { }
        public csiVerificaBloccoAncoraggio(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// The bInit flag lets a caller build the object without the lookups that init performs.
        /// </summary>
        public csiVerificaBloccoAncoraggio(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
            // _ListofTerreni is static, so every instance refills and shares the same list of soil
            // names.
            _ListofTerreni = component.fillStringList(_ListofTerreni, 208, "Nome", "Categoria", "Terreni", false);

            // Fetches object 5061 at index 1 and object 140 at index 1 and casts them to their
            // types. The combGEO factors are read at the start of every calculation in recalc.
            progetto = (csiProgettoBlocchiAncoraggio)component.getObject(5061, 1);
            combGEO = (csiCombinazioneCaricoGEO)component.getObject(140, 1);
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies every input field from component.getObject(csiType()) and then gives the
            // object a fresh name with the "VER" prefix, so the copied Nome never survives.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "VER");
        }

        /// <summary>
        /// Sets up the component-wide default instance. It takes object 3241, gives it a data row,
        /// runs init and the instance setDefault, forces diametro to 500, and registers the result
        /// with setDefaultObject. If the object is missing, nothing happens.
        /// </summary>
        public static void setDefault(csiComponent component)
        {
            csiVerificaBloccoAncoraggio o = (csiVerificaBloccoAncoraggio)component.getObject(3241);

            if (!Equals(o, null))
            {
                //create a DataRow
                o.createDataRow(false);
                o.init();
                o.setDefault();
                o.diametro = 500;
                component.setDefaultObject((csiObject)o);
            }
        }

        public override string objectName()
        {
            return "VerificaBloccoAncoraggio";
        }
        public override int csiType()
        {
            return 3241;
        }
        public override int getIcon(int mode)
        {
            return 1128;
        }
        /// <summary>
        /// Validation order: while inserting, a name that already exists fails first; in any mode
        /// an empty name fails; everything else passes. Outside insert mode, a duplicate name is
        /// not checked.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Verifica già presente. Modificare il nome");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// Copies only the user inputs. Computed results such as Lint, R, Sp and the check ratios
        /// are not copied, so the copy needs its own recalc to fill them.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // This cast throws InvalidCastException if csiObj is a different csiObject subtype.
            csiVerificaBloccoAncoraggio o = (csiVerificaBloccoAncoraggio)csiObj;
            Link = o.Link;
            Nome = o.Nome;
            Descrizione = o.Descrizione;

            h = o.h;
            H = o.H;
            Ss = o.Ss;
            Si = o.Si;
            hs = o.hs;
            hi = o.hi;
            Lmax = o.Lmax;
            Lmin = o.Lmin;

            Pc = o.Pc;
            diametro = o.diametro;
            alfa = o.alfa;
            diametro2 = o.diametro2;

            Terreno = o.Terreno;
            descTerreno = o.descTerreno;
            phi = o.phi;
            gamma_t = o.gamma_t;
            fa = o.fa;
            Kp = o.Kp;
        }

        public override string getDataEditTemplate(int mode)
        {
            // The current object must be set to type 3241 at index 1 before the template filename
            // is resolved; printRelazioneCalcolo calls this method for every object it includes.
            component.setCurrentObject(3241, 1);
            return component.getDataEditTemplateFilename(this, mode);
        }

        
        public override object getDefaultClass(String tipo)
        {
            // Only the "Terreno" key gets a specific class path; every other key falls through to
            // the base implementation.
            if (tipo.Equals("Terreno"))
                return "Territorio.terreni";
            else
                return base.getDefaultClass(tipo);
        }


        public override int getArchivioMode(String key)
        {
            // Matches by prefix, so any key beginning with "Terreno" uses the tipologie archive
            // mode and every other key returns 0.
            if (key.StartsWith("Terreno"))
                return component.dbmTipologie;
            else
                return 0;
        }

        /// <summary>
        /// Handles the picker for a property. Keys starting with "Tubazione" open the pipe list,
        /// keys starting with "Terreno" open the soil list, and any other key returns value
        /// unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Tubazione"))
            {
                // The list editor is limited to categories matching 'Materiali.Tubazioni.%'. A
                // cancelled selection returns an empty string instead of keeping the old value.
                csiTipologia tip = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista Tipologie", 208, "Categoria Like 'Materiali.Tubazioni.%'", true, component.getCmpArchivio("tipologie"), false);
                if (!Equals(tip, null))
                    return tip.Nome;
                else
                    return "";
            }
            else if (varname.StartsWith("Terreno"))
            {
                // Choosing a soil also overwrites descTerreno, phi, coesione and gamma_t with the
                // type's "phi", "coesione" and "ps" parameters. Kp and fa are not touched here and
                // keep their previous values.
                csiTipo tip = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista Tipologie", 262, "Categoria='Terreni'", true, null, false);

                if (tip!=null)
                {
                    descTerreno = tip.Descrizione;
                    phi = tip.getParameter("phi");
                    coesione = tip.getParameter("coesione");
                    gamma_t = tip.getParameter("ps");
                    return tip.Nome;
                }
                else
                    return "";
            }
            return value;
        }

        public override string getPropKeyName()
        {
            return "Nome";
        }

        /// <summary>
        /// Builds the command list from scratch on every call, starting from whatever the base
        /// returns. ExecuteAction calls it again just to resolve a key.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> actionlist = base.getCommands();
            if (Equals(actionlist,null))
                actionlist = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;
            //comando per disegnare planimetria
            ac = new csiActionCommand(component, this);
            // All three drawing commands use cmd 5. Only drawmode differs: 0 gives the plan
            // schemes, 3 the cross-section and 1 the 3D solids, as selected in draw.
            ac.cmd = 5; ac.ot_type = csiType(); ac.objID = ID;
            ac.title = "Disegna planimetria"; ac.icon = 1058;
            ac.bDataEditView = true; ac.bDataListView = true; ac.drawmode = 0;
            // Dictionary.Add throws ArgumentException if the base list already holds a command
            // with the same title.
            actionlist.Add(ac.title, ac);

            //comando per disegnare sezione
            ac = new csiActionCommand(component, this);
            ac.cmd = 5; ac.ot_type = csiType(); ac.objID = ID;
            ac.title = "Disegna sezione"; ac.icon = 1058;
            ac.bDataEditView = true; ac.bDataListView = true; ac.drawmode = 3;
            actionlist.Add(ac.title, ac);

            //comando per disegnare 3D
            ac = new csiActionCommand(component, this);
            ac.cmd = 5; ac.ot_type = csiType(); ac.objID = ID; ac.drawmode = 1;
            ac.title = "Disegna 3D"; ac.icon = 413;
            ac.bDataEditView = true; ac.bDataListView = true;
            actionlist.Add(ac.title, ac);

            //comando per salvare i risultati
            if (!Equals(component.getDriverName(), "Library") && index == 1)
            {
                ac = new csiActionCommand(component, this);
                // The command number depends on how many commands are already in the list. With an
                // empty base list the three drawing commands come first, so this one becomes 4.
                ac.bSend2obj = true; ac.cmd = actionlist.Count + 1; ac.bRefreshView = false;
                ac.bDataEditView = true;
                ac.icon = 2; ac.ot_type = csiType();
                ac.objID = ID; ac.title = "Salva verifica";
                actionlist.Add(ac.title, ac);
            }
            return actionlist;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The numeric action is turned back into its title key by rebuilding the command list,
            // so the key depends on the same order that getCommands uses.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Reset"))
            {
                // Clearing Nome first means recalc("@reset") skips its calculation block, which
                // only runs when a name is set, so the stored results are left as they were.
                Nome = "";
                recalc("@reset");
                return true;
            }
            else if (key.StartsWith("Salva"))
            {
                return true;
            }
            else if (key.StartsWith("Progetta"))
            {
                progettaBlocco();
                return true;
            }
            else
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only list commands (cmd 1) in mode 0 are changed, by fixing the columns shown: name,
            // description, diameter and the three pass strings.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Descrizione;diametro;VerScorrimento;VerRibaltamento;VerPortante";
            }
            return ac;
        }

        public override string printDocument(int index, string title, int mode)
        {
            // The template is looked up per report index under blocchiancoraggio in the output
            // path; for example, index 1 gives "object.Template.1.docx".
            String template = component.getOutputPath() + "blocchiancoraggio\\object.Template." + index.ToString() + ".docx";

            csiActionCommand ac = new csiActionCommand(component, this);
            // Only index 1 starts a print process. Other indexes do nothing, and the method
            // returns an empty string in every case.
            switch (index)
            {
                case 1: ac.PrintProcess(title, printRelazioneCalcolo,  template, mode); break;
            }
            return "";
        }
        public String printRelazioneCalcolo(String template, int mode)
        {
            csiPrintDocument doc = new csiPrintDocument(component, "VerificaBloccoAncoraggio", 1);

            // Mode 0 produces the view format from configuration (pdf by default); any other mode
            // produces the editable format (docx by default).
            if (mode == 0)
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            doc.open(template);

            // The main template is processed completely, from conditional blocks through trim,
            // before any sub-document is appended. setProcess advances the progress from 30 to
            // 100.
            doc.setProcess(30);
            doc.testConditionalBlocks();
            doc.setProcess(50);
            doc.expandBlocks();

            doc.setProcess(60);
            doc.expandTables(true);

            doc.setProcess(80);
            doc.convertText();
            doc.trim();

            doc.setProcess(100);

            // Queries every object of type 3241 flagged InRelazione, not just this one, so each
            // flagged check adds its own section to the report.
            csiObject[] ver = component.getObjectsFS(3241, "InRelazione='True'", "");

            if (ver != null)
                foreach (csiObject o in ver)
                {
                    String template1 = o.getDataEditTemplate(0);
                    // Objects whose edit template file does not exist are skipped without notice.
                    if (!System.IO.File.Exists(template1))
                        continue;

                    csiPrintDocument instance = new csiPrintDocument(component, o.objectName(), o.index);
                    // Sub-documents always use the editable format whatever the mode of the main
                    // document, because they are merged into it through appendDocument.
                    instance.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
                    instance.open(template1);
                    instance.expandTables(true);
                    instance.convertText();
                    instance.close();
                    doc.appendDocument(instance.getOutput());
                }
            doc.close();
            return doc.getOutput();
        }

        public void onChangeTipoTerreno()
        {
            
        }
        public void onChangeTubazione()
        {
            
        }
        public void onChangeTipoCondotta()
        {
            
        }
        /// <summary>
        /// The result depends on gamma_t, H, phi, coesione, Lmax and hi. phi is stored in degrees
        /// and converted to radians here; for example, 30° becomes about 0.5236.
        /// </summary>
        public double calcQlim()
        {
            double Qlim = 0;
            Qlim = selviRen.Qlim.Qlim_BrinchHansen_Vesic_Beer(gamma_t, H, phi * System.Math.PI / 180, coesione, Lmax, hi);
            return Qlim;
        }
        /// <summary>
        /// Stabilising moment: passive thrust Sp acting at H/3, plus the weight of each block part
        /// times the centroid distance of its trapezoidal plan. Sp and Lint must already be stored,
        /// which recalc guarantees by setting them first.
        /// </summary>
        public double calcMStab(bool bSL)
        {
            double Mstab = 0;
            double V_blocco_sup = getVolumeBlocco(1) * getPesoCls();
            double V_blocco_inf = getVolumeBlocco(2) * getPesoCls();
            // Trapezoid centroid distance h/3·(a+2b)/(a+b). With hs=0.5, Lmax=2 and Lint=1.5 this
            // gives 0.5/3·5/3.5 ≈ 0.238.
            double y_blocco_sup = hs / 3 * (Lmax + 2 * Lint) / (Lmax + Lint);
            double y_blocco_inf = hi / 3 * (Lmax + 2 * Lmin) / (Lmax + Lmin);
            // With bSL false the raw moment is returned. With bSL true the same sum goes to
            // SL.toRd with favourable, permanent and overturning factors, giving Rdrib.
            if (!bSL)
                Mstab = Sp * H / 3 + V_blocco_sup * y_blocco_sup + V_blocco_inf * y_blocco_inf;
            else
                Mstab = selviRen.SL.toRd(Sp * H / 3 + V_blocco_sup * y_blocco_sup + V_blocco_inf * y_blocco_inf, selviRen.SL.tA.favorevole, selviRen.SL.dA.permanente, selviRen.SL.tR.ribaltamento);

            return Mstab;
        }
        /// <summary>
        /// Overturning moment is the stored thrust R at half the block height. For example, R=100
        /// and Hblocco=1.0 give 50. With bSL true, R goes through SL.toEd before the
        /// multiplication.
        /// </summary>
        public double calcMrib(bool bSL)
        {
            if (!bSL)
                return R * getHBlocco() / 2;
            else
                return selviRen.SL.toEd(R, selviRen.SL.tA.sfavorevole, selviRen.SL.dA.permanente) * getHBlocco() / 2;
        }

        /// <summary>
        /// Chooses the formula by substring, in the order shown: "diramazione" or "estremità", then
        /// "riduzione", then "curva". A TipoPosizione that matches none of them gives 0.
        /// </summary>
        public double calcSpintaIdrostatica()
        {
            double R = 0;
            if (TipoPosizione.Contains("diramazione") || TipoPosizione.Contains("estremità"))
                R = selviRen.BloccoAncoraggio.calcSpintaDiramazione(diametro, Pc);
            else if (TipoPosizione.Contains("riduzione"))
                R = selviRen.BloccoAncoraggio.calcSpintaCambioDiametro(diametro, diametro2, Pc);
            else if (TipoPosizione.Contains("curva"))
                R = selviRen.BloccoAncoraggio.calcSpintaCurvaPlanimetrica(diametro, Pc, alfa);
            return R;
        }
        /// <summary>
        /// Passive thrust over depth H minus cover r across width Lmax: 0.5·γ·(H²−r²)·Lmax·Kp +
        /// 2·c·(H−r)·Lmax·√Kp. For example, γ=18, H=2, r=1, Lmax=2, Kp=3 and c=0 give 162.
        /// </summary>
        public double calcSpintaPassiva()
        {
            double Spc = 0;
            Spc = 0.5 * gamma_t * (Math.Pow(H, 2) - Math.Pow(r, 2)) * Lmax * Kp + 2 * coesione * (H - r) * Lmax * Math.Sqrt(Kp);
            return Spc;
        }

        public override bool recalc(string name)
        {
            // "@create" returns at once, so a newly created object has no results until a later
            // recalc.
            if (name.Equals("@create"))
                return true;

            if (Nome.Equals("") && !Link.Equals(""))
                reload();

            // The calculation runs only when Nome is set and diametro is positive. Otherwise the
            // stored results stay as they were and the method still returns true.
            if (!Nome.Equals("") && diametro>0)
            {
                // Passes the GEO combination's factors to SL ahead of every toEd/toRd call in this
                // block, so combGEO must have been set by init.
                selviRen.SL.setGammaA(combGEO.G1_fav, combGEO.G1_sfav, 1, 1, 1, 1);
                selviRen.SL.setGammaR(combGEO.TauBlk, combGEO.RibBlk, combGEO.QlimBlk);

                // Lint has to be stored before getVolumeBlocco runs, which reads it. It
                // interpolates linearly between Lmax and Lmin at depth hs: Lmax=2, Lmin=1, hs=0.5,
                // hi=1 gives 1.5. hi=0 makes the ratio non-finite.
                setVarD("Lint", Lmax - (Lmax - Lmin) * hs / hi);
                double V_blocco = getVolumeBlocco(0);
                double H_blocco = getHBlocco();
                double gamma_cls = getPesoCls();
                double SpintaIdrostatica = calcSpintaIdrostatica();
                double peso_Blocco = V_blocco * gamma_cls;
                // r, the cover above the block, must be stored before calcSpintaPassiva, which
                // reads it. For example, H=2 and Hblocco=1 give r=1.
                setVarD("r", H - H_blocco);
                double SpintaPassiva = calcSpintaPassiva();
                double g = 10;
                // diametro is in millimetres and is divided by 1000 to get metres. For example,
                // 500 mm gives an area of π·0.25/4 ≈ 0.196, and with g=10 the water term becomes
                // about 1.96.
                double A_tubo = Math.PI * Math.Pow(diametro / 1000, 2) / 4;
                double peso_Tubo = Pt;
                double peso_Acqua = g * A_tubo;
                double lunghezza = Lmax - (Lmax - Lmin) * hs / hi;
                // Total vertical load is the block weight plus pipe and water per unit length,
                // taken over the mean of lunghezza and Lmin. For example, with lunghezza=1.5 and
                // Lmin=1 that length is 1.25.
                double W_tot = peso_Blocco + (peso_Tubo + peso_Acqua) * ((lunghezza + Lmin) / 2);
                // Sp and R are stored before calcMStab and calcMrib because both read them through
                // their properties and not from these locals.
                setVarD("Sp", SpintaPassiva);
                setVarD("R", SpintaIdrostatica);
                double Mstab = calcMStab(false);
                double Mrib = calcMrib(false);
                double Qlim = calcQlim();
                // The thrust is divided by lunghezza times diametro, with diametro still in
                // millimetres.
                double sigma_cls = SpintaIdrostatica / (lunghezza * diametro);
                // B is the trapezoidal plan area of the lower part: (Lmax+Lmin)·hi/2, for example
                // (2+1)·1/2 = 1.5. sigmat_max is W_tot/B scaled down by 1000.
                double B = (Lmax + Lmin) * hi / 2; ;
                double sigmat_max = W_tot / B / 1000;

                setVarD("Lint", lunghezza);
                setVarD("gamma_cls", gamma_cls);
                setVarD("Area",B);
                setVarD("R", SpintaIdrostatica);
                setVarD("Sp", SpintaPassiva);
                setVarD("Wtot", W_tot);
                setVarD("Mr", Mrib);
                setVarD("Mstab", Mstab);
                setVarD("Qlim", Qlim);
                setVarD("sigma_cls", sigma_cls);
                setVarD("r", H - H_blocco);
                setVarD("Volume", V_blocco);
                setVarD("G", peso_Blocco);
                setVarD("sigmat_max", sigmat_max);

                // The sliding check reads the stored R, and Sp plus At. Reading At computes G·fa
                // and stores it, so G has to be stored first, as it is just above.
                setVarD("Edscor", selviRen.SL.toEd(R, selviRen.SL.tA.sfavorevole, selviRen.SL.dA.permanente));
                setVarD("Rdscor", selviRen.SL.toRd(Sp + At, selviRen.SL.tA.favorevole, selviRen.SL.dA.permanente, selviRen.SL.tR.scorrimento));
                // The ratio is read back from the stored Rdscor and Edscor. A value of 1 or more
                // gives "Soddisfatta"; anything lower gives "Rd<Ed".
                setVarD("fcScorrimento", Rdscor / Edscor);
                setVar("VerScorrimento", fcScorrimento >= 1 ? "Soddisfatta" : "Rd<Ed");

                // The overturning check uses the factored versions of the same two moments: Edrib
                // from calcMrib(true) and Rdrib from calcMStab(true).
                setVarD("Edrib", calcMrib(true));
                setVarD("Rdrib", calcMStab(true));
                setVarD("fcRibaltamento", Rdrib / Edrib);
                setVar("VerRibaltamento", fcRibaltamento >= 1 ? "Soddisfatta" : "Rd<Ed");

                // The bearing check compares the factored foundation pressure with Qlim, factored
                // through SL.toRd with the carico_limite resistance factor.
                setVarD("Edqlim", selviRen.SL.toEd(sigmat_max, selviRen.SL.tA.sfavorevole, selviRen.SL.dA.permanente));
                setVarD("Rdqlim", selviRen.SL.toRd(Qlim, selviRen.SL.tR.carico_limite));

                setVarD("fsPortante", Rdqlim / Edqlim);
                setVar("VerPortante", fsPortante >= 1 ? "Soddisfatta" : "Rd<Ed");
            }
            return true;
        }

        /// <summary>
        /// Supplies values for h1, h and L1, each derived only from Lmax. Any other variable keeps
        /// the value passed in.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("h1"))
            {
                return selviRen.BloccoAncoraggio.getDefaulth1(Lmax);
            }
            else if (varname.Equals("h"))
            {
                return selviRen.BloccoAncoraggio.getDefaulth(Lmax);
            }
            else if (varname.Equals("L1"))
            {
                return selviRen.BloccoAncoraggio.getDefaultL1(Lmax);
            }
            else
                return value;
        }

        public void progettaBlocco()
        {
            
        }
        
        /// <summary>
        /// Returns the third dot-separated part of Link as a number; for example, "a.b.7" gives 7.
        /// Links with fewer than three parts give 0, and a non-numeric part makes Convert.ToInt16
        /// throw.
        /// </summary>
        public int getVertice()
        {
            string[] a = Link.Split('.');
            if (a.Length > 2)
                return Convert.ToInt16(a[2]);
            else
                return 0;

        }
        /// <summary>
        /// Concrete unit weight defaults to 22. If object 3147 exists and names a type in
        /// "Calcestruzzi", that type's "ps" parameter replaces the default.
        /// </summary>
        public double getPesoCls()
        {
            double golden = 22;
            csiOpzioniMateriali matOpt = (csiOpzioniMateriali)component.getObject(3147,1);
            if (matOpt!=null)
            {
                csiTipo mat = component.getTipo("Calcestruzzi", matOpt.Calcestruzzo);
                if (mat!=null)
                    golden = mat.getParameter("ps");
            }

            return golden;
        }
        /// <summary>
        /// Block height in metres, with diametro converted from millimetres. For example, Ss=0.3,
        /// diametro=500 and Si=0.2 give 1.0.
        /// </summary>
        public double getHBlocco()
        {
            return Ss + diametro / 1000 + Si;
        }
        public double getVolumeBlocco(int k)
        {
            //k=0 tutto il blocco
            //k=1 solo la parte del blocco sopra la tubazione
            //k=2 solo la parte del blocco a contatto con il terreno

            double V_blocco_inf = (Lmax + Lmin) * hi / 2 * Si;
            // The upper part spans hs with widths Lmax to Lint over the pipe diameter plus Ss; the
            // lower part spans hi with widths Lmax to Lmin over Si. With the sample values the
            // lower part is 0.3, the upper part 0.7 and the total 1.0.
            double V_blocco_sup = (Lmax + Lint) * hs / 2 * (Ss + diametro / 1000);
            // Any k other than 1 or 2 returns the whole volume, not just k=0.
            if (k == 1)
                return V_blocco_sup;
            else if (k == 2)
                return V_blocco_inf;
            else
                return V_blocco_sup + V_blocco_inf;

        }

        public csiTipologia getTipologia()
        {
            return null;
        }

        public void reload()
        {

        }

        /// <summary>
        /// Shared by all instances; init refills it.
        /// </summary>
        private static String[] _ListofTerreni = null;
        private static String[] _ListofTipoPosizione = { "curva", "riduzione", "estremità", "diramazione" };

        [Description("Nome della verifica")]
        [Category(catGenerale)]
        [Position(1, 1)]
        public String Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione della verifica")]
        [Category(catGenerale)]
        public String Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [DisplayName("Includi in relazione")][Description("Include la verifica nella relazione")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool InRelazione
        {
            get { return getVarB("InRelazione"); }
            set { setVar("InRelazione", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità di posa")]
        [Description("Profondità di posa del tubo")]
        [Category(catTubazione)]
        public double h
        {
            get { return getVarD("h"); }
            set { setVar("h", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità di posa")]
        [Description("Profondità di posa del blocco")]
        [Category(catBlocco)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore superiore")]
        [Description("Spessore superiore del blocco")]
        [Category(catBlocco)]
        public double Ss
        {
            get { return getVarD("Ss"); }
            set { setVar("Ss", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore inferiore")]
        [Description("Spessore inferiore del blocco")]
        [Category(catBlocco)]
        public double Si
        {
            get { return getVarD("Si"); }
            set { setVar("Si", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza massima")]
        [Description("Larghezza massima del blocco")]
        [Category(catBlocco)]
        public double Lmax
        {
            get { return getVarD("Lmax"); }
            set { setVar("Lmax", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza intermedia")]
        [Description("Larghezza intermedia del blocco")]
        [Category(catBlocco)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lint
        {
            // Lint has no setter: recalc computes it, and it can change only there.
            get { return getVarD("Lint"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza minima")]
        [Description("Larghezza minima del blocco")]
        [Category(catBlocco)]
        public double Lmin
        {
            get { return getVarD("Lmin");  }
            set { setVar("Lmin", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità superiore")]
        [Description("Profondità superiore del blocco (min)")]
        [Category(catBlocco)]
        public double hs
        {
            get { return getVarD("hs"); }
            set { setVar("hs", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità inferiore")]
        [Description("Profondità inferiore del blocco (max)")]
        [Category(catBlocco)]
        public double hi
        {
            get { return getVarD("hi"); }
            set { setVar("hi", value); }
        }

        [DisplayName("Coefficiente di attrito")]
        [Description("Coefficiente di attrito blocco/cls")]
        [Category(catBlocco)]
        public double fa
        {
            get { return getVarD("fa"); }
            set { setVar("fa", value); }
        }

        [SdMAttribute(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico")]
        [Description("Peso specifico")]
        [Category(catBlocco)]
        public double gamma_cls
        {
            // Stored by recalc from getPesoCls, so it shows the concrete weight used in the last
            // calculation.
            get { return getVarD("gamma_cls"); }
        }

        [SdMAttribute(uSdM.mq,uSdM.mq)]
        [Description("Area di base del blocco")]
        [Category(catCalcoli)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Area
        {
            get { return getVarD("Area"); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [Description("Volume del blocco")]
        [Category(catCalcoli)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Volume
        {
            get { return getVarD("Volume"); }
        }

        [SdMAttribute(uSdM.kN,uSdM.kN)]
        [DisplayName("Peso")]
        [Description("Peso del blocco")]
        [Category(catCalcoli)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G
        {
            get { return getVarD("G"); }
        }

        [DisplayName("Tipo di posizione")]
        [Description("Tipo di posizione del blocco sulla condotta")]
        [Category(catTubazione)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoPosizione
        {
            // If nothing valid is stored, getCheckString falls back to the first list entry,
            // "curva".
            get { return getCheckString("TipoPosizione", _ListofTipoPosizione[0]); }
            set { setVar("TipoPosizione", value); }
        }

        [SdMAttribute(uSdM.bar,uSdM.bar)]
        [DisplayName("Pressione")]
        [Description("Pressione di collaudo")]
        [Category(catTubazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pc
        {
            get { return getVarD("Pc"); }
            set { setVar("Pc", value); }
        }

        [SdMAttribute(uSdM.mm,uSdM.inch)]
        [DisplayName("Diametro")]
        [Description("Diametro esterno")]
        [Category(catTubazione)]
        public double diametro
        {
            get { return getVarD("diametro"); }
            set { setVar("diametro", value); }
        }

        [SdMAttribute(uSdM.grado_c,uSdM.grado_c)]
        [DisplayName("Angolo di curvatura")]
        [Description("Eventuale angolo di curvatura")]
        [Category(catTubazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double alfa
        {
            get { return getVarD("alfa"); }
            set { setVar("alfa", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro secondario")]
        [Description("Diametro in caso di riduzione/diramazione")]
        [Category(catTubazione)]
        public double diametro2
        {
            get { return getVarD("diametro2"); }
            set { setVar("diametro2", value); }
        }

        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Peso tubazione")]
        [Description("Peso della tubazione")]
        [Category(catTubazione)]
        public double Pt
        {
            get { return getVarD("Pt"); }
            set { setVar("Pt", value); }
        }

        [SdMAttribute(uSdM.m,uSdM.ft)]
        [DisplayName("Altezza ricoprimento")]
        [Description("Altezza di ricoprimento")]
        [Category(catCalcoli)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double r
        {
            // Set by recalc as H minus block height. A negative value means the block would rise
            // above ground level H.
            get { return getVarD("r"); }
        }

        [SdMAttribute(uSdM.kN,uSdM.kN)]
        [DisplayName("Risultante spinta idrostatica")]
        [Description("Risultante spinta idrostatica")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double R
        {
            get { return getVarD("R"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Risultante spinta passiva")]
        [Description("Risultante spinta passiva del terreno")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Sp
        {
            get { return getVarD("Sp");}
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Risultante forza di attrito")]
        [Description("Risultante forza di attrito sul piano di posa: G x fa")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double At
        {
            // Each read computes G·fa and stores the result as "At", so it follows the stored G
            // rather than the current inputs.
            get { return setVarD("At",G*fa); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico totale in fondazione")]
        [Description("Carico totale in fondazione(Pesi blocco,tubo,acqua)")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Wtot
        {
            get { return getVarD("Wtot"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Risultante forze stabilizzanti")]
        [Description("Risultante forze stabilizzanti At+Sp")]
        [Category(catVerificaScorrimento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Stab
        {
            // Like At, each read recomputes At+Sp and stores it.
            get { return setVarD("Stab", At + Sp);}
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento ribaltante")]
        [Description("Momento ribaltante pari a R * Hblocco / 2")]
        [Category(catVerificaRibaltamento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mr
        {
            get { return getVarD("Mr"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Ed")]
        [Description("Azione di ribaltamento pari a Mr*G1sfav")]
        [Category(catVerificaRibaltamento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Edrib
        {
            get { return  getVarD("Edrib"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento stabilizzante")]
        [Description("Momento stabilizzante")]
        [Category(catVerificaRibaltamento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mstab
        {
            get { return getVarD("Mstab"); }
        }

        [DisplayName("Rd")]
        [Description("Resistenza al ribaltamento pari a Mstab*G1sfav/gammaR")]
        [Category(catVerificaRibaltamento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rdrib
        {
            get { return getVarD("Rdrib"); }
        }

        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Considera spinta terreno")]
        [Description("Considera spinta terreno: blocco portante")]
        [Category(catTerreno)]
        public bool UsaSpintaTerreno
        {
            get { return getVarB("UsaSpintaTerreno"); }
            set { setVar("UsaSpintaTerreno", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Terreno")]
        [Category(catTerreno)]
        public string Terreno
        {
            get { return getVarS("Terreno"); }
            // Any assignment, including one made by copyFrom, also runs onChangeTipoTerreno.
            set { setVar("Terreno", value);
                  onChangeTipoTerreno();
            }
        }
        
        [DisplayName("Descrizione")]
        [Description("Terreno")]
        [Category(catTerreno)]
        public string descTerreno
        {
            get { return getVarS("descTerreno"); }
            set { setVar("descTerreno", value); }
        }

        [DisplayName("Angolo di attrito")]
        [Description("Angolo di attrito")]
        [Category(catTerreno)]
        public double phi
        {
            get { return getVarD("phi"); }
            set { setVar("phi", value); }
        }

        [DisplayName("Coesione")]
        [Description("Coesione")]
        [Category(catTerreno)]
        public double coesione
        {
            get { return getVarD("coesione"); }
            set { setVar("coesione", value); }
        }

        [DisplayName("Coefficiente di Spinta passiva")]
        [Description("Coefficiente di spinta passiva")]
        [Category(catTerreno)]
        public double Kp
        {
            get { return getVarD("Kp"); }
            set { setVar("Kp", value); }
        }

        [SdMAttribute(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico")]
        [Description("Peso specifico")]
        [Category(catTerreno)]
        public double gamma_t
        {
            get { return getVarD("gamma_t"); }
            set { setVar("gamma_t", value); }
        }

        [SdMAttribute(uSdM.N_mmq,uSdM.N_mmq)]
        [DisplayName("Pressione massima sul terreno")]
        [Description("Pressione massima sul terreno")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigmat_max
        {
            get { return getVarD("sigmat_max"); }
        }

        
        [DisplayName("Ed")]
        [Description("Ed scorrimento R*G1sfav")]
        [Category(catVerificaScorrimento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Edscor
        {
            get { return getVarD("Edscor"); }
        }

        [DisplayName("Rd")]
        [Description("Rd scorrimento (Sp*G1fav+At*G1fav)/gammaR")]
        [Category(catVerificaScorrimento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rdscor
        {
            get { return getVarD("Rdscor"); }
        }

        [DisplayName("Coefficiente")]
        [Description("Coefficiente di scorrimento Rd/Ed")]
        [Category(catVerificaScorrimento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fcScorrimento
        {
            get { return getVarD("fcScorrimento"); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica a scorrimento Rd/Ed>=1")]
        [Category(catVerificaScorrimento)]
        public string VerScorrimento
        {
            get { return getVarS("VerScorrimento"); }
        }

        [DisplayName("Coefficiente")]
        [Description("Coefficiente di ribaltamento Rd/Ed")]
        [Category(catVerificaRibaltamento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fcRibaltamento
        {
            get { return getVarD("fcRibaltamento"); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica a ribaltamento Rd/Ed>=1")]
        [Category(catVerificaRibaltamento)]
        public string VerRibaltamento
        {
            get { return getVarS("VerRibaltamento"); }
        }

        [SdMAttribute(uSdM.kg_cmq,uSdM.kg_cmq)]
        [Browsable(false)]
        [DisplayName("Tensione max nel cls")]
        [Description("Tensione massima nel calcestruzzo")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigma_cls
        {
            get { return getVarD("sigma_cls"); }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Carico limite della fondazione")]
        [Description("Carico limite della fondazione valutata con Brinch Hansen")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qlim
        {
            get { return getVarD("Qlim"); }
        }

        [DisplayName("Ed")]
        [Description("Ed carico limite")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Edqlim
        {
            get { return getVarD("Edqlim"); }
        }

        [DisplayName("Rd")]
        [Description("Rd carico limite")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rdqlim
        {
            get { return getVarD("Rdqlim"); }
        }

        [DisplayName("Verifica a capacità portante")]
        [Description("Verifica a capacità portante del terreno Qlim/sigmat_max")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fsPortante
        {
            get { return getVarD("fsPortante"); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica capacita portante Rd/Ed>=1")]
        [Category(catVerificaCaricoLimite)]
        public string VerPortante
        {
            get { return getVarS("VerPortante"); }
        }

        public override void draw(csiDrawMode mode)
        {
            // The object is drawn on its own layer, which is created and switched to first. The
            // previous layer is restored at the end, so every drawing mode leaves the view on its
            // original layer.
            csiObject csiObj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldLayerName = mode.cadView.changeLayer(getLayerName(mode));

            component.drawReferences(mode, getLink());

            // drawmode 0 uses exact equality on TipoPosizione, whereas calcSpintaIdrostatica
            // matches substrings, so a value containing extra text draws nothing here.
            if (mode.drawmode == 0)
            {
                if (TipoPosizione.Equals("curva"))
                    drawSchemaCurva(mode);
                else if (TipoPosizione.Equals("estremità"))
                    drawSchemaEstremita(mode);
                else if (TipoPosizione.Equals("riduzione"))
                    drawSchemaRiduzione(mode);
                else if (TipoPosizione.Equals("diramazione"))
                    drawSchemaDiramazione(mode);
            }
            else if (mode.drawmode == 1)
            {
                double Hblocco=getHBlocco();
                // Three prisms stacked along z: the lower part from 0 to Si tapering from Lmax to
                // Lmin over hi, then the pipe band and the upper part, both tapering to Lint over
                // hs, up to the block height.
                csiShape3D partesup = createBlockPart(Lmax, Lmin, hi, 0, Si, csiColor.blue);
                csiShape3D partemed = createBlockPart(Lmax, Lint, hs, Si, Si+diametro/1000, csiColor.green);
                csiShape3D partesup2 = createBlockPart(Lmax, Lint, hs, Si+diametro/1000, Hblocco, csiColor.red);

                partesup.drawSolid(mode.cadView);
                partemed.drawSolid(mode.cadView);
                partesup2.drawSolid(mode.cadView);

                //il tubo
                csiShape3D tubo = new csiShape3D();
                tubo.setLink(csiType(), ID);
                tubo.setTooltip("Tubo");
                tubo.setColor(0, 255, 0);
                List<point3D> ptTubo = new List<point3D>();
                // The pipe runs along y from −2 to 2, centred at x = hs + D/2 and at half its
                // diameter above Si.
                ptTubo.Add(new point3D(hs + diametro / 2 / 1000, -2, Si + diametro / 2 / 1000));
                ptTubo.Add(new point3D(hs + diametro / 2 / 1000, 2, Si + diametro / 2 / 1000));
                tubo.makePipeXY(ptTubo.ToArray(), diametro / 2 / 1000, getLayerName(mode));
                tubo.drawSolid(mode.cadView);
            }
            else if (mode.drawmode == 3)
            {
                // The section view is drawn only for "curva"; other position types give an empty
                // section except for the layer change.
                if (TipoPosizione.Equals("curva"))
                {
                    drawSezioneTerreno(mode, 3.2, 4, 0);
                    drawSezioneBlocco(mode, 3.2, 4, 0);
                    drawSezioneTubo(mode, 3.2, 4, 0);
                    drawVerifica(mode);
                }
                
            }

            mode.cadView.changeLayer(oldLayerName);
        }

        /// <summary>
        /// The parameters Lmax and Lmin hide the properties of the same name, so each part uses the
        /// widths its caller passes in. The four points at zMin are repeated at zMax, and each face
        /// lists those points by 1-based index.
        /// </summary>
        private csiShape3D createBlockPart(double Lmax, double Lmin, double Lx, double zMin, double zMax, csiColor color)
        {
            csiShape3D block = new csiShape3D();
            block.color = color;
            block.setLink(csiType(), ID);
            block.setTooltip("Blocco");
            block.addPoint(0, -Lmax / 2, zMin); //1
            block.addPoint(Lx, -Lmin / 2, zMin); //2
            block.addPoint(Lx, Lmin / 2, zMin); //3
            block.addPoint(0, Lmax / 2, zMin); //4
            block.addPoint(0, -Lmax / 2, zMax); //5
            block.addPoint(Lx, -Lmin / 2, zMax); //6
            block.addPoint(Lx, Lmin / 2, zMax); //7
            block.addPoint(0, Lmax / 2, zMax); //8

            block.addFace(1, 2, 6, 5); //x-
            block.addFace(2, 3, 7, 6);
            block.addFace(4, 3, 7, 8);
            block.addFace(4, 1, 5, 8); //x+
            block.addFace(1, 2, 3, 4); //z-
            block.addFace(5, 6, 7, 8); //z+
            return block;
        }

        /// <summary>
        /// Every scheme draws into fixed plane coordinates. The plan is placed at (1, 1.5),
        /// sections are offset by the _xSezione argument, and the legend is drawn at y 5.
        /// </summary>
        public void drawSchemaCurva(csiDrawMode mode)
        {
            //solo curva planimetrica
            drawPlanimetriaTerreno(mode);
            drawPlanimetriaBlocco(mode);
            drawPlanimetriaTubo(mode);
            drawVerifica(mode);
        }
        public void drawSchemaEstremita(csiDrawMode mode)
        {
            //disegna schema appoggiato su estremità della condotta terminale
            drawPlanimetriaTerreno(mode);
            drawPlanimetriaBlocco(mode);
            // The section is shifted 6 units along x so that it sits beside the plan without
            // covering it.
            drawSezioneTerreno(mode, 3.2, 4, 6);
            drawSezioneBlocco(mode, 3.2, 4, 6);
            drawVerifica(mode);
        }
        public void drawSchemaRiduzione(csiDrawMode mode)
        {
            //disegna schema appoggiato su condotta a diametro ridotto
            drawPlanimetriaTerreno(mode);
            drawPlanimetriaBlocco(mode);
            drawSezioneTerreno(mode, 3.2, 4, 6);
            drawSezioneBlocco(mode, 3.2, 4, 6);
            drawVerifica(mode);
        }
        public void drawSchemaDiramazione(csiDrawMode mode)
        {
            drawPlanimetriaTerreno(mode);
            drawPlanimetriaBlocco(mode);
            drawSezioneTerreno(mode, 3.2, 4, 6);
            drawSezioneBlocco(mode, 3.2, 4, 6);
            drawVerifica(mode);
        }
        public void drawPlanimetriaTerreno(csiDrawMode mode)
        {
            csiShape2D beam = new csiShape2D();
            beam.color = csiColor.foreground;
            beam.addText(3, 3.8, "PIANTA", 0.1);
            beam.draw(mode.cadView);
        }
        public void drawPlanimetriaBlocco(csiDrawMode mode)
        {
            csiShape2D beam = new csiShape2D();
            beam.setLink(csiType(), ID);
            beam.setTooltip("Blocco");
            // Lower part outline in plan: Lmax on the x=0 edge narrowing to Lmin at depth hi. It
            // is shifted to (1, 1.5), like the hatched upper outline below.
            beam.setPolyline("", csiColor.foreground, new point3D[] { new point3D(0, -Lmax / 2), new point3D(0, Lmax / 2), new point3D(hi, Lmin / 2), new point3D(hi, -Lmin / 2) }, true, 0, "");
            beam.translate(1, 1.5);
            beam.addMisureH(0, 0, -0.1, new double[] { hi }, "Profondità inferiore blocco [hi]");
            beam.addMisureV(0, 0, -0.1, new double[] { Lmax }, "Lunghezza massima [Lmax]");
            beam.addMisureV(hi, (Lmax - Lmin) / 2, 0.2, new double[] { Lmin }, "Lunghezza minima [Lmin]");
            beam.draw(mode.cadView);

            csiShape2D beam1 = new csiShape2D();
            beam1.setLink(csiType(), ID);
            beam1.setTooltip("Blocco");
            // The hatched outline is the upper part, which narrows only to Lint at depth hs, so it
            // draws inside the lower outline.
            beam1.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, -Lmax / 2), new point3D(0, Lmax / 2), new point3D(hs, Lint / 2), new point3D(hs, -Lint / 2) }, true, 0, "");
            beam1.translate(1, 1.5);
            beam1.draw(mode.cadView);
        }

        public void drawPlanimetriaTubo(csiDrawMode mode)
        {
            //la tubazione
            double D = diametro / 1000;
            // Pipe bend centred at (2D, 0). Its four concentric arcs at D, 1.4D, 1.6D and 2D sweep
            // from 180−alfa to 180+alfa degrees; for example, alfa=30 gives 150° to 210°.
            point2D tube = new point2D(2 * D, 0);
            double tin = 1 * D;
            double tex = 1.4 * D;
            double @in = 1.6 * D;
            double ex = 2 * D;
            point2D ex1 = new point2D(tube.x - ex * Math.Cos(alfa * Math.PI / 180), tube.y + ex * Math.Sin(alfa * Math.PI / 180));
            point2D ex2 = new point2D(tube.x - ex * Math.Cos(alfa * Math.PI / 180), tube.y - ex * Math.Sin(alfa * Math.PI / 180));
            point2D int1 = new point2D(tube.x - tin * Math.Cos(alfa * Math.PI / 180), tube.y + tin * Math.Sin(alfa * Math.PI / 180));
            point2D int2 = new point2D(tube.x - tin * Math.Cos(alfa * Math.PI / 180), tube.y - tin * Math.Sin(alfa * Math.PI / 180));

            csiShape2D beam = new csiShape2D();
            beam.setLink(csiType(), ID);
            beam.setTooltip("Tubo");

            double s1 = (180 + alfa) * Math.PI / 180;
            double s2 = (180 - alfa) * Math.PI / 180;
            beam.addArc(tube.x, tube.y, tin, s2, s1, PenStyle.solid, "", csiColor.blue);
            beam.addArc(tube.x, tube.y, ex, s2, s1, PenStyle.solid, "", csiColor.blue);
            beam.addArc(tube.x, tube.y, tex, s2, s1, PenStyle.solid, "", csiColor.blue);
            beam.addArc(tube.x, tube.y, @in, s2, s1, PenStyle.solid, "", csiColor.blue);
            // The dashed lines join the inner and outer arcs at the two ends of the sweep.
            beam.addLine(int1.x, int1.y, ex1.x, ex1.y, PenStyle.dash, "", "", csiColor.blue);
            beam.addLine(int2.x, int2.y, ex2.x, ex2.y, PenStyle.dash, "", "", csiColor.blue);
            // Shifting by hi places the bend at the narrow end of the block outline drawn at the
            // same 1.5 offset.
            beam.translate(hi, 1.5);
            beam.draw(mode.cadView);
        }
        public void drawSezioneTerreno(csiDrawMode mode, double _quota_terreno, double _len_terreno, double _xSezione)
        {
            csiShape2D beam = new csiShape2D();
            // With _xSezione of 0, as in the section-only view, no frame rectangle is drawn.
            if (_xSezione!=0)
                beam.addRect(0, 0, "Sezione", _xSezione, _len_terreno);
            beam.addLine(1, _quota_terreno, 5, _quota_terreno, PenStyle.solid, "Terreno");
            beam.addText(3, 3.8, "SEZIONE TRASVERSALE", 0.1);
            beam.addText(_len_terreno, _quota_terreno, "Quota terreno", 0.05);
            beam.translate(_xSezione, 0);
            beam.draw(mode.cadView);
        }
        public void drawSezioneBlocco(csiDrawMode mode, double _quota_terreno, double _len_terreno, double _xSezione)
        {
            //disegna la sezione
            double D = diametro / 1000;

            csiShape2D beam1 = new csiShape2D();
            beam1.setLink(csiType(), ID);
            beam1.setTooltip("Blocco");
            beam1.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, 0), new point3D(hi, 0), new point3D(hi, Si), new point3D(0, Si) }, true, 0, "");
            // Each rectangle is shifted so that the block base lies H below the ground line. For
            // example, a quota of 3.2 with H=2 puts the base at 1.2.
            beam1.translate(_xSezione+1, _quota_terreno - H);
            beam1.addMisureH(0, 0, -0.1, new double[] { hi }, "Profondità inferiore blocco [hi]");
            beam1.addMisureH(0, 0, -0.2, new double[] { hs }, "Profondità superiore blocco [hs]");
            beam1.addMisureV(0, 0, -0.5, new double[] { H }, "Profondità di posa del blocco [H]");
            beam1.addMisureV(0, Si, -0.2, new double[] { h }, "Profondità di posa del tubo [h]");
            // The dimension chain Si, D, Ss and r adds up to H, provided r was stored by recalc.
            beam1.addMisureV(0, 0, -0.1, new double[] { Si, D, Ss, r }, "Spessore inferiore blocco,diametro,spessore superiore blocco,rinterro");
            beam1.draw(mode.cadView);

            csiShape2D beam2 = new csiShape2D();
            beam2.setLink(csiType(), ID);
            beam2.setTooltip("Blocco");
            beam2.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, Si), new point3D(hs, Si), new point3D(hs, Si + D), new point3D(0, Si + D) }, true, 0);
            beam2.translate(_xSezione+1, _quota_terreno - H);
            beam2.draw(mode.cadView);

            csiShape2D beam3 = new csiShape2D();
            beam3.setLink(csiType(), ID);
            beam3.setTooltip("Blocco");
            beam3.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, Si + D), new point3D(hs, Si + D), new point3D(hs, Si + D + Ss), new point3D(0, Si + D + Ss) }, true, 0);
            beam3.translate(_xSezione+1, _quota_terreno - H);
            beam3.draw(mode.cadView);
        }
        public void drawSezioneTubo(csiDrawMode mode, double _quota_terreno, double _len_terreno, double _xSezione)
        {
            //la tubazione
            double D = diametro / 1000;
            // The local R (radius) hides the thrust property R inside this method.
            double R = D / 2;
            csiShape2D beam = new csiShape2D();

            beam.setLink(csiType(), ID);
            beam.setTooltip("Tubo DN" + diametro.ToString());
            beam.addCircle(0, 0, R, PenStyle.dot, "Tubo", csiColor.blue);
            // Centred at hs + D/2 across the block and at depth h below the ground line, shifted
            // up by D/2.
            beam.translate(_xSezione+1 + hs + D/2, _quota_terreno  - h + D/2);
            beam.draw(mode.cadView);
        }

        public void drawVerifica(csiDrawMode mode)
        {
            //disegna la legenda
            double h0 = 0.1;
            double xx = 0;
            double yy = 5;
            csiShape2D beam = new csiShape2D();
            beam.addText(xx, yy, "Verifica BLOCCO: " + Nome, h0);
            // The ratios are those stored by the last recalc and are shown with one decimal; lines
            // are spaced two text heights apart.
            beam.addText(xx, yy - 2 * h0, "Verifica a scorrimento: "+fcScorrimento.ToString("0.0"), h0);
            beam.addText(xx, yy - 4 * h0, "Verifica a ribaltamento: " + fcRibaltamento.ToString("0.0"), h0);
            beam.addText(xx, yy - 6 * h0, "Verifica a portanza: " + fsPortante.ToString("0.0"), h0);
            beam.draw(mode.cadView);
        }
        
    }
}
