using System;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Classe che contiene i metodi generali per il disegno delle rappresentazioni di tipo punto
    /// </summary>
    public class csiRappresentazionePunto : csiRappresentazione
    {
        /// <summary>
        /// Blocco usato quando lo stile non ne assegna uno
        /// </summary>
        public static string defaultBlock = "nodo.dwg";
        public csiRappresentazionePunto(csiObject elem) : base(elem)
        {
        }

        /// <summary>
        /// Ritorna 0 in quanto non previsto
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override double getDx(csiDrawMode mode)
        {
            return 0;
        }

        /// <summary>
        /// Ritorna 0 in quanto non previsto
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override double getDy(csiDrawMode mode)
        {
            return 0;
        }

        /// <summary>
        /// Aggiunge alla request la Action Command adatta per la creazione guidata con disegno degli elementi di tipo punto
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="req"></param>
        /// <returns></returns>
        public static bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            if (req != null && req.query.Equals("Crea da entità"))
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = 123;
                req.ac.target = req.cadview;
                req.ac.ot_type = elem.csiType();
                req.ac.component = elem.component;
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onBeforeGraphCreate(req);
                if ( ! (elem.component.handleCommand(req.ac) == null )) return false; 
                else return true;
            }
            else if (req != null && req.query.Equals("Crea da layer"))
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = 135;
                req.ac.target = req.cadview;
                req.ac.ot_type = elem.csiType();
                req.ac.component = elem.component;
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onBeforeGraphCreate(req);
                if (!(elem.component.handleCommand(req.ac) == null)) return false;
                else return true;
            }
            else
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = 8;
                req.ac.target = req.cadview;
                req.ac.csiObj = elem.component.getObject(elem.csiType(), 0);
                req.ac.csiObj.createDataRow();
                req.ac.csiObj.setDefault();
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                req.ac.component = elem.component;

                if (req.ac != null && req.ac.csiObj != null)
                    req.ac.csiObj.onBeforeGraphCreate(req);

                //Se la funzione ritorna null il disegno e' andato a buon fine
                if (!(elem.component.handleCommand(req.ac) == null)) return false;
                else return true;
            }
        }

        /// <summary>
        /// Imposta la posizione dell'oggetto in cm
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <returns></returns>
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double X, double Y, double Z)
        {
            double udm = 1; //unita di misura in plant ed elevation
            double udm_sict = 1; //unita di misura per sict
            X = X / udm; Y = Y / udm; Z = Z / udm_sict;
            csiObject obj_zona = elem.component.getDrawObject(mode.cadView);
            csiRifInfo rif = elem.getRif(obj_zona);
            elem.setX(mode.drawmode, X - rif.x / udm);
            elem.setY(mode.drawmode, Y - rif.y / udm);
            elem.setZ(mode.drawmode, Z);
            return true;
        }

        /// <summary>
        /// Imposta le coordinate in cm considerando i riferimenti
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <returns></returns>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            csiObject obj_zona = elem.component.getDrawObject(mode.cadView);
            csiRifInfo rif = elem.getRif(obj_zona); //riferimenti locali
            coords = loadCoords(mode);
            coords[0].x = X[0] - rif.x;
            coords[0].y = Y[0] - rif.y;
            saveCoords(mode, coords);
            return true;
        }

        /// <summary>
        /// Metodo che sposta l'oggetto dalla sua posizione globale in base ai valori dx e dy
        /// (si utilizza generalmente nelle routine di drag dell'applicativo grafico)
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public static void moveLocation(csiProduct elem, csiDrawMode mode, double dx, double dy)
        {
            point3D curpos = new point3D(elem.getX(mode.drawmode), elem.getY(mode.drawmode), 0.0);
            point3D newpos = new point3D(curpos.x + dx, curpos.y + dy, 0.0);
            elem.setPoint(mode.drawmode, newpos);
            elem.OnChangeBasePoint(mode, curpos, newpos);
        }

        /// <summary>
        /// Metodo che restituisce il blocco del nodo generico
        /// Importante è che parta dalla cartella blocchi del progetto e guardi anche eventuali override
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        /// <returns></returns>
        public static csiShape2D getShape2D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            csiStile stl = elem.component.getStile(elem.getVarS("Stile"));
            string blockFile = defaultBlock;
            double blockScale = 1;
            if (stl != null)
            {
                if (mode.drawmode == 0)
                {
                    if (stl.VistaPianta.Equals("Blocco"))
                    {
                        blockFile = stl.BloccoPianta;
                        blockScale = stl.ScalaBloccoPianta;
                    }
                }
                else if (mode.drawmode == 4)
                {
                    if (stl.VistaSchema.Equals("Blocco"))
                    {
                        blockFile = stl.BloccoSchema;
                        blockScale = stl.ScalaBloccoSchema;
                    }
                }
            }
            csiShape2D shp = new csiShape2D(elem);

            if (blockFile.Equals("") || blockFile.Equals("(non assegnato)"))
                return null;

            string blockPath = elem.component.getBlocksPath() + blockFile;
            if (Path.GetExtension(blockFile).Equals(""))
            {
                if (mode.drawmode == 0)
                {
                    if (!elem.Disabilitato)
                        blockPath = elem.component.getBlocksPath() + blockFile + "\\" + blockFile + ".xy.dwg";
                    else
                        blockPath = elem.component.getBlocksPath() + blockFile + "\\" + blockFile + ".xy.inactive.dwg";
                }
                else
                    blockPath = elem.component.getBlocksPath() + blockFile + "\\" + blockFile + ".symbol.dwg";
            }
            if (!File.Exists(blockPath))
                return null;
            shp.setBlock(blockPath, blockScale, blockScale, 0, "");


            shp.setTooltip(elem.getTooltip(mode));
            shp.setLink(elem.csiType(), elem.ID);

            if (mode.drawmode == 0 && (elem.isRotation("pianta") && elem.getRotZ() != 0.0))
                shp.rotate(elem.getRotZ());

            if (rif == null)
                shp.translate(elem.getX(mode.drawmode), elem.getY(mode.drawmode));
            else
                shp.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode));

            return shp;
        }

        /// <summary>
        /// Metodo base di disegno 3D delle placeolders
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        /// <returns></returns>
        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tipologia = elem.getTipologia();
            csiStile stile = elem.component.getStile(elem.Stile);
                    
            if (tipologia == null && stile == null) return null;

            csiShape3D shp = new csiShape3D();
            shp.setTooltip(elem.getTooltip(mode));
            shp.setLink(elem.csiType(), elem.ID);

            //chiedo x tutto quello che serve al disegno del mio oggetto primitivo

            string forma = "";
            double hLunghezza = 0;
            double hLarghezza = 0;
            double hAltezza = 0;

            if (stile != null)
            {
                if (stile.Vista3D.Equals("Forma3D") && stile.Forma3D != null)
                {
                    forma = stile.Forma3D.Tipo;
                    hLunghezza = stile.Forma3D.Lunghezza;
                    hLarghezza = stile.Forma3D.Larghezza;
                    hAltezza = stile.Forma3D.Altezza;
                }
                shp.setColor(stile.Colore3D.Red, stile.Colore3D.Green, stile.Colore3D.Blue);
            }
            else if (tipologia != null && tipologia.Forma3D != null)
            {
                forma = tipologia.Forma3D.Tipo;
                hLunghezza = tipologia.Forma3D.Lunghezza;
                hLarghezza = tipologia.Forma3D.Larghezza;
                hAltezza = tipologia.Forma3D.Altezza;
            }

            if (forma.Equals("Cubo"))
                shp.makeBoxXY(hLunghezza, hLarghezza, hAltezza);

            if (rif == null)
                shp.translate(elem.getX(mode.drawmode), elem.getY(mode.drawmode), elem.getZ(mode.drawmode));
            else
                shp.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode)  , rif.z + elem.getZ(mode.drawmode));
            return shp;
        }

        /// <summary>
        /// Disegno 2D
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        public static void draw2D(csiProduct elem, csiDrawMode mode)
        {
            csiObject obj_zona = elem.component.getDrawObject(mode.cadView);
            string newLayer = elem.getLayerName(mode);
            mode.cadView.addLayer(newLayer, csiColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(newLayer);
            csiRifInfo rif = elem.getRif(obj_zona);
            csiShape2D shp = elem.getShape2D(mode, rif);
            if (!object.Equals(shp,null)) shp.draw(mode.cadView);
            mode.cadView.changeLayer(oldLayer);
        }
        /// <summary>
        /// Disegno 3D
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        public static void draw3D(csiProduct elem, csiDrawMode mode)
        {
            csiObject obj_zona = elem.component.getDrawObject(mode.cadView);
            string newLayer = elem.getLayerName(mode);
            mode.cadView.addLayer(newLayer, csiColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(newLayer);

            csiRifInfo rif = elem.getRif(obj_zona);
            csiShape3D shp = getShape3D(elem, mode, elem.getRif(obj_zona));

            if (!object.Equals(shp,null)) shp.drawSolid(mode.cadView);
           
            mode.cadView.changeLayer(oldLayer);
        }
    }
}
