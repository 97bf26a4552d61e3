using System.Resources;

namespace selbeZa.Properties
{
    /// <summary>
    /// the assembly's images and icons by name (csiComponent.getImage/getIcon), from the embedded selbeZa.Properties.Resources
    /// (the .resx with the images is not in the repository: until it is embedded, GetObject reports it missing)
    /// </summary>
    internal static class Resources
    {
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("selbeZa.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
    }
}
