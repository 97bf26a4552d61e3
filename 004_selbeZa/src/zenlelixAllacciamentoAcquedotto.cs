using System;
using System.Linq;

namespace selbeZa
{
  //***********************************************************************************************
  // zenlelixAllacciamentoAcquedotto
  //***********************************************************************************************
  public class zenlelixAllacciamentoAcquedotto : zenlelixProduct
  {
    private zenlelixTerritorio territorio = null;
    public zenlelixAllacciamentoAcquedotto(zenlelixComponent component) : base(component, 0) { }
    public zenlelixAllacciamentoAcquedotto(zenlelixComponent component, int index)
        : base(component, index) { init(); }
    public zenlelixAllacciamentoAcquedotto(zenlelixComponent component, int index, bool bInit)
        : base(component, index) { if (bInit) init(); }

    public override void setDefault()
    {
      base.setDefault();
      copyFrom(component.getObject(zenlelixType()));
      Nome = component.getNextName(zenlelixType(), "");
    }

    public override void init()
    {
      base.init();
      territorio = (zenlelixTerritorio)component.getObject(113, 1);
    }
    public override string objectName() { return "AllacciamentoAcquedotto"; }
    public override string objectListName() { return "Allacciamenti"; }
    public override int zenlelixType() { return 515; }
    public override int zenlelixParent() { return 113; }

    public override int getIcon(int mode) { return 377; }

    // individua le matrici di riferimento per la computazione spaziale
    public override zenlelixRifInfo getRif() { return territorio.getChildRif(); }
    public override zenlelixRifInfo getRif(double x, double y) { return territorio.getChildRif(x, y); }

    // Rule checking
    //----------------------------------------------------------------------
    public override zenlelixCheck getCheck(zenlelixObject.checkMode mode) { return zenlelixCheck.getTrue(); }
    //----------------------------------------------------------------------

    // CREATING FUNCTIONS ==================================================
    public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
    {
      zenlelixActionCommand ac = new zenlelixActionCommand();
      ac.cmd = 24;
      ac.target = req.cadview;

      ac.zenlelixObj = component.getObject(zenlelixType(), 0);
      ac.zenlelixObj.createDataRow();
      ac.zenlelixObj.setDefault();
      ac.zenlelixObj.setVar("Nome", ac.zenlelixObj.getVarI("ID"));

      ac.ot_type = zenlelixType();
      ac.component = component;

      if (component.handleCommand(ac) != null) return false;
      return true;
    }
    //-----------------------------------------------------------------------------------
    // disegna le icone dei nodi
    public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
    {
      zenlelixTipologia tipologia = getTipologia();
      if (tipologia == null) return null;
      else
      {
        zenlelixShape2D item = new zenlelixShape2D();
        item.setTooltip(getTooltip(mode));
        item.setLink(this.zenlelixType(), this.ID);
        point3D[] coordsin = new point3D[this.coords.Length];
        for (int i = 1; i <= coordsin.Length; i++)
        {
          coordsin[i - 1] = new point3D(this.coords[i - 1].x, this.coords[i - 1].y, this.coords[i - 1].z);
        }
        foreach (point3D pnt in coordsin.Reverse())
        {
          pnt.x -= coordsin[0].x;
          pnt.y -= coordsin[0].y;
        }

        return item;
      }
    }
    //-------------------------------------------------------------------------
    public override string getTooltip(zenlelixDrawMode drawmode)
    {
      string tip;
      double sup = getSuperficie() / 10000;
      tip = "Allacciamento " + Nome + " (S=" + sup.ToString("0") + " mq/ab=" + Abitanti + ")";
      return tip;
    }

    //-----------------------------------------------------------
    // PARAMETRI PROGETTUALI
    #region campi progettuali

    public override void copyFrom(zenlelixObject zenlelixObj)
    {
      base.copyFrom(zenlelixObj);
      zenlelixAllacciamentoAcquedotto o = (zenlelixAllacciamentoAcquedotto)zenlelixObj;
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
    public override void draw(zenlelixDrawMode mode)
    {
      zenlelixObject parentObj = component.getDrawObject(mode.cadView);

      mode.cadView.addLayer(objectName(), zenlelixColor.foreground, 0, true);
      string layerOld = mode.cadView.changeLayer(objectName());

      if (mode.drawmode == 0)
      {
        zenlelixShape2D shp = getShape2D(mode, getRif(parentObj));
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
      if (varname.Equals("Pozzetto"))
        return component.selectPropertyValueByList(zenlelixType(), varname, 143, 143);
      else
        return value;
    }
    //-------------------------------------------------
  }
}
