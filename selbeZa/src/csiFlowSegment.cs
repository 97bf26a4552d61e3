/*
 * Models a link element that joins a source element (Origine) to a destination element (Recapito)
 * by link name, and keeps its geometry as a vertex list in the shared coords field through
 * loadCoords and saveCoords. Placing, moving, drawing and shape calls branch on the draw mode and
 * on IsVertical: a vertical segment is a point in drawmode 0 and a polyline everywhere else. After
 * placement, setLocation sets Piano and updateConnessioni fills each unassigned end with the
 * nearest candidate within 1 unit. In drawmode 4, createConnessioni does the reverse and builds a
 * two-point line from the positions of the linked elements. The static updateEstremi shifts
 * segment ends when a linked element moves, and the Origine and Recapito getters check stored
 * names against static candidate lists, calling checkOrigini and checkRecapiti first.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// The candidate name lists are static and shared by every instance, so a checkOrigini or
    /// checkRecapiti call made for one segment changes what the getters and searches of all
    /// segments see.
    /// </summary>
    public class csiFlowSegment : csiDistributionFlowElement
    {
        public csiFlowSegment(csiComponent component)
            : base(component, 0)
        {
        }
        public csiFlowSegment(csiComponent component, int index)
            : base(component, index)
        {
        }
        /// <summary>
        /// Only this constructor can run init, and only when bInit is true; the other two leave
        /// initialisation to the caller.
        /// </summary>
        public csiFlowSegment(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override int getIcon(int mode)
        {
            return 1295;
        }
        public override bool HasEtichette()
        {
            return true;
        }
        /// <summary>
        /// Origine and Recapito are read through their getters, which can write back the first
        /// candidate name when the stored one is not listed, so building a tooltip may change data.
        /// Length is formatted with "0.##", e.g. 12.345 gives "12.35" and 5 gives "5".
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string ttip = "Diramazione " + Nome;
            ttip += "\r\n" + Tipologia;
            ttip += "\r\n" + Origine + "-->" + Recapito;
            ttip += "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";
            return ttip;
        }
        /// <summary>
        /// The cast throws InvalidCastException unless csiObj is a csiFlowSegment. The base copy
        /// runs first, then the two end names and the stored length are copied across.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiFlowSegment obj = (csiFlowSegment)csiObj;
            Origine = obj.Origine;
            Recapito = obj.Recapito;
            lunghezza_calc = obj.lunghezza_calc;
        }

        /// <summary>
        /// In verify mode the checks run in order: origin placeholder, origin lookup, destination
        /// placeholder, destination lookup, and then the base check, so only the first failure is
        /// reported. Outside verify mode, insert rejects a Nome already counted for this type, and
        /// any mode rejects an empty Nome.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.verify)
            {
                if (Origine.Equals("(non assegnato)"))
                    return csiCheck.getFalse("Origine non assegnata");
                else if (getOrigine() == null)
                    return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");
                else if (Recapito.Equals("(non assegnato)"))
                    return csiCheck.getFalse("Recapito non assegnato");
                else if (getRecapito() == null)
                    return csiCheck.getFalse("Recapito '" + Recapito + "' inesistente!");
                else
                    return base.getCheck(mode);
            }
            else if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }
        /// <summary>
        /// A vertical segment is "lineare" in schema and 3D but "puntuale" in pianta; any other
        /// segment is "lineare" in all three; an unknown view name gives "". createConnessioni asks
        /// linked elements this question with "schema".
        /// </summary>
        public override string getGeometryType(String viewtype)
        {
            if (IsVertical())
            {
                if (viewtype.Equals("schema") || viewtype.Equals("3D"))
                    return "lineare";
                else if (viewtype.Equals("pianta"))
                    return "puntuale";
                else
                    return "";
            }
            else
            {
                if (viewtype.Equals("schema"))
                    return "lineare";
                else if (viewtype.Equals("pianta") || viewtype.Equals("3D"))
                    return "lineare";
                else
                    return "";
            }
        }
        /// <summary>
        /// rotZ is always hidden, and Tipo is hidden for types 420 and 418. A non-vertical segment
        /// hides X, Y and Z because its geometry lives in coords. A vertical one hides Piano, which
        /// matches isInPiano treating it as present on every piano.
        /// </summary>
        public override String[] getHideProperties()
        {
            List<String> hp = new List<string>(base.getHideProperties());
            hp.Add("rotZ");
            if (csiType() == 420 || csiType() == 418)
                hp.Add("Tipo");
            if (!IsVertical())
                hp.AddRange(new string[] { "X", "Y", "Z" });
            else
                hp.Add("Piano");
            return hp.ToArray();
        }

        /// <summary>
        /// Vertical segments belong to every piano; the others belong only to the piano whose Nome
        /// equals the stored Piano.
        /// </summary>
        public override bool isInPiano(csiPiano piano)
        {
            if (IsVertical())
                return true;
            else
                return piano.getVarS("Nome").Equals(Piano);
        }
        /// <summary>
        /// Drawmode 0 picks the point representation for vertical segments and the polyline for the
        /// rest, drawmode 4 always uses the polyline, and any other mode adds nothing. Only after a
        /// successful add are Piano (from a type-400 draw object), a default Tipologia (when empty)
        /// and, in drawmode 4, a starting length of 5 filled in.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            bool bAggiungiOggetto = false;
            csiDrawMode csimg = req.cadview.getCsiDrawMode();
            if (csimg.drawmode== 0)
            {
                if (IsVertical())
                    bAggiungiOggetto = csiRappresentazionePunto.newGraphObject(this, req);
                else
                    bAggiungiOggetto = csiRappresentazioneMultiLinea.newGraphObject(this, req);
            }
            else if (csimg.drawmode == 4)
            {
                bAggiungiOggetto = csiRappresentazioneMultiLinea.newGraphObject(this, req);
            }
            if (bAggiungiOggetto)
            {
                csiObject oPiano = (csiObject)req.cadview.getObjectDraw();
                if (oPiano != null && oPiano.csiType() == 400)
                {
                    Piano = oPiano.getVarS("Nome");
                }
                if (Tipologia.Equals(""))
                    Tipologia = getDefaultTipologia();
                if (csimg.drawmode == 4)
                    lunghezza_calc = 5d;
            }
            return bAggiungiOggetto;
        }

        /// <summary>
        /// The vertex arrays are stored through the polyline representation first. Piano is then
        /// chosen from the current draw object, ends are linked automatically, and in drawmode 0
        /// the length is recomputed from the new geometry.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            bool bInsert = csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z, false);

            csiObject objdraw = component.getDrawObject(mode.cadView);
            if (objdraw.isSubClassOf("selbeZa.csiImpianto"))
            {
                csiObject oPianoDato = component.getObject(400);
                if (oPianoDato != null)
                {
                    // Under a csiImpianto draw object, the type-400 object is selected by matching
                    // its Z against the first point's Y coordinate.
                    csiObject oPianoImp = oPianoDato.selectObject("Z", Y[0]);
                    if (oPianoImp != null) Piano = oPianoImp.getVarS("Nome");
                }
            }
            else if (objdraw.csiType() == 400)
            {
                Piano = objdraw.getVarS("Nome");
                if (!Piano.Equals(""))
                {
                    csiPiano oPiano = (csiPiano)getObjPiano();
                    if (oPiano != null)
                        if (coords != null)
                        {
                            // Every vertex takes the piano's quota_pc as z, so the whole segment
                            // lies at that level before the result is saved for this draw mode.
                            double oPianoQ = oPiano.getVarD("quota_pc");
                            foreach (point3D pt in coords)
                                pt.z = oPianoQ;
                            saveCoords(mode.drawmode, coords);
                        }

                }
            }
            // Auto-linking runs only when the vertices were stored and the segment is not
            // vertical; it leaves ends that are already assigned alone.
            if (bInsert && !IsVertical())
                updateConnessioni(mode);
            // lunghezza_calc is only recomputed in drawmode 0; in drawmode 4 it keeps the value
            // set at creation or entered by hand.
            if (mode.drawmode == 0)
                lunghezza_calc = getLunghezza(mode.drawmode);
            return bInsert;
        }
        /// <summary>
        /// Single-point placement always returns true. In drawmode 4 Piano comes from the type-400
        /// object whose Z matches Y. In drawmode 0 Piano comes from a type-400 parent, and a
        /// vertical segment rebuilds or moves its stacked vertices.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObject parObj = component.getDrawObject(mode.cadView);
            csiRifInfo rif = getRif(parObj);
            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);
            if (mode.drawmode == 4)
            { //schema
                csiObject oPianoDato = component.getObject(400);
                if (oPianoDato != null)
                {
                    csiObject oPianoImp = oPianoDato.selectObject("Z", Y);
                    if (oPianoImp != null) Piano = oPianoImp.getVarS("Nome");
                }
            }
            else if (mode.drawmode == 0)
            { //pianta
                if (parObj.csiType() == 400)
                    Piano = parObj.getVarS("Nome");
                if (IsVertical())
                {
                    coords = loadCoords(mode.drawmode);
                    // With fewer than two vertices, one vertex is created per type-400 object at
                    // (X, Y, quota_pc). For example, objects at quota 0, 3 and 6 give three points
                    // stacked above (X, Y). Otherwise every existing vertex is moved to X, Y and
                    // keeps its z.
                    if (coords == null || coords.Length < 2)
                    {
                        List<point3D> pp = new List<point3D>();
                        csiObject[] pianos = component.getObjects(400);
                        foreach (csiObject p in pianos)
                            pp.Add(new point3D(X, Y, p.getVarD("quota_pc")));
                        saveCoords(mode.drawmode, pp.ToArray());
                    }
                    else
                    {
                        foreach (point3D pt in coords)
                        {
                            pt.x = X;
                            pt.y = Y;
                        }
                        saveCoords(mode.drawmode, coords);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The same split as getShape2D and getShape3D: the point representation is used only for a
        /// vertical segment in drawmode 0.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            if (IsVertical() && mode.drawmode == 0)
                csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
            else
                csiRappresentazioneMultiLinea.moveLocation(this, mode, dx, dy);
        }

        /// <summary>
        /// Caching the loaded array in coords matters: updateEstremi calls flow.loadCoords and then
        /// edits flow.coords directly, and several other methods reuse coords once it is set.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            coords = base.loadCoords(drawmode);
            return coords;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            if (IsVertical() && mode.drawmode == 0)
                return csiRappresentazionePunto.getShape2D(this, mode, null);
            else
                return csiRappresentazioneMultiLinea.getShape2D(this, mode, null);

        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            if (IsVertical() && mode.drawmode == 0)
                return csiRappresentazionePunto.getShape3D(this, mode, null);
            else
                return csiRappresentazioneMultiLinea.getShape3D(this, mode, null);

        }

        /// <summary>
        /// These defaults return an empty list and null, so onRemoving deletes nothing unless a
        /// subclass lists internal element types.
        /// </summary>
        public virtual List<int> getTipoElementiInterni() { return new List<int>(); }
        public virtual csiObject getImpianto() { return null; }

        /// <summary>
        /// Nothing happens for a null mode or when both ends are already assigned. At least two
        /// vertices are needed. The first vertex is matched against origin candidates and the last
        /// against destination candidates, each within distance 1.
        /// </summary>
        public override void updateConnessioni(csiDrawMode mode)
        {
            if (mode != null)
                if (Origine.Equals("(non assegnato)") || Recapito.Equals("(non assegnato)"))
                {

                    if (coords == null) coords = loadCoords(mode.drawmode);
                    if (coords != null)
                        if (coords.Length >= 2)
                        {
                            try
                            {
                                // Tolerance passed as prec: an endpoint at (10, 5) links to a
                                // candidate at (10.6, 5), which is 0.6 away, but not to one at
                                // (11.5, 5), which is 1.5 away.
                                double dist = 1;
                                string linkName;
                                csiObject gemitore = getParent();
                                if (Origine.Equals("(non assegnato)"))
                                {
                                    point3D p0 = coords[0];
                                    linkName = getNearestElemento(mode.drawmode, 0, p0.x, p0.y, dist);
                                    if (linkName != null) setVar("Origine", linkName);
                                }
                                if (Recapito.Equals("(non assegnato)"))
                                {
                                    point3D pn = coords[coords.Length - 1];
                                    linkName = getNearestElemento(mode.drawmode, 1, pn.x, pn.y, dist);
                                    if (linkName != null) setVar("Recapito", linkName);
                                }

                            }
                            catch
                            {

                            }
                        }
                }
        }

        /// <summary>
        /// Runs only in drawmode 4 with both ends assigned, and rebuilds only when forced or when
        /// fewer than two vertices are stored. The new line is origin point then destination point.
        /// </summary>
        public override void createConnessioni(csiDrawMode mode, bool bForce)
        {
            if (mode.drawmode != 4)
                return;
            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)"))
            {
                if (coords == null) coords = loadCoords(mode.drawmode);
                if (bForce || coords == null || coords.Length < 2)
                {
                    ICsiElementoImpianto origine = getOrigine();
                    ICsiElementoImpianto recapito = getRecapito();
                    if (origine != null && recapito != null)
                    {
                        csiObject oPiano = getObjPiano();
                        csiDistributionFlowElement elOrigine = origine as csiDistributionFlowElement;
                        csiDistributionFlowElement elRecapito = recapito as csiDistributionFlowElement;
                        List<point3D> pts = new List<point3D>();
                        string viewtype = "schema";
                        // A point-like end contributes its own X, Y and Z. A linear end
                        // contributes the point that point3D.getByY finds at the piano's quota_pc
                        // with tolerance 0.1, or its first vertex if none is found. A linear end
                        // with fewer than two vertices contributes nothing.
                        if (elOrigine.getGeometryType(viewtype).Equals("puntuale"))
                            pts.Add(new point3D(elOrigine.getX(mode.drawmode), elOrigine.getY(mode.drawmode), elOrigine.getZ(mode.drawmode)));
                        else if (elOrigine.getGeometryType(viewtype).Equals("lineare"))
                        {
                            point3D[] coordsOrigine = elOrigine.loadCoords(mode.drawmode);
                            if (coordsOrigine != null && coordsOrigine.Length >= 2)
                            {
                                point3D pt = point3D.getByY(coordsOrigine, oPiano.getVarD("quota_pc"), 0.1);
                                if (pt != null) pts.Add(pt);
                                else pts.Add(coordsOrigine[0]);
                            }
                        }
                        if (elRecapito.getGeometryType(viewtype).Equals("puntuale"))
                            pts.Add(new point3D(elRecapito.getX(mode.drawmode), elRecapito.getY(mode.drawmode), elRecapito.getZ(mode.drawmode)));
                        else if (elRecapito.getGeometryType(viewtype).Equals("lineare"))
                        {
                            point3D[] coordsRecapito = elRecapito.loadCoords(mode.drawmode);
                            if (coordsRecapito != null && coordsRecapito.Length >= 2)
                            {
                                point3D pt = point3D.getByY(coordsRecapito, oPiano.getVarD("quota_pc"), 0.1);
                                if (pt != null) pts.Add(pt);
                                else pts.Add(coordsRecapito[0]);
                            }
                        }
                        // The coords are saved only when both ends produced a point; otherwise the
                        // stored geometry stays as it was.
                        if (pts.Count == 2)
                            saveCoords(mode.drawmode, pts.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Subclasses return the element types accepted at each end. getOrigine, getRecapito,
        /// getNearestElemento and onChangeOrigine/onChangeRecapito all pass these lists to
        /// getElementoByLinkName.
        /// </summary>
        public virtual List<int> getTipiOrigine()
        {
            return new List<int>();
        }
        public virtual List<int> getTipiRecapito()
        {
            return new List<int>();
        }
        /// <summary>
        /// Property-grid dropdown for Origine, Recapito and Tipo. The values are exclusive, so the
        /// grid offers only listed names. The lists are read when the dropdown opens, and any other
        /// property gets no list.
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
                if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new StandardValuesCollection(_ListofRecapiti);
                else if (context.PropertyDescriptor.Name.Equals("Origine"))
                    return new StandardValuesCollection(_ListofOrigini);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else return null;
            }
            public objStringConverter():base()
            {

            }
        }
        /// <summary>
        /// Shared candidate names for each end. The "(non assegnato)" entry is skipped by the
        /// nearest-element searches, and the getters fall back to element 0 when a stored name is
        /// missing.
        /// </summary>
        public static string[] _ListofOrigini;
        public static string[] _ListofRecapiti;

        /// <summary>
        /// Any exception from the lookup or the cast is turned into null, which getCheck then
        /// reports as a nonexistent origin.
        /// </summary>
        public ICsiElementoImpianto getOrigine()
        {
            try
            {
                return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiOrigine().ToArray(), Origine);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Same pattern as getOrigine, using the destination types and the Recapito name.
        /// </summary>
        public ICsiElementoImpianto getRecapito()
        {
            try
            {
                return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), Recapito);

            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Hooks run before every read of the candidate lists, by the Origine/Recapito getters and
        /// by both nearest-element searches; they do nothing here.
        /// </summary>
        public virtual void checkOrigini()
        {

        }
        public virtual void checkRecapiti()
        {

        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }
        /// <summary>
        /// Always returns 0 for every property name, direction and end.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            return 0;
        }
        /// <summary>
        /// Network traversal follows the flow direction: next is the destination and previous is
        /// the origin, both resolved by name on each call.
        /// </summary>
        public override ICsiElementoImpianto getImpiantoNext()
        {
            return getRecapito();
        }
        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return getOrigine();
        }
        /// <summary>
        /// For pos 0 the result is the piano's quota_pc plus h minus this segment's z in drawmode
        /// 0; for example 3 + 2.7 - 1.2 gives 4.5. Any other pos gives 0.
        /// </summary>
        public double getLunghezza(csiObject piano, int pos)
        {
            double lunghezza = 0;
            if (pos == 0)
            {
                double z = getZ(0);
                double quota = piano.getVarD("quota_pc") + piano.getVarD("h");
                lunghezza = quota - z;
            }
            return lunghezza;
        }
        /// <summary>
        /// Candidates are names from the list for dir, resolved to elements and kept only when they
        /// lie on the same piano name ("" when there is no piano). The 2D distance to each
        /// candidate's point in this draw mode is measured. A strictly smaller distance replaces
        /// the best, so ties keep the first name. The name is returned only if the best distance is
        /// at most prec, and a dir other than 0 or 1 always gives null.
        /// </summary>
        public virtual string getNearestElemento(int drawmode, int dir, double x, double y, double prec)
        {
            point3D pt = new point3D(x, y);
            double dist;
            double minDist = 1e9;
            string nearest = null;
            string nomePiano = "";
            ICsiElementoImpianto elem = null;
            csiObject oPiano = getObjPiano();
            if (oPiano != null) nomePiano = oPiano.getVarS("Nome");
            if (dir == 0) checkOrigini();
            else if (dir == 1) checkRecapiti();
            if (dir == 0 && _ListofOrigini != null)
            {
                foreach (string name in _ListofOrigini)
                {
                    if (name.Equals("(non assegnato)"))
                        continue;
                    elem = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiOrigine().ToArray(), name);
                    if (elem != null && elem.getNomePiano().Equals(nomePiano))
                    {
                        dist = geometry.calcDist(pt, elem.getImpiantoPoint(drawmode));
                        if (dist < minDist)
                        {
                            minDist = dist;
                            nearest = elem.getLinkName();
                        }
                    }
                }
            }
            else if (dir == 1 && _ListofRecapiti != null)
            {
                foreach (string name in _ListofRecapiti)
                {
                    if (name.Equals("(non assegnato)"))
                        continue;
                    elem = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), name);
                    if (elem != null && elem.getNomePiano().Equals(nomePiano))
                    {
                        dist = geometry.calcDist(pt, elem.getImpiantoPoint(drawmode));
                        if (dist < minDist)
                        {
                            minDist = dist;
                            nearest = elem.getLinkName();
                        }
                    }
                }
            }
            if (minDist <= prec)
                return nearest;
            else
                return null;
        }
        /// <summary>
        /// Same search as getNearestElemento, but it measures 3D distance and always takes the
        /// candidate's point from drawmode 1, whatever view is active.
        /// </summary>
        public virtual string getNearest3DElemento(int dir, double x, double y, double z, double prec)
        {
            point3D pt = new point3D(x, y, z);
            double dist;
            double minDist = 1e9;
            string nearest = null;
            string nomePiano = "";
            ICsiElementoImpianto elem = null;
            csiObject oPiano = getObjPiano();
            if (oPiano != null) nomePiano = oPiano.getVarS("Nome");
            if (dir == 0) checkOrigini();
            else if (dir == 1) checkRecapiti();
            if (dir == 0 && _ListofOrigini != null)
            {
                foreach (string name in _ListofOrigini)
                {
                    if (name.Equals("(non assegnato)"))
                        continue;
                    elem = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiOrigine().ToArray(), name);
                    if (elem != null && elem.getNomePiano().Equals(nomePiano))
                    {
                        point3D ptElem = elem.getImpiantoPoint(1);
                        dist = geometry.calcDist3D(pt, ptElem);
                        if (dist < minDist)
                        {
                            minDist = dist;
                            nearest = elem.getLinkName();
                        }
                    }
                }
            }
            else if (dir == 1 && _ListofRecapiti != null)
            {
                foreach (string name in _ListofRecapiti)
                {
                    if (name.Equals("(non assegnato)"))
                        continue;
                    elem = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), name);
                    if (elem != null && elem.getNomePiano().Equals(nomePiano))
                    {
                        point3D ptElem = elem.getImpiantoPoint(1);
                        dist = geometry.calcDist3D(pt, ptElem);
                        if (dist < minDist)
                        {
                            minDist = dist;
                            nearest = elem.getLinkName();
                        }
                    }
                }
            }
            if (minDist <= prec)
                return nearest;
            else
                return null;
        }
        /// <summary>
        /// If "Piano." plus the stored name resolves to a type-400 object, its quota_pc is added to
        /// the drawmode-0 z; otherwise the bare z is returned.
        /// </summary>
        public double getQuota(int pos)
        {
            csiObject oPiano = csiObjectLink.getCsiObjectByName(component, "Piano." + Piano);
            if (oPiano != null && oPiano.csiType() == 400)
                return oPiano.getVarD("quota_pc") + getZ(0);
            return getZ(0);
        }
        /// <summary>
        /// Finds segments of type ot_typeDiram whose Origine or Recapito is the moved element. It
        /// shifts their first vertex (origins) or last vertex (destinations) by toPt minus fromPt,
        /// saves and redraws them, and returns true if any were changed. For example, a move from
        /// (2, 3) to (5, 7) adds 3 to x and 4 to y. Every matched object must be a csiFlowSegment,
        /// or the loop cast throws.
        /// </summary>
        public static bool updateEstremi(csiComponent component, csiDrawMode mode, int ot_typeDiram, csiProduct elemMove, point3D fromPt, point3D toPt)
        {
            bool exe = false;
            csiObject[] flowsO = component.getObjects(ot_typeDiram, "Origine", elemMove.getLinkName());
            csiObject[] flowsR = component.getObjects(ot_typeDiram, "Recapito", elemMove.getLinkName());
            if (flowsO == null && flowsR == null)
                return false;
            double dx = toPt.x - fromPt.x;
            double dy = toPt.y - fromPt.y;
            if (flowsO != null)
            {
                foreach (csiFlowSegment flow in flowsO)
                {
                    // This relies on the loadCoords override filling flow.coords. A segment linked
                    // to the moved element at both ends has both of its ends shifted.
                    flow.loadCoords(mode.drawmode);
                    if (flow.coords != null)
                    {
                        flow.coords[0].x += dx;
                        flow.coords[0].y += dy;
                        flow.saveCoords(mode.drawmode, flow.coords);
                        flow.redraw(mode);
                        exe = true;
                    }
                }
            }
            if (flowsR != null)
            {
                foreach (csiFlowSegment flow in flowsR)
                {
                    flow.loadCoords(mode.drawmode);
                    if (flow.coords != null)
                    {
                        flow.coords[flow.coords.Length - 1].x += dx;
                        flow.coords[flow.coords.Length - 1].y += dy;
                        flow.saveCoords(mode.drawmode, flow.coords);
                        flow.redraw(mode);
                        exe = true;
                    }
                }
            }
            return exe;
        }
        /// <summary>
        /// The default segment reports pressure flow and is not vertical. Overriding IsVertical
        /// switches the point/polyline choices and the hidden properties throughout the class.
        /// </summary>
        public virtual bool IsPressure()
        {
            return true;
        }
        public virtual bool IsVertical()
        {
            return false;
        }
        /// <summary>
        /// Returns quietly if the new origin is not found. The first vertex becomes the element's X
        /// and Y minus the reference offset from getRif (e.g. X 10 with rif.x 2 gives 8), and the
        /// old last vertex is kept. Intermediate vertices are dropped, and the two points are saved
        /// in drawmode 0 before expandVertex runs.
        /// </summary>
        public virtual void onChangeOrigine()
        {
            csiObject elem = component.getElementoByLinkName(getTipiOrigine().ToArray(), Origine);
            if (object.Equals(elem, null))
                return;
            if (coords == null) coords = loadCoords(0);
            csiRifInfo rif = getRif(elem);
            point3D start = new point3D(elem.getVarD("X") - rif.x, elem.getVarD("Y") - rif.y);
            point3D end = new point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y);
            coords = new point3D[] { start, end };
            saveCoords(0, coords);
            csiRappresentazioneMultiLinea.expandVertex(this);
        }
        /// <summary>
        /// Mirror of onChangeOrigine: it keeps the first vertex and moves the last vertex to the
        /// new destination's X and Y minus its reference offset.
        /// </summary>
        public virtual void onChangeRecapito()
        {
            csiObject elem = component.getElementoByLinkName(getTipiRecapito().ToArray(), Recapito);
            if (object.Equals(elem, null))
                return;
            if (coords == null) coords = loadCoords(0);
            csiRifInfo rif = getRif(elem);
            point3D start = new point3D(coords[0].x, coords[0].y);
            point3D end = new point3D(elem.getVarD("X") - rif.x, elem.getVarD("Y") - rif.y);
            coords = new point3D[] { start, end };
            saveCoords(0, coords);
            csiRappresentazioneMultiLinea.expandVertex(this);
        }
        /// <summary>
        /// Deletes every object of each internal type whose Link equals this segment's link and
        /// returns the total count that removeObject reports.
        /// </summary>
        public override int onRemoving()
        {
            int removed = 0;
            foreach (int tipo in getTipoElementiInterni())
            {
                csiObject[] interni = component.getObjects(tipo, "Link", getLink());
                if (interni != null)
                {
                    foreach (csiObject obj in interni)
                        removed += component.removeObject(obj.csiType(), obj.ID);
                }
            }
            return removed;
        }
        /// <summary>
        /// Both end names are cleared when pasted. The call passes a null mode, for which
        /// updateConnessioni returns at once without linking.
        /// </summary>
        public override void onPasteClipboard()
        {
            setVar("Origine", "");
            setVar("Recapito", "");
            updateConnessioni(null);
        }

        /// <summary>
        /// Each read writes DN from the tipologia's DN parameter, or 0 without a tipologia, and
        /// returns what setVarD gives back.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro nominale")]
		[System.ComponentModel.Category("D) Calcolo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
        public double DN
        {
            get
            {
					csiTipologia t = getTipologia();
					if (!object.Equals(t, null))
						return setVarD("DN",t.getParameter("DN"));
					else
						return setVarD("DN", 0);
			}
        }
        /// <summary>
        /// Only shapes whose type starts with "Circolare" or "Coassiale" give a value, in mm, and
        /// it is also stored as "diametro". Other shapes or a missing tipologia return 0 and leave
        /// the stored value untouched.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro esterno")]
        [Description("Diametro")]
        [System.ComponentModel.Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double diametro
        {
            get
            {
                csiTipologia t = getTipologia();
                if (!object.Equals(t, null))
                    if (t.Forma2D.Tipo.StartsWith("Circolare") ||
                        t.Forma2D.Tipo.StartsWith("Coassiale"))
                    {
							double res = t.Forma2D.getDiametro(uSdM_L.mm);
							setVar("diametro", res);
							return res;
					}
					else
                        return 0;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Same rule as diametro, but it uses the inner diameter and stores it as
        /// "diametro_interno".
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro interno")]
        [Description("Diametro")]
        [System.ComponentModel.Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double diametro_interno
        {
            get
            {
                csiTipologia t = getTipologia();
                if (!object.Equals(t, null))
                    if (t.Forma2D.Tipo.StartsWith("Circolare") ||
                        t.Forma2D.Tipo.StartsWith("Coassiale"))
                    {
							double res = t.Forma2D.getDiametroInterno(uSdM_L.mm);
							setVar("diametro_interno", res);
							return res;
					}
					else
                        return 0;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Stored length: recomputed by setLocation in drawmode 0, set to 5 for new schema
        /// segments, and copied by copyFrom.
        /// </summary>
        [SdMAttribute(uSdM.m,uSdM.ft)]
        [DisplayName("Lunghezza")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
		[System.ComponentModel.Category("D) Calcolo")]
		public double lunghezza_calc {
            get {
                return getVarD("lunghezza_calc");
            }
            set {
                setVar("lunghezza_calc", value);
            }
        }

        /// <summary>
        /// Read-only: it returns whatever has been stored under "Verifica"; nothing shown here
        /// writes it.
        /// </summary>
        [Description("Verifica")]
		[System.ComponentModel.Category("D) Calcolo")]
		public string Verifica
        {
            get
            {
                return getVarS("Verifica");
            }
        }
        /// <summary>
        /// Reading can change data. After checkOrigini, a stored name that is not found in
        /// _ListofOrigini is replaced by the list's first entry, which is then returned; with no
        /// list the result is "". The setter stores any string without checking it.
        /// </summary>
        [Description("Origine del tratto")]
        [System.ComponentModel.Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Origine
        {
            get
            {
				checkOrigini();
                string val = getVarS("Origine");
                if ((_ListofOrigini == null) || (!ExtStrings.existsString(val, _ListofOrigini)))
                {
                    if (((!ExtStrings.existsString(val, _ListofOrigini))))
                    {
                        if (_ListofOrigini == null)
                            return "";
                        setVar("Origine", _ListofOrigini[0]);
                        return _ListofOrigini[0];
                    }
                }
                return val;
            }
            set
            {
                setVar("Origine", value);
            }
        }
        /// <summary>
        /// Same normalisation as Origine, except that while csiComponent.bLoading is set the stored
        /// name is returned as is and never replaced.
        /// </summary>
        [Description("Recapito del tratto")]
        [System.ComponentModel.Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                checkRecapiti();
                string val =  getVarS("Recapito");
                if (csiComponent.bLoading) return val;
                if ((_ListofRecapiti == null) || (!ExtStrings.existsString(val, _ListofRecapiti)))
                {
                    if (((!ExtStrings.existsString(val, _ListofRecapiti))))
                    {
                        if (_ListofRecapiti == null)
                            return "";
                        setVar("Recapito", _ListofRecapiti[0]);
                        return _ListofRecapiti[0];
                    }
                }
                return val;
            }
            set
            {
                setVar("Recapito", value);
            }
        }

        /// <summary>
        /// Read-only value taken as stored under "V"; this class never writes it.
        /// </summary>
        [DisplayName("Velocità")]
        [Description("Velocità")]
		[System.ComponentModel.Category("D) Calcolo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get
            {
                return getVarD("V");
            }
        }
    }
}
