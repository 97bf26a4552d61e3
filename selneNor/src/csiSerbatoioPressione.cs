/*
 * Defines a pressure-tank element whose geometry comes entirely from its assigned type
 * (tipologia). Creation through add builds a data row, applies defaults including a generated
 * name, then sets the position and registers the object with the component. Surface and volume are
 * read from the type and scaled down, and the tooltip reuses the volume. Drawing switches to a
 * layer named after the object, builds a 2D block or a 3D solid from the type, places and rotates
 * it, then restores the previous layer.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.Forms;
using selneNor.core;

namespace selneNor
{
	public class csiSerbatoioPressione : csiElement
	{
		public const string catGeometria = "G) Geometria";

		public csiSerbatoioPressione(csiComponent component) : base(component) { }
		public csiSerbatoioPressione(csiComponent component, int index) : base(component, index) { }
		public csiSerbatoioPressione(csiComponent component, int index, bool bInit) : base(component, index) { init(); }

		public override void setDefault()
		{
			base.setDefault();
			// Asks the component for the next free name for this element type with prefix "S".
			Nome = component.getNextName(csiType(), "S");
		}

		public override void init() { base.init(); }
		public override string objectName() { return "SerbatoioPressione"; }
		public override string objectListName() { return "Serbatoi in pressione"; }
		public override int getIcon(int mode) { return 1263; }
		public override int csiType() { return 590; }
        public override string getTooltip(csiDrawMode mode)
		{
			string sTooltip = "Serbatoio " + Nome;
			sTooltip += "\r\n" + getTipologia().Descrizione;
			sTooltip += "\r\nV= " + Volume.ToString("0.##") + " mc";
			return sTooltip;
		}

		public static csiSerbatoioPressione add(csiComponent component, string Nome, double x, double y, double z)
		{
			csiSerbatoioPressione riga = new csiSerbatoioPressione(component, 0);
			// The data row is created before setDefault fills it; an empty Nome afterwards keeps
			// the generated name.
			riga.createDataRow(); riga.setDefault();
			if (!Nome.Equals("")) riga.Nome = Nome;
			riga.X = x; riga.Y = y; riga.Z = z;
			component.addNewObject(riga);
			return riga;
		}

		public override core.csiShape2D getShape2D(csiDrawMode mode, core.csiRifInfo rif)
		{
			csiTipologia tipologia = getTipologia();
			// Without a type there is no shape, and draw then skips the null result.
			if (Object.Equals(tipologia, null)) return null;
			csiShape2D shape2D = tipologia.getShape2D(mode, null);
			string sTooltip = this.getTooltip(mode);
			string sBlock = "serbatio.dwg";
			shape2D.setLink(csiType(), ID);
			shape2D.setTooltip(sTooltip);
			// Scales stay 1 in 3D mode and for other 2D shape types; a circular type uses its
			// diameter in metres on both axes, e.g. 1.2 m gives sf = sp = 1.2, while a rectangular
			// type uses its length and width.
			double sf = 1, sp = 1;
			if (mode.drawmode == csiDrawMode.drawmode.m2d)
			{
				if (tipologia.Forma2D.Tipo.StartsWith("Circolare")) sf = sp = tipologia.Forma2D.getDiametro(uSdM_L.m);
				else if (tipologia.Forma2D.Tipo.StartsWith("Rettangolare")) { sf = tipologia.Forma2D.Lunghezza; sp = tipologia.Forma2D.Larghezza; }
			}
			// The block name carries a .dwg extension, so the path used is the blocks folder plus
			// that name.
			if (System.IO.Path.GetExtension(sBlock).Equals(""))
			{
				shape2D.setBlock(component.getBlocksPath() + sBlock + "\\" + sBlock + ".xy." + tipologia.Forma2D + ".dwg", sf, sp, 0, "");
			}
			else shape2D.setBlock(component.getBlocksPath() + sBlock, sf, sp, 0, "");
			// Placement is the reference point plus the element's X and Y scaled by _xyCm.
			shape2D.translate(rif.x + X * _xyCm(), rif.y + Y * _xyCm());
			if (getRotZ() != 0) shape2D.rotate(component.getAlfaTXT(getRotZ()));
			return shape2D;
		}

		public override core.csiShape3D getShape3D(csiDrawMode mode, core.csiRifInfo rif)
		{
			csiTipologia tipologia = getTipologia();
			if (Object.Equals(tipologia, null)) return null;
			csiShape3D shape3D = tipologia.getShape3D(mode, null);
			shape3D.setTooltip(getTooltip(mode));
			shape3D.setLink(csiType(), ID);
			Double zB = 0;
			if (getRotZ() != 0) shape3D.rotateZ(getRotZ());
			shape3D.translate(X, Y, zB + Z);
			return shape3D;
		}

		public override double getVolume() 
		{ 
			if (Object.Equals(Tipologia, null)) return 0;
			// The type's volume is divided by 1,000,000, so 2,500,000 from the type gives 2.5 m³.
			return getTipologia().getVolume() / 1000000;
		}
		public override double getSuperficie() { if (Object.Equals(Tipologia, null)) return 0;
			// Divided by 10,000, so 35,000 from the type gives 3.5 m².
			return getTipologia().getSuperficie() / 10000; }

		[SdMAttribute(uSdM.mq, uSdM.ftsq), Description("Superficie del serbatoio"), Category(catGeometria),
			TypeConverter(typeof(selneNorDoubleConverter))]
		public double Superficie
		{
			get
			{
				Double prevValue = getSuperficie();
				return setVarD("Superficie", prevValue);
			}
		}

		[SdMAttribute(uSdM.mc, uSdM.mc), Description("Volume del serbatoio"), Category(catGeometria),
			TypeConverter(typeof(selneNorDoubleConverter))]
		public double Volume
		{
			get
			{
				Double prevValue = getVolume();
				return setVarD("Volume", prevValue);
			}
		}

		public override void draw(csiDrawMode mode)
		{
			csiObject objWindow = component.getDrawObject(mode.cadView);
			mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
			// changeLayer returns the active layer, which is restored at the end so later drawing
			// is not placed on this layer.
			string prevLayer = mode.cadView.changeLayer(objectName());
			if (mode.drawmode == csiDrawMode.drawmode.m2d)
			{
				csiRifInfo perimetro = getRif(objWindow);
				csiShape2D shape2D = getShape2D(mode, perimetro);
				if (!Object.Equals(shape2D, null)) shape2D.draw(mode.cadView);
			}
			else if (mode.drawmode == csiDrawMode.drawmode.m3d)
			{
				csiRifInfo perimetro = getRif(objWindow);
				csiShape3D shape3D = getShape3D(mode, perimetro);
				if (!Object.Equals(shape3D, null)) shape3D.drawSolid(mode.cadView);
			}
			mode.cadView.changeLayer(prevLayer);
		}

	}
}
