/*
 * Defines survey objects kept in a csiComponent: a road-section layer, an alignment between two
 * named points, a squadro offset along an alignment, and tacheometric stations with their
 * observations. Each class reads and writes its values through getVar/setVar, keyed by the
 * property name. It refers to other objects only by their name strings, which draw resolves
 * through component.getObject. The Allineamento and Stazione drop-downs take their choices from
 * static string lists that init refills, and all instances of a class share that list. Each draw
 * switches to the object's layer, draws only in model space, and then restores the previous layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
namespace selbeZa
{
  /// <summary>
  /// Holds only a Nome value. It has no draw override and no parent relation, and its check always
  /// passes.
  /// </summary>
  public class csiStratoSezioneStradale : csiObject
  {
    /// <summary>
    /// This constructor skips init, while the other two run it (the third only when bInit is true).
    /// </summary>
    public csiStratoSezioneStradale(csiComponent component) : base(component) { }
    public csiStratoSezioneStradale(csiComponent component, int index) : base(component, index) { init(); }
    public csiStratoSezioneStradale(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit == true) init(); }

    // metodo che imposta e inizializza i campi di un oggetto allocato
    public override void setDefault()
    {
      base.setDefault();
    }

    // metodo che viene chiamato dopo la creazione o incapsulamento dell'oggetto
    public override void init()
    {
      base.init();
    }

    // metodi obbligatori di overloading delle varie proprieta' dell'oggetto
    public override string objectName() { return "StratoSezioneStradale"; }
    public override string objectListName() { return "StratiSezioneStradale"; }
    public override int csiType() { return OTypes.STRATO_SEZIONESTRADALE; }
    public override int getIcon(int mode) { return (int)OIcons.STRATO_SEZIONESTRADALE; }
    public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

    #region DEFINIZIONE PROPRIETA'

    [Description("Nome")]
    [CategoryAttribute("A) Generale")]
    public string Nome
    {
      // The value is read and written under the key "Nome" in the base class storage, so the key
      // must match the name used by setVar.
      get { return getVarS("Nome"); }
      set { setVar("Nome", value); }
    }
    #endregion
  }
  /// <summary>
  /// Links a point to an alignment by name, with a Progressiva and a Squadro value. In model space
  /// it draws a dotted green line from the point computed on the alignment to the point.
  /// </summary>
  public class csiLMSquadro : csiObject
  {
    /// <summary>
    /// Passes index 0 and skips init, so building an object this way does not refresh
    /// _ListofAllineamenti.
    /// </summary>
    public csiLMSquadro(csiComponent component) : base(component, 0) { }
    public csiLMSquadro(csiComponent component, int index) : base(component, index) { init(); }
    public csiLMSquadro(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

    /// <summary>
    /// Static, so every csiLMSquadro shares it. It holds the Nome of every ALLINEAMENTO object, is
    /// replaced on each init, and feeds both the Allineamento getter and the drop-down converter.
    /// </summary>
    public static string[] _ListofAllineamenti = null;

    // metodo che imposta e inizializza i campi di un oggetto allocato
    public override void setDefault() { base.setDefault(); }

    // metodo che viene chiamato dopo la creazione o incapsulamento dell'oggetto
    public override void init()
    {
      base.init();
      // Passes the current array in and keeps the returned one. The list therefore reflects the
      // alignments that exist at the moment the most recent instance was initialised.
      _ListofAllineamenti = component.fillStringList(_ListofAllineamenti, OTypes.ALLINEAMENTO, "Nome", false);
    }

    // metodi obbligatori di overloading delle varie proprieta' dell'oggetto
    public override string objectName() { return "Squadro"; }
    public override int csiType() { return OTypes.SQUADRO; }
    public override int getIcon(int mode) { return (int)OIcons.SQUADRO; }
    public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

    // relazione logica 1 a 1 con l'oggetto parent e implementazioone della condizione 
    public override int csiParent() { return OTypes.ALLINEAMENTO; }
    /// <summary>
    /// Pairs this object's Allineamento property with the Nome field of the ALLINEAMENTO type that
    /// csiParent returns.
    /// </summary>
    public override string[] csiParentRelation() { return new string[] { "Allineamento", "Nome" }; }

    // permette di personalizzare l'editor per la ricerca degli oggetti in base alla proprieta'
    public override string find(object sender, string varname, string value)
    {
      // Only Punto gets a picker: a list of topographic points. Cancelling returns "", which
      // clears the property. Any other property keeps the value it was given.
      if(varname.Equals("Punto"))
      {
        csiPuntoTopografico csiPT = (csiPuntoTopografico)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", csiPuntoTopografico.CSI_TYPE, "", true);
        if (csiPT != null) return csiPT.Nome;
        else return "";
      }
      else return value;
    }

    #region DEFINIZIONE PROPRIETA'

    [Description("Allineamento")]
    [CategoryAttribute("A) Generale")]
    [TypeConverter(typeof(objStringConverter))]
    public string Allineamento
    {
      get { 
        // If no alignments are listed, the getter returns "" even when a value is stored.
        // Otherwise getCheckString gets the first listed alignment as its second argument.
        if(_ListofAllineamenti != null && _ListofAllineamenti.Length > 0) return getCheckString("Allineamento",_ListofAllineamenti[0]); 
        else return "";
      }
      set { setVar("Allineamento", value); }
    }

    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    [Description("Punto osservato")]
    [CategoryAttribute("A) Generale")]
    public string Punto
    {
      get { return getVarS("Punto"); }
      set { setVar("Punto", value); }
    }

    [Description("Progressiva")]
    [CategoryAttribute("A) Generale")]
    public double Progressiva
    {
      get { return getVarD("Progressiva"); }
      set { setVar("Progressiva", value); }
    }

    [Description("Squadro")]
    [CategoryAttribute("A) Generale")]
    public double Squadro
    {
      get { return getVarD("Squadro"); }
      set { setVar("Squadro", value); }
    }
    #endregion

    // metodo di disegno
    public override void draw(csiDrawMode mode)
    {
      csiObject layer = component.getDrawObject(mode.cadView);
      // Creates this object's layer in the foreground colour. changeLayer returns the layer that
      // was current, which is restored at the end of draw.
      mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
      string oldlayer = mode.cadView.changeLayer(getLayerName(mode));

      if (mode.drawmode == csiDrawModeType.MODEL_SPACE)
      {
        // Both references are looked up by name on every draw. If either name matches no object,
        // nothing is drawn.
        csiLMAllineamento csiLM = (csiLMAllineamento)component.getObject(OTypes.ALLINEAMENTO, "Nome", Allineamento);
        csiPuntoTopografico csiPT = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", Punto);
        if(csiLM != null && csiPT != null)
        {
          mode.cadView.setColor(csiColor.green);
          mode.cadView.setPenStyle(PenStyle.dot);
          // Both endpoints are scaled by the same factor, which is taken from the observed point.
          double factor = csiPT._xyCm();
          // The alignment's Origine and Riferimento names are resolved to points in the current
          // draw mode. Their positions and Progressiva are passed to Topo.intSquadro.
          point3D intsquadro = Topo.intSquadro(csiPuntoTopografico.find(component, csiLM.Origine).getPoint(mode.drawmode), csiPuntoTopografico.find(component, csiLM.Riferimento).getPoint(mode.drawmode), Progressiva);
          // The line is skipped when intSquadro returns null, but the observed point is redrawn
          // either way.
          if(intsquadro!=null) mode.cadView.addLine(intsquadro.x * factor, intsquadro.y * factor, csiPT.X * factor, csiPT.Y * factor);
          csiPT.redraw(mode);
        }
      }
      // Puts back the layer that was current before draw, so later drawing is not left on this
      // object's layer.
      mode.cadView.changeLayer(oldlayer);
    }

    /// <summary>
    /// Because the values are exclusive, the property grid shows a closed drop-down limited to
    /// _ListofAllineamenti. Any other property gets null.
    /// </summary>
    public class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        // Reads the static list, so the choices are whatever the most recent init loaded.
        if (context.PropertyDescriptor.Name.Equals("Allineamento")) return new StandardValuesCollection(csiLMSquadro._ListofAllineamenti);
        else return null;
      }
    }
  }
  /// <summary>
  /// An alignment between two named points. Its Nome is derived, for example Origine "P1" and
  /// Riferimento "P2" give "P1_P2".
  /// </summary>
  public class csiLMAllineamento : csiObject
  {
    public csiLMAllineamento(csiComponent component) : base(component, 0) { }
    public csiLMAllineamento(csiComponent component, int index) : base(component, index) { init(); }
    public csiLMAllineamento(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

    // metodo che imposta e inizializza i campi di un oggetto allocato
    public override void setDefault() { base.setDefault(); }

    // metodo che viene chiamato dopo la creazione o incapsulamento dell'oggetto
    public override void init()
    {
      base.init();
      // Stores the derived name as soon as the object is initialised, so lookups by Nome can find
      // it before Nome is ever read.
      setVar("Nome", Origine+"_"+Riferimento);
    }

    // metodi obbligatori di overloading delle varie proprieta' dell'oggetto
    public override string objectName() { return "AllineamentoTopografico"; }
    public override int csiType() { return OTypes.ALLINEAMENTO; }
    public override int getIcon(int mode) { return (int)OIcons.ALLINEAMENTO; }
    public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

    // permette di personalizzare l'editor per la ricerca degli oggetti in base alla proprieta'
    public override string find(object sender, string varname, string value)
    {
      // Both endpoints use the same point picker. Cancelling returns "", which clears the
      // endpoint.
      if(varname.Equals("Origine") || varname.Equals("Riferimento"))
      {
        csiPuntoTopografico csiPT = (csiPuntoTopografico)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", csiPuntoTopografico.CSI_TYPE, "", true);
        if (csiPT != null) return csiPT.Nome;
        else return "";
      }
      else return value;
    }

    #region DEFINIZIONE PROPRIETA'
    [Description("Nome")]
    [CategoryAttribute("A) Generale")]
    [BrowsableAttribute(false)]
    public string Nome
    {
      // Each read recomputes the name, writes it back through setVarS and returns the result. This
      // keeps the stored Nome in step after Origine or Riferimento change.
      get { return setVarS("Nome", Origine + "_" + Riferimento); }
    }
    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    [Description("Punto di origine")]
    [CategoryAttribute("A) Generale")]
    public string Origine
    {
      get { return getVarS("Origine"); }
      set { setVar("Origine", value); }
    }

    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    [Description("Punto di riferimento")]
    [CategoryAttribute("A) Generale")]
    public string Riferimento
    {
      get { return getVarS("Riferimento"); }
      set { setVar("Riferimento", value); }
    }
    #endregion

    // metodo di disegno
    public override void draw(csiDrawMode mode)
    {
      csiObject layer = component.getDrawObject(mode.cadView);
      mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
      string oldlayer = mode.cadView.changeLayer(getLayerName(mode));

      if (mode.drawmode == csiDrawModeType.MODEL_SPACE)
      {
        // Both endpoints must resolve to existing points, otherwise no line is drawn.
        csiPuntoTopografico csiPTOrigine = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", Origine);
        csiPuntoTopografico csiPTRiferimento = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", Riferimento);
        if (csiPTOrigine != null && csiPTRiferimento!=null)
        {
          mode.cadView.setColor(csiColor.blue);
          mode.cadView.setPenStyle(PenStyle.dot);
          // The scale factor comes from the origin point and is applied to both ends.
          double factor = csiPTOrigine._xyCm();
          mode.cadView.addLine(csiPTOrigine.X * factor, csiPTOrigine.Y * factor, csiPTRiferimento.X * factor, csiPTRiferimento.Y * factor);
          // Both endpoints are redrawn after the line.
          csiPTOrigine.redraw(mode);
          csiPTRiferimento.redraw(mode);
        }
      }
      mode.cadView.changeLayer(oldlayer);
    }
  }
  /// <summary>
  /// An observation from a station to a point. Azimut, Zenit, DistanzaH, Distanza and Hmira are
  /// only stored; drawing uses just the two names and the points' stored coordinates.
  /// </summary>
  public class csiLMOsservazioneCelerimetrica : csiObject
  {
    public csiLMOsservazioneCelerimetrica(csiComponent component) : base(component, 0) { }
    public csiLMOsservazioneCelerimetrica(csiComponent component, int index) : base(component, index) { init(); }
    public csiLMOsservazioneCelerimetrica(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

    // metodo che imposta e inizializza i campi di un oggetto allocato
    public override void setDefault() { base.setDefault(); }
    /// <summary>
    /// Static and shared by all observations. It holds the Punto value of every
    /// STAZIONE_CELERIMETRICA object, so a Stazione is identified by its point name.
    /// </summary>
    public static string[] _ListofStazioni = null;

    // metodo che viene chiamato dopo la creazione o incapsulamento dell'oggetto
    public override void init()
    {
      base.init();
      // Refreshed on each init, with the same pattern as the alignment list in csiLMSquadro.
      _ListofStazioni = component.fillStringList(_ListofStazioni, OTypes.STAZIONE_CELERIMETRICA, "Punto", false);
    }

    // metodi obbligatori di overloading delle varie proprieta' dell'oggetto
    public override string objectName() { return "OsservazioneCelerimetrica"; }
    public override int csiType() { return OTypes.OSSERVAZIONE_CELERIMETRICA; }
    public override int getIcon(int mode) { return (int)OIcons.OSSERVAZIONE_CELERIMETRICA; }
    public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

        // relazione logica 1 a 1 con l'oggetto parent e implementazioone della condizione 
        public override int csiParent() { return OTypes.STAZIONE_CELERIMETRICA; }
        /// <summary>
        /// Pairs this object's Stazione property with the parent station's Punto field.
        /// </summary>
        public override string[] csiParentRelation() { return new string[] { "Stazione", "Punto" }; }

        /// <summary>
        /// Returns one relation, from this type to the station type, built on the same
        /// Stazione/Punto pair as csiParentRelation.
        /// </summary>
        public override List<csiObjectRelationShip> getRelationShips()
        {
            List<csiObjectRelationShip> relations = new List<csiObjectRelationShip>();
            relations.Add(new csiObjectRelationShip(csiType(), OTypes.STAZIONE_CELERIMETRICA, "Stazione", "Punto"));
            return relations;
        }

        // permette di personalizzare l'editor per la ricerca degli oggetti in base alla proprieta'
        public override string find(object sender, string varname, string value)
    {
      // Punto gets the point picker. Stazione instead uses the drop-down converter.
      if(varname.Equals("Punto"))
      {
        csiPuntoTopografico csiPT = (csiPuntoTopografico)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", csiPuntoTopografico.CSI_TYPE, "", true);
        if (csiPT != null) return csiPT.Nome;
        else return "";
      }
      else return value;
    }

    #region DEFINIZIONE PROPRIETA'

    [Description("Stazione")]
    [CategoryAttribute("A) Generale")]
    [TypeConverter(typeof(objStringConverter))]
    [RefKey(2, "Stazione.Nome")]
    public string Stazione
    {
      get {
        // Returns "" when no stations are listed. Otherwise getCheckString gets the first
        // station's point name as its second argument.
        if (_ListofStazioni != null && _ListofStazioni.Length > 0) return getCheckString("Stazione", _ListofStazioni[0]); 
        else return "";
      }
      set { setVar("Stazione", value); }
    }

    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    [Description("Punto osservato")]
    [CategoryAttribute("A) Generale")]
    public string Punto
    {
      get { return getVarS("Punto"); }
      set { setVar("Punto", value); }
    }

    [Description("Direzione azimutale")]
    [CategoryAttribute("A) Generale")]
    public double Azimut
    {
      get { return getVarD("Azimut");}
      set { setVar("Azimut", value); }
    }

    [Description("Direzione zenitale")]
    [CategoryAttribute("A) Generale")]
    public double Zenit
    {
      get { return getVarD("Zenit"); }
      set { setVar("Zenit", value); }
    }

    [Description("Distanza orizzontale")]
    [CategoryAttribute("A) Generale")]
    public double DistanzaH
    {
      get { return getVarD("DistanzaH");}
      set { setVar("DistanzaH", value); }
    }

    [Description("Distanza inclinata")]
    [CategoryAttribute("A) Generale")]
    public double Distanza
    {
      get { return getVarD("Distanza");}
      set { setVar("Distanza", value); }
    }

    [Description("Altezza di mira")]
    [CategoryAttribute("A) Generale")]
    public double Hmira
    {
      get { return getVarD("Hmira"); }
      set { setVar("Hmira", value); }
    }

    #endregion

    // metodo di disegno
    public override void draw(csiDrawMode mode)
    {
      csiObject layer = component.getDrawObject(mode.cadView);
      mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
      string oldlayer = mode.cadView.changeLayer(getLayerName(mode));

      if (mode.drawmode == csiDrawModeType.MODEL_SPACE)
      {
        // The Stazione value is looked up as a point name, which works because the list holds the
        // stations' Punto values.
        csiPuntoTopografico csiPT = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", Stazione);
        csiPuntoTopografico csiO = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", Punto);
        if (csiPT != null && csiO!=null)
        {
          // Observations are drawn as dashed red lines, unlike the dotted lines of alignments and
          // squadri.
          mode.cadView.setColor(csiColor.red);
          mode.cadView.setPenStyle(PenStyle.dash);
          // The scale factor comes from the station point and is applied to both ends.
          double factor = csiPT._xyCm();
          mode.cadView.addLine(csiPT.X*factor, csiPT.Y*factor, csiO.X*factor, csiO.Y*factor);
          // Only the observed point is redrawn, not the station point.
          csiO.redraw(mode);
        }
      }
      mode.cadView.changeLayer(oldlayer);
    }

    /// <summary>
    /// A separate nested converter, distinct from the one in csiLMSquadro. Each property finds its
    /// converter through its own enclosing class, and this one serves only Stazione.
    /// </summary>
    public class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        // Any other property gets null.
        if (context.PropertyDescriptor.Name.Equals("Stazione")) return new StandardValuesCollection(csiLMOsservazioneCelerimetrica._ListofStazioni);
        else return null;
      }
    }
  }
  /// <summary>
  /// A station set on a named point with a height. Its parent is the PROGETTO type, and drawing
  /// only redraws its point.
  /// </summary>
  public class csiLMStazioneCelerimetrica : csiObject
  {
    /// <summary>
    /// Passes index 0 and skips init.
    /// </summary>
    public csiLMStazioneCelerimetrica(csiComponent component) : base(component, 0) { }
    public csiLMStazioneCelerimetrica(csiComponent component, int index) : base(component, index) { init(); }
    public csiLMStazioneCelerimetrica(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

    // metodo che imposta e inizializza i campi di un oggetto allocato
    public override void setDefault() { base.setDefault(); }

    // metodo che viene chiamato dopo la creazione o incapsulamento dell'oggetto
    public override void init()
    {
      base.init();
    }

    // metodi obbligatori di overloading delle varie proprieta' dell'oggetto
    public override string objectName() { return "StazioneCelerimetrica"; }
    public override int csiType() { return OTypes.STAZIONE_CELERIMETRICA; }
    public override int csiParent() { return OTypes.PROGETTO; }
    public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }
    public override int getIcon(int mode) { return (int)OIcons.STAZIONE_CELERIMETRICA; }
    public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

    // permette di personalizzare l'editor per la ricerca degli oggetti in base alla proprieta'
    public override string find(object sender, string varname, string value)
    {
      if(varname.Equals("Punto"))
      {
        // Only Punto uses the point picker. Cancelling returns "" and clears it.
        csiPuntoTopografico csiPT = (csiPuntoTopografico)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", csiPuntoTopografico.CSI_TYPE, "", true);
        if (csiPT != null) return csiPT.Nome;
        else return "";
      }
      else return value;
    }

    #region DEFINIZIONE PROPRIETA'

    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    [Description("Punto")]
    [CategoryAttribute("A) Generale")]
    public string Punto
    {
      get { return getVarS("Punto"); }
      set { setVar("Punto", value); }
    }

    [Description("Altezza della stazione")]
    [CategoryAttribute("A) Generale")]
    public double Altezza
    {
      get { return getVarD("Altezza");}
      set { setVar("Altezza", value); }
    }
    #endregion

    // metodo di disegno
    public override void draw(csiDrawMode mode)
    {
      csiObject layer = component.getDrawObject(mode.cadView);
      mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
      string oldlayer = mode.cadView.changeLayer(getLayerName(mode));
      // Draws no line of its own. In model space it only redraws the referenced point while this
      // object's layer is current.
      if (mode.drawmode == csiDrawModeType.MODEL_SPACE)
      {
        csiPuntoTopografico csiPT = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", Punto);
        // If the Punto name matches no point, nothing is drawn.
        if (csiPT != null) csiPT.redraw(mode);
      }
      // Restores the layer that was current before draw.
      mode.cadView.changeLayer(oldlayer);
    }
  }
}
