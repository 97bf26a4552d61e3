/*csi
{
   "_selbeZa.47_" : "$1.9",
   "_notification_" : "",
   "name" : "csiCarico",
   "category" : "",
   "type" : 136,
   "inherits" : "csiObject",
   "entity" : "wall,bar",
   "ext" : ".cs",
   "help" : ""
}

csi                                                                                                                   */

using System;
using System.ComponentModel;
using System.Windows.Forms;
using selneNor.StdConv;

namespace selneNor
{
  /// <summary>
  /// A load record with a name, an action type, a shape, a load condition, a position, X/Y/Z
  /// coordinates and a value. The choice lists for its string properties are static and shared by
  /// every instance.
  /// </summary>
  public class csiCarico : csiObject
  {
    /// <summary>
    /// Index 0 of each list is the fallback that the Forma and Azione getters pass to
    /// getCheckString. objStringConverter offers these arrays as the only allowed values.
    /// </summary>
    public static string[] _ListofTipoAzione = { "variabile", "permanente", "permanente strutturale"};
    public static string[] _ListofTipoForma = { "forza verticale", "forza orizzontale", "carico uniforme" ,"coppia"};
    /// <summary>
    /// Filled by init from component data, and the Condizione getter reads its first entry, so some
    /// instance must have run init before Condizione is read.
    /// </summary>
    public static string[] _ListofCondizioni = null;
    /// <summary>
    /// Set only through setPosizioni. While it is null, the Posizione getter returns the stored
    /// value without checking it against a list.
    /// </summary>
    public static string[] _ListofPosizioni = null;

    /// <summary>
    /// Passes index 0 to the base and skips init, unlike the indexed constructor.
    /// </summary>
    public csiCarico(csiComponent component) : base(component,0)
    { }

    public csiCarico(csiComponent component, int index): base(component, index)
    { init(); }

    public override void init()
    {
      base.init();
      //lista delle condizioni di carico standard variabili
      _ListofCondizioni = component.fillStringList(_ListofCondizioni, 117,"Nome",false);
    }

    /// <summary>
    /// Copies from the object the component returns for this type, then assigns a generated
    /// "C"-prefixed name. Because Nome is set last, the new load never keeps the source's name.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
      copyFrom(component.getObject(csiType()));
      Nome = component.getNextName(csiType(), "C");
    }

    //IMPLEMENTAZIONI INTERFACCIA csiObject
    public override string objectName()
    {
      return "Carico";
    }

    public override string objectListName()
    {
      return "Carichi";
    }

    //PUBLIC OVERRIDES
    public override int csiType ()
    {
      return 136;
    }

    /// <summary>
    /// The duplicate-name count runs only on insert, because an existing record would count itself.
    /// The empty-name check applies in every mode.
    /// </summary>
    public override csiCheck getCheck(checkMode mode)
    {
      if (mode == checkMode.insert)
      {
        if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
      }

      if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
      else return csiCheck.getTrue();
    }
    
    //chiamata dal ListFieldEditor        
    public override int getIcon(int mode)
    {
      return 147; 
    }

    /// <summary>
    /// The cast requires another csiCarico; any other csiObject type throws InvalidCastException.
    /// Valore is copied along with the other fields.
    /// </summary>
    public override void copyFrom(csiObject csiObj)
    {
      base.copyFrom(csiObj);
      csiCarico obj = (csiCarico)csiObj;
      Azione = obj.Azione;
      Forma = obj.Forma;
      Condizione = obj.Condizione;
      Link = obj.Link;
      Posizione = obj.Posizione;
      X = obj.X;
      Y = obj.Y;
      Z = obj.Z;

      Valore = obj.Valore;
    }

    #region STATICI
    public static void setPosizioni(string[] _list)
    {
      _ListofPosizioni = _list;
    }

    /// <summary>
    /// The indexed constructor runs init, so the condition list is refreshed first. Nome goes
    /// through the primary-key setter, so a name already in use is rejected via showPrimaryKey and
    /// the generated name from setDefault remains.
    /// </summary>
    public static void add(csiComponent component,string Nome, string Azione, string Forma, string Link,string Condizione,string Posizione,double valore)
    {
      csiCarico carico = new csiCarico(component, 0);
      carico.createDataRow();
      carico.setDefault();
      carico.Link = Link;
      carico.Nome = Nome;
      carico.Azione = Azione;
      carico.Forma = Forma;
      carico.Condizione = Condizione;
      carico.Posizione = Posizione;
      carico.Valore = valore;
      component.addNewObject(carico);
    }
    #endregion

    public override csiActionCommand  checkActionCommand(csiActionCommand ac)
    {
      // Sets the columns shown for loads as a semicolon-separated list.
      ac.columns = "Nome;Descrizione;Condizione;Posizione;Valore";
      return ac;
    }

    #region ATTRIBUTI
    [Description("Nome"), Category("A) Generale"), Position(1,1,1)]
    public string Nome
    { get { return getVarS("Nome");}
     // The new value is stored only if checkPrimaryKey accepts it; otherwise the old name stays
     // and showPrimaryKey is called.
     set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value);else showPrimaryKey("Nome");} }

    [Category("A) Generale"), Description("Forma del carico")]
    [TypeConverter(typeof(objStringConverter))]
    [RefKey(1, "Fx;Fy;Q;Qx;Qy;Mz")]
    public string Forma
    { get { return getCheckString("Forma", _ListofTipoForma[0]);} set {setVar("Forma",value);} }

    [Category("A) Generale"), Description("Tipo di azione corrispondente: variabile, permanente o permanente strutturale")]
    [TypeConverter(typeof(objStringConverter))]
    [RefKey(1, "Q;G1;G2")]
    public string Azione
    { get { return getCheckString("Azione", _ListofTipoAzione[0]);} set {setVar("Azione",value);} }

    [Category("A) Generale"), Description("Condizione di carico variabile")]
    [TypeConverter(typeof(objStringConverter))]
    public string Condizione
    { get { return getCheckString("Condizione", _ListofCondizioni[0]);} set {setVar("Condizione",value);} }

    [Category("B) Posizione"), Description("Posizione")]
    [TypeConverter(typeof(objStringConverter))]
    public string Posizione
    { get { if (!Object.Equals(_ListofPosizioni,null)) return getCheckString("Posizione", _ListofPosizioni[0]);
            return getVarS("Posizione");}
      set {setVar("Posizione",value);} }

    [Category("A) Generale"), Description("Elemento disabilitato"),TypeConverter(typeof(edsBooleanConverter))]
    public bool Disabilitato
    { get { string a = getVarS("Disabilitato"); if (a.Equals("0") || a.Equals("")) return false;return getVarB("Disabilitato"); } set { setVar("Disabilitato", value); } }

    [SdM(uSdM.cm, uSdM.inch)]
    [Description("Coordinata relativa X del punto base"), Category("B) Posizione"), Position(0)]
    public double X
    { get { return getVarD("X");}set{setVar("X",value); UpdateDraw = true;} }

    [SdM(uSdM.cm, uSdM.inch)]
    [Description("Coordinata relativa Y del punto base"), Category("B) Posizione"), Position(0)]
    public double Y
    { get { return getVarD("Y");}set{setVar("Y",value); UpdateDraw = true;} }

    [SdM(uSdM.cm, uSdM.inch)]
    [Description("Coordinata relativa Z del punto base"), Category("B) Posizione"), Position(0)]
    public double Z
    { get { return getVarD("Z");}set{setVar("Z",value); UpdateDraw = true;} }

    [Category("D) Calcolo"), Description("Valore [kN;kN/m;kNm]")]
    public double Valore
    { get { return getVarD("Valore"); } set { setVar("Valore", value); } }
    #endregion ATTRIBUTI

    /// <summary>
    /// The standard values are exclusive, so the property grid allows only list entries. The list
    /// is chosen by property name, and any other property gets null.
    /// </summary>
    class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        return true;
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Forma"))
          return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoForma);
        else if (context.PropertyDescriptor.Name.Equals("Azione"))
          return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoAzione);
        else if (context.PropertyDescriptor.Name.Equals("Condizione"))
          return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofCondizioni);
        else if (context.PropertyDescriptor.Name.Equals("Posizione"))
          return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofPosizioni);
        else return null;
      }

    }

  }
}
