using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
   /// <summary>
   /// Sollevamento
    /// </summary>  
   public class zenlelixSollevamento : zenlelixFacilityPart
   {
        const string catImpianto = "I) Impianto";

        public static zenlelixTerritorio territorio;

        #region "Costructor"

        public zenlelixSollevamento(zenlelixComponent component) :
            base(component)
        {
        }
        public zenlelixSollevamento(zenlelixComponent component, int index) :
            base(component)
        {
            init();
        }

        public zenlelixSollevamento(zenlelixComponent component, int index, bool bInit) :
            base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(this.zenlelixType()));
            Nome = component.getNextName(this.zenlelixType(), "S");
        }

        public override void init()
        {
            base.init();
            zenlelixComponent c = component;
            if (territorio == null) territorio = (zenlelixTerritorio)c.getTerritorio();
            updateLink();
        }


        #endregion
        #region "Get Properties info"

        public override string objectName()
        {
            return "Sollevamento";
        }

        public override string objectListName()
        {
            return "Sollevamento";
        }

        public override int zenlelixType()
        {
            return 173;
        }

       public override int zenlelixParent()
        {
            return 113;
        }

       public override string[] zenlelixParentRelation()
        {
            return new string[] { "$ID", "1" };
        }


        public override int getIcon(int mode)
        {
            return 300;
        }

        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("Pompa")) return "Pompe";
            else
                if (tipo.Equals("Mandata")) return "Tubazioni";
            return base.getDefaultClass(tipo);
        }

       #endregion
        #region "Funzioni statiche"

        static public string getLabelPosizione(zenlelixProduct e)
        {
            string l = "isolato";
            if (e.Link.Contains(";"))
            {
                string[] parent = e.Link.Split(';');
                l = "confluenza di: ";
                for (int i = 1; i <= parent.Length; i++)
                {
                    zenlelixObject obj = zenlelixObjectLink.getZenlelixObject(e.component, parent[i - 1]);
                    if (!Object.Equals(obj, null))
                    {
                        l = l + obj.objectName() + " " + obj.getVarS("Nome");
                        if (i < parent.Length) l = l + ",";
                    }
                }
            }
            else
                if (!e.Link.Equals(""))
                {
                    zenlelixObject obj = zenlelixObjectLink.getZenlelixObject(e.component, e.Link);
                    if (!Object.Equals(obj, null))
                    {
                        l = obj.objectName() + " " + obj.getVarS("Nome");
                        string p = zenlelixObjectLink.getPos(e.component, e.Link);
                        if (p.Equals("I")) l = "Estremo iniziale di " + l;
                        else
                            if (p.Equals("E")) l = "Estremo finale di " + l + "(?)";
                    }
                }
            return l;
        }

        /// <summary>
        /// Object properties to not show in Property Grid
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> x = new List<string>(base.getHideProperties());
            x.AddRange(new string[] {
              "Tipologia","Zw","rotX","rotY","ribalta" });
            return x.ToArray();
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            string tip = "Sollevamento " + Nome;
            if (!Disabilitato) tip = tip + "\r\nPompa: " + Pompa.Descrizione;
            else tip += "\r\nDISABILITATO";
            if (Link.Equals("")) tip = tip + "\r\n(isolato)";
            return tip;
        }
        #endregion
        #region "Functions"
        static public zenlelixSollevamento add(zenlelixComponent component, string Nome,
          double x, double y, double z)
        {
            zenlelixSollevamento p = new zenlelixSollevamento(component, 0);
            p.createDataRow();
            p.setDefault();
            if (!Nome.Equals("")) p.Nome = Nome;
            p.X = x; p.Y = y; p.Z = z;
            component.addNewObject(p);
            return p;
        }
        #endregion
        #region "Graph"
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            return zenlelixRappresentazionePunto.newGraphObject(this, req);
        }

        public override bool setLocation(zenlelixDrawMode mode,
          double X, double Y, double Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            zenlelixRappresentazionePunto.setLocation(this, mode, X, Y, Z);

            findElements();

            return true;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            return zenlelixRappresentazionePunto.getShape2D(this, mode, rif);
        }

        public override void draw(zenlelixDrawMode mode)
        {
            if (!Link.Equals("") && !Link.Equals("0") &&
                !LinkPos.Equals("") && !LinkPos.Equals("0") &&
                Object.Equals(mode.parent, null)) return;
            zenlelixObject rif = component.getDrawObject(mode.cadView);
            string layerName = getLayerName(mode);
            mode.cadView.addLayer(layerName, zenlelixColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(layerName);
            component.drawReferences(mode, getLink());
            if (mode.drawmode == 0/*2D*/)
            {
                zenlelixShape2D s2d = getShape2D(mode, null);
                if (!Object.Equals(s2d, null))
                    s2d.draw(mode.cadView);
            }
            else
                if (mode.drawmode == 1 /*3D*/) zenlelixRappresentazionePunto.draw3D(this, mode);
            else
                if (mode.drawmode == 2/*PROFILO*/)
            {
                drawProfilo(mode, rif.getChildRif(this));
            }
            mode.cadView.changeLayer(oldLayer);
        }

        public void drawProfilo(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            double x = 0;
            point3D pto = null;
            string tip = getTooltip(mode);
            zenlelixEMTrasporto par = null;

            if (LinkPos.Equals(""))
            {
                if (Link.Equals("")) return;
                string[] parent = Link.Split(';');
                double zmin = +1E9, zmax = -1E9;
                foreach (string s in parent)
                {
                    zenlelixProduct element = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, s);
                    if (Object.Equals(element, null))
                    {
                        continue;
                    }
                    par = (zenlelixEMTrasporto)element;
                    element.coords = element.loadCoords(mode.drawmode);
                    string pos = zenlelixObjectLink.getPos(component, s);
                    if (pos.Equals("I"))
                    {
                        if (par != null &&
                            element.coords[0].z < zmin) zmin = element.coords[0].z;
                        if (par != null &&
                            element.coords[0].z > zmax) zmax = element.coords[0].z;
                    }
                    else
                        if (pos.Equals("E"))
                    {
                        if (par != null &&
                            element.coords[element.coords.Length - 1].z < zmin) zmin = element.coords[element.coords.Length - 1].z;
                        if (par != null &&
                            element.coords[element.coords.Length - 1].z > zmax) zmax = element.coords[element.coords.Length - 1].z;
                    }
                }
                if (zmin == +1E9) zmin = 0;
                if (zmax == -1E9) zmax = 0;
                pto = new point3D(this.X, this.Y, zmax);
            }

            zenlelixEMTrasporto parx = null;
            var coordinate = new point3D[4];
            for (int k = 0; k < coordinate.Length; k++)
            { coordinate[k] = new point3D(0, 0, 0); }

            parx = par;



            double dx = this.getTipologia().Forma2D.getLunghezza(uSdM_L.m) * rif.sc;
            double dy = 1;
            if (parx != null) dy = parx.getTipologia().
                  Forma2D.getDiametro(uSdM_L.m);
            double zz = getRif(pto.x, pto.y).z;
            double X = rif.x + x * rif.sc; // centro asse della condotta
            double Y = rif.y + (zz - pto.z) * rif.sc2;
            double YD = rif.y + (zz - pto.z + dy) * rif.sc2;
            double Y1 = rif.y + zz * rif.sc2;

            coordinate[0].x = X - dx / 2;
            coordinate[0].y = Y;
            coordinate[1].x = X + dx / 2;
            coordinate[1].y = Y;
            coordinate[2].x = X + dx / 2;
            coordinate[2].y = Y1;
            coordinate[3].x = X - dx / 2;
            coordinate[3].y = Y1;
            mode.cadView.setTooltip(tip);
            mode.cadView.setLink(this.zenlelixType(), ID);
            mode.cadView.polyline3DStart(zenlelixColor.grey, "/", coordinate.Length);
            foreach (point3D p in coordinate)
                mode.cadView.polyline3DAdd(p.x, p.y, p.z);
            mode.cadView.polyline3DEnd(true);
        }

        public static zenlelixSollevamento find(zenlelixComponent component, int ot_type, point3D pt, double prec)
        {
            zenlelixObject[] list = component.getObjects(ot_type);
            if (!Object.Equals(list, null))
                for (int i = 1; i <= list.Length; i++)
                {
                    zenlelixSollevamento Sollevamento = (zenlelixSollevamento)list[i - 1];
                    double d = Math.Sqrt(Math.Pow(Sollevamento.X - pt.x, 2) + Math.Pow(Sollevamento.Y - pt.y, 2));
                    if (d < prec) return Sollevamento;
                }
            return null;
        }

        #endregion

        #region action command
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1 /*visualizza dettaglio*/)
            {
                if (!(ac.mode >1))
                    ac.columns = "Nome;Tipologia;Posizione;Pompab ";
            }
            return ac;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> l = base.getCommands();
            if (Object.Equals(l, null)) l = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac;
            ac = new zenlelixActionCommand(this.component, this);
            ac.bSend2obj = true;
            ac.cmd = l.Count + 1;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.icon = 461; //mago
            ac.ot_type = this.zenlelixType();
            ac.objID = this.ID;
            ac.title = "Aggiorna elementi collegati";
            ac.bRefreshView = false;
            l.Add(ac.title, ac);
            return l;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;
            string k = component.getCommandKey(this.getCommands(), action);
            if (k.StartsWith("Aggiorna"))
            {
                findElements();
                return true;
            }
            return false;
        }

        public override void updateLink()
        {
            if (Link.Contains(";"))
            {
                string Links = "";
                string[] parent = Link.Split(';');
                for (int i = 1; i <= parent.Length; i++)
                {
                    zenlelixObject obj = zenlelixObjectLink.getZenlelixObject(component, parent[i - 1]);
                    if (!Object.Equals(obj, null))
                    {
                        if (!Links.Equals("")) Links += ";";
                        Links += parent[i - 1];
                    }
                }
                Link = Links;
            }
            //solo quando c'è un parent specifico
            else if (!Link.Equals("") && Object.Equals(zenlelixObjectLink.getZenlelixObject(component, Link), null))
            {
                Link=LinkPos="";
            }
        }

        public void findElements()
        {
            Link = "";
            int prec = 1;
            point3D inizio = new point3D(this.X, this.Y, this.Z);
            zenlelixObject[] list = component.getObjects(115);
            if (!Object.Equals(list, null))
                for (int i = 1; i <= list.Length; i++)
                {
                    zenlelixProduct Pluviale = (zenlelixProduct)list[i - 1];
                    Pluviale.coords = Pluviale.loadCoords(0);
                    if (Pluviale.coords[0].Equal2D(inizio, prec))
                    {
                        if (Link.Equals("")) Link = Link + Pluviale.getLink() + ".I";
                        else Link = Link + ";" + Pluviale.getLink() + ".I";
                    }
                    else
                        if (Pluviale.coords[Pluviale.coords.Length - 1].Equal2D(inizio, prec))
                    {
                        if (Link.Equals("")) Link = Link + Pluviale.getLink() + ".E";
                        else Link = Link + ";" + Pluviale.getLink() + ".E";
                    }
                }
        }
        #endregion
        #region "Properties"

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public Double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); redraw(); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public Double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); redraw(); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public Double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); redraw(); }
        }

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
            get
            {
                string p = getLabelPosizione(this);
                return setVarS("Posizione", p);
            }
        }

        [DisplayName("Gruppo di pompaggio")]
        [Description("Tipologia del gruppo di pompaggio")]
        [Category(catImpianto)]
        [Editor(typeof(edsSelectObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public zenlelixTipologia Pompa
        {
            get
            {
                zenlelixTipologia l;
                string n = getVarS("Pompa");
                if ((n.Equals("") || n.Equals("0")) ||
                  n.Equals("(non assegnato)"))
                    l = (zenlelixTipologia)component.getObject(208);
                else
                    l = component.getTipologia(n, true);
                //imposta la categoria di default per le tipologie
                zenlelixTypeObject to = component.getTypeObject(208);
                to.defaultCategoriaTipologia = component.getTypeObject(this.zenlelixType()).defaultCategoriaTipologia;
                return l;
            }
            set
            {
                if (!Object.Equals(value, null))
                {
                    setVar("Pompa", value.getName());
                };
            }
        }

        [DisplayName("Condotta di mandata")]
        [Description("Tipologia della condotta di mandata")]
        [Category(catImpianto)]
        [Editor(typeof(edsSelectObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public zenlelixTipologia Mandata
        {
            get
            {
                zenlelixTipologia l;
                string n = getVarS("Mandata");
                if ((n.Equals("") || n.Equals("0")) ||
                  n.Equals("(non assegnato)"))
                    l = (zenlelixTipologia)component.getObject(208);
                else
                    l = component.getTipologia(n, true);
                //imposta la categoria di default per le tipologie
                zenlelixTypeObject to = component.getTypeObject(208);
                to.defaultCategoriaTipologia = component.getTypeObject(this.zenlelixType()).defaultCategoriaTipologia;
                return l;
            }
            set
            {
                if (!Object.Equals(value, null))
                {
                    setVar("Mandata", value.getName());
                };
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza mandata")]
        [Description("Lunghezza della condotta di mandata")]
        [Category(catImpianto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double LMandata
        {
            get
            {
                double a = getVarD("LMandata"); return a;
            }
            set { setVar("LMandata", value); }
        }


        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("DY mandata")]
        [Description("Perdita di carico della condotta di mandata")]
        [Category(catImpianto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DYMandata
        {
            get
            {
                double a = getVarD("DYMandata"); return a;
            }
            set { setVar("DYMandata", value); }
        }

        #endregion
   }
}
