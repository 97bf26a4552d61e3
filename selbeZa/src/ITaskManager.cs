/*
 * Declares host-side services: the csiApp, GetArchivioPath and OpenArchivio by tipo string, domain
 * removal, the Eds path, the application code, a debug flag, and the main form as a plain Object.
 */
using System;

namespace selbeZa
{
    public interface ITaskManager
    {
        void RemoveDomain(csiComponent cmp);
        string GetArchivioPath(string tipo);
        csiApp GetApp();
        csiComponent OpenArchivio(string tipo);
        string GetEdsPath();
        string GetApplicationCode();

        bool IsDebug();
        Object GetMainForm();
    }
}
