/*
 * Replays a stored action: run finds the object named typename in the component and passes it
 * action and the three parameters; a null component or unknown name does nothing.
 */
using System;
using selneNor.core;

namespace selneNor
{
    public class csiActionObject
    {
        public int action = 0;
        public int param1 = 0;
        public int param2 = 0;
        public string param3 = "";
        public String typename = "";

        public csiActionObject()
        {
        }

        public void run(csiComponent component)
        {
            if (component != null)
            {
                csiObject csiObj = component.getCsiObjectByName(typename);
                if (csiObj != null)
                    csiObj.ExecuteAction(component, action, param1, param2, param3);
            }

        }

    }
}
