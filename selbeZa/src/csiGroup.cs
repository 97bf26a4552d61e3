/*
 * Base of the groupings of model objects (systems, plants): an object that holds other objects
 * and publishes commands on them; each derived class names its own type.
 */
namespace selbeZa
{
    public class csiGroup : csiObject
    {
        public csiGroup(csiComponent component) : base(component)
        {
        }

        public csiGroup(csiComponent component, int index) : base(component, index)
        {
        }
    }
}
