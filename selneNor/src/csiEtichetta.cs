/*
 * Defines a label linked to another product element and drawn as a leader with text in a CAD view.
 * Static add builds a label from an element and a label style: it stores the link, the style's
 * description and the element's position, picks an anchor by geometry type, and saves two points,
 * the anchor and the anchor offset by the style's distances. The Genera command lists the styles
 * for the element type behind the default link, and generate adds a label to each object of that
 * type lacking one in the current view. draw renders a label only in the view matching its
 * LinkView, on a layer named after the linked element. The ICsiPolyline vertex members throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor;
using selneNor.core;
using selneNor.Geometry;

namespace selneNor
{
	public class csiEtichetta : csiProduct, ICsiPolyline
	{
		public csiEtichetta(csiComponent component) : base(component) { }
		public csiEtichetta(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		/// <summary>
		/// _DefaultLink is both the initial Link of new labels in setDefault and the object whose
		/// type the Genera command labels.
		/// </summary>
		public static String _DefaultLink = "";
		public static String _DefaultLinkView = "";

		/// <summary>
		/// Static view reference shared by all labels; generate does nothing while it is null.
		/// </summary>
		public static selneNor.IEdsCADView cadView = null;


		#region Class methods
		/// <summary>
		/// Sets Link to the shared default and the arrow size to 5; the DimFreccia setter also
		/// calls redraw.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			Link = _DefaultLink;
			DimFreccia = 5;
		}

		public override void init()
		{
			base.init();
		}
		#endregion

		#region Base definition properties

		public override String objectName()
		{
			return "Etichetta";
		}

		public override String objectListName()
		{
			return "Etichette";
		}

		public override int csiType()
		{
			return 260;
		}

		public override int getIcon(int mode)
		{
			return 1062;
		}
		#endregion


		#region Override methods

		/// <summary>
		/// Metodo per andare a determinare quali sono le condizioni necessarie all'esecuzione ''a step'' del programma, per attivare lo specifico Tabulato associato all'oggetto e i criteri di esecuzione dello stesso
		/// (es. per andare a limitare l’esecuzione al verificarsi di determinate condizioni)
		/// </summary>
		/// <remarks>
		/// Il metodo ritorna la coppia di valori del Tabulato che deve essere eseguito e della condizione da verificare per l’esecuzione. In riferimento all’oggetto stesso inteso come lavoro/caso studio in questo caso la classe base ritorna ‘’vero’’, ossia sempre condizione true
		/// </remarks>
		/// <param name="mode">modalità utilizzata per la verifica</param>
		/// <returns>stringa check modalità</returns>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Metodo per definire quali attributi della classe non debbano essere visibili nella griglia di proprietà
		/// </summary>
		/// <returns>lista </returns>
		public override string[] getHideProperties()
		{
			return new String[] { "Nome", "Tipologia" };
		}

		/// <summary>
		/// Flag di possibilità di inserire uno nuovo oggetto di questa classe
		/// </summary>
		/// <returns></returns>
		public override bool canNew()
		{
			return false;
		}

		public override String getTooltip(csiDrawMode mode)
		{
			return this.Descrizione;
		}

		/// <summary>
		/// Builds prefix + element name + "." + "Etichetta" + "." + view mode name; e.g. a linked
		/// element named Tubo in mode Pianta gives prefix + "Tubo.Etichetta.Pianta". Without a
		/// resolvable link the element part is left out.
		/// </summary>
		public override String getLayerName(csiDrawMode mode)
		{
			csiProduct prd = getElemento();

			if (prd != null)
				return this.component.getPrefixLayer() + prd.objectName() + "." + this.objectName() + "." + mode.viewmodeName;
			else
				return this.component.getPrefixLayer() + this.objectName() + "." + mode.viewmodeName;

		}

		#endregion
		#region Class methods
		/// <summary>
		/// A null or empty Link, an exception from the lookup or an object that is not a csiProduct
		/// all give null, because the failed cast is caught along with the lookup.
		/// </summary>
		public csiProduct getElemento()
		{
			csiProduct obj = null;
			if (this.Link != null && !this.Link.Equals(""))
			{
				try
				{
					obj = (csiProduct)csiObjectLink.getCsiObject(component, Link);
				}
				catch
				{
				}
			}
			return obj;
		}
		#endregion

		#region csi default virtual class methods
		/// <summary>
		/// Asks the component for style names with the same call ExecuteAction makes, but filtered
		/// by this label's TipoElemento, which itself re-resolves the link.
		/// </summary>
		public override String[] getStili()
		{
			return this.component.fillStringList(_ListofStili, 259, "Nome", "Elemento", this.TipoElemento, true);
		}

		public static csiEtichetta add(csiComponent component, csiProduct elem, csiStileEtichetta stile, String LinkView, double dimFreccia, double dimText)
		{
			csiEtichetta etichetta = new csiEtichetta(component);
			// The data row is created first so that setDefault and the setVar calls below have a
			// row to write into.
			etichetta.createDataRow();
			etichetta.setDefault();
			etichetta.setVar("Stile", stile.Nome);
			etichetta.Descrizione = stile.Descrizione;
			etichetta.Link = elem.getLink();
			// TipoElemento and Posizione are written with setVar because their properties only
			// have getters, which recompute from the link.
			etichetta.setVar("TipoElemento", elem.objectName());
			etichetta.setVar("Posizione", elem.getLinkName());
			etichetta.setVar("X", elem.getVarD("X"));
			etichetta.setVar("Y", elem.getVarD("Y"));
			etichetta.setVar("Z", elem.getVarD("Z"));
			etichetta.DimFreccia = dimFreccia;
			etichetta.ScalaTesto = dimText;
			etichetta.setVar("LinkView", LinkView);

			point3D Xp = new point3D();
			// Point elements anchor at their X and Y, linear ones at items 1 and 2 of the array
			// calcGeometry returns, and areal ones at the point getBaricentro returns; any other
			// geometry type leaves the anchor at a default point3D.
			if (elem.getGeometryType().Equals("puntuale"))
			{
				Xp.x = elem.getVarD("X");
				Xp.y = elem.getVarD("Y");
			}
			else if (elem.getGeometryType().Equals("lineare"))
			{
				double [] rif = csiRappresentazioneMultiLinea.calcGeometry(elem.loadCoords());
				Xp.x = rif[1];
				Xp.y = rif[2];
			}
			else if (elem.getGeometryType().Equals("areale"))
				Xp = csiRappresentazioneArea.getBaricentro(elem.loadCoords());

			// The two leader points are the anchor and the anchor shifted by the style's DistanzaX
			// and DistanzaY; e.g. anchor (10, 4) with distances 2 and 3 gives the second point
			// (12, 7).
			point3D[] coords = new point3D[2];
			coords[0] = new point3D(Xp.x, Xp.y);
			coords[1] = new point3D(Xp.x + stile.DistanzaX, Xp.y + stile.DistanzaY);
			etichetta.saveCoords(coords);
			component.addNewObject(etichetta);
			return etichetta;
		}

		#endregion

		#region soqq
		/// <summary>
		/// Empty override, so move requests leave the stored coordinates unchanged.
		/// </summary>
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
		} 
		#endregion
		#region disegno
		/// <summary>
		/// Stores each input point relative to the reference from getRif; with Z null the Z is 0.
		/// E.g. X=[15], Y=[8], rif (10, 5, 0) stores (5, 3, 0). Y, and Z when given, must be at
		/// least as long as X. Returns true unless an exception is thrown.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
		{
			selneNor.core.csiRifInfo rif = getRif();
			this.coords = new point3D[X.Length];
			if (!Equals(Z, null))
			{
				for (int i = 1; i <= X.Length; i++)
					coords[i-1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);

				this.saveCoords(coords);
			}
			else
			{
				for (int i = 1; i <= X.Length; i++)
					coords[i-1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);

				this.saveCoords(coords);
			}
			return true;
		}
		#endregion

		#region Commands
		public override Dictionary<String, csiActionCommand> getCommands()
		{
			Dictionary<String, csiActionCommand> cmdList = base.getCommands();
			if (Equals(cmdList, null))
				cmdList = new Dictionary<String, csiActionCommand>();

			csiActionCommand cmd = new csiActionCommand(this.component, this);
			// The code is one past the base command count; ExecuteAction finds the command again
			// by title through getCommandKey.
			cmd.cmd = cmdList.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = 1056;
			cmd.title = "Genera";
			cmd.bDataListView = true;
			cmd.bDataTreeView = false;
			cmd.bListAction = true;
			cmd.bNoObjAction = true;
			cmdList.Add(cmd.title, cmd);

			return cmdList;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
		{
			// getCommandKey maps the action code back to a title from a fresh command list, so the
			// check matches the entry added in getCommands.
			String cmdKey = component.getCommandKey(getCommands(), action);
			if (cmdKey.Equals("Genera"))
			{
				// Derivazione del tipo di elemento su cui generare etichetta
				csiObject obj = csiObjectLink.getCsiObject(this.component, _DefaultLink);
				// If _DefaultLink does not resolve, the command ends without a message and still
				// reports it was handled.
				if (obj != null)
				{
					String[] options = null;
					// Style names for the linked element's object name; an empty list shows a
					// message instead of the selection box.
					options = component.fillStringList(options, 259, "Nome", "Elemento", obj.objectName(), false);
					if (options.Length > 0)
					{
						String table = csiActionCommand.getInputList(component, this, "Seleziona Stile", options, options[0], 200);
						// An empty string from the input list generates nothing.
						if (!table.Equals(""))
						{
							// Labels are generated for every object of the linked element's type,
							// not only for the linked element.
							generate(obj.csiType(), component.getStileEtichetta(table));
						}
					}
					else
						csiActionCommand.ShowMessage(component, this, "Non esistono stili etichetta per i " + obj.objectListName());
				}
				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Skips objects that already have a label (type 260, this class's own code) with the same
		/// Link and LinkView, so repeating Genera adds no duplicates in one view. New labels get
		/// arrow size 5 and the style's text scale.
		/// </summary>
		private void generate(int ot_type, csiStileEtichetta stile)
		{
			csiDrawMode mode;
			if (cadView != null)
			{
				mode = cadView.getCsiDrawMode();
				csiObject[] list = this.component.getObjects(ot_type);
				if (list != null)
				{
					foreach (csiObject obj in list)
					{
						csiObject obj_el = component.getObjectF(260, "Link='" + obj.getLink() + "' AND LinkView='" + mode.getLinkView() + "'");
						if (obj_el == null)
						{
							// The cast requires each object of that type to be a csiProduct; add
							// also hands the label to the component before redraw.
							csiEtichetta et = add(component, (csiProduct)obj, stile, mode.getLinkView(), 5, stile.ScalaTesto);
							et.redraw();
						}
					}
				}
			}
		}
		#endregion

		#region csi default virtual class drawing methods
		/// <summary>
		/// Clears Descrizione first, then refills it from the style's description parsed against
		/// the linked element, so the stored text follows the element's current values. Returns
		/// null when there are no coordinates or no linked element; the text is already cleared in
		/// both cases. The color stays foreground when no style is found.
		/// </summary>
		public override csiShape2D getShape2D(csiDrawMode mode, selneNor.core.csiRifInfo rif)
		{
			Descrizione = "";
			csiShape2D res = new csiShape2D();
			csiStileEtichetta stile = (csiStileEtichetta)component.getStileEtichetta(Stile);
			csiColor color = csiColor.foreground;
			coords = loadCoords();
			if (coords == null)
				return null;

			if (stile != null) {
				color = stile.Colore;
			}

			string layerName = getLayerName(mode);
			csiProduct prd = getElemento();
			if (prd == null)
				return null;

			csiParser parser = new csiParser(prd);
			if (stile != null)
				Descrizione = parser.parse_text(stile.Descrizione);
			res.setTooltip(getTooltip(mode));
			res.setLink(csiType(), ID);
			// The leader is built from the 2D points of the saved coordinates, the parsed text,
			// the arrow size and the text scale.
			csiShape2D.leader2D leader = res.addLeader(point2D.getList2D(coords), Descrizione, DimFreccia, ScalaTesto);
			leader.color = color;

			return res;
		}

		public override void draw(csiDrawMode mode)
		{
			// A label belongs to one view: if its LinkView differs from the mode's link view it is
			// not drawn.
			if (!mode.getLinkView().Equals(LinkView))
				return;

			csiObject drawObj = component.getDrawObject(mode.cadView);
			string layerName = getLayerName(mode);

			// Adds the label's layer and switches to it; the layer returned by changeLayer is
			// restored at the end, so later drawing is not left on this layer.
			mode.cadView.addLayer(layerName, csiColor.foreground, 0, true);
			string oldLayer = mode.cadView.changeLayer(layerName);


			// Only draw mode 0 renders; in other modes the method only switches layers and back.
			if (mode.drawmode == 0)
			{
				selneNor.core.csiRifInfo rif = getRif(drawObj);
				csiShape2D shp = getShape2D(mode, rif);
				if (!Equals(shp, null))
					shp.draw(mode.cadView);
			}

			mode.cadView.changeLayer(oldLayer);
		}

		#region csiPolylineIF
		[BrowsableAttribute(false)]
		public string LinkView
		{
			// Has no setter; add writes it with setVar.
			get { return getVarS("LinkView"); }
		}
		#endregion

		#endregion

		#region Class properties

		#region base
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DescriptionAttribute("Coordinata relativa X del punto base")]
		[CategoryAttribute("B) Posizione")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		[BrowsableAttribute(false)]
		public double X
		{
			get { return this.getVarD("X"); }
			set
			{
				setVar("X", value);
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DescriptionAttribute("Coordinata relativa Y del punto base")]
		[CategoryAttribute("B) Posizione")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		[BrowsableAttribute(false)]
		public double Y
		{
			get { return this.getVarD("Y"); }
			set
			{
				setVar("Y", value);
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DescriptionAttribute("Coordinata relativa Z del punto base")]
		[CategoryAttribute("B) Posizione")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		[BrowsableAttribute(false)]
		public double Z
		{
			get { return getVarD("Z"); }
			set
			{
				setVar("Z", value);
			}
		}

		[DisplayName("Scala testo")]
		[DescriptionAttribute("Scala testo 0=default")]
		[CategoryAttribute("A) Generale")]
		public double ScalaTesto
		{
			// Every set calls redraw at once; by its description, 0 means the default scale.
			get { return getVarD("ScalaTesto"); }
			set
			{
				setVar("ScalaTesto", value);
				redraw();
			}
		}

		[DisplayName("Dimensioni freccia")]
		[DescriptionAttribute("Dimensioni freccia 0=nessuna freccia")]
		[CategoryAttribute("A) Generale")]
		public double DimFreccia
		{
			// Every set calls redraw at once; by its description, 0 draws no arrow.
			get { return getVarD("DimFreccia"); }
			set
			{
				setVar("DimFreccia", value);
				redraw();
			}
		}

		[DescriptionAttribute("Descrizione")]
		[CategoryAttribute("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set
			{
				setVar("Descrizione", value);
			}
		}

		[DescriptionAttribute("Descrizione")]
		[CategoryAttribute("A) Generale")]
		public string Posizione
		{
			get
			{
				// Reading also writes: it stores the linked element's link name, or "-" when the
				// link does not resolve, and returns what setVarS returns.
				csiProduct obj = getElemento();
				if (obj != null)
					return setVarS("Posizione", obj.getLinkName());
				else
					return setVarS("Posizione", "-");

			}
		}

		public string TipoElemento
		{
			get
			{
				// Reading also writes: it stores the linked element's object name, or an empty
				// string when the link does not resolve.
				csiProduct obj = getElemento();
				if (obj != null)
					return setVarS("TipoElemento", obj.objectName());
				else
					return setVarS("TipoElemento", "");

			}
		}
		#endregion

		#region Funzioni derivate da ICsiPolyline
		/// <summary>
		/// Every member in this region throws NotSupportedException, so labels cannot be edited
		/// through ICsiPolyline vertex operations.
		/// </summary>
		public void setFirstPointVertex(csiDrawMode mode, int index)
		{
			throw new NotSupportedException();
		}


		public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
			throw new NotSupportedException();
		}

		public void removeVertex(int index)
		{
			throw new NotSupportedException();
		}

		public point3D getVertex(int index)
		{
			throw new NotSupportedException();
		}

		public void insertVertex(csiDrawMode mode, int index, double x, double y)
		{
			throw new NotSupportedException();
		}

		public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
		{
			throw new NotSupportedException();
		}


		public void invertVertex()
		{
			throw new NotSupportedException();
		}

		public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			throw new NotSupportedException();
		}

		public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			throw new NotSupportedException();
		}

		public double getLunghezza(bool b3D)
		{
			throw new NotSupportedException();
		}

		#endregion

		#endregion
	}
}
