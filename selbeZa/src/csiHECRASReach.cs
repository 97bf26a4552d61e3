using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Design;
namespace selbeZa
{
    /// <remarks>
    /// Definizione di una direttrice lineare.
    /// </remarks>
    public class csiHECRASReach : csiObject, ICsiPolyline
	{
        public point3D[] coords;
		public const string catGeneral = "A) General";
		public csiTerritorio map = null;
		
		public csiHECRASReach(csiComponent component) : base(component) {}
		public csiHECRASReach(csiComponent component, int index) : base(component, index) {}
		public csiHECRASReach(csiComponent component, int index, bool bInit) : base(component, index) {}

        public override void setDefault()
        {
            base.setDefault();
            Name = component.getNextName(csiType(), "Name", "");
        }
        public override void init() 
		{
			base.init();
			map = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
		}
		
		public override string language()
		{ return "US-en"; }
		public override string objectName()
	        { return "HECRASReach"; }
		public override int csiType()
		{ return 1205; }
		public override int csiParent()
		{ return 113; }
		public override string[] csiParentRelation()
		{ return new string[2] {"$ID", "1"}; }
        public override int getIcon(int mode)
        { return 1020; }
        public override string getName()
        { return Name; }
        public override string getPropKeyName()
        { return "Name"; }
        static public csiHECRASReach add(csiComponent component, string Name, string River, point2D [] points)
        {
            csiHECRASReach pipe = new csiHECRASReach(component);
            pipe.createDataRow();
            pipe.setDefault();
            pipe.Name = Name;
            pipe.River = River;
            pipe.saveCoords(0, point3D.getList3D(points));
            component.addNewObject(pipe);
            return pipe;
        }
 
        public override string getTooltip(csiDrawMode mode)
        {
            return Name + " of " + River;
        }

        public void setLine(point3D pt1, point3D pt2)
        {
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(0, coords);
        }

        /// <summary>
		/// Calcola una nuova direttrice in base alla posizione.
		/// </summary>
		/// <param name="pto">Punto di spostamento.</param>
		public virtual void changePuntoBase(point3D pto)
		{
			X += pto.x;
			Y += pto.y;
			Z += pto.z;
		}

		/// <summary>
		/// Sposta le coordinate di base della signal.
		/// </summary>
		/// <param name="mode">Disegno tipo (in questo caso posizionale).</param>
		/// <param name="dx">Spostamento in X.</param>
		/// <param name="dy">Spostamento in Y.</param>
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			syncronize(false);
			X += dx;
			Y += dy;
			syncronize(true);
		}

		/// <summary>
		/// Sposta le coordinate del vertice indicato.
		/// </summary>
		/// <param name="mode">Disegno tipo (in questo caso di base).</param>
		/// <param name="index">Indice del vertice.</param>
		/// <param name="dx">Spostamento in X.</param>
		/// <param name="dy">Spostamento in Y.</param>
		public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
			coords = loadCoords(mode.drawmode);
			if(Equals(coords, null)) return;
			coords[index - 1].x += dx;
			coords[index - 1].y += dy;
			saveCoords(mode.drawmode, coords);
		}

		/// <summary>
		/// Rimuove un vertice.
		/// </summary>
		/// <param name="index">Indice del vertice.</param>
		public virtual void removeVertex(int index)
		{
			coords = loadCoords(0);
			if(Equals(coords, null)) return;
			coords = Polygon.removeVertex(coords, index);
			coords = Polygon.trasform2Standard(coords);
			saveCoords(0, coords);
		}

		/// <summary>
		/// Aggiunge un vertice.
		/// </summary>
		/// <param name="index">Indice del vertice.</param>
		public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
		{
			coords = loadCoords(mode.drawmode);
			if(Equals(coords, null)) return;
			csiRifInfo rif = getRif();
			coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
			coords = Polygon.trasform2Standard(coords);
			saveCoords(mode.drawmode, coords);
		}

		/// <summary>
		/// Aggiunge un vertice.
		/// </summary>
		/// <param name="index">Indice del vertice.</param>
		/// <param name="mode">Disegno tipo (in questo caso posizionale).</param>
		/// <param name="index">Indice del vertice.</param>
		/// <param name="dx">Spostamento relativo in X.</param>
		/// <param name="dy">Spostamento relativo in Y.</param>
		public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
		{
			coords = loadCoords(mode.drawmode);
			if(Equals(coords, null)) return;
			if(index < 1 || index > coords.Length) return;
			double x = coords[index - 1].x + dx;
			double y = coords[index - 1].y + dy;
			coords = Polygon.insertVertex(coords, index, x, y);
			saveCoords(mode.drawmode, coords);
		}

		/// <summary>
		/// Inverte il senso di creazione della direttrice.
		/// </summary>
		public virtual void invertVertex()
		{
			coords = loadCoords(0);
			Array.Reverse(coords);
			saveCoords(0, coords);
		}

		/// <summary>
		/// Imposta il primo vertice.
		/// </summary>
		/// <param name="index">Indice del nuovo primo vertice.</param>
		public virtual void setFirstPointVertex(csiDrawMode mode, int index)
		{
			coords = loadCoords(mode.drawmode);
			if(Equals(coords, null)) return;
			List<point3D> listcoords = new List<point3D>();
			for(int i = index; i <= coords.Length; i++) listcoords.Add(new point3D(coords[i -1]));
			for(int i = 1; i < index; i++) listcoords.Add(new point3D(coords[i -1]));	
			saveCoords(mode.drawmode, listcoords.ToArray());
		}

        /// <summary>
		/// Controlla l'operazione richiesta.
		/// </summary>
		/// <param name="mode">Disegno tipo (in questo caso dettaglio).</param>
		/// <param name="index">Indice del vertice.</param>
		/// <param name="op">Operazione richiesta.</param>
		public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			return "";
		}

        /// <summary>
		/// Restituisce lo shape per creazione del disegno.
		/// </summary>
		/// <param name="mode">Disegno tipo (in questo caso viabilita').</param>
		/// <param name="rif">Rif di collocamento (modo particolare di passaggio delle coordinate del rif visivo).</param>
		/// <returns>Shape in coordinate standard.</returns>
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			csiShape2D shape = new csiShape2D(this);
			shape.setLink(csiType(), ID);
			shape.setTooltip(getTooltip(mode));
			shape.color = csiColor.acqua;
			shape.setPolyline("", csiColor.foreground, loadCoords(mode.drawmode), false, 0, "");
			 
			return shape;
		}

        /// <summary>
        /// Gestisce l'inizio di creazione di un grafico.
        /// </summary>
        /// <param name="req">Richiesta tipizzata.</param>
        /// <returns>true se occorre proseguire con il default.</returns>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 16;
            cmd.target = req.cadview;
            cmd.csiObj = component.getObject(csiType(), 0);        // usa il plico
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            cmd.component = component;
            if(!Equals(component.handleCommand(cmd), null)) return false;      // interrompe il default
            return true;
        }

     
        /// <summary>
        /// Imposta in blocco della direttrice.
        /// </summary>
        /// <param name="X">Array delle X.</param>
        /// <param name="Y">Array delle Y.</param>
        /// <param name="Z">Array delle Z.</param>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            double factor = 1;
            csiRifInfo rif = new csiRifInfo(0, 0, 0, factor, 0);
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
            saveCoords(mode.drawmode, coords);
            return true;
        }

		/// <summary>
		/// Carica le coordinate dei vertici.
		/// </summary>
		/// <returns>Array delle coordinate.</returns>
		public override point3D[] loadCoords(int drawmode)
		{
			if(!Equals(coords, null)) return coords;
			string svertici = getVarS("Coordinate");			
			if(Equals(svertici, null)) return coords;
			if(svertici.Equals("")) return coords;
			string [] xy = svertici.Split(';');
			if(xy.Length < 6) return null;		// semplificazione
			coords = new point3D[xy.Length / 3];
			for(int i = 1, j = 1; i <= xy.Length; i += 3, j++)
			{
				double x = Convert.ToDouble(xy[i - 1], component.csiCulture);
				double y = Convert.ToDouble(xy[i], component.csiCulture);
				double z = Convert.ToDouble(xy[i + 1], component.csiCulture);
				coords[j - 1] = new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
			}
			return coords;
		}

		/// <summary>
		/// Salva il poligono.
		/// </summary>
		/// <param name="coords">Coordinate dei vertici.</param>
		public override void saveCoords(int drawmode, point3D[] coords)
		{
			if(Equals(row, null)) return;
			string svertici = "";
			for(int i = 1; i <= coords.Length; i++)
			{
				 if(i > 1) svertici += ";";
				 svertici += coords[i - 1].x.ToString(component.csiCulture) + ";"
				 + coords[i - 1].y.ToString(component.csiCulture) + ";"
                 + coords[i - 1].z.ToString(component.csiCulture);
			}
			setVar("Coordinate", svertici);
			this.coords = coords;
		}

        /// <summary>
        /// Copia un plico in uno gia' esistente
        /// </summary>
        /// <param name="csiObj">Oggetto che funge da base di copia.</param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiHECRASReach old = (csiHECRASReach)csiObj;
            setVar("X", old.X);
            setVar("Y", old.Y);
            setVar("Z", old.Z);
            coords = old.loadCoords(0);
            if (!Equals(coords, null)) saveCoords(0, Array.ConvertAll(coords, p => new point3D(p)));
            else
            {
                syncronize(false);
                setVar("Coordinate", "0;0;0;1000;1000;0");  // non si puo' usare la linea (setLocation())
                coords = loadCoords(0);
                syncronize(true);
            }
        }

        /// <summary>
        /// Fornisce un etichetta per la riga di modifica dei valori numerici.
        /// </summary>
        /// <param name="mode">Modalita' di esecuzione.</param>
        /// <param name="x">Coordinata X.</param>
        /// <param name="y">Coordinata Y.</param>
        /// <returns>Etichetta personalizzata.</returns>
        public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            csiObject obj = component.getDrawObject(mode.cadView);
            csiRifInfo rif = getRif(obj);
            int j = getIndexVertex(this.coords, x - rif.x, y - rif.y, 5);
            if (j > 0) return j.ToString();
            return "";
        }

        /// <summary>
        /// Restituisce il rif delle dipendenze.
        /// </summary>
        /// <returns>Rif in formato csiRifInfo</returns>
        public override csiRifInfo getRif()
        {
            return map.getChildRif();
        }

        /// <summary>
		/// Restituisce il rif a cui collocarsi.
		/// </summary>
		/// <param name="x">Coordinata inculsa x.</param>
		/// <param name="y">Coordinata inclusa y.</param>
		/// <returns>Oggetto rif.</returns>
		public override csiRifInfo getRif(double x, double y)
		{
			return map.getChildRif(x, y); 
		}

      
		/// <summary>
		/// Restituisce una condizione di check.
		/// </summary>
		/// <param name="mode">Modo di verifica.</param>
		/// <returns>Condizione di errore (errore = null).</returns>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Lista delle azioni disponili nell'elemento.
		/// </summary>
		/// <returns>Elenco delle azioni disponibili.</returns>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> pos = base.getCommands();
			if(Equals(pos, null)) pos = new Dictionary<string, csiActionCommand>();
			csiActionCommand cmd;

			cmd = new csiActionCommand(this.component, this);
			cmd.cmd = 6;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Properties";
			cmd.icon = 14;
			cmd.bCADView = true;
			cmd.bDataListView = true;
			pos.Add(cmd.title, cmd);

			cmd = new csiActionCommand(this.component, this);
            cmd.cmd = 17;
			cmd.cmd_cad = 6;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Update";
			cmd.icon = 1087;
			cmd.bCADView = true;
			cmd.bDataEditView = true;
            cmd.drawmode = 1;
			pos.Add(cmd.title, cmd);

			cmd = new csiActionCommand(this.component, this);
            cmd.cmd = 17;
			cmd.cmd_cad = 15; 
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Localize";
			cmd.icon = 10;
			cmd.bDataEditView = true;
			cmd.bDataListView = true;
			pos.Add(cmd.title, cmd);

            if(!csiConfig.getValue("View2D.Disable", false))
            {
		    cmd = new csiActionCommand(this.component, this);
            cmd.cmd = 17;
			cmd.cmd_cad = 7; 
			cmd.action = -1;
			cmd.bMultipleAction = false;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Modify shape from polyline";
			pos.Add(cmd.title, cmd);

			cmd = new csiActionCommand(this.component, this);
			cmd.bSend2obj = true;
			cmd.cmd = -2;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Grow verticies";
			cmd.bRefreshView = false;
			pos.Add(cmd.title, cmd);

			cmd = new csiActionCommand(this.component, this);
			cmd.bSend2obj = true;
			cmd.cmd = -3;
			cmd.bRefreshView = false;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Invert Direction";
			cmd.bRefreshView = false;
			pos.Add(cmd.title, cmd);

			cmd = new csiActionCommand(this.component, this);
            cmd.cmd = 17;
			cmd.cmd_cad = 5; 
			cmd.action = pos.Count + 1;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Divide";
			pos.Add(cmd.title, cmd);

            }	//View2D.Disable

			cmd = new csiActionCommand(this.component, this);
			cmd.cmd = 26; 
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.icon = 264;
			cmd.title = "Modify shape from table";
			cmd.scala = 100;
			cmd.scala2 = 1;
			cmd.text = "metri";
			cmd.bMultipleAction = false;
			pos.Add(cmd.title, cmd);

			return pos;
		}
		
		/// <summary>
		/// Calcolo la lunghezza della direttrice (3D).
		/// </summary>
		/// <returns>Lunghezza della direttrice.</returns>
		public virtual double getLunghezza()
		{
			return getLunghezza(true);
		}
		
		/// <summary>
		/// Calcolo la lunghezza della direttrice.
		/// </summary>
		/// <param name="b3D">true, calcolo 3D.</param>
		/// <returns>Lunghezza della direttrice.</returns>
		public virtual double getLunghezza(bool b3D)
		{
			double length = 0;
			if(Equals(coords, null)) coords = loadCoords(0);
			if(Equals(coords, null)) return length; 
			for(int i = 1; i < coords.Length; i++)
			{
				if(b3D) length += Math.Sqrt((Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2)));
				else length += Math.Sqrt((Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2)));
			}
			return length;
		}

        

		/// <summary>
		/// Calcolo delle distanze e angoli della polilinea.
		/// </summary>
		/// <param name="points">Vertici della polilinea.</param>
		/// <returns>Geometria della polilinea.</returns>
		public double [] calcGeometry(point3D [] points)
		{
			if(Equals(points, null)) return null;
			double [] px = new double [points.Length];
            double[] py = new double [points.Length];
			for(int i = 1; i <= px.Length; i++)
			    { px[i - 1] = points[i - 1].x; py[i - 1] = points[i - 1].y; }
            return geometry.calcGeometriaPolilinea(px, py);
		}

		/// <summary>
		/// Restituisce l'indice del vertice a indicato dalle coordinate. 
		/// </summary>
		/// <param name="coords">Vertici del poligono.</param>
		/// <param name="x">Coordinata x del punto.</param>
		/// <param name="y">Coordinata y del punto.</param>
		/// <returns>Indice del vertice se il punto ei trova fisicamente su di esso.</returns>
		public int getIndexVertex(point3D [] coords, double x, double y, double eps)
		{
			coords = loadCoords(0);
			if(Equals(coords, null) || coords.Length == 0) return 0;

            for (int i = 1; i <= coords.Length; i++)
              {
                double dx = Math.Abs(coords[i - 1].x - x);
                double dy = Math.Abs(coords[i - 1].y - y);
                if(dx <= eps && dy <= eps) return i;
              }

			return 0;
		}

		/// <summary>
		/// Restituisce l'indice del vertice piu' vicino a un punto. 
		/// </summary>
		/// <param name="coords">Vertici del poligono.</param>
		/// <param name="x">Coordinata x del punto.</param>
		/// <param name="y">Coordinata y del punto.</param>
		/// <returns>Indice del vertice piu' vicino.</returns>
		public int getNearestVertex(point3D [] coords, double x, double y)
		{
			coords = loadCoords(0);
			if(Equals(coords, null) || coords.Length == 0) return 0;
			point3D pt = new point3D(x, y, 0);
			int pos = 1;
			double d = geometry.getDist(pt, coords[0], true);
			for(int i = 2; i <= coords.Length; i++)
			{
				double d1 = geometry.getDist(pt, coords[i - 1], true);
				if(d1 < d) { d = d1; pos = i; }
			}
			return pos;
		}

        /// <summary>
        /// Restituisce l'indice del vertice piu' vicino a un punto. 
        /// </summary>
        /// <param name="coords">Vertici del poligono.</param>
        /// <param name="x">Coordinata x del punto.</param>
        /// <param name="y">Coordinata y del punto.</param>
        /// <param name="mode">Modo di provenienza delle coordinate:
        ///                    true, coordinate locali del rif; false, coordinate assolute da cad.</param>
        /// <returns>Indice del vertice piu' vicino.</returns>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            if (bLocal) return getNearestVertex(coords, x, y);
            csiObject obj = component.getDrawObject(mode.cadView);
            csiRifInfo rif = getRif(obj);
            return getNearestVertex(coords, x - rif.x, y - rif.y);
        }

        /// <summary>
        /// Restituisce la progressiva per il punto indicato. Fornendo la coppia di coordinate
        /// ne restituisce la sua progressiva relativa all’asse della direttrice. L’algoritmo restituisce un
        /// oggetto di tipo double.
        /// </summary>
        /// <param name="mode">Disegno tipo: viabilita'.</param>
        /// <param name="x">Ascissa del punto.</param>
        /// <param name="y">Ordinata del punto.</param>
        /// <param name="bLocal">true, riferimenti locali; false, riferimenti assoluti di cad.</param>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            double prog = 0;
            int i = getNearestVertex(mode, loadCoords(mode.drawmode), x, y, bLocal);
            if (i == 0) return prog;
            if (!bLocal)
            {
                csiRifInfo rif = getRif(component.getDrawObject(mode.cadView));
                x -= rif.x;
                y -= rif.y;
            }

            double dist = geometry.getDist(x, y, coords[i - 1].x, coords[i - 1].y);
            double ang = 0; 
            double angP = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, x, y);
            
            if (i == 1)
            {
                ang = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i].x, coords[i].y);
                prog = getProg(i, false) + dist * Math.Cos(angP - ang);
            }
            else if (i == getNumVertex())
            {
                ang = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i - 2].x, coords[i - 2].y);
                prog = getProg(i, false) - dist * Math.Cos(angP - ang);
            }
            else
            {
                double d1 = geometry.getDist(x, y, coords[i - 2].x, coords[i - 2].y);
                double d2 = geometry.getDist(x, y, coords[i].x, coords[i].y);
                if(d2 < d1) ang = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i].x, coords[i].y);
                else ang = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i - 2].x, coords[i - 2].y);
                prog = getProg(i, false) + (d2 < d1 ? 1 : -1) * dist * Math.Cos(angP - ang);
            }
            return prog;
        }

		/// <summary>
		/// Dividi la direttrice in due parti attraverso il vertice.
		/// </summary>
		/// <param name="i">Numero del vertice.</param>
		public void splitByVertex(csiDrawMode mode, int i)
		{
			csiHECRASReach pos = (csiHECRASReach)clone();
			if(!Equals(pos, null))
			{
				pos.setDefault();
				pos.copyFrom(this);
				pos.coords = loadCoords(mode.drawmode);
				List<point3D> pts = new List<point3D>();
				for(int j = i; j <= pos.coords.Length; j++) pts.Add(new point3D(pos.coords[j - 1]));
				pos.saveCoords(mode.drawmode, pts.ToArray());
				component.addNewObject(pos);
				pts.Clear();
				for(int j = 1; j <= i; j++) pts.Add(new point3D(coords[j - 1]));
				saveCoords(mode.drawmode, pts.ToArray());
			}
		}
		
		/// <summary>
		/// Stabilisce se un punto e' un vertice iniziale.
		/// </summary>
		/// <param name="x">Coordinata x del punto.</param>
		/// <param name="y">Coordinata y del punto.</param>
		/// <returns>true se il vertice e' un estremo.</returns>
		public bool isStartVertex(double x, double y)
		{
			double eps = 0.01;
			coords = loadCoords(0);
			if(Equals(coords, null) || coords.Length == 0) return false;
            if (Math.Abs(coords[0].x - x) > eps || Math.Abs(coords[0].y - y) > eps) return false;
			return true;
		}

		/// <summary>
		/// Stabilisce se un punto e' un vertice finale.
		/// </summary>
		/// <param name="x">Coordinata x del punto.</param>
		/// <param name="y">Coordinata y del punto.</param>
		/// <returns>true se il vertice e' un estremo.</returns>
		public bool isEndVertex(double x, double y)
		{
			double eps = 0.01;
			coords = loadCoords(0);
			if(Equals(coords, null) || coords.Length == 0) return false;
            if (Math.Abs(coords[coords.Length - 1].x - x) > eps || Math.Abs(coords[coords.Length - 1].y - y) > eps) return false;
			return true;
		}

        /// <summary>
		/// Restituisce la rotazione Z rispetto ad un vertice. (pos: 0, primo angolo non nullo; 1, prima; 2, dopo; 3, differenza)
		/// </summary>
		/// <param name="i">Indice del vertice.</param>
		/// <param name="pos">Angolo da restituire.</param>
		public double getRotZVertex(int i, int pos)
		{
			double rot1 = 0;
			double rot2 = 0;
			if(Equals(coords, null)) coords = loadCoords(0);
			if(i > 1 && coords.Length >= i) rot1 = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x)*180/Math.PI;
			if(i < coords.Length) rot2 = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x)*180/Math.PI;
            if (pos == 0)
			{
				if(rot1 != 0) return rot1;
				else if(rot2 != 0) return rot2;
			    else return 0;
			}
			else if(pos == 1) return rot1;
			else if(pos == 2) return rot2;
			else if(pos == 3) return rot2 - rot1;
			return 0;
		}

		/// <summary>
		/// Restituisce il primo vertice.
		/// </summary>
		/// <returns>Primo vertice.</returns>
		public point3D getFirstVertex()
		{
			if(Equals(coords, null)) coords = loadCoords(0);
			if(Equals(coords, null)) return null;
			return coords[0];
		}

        /// <summary>
        /// Restituisce l'ultimo vertice.
        /// </summary>
        /// <returns>Ultimo vertice.</returns>
        public point3D getLastVertex()
        {
            if (Equals(coords, null)) coords = loadCoords(0);
            if (Equals(coords, null)) return null;
            return coords[coords.Length - 1];
		}

		/// <summary>
		/// Restituisce il vertice indicato.
		/// </summary>
		/// <return>Punto.</return>
		public point3D getVertex(int i)
		{
			if(Equals(coords, null)) coords = loadCoords(0);
			if(Equals(coords, null)) return null;
			return coords[i - 1];
		}

		/// <summary>
		/// Numero dei vertici.
		/// </summary>
		/// <returns></returns>
		public int getNumVertex()
		{
			if(Equals(coords, null)) coords = loadCoords(0);
			if(Equals(coords, null)) return 0;
			return coords.Length;
		}

		/// <summary>
		/// Fornisce informazioni aggiuntive dopo l'allargamento dei vertici.
		/// </summary>
		/// <param name="numVertexBefore">Numero dei vertici prima dell'allargamento.</param>
		public virtual void onExpandVertex(int numVertexBefore)
		{}

		/// <summary>
		/// Allarga la viabilita' raddoppiando i vertici.
		/// </summary>
		public void expandVertex()
		{
			List<point3D> pts = new List<point3D>();
			coords = loadCoords(0);
			int numVertexBefore = coords.Length;
			for(int i = 1; i <= coords.Length; i++)
			{
				if(i < coords.Length)
				{
					point3D p1 = coords[i - 1];
					point3D p2 = coords[i];
					point3D pt = new point3D((p1.x + p2.x) / 2.0, (p1.y + p2.y) / 2.0, (p1.z + p2.z) / 2.0);
					pts.Add(p1); pts.Add(pt);
				}
				else pts.Add(coords[i - 1]);
			}
			saveCoords(0, pts.ToArray());
			onExpandVertex(numVertexBefore);
		}
			
		/// <summary>
		/// Calcola la progressiva del vertice indicato.
		/// </summary>
		/// <param name="v">Indice del vertice.</param>
		/// <param name="b3D">b3D true, calcolo 3D.</param>
		/// <returns>Progressiva del vertice.</returns>
		public double getProg(int v, bool b3D)
		{
			double prog = 0;
			if(Equals(coords, null)) coords = loadCoords(0);
			for(int i = 1; i <= coords.Length; i++)
			{
				if(i > 1) prog = prog + geometry.getDist(coords[i - 1], coords[i - 2], b3D);
				if(i == v) break;
			}
			return prog;
		}

		/// <summary>
		/// Calcola il vertice corrispondente alla progressiva data.
		/// </summary>
		/// <param name="prog">Progressiva.</param>
		/// <param name="b3D">b3D true, calcolo 3D.</param>
		/// <returns>Vertice corrispondente alla progressiva data.</returns>
		public int getVertexByProg(double prog, bool b3D)
		{
			double l = 0;
			for(int i = 1; i <= coords.Length; i++)
			{
				if(i > 1) l = l + geometry.getDist(coords[i - 1], coords[i - 2], b3D);
				if(Math.Abs(prog - l) < geometry.PREC) return i;
			}
			return 0;
		}

		/// <summary>
		/// Calcola il punto appartenete alla direttice in corrispondenza della progressiva data.
		/// </summary>
		/// <param name="prog">Progressiva.</param>
		/// <param name="b3D">b3D true, calcolo 3D.</param>
		/// <returns>Punto a quotatura zero.</returns>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double l = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) l = l + geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (l - prog > 0)
                {
                    double fdist1 = prog - getProg(i - 1, b3D);
                    point3D pt = new point3D(0, 0);
                    double rotz = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);
                    pt.x = coords[i - 2].x + fdist1 * Math.Cos(rotz);
                    pt.y = coords[i - 2].y + fdist1 * Math.Sin(rotz);
                    return pt;
                }
            }
            return new point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y, 0);
        }

		/// <summary>
		/// Restituisce una lista delle direttrici aventi come estremi questi punto.
		/// </summary>
		/// <param name="elements">Elementi da esaminare.</param>
		/// <param name="pt">Punto.</param>
		/// <param name="prec">Precisione di visualizzazione.</param>
		/// <param name="excludeName"></param>
		/// <returns>La stringa che rappresenta se il punto è un estremo o no.</returns>
		public static string [] getConvergentElements(csiObject [] elements, point3D pt, double prec, string excludeName)
		{
			List<string> lConvergent = new List<string>();
			if(!Equals(elements, null))
			{
				for(int i = 1; i <= elements.Length; i++)
				{
					csiElement elem = (csiElement)elements[i - 1];
					if(elem.Nome.Equals(excludeName)) continue;
					elem.coords = elem.loadCoords(0);
					if(elem.coords[0].Equal2D(pt, prec)) lConvergent.Add("I." + elem.getName());
					else if(elem.coords[elem.coords.Length - 1].Equal2D(pt, prec)) lConvergent.Add("E." + elem.getName());
				}
			}
			return lConvergent.ToArray();
		}
		
		/// <summary>
		/// Restituisce il tipo su cui sono costruiti i vertici. E' normale per la progettazione
		/// ma in letture le classe potrebbe essere differente.
		/// </summary>
		/// <returns>Tipo dell'opera.</returns>
		public virtual int getTypeVertex()
		{
			return 154;
		}

		/// <summary>
		/// Crea i vertici relativi alla viabilita.
		/// </summary>
		public virtual void makeVertex()
		{
			csiRifInfo rif = getRif();
			coords = loadCoords(0);
			for(int i = 1; i <= coords.Length; i++)
			{
				csiVertice v = new csiVertice(component);
				v.createDataRow();
				v.setDefault();
				v.Tipologia = component.getDefaultTipologia(v.csiType()).Nome;
				v.Link = getLink();
				v.LinkPos = i.ToString();
				v.Nome = Name + "." + i.ToString();
				v.X = (rif.x + coords[i - 1].x) / 100;
				v.Y = (rif.y + coords[i - 1].y) / 100;
				component.addNewObject(v);
			}
		}
		
		/// <summary>
		/// Introduce i vertici in tabella e li mostra (equivalente ad update).
		/// </summary>
		public virtual void showVertex()
		{
			csiActionCommand cmd = new csiActionCommand(component, this);
			cmd.cmd = 1;
			cmd.ot_type = getTypeVertex();
			cmd.title = "Vertici di " + objectName() + "." + Name;
			component.handleCommand(cmd);
		}

		/// <summary>
        /// Disegna i vertici.
        /// </summary>
        /// <param name="mode">Modalita' di elaborazione.</param>
        /// <param name="bOnlyInternal">Se e' true visualizza soltanto i vertici interni.</param>
		public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
		{
			int n = component.getDataCount(getTypeVertex());
			if(n <= 1) return;
			int i = 1;
			int j = n;
			if(bOnlyInternal) { i = 2; j = n - 1; }
			for(int k = i; k <= j; k++) ((csiVertice)(component.getObject(getTypeVertex(), k))).draw(mode);
		}

		/// <summary>
        /// Serve per localizzare esattamente l'indirizzo.
        /// </summary>
        /// <returns>Coordinate del punto base.</returns>
        public override point3D getBasePoint()
        {
            return new point3D(X, Y, Z);
        }

        /// <summary>
        /// Aggiornamento di eventuali quantita' derivate al cambiamento del punto di appoggio.
        /// </summary>
        public virtual void OnChangeBasePoint()
        {
            UpdateDraw = true;
        }

        /// <summary>
        /// Restituisce i bounds del poligono.
        /// </summary>
        /// <returns>Bounds.</returns>
        public double[] getBounds()
        {
            double[] bounds = new double[4] { 1E+10, 1E+10, -1E+10, -1E+10 };
            this.coords = loadCoords(0);
            foreach (point3D pt in this.coords)
            {
                if (pt.x < bounds[0]) bounds[0] = pt.x;
                if (pt.x > bounds[2]) bounds[2] = pt.x;
                if (pt.y < bounds[1]) bounds[1] = pt.y;
                if (pt.y > bounds[3]) bounds[3] = pt.y;
            }
            return bounds;
        }
        
        /// <summary>
		/// Aggiornamento di eventuali quantita' derivate al cambiamento del punto base.
		/// </summary>
		/// <param name="fromPt">Punto di riferimento iniziale.</param>
		/// <param name="toPt">Punto finale.</param>
		public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            UpdateDraw = true;
        }

        /// <summary>
        /// Name of the reach.
        /// </summary>
        [Description("Name")]
        [Category(catGeneral)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Name
        {
            get { return getVarS("Name"); }
            set { setVar("Name", value); }
        }

        /// <summary>
        /// Name of the river
        /// </summary>
        [Description("River")]
        [Category(catGeneral)]
        public string River
        {
            get { return getVarS("River"); }
            set { setVar("River", value); }
        }

        ///<summary>
        /// Length of the pipe
        ///</summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Length")]
        [Description("Length of the pipe")]
        [Category(catGeneral)]
        public double Length
        {
            get { return getVarD("Length"); }
            set { setVar("Length", value); }
        }

        /// <summary>
		/// Coordinata X del punto base della polilinea relativa al rif.
		/// </summary>
		[SdMAttribute(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
		public double X
		{
			get 
            { 
                if(Equals(coords, null)) coords = loadCoords(0); 
                if(Equals(coords, null)) return 0;
                if(coords.Length == 0) return 0;
                return coords[0].x;
            }
			set
			{
                if (Equals(coords, null)) coords = loadCoords(0);
                if (Equals(coords, null)) return;
                if (coords.Length == 0) return;
				double diff = (double)value - coords[0].x;
                foreach (point3D pt in coords) pt.x = pt.x + diff;
                saveCoords(0, coords);
				OnChangeBasePoint();
			}
		}

		/// <summary>
		/// Coordinata Y del punto base della polilinea relativa al rif.
		/// </summary>
		[SdMAttribute(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
		public double Y
		{
			get 
			{ 
                if(Equals(coords, null)) coords = loadCoords(0); 
                 if(Equals(coords, null)) return 0;
                if(coords.Length == 0) return 0;
                return coords[0].y;
			}
			set
			{
                if (Equals(coords, null)) coords = loadCoords(0);
                if (Equals(coords, null)) return;
                if (coords.Length == 0) return;
                double diff = (double)value - coords[0].y;
                foreach (point3D pt in coords) pt.y = pt.y + diff;
                saveCoords(0, coords);
				OnChangeBasePoint();
			}
		}

		/// <summary>
		/// Coordinata Z del punto base della polilinea relativa al rif.
		/// </summary>
		[Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
		public double Z
		{
			get 
			{ 
                if(Equals(coords, null)) coords = loadCoords(0); 
                if(Equals(coords, null)) return 0;
                if(coords.Length == 0) return 0;
                return coords[0].z;
			}
			set
			{
                if (Equals(coords, null)) coords = loadCoords(0);
                if (Equals(coords, null)) return;
                if (coords.Length == 0) return;
                double diff = (double)value - coords[0].z;
                foreach (point3D pt in coords) pt.z = pt.z + diff;
                saveCoords(0, coords);
				OnChangeBasePoint();
			}
		}

        /// <summary>
		/// Restituisce una stringa con le coordinate assolute del punto base.
		/// </summary>
		[SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Coordinate assolute del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        [Browsable(false)]
		public string PuntoBase
		{
			get
			{
				csiRifInfo rif = getRif();
				csiRifInfo ri2 = getRif(rif.x + X, rif.y + Y);
				double px = ri2.x + X;
				double py = ri2.y + Y;
				double pz = ri2.z + Z;
				string sxy = "(" + px.ToString("0.00") + "," + py.ToString("0.00") + "," + pz.ToString("0.00") + ")";
				return sxy;
			}
		}

		/// <summary>
        /// Array delle coordinate dei vertici.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Coordinate")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        [Json(true)]
        public point3D[] Coordinate
        {
            get { return loadCoords(0); }
        }

        #region Commands and Tasks
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			if(key.Equals("Divide")) 
			{
				if(getNumVertex() < 3) { csiActionCommand.ShowMessage(this.component, this, "Impossibile dividere elemento con meno di tre vertici"); return true; }
				if(!param3.Equals(""))
				{
					// ascissa, ordinata
					string [] sl = param3.Split(';');
					if(sl.Length == 2)
					{
						int v = getNearestVertex(coords, Convert.ToDouble(sl[0]), Convert.ToDouble(sl[1]));
						if(v >= 1) { splitByVertex(((IEdsCADView)sender).getCsiDrawMode(), v); return true; } 
					}
				    return true;
                }
			}
			else
			{
			    if (action == 99)
			    {
				    return false;
			    }
			    else if(action == -1)		    // modificato contorno da editor
			    {
				    setVar("Coordinate", param3);
				    coords = null;
				    return true;
			    }
			    else if(action == -2)		    // infittisce vertici
			    {
				    expandVertex(); 
				    csiActionCommand.Redraw(component, sender, csiType(), ID, false);
				    return true;
			    }
			    else if(action == -3)		    // inverte vertici
			    {
				    invertVertex(); 
				    csiActionCommand.Redraw(component, sender, csiType(), ID, false);
				    return true;
			    }
                else if (action == -4)		    // crea vertici
                {
                    component.clearData(getTypeVertex());
                    makeVertex();
                    showVertex();
                    return true;
                }
            }
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		
		/// <summary>
		/// Disegna la viabilta'
		/// </summary>
		/// <param name="mode">Disegno tipo (in questo caso viabilita').</param>
		public override void draw(csiDrawMode mode)
		{
			csiObject obj = component.getDrawObject(mode.cadView);			// usa questa info nel proseguo
			mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
			string s = mode.cadView.changeLayer(getLayerName(mode));
			component.drawReferences(mode, getLink());
			if(mode.drawmode == 0)
			{
				csiRifInfo rif = getRif(obj);
				csiShape2D shape = getShape2D(mode, rif);
				if(!Equals(shape, null)) shape.draw(mode.cadView);  
            }
            mode.cadView.changeLayer(s);
		}
		#endregion
	}
}
