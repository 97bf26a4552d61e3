/*
 * Distribution element on zenlelixElement whose construction and reset go entirely through the
 * base; getNomePiano is the only member it adds.
 */
namespace selneNor
{
    public class zenlelixDistributionElement : zenlelixElement
    {
        public zenlelixDistributionElement(zenlelixComponent component) : base(component,0)
        {
        }

        public zenlelixDistributionElement(zenlelixComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// When bInit is true, the virtual init runs once, after the base constructor finishes.
        /// </summary>
        public zenlelixDistributionElement(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
        public string getNomePiano()
        {
            return "";
        }
    }
}
