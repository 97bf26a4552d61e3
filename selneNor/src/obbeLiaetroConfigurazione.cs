/*csi
{
   "_selbeZa.47_" : "$1.8",
   "_notification_" : "",
   "name" : "obbeLiaetroConfigurazione",
   "category" : "",
   "type" : 253,
   "inherits" : "csiObject",
   "entity" : "none",
   "ext" : ".cs",
   "help" : ""
}

csi                                                                                                                   */

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using selneNor.core;

namespace selneNor
{
  /// <summary>
  /// A configuration parameter of type 253 that picks an element type and one of its properties to
  /// compare. The choice lists are static fields shared by every instance and by
  /// objStringConverter.
  /// </summary>
  public class obbeLiaetroConfigurazione: csiObject
  {
    public obbeLiaetroConfigurazione(csiComponent component) : base(component,0)
    { }

    public obbeLiaetroConfigurazione(csiComponent component, int index): base(component, index)
    { init(); }

    public override void init()
    {
      base.init();
    }

    public override void setDefault()
    {
      base.setDefault();
      // Makes a new record start with the TipoElemento of the object that getObject returns for
      // type 253.
      copyFrom(component.getObject(csiType()));
    }

    public override string objectName()
    {
      return "ParametroConfigurazione";
    }

    public override string objectListName()
    {
      return "ParametriConfigurazione";
    }


    //PUBLIC OVERRIDES
    public override int csiType ()
    {
      return 253;
    }

    public override csiCheck getCheck(checkMode mode)
    {
      return csiCheck.getTrue();
    }

    /// <summary>
    /// Does not call base.copyFrom and copies only TipoElemento. Assigning it runs the setter,
    /// which rebuilds _ListofProprietà through onChangeElemento.
    /// </summary>
    public override void copyFrom(csiObject csiObj)
    {
      obbeLiaetroConfigurazione obj = (obbeLiaetroConfigurazione)csiObj;
      TipoElemento = obj.TipoElemento;
    }
    /// <summary>
    /// Index 0 of each list is the "(non assegnato)" placeholder, which the getters also use as
    /// their fallback value.
    /// </summary>
    public static string[] _ListofTipoElemento = { "(non assegnato)" };
    public static string[] _ListofVarsElemento = { "(non assegnato)" };
    public static string[] _ListofProprietà = { "(non assegnato)" };

    #region METODI
    public void changeProprietà()
    {
      // _ListofVarsElemento is offset by one against _ListofTipoElemento because of the
      // placeholder. With i = 2 the comma list _ListofVarsElemento[1] is split, and its first
      // entry becomes Proprietà. Values of i at or below 0 change nothing.
      int i = ExtStrings.indexOf(TipoElemento, _ListofTipoElemento);
      if (i > 0)
      {
        string p = _ListofVarsElemento[i - 1];
        _ListofProprietà = p.Split(',');
        Proprietà = _ListofProprietà[0];
      }
    }

    public void onChangeElemento()
    {
      // The list always starts with the placeholder. Parameters are appended only when the name
      // maps to a positive type and getObject returns an object with a non-null parameter list;
      // the cast throws if that object is not IConfigurable.
      List<string> list = new List<string>();

      list.Add("(non assegnato)");
      int otype = component.getCsiTypeByName(TipoElemento);
      if (otype > 0)
      {
        IConfigurable obj=(IConfigurable)component.getObject(otype);
        if ((obj!=null)&&(obj.getConfigurationParametersForCompare()!=null)) list.AddRange(obj.getConfigurationParametersForCompare());
      }
      _ListofProprietà = list.ToArray();

    }



    #endregion

    #region ATTRIBUTI
    [Category("A) Generale")]
    [DisplayName("Tipo di Elemento da raffrontare")]
    [Description("Tipo di elemento da raffrontare")]
    [TypeConverter(typeof(objStringConverter))]
    public string TipoElemento
    { get { return getCheckString("TipoElemento", _ListofTipoElemento[0]); } set { setVar("TipoElemento", value); onChangeElemento(); } }

    [Category("A) Generale")]
    [DisplayName("Elemento da raffrontare")]
    [Description("Nome dell'elemento da raffrontare")]
    public string Elemento
    { get { return getVarS("Elemento"); } set { setVar("Elemento", value); } }



    /// <summary>
    /// Falls back to the first entry of the current _ListofProprietà.
    /// </summary>
    [Category("A) Generale")]
    [DisplayName("Proprietà da visualizzare")]
    [Description("Proprietà da visualizzare")]
    [TypeConverter(typeof(objStringConverter))]
    public string Proprietà
    { get { return getCheckString("Proprietà", _ListofProprietà[0]); } set { setVar("Proprietà", value); } }




    #endregion ATTRIBUTI

    #region CONVERTER
    /// <summary>
    /// Offers a closed drop-down: TipoElemento and Proprietà each get their own static array, and
    /// any other property gets null.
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

        // Chooses the list by the property's name, so renaming either property breaks its
        // drop-down.
        if (context.PropertyDescriptor.Name.Equals("TipoElemento"))
          return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoElemento);
        else if (context.PropertyDescriptor.Name.Equals("Proprietà"))
          return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofProprietà);
        else return null;
      }
    }

    #endregion CONVERTER


  }


}
