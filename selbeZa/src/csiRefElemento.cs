/*
 * Exposes a linked element's name and type as read-only properties. The link is resolved on every
 * read. The type code, object name and list name identify this kind of object to the rest of the
 * component.
 */
using selbeZa.core;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiRefElemento : csiObject
    {
        public csiRefElemento(csiComponent component) :
   base(component, 0)
        {

        }
        public csiRefElemento(csiComponent component, int index) : base(component, index) { }
        public csiRefElemento(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // Only this constructor can run init, and only when bInit is true; the other
            // constructors leave initialization to the caller.
            if (bInit) init();

        }
        public override string objectName()
        {
            return "RefElemento";
        }

        public override string objectListName()
        {
            return "RefElementi";
        }

        public override int csiType()
        {
            return 209;
        }
        public csiElement getRef()
        {
            // The link is resolved and cast to csiElement on every call. Nome and Tipologia
            // dereference the result directly, so they need the link to point at an existing
            // element.
            return (csiElement)csiObjectLink.getCsiObject(component, getLink());

        }
        //PROPRIETA========================================================
        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
        {
            get
            {
                return getRef().Nome;
            }
        }

        [Description("Tipologia dell'elemento")]
        [Category("A) Generale")]
        public string Tipologia
        {
            get
            {
                return getRef().getVarS("Tipologia");
            }
        }
    }
}
