using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;
using System.Data.SqlClient;
using selneNor.core;
using selneNor.Data;
using selneNor.Data.DBManager;
using selneNor.Picture;
using selneNor.Web;
using selneNor.Utility;
using selneNor.Math;
using selneNor.Collections;
using selneNor.Geometry;
using selneNor.Geometry.DXF;
using selneNor.Common;
using selneNor.Controls;

namespace selneNor
{
    /// <summary>
    /// Scaricatore
    /// </summary>
    public class csiScaricatore : csiBuildingElement
        , ICsiInsert
        , ICsiPoint
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public csiScaricatore(csiComponent component) : base(component) { }
        /// <summary>
        /// Costruttore
        /// </summary>
        public csiScaricatore(csiComponent component, int index, bool bInit) : base(component, index) { init(); }

        /// <summary>
        /// Esegue le impostazioni predefinite
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            //----Tipologia predefinita
            copyFrom(component.getObject(csiType()));

            //----Imposto Nome
            Nome = component.getNextName(csiType(), "S");
        }

        /// <summary>
        /// Inizializza l'elemento
        /// </summary>
        public override void init()
        {
            base.init();
            if (territorio == null) territorio = component.getTerritorio();

            //----Aggiorno i link
            updateLink();
        }
        /// <summary>
        /// Restituisce il nome dell'oggetto (stringa fissa specifica per l'oggetto)
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "Scaricatore";
        }
        /// <summary>
        /// Restituisce il nome dell'oggetto per la lista
        /// </summary>
        /// <returns></returns>
        public override string objectListName()
        {
            return "Scaricatore";
        }
        /// <summary>
        /// Tipo di elemento
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 174;
        }
        /// <summary>
        /// Restituisce l'indice del tipo del padre
        /// </summary>
        /// <returns></returns>
        public override int csiParent()
        {
            return 113;
        }
        /// <summary>
        /// Restituisce la relazione tra un oggetto e il padre in forma [nomerelazione,valore]
        /// </summary>
        /// <returns></returns>
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };//preferibilmente ID!!!!!
        }
        /// <summary>
        /// Icona in visualizzazioni non grafiche
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 1166;
        }
        /// <summary>
        /// Restituisce il tooltip specifico per ogni tipo di disegno
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override string getTooltip(csiDrawMode mode)
        {
            string t = "Scaricatore " + Nome;
            if (!Disabilitato)
            {
                if (mode.viewmodeName.Contains("Modello") || mode.viewmodeName.Contains("Planimetria"))
                {
                    if (QScar.Equals(selviRen.FgnNet._ListofQScar[0]))//Qnota[mc/s]
                        t += "\r\nQ->" + Q.ToString("0.##") + " mc/s";
                    else if (QScar.Equals(selviRen.FgnNet._ListofQScar[1]))//%Q
                        t += "\r\nQ->" + Q.ToString("0.##") + " %Qp";
                    else if (QScar.Equals(selviRen.FgnNet._ListofQScar[2]))//kQn
                        t += "\r\nQ->" + Q.ToString("0") + " volte Qn";
                    else if (QScar.Equals(selviRen.FgnNet._ListofQScar[3]))//Qp-kQn
                        t += "\r\nQ->Qp-" + Q.ToString("0") + " volte Qn";
                }
                else if (mode.viewmodeName.Contains("idraulica"))
                    t += "\r\nQ->" + Qs.ToString("0.##") + "mc/s";
            }
            else
                t += "\r\nDISABILITATO";
            if (Link.Equals("")) t += "\r\n(isolato)";
            return t;
        }

        /// <summary>
        /// Restituisce il punto nelle coordinate
        /// </summary>
        /// <returns></returns>
        public override point3D getPoint()
        {
            return new point3D(X, Y, Z);
        }
        /// <summary>
        /// Restituisce il punto nelle coordinate
        /// </summary>
        /// <returns></returns>
        public override double getX()
        {
            return X;
        }
        /// <summary>
        /// Restituisce il punto nelle coordinate
        /// </summary>
        /// <returns></returns>
        public override double getY()
        {
            return Y;
        }
        /// <summary>
        /// Restituisce il punto nelle coordinate
        /// </summary>
        /// <returns></returns>
        public override double getZ()
        {
            return Z;
        }
        /// <summary>
        /// Imposta il punto nelle coordinate
        /// </summary>
        /// <returns></returns>
        public override void setX(double x)
        {
            X = x;
        }
        /// <summary>
        /// Imposta il punto nelle coordinate
        /// </summary>
        /// <returns></returns>
        public override void setY(double y)
        {
            Y = y;
        }
        /// <summary>
        /// Imposta il punto nelle coordinate
        /// </summary>
        /// <returns></returns>
        public override void setZ(double z)
        {
            Z = z;
        }

        /// <summary>
        /// Restituisce la posizione dell'oggetto
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static string getLabelPosizione(csiProduct e)
        {
            string res = "isolato";
            if (e.Link.Contains(";"))//confluenza di + elementi
            {
                string[] links = e.Link.Split(';');
                res = "confluenza di: ";
                for (int i = 1; i <= links.Length; i++)
                {
                    csiObject o = csiObjectLink.getCsiObject(e.component, links[i - 1]);
                    if (!Object.Equals(o, null))
                    {
                        res += o.objectName() + " " + o.getVarS("Nome");
                        if (i < links.Length) res += ",";
                    }
                }
            }
            else if (!e.Link.Equals(""))//vertice iniziale o finale di elemento
            {
                csiObject o = csiObjectLink.getCsiObject(e.component, e.Link);
                if (!Object.Equals(o, null))
                {
                    res = o.objectName() + " " + o.getVarS("Nome");
                    string sPos = csiObjectLink.getPos(e.component, e.Link);
                    if (sPos.Equals("I")) res = "Estremo iniziale di " + res;//vertice iniziale
                    else if (sPos.Equals("E")) res = "Estremo finale di " + res;//vertice finale
                }
            }
            return res;
        }

        /// <summary>
        /// Processa gli elementi di commando di directive ac
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode <= 1)
                    ac.columns = "Nome;Tipologia;Posizione;QScar";
            }
            return ac;
        }

        /// <summary>
        /// Restituisce le azioni possibili come stringa e bit
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dct = base.getCommands();
            if (Object.Equals(dct, null)) dct = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            //-----------aggiorna
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = dct.Count + 1;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.icon = 461;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Aggiorna elementi collegati";
            ac.bRefreshView = false;
            dct.Add(ac.title, ac);

            return dct;
        }

        /// <summary>
        /// Esegue l'azione del comando dell'oggetto
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;

            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.StartsWith("Aggiorna"))//aggiorna elementi collegati
            {
                findElements();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Crea la rappresentazione grafica dell'oggetto
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        /// <summary>
        /// Disegna CAD, punto X-Y
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);

            //----Aggiorno i link
            findElements();

            return true;
        }


        /// <summary>
        /// Pulisce l'eventuale confluenza di link
        /// </summary>
        public override void updateLink()
        {
            if (Link.Contains(";"))//confluenza di + elementi
            {
                string lc = "";
                string[] links = Link.Split(';');
                for (int i = 1; i <= links.Length; i++)
                {
                    csiObject o = csiObjectLink.getCsiObject(component, links[i - 1]);
                    if (!Object.Equals(o, null))
                    {
                        if (!lc.Equals("")) lc += ";";
                        lc += links[i - 1];
                    }
                }
                Link = lc;
            }
            else if (!Link.Equals(""))
            {
                csiObject o = csiObjectLink.getCsiObject(component, Link);
                if (Object.Equals(o, null))
                    Link = LinkPos = "";
            }
        }
        /// <summary>
        /// Trova l'elemento a cui è legato (estremità)
        /// </summary>
        public void findElements()
        {
            Link = "";
            point3D punto = getPoint();

            //----Trasporto i tubi
            csiObject[] objtrasp = component.getObjects(115);
            if (!Object.Equals(objtrasp, null))
            {
                for (int i = 1; i <= objtrasp.Length; i++)
                {
                    csiProduct o = (csiProduct)objtrasp[i - 1];
                    o.coords = o.loadCoords();
                    if (o.coords[0].Equal2D(punto, csiEMTrasporto.tolleranzaXYselezione))
                        if (Link.Equals("")) Link += o.getLink() + ".I";
                        else Link += ";" + o.getLink() + ".I";
                    else if (o.coords[o.coords.Length - 1].Equal2D(punto, csiEMTrasporto.tolleranzaXYselezione))
                        if (Link.Equals("")) Link += o.getLink() + ".E";
                        else Link += ";" + o.getLink() + ".E";
                }
            }
        }

        //----POSIZIONE------------------------
        /// <summary>
        /// Posizione nell'elemento proprietario
        /// </summary>
        [Description("Posizione nell'elemento proprietario")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }
        /// <summary>
        /// Posizione
        /// </summary>
        [Description("Posizione")]
        [Category("B) Posizione")]
        public string Posizione
        {
            get { return setVarS("Posizione", csiScaricatore.getLabelPosizione(this)); }
        }


        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("QScar"))
                {
                    return new TypeConverter.StandardValuesCollection(selviRen.FgnNet._ListofQScar);
                }
                return null;
            }
        }

        /// <summary>
        /// Tipologia portata da scaricare (Qnota[mc/s]:valore in [mc/s],%Q:valore in % sulla portata di pioggia in arrivo; kQn)
        /// </summary>
        [DisplayName("Tipo portata")]
        [Description("Tipo di portata scaricata")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        public string QScar
        {
            get { return getCheckString("QScar", selviRen.FgnNet._ListofQScar[0]); }
            set { setVar("QScar", value); }
        }
        /// <summary>
        /// Portata in ingresso da scaricare (mc/s,% o kQn) 
        /// </summary>
        [DisplayName("Quantità da scaricare")]
        [Description("-Qnota->valore in [mc/s]\r\n-%Q->valore in % sulla portata di pioggia in arrivo\r\n-kQn->numero di volte Qn\n-Qp-kQn->numero di volte Qn")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }
        /// <summary>
        /// Portata scaricata (mc/s)
        /// </summary>
        [DisplayName("Quantità scaricata")]
        [Description("")]
        [Category("D) Calcolo")]
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qs
        {
            get { return getVarD("Qs"); }//mc/s
        }
        /// <summary>
        /// Coordinata relativa X del punto base
        /// </summary>
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); redraw(); }
        }
        /// <summary>
        /// Coordinata relativa Y del punto base
        /// </summary>
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); redraw(); }
        }
        /// <summary>
        /// Coordinata relativa Z del punto base
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); redraw(); }
        }

        /// <summary>
        /// Territorio
        /// </summary>
        public static csiTerritorio territorio = null;

        #region Shape 2D e draw

        /// <summary>
        /// Restituisce la forma 2D dell'elemento
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }

        /// <summary>
        /// Disegna
        /// </summary>
        /// <param name="mode"></param>
        public override void draw(csiDrawMode mode)
        {
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0") && Object.Equals(mode.parent, null)) return;

            if (mode.drawmode == 0)
            {
                csiRappresentazionePunto.draw2D(this, mode);
            }
            else if (mode.drawmode == 1)
            {
                csiRappresentazionePunto.draw3D(this, mode);
            }
            else if (mode.drawmode == 2)//---disegna in CAD
            {
                mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
                string oldlayer = mode.cadView.changeLayer(objectName());
                csiObject grpo = component.getDrawObject(mode.cadView);
                csiRifInfo rif = grpo.getChildRif(this);
                drawProfilo(mode, rif);

                mode.cadView.changeLayer(oldlayer);
            }
        }


        /// <summary>
        /// Disegna il profilo
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        public void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            double shift = 0;

            //----Riferimento: punto del livello idraulico generale a cui riferire le quote
            // o punto della quota generale presa come linea di riferimento
            point3D pr = getPoint();

            string tooltip = getTooltip(mode);

            csiEMTrasporto otrasp = null;

            //----Posizione
            if (LinkPos.Equals(""))
            {
                if (Link.Equals("")) return;

                string[] links = Link.Split(';');

                //----Cerco la quota più bassa e quella più alta
                double minz = 1e+09;
                double maxz = -1e+09;
                foreach (string s in links)
                {
                    csiProduct o = (csiProduct)csiObjectLink.getCsiObject(component, s);
                    if (object.Equals(o, null)) { continue; }
                    otrasp = (csiEMTrasporto)o;
                    //----Carico coordinate
                    o.coords = o.loadCoords();

                    string sPos = csiObjectLink.getPos(component, s);
                    if (sPos.Equals("I"))//vertice iniziale
                    {
                        if (o.coords[0].z < minz) minz = o.coords[0].z;
                        if (o.coords[0].z > maxz) maxz = o.coords[0].z;
                    }
                    else if (sPos.Equals("E"))//vertice finale
                    {
                        if (o.coords[o.coords.Length - 1].z < minz) minz = o.coords[o.coords.Length - 1].z;
                        if (o.coords[o.coords.Length - 1].z > maxz) maxz = o.coords[o.coords.Length - 1].z;
                    }
                }
                if (minz == 1e+09) minz = 0;
                if (maxz == -1e+09) maxz = 0;
                pr = new point3D(X, Y, maxz);
            }

            //----Sagoma
            point3D[] pp = new point3D[4];
            pp[0] = new point3D(0, 0, 0);
            pp[1] = new point3D(0, 0, 0);
            pp[2] = new point3D(0, 0, 0);
            pp[3] = new point3D(0, 0, 0);

            double LL = getTipologia().Forma2D.getLunghezza(uSdM_L.m) * rif.sc;
            double dd = 1;
            if (!object.Equals(otrasp, null))
                dd = otrasp.getTipologia().Forma2D.getDiametro(uSdM_L.m);
            double z = getRif(pr.x * 100, pr.y * 100).z;
            double x0 = rif.x + shift * rif.sc;
            double y0 = rif.y + (z - pr.z) * rif.sc2;
            double y1 = rif.y + (z - pr.z + dd) * rif.sc2;
            double y2 = rif.y + (z) * rif.sc2;

            pp[0].x = x0 - LL / 2;
            pp[0].y = y0;
            pp[1].x = x0 + LL / 2;
            pp[1].y = y0;
            pp[2].x = x0 + LL / 2;
            pp[2].y = y2;
            pp[3].x = x0 - LL / 2;
            pp[3].y = y2;

            //----CREO I RETTANGOLONI
            mode.cadView.setTooltip(tooltip);
            mode.cadView.setLink(csiType(), ID);

            mode.cadView.polyline3DStart(csiColor.black, "/", pp.Length);
            foreach (point3D pt in pp)
                mode.cadView.polyline3DAdd(pt.x, pt.y, pt.z);
            mode.cadView.polyline3DEnd(true);
        }
        #endregion
    }
}
