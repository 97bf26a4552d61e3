/*
 * Holds the connection state of a user. A new instance starts disconnected, with a placeholder
 * display name and with username and password unset.
 */
using System.Windows.Forms;
using selneNor;
using System.Drawing.Design;
using selneNor.core;
using WinForms = System.Windows.Forms;

using selneNor.Windows;
using selneNor.SDK.Core.Helper;
using selneNor.Controls;
using selneNor.Utils;

namespace selneNor
{
    public class zenlelixUser
    {
        public bool connect;
        public string Nominativo;
        public string username;
        public string password;
                
        public zenlelixUser()
        {
            Nominativo = "[Non connesso]";
            connect = false;
        }
    }
}
