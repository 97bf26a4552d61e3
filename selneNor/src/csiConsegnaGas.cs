/*
 * Models a gas delivery point placed on the territory. init caches the territory object in the
 * territorio field, and getAbsPoint and getShape3D use it to set the element's absolute position
 * and height. getShape2D and getShape3D start from the shape of the assigned type, attach this
 * object's link and tooltip, and move the shape to the element's X and Y. draw picks one of the
 * two shapes by draw mode and puts it on a layer named after objectName, then restores the
 * previous layer. The static add creates a data row, applies defaults, name and coordinates, and
 * registers the object with the component.
 */
using System;
using System.Drawing.Design;
using System.IO;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
  public class csiConsegnaGas : csiProduct
  {
    /// <summary>
    /// Set only by init, so an object built with the one- or two-argument constructor keeps null
    /// here until init runs.
    /// </summary>
    public csiTerritorio territorio = null;
    
    public csiConsegnaGas(csiComponent component)
      : base(component)
    {
    }

    public csiConsegnaGas(csiComponent component, int index)
      : base(component, index)
    {
    }

    public csiConsegnaGas(csiComponent component, int index, bool bInit)
      : base(component, index)
    {
      // init runs whatever value bInit has.
      init();
    }

    public override void setDefault()
    {
      base.setDefault();
      // The "C" prefix is passed to getNextName after the base defaults are applied, so this
      // generated name replaces any name the base set.
      Nome = component.getNextName(csiType(), "C");
    }

    public override void init()
    {
      base.init();
      // The object fetched at index 1 is cast to csiTerritorio; getAbsPoint and getShape3D rely on
      // this cached reference.
      territorio = (csiTerritorio)component.getObject(113, 1);
    }

    public override string objectName()
    {
      return "ConsegnaGas";
    }

    public override string objectListName()
    {
      return "Consegna Gas";
    }

    public override int getIcon(int mode)
    {
      return 1264;
    }

    public override int csiType()
    {
      return 591;
    }

    public override string getTooltip(csiDrawMode mode)
    {
      string tt = "Consegna " + Nome;
      // Reads Descrizione straight from getTipologia, so the tooltip needs an assigned type.
      tt += "\r\n" + getTipologia().Descrizione;
      // The "0.##" format drops trailing zeros, so 21.50 prints as "21.5" and 20 as "20".
      tt += "\r\nH= " + H.ToString("0.##") + " mbar";

      return tt;
    }

    public override string[] getHideProperties()
    {
      return new string[] { "rotX", "rotY", "ribalta" };
    }

    public override point3D getAbsPoint()
    {
      csiRifInfo rif = getRif(territorio);

      point3D c = getBasePoint();
      // The base point is scaled by 100 before the reference offset is added. The height also adds
      // getZ on top of the reference z.
      c = c.toScale(100);
      c.x += rif.x;
      c.y += rif.y;
      c.z += rif.z + getZ();
      return c;
    }

    public static csiConsegnaGas add(csiComponent component, string Nome, double x, double y, double z)
    {
      csiConsegnaGas row;

      row = new csiConsegnaGas(component, 0);
      row.createDataRow();

      row.setDefault();
      // An empty Nome keeps the name generated by setDefault.
      if (!Nome.Equals(""))
        row.Nome=Nome;
      row.setVar("X", x);
      row.setVar("Y", y);
      row.setVar("Z", z);

      component.addNewObject(row);
      return row;
    }
 
    public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
    {
      csiTipologia t = getTipologia();

      if (Object.Equals(t, null))
        return null;

      // The type's shape is built with no reference and is positioned by the translate call
      // further down.
      csiShape2D bd = t.getShape2D(mode, null);

      string tt = getTooltip(mode);
      bd.setLink(csiType(), ID);
      bd.setTooltip(tt);

      string filename = "";

      bool isFit = false;
      int zm = 0;
      double scaleX = 1.0;
      double scaleY = 1.0;

      if (mode.drawmode == (int)csiDrawMode.enumRappType.r2D)
      {
        if (!isFit)
        {
          // A circular type scales both axes by its diameter in metres, so 0.2 m gives 0.2 and
          // 0.2. A rectangular type uses its length for X and its width for Y, and any other shape
          // keeps scale 1.
          if (t.Forma2D.Tipo.StartsWith("Circolare"))
          {
            scaleX = scaleY = t.Forma2D.getDiametro(uSdM_L.m);
          }
          else if (t.Forma2D.Tipo.StartsWith("Rettangolare"))
          {
            scaleX = t.Forma2D.getLunghezza(uSdM_L.m);
            scaleY = t.Forma2D.getLarghezza(uSdM_L.m);
          }

        }
        else if (zm > 0)
        {
          scaleX /= zm;
          scaleY /= zm;
        }
      }

      // With filename empty the extension test is true, so the block path is built from
      // getBlocksPath and the type's Forma2D.Tipo.
      if (Path.GetExtension(filename).Equals(""))
        bd.setBlock(component.getBlocksPath() + filename + "\\" + filename + ".xy." + t.Forma2D.Tipo + ".dwg", scaleX, scaleY, 0, "");
      else
        bd.setBlock(component.getBlocksPath() + filename, scaleX, scaleY, 0, "");

      if (Object.Equals(rif, null))
        bd.translate(0, 0);
      else
        bd.translate(rif.x + getX() * _xyCm(), rif.y + getY() * _xyCm());

      if (getRotZ() != 0)
        bd.rotate(component.getAlfaTXT(getRotZ()));

      return bd;
    }

    public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
    {
      csiTipologia t = getTipologia();
      if (Object.Equals(t, null))
        return null;
      csiShape3D s = t.getShape3D(mode, null);

      s.setTooltip(getTooltip(mode));
      s.setLink(csiType(), ID);

      // The solid's base height is the terrain height at the element's X and Y, in metres, minus
      // the type's extrusion length. Ground at 120 with an extrusion of 1.5 gives 118.5, and getZ
      // is added when the solid is translated.
      double z=territorio.getZ(getX(), getY(), uSdM.m, false)-t.Lunghezza_estrusione;

      if (getRotZ() != 0)
        s.rotateZ(getRotZ());

      s.translate(rif.x + getX(), rif.y + getY(), z+getZ());

      return s;
    }

    public override void draw(csiDrawMode mode)
    {
      csiObject topObj = component.getDrawObject(mode.cadView);

      // Aggiungo il layer di disegno
      mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);

      // Imposto il layer di disegno
      string oldlay = mode.cadView.changeLayer(objectName());

      // Only the 2D and 3D modes draw anything. In any other mode the layer is still added and the
      // previous one restored.
      if (mode.drawmode == (int)csiDrawMode.enumRappType.r2D)
      {
        csiRifInfo rif = getRif(topObj);
        csiShape2D sh = getShape2D(mode, rif);
        if (!Object.Equals(sh, null))
          sh.draw(mode.cadView);
      }
      else if (mode.drawmode == (int)csiDrawMode.enumRappType.r3D)
      {
        csiRifInfo rif = getRif(topObj);
        csiShape3D sh = getShape3D(mode, rif);
        if (!Object.Equals(sh, null))
          sh.drawSolid(mode.cadView);
      }

      // Ripristino il vecchio layer di disegno
      mode.cadView.changeLayer(oldlay);
    }

    [SdMAttribute(uSdM.mbar, uSdM.mbar)]
    [Description("Pressione di consegna")]
    [Category("D) Calcolo")]
    public double H
    {
      get { return (getVarD("H")); }
      set { setVar("H", value); }
    }
  }
}
