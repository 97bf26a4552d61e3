/*
 * Models a floor-slab section drawn as a line from (X, Y) to (X2, Y2) across a storey's structural
 * elements. It turns the ordered cut elements into a continuous-beam calculation model and draws
 * that model as a load schema, a longitudinal section or envelope diagrams. creaSchemaDiCalcolo
 * walks Elementi in order, adding supports and spans to the shared Solaio model, then generaTratti
 * rebuilds one segment object per span, which the drawing and result methods look up again by this
 * section's Nome. The static fields, solaio above all, are shared by every instance, so whichever
 * section last built a model is the one later draws and result reads use. Many virtual members
 * here return neutral values (null, 0, false); with these createSolaio yields null and no model is
 * built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Section object whose parent is a storey, linked by the storey's Nome stored in this object's
    /// Piano variable; its geometry is a single segment X,Y to X2,Y2 plus an inclination in
    /// degrees, and its content is the ordered Elementi list of cut objects.
    /// </summary>
    public class csiSezioneSolaio : csiSection
    {

        /// <summary>
        /// Storey names shared by all instances; init passes the current array into fillStringList
        /// and keeps what it returns, and the indexed constructors null it first.
        /// </summary>
        public static string[] _ListofPiani = null;
        /// <summary>
        /// Set by init to one of two lists held by Solaio: the SL list when the project's Normativa
        /// starts with "NTC", otherwise the TA list, including when no project object is found.
        /// </summary>
        public static string[] _ListofCombinazioni = null;
        public static string[] _ListofCondizioni = null;
        /// <summary>
        /// Names of price-list material objects, refreshed at the end of every init.
        /// </summary>
        public static string[] _ListofMateriali = null;
        /// <summary>
        /// Calculation model shared by every section instance; creaSchemaDiCalcolo replaces it on
        /// each call, and drawDiagrammi, drawSollecitazioni, getRisultatiDiCalcolo and the
        /// Combinazione-style properties test it for null before use.
        /// </summary>
        public static Solaio solaio = null;
        public static string NomeSchema = "(non assegnato)";
        /// <summary>
        /// Project-options object loaded by checkProgetto; drawSchema and drawSollecitazioni read
        /// its Normativa and Schema variables, so checkProgetto has to have found it before they
        /// run.
        /// </summary>
        public csiObject progetto = null;
        /// <summary>
        /// Divisors set by drawDiagrammi that turn a result value into a drawing offset: a moment
        /// envelope peak of 80 with nM 10 and maxMisura 10 gives rInvM 0.8, so 80 plots 100 units
        /// from the axis.
        /// </summary>
        public double rInvM = 1.0;
        public double rInvT = 1.0;
        public double rDef = 1.0;
        public csiObject[] tratti = null;




        /// <summary>
        /// Only the base is initialised: init is not called, so the static lists and progetto keep
        /// whatever an earlier instance left in them.
        /// </summary>
        public csiSezioneSolaio(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Forces the storey list to be rebuilt and then runs the full init sequence.
        /// </summary>
        public csiSezioneSolaio(csiComponent component, int index) : base(component, index)
        {
            _ListofPiani = null; // Forzatura per il caricamento
            init();
        }

        /// <summary>
        /// Same as the indexed constructor, but bInit false skips init while still clearing the
        /// storey list.
        /// </summary>
        public csiSezioneSolaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            _ListofPiani = null; // Forzatura per il caricamento
            if (bInit)
                init();
        }

        /// <summary>
        /// After the base defaults, a new section is attached to the storey that is current in the
        /// component, if any.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // An index of 0 or less means no storey is current, and Piano keeps its default.
            int mycurrent = component.getCurrentObject((int)csiTypes.ot_Piano);
            if (mycurrent > 0)
            {
                csiPiano piano = (csiPiano)component.getObject((int)csiTypes.ot_Piano, mycurrent);
                if (!object.Equals(piano, null))
                    setVar(csiStrings.Piano, piano.Nome);
            }
        }

        /// <summary>
        /// Loads the lists and option objects this section needs; the order matters because the
        /// combination list below reads progetto, which checkProgetto sets.
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofPiani = component.fillStringList(_ListofPiani, (int)csiTypes.ot_Piano, csiStrings.Nome, false);
            checkProgetto();
            checkMateriali();
            checkOpzioniSL();
            checkOpzioniStampa();
            // Missing project and any Normativa not starting with "NTC" both fall through to the
            // TA list.
            if (!object.Equals(progetto, null) && progetto.getVarS(csiStrings.Normativa).StartsWith("NTC"))
                _ListofCombinazioni = Solaio._ListofCombinazioniSL;
            else
                _ListofCombinazioni = Solaio._ListofCombinazioniTA;
            // Default cantilever loads are linked through getLink, so they are only created for an
            // object with a non-zero ID.
            if (ID != 0)
                checkCarichi();
            _ListofMateriali = component.fillStringList(_ListofMateriali, (int)csiTypes.ot_ListinoMateriali, csiStrings.Nome, false);
        }

        public override string getName()
        {
            return this.Nome;
        }

        public override int csiType()
        {
            return (int)csiTypes.ot_SezioneSolaio;
        }

        public override int getIcon(int mode)
        {
            return csiIcons.ot_SezioneSolaio;
        }

        /// <summary>
        /// The parent is a storey, and csiParentRelation pairs the child's Piano variable with the
        /// parent's Nome; getPiano uses the same pair for its lookup.
        /// </summary>
        public override int csiParent()
        {
            return (int)csiTypes.ot_Piano;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { csiStrings.Piano, csiStrings.Nome };
        }

        public override bool includiInTavola()
        {
            return true;
        }

        /// <summary>
        /// Copies the base data, then the cut-element list as a new array (ToArray gives a new
        /// array holding the same entries), the inclination and both endpoints. The cast throws
        /// InvalidCastException when the source is not a csiSezioneSolaio, and a null source list
        /// leaves this object's Elementi unchanged.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiSezioneSolaio csiSez = (csiSezioneSolaio)csiObj;
            if (csiSez.Elementi != null)
                this.Elementi = csiSez.Elementi.ToArray();
            this.Inclinazione = csiSez.Inclinazione;
            this.X = csiSez.X;
            this.Y = csiSez.Y;
            this.X2 = csiSez.X2;
            this.Y2 = csiSez.Y2;
        }

        public override csiTypes getPrintOptions()
        {
            return csiTypes.ot_OpzioniStampaSolaio;
        }

        /// <summary>
        /// Object type read by checkProgetto; this class returns 0, so progetto is whatever the
        /// component holds at index 1 for type 0.
        /// </summary>
        public virtual csiTypes getProjectOptions()
        {
            return 0;
        }

        /// <summary>
        /// The section itself reports no check failures.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            return "Sez." + Nome;
        }
        /// <summary>
        /// Builds the command menu keyed by title; ExecuteAction maps an action number back to a
        /// title by rebuilding this same dictionary. Dictionary.Add throws ArgumentException if the
        /// base already returned an entry with the same title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (commands == null)
                commands = new Dictionary<string, csiActionCommand>();

            // Opens the property view for this section in the CAD and data-list views.
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = enumActionCommands.CONST_CMD.VIEW_DATA;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = csiStrings.Proprieta;
            cmd.icon = enumActionCommands.CONST_ICONS.PROPERTIES;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            // Switches the view to elevation drawing, which is the mode where draw builds the
            // model and shows the schema, section or diagrams.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = enumActionCommands.CONST_CMD.SET_DRAWMODE;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.drawmode = enumActionCommands.CONST_DRAW.DRAW_ELEVATION;
            cmd.title = csiStrings.Disegna_schema;
            cmd.icon = enumActionCommands.CONST_ICONS.DRAW;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            // Commands flagged bSend2obj take their number from the dictionary size at the moment
            // they are added. If the base returns no entries, Aggiorna gets 3, Verifica 5 and
            // Campate 6, so these numbers shift whenever an entry is added earlier in the list.
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bCADView = true;
            cmd.icon = csiIcons.cmdUpdate;
            cmd.bRefreshView = false;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = csiStrings.Aggiorna;
            commands.Add(cmd.title, cmd);

            // Shows the children of this section, without a view refresh.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = enumActionCommands.CONST_CMD.SHOW_CHILDREN;
            cmd.bRefreshView = false;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = csiStrings.Visualizza_elementi;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bCADView = true;
            cmd.icon = csiIcons.cmdCheckOK;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.bRefreshView = false;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            cmd.title = csiStrings.Verifica;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = this.csiType();
            cmd.icon = csiIcons.ot_CampoSolaio;
            cmd.title = csiStrings.Campate;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            return commands;
        }

        /// <summary>
        /// Handles only the Campate command here and passes every other key to the base. The
        /// span-type entries of Elementi are gathered. With more than one, the selection is
        /// replaced by them and a list editor is opened. With exactly one, its data editor is
        /// opened directly. A null result does nothing. The command counts as handled in all of
        /// these cases.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (cmdKey.Equals(csiStrings.Campate))
            {
                csiObjectInSelection[] elems = component.getObjectsInSelection(Elementi, (int)getTipoCampo());
                if (elems != null)
                {
                    if (elems.Length > 1)
                    {
                        component.clearObjectSelected((int)getTipoCampo());
                        component.setObjectsSelected(Elementi, (int)getTipoCampo(), true);
                        csiActionCommand.ShowListEditorSelected(component, this, (int)getTipoCampo(), csiStrings.Campate);
                    }
                    else
                        csiActionCommand.ShowDataEdit(component, this, (int)getTipoCampo(), elems[0].objID);
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        /// <summary>
        /// Hook that draw calls just before drawDiagrammi; it does nothing here.
        /// </summary>
        public virtual void prepareForDiagrammi()
        {
        }


        public virtual double[] getGammaMatSLU()
        {
            return null;
        }

        public virtual double[] getGammaMatSLE()
        {
            return null;
        }

        public virtual double getKmod()
        {
            return 0.6;
        }

        /// <summary>
        /// Looks up the parent storey by matching its Nome against this section's Piano, using the
        /// type returned by csiParent.
        /// </summary>
        public csiPiano getPiano()
        {
            return (csiPiano)component.getObject(csiParent(), csiStrings.Nome, Piano);
        }

        /// <summary>
        /// Filters the selection before saving: an element is kept only if its product accepts this
        /// section and the section line cuts it over a positive length. A cut that only touches one
        /// vertex yields no two-point intersection, getDist returns 0 and the element is dropped.
        /// Each entry is cast to csiProduct, which throws InvalidCastException for any other
        /// object.
        /// </summary>
        public override void saveElements(csiObjectInSelection[] list)
        {
            List<csiObjectInSelection> newList = new List<csiObjectInSelection>();
            foreach (csiObjectInSelection elem in list)
            {
                csiProduct obj = (csiProduct)elem.getCsiObject(component);
                if (!obj.checkSection(this))
                {
                    continue;
                }
                double dy = getDist(obj);
                if (dy <= 0)
                {
                    continue;
                }
                newList.Add(elem);
            }
            base.saveElements(newList.ToArray());
        }


        /// <summary>
        /// Returns the length of the section line inside an object's outline. The outline from
        /// loadCoords is shifted by the object's reference point into the same frame as X,Y and
        /// intersected with the line. Exactly two intersections, for example (100,0) and (100,30),
        /// give 30. Any other count, or a missing outline, gives 0.
        /// </summary>
        public double getDist(csiObject obj)
        {
            retta s0 = new retta(X, Y, X2, Y2, true);
            csiRifInfo r0 = obj.getRif();
            point3D[] p0 = obj.loadCoords(0);
            if (object.Equals(p0, null))
                return 0;
            foreach (point3D p in p0)
            {
                p.x += r0.x;
                p.y += r0.y;
            }

            // The retta above is built with its last argument true, while getFirstPoint builds the
            // same line with false.
            point3D[] ix = geometry.intersecaPoly(p0, s0);
            if (object.Equals(ix, null))
                return 0;
            if (ix.Length == 2)
            {
                double dy = Math.Sqrt(Math.Pow(ix[1].x - ix[0].x, 2) + Math.Pow(ix[1].y - ix[0].y, 2));
                return dy;
            }
            return 0;
        }

        /// <summary>
        /// Returns where the section line enters the first cut element: of the two intersections
        /// with its outline, the one closer to (X, Y). With X,Y at (0,0) and intersections (40,0)
        /// and (10,0), the distances are 40 and 10, so (10,0) is returned. Equal distances return
        /// the first point. An empty list, a missing object or outline, or anything but two
        /// intersections gives null.
        /// </summary>
        public point3D getFirstPoint()
        {
            if (object.Equals(Elementi, null))
                return null;
            if (Elementi.Length == 0)
                return null;
            csiObjectInSelection csiObjSel = Elementi[0];
            csiObject csiObj = csiObjSel.getCsiObject(component);
            if (object.Equals(csiObj, null))
                return null;

            retta s0 = new retta(X, Y, X2, Y2, false);
            csiRifInfo r0 = csiObj.getRif();
            point3D[] p0 = csiObj.loadCoords(0);
            if (object.Equals(p0, null))
                return null;
            foreach (point3D p in p0)
            {
                p.x += r0.x;
                p.y += r0.y;
            }

            point3D[] ix = geometry.intersecaPoly(p0, s0);
            if (object.Equals(ix, null))
                return null;
            if (ix.Length == 2)
            {
                double ds1 = Math.Sqrt(Math.Pow(ix[0].x - X, 2) + Math.Pow(ix[0].y - Y, 2));
                double ds2 = Math.Sqrt(Math.Pow(ix[1].x - X, 2) + Math.Pow(ix[1].y - Y, 2));
                if (ds1 <= ds2)
                    return ix[0];
                else
                    return ix[1];
            }
            return null;
        }

        /// <summary>
        /// Passes pto to trasformCoords with rotZ converted from degrees to radians (90 becomes
        /// π/2) and the offset (prog, dy, 0); null in gives null out.
        /// </summary>
        public point3D getGlobalPoint(point3D pto, double prog, double dy)
        {
            if (object.Equals(pto, null))
                return null;
            point3D glpto = geometry.trasformCoords(pto, rotZ / 180.0 * Math.PI, new point3D(prog, dy, 0));
            return glpto;
        }

        /// <summary>
        /// Negates pto's x and y, keeps z, and passes that to trasformCoords with the same rotZ
        /// angle and gpt as the offset.
        /// </summary>
        public point3D getLocalPoint(point3D pto, point3D gpt)
        {
            if (object.Equals(pto, null))
                return null;
            point3D pto1 = new point3D(-pto.x, -pto.y, pto.z);
            point3D ptolc = geometry.trasformCoords(pto1, rotZ / 180.0 * Math.PI, gpt);
            return ptolc;
        }


        public virtual string[] getPosizioni()
        {
            return null;
        }

        public virtual string[] getAppoggi()
        {
            return null;
        }

        /// <summary>
        /// Creates the four default cantilever loads, all with value 0: a force Fy and a moment Mz
        /// for the left overhang, and the same pair for the right. It does this only when no load
        /// is linked to this section yet, so repeated calls from init and creaSchemaDiCalcolo add
        /// them at most once.
        /// </summary>
        public void checkCarichi()
        {
            int myCount = component.getDataCount((int)csiTypes.ot_Carico, csiStrings.Link, getLink());
            if (myCount == 0)
            {
                csiCarico.add(component, strConstStrings.ForzaSbalzoSx, strTipoCarico.Q, strDirCarico.Fy, getLink(), strCaricoVariabileSbalzo.VAR, strCaricoVariabileSbalzo.SbalzoSx, 0);
                csiCarico.add(component, strConstStrings.MomentoSbalzoSx, strTipoCarico.Q, strDirCarico.Mz, getLink(), strCaricoVariabileSbalzo.VAR, strCaricoVariabileSbalzo.SbalzoSx, 0);
                csiCarico.add(component, "ForzaSbalzoDx", strTipoCarico.Q, strDirCarico.Fy, getLink(), strCaricoVariabileSbalzo.VAR, strCaricoVariabileSbalzo.SbalzoDx, 0);
                csiCarico.add(component, strConstStrings.MomentoSbalzoDx, strTipoCarico.Q, strDirCarico.Mz, getLink(), strCaricoVariabileSbalzo.VAR, strCaricoVariabileSbalzo.SbalzoDx, 0);
            }
        }

        public virtual int getNumCondizioni()
        {
            return 0;
        }

        /// <summary>
        /// Element type treated as a support: creaSchemaDiCalcolo adds these as supports, and a
        /// first or last element of any other type makes that end a cantilever.
        /// </summary>
        public virtual csiTypes getTipoAppoggio()
        {
            return csiTypes.ot_Trave;
        }

        /// <summary>
        /// Element type treated as a span; SbalzoSx, SbalzoDx, Tratti, ExecuteAction and the
        /// type-specific branches of drawSezione all compare against it.
        /// </summary>
        public virtual csiTypes getTipoCampo()
        {
            return csiTypes.ot_CampoSolaioLC;
        }

        /// <summary>
        /// Type of the per-span segment objects that drawSezione, drawSchema, drawSollecitazioni
        /// and getRisultatiDiCalcolo fetch by Sezione equal to Nome.
        /// </summary>
        public virtual csiTypes getTipoTrattoSezione()
        {
            return csiTypes.ot_TrattoSezioneSolaio;
        }


        public virtual void checkNormativa()
        {
        }

        /// <summary>
        /// Reports a change when any element entry is null, or when the object behind an entry has
        /// UpdateDraw set. It returns false when there is no element list or every flag is clear.
        /// </summary>
        public bool isModified()
        {
            if (object.Equals(Elementi, null))
                return false;
            foreach (csiObjectInSelection csiObjInSel in Elementi)
            {
                if (!object.Equals(csiObjInSel, null))
                {
                    if (csiObjInSel.getCsiObject(component).UpdateDraw)
                        return true;
                }
                else
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Sets UpdateDraw on every listed object; checkGeometry passes false after rebuilding the
        /// model so isModified reads clear until an element changes again.
        /// </summary>
        public void setModified(bool active)
        {
            if (!object.Equals(Elementi, null))
                foreach (csiObjectInSelection csiObjInSel in Elementi)
                    if (!object.Equals(csiObjInSel, null))
                        csiObjInSel.getCsiObject(component).UpdateDraw = active;
        }

        /// <summary>
        /// Name shown by NomeCombinazione for a combination number; empty here.
        /// </summary>
        public virtual string getNomeCombinazione(int cc)
        {
            return csiConst.vuoto;
        }

        /// <summary>
        /// Reloads the project-options object at index 1 of the type given by getProjectOptions and
        /// reports whether one was found; draw calls it again before every drawing.
        /// </summary>
        public virtual bool checkProgetto()
        {
            progetto = component.getObject((int)getProjectOptions(), 1);
            return !object.Equals(progetto, null);
        }

        public virtual bool checkMateriali()
        {
            return true;
        }

        public virtual bool checkOpzioniSL()
        {
            return true;
        }

        public virtual bool checkOpzioniStampa()
        {
            return true;
        }

        /// <summary>
        /// Rebuilds the segment objects for this section from the current solaio, so it needs a
        /// model already built; creaSchemaDiCalcolo calls it last. Old segments with Sezione equal
        /// to Nome are cleared first, then one segment is added per span, 1 to getNumLuci. Each
        /// gets its name, its bounding supports, its geometry, its span loads and its results.
        /// </summary>
        public virtual void generaTratti()
        {
            component.clearData((int)csiTypes.ot_TrattoSezioneSolaio, csiStrings.Sezione, Nome);
            string trave_link;
            csiObject obj;
            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                csiTrattoSezioneSolaio trattoSez = new csiTrattoSezioneSolaio(component);
                // The data row and defaults come first so that every value set below overrides a
                // default rather than being replaced by one.
                trattoSez.createDataRow();
                trattoSez.setDefault();
                trattoSez.Sezione = Nome;
                // Each segment records the name of the span object linked to model span i.
                trattoSez.setVar(csiStrings.CampoSolaio, csiObjectLink.getCsiObject(component, solaio.getLinkLuce(i)).getName());

                // With a left cantilever, span 1 is the overhang: it has no left support, and
                // support 1 is its right end. Without one, span 1 runs from support 1 to support
                // 2.
                if (i == 1)
                {
                    if (solaio.bSbalzoSx)
                    {
                        trattoSez.Nome = "Sbalzo a sinistra";
                        trattoSez.setVar(csiStrings.Trave1, "");
                        trave_link = solaio.getLinkAppoggio(1);
                        obj = csiObjectLink.getCsiObject(component, trave_link);
                        if (!object.Equals(obj, null))
                            trattoSez.setVar(csiStrings.Trave2, obj.getVarS(csiStrings.Nome));
                    }
                    else
                    {
                        trattoSez.Nome = "Campata 1";
                        trave_link = solaio.getLinkAppoggio(1);
                        obj = csiObjectLink.getCsiObject(component, trave_link);
                        if (!object.Equals(obj, null))
                            trattoSez.setVar(csiStrings.Trave1, obj.getVarS(csiStrings.Nome));
                        trave_link = solaio.getLinkAppoggio(2);
                        obj = csiObjectLink.getCsiObject(component, trave_link);
                        if (!object.Equals(obj, null))
                            trattoSez.setVar(csiStrings.Trave2, obj.getVarS(csiStrings.Nome));
                    }
                }
                else if (i == solaio.getNumLuci())
                {
                    if (solaio.bSbalzoDx)
                    {
                        // A left cantilever shifts support numbering down by one. With both
                        // cantilevers and 4 spans, i is 4, there are 3 supports, and j becomes 3,
                        // the last support. With only a right cantilever and 3 spans, j stays 3.
                        int j = i;
                        if (solaio.bSbalzoSx)
                            j = i - 1;
                        trattoSez.Nome = "Sbalzo a destra";
                        trattoSez.setVar(csiStrings.Trave1, csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(j)).getVarS(csiStrings.Nome));
                        trattoSez.setVar(csiStrings.Trave2, "");
                    }
                    else
                    {
                        if (solaio.bSbalzoSx)
                        {
                            // With a left cantilever, model span 3 is the user's "Campata 2"
                            // between supports 2 and 3; without one, span i lies between supports
                            // i and i+1.
                            trattoSez.Nome = "Campata " + (i - 1).ToString();
                            trattoSez.setVar(csiStrings.Trave1, csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i - 1)).getVarS(csiStrings.Nome));
                            trattoSez.setVar(csiStrings.Trave2, csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS(csiStrings.Nome));
                        }
                        else
                        {
                            trattoSez.Nome = "Campata " + i.ToString();
                            trattoSez.setVar(csiStrings.Trave1, csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS(csiStrings.Nome));
                            trattoSez.setVar(csiStrings.Trave2, csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i + 1)).getVarS(csiStrings.Nome));
                        }
                    }
                }
                else
                {
                    if (solaio.bSbalzoSx)
                    {
                        trattoSez.Nome = "Campata " + (i - 1).ToString();
                        trattoSez.setVar(csiStrings.Trave1, csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i - 1)).getVarS(csiStrings.Nome));
                        trattoSez.setVar(csiStrings.Trave2, csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS(csiStrings.Nome));
                    }
                    else
                    {
                        trattoSez.Nome = "Campata " + i.ToString();
                        trattoSez.setVar(csiStrings.Trave1, csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS(csiStrings.Nome));
                        trattoSez.setVar(csiStrings.Trave2, csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i + 1)).getVarS(csiStrings.Nome));
                    }
                }
                // Span length, height and the two section properties come from the model's span i
                // as updateLuci left them.
                trattoSez.Luce = solaio.getLuceTratto(i);
                trattoSez.H = solaio.getHTratto(i);
                trattoSez.Lt = solaio.getLtTratto(i);
                trattoSez.It = solaio.getItTratto(i);

                // The loads stored on the span object are copied onto the segment; the cast
                // requires the linked object to be a csiCampoSolaio.
                csiCampoSolaio campo = (csiCampoSolaio)csiObjectLink.getCsiObject(component, solaio.getLinkLuce(i));
                trattoSez.setVar(csiStrings.G1, campo.G1);
                trattoSez.setVar(csiStrings.G2, campo.G2);
                trattoSez.setVar(csiStrings.Qk, campo.Qk);
                trattoSez.setVar(csiStrings.TipoQk, campo.TipoQk);
                trattoSez.setVar(csiStrings.Qneve, campo.Qneve);
                trattoSez.setVar(csiStrings.Qvento, campo.Qvento);

                // Results are stored divided by 100.0 here; getRisultatiDiCalcolo later overwrites
                // the same six fields, plus fmax, with rounded values for a chosen combination and
                // condition.
                trattoSez.Q = solaio.getQ(i) / 100.0;
                trattoSez.M1 = solaio.getM1(i) / 100.0;
                trattoSez.M2 = solaio.getM2(i) / 100.0;
                trattoSez.T1 = solaio.getT1(i) / 100.0;
                trattoSez.T2 = solaio.getT2(i) / 100.0;
                trattoSez.M12 = solaio.getM12(i) / 100.0;

                component.addNewObject(trattoSez);
            }
        }

        /// <summary>
        /// Builds the model object; null here, so creaSchemaDiCalcolo returns before touching
        /// solaio's contents.
        /// </summary>
        public virtual Solaio createSolaio()
        {
            return null;
        }

        /// <summary>
        /// Hook called once per span, right after the span is added to the model, with that span's
        /// Tratto and typology.
        /// </summary>
        public virtual void fillTratto(Tratto tratto, csiTipologia tipologia)
        {
        }

        public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
        {
            return null;
        }

        public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif)
        {
            return null;
        }

        /// <summary>
        /// Draws on this object's own layer and switches back to the previous layer at the end.
        /// Before drawing it refreshes the project, material and SL options and makes this section
        /// current. Plan mode with a view up to VIEWFLOOR draws the section line labelled at both
        /// ends. Perspective mode draws the 3D shape, if any. Elevation mode with children shown
        /// rebuilds the model and draws the view named by viewmodeName.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject prj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string tmpLayer = mode.cadView.changeLayer(getLayerName(mode));
            checkProgetto();
            checkMateriali();
            checkOpzioniSL();
            component.setCurrentObject(this.csiType(), this.index);
            if (mode.drawmode == enumActionCommands.CONST_DRAW.DRAW_PLAN)
            {
                if (mode.viewmode <= enumActionCommands.CONST_VIEW.VIEWFLOOR)
                {
                    csiRifInfo r0 = getRif(prj);
                    mode.cadView.setLink(this.csiType(), this.ID);
                    mode.cadView.setTooltip(getTooltip(mode));
                    mode.cadView.addLine(X, Y, X2, Y2);
                    mode.cadView.addText(X, Y, Nome, 10);
                    mode.cadView.addText(X2, Y2, Nome, 10);
                }
            }
            else if (mode.drawmode == enumActionCommands.CONST_DRAW.DRAW_PROSPECTIVE)
            {
                // getShape3D returns null in this class, so nothing is drawn in perspective unless
                // it is overridden.
                csiShape3D shape = getShape3D(mode, getRif(prj));
                if (!object.Equals(shape, null))
                    shape.drawSolid(mode.cadView);
            }
            else if (mode.drawmode == enumActionCommands.CONST_DRAW.DRAW_ELEVATION && mode.bShowChildreen)
            {
                if (!object.Equals(Elementi, null))
                {
                    // Rebuilds the model and segments on every elevation draw, so the drawing
                    // follows the current elements. This runs outside the try below, so exceptions
                    // from building the model propagate to the caller of draw.
                    checkGeometry();
                    try
                    {
                        // Messages are cleared before drawing, so the log check afterwards only
                        // reports what this drawing produced.
                        component.clearMessages();
                        // "Default" is rewritten to "Schema" on the mode object itself, so later
                        // draws with the same mode see "Schema"; an unknown name draws nothing.
                        if (mode.viewmodeName.Equals("Default"))
                            mode.viewmodeName = "Schema";
                        if (mode.viewmodeName.Equals("Schema"))
                            drawSchema(mode);
                        else if (mode.viewmodeName.Equals("Sezione"))
                            drawSezione(mode);
                        else if (mode.viewmodeName.Equals("Diagrammi"))
                        {
                            prepareForDiagrammi();
                            drawDiagrammi(mode);
                        }
                        if (component.getCountMessages(csiObjectMsgLink.Tipo.log) > 0)
                            component.checkMessages("Log.Draw");
                    }
                    catch (Exception myEx)
                    {
                        // Any exception thrown while drawing is shown as a message, and draw still
                        // reaches the layer switch at the end.
                        csiActionCommand.ShowMessage(component, this, myEx.Message);
                    }
                }
            }
            mode.cadView.changeLayer(tmpLayer);
        }

        public virtual void drawSezioneTravetto(csiDrawMode mode)
        {
        }
        /// <summary>
        /// Draws a longitudinal section along the segments of this section, in centimetres. For
        /// each segment it draws the left support as a rectangle, the span as a band rotated by the
        /// inclination, and a cross-section sketch of the span typology above it. After the loop it
        /// draws the closing right support. myX is the running horizontal position, advanced by
        /// each support width and each net span.
        /// </summary>
        public void drawSezione(csiDrawMode mode)
        {
            // Disegno le appoggi
            bool show_app = true;
            bool show_arm = true;
            // Degrees to radians, for example 30 becomes 0.5236.
            double radz = Inclinazione * Math.PI / 180;
            double myX = 0;
            double myLtot = 0;
            double myH = 0;
            csiProduct appoggio1 = null, appoggio2 = null;
            // One-element array reused to pass a single length to misureH and misureV.
            double[] L = new double[1];
            IEdsCADView view = mode.cadView;
            view.setMisure(1.0, 0);
            view.setTextHeight(5);
            // Segments are found by Sezione equal to Nome; none at all means nothing is drawn.
            csiObject[] mySezioni = component.getObjects((int)getTipoTrattoSezione(), csiStrings.Sezione, Nome);
            if (object.Equals(mySezioni, null) || mySezioni.Length == 0)
                return;
            for (int i = 1; i <= mySezioni.Length; i++)
            {
                double a1 = 0;
                double a2 = 0;
                csiTrattoSezioneSolaio trattosez = (csiTrattoSezioneSolaio)mySezioni[i - 1];
                if (trattosez == null)
                {
                }
                else
                {
                    // A segment whose span object or typology cannot be found is skipped without
                    // moving myX, so the spans after it shift left.
                    csiCampoSolaio campo = (csiCampoSolaio)component.getObject((int)getTipoCampo(), csiStrings.Nome, trattosez.CampoSolaio);
                    if (object.Equals(campo, null)) continue;
                    csiTipologia tipologia = campo.getTipologia();
                    if (object.Equals(tipologia, null)) continue;
                    // Empty support names, as on a cantilever end, resolve to no support; a
                    // segment with neither support is skipped.
                    appoggio1 = null;
                    if (!trattosez.Appoggio1.Equals(csiConst.vuoto))
                        appoggio1 = (csiProduct)component.getObject((int)getTipoAppoggio(), csiStrings.Nome, trattosez.Appoggio1);
                    appoggio2 = null;
                    if (!trattosez.Appoggio2.Equals(csiConst.vuoto))
                        appoggio2 = (csiProduct)component.getObject((int)getTipoAppoggio(), csiStrings.Nome, trattosez.Appoggio2);
                    if (object.Equals(appoggio1, null) && object.Equals(appoggio2, null))
                        continue;

                    if (!object.Equals(appoggio1, null))
                    {
                        csiTipologia myTipologia = appoggio1.getTipologia();

                        double LA = myTipologia.Forma3D.getLarghezza(uSdM_L.cm);
                        double HA = myTipologia.Forma3D.getAltezza(uSdM_L.cm);
                        // Only the first support is shifted back by half its width, so it is
                        // centred on x = 0. With a width of 30 it spans -15 to 15, and myX becomes
                        // 15 after it is drawn.
                        if (i == 1)
                            myX = myX - LA / 2;
                        view.setTooltip(appoggio1.objectName() + appoggio1.Nome);
                        view.setLink(appoggio1.csiType(), appoggio1.ID);
                        if (show_app)
                            view.polyline3DStart(csiColor.byLayer, "//", 4);
                        else
                            view.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                        view.polyline3DAdd(myX + 0, -HA, 0);
                        view.polyline3DAdd(myX + LA, -HA, 0);
                        view.polyline3DAdd(myX + LA, 0, 0);
                        view.polyline3DAdd(myX + 0, 0, 0);
                        view.polyline3DEnd(true);
                        L[0] = LA;
                        view.misureH(myX, -HA, -30, L);
                        // concateno x
                        myX = myX + LA;
                        // Half the left support width; the span band reaches back this far so it
                        // sits over the support centre.
                        a1 = LA / 2;
                    }
                    if (!object.Equals(appoggio2, null))
                    {
                        csiTipologia myTipologia = appoggio2.getTipologia();
                        double LA = myTipologia.Forma3D.getLarghezza(uSdM_L.cm);
                        // Half the right support width, used only to extend the band forward; this
                        // support is drawn as the next segment's left support, or after the loop.
                        a2 = LA / 2;
                    }

                    // Disegno il campo
                    view.setGlobal(0, 0, 1, radz);
                    // Net span scaled by 100 to match the centimetre support sizes; myH is the
                    // rise over that span, for example 500 at 10° gives 86.8.
                    myLtot = trattosez.LuceNetta * 100;
                    myH = myLtot * Math.Sin(radz);
                    // dim[0] is B, dim[1] d1, dim[2] BF, dim[3] d3, and the steel and timber
                    // branches also read dim[4]. A null array aborts the whole drawing after
                    // showing a message.
                    double[] dim = campo.getDimDrawSezione();
                    if (dim == null)
                    {
                        csiActionCommand.ShowMessage(component, this, "Parametri della sezione non corretti");
                        return;
                    }
                    double B = dim[0];
                    double BF = dim[2];
                    double d1 = dim[1];
                    double d3 = dim[3];
                    // A zero B falls back to the width of the typology's 2D shape.
                    if (B == 0) B = tipologia.Forma2D.getLarghezza(uSdM_L.cm);
                    view.setTooltip(campo.objectName() + campo.Nome);
                    view.setLink(campo.csiType(), campo.ID);
                    double y1 = 0;

                    // For steel and timber spans the band spans y 0 to B+d3, otherwise -(B+d3) to
                    // 0. With B 20 and d3 4, a concrete band runs -24 to 0 and a steel one 0 to
                    // 24.
                    if (getTipoCampo() == csiTypes.ot_CampoSolaioAcciaio || getTipoCampo() == csiTypes.ot_CampoSolaioLegno)
                        y1 = B + d3;

                    view.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                    view.polyline3DAdd(myX + 0 - a1, y1 - (B + d3), 0);
                    view.polyline3DAdd(myX + myLtot + a2, y1 - (B + d3), 0);
                    view.polyline3DAdd(myX + myLtot + a2, y1, 0);
                    view.polyline3DAdd(myX + 0 - a1, y1, 0);
                    view.polyline3DEnd(true);

                    view.setTooltip(campo.objectName() + campo.Nome);
                    view.setLink(campo.csiType(), campo.ID);

                    // Concrete spans get an inner band of height B below the top layer of
                    // thickness d3.
                    if (getTipoCampo() == csiTypes.ot_CampoSolaioLC)
                    {
                        if (show_arm)
                            view.polyline3DStart(csiColor.byLayer, "-", 4);
                        else
                            view.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                        view.polyline3DAdd(myX + 0 - a1, y1 - (B + d3), 0);
                        view.polyline3DAdd(myX + myLtot + a2, y1 - (B + d3), 0);
                        view.polyline3DAdd(myX + myLtot + a2, y1 - d3, 0);
                        view.polyline3DAdd(myX + 0 - a1, y1 - d3, 0);
                        view.polyline3DEnd(true);
                    }
                    else if (getTipoCampo() == csiTypes.ot_CampoSolaioLegno)
                    {
                    }

                    if (getTipoCampo() == csiTypes.ot_CampoSolaioAcciaio)
                    {
                        double offsetTxt = 2;
                        view.addLine(myX + 0 - a1, y1 - (B + d3) + offsetTxt, myX + myLtot + a2, y1 - (B + d3) + offsetTxt);
                        view.addLine(myX + 0 - a1, y1 - offsetTxt, myX + myLtot + a2, y1 - offsetTxt);

                    }
                    // The span is dimensioned while the rotation is still active, then the
                    // rotation is reset for the cross-section sketch.
                    L[0] = myLtot;
                    view.misureH(myX, -B, -30, L);
                    view.setGlobal(0, 0, 1, 0);

                    // The sketch sits above the span's midpoint, 30 units over the band top plus
                    // the rise.
                    double myTX = myX + myLtot / 2;
                    double myTY = y1 + 30 + myH;
                    if (show_app)
                    {
                        // Concrete joist cross-section drawn as a T: a web BF wide and B high
                        // starting at myTX, with a flange d1 wide and d3 thick centred on the web.
                        // With BF 10 and d1 50, the flange overhangs (50-10)/2 = 20 on each side.
                        if (getTipoCampo() == csiTypes.ot_CampoSolaioLC)
                        {
                            //Disegno la sezione del travetto
                            view.setTooltip("Sezione travetto");
                            view.polyline3DStart(csiColor.byLayer, "VUOTO", 8);
                            view.polyline3DAdd(myTX, myTY, 0);
                            view.polyline3DAdd(myTX + BF, myTY, 0);
                            view.polyline3DAdd(myTX + BF, myTY + B, 0);
                            view.polyline3DAdd(myTX + BF + (d1 - BF) / 2, myTY + B, 0);
                            view.polyline3DAdd(myTX + BF + (d1 - BF) / 2, myTY + B + d3, 0);
                            view.polyline3DAdd(myTX - (d1 - BF) / 2, myTY + B + d3, 0);
                            view.polyline3DAdd(myTX - (d1 - BF) / 2, myTY + B, 0);
                            view.polyline3DAdd(myTX, myTY + B, 0);
                            view.polyline3DEnd(true);

                            L[0] = BF;
                            view.misureH(myTX, myTY, -10, L);

                            L[0] = d1;
                            view.misureH(myTX - (d1 - BF) / 2, myTY + B + d3, 5, L);
                            L[0] = d3;
                            view.misureV(myTX - (d1 - BF) / 2, myTY + B, -5, L);
                            L[0] = B;
                            view.misureV(myTX - (d1 - BF) / 2, myTY, -5, L);
                        }
                        else if (getTipoCampo() == csiTypes.ot_CampoSolaioAcciaio)
                        {
                            // The steel profile is the typology named by this typology's profilato
                            // parameter; if it is not found, no steel sketch is drawn.
                            csiTipologia mytip = component.getTipologia(tipologia.getParameterS(csiStrings.profilato), true);
                            if (mytip != null)
                            {
                                double offsetTxt = 2;
                                double H3 = dim[4];
                                // Three profiles at spacing d1 are centred on the span: with BF 10
                                // and d1 60 the start moves left by 65, and the group spans 130
                                // units.
                                myTX = myTX - (BF + 2 * d1) / 2;
                                csiShape2D myShape = mytip.getShape2D(mode, getRif());
                                if (myShape != null)
                                {
                                    view.setGlobal(myTX, myTY, 1, 0);
                                    myShape.draw(mode.cadView);
                                    view.setGlobal(myTX + d1, myTY, 1, 0);
                                    myShape.draw(mode.cadView);
                                    view.setGlobal(myTX + 2 * d1, myTY, 1, 0);
                                    myShape.draw(mode.cadView);
                                    // From here until the reset below, the origin sits at the
                                    // first profile, so the dimensions and lines use coordinates
                                    // relative to it.
                                    view.setGlobal(myTX, myTY, 1, 0);
                                }
                                L[0] = BF;
                                view.misureH(0, 0, -10, L);

                                L[0] = d1;
                                view.misureH(d1 + BF / 2, 0, -10, L);
                                L[0] = B;
                                view.misureV(0, 0, -10, L);
                                view.addLine(0, 0, BF + 2 * d1, 0);
                                view.addLine(0, B, BF + 2 * d1, B);
                                // When H3 is positive, each gap between profiles gets a plain
                                // lower block of height H3 and a hatched block above it up to B,
                                // inset by offsetTxt.
                                if (H3 > 0)
                                {
                                    view.addRectangle(csiColor.byLayer, "-", BF - BF / 2 + offsetTxt / 2, offsetTxt, d1 - offsetTxt, H3, 0);
                                    view.addRectangle(csiColor.byLayer, "-", BF - BF / 2 + offsetTxt / 2 + d1, offsetTxt, d1 - offsetTxt, H3, 0);

                                    view.setHatch("USER:AR-CONC", 0.05, 0);
                                    view.addRectangle(csiColor.byLayer, "USER:AR-CONC", BF - BF / 2 + offsetTxt / 2, offsetTxt + H3, d1 - offsetTxt, B - H3 - 2 * offsetTxt, 0);
                                    view.addRectangle(csiColor.byLayer, "USER:AR-CONC", BF - BF / 2 + offsetTxt / 2 + d1, offsetTxt + H3, d1 - offsetTxt, B - H3 - 2 * offsetTxt, 0);
                                }
                                // A positive d3 adds a hatched top layer across the full group
                                // width.
                                if (d3 > 0)
                                {
                                    view.addRectangle(csiColor.byLayer, "//", 0, B, BF + 2 * d1, d3, 0);
                                    L[0] = d3;
                                    view.misureV(0, B, -10, L);
                                }

                                view.setGlobal(0, 0, 1, 0);
                            }
                        }
                        else if (getTipoCampo() == csiTypes.ot_CampoSolaioLegno)
                        {
                            // Timber: three BF×B beams at spacing d1, centred like the steel
                            // profiles. With d2 zero there is one top layer d3, otherwise a layer
                            // d2 with d3 above it.
                            double d2 = dim[4];

                            myTX = myTX - (BF + 2 * d1) / 2;
                            view.addRectangle(csiColor.byLayer, csiConst.vuoto, myTX, myTY, BF, B, 0);
                            view.addRectangle(csiColor.byLayer, csiConst.vuoto, myTX + d1, myTY, BF, B, 0);
                            view.addRectangle(csiColor.byLayer, csiConst.vuoto, myTX + 2 * d1, myTY, BF, B, 0);
                            L[0] = BF;
                            view.misureH(myTX, myTY, -10, L);
                            L[0] = d1;
                            view.misureH(myTX + d1 + BF / 2, myTY, -10, L);
                            L[0] = B;
                            view.misureV(myTX, myTY, -10, L);
                            if (d2 == 0)
                            {
                                view.addRectangle(csiColor.byLayer, "//", myTX, myTY + B, BF + 2 * d1, d3, 0);
                                L[0] = d3;
                                view.misureV(myTX, myTY + B, -10, L);
                            }
                            else
                            {
                                view.addRectangle(csiColor.byLayer, "//", myTX, myTY + B, BF + 2 * d1, d2, 0);
                                view.addRectangle(csiColor.byLayer, "//", myTX, myTY + B + d2, BF + 2 * d1, d3, 0);
                                L[0] = d2;
                                view.misureV(myTX, myTY + B, -10, L);

                                L[0] = d3;
                                view.misureV(myTX, myTY + B + d2, -10, L);

                            }

                        }
                    }
                    // localizzo x
                    myX = myX + myLtot;

                }
            }

            // The closing support uses the last processed segment's right support and is raised by
            // that span's rise; with a right cantilever there is none, so none is drawn.
            if (!object.Equals(appoggio2, null))
            {
                double myY = myH;
                csiTipologia myTipologia = appoggio2.getTipologia();
                double LA = myTipologia.Forma3D.getLarghezza(uSdM_L.cm);
                double HA = myTipologia.Forma3D.getAltezza(uSdM_L.cm);
                view.setTooltip(appoggio2.objectName() + appoggio2.Nome);
                view.setLink(appoggio2.csiType(), appoggio2.ID);
                if (show_app)
                    view.polyline3DStart(csiColor.byLayer, "//", 4);
                else
                    view.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                view.polyline3DAdd(myX + 0, myY - HA, 0);
                view.polyline3DAdd(myX + LA, myY - HA, 0);
                view.polyline3DAdd(myX + LA, myY, 0);
                view.polyline3DAdd(myX + 0, myY, 0);
                view.polyline3DEnd(true);
                L[0] = LA;
                view.misureH(myX, myY - HA, -30, L);
            }
        }
        /// <summary>
        /// Draws the load schema: a labelled row per load kind, then for each segment a support
        /// symbol, the span line at the inclination, its dimension and one rectangle per positive
        /// load. Rectangle heights are scaled so the largest load over all spans is hb tall. NTC
        /// projects show G1, G2 and Q rows; others show G, equal to G1 plus G2, and Q.
        /// </summary>
        public void drawSchema(csiDrawMode mode)
        {
            int nd = 2;
            double[] L = new double[1];
            double radz = Inclinazione * Math.PI / 180;
            // Ltot is stored in metres, so the rise is scaled by 100 to the centimetre drawing
            // units when labels are offset with scaley.
            double myH = Ltot * Math.Sin(radz);
            IEdsCADView view = mode.cadView;
            view.setMisure(0.01, 2);
            double x = 0;
            double hb = 10;
            double ht = 7;
            double y0 = 0;
            double scaley = 100.0;
            view.setGlobal(0, myH * scaley, 1, 0); // Per scrivere
            if (progetto.getVarS(csiStrings.Normativa).StartsWith("NTC"))
            {
                view.addText(x - 3 * hb, y0 + 1 * hb, "G1", ht);
                view.addText(x - 3 * hb, y0 + 3 * hb, "G2", ht);
                view.addText(x - 3 * hb, y0 + 5 * hb, "Q", ht);
            }
            else
            {
                view.addText(x - 3 * hb, y0 + 1 * hb, "G", ht);
                view.addText(x - 3 * hb, y0 + 5 * hb, "Q", ht);
            }
            view.setGlobal(0, 0, 1, 0); // Per scrivere
            // Qmax is the largest of G1, G2 and Qk+Qneve+Qvento over all spans. With 3, 2 and 4 it
            // is 4, so G1 draws 10·3/4 = 7.5 tall. If every load is zero it stays 0, and the >0
            // checks below keep the divisions from running.
            double Qmax = 0;
            csiObject[] mySezioni = component.getObjects((int)getTipoTrattoSezione(), csiStrings.Sezione, Nome);
            if (object.Equals(mySezioni, null)) return;
            for (int i = 1; i <= mySezioni.Length; i++)
            {
                csiTrattoSezioneSolaio trattosez = (csiTrattoSezioneSolaio)mySezioni[i - 1];
                csiCampoSolaio campo = (csiCampoSolaio)component.getObject((int)getTipoCampo(), csiStrings.Nome, trattosez.CampoSolaio);
                if (object.Equals(campo, null))
                    continue;
                if (Qmax < campo.G1) Qmax = campo.G1;
                if (Qmax < campo.G2) Qmax = campo.G2;
                if (Qmax < campo.Qk + campo.Qneve + campo.Qvento) Qmax = campo.Qk + campo.Qneve + campo.Qvento;

            }
            int inx = 0;
            double lcampo = 0;
            for (int i = 1; i <= mySezioni.Length; i++)
            {
                csiTrattoSezioneSolaio trattosez = (csiTrattoSezioneSolaio)mySezioni[i - 1];
                csiCampoSolaio campo = (csiCampoSolaio)component.getObject((int)getTipoCampo(), csiStrings.Nome, trattosez.CampoSolaio);
                if (object.Equals(campo, null))
                    continue;
                // Segment length scaled by 100, as in the other drawings.
                lcampo = trattosez.Luce * 100;
                if (!SbalzoSx)
                    inx = i;
                else
                    inx = i - 1;
                // Each span starts with a support symbol, except the first span when it is a left
                // cantilever.
                if (i > 1 || !SbalzoSx)
                {
                    view.setTooltip(csiStrings.Appoggio);
                    view.addBlock3d(x, y0 - hb, 0, component.getBlocksPath() + csiConst.file_appoggio, hb, hb, 0, csiConst.vuoto, false);
                }
                StringBuilder stb = new StringBuilder();
                // Tooltip shows the segment number i, which counts a left cantilever too, the
                // length to two decimals and the typology name.
                stb.AppendLine("Campata " + i.ToString() + " L=" + ExtStrings.ToString(trattosez.Luce, nd));
                stb.AppendLine(campo.getTipologia().Nome);
                view.setTooltip(stb.ToString());
                view.setLink(campo.getLink());
                // Only the span line is drawn in the rotated system; the dimension and loads are
                // drawn horizontally.
                view.setGlobal(0, 0, 1, radz);
                view.addLine(x, y0, x + lcampo, y0);
                view.setGlobal(0, 0, 1, 0);
                // misure
                L[0] = lcampo;
                view.misureH(x, y0, -50, L);
                // Riporto il sistema in posizione orizzontale  per i rettangoli dei carichi
                view.setGlobal(0, myH * scaley, 1, 0);
                if (progetto.getVarS(csiStrings.Normativa).StartsWith("NTC"))
                {
                    double G1 = campo.G1;
                    double G2 = campo.G2;
                    double Q = campo.Qk + campo.Qneve + campo.Qvento;
                    if (G1 > 0)
                    {
                        view.setTooltip("G1=" + ExtStrings.ToString(G1, nd));
                        view.addRectangle(csiColor.byLayer, "VUOTO", x, y0 + 1 * hb, lcampo, hb * G1 / Qmax, 0);
                        view.addText(x + lcampo / 2, y0 + 1 * hb, ExtStrings.ToString(G1, nd), ht);
                    }
                    if (G2 > 0)
                    {
                        view.setTooltip("G2=" + ExtStrings.ToString(G2, nd));
                        view.addRectangle(csiColor.byLayer, "VUOTO", x, y0 + 3 * hb, lcampo, hb * G2 / Qmax, 0);
                        view.addText(x + lcampo / 2, y0 + 3 * hb, ExtStrings.ToString(G2, nd), ht);
                    }
                    if (Q > 0)
                    {
                        view.setTooltip("Q=" + Q.ToString());
                        view.addRectangle(csiColor.byLayer, "VUOTO", x, y0 + 5 * hb, lcampo, hb * Q / Qmax, 0);
                        view.addText(x + lcampo / 2, y0 + 5 * hb, ExtStrings.ToString(Q, nd), ht);
                    }
                }
                else
                {
                    double G = campo.G1 + campo.G2;
                    double Q = campo.Qk;
                    if (G > 0)
                    {
                        view.setTooltip("G=" + G.ToString());
                        view.addRectangle(csiColor.byLayer, "VUOTO", x, y0 + 1 * hb, lcampo, hb * G / Qmax, 0);
                        view.addText(x + lcampo / 2, y0 + 1 * hb, ExtStrings.ToString(G, nd), ht);
                    }
                    if (Q > 0)
                    {
                        view.setTooltip("Q=" + Q.ToString());
                        view.addRectangle(csiColor.byLayer, "VUOTO", x, y0 + 5 * hb, lcampo, hb * Q / Qmax, 0);
                        view.addText(x + lcampo / 2, y0 + 5 * hb, ExtStrings.ToString(Q, nd), ht);
                    }
                }
                view.setGlobal(0, 0, 1, 0);
                // Rimetto il sistema inclinato per i miei clacoli
                view.setGlobal(0, 0, 1, radz);

                // x advances by the full span length; after the last span a closing support is
                // added unless there is a right cantilever.
                x = x + lcampo;
                if (i == mySezioni.Length && !SbalzoDx)
                {
                    view.setTooltip(csiStrings.Appoggio);
                    view.addBlock3d(x, y0 - hb, 0, component.getBlocksPath() + csiConst.file_appoggio, hb, hb, 0, csiConst.vuoto, false);
                }
                view.setGlobal(0, 0, 1, 0);
            }
        }

        /// <summary>
        /// Draws internal-force results for combination 1 and condition 1. It needs a built model,
        /// a project whose Schema equals this Nome, and a calculated state; otherwise it shows an
        /// error. Each span is drawn with its supports, its dimension, three reference lines and a
        /// load rectangle scaled by the largest segment load.
        /// </summary>
        public void drawSollecitazioni(csiDrawMode mode)
        {
            string stipocalc = "1";
            string sprog = "1";
            int i = 1;
            if (!object.Equals(solaio, null) && progetto.getVarS(csiStrings.Schema).Equals(Nome) && Calcolato)
            {
                csiObject[] mySezioni = component.getObjects((int)getTipoTrattoSezione(), csiStrings.Sezione, Nome);

                if (object.Equals(mySezioni, null)) return;
                double hb = 10;
                IEdsCADView view = mode.cadView;
                view.setMisure(1, 0);
                double[] L = new double[1];
                int nd = 2;

                // getRisultatiDiCalcolo fills Q, M1, M2, M12, T1, T2 and fmax on the segments that
                // the loops below read.
                getRisultatiDiCalcolo(i, System.Convert.ToInt16(stipocalc));
                double x = 0;
                double y = 0;
                double h = 10;
                double h1 = 10 * h;
                double h2 = 25 * h;
                double mymax = 0;
                double Fmax = 0.0;
                // Minimum and maximum start at ±1e9, so the first segment replaces them. Fmax
                // starts at 0, and Ml sums the segment lengths in drawing units.
                double Fb = 1000000000.0;
                double Frr = -1000000000.0;
                double Mb = 1000000000.0;
                double Mrr = -1000000000.0;
                double Ml = 0;
                for (int j = 1; j <= mySezioni.Length; j++)
                {
                    csiTrattoSezioneSolaio trattosez = (csiTrattoSezioneSolaio)mySezioni[j - 1];
                    if (Fmax < trattosez.Q) Fmax = trattosez.Q;
                    if (Mb > trattosez.M1) Mb = trattosez.M1;
                    if (Mb > trattosez.M2) Mb = trattosez.M2;
                    if (Mrr < trattosez.M12) Mrr = trattosez.M12;
                    if (Mrr < trattosez.M12) Mrr = trattosez.M12;
                    if (Fb > trattosez.T1) Fb = trattosez.T1;
                    if (Fb > trattosez.T2) Fb = trattosez.T2;
                    if (Frr < trattosez.T1) Frr = trattosez.T1;
                    if (Frr < trattosez.T2) Frr = trattosez.T2;
                    Ml = Ml + trattosez.Luce * 100;
                }

                // Scale factors that would bring the largest absolute moment and shear to 5h = 50
                // units. With Mrr 25 and Mb -40 the factor is max(0.5, 0.8) = 0.8. A zero factor
                // throws instead of drawing.
                mymax = Math.Max(Math.Abs(Mrr) / (5 * h), Math.Abs(Mb) / (5 * h));
                double Tmax = Math.Max(Math.Abs(Frr) / (5 * h), Math.Abs(Fb) / (5 * h));
                if (mymax == 0 || Tmax == 0)
                    throw new Exception("Impossibile disegnare il grafico (Max/Min=0)");
                // The combination label appears only for NTC08 projects; the condition label is
                // always written.
                if (progetto.getVarS(csiStrings.Normativa).StartsWith("NTC08"))
                    mode.cadView.addText(x + Ml / 2 - 60, y + 11 * h, "COMBINAZIONE " + sprog, hb);
                mode.cadView.addText(x + Ml / 2 - 60, y + 10 * h, "CONDIZIONE " + stipocalc, hb);
                int inx = 0;
                for (int j = 1; j <= mySezioni.Length; j++)
                {
                    csiTrattoSezioneSolaio trattosez = (csiTrattoSezioneSolaio)mySezioni[j - 1];
                    csiCampoSolaio campo = (csiCampoSolaio)component.getObject((int)getTipoCampo(), csiStrings.Nome, trattosez.CampoSolaio);
                    if (object.Equals(campo, null))
                        continue;
                    double lcampo = trattosez.Luce * 100.0;
                    double Q = trattosez.Q;
                    if (!SbalzoSx)
                        inx = j;
                    else
                        inx = j - 1;
                    L[0] = lcampo;
                    view.setMisure(.01, 2);
                    view.misureH(x, y, -20, L);

                    if (j > 1 || !SbalzoSx)
                    {
                        mode.cadView.setTooltip(csiStrings.Trave);
                        mode.cadView.addBlock3d(x, y - hb, 0, component.getBlocksPath() + csiConst.file_appoggio, hb, hb, 0, csiConst.vuoto, false);
                    }
                    mode.cadView.setTooltip("Campata " + j.ToString() + ": M1=" + ExtStrings.ToString(trattosez.M1, nd) + " M12=" + ExtStrings.ToString(trattosez.M12, nd) + " M2=" + ExtStrings.ToString(trattosez.M2, nd));
                    mode.cadView.setLink(campo.getLink());
                    mode.cadView.addLine(x, y, x + lcampo, y);
                    mode.cadView.addLine(x, y - h2, x + lcampo, y - h2);
                    mode.cadView.addLine(x, y - h1, x + lcampo, y - h1);
                    // A positive Q means Fmax is at least Q, so the scale Q/Fmax never divides by
                    // zero.
                    if (Q > 0)
                    {
                        mode.cadView.setTooltip("Q=" + ExtStrings.ToString(trattosez.Q, nd));
                        mode.cadView.addRectangle(csiColor.byLayer, "|", x, y + 5 * h, lcampo, h * Q / Fmax, 0);
                        view.addText(x + lcampo / 2, y + 5 * h + h * Q / Fmax + 1, ExtStrings.ToString(trattosez.Q, nd), hb);
                    }
                    x = x + lcampo;
                    if (j == mySezioni.Length && !SbalzoDx)
                    {
                        mode.cadView.setTooltip(csiStrings.Trave);
                        mode.cadView.addBlock3d(x, y - hb, 0, component.getBlocksPath() + csiConst.file_appoggio, hb, hb, 0, csiConst.vuoto, false);
                    }
                }
            }
            else
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.ShowError("Schema non ancora calcolato");
            }
        }

        /// <summary>
        /// Draws envelope diagrams along the whole beam: moments around y1 in red, with the
        /// translated envelope dotted, shears around y2 in green, and resisting moments in orange
        /// as a staircase. Deflection around y3 is drawn in blue only when viewf is true. Each span
        /// is sampled every rastM metres, and every sample line joins the previous sample, so the
        /// curves run on across supports.
        /// </summary>
        public void drawDiagrammi(csiDrawMode mode)
        {
            if (!object.Equals(solaio, null) && Calcolato)
            {
                IEdsCADView view = mode.cadView;
                int nM = 10;
                int nT = 3;
                double x = 0;
                double y = 0;
                double maxMisura = 10.0;
                double y1 = 0 * maxMisura;  // Centro momenti
                double y2 = 50.0 * maxMisura;  // Centro tagli
                double y3 = 70.0 * maxMisura;  // Freccia
                string allintc = component.getBlocksPath() + csiConst.file_appoggio;
                bool viewf = false;
                // Peak envelope values are scaled to nM·maxMisura = 100 units for moments and
                // nT·maxMisura = 30 for shears.
                rInvM = Math.Max(solaio.getMaxInvSupM() / (nM * maxMisura), solaio.getMaxInvInfM() / (nM * maxMisura));
                rInvT = Math.Max(solaio.getMaxInvSupT() / (nT * maxMisura), solaio.getMaxInvInfT() / (nT * maxMisura));
                rDef = 0.00001;
                view.setLTScale(20);
                int zi = 0;
                double xPrev = 0;
                double rastM = 0.1;
                double dz0 = 0;
                double mx1 = 0.0;   //coordinata ascissa
                double ss0 = 0;
                double si0 = 0;
                double st0 = 0;
                double si0t = 0;
                double ss1 = 0;
                double si1 = 0;
                double ar0 = 0;
                double ar1 = 0;
                double Xmax = 0;

                for (int i = 1; i <= solaio.getNumLuci(); i++)
                {
                    double Li = solaio.getLuceTratto(i);
                    if (!SbalzoSx) zi = i; else zi = i - 1;

                    // Support symbols go under both the moment and shear axes, skipping the start
                    // of a left cantilever and the end of a right one.
                    if (i > 1 || !SbalzoSx)
                    {
                        view.setTooltip(csiStrings.Trave);
                        view.addBlock3d(x, y - y1 - maxMisura, 0, allintc, maxMisura, maxMisura, 0, csiConst.vuoto, false);
                        view.addBlock3d(x, y - y2 - maxMisura, 0, allintc, maxMisura, maxMisura, 0, csiConst.vuoto, false);
                    }
                    if (i == solaio.getNumLuci() && !SbalzoDx)
                    {
                        view.setTooltip(csiStrings.Trave);
                        view.addBlock3d(x + Li * 100.0, y - y1 - maxMisura, 0, allintc, maxMisura, maxMisura, 0, csiConst.vuoto, false);
                        view.addBlock3d(x + Li * 100.0, y - y2 - maxMisura, 0, allintc, maxMisura, maxMisura, 0, csiConst.vuoto, false);
                    }
                    view.setLink("");
                    // Sample count per span: Li 4.0 gives 40 + 1 = 41 samples at 0 to 4.0.
                    // Convert.ToInt16 rounds halves to even, so Li 4.25 gives 42 + 1 = 43 samples,
                    // the last at 4.2, short of the span end.
                    int nc = Convert.ToInt16(Li / rastM) + 1;
                    for (int j = 1; j <= nc; j++)
                    {
                        // mxi is the local abscissa in metres rounded to 2 decimals, fi adds the
                        // lengths of earlier spans, and x1 is fi in drawing units.
                        double mxi = Math.Round((j - 1) * rastM, 2);
                        double fi = mx1 + mxi;
                        double x1 = fi * 100.0;
                        double minM1max = Math.Round(solaio.getInvSupM(i, mxi, tCombinazione.ultima), 2);
                        double minM2max = Math.Round(solaio.getInvInfM(i, mxi, tCombinazione.ultima), 2);
                        double minT1max = Math.Round(solaio.getInvSupT(i, mxi, tCombinazione.ultima), 2);
                        double minT2max = Math.Round(solaio.getInvInfT(i, mxi, tCombinazione.ultima), 2);
                        double Mpasim = Math.Round(solaio.getMrSup(i, mxi), 2);
                        double Mnegam = Math.Round(solaio.getMrInf(i, mxi), 2);
                        double minM1maxt = Math.Round(solaio.getInvSupMtrasl(i, mxi, tCombinazione.ultima), 2);
                        double minM2maxt = Math.Round(solaio.getInvInfMtrasl(i, mxi, tCombinazione.ultima), 2);
                        double dpasim = Math.Round(solaio.getFreccia(i, mxi, tCombinazione.rara), 6);

                        view.setColor(csiColor.red);
                        view.setTooltip("X: " + mxi.ToString("0.##") + " Inv (" + minM1max.ToString() + ")");
                        // Moment values are drawn below the axis when positive (y minus value).
                        // Each new sample connects to xPrev and to the values kept from the
                        // previous sample; at the very first sample these are all 0, so the curve
                        // starts on the axis at x = 0.
                        view.addLine(x1, y - y1, x1, y - y1 - minM1max / rInvM);
                        view.addLine(xPrev, y - y1 - ss0 / rInvM, x1, y - y1 - minM1max / rInvM);
                        view.setTooltip("X: " + mxi.ToString("0.##") + " Inv (" + minM2max.ToString() + ")");
                        view.addLine(x1, y - y1, x1, y - y1 - minM2max / rInvM);
                        // si0 holds the previous lower value negated, so adding it equals
                        // subtracting that previous value, which matches how the current point is
                        // drawn.
                        view.addLine(xPrev, y - y1 + si0 / rInvM, x1, y - y1 - minM2max / rInvM);
                        view.setPenStyle(PenStyle.dot);
                        view.addLine(xPrev, y - y1 - st0 / rInvM, x1, y - y1 - minM1maxt / rInvM);
                        view.addLine(xPrev, y - y1 + si0t / rInvM, x1, y - y1 - minM2maxt / rInvM);
                        view.setPenStyle(PenStyle.solid);

                        view.setColor(csiColor.green);
                        view.setTooltip("X: " + mxi.ToString("0.##") + " Inv (" + minT2max.ToString() + ")");
                        // Shear values are drawn above their axis when positive, the opposite sign
                        // convention from moments.
                        view.addLine(x1, y - y2, x1, y - y2 + minT2max / rInvT);
                        view.addLine(xPrev, y - y2 + si1 / rInvT, x1, y - y2 + minT2max / rInvT);
                        view.setTooltip("X: " + mxi.ToString("0.##") + " Inv (" + minT1max.ToString() + ")");
                        view.addLine(x1, y - y2, x1, y - y2 + minT1max / rInvT);
                        view.addLine(xPrev, y - y2 + ss1 / rInvT, x1, y - y2 + minT1max / rInvT);

                        view.setColor(csiColor.orange);
                        view.setTooltip("X: " + mxi.ToString("0.##") + " Mr (" + Mpasim.ToString() + ")");
                        // Each resisting-moment step is a horizontal line at the previous value,
                        // then a vertical line to the new one, which gives a staircase.
                        view.addLine(xPrev, y - y1 + ar0 / rInvM, x1, y - y1 + ar0 / rInvM);
                        view.addLine(x1, y - y1 + ar0 / rInvM, x1, y - y1 + Mpasim / rInvM);
                        view.setTooltip("X: " + mxi.ToString("0.##") + "Mr (" + Mnegam.ToString() + ")");
                        view.addLine(xPrev, y - y1 - ar1 / rInvM, x1, y - y1 - ar1 / rInvM);
                        view.addLine(x1, y - y1 - ar1 / rInvM, x1, y - y1 - Mnegam / rInvM);
                        if (viewf)
                        {
                            view.setColor(csiColor.blue);
                            view.setTooltip("X: " + mxi.ToString("0.##") + " f: " + (dpasim * 1000).ToString() + " mm");
                            view.addLine(x1, y - y3, x1, y - y3 - dpasim / rDef);
                            view.addLine(xPrev, y - y3 - dz0 / rDef, x1, y - y3 - dpasim / rDef);
                        }

                        mode.cadView.setColor(csiColor.byLayer);
                        // Values carried to the next sample and span; they are not reset per span,
                        // so each span's first sample links to the previous span's last one.
                        ss0 = minM1max;
                        si0 = -minM2max;
                        ss1 = minT1max;
                        si1 = minT2max;
                        ar0 = Mpasim;
                        ar1 = Mnegam;
                        xPrev = x1;
                        st0 = minM1maxt;
                        si0t = -minM2maxt;
                        dz0 = dpasim;
                    }
                    view.addLine(x, y - y1, x + Li * 100.0, y - y1);
                    view.addLine(x, y - y2, x + Li * 100.0, y - y2);

                    if (viewf)
                    {
                        view.addLine(x, y - y3, x + Li * 100.0, y - y3);
                    }

                    // mx1 accumulates span lengths in metres, so sample abscissas are global
                    // across the beam.
                    mx1 = mx1 + Li;

                    x = x + Li * 100.0;
                }
                Xmax = x;
                // Dash-dot verticals mark both ends of the beam, 150 units beyond the moment and
                // shear axes.
                view.setPenStyle(PenStyle.dashdot);
                view.addLine(0, y - y2 - 150.0, 0, y - y1 + 150);
                view.addLine(Xmax, y - y2 - 150.0, Xmax, y - y1 + 150);
                view.setPenStyle(PenStyle.solid);

            }
            else
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.ShowError("Schema non ancora calcolato");
            }
        }
        /// <summary>
        /// Takes new global endpoints and stores them relative to this object's reference point.
        /// For example, a reference at (100, 50) and X1 of 130 give X = 30. The change sits between
        /// syncronize(false) and syncronize(true), like the relative overload.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double X1, double Y1, double X2, double Y2)
        {
            csiRifInfo r0 = getRif();
            syncronize(false);
            X = X1 - r0.x;
            Y = Y1 - r0.y;
            this.X2 = X2 - r0.x;
            this.Y2 = Y2 - r0.y;
            syncronize(true);
        }
        /// <summary>
        /// Shifts both endpoints by the same dx and dy, so the section keeps its length and
        /// direction.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            syncronize(false);
            X = X + dx;
            Y = Y + dy;
            X2 = X2 + dx;
            Y2 = Y2 + dy;
            syncronize(true);
        }

        /// <summary>
        /// When bAuto is set, every object in Elementi is removed along with the section and the
        /// count is returned; otherwise 0 is returned and the elements stay.
        /// </summary>
        public override int onRemoving()
        {
            int myNum = 0;
            if (bAuto == true)
            {
                // cancello manualmente gli oggetti contenuti nella sezione    
                foreach (csiObjectInSelection csiObjInSel in Elementi)
                {
                    csiObject myObj = csiObjInSel.getCsiObject(component);
                    component.removeObject(myObj.csiType(), myObj.ID);
                    myNum = myNum + 1;
                }
            }
            return myNum;
        }

        /// <summary>
        /// Rebuilds the model and segments with no load-angle reduction and no messages, then
        /// clears the elements' modified flags.
        /// </summary>
        public void checkGeometry()
        {
            creaSchemaDiCalcolo(0, false, false);
            setModified(false);
        }
        public virtual bool isCalcolato()
        {
            return false;
        }

        public virtual bool calculate()
        {
            return false;
        }

        /// <summary>
        /// Selects the output units, the combination and the condition on the model before reading
        /// any value, since every getter below reads for that selection. The segment list has to
        /// match the span count, otherwise it throws. Segment i receives span i's results rounded
        /// to 2 decimals, which pairs them in the order getObjects returns the segments.
        /// </summary>
        public virtual void getRisultatiDiCalcolo(int comb, int cond)
        {
            if (object.Equals(solaio, null))
                return;
            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            solaio.setCombinazione(comb);
            solaio.setCondizione(cond);
            csiObject[] mySezioni = component.getObjects((int)getTipoTrattoSezione(), csiStrings.Sezione, Nome);
            if (object.Equals(mySezioni, null) || mySezioni.Length != solaio.getNumLuci())
                throw new Exception("Impossibile recuperare dei risultati");
            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                csiTrattoSezioneSolaio trattosez = (csiTrattoSezioneSolaio)mySezioni[i - 1];
                trattosez.Q = Math.Round(solaio.getQ(i), 2);
                trattosez.M1 = Math.Round(solaio.getM1(i), 2);
                trattosez.M2 = Math.Round(solaio.getM2(i), 2);
                trattosez.T1 = Math.Round(solaio.getT1(i), 2);
                trattosez.T2 = Math.Round(solaio.getT2(i), 2);
                trattosez.M12 = Math.Round(solaio.getM12(i), 2);
                trattosez.fmax = Math.Round(solaio.getFMax(i), 2);
            }
        }

        /// <summary>
        /// Builds the calculation model from Elementi in order, then regenerates the segments. A
        /// positive alfa reduces every load by cos(alfa): at 30° a load of 5 becomes 4.33. Spans
        /// and heights are not reduced. Errors are both logged with addError and thrown, so callers
        /// such as draw get an exception.
        /// </summary>
        public virtual void creaSchemaDiCalcolo(double alfa, bool bArmature, bool bMessage)
        {
            double k = 1.0;
            if (alfa > 0)
                k = Math.Cos(alfa * Math.PI / 180);
            if (bMessage)
            {
                component.addMessage("#Creazione modello di calcolo");
                component.addMessage("Calcolo schema: " + Nome);
            }
            // The new model replaces the shared static one even if the checks below fail later.
            solaio = createSolaio();
            if (solaio == null) return;
            solaio.setInputSdM(uSdM.cm, uSdM.kN_mq, uSdM.kN);
            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            // At least three elements are required, for example support, span, support.
            if (object.Equals(Elementi, null))
            {
                component.addError("Non esistono elementi");
                throw new Exception("Non esistono elementi");
            }
            if (Elementi.Length < 3)
            {
                component.addError("Elementi insufficienti");
                throw new Exception("Elementi insufficienti");
            }
            // Makes sure the default cantilever loads exist before the model is filled.
            checkCarichi();
            // A first or last element that is not the support type makes that end a cantilever:
            // [span, beam, span, beam] gives a left cantilever and no right one.
            if (Elementi[0].getCsiObject(component).csiType() == (int)getTipoAppoggio())
                solaio.setSbalzoSx(false);
            else
                solaio.setSbalzoSx(true);
            if (Elementi[Elementi.Length - 1].getCsiObject(component).csiType() == (int)getTipoAppoggio())
                solaio.setSbalzoDx(false);
            else
                solaio.setSbalzoDx(true);
            for (int i = 1; i <= Elementi.Length; i++)
            {
                csiObjectInSelection elem = Elementi[i - 1];
                csiObject obj = elem.getCsiObject(component);
                if (obj == null)
                {
                    component.addError("Sezione non più valida");
                    throw new Exception("Sezione non più valida");
                }
                // Element length in centimetres: wall thickness, beam width or span length,
                // checked in that order. Any other object keeps 0 and is rejected.
                double L = 0.0;
                if (obj.csiType() == (int)csiTypes.ot_Muro)
                    L = ((csiMuro)obj).getSpessore(uSdM_L.cm);
                else if (obj is csiTrave)
                    L = ((csiTrave)obj).getlarghezza(uSdM_L.cm);
                else if (obj.isSubClassOf("selbeZa.csiCampoSolaio"))
                    L = ((csiCampoSolaio)obj).getLuce(uSdM_L.cm);

                if (L == 0)
                {
                    component.addError("Elemento sezionato non valido: " + obj.objectName() + "." + obj.getName());
                    throw new Exception("Elemento sezionato non valido: " + obj.objectName() + "." + obj.getName());
                }
                // Supports whose Ripartitore flag is true are left out of the model. An exception
                // while reading the flag is ignored, and such a support is added. The model key is
                // the type number, a dot and the ID, so type 12 with ID 5 gives "12.5".
                if (obj.csiType() == (int)getTipoAppoggio())
                {
                    try
                    {
                        if (obj.getVarB("Ripartitore"))
                            continue;
                    }
                    catch
                    {
                    }
                    solaio.addAppoggio(obj.csiType().ToString() + "." + obj.ID.ToString(), L);
                }
                else if (obj.csiType() == (int)getTipoCampo())
                {
                    csiCampoSolaio campo = (csiCampoSolaio)obj;
                    csiTipologia tipologia = campo.getTipologia();
                    if (object.Equals(tipologia, null))
                    {
                        component.addError("Tipologia non presente");
                        throw new Exception("Tipologia non presente");
                    }
                    // Index of the span's TipoQk in the component's list, minus one, passed to the
                    // model as the variable-load kind.
                    int tipoQacc = ExtStrings.indexOf(campo.TipoQk, csiComponent._ListofQacc) - 1;
                    double[] dims = campo.getDimCalcSezione();
                    // H adds dims[0] and dims[3] and must be positive. G1, G2 and Qk are scaled by
                    // dims[1]/100 and by k, while snow and wind are scaled only by k: G1 4 with
                    // dims[1] 50 and k 1 gives 2.
                    double H = dims[0] + dims[3];
                    double y = dims[1];
                    double x = dims[2];
                    double mys = dims[3];
                    if (H <= 0)
                    {
                        component.addError("Campo: " + campo.Nome + " ->Altezza del solaio errata: H=" + H.ToString());
                        throw new Exception("Campo: " + campo.Nome + " ->Altezza del solaio errata: H=" + H.ToString());
                    }
                    double aEsc = 0;
                    Tratto tratto = solaio.addLuce(obj.csiType().ToString() + "." + obj.ID.ToString(), L, campo.G1 * y / 100 * k, campo.G2 * y / 100 * k, campo.Qk * y / 100 * k, tipoQacc, campo.Qneve * k, campo.Qvento * k, aEsc * k, H, mys, x, y);
                    if (bMessage)
                        component.addMessage("Tratto: L=" + L.ToString("0.##") + " H=" + H.ToString("0.##"));
                    fillTratto(tratto, tipologia);
                }
                else
                {
                    component.addError("Impossibile generare il modello");
                    throw new Exception("Impossibile generare il modello");
                }
            }
            // Span data is finalised only after every element is added, and getLtot and
            // generaTratti read it.
            solaio.updateLuci();
            try
            {
                // A failure while storing the total length is ignored, so the build still reaches
                // generaTratti.
                setVar(csiStrings.Ltot, Math.Round(solaio.getLtot(), 2));
            }
            catch
            {
            }
            if (bMessage)
            {
                component.addMessage("Luci: " + solaio.getNumLuci().ToString());
                component.addMessage("Sbalzo a sinistra: " + solaio.bSbalzoSx.ToString());
                component.addMessage("Sbalzo a destra: " + solaio.bSbalzoDx.ToString());
                component.addMessage("Lunghezza totale del solaio: " + Ltot.ToString("0.##") + " m");
            }
            // Segments are regenerated last, from the completed model.
            generaTratti();
        }


        /// <summary>
        /// Name of the parent storey; getCheckString is given "(non assegnato)" as its fallback.
        /// </summary>
        [Category("A) Generale"), Description("Piano")]
        public string Piano
        {
            get { return getCheckString(csiStrings.Piano, "(non assegnato)"); }
            set { setVar(csiStrings.Piano, value); }
        }
        [Category("B) Posizione"), Description("Visualizza l'area di pertinenza della sezione")]
        [DisplayName("Visualizza area"), TypeConverter(typeof(edsBooleanConverter))]
        public bool VisualizzaArea
        {
            get { return getVarB(csiStrings.VisualizzaArea); }
            set { setVar(csiStrings.VisualizzaArea, value); }
        }
        /// <summary>
        /// Computed on every read and also stored through setVarB: true when the first element is
        /// of the span type, that is, the beam starts with an overhang.
        /// </summary>
        [Category("D) Calcolo"), Description("Sbalzo a sinistra"), TypeConverter(typeof(edsBooleanConverter))]
        public bool SbalzoSx
        {
            get
            {
                if (Elementi.Length != 0 && Elementi[0].ot_type == (int)getTipoCampo())
                    return setVarB(csiStrings.SbalzoSx, true);
                else
                    return setVarB(csiStrings.SbalzoSx, false);
            }
        }
        /// <summary>
        /// Counts span-type entries in Elementi and stores the count; supports are not counted.
        /// </summary>
        [Category("D) Calcolo"), Description("Numero di tratti")]
        public int Tratti
        {
            get
            {
                int myTratti = 0;
                for (int i = 1; i <= Elementi.Length; i++)
                    if (Elementi[i - 1].ot_type == (int)getTipoCampo())
                        myTratti++;
                return setVarI(csiStrings.Tratti, myTratti);
            }
        }
        /// <summary>
        /// Spans minus overhangs: [span, beam, span, beam, span] has 3 tratti and two cantilevers,
        /// so 1 campata.
        /// </summary>
        [Category("D) Calcolo"), Description("Numero di campate")]
        public int Campate
        {
            get
            {
                int myTratti = Tratti;
                if (SbalzoSx) myTratti--;
                if (SbalzoDx) myTratti--;
                return setVarI(csiStrings.Campate, myTratti);
            }
        }
        /// <summary>
        /// True when the last element is of the span type; stored through setVarB like SbalzoSx.
        /// </summary>
        [Category("D) Calcolo"), Description("Sbalzo a destra"), TypeConverter(typeof(edsBooleanConverter))]
        public bool SbalzoDx
        {
            get
            {
                if (Elementi.Length != 0 && Elementi[Elementi.Length - 1].ot_type == (int)getTipoCampo())
                    return setVarB(csiStrings.SbalzoDx, true);
                else
                    return setVarB(csiStrings.SbalzoDx, false);
            }
        }
        /// <summary>
        /// Read-only here; creaSchemaDiCalcolo writes it in metres, rounded to 2 decimals.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [Category("D) Calcolo"), Description("Lunghezza totale del solaio")]
        [DisplayName("Lunghezza totale")]
        public double Ltot
        {
            get { return getVarD(csiStrings.Ltot); }
        }
        [Category("D) Calcolo"), Description("Calcolato"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Calcolato
        {
            // Reads isCalcolato, which returns false in this class, and stores the result;
            // drawDiagrammi and drawSollecitazioni draw only when it is true.
            get { return setVarB(csiStrings.Calcolato, isCalcolato()); }
        }

        [Category("D) Calcolo"), Description("Combinazione")]
        [Position(0, 0, 0)]
        public int Combinazione
        {
            // With a built model, the value comes from the model and is stored; without one, the
            // stored value is returned.
            get
            {
                if (!object.Equals(solaio, null))
                    return setVarI(strConstStrings.Combinazione, solaio.getCombinazione());            
                else
                    return getVarI(strConstStrings.Combinazione);
            }
            set { setVar(csiStrings.Combinazione, value); }
        }

        [Category("D) Calcolo"), Description("Combinazione")]
        [Position(0, 0, 0)]
        public string NomeCombinazione
        {
            // Reads Combinazione and stores the name getNomeCombinazione returns for it.
            get { return setVarS(csiStrings.NomeCombinazione, getNomeCombinazione(Combinazione)); }
        }

        [Category("D) Calcolo"), Description("Condizione")]
        [Position(0, 0, 0)]
        public int Condizione
        {
            // Same pattern as Combinazione: the model's condition when solaio exists, the stored
            // value otherwise.
            get
            {
                if (!object.Equals(solaio, null))
                    return setVarI(strConstStrings.Condizione, solaio.getCondizione());
                else
                    return getVarI(strConstStrings.Condizione);
            }
            set { setVar(csiStrings.Condizione, value); }
        }
        [Category("D) Calcolo"), Description("Numero massimo di combinazione")]
        [DisplayName("Max combinazioni")]
        [Position(0, 0, 0)]
        public int MaxCombinazioni
        {
            // Highest combination number from the model when it exists, otherwise the stored
            // value.
            get
            {
                if (!object.Equals(solaio, null))
                    return setVarI(csiStrings.MaxCombinazioni, solaio.getMaxCombinazione());
                else
                    return getVarI(csiStrings.MaxCombinazioni);
            }
            set { setVar(csiStrings.MaxCombinazioni, value); }
        }
        [Category("D) Calcolo"), Description("Numero massimo di condizione")]
        [DisplayName("Max condizioni")]
        [Position(0, 0, 0)]
        public int MaxCondizioni
        {
            // Highest condition number from the model when it exists, otherwise the stored value.
            get
            {
                if (!object.Equals(solaio, null))
                    return setVarI(csiStrings.MaxCondizioni, solaio.getMaxCondizione());
                else
                    return getVarI(csiStrings.MaxCondizioni);
            }
            set { setVar(csiStrings.MaxCondizioni, value); }
        }
        [Description("Se attivo allora gli elementi sono stati creati in automatico")]
        [Browsable(false)]
        public bool bAuto
        {
            // When true, onRemoving also removes every object listed in Elementi.
            get { return getVarB(csiStrings.bAuto); }
            set { setVar(csiStrings.bAuto, value); }
        }

        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [Category("C) Geometria"), Description("Inclinazione in gradi del solaio")]
        [DisplayName("Inclinazione")]
        public double Inclinazione
        {
            // Slab slope in degrees; drawSezione and drawSchema convert it to radians, and
            // copyFrom carries it over.
            get { return getVarD(csiStrings.Inclinazione); }
            set { setVar(csiStrings.Inclinazione, value); }
        }
    }
}
