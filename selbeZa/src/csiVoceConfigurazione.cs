/*
 * Describes one configuration entry: the element type and filter it targets, the operation it
 * applies, and the property and value it uses. Its choices come from static lists shared by all
 * instances. Changing a property rebuilds the lists that depend on it: setting TipoElemento
 * reloads the properties that element type exposes for modification, and setting Filtro narrows or
 * restores the allowed operations. getHideProperties then shows only the fields that the chosen
 * filter and operation use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
///////////////////////////////////////////////////////////////////// selbeZa.csiVoceConfigurazione
    public class csiVoceConfigurazione : csiObject
    {
        /// <summary>
        /// These lists are static, so a change made through one entry changes the drop-downs of
        /// every entry.
        /// </summary>
        public static string[] _ListofConfigurazione = new string[] { "default" };
        public static string[] _ListofTipoElemento = new string[] { "(non assegnato)" };
        public static string[] _ListofVarsElemento = new string[] { "(non assegnato)" };
        public static string[] _ListofProprietà = new string[] { "(non assegnato)" };
        /// <summary>
        /// The full set of seven operations. onChangeFiltro swaps in a shorter list and later
        /// restores this one.
        /// </summary>
        public static string[] _ListofTipoOperazione = new string[] { "Disabilita elemento", "Cambia tipologia", "Cambia valore di una proprietà", "Aumenta il valore ad una proprietà", "Diminuisci il valore ad una proprietà", "Moltiplica il valore di una proprietà", "Dividi il valore di una proprietà" };


    public csiVoceConfigurazione(csiComponent component) : base(component, 0)
    { }

    public csiVoceConfigurazione(csiComponent component, int index)
        : base(component, index)
    {
        init();
    }

    public csiVoceConfigurazione(csiComponent component, int index, bool bInit)
        : base(component, index)
    {
        // bInit lets a caller skip init, which refills the configuration list and rebuilds the
        // property list.
        if (bInit) init();
    }

    public override void init()
    {
        base.init();

        _ListofConfigurazione=component.fillStringList(_ListofConfigurazione,csiObjectsType.cso_configurazione,"Nome",true);

        // Runs after the configuration list is filled, so the property list matches the stored
        // TipoElemento.
        onChangeElemento();
    }

    public override void setDefault()
    {
        base.setDefault();

        // Copies the values of the object the component returns for type 170. Configurazione is
        // then overwritten only when a current configuration object exists.
        copyFrom(component.getObject(this.csiType()));

        csiObject obj = component.getCurrentObject2(csiObjectsType.cso_configurazione);
        if (obj != null)
            Configurazione = obj.getVarS("Nome");
    }

    [Description("Configurazione"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
    public string Configurazione
    {
        get { return getCheckString("Configurazione", _ListofConfigurazione[0]); }
        set { setVar("Configurazione", value); }
    }

    [Description("Tipo di elemento"), DisplayName("Tipo di Elemento da modificare"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
    public string TipoElemento
    {
        get { return getCheckString("TipoElemento", _ListofTipoElemento[0]); }
        set 
        {
          // The value is stored before onChangeElemento runs, because that method reads
          // TipoElemento to choose the property list.
          setVar("TipoElemento", value);
          onChangeElemento();
        }
    }

    [Description("Es: 1/n1 2"), DisplayName("Elemento o filtro su elementi da modificare"), Category("A) Generale")]
    public string Filtro
    {
      get { return getVarS("Filtro"); }
      set 
      {
        // Stored first for the same reason, since onChangeFiltro reads Filtro.
        setVar("Filtro", value);
        onChangeFiltro();
      }
    }

    [Description("Tipo di operazione"), DisplayName("Operazione da eseguire"), Category("A) Generale"), Refresh(true, false, false), TypeConverter(typeof(objStringConverter))]
    public string TipoOperazione
    {
      get { return getCheckString("TipoOperazione",_ListofTipoOperazione[0]); }
      set { setVar("TipoOperazione", value); }
    }

    [Description("Proprietà"), DisplayName("Proprietà da modificare"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]

    public string Proprietà
    {
      get { return getCheckString("Proprietà",_ListofProprietà[0]); }
      set { setVar("Proprietà", value); }
    }


    [Description("Valore da modificare"), Category("A) Generale")]
    public string Valore
    {
      get { return getVarS("Valore"); }
      set { setVar("Valore", value); }
    }

    [Description("Valore originale"), Category("A) Generale"), Browsable(false)]       
    public string ValoreOriginale
    {
      get { return getVarS("ValoreOriginale"); }
      set { setVar("ValoreOriginale", value); }
    }

    [Category("A) Generale"), Description("Voce filtro"), Browsable(false), TypeConverter(typeof(edsBooleanConverter))]
    public bool bFiltro
    {
      get { return getVarB("bFiltro"); }
      set { setVar("bFiltro", value); }
    }

    [Category("A) Generale"), Description("Numero di elementi filtrato"), Browsable(false)]
    public int num
    {
      get { return getVarI("num"); }
      set { setVar("num", value); }
    }

    private class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        { return true; }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        { return true; }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Configurazione"))
          return new StandardValuesCollection(_ListofConfigurazione);
        else if (context.PropertyDescriptor.Name.Equals("TipoElemento"))
          return new StandardValuesCollection(_ListofTipoElemento);
        else if (context.PropertyDescriptor.Name.Equals("TipoOperazione"))
          return new StandardValuesCollection(_ListofTipoOperazione);
        else if (context.PropertyDescriptor.Name.Equals("Proprietà"))
          return new StandardValuesCollection(_ListofProprietà);
        else
          return null;
      }
    }

    public override string objectName()
    {
        return "VoceConfigurazione";
    }

    public override string objectListName()
    {
        return "VociConfigurazione";
    }

    public override int csiType()
    {
        return 170;
    }

    public override int csiParent()
    {
        return 156;
    }

    public override string[] csiParentRelation()
    {
        return new string[] { "Configurazione", "Nome" };
    }

    public void changeProprietà()
    {
      // Entry i of _ListofTipoElemento pairs with entry i - 1 of _ListofVarsElemento, and a result
      // of 0 or less changes nothing. Example: i = 2 with vars entry 1 equal to
      // "Lunghezza,Altezza" makes the list { "Lunghezza", "Altezza" } and selects "Lunghezza".
      int i = ExtStrings.indexOf(TipoElemento, _ListofTipoElemento);
      if (i > 0)
      {
        string s = _ListofVarsElemento[i-1];
        _ListofProprietà = s.Split(',');
        Proprietà = _ListofProprietà[0];
      }
    }

    public void onChangeElemento()
    {
      List<string> lst = new List<string>();
      // "(non assegnato)" always heads the list, so the list has one entry even when no type or
      // parameters are found.
      lst.Add("(non assegnato)");

      // A type number of 0 or less skips the lookup. The object returned for the type is cast to
      // IConfigurableElement, so a type whose object does not implement it makes this throw.
      int csiType = component.getCsiTypeByName(this.TipoElemento);

      if (csiType > 0)        
      {
        IConfigurableElement obj = (IConfigurableElement)component.getObject(csiType);
        if ((obj != null) && (obj.getConfigurationParametersForModify() != null))
          lst.AddRange(obj.getConfigurationParametersForModify());
      }

      _ListofProprietà = lst.ToArray();
    }

    public void onChangeFiltro()
    {
      // When ExtStrings.existsString matches Filtro against the listed wildcard and comparison
      // tokens, the list keeps five operations and leaves out "Cambia tipologia" and "Cambia
      // valore di una proprietà".
      if (ExtStrings.existsString(Filtro, "*;=;<=;>=;>;<;'"))
      {
        string[] lst = new string[] { "Disabilita elemento", "Aumenta il valore ad una proprietà", "Diminuisci il valore ad una proprietà", "Moltiplica il valore di una proprietà", "Dividi il valore di una proprietà" };
        _ListofTipoOperazione = lst;
        return;
      }

        // Otherwise the full list of seven is restored. The stored TipoOperazione itself is not
        // changed here.
        string[] lst2 = new string[] { "Disabilita elemento", "Cambia tipologia", "Cambia valore di una proprietà", "Aumenta il valore ad una proprietà", "Diminuisci il valore ad una proprietà", "Moltiplica il valore di una proprietà", "Dividi il valore di una proprietà" };
        _ListofTipoOperazione = lst2;
    }

    public override csiCheck getCheck(checkMode mode)
    {
      return csiCheck.getTrue();
    }

    public override void copyFrom(csiObject csiObj)
    { 
      csiVoceConfigurazione obj = (csiVoceConfigurazione)csiObj;

      Configurazione = obj.Configurazione;
      // Copying goes through the setters, so the shared property and operation lists are rebuilt
      // for the copied element type and filter. Proprietà is copied after that rebuild.
      TipoElemento = obj.TipoElemento;
      Filtro = obj.Filtro;
      TipoOperazione = obj.TipoOperazione;
      Proprietà = obj.Proprietà;
      Valore = obj.Valore;
    }


    public override string[] getHideProperties()
    {
      List<string> lst = new List<string>();

      // Without a filter no operation is set up, so its three fields are hidden. Example: with
      // Filtro "1" and operation "Cambia tipologia", the case-sensitive match on "tipologia" hides
      // only Proprietà and leaves Valore shown.
      if (Filtro.Equals(""))
        lst.AddRange(new string[]{"TipoOperazione", "Proprietà", "Valore"});
      else
      {
        if (TipoOperazione.Contains("Disabilita"))
        {
          lst.Add("Proprietà");
          lst.Add("Valore");
        }
        else if (TipoOperazione.Contains("tipologia"))
          lst.Add("Proprietà");
      }
      return lst.ToArray();
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      string cmd = component.getCommandKey(getCommands(), action);

      // Action 99 is reported as handled with no work done here; all other actions go to the base
      // class.
      if (action == 99)
        return true;        
 
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }


  }
}
