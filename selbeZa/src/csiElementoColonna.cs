using System;
using System.Collections.Generic;
using System.ComponentModel;
using selbeZa.core;

namespace selbeZa
{
	public class csiElementoColonna : csiElement
	{
		/// <summary>
		/// Filled by init with the component's Edificio object at index 1. getRif and the "Quota
		/// superiore" action dereference it, so the constructor that skips init leaves them
		/// unusable.
		/// </summary>
		private csiEdificio edificio = null;
		/// <summary>
		/// Start index of the segment that getShape3D builds. It must stay below coords.Length - 1
		/// because the next point is also read.
		/// </summary>
		public int curPoint = 0;
		
		public csiElementoColonna(csiComponent component) : base( component) { }
		public csiElementoColonna(csiComponent component, int index) : base( component, index) { init(); }
		public csiElementoColonna(csiComponent component, int index, bool bInit) : base( component, index) { if (bInit) init(); }
		public override void init()
		{
			base.init();
			edificio = (csiEdificio)component.getObject((int)csiBatchIDs.Edificio, 1);
		}
		public override void setDefault()
		{
			base.setDefault();
			Nome = component.getNextName(csiType(), "");
		}
		public override int csiParent() { return (int)csiBatchIDs.Edificio; }
    	public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }
		public override csiRifInfo getRif() { return edificio.getChildRif(); }
		
		public override csiCheck getCheck(csiObject.checkMode mode) {
    		if (mode == checkMode.verify) {
    			return base.getCheck(mode);
    		} else {
    			// Only insert mode rejects a name already used by this type. Any other non-verify
    			// mode only needs a non-empty Nome.
    			if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato"); 
    			else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato"); 
    			else return csiCheck.getTrue();
    		}
    	}

		public override point3D getAbsPoint() {
			return getBasePoint();
		}
		public override string getGeometryType() { return "lineare"; }
		
		/// <summary>
		/// Keeps points up to and including the first one above z, lowers that point to z, and
		/// drops the rest. For example, with z values 0, 300 and 600 and z = 450, the result is 0,
		/// 300 and 450. If no point is above z, the chain is saved unchanged, so this can only
		/// lower the top. Nothing is saved if fewer than two points remain.
		/// </summary>
		public void setQuotaSuperiore(double z) {
			List<point3D> pl = new List<point3D>();
			coords = loadCoords(0);
			for (int k=1; k <= coords.Length; k++) {
				if (coords[k-1].z <= z) {
					pl.Add(coords[k-1]);
				} else {
					coords[k-1].z = z;
					pl.Add(coords[k-1]);
					break;
				}
			}
			
			if (pl.Count >= 2) saveCoords(0, pl.ToArray());
		}
		
		public double getQuotaSuperiore() {
			// If coords is empty, the method returns the -1000 starting value.
			double z = -1000;
			coords = loadCoords(0);
			foreach (point3D p in coords)
				if (p.z > z) z = p.z;
			
			return z;
		}

		/// <summary>
		/// Only pos 0 gives a length: the floor top (quota_pc + h) minus the element's own z. For
		/// example, quota_pc 300 with h 270 and z 300 gives 270.
		/// </summary>
		public virtual double getLunghezza(csiPiano piano, int pos) {
			double l = 0.0;
			if (pos == 0) {
				double z = getZ();
				double d = piano.quota_pc + piano.h;
				l = d - z;
			}
			return l;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (object.Equals(commands, null)) commands = new Dictionary<string,csiActionCommand>();
			// Splitting and vertex insertion are removed from the inherited commands, so the chain
			// can only change through placement or the top-elevation action.
			commands.Remove("Dividi");
			commands.Remove("Inserisci vertice con click");
			commands.Remove("Inserisci vertice da progressiva");
			return commands;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			if (key.Equals("Quota superiore")) {
				double qMin = edificio.getHfondazione();
				double qMax = edificio.getHgronda();
				double z = getQuotaSuperiore();
				// The prompt shows the range from the foundation height to the eave height and
				// offers the current top as the default. An empty answer leaves the geometry as it
				// is.
				string risp = csiActionCommand.getInputNumber(component, this, "Quota superiore [cm]", "[" + qMin.ToString("0") + "," + qMax.ToString("0") + "]", z.ToString("0"), 0);
				if (!risp.Equals("")) setQuotaSuperiore(Convert.ToDouble(risp));
				return true;
			} else return base.ExecuteAction(sender, action, param1, param2, param3);
		}

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
        	return csiRappresentazioneMultiLinea.getShape2D(this, mode, null);
        }
		public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
		{
			coords = loadCoords(0);
			if (object.Equals(coords, null)) return null;
			csiTipologia t = getTipologia();
			if (object.Equals(t, null)) return null;

			// These are the segment's direction angles in degrees in three planes, each applied
			// with a 90° offset. The z value is used without rif, unlike x and y.
			double angleZY = Math.Atan2(coords[curPoint + 1].z - coords[curPoint].z, coords[curPoint + 1].y - coords[curPoint].y) * 180 / Math.PI;
			double angleZX = Math.Atan2(coords[curPoint + 1].z - coords[curPoint].z, coords[curPoint + 1].x - coords[curPoint].x) * 180 / Math.PI;
			double angleYX = Math.Atan2(coords[curPoint + 1].x - coords[curPoint].x, coords[curPoint + 1].y - coords[curPoint].y) * 180 / Math.PI;

			csiShape3D shape = new csiShape3D();
			shape.setTooltip(getTooltip(mode));
			shape.setLink(csiType(), ID);
			shape.rotateX(90 + angleZY);
			shape.rotateY(90 + angleZX);
			shape.rotateZ(90 + angleYX);
			shape.translate(rif.x + coords[curPoint].x, rif.y + coords[curPoint].y, coords[curPoint].z);
			return shape;
		}


		public override void draw(csiDrawMode mode)
		{
			csiObject parent = component.getDrawObject(mode.cadView);
			mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
			string oldLayer = mode.cadView.changeLayer(objectName());
			csiRifInfo rif = getRif(parent);
			if (mode.drawmode == csiDrawMode.plannerMode) 
			{//Aerea in pianta
				csiShape2D sh = getShape2D(mode, rif);
				if (!object.Equals(sh, null)) sh.draw(mode.cadView);
			}
			else if (mode.drawmode == csiDrawMode.cameraMode) {
				coords = loadCoords(0);
				if (!object.Equals(coords, null)) {
					for (int i = 1; i < coords.Length; i++)
					{
						curPoint = i - 1;
						csiShape3D sh = getShape3D(mode, rif);
						if (!object.Equals(sh, null)) sh.drawSolid(mode.cadView);
					}
				}
			}
			else if (mode.drawmode == csiDrawMode.sectorMode)
			{
				// Section mode draws nothing unless the draw parent is a Piano.
				if (parent.csiType() == (int)csiBatchIDs.Piano) {
					
					csiPiano piano = null;
					if (parent.csiType() == (int)csiBatchIDs.Piano) piano = (csiPiano)parent;
					else edificio = (csiEdificio)parent;
					coords = loadCoords(0);
					if (!object.Equals(coords, null)) {
						if (coords.Length >= 2) {
							List<point3D> cPoints = new List<point3D>();
							for (int i=1; i <= coords.Length; i++) {
								// Points below the floor's quota_pc, or above quota_pc + hSolaio +
								// h, are left out of the polyline.
								if (parent.csiType() == (int)csiBatchIDs.Piano && (coords[i-1].z > (piano.quota_pc + piano.hSolaio + piano.h) || coords[i-1].z < piano.quota_pc)) {
									//Punti calcolati fuori dal piano - non li aggiungo nella polyline
								} else cPoints.Add(coords[i-1]); 
							}
							if (cPoints.Count >= 2) {
								mode.cadView.setLink(getLink());
								mode.cadView.setTooltip(getTooltip(mode));
								csiColor lineColor = csiColor.foreground;
								mode.cadView.setColor(lineColor);
								// The polyline is opened with the count of kept points, so every
								// point in cPoints must be added before polylineEnd.
								mode.cadView.polylineStart(lineColor, "VUOTO", cPoints.Count);
								for (int i=1; i <= cPoints.Count; i++) {
									double x = cPoints[i-1].x;
									if (parent.csiType() == (int)csiBatchIDs.Piano) {
										// The horizontal axis becomes the section progressive of
										// the absolute point, which is the floor origin plus the
										// stored offset.
										x = csiRappresentazioneMultiLinea.getProgByPoint(piano, mode, piano.getX() + cPoints[i-1].x, piano.getY() + cPoints[i-1].y, false);
									}
									mode.cadView.polylineAdd(x, cPoints[i-1].z);
								}
								mode.cadView.polylineEnd(false);
							}
						}
					}
				}
			} else if (mode.drawmode == csiDrawMode.selectMode)  
			{//selezione
				csiShape2D sh = csiRappresentazioneMultiLinea.getShape2D(this, mode, null);
				if (!object.Equals(sh, null)) sh.draw(mode.cadView);
			}
			// Restores the layer that was active before this element switched to its own layer.
			mode.cadView.changeLayer(oldLayer);
		}
		
		public override bool newGraphObject(csiNewObjectRequest req)
		{
			return csiRappresentazioneMultiLinea.newGraphObject(this, req);
		}
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
		{
			// Delegates to the multi-line placement; req and index are not used.
			return csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z, false);
		}
		/// <summary>
		/// Builds a vertical column at the click point, relative to rif. It adds one vertex per
		/// returned floor at that floor's quota_pc, then a top vertex at the last floor's quota_pc
		/// + h. For example, floors at 0 and 300 with h 270 give z values 0, 300 and 570.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
		{
			csiObject parent = component.getDrawObject(mode.cadView);
			csiRifInfo rif = getRif(parent);
			csiPiano piano = null;
			
			csiObject[] plist = component.getObjectsFS((int)csiBatchIDs.Piano, "", "quota_pc");
			if (object.Equals(plist, null)) return false;
			coords = new point3D[plist.Length + 1];
			for (int i=1; i <= plist.Length; i++) {
				piano = (csiPiano)plist[i-1];
				coords[i-1] = new point3D(X - rif.x, Y - rif.y, piano.quota_pc);
			}
			coords[plist.Length] = new point3D(X - rif.x, Y - rif.y, piano.quota_pc + piano.h);
			
			saveCoords(0, coords);
			return true;
		}
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			csiRappresentazioneMultiLinea.moveLocation(this, mode, dx, dy);
		}

		[SdM(uSdM.cm, uSdM.inch)]
		[System.ComponentModel.Description("Lunghezza"), System.ComponentModel.Category("C) Geometria")]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double Lunghezza { get { double l = getVarD("Lunghezza"); l = getLunghezza(0); return setVarD("Lunghezza", l); } set { setVar("Lunghezza", value); } }
	}
}
