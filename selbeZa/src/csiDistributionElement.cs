/*
 * Distribution element on csiElement whose construction and reset go entirely through the
 * base; getNomePiano is the only member it adds.
 */
namespace selbeZa
{
    public class csiDistributionElement : csiElement
    {
        public csiDistributionElement(csiComponent component) : base(component,0)
        {
        }

        public csiDistributionElement(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// When bInit is true, the virtual init runs once, after the base constructor finishes.
        /// </summary>
        public csiDistributionElement(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Always returns the empty string, whatever the element's state, so this value never tells
        /// elements apart.
        /// </summary>
        public virtual string getNomePiano()
        {
            return "";
        }
    }
}
