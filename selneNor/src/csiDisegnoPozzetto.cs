using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

using selneNor.Common;
using selneNor.core;

namespace selneNor
{
  /// <summary>
  /// Disegno pozzetto cat WelteTia
  /// </summary>
  public class csiDisegnoPozzetto : csiProduct
  {
    #region Funzione
    /// <summary>
    /// Return the Function ListValue
    /// </summary>
    public static string[] _ListofFunzione = null;
    //Gestisce la combo della proprietà Funzione
    private class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      { return true; }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      { return true; }

      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Funzione"))
          return new StandardValuesCollection(_ListofFunzione);
        else return null;
      }
    }
    #endregion

    public const string catPianta = "P) Pianta";
    public const string catSezione1 = "S1) Sezione X-X";
    public const string catSezione2 = "S2) Sezione Y-Y";
    
    //Properties-------------------------

    /// <summary>
    /// lunghezza
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Lunghezza interna")]
    [Category("C) Geometria")]
    [TypeConverterAttribute(typeof(selneNorDoubleConverter))]
    [Decimal(4)]
    public double Lunghezza
    {
      get { return getVarD("Lunghezza"); }
      set { setVar("Lunghezza", value); }
    }

    /// <summary>
    /// larghezza
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Larghezza interna")]
    [Category("C) Geometria")]
    [TypeConverterAttribute(typeof(selneNorDoubleConverter))]
    [Decimal(4)]
    public double Larghezza
    {
      get { return getVarD("Larghezza"); }
      set { setVar("Larghezza", value); }
    }

    /// <summary>
    /// Altezza
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Altezza interna")]
    [Category("C) Geometria")]
    [TypeConverterAttribute(typeof(selneNorDoubleConverter))]
    [Decimal(4)]
    public double Altezza
    {
      get { return getVarD("Altezza"); }
      set { setVar("Altezza", value); }
    }

    /// <summary>
    /// spessore_pareti
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Spessore")]
    [DisplayName("Spessore pareti")]
    [Category("C) Geometria")]
    [Decimal(2)]
    public double SpessorePareti
    {
      get { return getVarD("SpessorePareti"); }
      set { setVar("SpessorePareti", value); }
    }

    /// <summary>
    /// spessore_platea
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Spessore")]
    [DisplayName("Spessore platea")]
    [Category("C) Geometria")]
    [Decimal(2)]
    public double SpessorePlatea
    {
      get { return getVarD("SpessorePlatea"); }
      set { setVar("SpessorePlatea", value); }
    }

    /// <summary>
    /// spessore_soletta
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Spessore")]
    [DisplayName("Spessore soletta")]
    [Category("C) Geometria")]
    [Decimal(2)]
    public double SpessoreSoletta
    {
      get { return getVarD("SpessoreSoletta"); }
      set { setVar("SpessoreSoletta", value); }
    }

    /// <summary>
    /// h_magrone
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Spessore")]
    [DisplayName("Altezza magrone")]
    [Category("C) Geometria")]
    [Decimal(2)]
    public double AltezzaMagrone
    {
      get { return getVarD("AltezzaMagrone"); }
      set { setVar("AltezzaMagrone", value); }
    }

    /// <summary>
    /// diam_tubo
    /// </summary>
    [SdMAttribute(uSdM.mm, uSdM.inch)]
    [Description("Diametro tubo")]
    [Category("C) Geometria")]
    public double Diametro
    {
      get { return getVarD("Diametro"); }
      set { setVar("Diametro", value); }
    }

    /// <summary>
    /// spess_tubo
    /// </summary>
    [SdMAttribute(uSdM.mm, uSdM.inch)]
    [Description("SpessoreTubo")]
    [Category("C) Geometria")]
    public double SpessoreTubo
    {
      get { return getVarD("SpessoreTubo"); }
      set { setVar("SpessoreTubo", value); }
    }

    //Methods-------------------------

    /// <summary>
    /// Context class from csiProduct
    /// </summary>
    /// <param name="component">istanza a cui appartiene questo oggetto</param>
    public csiDisegnoPozzetto(csiComponent component) : base(component) { }

    /// <summary>
    /// Context class from csiProduct
    /// </summary>
    /// <param name="component">istanza a cui appartiene questo oggetto</param>
    /// <param name="index">indice di questo oggetto</param>
    public csiDisegnoPozzetto(csiComponent component, int index)
      : base(component, index)
    {
      init();
    }

    /// <summary>
    /// funzione virtuale di settaggio oggetto.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
      this.copyFrom(component.getObject(csiType()));
      Nome = component.getNextName(csiType(), "");
    }

    /// <summary>
    /// Init class DisegnoPozzetto
    /// </summary>
    public override void init()
    {
      base.init();
      if (Lunghezza == 0) Lunghezza = 1.2;
      if (Larghezza == 0) Larghezza = 1;
      if (Altezza == 0) Altezza = 1.5;
      if (SpessorePareti == 0) SpessorePareti = 0.2;
      if (SpessorePlatea == 0) SpessorePlatea = 0.4;
      if (SpessoreSoletta == 0) SpessoreSoletta = 0.2;
      if (AltezzaMagrone == 0) AltezzaMagrone = 0.1;
      if (Diametro == 0) Diametro = 300;
      if (SpessoreTubo == 0) SpessoreTubo = 12;
    }

    /// <summary>
    /// Return the name of the the one from csiObject class.
    /// </summary>
    /// <returns></returns>
    public override string objectName()
    {
      return "DisegnoPozzetto";
    }

    /// <summary>
    /// Return the name of the the List from csiObject class.
    /// </summary>
    /// <returns></returns>
    public override string objectListName()
    {
      return "DisegnoPozzetti";
    }

    /// <summary>
    /// Return the csiType class as Int.
    /// </summary>
    /// <returns></returns>
    public override int csiType()
    {
      return (int)Variabili.VARS.DISEGNO_POZZETTO;
    }

    /// <summary>
    /// Return the icon id from csiObject class.
    /// </summary>
    /// <returns></returns>
    public override int getIcon(int mode)
    {
      return (int)Variabili.VARS.POZZETTI_IMPIANTO;
    }

    /// <summary>
    /// Copy a csiObject to another csiObject.
    /// </summary>
    /// <param name="csiObj"></param>
    public override void copyFrom(csiObject csiObj)
    {
      base.copyFrom(csiObj);
      csiDisegnoPozzetto csiObj_ = (csiDisegnoPozzetto)csiObj;
    }

    /// <summary>
    /// Return an array of string of the list of hideable properties.
    /// </summary>
    /// <returns></returns>
    public override string[] getHideProperties()
    {
      string[] hProp = { "Coordinate", "Tipologia", "Stile", "X", "Y", "Z" };
      return hProp;
    }

    /// <summary>
    /// Return the csiCheck found in this class.
    /// </summary>
    /// <param name="mode">Insert of Update check result</param>
    /// <returns></returns>
    public override csiCheck getCheck(csiObject.checkMode mode)
    {
      csiCheck chk = base.getCheck(mode);
      if (!chk.bResult) return chk;
      return csiCheck.getTrue();
    }

    /// <summary>
    /// Return all commands found in this object
    /// </summary>
    /// <returns></returns>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> cmd = base.getCommands();
      if (cmd == null) cmd = new Dictionary<string, csiActionCommand>();

      csiActionCommand c = null;
      if (cmd != null)
      {
        cmd.Remove("Localizza");
        cmd.TryGetValue("Disegna", out c);
        if (c != null) c.bDataListView = true;
      }

      c = new csiActionCommand(this.component, this);
      c.cmd = (int)commands.DRAW;
      c.ot_type = csiType();
      c.objID = this.ID;
      c.drawmode = 1;
      c.title = "Disegna 3D";
      c.icon = (short)Variabili.VARS.BLOCCO_3D;
      c.bDataEditView = true;
      c.bDataListView = true;
      cmd.Add(c.title, c);

      return cmd;
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      string action_key = component.getCommandKey(getCommands(), action);
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    /// <summary>
    /// Check the action command by given mode
    /// </summary>
    /// <param name="ac"></param>
    /// <returns></returns>
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      if (ac.cmd == (int)commands.LAYOUT)
      {
        if (ac.mode == 0) //modifica rapida
          ac.columns = "Nome;Lunghezza;Larghezza;Altezza";
      }
      return ac;
    }

    /// <summary>
    /// Draw the object in 2D or 3D
    /// </summary>
    /// <param name="mode"></param>
    public override void draw(csiDrawMode mode)
    {
      csiObject csiObj = component.getDrawObject(mode.cadView);
      string layer = getLayerName(mode);
      mode.cadView.addLayer(layer, csiColor.foreground, 0, true);
      string oldLayer = mode.cadView.changeLayer(layer);

      component.drawReferences(mode, getLink());

      double finalLunghezza = Lunghezza + 2 * SpessorePareti;
      double finalLarghezza = Larghezza + 2 * SpessorePareti;
      double finalAltezza = Altezza + SpessorePlatea + SpessoreSoletta;

      double overMagrone = 0.1;
      double finalLunghezzaMagrone = finalLunghezza + 2 * overMagrone;
      double finalLarghezzaMagrone = finalLarghezza + 2 * overMagrone;
      
      if (mode.drawmode == 0)
      {
        // disegno in 2d
        // nota: per il disegno 2d è necessario calcolare l'area per una pianta in scala 1:10 (ad esempio), 
        // differente dal disegno in pianta reale
        mode.cadView.setTooltip("Magrone");
        mode.cadView.setLink(getLink());
        mode.cadView.addRectangle(csiColor.foreground, "", 0, 0, finalLunghezzaMagrone, finalLarghezzaMagrone);
        
        mode.cadView.setTooltip("Esterno");
        mode.cadView.setLink(getLink());
        mode.cadView.addRectangle(csiColor.foreground, "", overMagrone, overMagrone, finalLunghezza, finalLarghezza);

        mode.cadView.setTooltip("Interno");
        mode.cadView.setLink(getLink());
        mode.cadView.addRectangle(csiColor.foreground, "", overMagrone + SpessorePareti, overMagrone + SpessorePareti, Lunghezza, Larghezza);
      }
      else if (mode.drawmode == 1)
      {
        // disegno in 3d
        mode.cadView.setTooltip("Magrone");
        mode.cadView.setLink(getLink());
        mode.cadView.addRectangle3D(0, 0, 0, finalLunghezzaMagrone, finalLarghezzaMagrone, AltezzaMagrone, 0);

        mode.cadView.setTooltip("Esterno");
        mode.cadView.setLink(getLink());
        mode.cadView.addRectangle3D(overMagrone, overMagrone, 0, finalLunghezza, finalLarghezza, finalAltezza, 0);

        mode.cadView.setTooltip("Interno");
        mode.cadView.setLink(getLink());
        mode.cadView.addRectangle3D(overMagrone + SpessorePareti, overMagrone + SpessorePareti, SpessorePlatea, Lunghezza, Larghezza, Altezza, 0);

        List<point3D> points = new List<point3D>();
        points.Add(new point3D(0, 0, finalAltezza / 2));
        points.Add(new point3D(finalLunghezza, 0, finalAltezza / 2));
        mode.cadView.add3DPipe(point3D.toMatrix3D(points.ToArray(), 1, 1, 1), Diametro / 2 / 1000);
      }

      mode.cadView.changeLayer(oldLayer);
    }
  }
}
