#define _COL3D
using DocumentFormat.OpenXml.Bibliography;
using selneNor.core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using suPrimitive = selneNor.core.uSdM;
#if _COL3D
using Col3D.ClassHelperEx;
using Color = System.Drawing.Color;
#endif
namespace selneNor{
  public  class csiFascioCaviElettrico : csiObject{
    public csiFascioCaviElettrico(csiComponent component) : 
      base(component) {
    }
    public csiFascioCaviElettrico(csiComponent component, int index) : 
      base(component, index) {
        init();
      }
    public csiFascioCaviElettrico(csiComponent component, int index, bool bInit) : 
      base(component, index) {
        if (bInit) init();
      }
    public override void init() {
      base.init();
    }
    public override void setDefault() {
      base.setDefault();
      copyFrom(component.getObject(csiType()));
      Codice = component.getNextName(csiType(), "Codice", "");
    }
    public override string objectName() {
      return "FascioCaviElettrico";
    }
    public override string objectListName() {
      return "Cavi";
    }
    public override int csiType() {
      return 598;
    }
    public override string getLinkName() {
      return "Cavo." + Codice;
    }
    public override int getIcon(int mode) {
      return 1275;
    }
    public override string getTooltip(csiDrawMode drawmode) {
      string ret = "Cavo."+  Codice;
      return ret;
    }
    public override csiCheck getCheck(checkMode mode) {
      if (mode == checkMode.insert && component.getDataCount(csiType(), "Codice", Codice) > 0)
        return csiCheck.getFalse("Codice già utilizzato");
      else if (Codice.Equals(""))
        return csiCheck.getFalse("Codice non assegnato");
      else return csiCheck.getTrue();
    }
    public override void copyFrom(csiObject csiObj) {
      base.copyFrom(csiObj);
      csiFascioCaviElettrico o = (csiFascioCaviElettrico)csiObj;
    }
    public static csiFascioCaviElettrico add(csiComponent component, string Posizione, string Tipologia) {
      csiFascioCaviElettrico o = (csiFascioCaviElettrico)component.getObject(598, 0);
      o.createDataRow();
      o.setDefault();
      o.Tipologia = Tipologia;
      o.Posizione = Posizione;
      csiDiramazioneElettrico d = (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
      if (d != null) {
        ICsiElementoImpianto eImp = d.getOrigine();
        if (eImp != null) {
          csiObject oGeo = component.getElementByLinkName(eImp.csiType(), eImp.getLinkName());
          if (oGeo != null)
            if (oGeo.csiType() == 502 ||
              oGeo.csiType() == 505) {
              csiObject[] objs = component.getObjects(
                534, "Alloggiamento", oGeo.getLinkName());
              if (objs != null)
                o.Origine = objs[0].getLinkName();
            }
        }
        eImp = d.getRecapito();
        if (eImp != null) {
          csiObject oGeo = component.getElementByLinkName(eImp.csiType(), eImp.getLinkName());
          if (oGeo != null)
            if (oGeo.csiType() == 502 ||
              oGeo.csiType() == 504) {
              csiObject[] objs = component.getObjects(
                534, "Alloggiamento", oGeo.getLinkName());
              if (objs != null)
                o.Recapito = objs[0].getLinkName();
            }
        }
      }
      component.addNewObject(o);
      return o;
    }
    public override Dictionary<string, csiActionCommand> getCommands() {
      Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();
      csiActionCommand act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi cavo standard";
      act.icon = 1275;
      act.bDataListView = true;
      list.Add(act.title, act);
      return list;
    }
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
      string key = component.getCommandKey(getCommands(), action);
      if (key.Contains("standard")) {
        csiObject o = component.getCurrentObject2(599);
        if(o != null)
        add(component, o.getLinkName(), "Cavo15");
      }
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    public csiDiramazioneElettrico  getDiramazione() {
      return (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
    }
    public int getContattoOrigine() {
      if (ContattoOrigine.Equals(""))
        return 0;
      else return Convert.ToInt16(ContattoOrigine);
    }
    public int getContattoRecapito() {
      if (ContattoRecapito.Equals(""))
        return 0;
      else return Convert.ToInt16(ContattoRecapito);
    }
    public double getLunghezza() {
      csiDiramazioneElettrico d = getDiramazione();
      if (d != null) return Math.Round(d.getLunghezza(),0);
      return 0;
    }
    public double getDiametro() {
      csiTipologia tip = component.getTipologia(Tipologia, true);
      if (tip != null) return tip.Forma2D.getDiametro(uSdM_L.m);
      return 0;
    }
    public double getArea() {
      csiTipologia tip = component.getTipologia(Tipologia, true);
      if (tip != null) return tip.getParameter("Sezione");
      return 0;
    }
    #region property
    [DescriptionAttribute("Codice"),
    CategoryAttribute("A) Generale"), Position(1, 1, 1)]
    public string Codice {
      get { return getVarS("Codice"); }
      set {
        if (checkPrimaryKey("Codice", value))
          setVar("Codice", value);
        else showPrimaryKey("Codice");
      }
    }

    [global::System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
    [DescriptionAttribute("Tipologia"), CategoryAttribute("A) Generale")]
    public string Tipologia {
      get { return getVarS("Tipologia"); }
      set { setVar("Tipologia", value); }
    }
    [global::System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
    [DescriptionAttribute("Posizione"), CategoryAttribute("A) Generale")]
    public string Posizione {
      get { return getVarS("Posizione"); }
      set { setVar("Posizione", value); }
    }
    [global::System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
    [DescriptionAttribute("Origine"), CategoryAttribute("A) Generale")]
    public string Origine {
      get { return getVarS("Origine"); }
      set { setVar("Origine",value); }
    }
    [global::System.ComponentModel.DisplayName("Contatto origine"),
    global::System.ComponentModel.DescriptionAttribute("Indica il contatto nel dispositivo di origine, dipende dal dispositivo\nper i morsetti un numero"),
     CategoryAttribute("A) Generale")]
    public string ContattoOrigine {
      get { return getVarS("ContattoOrigine"); }
      set { setVar("ContattoOrigine", value); }
    }
    [global::System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
    [DescriptionAttribute("Recapito"), CategoryAttribute("A) Generale")]
    public string Recapito {
      get { return getVarS("Recapito"); }
      set { setVar("Recapito", value); }
    }
    [global::System.ComponentModel.DisplayName("Contatto recapito"),
    global::System.ComponentModel.DescriptionAttribute("Indica il contatto nel dispositivo di recapito, dipende dal dispositivo\nper i morsetti un numero"),
     CategoryAttribute("A) Generale")]
    public string ContattoRecapito {
      get { return getVarS("ContattoRecapito"); }
      set { setVar("ContattoRecapito", value); }
    }

    [global::System.ComponentModel.DescriptionAttribute("Circuito di appartenenza impostato in automatico dopo il calcolo"),
    CategoryAttribute("D) Calcolo")]
    public string Circuito {
      get {
        return getVarS("Circuito");
      }
    }

    [SdM(suPrimitive.W, suPrimitive.W),
    global::System.ComponentModel.DisplayName("Potenza"),
    global::System.ComponentModel.DescriptionAttribute("Potenza di dimensionamento"),
     CategoryAttribute("D) Calcolo"),
     TypeConverter(typeof(selneNorDoubleConverter))]
    public double Pd {
      get {
        return getVarD("Pd");
      }
    }
    [SdM(suPrimitive.amp, suPrimitive.amp),
    global::System.ComponentModel.DisplayName("Corrente di impiego"),
    global::System.ComponentModel.DescriptionAttribute("Corrente di impiego"),
     CategoryAttribute("D) Calcolo"),
     TypeConverter(typeof(selneNorDoubleConverter))]
    public double Ib {
      get {
        return getVarD("Ib");
      }
    }
    [SdM(suPrimitive.mmq, suPrimitive.mmq),
    global::System.ComponentModel.DisplayName("Area"),
    global::System.ComponentModel.Description("Area della sezione"),
     Category("D) Calcolo"),
     TypeConverter(typeof(selneNorDoubleConverter))]
    public double Area {
      get { return setVarD("Area", getArea()); }
    }
    [SdM(suPrimitive.V, suPrimitive.V),
    global::System.ComponentModel.DisplayName("Caduta di tensione"),
    global::System.ComponentModel.DescriptionAttribute("Caduta di tensione"),
     CategoryAttribute("D) Calcolo"),
     TypeConverter(typeof(selneNorDoubleConverter))]
    public double DVc {
      get {
        return getVarD("DVc");
      }
    }
    #endregion
    #region find
    public override  string find(object sender, string varname, string value) {
      if (varname.Equals("Tipologia")) {
        csiTipologia itm = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie,
          this, "Seleziona tipologia", 208, "Categoria='Materiali.impiantoBT.cavi'", true);
        if (!object.Equals(itm, null))
          return itm.Nome;
        return "";
      }
      else if (varname.Equals("Posizione")) {
        csiDiramazioneElettrico  itm = (csiDiramazioneElettrico )csiActionCommand.SelectByListEditor(component,
          this, "Seleziona elemento", 599, "", true);
        if (!object.Equals(itm, null))
          return itm.getLinkName();
        return "";
      } else if (varname.Equals("Origine")) {
        csiDiramazioneElettrico d = (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
        csiDispositivoElettrico itm = null;
        string filter = "";
        if (d != null) {
          ICsiElementoImpianto eImp = d.getOrigine();
          if (eImp != null) {
            csiObject oGeo = component.getElementByLinkName(eImp.csiType(), eImp.getLinkName());
            if (oGeo != null)
              filter = "Alloggiamento='" + oGeo.getLinkName() + "'";
          }
        }
        itm = (csiDispositivoElettrico)csiActionCommand.SelectByListEditor(component,
          this, "Seleziona elemento", 534, filter, true);
        if (!object.Equals(itm, null))
          return itm.getLinkName();
        return "";
      } else if (varname.Equals("Recapito")) {
        csiDiramazioneElettrico d = (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
        string filter = "";
        if (d != null) {
          ICsiElementoImpianto eImp = d.getRecapito();
          if (eImp != null) {
            csiObject oGeo = component.getElementByLinkName(eImp.csiType(), eImp.getLinkName());
            if (oGeo != null)
              filter = "Alloggiamento='" + oGeo.getLinkName() + "'";
          }
        }
        csiDispositivoElettrico  itm = (csiDispositivoElettrico )csiActionCommand.SelectByListEditor(component,
          this, "Seleziona elemento", 534, filter, true);
        if (!object.Equals(itm, null))
          return itm.getLinkName();
        return "";
      } else return value;
    }
    #endregion
  }
  /// <summary>
  /// Punti presa e interruttori
  /// </summary>
  public class csiDispositivoElettrico : csiObject {
    public static string[] _ListofCategoria = { "Frutto-interruttore", "Frutto-presa elettrica", "Frutto-presa TV", "Frutto-presa telefono",
      "Frutto-segnalazione", "Lampada", "Quadro-interruttore", "Relè", "Morsetto"};
    // NECESSARIO PER ELENCO A TENDINA 
    private class objStringConverter : StringConverter {
      public override bool GetStandardValuesSupported(
                ITypeDescriptorContext context) {
        return true;
      }
      public override bool GetStandardValuesExclusive(
                ITypeDescriptorContext context) {
        return true;
      }
      public override TypeConverter.StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context) {
        if (context.PropertyDescriptor.Name.Equals("Categoria"))
          return new StandardValuesCollection(csiDispositivoElettrico._ListofCategoria);
        else return null;
      }
    }

    public csiDispositivoElettrico(csiComponent component) : 
      base(component) {
    }
    public csiDispositivoElettrico(csiComponent component, int index) : 
      base(component, index) {
        init();
      }
    public csiDispositivoElettrico(csiComponent component, int index, bool bInit) : 
      base(component, index) {
        if (bInit) init();
      }
    public override void init() {
      base.init();
    }
    public override void setDefault() {
      base.setDefault();
      copyFrom(component.getObject(csiType()));
      Codice = component.getNextName(csiType(), "Codice", "");
    }
    public override string objectName() {
      return "DispositivoElettrico";
    }
    public override string objectListName() {
      return "Dispositivi";
    }
    public override int csiType() {
      return 534;
    }
    public override int getIcon(int mode) {
      return 1124;
    }
    public override string getLinkName() {
      return "Dispositivo." + Codice;
    }
    public override csiCheck getCheck(checkMode mode) {
      if (mode == checkMode.insert && component.getDataCount(csiType(), "Codice", Codice) > 0)
        return csiCheck.getFalse("Codice già utilizzato");
      else if (Codice.Equals(""))
        return csiCheck.getFalse("Codice non assegnato");
      else return csiCheck.getTrue();
    }
    public override string getTooltip(csiDrawMode drawmode) {
      string ret = "Dispositivo."+  Codice;
      return ret;
    }
    public string getTipoDefault() {
      string ret = "";

      if (Categoria.Equals("Frutto-interruttore"))
        ret = "interruttore unipolare";
      else if (Categoria.Equals("Frutto-presa elettrica"))
        if (Imax == 10)
          ret = "presa10";
        else if (Imax == 16)
          ret = "presa16";
      return ret;
    }
    public override csiTipologia getTipologia() {
      return component.getTipologia(Tipologia, true);
    }
    public override void copyFrom(csiObject csiObj) {
      base.copyFrom(csiObj);
      csiDispositivoElettrico o = (csiDispositivoElettrico)csiObj;
    }
    public static csiDispositivoElettrico add(csiComponent component, string Alloggiamento, string Tipologia, string Categoria) {
      csiDispositivoElettrico o = (csiDispositivoElettrico)component.getObject(534, 0);
      o.createDataRow();
      o.setDefault();
      o.Tipologia = Tipologia;
      o.Categoria = Categoria;
      o.Alloggiamento = Alloggiamento;
      csiObject itm = csiObjectLink.getCsiObjectByKeyName(component, Alloggiamento);
      if (itm != null) {
        csiObject[] occupati = component.getObjects(534, "Alloggiamento", Alloggiamento);
        for (int i = 1; i <= 10; i++) {
          bool bOccupato = false;
          if (occupati != null)
            foreach (csiObject d in occupati)
              if (d != o && d.getVarS("Posizione").Equals("" + i)) bOccupato = true;
          if (!bOccupato) {
            o.Posizione = "" + i;
            break;
          }
        }
      }
      component.addNewObject(o);
      return o;
    }
    public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands() {
      System.Collections.Generic.Dictionary<string, csiActionCommand> list = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
      csiActionCommand act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi presa 10A";
      act.icon = 1269;
      act.bDataListView = true;
      list.Add(act.title, act);
      act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi presa 16A";
      act.icon = 1270;
      act.bDataListView = true;
      list.Add(act.title, act);
      act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi presa shuko";
      act.icon = 1268;
      act.bDataListView = true;
      list.Add(act.title, act);
      act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi presa telefonica RJ11";
      act.icon = 1279;
      act.bDataListView = true;
      list.Add(act.title, act);
      act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi interruttore unipolare";
      act.icon = 1271;
      act.bDataListView = true;
      list.Add(act.title, act);
      act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi interruttore bipolare";
      act.icon = 1272;
      act.bDataListView = true;
      list.Add(act.title, act);
      act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi deviatore";
      act.icon = 1271;
      act.bDataListView = true;
      list.Add(act.title, act);
      act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi invertitore";
      act.icon = 1271;
      act.bDataListView = true;
      list.Add(act.title, act);
      act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi presa antenna TV";
      act.icon = 1273;
      act.bDataListView = true;
      list.Add(act.title, act);
      act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi lampada";
      act.icon = 1214;
      act.bDataListView = true;
      list.Add(act.title, act);
      act = new csiActionCommand(component, this);
      act.cmd = list.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiungi magnetotermico";
      act.icon = 1213;
      act.bDataListView = true;
      list.Add(act.title, act);
      return list;
    }
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
      string key = component.getCommandKey(getCommands(), action);
      if (key.Contains("10A")) {
        csiObject o = component.getCurrentObject2(502);
        if(o != null)
          add(component, o.getLinkName(), "PRE-10A",
               _ListofCategoria[1]);
      }else if (key.Contains("16A")) {
        csiObject o = component.getCurrentObject2(502);
        if(o != null)
        add(component, o.getLinkName(), "PRE-16A",
         _ListofCategoria[1]);
      } else if (key.Contains("shuko")) {
        csiObject o = component.getCurrentObject2(502);
        if (o != null)
          add(component, o.getLinkName(), "PRE-Shuko",
           _ListofCategoria[1]);
      } else if (key.Contains("RJ11")) {
        csiObject o = component.getCurrentObject2(502);
        if (o != null)
          add(component, o.getLinkName(), "PRE-RJ11",
           _ListofCategoria[3]);
      } else if (key.Contains("bipolare")) {
        csiObject o = component.getCurrentObject2(502);
        if (o != null)
          add(component, o.getLinkName(), "BIP-10A",
          _ListofCategoria[0]);
      } else if (key.Contains("interruttore")) {
        csiObject o = component.getCurrentObject2(502);
        if(o != null)
        add(component, o.getLinkName(), "INT-10A",
        _ListofCategoria[0]);
      } else if (key.Contains("deviatore")) {
        csiObject o = component.getCurrentObject2(502);
        if (o != null)
          add(component, o.getLinkName(), "DEV-10A",
          _ListofCategoria[0]);
      } else if (key.Contains("invertitore")) {
        csiObject o = component.getCurrentObject2(502);
        if (o != null)
          add(component, o.getLinkName(), "INV-10A",
          _ListofCategoria[0]);
      } else if (key.Contains("TV")) {
        csiObject o = component.getCurrentObject2(502);
        if (o != null)
          add(component, o.getLinkName(), "PRE-TV",
          _ListofCategoria[2]);
      } else if (key.Contains("lampada")) {
        csiObject o = component.getCurrentObject2(504);
        if(o != null)
        add(component, o.getLinkName(), "Alo60W",
         _ListofCategoria[5]);
      } else if (key.Contains("Pulsante")) {
        csiObject o = component.getCurrentObject2(502);
        if (o != null)
          add(component, o.getLinkName(), "PULS-10A",
           _ListofCategoria[7]);
      } else if (key.Contains("Relè")) {
        csiObject o = component.getCurrentObject2(502);
        if (o != null)
          add(component, o.getLinkName(), "Relè",
           _ListofCategoria[8]);
      } else if (key.Contains("magnetotermico")) {
        csiObject o = component.getCurrentObject2(505);
        if (o != null)
          add(component, o.getLinkName(), "MGM-10A",
           _ListofCategoria[6]);
      }
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }
    #region property
    [DescriptionAttribute("Codice"),
    CategoryAttribute("A) Generale"), Position(1, 1, 1)]
    public string Codice {
      get { return getVarS("Codice"); }
      set {
        if (checkPrimaryKey("Codice", value))
          setVar("Codice", value);
        else showPrimaryKey("Codice");
      }
    }
    [DescriptionAttribute("Categoria"),  
    CategoryAttribute("A) Generale"),
    TypeConverter(typeof(objStringConverter)),
    Refresh(true, true, true)]
    public string Categoria {
      get { return getCheckString("Categoria", _ListofCategoria[0]); }
      set { setVar("Categoria", value); }
    }
    [DescriptionAttribute("Tipo"),
    CategoryAttribute("A) Generale"),
    Refresh(true, true, true)]
    public string Tipo {
      get {
        csiTipologia t = getTipologia();
        if (t != null) {
          string s = t.getParameterS("Dispositivo");
          if (!s.Equals(""))
            return setVarS("Tipo", s);
          else return setVarS("Tipo", getTipoDefault());
        } else
          return getTipoDefault();
      }
    }
    [global::System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
    [DescriptionAttribute("Tipologia"), CategoryAttribute("A) Generale")]
    public string Tipologia {
      get { return getVarS("Tipologia"); }
      set { setVar("Tipologia", value); }
    }
    [global::System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
    [DescriptionAttribute("Alloggiamento"), CategoryAttribute("A) Generale")]
    public string Alloggiamento {
      get { return getVarS("Alloggiamento"); }
      set { setVar("Alloggiamento", value); }
    }
    [DescriptionAttribute("Posizione: 1 o 2+3"),
    CategoryAttribute("A) Generale")]
    public string Posizione {
      get { return getVarS("Posizione"); }
      set { setVar("Posizione", value); }
    }
    [global::System.ComponentModel.DisplayName("Potenza massima")]
    [global::System.ComponentModel.DescriptionAttribute("Potenza massima richiesta o erogata"),
     CategoryAttribute("A) Generale")]
    public double Pmax {
      get {
        csiTipologia t = getTipologia();
        if (t != null)
          return setVarD("Pmax", t.getParameter("Pmax"));
        return 0;
      }
    }
    [global::System.ComponentModel.DisplayName("Corrente massima")]
    [global::System.ComponentModel.DescriptionAttribute("Corrente massima richiesta o erogata"),
     CategoryAttribute("A) Generale")]
    public double Imax {
      get {
        csiTipologia t = getTipologia();
        if (t != null)
          return setVarD("Imax", t.getParameter("Imax"));
        return 0; ;
      }
    }
    #endregion
    [global::System.ComponentModel.DescriptionAttribute("Circuito di appartenenza impostato in automatico dopo il calcolo"),
    CategoryAttribute("A) Generale")]
    public string Circuito {
      get {
        return getVarS("Circuito");
      }
    }
    #region find
    public override  string find(object sender, string varname, string value) {
      if (varname.Equals("Tipologia")) {
        string tObjType = "Materiali.impiantoBT.dispositivi";
        if (Categoria.Equals("Lampada"))
          tObjType = "Materiali.impiantoBT.lampade";
        csiTipologia itm = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie,
          this, "Seleziona tipologia", 208, "Categoria='" + tObjType + "'", true);
        if (!object.Equals(itm, null)) {
          return itm.Nome;
        }
        return "";
      }  else if (varname.Equals("Alloggiamento")) {
        // solo oggetti seguenti
        int[] objTypes=new int[] {
          502,
                505,
                504
        };
        component.makeElements(component, objTypes, "", true);
        csiProduct itm = (csiProduct)csiActionCommand.SelectByListEditor(component,
          this, "Seleziona elemento", 210, "", true);
        if (!object.Equals(itm, null))
          return itm.Nome;
        return "";
      } else return value;
    }
    #endregion
  }
  /// <summary>
  /// Contatore elettrico
  /// </summary>
  public class csiContatoreElettrico : csiElementoPuntoVano, ICsiNodoImpianto ,ICsiElementoImpianto{
    public csiContatoreElettrico(csiComponent component) : 
      base(component) {
    }
    public csiContatoreElettrico(csiComponent component, int index) : 
      base(component, index) {
        init();
      }
    public csiContatoreElettrico(csiComponent component, int index, bool bInit) : 
      base(component, index) {
        if (bInit) init();
      }
    public override void setDefault() {
      base.setDefault();
      copyFrom(component.getObject(csiType()));
      Nome = component.getNextName(csiType(), "");
    }
    public override void init() {
      base.init();
      csiEdificio.checkVani(component);
    }
    public override string objectName() {
      return "ContatoreElettrico";
    }
    public override string objectListName() {
      return "Contatori elettrici";
    }
    public override int csiType() {
      return 603;
    }
    public override int getIcon(int mode) {
      return 1274;
    }
    public override string getLinkName() {
      return "Contatore."+ Nome;
    }
    public override void copyFrom(csiObject csiObj) {
      base.copyFrom(csiObj);
      csiContatoreElettrico o = (csiContatoreElettrico)csiObj;
      Vano = o.Vano;
    }
    public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end) {
      return 0;
    }
    public ICsiElementoImpianto getImpiantoPrevious() {
      return  null;
    }
    public ICsiElementoImpianto getImpiantoNext() {
      return null;
    }
    public point3D getImpiantoPoint() {
      point3D pt = new point3D(Xe, Ye, getZ());
      csiObject o = getVano();
      if (o != null) pt.add2D(o.getBasePoint());
      return pt;
    }
    public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt) {
      if (csiDiramazioneImpianto.updateEstremi(component, mode, 599, this, fromPt, toPt))
        component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
    }
  }
  /// <summary>
  /// Raccordo pluviale a terra
  /// </summary>
  public class csiRaccordoPluviale : csiRaccordoImpianto {
    public csiRaccordoPluviale(csiComponent component) : 
      base(component) {
    }
    public csiRaccordoPluviale(csiComponent component, int index) : 
      base(component, index) {
        init();
      }
    public csiRaccordoPluviale(csiComponent component, int index, bool bInit) : 
      base(component, index) {
        if (bInit) init();
      }
    public override void init() {
      base.init();
     _ListofTipoPosizione = new string[]{"Piano"};
    }
    public override void setDefault() {
      base.setDefault();
    }
    public override string objectName() {
      return "RaccordoPluviale";
    }
    public override string objectListName() {
      return "RaccordoPluviale";
    }
    public override int csiType() {
      return 592;
    }
    public override int getIcon(int mode) {
      return 1068;
    }
    public override int getTipoDiramazione() {
      return 546;
    }
  }
}
