/*
 * Bundles the isOpen flag, the vdDocument involved, the fileName and a bool success; success is
 * the field a handler writes back through this shared instance.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_NeedFileConvertEvent
    {
        public bool isOpen;
        public VDrawI5.vdDocument documentObject;
        public string fileName;
        public bool success;

        public _DVdrawEvents_NeedFileConvertEvent(bool isOpen, VDrawI5.vdDocument documentObject, string fileName, bool success)
        {
            this.isOpen = isOpen;
            this.documentObject = documentObject;
            this.fileName = fileName;
            this.success = success;
        }
    }
}
