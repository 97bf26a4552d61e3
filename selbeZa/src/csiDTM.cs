/*
 * Holds a component's terrain-model settings as a single object whose values live in the base
 * object's variable store under string keys. Tipo picks the processing mode, and that mode decides
 * which properties the grid hides. Setting Tipo or VisualizzaCdL calls onDTM, which hands this
 * object to the component's territorio and redraws or clears its 2D triangulation. The Aggiorna
 * command rescans every topographic point to refresh Zmin and Zmax. triangola, generateContorno
 * and the erase methods draw into or clear CAD layers whose names start with the component's layer
 * prefix.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    using System.ComponentModel;
    using selbeZa.core;

    public class csiDTM : csiObject
    {
        /// <summary>
        /// Category labels for the property grid; the letter prefixes make the grid's alphabetical
        /// category order put Generale first and the 3D display settings last.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catInterpolazione = "B) Interpolazione";
        private const string catTIN = "C) TIN";
        private const string catGRID = "D) GRID";
        private const string catRiepilogo = "R) Riepilogo";
        private const string catVisualizzazioneCdl = "V) Visualizzazione Curve di livello";
        private const string catVisualizzazione3D = "W) Visualizzazione 3D";


        /// <summary>
        /// This constructor skips init, so the Tipo choice list and the PassoCdL and ScaleZ
        /// defaults are not applied; only the indexed constructor runs init.
        /// </summary>
        public csiDTM(csiComponent component) : base(component, 0) { }
        public csiDTM(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();

            // _ListofTipo is static, so this choice is shared by every csiDTM; TIN is offered only
            // when the DTM flag check passes, otherwise Interpolazione is the only choice.
            if (!csiActionCommand.CheckFlag(component, this, "DTM", false))
                _ListofTipo = new string[] { "Interpolazione" };
            else
                _ListofTipo = new string[] { "Interpolazione", "TIN" };

            // A stored zero is treated as unset, so PassoCdL and ScaleZ fall back to 1 and a fresh
            // object never starts with a zero contour step or a zero Z scale.
            if (PassoCdL == 0)
                setVar("PassoCdL", 1);
            
            if (ScaleZ == 0)
                setVar("ScaleZ", 1);
        }

        public override string objectName() { return "DTM"; }
        public override string objectListName() { return "DTM"; }
        public override int csiType() { return 256; }
        public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }
        public override int getIcon(int mode) { return 454; }
        public override bool isSingle() { return true; }

        /// <summary>
        /// Returns the names of properties to hide for the current Tipo: Interpolazione hides the
        /// TIN counters and contour display settings, TIN hides the interpolation counters and
        /// Raster, and a Tipo matching none of the three branches hides nothing.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> strhidden = new List<string>();

            if (Tipo.Equals("Interpolazione"))
                strhidden.AddRange(new string[] { "PuntiTIN", "CdlTIN", "Triangolazione", "Raster", "VisualizzaCdL", "ZminCdL", "ZmaxCdL", "PassoCdL" });
            else if (Tipo.Equals("TIN"))
                strhidden.AddRange(new string[] { "Punti", "Cdl", "Raster" });
            else if (Tipo.Equals("GRID"))
                strhidden.AddRange(new string[] { "Punti", "Cdl", "PuntiTIN", "CdlTIN", "Triangolazione" });

            return strhidden.ToArray();
        }

        /// <summary>
        /// Offers the single Aggiorna command only when the DTM flag check passes; cmd is numbered
        /// from the current count, so it is 1, and the command is flagged to be sent to this object
        /// and shown in the edit view.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            if (csiActionCommand.CheckFlag(component, this, "DTM", false))
            {
                csiActionCommand comm = new csiActionCommand(component, this);
                comm.cmd = commands.Count + 1;
                comm.bSend2obj = true;
                comm.ot_type = csiType();
                comm.objID = ID;
                comm.title = "Aggiorna";
                comm.icon = 1087;
                comm.bDataTreeView = false;
                comm.bDataEditView = true;
                commands.Add(comm.title, comm);
            }

            return commands;
        }

        /// <summary>
        /// Maps the action number back to a title through the same command dictionary, then
        /// dispatches by title: Contorno and Aggiorna match as substrings, Triangola and Elimina
        /// triangolazione only as exact titles, and anything unmatched goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string strcmd = component.getCommandKey(getCommands(), action);
            if (strcmd.Equals("Triangola"))
            {
                triangola();
                return true;
            }
            else if (strcmd.Contains("Contorno"))
            {
                generateContorno();
                return true;
            }
            else if (strcmd.Contains("Aggiorna"))
            {
                update(sender);
                return true;
            }
            else if (strcmd.Equals("Elimina triangolazione"))
            {
                elimina_triangolazione();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Widens the stored Z range so it includes one point and never narrows it, so the range
        /// must already be valid before this is called, as update(object) makes it.
        /// </summary>
        public void update(point3D pt)
        {
            if (pt.z > this.Zmax)
                setVar("Zmax", pt.z);
            if (pt.z < this.Zmin)
                setVar("Zmin", pt.z);
        }
        /// <summary>
        /// Resets the range to 0, then seeds both ends from the first point so the range is not
        /// anchored at zero. For Z values 12, 5 and 9 the result is Zmin 5 and Zmax 12. With no
        /// points, both ends stay 0.
        /// </summary>
        public void update(object sender)
        {
            setVar("Zmin", 0);
            setVar("Zmax", 0);

            csiObject[] obj = component.getObjects(csiPuntoTopografico.CSI_TYPE);
            if (obj != null && obj.Length > 0)
            {
                setVar("Zmin", obj[0].getVarD("Z"));
                setVar("Zmax", obj[0].getVarD("Z"));
                foreach (csiObject o in obj)
                {
                    double z = o.getVarD("Z");
                    if (z > this.Zmax)
                        setVar("Zmax", z);
                    if (z < this.Zmin)
                        setVar("Zmin", z);
                }
            }

            // The view is refreshed only when the sender implements an interface named IEdsView;
            // sender must not be null, since GetType is called on it.
            if (sender.GetType().GetInterface("IEdsView") != null)
                (sender as IEdsView).RefreshView();
        }
        /// <summary>
        /// Copies X, Y and Z of each object into a point array in the same order; a null input
        /// gives null and an empty input gives an empty array.
        /// </summary>
        public point3D[] getPunti(csiObject[] opunti)
        {
            if (!Object.Equals(opunti,null))
            {
                point3D[] pts = new point3D[opunti.Length];
                for (int i = 1; i <= opunti.Length; i++)
                    pts[i - 1] = new point3D(opunti[i - 1].getVarD("X"), opunti[i - 1].getVarD("Y"), opunti[i - 1].getVarD("Z"));
                return pts;
            }

            return null;
        }
        /// <summary>
        /// Links this object to the territorio as its DTM and erases the existing 2D triangulation
        /// before anything else, so switching away from TIN leaves none drawn. Only for TIN is the
        /// triangulation redrawn and a surface built from the territorio's shared point list. The
        /// static bUsaTriangolazione flag is set even when no territorio or draw mode exists.
        /// </summary>
        public void onDTM()
        {
            csiTerritorio territorio = this.component.getTerritorio();
            csiDrawMode drawmode = territorio != null ? this.component.getCsiDrawMode(territorio.csiType(), territorio.ID) : null;
            if (territorio != null && drawmode != null)
            {
                territorio.dtm = this;
                territorio.eliminaTriangolazione2D(drawmode);
                if (Tipo.Equals("TIN"))
                {
                    territorio.drawTriangolazione2D(drawmode);
                    csiActionCommand.createSurface(this.component, this, "TerraIn", csiTerritorio.points.ToArray());
                }
            }

            csiTerritorio.bUsaTriangolazione = Tipo.Equals("TIN");
        }

        /// <summary>
        /// Builds a 3D matrix from the shared territorio points, passing 1, 1, 1, and adds a ground
        /// surface on the prefixed Triangolazione layer with the contour display flag and step. The
        /// previous current layer is restored afterwards so later drawing does not land on
        /// Triangolazione. With no points nothing is drawn.
        /// </summary>
        public void triangola()
        {
            csiTerritorio territorio = this.component.getTerritorio();
            csiDrawMode drawmode = territorio != null ? this.component.getCsiDrawMode(territorio.csiType(), territorio.ID) : null;
            if (drawmode != null && territorio != null && csiTerritorio.points.Count > 0)
            {
                double[,] pSrc = point3D.toMatrix3D(csiTerritorio.points.ToArray(), 1, 1, 1);
                drawmode.cadView.addLayer(component.getPrefixLayer() + "Triangolazione", csiColor.foreground, 0, true);
                string oldlayer = drawmode.cadView.changeLayer(component.getPrefixLayer() + "Triangolazione");
                drawmode.cadView.addGroundSurface(pSrc, csiTerritorio.points.Count, false/*bRegen*/, this.VisualizzaCdL, this.PassoCdL, null, 0);
                drawmode.cadView.changeLayer(oldlayer);
            }
        }
        /// <summary>
        /// Erases both the Triangolazione and DTM layers under the component prefix; without a
        /// territorio or draw mode it does nothing.
        /// </summary>
        public void elimina_triangolazione()
        {
            csiTerritorio territorio = this.component.getTerritorio();
            csiDrawMode drawmode = territorio != null ? this.component.getCsiDrawMode(territorio.csiType(), territorio.ID) : null;
            if (drawmode != null)
            {
                drawmode.cadView.eraseLayers(new string[] { component.getPrefixLayer() + "Triangolazione" });
                drawmode.cadView.eraseLayers(new string[] { component.getPrefixLayer() + "DTM" });
            }
        }
        /// <summary>
        /// Contours are not drawn here: the method links this DTM to the territorio and regenerates
        /// its views.
        /// </summary>
        public void disegna_curve_di_livello()
        {
            csiTerritorio territorio = this.component.getTerritorio();
            csiDrawMode drawmode = this.component.getCsiDrawMode(territorio.csiType(), territorio.ID);
            if (drawmode != null)
            {
                territorio.dtm = this;
                this.component.RegenViews(territorio);
            }
        }
        /// <summary>
        /// Removes only the DTM.CurveDiLivello layer and leaves the triangulation layers in place.
        /// </summary>
        public void elimina_curve_di_livello()
        {
            csiTerritorio territorio = this.component.getTerritorio();
            csiDrawMode drawmode = this.component.getCsiDrawMode(territorio.csiType(), territorio.ID);
            if (drawmode != null)
                drawmode.cadView.eraseLayers(new string[] { component.getPrefixLayer() + "DTM.CurveDiLivello" });
        }

        /// <summary>
        /// Uses the selected topographic points when any are selected, otherwise all of them. The
        /// points are sorted with sortPoly, and the polygon that geometry.chainHull returns is
        /// added as a new polygonal. With no points, or a null result, nothing is added.
        /// </summary>
        public void generateContorno()
        {
            point3D[] ptpoints = this.getPunti(this.component.getSelectionObjects("c$", csiPuntoTopografico.CSI_TYPE));
            if (Object.Equals(ptpoints, null) || ptpoints.Length == 0)
                ptpoints = this.getPunti(this.component.getObjects(csiPuntoTopografico.CSI_TYPE));

            if (!Object.Equals(ptpoints, null) && ptpoints.Length > 0)
            {
                ptpoints = geometry.sortPoly(ptpoints, 0, 0);

                point3D[] poly = geometry.chainHull(ptpoints);
                if (!Object.Equals(poly, null))
                    csiPoligonaleTopografica.add(this.component, poly);
            }
        }

        /// <summary>
        /// Default Tipo choices until init replaces them; the first entry is the default value that
        /// the Tipo getter passes to getCheckString.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Interpolazione", "TIN" };

        /// <summary>
        /// Supplies the fixed drop-down for Tipo in the property grid; because the values are
        /// exclusive, free text cannot be typed, and any other property gets no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiDTM._ListofTipo);
                else
                    return null;
            }
        }

        [DisplayName("Tipo")]
        [Description("Tipo di elaborazione del DTM")]
        [Category(csiDTM.catGenerale)]
        [TypeConverter(typeof(csiDTM.objStringConverter))]
        [Refresh(true,false,false)]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            // Setting Tipo at once reapplies the DTM drawing through onDTM, so the drawing and the
            // hidden properties follow the new mode.
            set { setVar("Tipo", value); onDTM(); }
        }

        [Description("Punti del piano quotato definiti dall'utente")]
        [Category(csiDTM.catInterpolazione)]
        public int Punti { get { return setVarI("Punti", component.getDataCount(csiPuntoTopografico.CSI_TYPE)); } }
        [DisplayName("Curve di livello")]
        [Description("Curve di livello definite dall'utente")]
        [Category(csiDTM.catInterpolazione)]
        public int Cdl { get { return setVarI("Cdl", component.getDataCount(611)); } }

        [DisplayName("Punti")]
        [Description("Punti del piano quotato definiti dall'utente")]
        [Category(csiDTM.catTIN)]
        public int PuntiTIN { get { return setVarI("PuntiTIN", component.getDataCount(csiPuntoTopografico.CSI_TYPE)); } }
        [DisplayName("Curve di livello")]
        [Description("Curve di livello calcolate in base ai punti topografici")]
        [Category(csiDTM.catTIN)]
        public int CdlTIN { get { return setVarI("CdlTIN", component.getDataCount(611)); } }

        [DisplayName("Raster")]
        [Description("Raster di origine o calcolato")]
        [Category(csiDTM.catGRID)]
        public string Raster
        {
            get { return getVarS("Raster"); }
            set { setVar("Raster", value); }
        }

        [Description("Zmin")]
        [Category(csiDTM.catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Zmin { get { return getVarD("Zmin"); } }
        [Description("Zmax")]
        [Category(csiDTM.catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Zmax { get { return getVarD("Zmax"); } }

        [DisplayName("Visualizza")]
        [Description("Visualizza curve di livello")]
        [Category(csiDTM.catVisualizzazioneCdl)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool VisualizzaCdL
        {
            get { return getVarB("VisualizzaCdL"); }
            // Changing contour visibility reruns onDTM so the drawing follows the new setting.
            set { setVar("VisualizzaCdL", value); onDTM(); }
        }
        /// <summary>
        /// Contour step: init replaces a stored zero with 1, and triangola passes this value to
        /// addGroundSurface.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Passo")]
        [Description("Passo")]
        [Category(csiDTM.catVisualizzazioneCdl)]
        public double PassoCdL
        {
            get { return getVarD("PassoCdL"); }
            set { setVar("PassoCdL", value); }
        }

        [DisplayName("Fattore di Scala Z")]
        [Description("Fattore di Scala Z (default=1)")]
        [Category(csiDTM.catVisualizzazione3D)]
        public double ScaleZ
        {
            get { return getVarD("ScaleZ"); }
            set { setVar("ScaleZ", value); }
        }
    }
}
