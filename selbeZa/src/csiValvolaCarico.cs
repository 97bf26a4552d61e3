using selbeZa;
using selbeZa.core;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa
{

#if DUPLICATE_IN_SELBEZA
    public class csiDiramazioneGas : csiDiramazioneImpianto
    {
        private const string catRaccordi = "C.2) Raccordi";

        public csiDiramazioneGas(csiComponent component) :
            base(component)
        {
        }

        public csiDiramazioneGas(csiComponent component, int index) :
            base(component, index)
        {
            init();
        }

        public csiDiramazioneGas(csiComponent component, int index, bool bInit) :
            base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "DiramazioneGas";
        }

        public override string objectListName()
        {
            return "Diramazioni impianto gas";
        }

        public override int csiType()
        {
            return 554;
        }
        public override string[] getHideProperties()
        {
            return new string[] {
                "Verifica",
            };
        }


        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Diramazione " + Nome + "\r\n" + Tipologia + "\r\n" +
            Origine + "-->" + Recapito + "\r\nL=" + getLunghezza().ToString("0.##") + " cm";
            return tooltip;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiDiramazioneGas obj = (csiDiramazioneGas)csiObj;
        }


        public override List<int> getTipiOrigine()
        {
            List<int>lista = new List<int>();
            lista.Add(143);
            lista.Add(553);
            lista.Add(555);
            return lista;
        }

        public override List<int> getTipiRecapito()
        {
            List<int> lista = new List<int>();
            lista.Add(542);
            lista.Add(580);
            lista.Add(555);
            lista.Add(553);
            return lista;
        }

        public override void checkOrigini()
        {
            csiObject[] objNew = null;
            List<string> lista_or = new List<string>();
            lista_or.Add("(non assegnato)");

            objNew = component.getObjects(143);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                    lista_or.Add(obj.getLinkName());
            }

            objNew = component.getObjects(553);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                    lista_or.Add(obj.getLinkName());
            }

            objNew = component.getObjects(555);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                    lista_or.Add(obj.getLinkName());
            }

            _ListofOrigini = lista_or.ToArray();
        }

        public override void checkRecapiti()
        {
            csiObject[] objNew = null;
            List<string> lista_rec = new List<string>();
            lista_rec.Add("(non assegnato)");

            objNew = component.getObjects(542);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                    lista_rec.Add(obj.getLinkName());
            }

            objNew = component.getObjects(580);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                    lista_rec.Add(obj.getLinkName());
            }

            objNew = component.getObjects(555);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                    lista_rec.Add(obj.getLinkName());
            }

            objNew = component.getObjects(553);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                    lista_rec.Add(obj.getLinkName());
            }


            _ListofRecapiti = lista_rec.ToArray();
        }

        public override double getLunghezza()
        {
            double l = base.getLunghezza();
            return l;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> comandi = base.getCommands();
            if (Equals(comandi, null)) comandi = new Dictionary<string, csiActionCommand>();
            return comandi;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string comando = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double impProp = 0;
            if (Name.Equals("Qv"))
            {
                ICsiElementoImpianto r = getRecapito();
                if (!Equals(r, null))
                {
                    Qv = r.getImpiantoProperty(Name, dir, end);
                    return Qv; //m3/h
                }
            }
            if (Name.Equals("DH"))
            {                
                double Kcw = getTipologia().getParameter("Kcw");
                if (Kcw == 0) Kcw = 1;
                double jlin = selbeZa.libf_QBianche.calcJ(diametro / 1000, Kcw / 1000, Qv / 1000);
                double perdita = jlin * (getLunghezza() / 100 + Leq);
                return perdita;
            }
            return impProp;
        }

        public override csiImpianto getImpianto()
        {
            return (csiImpianto)component.getObject(811, 1);
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica v = new csiVerificaIdraulica();
            setVar("Verifica", v.status);
            return v;
        }

        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Leq"))
            {
                double leq = curve90 * selbeZa.ImpGasNet.getDHLoc_CH4((int)diametro_interno, "90") 
                    + raccT * selbeZa.ImpGasNet.getDHLoc_CH4((int)diametro_interno, "a T") 
                    + raccCroce * selbeZa.ImpGasNet.getDHLoc_CH4((int)diametro_interno, "croce") 
                    + raccGomito * selbeZa.ImpGasNet.getDHLoc_CH4((int)diametro_interno, "gomito") 
                    + rubinetti * selbeZa.ImpGasNet.getDHLoc_CH4((int)diametro_interno, "rubinetto");
                return leq;
            }
            return value;
        }





        [DisplayName("Curve 90°")]
        [Description("Numero di curve a 90°")]
        [Category("C.2) Raccordi")]
        public int curve90
        {
            get
            {
                return getVarI("curve90");
            }
            set
            {
                setVar("curve90", value);
            }
        }

        [DisplayName("Raccordi a T")]
        [Description("Numero di raccordi a T")]
        [Category("C.2) Raccordi")]
        public int raccT
        {
            get
            {
                return getVarI("raccT");
            }
            set
            {
                setVar("raccT", value);
            }
        }

        [DisplayName("Raccordi a croce")]
        [Description("Numero di raccordi a croce")]
        [Category("C.2) Raccordi")]
        public int raccCroce
        {
            get
            {
                return getVarI("raccCroce");
            }
            set
            {
                setVar("raccCroce", value);
            }
        }

        [DisplayName("Raccordi a gomito")]
        [Description("Numero di raccordi a gomito")]
        [Category("C.2) Raccordi")]
        public int raccGomito
        {
            get
            {
                return getVarI("raccGomito");
            }
            set
            {
                setVar("raccGomito", value);
            }
        }

        [DisplayName("Rubinetti")]
        [Description("Numero di rubinetti")]
        [Category("C.2) Raccordi")]
        public int rubinetti
        {
            get
            {
                return getVarI("rubinetti");
            }
            set
            {
                setVar("rubinetti", value);
            }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [Description("Velocità")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get
            {
                return getVarD("V");
            }

        }

        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [Description("Portata volumica")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qv
        {
            get
            {
                return getVarD("Qv");
            }
            set
            {
                setVar("Qv", value);
            }

        }

        [SdM(uSdM.m, uSdM.m)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente dei pezzi speciali")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq
        {
            get
            {
                return getVarD("Leq");
            }
            set
            {
                setVar("Leq", value);
            }
        }

        [SdM(uSdM.mbar, uSdM.mbar)]
        [DecimalAttribute(4)]
        [DisplayName("Perdita totale a metro")]
        [Description("Perdita di carico totale a metro")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH_m
        {
            get
            {
                return getVarD("DH_m");
            }
        }

        [SdM(uSdM.mbar, uSdM.mbar)]
        [DecimalAttribute(4)]
        [DisplayName("Perdita totale")]
        [Description("Perdita di carico totale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH
        {
            get
            {
                return getVarD("DH");
            }
        }
        
    }
#endif

#if DUPLICATE_IN_SELBEZA
    public class csiRaccordoGas : csiRaccordoImpianto
    {

        public csiRaccordoGas(csiComponent component) :
            base(component)
        {
        }

        public csiRaccordoGas(csiComponent component, int index) :
            base(component, index)
        {
            init();
        }

        public csiRaccordoGas(csiComponent component, int index, bool bInit) :
            base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "RaccordoGas";
        }
        public override string objectListName()
        {
            return "RaccordiGas";
        }

        public override int csiType()
        {
            return 555;
        }

        public override int getIcon(int mode)
        {
            return 1217;
        }

        public override int getTipoDiramazione()
        {
            return 554;
        }

        public override string getLinkName()
        {
            return "RaccordoGas." + Nome;
        }

    }
#endif

#if DUPLICATE_IN_SELBEZA
    public class csiValvolaGAS : csiValvolaImpianto
    {
        public csiValvolaGAS(csiComponent component) :
            base(component)
        {
        }

        public csiValvolaGAS(csiComponent component, int index) :
            base(component, index, false)
        {
            init();
        }

        public csiValvolaGAS(csiComponent component, int index, bool bInit) :
            base(component, index, bInit)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            _ListofTipoPosizione = new string[] { "DiramazioneGas", "ColonnaMontanteGas" };
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "ValvolaGas";
        }

        public override string objectListName()
        {
            return "ValvolaGas";
        }

        public override int csiType()
        {
            return 197;
        }

        [DisplayName("Coeff. perdita localizzata")]
        [Description("Coefficiente di perdita localizzata\r\nL'effettiva perdita verrà calcolata con la formula H=zenlelixLoc*V^2/2g")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double csiLoc
        {
            get
            {
                return getVarD("zenlelixLoc");
            }
            set
            {
                setVar("zenlelixLoc", value);
            }
        }

        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Coefficiente volumetrico valvole")]
        [Description("Coefficiente volumetrico valvole sulla diramazione")]
        [Category("D) Calcolo")]
        public double Kv
        {
            get
            {
                return getVarD("Kv");
            }
            set
            {
                setVar("Kv", value);
            }
        }

    }
#endif

    public class csiValvolaCarico : csiValvolaImpianto
    {
        public csiValvolaCarico(csiComponent component) :
            base(component)
        {
        }

        public csiValvolaCarico(csiComponent component, int index) :
            base(component, index, false)
        {
            init();
        }

        public csiValvolaCarico(csiComponent component, int index, bool bInit) :
            base(component, index, bInit)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            _ListofTipoPosizione = new string[] { "DiramazioneCarico", "ColonnaMontante", "CollettoreAcqua" };
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "ValvolaCarico";
        }

        public override string objectListName()
        {
            return "ValvolaCarico";
        }

        public override int csiType()
        {
            return 195;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Stile";
            }
            return ac;
        }

    }
#if DUPLICATE_IN_SELBEZA
    public class csiCanalePluviale :
    csiDistributionFlowElement, ICsiTrattoImpianto
    {

        private csiPiano piano = null;

        public csiCanalePluviale(csiComponent component) :
            base(component)
        {

        }

        public csiCanalePluviale(csiComponent component, int index) :
            base(component, index)
        {

        }

        public csiCanalePluviale(csiComponent component, int index, bool bInit) :
            base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            checkRecapiti();
            csiRappresentazioneLinea.init(this);
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "CanalePluviale";
        }

        public override string objectListName()
        {
            return "CanaliPluviale";
        }

        public override int csiType()
        {
            return 546;
        }

        public override int csiParent()
        {
            return 400;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }

        public override csiRifInfo getRif()
        {
            if (Equals(piano, null)) piano = (csiPiano)component.getObject(400, "Nome", Piano);
            if (!Equals(piano, null)) return piano.getChildRif();
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public override double[] getBlockInsert(int drawmode)
        {
            return new double[] { 1, 0, 0 };
        }

        public override int getIcon(int mode)
        {
            return 1030;
        }

        public override string getGeometryType()
        {
            return "lineare";
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "";
            tooltip += "Canale " + Nome + "(" + pendenza.ToString("0.##") + "%)";
            tooltip += "\n->" + getVarS("Recapito");
            tooltip += "\r\nQo=" + Qo.ToString("0.##") + "/" + Qmax.ToString("0.##");

            return tooltip;

        }

        public override string getLinkName()
        {
            return "Canale." + Nome;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCanalePluviale sp = (csiCanalePluviale)csiObj;
            pendenza = sp.pendenza;
            Recapito = sp.Recapito;
            Piano = sp.Piano;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck check = base.getCheck(mode);
            if (!check.bResult) return check;

            if (mode == checkMode.verify && (Recapito.Equals("") || Recapito.Equals("(non assegnato)")))
                return csiCheck.getFalse("Recapito mancante");
            if (mode == csiObject.checkMode.verify && (W / T < 0 || W / T > 3))
                return csiCheck.getFalse("rapporto W/T fuori range [0;3] " + (W / T).ToString("#.##"));
            if (mode == csiObject.checkMode.verify && (S / T < 0 || S / T > 1))
                return csiCheck.getFalse("rapporto S/T fuori range [0;1] " + (S / T).ToString("#.##"));
            if (mode == csiObject.checkMode.verify && ((getLunghezza() * 10) / W < 50 || (getLunghezza() * 10) / W > 500))
                return csiCheck.getFalse("rapporto L/W fuori range [50;500] " + (getLunghezza() / W).ToString("#.##"));
            if (mode == csiObject.checkMode.verify && pendenza > 1)
                return csiCheck.getFalse("valore pendenza fuori normativa (max 1%)");

            if (mode != checkMode.delete && getLunghezza() == 0)
                return csiCheck.getFalse("La lunghezza dell'elemento è nulla");

            return csiCheck.getTrue();
        }

        public bool viewCheckMode()
        {
            return true;
        }

		public override string[] getHideProperties(){
            List<string> listaH = new List<string>();
            listaH.AddRange(new string[] { "Tipologia","Costo","Tags","TipoElemento", "Disabilitato"});

            return listaH.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Pendenza;Recapito";
            }
            return ac;
        }

        public virtual double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double impProp = 0;
            return impProp;
        }

        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }

        public string getNomePiano()
        {
            return "";
        }


        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            if (index <= 1)
            {
                setX(getX() + dx);
                setY(getY() + dy);
            }
            else
            {
                setX2(getX2() + dx);
                setY2(getY2() + dy);
            }
        }

        public point3D getPoint(int index)
        {
            if (index <= 1)
                return new point3D(getX(), getY(), getZ());
            else
                return new point3D(getX2(), getY2(), getZ());
        }

        public void checkRecapiti()
        {
            csiObject[] objNew = null;
            List<string> listaRecapiti = new List<string>();
            listaRecapiti.Add("(non assegnato)");

            objNew = component.getObjects(429);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                    listaRecapiti.Add(obj.getLinkName());
            }

            objNew = component.getObjects(546);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                {
                    if (!obj.getLinkName().Equals(getLinkName()))
                        listaRecapiti.Add(obj.getLinkName());
                }
            }

            objNew = component.getObjects(547);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                    listaRecapiti.Add(obj.getLinkName());
            }

            objNew = component.getObjects(116);
            if (!Equals(objNew, null))
            {
                foreach (csiObject obj in objNew)
                    listaRecapiti.Add(obj.getLinkName());
            }

            _ListofRecapiti = listaRecapiti.ToArray();
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D s = new csiShape2D(this);
            s.setTooltip(getTooltip(mode));
            s.setLink(csiType(), ID);
            s.color = csiColor.foreground;
            csiStile stile = component.getStile(Stile);
            if (stile != null) s.color = stile.ColoreLineaPianta;
            s.addLine(rif.x + getX(), rif.y + getY(), rif.x + getX2(), rif.y + getY2(), PenStyle.solid, getTooltip(mode), "");

            return s;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            if (Equals(getTipologia(), null)) return null;
            csiTipologia t = (csiTipologia)getTipologia().clone();
            t.setVar("Forma3D", getTipologia().getVarS("Forma3D")); // il clone non porta i dati della tipologia

            csiShape3D s = t.getShape3D(mode, null);
            double alfaxy = 0;
            double alfaz = 0;
            s.setTooltip(getTooltip(mode));
            s.setLink(csiType(), ID);
            //ruoto il solido in funzione degli assi spaziali
            s.rotateY(90 + alfaz);
            s.rotateX(90 + alfaxy);
            if (getRotZ() != 0) s.rotateZ(getRotZ());
            s.translate(rif.x + getX(), rif.y + getY(), rif.z + getZ());
            return s;
        }

        public override void draw(csiDrawMode mode)
        {
            if (Disabilitato) return;

            csiObject objRif = component.getDrawObject(mode.cadView);

            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            String prevLayerName = mode.cadView.changeLayer(objectName());

            csiRifInfo rif = null;
            if (objRif.GetType().Name.Equals("csiTerritorio") || objRif.GetType().Name.Equals("csiEdificio")
                || objRif.GetType().Name.Equals("csiImpiantoScaricoAcqueMeteoriche"))
            {
                csiPiano p = csiPiano.getLastPiano(component);
                rif = getRif(p);
                rif.z = csiPiano.getRifZCopertura(component, Piano);
            }
            else
            {
                rif = getRif(objRif);
                if (objRif.GetType().Name.Equals("csiPiano"))
                {
                    piano = (csiPiano)component.getObject(400, "Nome", Piano);
                    if (!Equals(piano, null))
                        rif.z += piano.quota_pc + piano.h;
                }
            }

            //usa la parametrica
            if (mode.drawmode == 0)
            {
                csiShape2D s2 = getShape2D(mode, rif);
                if (!Equals(s2, null)) s2.draw(mode.cadView);
            }

            // usa il solido
            if (mode.drawmode == 1)
            {
                csiShape3D s3 = getShape3D(mode, rif);
                if (!Equals(s3, null)) s3.drawSolid(mode.cadView);
            }

            mode.cadView.changeLayer(prevLayerName);
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            csiObjectLink link = new csiObjectLink(req.cadview.getCsiObject());

            csiObject objRif = link.getCsiObject(component);

            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 9;
            ac.target = req.cadview;
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.csiObj.setVar("Piano", objRif.getVarS("Nome"));
            ac.ot_type = csiType();
            ac.component = component;
            if (!Equals(component.handleCommand(ac), null)) return false;

            return true;
        }

        public override bool setLocation(csiDrawMode mode,
                    double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            csiObjectLink link = new csiObjectLink(mode.cadView.getCsiObject());

            csiObject objRif = link.getCsiObject(component);
            if (!Equals(objRif, null))
            {
                csiRappresentazioneLinea.init(this);
                point3D p = objRif.getBasePoint();

                setX(X1 - p.x);
                setY(Y1 - p.y);
                setX2(X2 - p.x);
                setY2(Y2 - p.y);

                return true;
            }
            return false;
        }

        public override List<csiObjectEvent> getListener()
        {
            List<csiObjectEvent> listener = new List<csiObjectEvent>();
            listener.Add(new csiObjectEvent(event_type.changeProperty, csiType(), 429, "Nome"));

            return listener;
        }

        public override void onEvent(csiObjectEvent objEvent)
        {
            int ot_type = objEvent.ot_type_event;

            if (ot_type == 429)
                if (objEvent.type == event_type.changeProperty)
                    if (objEvent.name.Equals("Nome"))
                    {
                        if (Recapito.Equals("Pluviale." + objEvent.oldValue))
                            Recapito = "Pluviale." + objEvent.newValue;
                    }
        }

        public class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new StandardValuesCollection(_ListofRecapiti);


                return null;
            }
        }

        public static string[] _ListofRecapiti = null;



        [Description("Piano")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Piano.Nome")]
        [Json(true)]
        public string Piano
        {
            get
            {
                if (!Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length != 0)
                    return getCheckString("Piano", csiEdificio._ListofPiani[0]);
                return "";
            }
            set
            {
                setVar("Piano", value);
            }
        }

        [Description("Pendenza [%]")]
        [Category("C) Geometria")]
        public double pendenza
        {
            get
            {
                return getVarD("pendenza");
            }
            set
            {
                setVar("pendenza", value);
            }
        }

        [Description("Recapito")]
        [Category("B) Posizione")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                string rec = getVarS("Recapito");
                return rec;
            }
            set
            {
                setVar("Recapito", value);
            }
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica v = new csiVerificaIdraulica();
            v.Qp = Qo;
            v.Qmax = calcQmax();
            v.bResult = (v.Qp) <= v.Qmax;
            if (v.bResult)
                v.status = "Verifica soddisfatta";
            else
                v.status = "Portata di progetto maggiore della portata Max";
            setVarS("Verifica", v.status);
            if (Qo != 0)
                setVarD("Cs", (v.Qmax / v.Qp));
            return v;
        }

        public double calcQmax()
        {
            csiTipologia t = getTipologia();
            if (Equals(t, null)) return 0;

            if (t.Forma2D.Tipo.Equals("Polilinea"))
                return selbeZa.libf_QMeteoriche.calcQmaxGrondaTrap(W, T, S, getLunghezza(), pendenza);
            else if (t.Forma2D.Tipo.Equals("Semicircolare") || t.Forma2D.Tipo.StartsWith("Circolare"))
                return selbeZa.libf_QMeteoriche.calcQmaxGrondaCirc(W, T, S, getLunghezza(), pendenza);

            return 0;
        }

        public double calcQo()
        {
            double Qu = 0;

            double hp = csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.hp");

            Qu = hp / 3600 * getSupServita();

            return Qu;
        }

        public double getSupServita(List<string> sommati = null)
        {
            double area = 0;
            int ot_type;
            if (sommati == null) sommati = new List<string>();
            sommati.Add(getLinkName()); // canali già sommati: due canali che recapitano l'uno nell'altro non si richiamano all'infinito

            ot_type = 431;
            csiMassettoPendenza masse;
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                masse = (csiMassettoPendenza)component.getObject(ot_type, i);
                if (masse.Recapito.Equals(getLinkName()))
                    area += masse.getSuperficie() / 10000;
            }

            ot_type = 432;
            csiFaldaTetto falde;
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                falde = (csiFaldaTetto)component.getObject(ot_type, i);
                if (falde.Recapito.Equals(getLinkName()))
                    area += falde.getSuperficie() / 10000;
            }

            ot_type = 546;
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                csiCanalePluviale canale = (csiCanalePluviale)component.getObject(ot_type, i);
                if (canale.Nome.Equals(Nome) || sommati.Contains(canale.getLinkName())) continue;
                if (canale.Recapito.Equals(getLinkName()))
                    area += canale.getSupServita(sommati);
            }

            return area;
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Altezza di acqua")]
        [Category("C) Geometria")]
        [Position(-1, -1, 0)]
        public double W
        {
            get
            {
                csiTipologia t = getTipologia();
                if (!Equals(t, null))
                    return setVarD("W", t.getParameter("GR_W"));
                return setVarD("W", 0);
            }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Lunghezza di pelo libero")]
        [Category("C) Geometria")]
        [Position(-1, -1, 0)]
        public double T
        {
            get
            {
                csiTipologia t = getTipologia();
                if (!Equals(t, null))
                    return setVarD("T", t.getParameter("GR_T"));
                return setVarD("T", 0);
            }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Base")]
        [Category("C) Geometria")]
        [Position(-1, -1, 0)]
        public double S
        {
            get
            {
                csiTipologia t = getTipologia();
                if (!Equals(t, null))
                    return setVarD("S", t.getParameter("GR_S"));
                return setVarD("S", 0);
            }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica massima")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qmax
        {
            get
            {
                return setVarD("Qmax", calcQmax());
            }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qo
        {
            get
            {
                return getVarD("Qo");
            }
            set
            {
                setVar("Qo", value);
            }
        }

        [Description("Coefficiente di sicurezza")]
        [Category("D) Calcolo")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cs
        {
            get
            {
                double Qu = Qo;
                if (Qu == 0)
                    return setVarD("Cs", 0);
                else
                    return setVarD("Cs", Qmax / Qu);
            }
        }

        [Description("Verifica")]
        [Category("D) Calcolo")]
        public string Verifica
        {
            get
            {
                return getVarS("Verifica");
            }
        }

    }
#endif
}
