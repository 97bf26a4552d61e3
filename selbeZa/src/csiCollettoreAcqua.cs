using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Imaging;
using selbeZa.core;

namespace selbeZa
{
#if DUPLICATE_IN_SELBEZA
    public class csiDiramazioneTermico : csiDiramazioneImpianto
    {
        public static string[] _ListofTipo =
            {"mandata/ritorno", "mandata", "ritorno"};

        public csiDiramazioneTermico(csiComponent component) : base(component)
        {
        }

        public csiDiramazioneTermico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiDiramazioneTermico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            // Inizializzazione parametri da database
            base.init();
            // Aggiorna/verifica i vani
            selbeZa.csiEdificio.checkVani(component);
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        // Dati di identificazione oggetto! Richiedono override
        public override string objectName()
        {
            return "DiramazioneTermico";
        }

        public override string objectListName()
        {
            return "Diramazioni impianto termico";
        }

        public override int csiType()
        {
            return (int) enumAPIObject.csiDiramazioneTermico;
        }

        public override int csiParent()
        {
            return (int) enumAPIObject.csiImpiantoTermico;
        }

        public override List<int> getTipiOrigine()
        {
            var tipi = new List<int>();
            tipi.Add((int) enumAPIObject.csiRaccordoTermico);
            tipi.Add((int) enumAPIObject.csiModuloTermico);
            tipi.Add((int) enumAPIObject.csiCollettoreTermico);
            tipi.Add((int) enumAPIObject.csiValvolaTermica);
            tipi.Add((int) enumAPIObject.csiDiramazioneGenerica);
            return tipi;
        }

        public override List<int> getTipiRecapito()
        {
            var tipi = new List<int>();
            tipi.Add((int) enumAPIObject.csiRaccordoTermico);
            tipi.Add((int) enumAPIObject.csiCollettoreTermico);
            tipi.Add((int) enumAPIObject.csiDiramazioneGenerica);
            tipi.Add((int) enumAPIObject.csiCircuitoTermico);
            tipi.Add((int) enumAPIObject.csiValvolaTermica);
            tipi.Add((int) enumAPIObject.csiModuloTermico);
            return tipi;
        }

        public override List<int> getTipoElementiInterni()
        {
            var tipi = new List<int>(); 
            tipi.Add((int)enumAPIObject.csiValvolaTermica);
            tipi.Add((int)enumAPIObject.csiTrattoTermico); // Elementi interni!!!
            return tipi; 
        }

        // Tooltips
        public override string getTooltip(csiDrawMode mode)
        {
            var strTooltip = "Diramazione " + Nome;
            strTooltip += "\r\n" + Tipologia;
            strTooltip += "\r\n" + Origine + "-->" + Recapito;
            strTooltip += "\r\nL=" + getLunghezza().ToString("0.##") + " cm";
            strTooltip += "\r\nG=" + G.ToString("0.##") + " l/h" + " DH=" + DH.ToString("0.##") + " kPa" + " DH/m=" + DH_m.ToString("0.##") + " kPa/m";
            if (La > 0 || csiLoc > 0 || Kv > 0)
            {
                strTooltip += "\r\n";
                if (La > 0) strTooltip += " La=" + La.ToString("0.##");
                if (csiLoc > 0) strTooltip += " csi=" + csiLoc.ToString("0.##");
                if (Kv > 0) strTooltip += " Kv=" + Kv.ToString("0.##");
            }
            return strTooltip;
        }

        // Verifica/calcolo interno
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.verify)
            {
                var EPS = getTipologia().getParameter("Kcw");
                if(EPS <=0 || EPS>1)
                    return csiCheck.getFalse("Valore della scabrezza non corretto ]0;1]: " + EPS.ToString("0.##"));
                else if(EPS>0.2)
                    return csiCheck.getFalse("Attenzione tubazione ad alta rugosità eps > 0.2 mm: " + EPS.ToString("0.##"));
                else return base.getCheck(mode);
            }
            else
                return base.getCheck(mode);
        }

        // Routine per la copia
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            var d = (csiDiramazioneTermico) csiObj;
            Tipo = d.Tipo;
            setVar("G", d.G);
            setVar("T", d.T);
            La = d.La;
            csiLoc = d.csiLoc;
            Kv = d.Kv;
        }

        //Routine per il reset dei risultati
        public override void initResult()
        {
            setVar("G", 0);
            setVar("V", 0);
            setVar("DH", 0);
            setVar("DH_m", 0);
            setVar("T", 0);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, selbeZa.core.csiRifInfo rif)
        {
            var shape = base.getShape2D(mode, rif);
            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)"))
            {
                if (Tipo.Equals(_ListofTipo[0])) // mandata/ritorno
                {
                    // - Grigio
                    var color = new selbeZa.core.csiColor();
                    color.setByName("Grigio");
                    shape.color = color;
                }
                else if (Tipo.Equals(_ListofTipo[1])) // mandata
                {
                    // rosso
                    var color = new selbeZa.core.csiColor();
                    color.setByName("Rosso");
                    shape.color = color;
                }
                else
                {
                    // blu
                    var color = new selbeZa.core.csiColor();
                    color.setByName("Blu");
                    shape.color = color;
                    shape.setPenStyle(PenStyle.dash);
                }
            }

            return shape;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, selbeZa.core.csiRifInfo rif)
        {
            var shape = base.getShape3D(mode, rif);
            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)"))
            {
                if (Tipo.Equals(_ListofTipo[0])) // mandata/ritorno
                {
                    // - Grigio
                    var color = new selbeZa.core.csiColor();
                    color.setByName("Grigio");
                    shape.color = color;
                }
                else if (Tipo.Equals(_ListofTipo[1])) // mandata
                {
                    // rosso
                    var color = new selbeZa.core.csiColor();
                    color.setByName("Rosso");
                    shape.color = color;
                }
                else
                {
                    // blu
                    var color = new selbeZa.core.csiColor();
                    color.setByName("Blu");
                    shape.color = color;
                }
            }

            return shape;
        }

        // Gestione dei collegamenti di origine/recapito tra gli oggetti
        public override void checkOrigini()
        {
            var strPiano = "";
            var piano = getPiano();
            if (piano != null) strPiano = piano.Nome;
            csiObject[] objects = null;
            var strList = new List<string>();
            strList.Add("(non assegnato)");
            objects = component.getObjects((int) enumAPIObject.csiModuloTermico);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    strList.Add(((csiModuloTermico) o).getLinkName());
            objects = component.getObjects((int) enumAPIObject.csiCollettoreTermico);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    strList.Add(((csiCollettoreTermico) o).getLinkName());
            objects = component.getObjects((int) enumAPIObject.csiRaccordoTermico);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    strList.Add(((csiRaccordoTermico) o).getLinkName());
            objects = component.getObjects((int) enumAPIObject.csiValvolaTermica);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(strPiano)) strList.Add(((csiValvolaTermica) o).getLinkName());
            objects = component.getObjects((int) enumAPIObject.csiDiramazioneGenerica);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(strPiano))
                        strList.Add(((csiDiramazioneGenerica) o).getLinkName());
            _ListofOrigini = strList.ToArray();
        }

        public override void checkRecapiti()
        {
            var strPiano = "";
            var piano = getPiano();
            if (piano != null) strPiano = piano.Nome;
            csiObject[] objects = null;
            var strList = new List<string>();
            strList.Add("(non assegnato)");
            objects = component.getObjects((int) enumAPIObject.csiDiramazioneGenerica);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(strPiano))
                        strList.Add(((csiDiramazioneGenerica) o).getLinkName());
            objects = component.getObjects((int) enumAPIObject.csiCircuitoTermico);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(strPiano))
                        strList.Add(((csiCircuitoTermico) o).getLinkName());

            objects = component.getObjects((int) enumAPIObject.csiCollettoreTermico);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(strPiano))
                        strList.Add(((csiCollettoreTermico) o).getLinkName());
            objects = component.getObjects((int) enumAPIObject.csiRaccordoTermico);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    strList.Add(((csiRaccordoTermico) o).getLinkName());
            objects = component.getObjects((int) enumAPIObject.csiModuloTermico);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    strList.Add(((csiModuloTermico) o).getLinkName());
            objects = component.getObjects((int) enumAPIObject.csiValvolaTermica);
            if (!Equals(objects, null))
                foreach (var o in objects)
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(strPiano))
                        strList.Add(((csiValvolaTermica) o).getLinkName());
            _ListofRecapiti = strList.ToArray();
        }

        /// <summary>
        /// Restituisce la lunghezza per il calcolo idraulico (raddoppia se tipo = A/R)
        /// </summary>
        /// <returns></returns>
        public override double getLunghezza()
        {
            var L = base.getLunghezza();
            if (!Tipo.Contains('/')) return L;
            else return L * 2.0;
        }


        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            var Hc = 0.0;
            if (Name.Equals("G")) // Portata
            {
                if (Tipo.Equals("ritorno")==false)  // Mandata
                {
                    var next = getRecapito();
                    if (!Equals(next, null))
                    {
                        if (next.csiType() == (int) enumAPIObject.csiValvolaTermica)
                            csiRaccordoTermico._temperatura = T;
                        else if (next.csiType() == (int) enumAPIObject.csiModuloTermico)
                            ((csiObject) next).setVar("T", T); // Imposto la temperatura per calcolo idraulico circuito
                        setVar("G", next.getImpiantoProperty(Name, 1, end));
                        return G;
                    }
                }
                else
                {
                    var previous = getOrigine();
                    if (!Equals(previous, null))
                    {
                        if (previous.csiType() == (int) enumAPIObject.csiValvolaTermica)
                            csiRaccordoTermico._temperatura = T;
                        else if (previous.csiType() == (int) enumAPIObject.csiModuloTermico)
                            ((csiObject) previous).setVar("T", T);// Imposto la temperatura per calcolo idraulico circuito
                        setVar("G", previous.getImpiantoProperty(Name, -1, end));
                        return G;
                    }
                } 
            } else if (Name.Equals("Q"))
            {
                if (Tipo.Equals("ritorno") == false)  // Mandata
                {
                    var next = getRecapito();
                    if (!Equals(next, null))
                    {
                        return 0;
                    }
                }
                else
                {
                    var previous = getOrigine();
                    if (!Equals(previous, null))
                    {
                        return 0;
                    }
                }
            }
            else if (Name.Equals("DH") && dir == 0)
            {
                return DH;
            }
            else if (Name.Equals("Hct") && dir > 0)
            {
                // Perdita pari alla propria maggiorato della perdita a valle
                Hc = DH;
                var next = getRecapito();
                if (!Equals(next, null))
                {
                    if (next.getLinkName() == end.getLinkName()) Hc += next.getImpiantoProperty(Name, 0, end); // Elemento terminale
                    else
                    {
                        if ((next.csiType()==(int) enumAPIObject.csiModuloTermico) ||
                            (next.csiType()== (int) enumAPIObject.csiCollettoreTermico)) return Hc; // Inutile continuare
                        Hc += next.getImpiantoProperty(Name, dir, end);
                    }
                }
            }
            else if (Name.Equals("Hct") && dir < 0)
            {
                // Perdita pari alla propria maggiorato della perdita a valle
                Hc = DH;
                var previous = getRecapito();
                if (!Equals(previous, null))
                {
                    if (previous.getLinkName() == end.getLinkName()) Hc += previous.getImpiantoProperty(Name, 0, end); // Elemento terminale
                    else
                    {
                        if ((previous.csiType() == (int)enumAPIObject.csiModuloTermico)) return Hc; // Inutile continuare
                        Hc += previous.getImpiantoProperty(Name, dir, end);
                    }
                }
            }
            if (Hc>0) component.addLog(getLinkName() + ": " + Hc.ToString("0.##"), 2);
            return Hc;
        }

        public override csiImpianto getImpianto()
        {
            return (csiImpianto) component.getObject((int) enumAPIObject.csiImpianto, 1);
        }

        // Verifica della diramazione in base ai dati di input
        public override csiVerifica getVerifica(int mode)
        {
            var vResult = new csiVerificaIdraulica();
            var Vm = csiParser.resolveD(component, "ImpiantoTermico.Vmax_dir");
            var rm = csiParser.resolveD(component, "ImpiantoTermico.rmax_dir");
            if (G == 0)
            {
                vResult.bResult = false;
                vResult.status = "Portata nulla";
            }
            else if (Vm>0 && V > Vm)
            {
                vResult.bResult = false;
                vResult.status = "Velocità fuori limite " + V.ToString("0.##") + ">" + Vm.ToString("0.##");
            }
            else if (rm>0 && DH_m > rm)
            {
                vResult.bResult = false;
                vResult.status = "Perdita distribuita unitaria fuori limite " + DH_m.ToString("0.##") + ">" + rm.ToString("0.##");
            }
            else
            {
                vResult.bResult = true;
                vResult.status = "Verifica soddisfatta";
            }
            setVar("Verifica", vResult.status);
            return vResult;
        }

        // Perdita localizzata: csi*ro*V^2/2g
        public double calc_csiLoc(double csi)
        {
            var ro = selbeZa.core.H2O.ro(T);
            return csi * ro * V * V / 19.62;
        }

        // Perdite localizzate degli elementi posizionati sulla diramazione
        public double calc_DHa()
        {
            double csiTot = 0;
            double Hc = 0;
            var objects = component.getObjects((int)enumAPIObject.csiTrattoTermico, "TipoPos", "DiramazioneTermico", "NomePos", Nome, false);
            if (!Equals(objects, null))
            {
                foreach (var o in objects)
                {
                    csiTot += o.getVarD("csiLoc");
                    Hc += o.getVarD("HLoc");
                }
            }
            objects = component.getObjects((int)enumAPIObject.csiValvolaTermica, "TipoPos", "DiramazioneTermico", "NomePos", Nome, false);
            if (!Equals(objects, null))
            {
                foreach (var o in objects)
                {
                    csiTot += o.getVarD("csiLoc");
                    Hc += o.getVarD("HLoc");
                }
            }
            return Hc + calc_csiLoc(csiTot);
        }

        #region Parametri del modello
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "A/R;andata;ritorno")]
        [Refresh(true, true, true)]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza aggiuntiva")]
        [Description("Lunghezza aggiuntiva equivalente per il calcolo delle perdite di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double La
        {
            get { return getVarD("La"); }
            set { setVar("La", value); }
        }

        [DisplayName("Coeff. perdita localizzata")]
        [Description("Coefficiente di perdita localizzata\r\nL'effettiva perdita verrà calcolata con la formula DH=csiLoc*V^2/2g")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double csiLoc
        {
            get { return getVarD("csiLoc"); }
            set { setVar("csiLoc", value); }
        }

        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Coefficiente volumetrico valvole")]
        [Description("Coefficiente volumetrico valvole sulla diramazione")]
        [Category("D) Calcolo")]
        public double Kv
        {
            get { return getVarD("Kv"); }
            set { setVar("Kv", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }

        [DisplayName("Portata")]
        [SdM(uSdM.litri_h, uSdM.litri_h)]
        [Description("Portata circolante")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G
        {
            get { return getVarD("G"); }
        }

        [DisplayName("Temperatura media")]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura media del fluido nella diramazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double T
        {
            get { return getVarD("T"); }
        }

        [SdM(uSdM.kPa, uSdM.kPa)]
        [Decimal(4)]
        [DisplayName("Perdita totale a metro")]
        [Description("Perdita di carico totale a metro nella diramazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH_m
        {
            get { return getVarD("DH_m"); }
        }

        [SdM(uSdM.kPa, uSdM.kPa)]
        [Decimal(4)]
        [DisplayName("Perdita totale")]
        [Description("Perdita di carico totale nella diramazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH
        {
            get { return getVarD("DH"); }
        }
        #endregion
    }
#endif

#if DUPLICATE_IN_SELBEZA
    public class csiCollettoreTermico : csiCollettoreImpianto
    {

        public csiCollettoreTermico(csiComponent component) : base(component)
        {
        }

        public csiCollettoreTermico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCollettoreTermico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            // Inizializzazione parametri da database
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CollettoreTermico";
        }

        public override string objectListName()
        {
            return "CollettoriTermico";
        }

        public override int csiType()
        {
            return (int)enumAPIObject.csiCollettoreTermico;
        }

        public override int getIcon(int mode)
        {
            return 1090;
        }

        public override string getLinkName()
        {
            return "CollettoreT." + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            var strTooltip = "Collettore." + Nome;
            if (TipoPos.Equals("Piano")) // Piano 
                strTooltip += " (su piano)";
            else if (TipoPos.Equals("Vano")) // Vano 
                strTooltip += " (su vano)";
            strTooltip += "\r\n" + getTipologia().Nome + " (" + getTipologia().Descrizione + ")";
            strTooltip += "\r\nG=" + G.ToString("0.##") + "l/h";
            strTooltip += "\r\nDHc=" + DHc.ToString("0.##") + " DHprg=" + DHprg.ToString("0.##") + " kPa";
            return strTooltip;
        }

        public override int getTipoDiramazione()
        {
            return (int)enumAPIObject.csiDiramazioneTermico;
        }

        // Routine per la copia
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            var d = (csiCollettoreTermico)csiObj;
            DHprg = d.DHprg;
        }

        // Verifica/calcolo interno
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.verify)
            {
                var dT = Tm - Tr;
                if (Tm < 30 || Tm > 90)
                    return csiCheck.getFalse("Valore della temperatura di mandata del collettore fuori limite: " + Tm.ToString("0.##"));
                else if (Tr < 30 || Tr > 90)
                    return csiCheck.getFalse("Valore della temperatura di ritorno del collettore fuori limite: " + Tr.ToString("0.##"));
                else if (dT <= 0 || dT >= 50)
                    return csiCheck.getFalse("Valore della DT di progetto fuori limite: " + dT.ToString("0.##"));
                else return base.getCheck(mode);
            }
            else
                return base.getCheck(mode);
        }

        // Rotuina per il reset dei parametri
        public override void initResult()
        {
            setVar("G", 0);
            setVar("DHc", 0);
            setVar("DHmax", 0);
        }

        #region Funzioni del modello
        public double calc_Ha()
        {
            double Hc = 0;
            var objects = component.getObjects((int)enumAPIObject.csiTrattoTermico, "TipoPos", "CollettoreTermico", "NomePos", Nome, false);
            if (!Equals(objects, null))
            {
                foreach (var o in objects)
                    Hc += o.getVarD("HLoc");
            }
            return Hc; // Perdita localizzata collettore
        }

        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            var Hc = 0.0;
            if (Name.Equals("G")) return G;
            if (Name.Equals("Hct") && dir>0)
            {
            }
            else if (Name.Equals("Hct") && dir<0)
            {
                var next = (csiDiramazioneTermico)component.getObject((int)enumAPIObject.csiDiramazioneTermico, "Origine", getLinkName(), "Tipo", "ritorno");
                if (!Equals(next, null))
                    Hc += next.getImpiantoProperty(Name, dir, end);
            }
            else if (Name.Equals("Hct"))
            {
                // Not used
            }

            if (Hc > 0) component.addLog(getLinkName() + ": " + Hc.ToString("0.##"), 2);
            return Hc;
        }

        public override ICsiElementoImpianto getImpiantoNext()
        {
            return (ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Origine", getLinkName(), "Tipo", "ritorno");
        }

        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Recapito", getLinkName(), "Tipo", "mandata");
        }
        #endregion

        #region Parametri del modello
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura di mandata")]
        [Description("Temperatura di mandata ai circuito")]
        [Category("D) Calcolo")]
        public double Tm
        {
            get { return getVarD("Tm"); }
            set { setVar("Tm", value); }
        }

        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura di ritorno")]
        [Description("Temperatura di ritorno dai circuiti")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tr
        {
            get { return getVarD("Tr"); }
            set { setVar("Tr", value); }
        }

        [SdM(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita di progetto")]
        [Description("Perdita di carico di progetto relativa ai circuiti")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHprg
        {
            get { return getVarD("DHprg"); }
            set { setVar("DHprg", value); }
        }

        [Description("Generatore di riferimento")]
        [Category("D) Calcolo")]
        public string Generatore
        {
            get { return getVarS("Generatore"); }
        }

        [Description("Numero di circuiti")]
        [Category("D) Calcolo")]
        public int Circuiti
        {
            get { return getVarI("Circuiti"); }
        }

        [SdM(uSdM.litri_h, uSdM.litri_h)]
        [DisplayName("Portata")]
        [Description("Portata totale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G
        {
            get { return getVarD("G"); }
        }

        [SdM(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita nei circuiti")]
        [Description("Perdita di carico totale relativa ai circuiti")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHc
        {
            get { return getVarD("DHc"); }
        }

        [SdM(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita dal generatore")]
        [Description("Perdita di carico massima fino al generatore")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHmax
        {
            get { return getVarD("DHmax"); }
        }
        #endregion
    }
#endif

    public class csiCollettoreAcqua : csiCollettoreImpianto
    {
        public csiCollettoreAcqua(csiComponent component) : base(component)
        {
        }

        public csiCollettoreAcqua(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCollettoreAcqua(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            // Inizializzazione parametri da database
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CollettoreAcqua";
        }

        public override string objectListName()
        {
            return "CollettoriAcqua";
        }

        public override int csiType()
        {
            return enumAPIObject.csiCollettoreAcqua;
        }

        public override int getIcon(int mode)
        {
            return 1090;
        }

        public override string getLinkName()
        {
            return objectName() + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            var strTooltip = "Collettore " + Nome;
            if (TipoPos.Equals("Piano")) // Piano 
                strTooltip += " (sul piano)";
            else if (TipoPos.Equals("Vano")) // Vano 
                strTooltip += " (sul vano)";
            strTooltip += "\r\nUCf=" + UCf.ToString("0.##") + " UCc=" + UCc.ToString("0.##");
            return strTooltip;
        }

        public override int getTipoDiramazione()
        {
            return enumAPIObject.csiDiramazioneAcqua;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            var d = (csiCollettoreAcqua)csiObj;
            Qo = d.Qo;
            UCf = d.UCf;
            UCc = d.UCc;
        }

        // Verifiche per personalizzare la colonna Columns per la wizard degli id
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == enumActionCommand.SelectWizard)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Stile";
            }

            return ac;
        }
        #region Funzioni del modello
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            csiObject[] objects = null;
            if (Name.Equals("UCf"))
            {
                UCf = 0.0;
                objects = component.getObjects(enumAPIObject.csiDiramazioneAcqua, "Origine", getLinkName(), "Tipo", "acqua fredda" , true);
                if (!Equals(objects, null))
                {
                    foreach (var o in objects)
                        UCf = UCf + ((csiDistributionFlowElement)o).getImpiantoProperty(Name, dir, end);
                }
                return UCf;
            }
            else if (Name.Equals("UCc"))
            {
                UCc = 0.0;
                objects = component.getObjects(enumAPIObject.csiDiramazioneAcqua, "Origine", getLinkName(), "Tipo", "acqua calda" , true);
                if (!Equals(objects, null))
                {
                    foreach (var o in objects)
                        UCc = UCc + ((csiDistributionFlowElement)o).getImpiantoProperty(Name, dir, end);
                }
                return UCc;
            }
            return 0;
        }
        #endregion
        #region Parametri del modello

        [Description("Tipo")]
        [Category("A) Generale")]
        public string Tipo
        {
            get
            {
                var f = getTipologia();
                if (!Equals(f, null))
                    return setVarS("Tipo", getTipologia().getParameterS("ca_tipo"));
                else
                    return setVarS("Tipo", "singolo");
            }
        }

        [Description("Numero di uscite")]
        [Category("A) Generale")]
        public int Uscite
        {
            get
            {
                var f = getTipologia();
                if (!Equals(f, null))
                    return setVarI("Uscite", getTipologia().getParameterI("ca_uscite"));
                else
                    return setVarI("Uscite", 8);
            }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Unità di carico fredde")]
        [Category("D) Calcolo")]
        public double UCf
        {
            get { return getVarD("UCf"); }
            set { setVar("UCf", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Unità di carico calde")]
        [Category("D) Calcolo")]
        public double UCc
        {
            get { return getVarD("UCc"); }
            set { setVar("UCc", value); }
        }

        #endregion
    }
}
