/*
 * Models a point object, placed by its X, Y and Z variables, that ties itself to line elements
 * through its Link text. Link is a ';'-separated list of entries, each ending in ".I" or ".E" for
 * the start or end of an element. findElements rebuilds Link from the type-115 elements whose
 * start or end lies on the point, and updateLink, run by init, drops entries that no longer
 * resolve. getLabelPosizione, the tooltip, draw and drawProfilo all read that same text. Pompa and
 * Mandata resolve stored names to tipologia objects, falling back to the type-208 object.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design;
using selneNor.core;

namespace selneNor
{
  public class csiSollevamento : csiFacilityPart, ICsiInsert
  {
    /// <summary>
    /// Shared by every instance. The first init that finds it null fills it from its component, and
    /// later instances, of any component, reuse that value.
    /// </summary>
    public static csiTerritorio territorio = null;
    private const string catImpianto = "I) Impianto";
    public csiSollevamento(csiComponent component)
      : base(component)
    {
    }

    /// <summary>
    /// Passes only the component to the base, leaving index unused, then runs init.
    /// </summary>
    public csiSollevamento(csiComponent component, int index)
      : base(component)
    {
      init();
    }

    /// <summary>
    /// The only constructor that forwards index to the base; bInit decides whether init runs.
    /// </summary>
    public csiSollevamento(csiComponent component, int index, bool bInit)
      : base(component, index)
    {
      if (bInit) init();
    }

    /// <summary>
    /// Copies this type's preset object first and then sets a fresh name with prefix "S", so the
    /// copied name never survives.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
      copyFrom(component.getObject(csiType()));
      Nome = component.getNextName(csiType(), "S");
    }

    /// <summary>
    /// Calling updateLink after base initialisation prunes any link entry that no longer resolves,
    /// every time the object is initialised.
    /// </summary>
    public override void init()
    {
      base.init();

      if (territorio == null)
        territorio = component.getTerritorio();

      updateLink();
    }

    public override string objectName()
    {
      return "Sollevamento";
    }

    public override string objectListName()
    {
      return "Sollevamento";
    }

    public override int csiType()
    {
      return 173;
    }

    public override int csiParent()
    {
      return 113;
    }

    public override string[] csiParentRelation()
    {
      return new string[] { "$ID", "1" };
    }

    public override int getIcon(int mode)
    {
      return 300;
    }

    /// <summary>
    /// Maps the Pompa property to the class "Pompe" and Mandata to "Tubazioni"; any other name goes
    /// to the base.
    /// </summary>
    public override Object getDefaultClass(string tipo)
    {
      if (tipo.Equals("Pompa"))
        return "Pompe";
      else if (tipo.Equals("Mandata"))
        return "Tubazioni";
      return base.getDefaultClass(tipo);
    }

    /// <summary>
    /// Builds the Posizione text from e.Link. An empty Link gives "isolato". Several entries give
    /// "confluenza di: " plus the resolved objects' type names and Nome, separated by commas. A
    /// single entry gives that object's name, prefixed by its start or end marker. For "A.I;B.E"
    /// resolving to objects P1 and P2 of type name T, the result is "confluenza di: T P1,T P2".
    /// </summary>
    public static string getLabelPosizione(csiProduct e)
    {
      string s = "isolato";

      if (e.Link.Contains(";"))
      {
        string[] els = e.Link.Split(new char[] { ';' });
        s = "confluenza di: ";
        for (int i = 1; i <= els.Length; i++)
        {
          csiObject o = selneNor.csiObjectLink.getCsiObject(e.component, els[i - 1]);
          if (!Object.Equals(o, null))
          {
            s += o.objectName() + " " + o.getVarS("Nome");
            if (i < els.Length)
              s += ",";
          }
        }
      }
      else if (!e.Link.Equals(""))
      {
        csiObject o = selneNor.csiObjectLink.getCsiObject(e.component, e.Link);
        if (!Object.Equals(o, null))
        {
          s = o.objectName() + " " + o.getVarS("Nome");

          // getPos yields "I" or "E" for the entry; any other result keeps the plain name.
          string p = csiObjectLink.getPos(e.component, e.Link);
          if (p.Equals("I"))
            s = "Estremo iniziale di " + s;
          else if (p.Equals("E"))
            s = "Estremo finale di " + s + "(?)";
        }
      }

      return s;
    }

    public override string[] getHideProperties()
    {
      return new string[] { "rotX", "rotY", "ribalta" };
    }

    /// <summary>
    /// A disabled object shows DISABILITATO instead of reading the Pompa tipologia.
    /// </summary>
    public override string getTooltip(csiDrawMode mode)
    {
      string tt = "Sollevamento " + Nome;

      if (!Disabilitato)
        tt += "\r\nPompa: " + Pompa.Descrizione;
      else
        tt += "\r\nDISABILITATO";

      if( Link.Equals("") )
        tt += "\r\n(isolato)";

      return tt;
    }

    public override point3D getPoint()
    {
      return new point3D(X, Y, Z);
    }

    public override double getX()
    {
      return(X);
    }

    public override double getY()
    {
      return (Y);
    }

    public override double getZ()
    {
      return (Z);
    }

    public override void setX(double x)
    {
      X = x;
    }
    public override void setY(double y)
    {
      Y = y;
    }
    public override void setZ(double z)
    {
      Z = z;
    }

    /// <summary>
    /// An empty Nome keeps the name generated by setDefault. The coordinates are set afterwards,
    /// and each setter redraws.
    /// </summary>
    public static csiSollevamento add(csiComponent component, string Nome, double x, double y, double z)
    {
      csiSollevamento row;

      row = new csiSollevamento(component, 0);
      row.createDataRow();

      row.setDefault();
      if (!Nome.Equals(""))
        row.Nome = Nome;
      row.X = x;
      row.Y = y;
      row.Z = z;

      component.addNewObject(row);
      return row;
    }

    public override bool newGraphObject(csiNewObjectRequest req)
    {
      return (csiRappresentazionePunto.newGraphObject(this, req));
    }

    /// <summary>
    /// Moves the point through csiRappresentazionePunto, then rebuilds Link so it matches the new
    /// position.
    /// </summary>
    public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
    {
      csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);

      findElements();

      return (true);
    }

    public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
    {
      return (csiRappresentazionePunto.getShape2D(this, mode, rif));
    }

    /// <summary>
    /// A linked object with a position is drawn only when mode carries a parent; Link and LinkPos
    /// count as unset when empty or "0". The check runs before any layer change, so an early exit
    /// leaves the layer as it was.
    /// </summary>
    public override void draw(csiDrawMode mode)
    {
      if ( !Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0") &&
           Object.Equals(mode.parent, null) )
        return;

      csiObject model = component.getDrawObject(mode.cadView);

      // Aggiungo il layer di disegno
      string ln = getLayerName(mode);
      // changeLayer returns the previous layer, which is set back at the end, after whichever draw
      // mode ran.
      mode.cadView.addLayer(ln, csiColor.foreground, 0, true);

      // Imposto il loayer di disegno
      string oldlay = mode.cadView.changeLayer(ln);

      component.drawReferences(mode, getLink());

      if (mode.drawmode == (int)csiDrawMode.enumRappType.r2D)
      {
        csiShape2D sh = getShape2D(mode, null);
        if (!Object.Equals(sh, null))
          sh.draw(mode.cadView);
      }
      else if (mode.drawmode == (int)csiDrawMode.enumRappType.r3D)
        csiRappresentazionePunto.draw3D(this, mode);
      else if ( mode.drawmode == (int)csiDrawMode.enumRappType.rProfilo )
      {
        // drawProfilo takes its origin and scales from the drawing object's reference for this
        // child.
        csiRifInfo rif = model.getChildRif(this);

        drawProfilo(mode, rif);
      }

      // Ripristino il vecchio layer di disegno
      mode.cadView.changeLayer(oldlay);
    }

    /// <summary>
    /// Draws the object in profile as a grey closed rectangle. When LinkPos is empty, the top
    /// height is the highest z among the linked ends, reading each element's first or last point as
    /// its entry says. When both LinkPos and Link are empty, nothing is drawn. The width is the
    /// tipologia length in metres times rif.sc. The height runs from z0 - p.z to z0, scaled by
    /// rif.sc2, where z0 is the reference height at the point.
    /// </summary>
    public void drawProfilo(csiDrawMode mode, csiRifInfo rif )
    {
      double x = 0;
      point3D p = new point3D(X, Y, Z);
      string tt = getTooltip(mode);

      csiEMTrasporto mand = null;

      if (LinkPos.Equals(""))
      {
        if (Link.Equals(""))
          return;

        string[] lks = Link.Split(new char[] { ';' });

        // 10E8 is 1,000,000,000 and serves as a sentinel. A bound still at it means no end was
        // found, so it falls back to 0 and the top sits at z 0.
        double minz = 10E8;
        double maxz = -10E8;
        foreach (string lk in lks)
        {
          // Each resolvable entry is cast to csiProduct and then to csiEMTrasporto, so an entry
          // pointing to another kind of object throws InvalidCastException.
          csiProduct el = (csiProduct)selneNor.csiObjectLink.getCsiObject(component, lk);
          if (Object.Equals(el, null))
          {
            continue;
          }

          mand = (csiEMTrasporto)el;
          el.coords = el.loadCoords();
          string ss = selneNor.csiObjectLink.getPos(component, lk);
          if (ss.Equals("I"))
          {
            if (el.coords[0].z < minz)
              minz = el.coords[0].z;
            if (el.coords[0].z > maxz)
              maxz = el.coords[0].z;
          }
          else if (ss.Equals("E"))
          {
            if (el.coords[el.coords.Length - 1].z < minz)
              minz = el.coords[el.coords.Length - 1].z;
            if (el.coords[el.coords.Length - 1].z > maxz)
              maxz = el.coords[el.coords.Length - 1].z;
          }
        }

        if (minz == 10E8)
          minz = 0;

        if (maxz == -10E8)
          maxz = 0;

        p = new point3D(X, Y, maxz);
      }

      point3D[] coords = new point3D[4];

      coords[0] = new point3D(0, 0, 0);
      coords[1] = new point3D(0, 0, 0);
      coords[2] = new point3D(0, 0, 0);
      coords[3] = new point3D(0, 0, 0);

      double dim = getTipologia().Forma2D.getLunghezza(uSdM_L.m) * rif.sc;
      double dim1 = 1;

      if(!Object.Equals(mand, null))
        dim1 = mand.getTipologia().Forma2D.getDiametro(uSdM_L.m);

      // Example: with z0 = 10, p.z = 7, rif.y = 0 and rif.sc2 = 1, y0 = 3 and y2 = 10, so the
      // rectangle spans 3 to 10. With dim = 4 and x still 0, it spans rif.x - 2 to rif.x + 2.
      double z0 = getRif(p.x, p.y).z;

      double x1 = rif.x + (x * rif.sc);
      double y0 = rif.y + (z0 - p.z) * rif.sc2;
      double y1 = rif.y + (z0 - p.z + dim1) * rif.sc2;
      double y2 = rif.y + (z0) * rif.sc2;

      coords[0].x = x1 - (dim / 2);
      coords[0].y = y0;
      coords[1].x = x1 + (dim / 2);
      coords[1].y = y0;
      coords[2].x = x1 + (dim / 2);
      coords[2].y = y2;
      coords[3].x = x1 - (dim / 2);
      coords[3].y = y2;

      mode.cadView.setTooltip(tt);
      mode.cadView.setLink(csiType(), ID);
      mode.cadView.polyline3DStart(selneNor.core.csiColor.grey, "/", coords.Length);
      foreach (point3D c in coords)
        mode.cadView.polyline3DAdd(c.x, c.y, c.z);
      mode.cadView.polyline3DEnd(true);
    }

    /// <summary>
    /// Returns the first object of type ot_type whose distance to pt in X and Y is strictly below
    /// prec, ignoring Z, or null if there is none. For an object at (3, 4) and pt at (0, 0), the
    /// distance is 5, which matches prec 6 but not prec 5. Every object of ot_type is cast to
    /// csiSollevamento, so any other type throws.
    /// </summary>
    public static csiSollevamento find(csiComponent component, int ot_type, point3D pt, double prec)
    {
      csiObject[] objs = component.getObjects(ot_type);
      if (objs != null)
      {
        for (int i = 1; i <= objs.Length; i++)
        {
          csiSollevamento e = (csiSollevamento)objs[i - 1];

          double l;

          l = Math.Sqrt(Math.Pow((e.X - pt.x), 2) + Math.Pow((e.Y - pt.y), 2));
          if (l < prec)
            return (e);
        }
      }
      return (null);
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Coordinata relativa X del punto base")]
    [Category("B) Posizione")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double X
    {
      get
      {
        return (getVarD("X"));
      }
      set
      {
        // Each coordinate setter stores the value and redraws at once.
        setVar("X", value);
        redraw();
      }
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Coordinata relativa Y del punto base")]
    [Category("B) Posizione")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double Y
    {
      get
      {
        return (getVarD("Y"));
      }
      set
      {
        setVar("Y", value);
        redraw();
      }
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [FilterColor(true)]
    [Description("Coordinata relativa Z del punto base")]
    [Category("B) Posizione")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double Z
    {
      get
      {
        return (getVarD("Z"));
      }
      set
      {
        setVar("Z", value);
        redraw();
      }
    }

    [Description("Posizione nell'elemento proprietario")]
    [Category("B) Posizione")]
    [Browsable(false)]
    public string LinkPos
    {
      get
      {
        return (getVarS("LinkPos"));
      }
      set
      {
        setVar("LinkPos", value);
      }
    }

    /// <summary>
    /// Recomputed from the links on every read and passed through setVarS, whose result is
    /// returned; the property has no setter.
    /// </summary>
    [Description("Posizione")]
    [Category("B) Posizione")]
    public string Posizione
    {
      get
      {
        return (setVarS("Posizione", getLabelPosizione(this)));
      }
    }


    [DisplayName("Gruppo di pompaggio")]
    [Editor(typeof(edsSelectObjectEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Tipologia del gruppo di pompaggio")]
    [Category(catImpianto)]
    public csiTipologia Pompa
    {
      get
      {
        csiTipologia tp;

        // An empty, "0" or "(non assegnato)" name resolves to the type-208 object; any other name
        // goes through getTipologia. Each read also copies this type's default tipologia category
        // onto type 208.
        string id = getVarS("Pompa");

        if (id.Equals("") || id.Equals("0") || id.Equals("(non assegnato)"))
          tp = (csiTipologia)component.getObject(208);
        else
          tp = component.getTipologia(id, true);

        csiTypeObject to = component.getTypeObject(208);
        to.defaultCategoriaTipologia = component.getTypeObject(csiType()).defaultCategoriaTipologia;

        return tp;
      }
      set
      {
        // A null value is ignored; otherwise the tipologia's name is stored.
        if (!Object.Equals(value, null))
        {
          setVar("Pompa", value.getName());
        }
      }
    }

    [DisplayName("Condotta di mandata")]
    [Editor(typeof(edsSelectObjectEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Tipologia della condotta di mandata")]
    [Category(catImpianto)]
    public csiTipologia Mandata
    {
      get
      {
        csiTipologia tp;

        // Resolved the same way as Pompa, including the change to type 208's default category.
        string id = getVarS("Mandata");

        if (id.Equals("") || id.Equals("0") || id.Equals("(non assegnato)"))
          tp = (csiTipologia)component.getObject(208);
        else
          tp = component.getTipologia(id, true);

        csiTypeObject to = component.getTypeObject(208);
        to.defaultCategoriaTipologia = component.getTypeObject(csiType()).defaultCategoriaTipologia;

        return tp;
      }
      set
      {
        if (!Object.Equals(value, null))
        {
          setVar("Mandata", value.getName());
        }
      }
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Lunghezza mandata")]
    [Description("Lunghezza della condotta di mandata")]
    [Category(catImpianto)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double LMandata
    {
      get
      {
        return (getVarD("LMandata"));
      }
      set
      {
        setVar("LMandata", value);
      }
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("DY mandata")]
    [Description("Perdita di carico della condotta di mandata")]
    [Category(catImpianto)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double DYMandata
    {
      get
      {
        return (getVarD("DYMandata"));
      }
      set
      {
        setVar("DYMandata", value);
      }
    }

    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      if (ac.cmd == 1)
      {
        // For command 1 in mode 0 or 1, the list shows name, tipologia, position and pump columns.
        if (ac.mode <= 1)
          ac.columns = "Nome;Tipologia;Posizione;Pompa";
      }
      return ac;
    }

    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> cmds = base.getCommands();
      if (Object.Equals(cmds, null))
        cmds = new Dictionary<string, csiActionCommand>();

      csiActionCommand aa;

      // The refresh command is appended after the base commands, with cmd one past their count, so
      // its number depends on how many commands the base returns.
      aa = new csiActionCommand(component, this);
      aa.bSend2obj = true;
      aa.cmd = cmds.Count + 1;
      aa.bCADView = true;
      aa.bDataEditView = true;
      aa.icon = 461;
      aa.ot_type = csiType();
      aa.objID = ID;
      aa.title = "Aggiorna elementi collegati";
      aa.bRefreshView = false;
      cmds.Add(aa.title, aa);

      return (cmds);
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      // Base actions take priority; after that, the refresh command is recognised by its title
      // prefix "Aggiorna".
      if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;


      string cmdKey = component.getCommandKey(getCommands(), action);
      if (cmdKey.StartsWith("Aggiorna"))
      {
        findElements();
        return (true);
      }
      return (false);
    }

    public override void updateLink()
    {
      // With several entries, Link is rebuilt in order, keeping only entries that resolve;
      // "A.I;B.E" with B gone becomes "A.I", and LinkPos is left untouched. A single entry that
      // does not resolve clears both Link and LinkPos.
      if (Link.Contains(";"))
      {
        string newvalues = "";
        string[] links = Link.Split(new char[] { ';' });
        for (int i = 1; i <= links.Length; i++)
        {
          csiObject o = selneNor.csiObjectLink.getCsiObject(component, links[i - 1]);
          if (!Object.Equals(o, null))
          {
            if (!newvalues.Equals(""))
              newvalues += ";";
            newvalues += links[i - 1];
          }
        }
        Link = newvalues;
      }
      else if (!Link.Equals(""))
      {
        csiObject o = csiObjectLink.getCsiObject(component, Link);
        if (Object.Equals(o, null))
        {
          Link = LinkPos = "";
        }
      }
    }
    /// <summary>
    /// Rebuilds Link from scratch against every type-115 object, matching endpoints in X and Y with
    /// Equal2D at tolerance 1. A start is tested before an end, so an element with both ends on the
    /// point is recorded only with ".I". For one element starting here and another ending here,
    /// Link becomes "L1.I;L2.E", where L1 and L2 are their getLink values. LinkPos is not changed.
    /// </summary>
    public void findElements()
    {
      Link = "";

      int prec = 1;
      point3D c = new point3D(X, Y, Z);

      csiObject[] condotte = component.getObjects(115);
      if (!Object.Equals(condotte, null))
      {
        for (int i = 1; i <= condotte.Length; i++)
        {
          csiProduct e = (csiProduct)condotte[i - 1];

          // Coordinates are reloaded from each element before its first and last points are
          // compared.
          e.coords = e.loadCoords();

          if (e.coords[0].Equal2D(c, prec))
          {
            if (Link.Equals(""))
              Link += e.getLink() + ".I";
            else
              Link += ";" + e.getLink() + ".I";
          }
          else if (e.coords[e.coords.Length - 1].Equal2D(c, prec))
          {
            if (Link.Equals(""))
              Link += e.getLink() + ".E";
            else
              Link += ";" + e.getLink() + ".E";
          }
        }
      }
    }
  }
}
