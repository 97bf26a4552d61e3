/*
 * Models a vertical riser pipe in the heating plant that feeds the type 549 branches whose Origine
 * equals its link name, "MontanteT." plus Nome. addToSchema creates a riser spanning all floors
 * (type 400), placed at a horizontal offset taken from the number of existing risers. Losses are
 * built from the stored results DH_m, V and T together with the extra length La and the localized
 * losses. calc_DH prorates the riser's losses over a given length, and calc_DHa and calc_csiLoc
 * add the losses of fittings (type 196) and of coefficients. getImpiantoProperty and calcQpPiano
 * apply calc_DH floor by floor. The Tipo value, chosen from the three entries set in init, selects
 * the drawing colour and the linked elements, and updateDiramazioni re-anchors the start points of
 * branches that leave the riser.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class csiColonnaMontanteTermico : csiFlowSegment
    {
        public csiColonnaMontanteTermico(csiComponent component) : base(component)
        {
        }

        public csiColonnaMontanteTermico(csiComponent component, int index) : base(component, index)
        {
            // The single-argument constructor skips init, which leaves _ListofTipo unset for the
            // shape methods that index it.
            init();
        }

        public csiColonnaMontanteTermico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // Order matters here: getShape2D and getShape3D compare Tipo against indexes 0 and 1
            // of this array, and any other value is drawn as return.
            _ListofTipo = new string[] { "mandata/ritorno", "mandata", "ritorno" };
            _ListofOrigini = component.fillStringList(_ListofOrigini, csiEntities.csiPozzettoAcquedotto, "Nome", true);
            if (!Equals(_ListofOrigini, null))
            {
                // Rewrites the entries from index 1 to the end by prefixing the well name; entry 0
                // keeps what fillStringList produced.
                for(int i = 2; i <= _ListofOrigini.Length; i++)
                    _ListofOrigini[i - 1] = "PozzettoAcquedotto." + _ListofOrigini[i - 1];
            }
        }

        public override void setDefault()
        {
            base.setDefault();
            // Gives a new riser the next free name for type 550.
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "ColonnaMontanteTermico";
        }

        public override string objectListName()
        {
            return "ColonneMontantiTermico";
        }

        public override int csiType()
        {
            return 550;
        }

        public override int getIcon(int mode)
        {
            return 1024;
        }

        public override string getLinkName()
        {
            return "MontanteT." + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string msg = "Montante " + Nome;
            msg += "\r\n" + Tipologia;
            msg += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            if (G > 0)
            {
                msg += "\r\nG=" + G.ToString("0.##") + " l/h DH=" + DH.ToString("0.##") + " kPa DH/m=" + DH_m.ToString("0.##") + " kPa/m";
                // The La and csi line appears only when the flow is positive and at least one of
                // those two values is positive.
                if(La>0 || csiLoc > 0)
                {
                    msg += "\r\n";
                    if (La > 0)
                        msg += " La=" + La.ToString("0.##");
                    if (csiLoc > 0)
                        msg += " csi=" + csiLoc.ToString("0.##");
                }
            }
            return msg;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Verify mode checks the Kcw roughness of the tipologia. A value outside (0, 1] fails,
            // a value above 0.2 fails with a high-roughness warning, and anything else passes.
            // Example: 0.05 passes, 0.3 warns, and 0 or 1.5 fails. Without a tipologia the base
            // check decides.
            if (mode == checkMode.verify)
            {
                csiTipologia tip = getTipologia();
                if (Equals(tip, null)) return base.getCheck(mode);
                double eps = tip.getParameter("Kcw");
                if (eps <= 0 || eps > 1)
                    return csiCheck.getFalse("Valore della scabrezza non corretto ]0;1]: " + eps.ToString("0.##"));
                else if (eps > 0.2)
                    return csiCheck.getFalse("Attenzione tubazione ad alta rugosità eps > 0.2 mm: " + eps.ToString("0.##"));
                else
                    return csiCheck.getTrue();
            }
            return base.getCheck(mode);
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        /// <summary>
        /// Zeroes the calculated results, which have no setters and change only through setVar.
        /// </summary>
        public override void initResult()
        {
            setVar("G", 0);
            setVar("T", 0);
            setVar("V", 0);
            setVar("DH_m", 0);
            setVar("DH", 0);

        }

        public override bool IsVertical()
        {
            return true;
        }

        public override string[] getHideProperties()
        {
            // Hides the riser's own Origine and Recapito; branches still reference the riser
            // through their own fields.
            List<string> lst = new List<string>(base.getHideProperties());
            lst.Add("Origine");
            lst.Add("Recapito");
            return lst.ToArray();
        }


        /// <summary>
        /// Builds a new riser spanning every floor, adds it to the component and returns it;
        /// returns null when there are no floor objects.
        /// </summary>
        public static csiColonnaMontanteTermico addToSchema(csiComponent component, string Nome)
        {
            // Takes the object at index 0 of type 550 and gives it a data row and defaults before
            // naming it; an empty Nome keeps the name setDefault generated.
            csiColonnaMontanteTermico result = (csiColonnaMontanteTermico)component.getObject(550, 0);
            result.createDataRow();
            result.setDefault();
            if (!Nome.Equals(""))
                result.Nome = Nome;
            int num = component.getDataCount(550);
            csiObject[] piani = component.getObjects(400);
            if (Equals(piani, null) || piani.Length == 0)
                return null;
            List<point3D> pnts = new List<point3D>();
            // All points share x = riser count times 10. The first lies 1 above the last floor's
            // quota_pc, then comes one point per floor in array order, then one 1 below the first
            // floor. Example: a count of 2 and floors at 0, 300 and 600 give (20,601), (20,0),
            // (20,300), (20,600), (20,-1).
            pnts.Add(new point3D(num * 10, piani[piani.Length - 1].getVarD("quota_pc") + 1));
            for(int i = 1; i <= piani.Length; i++)
            {
                double quota_pc = piani[i - 1].getVarD("quota_pc");
                pnts.Add(new point3D(num * 10, quota_pc));
            }
            pnts.Add(new point3D(num * 10, piani[0].getVarD("quota_pc") - 1));
            // The points are saved under draw mode 4, and the riser starts with tipologia "AZ50".
            result.saveCoords(4, pnts.ToArray());
            result.Tipologia = "AZ50";
            component.addNewObject(result);
            return result;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;G;DH;DH_m;Stile";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;
            csiTipologia tip = getTipologia();
            // The command is offered only when a tipologia exists. It targets object type 208 with
            // the tipologia's ID and is built on the tipologia's component.
            if (!Equals(tip, null))
            {
                ac = new csiActionCommand(tip.component, this);
                ac.cmd = 30;
                ac.ot_type = 208;
                ac.objID = tip.ID;
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                ac.title = "Parametri tipologia";
                ac.bMultipleAction = false;
                commands.Add(ac.title, ac);
            }

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string commandKey = component.getCommandKey(getCommands(), action);
            // Every action, including the tipologia command, is handled by the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiObject getImpianto()
        {
            // The plant is the first object of type TIPO_IMPIANTOTERMICO.
            return component.getObject(csiFactory.TIPO_IMPIANTOTERMICO, 1);
        }

        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            // G returns the stored flow and Q always returns 0, while Hct follows the same path in
            // both directions. Each branch leaving this riser on end's floor gives the riser loss
            // over that floor's length, calc_DH of the length divided by 100, plus the branch's
            // own Hct. Because result is assigned rather than added to, a later matching branch
            // replaces an earlier one.
            double result = 0;
            if (Name.Equals("G"))
                return G;
            else if (Name.Equals("Q"))
                return 0;
            else if (Name.Equals("Hct") && dir > 0)
            {
                csiObject[] dirs = component.getObjects(549, "Origine", getLinkName());
                if (!Equals(dirs, null))
                {
                    foreach (csiObject ilook in dirs)
                        if (((csiDiramazioneTermico)ilook).getNomePiano().Equals(end.getNomePiano()))
                        {
                            double L = 0;
                            // A floor that is not found leaves L at 0, so with a non-zero ll
                            // calc_DH returns 0 and only the branch's loss counts.
                            csiPiano piano = (csiPiano)component.getObject(400, "Nome", end.getNomePiano());
                            if (!Equals(piano, null))
                                L = getLunghezza(piano, 0);
                            result = calc_DH(L / 100);
                            result += ((csiDiramazioneTermico)ilook).getImpiantoProperty(Name, dir, end);
                        }
                }
            }
            else if (Name.Equals("Hct") && dir < 0)
            {
                csiObject[] dirs = component.getObjects(549, "Origine", getLinkName());
                if (!Equals(dirs, null))
                {
                    foreach (csiObject ilook in dirs)
                        if (((csiDiramazioneTermico)ilook).getNomePiano().Equals(end.getNomePiano()))
                        {
                            double L = 0;
                            csiPiano piano = (csiPiano)component.getObject(400, "Nome", end.getNomePiano());
                            if (!Equals(piano, null))
                                L = getLunghezza(piano, 0);
                            result = calc_DH(L / 100);
                            result += ((csiDiramazioneTermico)ilook).getImpiantoProperty(Name, dir, end);
                        }
                }
            }
            // Positive results are logged at level 2 under the riser's link name.
            if (result > 0)
                component.addLog(getLinkName() + ": " + result.ToString("0.##"), 2);
            return result;
        }

        public override ICsiElementoImpianto getImpiantoNext()
        {
            // Next and previous are the branches leaving or arriving here with the same Tipo as
            // the riser; the cast lets null through.
            return (ICsiElementoImpianto)component.getObject(549, "Origine", getLinkName(), "Tipo", Tipo);
        }

        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject(549, "Recapito", getLinkName(), "Tipo", Tipo);
        }

        public override string getNomePiano()
        {
            // A riser spans several floors, so it reports no floor name, and getImpiantoProperty
            // uses end's floor instead.
            return "";
        }

        public csiEdificio getEdificio()
        {
            // The building is the first object of type 408.
            return (csiEdificio)component.getObject(408, 1);
        }

        /// <summary>
        /// For each type 549 branch that leaves this riser and has coordinates, replaces its
        /// geometry with two points. The start is this riser's position minus the branch's
        /// reference offset, and the end is the branch's previous last point. Each changed branch
        /// is saved for the mode's draw mode, expanded and redrawn, and the method returns true if
        /// at least one branch changed.
        /// </summary>
        public bool updateDiramazioni(csiDrawMode mode)
        {
            point3D pntOr=null;
            point3D pntEnd=null;
            int ot_type = 549;
            bool result = false;
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                bool bUpd = false;
                csiFlowSegment dir = (csiFlowSegment)component.getObject(ot_type, i, false);
                // Coordinates are loaded for every branch, including those that do not leave this
                // riser, because the Origine test comes after the load.
                dir.loadCoords(mode.drawmode);
                if (dir.Origine.Equals(getLinkName()))
                {
                    if (!Equals(dir.coords, null))
                    {
                        csiRifInfo rif = dir.getRif(this);
                        pntOr = new point3D(getX(mode.drawmode) - rif.x, getY(mode.drawmode) - rif.y);
                        pntEnd = new point3D(dir.coords[dir.coords.Length - 1].x, dir.coords[dir.coords.Length - 1].y);
                        bUpd = true;
                    }
                }
                if (bUpd)
                {
                    dir.coords = new point3D[2];
                    dir.coords[0] = pntOr;
                    dir.coords[1] = pntEnd;
                    dir.saveCoords(mode.drawmode, dir.coords);
                    csiRappresentazioneMultiLinea.expandVertex(dir);
                    dir.redraw(mode);
                    result = true;
                }
            }
            return result;
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Flags a redraw only when updateEstremi reports a change to type 549 ends.
            if (updateEstremi(component, mode, 549, this, fromPt, toPt))
                UpdateDraw = true;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = base.getShape2D(mode, rif);
            // Grey is used for mandata/ritorno, red for mandata, and blue dashed for ritorno or
            // any other Tipo.
            if (Tipo.Equals(_ListofTipo[0]))
            {
                csiColor col = new csiColor();
                col.setByName("Grigio");
                shape.color = col;
            }
            else if (Tipo.Equals(_ListofTipo[1]))
            {
                csiColor col = new csiColor();
                col.setByName("Rosso");
                shape.color = col;
            }
            else
            {
                csiColor col = new csiColor();
                col.setByName("Blu");
                shape.color = col;
                shape.setPenStyle(PenStyle.dash);
            }
            return shape;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape3D shape = base.getShape3D(mode, rif);
            // Uses the same colours as the 2D shape, but without the dashed pen.
            if (Tipo.Equals(_ListofTipo[0]))
            {
                csiColor col = new csiColor();
                col.setByName("Grigio");
                shape.color = col;
            }
            else if (Tipo.Equals(_ListofTipo[1]))
            {
                csiColor col = new csiColor();
                col.setByName("Rosso");
                shape.color = col;
            }
            else
            {
                csiColor col = new csiColor();
                col.setByName("Blu");
                shape.color = col;
            }
            return shape;
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica result = new csiVerificaIdraulica();
            // The limits come from the plant's Vmax_dir and rmax_dir, and a limit of 0 or less
            // disables its check. The rules run in the order zero flow, velocity, unit loss. The
            // first failure sets the status, which is also stored in Verifica.
            double vmax = csiParser.resolveD(component, "ImpiantoTermico.Vmax_dir");
            double rmax = csiParser.resolveD(component, "ImpiantoTermico.rmax_dir");
            if (G == 0)
            {
                result.bResult = false;
                result.status = "Portata nulla";
            }
            else if (vmax > 0 && V > vmax)
            {
                result.bResult = false;
                result.status = "Velocità fuori limite " + V.ToString("0.##") + ">" + vmax.ToString("0.##");
            }
            else if (rmax > 0 && DH_m > rmax)
            {
                result.bResult = false;
                result.status = "Perdita distribuita unitaria fuori limite " + DH_m.ToString("0.##") + ">" + rmax.ToString("0.##");
            }
            else
            {
                result.bResult = true;
                result.status = "Verifica soddisfatta";
            }
            setVar("Verifica", result.status);
            return result;
        }

        public double calcQi(double quota_pc)
        {
            // Sums G of the branches leaving this riser whose floor's quota_pc is at or above the
            // argument, and skips branches whose floor is not found. Example: branches on floors
            // at 0, 300 and 600 with G 100, 200 and 300 give 500 for quota_pc 300.
            double result = 0;
            int ot_type = 549;
            csiObject[] aDir = component.getObjects(ot_type, "Origine", getLinkName());
            if (Equals(aDir, null) || aDir.Length == 0)
                return 0;
            foreach (csiObject ilook in aDir)
            {
                csiDiramazioneTermico dir = (csiDiramazioneTermico)ilook;
                csiPiano p = (csiPiano)component.getObject(400, "Nome", dir.getNomePiano());
                if (Equals(p, null))
                    continue;
                if (p.quota_pc >= quota_pc)
                    result += dir.G;
            }
            return result;
        }

        public double calc_DH(double L)
        {
            // Prorates the riser's losses over length L. ll is the riser length plus La, and k =
            // L/ll, so DH_m*ll*k equals DH_m*L, while the fitting, absolute and coefficient losses
            // are scaled by k. Example: ll = 9 + 1 = 10 and L = 3 give k 0.3. With DH_m 0.2 and
            // localized losses totalling 2 kPa, the result is 0.6 + 0.6 = 1.2. ll must be
            // non-zero, otherwise k becomes infinite or NaN.
            double ll = getLunghezza(0) + La;
            double k = L / ll;
            return DH_m * ll * k + (calc_DHa() + DHLoc + calc_csiLoc(csiLoc)) * k;
        }

        public double calc_csiLoc(double csi)
        {
            // Computes the dynamic pressure csi*ro*V²/2 divided by 1000, which is kPa when ro is
            // in kg/m³ and V in m/s. Example: csi 2, ro 1000 and V 1 give 1.
            double ro = H2O.ro(T);
            return csi * ro * V * V / 2 / 1000;
        }

        public double calc_DHa()
        {
            // Adds the DHLoc of each type 196 fitting placed on a riser with this Nome. It also
            // adds one coefficient loss for the summed csiLoc, which equals the per-fitting sum
            // because calc_csiLoc is linear in csi.
            double sumLoc = 0;
            double result = 0;
            csiObject[] aLoc = component.getObjects(196, "TipoPos", "ColonnaMontanteTermico", "NomePos", Nome, false);
            if (!Equals(aLoc, null))
            {
                foreach (csiObject ilook in aLoc)
                {
                    sumLoc += ilook.getVarD("csiLoc");
                    result += ilook.getVarD("DHLoc");
                }
            }
            return result + calc_csiLoc(sumLoc);
        }


        public double calcQpPiano(double quota_pc)
        {
            double result = 0;
            double Qi,delta_p,H,Js;
            csiTipologia tip = getTipologia();
            csiEdificio edificio = getEdificio();
            // Needs both a tipologia and a building, and returns 0 without them; a Kcw of 0 is
            // replaced by 1.
            if (Equals(tip, null) || Equals(edificio, null))
                return result;
            double Kcw = tip.getParameter("Kcw");
            if (Kcw == 0)
                Kcw = 1;
            double[] aQPIani = edificio.getQuotePiani();
            if (Equals(aQPIani, null))
                return result;
            // Walks the floor elevations from the second one. Each floor at or below quota_pc adds
            // calc_DH over its height step divided by 100, and the break assumes ascending
            // elevations. DHLoc is subtracted once at the end. Example: elevations 0, 300 and 600
            // with quota_pc 300 add only calc_DH(3), then the loop stops at 600.
            for (int i = 1; i<aQPIani.Length; i++)
            {
                if(aQPIani[i]<= quota_pc)
                {
                    Qi = calcQi(aQPIani[i]);
                    Js = libf_QBianche.calcJ((diametro/1000), (Kcw / 1000), (Qi / 1000));
                    H = System.Math.Abs(aQPIani[i] - aQPIani[i - 1]);
                    delta_p = calc_DH(H / 100);
                    result += delta_p;
                }
                else
                {
                    break;
                }
            }
            return result - DHLoc;
        }

        /// <summary>
        /// G, T, DH_m and DH have no setters; initResult zeroes them through setVar. T, together
        /// with the inherited V, feeds calc_csiLoc.
        /// </summary>
        [SdMAttribute(uSdM.litri_h, uSdM.litri_h)]
        [System.ComponentModel.DisplayName("Portata")]
        [System.ComponentModel.Description("Portata circolante")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double G
        {
            get
            {
                return getVarD("G");
            }
        }

        [SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
        [System.ComponentModel.DisplayName("Temperatura media")]
        [System.ComponentModel.Description("Temperatura")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double T
        {
            get
            {
                return getVarD("T");
            }
        }


        /// <summary>
        /// Extra length added to the riser length in calc_DH, which lowers k for a given L.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Lunghezza aggiuntiva")]
        [System.ComponentModel.Description("Lunghezza aggiuntiva per il calcolo delle perdite di carico")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double La
        {
            get
            {
                return getVarD("La");
            }
            set
            {
                setVar("La", value);
            }
        }

        /// <summary>
        /// A coefficient that calc_csiLoc turns into kPa; calc_DH adds it scaled by k.
        /// </summary>
        [System.ComponentModel.DisplayName("Coeff. perdita localizzata")]
        [System.ComponentModel.Description("Coefficiente di perdita localizzata\r\n"+
            "L'effettiva perdita verrà calcolata con la formula H=csiLoc*V^2/2g")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double csiLoc
        {
            get
            {
                return getVarD("csiLoc");
            }
            set
            {
                setVar("csiLoc", value);
            }
        }

        /// <summary>
        /// An absolute localized loss that calc_DH adds scaled by k and that calcQpPiano subtracts
        /// once.
        /// </summary>
        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [System.ComponentModel.DisplayName("Perdita localizzata")]
        [System.ComponentModel.Description("Perdite di carico localizzate assoluta")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double DHLoc
        {
            get
            {
                return getVarD("DHLoc");
            }
            set
            {
                setVar("DHLoc", value);
            }
        }

        /// <summary>
        /// Unit loss used by calc_DH, which multiplies it by the prorated length, and compared with
        /// rmax in getVerifica.
        /// </summary>
        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [System.ComponentModel.DisplayName("Perdita di carico a metro")]
        [System.ComponentModel.Description("Perdita di carico totale a metro nella montante")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double DH_m
        {
            get
            {
                return getVarD("DH_m");
            }
        }

        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [System.ComponentModel.DisplayName("Perdita di carico")]
        [System.ComponentModel.Description("Perdita di carico totale nella montante")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double DH
        {
            get
            {
                return getVarD("DH");
            }
        }
	}
}
