/*
 * Defines two plant-network objects whose properties live in the object's variable store through
 * getVarS, getCheckString and setVar. The valve is tied to a host element: Link names the host,
 * TipoPos and NomePos spell its type and name, and LinkPos holds a 1-based vertex index as text.
 * Drawing snaps the valve to that vertex, and prevPos/nextPos step the index. The fitting is
 * placed through the floor found as "Piano." plus NomePos, and it moves through the network via
 * branch rows whose Origine or Recapito equals its getLinkName(). In both classes ExecuteAction
 * turns a command number back into a title from getCommands, and action 99 carries a changed
 * property name in param3.
 */
using System;

using selbeZa.core;


namespace selbeZa
{
	/// <summary>
	/// Valve placed on a vertex of a host element. When Link and LinkPos are set, its drawn
	/// position and rotation come from that vertex and not from its own stored coordinates.
	/// </summary>
	public class csiValvolaImpianto: csiFlowController
	{
		public csiValvolaImpianto(csiComponent component) : base(component)
		{

		}

		/// <summary>
		/// When bInit is false, init is left to the caller.
		/// </summary>
		public csiValvolaImpianto(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		/// <summary>
		/// The base defaults are applied first, then the position fields are set to the "(non
		/// assegnato)" marker. setLocation checks for that marker to tell that no vertex has been
		/// chosen yet.
		/// </summary>
		public override void setDefault()
		{
		   base.setDefault();

			Nome = component.getNextName(csiType(), "");
			NomePos = "(non assegnato)";
			LinkPos = "(non assegnato)";
		}

		public override void init()
		{
			base.init();
		}

		#region programming information
		public override string objectName()
		{
			return "ValvolaImpianto";
		}

		public override string objectListName()
		{
			return "ValvoleImpianto";
		}

		public override int csiType()
		{
			return csiTypology.ValvolaImpianto;
		}

		public override int getIcon(int mode)
		{
			return csiIcons.Valvola;
		}

		public override string getTooltip(csiDrawMode drawmode)
		{
			return Tipo + "." + Nome;
		}

		/// <summary>
		/// The host is looked up by its display name, such as a type "Montante" and a name "M1"
		/// giving "Montante.M1". It is not looked up through Link, so the host is not found if
		/// TipoPos and NomePos fall out of step with Link.
		/// </summary>
		public override csiObject getParent()
		{
			return csiObjectLink.getCsiObjectByName(component, TipoPos + "." + NomePos);
		}

		/// <summary>
		/// csiObj must be a csiValvolaImpianto, or the cast throws. The base copy runs first, then
		/// the link and position fields are copied across.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);

			csiValvolaImpianto csiObjVI = (csiValvolaImpianto)csiObj;

			Link = csiObjVI.Link;

			Tipo = csiObjVI.Tipo;
			TipoPos = csiObjVI.TipoPos;
			NomePos = csiObjVI.NomePos;
			LinkPos = csiObjVI.LinkPos;
		}
		#endregion

		#region section graphical
		/// <summary>
		/// Returns null when no tipologia is available. The shape starts from the tipologia's own
		/// shape, and a block, link, tooltip, rotation and translation are then added to it.
		/// </summary>
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			csiTipologia objTipologia = getTipologia();
			if (object.Equals(objTipologia, null)) return null;

			csiShape2D csiShp = objTipologia.getShape2D(mode, null);

			string msg = getTooltip(mode);
			// Snapping happens only when both Link and LinkPos are neither empty nor "0".
			// onChangeNomePosizione sets "0" for a Collettore host, so such a valve keeps its
			// stored X/Y.
			if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0"))
			{
				csiElement csiElem = (csiElement) getParent();
				if (csiElem != null)
				{
					// LinkPos is 1-based. For example, LinkPos "3" reads pts[2], the third vertex,
					// and rotation is taken from the same vertex. rif is then replaced by the
					// host's reference, so the final translate places the vertex coordinates in
					// the host's frame.
					point3D[] pts = csiElem.loadCoords(0);
					int index = Convert.ToInt16(LinkPos);

					setRotZ(csiRappresentazioneMultiLinea.getRotZVertex(csiElem, index, 0));
					setVar("X", pts[index - 1].x);
					setVar("Y", pts[index - 1].y);

					msg = msg + "\r\n su vertice " + csiElem.Nome + "." + LinkPos;

					rif = csiElem.getRif(component.getDrawObject(mode.cadView));
				}
			}

			double scala_x = 1;
			double scala_y = 1;

			bool bverifica = false;
			// blockname already ends in ".dwg", so filename stays as blocks path + "valvola.dwg".
			// The folder-style name with a view-dependent suffix applies only to a name without an
			// extension.
			string blockname = "valvola.dwg";
			string filename = component.getBlocksPath() + blockname;
			if (System.IO.Path.GetExtension(blockname).Equals(""))
			{
				string suffix = "";
				if (!mode.viewmodeName.Contains("Schema"))
				{
					if (!bverifica) suffix = ".xy.dwg"; else suffix = ".xy_m.dwg";
				}
				else
				{
					if (!bverifica) suffix = ".schemaxy.dwg"; else suffix = ".schemaxy_m.dwg";
				}
				filename = component.getBlocksPath() + blockname + @"\" + blockname + suffix;
			}
			csiShp.setBlock(filename, scala_x, scala_y, 0.0, "");
			csiShp.setLink(csiType(), ID);
			csiShp.setTooltip(msg);
			// Rotation is applied before translation, so the block turns about its own origin and
			// is then moved to rif plus X/Y.
			csiShp.rotate(component.getAlfaTXT(getRotZ()));
			csiShp.translate(rif.x + getX(), rif.y + getY());

			return csiShp;
		}

		public override void draw(csiDrawMode mode)
		{
			// A linked valve is drawn only when mode carries a parent, which is how
			// prevPos/nextPos redraw it through the host's redraw. Unlinked valves are drawn
			// directly.
			if (!Link.Equals("") && !LinkPos.Equals("") && object.Equals(mode.parent, null)) return;

			csiObject objDraw = component.getDrawObject(mode.cadView);

			// Each valve is drawn on a layer named after objectName(). The earlier layer is saved
			// here and restored at the end, so later drawing in the same view is not affected.
			mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
			string oldlayer = mode.cadView.changeLayer(objectName());

			if (mode.drawmode == csiDrawMode.csidrawDrawMode.csiDrawModeInsert2D)
			{
				csiRifInfo rif = getRif(objDraw);
				csiShape2D csiShp = getShape2D(mode, rif);
				if (!object.Equals(csiShp, null)) csiShp.draw(mode.cadView);
			}
			else if (mode.drawmode == csiDrawMode.csidrawDrawMode.csiDrawModeInsert3D)
			{
				csiRifInfo rif = getRif(objDraw);
				csiShape3D csiShp = getShape3D(mode, rif);
				if (!object.Equals(csiShp, null)) csiShp.drawSolid(mode.cadView);
			}

			// restore layer
			mode.cadView.changeLayer(oldlayer);
		}
		#endregion

		#region section database commands
		/// <summary>
		/// Builds a create-graphic-object command around a fresh object of this type. The object's
		/// data row is created before setDefault runs, and the object inherits the parent's link
		/// when one is given. Returns true only when handleCommand returns null, and false
		/// otherwise.
		/// </summary>
		public override bool newGraphObject(csiObject.csiNewObjectRequest req)
		{
			base.newGraphObject(req);

			csiActionCommand csiCmd = new csiActionCommand();
			csiCmd.cmd = (int)csiEdsCommandsList.cmdCreaGraphObject;
			csiCmd.target = req.cadview;
			csiCmd.csiObj = component.getObject(csiType(), 0);

			csiCmd.csiObj.createDataRow();
			csiCmd.csiObj.setDefault();
			csiCmd.ot_type = csiType();
			if (!object.Equals(req.objParent, null)) csiCmd.csiObj.setVar("Link", req.objParent.getLink());
			csiCmd.component = component;

			if (!object.Equals(component.handleCommand(csiCmd), null)) return false;
			else return true;
		}

		/// <summary>
		/// Resolves the host vertex the first time only, while Link is set but LinkPos is empty or
		/// still the marker. It ignores the X/Y/Z arguments and works from the stored X/Y. Returns
		/// true in every case.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
		{
			csiElement csiElem = null;

			csiObject objDraw = component.getDrawObject(mode.cadView);

			if (!Link.Equals("") && (LinkPos.Equals("") || LinkPos.Equals("(non assegnato)")))
			{
				csiElem = (csiElement) csiObjectLink.getCsiObject(component, Link);
				if (!object.Equals(csiElem, null))
				{
					TipoPos = csiElem.objectName();
					NomePos = csiElem.Nome;

					csiRifInfo rif = csiElem.getRif(objDraw);

					// X/Y become relative to the host's reference before the vertex search. For
					// example, X 105 with rif.x 100 is stored as 5 and compared against the host's
					// vertex coordinates.
					setVar("X", getX() - rif.x);
					setVar("Y", getY() - rif.y);

					// Tries an index match within tolerance 1.0 first. A result of "0" means
					// nothing was that close, and then the nearest vertex is used instead.
					LinkPos = csiRappresentazioneMultiLinea.getIndexVertex(csiElem, getX(), getY(), 1.0).ToString();
					if (LinkPos.Equals("0")) LinkPos = csiRappresentazioneMultiLinea.getNearestVertex(csiElem, getX(), getY()).ToString();
				}
			}

			return true;
		}
		#endregion section

		#region section commands
		/// <summary>
		/// Returns "isolato" when there is no link or the linked object cannot be found. Otherwise
		/// it returns the host type, the host name and the vertex number.
		/// </summary>
		public string getLabelPosizione()
		{
			string txt = "isolato";
			if (!Link.Equals("") && !LinkPos.Equals(""))
			{
				csiObject csiObj = csiObjectLink.getCsiObject(component, Link);
				if (!object.Equals(csiObj, null)) txt = csiObj.objectName() + " " + csiObj.getVarS("Nome") + " su vertice " + LinkPos;
			}
			return txt;
		}

		/// <summary>
		/// Moves the valve one vertex back, but only above vertex 1. After the change the valve is
		/// removed from the view and the host is redrawn, because linked valves are drawn through
		/// their host.
		/// </summary>
		public void prevPos(csiDrawMode mode)
		{
			if (!Link.Equals("") && !LinkPos.Equals(""))
			{
				csiElement csiElem = (csiElement) csiObjectLink.getCsiObject(component, Link);
				if (!object.Equals(csiElem, null))
				{
					point3D[] pts = csiElem.loadCoords(0);
					int index = Convert.ToInt16(LinkPos);
					if (index > 1)
					{
						LinkPos = (index - 1).ToString();

						if (!object.Equals(mode, null))
						{
							removeFromDraw(mode.cadView);
							csiElem.redraw(mode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves one vertex forward, with the host's vertex count as the upper bound. For example,
		/// with 4 vertices LinkPos "4" stays unchanged and "3" becomes "4".
		/// </summary>
		public void nextPos(csiDrawMode mode)
		{
			if (!Link.Equals("") && !LinkPos.Equals(""))
			{
				csiElement csiElem = (csiElement) csiObjectLink.getCsiObject(component, Link);
				if (!object.Equals(csiElem, null))
				{
					point3D[] pts = csiElem.loadCoords(0);
					int index = Convert.ToInt16(LinkPos);
					if (index < pts.Length)
					{
						LinkPos = (index + 1).ToString();

						if (!object.Equals(mode, null))
						{
							removeFromDraw(mode.cadView);
							csiElem.redraw(mode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds two vertex-stepping commands after the base commands. Each command number is the
		/// dictionary count plus one at the moment it is added, so numbers follow the base set.
		/// Titles are the dictionary keys and are matched by substring in ExecuteAction, so
		/// renaming a title changes which branch handles it.
		/// </summary>
		public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
		{
			System.Collections.Generic.Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (object.Equals(commands, null)) commands = new System.Collections.Generic.Dictionary<string, csiActionCommand>();

			csiActionCommand cmd;
			// The base "Aggiorna" command, when present, is flagged as belonging to an internal
			// element.
			if (commands.TryGetValue("Aggiorna", out cmd)) cmd.bIsElementoInterno = true;

			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
			cmd.cmd = commands.Count + 1;
			cmd.bCADView = true;
			cmd.icon = csiIcons.Indice_prev;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "sposta al precedente vertice";
			cmd.bRefreshView = false;
			commands.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
			cmd.cmd = commands.Count + 1;
			cmd.bCADView = true;
			cmd.icon = csiIcons.Indice_next;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "sposta al prossimo vertice";
			cmd.bRefreshView = false;
			commands.Add(cmd.title, cmd);

			return commands;
		}

		/// <summary>
		/// Action 99 is a property-change notice whose param3 names the changed property. Any other
		/// action is mapped back to a title through getCommands and getCommandKey. Anything not
		/// matched goes to the base class.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			if (action == 99)
			{
				if (param3.Equals("TipoPos")) onChangeTipoPosizione();
				else if (param3.Equals("NomePos")) onChangeNomePosizione();

				return true;
			}
			else
			{
				string cmdTitle = component.getCommandKey(getCommands(), action);
				if (cmdTitle.Contains("precedente vertice"))
				{
					// The current draw mode is taken from the sender only when its runtime type
					// name is exactly "edsCADView". Any other sender gets a new default
					// csiDrawMode.
					if (sender.GetType().Name.Equals("edsCADView")) prevPos(((IEdsCADView)sender).getCsiDrawMode());
					else prevPos(new csiDrawMode());
					return true;
				}
				else if (cmdTitle.Contains("prossimo vertice"))
				{
					if (sender.GetType().Name.Equals("edsCADView")) nextPos(((IEdsCADView)sender).getCsiDrawMode());
					else nextPos(new csiDrawMode());
					return true;
				}

				return base.ExecuteAction(sender, action, param1, param2, param3);
			}
		}

		/// <summary>
		/// Changing the host type invalidates the chosen host, so name, link and vertex are cleared
		/// back to the marker and empty values.
		/// </summary>
		public void onChangeTipoPosizione()
		{
			NomePos = "(non assegnato)";
			Link = "";
			LinkPos = "(non assegnato)";
		}

		/// <summary>
		/// Link is refreshed from the newly named host when it exists. The start vertex depends on
		/// the host type prefix: 1 for Diramazione or Montante, 0 for Collettore. For any other
		/// prefix LinkPos keeps its previous value.
		/// </summary>
		public void onChangeNomePosizione()
		{
			csiObject csiObj = csiObjectLink.getCsiObjectByName(component, TipoPos + "." + NomePos);
			if (csiObj != null) Link = csiObj.getLink();

			if (TipoPos.StartsWith("Diramazione")) LinkPos = "1";
			else if (TipoPos.StartsWith("Montante")) LinkPos = "1";
			else if (TipoPos.StartsWith("Collettore")) LinkPos = "0";
		}
		#endregion

		#region section event methods
		/// <summary>
		/// Property-grid lookup for NomePos opens a selection list of the host type. That type is
		/// taken from Link when set, and from the TipoPos name otherwise. Returns the chosen
		/// object's Nome, or "" when no type is found or nothing is chosen. Other properties keep
		/// their value.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("NomePos"))
			{
				int tipo = 0;
				csiProduct csiObj = null;
				component.setCurrentObject(csiTypology.Vano, 0);
				if (!Link.Equals("")) tipo = csiObjectLink.getType(Link);
				else tipo = component.getCsiTypeByName(TipoPos);
				if (tipo > 0)
					csiObj = (csiProduct)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", tipo, "", true);

				if (!object.Equals(csiObj, null))
				{
					return csiObj.Nome;
				}
				else return "";
			}
			else return value;
		}
		#endregion

		#region Section definizioni proprietà
		[System.ComponentModel.Description("Tipo")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{
			// getCheckString is given the first entry of _ListofTipo as its default.
			get { return getCheckString("Tipo", _ListofTipo[0]); }
			set { setVar("Tipo", value); }
		}

		[System.ComponentModel.DisplayName("Tipo posizione")]
		[System.ComponentModel.Description("Tipo di elemento su cui è ubicata")]
		[System.ComponentModel.Category("B) Posizione")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string TipoPos
		{
			// The getter indexes _ListofTipoPosizione[0], so the list has to be assigned before
			// TipoPos is read.
			get { return getCheckString("TipoPos", _ListofTipoPosizione[0]); }
			set { setVar("TipoPos", value); }
		}

		[System.ComponentModel.DisplayName("Nome posizione")]
		[System.ComponentModel.Description("Elemento su cui è posizionata")]
		[System.ComponentModel.Category("B) Posizione")]
		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string NomePos
		{
			get { return getVarS("NomePos"); }
			set { setVar("NomePos", value); }
		}

		[System.ComponentModel.DisplayName("Link posizione")]
		[System.ComponentModel.Description("Posizione nell'elemento proprietario")]
		[System.ComponentModel.Category("B) Posizione")]
		public string LinkPos
		{
			get { return getVarS("LinkPos"); }
			set { setVar("LinkPos", value); }
		}
		/// <summary>
		/// Turns Tipo and TipoPos into closed drop-downs in the property grid. Because the values
		/// are exclusive, the user can only pick from the static lists. Any other property gets
		/// null.
		/// </summary>
		private class objStringConverter : System.ComponentModel.StringConverter
		{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiValvolaImpianto._ListofTipo);
				else if (context.PropertyDescriptor.Name.Equals("TipoPos")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiValvolaImpianto._ListofTipoPosizione);

				return null;
			}
		}
		#endregion

		#region Section membri dati
		/// <summary>
		/// Allowed values for Tipo. Entry 0 is the default used by the Tipo getter.
		/// </summary>
		public static string[] _ListofTipo = new string[]
            {
               "valvola a saracinesca",
               "valvola di intercettazione",
               "valvola a farfalla",
               "valvola a sfera",
               "valvola di ritegno",
               "valvola di regolazione",
               "valvola a 4 vie",
               "valvola a tre vie",
               "detentore"
            };

		/// <summary>
		/// Left null here, and read by both the TipoPos getter and the converter.
		/// </summary>
		public static string[] _ListofTipoPosizione = null;

		public static string[] _ListofPosizione = null;
		#endregion
	}

	/// <summary>
	/// Plant fitting that acts as a network node. Its position is resolved through a floor named by
	/// NomePos, and its neighbours are the branch objects whose Origine (outgoing) or Recapito
	/// (incoming) equals getLinkName(). getTipoDiramazione selects the branch type and is virtual,
	/// and here it returns 0.
	/// </summary>
	public class csiRaccordoImpianto : csiFlowFitting, ICsiNodoImpianto, ICsiElementoImpianto
	{
		#region Section definizioni proprietà
		[System.ComponentModel.Description("Tipo")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{
			// getCheckString is given the first entry of _ListofTipo, "In linea", as its default.
			get { return getCheckString("Tipo", _ListofTipo[0]); }
			set { setVar("Tipo", value); }
		}

		[System.ComponentModel.Description("Elemento su cui è posizionata")]
		[System.ComponentModel.Category("B) Posizione")]
		[System.ComponentModel.DisplayName("Posizione")]
		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string NomePos
		{
			get { return getVarS("NomePos"); }
			set { setVar("NomePos", value); }
		}

		[System.ComponentModel.DisplayName("Link posizione")]
		[System.ComponentModel.Description("Posizione nell'elemento proprietario")]
		[System.ComponentModel.Category("B) Posizione")]
		public string LinkPos
		{
			get { return getVarS("LinkPos"); }
			set { setVar("LinkPos", value); }
		}
		#endregion

		#region Section membri dati
		/// <summary>
		/// TipoPos options offered by the converter for a property with that name.
		/// </summary>
		public static string[] _ListofTipoPosizione = new string[] { "Piano", "Vano" };

		public static string[] _ListofTipo = new string[]
		{
			"In linea",
			"Curva 45°",
			"Curva 90°",
			"Curva 90°L",
			"Pezzo a T",
			"Cassetta"
		};

		/// <summary>
		/// Closed drop-down values for Tipo and TipoPos, handled as in the valve's converter.
		/// </summary>
		public class objStringConverter : System.ComponentModel.StringConverter
		{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipo);
				else if (context.PropertyDescriptor.Name.Equals("TipoPos")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoPosizione);
				return null;
			}
		}
		#endregion

		public csiRaccordoImpianto(csiComponent component) : base(component)
		{
		}

		/// <summary>
		/// Unlike the two-argument valve constructor path, this overload always runs init.
		/// </summary>
		public csiRaccordoImpianto(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiRaccordoImpianto(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();

			Nome = component.getNextName(csiType(), "");
		}

		#region programming information
		public override string objectName()
		{
			return "RaccordoImpianto";
		}

		public override string objectListName()
		{
			return "RaccordiImpianto";
		}

		public override int csiType()
		{
			return csiTypology.RaccordoImpianto;
		}

		public override int getIcon(int mode)
		{
			return csiIcons.DiramazioneElica;
		}

		/// <summary>
		/// Branch rows refer to a fitting by this "Raccordo."-prefixed name in their Origine and
		/// Recapito fields. Changing it breaks every lookup and count below.
		/// </summary>
		public override string getLinkName()
		{
			return ("Raccordo." + Nome);
		}
		#endregion

		#region section graphical methods
		/// <summary>
		/// Absolute point = base point + parent reference. Z also adds the fitting's own Z. For
		/// example, base z 0, rif.z 300 and Z 20 give 320.
		/// </summary>
		public override point3D getAbsPoint()
		{
			csiRifInfo rif = getRif(getParent());
			point3D pt = getBasePoint();

			pt.x = pt.x + rif.x;
			pt.y = pt.y + rif.y;
			pt.z = pt.z + rif.z + getZ();

			return pt;
		}

		/// <summary>
		/// Picks a reference frame from the kind of view and the kind of parent. If no parent is
		/// found, or no branch matches, it falls back to the base implementation.
		/// </summary>
		public override csiRifInfo getRif(csiObject objView)
		{
			csiObject csiObjParent = csiObjectLink.getCsiObjectByName(component, "Piano." + NomePos);
			if (!object.Equals(csiObjParent, null))
			{
				// Floor-plan views, Piano or ImpiantoPiano. A Vano parent offsets its child
				// reference by its base x/y only. A Piano parent starts from a fresh reference
				// (0,0,0,1,0) plus its base x/y/z. ImpiantoPiano is caught here before the "Imp"
				// name test below.
				if ((objView.csiType() == csiTypology.Piano) || (objView.csiType() == csiTypology.ImpiantoPiano))
				{
					if (csiObjParent.csiType() == csiTypology.Vano)
					{
						csiRifInfo rifParent = csiObjParent.getChildRif();
						point3D basePointParent = csiObjParent.getBasePoint();

						rifParent.x = rifParent.x + basePointParent.x;
						rifParent.y = rifParent.y + basePointParent.y;

						return rifParent;
					}
					else if (csiObjParent.csiType() == csiTypology.Piano)
					{
						csiRifInfo rifParent = new csiRifInfo(0, 0, 0, 1, 0);
						point3D basePointParent = csiObjParent.getBasePoint();

						rifParent.x = rifParent.x + basePointParent.x;
						rifParent.y = rifParent.y + basePointParent.y;
						rifParent.z = rifParent.z + basePointParent.z;

						return rifParent;
					}
				}
				else if ((objView.csiType() == csiTypology.AmbienteDisegno) || (objView.objectName().StartsWith("Imp")))
				{
					if (csiObjParent.csiType() == csiTypology.Vano)
					{
						csiRifInfo rifParent = csiObjParent.getChildRif();
						point3D basePointParent = csiObjParent.getBasePoint();

						rifParent.x = rifParent.x + basePointParent.x;
						rifParent.y = rifParent.y + basePointParent.y;
						rifParent.z = rifParent.z + basePointParent.z;

						return rifParent;
					}
					else if (csiObjParent.csiType() == csiTypology.Piano)
					{
						csiRifInfo rifParent = objView.getChildRif();
						point3D pt = csiObjParent.getBasePoint();

						pt.z = csiObjParent.getVarD("quota_pc");

						rifParent.x = rifParent.x + pt.x;
						rifParent.y = rifParent.y + pt.y;
						rifParent.z = rifParent.z + pt.z;

						return rifParent;
					}
				}
			}

			return base.getRif(objView);
		}

		/// <summary>
		/// Parent is always resolved as a floor by name. NomePos "P1" looks up "Piano.P1".
		/// </summary>
		public override csiObject getParent()
		{
			return csiObjectLink.getCsiObjectByName(component, "Piano." + NomePos);
		}

		/// <summary>
		/// csiObj must be a csiRaccordoImpianto, or the cast throws.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);

			csiRaccordoImpianto csiObjRaccImp = (csiRaccordoImpianto)csiObj;

			Link = csiObjRaccImp.Link;

			Tipo = csiObjRaccImp.Tipo;

			NomePos = csiObjRaccImp.NomePos;
			LinkPos = csiObjRaccImp.LinkPos;
		}

		/// <summary>
		/// In modes other than verify only the name is checked. On insert a name already in use
		/// fails, and an empty name fails. In verify mode the fitting must have at least one
		/// incoming branch (Recapito) and one outgoing branch (Origine), and the incoming test is
		/// reported first.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			if (!(mode == csiObject.checkMode.verify))
			{
				if ((mode == csiObject.checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0)) return csiCheck.getFalse("Nome già utilizzato"); 
				else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
				else return csiCheck.getTrue();
			}

			if (getNumDiramazioniEntranti() == 0) return csiCheck.getFalse("Non ci sono diramazioni entranti");
			else if (getNumDiramazioniUscenti() == 0) return csiCheck.getFalse("Non ci sono diramazioni uscenti");
			else return csiCheck.getTrue();
		}

		public override string getTooltip(csiDrawMode mode)
		{
			string msg = Tipo + " " + Nome;
			// The tipologia line is added only when Tipologia is not empty.
			if (!Tipologia.Equals("")) msg = msg + "\r\n" + Tipologia;
			return msg;
		}

		/// <summary>
		/// bLogic selects the logical XLog/YLog/ZLog coordinates instead of the physical X/Y/Z.
		/// Each getter and setter below follows the same switch.
		/// </summary>
		public override point3D getPoint(bool bLogic)
		{
			if (!bLogic) return new point3D(X, Y, Z);
			else return new point3D(XLog, YLog, ZLog);
		}

		public override double getX(bool bLogic)
		{
			if (!bLogic) return X;
			else return XLog;
		}

		public override double getY(bool bLogic)
		{
			if (!bLogic) return Y;
			else return YLog;
		}

		public override double getZ(bool bLogic)
		{
			if (!bLogic) return Z;
			else return ZLog;
		}

		public override void setPoint(point3D pt, bool bLogic)
		{
			if (!bLogic)
			{
				X = pt.x;
				Y = pt.y;
				Z = pt.z;
			}
			else
			{
				XLog = pt.x;
				YLog = pt.y;
				ZLog = pt.z;
			}
		}

		public override void setX(double x, bool bLogic)
		{
			if (!bLogic) X = x;
			else XLog = x;
		}

		public override void setY(double y, bool bLogic)
		{
			if (!bLogic) Y = y;
			else YLog = y;
		}

		public override void setZ(double z, bool bLogic)
		{
			if (!bLogic) Z = z;
			else ZLog = z;
		}
		#endregion

		#region ICsiNodoImpianto Members
		/// <summary>
		/// Branch type used in every network lookup of this class. With 0, the queries ask for type
		/// 0.
		/// </summary>
		public virtual int getTipoDiramazione()
		{
			return 0;
		}

		public point3D getImpiantoPoint()
		{
			point3D pt = getPoint();
			return pt;
		}

		/// <summary>
		/// Sums the named property over every outgoing branch, passing dir and end through
		/// unchanged. For example, branches returning 1.5 and 2.0 give 3.5. With no branches the
		/// result is 0.
		/// </summary>
		public virtual double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
		{
			double quota = 0;
			csiObject[] diramaziones = component.getObjects(getTipoDiramazione(), "Origine", getLinkName());
			if (!object.Equals(diramaziones, null))
			{
				for (int i = 1; i <= diramaziones.Length; i++)
				{
					quota = quota + ((ICsiElementoImpianto)diramaziones[i - 1]).getImpiantoProperty(Name, dir, end);
				}
			}
			return quota;
		}

		public point3D getImpiantoPoint(int drawmode)
		{
			return getPoint(drawmode);
		}

		public virtual ICsiElementoImpianto getImpiantoNext()
		{
			// Returns a single object whose Origine is this fitting, so with several outgoing
			// branches only the one chosen by getObject is followed.
			return (ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Origine", getLinkName());
		}

		public virtual ICsiElementoImpianto getImpiantoPrevious()
		{
			// The matching lookup on Recapito gives the branch that ends at this fitting.
			return (ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Recapito", getLinkName());
		}
		#endregion

		#region section methods
		private int getNumDiramazioniEntranti()
		{
			return component.getDataCount(getTipoDiramazione(), "Recapito", getLinkName());
		}

		private int getNumDiramazioniUscenti()
		{
			return component.getDataCount(getTipoDiramazione(), "Origine", getLinkName());
		}

		/// <summary>
		/// Sums field Q over the rows of incoming branches, and returns 0 when there are none.
		/// </summary>
		private double getQe()
		{
			double qe = 0;

			csiDataRow[] rows = component.getCsiDataRows(getTipoDiramazione(), "Recapito", getLinkName());
			if (object.Equals(rows, null)) return qe;
			foreach (csiDataRow row in rows) qe += row.getD("Q");

			return qe;
		}

		public string getNomePiano()
		{
			return NomePos;
		}

		/// <summary>
		/// Always false, so getCommands here never adds the vertex-stepping commands.
		/// </summary>
		public bool isElementoInterno()
		{
			return false;
		}

		/// <summary>
		/// Same vertex stepping as on the valve: the index stays within 1..vertex count, and the
		/// host is redrawn after a change.
		/// </summary>
		public void prevPos(csiDrawMode mode)
		{
			if (!Link.Equals("") && !LinkPos.Equals(""))
			{
				csiElement csiElem = (csiElement)csiObjectLink.getCsiObject(component, Link);
				if (!object.Equals(csiElem, null))
				{
					point3D[] pts = csiElem.loadCoords(0);
					int index = Convert.ToInt16(LinkPos);
					if (index > 1)
					{
						LinkPos = (index - 1).ToString();

						if (!object.Equals(mode, null))
						{
							removeFromDraw(mode.cadView);
							csiElem.redraw(mode);
						}
					}
				}
			}
		}

		public void nextPos(csiDrawMode mode)
		{
			if (!Link.Equals("") && !LinkPos.Equals(""))
			{
				csiElement csiElem = (csiElement)csiObjectLink.getCsiObject(component, Link);
				if (!object.Equals(csiElem, null))
				{
					point3D[] pts = csiElem.loadCoords(0);
					int index = Convert.ToInt16(LinkPos);
					if (index < pts.Length)
					{
						LinkPos = (index + 1).ToString();

						if (!object.Equals(mode, null))
						{
							removeFromDraw(mode.cadView);
							csiElem.redraw(mode);
						}
					}
				}
			}
		}

		public virtual void setTipoByTipologia()
		{
		}
		#endregion

		#region section event methods
		/// <summary>
		/// Always offers a selection list of floors (Piano) and returns the chosen Nome, or "" when
		/// nothing is chosen.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("NomePos"))
			{
				int tipo = csiTypology.Piano;
				csiProduct csiObj = null;
				if (tipo > 0)
					csiObj = (csiProduct)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", tipo, "", true);

				if (!object.Equals(csiObj, null))
				{
					return csiObj.Nome;
				}
				else return "";
			}
			else return value;
		}
		#endregion

		#region section draw methods
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
		}

		/// <summary>
		/// Stores the click point as physical or logical X/Y depending on mode.isLogic(). Z is not
		/// written, and the call always returns true.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
		{
			csiObject objDraw = component.getDrawObject(mode.cadView);
			csiRifInfo rif = getRif(objDraw);
			if (!mode.isLogic())
			{
				setVar("X", X);
				setVar("Y", Y);
			}
			else
			{
				setVar("XLog", X);
				setVar("YLog", Y);
			}
			return true;
		}

		/// <summary>
		/// Block name and scale come from the style, with "raccordo_scarico.dwg" and 1 as defaults.
		/// With no style, or a marker name, the result is null.
		/// </summary>
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			csiStile csiStl = component.getStile(Stile);

			string name = "";
			double scala = 1;
			if (csiStl != null)
			{
				name = csiStl.getBloccoName(mode, "raccordo_scarico.dwg");
				scala = csiStl.getScalaBlocco(mode, 1);
			}

			csiShape2D csiShp = new csiShape2D(this);

			if (name.Equals("") || name.Equals("(non assegnato)")) return null;

			// Only 2D insert and preview get a block. Other modes return the empty shape created
			// above.
			if ((mode.drawmode == csiDrawMode.csidrawDrawMode.csiDrawModeInsert2D) ||
					(mode.drawmode == csiDrawMode.csidrawDrawMode.csiDrawModePreview))
			{
				string filename = component.getBlocksPath() + name;
				// An extensionless name is read as a folder. Name "R" becomes blocks path +
				// "R\R.xy.dwg". If the file is missing, the result is null.
				if (System.IO.Path.GetExtension(name).Equals(""))
					filename = component.getBlocksPath() + name + @"\" + name + ".xy.dwg";

				if (!System.IO.File.Exists(filename)) return null;

				csiShp.setBlock(filename, scala, scala, 0, "");
				csiShp.setTooltip(getTooltip(mode));
				csiShp.setLink(csiType(), ID);

				// Position is the physical or logical X/Y, scaled by _xyCm(), with no rotation
				// applied here.
				csiShp.translate(getX(mode.isLogic()) * _xyCm(), getY(mode.isLogic()) * _xyCm());
			}

			return csiShp;
		}

		/// <summary>
		/// Draws on the layer given by getLayerName, creating the layer when needed, and only in 2D
		/// insert or preview mode. The previous layer is restored at the end.
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			csiObject objDraw = component.getDrawObject(mode.cadView);

			// get Layer name
			string msg = getLayerName(mode);

			// create layer if not exists
			mode.cadView.addLayer(msg, csiColor.foreground, 0, true);

			// set draw layer
			string oldlayer = mode.cadView.changeLayer(msg);

			// determina il draw mode effettivo
			if ((mode.drawmode == csiDrawMode.csidrawDrawMode.csiDrawModeInsert2D) ||
					(mode.drawmode == csiDrawMode.csidrawDrawMode.csiDrawModePreview))
			{
				csiRifInfo rif = getRif(objDraw);
				csiShape2D csiShp = getShape2D(mode, rif);
				if (!object.Equals(csiShp, null)) csiShp.draw(mode.cadView);
			}

			// reset layer
			mode.cadView.changeLayer(oldlayer);
		}
		#endregion

		#region section commands
		/// <summary>
		/// Adds rotate left, rotate right and flip after the base commands, numbered by count plus
		/// one. The vertex commands are added only when isElementoInterno is true.
		/// </summary>
		public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
		{
			System.Collections.Generic.Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (object.Equals(commands, null)) commands = new System.Collections.Generic.Dictionary<string, csiActionCommand>();

			csiActionCommand cmd = new csiActionCommand(component, this);
			cmd.cmd = commands.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = csiIcons.RotateAntiOrario;
			cmd.bCADView = true;
			cmd.title = "Ruota antiorario";
			cmd.bRefreshView = false;
			commands.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = commands.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = csiIcons.RotateOrario;
			cmd.bCADView = true;
			cmd.title = "Ruota orario";
			cmd.bRefreshView = false;
			commands.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = commands.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = csiIcons.RotateRibalta;
			cmd.bCADView = true;
			cmd.title = "Ribalta";
			cmd.bRefreshView = false;
			commands.Add(cmd.title, cmd);

			if (isElementoInterno())
			{
				csiActionCommand cmdx;
				if (commands.TryGetValue("Aggiorna", out cmdx)) cmdx.bIsElementoInterno = true;

				cmdx = new csiActionCommand(component, this);
				cmdx.bSend2obj = true;
				cmdx.cmd = commands.Count + 1;
				cmdx.bCADView = true;
				cmdx.icon = csiIcons.Indice_prev;
				cmdx.ot_type = csiType();
				cmdx.objID = ID;
				cmdx.title = "sposta al precedente vertice";
				cmdx.bRefreshView = false;
				commands.Add(cmdx.title, cmdx);

				cmdx = new csiActionCommand(component, this);
				cmdx.bSend2obj = true;
				cmdx.cmd = commands.Count + 1;
				cmdx.bCADView = true;
				cmdx.icon = csiIcons.Indice_next;
				cmdx.ot_type = csiType();
				cmdx.objID = ID;
				cmdx.title = "sposta al prossimo vertice";
				cmdx.bRefreshView = false;
				commands.Add(cmdx.title, cmdx);
			}

			return commands;
		}

		/// <summary>
		/// Action 99 handles property changes, as on the valve. The rotate branches change RotZ by
		/// ±90 and redraw from an edsCADView sender. Ribalta only redraws. These three branches do
		/// not return, so control goes on to the vertex checks and then to base.ExecuteAction with
		/// the same action.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			if (action == 99)
			{
				if (param3.Equals("TipoPos")) onChangeTipoPosizione();
				else if (param3.Equals("NomePos")) onChangeNomePosizione();

				return true;
			}
			else
			{
				string cmdTitle = component.getCommandKey(getCommands(), action);
				if (cmdTitle.Equals("Ruota antiorario"))
				{
					setVar("RotZ", getRotZ() + 90);
					if (sender.GetType().Name.Equals("edsCADView"))
					{
						redraw(((IEdsCADView)sender).getCsiDrawMode());
					}
				}
				else if (cmdTitle.Equals("Ruota orario"))
				{
					setVar("RotZ", getRotZ() - 90);
					if (sender.GetType().Name.Equals("edsCADView"))
					{
						redraw(((IEdsCADView)sender).getCsiDrawMode());
					}
				}
				else if (cmdTitle.Equals("Ribalta"))	{
					if (sender.GetType().Name.Equals("edsCADView"))
					{
						redraw(((IEdsCADView)sender).getCsiDrawMode());
					}
				}

				if (cmdTitle.Contains("precedente vertice"))
				{
					if (sender.GetType().Name.Equals("edsCADView")) prevPos(((IEdsCADView)sender).getCsiDrawMode());
					else prevPos(new csiDrawMode());
					return true;
				}
				else if (cmdTitle.Contains("prossimo vertice"))
				{
					if (sender.GetType().Name.Equals("edsCADView")) nextPos(((IEdsCADView)sender).getCsiDrawMode());
					else nextPos(new csiDrawMode());
					return true;
				}

				return base.ExecuteAction(sender, action, param1, param2, param3);
			}
		}

		/// <summary>
		/// Moving the base point passes fromPt and toPt to the connected branches through
		/// updateEstremi. The views are refreshed only when that call returns true.
		/// </summary>
		public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
		{
			if (csiFlowSegment.updateEstremi(component, mode, getTipoDiramazione(), this, fromPt, toPt))
				component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
		}

		/// <summary>
		/// Clears the placement when the position type changes.
		/// </summary>
		public void onChangeTipoPosizione()
		{
			NomePos = "(non assegnato)";
			Link = "";
			LinkPos = "(non assegnato)";
		}

		/// <summary>
		/// Link follows the newly named floor when it exists, and LinkPos is always reset to "1".
		/// </summary>
		public void onChangeNomePosizione()
		{
			csiObject csiObj = csiObjectLink.getCsiObjectByName(component, "Piano." + NomePos);
			if (csiObj != null) Link = csiObj.getLink();
			LinkPos = "1";
		}
		#endregion
	}
}
