/*
 * Defines the single GIS publishing object, whose FTP settings are stored through getVarS/setVar
 * and whose commands are built by getCommands. ExecuteAction rebuilds that command list, maps the
 * action number back to a command title through the component, and sends "Pubblica" to pubblica
 * (which calls makeKML) and "Aggiorna" to update; every other title goes to the base class.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design;

using selneNor.core;

namespace selneNor 
{
    public class csiGisManager : csiObject
    {
        public const String catPubblicazione = "P) Pubblicazione";

        public String hostName = "www.mapserver.example";
        public String userName = "account@mapserver.example";
        public String password = "<password>";
        public String folderName = "www.mapserver.example/maps";

        /// <summary>
        /// Uses index 0 when no index is given.
        /// </summary>
        public csiGisManager(csiComponent component) : base(component, 0)
        {
         
        }

        public csiGisManager(csiComponent component, int index) : base(component, index)
        {
         
        }

      public override string objectName()
      {
          return "GisManager";
      }

      public override string objectListName()
      {
          return "GisManager";
      }
        
        public override int csiType() {
            return 498;
        }

        public override int getIcon(int mode)
        {
            return 457;
        }

        public override bool isSingle() { return true; }

        /// <summary>
        /// Adds four commands to the base list, keyed by title, so a base command with the same
        /// title would make Dictionary.Add throw. Pubblica and Aggiorna take lista.Count + 1 at the
        /// time they are added: with three base entries, Pubblica gets 4 and Aggiorna gets 7, after
        /// WebGIS and Vectors have raised the count to 6.
        /// </summary>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> lista = base.getCommands();
            // A null base list becomes an empty dictionary, which gives Pubblica cmd 1 and
            // Aggiorna cmd 4.
            if (object.Equals(lista, null))
                lista = new Dictionary<String, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(component, (object)this);

            ac.cmd = lista.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.icon = 390;
            ac.title = "Pubblica";
            ac.bDataEditView = true;
            ac.bCADView = true;
            lista.Add(ac.title, ac);

            ac = new csiActionCommand(component, (object)this);
            // Unlike the other commands, WebGIS and Vectors use fixed cmd values, and Vectors uses
            // object type 926 instead of csiType().
            ac.cmd = 48;
            ac.ot_type = csiType();
            ac.icon = 390;
            ac.title = "WebGIS";
            ac.filename = "http://www.mapserver.example/getMap.html";
            ac.bDataEditView = true;
            ac.bCADView = true;
            lista.Add(ac.title, ac);

            ac = new csiActionCommand(component, (object)this);
            ac.cmd = 1;
            ac.ot_type = 926;
            ac.icon = 390;
            ac.title = "Vectors";
            ac.bDataEditView = true;
            lista.Add(ac.title, ac);

            ac = new csiActionCommand(component, (object)this);
            ac.cmd = lista.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.icon = 1087;
            ac.title = "Aggiorna";
            ac.bDataEditView = true;
            lista.Add(ac.title, ac);

            return lista;
        }

    /// <summary>
    /// The base version writes nothing and returns false, so producing a file depends on a subclass
    /// overriding it.
    /// </summary>
    public virtual bool makeKML(String filename) 
    {
        return false;
    }

    public void update() {
    }

    /// <summary>
    /// urlBase and layers are not read here, and the result of makeKML is discarded.
    /// </summary>
    public void pubblica(String urlBase, string[] layers)
    {
        makeKML(@"W:\pippo.kml");
    }

        /// <summary>
        /// Server, Account and Password each store under a key equal to the property name, and
        /// their Description and Category attributes place them in the "A) Generale" group of a
        /// property grid.
        /// </summary>
        [Description("Server ftp di pubblicazione"),
          Category("A) Generale")]
        public String Server
        {
            get
            {
                return getVarS("Server");
            }
            set
            {
                setVar("Server", value);
            }
        }

        [Description("Account del server ftp"),
          Category("A) Generale")]
        public String Account
        {
            get
            {
                return getVarS("Account");
            }
            set
            {
                setVar("Account", value);
            }
        }

        [Description("Password del server ftp"),
          Category("A) Generale")]
        public String Password
        {
            get
            {
                return getVarS("Password");
            }
            set
            {
                setVar("Password", value);
            }
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            // The list is rebuilt on every call, so the action number is resolved against the same
            // numbering that getCommands produces.
            String command = component.getCommandKey(getCommands(), action);

            if (command.Equals("Pubblica"))
            {
                pubblica("", null);
                return true;
            }                
            else if (command.Equals("Aggiorna")) {
                update();
                return true;                
            }

            // WebGIS, Vectors and base commands reach this call.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

    }
}
