using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiIdrosanitario : csiFlowTerminal, ICsiElementoImpianto
    {
        /// <summary>
        /// This overload always uses index 0 and never calls init(), unlike the two-argument
        /// constructor.
        /// </summary>
        public csiIdrosanitario(csiComponent component):base(component,0)
        { }
        public csiIdrosanitario(csiComponent component, int index):base(component,index)
        {
            // init() runs after the base constructor, so the component and the variable store
            // already exist when defaults are filled in.
            init();
        }
        public csiIdrosanitario(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Passing bInit = false builds the object without filling the Tipo list or the DU/UC
            // defaults.
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies values from the object the component returns for this type; copyFrom casts
            // that object to csiIdrosanitario, so it must be one.
            copyFrom(component.getObject(csiType()));
            // New fixtures take the next free name for this type, using the prefix "S".
            Nome = component.getNextName(csiType(), "S");
        }

        public override void init()
        {
            base.init();
            // _ListofTipo is a static field shared by every csiDistributionFlowElement, and
            // csiCassettaElettrica.init also assigns it, so the list holds whatever the last
            // init() to run wrote.
            csiDistributionFlowElement._ListofTipo = new string[] { "WC 4lt", "WC 6lt", "WC 7.5lt", "WC 9lt", "Bidet", "Vasca", "Doccia", "Lavabo", "Lavello", "Lavatrice 6kg", "Lavatrice 12kg", "Lavastoviglie" };
            // Defaults are filled only while the stored values are zero, so values already set or
            // edited survive a repeated init(). The idrosan branch runs only when all three UC
            // values are zero.
            if (getExt().Equals("reflux") && DU==0)
            {
                DU = libf_QNere.getDU(Tipo, getSistema());
            }
            else if (getExt().Equals("idrosan") && UCf == 0 && UCc == 0 && UCfc == 0)
            {
                // The second argument selects cold (0), hot (1) or combined (2), matching UCf, UCc
                // and UCfc.
                UCf = libf_QBianche.getUC(Tipo, 0);
                UCc = libf_QBianche.getUC(Tipo, 1);
                UCfc = libf_QBianche.getUC(Tipo, 2);
            }
        }
        public override string objectName() { return "Idrosanitario"; }
        public override string objectListName() { return "Idrosanitari"; }
        public override int csiType() { return 411; }
        public override int getIcon(int mode)
        {
            // The length checks keep Substring from throwing on short names. For example "WC 6lt"
            // gives 1050, "Lavatrice 12kg" gives 1070, and any unmatched Tipo falls back to 1050.
            if (Tipo.Length >= 2 && Tipo.Substring(0, 2).Equals("WC")) return 1050;
            else if (Tipo.Equals("Bidet")) return 1046;
            else if (Tipo.Equals("Vasca")) return 1049;
            else if (Tipo.Equals("Doccia")) return 1048;
            else if (Tipo.Equals("Lavabo")) return 1047;
            else if (Tipo.Equals("Lavello")) return 1045;
            else if (Tipo.Length >= 9 && Tipo.Substring(0, 9).Equals("Lavatrice")) return 1070;
            else if (Tipo.Equals("Lavastoviglie")) return 1069;
            else return 1050;
        }
        
        public override string[] getHideProperties()
        {
            // Starts from the base hidden list. DU then stays visible only in reflux mode, and the
            // UC, pressure and Verifica fields only in idrosan mode.
            List<string> lst = new List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "rotX", "rotY", "Tipologia" });
            if (!getExt().Equals("reflux")) lst.AddRange(new string[] { "DU" });
            if (!getExt().Equals("idrosan")) lst.AddRange(new string[] { "UCf", "UCc", "UCfc", "Pf", "Pc", "Verifica" });
            // Removing XLog, YLog and rotZ makes them visible even if the base hides them; Remove
            // does nothing when an item is absent.
            lst.Remove("XLog");
            lst.Remove("YLog");
            lst.Remove("rotZ");
            return lst.ToArray();
        }
        public override string getLinkName()
        {
            // The compact type drops the capacity suffix: Tipo "WC 9lt" with Nome "S3" gives
            // "WC.S3". Pipes store this string in Origine/Recapito, so renaming or retyping
            // changes which pipes match.
            return getTipoCompact() + "." + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Values use the "0.##" format, so 1.5 prints as "1.5" and 2 as "2". The hot-water
            // values are appended only when UCc or UCfc is positive.
            string t = getTipoCompact() + "." + Nome;
            if (getExt().Equals("idrosan"))
            {
                t += "\r\nUCf=" + UCf.ToString("0.##");
                if (UCc > 0 || UCfc > 0) t += " UCc=" + UCc.ToString("0.##") + " UCfc=" + UCfc.ToString("0.##");
                t += "\r\nPf=" + Pf.ToString("0.##");
                if (UCc > 0 || UCfc > 0) t += " Pc=" + Pc.ToString("0.##");
                t += " mca";
            }
            else if (getExt().Equals("reflux"))
            {
                t += "\r\nDU=" + DU.ToString("0.##");
            }
            return t;
        }

        public override bool isRotation(string viewtype)
        {
            // Rotation is allowed only in the "pianta" view.
            if (viewtype.Equals("pianta")) return true;
            return false;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.verify)
            {
                if (getExt().Equals("reflux"))
                {
                    // Counts pipes of this mode's link type whose Origine is this fixture. A DU of
                    // zero fails before the count is looked at, exactly one pipe passes, and the
                    // final else is reached only for a negative count.
                    int numlink = getNumDiramazioniCollegate();
                    if (DU == 0) return csiCheck.getFalse("Valore di DU pari a zero");
                    else if (numlink == 1) return csiCheck.getTrue();
                    else if (numlink == 0) return csiCheck.getFalse("Non ci sono diramazioni collegate");
                    else if (numlink > 1) return csiCheck.getFalse("Ci sono più diramazioni collegate");
                    else return csiCheck.getFalse("Errore interno");
                }
                else return base.getCheck(mode);
            }
            else return base.getCheck(mode);
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The argument must be a csiIdrosanitario, or the cast throws. DU is copied only in
            // reflux mode.
            csiIdrosanitario obj = (csiIdrosanitario)csiObj;
            Tipo = obj.Tipo;
            if (getExt().Equals("reflux")) DU = obj.DU;
        }
        
        public override string getNewObjectName() { return "Crea WC"; }
        /// <summary>
        /// Each of these texts pairs with a query checked in onBeforeGraphCreate.
        /// </summary>
        public override string[] getNewObjectList() { return new string[] { "Crea bidet", "Crea lavabo", "Crea doccia", "Crea vasca", "Crea lavello", "Crea lavatrice", "Crea lavastoviglie" }; }

        public override double calc(object sender, string varname, double value)
        {
            // Only DU is recomputed, from Tipo and the project's system number. Any other variable
            // returns the value passed in, unchanged.
            if (varname.Equals("DU"))
            {
                return libf_QNere.getDU(Tipo, getSistema());
            }
            return value;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Sets the columns of the list view for command 1 in mode 0.
                if (ac.mode == 0) ac.columns = "Nome;Tipo;Piano;UCf;UCc;UCfc;Stile";
            }
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // When action 99 reports a change of "Tipo", the DU/UC values are recomputed and the
            // base handler is skipped.
            if (action == 99)
            {
                if (param3.Equals("Tipo"))
                {
                    onChangeTipo();
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public int getLinkType()
        {
            // Any extension other than reflux or idrosan gives 0, which makes
            // getNumDiramazioniCollegate report no pipes.
            if (getExt().Equals("reflux")) return 420;
            else if (getExt().Equals("idrosan")) return 479;
            else return 0;
        }
        public void setTipoByTipologia()
        {
            // Matching uses substrings of the uppercased Tipologia description, and the first hit
            // wins. "LAVABO" and "LAVELLO" are tested before "LAVAT" and "LAVAS", so those two
            // can't be taken for the appliance types. No match leaves Tipo unchanged. WC maps to
            // the 6lt variant and washing machines to 12kg.
            string tipo = getTipologia().Descrizione.ToUpper();
            if (tipo.Contains("WC")) Tipo = "WC 6lt";
            else if (tipo.Contains("BIDET")) Tipo = "Bidet";
            else if (tipo.Contains("VASCA")) Tipo = "Vasca";
            else if (tipo.Contains("DOCCIA")) Tipo = "Doccia";
            else if (tipo.Contains("LAVABO")) Tipo = "Lavabo";
            else if (tipo.Contains("LAVELLO")) Tipo = "Lavello";
            else if (tipo.Contains("LAVAT")) Tipo = "Lavatrice 12kg";
            else if (tipo.Contains("LAVAS")) Tipo = "Lavastoviglie";
        }
        public string getTipoCompact()
        {
            // "WC 7.5lt" gives "WC" and "Lavatrice 6kg" gives "Lavatrice"; every other type is
            // returned as is.
            if (Tipo.StartsWith("WC")) return "WC";
            else if (Tipo.StartsWith("Lavatrice")) return "Lavatrice";
            else return Tipo;
        }
        public point3D getImpiantoPoint(int drawmode)
        {
            return getPoint(drawmode);
        }
        public override ICsiElementoImpianto getImpiantoNext()
        {
            // The next element is the type-420 pipe that starts at this fixture (Origine), and the
            // previous one is the type-420 pipe that ends here (Recapito).
            return (ICsiElementoImpianto)component.getObject(420, "Origine", getLinkName());
        }
        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject(420, "Recapito", getLinkName());
        }
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            // Returned for unknown names, and for every name when the extension isn't idrosan.
            double val=0;
            if (getExt().Equals("idrosan"))
            {
                if (Name.Equals("UCf")) return UCf;
                else if (Name.Equals("UCc")) return UCc;
                else if (Name.Equals("UCfc")) return UCfc;
                else if (Name.Equals("Hf"))
                {
                    // The cold head is found by walking upstream. It takes the cold-water pipe
                    // that ends at this fixture, adds its DH, then moves to that pipe's Origine.
                    // If the origin is a riser, a heat generator or an aqueduct well, it returns
                    // that source's head minus the summed losses; otherwise it looks for the cold
                    // pipe ending at that node. Example: two pipes with DH 0.8 and 1.2 reaching a
                    // well with H = 30 give 28.
                    double HQp = 0;
                    double HD = 0;
                    ICsiElementoImpianto srn = null;
                    //prendi la diramazione a questo punto
                    csiDiramazioneIdrico d = (csiDiramazioneIdrico)component.getObject(479, "Recapito", getLinkName(), "Tipo", "acqua fredda");
                    while (!Object.Equals(d, null))
                    {
                        HD += d.getImpiantoProperty("DH", dir, end);
                        srn = d.getOrigine();
                        // A pipe with no origin ends the walk, and the result is 0.
                        if (Object.Equals(srn, null))
                        {
                            break;
                        }
                        else
                        {
                            if (srn.csiType() == e_ot_type.csiColonnaMontante)
                            {
                                // The source is looked up again by ID to get its concrete class.
                                // If that fails, the walk goes on upstream from the same node.
                                csiColonnaMontante cm = (csiColonnaMontante)component.getObject(srn.csiType(), "ID", srn.getObjID().ToString());
                                if (!Object.Equals(cm, null))
                                {
                                    double pc = 0;
                                    csiPiano piano = (csiPiano)getObjPiano();
                                    // Without a floor the riser head is evaluated at level 0.
                                    if (piano != null) pc = piano.quota_pc;
                                    // The riser supplies the head available at this floor's
                                    // quota_pc.
                                    HQp = cm.calcQpPiano(pc);
                                    return HQp - HD;
                                }
                            }
                            else if (srn.csiType() == 542)
                            {
                                csiGeneratoreCalore gen = (csiGeneratoreCalore)component.getObject(srn.csiType(), "ID", srn.getObjID().ToString());
                                if (!Object.Equals(gen, null))
                                {
                                    HQp = gen.Pacs;
                                    return HQp - HD;
                                }
                            }
                            else if (srn.csiType() == csiEntities.csiPozzettoAcquedotto)
                            {
                                csiPozzettoAcquedotto pa = (csiPozzettoAcquedotto)component.getObject(srn.csiType(), "ID", srn.getObjID().ToString());
                                if (!Object.Equals(pa, null))
                                {
                                    HQp = pa.H;
                                    return HQp - HD;
                                }
                            }
                            // Continues with the cold pipe that ends at the current intermediate
                            // node; when none is found, the loop exits and 0 is returned.
                            d = (csiDiramazioneIdrico)component.getObject(479, "Recapito", srn.getLinkName(), "Tipo", "acqua fredda");
                        }
                    }
                    return 0;
                }
                else if (Name.Equals("Hc") && UCc > 0)
                {
                    double HQp = 0;
                    double HD = 0;
                    ICsiElementoImpianto srn = null;
                    //prendi la diramazione a questo punto
                    csiDiramazioneIdrico d = (csiDiramazioneIdrico)component.getObject(479, "Recapito", getLinkName(), "Tipo", "acqua calda");
                    while (!Object.Equals(d, null))
                    {
                        HD += d.getImpiantoProperty("DH", dir, end);
                        srn = d.getOrigine();
                        if (Object.Equals(srn, null)) break;
                        if (srn.csiType() == 542)
                        {
                            csiGeneratoreCalore gen = (csiGeneratoreCalore)component.getObject(srn.csiType(), "ID", srn.getObjID().ToString());
                            if (!Object.Equals(gen, null))
                            {
                                HQp = gen.Pacs;
                                csiPiano piano = (csiPiano)getObjPiano();
                                // With a floor, the floor quota and the fixture's Z at mode 0 are
                                // added. Example: Pacs 25, quota_pc 3, Z 1 and losses 2 give 27.
                                if (piano != null) return HQp+piano.quota_pc+getZ(0)-HD;
                                return HQp - HD;
                            }
                        }
                        d = (csiDiramazioneIdrico)component.getObject(479, "Recapito", srn.getLinkName(), "Tipo", "acqua calda");
                    }
                    return 0;
                }
                else if (Name.Equals("Pf"))
                {
                    // The pressure is the head minus the floor's quota_pc. For example Hf 28 on a
                    // floor at 6 gives 22. Without a floor the result is 0. The Pf property itself
                    // reads the stored variable, not this computation.
                    double HQ = getImpiantoProperty("Hf", dir, end);
                    csiPiano piano = (csiPiano)getObjPiano();
                    if (piano != null) return HQ - getObjPiano().getVarD("quota_pc");
                    return 0;
                }
                else if (Name.Equals("Pc") && UCc > 0)
                {
                    // Like Pf, but from the hot head; when UCc is not positive the call falls
                    // through to 0.
                    double HQ = getImpiantoProperty("Hc", dir, end);
                    csiPiano piano = (csiPiano)getObjPiano();
                    if (piano != null) return HQ - getObjPiano().getVarD("quota_pc");
                    return 0;
                }
            }
            return val;
        }
        private int getNumDiramazioniCollegate()
        {
            int ltype = getLinkType();
            // Counts the data of this link type whose Origine equals this fixture's link name.
            if (ltype > 0) return component.getDataCount(ltype, "Origine", getLinkName());
            else return 0;
        }

        public int getSistema()
        {
            // The system number is 1 unless reflux mode reads "Progetto.Sistema" as one of
            // "Sistema I" to "Sistema IV". Any other text leaves it at 1.
            int sistema = 1;
            if (getExt().Equals("reflux"))
            {
                string sistemaidrico = csiParser.resolve(component, "Progetto.Sistema");
                if (sistemaidrico.Equals("Sistema I")) sistema = 1;
                else if (sistemaidrico.Equals("Sistema II")) sistema = 2;
                else if (sistemaidrico.Equals("Sistema III")) sistema = 3;
                else if (sistemaidrico.Equals("Sistema IV")) sistema = 4;
            }
            return sistema;
        }
        public csiImpianto getImpianto()
        {
            // Fetches the water plant object with index 1; getVerifica casts the result to
            // csiImpiantoIdrico.
            return (csiImpianto)component.getObject(csiConstants.TIPO_impianto_idrico, 1);
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Unità di scarico"),Description("Unità di scarico"),Category("D) Calcolo")]
        public double DU
        {
            // Each calculation property reads and writes a named variable. These names must match
            // the ones used in getHideProperties, the list columns and the setVar calls.
            get { return getVarD("DU"); }
            set { setVar("DU", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Unità di carico fredda"),Description("Unità di carico per acqua fredda"),Category("D) Calcolo")]
        public double UCf
        {
            get { return getVarD("UCf"); }
            set { setVar("UCf", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Unità di carico calda"),Description("Unità di carico per acqua calda"),Category("D) Calcolo")]
        public double UCc
        {
            get { return getVarD("UCc"); }
            set { setVar("UCc", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Unità di carico fredda+calda"),Description("Unità di carico per acqua fredda + calda"),Category("D) Calcolo")]
        public double UCfc
        {
            get { return getVarD("UCfc"); }
            set { setVar("UCfc", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [DisplayName("Pressione fredda"), Description("Pressione fredda"), Category("D) Calcolo"), TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double Pf
        {
            get { return getVarD("Pf"); }
            set { setVar("Pf", value); }
        }
        [SdM(uSdM.mca, uSdM.mca)]
        [DisplayName("Pressione calda"), Description("Pressione calda"), Category("D) Calcolo"), TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double Pc
        {
            get { return getVarD("Pc"); }
            set { setVar("Pc", value); }
        }
        [Description("Verifica"), Category("D) Calcolo")]
        public string Verifica
        {
            // Read-only here; getVerifica writes it through setVar.
            get { return getVarS("Verifica"); }
        }
        
        public override csiVerifica getVerifica(int mode)
        {
            // Compares the stored Pf and Pc against the plant's Pmin and Pmax. The checks are
            // independent and their messages accumulate. Hot-water checks apply only when UCc is
            // positive.
            double pmin = ((csiImpiantoIdrico)getImpianto()).Pmin;
            double pmax = ((csiImpiantoIdrico)getImpianto()).Pmax;
            csiVerificaIdraulica vstatus = new csiVerificaIdraulica();
            vstatus.status = "";
            vstatus.bResult = true;
            if (Pf < pmin)
            {
                vstatus.bResult = false;
                // Example: with pmin 10 and Pf 8 the status gains "P.fredda insufficiente (8) "
                // and bResult becomes false.
                vstatus.status += "P.fredda insufficiente (" + Pf.ToString("0.##") + ") ";
            }
            if (UCc > 0 && Pc < pmin)
            {
                vstatus.bResult = false;
                vstatus.status += "P.calda insufficiente (" + Pc.ToString("0.##") + ") ";
            }
            if (Pf > pmax)
            {
                vstatus.bResult = false;
                vstatus.status += "P.fredda eccessiva (" + Pf.ToString("0.##") + ") ";
            }
            if (UCc > 0 && Pc > pmax)
            {
                vstatus.bResult = false;
                vstatus.status += "P.calda eccessiva (" + Pc.ToString("0.##") + ") ";
            }
            // The status becomes "Pressioni adeguate" only when no check failed.
            if (vstatus.bResult) vstatus.status = "Pressioni adeguate";
            // The status is stored so the Verifica property shows the latest result.
            setVar("Verifica", vstatus.status);
            return vstatus;
        }
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // An empty query creates a WC. Later queries are matched by substring, in this
                // order, and each sets Tipo and Stile on the object being created.
                if (req.query.Equals("") || req.query.Contains("WC")) { req.ac.csiObj.setVar("Tipo", "WC 6lt"); req.ac.csiObj.setVar("Stile", "wc40x50"); }//ordine è per ivello di inclusione (verificare se la linea richiesta è stata catturata da un elemento piu generico poi cercare un elemento piu specifico)
                else if (req.query.Contains("bidet")) { req.ac.csiObj.setVar("Tipo", "Bidet"); req.ac.csiObj.setVar("Stile", "bidet45x65"); }
                else if (req.query.Contains("lavabo")) { req.ac.csiObj.setVar("Tipo", "Lavabo"); req.ac.csiObj.setVar("Stile", "lavabo60x55"); }
                else if (req.query.Contains("doccia")) { req.ac.csiObj.setVar("Tipo", "Doccia"); req.ac.csiObj.setVar("Stile", "doccia80x80"); }
                else if (req.query.Contains("vasca")) { req.ac.csiObj.setVar("Tipo", "Vasca"); req.ac.csiObj.setVar("Stile", "vasca180x80"); }
                else if (req.query.Contains("lavello")) { req.ac.csiObj.setVar("Tipo", "Lavello"); req.ac.csiObj.setVar("Stile", "lavello150x60"); }
                else if (req.query.Contains("lavatrice")) { req.ac.csiObj.setVar("Tipo", "Lavatrice 6kg"); req.ac.csiObj.setVar("Stile", "lavatrice60x60"); }
                else if (req.query.Contains("lavastoviglie")) { req.ac.csiObj.setVar("Tipo", "Lavastoviglie"); req.ac.csiObj.setVar("Stile", "lavastoviglie60x60"); }
                DU = libf_QNere.getDU(Tipo, getSistema());
            }
        }

        public void onChangeTipo()
        {
            // Unlike init(), this always overwrites DU or the UC values from the tables, so manual
            // edits are lost when Tipo changes.
            if (getExt().Equals("reflux")) DU = libf_QNere.getDU(Tipo, getSistema());
            if (getExt().Equals("idrosan"))
            {
                UCf = libf_QBianche.getUC(Tipo, 0);
                UCc = libf_QBianche.getUC(Tipo, 1);
                UCfc = libf_QBianche.getUC(Tipo, 2);
            }
        }
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            if (getExt().Equals("reflux"))
            {
                // Moving the fixture moves the ends of its linked pipes of the matching type. A
                // redraw is flagged only when updateEstremi reports a change.
                if (csiFlowSegment.updateEstremi(component, mode, 420, this, fromPt, toPt)) UpdateDraw = true;
            }
            if (getExt().Equals("idrosan"))
            {
                if (csiFlowSegment.updateEstremi(component, mode, 479, this, fromPt, toPt)) UpdateDraw = true;
            }
        }
    }

    /// <summary>
    /// An electrical box whose Tipo is one of three kinds. It draws the devices linked to it, which
    /// are objects of type 534 whose "Alloggiamento" equals its link name.
    /// </summary>
    public class csiCassettaElettrica : csiFlowController
    {
        /// <summary>
        /// This overload passes no index and never calls init().
        /// </summary>
        public csiCassettaElettrica(csiComponent component)
            : base(component)
        { }
        public csiCassettaElettrica(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiCassettaElettrica(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // Names come from the component's counter for this type, with an empty prefix.
            Nome = component.getNextName(csiType(), "");
        }
        public override void init()
        {
            base.init();
            // Overwrites the static Tipo list shared with the fixture class, so the list holds
            // whichever init() ran last.
            csiDistributionFlowElement._ListofTipo = new string[] { "Derivazione", "Comando", "Prese" };
        }
        public override string objectName() { return "CassettaElettrica"; }
        public override string objectListName() { return "Cassette elettriche"; }
        public override int csiType() { return 502; }

        public override int getIcon(int mode)
        {
            return 1124;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires the argument to be a csiCassettaElettrica; only the base copies
            // values.
            csiCassettaElettrica obj = (csiCassettaElettrica)csiObj;
        }
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>(base.getHideProperties());
            lst.Add("Tipologia");//tipologia è sostituivala da Tipo da diagramma multi linea
            return lst.ToArray();
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // The tooltip has three lines: name, then Tipo with Z at the current draw mode, then
            // Tipologia with the position count. Each linked device adds a bracketed line in the
            // "Tipologia.Codice->Posizione" format from getDispositivi.
            string t = objectName() + "." + Nome;
            t += "\r\n" + Tipo + " Z=" + getZ(mode.drawmode).ToString("0.##");
            t += "\r\n" + getTipologia().Nome + " Pos=" + NumPos.ToString();
            string[] lst = getDispositivi();
            if (lst.Length > 0)
            {
                foreach (string dis in lst) t += "\r\n[" + dis + "]";
            }
            return t;
        }
        public override string getNewObjectName() { return "Crea scatola di derivazione"; }
        public override string[] getNewObjectList() { return new string[] { "Crea cassetta di comando", "Crea cassetta prese" }; }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // With no braces, the else-if chain belongs to the inner if, so every branch runs only
            // when csiObj is set. Command and socket boxes also get NumPos 3.
            if (req.ac.csiObj != null)
                if (req.query.Equals("") || req.query.Contains("derivazione")) { req.ac.csiObj.setVar("Tipo", "Derivazione"); req.ac.csiObj.setVar("Tipologia","Derivazione"); req.ac.csiObj.setVar("Stile", "ScatolaDerivazione"); }//ordine è per ivello di inclusione (verificare se la linea richiesta è stata catturata da un elemento piu generico poi cercare un elemento piu specifico)
                else if (req.query.Contains("comando")) { req.ac.csiObj.setVar("Tipo", "Comando"); req.ac.csiObj.setVar("Tipologia", "Comandox3"); req.ac.csiObj.setVar("Stile", "CassettaComandi");req.ac.csiObj.setVar("NumPos",3); }
                else if (req.query.Contains("prese")) { req.ac.csiObj.setVar("Tipo", "Prese"); req.ac.csiObj.setVar("Tipologia", "Presax3"); req.ac.csiObj.setVar("Stile", "CassettaPrese"); req.ac.csiObj.setVar("NumPos", 3); }
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Returns the base shape unchanged.
            csiShape2D sh = base.getShape2D(mode, rif);
            return sh;
        }
        #region disegno
        public override void draw(csiDrawMode mode)
        {
            // Draw mode 3 draws this symbol in the multi-line diagram; every other mode uses the
            // base drawing.
            if (mode.drawmode == 3)
            {
                csiObject dwgObj = component.getDrawObject(mode.cadView);
                string currlayer = getLayerName(mode);
                mode.cadView.addLayer(currlayer, csiColor.foreground, 0, true);
                // The previous layer is kept and restored at the end, including when no reference
                // or position is found.
                string prevlayer = mode.cadView.changeLayer(currlayer);
                csiRifInfo rif = getRif(dwgObj);
                if (rif != null)
                {
                    // The horizontal position comes from the plan point projected onto the
                    // multi-line diagram; a negative result skips the symbol.
                    double x = csiRappresentazioneMultiLinea.getProgByPoint((csiProduct)mode.parent, mode, getX(0), getY(0), true);
                    if (x >= 0)
                    {
                        // The vertical position in the diagram is the box's elevation Z.
                        double y = Z;
                        csiColor color = csiColor.byLayer;
                        mode.cadView.setTooltip(getTooltip(mode));
                        mode.cadView.setLink(getLink());
                        mode.cadView.setColor(color);
                        string file = component.getBlocksPath() + "cassetta.dwg";
                        string symbolname = "cassetta.dwg";
                        double sxf = 1, syf = 1;
                        //inserisce simbolo
                        csiStile sty = component.getStile(Stile);
                        if (sty != null)
                        {
                            // The style's section block replaces the default "cassetta.dwg". A
                            // name without an extension is read as a folder: "CassettaPrese"
                            // resolves to blocks path + "CassettaPrese\CassettaPrese.xz.dwg".
                            symbolname = sty.BloccoSezione;
                            file = component.getBlocksPath() + symbolname;
                            if (System.IO.Path.GetExtension(symbolname).Equals(""))
                            {
                                //per ogni elemento che inserisce una serie di blocchi tipo telai etc... elimino la gestione dell'estensione lasciandola a 3d dos. xz.
                                file = component.getBlocksPath() + symbolname + "\\" + symbolname + ".xz.dwg";
                            }
                        }
                        mode.cadView.addBlock3d(x, y, 0.00, file, sxf, syf, 0.0, getLink(), false);
                        // The static csiVano flag turns device labels on or off for all boxes.
                        if (csiVano.bVisualizzaDispositiviCassetta)
                        {
                            double txtsize = 0.01;
                            int nscritte = 0;
                            double xt = 0;
                            double lato = 0.10;
                            csiObject[] dispositivi = getObjsDispositivi();
                            if (dispositivi != null && (dispositivi.Length > 0))
                            {
                                for (int ripeti = 1; ripeti <= dispositivi.Length; ripeti++)
                                {

                                    // The label code comes from the device's Tipologia. An empty
                                    // code draws nothing for that device.
                                    string txt = getLabelSymbol(dispositivi[ripeti - 1].getVarS("Tipologia"));
                                    string posizione = dispositivi[ripeti - 1].getVarS("Posizione");
                                    // Posizione counts from 1 and each slot shifts the text 0.05.
                                    // Position 3 gives xt 0.10, so the text sits at x + 0.04. An
                                    // empty Posizione keeps the previous device's offset.
                                    // Convert.ToInt16 throws on non-numeric text.
                                    if (!posizione.Equals("")) xt =(Convert.ToInt16(posizione) - 1)*0.05;
                                    if (!txt.Equals(""))//se puo inserire qualcosa di tale simbolo altrimenti salta
                                    {
                                        mode.cadView.addText(x - 0.06 + xt, y, txt, txtsize);
                                        nscritte++;
                                    }
                                }
                            }
                        }
                    }
                }
                // Restores the layer that was active before drawing.
                mode.cadView.changeLayer(prevlayer);
            }
            else base.draw(mode);
        }
        #endregion

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dic = base.getCommands();
            // A null result from the base is replaced, so the command can still be added.
            if (Object.Equals(dic, null)) dic = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            // Command 110 works on objects of type 534 through their "Alloggiamento" field.
            // Dictionary.Add throws if the base already has the key "Dispositivi".
            ac.cmd = 110;
            ac.ot_type = 534;
            ac.text = "Alloggiamento";
            ac.title = "Dispositivi";
            ac.icon = 1124;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bDataEditView = true;
            dic.Add(ac.title, ac);
            return dic;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Sets the columns of the list view for command 1 in mode 0.
                if (ac.mode == 0) ac.columns = "Nome;Piano;Tipo;NumPos;Stile";
            }
            return ac;
        }
        public string[] getDispositivi()
        {
            List<string> dlst = new List<string>();
            // Each device becomes "Tipologia.Codice->Posizione"; no devices gives an empty array.
            csiObject[] lst = component.getObjects(534, "Alloggiamento", getLinkName());
            if (lst != null && lst.Length > 0)
            {
                foreach (csiObject d in lst) dlst.Add(d.getVarS("Tipologia")+"."+d.getVarS("Codice")+"->"+d.getVarS("Posizione"));
            }
            return dlst.ToArray();
        }
        public csiObject[] getObjsDispositivi()
        {
            return component.getObjects(534, "Alloggiamento", getLinkName());
        }
        public string[] getTipoDispositivi()
        {
            List<string> dlst = new List<string>();
            csiObject[] lst = component.getObjects(534, "Alloggiamento", getLinkName());
            if (lst != null && lst.Length > 0)
            {
                // A device with an empty Tipo falls back to getTipoDefault, which needs the object
                // to be a csiDispositivoElettrico.
                foreach (csiObject d in lst) if (!d.getVarS("Tipo").Equals("")) dlst.Add(d.getVarS("Tipo"));else dlst.Add(((csiDispositivoElettrico)d).getTipoDefault());
            }
            return dlst.ToArray();
        }
        
        public string getBlockSymbol(string name)
            {
                // Matching is case-sensitive and the first hit wins, so "interruttore bipolare"
                // must be tested before plain "interruttore". The TV and telephone sockets both
                // map to "rj11", and no match gives "".
                if (name.Contains("presa elettrica")) return "presa10";//è piu in basso presa10 mentre questa è pleonastica rimane per compatibilità
                else if (name.Contains("presa10")) return "presa10";
                else if (name.Contains("presa16")) return "presa16";
                else if (name.Contains("bipasso")) return "bipasso";
                else if (name.Contains("shuko")) return "shuko";
                else if (name.Contains("interruttore bipolare")) return "interruttore bipolare";
                else if (name.Contains("interruttore") || name.Contains("interruttore unipolare")) return "interruttore_unipolare";
                else if (name.Contains("deviatore")) return "deviatore";
                else if (name.Contains("invertitore")) return "invertitore";
                else if (name.Contains("presa TV")) return "rj11";
                else if (name.Contains("presa telefono")) return "rj11";
                else return "";
            }
        public string getLabelSymbol(string name)
        {
            // Socket names checked first take an amperage label, for example "PRE 16A" gives
            // "16A", and they default to "10A". Because "PRE" is tested first, a name that also
            // contains "INT" still gets a socket label. No match gives "", which makes draw skip
            // the text.
            if (name.Contains("PRE") || name.Contains("presa elettrica")) //è piu in basso presa10 mentre questa è pleonastica rimane per compatibilità
            {
                if (name.Contains("10A")) return "10A";
                else if (name.Contains("16A")) return "16A";
                else if (name.Contains("bipasso")) return "bp";
                else if (name.Contains("Shuko")) return "sh";
                else return "10A";
            }
            else if (name.Contains("INT")) return "U";
            else if (name.Contains("DEV")) return "D";
            else if (name.Contains("BIP")) return "B";
            else if (name.Contains("INV")) return "I";
            else if (name.Contains("TV")) return "TV";
            else if (name.Contains("RJ11")) return "TEL";
            else return "";
        }
        [DisplayName("Numero di posizioni"),Description("Numero di posizioni standard"),Category("A) Generale")]
        public int NumPos
        {
            // Set to 3 by onBeforeGraphCreate for command and socket boxes; shown in the list
            // columns and the tooltip.
            get { return getVarI("NumPos"); }
            set { setVar("NumPos", value); }
        }

        /// <summary>
        /// Offers the shared Tipo list as the only allowed values for a property named "Tipo"; any
        /// other property gets no list.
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
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
                return null ;
            }
        }

    }
}
