/*
 * Holds a message of a given Tipo, which may be tied to an object by type code and ID or to a
 * document name. A type code of 0 marks a plain message. isLink, ToString and getCsiObject read
 * the type, the ID and the optional owning component to decide how the message is shown and
 * resolved.
 */
namespace selbeZa
{
    public class csiObjectMsgLink
    {
        public enum Tipo
        {
            generico,
            commento,
            checkmodel,
            warning,
            error,
            log,
            checkdoc
        };
        /// <summary>
        /// The constructors without an object set both ot_type and objID to 0.
        /// </summary>
        public int ot_type;
        public int objID;
        public string msg;
        public Tipo tipo;
        public string doc;
        public csiComponent cmp = null;

        public csiObjectMsgLink(string msg, int ot_type, int objID, Tipo tipo)
        {
            this.msg = msg;
            this.ot_type = ot_type;
            this.objID = objID;
            this.tipo = tipo;
        }
        public csiObjectMsgLink(string msg, int ot_type, int objID)
        {
            this.msg = msg;
            this.ot_type = ot_type;
            this.objID = objID;
            tipo = Tipo.generico;
        }
        public csiObjectMsgLink(string msg, Tipo tipo)
        {
            this.msg = msg;
            this.ot_type = 0;
            this.objID = 0;
            this.tipo = tipo;
        }
        public csiObjectMsgLink(string msg)
        {
            this.msg = msg;
            this.ot_type = 0;
            this.objID = 0;
            tipo = Tipo.generico;
        }
        public csiObjectMsgLink(csiComponent cmp, string msg, int ot_type, int objID, Tipo tipo)
        {
            this.cmp = cmp;
            this.msg = msg;
            this.ot_type = ot_type;
            this.objID = objID;
            this.tipo = tipo;
        }
        public csiObjectMsgLink(csiComponent cmp, string msg, int ot_type, int objID)
        {
            this.cmp = cmp;
            this.msg = msg;
            this.ot_type = ot_type;
            this.objID = objID;
            tipo = Tipo.generico;
        }
        /// <summary>
        /// Document messages keep ot_type 0, so isLink is false for them, yet ToString still adds
        /// the arrow.
        /// </summary>
        public csiObjectMsgLink(csiComponent cmp, string msg, string doc)
        {
            this.cmp = cmp;
            this.msg = msg;
            this.ot_type = 0;
            this.objID = 0;
            tipo = Tipo.checkdoc;
            this.doc = doc;
        }
        public bool isLink()
        {
            return (ot_type != 0);
        }
        public bool isDoc()
        {
            return (tipo == Tipo.checkdoc);
        }
        public string getLink()
        {
            return ot_type.ToString() + "." + objID.ToString();
        }
        public override string ToString()
        {
            // The arrow suffix marks messages that can be followed, meaning linked ones and
            // document ones. Example: a generico message with type 0 prints just msg.
            if (ot_type == 0 && tipo != Tipo.checkdoc)
                return msg;
            else
                return msg + " ->";
        }

        /// <summary>
        /// Without its own component, the caller's component is searched and any error propagates.
        /// With one, that component is searched and any exception yields null.
        /// </summary>
        public csiObject getCsiObject(csiComponent component)
        {
            if (Equals(cmp, null))
                return component.getObject(ot_type, "ID", objID.ToString());
            else
            {
                csiObject c = null;
                try
                {
                    c = cmp.getObject(ot_type, "ID", objID.ToString());
                }
                catch
                {
                }
                return c;
            }
        }
    }
}
