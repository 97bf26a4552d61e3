using System;

namespace selbeZa
{
    public interface ITaskManager
    {
        void RemoveDomain(zenlelixComponent cmp);
        string GetArchivioPath(string tipo);
        zenlelixApp GetApp();
        zenlelixComponent OpenArchivio(string tipo);
        string GetEdsPath();
        string GetApplicationCode();

        bool IsDebug();
        Object GetMainForm();
    }
}
