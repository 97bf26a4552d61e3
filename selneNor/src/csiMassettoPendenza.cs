/*
 * Models a sloped screed area that drains to a chosen outlet, providing its validation,
 * property-grid behaviour and 2D/3D drawing. A static list of outlet link names is rebuilt by
 * checkRecapiti on each init and is shared by all instances; the Recapito getter and the
 * property-grid converter both read it. When Recapito changes, ExecuteAction routes the change to
 * recalc, which turns the element toward the outlet. Drawing loads coordinates lazily, picks a
 * reference frame from the containing object, then builds the 2D shape or a 3D solid extruded by
 * the typology's thickness.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using selneNor.core;
using System.Linq;

namespace selneNor
{
    public class csiMassettoPendenza : csiProduct
    {
// INIT OBJECT
        public csiMassettoPendenza(csiComponent component)
            : base(component)
        {
        }

        /// <summary>
        /// Unlike the single-argument constructor, this one always runs init, so the shared outlet
        /// list is rebuilt.
        /// </summary>
        public csiMassettoPendenza(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiMassettoPendenza(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // init runs only when bInit is true, which lets callers skip the outlet list rebuild.
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();

            // Takes its starting values from the object the component returns for this type, then
            // gives it the next free name.
            copyFrom(component.getObject(csiType()));

            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();

            // Rebuilds the static outlet list so the Recapito getter and the dropdown see the
            // outlets present now.
            checkRecapiti();
        }

        public override string objectName() { return "MassettoPendenza"; }
        public override string objectListName() { return "Massetti"; }
        public override int csiType() { return 431; }
        public override int csiParent() { return 400; /*piano*/}
        public override string[] csiParentRelation() { return new string[] { "Piano", "Nome" }; }

        public override csiRifInfo getRif()
        {
            // The element's floor is found by matching Piano against the Nome of objects of the
            // parent type; if none matches, a fixed default reference is used instead.
            csiPiano piano = (csiPiano)component.getObject(400, "Nome", this.Piano);
            if (!object.Equals(piano, null))
                return piano.getChildRif();
            else
                return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public override int getIcon(int mode)
        {
            return 1025;
        }

        public override string getGeometryType() { return "areale"; }
        public override string getTooltip(csiDrawMode mode)
        {
            string str = "";

            // With Nome "M1" and pendenza 2.5 the first line reads "Massetto M1(2.5%)".
            str += "Massetto " + Nome + "(" + pendenza.ToString("0.##") + "%)";
            str += "\n->" + Recapito;
            str += "\n->S=" + getSuperficie().ToString("0.##") + " mq";

            return str;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast assumes the source is of this same class; the base call has already copied
            // the shared fields.
            csiMassettoPendenza obj = (csiMassettoPendenza)csiObj;

            this.pendenza = obj.pendenza;
            this.Recapito = obj.Recapito;
            this.Piano = obj.Piano;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck chk = base.getCheck(mode);
            if (!chk.bResult)
                return chk;

            // A new area needs at least three vertices to enclose a surface.
            if (mode == csiObject.checkMode.insert && coords.Length < 3)
                return csiCheck.getFalse("Coordinate non valide");

            // A zero area is rejected in every mode except delete, so empty elements can still be
            // removed.
            if (mode != checkMode.delete && getSuperficie() == 0)
                return csiCheck.getFalse("La superficie dell'elemento è nulla");

            if (mode == checkMode.verify)
            {
                // Both the empty string and the placeholder that heads the outlet list count as
                // missing, but only when verifying.
                if (Recapito.Equals("") || Recapito.Equals("(non assegnato)"))
                    return csiCheck.getFalse("Recapito mancante");
            }

            return csiCheck.getTrue();
        }

        public override string[] getHideProperties()
        {
            List<string> lParam = new List<string>();
            // These five properties are hidden from the property grid for this element.
            lParam.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato" });

            return lParam.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            switch (ac.cmd)
            {
                case (int)selneNor.csiComponentModel.cmdParam.cmdGridView: 
                    {
                        // Sets the columns only when the grid view is opened.
                        if (ac.mode == (int)selneNor.csiObject.csiEtabAction.Open)
                            ac.columns = "Nome;Pendenza;Spessore;Recapito";
                    }
                    break;
            }
            return ac;
        }

        public List<int> getTipiRecapito()
        {
            List<int> lTypes = new List<int>();
            lTypes.Add(429);            // gpSemplice;
            lTypes.Add(546);            // Caditoie
            lTypes.Add(547);            // Gronde
            lTypes.Add(116);            // recinto 

            return lTypes;
        }

        public ICsiElementoImpianto getRecapito()
        {
            // The stored outlet name is looked up only among the four outlet types, so a name of
            // another type gives no match.
            return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), Recapito);
        }
        
        /// <summary>
        /// Static, so every instance shares one list, and the last checkRecapiti call wins.
        /// </summary>
        internal static string[] _ListofRecapiti = null;
        public void checkRecapiti()
        {
            csiObject[] cpObjs = null;

            List<string> alist = new List<string>();
            // The placeholder always sits at index 0; the Recapito getter falls back to that
            // index.
            alist.Add("(non assegnato)");

            List<int> lTypes = getTipiRecapito();
            foreach (int csiType in lTypes)
            {
                cpObjs = component.getObjects(csiType);
                if (!object.Equals(cpObjs, null))
                {
                    foreach (csiObject item in cpObjs)
                        alist.Add(((csiProduct)item).getLinkName());
                }
            }

            _ListofRecapiti = alist.ToArray();
        }

        public bool viewCheckMode() { return true; }
        public override double getVolume()
        {
            // Area times thickness: an area of 10 with a thickness of 5 gives 50.
            return getSuperficie() * spessore;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }

        public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif)
        {
            csiTipologia tipologia = getTipologia();
            // No solid can be built without a typology, since its thickness comes from there.
            if (object.Equals(tipologia, null))
                return null;

            csiShape3D obj = new csiShape3D();
            if (viewCheckMode())
            {
                // Outlets that are unassigned show in red and assigned ones in black, so missing
                // links stand out.
                if (Recapito.Equals("(non assegnato)") || Recapito.Equals(""))
                    obj.color = csiColor.red;
                else
                    obj.color = csiColor.black;
            }

            // Fresh points are made so the shift below leaves the element's stored coordinates
            // untouched.
            point3D[] coords = new point3D[this.coords.Length];
            for (int i = 1; i <= coords.Length; i++)
                coords[i - 1] = new point3D(this.coords[i - 1].x, this.coords[i - 1].y, this.coords[i - 1].z);

            // The loop walks backwards so coords[0] is shifted last; shifting it first would set
            // it to zero and leave the other points unmoved. For points (5,5) and (7,9) the result
            // is (0,0) and (2,4).
            foreach (var crd in coords.Reverse())
            {
                crd.x -= coords[0].x;
                crd.y -= coords[0].y;
            }

            // The outline, now relative to the first vertex, is extruded by the thickness; the
            // translate below moves it to its place.
            obj.makePolylineXY(coords, spessore, true, true, true);

            if (!object.Equals(rif, null))
                obj.translate(rif.x + getX(), rif.y + getY(), rif.z + getZ());

            obj.setTooltip(getTooltip(drawmode));
            obj.setLink(csiType(), this.ID);
            return obj;
        }

        public override void draw(csiDrawMode mode)
        {
            // Coordinates are loaded only on first draw; if none can be loaded, nothing is drawn.
            if (object.Equals(this.coords, null))
                this.coords = loadCoords();

            if (object.Equals(this.coords, null))
                return;

            // amplio i layers
            csiObject obj = component.getDrawObject(mode.cadView);
            // Drawing goes on a layer named after the object, and the previous layer is restored
            // at the end.
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(objectName());

            csiRifInfo rifinfo = null;
            if (mode.drawmode == csiDrawMode.drawType.d2D)
            {
                csiShape2D shape;
                // Inside a building or territory view the reference comes from the last floor,
                // with z taken from the covering height of this element's floor.
                if (obj.GetType().Name.Equals("csiEdificio") || obj.GetType().Name.Equals("csiTerritorio"))
                {
                    csiPiano piano = csiPiano.getLastPiano(component);
                    rifinfo = getRif(piano);
                    rifinfo.z = csiPiano.getRifZCopertura(component, Piano);
                }
                else
                    rifinfo = getRif(obj);

                shape = getShape2D(mode, rifinfo);
                if (!object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            else if (mode.drawmode == csiDrawMode.drawType.d3D)
            {
                csiShape3D shape;
                if (obj.GetType().Name.Equals("csiEdificio") || obj.GetType().Name.Equals("csiTerritorio"))
                {
                    csiPiano piano = csiPiano.getLastPiano(component);
                    rifinfo = getRif(piano);
                    rifinfo.z = csiPiano.getRifZCopertura(component, Piano);
                }
                else
                {
                    rifinfo = getRif(obj);
                    // When drawn inside a floor, the solid is raised by that floor's quota_pc plus
                    // h, so it sits on top of the floor rather than at its base.
                    if(obj.GetType().Name.Equals("csiPiano"))
                    {
                        csiPiano piano = (csiPiano)component.getObject(400, "Nome", this.Piano);
                        if(!object.Equals(piano, null))
                            rifinfo.z += piano.quota_pc + piano.h;
                    }
                }

                shape = getShape3D(mode, rifinfo);
                if (!object.Equals(shape, null))
                    shape.drawSolid(mode.cadView);
            }

            mode.cadView.changeLayer(oldLayer);
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // The object owning the current CAD view supplies the floor name for the new element.
            csiObjectLink cOuter = new csiObjectLink(req.cadview.getCsiObject());
            csiObject csiOuter = cOuter.getCsiObject(component);

            csiActionCommand ac = new csiActionCommand();
            ac.cmd = (int)selneNor.csiComponentModel.cmdParam.cmdEditForm;
            ac.filter = "rp";
            ac.target = req.cadview;
            // A template object is set up with defaults and the outer object's Nome as Piano, then
            // sent to the edit form.
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.csiObj.setVar("Piano", csiOuter.getVarS("Nome"));
            ac.ot_type = csiType();
            ac.req = req;
            ac.component = component;

            // A non-null result from handleCommand makes this return false; otherwise it returns
            // true.
            if (!object.Equals(component.handleCommand(ac), null))
                return false;

            return true;
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObjectLink cOuter = new csiObjectLink(mode.cadView.getCsiObject());
            csiObject csiOuter = cOuter.getCsiObject(component);
            if (csiOuter != null)
            {
                point3D basePolo = csiOuter.getBasePoint();
                // The caller's arrays are changed in place so that points become relative to the
                // outer object's base point before they are stored.
                for (int i = 1; i <= X.Length; i++)
                {
                    X[i - 1] -= basePolo.x;
                    Y[i - 1] -= basePolo.y;
                }
                return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
            }
            // With no outer object the location is not set.
            return false;
        }

        // PROPERTIES
        [Description("Piano"), Category("B) Posizione"),
        TypeConverterAttribute(typeof(objStringConverter)), RefKey((int)selneNor.csiComponent.Type.csiPiano, "Piano.Nome"), Json(true)]
        public string Piano
        {
            set 
            {
                setVar("Piano", value);
            }
            get
            {
                // With no floor list, or an empty one, this returns an empty string; otherwise the
                // first floor name goes to getCheckString.
                if (!object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 0)
                    return getCheckString("Piano", csiEdificio._ListofPiani[0]);

                return "";
            }
        }

        [Description("Recapito di scarico"), Category("B) Posizione"),
        Position(-1, 1, 0),
        TypeConverterAttribute(typeof(objStringConverter))]
        public string Recapito
        {
            set 
            {
                setVar("Recapito", value);
            }
            get
            {
                string currVal = getVarS("Recapito");
                // Reading the value may write it: a stored name that is no longer in the outlet
                // list is replaced by the list's first entry, which is the placeholder when
                // checkRecapiti built the list.
                if (!object.Equals(_ListofRecapiti, null) &&
                    !currVal.existsString(_ListofRecapiti))
                {
                    setVar("Recapito", _ListofRecapiti[0]);
                    return _ListofRecapiti[0];
                }

                return currVal;
            }
        }

        [SdM(uSdM.cm, uSdM.inch), Description("Spessore"), Category("C) Geometria")]
        public double spessore
        {
            get
            {
                // Thickness is not stored here; it comes from the typology's 2D shape in
                // centimetres, so a missing typology leaves nothing to read it from.
                return getTipologia().Forma2D.getSpessore(uSdM_L.cm);
            }
        }

        [Description("Pendenza [%]"), Category("C) Geometria")]
        public double pendenza
        {
            set
            {
                setVar("pendenza", value);
            }
            get
            {
                return getVarD("pendenza");
            }
        }
        
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true from both methods makes the grid show a dropdown limited to the
            /// listed values.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Piano draws its choices from the building's floor list and Recapito from the
                // shared outlet list; other properties get null.
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new TypeConverter.StandardValuesCollection(csiMassettoPendenza._ListofRecapiti);

                return null;
            }
        }


        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Every property change is passed to recalc by name and reported as handled, whatever
            // recalc returns.
            if (action == (int)selneNor.csiComponentModel.actionParam.evPropertyChanged)
            {
                recalc(param3);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool recalc(string name)
        {
            if (name.Equals("Recapito"))
            {
                // The element is turned so it faces from its centroid toward the outlet's point;
                // the angle is converted from radians to degrees, so π/4 becomes 45.
                point3D prc = csiRappresentazioneArea.getBaricentro(loadCoords());
                ICsiElementoImpianto recapito = getRecapito();
                if (!object.Equals(recapito, null))
                {
                    point3D pr = recapito.getImpiantoPoint();
                    if (!object.Equals(prc, null) && !object.Equals(pr, null))
                        setRotZ(geometry.calcAngle(prc.x, prc.y, pr.x, pr.y) * 180 / Math.PI);
                }
                // A Recapito change is reported as handled even when the outlet or either point is
                // missing and no rotation is made.
                return true;
            }
            return false;
        }
    }
}
