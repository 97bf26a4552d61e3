/*
 * Activity that groups its resources by integer type code and accepts new resources.
 */
namespace selbeZa
{
	public interface ICsiActivity
	{
		int[] getResourceTypes();
		ICsiResource[] getResources(int ot_type);
        void addResource(ICsiResource res);
    }
}
