/*
 * Represents a road cross-section built from zenlelixElementoSezioneStradale records tied to it by
 * their Link field. updateElements lays those elements out from the axis: left ones by descending
 * Pos, right ones by ascending Pos. calcSagoma and drawSezione turn the elements into an x-sorted
 * top profile, extending each scarpata to a terrain polyline; drawSezione also draws every element
 * at a reference point and scale. Copying duplicates the elements, the .sagome files move both
 * tables together as XML, and the Elementi command opens the element list filtered to this
 * section.
 */
using System;
using System.Collections.Generic;
using selneNor.core;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;

namespace selneNor
{
    public class zenlelixSezioneStradale : zenlelixObject, ISezioneEMTrasporto
    {
        private const string catSedeStradale = "A) Sede stradale";
        private const string catCarreggiata = "B) Carreggiata";
        private const string catBanchinaSx = "C.1) Banchina Sx";
        private const string catBanchinaDx = "C.2) Banchina Dx";
        private const string catCassonetto = "D) Cassonetto";

        public zenlelixSezioneStradale(zenlelixComponent component) : base(component)
        {
        }
        public zenlelixSezioneStradale(zenlelixComponent component, int index)
           : base(component, index)
        {
            init();
        }
        public zenlelixSezioneStradale(zenlelixComponent component, int index, bool bInit)
           : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName() { return "SezioneStradale"; }
        public override string objectListName() { return "SezioniStradali"; }
        public override int zenlelixType() { return (int)CSIOBJ.SEZIONE_STRADALE; }
        public override int getIcon(int mode)
        {
            return (int)zenlelixImgList.SEZIONE_SCAVO;
        }
        /// <summary>
        /// No conditions are checked, so every section passes.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }
        [System.ComponentModel.Browsable(false)]
        public string LinkPos { get { return getVarS("LinkPos"); } set { setVar("LinkPos", value); } }
        [System.ComponentModel.Description("Nome della sezione")]
        [System.ComponentModel.Category(catSedeStradale)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        public void setLink(string Link, string LinkPos)
        {
            this.Link = Link;
            this.LinkPos = LinkPos;
        }
        /// <summary>
        /// After the base copy, the section takes a fresh name built from the source's Nome plus
        /// "_". Each element linked to the source is then added again under this object's link,
        /// with the same Nome, Tipo, Direzione, X, Y, Lunghezza, Pendenza and Geometria.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixSezioneStradale _zenlelixObj = (zenlelixSezioneStradale)zenlelixObj;
            this.Nome = component.getNextName(zenlelixType(), _zenlelixObj.Nome + "_");
            zenlelixObject[] els = component.getObjects((int)CSIOBJ.ELEMENTO_SEZIONE_STRADALE, "Link", zenlelixObj.getLink());
            if ((els != null) && (els.Length > 0))
            {
                for (int i = 1; i <= els.Length; i++)
                {
                    zenlelixElementoSezioneStradale el = els[i-1] as zenlelixElementoSezioneStradale;
                    zenlelixElementoSezioneStradale.add(component, getLink(), el.Nome, el.Tipo, el.Direzione, el.X, el.Y, el.Lunghezza, el.Pendenza, el.Geometria);
                }
            }
        }
        public override bool canSaveExternalData(int mode) { return true; }
        public override bool canLoadExternalData(int mode) { return true; }
        public override string getFilterExportData(int mode) { return "File sagome|*.sagome"; }
        public override string getFilterImportData(int mode) { return "File sagome|*.sagome"; }
        /// <summary>
        /// Writes one SagomeDataSet element wrapping the section table's XML followed by the
        /// element table's XML. DataSetName is changed before each WriteXml so the two fragments
        /// carry different dataset names. The finally block closes the file and restores the name
        /// even if writing fails. Returns true also when a table is missing and nothing is written.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            DataSet ds = component.getDataSet((int)CSIOBJ.SEZIONE_STRADALE);
            DataTable dt = component.getDataTable((int)CSIOBJ.SEZIONE_STRADALE);
            DataTable dte = component.getDataTable((int)CSIOBJ.ELEMENTO_SEZIONE_STRADALE);
            if ((dt != null) && (dte != null))
            {
                string dsname = ds.DataSetName;
                StreamWriter w = new StreamWriter(filename);
                try
                {
                    w.WriteLine("<SagomeDataSet>");
                    ds.DataSetName = "SezioneStradaleDataSet";
                    dt.WriteXml(w);
                    w.WriteLine("");
                    ds.DataSetName = "ElementoSezioneStradaleDataSet";
                    dte.WriteXml(w);
                    w.WriteLine("");
                    w.WriteLine("</SagomeDataSet>");
                }
                finally
                {
                    w.Close();
                    ds.DataSetName = dsname;
                }
            }
            return true;
        }
        /// <summary>
        /// Import replaces rather than merges: both tables are cleared before the whole DataSet
        /// reads the file. Returns true also when a table is missing.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            DataSet ds = component.getDataSet((int)CSIOBJ.SEZIONE_STRADALE);
            DataTable dt = component.getDataTable((int)CSIOBJ.SEZIONE_STRADALE);
            DataTable dte = component.getDataTable((int)CSIOBJ.ELEMENTO_SEZIONE_STRADALE);
            if ((dt != null) && (dte != null))
            {
                dt.Clear();
                dte.Clear();
                ds.ReadXml(filename);
            }
            return true;
        }
        /// <summary>
        /// Elementi is numbered Count + 1 = 1 because the dictionary is still empty when it is
        /// built. ExecuteAction resolves an action against this same dictionary, so the titles
        /// serve as dispatch keys.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmds = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd = null;
            cmd = new zenlelixActionCommand(component, this); 
            cmd.bSend2obj = true; cmd.cmd = cmds.Count +1; cmd.title = "Elementi"; cmd.bDataEditView = true; cmd.bDataListView = true; cmd.icon = (int)zenlelixImgList.ELEMENTO_SEZIONE_STRADALE; cmds.Add(cmd.title, cmd);
            cmd = new zenlelixActionCommand(component, this); cmd.cmd = (int)CC.LIST_DRAW; cmd.ot_type = this.zenlelixType(); cmd.objID = this.ID; cmd.title = "Disegna"; cmd.icon = (int)zenlelixImgList.DRAW; cmd.bDataListView = true; cmds.Add(cmd.title, cmd);
            return cmds;
        }
        /// <summary>
        /// For Elementi, this section's link is stored in the static
        /// zenlelixElementoSezioneStradale.link_sezione, and the element list opens filtered on
        /// Link and ordered by Pos. The base implementation runs afterwards for every action,
        /// Elementi included.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (cmdKey.Equals("Elementi"))
            {
                zenlelixElementoSezioneStradale.link_sezione = getLink();
                zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = (int)CC.LIST_VIEW;
                cmd.ot_type = (int)CSIOBJ.ELEMENTO_SEZIONE_STRADALE;
                cmd.filter = "Link='" + getLink() + "'";
                cmd.title = "Elementi";
                cmd.bDataEditView = true; cmd.bDataListView = true; cmd.icon = (int)zenlelixImgList.ELEMENTO_SEZIONE_STRADALE;
                cmd.order = "Pos";
                component.handleCommand(cmd);
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Recomputes X and Y from the axis at x 0. Left elements are placed by descending Pos,
        /// each just left of the previous: Pos 2 with Lunghezza 1.5, then Pos 1 with 3.5, give X
        /// -1.5 and -5. Right elements, by ascending Pos, start at 0, so lengths 3.5 and 1.5 give X
        /// 0 and 3.5. Y is always -Altezza.
        /// </summary>
        private void updateElements()
        {
            zenlelixObject[] els = component.getObjectsFS((int)CSIOBJ.ELEMENTO_SEZIONE_STRADALE, "Link='" + this.getLink() + "' AND Direzione='sinistra'", "Pos DESC");
            if ((els != null) && (els.Length > 0))
            {
                double x = 0;
                foreach (zenlelixElementoSezioneStradale el in els)
                {
                    el.X = x - el.Lunghezza; el.Y = -el.Altezza;
                    x -= el.Lunghezza;
                }
            }
            els = component.getObjectsFS((int)CSIOBJ.ELEMENTO_SEZIONE_STRADALE, "Link='" + this.getLink() + "' AND Direzione='destra'", "Pos");
            if ((els != null) && (els.Length > 0))
            {
                double x = 0;
                foreach (zenlelixElementoSezioneStradale el in els)
                {
                    el.X = x; el.Y = -el.Altezza;
                    x += el.Lunghezza;
                }
            }
        }
        /// <summary>
        /// Returns null when Link does not resolve to a zenlelixStrada. Otherwise positions are
        /// recomputed first, and the profile starts at the axis point (0, Qp). Each corsia,
        /// banchina or marciapiede adds its two top corners at Qp + Y.
        /// </summary>
        public point2D[] calcSagoma(double Qp, point2D[] terreno)
        {
            List<point2D> sagoma = new List<point2D>();
            zenlelixStrada str = (zenlelixStrada)zenlelixObjectLink.getZenlelixObject(component, this.Link);
            if (str == null) return null;
            updateElements();
            sagoma.Add(new point2D(0, Qp));
            zenlelixObject[] els = component.getObjects((int)CSIOBJ.ELEMENTO_SEZIONE_STRADALE, "Link", this.getLink());
            if ((els != null) && (els.Length > 0))
            {
                foreach (zenlelixElementoSezioneStradale el in els)
                {
                    point2D punto = new point2D(el.X,Qp + el.Y);
                    if ((el.Tipo.Equals("corsia")) || (el.Tipo.Equals("banchina")) || (el.Tipo.Equals("marciapiede")))
                    {
                        sagoma.Add(punto);
                        sagoma.Add(new point2D(punto.x + el.Lunghezza, punto.y));
                    }
                    // A scarpata needs terrain. A line from its start is intersected with the
                    // terrain, first at -Pendenza (mirrored to 180 + Pendenza on the left), and
                    // only if that misses, at the opposite inclination. Only the first
                    // intersection counts, and it is stored through setGeomLine. If neither line
                    // meets the terrain, the element adds nothing.
                    if ((el.Tipo.Equals("scarpata")) && (terreno != null))
                    {
                        point2D p2 = punto;
                        point2D p3 = null;
                        retta r = new retta(false);
                        double angolo = -el.Pendenza;
                        if (el.Direzione.Equals("sinistra")) angolo = 180d + el.Pendenza;
                        r.rettaIncl(p2.x, p2.y, angolo);
                        point2D[] inters = geometry.intersecaPoly(terreno, r);
                        if (inters.Length == 0)
                        {
                            angolo = el.Pendenza;
                            if (el.Direzione.Equals("sinistra")) angolo = 180d - el.Pendenza;
                            r.rettaIncl(p2.x, p2.y, angolo);
                            inters = geometry.intersecaPoly(terreno, r);
                            if (inters.Length > 0) p3 = new point2D(inters[0]);
                        }
                        else p3 = new point2D(inters[0]);
                        if (p3 != null)
                        {
                            el.setGeomLine(p2.x, p2.y, p3.x, p3.y);
                            sagoma.Add(p2);
                            sagoma.Add(p3);
                        }
                    }
                }
            }
            // Sorting by x makes the profile run left to right whatever order the elements arrived
            // in. An element ending where the next begins yields the same point twice, which is
            // then passed through removeDuplicate.
            sagoma.Sort(point2D.xcompare);
            return point2D.removeDuplicate(sagoma.ToArray());
        }
        /// <summary>
        /// Builds the same profile as calcSagoma, but without the axis start point and without
        /// storing scarpata geometry, while also drawing each element. Terrain x values are divided
        /// by 100 in place, which changes the caller's array.
        /// </summary>
        public point2D[] drawSezione(zenlelixDrawMode mode, zenlelixRifInfo rif, double Qp, point2D[] terreno)
        {
            List<point2D> sagoma = new List<point2D>();
            IPellelixCADView cv = mode.cadView;
            zenlelixStrada str = (zenlelixStrada)zenlelixObjectLink.getZenlelixObject(component, this.Link);
            if (terreno != null)
            {
                for (int i = 1; i <= terreno.Length; i++) terreno[i - 1].x = terreno[i - 1].x / 100d;
            }
            updateElements();
            if (str != null) { cv.setTooltip(str.getTooltip(mode)); cv.setLink(str.getLink()); }
            cv.addCircle(rif.x, rif.y + Qp * 100 * rif.sc2, 1);
            zenlelixObject[] els = component.getObjects((int)CSIOBJ.ELEMENTO_SEZIONE_STRADALE, "Link", this.getLink());
            if ((els != null) && (els.Length > 0))
            {
                foreach (zenlelixElementoSezioneStradale el in els)
                {
                    point2D punto = new point2D(el.X,Qp + el.Y);
                    // A model point maps to rif.x + X·100·rif.sc horizontally and rif.y + (Qp +
                    // Y)·100·rif.sc2 vertically, so the two axes scale separately; X 2 with sc 0.5
                    // lands 100 units right of rif.x.
                    point2D punto2d = new point2D(rif.x + el.X * 100d * rif.sc, rif.y + (Qp + el.Y) * 100d * rif.sc2);

                    cv.setTooltip(el.getTooltip(mode));
                    cv.setLink(el.getLink());
                    // Each element sets its own tooltip and link before drawing. corsia is red and
                    // hatched, banchina green, marciapiede fucsia. Every rectangle is Lunghezza by
                    // Altezza, scaled by rif.sc in both directions.
                    if (el.Tipo.Equals("corsia"))
                    {
                        cv.setColor(zenlelixColor.red);
                        cv.addRectangle(cv.getColor(), "//", punto2d.x, punto2d.y, el.Lunghezza * 100 * rif.sc, el.Altezza * 100 * rif.sc);
                        sagoma.Add(punto);
                        sagoma.Add(new point2D(punto.x + el.Lunghezza, punto.y));
                    }
                    else if (el.Tipo.Equals("banchina"))
                    {
                        cv.setColor(zenlelixColor.green);
                        cv.addRectangle(cv.getColor(), "", punto2d.x, punto2d.y, el.Lunghezza * 100 * rif.sc, el.Altezza * 100 * rif.sc);
                        sagoma.Add(punto);
                        sagoma.Add(new point2D(punto.x + el.Lunghezza, punto.y));
                    }
                    else if (el.Tipo.Equals("marciapiede"))
                    {
                        cv.setColor(zenlelixColor.fucsia);
                        cv.addRectangle(cv.getColor(), "", punto2d.x, punto2d.y, el.Lunghezza * 100 * rif.sc, el.Altezza * 100 * rif.sc);
                        sagoma.Add(punto);
                        sagoma.Add(new point2D(punto.x + el.Lunghezza, punto.y));
                    }
                    else if ((el.Tipo.Equals("scarpata")) && (terreno != null))
                    {
                        point2D p1 = new point2D(el.X, Qp + el.Y);
                        point2D p2 = p1;
                        point2D p3 = null;
                        retta r = new retta(false);
                        double angolo = -el.Pendenza;
                        if (el.Direzione.Equals("sinistra")) angolo = 180d + el.Pendenza;
                        r.rettaIncl(p2.x, p2.y, angolo);
                        point2D[] inters = geometry.intersecaPoly(terreno, r);
                        if (inters.Length == 0)
                        {
                            angolo = el.Pendenza;
                            if (el.Direzione.Equals("sinistra")) angolo = 180d - el.Pendenza;
                            r.rettaIncl(p2.x, p2.y, angolo);
                            inters = geometry.intersecaPoly(terreno, r);
                            if (inters.Length > 0) p3 = new point2D(inters[0]);
                        }
                        else p3 = new point2D(inters[0]);
                        if (p3 != null)
                        {
                            cv.addLine(rif.x + p2.x * 100d * rif.sc, rif.y + p2.y * 100d * rif.sc2, rif.x + p3.x * 100d * rif.sc, rif.y + p3.y * 100d * rif.sc2);
                            sagoma.Add(p2);
                            sagoma.Add(p3);
                        }
                    }
                    // The colour is reset after every element, so the next one starts from the
                    // foreground colour.
                    cv.setColor(zenlelixColor.foreground);
                }
            }
            sagoma.Sort(point2D.xcompare);
            return point2D.removeDuplicate(sagoma.ToArray());
        }
        /// <summary>
        /// In DIRECT mode the section is drawn at the origin with Qp 0 and no terrain, so scarpata
        /// elements are skipped. The returned profile points are joined by consecutive lines.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            IPellelixCADView cv = mode.cadView;
            zenlelixObject drw = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(getLayerName(mode));

            if (mode.drawmode == (int)zenlelixDrawModes.DIRECT)
            {
                point2D[] terreno = new point2D[2] { new point2D(-3000,0),  new point2D(3000, 0) };
                point2D[] sagoma = this.drawSezione(mode, new zenlelixRifInfo(0, 0, 0, 1, 0), 0, null);
                if (sagoma != null)
                {
                    for (int j = 1; j < sagoma.Length; j++) cv.addLine(sagoma[j-1].x, sagoma[j-1].y, sagoma[j].x, sagoma[j].y);
                }
            }
            cv.changeLayer(oldLayer);
        }
    }
}
