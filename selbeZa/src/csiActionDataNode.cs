/*
 * Holds one entry of a data tree: a caption plus either a ready request in ac, or an action number
 * with up to three parameters and the tree name. Each constructor fills only its own form and
 * leaves the other fields at 0, "" or null, so ac stays null in both action forms.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// azione associata a un nodo dell'albero dati: un comando (ac) oppure un'azione del component con i suoi parametri
    /// </summary>
    public class csiActionDataNode
    {
        public string caption = "";
        public int action = 0;
        public int param1 = 0;
        public int param2 = 0;
        public string param3 = "";
        public string tree = "";
        public csiActionCommand ac = null;

        public csiActionDataNode(string caption, int action, string tree)
        {
            this.caption = caption;
            this.action = action;
            this.tree = tree;
        }
        public csiActionDataNode(csiActionCommand ac, string caption)
        {
            this.ac = ac;
            this.caption = caption;
        }
        public csiActionDataNode(string caption, int action, int param1, int param2, string param3, string tree)
        {
            this.caption = caption;
            this.action = action;
            this.param1 = param1;
            this.param2 = param2;
            this.param3 = param3;
            this.tree = tree;
        }
    }
}
