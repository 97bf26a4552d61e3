/*
 * Holds one road cross-section template. It is a named record, and its child element records
 * ("corsia", "banchina", "marciapiede", "scarpata") are tied to it by Link and give the section
 * shape relative to a design height. calcSagoma turns those elements and a terrain profile into an
 * outline, which csiSezioneTracciato.calcolaAree compares with the terrain to get areas.
 * drawSezione plots the same elements on a CAD view, scaled and offset by a csiRifInfo, and can
 * overlay that outline. Sections and their elements are exported and imported together as one XML
 * file. ExecuteAction finds its command by the title that getCommands gives it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiSezioneStradale : csiObject,ISezioneEMTrasporto
    {
        /// <summary>
        /// Property-grid category captions; the letter prefixes make the property grid's
        /// alphabetical category sort follow the intended order.
        /// </summary>
        private const string catSedeStradale = "A) Sede stradale";
        private const string catCarreggiata = "B) Carreggiata";
        private const string catBanchinaSx = "C.1) Banchina Sx";
        private const string catBanchinaDx = "C.2) Banchina Dx";
        private const string catCassonetto = "D) Cassonetto";

        /// <summary>
        /// The single-argument constructor skips init; the index overloads call init unless bInit
        /// is false.
        /// </summary>
        public csiSezioneStradale(csiComponent component) : base(component) { }
        public csiSezioneStradale(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneStradale(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }
        #region propieties
        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "SezioneStradale"; }
        public override string objectListName() { return "SezioniStradali"; }
        public override int csiType() { return csiDB.DB.ot_SezioneEMT; }
        public override int getIcon(int mode) { return (int)csiIMG.islibrary; }
        /// <summary>
        /// Validation always passes: no property of a template section is checked.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode) { 
            csiCheck check1 = csiCheck.getTrue(); 
            return check1;
        }
        #endregion
        /// <summary>
        /// Position string stored beside Link by setLink and hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public string LinkPos { get { return getVarS("LinkPos"); } set { setVar("LinkPos", value); } }

        [Description("Nome della sezione")]
        [Category(catSedeStradale)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza")]
        [Description("Larghezza")]
        [Category(catSedeStradale)]
        public Double Larghezza
        {
            get
            {
                return setVarD("Larghezza", getLarghezza());
            }
        }

        /// <summary>
        /// Sets the owner link and its position together; Link is the value calcSagoma and
        /// drawSezione resolve to find the csiStrada.
        /// </summary>
        public void setLink(string Link, string LinkPos)
        {
            this.Link = Link;
            this.LinkPos = LinkPos;
        }


        #region function

        /// <summary>
        /// After the base copy, the copy gets a new name and its own set of element records.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiSezioneStradale src = (csiSezioneStradale)csiObj;
            // The name is generated by the component from the source name followed by "_".
            Nome = component.getNextName(csiType(), src.Nome + "_");
            // Elements are selected by the source's link, and each one is re-created with
            // csiElementoSezioneStradale.add under this object's link, copying type, direction,
            // position, length, slope and geometry.
            csiObject[] oCsiElements1 = component.getObjects(csiDB.DB.ot_SezioneEMT_El, "Link", csiObj.getLink());
            if ((oCsiElements1 != null) && (oCsiElements1.Length != 0))
            {
                for (int i = 1; i <= oCsiElements1.Length; i++)
                {
                    csiElementoSezioneStradale oCsiItem1 = oCsiElements1[i-1] as csiElementoSezioneStradale;
                    csiElementoSezioneStradale.add(component, getLink(), oCsiItem1.Tipo, oCsiItem1.Direzione, oCsiItem1.X, oCsiItem1.Y, oCsiItem1.Lunghezza, oCsiItem1.Pendenza, oCsiItem1.Geometria);
                }
            }
        }
        public override bool canSaveExternalData(int mode) {
            return true;
        }
        public override bool canLoadExternalData(int mode) {
            return true;
        }
        public override string getFilterExportData(int mode) {
            return "File sagome|*.sagome";
        }
        public override string getFilterImportData(int mode) {
            return "File sagome|*.sagome";
        }
        /// <summary>
        /// Writes the whole section table and the whole element table, not only this record, into
        /// one file inside a SagomeDataSet element; it returns true even when a table is missing
        /// and nothing is written.
        /// </summary>
        public override bool saveExternalData(string filename, string filter) {
            DataSet od = component.getDataSet(csiDB.DB.ot_SezioneEMT);
            DataTable dt = component.getDataTable(csiDB.DB.ot_SezioneEMT);
            DataTable dt2 = component.getDataTable(csiDB.DB.ot_SezioneEMT_El);
            if ((dt != null) && (dt2 != null))
            {
                // DataTable.WriteXml names the root of each fragment after its DataSet, so the
                // dataset name is changed before each table; the finally block closes the writer
                // and restores the original name even if writing throws.
                string prevname = od.DataSetName;
                System.IO.StreamWriter sw = new System.IO.StreamWriter(filename);
                try
                {
                    sw.WriteLine("<SagomeDataSet>");
                    // sezione
                    od.DataSetName = "SezioneStradaleDataSet";
                    dt.WriteXml(sw);
                    sw.WriteLine("");
                    // elementi
                    od.DataSetName = "ElementoSezioneStradaleDataSet";
                    dt2.WriteXml(sw);
                    sw.WriteLine("");
                    sw.WriteLine("</SagomeDataSet>");
                }
                finally
                {
                    sw.Close();
                    od.DataSetName = prevname;
                }
            }
            return true;
        }
        /// <summary>
        /// Both tables are cleared before reading, so an import replaces every existing section and
        /// element instead of merging with them.
        /// </summary>
        public override bool loadExternalData(string filename) {
            DataSet oDataSet1 = component.getDataSet(csiDB.DB.ot_SezioneEMT);
            DataTable oItemsDataTable1 = component.getDataTable(csiDB.DB.ot_SezioneEMT);
            DataTable oElementsDataTable1 = component.getDataTable(csiDB.DB.ot_SezioneEMT_El);
            if ((oItemsDataTable1 != null) && (oElementsDataTable1 != null))
            {
                oItemsDataTable1.Clear();
                oElementsDataTable1.Clear();
                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                // A file containing a DTD makes the reader throw, and with no resolver no external
                // resource is fetched while reading.
                settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(filename, settings))
                    oDataSet1.ReadXml(reader);
            }
            return true;
        }
        /// <summary>
        /// The list is rebuilt on each call; ExecuteAction relies on getting the same titles back
        /// to match an action code.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // The dictionary is still empty here, so this command's code is exactly
            // csiActionCommand.commands.command.
            cmd.cmd = commands.Count + (int)csiActionCommand.commands.command;
            cmd.title = "Elementi";
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.icon = (int)csiIMG.database_table;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            // The drawing command targets this object by type and ID through the generic ot_draw
            // command.
            cmd.cmd = (int)csiActionCommand.commands.ot_draw;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Disegna";
            cmd.icon = (int)csiIMG.view;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            return commands;
        }
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // The action code is turned back into a title by looking it up in a freshly built
            // command list.
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (cmdKey.Equals("Elementi"))
            {
                // The static link_sezione receives this section's link before the list opens; the
                // list shows only elements with the same Link, ordered by Pos.
                csiElementoSezioneStradale.link_sezione = getLink();
                csiActionCommand act = new csiActionCommand(component, this);
                act.cmd = (int)csiActionCommand.commands.ot_list2;
                act.ot_type = csiDB.DB.ot_SezioneEMT_El;
                act.filter = "Link='" + getLink() + "'";
                act.title = "Elementi";
                act.bDataEditView = true;
                act.bDataListView = true;
                act.icon = (int)csiIMG.database_table;
                act.order = "Pos";
                component.handleCommand(act);
            }
            // base.ExecuteAction runs for every action, including after the element list has been
            // opened.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Calls changeObject on every element record of the element type in the component, not
        /// only on those linked to this section; drawSezione runs it before reading elements.
        /// </summary>
        private void updateElements()
        {
            csiObject[] csiObjArray1 = component.getObjects(csiDB.DB.ot_SezioneEMT_El);

            for (int i = 1; i <= csiObjArray1.Length; i++)
            {
                csiObject int1 = csiObjArray1[i - 1];
                csiElementoSezioneStradale int2 = int1 as csiElementoSezioneStradale;
                if (int2 != null)
                    int2.component.changeObject(int2);
            }
        }
        /// <summary>
        /// Genera un poligono (chiuso su se stesso), partendo in senso antiorario dal bordo alto del lato sinistro (generalmente dalla scarpata).
        /// </summary>
        /// <param name="Qp">Quota profilo</param>
        /// <param name="terreno">Profilo del terreno</param>
        public point2D[] calcSagoma(Double Qp, point2D[] terreno)
        {
            List<point2D> points = new List<point2D>();
            // The linked road object only serves as a presence check: without it the method
            // returns null, and calcolaAree then skips the area calculation.
            csiStrada drw = (csiStrada)csiObjectLink.getCsiObject(component, Link);
            if (drw == null) return null;

            // Elements come sorted by pos, which fixes the order in which the flat pieces are
            // appended.
            csiObject[] csiObjArray = component.getObjectsFS(csiDB.DB.ot_SezioneEMT_El, "Link='" + getLink() + "'", "pos");
            if ((csiObjArray != null) && (csiObjArray.Length != 0))
            {
                foreach (csiElementoSezioneStradale csiE in csiObjArray)
                {
                    // Element coordinates are relative: X is the offset from the axis and Y is
                    // added to the design height, so Qp 100 with Y -0.02 gives 99.98.
                    point2D point1 = new point2D(csiE.X, Qp + csiE.Y);
                    // Each flat element adds its start and its end, Lunghezza apart at the same
                    // height; slopes need a terrain profile and are skipped when terreno is null.
                    if (csiE.Tipo.Equals("corsia") || csiE.Tipo.Equals("banchina") || (csiE.Tipo.Equals("marciapiede")))
                    {
                        points.Add(point1);
                        points.Add(new point2D(point1.x + csiE.Lunghezza, point1.y));
                    }
                    else if (csiE.Tipo.Equals("scarpata") && terreno != null)
                    {
                        point2D pointInit = point1;
                        point2D pointLast = null;
                        retta r1 = new retta(false);
                        Double inc1 = -csiE.Pendenza;
                        // The side is taken from Direzione: "destra" compares against the height
                        // of the last terrain point, any other value against the first.
                        Double Qterreno = terreno[0].y;
                        if(csiE.Direzione.Equals("destra"))
                            Qterreno=terreno[terreno.Length-1].y;
                        // Above that height the slope line points downward, otherwise upward; for
                        // X < 0 the angle is mirrored through 180, so Pendenza 30 gives -30 or 210
                        // going down and 30 or 150 going up.
                        if (pointInit.y > Qterreno)
                        {
                            if (csiE.X<0)
                                 inc1=180.0+csiE.Pendenza;
                            r1.rettaIncl(pointInit.x, pointInit.y, inc1);
                            // Only the first intersection with the terrain polyline is used; if
                            // the line misses the terrain, the slope adds no points.
                            point2D[] pts = geometry.intersecaPoly(terreno, r1);
                            if (pts.Length != 0)
                                pointLast = new point2D(pts[0]);
                        }
                        else
                        {
                            inc1 =  csiE.Pendenza;
                            if (csiE.X < 0)
                                inc1 = 180.0 - csiE.Pendenza;
                            r1.rettaIncl(pointInit.x, pointInit.y, inc1);
                            point2D[] pts = geometry.intersecaPoly(terreno, r1);
                            if (pts.Length != 0)
                                pointLast = new point2D(pts[0]);
                        }
                        if (pointLast != null)
                        {
                            // The slope segment found here is also stored on the element through
                            // setGeomLine.
                            csiE.setGeomLine(pointInit.x, pointInit.y, pointLast.x, pointLast.y);
                            // Left slopes are inserted at the front, terrain point first, so the
                            // outline begins at the left terrain intersection; right slopes go at
                            // the end, terrain point last.
                            if (csiE.X < 0)
                            {
                                points.Insert(0, pointLast);
                                points.Insert(1, pointInit);
                            }
                            else
                            {
                                points.Add(pointInit);
                                points.Add(pointLast);
                            }
                        }
                    }
                }
            }
            // Adjacent elements that meet produce the same point twice, so the list goes through
            // point2D.removeDuplicate before it is returned.
            return point2D.removeDuplicate(points.ToArray());
        }
        private Double getLarghezza()
        {
            Double w=0;
            return w;
        }
        /// <summary>
        /// Draws each element at sheet coordinates derived from rif and returns the element points
        /// in model coordinates, sorted by x; when bSagoma is set it also draws the calcSagoma
        /// outline.
        /// </summary>
        public point2D[] drawSezione(csiDrawMode mode, Double Prog, csiRifInfo rif, Double Qp, point2D[] terreno, bool bSagoma)
        {
            List<point2D> points = new List<point2D>();
            IEdsCADView cad = mode.cadView;
            csiStrada drw = (csiStrada)csiObjectLink.getCsiObject(component, Link);
            if (terreno != null)
            {
                for (int i = 1; i <= terreno.Length; i++)
                {
                    terreno[i - 1].x = terreno[i - 1].x;
                }
            }

            // Element records are refreshed through changeObject before they are read.
            updateElements();

            if (drw != null)
            {
                // A small circle marks the design height on the axis; its tooltip and link come
                // from the altimetric element at Prog when one exists, otherwise from the road.
                csiElementoTracciatoAltimetrico elem = csiElementoTracciatoAltimetrico.getElemento(component, drw.getLinkName(), Prog);
                if (elem != null)
                {
                    cad.setTooltip(elem.getTooltip(mode));
                    cad.setLink(elem.getLink());
                    cad.addCircle(rif.x, rif.y + (Qp * rif.sc2), 0.01);
                }
                else
                {
                    cad.setTooltip(drw.getTooltip(mode));
                    cad.setLink(drw.getLink());
                    cad.addCircle(rif.x, rif.y + (Qp * rif.sc2), 0.01);
                }
            }
            // Elements are fetched by Link with no explicit order; the returned points are sorted
            // by x afterwards.
            csiObject[] csiObjArray = component.getObjects(csiDB.DB.ot_SezioneEMT_El, "Link", getLink());
            if ((csiObjArray != null) && (csiObjArray.Length != 0))
            {
                foreach (csiElementoSezioneStradale csiE in csiObjArray)
                {
                    point2D point1 = new point2D(csiE.X, Qp + csiE.Y);
                    // point1 stays in model units for the returned list; point2 is the sheet
                    // position x = rif.x + X·rif.sc, y = rif.y + (Qp + Y)·rif.sc2, so rif.x 10,
                    // rif.sc 0.5 and X 4 give 12.
                    point2D point2 = new point2D(rif.x + (csiE.X * rif.sc), rif.y + ((Qp + csiE.Y) * rif.sc2));
                    // The rectangle rotation is the arctangent of Pendenza.
                    Double ang = Math.Atan(csiE.Pendenza);
                    cad.setTooltip(csiE.getTooltip(mode));
                    cad.setLink(csiE.getLink());
                    // Lanes are hatched red; shoulders are green and sidewalks fuchsia, unhatched;
                    // Altezza sets the rectangle thickness.
                    if (csiE.Tipo.Equals("corsia"))
                    {
                        cad.setColor(csiColor.red);
                        cad.addRectangle(cad.getColor(), "//", point2.x, point2.y, csiE.Lunghezza * rif.sc, csiE.Altezza * rif.sc, ang);
                        points.Add(point1);
                        points.Add(new point2D(point1.x + csiE.Lunghezza, point1.y));
                    }
                    else if (csiE.Tipo.Equals("marciapiede") || csiE.Tipo.Equals("banchina"))
                    {
                        if (csiE.Tipo.Equals("banchina"))
                            cad.setColor(csiColor.green);
                        else
                            cad.setColor(csiColor.fucsia);
                        cad.addRectangle(cad.getColor(), "", point2.x, point2.y, csiE.Lunghezza * rif.sc, csiE.Altezza * rif.sc, ang);
                        points.Add(point1);
                        points.Add(new point2D(point1.x + csiE.Lunghezza, point1.y));
                    }
                    else if (csiE.Tipo.Equals("scarpata") && terreno != null)
                    {
                        point2D pointInit = new point2D(csiE.X, Qp + csiE.Y);
                        point2D pointLast = null;
                        retta r1 = new retta(false);
                        Double inc1 = -csiE.Pendenza;
                        // Here the side comes from the sign of X: X >= 0 compares against the last
                        // terrain point's height, X < 0 against the first.
                        Double Qterreno = terreno[0].y;
                        if(csiE.X>=0)
                            Qterreno=terreno[terreno.Length-1].y;

                        if (pointInit.y > Qterreno)
                        { 
                            if (csiE.X<0)
                                 inc1 = 180.0 + csiE.Pendenza;
                            r1.rettaIncl(pointInit.x, pointInit.y, inc1);
                            point2D[] pts = geometry.intersecaPoly(terreno, r1);
                            if (pts.Length != 0)
                                pointLast = new point2D(pts[0]);
                        }
                        else
                        {
                            inc1 = csiE.Pendenza;
                            if (csiE.X < 0)
                                inc1 = 180.0 - csiE.Pendenza;
                            r1.rettaIncl(pointInit.x, pointInit.y, inc1);
                            point2D[] pts = geometry.intersecaPoly(terreno, r1);
                            if (pts.Length != 0)
                                pointLast = new point2D(pts[0]);
                        }
                        if (pointLast != null)
                        {
                            // The slope is drawn as one line, scaled the same way as the
                            // rectangles.
                            cad.addLine(rif.x + (pointInit.x * rif.sc), rif.y + (pointInit.y * rif.sc2), rif.x + (pointLast.x * rif.sc), rif.y + (pointLast.y * rif.sc2));
                            if (csiE.X < 0)
                            {
                                points.Add(pointLast);
                                points.Add(pointInit);
                            }
                            else
                            {
                                points.Add(pointInit);
                                points.Add(pointLast);
                            }
                        }
                    }
                    // The colour is reset after each element so the next element starts from the
                    // foreground colour.
                    cad.setColor(csiColor.foreground);
                }

            }
            // Sorting with point2D.xcompare makes the returned list run from left to right
            // whatever the element order.
            points.Sort(point2D.xcompare);
            if(bSagoma)
            {
                point2D[] pts=calcSagoma(Qp, terreno);
                if (pts != null)
                {
                    if (pts.Length != 0)
                    {
                        cad.setColor(csiColor.blue);
                        // The outline is drawn as consecutive segments, n points giving n-1 lines,
                        // and is not closed back to its first point here.
                        for (int i = 2; i <= pts.Length; i++)
                            cad.addLine(rif.x + (pts[i - 2].x * rif.sc), rif.y + (pts[i - 2].y * rif.sc2), rif.x + (pts[i - 1].x * rif.sc), rif.y + (pts[i - 1].y * rif.sc2));
                        cad.setColor(csiColor.foreground);
                    }
                }
            }
            return point2D.removeDuplicate(points.ToArray());
        }
        /// <summary>
        /// In drawmode 0 the section is drawn alone, with design height 0, on a flat terrain from
        /// -3000 to 3000 at height 0 and without the outline; other modes draw nothing. The layer
        /// is switched for the drawing and then restored.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            IEdsCADView cad = mode.cadView;
			csiObject dobj = component.getDrawObject(mode.cadView);
			mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
			string prevLayer = mode.cadView.changeLayer(getLayerName(mode));
			if(mode.drawmode==0) {
                point2D[] terreno = new point2D[2];
                terreno[0] = new point2D(-3000,0);
                terreno[1] = new point2D(3000, 0);
                point2D[] Pointi = drawSezione(mode, 0, new csiRifInfo(0.0, 0.0, 0.0, 1.0, 0.0), 0, terreno,false);
            }
            mode.cadView.changeLayer(prevLayer);
        }        
        #endregion
    }
}
