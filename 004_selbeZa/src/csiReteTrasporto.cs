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
