/*
 * Carries an event record of a given event_type between a listener type code and an event type
 * code. The constructors leave the old, new and current values null for callers to fill.
 */
namespace selbeZa
{
    public class csiObjectEvent
    {
        public event_type type;
        public int ot_type_listener;
        public int ot_type_event;
        public string name;
        public string oldValue;
        public string newValue;
        public string Value;
        public csiObject toRemove = null;
        public int IDChange = 0;
        public csiObjectEvent(event_type type, int ot_type_listener, int ot_type_event, string name)
        {
            this.type = type;
            this.ot_type_listener = ot_type_listener;
            this.ot_type_event = ot_type_event;
            this.name = name;
        }
        public csiObjectEvent(event_type type, int ot_type_listener, int ot_type_event)
        {
            this.type = type;
            this.ot_type_listener = ot_type_listener;
            this.ot_type_event = ot_type_event;
            // The short constructor stores an empty name instead of null, so name is never null
            // after construction.
            name = "";
        }
    }
}
