/*
 * Represents a discharge branch that runs from an origin (an __OT_IDROSANITARIO or
 * __OT_RACCORDO_SCARICO object) to a recipient (a discharge column, a fitting or an
 * __OT_POZZETTO_FOGNA object). checkOrigini and checkRecapiti fill the selectable lists, filtering
 * fixtures and fittings by this branch's floor. getNearestElemento resolves a click to the closest
 * element within a tolerance. getCheck validates the links and checks the diameter against the min
 * and max from libf_QNere. Those limits depend on the system number and ventilation setting, which
 * are read from plant properties. getVerifica compares the design flow Qo with Qmax, which is
 * recomputed from the diameter and stored every time it is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace selbeZa
{
    public class csiDiramazioneScarico : csiFlowSegment
    {
        public csiDiramazioneScarico(csiComponent component)
            : base(component)
        {
        }

        public csiDiramazioneScarico(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiDiramazioneScarico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Passing false builds the object without running init.
            if (bInit) init();
        }
#region NonProtected Functions
        public override void init()
        {
            base.init();          
        }
        public override void setDefault()
        {
            base.setDefault();
            // A default slope of 1 keeps a fresh branch from failing the zero-slope check in
            // getCheck.
            pendenza = 1;
        }
        public override string objectName()
        {
            return "DiramazioneScarico";
        }
        public override string objectListName()
        {
            return "Diramazioni di Scarico";
        }
        public override int csiType()
        {
            return __OT_DIRAMAZIONE_SCARICO;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws if csiObj is not a csiDiramazioneScarico. Qmax is not copied because
            // its getter recomputes it.
            csiDiramazioneScarico obj = (csiDiramazioneScarico)csiObj;
            setVar("Qo", obj.Qo);
            pendenza = obj.pendenza;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // In verify mode the checks run in order and return the first failure: missing origin,
            // missing recipient, identical ends, diameter below minimum, diameter above maximum,
            // zero slope. Example: a diameter of 40 against a minimum of 50 gives "Diametro
            // inferiore al minimo: 40<50".
            if (mode == checkMode.verify)
            {
                if (Origine.Equals(""))
                    return csiCheck.getFalse("Non esiste l'origine della diramazione");
                else if (Recapito.Equals(""))
                    return csiCheck.getFalse("Non esiste il recapito della diramazione");
                else if (Origine.Equals(Recapito))
                    return csiCheck.getFalse("Origine e recapito della diramazione coincidono!");
                else if (diametro < libf_QNere.getDminDiramazione(getSistema(), getVentilazioneDiramazioni()))
                    return csiCheck.getFalse("Diametro inferiore al minimo: "+diametro.ToString()+"<"+ libf_QNere.getDminDiramazione(getSistema(), getVentilazioneDiramazioni()).ToString());
                else if (diametro > libf_QNere.getDmaxDiramazione(getSistema(), getVentilazioneDiramazioni()))
                    return csiCheck.getFalse("Diametro superiore al massimo: "+diametro.ToString()+">"+ libf_QNere.getDmaxDiramazione(getSistema(), getVentilazioneDiramazioni()).ToString());
                else if (pendenza == 0)
                    return csiCheck.getFalse("Pendenza nulla");

                return csiCheck.getTrue();
            }
            else if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            String s;
            s = "Diramazione " + Nome + "\r\n" + Tipologia + "\r\n" + Origine + "-->" + Recapito;
            // Drawmode 0 shows the geometric length, drawmode 4 shows the stored lunghezza_calc,
            // and other modes omit the length.
            if (mode.drawmode == 0)
                s += "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";
            else if (mode.drawmode == 4)
                s += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            // Reading Qmax here recomputes it and writes it back into the row.
            s += "\r\nQ/Qmax=" + Qo.ToString("0.##")+"/"+Qmax.ToString("0.##") + " l/s";
            return s;
        }
        public override string getDefaultTipologia()
        {
            // Objects created graphically receive PE63 in onBeforeGraphCreate instead.
            return "PE75";
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiActions.__INSERT)
            {
                // A column list is supplied only for table-mode inserts; other commands pass
                // through unchanged.
                if (ac.mode == csiActions.MODE_TABLE)
                    ac.columns = "Nome;Tipologia;Piano;Origine;Recapito;Lunghezza;Qo;Qmax;Stile";
            }
            return ac;
        }
        #endregion
#region Protected Functions
        
        public override List<int> getTipiOrigine()
        {
            List<int> c = new List<int>();
            c.Add(__OT_IDROSANITARIO);
            c.Add(__OT_RACCORDO_SCARICO);
            return c;
        }
        public override List<int> getTipiRecapito()
        {
            List<int> c = new List<int>();
            c.Add(csiColonnaScarico.__OT_COLONNA_SCARICO);
            c.Add(__OT_RACCORDO_SCARICO);
            c.Add(csiPozzettoFogna.__OT_POZZETTO_FOGNA);
            return c;
        }
        public override List<int> getTipoElementiInterni()
        {
            return new List<int>();
        }
        public override void checkOrigini()
        {
            csiObject[] vObj = null;
            List<String> ls = new List<string>();
            csiIdrosanitario idr;
            csiRaccordoScarico r;

            // The placeholder is always first, followed by fixtures and then fittings whose floor
            // name equals this branch's.
            ls.Add("(non assegnato)");
            vObj = component.getObjects(__OT_IDROSANITARIO, false);
            if (!ReferenceEquals(vObj, null))
            {
                foreach (csiObject o in vObj)
                {
                    idr = (csiIdrosanitario)o;
                    if (idr.getNomePiano().Equals(getNomePiano()))
                        ls.Add(idr.getLinkName());
                }
            }
            vObj = component.getObjects(__OT_RACCORDO_SCARICO, false);
            if (!ReferenceEquals(vObj, null))
            {
                foreach (csiObject o in vObj)
                {
                    r = (csiRaccordoScarico)o;
                    if (r.getNomePiano().Equals(getNomePiano()))
                        ls.Add(r.getLinkName());
                }
            }

            _ListofOrigini = ls.ToArray();
        }
        public override void checkRecapiti()
        {
            csiObject[] vObj = null;
            List<String> ls = new List<string>();
            csiRaccordoScarico r;

            ls.Add("(non assegnato)");
            // Columns are added from every floor, unlike fixtures and fittings.
            vObj = component.getObjects(csiColonnaScarico.__OT_COLONNA_SCARICO, false);
            if (!ReferenceEquals(vObj, null))
            {
                foreach (csiObject o in vObj)
                {
                    ls.Add(((csiProduct)o).getLinkName());
                }
            }
            vObj = component.getObjects(__OT_RACCORDO_SCARICO, false);
            if (!ReferenceEquals(vObj, null))
            {
                foreach (csiObject o in vObj)
                {
                    r = (csiRaccordoScarico)o;
                    if (r.getNomePiano().Equals(getNomePiano()))
                        ls.Add(r.getLinkName());
                }
            }
            csiPiano piano = (csiPiano)getObjPiano();
            // Manholes are offered only when the floor object exists and its quota_pc is at most
            // 100. Example: 50 includes them and 300 leaves them out.
            if (piano != null && piano.quota_pc <= 100)
            {
                vObj = component.getObjects(csiPozzettoFogna.__OT_POZZETTO_FOGNA);
                if (!ReferenceEquals(vObj, null))
                {

                    foreach (csiObject o in vObj)
                    {
                        ls.Add(((csiProduct)o).getLinkName());
                    }
                }
            }


            _ListofRecapiti = ls.ToArray();
        }

        public override string getNearestElemento(int drawmode, int dir, double x, double y, double prec)
        {
            // Starting min at 1e9 lets the first candidate win, and name stays null when there are
            // no elements.
            double d,min= 1000000000;
            string name=null;

            // Objects are read by 1-based index up to the table count.
            for (int i = 1; i <= component.getDataCount(__OT_IDROSANITARIO); i++)
            {
                csiIdrosanitario o = (csiIdrosanitario)component.getObject(__OT_IDROSANITARIO, i, false);
                d = geometry.calcDist(x, y, o.getX(drawmode), o.getY(drawmode));
                if (d < min) { min = d; name = o.getLinkName(); }
            }
            for (int i = 1; i <= component.getDataCount(__OT_RACCORDO_SCARICO); i++)
            {
                csiRaccordoScarico o = (csiRaccordoScarico)component.getObject(__OT_RACCORDO_SCARICO, i, false);
                d = geometry.calcDist(x, y, o.getX(drawmode), o.getY(drawmode));
                if (d < min) { min = d; name = o.getLinkName(); }
            }
            for (int i = 1; i <= component.getDataCount(__OT_COLONNA_SCARICO); i++)
            {
                csiColonnaScarico o = (csiColonnaScarico)component.getObject(__OT_COLONNA_SCARICO, i, false);
                // In schema mode the distance to a column is the absolute distance from the line
                // through its first and last coordinates, or 1000 when it has fewer than two. The
                // loaded coordinates are also stored on the column.
                if (drawmode != csiDrawMode.MODE_SCHEMA)
                    d = geometry.calcDist(x, y, o.getX(drawmode), o.getY(drawmode));
                else
                {
                    d = 1000;
                    o.coords = o.loadCoords(drawmode);
                    if (o.coords.Length >= 2)
                    {
                        retta r = new retta(o.coords[0], o.coords[o.coords.Length - 1],false );
                        d = Math.Abs(r.getDistPunto(x, y));
                    }

                }
                // The strict comparison keeps the earlier candidate on ties, so fixtures beat
                // fittings and fittings beat columns at equal distance.
                if (d < min) { min = d; name = o.getLinkName(); }
            }


            // A nearest element farther than prec yields null, so clicks outside the tolerance
            // select nothing.
            if (min > prec)
                return null;
            return name;
        }
        public int getSistema()
        {
            // Any unrecognised value falls back to system 1. Example: "Sistema III" gives 3.
            int r = 1;
            string s = csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.Sistema");
            if (s.Equals("Sistema I")) r = 1;
            else if (s.Equals("Sistema II")) r = 2;
            else if (s.Equals("Sistema III")) r = 3;
            else if (s.Equals("Sistema IV")) r = 4;
            return r;
        }

        public bool getVentilazioneDiramazioni()
        {
            bool ventDir = false;
            string s = csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.VentilazioneDiramazioni");
            // Only the exact text "con ventilazione" turns ventilation on.
            if (s.Equals("con ventilazione")) ventDir = true;
            return ventDir;
        }

        public override csiObject getImpianto()
        {
            // Always takes the plant object at index 1.
            return component.getObject(__OT_IMPIANTO, 1);
        }
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj!=null)
            {
                // Style and typology are always overwritten, while the slope and lunghezza_calc
                // are filled only when they read 0, giving 1 and 5.
                req.ac.csiObj.setVar("Stile", "DiramazioneScarico");
                req.ac.csiObj.setVar("Tipologia", "PE63");
                if (req.ac.csiObj.getVarD("Pendenza")==0)req.ac.csiObj.setVar("Pendenza", 1);
                if (req.ac.csiObj.getVarD("lunghezza_calc")==0)req.ac.csiObj.setVar("lunghezza_calc", 5);
            }
        }


        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica vl = new csiVerificaIdraulica();
            vl.Qp = Qo;
            // Reading Qmax triggers calcQmax and stores it once, and the next line stores the
            // value again.
            vl.Qmax = Qmax;
            setVar("Qmax", vl.Qmax);
            // Equality passes. Example: Qo 1.2 against Qmax 1.0 fails with "...1.20>1.00", and the
            // status text is saved in the verifica field.
            vl.bResult = vl.Qp <= vl.Qmax;
            if (vl.bResult)
                vl.status = "Verifica soddisfatta";
            else
                vl.status = "Portata di progetto maggiore della portata Max: " + vl.Qp.ToString("0.00") + ">" + vl.Qmax.ToString("0.00");
            setVar("verifica", vl.status);
            return vl;
        }
        public double calcQmax()
        {
            // The result depends on the current diameter, the system number and the ventilation
            // flag, so changing any of them changes Qmax on the next read.
            return libf_QNere.calcQmaxDiramazioneSV(diametro, getSistema(), getVentilazioneDiramazioni());
        }
#endregion
    #region Propietà Calcolate
        [Description("Pendenza [%]")
        , Category("C) Geometria")
        ]
        public double pendenza { get { return getVarD("pendenza"); } set { setVar("pendenza", value); } }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata di progetto")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo { get { return getVarD("Qo"); } set { setVar("Qo", value); } }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica massima")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax { get { return setVarD("Qmax",calcQmax()); }}
     
        #endregion
    }
}
