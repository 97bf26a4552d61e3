/*
 * Models an electrical riser column as a column element that also acts as a plant node and
 * element. init rebuilds a static list of allowed origins from the "Nome" values of type 502 and
 * prefixes every entry after the first with "CassettaE.". The Origine getter forces the stored
 * value into that list, and objStringConverter offers the same list as the only choices in a
 * property grid, so init must have run before either is useful. When the riser moves,
 * OnChangeBasePoint and updateDiramazioni rewrite the endpoints of connected branches. Several
 * interface members return fixed values: zero, null or an empty string.
 */
using System;
using System.Collections.Generic;

namespace selneNor {
    public class zenlelixColonnaMontanteElettrico : zenlelixElementoColonna, IZenlelixNodoImpianto, IZenlelixElementoImpianto {
        public zenlelixColonnaMontanteElettrico(zenlelixComponent component) : base(component) { }
        public zenlelixColonnaMontanteElettrico(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixColonnaMontanteElettrico(zenlelixComponent component, int index, bool bInit)
            : base(component, index) { if (bInit) init(); }
        public override void init() {
            base.init();

            // The loop starts at i = 2 and writes index i - 1, so index 0 is left untouched. For
            // three entries, indices 1 and 2 are prefixed: a name "A" becomes "CassettaE.A".
            _ListofOrigini = component.fillStringList(_ListofOrigini, 502, "Nome", true);
            if (!Object.Equals(_ListofOrigini, null)) {
                for (int i = 2; i <= _ListofOrigini.Length; i++)
                    _ListofOrigini[i - 1] = "CassettaE." + _ListofOrigini[i - 1];
            }
        }

        public override void setDefault() {
            base.setDefault();
            // The empty string passed here leaves the new name without a prefix, unlike the
            // circuit class, which passes "C".
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override string objectName() { return "ColonnaMontanteElettrico"; }
        public override string objectListName() { return "ColonneMontantiElettrico"; }

        /// <summary>
        /// The list is static, so every riser and the converter share the copy last built by any
        /// init. It stays null until the first init.
        /// </summary>
        public static string[] _ListofOrigini = null;

        public override int zenlelixType() { return 602; }

        public override int getIcon(int mode) { return 1024; }
        public override string getLinkName() { return "MontanteE." + Nome; }

        public override string getTooltip(zenlelixDrawMode mode) {
            string s = "Montante " + Nome;
            s += "\r\n" + Tipologia;
            s += "\r\nOrigine: " + Origine;
            // Lunghezza is shown with at most two decimals; for example, 250.456 is printed as
            // "L=250.46 cm".
            s += "\r\nL=" + Lunghezza.ToString("0.##") + " cm";
            return s;
        }

        public override void copyFrom(zenlelixObject zenlelixObj) {
            base.copyFrom(zenlelixObj);
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode) {
            // In verify mode only the origin is checked before deferring to the base class. Every
            // other mode checks only the name (uniqueness on insert, and that it is non-empty) and
            // does not call the base check.
            if (mode == checkMode.verify) {
                if (Origine.Equals("(non assegnato)")) return zenlelixCheck.getFalse("Origine non assegnata");
                return base.getCheck(mode);
            } else {
                if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
                return zenlelixCheck.getTrue();
            }
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands() {
            Dictionary<string, zenlelixActionCommand> lC = base.getCommands();
            // The base may return null. Callers such as ExecuteAction pass the result to
            // getCommandKey, so an empty dictionary is returned instead.
            if (Object.Equals(lC, null)) lC = new Dictionary<string, zenlelixActionCommand>();
            return lC;
        }


        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string lK = component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Returns 0.0 for every property name, direction and end element.
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end) {
            double X = 0.0;
            return X;
        }

        /// <summary>
        /// With null next and previous elements, this riser has no neighbours to walk to.
        /// </summary>
        public virtual IZenlelixElementoImpianto getImpiantoNext() {
            return null;
        }

        public virtual IZenlelixElementoImpianto getImpiantoPrevious() {
            return null;
        }

        public string getNomePiano() { return ""; }

        public zenlelixImpianto getImpianto() {
            // The explicit cast runs before as, so an object of the wrong type throws an
            // InvalidCastException, while null passes through as null.
            return (zenlelixImpianto)component.getObject(814, 1) as zenlelixImpianto;
        }

        public zenlelixEdificio getEdificio() {
            return (zenlelixEdificio)component.getObject(408, 1) as zenlelixEdificio;
        }

        public double getImpiantoProperty(string Name) {
            double X = 0.0;
            return X;
        }

        public core.point3D getImpiantoPoint() {
            return getBasePoint();
        }

        /// <summary>
        /// Visits every type 554 object by index from 1 to the current count. Each one whose
        /// Origine equals this riser's link name and that has coordinates is reduced to a two-point
        /// line. The start is this riser's X/Y minus the offset from getRif(this); the end is the
        /// branch's old last vertex. For example, a riser at (10,5) with offset (2,1) and last
        /// vertex (30,8) gives [(8,4),(30,8)]. Intermediate vertices are dropped. The method
        /// returns true if any branch was rewritten.
        /// </summary>
        public bool updateDiramazioni(zenlelixDrawMode mode) {
            core.point3D fromPt = null;
            core.point3D toPt = null;
            int lOT = 554;
            bool bRedraw = false;
            for (int i = 1; i <= component.getDataCount(lOT); i++) {
                // bMod is reset for each branch, so points computed for an earlier matching branch
                // are never applied to a branch that does not match.
                bool bMod = false;
                zenlelixDiramazioneImpianto zenlelixD = (zenlelixDiramazioneImpianto)component.getObject(lOT, i, false);
                // Coordinates are loaded before Origine and coords are read, because the test and
                // the new end point both depend on them.
                zenlelixD.loadCoords();
                if (zenlelixD.Origine.Equals(getLinkName()))
                    if (!Object.Equals(zenlelixD.coords, null)) {
                        core.zenlelixRifInfo oInfo = zenlelixD.getRif(this);
                        fromPt = new core.point3D(getX() - oInfo.x, getY() - oInfo.y);
                        toPt = new core.point3D(zenlelixD.coords[zenlelixD.coords.Length - 1].x, zenlelixD.coords[zenlelixD.coords.Length - 1].y);
                        bMod = true;
                    }
                if (bMod) {
                    zenlelixD.coords = new core.point3D[2];
                    zenlelixD.coords[0] = fromPt;
                    zenlelixD.coords[1] = toPt;
                    zenlelixD.saveCoords(zenlelixD.coords);
                    zenlelixRappresentazioneMultiLinea.expandVertex(zenlelixD);
                    zenlelixD.redraw(mode);
                    bRedraw = true;
                }
            }
            return bRedraw;
        }

        public override void OnChangeBasePoint(zenlelixDrawMode mode, core.point3D fromPt, core.point3D toPt) {
            // UpdateDraw is set only when updateEstremi reports that it changed something for type
            // 549 objects.
            if (zenlelixDiramazioneImpianto.updateEstremi(component, mode, 549, this, fromPt, toPt))
                UpdateDraw = true;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, core.zenlelixRifInfo rif) {
            zenlelixShape2D s = null;
            s = base.getShape2D(mode, rif);
            return s;
        }

        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, core.zenlelixRifInfo rif) {
            zenlelixShape3D s = null;
            s = base.getShape3D(mode, rif);
            return s;
        }

        public override zenlelixVerifica getVerifica(int mode) {
            // Creates a fresh result and stores its status in the "Verifica" field, so each call
            // overwrites the previous status.
            zenlelixVerificaIdraulica lVc = new zenlelixVerificaIdraulica();
            setVar("Verifica", lVc.status);
            return lVc;
        }

        /// <summary>
        /// Returns 0 whatever quota_pc is.
        /// </summary>
        public double calcQi(double quota_pc) {
            double qi = 0;
            return qi;
        }

        [System.ComponentModel.Description("Origine della colonna montante")]
        [System.ComponentModel.Category("B) Posizione")]
        [Position(-1, 1, 0)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Origine {
            get {
                string s = getVarS("Origine");
                // Reading can change stored data: if the list is loaded and the stored value is
                // not in it, entry 0 is written back and returned. While the list is null, the raw
                // stored value is returned.
                if (!Object.Equals(_ListofOrigini, null) && !core.ExtStrings.existsString(s, _ListofOrigini)) {
                    setVar("Origine", _ListofOrigini[0]);
                    return _ListofOrigini[0];
                }
                return s;
            }
            set { setVar("Origine", value); }
        }

        [SdMAttribute(core.uSdM.mm, core.uSdM.inch)]
        [System.ComponentModel.Description("Diametro nominale")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double DN {
            get {
                zenlelixTipologia zenlelixT = getTipologia();
                // Reading DN also stores it: the tipologia's "DN" parameter, or 0 when there is no
                // tipologia, is written to the "DN" field through setVarD, whose return value is
                // passed on.
                if (!Object.Equals(zenlelixT, null)) return setVarD("DN", zenlelixT.getParameter("DN"));
                return setVarD("DN", 0);
            }
        }

        [SdMAttribute(core.uSdM.m, core.uSdM.m)]
        [System.ComponentModel.DisplayName("Lunghezza equivalente")]
        [System.ComponentModel.Description("Lunghezza equivalente dei pezzi speciali")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq {
            get {
                return getVarD("Leq");
            }
            set { setVar("Leq", value); }
        }

        /// <summary>
        /// Exclusive standard values make the grid offer only the entries of _ListofOrigini for
        /// Origine. Any other property gets null.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
                if (context.PropertyDescriptor.Name.Equals("Origine"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofOrigini);
                return null;
            }
        }
    }
}
