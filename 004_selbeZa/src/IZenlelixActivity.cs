namespace selbeZa
{
	public interface IZenlelixActivity
	{
		int[] getResourceTypes();
		IZenlelixResource[] getResources(int ot_type);
        void addResource(IZenlelixResource res);
    }
}
