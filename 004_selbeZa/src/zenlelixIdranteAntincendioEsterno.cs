using System;
using System.Collections.Generic;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Wordprocessing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    public class zenlelixIdranteAntincendioEsterno : zenlelixBuildingElement
    {
        #region Data
        private zenlelixTerritorio territorio = null;
        #endregion

        public zenlelixIdranteAntincendioEsterno(zenlelixComponent component):base(component)
        {
        }

        public zenlelixIdranteAntincendioEsterno(zenlelixComponent component, int index):base(component, index)
        {
            init();
        }

        public zenlelixIdranteAntincendioEsterno(zenlelixComponent component, int index, bool bInit):base(component,index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override void init()
        {
            base.init();
            territorio = (zenlelixTerritorio)component.getObject(113,1);
            updateLink();
        }

        public override string objectName()
        {
            //definito il nome dell'oggetto
            return "IdranteAntincendioEsterno";
        }

        public override string objectListName()
        {
            //definito il nome dell'oggetto
            return "IdranteAntincendioEsterno";
        }

        public override int zenlelixType()
        {
            return 571;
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
            return 1230;
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            string sTip = "Idrante " + Nome;
            if (Disabilitato) sTip += "(disabilitato)";
            sTip += "\r\nP=" + Pt.ToString("0.##") + " mH2O Q=" + Q.ToString("0.##") + " l/min";
            return sTip;
        }

        #region overload behaviors
        //----------------------------------------------------------------
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Coordinate" });
            if (ExtStrings.existsString(getExt(), "acq"))
                list.Add("Piano");
            if (getExt().Equals("firestop"))
                list.Add("Posizione");
            return list.ToArray();
        }

        public override bool hasDisableMode()
        {
            return true;
        }

        public override double getRotZ()
        {
            return 0;
        }

        public override zenlelixRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override zenlelixRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override bool isInPiano(zenlelixPiano piano)
        {
            return piano.getVarS("Nome").Equals(Piano) && piano.quota_pc == 0;
        }

        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta"))
                return "puntuale";
            else
                return "";
        }
        #endregion

        public override string getNewObjectName() { return "Crea idrante soprasuolo"; }
        public override string[] getNewObjectList() { return new string[] { "Crea idrante sottosuolo", "Crea idrante a muro", "Crea attacco mandata VV.F" }; }
        public override void onBeforeGraphCreate(zenlelixObject.zenlelixNewObjectRequest req)
        {
            if (req.ac.zenlelixObj != null)//set parametri
            {
                if (req.query.Equals("") || req.query.Contains("soprasuolo"))
                {
                    req.ac.zenlelixObj.setVar("Stile", "IdranteSoprasuolo");
                    req.ac.zenlelixObj.setVar("Tipologia", "Idrante soprasuolo-DN50-2x45");
                }
                else
                if (req.query.Equals("") || req.query.Contains("sottosuolo"))
                {
                    req.ac.zenlelixObj.setVar("Stile", "IdranteSottosuolo");
                    req.ac.zenlelixObj.setVar("Tipologia", "Idrante sottosuolo-DN50-2x45");
                }
                else
                if (req.query.Equals("") || req.query.Contains("muro"))
                {
                    req.ac.zenlelixObj.setVar("Stile", "IdranteMuro");
                    req.ac.zenlelixObj.setVar("Tipologia", "AttaccoVVF-2p-1idr");
                }
                else
                if (req.query.Equals("") || req.query.Contains("VV.F"))
                {
                    req.ac.zenlelixObj.setVar("Stile", "IdranteAttaccoVVF");
                    req.ac.zenlelixObj.setVar("Tipologia", "UNI45-25i");
                }
                //Disabilitato di default
                if (Qmin == 0) Qmin = 120;
                if (Pmin == 0) Pmin = 20;
                Disabilitato = true;
            }
        }

        public override bool setLocation(zenlelixDrawMode mode, double X, double Y, double Z, ref zenlelixObject.zenlelixNewObjectRequest req,int index)
        {
            //prendo il punto dl disegno
            zenlelixElement objParent = null;
            //il punto è relativo
            zenlelixObject cView = component.getDrawObject(mode.cadView);
            zenlelixRifInfo rif = null;
            if (mode.drawmode != 2)
            {
                rif = getRif(cView);
                setX(mode.drawmode, X - rif.x);
                setY(mode.drawmode, Y - rif.y);
            }
            //rimappo il punto di inserimento
            if (mode.drawmode == 4)//inizio ora seleziono la DOMUS!
            {
                if (cView.isSubClassOf("selbeZa.zenlelixImpianto"))
                {
                    //scelgo l'oggetto che mi interessa
                    zenlelixObject piani = component.getObject(400);
                    if (piani != null)
                    {
                        zenlelixObject piano = piani.selectObject("Z", Y);
                        if (piano != null)
                            Piano = piano.getVarS("Nome");
                    }
                }
            }
            else if (mode.drawmode == 0)
            {
                if (cView.zenlelixType() == 400)//se standard, guardiamo il piano
                {
                    Piano = cView.getVarS("Nome");
                }
            }

            //prendo entità geometriche vicino
            if (!Link.Equals("") && !Link.Equals("0") && LinkPos.Equals(""))
            {
                zenlelixObject obj = zenlelixObjectLink.getZenlelixObject(component, Link);
                objParent = (zenlelixElement)obj;
                if (objParent != null)
                {
                    LinkPos = zenlelixRappresentazioneMultiLinea.getIndexVertex(objParent, getX(mode.drawmode), getY(mode.drawmode), 10).ToString(); 
                    if (LinkPos.Equals("0"))
                        LinkPos = zenlelixRappresentazioneMultiLinea.getNearestVertex((zenlelixProduct)objParent, X, Y).ToString();
                }
            }
            else //cerco i collegamenti
            {
                findElements();
            }

            return true;
        }

        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
        {
            //modifico direttamente i valori delle coordinate
            zenlelixRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        //--------------------------------------------------------------------------
        //generatore della shape2D
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixTipologia tip = getTipologia();
            if (tip == null) return null;
            double scale = 1;
            string block = "nodo.dwg";
            zenlelixStile stile = component.getStile(Stile);
            if (stile != null)
            {
                if (stile.VistaPianta.Equals("Blocco"))
                {
                    block = stile.BloccoPianta;
                    scale = stile.ScalaBloccoPianta;
                }
            }
            zenlelixShape2D shape = new zenlelixShape2D(this);
            //creo elementi grafici dalla tipologia
            string tool = getTooltip(mode);
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0"))
            {
                zenlelixElement eParent = (zenlelixElement)mode.parent;
                point3D[] coords = eParent.loadCoords(mode.drawmode);
                int index = Convert.ToInt16(LinkPos);
                if (index <= zenlelixRappresentazioneMultiLinea.getNumVertex(eParent)) 
                {
                    X = coords[index - 1].x;
                    Y = coords[index - 1].y;
                    tool += "\r\n su vertice " + eParent.Nome + "." + LinkPos;
                }
                else//non disegno nulla
                    return null;
            }

            shape.setLink(zenlelixType(), ID);
            shape.setTooltip(tool);
            shape.setBlock(getFolderBlock(mode, block), scale, scale, 0, "");
            if (getRotZ() != 0) shape.rotate(component.getAlfaTXT(getRotZ()));
            shape.translate(getX(mode.drawmode), getY(mode.drawmode));
            //nel caso -- disegnare raggio di copertura
            if (Q > 0)
            {
                shape.fillmode = "SOLIDO";
                shape.fillcolor = zenlelixColor.acqua;
                shape.fillTrasparency = 50;
                shape.addCircle(0, 0, 20, PenStyle.solid, getLinkName() + "(20m)", zenlelixColor.acqua);
            }

            return shape;
        }

        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            _tipologia = getTipologia();
            zenlelixShape3D solid = _tipologia.getShape3D(mode,null);
            solid.setTooltip(getTooltip(mode));
            solid.setLink(zenlelixType(), ID);
            //il punto di inserimento è xyz
            //xyz= punto + quota terreno (form territorio)
            double qt = territorio.getZ(X, Y, uSdM.m, false);
            solid.translate(X, Y, qt + Z);
            
            return solid;
        }

        public override void draw(zenlelixDrawMode mode)
        {
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0") && mode.parent == null)
                return;//aspetto a disegnarlo
            //--------------------------
            // per domus imposto xc,yc di riferimento
            zenlelixObject cView = component.getDrawObject(mode.cadView);
            //imposto layer names-------------------------------------------------------------
            mode.cadView.addLayer(getLayerName(mode), zenlelixColor.foreground,0,true);
            string newLayerName = mode.cadView.changeLayer(getLayerName(mode));
            //creo il disegno---------------------------------
            component.drawReferences(mode,getLink());
            //------------------------------------------------
            //disegno mapping 2D/3D
            if (mode.drawmode == 0)//disegno in 2D
            {
                zenlelixRifInfo rif2D = getRif(cView);
                zenlelixShape2D definition2D = getShape2D(mode, rif2D);
                if (definition2D != null) definition2D.draw(mode.cadView);
            }
            else if (mode.drawmode == 1)
            {
                zenlelixRifInfo rif3D = getRif(cView);
                zenlelixShape3D definition3D = getShape3D(mode, rif3D);
                if (definition3D != null) definition3D.drawSolid(mode.cadView);
            }
            //-------------------------
            mode.cadView.changeLayer(newLayerName);
            return;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == (int)zenlelixActionCommand.evCommand.cmReportList)
            {
                if (ac.mode == (int)zenlelixActionCommand.evMode.cmDataListView)
                {
                    //nascondo colonne inutili
                    ac.columns = "Nome;Tipologia;Lunghezza;Disabilitato;Stile";
                }
            }
            return ac;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> list = base.getCommands();
            if (list == null)
                list = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac;
            zenlelixTipologia tip = getTipologia();
            if (tip != null)
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = (int)zenlelixActionCommand.evCommand.cmProperty;
                ac.ot_type = (int)tip.zenlelixType();
                ac.objID = tip.ID;
                ac.title = "Parametri apparecchiatura";
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                list.Add(ac.title, ac);
            }
            return list;
        }

        public override bool isEnabledInView(zenlelixObject view)
        {
            if (view.zenlelixType() == 400)//standard
                return ((zenlelixPiano)view).quota_pc == 0;
            else//admin (domus)
                return true;
        }

        public bool checkParentEMTrasporto(zenlelixObject objParent)
        {
            if (objParent == null)
                return false;
            if (objParent.GetType().IsSubclassOf(Type.GetType("selbeZa.zenlelixEMTrasporto")))
            {
                zenlelixEMTrasporto ptrasporto = (zenlelixEMTrasporto)objParent;
                if (ptrasporto.getTipoElementiInterni().Contains(zenlelixType()))
                    return true;
            }
            return false;
        }

        #region gestione assiomatica
        public void findElements()
        {
            Link = "";
            int tolleranza = 1;
            point3D point = getPoint(0);
            int[] types = new int[] { 573, 124 };
            for (int j = 1; j <= types.Length; j++)
            {
                zenlelixObject[] elements = component.getObjects(types[j - 1]);
                if (elements != null)
                {
                    for (int i = 1; i <= elements.Length; i++)
                    {
                        zenlelixElement ePipe = (zenlelixElement)elements[i - 1];
                        ePipe.coords = ePipe.loadCoords(0);
                        if (ePipe.coords[0].Equal2D(point, tolleranza))
                        {
                            if (Link.Equals(""))
                                Link += ePipe.getLink() + ".I";
                            else
                                Link += ";" + ePipe.getLink() + ".I";
                        }
                        else if (ePipe.coords[ePipe.coords.Length - 1].Equal2D(point, tolleranza))
                        {
                            if (Link.Equals(""))
                                Link += ePipe.getLink() + ".E";
                            else
                                Link += ";" + ePipe.getLink() + ".E";
                        }
                    }
                }
            }
        }

        public static string getLabelPosizione(zenlelixIdranteAntincendioEsterno e)
        {
            string sLabel = "isolato";
            if (e.Link.Contains(";"))
            {
                sLabel = "confluenza di: ";
                string[] gLink = e.Link.Split(';');
                for (int i = 1; i <= gLink.Length; i++)
                {
                    zenlelixObject o = zenlelixObjectLink.getZenlelixObject(e.component, gLink[i - 1]);
                    if (o != null)
                    {
                        sLabel += o.objectName() + " " + o.getVarS("Nome");
                        if (i < gLink.Length) sLabel += ",";
                    }
                }
            }
            else if (!e.Link.Equals("") && !e.LinkPos.Equals(""))
            {
                zenlelixObject o = zenlelixObjectLink.getZenlelixObject(e.component, e.Link);
                if (o != null)
                {
                    sLabel = o.objectName() + " " + o.getVarS("Nome") + " su vertice " + e.LinkPos;
                }
            }
            else if (!e.Link.Equals(""))
            {
                zenlelixObject o = zenlelixObjectLink.getZenlelixObject(e.component, e.Link);
                if (o != null)
                {
                    sLabel = o.objectName() + " " + o.getVarS("Nome");
                    string sPos = zenlelixObjectLink.getPos(e.component, e.Link);
                    if (sPos.Equals("I")) sLabel = "Estremo iniziale di " + sLabel;
                    else if (sPos.Equals("E")) sLabel = "Estremo finale di " + sLabel;
                }
            }
            return sLabel;
        }
        #endregion

        #region verifica

        public override zenlelixVerifica getVerifica(int mode)
        {
            string status = "";
            zenlelixVerifica verifica = new zenlelixVerifica("Verifica soddisfatta", true);
            if (!Disabilitato)
            {
                if (Math.Round(Q,2) < Math.Round(Qmin, 2)) status += "Q<Qmin";
                if (Math.Round(Pt, 2) < Math.Round(Pmin, 2)) status += " P<Pmin";
                if (!status.Equals(""))
                {
                    verifica.status = status;
                    verifica.bResult = false;//non passa
                }
            }
            return verifica;
        }
        #endregion
        public static string[] _ListofTipo = new string[] { "soprasuolo", "sottosuolo", "attacco mandata VV.F", "idrante a muro" };

        public void onChangeTipo()
        {
            if (Tipo.Equals(_ListofTipo[0]))
            {
                Qmin = 120;
                Stile = "IdranteSoprasuolo";
            }
            else if (Tipo.Equals(_ListofTipo[1]))
            {
                Qmin = 120;
                Stile = "IdranteSottosuolo";
            }
            else if (Tipo.Equals(_ListofTipo[2]))
            {
                Qmin = 0;
                Stile = "IdranteAttacco1VVF";
            }
            else if (Tipo.Equals(_ListofTipo[3]))
            {
                Qmin = 60;
                Stile = "IdranteMuro";
            }
        }

        #region Property
        [Description("Posizione nell'elemento proprietario"), Category("B) Posizione")][Browsable(false)]
        public string LinkPos { get{ return getVarS("LinkPos"); } set{ setVar("LinkPos", value);} }
        [Description("Posizione"), Category("B) Posizione")]
        //----
        public string Posizione { 
            get{ return setVarS("Posizione", getLabelPosizione(this)); } }

        [Description("Tipo di idrante"), Category("A) Generale")]
        //----
        [TypeConverter(typeof(objStringConverter))]
        //----
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { 
                setVar("Tipo", value); 
                onChangeTipo(); 
            }
        }

        private class objStringConverter : StringConverter
        {
            public override bool
            GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool
            GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }

        [SdM(uSdM.m, uSdM.ft)]//unità di misura
        [Description("Coordinata relativa X del punto base"), Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X { get { return getVarD("X"); } set { setVar("X", value); redraw(); } }
        
        [SdM(uSdM.m, uSdM.ft)]//unità di misura
        [Description("Coordinata relativa Y del punto base"), Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y { get { return getVarD("Y"); } set { setVar("Y", value); redraw(); } }

        [SdM(uSdM.m, uSdM.ft)]//unità di misura
        [Description("Coordinata relativa Z del punto base"), Category("B) Posizione"), FilterColorAttribute(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Z { get { return getVarD("Z"); } set { setVar("Z", value); redraw(); } }

        [SdM(uSdM.m, uSdM.m)]//unità di misura
        [Description("Quota del terreno"), Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
       public double qt { get { return getVarD("qt"); } }

        [SdM(uSdM.mca, uSdM.mca)]//unità di misura
        [Description("Pressione sul terreno"), Category("D) Calcolo"), FilterColorAttribute(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pt { get { return setVarD("Pt", H - qt); } }

        [SdM(uSdM.m, uSdM.ft)]//unità di misura
        [Description("Altezza piezometrica di carico"), Category("D) Calcolo"), FilterColorAttribute(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H { get { return getVarD("H"); } }

        [SdM(uSdM.litri_min, uSdM.litri_min)]//unità di misura
        [Description("Portata di erogazione"), Category("D) Calcolo"), FilterColorAttribute(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q { get { return getVarD("Q"); } }

        [SdM(uSdM.litri_min, uSdM.litri_min)]//unità di misura
        [Description("Portata di erogazione minima richiesta"), Category("D) Calcolo")]
        public double Qmin { get { return getVarD("Qmin"); }  set { setVar("Qmin", value); } }

        [SdM(uSdM.mca, uSdM.mca)]//unità di misura
        [Description("Pressione minima richiesta"), Category("D) Calcolo")]
        public double Pmin { get { return getVarD("Pmin"); } set { setVar("Pmin", value); } }

        [Description("Valore di K"), Category("D) Calcolo")]
        //----
        public double K { get { return setVarD("K", getTipologia().getParameter("Kidr")); } }
        #endregion
    }
}
