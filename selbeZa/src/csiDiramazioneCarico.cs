using System;
using System.Collections.Generic;
using System.Data;
using selbeZa.core;

namespace selbeZa
{
    public class csiDiramazioneCarico : csiFlowSegment
    {
        public static string[] _ListofTipo = { "acqua fredda", "acqua calda" };
        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;

            }
        }
        
        public csiDiramazioneCarico(csiComponent component)
            : base(component)
        {
        }
        public csiDiramazioneCarico(csiComponent component, int index)
            : base(component,index)
        {
            init();

        }
        public csiDiramazioneCarico(csiComponent component,int index,bool bInit)
            : base(component,index)
        {
            if(bInit)
                init();
        }

        public override void init()
        {
            base.init();
            csiEdificio.checkVani(component);


        }

        public override void setDefault()
        {
            base.setDefault();
           
        }

        public override string objectName()
        {
            return "DiramazioneCarico";
        }

        public override string objectListName()
        {
            return "Diramazioni di Carico";
        }

        public override int csiType()
        {
            return 479;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string str = "Diramazione " + Nome + "\r\n" + Tipologia + "\r\n" + Origine + "-->" + Recapito;
            if (mode.drawmode == 0)
                str += "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";
            else if (mode.drawmode == 4)
                str += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            if (Tipo.Equals(_ListofTipo[0]))
                str += "\r\nUCf=" + UC + " -> Qo=" + Qo.ToString("0.##") + " l/s";
            else if (Tipo.Equals(_ListofTipo[1]))
                str += "\r\nUCc=" + UC + " -> Qo=" + Qo.ToString("0.##") + " l/s";

            double DH = Math.Abs(getImpiantoProperty("DH",0,null));
            double Y = Math.Round(DH*1000/getLunghezza(mode.drawmode),0);
            str += "\r\nV=" + V.ToString("0.##") + " m/s DH=" + DH.ToString("0.##") + " mmca/m=" + Y.ToString("0");
            
            return str;

        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiDiramazioneCarico elm = (csiDiramazioneCarico)csiObj;
            Tipo = elm.Tipo;

        }
        public override List<int> getTipiOrigine()
        {
            List<int> list = new List<int>();

            list.Add(542);
            list.Add(463);
            list.Add(480);
            list.Add(543);
            list.Add(143);

            return list;
        }
        public override List<int> getTipiRecapito()
        {
            List<int> list = new List<int>();

            list.Add(542);
            list.Add(480);
            list.Add(411);
            list.Add(543);

            return list;
        }

        public override List<int> getTipoElementiInterni()
        {
            List<int> list = new List<int>();

            list.Add(543);
            list.Add(195);

            return list;
        }

        public override string getNearestElemento(int drawmode, int dir, double x, double y, double prec)
        {
            double d;
            double dmin = 1000000000;
            string nearestObj = null;

            csiPiano piano = getObjPiano() as csiPiano;
            csiObject[] list = null;

            list = component.getObjects(411);
            if (!object.Equals(list, null) && list.Length > 0)
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    csiIdrosanitario obj = (csiIdrosanitario)list[i - 1];
                    d = geometry.calcDist(x, y, obj.getX(drawmode), obj.getY(drawmode));
                    if (d < dmin)
                    {
                        dmin = d;
                        nearestObj = obj.getLinkName();
                    }

                }
            }

            for (int i = 1; i <= component.getDataCount(enumAPIObject.csiCollettoreAcqua); i++)
            {
                csiCollettoreAcqua obj = (csiCollettoreAcqua)component.getObject(enumAPIObject.csiCollettoreAcqua, i, false);
                d = geometry.calcDist(x, y, obj.getX(), obj.getY());
                if (d < dmin)
                {
                    dmin = d;
                    nearestObj = obj.getLinkName();
                }

            }

            {
                for (int i = 1; i <= component.getDataCount(543); i++)
                {
                    csiRaccordoCarico obj = (csiRaccordoCarico)component.getObject(543, i, false);
                    d = geometry.calcDist(x, y, obj.getX(), obj.getY());
                    if (d < dmin)
                    {
                        dmin = d;
                        nearestObj = obj.getLinkName();
                    }

                }
            }
            

            for (int i = 1; i <= component.getDataCount(542); i++)
            {
                csiGeneratoreCalore obj = (csiGeneratoreCalore)component.getObject(542, i, false);
                d = geometry.calcDist(x, y, obj.getX(drawmode), obj.getY(drawmode));
                if (d < dmin)
                {
                    dmin = d;
                    nearestObj = obj.getLinkName();
                }
            }

            for (int i = 1; i <= component.getDataCount(e_ot_type.csiColonnaMontante); i++)
            {
                csiColonnaMontante obj = (csiColonnaMontante)component.getObject(e_ot_type.csiColonnaMontante, i, false);
                d = geometry.calcDist(x, y, obj.getX(), obj.getY());
                if (d < dmin)
                {
                    dmin = d;
                    nearestObj = obj.getLinkName();
                }
            }
            if (dmin <= prec)
                return nearestObj;

            return null;
        }

        public override void checkOrigini()
        {
            string Piano = "";
            csiPiano piano = getObjPiano() as csiPiano;
            if (piano != null)
                Piano = piano.Nome;

            csiObject[] list = null;

            List<string> coll = new List<string>();
            coll.Add("(non assegnato)");

            list = component.getObjects(e_ot_type.csiColonnaMontante);
            if (list != null)
            {
                foreach (csiObject obj in list)
                    coll.Add(((csiProduct)obj).getLinkName());
            }
            list = component.getObjects(enumAPIObject.csiCollettoreAcqua);
            if (list != null)
            {
                foreach (csiObject obj in list)
                {
                    coll.Add(((csiProduct)obj).getLinkName());
                }
            }
            list = component.getObjects(542);
            if (list != null)
            {
                foreach (csiObject obj in list)
                {
                    coll.Add(((csiProduct)obj).getLinkName());
                }
            }
            list = component.getObjects(543);
            if (list != null)
            {
                foreach (csiObject obj in list)
                {
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(Piano))
                        coll.Add(((csiProduct)obj).getLinkName());
                }
            }
            list = component.getObjects(csiEntities.csiPozzettoAcquedotto);
            if (list != null)
            {
                foreach (csiObject obj in list)
                {
                    coll.Add(((csiProduct)obj).getLinkName());
                }
            }
            _ListofOrigini = coll.ToArray();
        }

        public override void checkRecapiti()
        {
            string Piano = "";
            csiPiano piano = getObjPiano() as csiPiano;
            if (piano != null)
                Piano = piano.Nome;

            csiObject[] list = null;
            List<string> coll = new List<string>();
            coll.Add("(non assegnato)");

            list = component.getObjects(411);
            if (!object.Equals(list, null))
            {
                foreach (csiObject obj in list)
                {
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(Piano))
                        coll.Add(((csiProduct)obj).getLinkName());
                }
            }
            list = component.getObjects(enumAPIObject.csiCollettoreAcqua);
            if (!object.Equals(list, null))
            {
                foreach (csiObject obj in list)
                {

                    csiCollettoreAcqua collettore = (csiCollettoreAcqua)obj;
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(Piano))
                        coll.Add(((csiProduct)obj).getLinkName());
                }
            }
            list = component.getObjects(542);
            if (!object.Equals(list, null))
            {
                foreach (csiObject obj in list)
                {
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(Piano))
                        coll.Add(((csiProduct)obj).getLinkName());
                }
            }

            list = component.getObjects(543);
            if (!object.Equals(list, null))
            {
                foreach (csiObject obj in list)
                {
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(Piano))
                        coll.Add(((csiProduct)obj).getLinkName());
                }
            }
            _ListofRecapiti = coll.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipo;Tipologia;Origine;Recapito;Stile";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            if (object.Equals(dict, null))
                dict = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;

            ac = new csiActionCommand(component,this);
            ac.bSend2obj = true;
            ac.cmd = dict.Count + 1;
            ac.bCADView = true;
            ac.icon = 1218;
            ac.ot_type = csiType();
            ac.title = "Fredda/Calda";
            ac.bRefreshView = false;
            dict.Add(ac.title, ac);
            
            return dict;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string title = component.getCommandKey(getCommands(),action);
            if (title.Equals("Fredda/Calda"))
            {
                if (Tipo.Equals(_ListofTipo[0]))
                    Tipo = _ListofTipo[1];
                else
                    Tipo = _ListofTipo[0];

                return true;
            }
            return base.ExecuteAction(sender,action, param1, param2, param3);
            
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = base.getShape2D(mode,rif);

            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)"))
            {
                if (Tipo.Equals(_ListofTipo[0]))
                {
                    csiColor color = new csiColor();
                    color.setByName("Blu");
                    shape.color = color;
                }
                else
                {
                    csiColor color = new csiColor();
                    color.setByName("Rosso");
                    shape.color = color;
                    shape.setPenStyle(PenStyle.dash);

                }
            }

            return shape;
        }

        public override csiShape3D getShape3D(csiDrawMode mode,csiRifInfo rif)
        {
            csiShape3D shape = base.getShape3D(mode,rif);

            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)"))
            {
                if (Tipo.Equals(_ListofTipo[0]))
                {
                    csiColor color = new csiColor();
                    color.setByName("Blu");
                    shape.color = color;
                }
                else
                {
                    csiColor color = new csiColor();
                    color.setByName("Rosso");
                    shape.color = color;

                }
            }

            return shape;
        }

        public override double getImpiantoProperty(string Name,int dir,ICsiElementoImpianto end)
        {
            double data = 0;
            if(Name.Equals("UCf") && Tipo.Equals(_ListofTipo[0]))
            {
                ICsiElementoImpianto recapito = getRecapito();
                if (!object.Equals(recapito, null))
                {
                    UC = recapito.getImpiantoProperty(Name, dir,end);
                    return UC;

                }
            }
            else if (Name.Equals("UCc") && Tipo.Equals(_ListofTipo[1]))
            {
                ICsiElementoImpianto recapito = getRecapito();
                if (!object.Equals(recapito, null))
                {
                    UC = recapito.getImpiantoProperty(Name, dir,end);
                    return UC;

                }
            }
            else if (Name.Equals("DH"))
            {
                double Kcw = getTipologia().getParameter("Kcw");
                if (Kcw == 0)
                    Kcw = 1;

                double Jdyn = selbeZa.libf_QBianche.calcJ(diametro / 1000, Kcw / 1000, Qo / 1000);
                double DH = Jdyn * lunghezza_calc + DHLoc;
                return DH;
            }
            return data;
        }

        public override csiObject getImpianto()
        {
            return (csiImpianto)component.getObject(csiConstants.TIPO_impianto_idrico, 1);
        }
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica verf = new csiVerificaIdraulica();
            double VMax = csiParser.resolveD(component, "ImpiantoIdrico.VmaxDir");

            if (Qo == 0)
            {
                verf.bResult = false;
                verf.status = "Portata nulla";
            }
            else if (VMax > 0 && V > VMax)
            {
                verf.bResult = false;
                verf.status = "Velocità fuori limite";
            }
            else
            {
                verf.bResult = true;
                verf.status = "Verifica soddisfatta";
            }
            setVar("Verifica", verf.status);

            return verf;
        }

        [System.ComponentModel.Description("Tipo")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "acqua fredda;acqua calda")]
        [Refresh(true, true, true)]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Portata di progetto")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [System.ComponentModel.Description("Velocità")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get
            {
                return getVarD("V");
            }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Unità di carico totali")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double UC
        {
            get { return getVarD("UC"); }
            set { setVar("UC", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("DH localizzate")]
        [System.ComponentModel.Description("Perdite di carico localizzate")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHLoc
        {
            get { return getVarD("DHLoc"); }
            set { setVar("DHLoc", value); }
        }


    }

   
#if DUPLICATE_IN_SELBEZA
    public class csiDiramazioneScarico : csiDiramazioneImpianto
    {
        public csiDiramazioneScarico(csiComponent component)
            : base(component)
        {
        }
        public csiDiramazioneScarico(csiComponent component, int index)
            : base(component,index)
        {
            init();

        }
        public csiDiramazioneScarico(csiComponent component,int index, bool bInit)
            : base(component,index)
        {
            if (bInit)
                init();            
        }

        public override void init()
        {
            base.init();
            csiEdificio.checkVani(component);


        }

        public override void setDefault()
        {
            base.setDefault();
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
            return 420;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiDiramazioneScarico elm = (csiDiramazioneScarico)csiObj;


        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.verify)
            {
                if (Origine.Equals("")) return csiCheck.getFalse("Non esiste l'origine della diramazione");
                if (Recapito.Equals("")) return csiCheck.getFalse("Non esiste il recapito della diramazione");
                if (Origine.Equals(Recapito) ) return csiCheck.getFalse("Origine e recapito della diramazione coincidono!");
                if (diametro < selbeZa.libf_QNere.getDminDiramazione(getSistema(), getVentilazioneDiramazioni())) return csiCheck.getFalse("Diametro inferiore al minimo: " + diametro +"<" + selbeZa.libf_QNere.getDminDiramazione(getSistema(), getVentilazioneDiramazioni()).ToString());
                if (diametro > selbeZa.libf_QNere.getDmaxDiramazione(getSistema(), getVentilazioneDiramazioni())) return csiCheck.getFalse("Diametro superiore al massimo: " + diametro+">"+ selbeZa.libf_QNere.getDmaxDiramazione(getSistema(), getVentilazioneDiramazioni()).ToString());
                if (pendenza == 0) return csiCheck.getFalse("Pendenza nulla");
                return csiCheck.getTrue();
            }
            else
            {
                if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                return csiCheck.getTrue();
            }
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string str = "Diramazione " + Nome + "\r\n" + Tipologia + "\r\n" + Origine + "-->" + Recapito;
            if (mode.drawmode == 0)
                str += "\r\nL=" + getLunghezza().ToString("0.##") + " m";
            else if (mode.drawmode == 4)
                str += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            str += "\r\nQ/Qmax=" + Qo.ToString("0.##")+"/"+Qmax.ToString("0.##")+" l/s";


            return str;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Lunghezza;Qo;Qmax;Stile";
            }
            return ac;
        }
        public override List<int> getTipiOrigine()
        {
            List<int> list = new List<int>();
            list.Add(411);
            list.Add(456);
            return list;
        }
        public override List<int> getTipiRecapito()
        {
            List<int> list = new List<int>();
            list.Add(418);
            list.Add(456);
            list.Add(116);
            return list;
        }

        public override List<int> getTipoElementiInterni()
        {
            List<int> list = new List<int>();
            list.Add(456);

            return list;
        }

        public override void checkOrigini()
        {
            csiObject[] list = null;
            List<string> coll = new List<string>();
            coll.Add("(non assegnato)");

            list = component.getObjects(411);
            if (!object.Equals(list, null))
            {
                foreach (csiObject obj in list)
                {
                    csiIdrosanitario pozzetto = (csiIdrosanitario)obj;
                    if ( pozzetto.getNomePiano().Equals(getNomePiano()))
                        coll.Add(pozzetto.getLinkName());
                }
            }
            list = component.getObjects(456);
            if (!object.Equals(list, null))
            {
                foreach (csiObject obj in list)
                {
                    csiRaccordoScarico curva = (csiRaccordoScarico)obj;
                    if ( curva.getNomePiano().Equals(getNomePiano()))
                        coll.Add(curva.getLinkName());
                }
            }
            _ListofOrigini = coll.ToArray();
        }

        public override void checkRecapiti()
        {
            csiObject[] list = null;
            List<string> coll = new List<string>();
            coll.Add("(non assegnato)");

            csiPiano piano = getPiano();

            list = component.getObjects(418);
            if (!object.Equals(list, null))
            {
                foreach (csiObject obj in list)
                    coll.Add(((csiProduct)obj).getLinkName());
            }
            list = component.getObjects(456);
            if (!object.Equals(list, null))
            {
                foreach (csiObject obj in list)
                {
                    csiRaccordoScarico curva = (csiRaccordoScarico)obj;
                    if (curva.getNomePiano().Equals(getNomePiano()))
                    coll.Add(curva.getLinkName());
                }
            }

            if (piano != null && piano.quota_pc<=100)
            {
                list = component.getObjects(116);
                if (!object.Equals(list, null))
                {
                    foreach (csiObject obj in list)
                        coll.Add(((csiProduct)obj).getLinkName());
                }
            }
           _ListofRecapiti = coll.ToArray();
        }



        public override string getNearestElemento(bool bLogic, int dir, double x, double y,double prec)
        {
            double d;
            double dmin = 1000000000;
            string nearestObj = null;

            for (int i = 1; i <= component.getDataCount(411); i++)
            {
                csiIdrosanitario obj = (csiIdrosanitario)component.getObject(411, i, false);

                d = geometry.calcDist(x, y, obj.getX(bLogic), obj.getY(bLogic));
                if (d < dmin)
                {
                    dmin = d;
                    nearestObj = obj.getLinkName();
                }

            }

            for (int i = 1; i <= component.getDataCount(456); i++)
            {
                csiRaccordoScarico obj = (csiRaccordoScarico)component.getObject(456, i, false);
                {
                    d = geometry.calcDist(x, y, obj.getX(bLogic), obj.getY(bLogic));
                    if (d < dmin)
                    {
                        dmin = d;
                        nearestObj = obj.getLinkName();
                    }
                }

            }

            for (int i = 1; i <= component.getDataCount(418); i++)
            {
                csiColonnaScarico obj = (csiColonnaScarico)component.getObject(418, i, false);
                d = geometry.calcDist(x, y, obj.getX(bLogic), obj.getY(bLogic));
                if (d < dmin)
                {
                    dmin = d;
                    nearestObj = obj.getLinkName();
                }
            }
            if (dmin <= prec)
                return nearestObj;
            return null;
        }

        public int getSistema()
        {
            int sistema = 1;

            string sistemaStr = csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.Sistema");
            if (sistemaStr.Equals("Sistema I"))
                sistema = 1;
            else if (sistemaStr.Equals("Sistema II"))
                sistema = 2;
            else if (sistemaStr.Equals("Sistema III"))
                sistema = 3;
            else if (sistemaStr.Equals("Sistema IV"))
                sistema = 4;
            return sistema;
        }
        public bool getVentilazioneDiramazioni()
        {
            bool bVent = false;

            string ventStr = csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.VentilazioneDiramazioni");
            if (ventStr.Equals("con ventilazione"))
                bVent = true;

            return bVent;
        }

        public override csiImpianto getImpianto()
        {
            return (csiImpianto)component.getObject(805,1);
        }
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica verf = new csiVerificaIdraulica();
            verf.Qp = Qo;
            verf.Qmax = Qmax;
            setVar("Qmax", verf.Qmax);

            verf.bResult = (verf.Qp<=verf.Qmax);
            if (verf.bResult)
                verf.status = "Verifica soddisfatta";
            else
                verf.status = "Portata di progetto maggiore della portata Max: " + verf.Qp.ToString("0.00") + ">" + verf.Qmax.ToString("0.00");

            setVar("verifica", verf.status);

            return verf;
        }

        public double calcQmax()
        {
            double Qmax = selbeZa.libf_QNere.calcQmaxDiramazioneSV(diametro, getSistema(), getVentilazioneDiramazioni());

            return Qmax;
        }
        [System.ComponentModel.Description("Pendenza [%]")]
        [System.ComponentModel.Category("C) Geometria")]
        public double pendenza
        {
            get { return getVarD("pendenza"); }
            set { setVar("pendenza", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Portata di progetto")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Capacità idraulica massima")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            
            get { return setVarD("Qmax", calcQmax()); }
        }

    }
#endif



#if DUPLICATE_IN_SELBEZA
    public class csiDiramazioneVentilazioneSecondaria : csiElement
    {
        public csiDiramazioneVentilazioneSecondaria(csiComponent component)
            : base(component)
        {

        }
        public csiDiramazioneVentilazioneSecondaria(csiComponent component,int index)
            : base(component,index)
        {
            init();
   
        }
        public override void init()
        {
            base.init();
            
            DataTable tab = component.getDataTable(400);
        }


        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "DiramazioneVentilazioneSecondaria";
        }

        public override string objectListName()
        {
            return "Diramazioni di Ventilazioni Secondarie";
        }

        public override int csiType()
        {
            return 421;
        }
        public override int csiParent()
        {
            return 400;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Piano","Nome"};
        }
        public override string getBlockRef(int mode)
        {
            if (mode == -1)
                return "VUOTO";
            else if (mode == 0)
                return component.getBlocksPath() + "tubaz.dwg";
            else
                return "";
        }
        public override int getIcon(int mode)
        {
            if (mode == 1)
                return 1020;
            return 1020;
        }
        public override csiShape2D getShape2D(csiDrawMode mode,csiRifInfo rif)
        {
            csiShape3D.face3D f = new csiShape3D.face3D();
            f.fill = getBlockRef(-1);

            coords = loadCoords();
            for (int i = 1; i <= coords.Length; i++)
            {
                f.points.Add(new point3D(coords[i - 1].x, coords[i - 1].y, 1));
            }
            csiShape2D sh = new csiShape2D();
            sh.tooltip = "Tubazione " + Nome;
            sh.ot_type = csiType();
            sh.objID = ID;
            sh.setPolyline(f.fill, csiColor.foreground, f.points.ToArray(), false, 0, "");
            return sh;
        }

        public override void draw(csiDrawMode mode)
        {
            mode.cadView.setTooltip("Tubazione" + ID);
            mode.cadView.setLink(csiType(), index);
            mode.cadView.addBlock3d(X, Y, 0, getBlockRef(0), 0.1, 0.1, 0, "",false);
            mode.cadView.changeLayer("0");
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            base.newGraphObject(req);

            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 16;
            ac.target = req.cadview;
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            
            ac.csiObj.setDefault();
            ac.csiObj.setVar("Nome", ac.csiObj.getVarI("ID"));
            ac.csiObj.setVar("Piano", component.getObject(400, component.getCurrentObject(400)).getVarS("Nome"));
            ac.ot_type = csiType();
            ac.component = component;
            if (!object.Equals(component.handleCommand(ac), null))
            {
                return false;
            }
            return true;
        }

        [System.ComponentModel.Description("Piano")]
        [System.ComponentModel.Category("Posizione")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Piano.Nome")]
        public string Piano
        {
            get 
            {
                string _x = getVarS("Piano");
                string x = "";
                if (_x != null)
                {
                    x = _x;
                }
                return x;
            }
            set { setVar("Piano", value); }
        }

        [System.ComponentModel.Description("Coordinata X")]
        [System.ComponentModel.Category("Posizione")]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [System.ComponentModel.Description("Coordinata Y")]
        [System.ComponentModel.Category("Posizione")]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        [System.ComponentModel.Description("Lunghezza")]
        [System.ComponentModel.Category("Geometria")]
        public double Lunghezza
        {
            get
            {
                double lung = getLunghezza();
                if (lung!=0) return lung;
                return getVarD("Lunghezza");
            }
            set {
                double lung = getLunghezza();
                if (lung != 0) setVar("Lunghezza", lung);
                else setVar("Lunghezza", value); 
            }
        }

        public class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Vano"))
                    return new StandardValuesCollection(csiEdificio._ListofVani);
                else
                    return null;

            }
        }
    }    
#endif
}
