/*
 * Base of the transport networks (roads, sewers, water mains, treatment plants): a spatial object whose
 * network type is picked from _ListofTipo, the list that the active network module sets.
 * check() is the network's rule check (each network adds its own rules).
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class csiReteTrasporto : csiProduct, IConfigurableContainer
    {
        /// <summary>
        /// tipi di rete del modulo attivo
        /// </summary>
        public static string[] _ListofTipo = new string[] { };

        public csiReteTrasporto(csiComponent component) : base(component)
        {
        }

        public csiReteTrasporto(csiComponent component, int index) : base(component, index)
        {
        }

        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.Description("Tipo di rete")]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo.Length > 0 ? _ListofTipo[0] : ""); }
            set { setVar("Tipo", value); }
        }

        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.Description("Comune della rete")]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }

        /// <summary>
        /// lunghezze di calcolo degli elementi prese dalla planimetria (opzione comune a tutti gli elementi)
        /// </summary>
        [System.ComponentModel.Category("M) Modellazione")]
        [System.ComponentModel.DisplayName("Lunghezze automatiche")]
        public bool LungCalcAutom
        {
            get { return getVarB("LungCalcAutom"); }
            set { setVar("LungCalcAutom", value); csiEMTrasporto.bLengthAutom = value; }
        }

        /// <summary>
        /// pendenze di calcolo degli elementi prese dalle quote dei vertici (opzione comune a tutti gli elementi)
        /// </summary>
        [System.ComponentModel.Category("M) Modellazione")]
        [System.ComponentModel.DisplayName("Pendenze automatiche")]
        public bool PendCalcAutom
        {
            get { return getVarB("PendCalcAutom"); }
            set { setVar("PendCalcAutom", value); csiEMTrasporto.bPendAutom = value; }
        }

        /// <summary>
        /// controllo degli elementi della rete: la rete base non ha regole proprie
        /// </summary>
        public virtual List<csiObjectMsgLink> check()
        {
            component.clearMessages();
            return component.messages;
        }

        /// <summary>
        /// tipo dell'oggetto BIMManager che gestisce la rete (0: nessuno)
        /// </summary>
        public virtual int getBIMManagerType()
        {
            return 0;
        }

        /// <summary>
        /// elementi della rete modificabili da una configurazione
        /// </summary>
        public virtual string[] getConfigurationElementsForModify()
        {
            return new string[] { };
        }
    }
}
