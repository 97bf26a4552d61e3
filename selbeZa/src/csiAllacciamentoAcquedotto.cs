/*
 * Models a connection object drawn in a CAD view as a polyline of its stored coordinates, placed
 * relative to the csiTerritorio that init fetches and that getRif uses for reference frames.
 * newGraphObject builds a defaulted object of this type and hands it to the component as command
 * 24. draw switches to a layer named after the object, paints the shape only in draw mode 0, and
 * then restores the previous layer. find lets the Pozzetto property be picked from a list of
 * csiPozzettoAcquedotto objects.
 */
using System;
using System.Linq;

namespace selbeZa
{
  //***********************************************************************************************
  // csiAllacciamentoAcquedotto
  //***********************************************************************************************
  public class csiAllacciamentoAcquedotto : csiProduct
  {
    /// <summary>
    /// Set only by init. getRif needs init to have run, because until then this field is null.
    /// </summary>
    private csiTerritorio territorio = null;
    public csiAllacciamentoAcquedotto(csiComponent component) : base(component, 0) { }
    public csiAllacciamentoAcquedotto(csiComponent component, int index)
        : base(component, index) { init(); }
    public csiAllacciamentoAcquedotto(csiComponent component, int index, bool bInit)
        : base(component, index) { if (bInit) init(); }

    public override void setDefault()
    {
      base.setDefault();
      copyFrom(component.getObject(csiType()));
      // Replaces the Nome just copied with the next name the component gives for this type.
      Nome = component.getNextName(csiType(), "");
    }

    public override void init()
    {
      base.init();
      // Uses the csiTerritorio at index 1 as this object's spatial reference.
      territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
    }
    public override string objectName() { return "AllacciamentoAcquedotto"; }
    public override string objectListName() { return "Allacciamenti"; }
    public override int csiType() { return 515; }
    public override int csiParent() { return 113; }

    public override int getIcon(int mode) { return 377; }

    // individua le matrici di riferimento per la computazione spaziale
    public override csiRifInfo getRif() { return territorio.getChildRif(); }
    public override csiRifInfo getRif(double x, double y) { return territorio.getChildRif(x, y); }

    // Rule checking
    //----------------------------------------------------------------------
    public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }
    //----------------------------------------------------------------------

    // CREATING FUNCTIONS ==================================================
    public override bool newGraphObject(csiObject.csiNewObjectRequest req)
    {
      // Builds the request for the component. The target is the requesting view, and the payload
      // is a new object of this type with its own data row and defaults. A non-null reply from
      // handleCommand is reported as failure by returning false.
      csiActionCommand ac = new csiActionCommand();
      ac.cmd = 24;
      ac.target = req.cadview;

      ac.csiObj = component.getObject(csiType(), 0);
      ac.csiObj.createDataRow();
      ac.csiObj.setDefault();
      // Nome becomes the integer ID, replacing the name that setDefault produced.
      ac.csiObj.setVar("Nome", ac.csiObj.getVarI("ID"));

      ac.ot_type = csiType();
      ac.component = component;

      if (component.handleCommand(ac) != null) return false;
      return true;
    }
    //-----------------------------------------------------------------------------------
    // disegna le icone dei nodi
    public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
    {
      // Without a tipologia no shape is produced, and draw skips a null result.
      csiTipologia tipologia = getTipologia();
      if (tipologia == null) return null;
      else
      {
        csiShape2D item = new csiShape2D();
        item.setTooltip(getTooltip(mode));
        item.setLink(this.csiType(), this.ID);
        // Loads the coordinates for the current draw mode into the inherited coords field. They
        // are then copied into new points, so the shifting below leaves coords untouched and it
        // can still be used for the translation.
        coords = loadCoords(mode.drawmode);
        point3D[] coordsin = new point3D[this.coords.Length];
        for (int i = 1; i <= coordsin.Length; i++)
        {
          coordsin[i - 1] = new point3D(this.coords[i - 1].x, this.coords[i - 1].y, this.coords[i - 1].z);
        }
        // The loop runs backwards so that coordsin[0] is shifted last. Run forwards, the first
        // point would become 0,0 before the others subtract it, and they would not move. For
        // example, points (10,5) and (14,9) become (0,0) and (4,4).
        foreach (point3D pnt in coordsin.Reverse())
        {
          pnt.x -= coordsin[0].x;
          pnt.y -= coordsin[0].y;
        }
        item.setPolyline("VUOTO", csiColor.foreground, coordsin, true, 0, "");
        // Moves the shape, now relative to its first point, back to that point, adding the
        // reference-frame offset when rif is given.
        if (rif != null) item.translate(rif.x + coords[0].x, rif.y + coords[0].y);
        else item.translate(coords[0].x, coords[0].y);

        return item;
      }
    }
    //-------------------------------------------------------------------------
    public override string getTooltip(csiDrawMode drawmode)
    {
      string tip;
      // Divides getSuperficie by 10000 and prints it with no decimals; for example, 2500000 shows
      // as 250.
      double sup = getSuperficie() / 10000;
      tip = "Allacciamento " + Nome + " (S=" + sup.ToString("0") + " mq/ab=" + Abitanti + ")";
      return tip;
    }

    //-----------------------------------------------------------
    // PARAMETRI PROGETTUALI
    #region campi progettuali

    public override void copyFrom(csiObject csiObj)
    {
      base.copyFrom(csiObj);
      csiAllacciamentoAcquedotto o = (csiAllacciamentoAcquedotto)csiObj;
    }
    #endregion

    //------------------------------------------------------------
    #region OGGETTO
    [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Description("Pozzetto")]
    [System.ComponentModel.Category("A) Generale")]
    public string Pozzetto
    {
      get { return getVarS("Pozzetto"); }
      set { setVar("Pozzetto", value); }
    }
    [System.ComponentModel.Description("Abitanti")]
    [System.ComponentModel.Category("A) Generale")]
    public int Abitanti
    {
      get { return getVarI("Abitanti"); }
      set { setVar("Abitanti", value); }
    }
    #endregion

    //===============================================
    public override void draw(csiDrawMode mode)
    {
      csiObject parentObj = component.getDrawObject(mode.cadView);

      mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
      // changeLayer returns the layer that was active. It is restored at the end so later drawing
      // does not land on this object's layer.
      string layerOld = mode.cadView.changeLayer(objectName());

      // Only draw mode 0 paints; mode 1 and any other mode draw nothing.
      if (mode.drawmode == 0)
      {
        csiShape2D shp = getShape2D(mode, getRif(parentObj));
        if (shp != null) shp.draw(mode.cadView);
      }
      else if (mode.drawmode == 1)
      {
        // hide
      }

      mode.cadView.changeLayer(layerOld);

    }
    
    // Ridefinizione funzione base per gestione del parametro Pozzetto
    public override string find(Object sender, string varname, string value)
    {
      // Only Pozzetto opens a selection list of pozzetto objects. For any other variable the
      // current value is returned unchanged.
      if (varname.Equals("Pozzetto"))
        return component.selectPropertyValueByList(csiType(), varname, csiEntities.csiPozzettoAcquedotto, csiEntities.csiPozzettoAcquedotto);
      else
        return value;
    }
    //-------------------------------------------------
  }
}
