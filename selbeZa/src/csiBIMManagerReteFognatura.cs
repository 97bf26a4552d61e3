/*
 * Declares the sewer-network BIM manager, a serializable csiBIMManager that adds only its own
 * identity, an object name and a type code, and otherwise defers to the base. It hides no
 * properties, passes the base command set through with a null guard, and hands every action back
 * to the base. Its nested string converter declares a closed drop-down list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using selbeZa;
using selbeZa.core;

namespace selbeZa
{
    [Serializable()]
    public class csiBIMManagerReteFognatura: csiBIMManager {
        #region ManagerReteFognatura
        /// <summary>
        /// Passes index 0 and, unlike the two-argument form, never calls init.
        /// </summary>
        public csiBIMManagerReteFognatura(csiComponent component) : base(component, 0) { }
        public csiBIMManagerReteFognatura(csiComponent component, int index) : base(component, index) { init(); }
        public override void init() {
            base.init();
        }   // end init
        // ritorna il identificativo dell'Object
        public override string objectName() { return "BIMManagerReteFognatura"; }
        // aggiorna il tipo di Object
        public override int csiType() { return csiObjType.tObjNot.BIMManagerReteFognatura; }
        /// <summary>
        /// lista delle proprietà note da nascondere nell'editing
        /// </summary>
        public override string[] getHideProperties() {
            // No property is hidden: an empty array is returned, not null.
            List<string> hide = new List<string>();
            return hide.ToArray();
        }
        // ritorna la lista di comandi disponibili
        public override Dictionary<string, csiActionCommand> getCommands() {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // A null command set from the base becomes an empty dictionary, so callers always get
            // a collection they can enumerate.
            if (Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }
        // risponde all'azione richiesta
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string cmd = component.getCommandKey(getCommands(), action);
            // The action and its parameters go unchanged to the base, whose result is returned.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                return null;
            }
        }
        #endregion
    }
}
