/*
 * Models a floor slab panel as a building element: its geometry, its loads per square metre and
 * the commands it offers in the data and CAD views. Load values live in the component's variable
 * store through getVarD/setVar, and several getters recompute and write back their value on each
 * read. Buttons in the property grid call calc, which dispatches on the property name to weight,
 * snow, wind or seismic helpers or to the G2 list editor. Commands built in getCommands are later
 * matched by title in ExecuteAction, so both must agree on the titles. Subclasses supply span,
 * section, self weight and reinforcement through the virtual stubs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiCampoSolaio : csiBuildingElement
    {
        public const string catCarichi = "D) Carichi distribuiti al mq";
        /// <summary>
        /// Leaves init uncalled, so coords stays unloaded; the index overload always calls init,
        /// and the bInit overload calls it only when asked.
        /// </summary>
        public csiCampoSolaio(csiComponent component) : base(component) { }

        public csiCampoSolaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCampoSolaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }


        /// <summary>
        /// Copies every value from the component's stored object of the same type (404), then
        /// assigns the next free name so the copy does not reuse the source's Nome.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();
            // Caches the outline read from coordinate set 0; calcRifLoc reloads it into the same
            // field.
            coords = loadCoords(0);
        }

        public override string objectName()
        {
            return "CampoSolaio";
        }

        public override string objectListName()
        {
            return "CampiSolaio";
        }

        public override string getName()
        {
            return Nome;
        }

        public override int csiType()
        {
            return 404;
        }

        public override int csiParent()
        {
            return 400;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }


        public override int getIcon(int mode)
        {
            return 540;
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            // Shows the rotation with at most two decimals, e.g. a rotZ of 12.5 gives "CampoSolaio
            // S1(12.5°)" for Nome "S1".
            return objectName() + " " + Nome + "(" + getRotZ().ToString("0.##") + "°)";
        }

        public override csiRifInfo getRif()
        {
            // The cast assumes the owning floor object is a csiPiano; the slab takes its reference
            // frame from that floor.
            csiPiano piano = (csiPiano)getObjPiano();
            
            return piano.getChildRif();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // Throws InvalidCastException if the source is not a csiCampoSolaio; the setters below
            // also run TipoQk's lookup, which may overwrite Qk before Qk is copied explicitly.
            csiCampoSolaio el = (csiCampoSolaio)csiObj;

            InclX = el.InclX;
            InclY = el.InclY;

            G1 = el.G1;
            G2 = el.G2;
            Qk = el.Qk;
            TipoQk = el.TipoQk;
            Qneve = el.Qneve;
            Qvento = el.Qvento;
            E = el.E;
        }

        public override bool includiInTavola()
        {
            return true;
        }

        public override bool checkSection(csiSection section)
        {
            // Matches when the directions are parallel within about 2.56 degrees, since 1 - cos(d)
            // < 0.001 needs cos(d) > 0.999; the cosine also treats 359 and 1 degrees as close,
            // e.g. rotZ 0 against 359 gives cos(359°) ≈ 0.99985.
            double dAngle = Math.Abs(getRotZ() - section.rotZ);
            return 1.0 - Math.Cos(dAngle * Math.PI / 180.0) < 0.001;
        }


        #region START: HIDE PROPERTIES =============================================
        public override string[] getHideProperties()
        {
            // Hides position, style, rotation and inclination fields on top of the base list, plus
            // Piano.
            List<string> lstRet = new List<string>(base.getHideProperties());
            lstRet.AddRange(new string[] { 
                "Stile","X","Y","Z","XLog","YLog","ZLog","rotZ","InclX","InclY"});
             
            lstRet.Add("Piano");
            
            return lstRet.ToArray();
        }
        public override string getGeometryType(string viewtype)
        {
            // Only the plan view ("pianta") draws the slab as an area; every other view gets an
            // empty type.
            if (viewtype.Equals("pianta"))
                return "areale";
            else
                return "";
        }
        #endregion END: HIDE PROPERTIES ===============================================

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            // Starts from an empty dictionary when the base returns null, so the removals and adds
            // below always work.
            if (object.Equals(dict, null)) dict = new Dictionary<string, csiActionCommand>();

            //(RIMOZIONE)
            dict.Remove("Disegna");
            dict.Remove("Localizza");
            dict.Remove("Tipologia");

            csiActionCommand cmd = null;

            // Uses the fixed id 30 and points at the typology object (type 208), so it opens the
            // typology's parameters and not this slab.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 30;//id fisso
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.bCADView = true;
            cmd.icon = 1057;
            cmd.ot_type = 208;
            cmd.objID = getTipologia().ID;
            cmd.title = "Parametri tipologia";

            // Dictionary.Add throws if a command with this title already exists, so the base list
            // must not use these titles.
            dict.Add(cmd.title, cmd);
            
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // Numbering follows the count after earlier entries: if only "Parametri tipologia" is
            // present, this gets 2 and "Cambia orditura" gets 3; ExecuteAction rebuilds the list
            // to resolve an id, so the order must stay stable.
            cmd.cmd = dict.Count + 1;//autoincrementa
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.bMultipleAction = true;
            cmd.bDataListView = true;
            cmd.title = "Calcola peso proprio";
            cmd.icon = 118;
            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = dict.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.bCADView = true;
            cmd.title = "Cambia orditura";
            cmd.icon = 1118;
            cmd.bRefreshView = false;
            dict.Add(cmd.title, cmd);

            return dict;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            double mmHor = 0;
            double mmVer = 0;
            string[] pars = null;

            // Rebuilds the command list and maps the numeric action back to its title; every
            // branch below compares against that title.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Genera armature"))
            {
                generaArmature();
                return true;
            }
            if (key.Equals("Elimina pannelli"))
            {
                eliminaElementiGenerati(null);
                return true;
            }
            if (key.Equals("Inserisci blocco quota"))
            {
                IEdsCADView cadview = (IEdsCADView)sender;
                
                pars = param3.Split(new char[] { ';' });
                if (pars.Length>0)
                    mmHor = Convert.ToDouble(pars[0]);
                if (pars.Length>1)
                    mmVer= Convert.ToDouble(pars[1]);
                return true;
            }
            if (key.Equals("Cambia orditura"))
            {
                // Rotates the span direction by a quarter turn and wraps into [0,360): 270 becomes
                // 360, which wraps to 0.
                double dAngle = getVarD("rotZ");
                if (dAngle + 90.0 < 360)
                    setVarD("rotZ", dAngle + 90.0);
                else
                    setVarD("rotZ", dAngle + 90.0 - 360.0);
                // The CAD command has bRefreshView set to false, so the slab redraws itself here
                // in the sender view's draw mode.
                csiDrawMode drawMode = ((IEdsCADView)sender).getCsiDrawMode();
                redraw(drawMode);
                return true;
            }

            // A substring test, so it catches "Calcola peso proprio" and any other title
            // containing "peso proprio".
            if (key.Contains("peso proprio"))
            {
                G1 = getPesoProprio();
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Defaults that subclasses override: no span, no section sizes, no load analysis, origin
        /// pick point.
        /// </summary>
        public virtual double getLuce(uSdM_L u)
        {
            return 0;
        }

        public virtual double[] getDimCalcSezione()
        {
            return null;
        }

        public virtual double[] getDimDrawSezione()
        {
            return null;
        }

        public virtual void createAnalisiCarichi(string tipo)
        {
            
        }

        public virtual point3D getPickPoint()
        {
            return new point3D(0, 0);
        }

        /// <summary>
        /// Returns zero by default, which makes the G1 getter keep retrying the computation on
        /// every read.
        /// </summary>
        public virtual double getPesoProprio()
        {
            double g1 = 0;
            return g1;
        }

        public virtual void generaArmature()
        {


        }

        public double getInclinazione(int dir)
        {
            // Uses only the first two points of the outline; fewer than two, or a zero horizontal
            // run, gives 0.
            point3D[] pnts = loadCoords(0);
            if (object.Equals(pnts, null) || pnts.Length < 2) return 0;

            if (dir == 0)//X
            {
                double dHor = pnts[1].x - pnts[0].x;
                if (dHor == 0) return 0;
                double dAngle;
                // Slope in degrees from the rise over the X run, e.g. (0,0,0) to (4,0,3) gives
                // atan2(3,4) ≈ 36.87; a negative run gives angles past 90, e.g. 143.13 for a run
                // of -4.
                dAngle = Math.Atan2(pnts[1].z - pnts[0].z, dHor) * 180.0 / Math.PI;
                return dAngle;
            }
            else if (dir == 1) //direzione Y
            {
                double dHor = pnts[1].y - pnts[0].y;
                if (dHor == 0) return 0;
                double dAngle;
                dAngle = Math.Atan2(pnts[1].z - pnts[0].z, dHor) * 180.0 / Math.PI;
                return dAngle;
            }
            else
                return 0;
        }

        public virtual void eliminaElementiGenerati(IEdsCADView cadView)
        {
            // Removes generated objects of type 425 linked to this slab by the "CampoSolaio" key
            // and its name.
            component.clearData(425, "CampoSolaio", Nome);
        }
        
        public virtual void drawSezioneTrasversale(csiDrawMode mode)
        {
        }

        /// <summary>
        /// Returns factors {sX, sY} that scale lengths by |cos| of the inclination along whichever
        /// axis the element's rotation aligns it with.
        /// </summary>
        public double[] calcInclinazioni(double elemRotZ)
        {
            double sX = 1.0;
            double sY = 1.0;

            if (InclX != 0)
            {
                // Only exact quarter-turn rotations are handled: with InclX 60, elemRotZ 0 gives
                // {0.5, 1} and elemRotZ 90 gives {1, 0.5}; any other angle, e.g. 45, leaves {1,
                // 1}.
                if (elemRotZ == 0 || Math.Abs(elemRotZ) == 180)
                    sX = Math.Abs(Math.Cos(InclX*Math.PI/180.0));
                else if (Math.Abs(elemRotZ) == 90 || Math.Abs(elemRotZ) == 270)
                    sY = Math.Abs(Math.Cos(InclX * Math.PI / 180.0));
            }

            if (InclY != 0)
            {
                if (elemRotZ == 0 || Math.Abs(elemRotZ) == 180)
                    sY = Math.Abs(Math.Cos(InclY * Math.PI / 180.0));
                else if (Math.Abs(elemRotZ) == 90 || Math.Abs(elemRotZ) == 270)
                    sX = Math.Abs(Math.Cos(InclY * Math.PI / 180.0));
            }
            return new double[] { sX, sY };
        }

        public double calcNeve()
        {
            double dQs = 0;
            // Uses object 3274 with index 1; after its editor closes the snow load qs is read, and
            // 0 is returned when no such object exists.
            csiCalcAzioniNeve azioni = (csiCalcAzioniNeve)component.getObject(3274, 1);
            if (!object.Equals(azioni, null))
            {
                csiActionCommand.ShowDataEdit(component, this, azioni.csiType(), azioni.ID, true);
                dQs = azioni.qs;
            }
            return dQs;
        }

        public double calcVento()
        {
            double dQv = 0;
            csiCalcAzioniVento azioni = (csiCalcAzioniVento)component.getObject(3273, 1);

            if (!object.Equals(azioni, null))
            {
                csiActionCommand.ShowDataEdit(component, this, azioni.csiType(), azioni.ID, true);
                // The base wind pressure is scaled by 1/1000, e.g. a qb of 500 gives 0.5.
                dQv = azioni.qb / 1000.0;
            }
            return dQv;
        }

        public double calcSisma()
        {
            double a0 = 0;
            csiCalcAzioniSisma azioni = (csiCalcAzioniSisma)component.getObject(3275, 1);
            if (!object.Equals(azioni, null))
            {
                csiActionCommand.ShowDataEdit(component, this, azioni.csiType(), azioni.ID, true);
                // Returns the seismic ag value, or 0 when object 3275 is absent.
                a0 = azioni.ag;
            }
            return a0;
        }

        public point3D calcRifLoc()
        {
            point3D pRet = new point3D(0, 0);
            
            // Overwrites the cached coords field with a fresh read of coordinate set 0.
            coords = loadCoords(0);
            if (object.Equals(coords, null)) return pRet;
            
            // Fallback when the outline does not have exactly four corners: the first point, as an
            // offset from the element's own X/Y.
            pRet.x = coords[0].x - getX(0);
            pRet.y = coords[0].y - getY(0);

            if (coords.Length != 4) return pRet;

            // With four corners, the reference corner follows the quadrant of rotZ, e.g. 135 picks
            // coords[1] and 200 picks coords[2]; negative angles fall into the first branch and
            // values of 360 or more into the last.
            if (getRotZ() == 0)//pannello parallelo all'asse cartesiano
            {
                pRet.x = coords[0].x - getX(0);
                pRet.y = coords[0].y - getY(0);
            }
            else if (getRotZ() == 90)
            {
                pRet.x = coords[1].x - getX(0);
                pRet.y = coords[1].y - getY(0);
            }
            else if (getRotZ() == 180)
            {
                pRet.x = coords[2].x - getX(0);
                pRet.y = coords[2].y - getY(0);
            }
            else if (getRotZ() == 270)
            {
                pRet.x = coords[3].x - getX(0);
                pRet.y = coords[3].y - getY(0);
            }
            else
            {
                if (getRotZ() < 90)//direzione 0
                {
                    pRet.x = coords[0].x - getX(0);
                    pRet.y = coords[0].y - getY(0);
                }
                else if (getRotZ() < 180)//direzione 1
                {
                    pRet.x = coords[1].x - getX(0);
                    pRet.y = coords[1].y - getY(0);
                }
                else if (getRotZ() < 270)//direzione 2
                {
                    pRet.x = coords[2].x - getX(0);
                    pRet.y = coords[2].y - getY(0);
                }
                else//direzione 3
                {
                    pRet.x = coords[3].x - getX(0);
                    pRet.y = coords[3].y - getY(0);
                }
            }
            return pRet;
        }

        public override double calc(object sender, string varname, double value)
        {
            // Called by the property grid's (...) buttons; the returned value becomes the
            // property's new value.
            if (varname.Equals("G1"))
                return getPesoProprio();
            if (varname.Equals("G2"))
            {
                // Sets the default link first so that loads added in the editor belong to this
                // slab's G2 list, which the G2 getter then sums.
                string sLink = getLink() + "|G2";
                csiCaricoElementare.LinkDefault = sLink;
                csiActionCommand.ShowListEditor(component, this, csiEnums.ot_type.CARICO_ELEMENTARE, "Carichi Permanenti non strutturali", true, "Link='" + sLink + "'");
                // Returns the value unchanged because G2 is recomputed from the list on its next
                // read.
                return value;
            }
            if (varname.Equals("Qneve"))
                return calcNeve();
            if (varname.Equals("Qvento"))
                return calcVento();
            if (varname.Equals("E"))
                return calcSisma();
            return value;
        }

        #region PROPRIETA' DEL COMPONENTE SIMPLEX
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Altezza totale del solaio")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H
        {
            get {
                {
                    // The height is the width of the typology's 2D shape in metres, written back
                    // under "H" on every read.
                    return setVarD("H", getTipologia().Forma2D.getLarghezza(uSdM_L.m));
                }
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Quota calpestio del solaio")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qc
        {
            get
            {
                csiPiano piano = (csiPiano)getObjPiano();
                double dQuota = 0;
                // Floor walking level plus the slab's local Z; it stays 0 when the slab has no
                // floor.
                if (piano!=null)
                    dQuota= piano.quota_pc + getZ(0);
                return setVarD("Qc", dQuota);
            }
        }

        //INCLINAZIONI: servono per la modellazione: in questo modo ho le inclinazioni del solaio
        [SdM(uSdM.grado_sg, uSdM.grado_sg)]
        [Description("Inclinazione nella direzione X")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InclX
        {
            get { return getVarD("InclX"); }
            set { setVar("InclX", value); }
        }

        [SdM(uSdM.grado_sg, uSdM.grado_sg)]
        [Description("Inclinazione nella direzione Y")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InclY
        {
            get { return getVarD("InclY"); }
            set { setVar("InclY", value); }
        }

        //CARICHI DISTRIBUITI AL MQ
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Decimal(3)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Peso proprio")]
        [Description("Peso proprio solaio\nusare il pulsante (...) per calcolo automatico")]
        [Category(catCarichi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G1
        {
            get
            {
                double pp = getVarD("G1");
                // A stored zero is treated as "not yet computed", so a G1 that is really zero is
                // recomputed and stored on every read.
                if (pp == 0)
                {
                    pp = getPesoProprio();
                    setVar("G1",pp);
                }
                return pp;
            }
            set { setVar("G1", value); }
        }

        [SdM(uSdM.kN_mq,uSdM.kN_mq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Permanenti non strutturali")]
        [Description("Carichi permanenti non strutturali  (Es: massetto,pavimento,intonaco,tramezzi,etc.)\n\rUsare il pulsante per aggiungere alla lista")]
        [Category(catCarichi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G2 
        {
            // Any value set directly is replaced on the next read by the total of the elementary
            // loads linked to getLink()+"|G2".
            get { return setVarD("G2",csiCaricoElementare.calc(component,getLink()+"|G2")); }
            set { setVar("G2", value); }
        }

        [DisplayName("Tipo di carico variabile")]
        [Description("Tipo di carico variabile")]
        [Category(catCarichi)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(0, -1, -1)]
        public string TipoQk 
        {
            // Falls back to the first variable-load category of the component's list when no valid
            // value is stored.
            get { return getCheckString("TipoQk", csiComponent._ListofQacc[0]); }
            set
            {
                setVar("TipoQk", value);
                // After storing the category, looks up the load condition (type 117) with that
                // description and copies its qk into Qk; with no match, Qk keeps its current
                // value.
                csiCondizioneCarico cp = (csiCondizioneCarico)component.getObject(117, "Descrizione", value);
                if (!object.Equals(cp, null))
                    Qk = cp.qk;
            }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Carichi variabili")]
        [Description("Carichi variabili")]
        [Category(catCarichi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qk 
        {
            get { return getVarD("Qk"); }
            set { setVar("Qk",value); }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Neve")]
        [Description("Eventuale carico dovuto alla neve")]
        [Category(catCarichi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qneve 
        {
            get { return getVarD("Qneve"); }
            set { setVar("Qneve", value); }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Vento")]
        [Description("Eventuale carico dovuto al vento")]
        [Category(catCarichi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qvento 
        { 
            get { return getVarD("Qvento"); }
            set { setVar("Qvento", value); }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Sisma")]
        [Description("Carico sismico in caso di sbalzi")]
        [Category(catCarichi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double E 
        { 
            get { return getVarD("E"); }
            set { setVar("E", value); }
        }

        #endregion

        #region SERVICE PROPERTIES
        [Browsable(false)]
        public double qc 
        {
            get { 
                // Height of the floor's reference frame plus the local Z, unlike Qc, which uses
                // the floor's quota_pc.
                csiRifInfo rif = getRif();
                return rif.z + getZ(0); 
            }
        }
        #endregion

        #region PRIVATE CLASSI
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Both true, so the grid shows a closed drop-down list and accepts only its items.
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
                // Piano uses the building's floor list and TipoQk the variable-load list; any
                // other property gets null, which means no standard values.
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("TipoQk"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofQacc);
                else
                    return null;
            }
        }
        #endregion
    }
}
