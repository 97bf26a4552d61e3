/*
 * Models a wall opening that hangs from a parent element (a vano, type 407, or a muro, type 401)
 * through the "parent" variable; X holds its progressive distance along the parent and Z its
 * height. Instances are created by add (also used for each imported text line) or by
 * newGraphObject, and both start from the template returned by component.getObject(405, 0).
 * Drawing resolves its reference point from the parent; a redraw is handed to the parent. Step
 * moves go through getCommands and ExecuteAction, which match commands by title and shift X or Z
 * by the shared static steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// descrizione della classe AperturaVerticale
    /// </summary>
    public class csiAperturaVerticale:csiElement
    {
        // Statics
        // ottype 405
        public static double stepH = 20;		// incremento di spostamento Orizzontale
        public static double stepV = 20;		// incremento di spostamento Verticale
        public static double hDav = 100;		// altezza di davanzale

        /// <summary>
        /// Category name that groups the three profile properties (profile, steel, count) together
        /// in the property editor.
        /// </summary>
        public const string catProfilati = "P) Profilati";

        #region attributi
		#endregion

		#region costruttori e distruttori
        public csiAperturaVerticale(csiComponent component):base(component)
        {
        }

        public csiAperturaVerticale(csiComponent component, int index):base(component,index)
		{
		}

		public csiAperturaVerticale(csiComponent component, int index, bool bInit):base(component,index)
		{
		}
		#endregion

		#region pubbliche
        /// <summary>
        /// Order matters: base defaults come first, then the values of the object returned by
        /// component.getObject(csiType()) overwrite them, and only then is a fresh name taken so
        /// the copied Nome is replaced.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            // cambiamento 11 2008
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

		public override string objectName() 
		{
			return "AperturaVerticale";
		}

        public override string objectListName()
        {
            return "ApertureVerticali";
        }

        public override int csiType()
		{
            return 405;
		}

        public override string[] getHideProperties()
        {
            // Names of inherited properties hidden for this element; rotations and the flip flag
            // are not offered for a wall opening.
            return new string[] { "rotX", "rotY", "rotZ", "ribalta" };
        }

        /// <summary>
        /// Builds a multi-line tooltip: tipologia description (or Nome when there is none), then Z
        /// only when above zero, then X as "absolute/relative" only when the parent vano is the
        /// object shown in the view, then the profile count when set. Example: 4 profiles of NAME
        /// in STEEL give "4xNAME(STEEL)".
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string str = "";

            csiObject objParent = getParent();
            csiObject objView = component.getDrawObject(mode.cadView);

            csiTipologia tipologia = getTipologia();
            if (!object.Equals(tipologia, null))
                str = tipologia.Descrizione;
            else
                str = Nome;

            if (getZ(mode.drawmode) > 0)
                str += "\r\nZ=" + getZ(mode.drawmode).ToString("0.##") + "cm";

            //parent==view(vano)
            if (objParent.csiType() == 407 && objView.csiType() == objParent.csiType() && objView.ID == objParent.ID)
                str += "\r\nX=" + getX(mode.drawmode).ToString("0.##") + "/" + getXRel().ToString("0.##") + "cm";
            // The profile line appears only when all three profile values are set; a count of zero
            // or either name empty leaves it out.
            if (numProfilati > 0 && !TipologiaProfilato.Equals("") && !TipologiaAcciaio.Equals(""))
                str += "\r\n" + numProfilati.ToString() + "x" + TipologiaProfilato + "(" + TipologiaAcciaio + ")";

            return str;
        }

        public override int getIcon(int mode)
        {
            return 1199;
        }

        /// <summary>
        /// csiObj must be a csiAperturaVerticale, or the cast throws InvalidCastException;
        /// Posizione is read through the copy's getter, which recomputes it from the copy's own
        /// parent.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiAperturaVerticale copy = (csiAperturaVerticale)csiObj;
            setVar("Posizione", copy.Posizione);
        }

		public override csiRifInfo getRif()
		{
            // The reference frame is the one the parent hands to its children, so the opening's
            // coordinates are relative to its parent.
            return getParent().getChildRif();
		}

        /// <summary>
        /// The opening never redraws itself: the parent is redrawn when it is the object shown in
        /// this view, or when the view shows an object of another type. A view showing a different
        /// object of the parent's type redraws nothing.
        /// </summary>
        public override void redraw(csiDrawMode mode)
        {
            csiObject objView = component.getDrawObject(mode.cadView);
            csiObject parent = getParent();
            if (object.Equals(objView, null) || object.Equals(parent, null))
                return;

            if (objView.csiType() == parent.csiType() && objView.ID == parent.ID)	// il parent è la vista corrente
                parent.redraw(mode);
            else if (objView.csiType() != parent.csiType())
                parent.redraw(mode);
        }

        //parent: Vano
        public override void draw(csiDrawMode mode)
        {
            csiObject view = component.getDrawObject(mode.cadView);

            // Each opening draws on a layer named after objectName; the previous layer is saved so
            // it can be restored at the end.
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(objectName());

            csiRifInfo rif = getRif(view);
            if (mode.drawmode == 0)
            {
                csiObject obj = getParent();
                // In plan mode the reference from getRif(view) is replaced by the parent's, so the
                // segment (x1,y1)-(x2,y2) is offset by the parent's origin. Example: rif (500,200)
                // and x1=0,y1=0,x2=80,y2=0 draw from (500,200) to (580,200).
                rif = obj.getRif(view);

                mode.cadView.setTooltip(getTooltip(mode));
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.addLine(rif.x + this.x1, rif.y + this.y1, rif.x + this.x2, rif.y + this.y2);
            }
            else if (mode.drawmode == 1)
            {
                csiShape3D shape3D = getShape3D(mode, rif);
                if (!object.Equals(shape3D, null))
                    shape3D.drawSolid(mode.cadView);
            }
            mode.cadView.changeLayer(oldLayer);
        }

        // dx, dy in cm
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiObject parent = getParent();
            if (object.Equals(parent, null) || parent.csiType() != 407)
                return;

            csiVano vano = (csiVano)parent;
            point3D p = csiRappresentazioneMultiLinea.getPointByProg(vano, getX(mode.drawmode), false);
            p.x += dx;
            p.y += dy;
            setVar("X", csiRappresentazioneMultiLinea.getProgByPoint(vano, mode, vano.getX(mode.drawmode) + p.x, vano.getY(mode.drawmode) + p.y, true));
        }

        /// <summary>
        /// aggiunge una nuova instanza del componete inserendo le informazioni base
        /// </summary>
        /// <param name="component">componente a cui appartiene la porta</param>
        /// <param name="sender">oggetto a cui appartiene la porta (muro)</param>        
        /// <returns>oggetto inserito</returns>
        public static csiAperturaVerticale add(csiComponent component, csiObject sender, string tipo, double X, double Z, string Tipologia)
        {
            csiAperturaVerticale obj = (csiAperturaVerticale)component.getObject(405, 0);
            if (!object.Equals(obj, null))
            {
                obj.createDataRow();
                obj.setDefault();
                obj.setVar("parent", sender.getLink());
                obj.setVar("Posizione", ((csiProduct)sender).getLinkName());
                // Only a non-empty Tipologia overrides the default, so an imported line with an
                // empty second column keeps the template's tipologia.
                if (!Tipologia.Equals(""))
                    obj.setVar("Tipologia", Tipologia);
                obj.Tipo = tipo;
                obj.setVar("X", X);
                obj.setVar("Z", Z);
                // All variables are set before addNewObject, so the object is added already linked
                // to its parent and placed.
                component.addNewObject(obj);
            }
            return obj;
        }

        /// <summary>
        /// new
        /// </summary>
        /// <param name="req">richiesta di nuovo oggetto</param>
        /// <returns></returns>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // When the request has no parent, the object shown in the request's view becomes the
            // parent; it must be a csiProduct for the Posizione cast.
            if (object.Equals(req.objParent, null))
                req.objParent = component.getDrawObject(req.cadview);

            csiActionCommand aCmd = new csiActionCommand();
            aCmd.cmd = 8; // cambia/aggiungi oggetto corrente
            aCmd.target = req.cadview;
            // Prepared like add, but without X, Z or Tipo; command 8 hands the prepared object to
            // the component.
            aCmd.csiObj = component.getObject(csiType(), 0);
            aCmd.csiObj.createDataRow();
            aCmd.csiObj.setDefault();
            aCmd.csiObj.setVar("parent", req.objParent.getLink());
            aCmd.csiObj.setVar("Posizione", ((csiProduct)req.objParent).getLinkName());
            aCmd.ot_type = csiType();
            aCmd.component = component;
            // A non-null result from handleCommand makes this return false; only a null result
            // gives true.
            if (!object.Equals(component.handleCommand(aCmd), null))
                return false;
            return true;
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {       
            return "Aperture verticali(file aperture)|*.txt";
        }

        /// <summary>
        /// carica un file
        /// </summary>
        /// <param name="filename">path completo del file</param>
        /// <returns>valore di ritorno</returns>
        public override bool loadExternalData(string filename)
        {
            if (!filename.EndsWith(".txt"))
                return false;

            csiTerritorio territorio = component.getTerritorio();
            string line;
            int i = 0;
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            System.IO.StreamReader sr = new System.IO.StreamReader(filename);
            try
            {
            while ((line = sr.ReadLine()) != null)
            {
                // The counter includes blank, comment and skipped lines, so the progress label
                // matches the file's line numbers.
                i++;
                component.executeProcessLabel = "Caricamento dati " + i.ToString();
                if (line.Equals("") || line.StartsWith("#")) continue;
                string[] cols = line.Split(';');

                string varname;

                string Tipo = "Porta";
                string Tipologia = "porta80";
                double X = 0;
                double Z = 0;

                // Lines with fewer than four fields are skipped; a fifth field is optional and Z
                // defaults to 0.
                if (cols.Length < 4) continue;
                Tipo = cols[0];
                Tipologia = cols[1];
                varname = cols[2];
                X = Convert.ToDouble(cols[3]);
                if (cols.Length > 4)
                    Z = Convert.ToDouble(cols[4]);
                else
                    Z = 0;

                csiObject parent = null;
                // The prefix picks the parent type, vano 407 or muro 401, and the rest is matched
                // against Nome; example "Vano.Cucina" looks up a vano named "Cucina". Any other
                // prefix, or a name not found, skips the line.
                if (varname.StartsWith("Vano."))
                    parent = component.getObject(407, "Nome", varname.Substring(5));
                else if (varname.StartsWith("Muro."))
                    parent = component.getObject(401, "Nome", varname.Substring(5));

                if (parent != null)
                    add(component, parent, Tipo, X, Z, Tipologia);
            }
            }
            finally
            {
                sr.Close();
            }

            return true;
        }

        /// <summary>
        /// Gestisce le azioni possibili per l'oggetto
        /// </summary>
        /// <returns>dizionario con possibili azioni value=title</returns>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, so a base command with one of these titles would make
            // Add throw ArgumentException.
            System.Collections.Generic.Dictionary<string, csiActionCommand> aCmds = base.getCommands();
            if (object.Equals(aCmds, null))
                aCmds = new System.Collections.Generic.Dictionary<string, csiActionCommand>();

            csiActionCommand aCmd;

            aCmd = new csiActionCommand(component, this);
            aCmd.bSend2obj = true;
            // Numbers continue after the base commands: with two base commands, the four moves get
            // 3, 4, 5 and 6.
            aCmd.cmd = aCmds.Count + 1;
            aCmd.bRefreshView = false;
            aCmd.bCADView = true;
            aCmd.icon = 138;
            aCmd.ot_type = csiType();
            aCmd.objID = ID;
            aCmd.title = "Sposta avanti";
            aCmds.Add(aCmd.title, aCmd);

            aCmd = new csiActionCommand(component, this);
            aCmd.bSend2obj = true;
            aCmd.cmd = aCmds.Count + 1;
            aCmd.bRefreshView = false;
            aCmd.bCADView = true;
            aCmd.icon = 137;
            aCmd.ot_type = csiType();
            aCmd.objID = ID;
            aCmd.title = "Sposta indietro";
            aCmds.Add(aCmd.title, aCmd);

            aCmd = new csiActionCommand(component, this);
            aCmd.bSend2obj = true;
            aCmd.cmd = aCmds.Count + 1;
            aCmd.bRefreshView = false;
            aCmd.bCADView = true;
            aCmd.icon = 169;
            aCmd.ot_type = csiType();
            aCmd.objID = ID;
            aCmd.title = "Sposta in alto";
            aCmds.Add(aCmd.title, aCmd);

            aCmd = new csiActionCommand(component, this);
            aCmd.bSend2obj = true;
            aCmd.cmd = aCmds.Count + 1;
            aCmd.bRefreshView = false;
            aCmd.bCADView = true;
            aCmd.icon = 170;
            aCmd.ot_type = csiType();
            aCmd.objID = ID;
            aCmd.title = "Sposta in basso";
            aCmds.Add(aCmd.title, aCmd);

            return aCmds;
        }
        
		/// <summary>
		/// gestisce le azioni possibili per l'apertura
		/// </summary>
		/// <param name="sender">oggetto chiamante (edsCadView,edsTela,edsCCOMBO)</param>
		/// <param name="action">codice identificativo dell'azione</param>
		/// <param name="param1">parametro 1</param>
		/// <param name="param2">parametro 2</param>
		/// <param name="param3">parametro 3</param>
		/// <returns>true=ok , false=ko</returns>
		public override bool ExecuteAction(object sender, int action, int param1,int param2,string param3)
		{
			// The action code is turned back into the command title, and the branches below match
			// on that title, so titles here and in getCommands must stay in step.
			string nom = component.getCommandKey(getCommands(), action);
			
			if (nom.Contains("Sposta avanti"))
			{
				setVar("X",getX(0) + csiAperturaVerticale.stepH);
				// Redraw only when the sender's runtime type name is exactly "edsCADView"; any
				// other sender gets the value change with no redraw.
				if (sender.GetType().Name.Equals("edsCADView"))
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			}
			else if (nom.Contains("Sposta indietro"))
			{
				// X never goes below zero. When it is smaller than one step and the parent is a
				// vano, it wraps to the far end: perimeter times 100 minus the width. Example:
				// perimeter 12 and width 80 give X = 1200 - 80 = 1120.
				if (getX(0) >= csiAperturaVerticale.stepH)
					setVar("X", getX(0) - csiAperturaVerticale.stepH);
				else
					{
					setVar("X",0);
					csiObject parent = getParent();
					if (parent != null && parent.csiType() == 407)
						{
						csiVano vano = parent as csiVano;
						double L = vano.getPerimetro() * 100;
						setVar("X", L - getB());
					}
				}

				if (sender.GetType().Name.Equals("edsCADView"))
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			}
			else if (nom.Contains("Sposta in alto"))
			{
				setVar("Z",getZ(0) + csiAperturaVerticale.stepV);
				if (sender.GetType().Name.Equals("edsCADView"))
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			}
			if (nom.Contains("Sposta in basso"))
			{
				// Z below one step is left unchanged and nothing is redrawn, yet the action still
				// reports true.
				if (getZ(0) >= csiAperturaVerticale.stepV)
				{
					setVar("Z",getZ(0) - csiAperturaVerticale.stepV);
					if (sender.GetType().Name.Equals("edsCADView"))
						redraw(((IEdsCADView)sender).getCsiDrawMode());
				}
				return true;
			}

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public double getB()
        {
            // Width of the opening is the Lunghezza of the tipologia's 2D shape in cm; a missing
            // tipologia throws NullReferenceException here and in getH and Superficie.
            return getTipologia().Forma2D.getLunghezza(uSdM_L.cm);
        }

        public double getH()
        {
            return getTipologia().Forma2D.getLarghezza(uSdM_L.cm);
        }
        public double getProg()
        {
            return getX(0);
        }
        public void setCoord1(double x, double y)
        {
            setVar("x1", x);
            setVar("y1", y);
        }
        public void setCoord2(double x, double y)
        {
            setVar("x2", x);
            setVar("y2", y);
        }
        public void setCoordCenter(double x, double y)
        {
            setVar("xc", x);
            setVar("yc", y);
        }

        // posizione orizzontale relativa
        public double getXRel()
        {
            // Distance from the last perimeter vertex before X, rounded to two decimals. Example:
            // X=350 with that vertex at progressive 300 gives 50. It is 0 with no parent or when
            // the previous vertex is index 0; a parent that is not a vano makes the cast throw.
            double n = 0;
            csiVano vano = (csiVano)csiObjectLink.getCsiObject(component, this.parent);
            if (object.Equals(vano, null))
                return n;
            int iVertex = csiRappresentazioneMultiLinea.getPreviousVertexByProg(vano, getX(0), false);
            if (iVertex == 0)
                return n;
            double dd = vano.getProg(iVertex, false);
            n = getX(0) - dd;
            return Math.Round(n, 2);
        }

        public override string find(object sender, string varname, string value)
        {
            // Opens a list restricted to profile tipologie (categories under
            // "Materiali.Profilati."); cancelling yields an empty string, which clears the value.
            if (varname.Equals("TipologiaProfilato"))
            {
                csiTipologia tip = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista",
                                                                208, "Categoria LIKE 'Materiali.Profilati.%'", true,
                                                                component.getCmpArchivio("tipologie"), false);
                if (!object.Equals(tip, null))
                    return tip.Nome;
                else
                    return "";
            }
            // Same picker restricted to the "Materiali.Acciai" category for the steel grade.
            if (varname.Equals("TipologiaAcciaio"))
            {
                csiTipologia tip = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista",
                                                                208, "Categoria='Materiali.Acciai'", true,
                                                                component.getCmpArchivio("tipologie"), false);
                if (!object.Equals(tip, null))
                    return tip.Nome;
                else
                    return "";
            }


            // Any other variable keeps the value passed in.
            return value;
        }
        #endregion

		#region private
        #endregion

        #region proprieta'
		/// <summary>
		/// Tipo apertura verticale
		/// </summary>
		[Description("Tipo"),Category("A) Generale"),
		TypeConverter(typeof(objStringConverter))]
		public string Tipo 
		{
            // An unset or unlisted Tipo reads back as the first entry of the allowed list.
            get { return getCheckString("Tipo", Edifici._ListofTipoAperturaVerticale[0]); }
            set { setVar("Tipo", value); }
		}

		/// <summary>
		/// Proprieta' di sola lettura che restituisce la descrizione del muraturato a cui appartiene il vano
		/// </summary>  
		[Description("Posizione"),Category("B) Posizione")]
		public string Posizione 
		{
			get 
            {
                // Reading this property also writes it: the parent's link name, or "(non
                // assegnato)" without a parent, is stored back into Posizione every time.
                csiObject parent = getParent();
                if (!object.Equals(parent, null))
                    return setVarS("Posizione", parent.getLinkName());
                else
                    return setVarS("Posizione", "(non assegnato)");
            }
		}

        /// <summary>
        /// Superficie in mq
        /// </summary>  
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie"), Category("D) Calcolo"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Superficie
        {
            // Width times height, both in cm, converted to mq and stored on every read. Example: 80 x 210 gives 1.68.
            get { return setVarD("Superficie", getB() * getH() / 10000.0); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), DisplayName("Profilato")]
        [Description("Tipologia del profilato"),Category(catProfilati)]
        public string TipologiaProfilato
        {
            get { return getVarS("TipologiaProfilato"); }
            set { setVar("TipologiaProfilato", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), DisplayName("Acciaio")]
        [Description("Tipologia del profilato"),Category(catProfilati)]
        public string TipologiaAcciaio
        {
            get { return getVarS("TipologiaAcciaio"); }
            set { setVar("TipologiaAcciaio", value); }
        }

        [DisplayName("Numero di profilati"), Description("Numero di profilati totali nell'apertura: 2,4,6"), Category(catProfilati)]
        public int numProfilati
        {
            get 
            { 
                // Stored as given; the even counts in the description are not enforced here.
                return getVarI("numProfilati"); 
            }
            set { setVarI("numProfilati", value); }
        }

        [Browsable(false)]
        public double x1
        {
            // x1, y1, x2 and y2 are the segment end points written by setCoord1 and setCoord2 and
            // drawn in plan mode relative to the parent's reference.
            get { return getVarD("x1"); }
        }

        [Browsable(false)]
        public double y1
        {
            get { return getVarD("y1"); }
        }

        [Browsable(false)]
        public double x2
        {
            get { return getVarD("x2"); }
        }

        [Browsable(false)]
        public double y2
        {
            get { return getVarD("y2"); }
        }

        [Browsable(false)]
        public double xc
        {
            get { return getVarD("xc"); }
        }

        [Browsable(false)]
        public double yc
        {
            get { return getVarD("yc"); }
        }
        #endregion

        #region converter
        /// <summary>
        /// Turns Tipo into a closed drop-down: only the values from the allowed-types list can be
        /// chosen.
        /// </summary>
        private class objStringConverter : StringConverter
		{
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new TypeConverter.StandardValuesCollection(Edifici._ListofTipoAperturaVerticale);
				// Properties other than Tipo get no list.
				return null;
			}
		}
        #endregion
    }
}
