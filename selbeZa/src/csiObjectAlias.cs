/*
 * Holds an object name together with two integer type codes, all set once by the constructor.
 */
namespace selbeZa
{
	public class csiObjectAlias
	{
		public int ot_type;
		public int ot_type_parent;
		public string objectName;

		public csiObjectAlias(string objectName, int ot_type, int ot_type_parent)
		{
			this.objectName = objectName;
			this.ot_type = ot_type;
			this.ot_type_parent = ot_type_parent;
		}
	}
}
