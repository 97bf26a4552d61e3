/*
 * Stores one deferred action call: run finds the object named typename in the given component and
 * passes the stored action code and three parameters to its ExecuteAction. It does nothing when
 * the component or the lookup is null.
 */
namespace selbeZa
{
    public class csiActionObject
    {
        public int action = 0;
        public string typename = "";
        public int param1 = 0;
        public int param2 = 0;
        public string param3 = "";

        public void run(csiComponent component)
        {
            if (component != null)
            {
                csiObject obj = component.getCsiObjectByName(typename);
                if (obj != null)
                    obj.ExecuteAction(component,action,param1,param2,param3);
            }
        }
    }
}
