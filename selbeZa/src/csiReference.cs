/*
 * A graphic reference (type 109, "Riferimento"; category type 268) attached to a model object through
 * Link: the object it is attached to draws it (csiObject.drawReference) when the view shows references.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiReference : csiObject
    {
        public csiReference(csiComponent component) : base(component, 0) { }
        public csiReference(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Riferimento";
        }

        public override string objectListName()
        {
            return "Riferimenti";
        }

        public override int csiType()
        {
            return 109;
        }

        [Category("A) Generale"), Description("Nome")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Category("A) Generale"), Description("Categoria del riferimento")]
        public string Categoria
        {
            get { return getVarS("Categoria"); }
            set { setVar("Categoria", value); }
        }

        [Category("A) Generale"), Description("Descrizione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// il riferimento è disegnato dall'oggetto a cui è collegato
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject obj = csiObjectLink.getCsiObject(component, Link);
            if (!Object.Equals(obj, null)) obj.drawReference(mode, this);
        }
    }
}
