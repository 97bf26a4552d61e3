/*
 * Models a point element that either stands on its own X/Y or is attached to a linear product
 * named by Link. LinkPos gives its place on that product as "v<n>" (vertex n, counted from 1) or
 * "p<distance>" (a progressive along the line). setLocation fills LinkPos when the element is
 * first placed on a line, and prevPos/nextPos step a vertex link. ExecuteAction routes the context
 * commands built by getCommands to those moves or to a new progressive. getShape2D and drawProfilo
 * read LinkPos back to recompute X, Y and rotation from the line geometry before drawing, and the
 * territorio loaded by init supplies the reference frames returned by getRif.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    public class csiElementoInterno:csiBuildingElement
    {
		/// <summary>
		/// Source of every getRif result; it stays null until init runs, and of the constructors
		/// here only the three-argument one calls init.
		/// </summary>
		private csiTerritorio territorio = null;
		
		public csiElementoInterno(csiComponent component):base(component)
		{
		
		}
		
		public csiElementoInterno(csiComponent component, int index):base(component, index)
		{
		
		}
		
		/// <summary>
		/// init runs here whatever bInit holds, so territorio is ready for getRif right after
		/// construction.
		/// </summary>
		public csiElementoInterno(csiComponent component, int index, bool bInit):base(component, index)
		{
			init();
		}
		
		public override void setDefault()
		{
			base.setDefault();

			// Takes the next free name for this type code from the component, so each new element
			// gets its own default Nome.
			Nome = component.getNextName(csiType(), "");
		}
		
		public override void init()
		{
			base.init();
			
			// Loads the territorio object with index 1 of its type; getRif and getRif(x, y) both
			// delegate to it.
			territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
		}
				
		public override string objectName()
		{
			return "ElementoInterno";
		}
      
		public override string objectListName()
		{
			return "ElementiInterni";
		}
		
		public override int csiType()
		{
			return 158;
		}
		
		public override int csiParent()
		{
			return 113;
		}
		
		public override int getIcon(int mode)
		{
			return 299; 
		}

		public override string getTooltip(csiDrawMode drawmode)
		{
			return objectName() + " " + Nome;
		}
			
		public override csiRifInfo getRif()
		{
			return territorio.getChildRif();		
		}	
		
		public override csiRifInfo getRif(double x, double y)
		{
			return territorio.getChildRif(x, y);
		}

        public override string[] getHideProperties()
        {
            List<string> hideProperties = new List<string>(base.getHideProperties());
            hideProperties.AddRange(new string[] { "XLog", "YLog","ZLog"});
            return hideProperties.ToArray();
        }
		
		public override string getGeometryType(string viewtype)
	    {
			// Names are compared case-sensitively, so any other view name, including one that
			// differs only in case, gets an empty geometry type.
			if (viewtype.Equals("pianta") || viewtype.Equals("schema") || viewtype.Equals("3D") || viewtype.Equals("profilo"))
				return "puntuale";
			else
				return "";
		}	
		
		public point3D getPoint()
		{
			return new point3D(X, Y, Z);
		}
		
		public double getX()
		{
			return X;
		}
		
		public double getY()
		{
			return Y;
		}
		
		public double getZ()
		{
			return Z;
		}
		
		public void setPoint(point3D pt)
		{
			X = pt.x;
			Y = pt.y;
			Z = pt.z;
		}
		
        public void setX(double x)
		{
			X = x;
		}
				
		public void setY(double y)
		{
			Y = y;
		}
		
		public void setZ(double z)
		{
			Z = z;
		}
		
		public double getRotZ()
		{
			return rotZ;
		}
		
		public void setRotZ(double rotZ)
		{
			this.rotZ = rotZ;
		}
		
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
			// Builds an action command with code 8 around a fresh, defaulted object of this type
			// and hands it to the component; when a parent exists, its link becomes the new
			// object's Link, so setLocation can later attach the object to that line.
			csiActionCommand ac = new csiActionCommand(); 
			ac.cmd = 8; 
			ac.target = req.cadview; 
			ac.csiObj = component.getObject(csiType(), 0); 			
			ac.csiObj.createDataRow();
			ac.csiObj.setDefault();
			ac.ot_type = csiType();
			if (!Object.Equals(req.objParent, null))
				ac.csiObj.setVar("Link", req.objParent.getLink());		
			ac.component = component;
			
			// A non-null result from handleCommand is reported as failure (false); null means the
			// command went through.
			if (!Object.Equals(component.handleCommand(ac), null))
				return false;
			
			return true;
		}
				
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
		}
		
		/// <summary>
		/// In drawmode 2 the incoming X and Y are not stored, so the point keeps its previous
		/// coordinates until a progressive is entered below.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
		{
			//X e Y sono in metri
			csiProduct opr = null;
			csiObject pd = component.getDrawObject(mode.cadView);
			
			//prima del spostamento
			csiRifInfo rif = null;

			if (mode.drawmode != 2)
			{
				rif = getRif(pd); //si passa il disegno
				this.X = X;// salvo nuove pos
				this.Y = Y;
			}
			
			//dopo lo spostamento / puntodiinserimento
			if (!Link.Equals("") && !Link.Equals("0") && LinkPos.Equals(""))
			{
				//restituisce l'oggetto che potrebbe essere di tipo virtuale ... es. strada che è generica
				csiObject o = csiObjectLink.getCsiObject(component, Link);
				// Attaching only happens when Link names an object and LinkPos is still empty; an
				// unlinked element, or one already positioned, makes setLocation return false.
				opr = (csiProduct)o;// canal,duct,strada,sedimento,condotta
				if (!Object.Equals(opr, null))
				{			
					// When the drawing object has type code 5026 it is used as a csiProfilo. The
					// clicked X is turned back into a progressive with invPrfX and offered to the
					// user, and the answer is stored as "p" plus the value with at most two
					// decimals, e.g. 12.345 becomes "p12.35". X and Y then move to the line point
					// at that progressive, and an empty answer returns false.
					if(pd.csiType() == 5026)
					{
						
						csiProfilo prj = pd as csiProfilo;
						string prog = csiActionCommand.getInputNumber(component, this, "progressiva", "", prj.invPrfX(X).ToString("0.##"), 0);
						if (!prog.Equals(""))
						{
							double p = Convert.ToDouble(prog);
							LinkPos = "p" + p.ToString("0.##");
							
							//coordinate XL e YL della linea al più vicino vertice
							point3D pt = csiRappresentazioneMultiLinea.getPointByProg(opr, p, false);
							this.X = pt.x;
							this.Y = pt.y;
						}
						else
							return false;
					}
					else
					{
						// In other views the point is first matched to a vertex of the line. A
						// result of 0 leads to the progressive prompt below; any other index n is
						// stored as "v"+n.
						LinkPos = csiRappresentazioneMultiLinea.getIndexVertex(opr, this.X, this.Y, 1).ToString();
						if (LinkPos.Equals("0"))
						{
							double p = csiRappresentazioneMultiLinea.getProgByPoint(opr, mode, this.X, this.Y, true);

							string prog = csiActionCommand.getInputNumber(component, this, "progressiva", "", p.ToString("0.##"), 0);
							if (!prog.Equals(""))
							{
								p = Convert.ToDouble(prog);
								LinkPos = "p" + p.ToString("0.##");
								
								//coordinate XL e YL della linea al più vicino vertice
								point3D pt = csiRappresentazioneMultiLinea.getPointByProg(opr, p, false);
								this.X = pt.x;
								this.Y = pt.y;
							}
							else
								return false;
						}
						else
							LinkPos = "v"+LinkPos;
					}
				}									
			}
			else
				return false;

			return true;			
        }
		
		public void prevPos(csiDrawMode mode)
		{
            // Steps a vertex link back by one. Convert.ToInt16 is applied to the text after an
            // optional leading v, so LinkPos must hold "v<n>" or a bare number. Vertex 1 is the
            // lower bound, so "v1" stays unchanged.
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
                csiProduct o = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                if (!Object.Equals(o, null))
                {
                    point3D[] coords = o.loadCoords(Object.Equals(mode, null) ? 0 : mode.drawmode);
                    
					string sIndex = LinkPos;
                    if (sIndex[0] == 'v')
                    	sIndex = sIndex.Substring(1);
                    int index = Convert.ToInt16(sIndex);
                    if (index>1)
                    {
                    	// The linked line is redrawn rather than this element, because linked
                    	// elements are drawn through the line (draw skips them when no parent is
                    	// set); with a null mode only LinkPos changes.
                    	LinkPos = "v" + (index-1).ToString();
                        // mode viene null quando sposto un oggetto di tipo ele*
						if (!Object.Equals(mode, null))
						{
	                        o.redraw(mode);
						}
                    }
                }
            }
		}
		
		public void nextPos(csiDrawMode mode)
		{
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
                csiProduct o = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                if (!Object.Equals(o, null))
                {
                    point3D[] coords = o.loadCoords(Object.Equals(mode, null) ? 0 : mode.drawmode);
                    
					string sIndex = LinkPos;
                    if (sIndex[0] == 'v')
                    	sIndex = sIndex.Substring(1);
                    int index = Convert.ToInt16(sIndex);
                    // The upper bound is the number of loaded coordinates, so with 5 vertices "v4"
                    // becomes "v5" and "v5" stays.
                    if (index<coords.Length)
                    {
                    	LinkPos = "v" + (index+1).ToString();
                        // mode viene null quando sposto un oggetto di tipo ele*
						if (!Object.Equals(mode, null))
						{
	                        o.redraw(mode);
						}
                    }
                }
            }
		}
		
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D s = new csiShape2D(this);
                       
            string tooltip = getTooltip(mode);
            s.setLink(csiType(),this.ID);
            
            // Defaults to the pozzetto.dwg block at scale 1; a style whose plan view is "Blocco"
            // supplies its own block name and a scale used for both axes.
            double scalablock = 1;
            string blockname = "pozzetto.dwg";
            csiStile vnst = component.getStile(Stile);
			if (vnst != null)
			{
	            if (vnst.VistaPianta.Equals("Blocco"))
	            {
	                blockname = vnst.BloccoPianta;
	                scalablock = vnst.ScalaBloccoPianta;
	            }
	        }
			
			s.setBlock(component.getBlocksPath()+blockname, scalablock, scalablock, 0, "");
			
			//Se l'orientamento è legato ad un elemento lineare lo imposto
			if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0"))
			{
				// mode.parent must be the linked csiProduct; draw returns early for linked
				// elements without a parent, so in that path this cast only runs during a draw
				// driven by the parent.
				csiProduct o = (csiProduct)mode.parent;
               	point3D[] coords = o.loadCoords(mode.drawmode);
               	if (LinkPos[0]!='p')
               	{
					string sIndex = LinkPos;
                    if (sIndex[0] == 'v')
                    	sIndex = sIndex.Substring(1);
                    int index = Convert.ToInt16(sIndex);
                   	// A vertex link past the line's vertex count gives no shape (null). Otherwise
                   	// the element takes that vertex's rotation and coordinates; coords is
                   	// zero-based, so "v3" reads coords[2].
                   	if (index <= csiRappresentazioneMultiLinea.getNumVertex(o))
                   	{
	                	setRotZ(csiRappresentazioneMultiLinea.getRotZVertex(o, index, 0));
	                	X = coords[index-1].x;
	                	Y = coords[index-1].y;	
	                	tooltip += "\r\n su vertice " + o.Nome + "." + LinkPos;
                   	}	
                   	else
                   		return null;               	
               	}
               	else
               	{
               		// A progressive link takes the point at that distance along the line, plus the
               		// tangent's inclination as rotation when a tangent exists there.
               		double p = Convert.ToDouble(LinkPos.Substring(1));
					
					//coordinate XL e YL della linea al più vicino vertice
					point3D pt = csiRappresentazioneMultiLinea.getPointByProg(o, p, false);
					
					// imposto l'angolo in base alla tangente della progressiva
					retta tg = csiRappresentazioneMultiLinea.getTangenteByProg(o,p, false);
					if (tg!=null)
						setRotZ(tg.incl);
					
					// salvo nuove coordinate del punto
					X = pt.x;
					Y = pt.y;
					
					tooltip += "\r\n su progressiva " + p.ToString("0.##") + " di " + o.Nome;
               	}
			}
			
			s.setLink(csiType(), ID);
			s.setTooltip(tooltip);
            // Translation uses the X/Y just updated from the link, and the rotation goes through
            // the component's getAlfaTXT conversion.
            s.translate(getX(), getY());
            s.rotate(component.getAlfaTXT(getRotZ()));
            
            return s;
        }

        public override void draw(csiDrawMode mode)
        {
			// non ridisegna gli elementi interni che sono legati alla linea poichè da errore
			if (!Link.Equals("") && !LinkPos.Equals("") && Object.Equals(mode.parent,null)) return;
			
			csiObject pd = component.getDrawObject(mode.cadView);
						
   			string Layer = getLayerName(mode);
			mode.cadView.addLayer(Layer, csiColor.foreground, 0,true);
            string old_layer = mode.cadView.changeLayer(Layer);
            
            // drawmode 0 draws the plan shape, 1 a 3D solid and 2 the profile block; the previous
            // layer is restored afterwards.
            if (mode.drawmode == 0)
			{			
                csiShape2D s = getShape2D(mode, null);
                if (!Object.Equals(s, null))
                	s.draw(mode.cadView);
			}
			else if (mode.drawmode == 1)
			{				
				csiRifInfo rif = getRif(pd);
                csiShape3D s = getShape3D(mode, rif);
                if (!Object.Equals(s, null))
                	s.drawSolid(mode.cadView);
			}			
			else if (mode.drawmode == 2)
			{
                drawProfilo(mode, pd.getChildRif(this));
			}			
			mode.cadView.changeLayer(old_layer);
        }
        
        /// <summary>
        /// Nothing is drawn when the style is missing or its profile view is "(non assegnato)". For
        /// a vertex link the horizontal position is the line's progressive at that vertex, for a
        /// "p" link it is the stored value, and an unlinked element stays at xpos 0.
        /// </summary>
        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            csiStile stl = component.getStile(this.Stile);
            if (stl == null || stl.VistaProfilo.Equals("(non assegnato)"))
                return;

            double xpos = 0; // posizione orizz
            point3D pos = null; // posizione punto
            string tooltip = getTooltip(mode);

            csiProduct o = null; // oggetto a cui può essere assegnato
            double d;
            {
                if (!LinkPos.Equals(""))
                {
	                if (!Link.Equals(""))
	                	o = (csiProduct)csiObjectLink.getCsiObject(component, Link);
	                
	                // A LinkPos whose Link is empty or does not resolve to an object stops the
	                // drawing.
	                if (Object.Equals(o, null))
                       return;
                    
                    // carico la geometria del oggetto
	                o.coords = o.loadCoords(mode.drawmode);
                    
                    int vIndex = 0;
                    //se riferito ad un vertice di un oggetto
                    string lk = LinkPos;
                    if (lk[0]!= 'p')
                    {
                    	if (lk[0] == 'v')
                    		lk = lk.Substring(1);
                    	
						vIndex = Convert.ToInt16(lk);
                        // Vertex indexes outside 1..coords.Length draw nothing.
                        if (vIndex >=1 && vIndex<= o.coords.Length)
                        {
					        pos = o.coords[vIndex - 1];
							xpos = csiRappresentazioneMultiLinea.getProg(o, vIndex, false);
							
	                        tooltip += "\r\n su vertice " + o.Nome + "." + vIndex.ToString();
                        }
                        else
                            return;
                    }
                    else
                    {
                    	// sposto l'elementointerno alla progressiva specificata
                    	lk = lk.Substring(1);
                    	xpos = Convert.ToDouble(lk);
						
						//coordinate del punto alla progressiva
						pos = csiRappresentazioneMultiLinea.getPointByProg(o, xpos, false);
					
						tooltip += "\r\n alla progressiva " + xpos.ToString("0.##");
                    }
					
                }
            }

            // d is the territorio height at the linked point, or 0 when no point was found.
            d = 0;
            if (!Object.Equals(pos,null))
            	d = getRif(pos.x,pos.y).z;
            
            double datumx, datumy;            
            // Example: rif.x 100, xpos 20 and rif.sc 0.5 give datumx 110; rif.y 0, d 3,
            // ZBloccoProfilo 0.5 and rif.sc2 10 give datumy 35.
            datumx = rif.x + xpos*rif.sc;
            datumy = rif.y + (d + stl.ZBloccoProfilo)* rif.sc2;

            string nomeblocco = stl.BloccoProfilo;
            double escala = stl.ScalaBloccoProfilo;
            // BloccoProfilo is used as a path when that file exists; otherwise it is taken as a
            // name inside the component's blocks folder.
            if (!File.Exists(nomeblocco)) nomeblocco = component.getBlocksPath() + stl.BloccoProfilo;
            
            mode.cadView.setTooltip(tooltip);
            mode.cadView.setLink(this.csiType(), this.ID); //id oggetto valido
            mode.cadView.addBlock3d(datumx, datumy, 0, nomeblocco, escala, escala, 0, "",false);
            
        }
        
		public string getLabelPosizione()
		{
            // The label is "isolato" for an unlinked element or an unresolved link; otherwise it
            // names the linked object and shows LinkPos as stored, with its v or p prefix.
            string pos = "isolato";
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
				//restituisce l'oggetto che potrebbe essere di tipo virtuale ... es. strada che è generica
				csiObject o = csiObjectLink.getCsiObject(component, Link);
				if (!Object.Equals(o, null))
				{
					pos = o.objectName() + " " + o.getVarS("Nome") + " su vertice " + LinkPos;
				}
			}

			return pos;
		}
		
        public double getProg()
        {
        	// Returns -1 when there is no usable link or when LinkPos starts with neither "v" nor
        	// "p"; a "v" link is converted to the line's progressive at that vertex.
        	double r = -1;
        	
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
				csiObject o = csiObjectLink.getCsiObject(component, Link);
				if (o!= null)
				{
					if (LinkPos.StartsWith("v"))
					{
						int vIndex = Convert.ToInt16(LinkPos.Substring(1));
						r = csiRappresentazioneMultiLinea.getProg((csiProduct)o, vIndex, false);
					}
					else if (LinkPos.StartsWith("p"))
					{	
						r = Convert.ToDouble(LinkPos.Substring(1));						
					}																							
				}	                
            }
			
           	return r;
        }
        
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0 the column list becomes Nome and Posizione; every other
            // command passes through unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Posizione";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmd = base.getCommands();
            if (Object.Equals(cmd, null)) cmd = new Dictionary<string, csiActionCommand>();
			
            csiActionCommand c;
            // The base "Aggiorna" command, when present, is flagged as belonging to an internal
            // element.
            if (cmd.TryGetValue("Aggiorna", out c))
                c.bIsElementoInterno = true;
            
            // A LinkPos containing "p" offers only "Modifica progressiva"; any other non-empty
            // LinkPos offers the two vertex moves. Numbers continue from the current count, so
            // with 3 base commands the vertex moves get 4 and 5.
            if (!LinkPos.Equals("") && LinkPos.Contains("p"))
            {
				c = new csiActionCommand(component, this);
				c.bSend2obj =  true;
				c.cmd = cmd.Count+1;				
				c.bCADView = true;
				c.bDataEditView = true;
				c.icon = 1288;
				c.ot_type = csiType();
				c.objID = ID;				
				c.title = "Modifica progressiva";
				c.bRefreshView = false;
				cmd.Add(c.title, c);				
            }
            else
            if (!LinkPos.Equals("") && !LinkPos.Contains ("p"))
            {
				c = new csiActionCommand(component, this);
				c.bSend2obj =  true;
				c.cmd = cmd.Count+1;
				c.bCADView = true;
				c.icon = 137;
				c.ot_type = csiType();
				c.objID = ID;
				c.title = "sposta al precedente vertice";
				c.bRefreshView = false;
				cmd.Add(c.title, c);

				c = new csiActionCommand(component, this);
				c.bSend2obj =  true;
				c.cmd = cmd.Count+1;
				c.bCADView = true;
				c.icon = 138;
				c.ot_type = csiType();
				c.objID = ID;
				c.title = "sposta al prossimo vertice";
				c.bRefreshView = false;
				cmd.Add(c.title, c);
            }


            return cmd;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a title through getCommandKey over a freshly
            // built command set, so the titles tested here must match those added in getCommands.
            string strCmd = component.getCommandKey(getCommands(), action);
            
            if (strCmd.Contains("precedente vertice"))
            {
                // Only a sender whose runtime type name is edsCADView supplies its own draw mode;
                // any other sender gets a new csiDrawMode, which is non-null, so the linked line
                // is still redrawn.
                if (sender.GetType().Name.Equals("edsCADView"))
                    prevPos(((IEdsCADView)sender).getCsiDrawMode());
                else
                    prevPos(new csiDrawMode());
                return true;
            }
            else
            if (strCmd.Contains("prossimo vertice"))
            {
                if (sender.GetType().Name.Equals("edsCADView"))
                    nextPos(((IEdsCADView)sender).getCsiDrawMode());
                else
                    nextPos(new csiDrawMode());
                return true;
            }
            else
            if (strCmd.Equals("Modifica progressiva"))
            {
            	// Only "p" links are edited. The current value is offered with the range text
            	// "[0,1000]", and a non-empty answer is stored as "p" plus the text exactly as
            	// entered, without reformatting.
            	if (!LinkPos.Equals("") && LinkPos.StartsWith("p"))
            	{
            		string prog = LinkPos.Substring(1);
            		double pr = ExtConvert.ToDouble(prog);
            		prog = csiActionCommand.getInputNumber(component, this, "Nuova progressiva[m]:", "[0,1000]", prog, 250);
            		if (!prog.Equals(""))
            		{
            			LinkPos = "p" + prog;
			            // The redraw casts sender to IEdsCADView. Any exception is discarded, so
			            // LinkPos keeps its new value even if the redraw fails.
			            try
			            {	
	                        csiObject co = csiObjectLink.getCsiObject(component, Link);
	                        if (!Object.Equals(co, null))
		            			co.redraw((IEdsCADView)sender);
			            }
			            catch{ }	
            		}
            	}            		
	            return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
                     
        /// <summary>
        /// Stored in the object's "LinkPos" variable: empty means not attached, "v&lt;n&gt;" means
        /// a vertex and "p&lt;value&gt;" a progressive.
        /// </summary>
        [Category("B) Posizione")]
        [System.ComponentModel.Description("Posizione nell'elemento proprietario")]
        [DisplayName("Link posizione")]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }

        /// <summary>
        /// Read-only. Each read recomputes the label with getLabelPosizione, writes it through
        /// setVarS and returns what setVarS gives back.
        /// </summary>
        [Category("B) Posizione")]
        [System.ComponentModel.Description("Posizione")]
        public string Posizione
		{
			get { return setVarS("Posizione", getLabelPosizione()); }
		}
	}
}
