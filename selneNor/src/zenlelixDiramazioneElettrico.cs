/*
 * Models an electrical branch of the plant. Origins may be of type 505 or 502 and destinations of
 * type 502 or 504, and checkOrigini and checkRecapiti build the matching choice lists, the latter
 * limited to this branch's floor. getCavi finds the type 598 cables whose Posizione is this
 * branch's link name and formats each one from its origin and destination devices. Its result
 * feeds the tooltip, the Cavi count and the drawing colour: red when either end is unassigned,
 * yellow when there are no cables. A "Cavi" command lists those cables, and removing the branch
 * also removes them.
 */
using System;
using System.Collections.Generic;

namespace selneNor {
    public class zenlelixDiramazioneElettrico : zenlelixDiramazioneImpianto {
        public zenlelixDiramazioneElettrico(zenlelixComponent component) : base(component) { }
        public zenlelixDiramazioneElettrico(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixDiramazioneElettrico(zenlelixComponent component, int index, bool bInit)
            : base(component, index) { if (bInit) init(); }
        public override void init() {
            base.init();
            // After base initialisation, zenlelixEdificio.checkVani is run with the component each
            // time a branch is initialised.
            zenlelixEdificio.checkVani(component);
        }
        public override void setDefault() {
            base.setDefault();
        }

        public override string objectName() { return "DiramazioneElettrico"; }
        public override string objectListName() { return "Diramazioni impianto elettrico"; }

        public override int zenlelixType() { return 599; }
        public override int zenlelixParent() { return 407; }

        public override string getTooltip(zenlelixDrawMode mode) {
            string s = "Diramazione " + Nome;
            s += "\r\n" + Tipologia;
            s += "\r\n" + Origine + "-->" + Recapito;
            s += "\r\nL=" + core.ExtConvert.ToString(getLunghezza(), 0) + " Z=" + core.ExtConvert.ToString(getZ()) + " m";
            // Each formatted cable string from getCavi is added on its own line in square
            // brackets.
            string[] sW = getCavi();
            if (sW.Length > 0) {
                foreach (string sS in sW)
                    s += "\r\n[" + sS + "]";
            }
            return s;
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode) {
            if (mode == checkMode.verify) {
                return base.getCheck(mode);
            }
            return base.getCheck(mode);
        }

        public override void copyFrom(zenlelixObject zenlelixObj) {
            base.copyFrom(zenlelixObj);
            zenlelixDiramazioneElettrico dE = (zenlelixDiramazioneElettrico)zenlelixObj;
        }

        /// <summary>
        /// The order 505 then 502 matches the order in which checkOrigini appends link names.
        /// </summary>
        public override List<int> getTipiOrigine() {
            List<int> lL = new List<int>();
            lL.Add(505);
            lL.Add(502);
            return lL;
        }
        /// <summary>
        /// Type 502 is in both lists, so an element of that type may be either end of a branch.
        /// </summary>
        public override List<int> getTipiRecapito() {
            List<int> lL = new List<int>();
            lL.Add(502);
            lL.Add(504);
            return lL;
        }

        /// <summary>
        /// An empty list: this branch declares no internal element types.
        /// </summary>
        public override List<int> getTipoElementiInterni() {
            List<int> lL = new List<int>();
            return lL;
        }

        /// <summary>
        /// For each matching cable, the origin and destination devices are looked up among type 534
        /// by the link names stored in its Origine and Recapito. The result is
        /// "Tipologia.Codice(O-&gt;R)", where O and R are the devices' Tipologia plus "$contact"
        /// when a contact is set, or "?" when a device is not found. Example: "T.5(A$1-&gt;?)".
        /// </summary>
        public string[] getCavi() {
            List<string> lS = new List<string>();
            zenlelixObject[] zenlelixC = component.getObjects(598, "Posizione", getLinkName());
            // When there are no matches or getObjects returns null, the result is an empty array,
            // so callers can rely on Length.
            if (zenlelixC != null && zenlelixC.Length > 0) {
                foreach (zenlelixObject zenlelixL in zenlelixC) {
                    string strO = "";
                    zenlelixDispositivoElettrico zenlelixDO = (zenlelixDispositivoElettrico)component.getElementoByLinkName(new int[] { 534 }, zenlelixL.getVarS("Origine"));
                    if (!Object.Equals(zenlelixDO, null)) {
                        strO = zenlelixDO.Tipologia;
                        if (!zenlelixL.getVarS("ContattoOrigine").Equals(""))
                            strO += "$" + zenlelixL.getVarS("ContattoOrigine");
                    }
                    else
                        strO = "?";
                    strO += "->";
                    zenlelixDispositivoElettrico zenlelixDR = (zenlelixDispositivoElettrico)component.getElementoByLinkName(new int[] { 534 }, zenlelixL.getVarS("Recapito"));
                    if (!Object.Equals(zenlelixDR, null)) {
                        strO += zenlelixDR.Tipologia;
                        if (!zenlelixL.getVarS("ContattoRecapito").Equals(""))
                            strO += "$" + zenlelixL.getVarS("ContattoRecapito");
                    }
                    else
                        strO += "?";
                    lS.Add(zenlelixL.getVarS("Tipologia") + "." + zenlelixL.getVarS("Codice") + "(" + strO + ")");
                }
            }
            return lS.ToArray();
        }

        /// <summary>
        /// Returns the link names of type 534 objects whose Alloggiamento equals the origin's link
        /// name. The array is empty when the origin is not a zenlelixObject.
        /// </summary>
        public string[] getDispositiviOrigine() {
            List<string> lL = new List<string>();
            zenlelixObject o = getOrigine() as zenlelixObject;
            if (o != null) {
                zenlelixObject[] zenlelixW = component.getObjects(534, "Alloggiamento", o.getLinkName());
                if (zenlelixW != null && zenlelixW.Length > 0) {
                    foreach (zenlelixObject zenlelixD in zenlelixW)
                        lL.Add(zenlelixD.getLinkName());
                }
            }
            return lL.ToArray();
        }
        /// <summary>
        /// Same as getDispositiviOrigine, but for the destination element.
        /// </summary>
        public string[] getDispositiviRecapito() {
            List<string> lL = new List<string>();
            zenlelixObject o = getRecapito() as zenlelixObject;
            if (o != null) {
                zenlelixObject[] zenlelixW = component.getObjects(534, "Alloggiamento", o.getLinkName());
                if (zenlelixW != null && zenlelixW.Length > 0) {
                    foreach (zenlelixObject zenlelixD in zenlelixW)
                        lL.Add(zenlelixD.getLinkName());
                }
            }
            return lL.ToArray();
        }

        /// <summary>
        /// The list starts with "(non assegnato)", followed by every type 505 and then every type
        /// 502 link name, with no floor filter. The result replaces _ListofOrigini.
        /// </summary>
        public override void checkOrigini() {
            string strPiano = "";
            zenlelixPiano zenlelixP = getPiano();
            if (!Object.Equals(zenlelixP, null)) strPiano = zenlelixP.Nome;
            zenlelixObject[] zenlelixT = null;
            List<string> ltS = new List<string>();
            ltS.Add("(non assegnato)");
            zenlelixT = component.getObjects(505);
            if (!Object.Equals(zenlelixT, null)) {
                foreach (zenlelixObject zenlelixO in zenlelixT)
                    ltS.Add(((zenlelixProduct)zenlelixO).getLinkName());
            }
            zenlelixT = component.getObjects(502);
            if (!Object.Equals(zenlelixT, null)) {
                foreach (zenlelixObject zenlelixO in zenlelixT)
                    ltS.Add(((zenlelixProduct)zenlelixO).getLinkName());
            }
            _ListofOrigini = ltS.ToArray();
        }
        /// <summary>
        /// Unlike origins, destinations are filtered by floor: an element is kept only if its
        /// getNomePiano equals this branch's floor name. Without a floor, only elements that report
        /// an empty floor name match. Each candidate is cast to IZenlelixElementoImpianto.
        /// </summary>
        public override void checkRecapiti() {
            string strPiano = "";
            zenlelixPiano zenlelixP = getPiano();
            if (!Object.Equals(zenlelixP, null)) strPiano = zenlelixP.Nome;
            zenlelixObject[] zenlelixT = null;
            List<string> ltS = new List<string>();
            ltS.Add("(non assegnato)");
            zenlelixT = component.getObjects(502);
            if (!Object.Equals(zenlelixT, null)) {
                foreach (zenlelixObject zenlelixO in zenlelixT) {
                    if (((IZenlelixElementoImpianto)zenlelixO).getNomePiano().Equals(strPiano))
                        ltS.Add(((zenlelixProduct)zenlelixO).getLinkName());
                }
            }
            zenlelixT = component.getObjects(504);
            if (!Object.Equals(zenlelixT, null)) {
                foreach (zenlelixObject zenlelixO in zenlelixT) {
                    if (((IZenlelixElementoImpianto)zenlelixO).getNomePiano().Equals(strPiano))
                        ltS.Add(((zenlelixProduct)zenlelixO).getLinkName());
                }
            }
            _ListofRecapiti = ltS.ToArray();
        }

        /// <summary>
        /// Deletes the cables positioned on this branch so that none keep pointing to a removed
        /// link name. Returns how many were removed.
        /// </summary>
        public override int onRemoving() {
            int X = 0;
            X += component.removeObjects(598, "Posizione", getLinkName());
            return X;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands() {
            Dictionary<string, zenlelixActionCommand> lC = base.getCommands();
            if (Object.Equals(lC, null)) lC = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand lA;

            // The command is added under its title "Cavi". Dictionary.Add throws if the base
            // dictionary already holds that key.
            lA = new zenlelixActionCommand(component, this);
            lA.cmd = 110;
            lA.ot_type = 598;
            lA.text = "Posizione";
            lA.title = "Cavi";
            lA.icon = 1275;
            lA.bCADView = true;
            lA.bDataListView = true;
            lA.bDataEditView = true;
            lC.Add(lA.title, lA);

            return lC;
        }

        /// <summary>
        /// Intentionally empty: this branch has no result fields to reset.
        /// </summary>
        public override void initResult() {
        }

        /// <summary>
        /// Returns null, so this branch produces no verification result.
        /// </summary>
        public override zenlelixVerifica getVerifica(int mode) {
            return null;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, core.zenlelixRifInfo rif) {
            zenlelixShape2D s = base.getShape2D(mode, rif);
            // The colour starts as byLayer. Unassigned ends take precedence over missing cables.
            // getCavi queries the component on every draw.
            core.zenlelixColor lC = core.zenlelixColor.byLayer;
            if (Origine.Equals("(non assegnato)") ||
                Recapito.Equals("(non assegnato)")) lC.setByName(colorNoEstremi);
            else if (getCavi().Length == 0) lC.setByName(colorNoCavi);
            s.color = lC;
            return s;
        }

        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, core.zenlelixRifInfo rif) {
            zenlelixShape3D s = base.getShape3D(mode, rif);
            core.zenlelixColor lC = core.zenlelixColor.byLayer;
            if (Origine.Equals("(non assegnato)") ||
                Recapito.Equals("(non assegnato)")) lC.setByName(colorNoEstremi);
            else if (getCavi().Length == 0) lC.setByName(colorNoCavi);
            s.color = lC;
            return s;
        }

        /// <summary>
        /// Colour names passed to setByName by getShape2D and getShape3D.
        /// </summary>
        private static string colorNoEstremi = "Rosso";
        private static string colorNoCavi = "Giallo";

        public override double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end) {
            double X = 0.0;
            return X;
        }

        public override zenlelixImpianto getImpianto() {
            return (zenlelixImpianto)component.getObject(814, 1) as zenlelixImpianto;
        }

        /// <summary>
        /// Numero di cavi
        /// </summary>
        [System.ComponentModel.DisplayName("Numero di cavi")]
        [System.ComponentModel.Description("Numero di cavi presenti nella diramazione")]
        [System.ComponentModel.Category("D) Calcolo")]
        public int Cavi {
            // Recounts the cables on each read and stores the count in the "Cavi" field.
            get {
                string[] sW = getCavi();
                return setVarI("Cavi", sW.Length);
            }
        }

        [SdMAttribute(core.uSdM.m, core.uSdM.m)]
        [System.ComponentModel.DisplayName("Lunghezza equivalente")]
        [System.ComponentModel.Description("Lunghezza equivalente")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq {
            get {
                return getVarD("Leq");
            }
            set { setVar("Leq", value); }
        }
        /// <summary>
        /// Declares exclusive standard values but returns null from GetStandardValues for every
        /// property, so it offers no list of its own.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
                return null;
            }
        }
    }
}
