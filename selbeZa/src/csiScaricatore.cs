/*
 * Represents a point discharge element placed on network elements. It holds a position, a
 * discharge type and a quantity, and records the elements meeting at its point in a
 * semicolon-separated Link string whose entries end in .I or .E for the start or end of each
 * element. findElements rebuilds Link by matching the point against element end points, updateLink
 * drops entries whose objects no longer resolve, and getLabelPosizione turns Link into readable
 * text. The discharge-type list and the territory are static and shared by all instances. Drawing
 * covers plan, 3D and a profile view where the element is a rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
	public class csiScaricatore : csiBuildingElement
    {
        /// <summary>
        /// Static: set by the first instance whose init finds it null, then shared by every later
        /// instance.
        /// </summary>
        public static csiTerritorio territorio = null;
        /// <summary>
        /// Static, and replaced by checkList on each init, so QScar and its converter use the list
        /// chosen by the most recently initialised element; this array is only the starting value.
        /// </summary>
        public static string[] _ListofQScar = new string[] { "Q nota", "%Q in arrivo", "kQn", "Qp-kQn" };

        /// <summary>
        /// Runs no init; only the indexed constructor prunes links and selects the list.
        /// </summary>
        public csiScaricatore(csiComponent component) : base(component) { }
        public csiScaricatore(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// imposta valori di default per la creazione dell'oggetto
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Properties are first copied from the object returned for this type code, then the
            // name is replaced with the next free one using the prefix S.
            copyFrom(component.getObject(csiType()));
            //settiamo il nome che ne faccia parte
            Nome = component.getNextName(csiType(), "S");
        }
        public override void init()
        {
            base.init();
            // se triviamo il territorio non abbiamo nessun riferimento !
            if (territorio == null) territorio = component.getTerritorio();
            // Links are pruned before the list is chosen, and both steps run on every indexed
            // construction.
            updateLink();
            checkList();
        }
        #region tipo e nome
        /// <summary>
        /// ritorna il nome dell'oggetto allargato (usato in ConoceView)
        /// </summary>
        public override string objectName()
        {
            return "Scaricatore";
        }
        /// <summary>
        /// ritorna il nome dell'oggetto base da mettere nelle liste dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectListName()
        {
            return objectName();
        }
        /// <summary>
		/// tipo dell'oggetto
		/// </summary>
		public override int csiType()
        {
            return 174;
        }
        /// <summary>
        /// ritorna il tipo del padre dell'oggetto
        /// </summary>
        public override int csiParent()
        {
            return 113;
        }
        /// <summary>
        /// parent relation
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }
        /// <summary>
        /// ritorna l'icona da assegnare all'oggetto in basa ad un modo non meglio specificato
        /// </summary>
        public override int getIcon(int mode)
        {
            return 1166;
        }
        /// <summary>
        /// ritorna il tooltip da assegnare all'oggetto (contorno)
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            // Disabled elements get only DISABILITATO. Otherwise, model and plan views show the
            // entered Q with a unit chosen by matching QScar against the FgnNet list entries, and
            // hydraulic views show the computed Qs. For example, QScar equal to the third entry
            // with Q = 3.2 gives Q->3 volte Qn. An empty Link always appends (isolato).
            string s = "Scaricatore " + Nome;
            if (!Disabilitato)
            {
                if (mode.viewmodeName.Contains("Modello") ||
                    mode.viewmodeName.Contains("Planimetria"))
                {
                    if (QScar.Equals(FgnNet._ListofQScar[0]))
                        s += "\r\nQ->" + Q.ToString("0.##") + " mc/s";
                    else if (QScar.Equals(FgnNet._ListofQScar[1]))
                        s += "\r\nQ->" + Q.ToString("0.##") + " %Qp";
                    else if (QScar.Equals(FgnNet._ListofQScar[2]))
                        s += "\r\nQ->" + Q.ToString("0") + " volte Qn";
                    else if (QScar.Equals(FgnNet._ListofQScar[3]))
                        s += "\r\nQ->Qp-" + Q.ToString("0") + " volte Qn";
                }
                else if (mode.viewmodeName.Contains("idraulica"))
                    s += "\r\nQ->" + Qs.ToString("0.##") + "mc/s";
            }
            else s += "\r\nDISABILITATO";
            if (Link.Equals("")) s += "\r\n(isolato)";
            return s;
        }
        public static string getLabelPosizione(csiProduct e)
        {
            string s = "isolato";
            // Several links produce confluenza di: followed by the type and name of each
            // resolvable entry; entries that do not resolve are skipped.
            if (e.Link.Contains(";"))
            {
                string[] LinkList = e.Link.Split(';');
                s = "confluenza di: ";
                for (int i = 1; i <= LinkList.Length; i++)
                {
                    csiObject o = csiObjectLink.getCsiObject(e.component, LinkList[i - 1]);
                    if (!Object.Equals(o, null))
                    {
                        s += o.objectName() + " " + o.getVarS("Nome");
                        if (i < LinkList.Length) s += ",";
                    }
                }
            }
            else if (!e.Link.Equals(""))
            {
                csiObject o = csiObjectLink.getCsiObject(e.component, e.Link);
                if (!Object.Equals(o, null))
                {
                    s = o.objectName() + " " + o.getVarS("Nome");
                    string posLink = csiObjectLink.getPos(e.component, e.Link);
                    if (posLink.Equals("I")) s = "Estremo iniziale di " + s;
                    else if (posLink.Equals("E")) s = "Estremo finale di " + s;
                }
            }
            return s;
        }
        /// <summary>
        /// modifica le proprietà della comanda richiesta
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Only command 1 in modes up to 1 gets the fixed column set
                // Nome;Tipologia;Posizione;QScar.
                if (ac.mode <= 1)
                    ac.columns = "Nome;Tipologia;Posizione;QScar";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmdlist = base.getCommands();
            if (Object.Equals(cmdlist, null))
                cmdlist = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // The new command takes the number after the base commands and is keyed by its title,
            // which ExecuteAction later matches by the Aggiorna prefix.
            ac.cmd = cmdlist.Count + 1;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.icon = 461;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Aggiorna elementi collegati";
            ac.bRefreshView = false;
            cmdlist.Add(ac.title, ac);
            return cmdlist;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The base gets the first chance. Only an action it does not handle is mapped back to
            // a command key, and a key starting with Aggiorna rebuilds the links.
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;
            string key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Aggiorna"))
            {
                findElements();
                return true;
            }
            return false;
        }
        #endregion
        #region new, set
        /// <summary>
        /// crea la rappresentazione grafica dell'oggetto
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // Links are recomputed right after the new location is set, so they match the point's
            // new position.
            csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
            findElements();
            return true;
        }
        #endregion
        /// <summary>
        /// load or checkout the list of Q scar accurately
        /// </summary>
        public void checkList()
        {
            // The extension fgn selects the FgnNet list; any other extension selects the DefNet
            // list.
            if (getExt().Equals("fgn"))
                _ListofQScar = FgnNet._ListofQScar;
            else
                _ListofQScar = DefNet._ListofQScar;
        }
        /// <summary>
        /// update link to check if collnegato element is deleted and remove link in this case
        /// </summary>
        public override void updateLink()
        {
            // With several links, each entry is kept in order only if it still resolves: a.I;b.E
            // with b gone becomes a.I. A single link that no longer resolves clears both Link and
            // LinkPos.
            if (Link.Contains(";"))
            {
                string newLink = "";
                string[] LinkList = Link.Split(';');
                for (int i = 1; i <= LinkList.Length; i++)
                {
                    csiObject o = csiObjectLink.getCsiObject(component, LinkList[i - 1]);
                    if (!Object.Equals(o, null))
                    {
                        if (!newLink.Equals("")) newLink += ";";
                        newLink += LinkList[i - 1];
                    }
                }
                Link = newLink;
            }
            else if (!Link.Equals("") &&
                Object.Equals(csiObjectLink.getCsiObject(component, Link), null))
                Link = LinkPos = "";
        }
        /// <summary>
        /// find all collegati elements in this point (usefull also after updateAll and select link())
        /// </summary>
        public void findElements()
        {
            // Link is rebuilt from scratch, so previous connections are always discarded.
            Link = "";
            point3D pnt = getPoint(0);
            csiObject[] list = null;
            // The element type searched depends on the extension. With any extension other than
            // fgn or def nothing is searched, and Link stays empty.
            if (getExt().Equals("fgn"))
                list = component.getObjects(115);
            else if (getExt().Equals("def"))
                list = component.getObjects(127);
            if (list != null)
                for (int i = 1; i <= list.Length; i++)
                {
                    csiProduct e = (csiProduct)list[i - 1];
                    e.coords = e.loadCoords(0);
                    // Each element is tested at its first point and then its last, in 2D within
                    // the selection tolerance. The first match wins, so an element with both ends
                    // on the point is linked only as .I; entries are joined with a semicolon.
                    if (e.coords[0].Equal2D(pnt, csiEMTrasporto.tolleranzaXYselezione))
                    {
                        if (Link.Equals("")) Link += e.getLink() + ".I";
                        else Link += ";" + e.getLink() + ".I";
                    }
                    else if (e.coords[e.coords.Length - 1].Equal2D(pnt, csiEMTrasporto.tolleranzaXYselezione))
                    {
                        if (Link.Equals("")) Link += e.getLink() + ".E";
                        else Link += ";" + e.getLink() + ".E";
                    }
                }
        }
       
        #region Property
        [Description("Posizione nell'elemento proprietario")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }

        [Description("Posizione")]
        [Category("B) Posizione")]
        public string Posizione
        {
            // The label is recomputed from Link on every read and passed to setVarS, whose return
            // value is what the property shows.
            get { return setVarS("Posizione", getLabelPosizione(this)); }
        }

        /// <summary>
        /// tipo di scarico
        /// </summary>
        [DisplayName("Tipo portata")]
        [Description("Tipo di portata scaricata")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        public string QScar
        {
            // The default passed to getCheckString is the first entry of whichever list checkList
            // last selected.
            get { return getCheckString("QScar", _ListofQScar[0]); }
            set { setVar("QScar", value); }
        }
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// ritorna true se si puo' mostrare un elenco
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// ritorna le opzioni da visualizzare in base alla proprieta' 
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The drop-down offers the current static list, and only for QScar.
                if (context.PropertyDescriptor.Name.Equals("QScar"))
                    return new StandardValuesCollection(_ListofQScar);
                else return null;
            }
        }
        /// <summary>
        /// Quantità scaricata
        /// </summary>
        [DisplayName("Quantità da scaricare")]
        [Description("-Qnota->valore in [mc/s]\r\n-%Q->" +
            "valore in % sulla portata di pioggia in arrivo\r\n-kQn->" +
            "numero di volte Qn\n-Qp-kQn->numero di volte Qn")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }
        /// <summary>
        /// Quantità scaricata
        /// </summary>
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Quantità scaricata")]
        [Description("")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qs
        {
            // Read-only computed value, shown in hydraulic view tooltips.
            get { return getVarD("Qs"); }
        }
		/// <summary>
		/// Cord X
		/// </summary>
		[SdM(uSdM.m, uSdM.ft)]
		[Description("Coordinata relativa X del punto base")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double X
		{
			get { return getVarD("X"); }
			set
			{
				setVar("X", value);
				// Each coordinate change triggers an immediate redraw.
				redraw();
			}
		}
		/// <summary>
		/// Cord Y
		/// </summary>
		[SdM(uSdM.m, uSdM.ft)]
		[Description("Coordinata relativa Y del punto base")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Y
		{
			get { return getVarD("Y"); }
			set
			{
				setVar("Y", value);
				redraw();
			}
		}
		/// <summary>
		/// Cord Z
		/// </summary>
		[SdM(uSdM.m, uSdM.ft)]
		[FilterColor(true)]
		[Description("Coordinata relativa Z del punto base")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Z
		{
			get { return getVarD("Z"); }
			set
			{
				setVar("Z", value);
				redraw();
			}
		}
		#endregion
		#region Grafica e Disegno
		/// <summary>
		/// ritorna la forma in 2D dell'oggetto
		/// </summary>
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			return csiRappresentazionePunto.getShape2D(this, mode, rif);
		}
		/// <summary>
		/// Drawing is skipped only when both Link and LinkPos hold a value other than empty or 0
		/// and the draw mode has no parent. Otherwise draw mode 0 uses draw2D, 1 uses draw3D and 2
		/// draws the profile.
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			// se non ha link o legame e non ne abbiamo letto l'oggetto madre non possiamo disegnarlo
			if (! (Link.Equals("") || Link.Equals("0") || LinkPos.Equals("") || LinkPos.Equals("0"))
				&& Object.Equals(mode.parent, null)) return;
			//fuori da condizione in modo da imposttare chiavi!
			if (mode.drawmode == 0) csiRappresentazionePunto.draw2D(this, mode);
			else if (mode.drawmode == 1) csiRappresentazionePunto.draw3D(this, mode);
			// profilo - draw perfil
			else if (mode.drawmode == 2)
			{
				// In profile mode the element goes on a layer named after the object, using the
				// current drawing object's reference for this child, and the previous layer is
				// restored afterwards.
				mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
				string oldLayer = mode.cadView.changeLayer(objectName());
				csiObject o = component.getDrawObject(mode.cadView);
				drawProfilo(mode, o.getChildRif(this));
				mode.cadView.changeLayer(oldLayer);
			}
		}
		/// <summary>
		/// disegna l'elemento in profilo
		/// </summary>
		public void drawProfilo(csiDrawMode mode, csiRifInfo rif)
		{
			// locY stays 0, so the profile shape is centred on rif.x.
			double locY = 0; // in [m]
			point3D locPoint = getPoint();
			string toolTip = getTooltip(mode);
			csiEMTrasporto forTrasp = null;
			// nel caso in cui abbiamo disegnato ogni cosa 
			// bisogna cercare dove poggia la plinto in caso di sviluppo in sezione
			if (LinkPos.Equals(""))
			{
				// Without LinkPos the height comes from the linked elements; if Link is also
				// empty, nothing is drawn.
				if (Link.Equals("")) return;
				string[] listLink = Link.Split(';');
				// Sentinels that reset to 0 when no linked end contributes a height. Only zMax is
				// used, as the z of the point.
				double zMin = 1E+9;
				double zMax = -1E+9;
				foreach (string sL in listLink)
				{
					csiProduct o = (csiProduct)csiObjectLink.getCsiObject(component, sL);
					if (Object.Equals(o, null)) continue;
					// The last resolvable linked element is kept so that its typology can supply D
					// below.
					forTrasp = (csiEMTrasporto)o;
					o.coords = o.loadCoords(mode.drawmode);
					string posLink = csiObjectLink.getPos(component, sL);
					if (posLink.Equals("I"))
					{
						if (o.coords[0].z < zMin) zMin = o.coords[0].z;
						if (o.coords[0].z > zMax) zMax = o.coords[0].z;
					}
					else if (posLink.Equals("E"))
					{
						if (o.coords[o.coords.Length - 1].z < zMin) zMin = o.coords[o.coords.Length - 1].z;
						if (o.coords[o.coords.Length - 1].z > zMax) zMax = o.coords[o.coords.Length - 1].z;
					}
				}
				if (zMin == 1E+9) zMin = 0;
				if (zMax == -1E+9) zMax = 0;
				locPoint = new point3D(X, Y, zMax);
			}
			point3D[] cls = new point3D[4];
			cls[0] = new point3D(0, 0, 0);
			cls[1] = new point3D(0, 0, 0);
			cls[2] = new point3D(0, 0, 0);
			cls[3] = new point3D(0, 0, 0);
			// L is the typology length in metres, scaled horizontally by rif.sc.
			double L = getTipologia().Forma2D.getLunghezza(uSdM_L.m) * rif.sc;
			double D = 1;
			if (!Object.Equals(forTrasp, null))
				D = forTrasp.getTipologia().Forma2D.getDiametro(uSdM_L.m);
			// The reference height is looked up with X and Y multiplied by 100.
			double qzTF = getRif(locPoint.x * 100d, locPoint.y * 100d).z;
			double x = rif.x + locY * rif.sc;
			// Vertical offsets are scaled by rif.sc2, horizontal ones by rif.sc.
			double y = rif.y + (qzTF - locPoint.z) * rif.sc2;
			double y0 = rif.y + (qzTF - locPoint.z + D) * rif.sc2;
			double yTF = rif.y + qzTF * rif.sc2;
			// The rectangle spans x ± L/2 between y and yTF; for example, x = 10 and L = 2 give
			// corners at 9 and 11.
			cls[0].x = x - L / 2; cls[0].y = y;
			cls[1].x = x + L / 2; cls[1].y = y;
			cls[2].x = x + L / 2; cls[2].y = yTF;
			cls[3].x = x - L / 2; cls[3].y = yTF;
			// Tooltip and object link are set before the four corners are sent as one closed black
			// polyline.
			mode.cadView.setTooltip(toolTip);
			mode.cadView.setLink(csiType(), ID);
			mode.cadView.polyline3DStart(csiColor.black, "/", cls.Length);
			foreach (point3D pt in cls)
				mode.cadView.polyline3DAdd(pt.x, pt.y, pt.z);
			mode.cadView.polyline3DEnd(true);
		}
		#endregion
	}
}
