/*
 * A masonry wall, type 401, drawn as a straight segment on a floor, the type-400 object named in
 * Piano. It has start and end heights, a floor band height hf, and material values read from its
 * typology. Its openings are type-639 objects whose Posizione matches the wall's link name.
 * makeSetti cuts the wall at the openings into wall piers and opening frames. calc adds their
 * stiffnesses into K, and getVdPoints sums their shear curves into the wall's V-d diagram, which
 * gives Vu and Du and feeds the chart. When the extension is apevani, extra commands are offered:
 * drawing a section, adding doors or windows, generating piers and viewing the diagram.
 * ExecuteAction turns a clicked point into a door.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiMuro : csiBuildingElement
	{
        /// <summary>
        /// The letter prefixes set the order in which the property grid, sorting category names
        /// alphabetically, shows the groups.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPosizione = "B) Posizione";
        public const string catGeometria = "C) Geometria";
        public const string catMateriale = "M) Materiale";
        public const string catCarichi = "Q) Carichi";
        public const string catRigidezza = "K) Rigidezza";
        public const string catResistenza = "R) Resistenza";

        public csiMuro(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// This constructor runs init every time. The three-argument form runs it only when bInit
        /// is true, so callers can skip the floor check in init.
        /// </summary>
        public csiMuro(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiMuro(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Values are copied from the object the component returns for this type without an
            // index. The next free name is then assigned so the new wall does not reuse the copied
            // name.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }
        public override void init()
        {
            base.init();
            // After the base initialisation, csiEdificio.checkPiani is run on the component.
            csiEdificio.checkPiani(component);
        }
        public override string objectName()
        {
            return "Muro";
        }

        public override string objectListName()
        {
            return "Muri";
        }
        public override int csiType()
        {
            return 401;
        }
        public override int csiParent()
        {
            return 400;
        }
        public override string[] csiParentRelation()
        {
            // A wall's Piano value is matched against the Nome of its parent floor.
            return new string[] { "Piano", "Nome" };
        }
        public override string getBlockRef(int drawmode)
        {
            return component.getBlocksPath() + @"muro.dwg";
        }
        public override int getIcon(int mode)
        {
            if (mode == 1) return 121; else return 128;
        }
        public override double[] getBlockInsert(int drawmode)
        {
            // The insert values are 1, L and 0. L is the default typology's 2D length in cm, or 30
            // when the type has no default typology.
            double L = 30;

            csiTipologia tip = component.getDefaultTipologia(csiType());
            if(!object.Equals (tip, null) ) L = tip.Forma2D.getLunghezza(uSdM_L.cm);
            return new double[] { 1, L, 0 };
        }

        public override string getInfo()
        {
            // Spessore is in cm and the length in m. The "#.##" format prints nothing for a zero
            // length, so a new wall shows "L=)".
            return Nome + " (s=" + Spessore.ToString() + " L=" + getLunghezza(0).ToString("#.##") + ")";
        }

        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta")) return "lineare";
            else return "";
        }
        public override double getGeometryWidth(string viewtype)
        {
            // In plan the thickness becomes a width in metres: 30 cm gives 0.3.
            if (viewtype.Equals("pianta")) return Spessore / 100.0;
            else return 0.0;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires the source to be a csiMuro.
            csiMuro csiObj2 = (csiMuro)csiObj;
            Piano = csiObj2.Piano;
            Q = csiObj2.Q;
            // Piano has just been copied from the source, so this tests the source's floor.
            // Heights are copied only when that floor is assigned, meaning it is neither "(non
            // assegnato)" nor empty; otherwise this wall keeps its own H, H2 and hf.
            if (!Piano.Equals("(non assegnato)") && !Piano.Equals(""))
            {
                H = csiObj2.H;
                H2 = csiObj2.H2;
                hf = csiObj2.hf;
            }
        }

        public override string getTooltip(csiDrawMode mode)
        {
            csiTipologia tip = getTipologia();
            
            string info = objectName() + "." + Nome;
            info += "\n" + Tipo;
            if (!object.Equals(tip, null))
            {
                info += "\n" + tip.Nome + "(" + tip.Descrizione + ")";
                // Length is shown in m and thickness in cm, and only when a typology exists.
                info += "\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m B=" + tip.Forma3D.getLarghezza(uSdM_L.cm).ToString() + " cm";
            }
            return info;
        }
        public override csiRifInfo getRif()
        {
            csiPiano piano = (csiPiano)getObjPiano();
            // The reference comes from the floor. A wall without a floor uses csiRifInfo(0, 0, 0,
            // 1, 0).
            if (!object.Equals(piano, null)) return piano.getChildRif();
            else return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public override void setPrintObjectOption(int mode, csiPrintDocument print)
        {
            // Openings are filtered by this wall's link name, and both kinds of pier by the wall's
            // Nome.
            print.addFilter(639, @"Posizione='" + getLinkName() + "'");
            print.addFilter(csiTipoObject.SETTOMURARIO, @"Muro='" + Nome + "'");
            print.addFilter(csiTipoObject.SETTOAPERTURA, @"Muro='" + Nome + "'");
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // On insert, a name already in use fails first. An empty name fails in every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }

        public override string[] getHideProperties()
        {
            List <string> prop = new List<string>(base.getHideProperties());
            // The position fields are hidden because the wall is placed by its coordinates.
            prop.AddRange(new string[] {"X","Y","Z","rotZ"});
            return prop.ToArray();
        }
        public override int onRemoving()
        {
            int count = 0;
            // Deleting a wall also removes its type-639 openings, matched by Posizione. The number
            // removed is returned.
            count += component.removeObjects(639, "Posizione", getLinkName());
            return count;
        }
        public virtual double getSpessore(uSdM_L u)
        {
            return Spessore;
        }


        public double getH()
        {
            // Returns the h of the floor whose Nome equals Piano, or 0 when there is no such
            // floor.
            csiObject piano = component.getObject(400, "Nome", Piano);
            double h = 0;
            if (piano != null)
                h = piano.getVarD("h");
            return h;
        }
        public double getQuota()
        {
            double quota = 0;
            csiObject piano;
            // Adds up h for the floors stored before this wall's floor. For example, floors of 3.0
            // m and 2.8 m with the wall on the third give 5.8. A floor that is not found also
            // gives 0, the same as the first floor.
            int count = component.getDataCount(400);
            for (int i = 1; i <= count; i++)
            {
                piano = component.getObject(400, i);
                if (piano.getVar("Nome").Equals(Piano)) return quota;
                quota += piano.getVarD("h");
            }
            return 0;
        }

        public double getRotZRif(double xo, double yo, double prec)
        {
            double ret = 0;
            if (ret < 0) ret += 360;
            return ret;
        }
        public csiObject[] getAperture()
        {
            
            // The result can be null, so callers check for null before looping.
            csiObject[] csiObjs = component.getObjects (639, "Posizione", getLinkName());
            return csiObjs;
        }

        public int getNumSettiMurari()
        {
            return component.getDataCount(csiTipoObject.SETTOMURARIO, "Muro", Nome);
        }
        public int getNumSettiApertura()
        {
            return component.getDataCount(csiTipoObject.SETTOAPERTURA, "Muro", Nome);
        }
        public void calc ( double cm, double fc, double rf, double mu )
        {
            double K = 0;

            // csiSetto.mu is static, so the ductility factor set here is shared by every pier
            // until the next calc.
            csiSetto.mu = mu;

            csiObject [] objs = component.getObjects(csiTipoObject.SETTOMURARIO, "Muro", Nome);
            if ( objs != null && objs.Length != 0)
            {
                foreach (csiObject csiObj in objs)
                {
                    csiSettoMurario setto = (csiSettoMurario)csiObj;
                    // Each pier's stiffness comes from calcKm and goes into K, and its Du is De
                    // times mu. For example, De 2 mm with mu 3 gives Du 6 mm.
                    double ks = setto.calcKm(cm, fc, rf);
                    setto.setVar("K", ks);
                    setto.setVar("Du", setto.De * mu);
                    component.addCommentMessage("Ks=" + ks.ToString("0.##"));
                    K += ks;
                }
            }

            objs = component.getObjects (csiTipoObject.SETTOAPERTURA, "Muro", Nome);
            if (objs != null && objs.Length != 0)
            {
                foreach (csiObject csiObj in objs )
                {
                    csiSettoApertura setto = (csiSettoApertura)csiObj;
                    // ape is refreshed from getApertura before the profile check, so a change to
                    // the opening's profiles is picked up on each run.
                    setto.ape = setto.getApertura();
                    if (setto.ape.numProfilati > 0)
                    {
                        setto.checkMateriali();
                        double ka = setto.calcKa();
                        double Me = setto.calcMe();
                        double F = setto.calcVt();
                        setto.setVar("K", ka);
                        setto.setVar("Me", Me);
                        setto.setVar("F", F);
                        component.addCommentMessage("Ka=" + ka.ToString("0.##"));
                        K += ka;
                    }
                    else
                    {
                        setto.setVar("K", 0);
                        setto.setVar("Me", 0);
                        setto.setVar("F", 0);
                    }
                }
            }
            // The wall's K is the sum of all pier and frame stiffnesses.
            setVar("K", K);
            component.addCommentMessage("Kt=" + K.ToString("0.##"));
            List <point2D> pts = getVdPoints();
            // The last point of the curve is at the wall's Du, so it gives Vu and Du. With no
            // piers the curve is empty and both are set to 0.
            if (pts.Count > 0)
            {
                setVar("Vu", pts[pts.Count - 1].y);
                setVar("Du", pts[pts.Count - 1].x);
            }
            else
            {
                setVar("Vu", 0);
                setVar("Du", 0);
            }
        }
        /// <summary>
        /// Returns an empty list when the wall has no piers, even if it has opening frames.
        /// </summary>
        public List <point2D> getVdPoints ()
        {
            csiSettoMurario setto = null;
            csiSettoApertura sa = null;
            List <point2D> pts = new List<point2D>();

            csiObject[] settis = component.getObjects(csiTipoObject.SETTOMURARIO, "Muro", Nome);
            csiObject[] aperti = component.getObjects(csiTipoObject.SETTOAPERTURA, "Muro", Nome);
            if (settis != null && settis.Length != 0)
            {
                setto = (csiSettoMurario)settis[0];
                double Vu = setto.Vu;
                double Du = setto.Du;
                double De = setto.De;

                // De is the smallest elastic displacement and Du the smallest ultimate
                // displacement, taken over all piers and, further down, over the profiled opening
                // frames.
                for (int i = 2; i <= settis.Length; i++)
                {
                    setto = (csiSettoMurario)settis[i - 1];
                    if (setto.De < De) De = setto.De;
                    if (setto.Du < Du)
                    {
                        Du = setto.Du;
                        Vu = setto.getVu();
                    }
                }
                if (aperti != null && aperti.Length != 0)
                {
                    for (int i = 1; i <= aperti.Length; i++)
                    {
                        sa  = (csiSettoApertura)aperti[i - 1];
                        sa.ape = sa.getApertura();
                        if (sa.ape.numProfilati > 0)
                        {
                            if (sa.De < De) De = sa.De;
                            if (sa.Du < Du)
                            {
                                Du = sa.Du;
                                Vu = sa.getVu();
                            }
                        }
                    }
                }
                // The x values are 0, the smallest De, every other De that lies strictly between
                // De and Du, and then Du. For example, piers with De 1 and 2 and Du 5 and 4 give
                // 0, 1, 2, 4. Equal De values are added once per element.
                pts.Add(new point2D(0, 0));
                pts.Add(new point2D(De, 0));

                for (int i = 1; i <= settis.Length; i++)
                {
                    setto = (csiSettoMurario)settis[i - 1];
                    if (setto.De > De && setto.De < Du)
                        pts.Add(new point2D(setto.De, 0));
                }
                if (aperti != null && aperti.Length != 0)
                {
                    for (int i = 1; i <= aperti.Length; i++)
                    {
                        sa = (csiSettoApertura)aperti[i - 1];
                        if (sa.De > De && sa.De < Du)
                            pts.Add(new point2D(sa.De, 0));
                    }

                }

                pts.Add(new point2D(Du, 0));

                // Each point's y is the sum of getV(x) over every pier and every opening frame.
                // Unlike the De and Du search above, this sum does not check numProfilati.
                for (int i = 1; i <= settis.Length; i++)
                {
                    setto = (csiSettoMurario)settis[i - 1];
                    foreach (point2D p in pts)
                        p.y += setto.getV(p.x);
                }
                if (aperti != null && aperti.Length != 0)
                {
                    for (int i = 1; i <= aperti.Length; i++)
                    {
                        sa = (csiSettoApertura)aperti[i - 1];
                        foreach (point2D p in pts)
                            p.y += sa.getV(p.x);
                    }
                }
            }

            return pts;
        }

        public override csiObject[] getElementiInterni()
        {
            // The inner elements are the type-639 objects whose Link equals this wall's link.
            return component.getObjects(639, "Link", getLink());
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // A wall drawn graphically starts with style Muro and typology STR1-12.
                req.ac.csiObj.setVar("Stile", "Muro");
                req.ac.csiObj.setVar("Tipologia", "STR1-12");
            }
        }
        public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                csiMuro muro = req.ac.csiObj as csiMuro;
                csiPiano piano = (csiPiano)muro.getObjPiano();
                // Once the new wall has a floor, both heights are set to the floor height h.
                if(piano != null)
                {
                    muro.H = piano.h;
                    muro.H2 = piano.h;
                }
            }
        }
        public bool dividi (point3D pt, double prec)
        {
            // The endpoints are moved into the floor's reference frame so their distance to pt can
            // be measured in the same frame.
            csiRifInfo rif = getRif();
            point3D ptIni = new point3D(getX(0), getY(0));
            point3D ptFin = new point3D(getX2(0), getY2(0));

            ptIni.x -= rif.x;
            ptIni.y -= rif.y;
            ptFin.x -= rif.x;
            ptFin.y -= rif.y;

            double l1, l2;
            l1 = geometry.calcDist(pt, ptIni);
            l2 = geometry.calcDist(pt, ptFin);
            // If pt is within prec of either end, no split is made and false is returned.
            if (l1 < prec || l2 < prec) return false;

            // The new wall runs from pt to this wall's old end, with the same typology and floor
            // and the next free name. This wall then ends at pt.
            csiMuro mur1 = (csiMuro )component.getObject(401, 0);
            mur1.createDataRow();
            mur1.setDefault();
            mur1.setVar("Tipologia", getVarS("Tipologia"));
            mur1.Nome = component.getNextName(401, "");
            mur1.Piano = Piano;
            mur1.setVar("X", pt.x);
            mur1.setVar("Y", pt.y);
            mur1.setVar("X2", getX2(0));
            mur1.setVar("Y2", getY2(0));
            component.addNewObject(mur1);

            setVar("X2", pt.x);
            setVar("Y2", pt.y);
            return true;
        }

        public void calcAllineamentoAsse()
        {
            // Nothing is computed without a typology. The offset is half the typology's 2D length
            // along the rotation angle.
            _tipologia = getTipologia();
            if (object.Equals(_tipologia, null)) return;
            double ds = 0;
            double ss = 0;
            double angle = getRotZ() * Math.PI / 180;
            double L = _tipologia.Forma2D.getLunghezza(uSdM_L.cm) / 2;
            // Only the first letter of AllineamentoAsse counts: 'c' gives no offset, 'd' a
            // positive one and 's' a negative one. For example, with a length of 30 the half is
            // 15. At rotZ 90, 'd' adds about 15 to X and 0 to Y, and 's' subtracts them. Any other
            // first letter leaves the offsets at 0.
            if (AllineamentoAsse[0] == 'c')
            {
                ds = 0;
                ss = 0;
            }
            else if (AllineamentoAsse[0] == 'd')
            {
                ds = L * Math.Sin(angle);
                ss = L * Math.Cos(angle);
            }
            else if (AllineamentoAsse[0] == 's')
            {
                ds = -L * Math.Sin(angle);
                ss = -L * Math.Cos(angle);
            }
            double x1 = getX(0);
            double y1 = getY(0);
            double x2 = getX2(0);
            double y2 = getY2(0);

            x1 = getX(0) + ds;
            y1 = getY(0) + ss;
            x2 = getX2(0) + ds;
            y2 = getY2(0) + ss;
            // The shifted endpoints are stored in Xc, Yc, X2c and Y2c. X, Y, X2 and Y2 are not
            // changed.
            setVar("Xc", x1);
            setVar("Yc", y1);
            setVar("X2c", x2);
            setVar("Y2c", y2);
        }

        public void makeSetti ( double cm, double fc, double rf)
        {
            double L;
            csiSettoMurario setm = null;
            // Existing frames and piers of this wall are deleted first, so running the command
            // again replaces them instead of adding more.
            component.clearData(csiTipoObject.SETTOAPERTURA, "Muro", Nome);
            component.clearData(csiTipoObject.SETTOMURARIO, "Muro", Nome);

            // Cacola aperture nel muro
            csiObject[] aperture = getAperture();
            if (aperture != null)
            {
                for (int i = 1; i <= aperture.Length; i++)
                {
                    csiAperturaMuro aperta = (csiAperturaMuro)aperture[i - 1];
                    csiAperturaMuro ape1 = null;
                    csiAperturaMuro ape2 = null;
                    double lp = 0;

                    if (i == 1)
                    {
                        if(i != aperture.Length) ape1 = (csiAperturaMuro)aperture[i];
                        L = aperta.getX(0);
                        // A first pier is created only when the gap from the wall start to the
                        // first opening is at least 0.1. Its Lp adds half the opening length: an
                        // opening at 1.5 with length 1.0 gives L 1.5 and Lp 2.0. Pier height is H
                        // minus hf.
                        if (L >= 0.1)
                        {
                            lp = L;
                            if (aperta != null) lp += aperta.getLunghezza() / 2;
                            
                            setm = csiSettoMurario.add(component, this, 0, L, H - hf, lp);
                            setm.checkMateriali(cm, fc, rf);
                            setm.checkCarichi();
                            component.addMessage("Generato setto murario: L=" + L.ToString("0.##"));
                        }
                    }
                    else if (i != aperture.Length)
                    {
                        if (i > 1) ape2 = (csiAperturaMuro)aperture[i - 2];
                        ape1 = (csiAperturaMuro)aperture[i];
                    }
                    else
                    {
                        ape2 = (csiAperturaMuro)aperture[i-1];
                        ape1 = null;
                    }

                    // A frame is created only when the opening has a profile name and numProfilati
                    // is above 0.
                    if (aperta.Profilato.Equals("") == false && aperta.numProfilati > 0)
                    {
                        // genera apertura
                        L = aperta.getLunghezza();
                        csiSettoApertura.add(component, this, aperta.getX(0), L, H - hf, aperta);
                        component.addMessage("Generato setto apertura: L=" + L.ToString("0.##"));
                    }

                    // The gap after an opening runs to the next opening's start, or to the wall
                    // end for the last one. For example, openings at 1.5 (length 1.0) and 4.0
                    // leave a gap of 1.5, and Lp adds half of each bordering opening's length. Any
                    // positive gap makes a pier; there is no 0.1 minimum here.
                    if (i != aperture.Length)
                        L = ape1.getX(0) - (aperta.getX(0) + aperta.getLunghezza  ());
                    else L = getLunghezza(0) - (aperta.getX(0) + aperta.getLunghezza());
                    if (L > 0)
                    {
                        lp = L;
                        if (aperta != null) lp += aperta.getLunghezza() / 2;
                        if (ape1 != null) lp += ape1.getLunghezza() / 2;
                        setm = csiSettoMurario.add(component, this, aperta.getX(0) + aperta.getLunghezza(), L, H - hf, lp);
                        setm.checkMateriali(cm, fc, rf);
                        setm.checkCarichi();
                        component.addMessage("Generato setto murario: L=" + L.ToString("0.##"));
                    }
                }
            }
            else
            {
                // il muro è tutto pieno
                L = getLunghezza(0);
                // Without an opening list, one pier covers the whole wall at full height H, and Lp
                // equals the wall length.
                if (L > 0)
                {
                    setm = csiSettoMurario.add(component, this, 0, L, H, getLunghezza(0));
                    setm.checkMateriali(cm, fc, rf);
                    setm.checkCarichi();
                    setm.setVar("Lp", L);
                    component.addMessage("Generato setto murario: L=" + L.ToString("0.##"));
                }
            }
        }
        public override string[] getChartList()
        {
            return new string[] { "V-d" };
        }

        /// <summary>
        /// The wall's own V-d series comes first, then one series per pier (prefix mV-d_) and one
        /// per frame (prefix aV-d_). All values are rounded to 2 decimals.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData data = new csiChartData();
            csiSeriesDataChart serie = null;

            data.Title = "Grafico V-d";
            List<point2D> pts = getVdPoints();

            serie = new csiSeriesDataChart("V-d", "delta[mm]", "V[kN]", csiChartType.Line);

            foreach (point2D p in pts)
                serie.addPoint(Math.Round(p.x, 2), Math.Round(p.y, 2));

            data.addSeries(serie);

            csiObject[] settis = component.getObjects(csiTipoObject.SETTOMURARIO, "Muro", Nome);
            if (settis != null && settis.Length != 0)
            {
                foreach (csiObject ss in settis)
                {
                    csiSettoMurario setto = (csiSettoMurario)ss;
                    pts = setto.getVdPoints();
                    serie = new csiSeriesDataChart("mV-d_" + setto.Nome, "delta[mm]", "V[kN]", csiChartType.Line);
                    foreach (point2D p in pts)
                        serie.addPoint(Math.Round(p.x, 2), Math.Round(p.y, 2));

                    data.addSeries(serie);
                }
            }

            settis = component.getObjects(csiTipoObject.SETTOAPERTURA, "Muro", Nome);
            if (settis != null && settis.Length != 0)
            {
                foreach (csiObject ss in settis)
                {
                    csiSettoApertura setto = (csiSettoApertura)ss;
                    pts = setto.getVdPoints();
                    serie = new csiSeriesDataChart("aV-d_"+ setto.Nome, "delta[mm]", "V[kN]", csiChartType.Line);
                    foreach (point2D p in pts)
                        serie.addPoint(Math.Round(p.x, 2), Math.Round(p.y, 2));

                    data.addSeries(serie);
                }
            }
            return data;
        }
        public static csiMuro add(csiComponent component, string Piano, point3D start, point3D end, bool bInterseca)
        {
            // The wall gets default values, the next free name, the floor and a two-point segment.
            // It is returned only if addNewObject accepts it, otherwise null.
            csiMuro csiObj = (csiMuro)component.getObject(401, 0);
            csiObj.createDataRow();
            csiObj.setDefault();
            csiObj.Nome = component.getNextName(401, "");
            csiObj.Piano = Piano;

            csiObj.saveCoords(0, new point3D[] { start, end });

            if (component.addNewObject(csiObj)) return csiObj;
            else return null;
        }
        public override void removeFromDraw(IEdsCADView cadview)
        {
            base.removeFromDraw(cadview);

            // The types are collected from the component's access objects for this type. Every row
            // of those types whose Muro is this wall loses its CAD link, and so do the type-639
            // products linked to the wall.
            List<int> csiTypes = new List<int>();
            List<csiObjectAccess> obs = component.getAccessObject (csiType ());
            if (!object.Equals(obs, null))
            {
                for (int j = 1; j <= obs.Count; j++)
                    csiTypes.Add(obs[j-1].ot_type);
            }

            int[] specialTypes = csiTypes.ToArray();
            for (int k = 1; k <= specialTypes.Length; k++)
            {
                csiDataRow[] rows = component.getCsiDataRowsFS(specialTypes[k - 1], @"Muro='" + Nome + @"'", "");
                if (!object.Equals(rows, null))
                {
                    foreach (csiDataRow r in rows)
                        cadview.removeLink(specialTypes[k - 1], r.getI("ID"));
                }
            }
            List<csiProduct> prods = component.getLinkElements(639, getLink());
            foreach (csiProduct prod in prods)
                cadview.removeLink(prod.csiType(), prod.ID);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Sets the list columns for list command 1 in mode 0.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Lunghezza;Piano;Stile";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            csiActionCommand ac = null;
            if (cmds.TryGetValue("Disegna 3D", out ac))
            {
                // Disegna 3D opens both the CAD and the list view, and the plain Disegna command
                // is removed.
                ac.bCADView = ac.bDataListView = true;
            }
            cmds.Remove("Disegna");
            string ext = getExt();
            if (ext.Equals("apevani"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Disegna sezione";
                ac.icon = 1232;
                ac.drawmode = 3;
                ac.bDataListView = true;
                ac.bCADView = true;
                cmds.Add(ac.title, ac);
                ac = null;
                ac = new csiActionCommand(component, this);
                ac.cmd = 17;
                ac.cmd_cad = 5;
                ac.icon = 1198;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Crea finestra";
                ac.bCADView = true;
                // The action numbers are cmds.Count + 1 at the moment of insertion, so they depend
                // on insertion order. ExecuteAction finds the key again by rebuilding this
                // dictionary, so the order must stay the same between calls.
                ac.action = cmds.Count + 1;
                cmds.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.cmd = 17;
                ac.cmd_cad = 5;
                ac.icon = 125;
                ac.title = "Crea porta";
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.action = cmds.Count + 1;
                ac.bCADView = true;
                cmds.Add(ac.title, ac);
                ac = null;
                ac = new csiActionCommand(component, this);
                ac.cmd = 54;
                ac.ot_type = 639;
                ac.title = "Aperture";
                ac.icon = 1199;
                ac.bDataListView = true;
                cmds.Add(ac.title, ac);
                ac = null;
            }
            if (ext.Equals("apevani"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = cmds.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Genera setti";
                cmds.Add(ac.title, ac);
                ac = null;

                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 3084;
                ac.filter = @"Muro='" + Nome + @"'";
                ac.title = "Setti murari";
                ac.icon = 128;
                ac.bDataListView = true;
                cmds.Add(ac.title, ac);
                ac = null;

                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 566;
                ac.filter = @"Muro='" + Nome + @"'";
                ac.title = "Setti apertura";
                ac.icon = 1199;
                ac.bDataListView = true;
                cmds.Add(ac.title, ac);
                ac = null;
            }

            if (ext.Equals("apevani"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 12;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Diagramma resistenza";
                ac.icon = 250;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                cmds.Add(ac.title, ac);
                ac = null;
            }

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 is accepted and nothing is done.
            if (action == 99)
            {
                return true;
            }
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Crea finestra"))
            {
                return true;
            }
            else if (key.Equals("Crea porta"))
            {
                string[] fields = param3.Split(';');
                if (!object.Equals(fields, null) && fields.Length == 2)
                {
                    double prog = 0;
                    IEdsCADView cadview = (IEdsCADView)sender;
                    double x = Convert.ToDouble(fields[0]);
                    double y = Convert.ToDouble(fields[1]);
                    prog = csiRappresentazioneMultiLinea.getProgByPoint(this, cadview.getCsiDrawMode(), x, y, true);
                    // A position along the wall outside 0 to the wall length is reset to 0, and a
                    // position of 0 adds no door.
                    if (prog < 0 || prog > getLunghezza(0)) prog = 0;
                    if (prog > 0)
                    {
                        string tip = "";
                        csiTipologia tipolo = component.getDefaultTipologia(423);
                        if (!object.Equals(tipolo, null))
                        {
                            tip = tipolo.Nome;
                            // With a default door typology (type 423), the position moves by half
                            // its 2D length in m. For example, a click at 2.0 with a 0.9 m door
                            // gives 2.45.
                            prog += tipolo.Forma2D.getLunghezza(uSdM_L.m) / 2;
                        }
                        csiAperturaMuro.add(component, this, "Porta", prog, 0, tip);
                        redraw(cadview.getCsiDrawMode());
                    }
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void drawSezione(csiDrawMode mode)
        {
            csiColor color = csiColor.foreground;
            IEdsCADView cadview = mode.cadView;

            double L = getLunghezza(0);
            cadview.setMisure(1.0, 2);
            cadview.setTextHeight(0.1);
            cadview.setTooltip(getTooltip(mode));
            cadview.setLink(getLink());

            cadview.setColor(color);
            // The wall is drawn in elevation: the base from 0 to L, the right side at H2, and a
            // top sloping down to H on the left. The dashed line at H minus hf marks the floor
            // band.
            cadview.addLine(0, 0, L, 0);
            cadview.addLine(L, 0, L, H2);
            cadview.addLine(L, H2, 0, H);
            cadview.addLine(0, H, 0, 0);
            cadview.misureH(0, 0, -0.5, new double[] { L });
            cadview.misureV(0, 0, -0.5, new double[] { H });
            if (H2 != H) cadview.misureV(L, 0, 0.5, new double[] { H2 });
            cadview.setPenStyle(PenStyle.dash);
            cadview.setTooltip("Fascia di piano: " + hf.ToString("0.##") + " m");
            cadview.addLine(0, H - hf, L, H - hf);
            cadview.setPenStyle(PenStyle.solid);

            csiObject[] obj = getAperture();
            if (obj != null && obj.Length != 0)
            {
                for (int i = 1; i <= obj.Length; i++)
                {
                    csiAperturaMuro ape = (csiAperturaMuro)obj[i - 1];
                    csiColor col= csiColor.foreground;
                    cadview.setTooltip(ape.getTooltip(mode));
                    cadview.setLink(ape.getLink());
                    cadview.setColor(csiColor.foreground);
                    // Each opening is drawn as a rectangle at getX and getZ, sized by its
                    // typology's 3D width and height in m. The pen width is restored after every
                    // opening.
                    double pw =  cadview.getPenWidth ();
                    cadview.addRectangle(col, "VUOTO", ape.getX(0), ape.getZ(0), ape.getTipologia().Forma3D.getLarghezza(uSdM_L.m), ape.getTipologia().Forma3D.getAltezza(uSdM_L.m), 0);
                    cadview.setPenWidth(pw);
                }
            }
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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Piano, Tipo and AllineamentoAsse get fixed drop-down lists, and only those
                // values are allowed. Any other property gets no list.
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(Edifici._ListofTipoMuro);
                else if (context.PropertyDescriptor.Name.Equals("AllineamentoAsse") )
                    return new StandardValuesCollection(lists._ListofTipoAllineamentoLinea);
                else
                    return null;
            }
        }
        [Description("Allineamento asse")]
        [Category(catPosizione)]
        [TypeConverter(typeof(csiMuro.objStringConverter))]
        [RefKey(1, "centro;destra/inferiore;sinistra/superiore")]
        public string AllineamentoAsse
        {
            get
            {
                // When no value is stored, the first entry of the list is used. Setting a value
                // flags UpdateDraw so the wall is drawn again.
                return getCheckString("AllineamentoAsse", lists._ListofTipoAllineamentoLinea[0]);
            }
            set
            {
                setVar("AllineamentoAsse", value);
                UpdateDraw = true;
            }
        }
        [Description("Tipo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(csiMuro.objStringConverter))]
        public string Tipo
        {
            get
            {
                return getCheckString("Tipo", Edifici._ListofTipoMuro[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza")]
        [Category(catGeometria)]
        public double L
        {
            get
            {
                // These read-only values are computed each time and written to the record with
                // setVarD, whose result is returned.
                return setVarD("L", getLunghezza(0));
            }
        }
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Spessore")]
        [Category(catGeometria)]
        public double Spessore
        {
            get
            {
                double s = 0;
                csiTipologia tip = getTipologia();
                if (!object.Equals(tip, null))
                    s = tip.Forma3D.getLarghezza(uSdM_L.cm);
                return setVarD("Spessore", s);
            }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category(catGeometria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Superficie
        {
            get
            {
                // Length in m times thickness in cm divided by 100 gives m². For example, 5 m by
                // 30 cm gives 1.5.
                return setVarD("Superficie", getLunghezza(0) * Spessore / 100);
            }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [Description("Volume")]
        [Category(catGeometria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Volume
        {
            get
            {
                double s = 0;
                csiTipologia tip = getTipologia();
                // Superficie is multiplied by the typology's 2D height in m. Without a typology
                // the result is 0.
                if (!object.Equals(tip, null))
                    s = Superficie * tip.Forma2D.getAltezza(uSdM_L.m);
                return setVarD("Volume", s);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza iniziale")]
        [Description("Altezza del muro nel punto iniziale")]
        [Category(catGeometria)]
        public double H
        {
            get
            {
                double h = getVarD("H");
                // A stored height of 0 counts as unset, so it is replaced with the floor height on
                // the next read and saved. The same applies to H2.
                if (h == 0) setVar("H", h = getH());
                return h;
            }
            set
            {
                setVar("H", value);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza finale")]
        [Description("Altezza del muro nel punto finale")]
        [Category(catGeometria)]
        public double H2
        {
            get
            {
                double h = getVarD("H2");
                if (h == 0) setVar("H2", h = getH());
                return h;
            }
            set
            {
                setVar("H2", value);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza fascia di piano")]
        [Description("Altezza della fascia di piano")]
        [Category(catGeometria)]
        public double hf
        {
            get
            {
                return getVarD("hf");
            }
            set
            {
                setVar("hf", value);
            }
        }
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Description("Rigidezza")]
        [Category(catResistenza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double K
        {
            // K, Vu and Du are read-only and are written only by calc.
            get { return getVarD("K"); }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio ultimo")]
        [Category(catResistenza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vu
        {
            get { return getVarD("Vu"); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [Description("Spostamento ultimo")]
        [Category(catResistenza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Du
        {
            get { return getVarD("Du"); }
        }

        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Description("Carico uniformemente distribuito sul muro")]
        [Category(catCarichi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }
        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("E")]
        [Category(catMateriale)]
        public double E
        {
            get
            {
                // E, G, fm and tau0 are read from the typology's parameters and stored. Without a
                // typology they are 0.
                csiTipologia tip = getTipologia();
                if (tip != null)
                    return setVarD("E", tip.getParameter("E"));
                else return setVarD("E", 0);
            }
        }
        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("G")]
        [Category(catMateriale)]
        public double G
        {
            get
            {
                csiTipologia tip = getTipologia();
                if (tip != null)
                    return setVarD("G", tip.getParameter("G"));
                else return setVarD("G", 0);
            }
        }
        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("fm")]
        [Category(catMateriale)]
        public double fm
        {
            get
            {
                csiTipologia tip = getTipologia();
                if (tip != null)
                    return setVarD("fm", tip.getParameter("fm"));
                else return setVarD("fm", 0);
            }
        }
        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("tau0")]
        [Category(catMateriale)]
        public double tau0
        {
            get
            {
                csiTipologia tip = getTipologia();
                if (tip != null)
                    return setVarD("tau0", tip.getParameter("tau0"));
                else return setVarD("tau0", 0);
            }
        }
    }
}
