/*
 * Defines the single GIS publishing object (type 498). It offers four commands to the views:
 * Pubblica, WebGIS, Vectors and Aggiorna. ExecuteAction turns an action number back into a command
 * title, sends Pubblica to pubblica and Aggiorna to update, and passes every other title to the
 * base class. The server, account and password fields are stored by name through setVar/getVarS.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json;

namespace selbeZa
{
	public class csiGisManager: csiObject
	{
		#region Attributes
		// Headers
		public const string catPubblicazione="P) Pubblicazione";
		#endregion

		public string hostName="www.mapserver.example";
		public string userName="user@mapserver.example";
		public string password="<PASSWORD>";
		public string folderName="www.mapserver.example/maps";

		public csiGisManager(csiComponent component): base(component,0) {}
		public csiGisManager(csiComponent component, int index):base(component, index){}

		#region Object Management
		public override string objectName(){return "GisManager";}
		public override string objectListName(){return "GisManager";}
		public override int csiType(){return 498;}
		public override int getIcon(int mode){return 457;}
		public override bool isSingle(){return true;}

		#endregion

		#region COMMANDS
		/// <summary>
		/// The Pubblica and Aggiorna numbers follow the current count; for example, an empty base
		/// gives Pubblica 1 and Aggiorna 4. WebGIS and Vectors use the fixed numbers 48 and 1.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands=base.getCommands();
			if (object.Equals(commands, null)) commands=new Dictionary<string, csiActionCommand>();

			csiActionCommand ac=new csiActionCommand(component, this);
			ac.cmd=commands.Count+1;
			ac.bSend2obj=true;
			ac.ot_type=csiType();
			ac.icon=390;
			ac.title="Pubblica";
			ac.bDataEditView=true;
			ac.bCADView=true;
			// Commands are keyed by title, so Dictionary.Add throws if the base already has one of
			// these titles.
			commands.Add(ac.title, ac);

			ac=new csiActionCommand(component, this); //GIS
			ac.cmd=48;
			ac.ot_type=csiType();
			ac.icon=390;
			ac.title="WebGIS";
			ac.filename="http://www.mapviewer.example/getMap.html";
			ac.bDataEditView=true;
			ac.bCADView=true;
			commands.Add(ac.title, ac);

			ac=new csiActionCommand(component, this); //VECTORS
			ac.cmd=1;
			// 926 is the type code of csiGisVector, so this command targets the vector layers
			// rather than this object.
			ac.ot_type=926;
			ac.icon=390;
			ac.title="Vectors";
			ac.bDataEditView=true;
			commands.Add(ac.title, ac);
			
			ac=new csiActionCommand(component, this);
			ac.cmd=commands.Count+1;
			ac.bSend2obj=true;
			ac.ot_type=csiType();
			ac.icon=1087;
			ac.title="Aggiorna";
			ac.bDataEditView=true;
			commands.Add(ac.title, ac);


		return commands;
		}

		/// <summary>
		/// The base version makes no file and returns false; derived classes can override it.
		/// </summary>
		public virtual bool makeKML(string filename)
		{
			return false;
		}


		public void update()
		{
		}
		
		public void pubblica(string urlBase, string[] layers)
		{
			makeKML(@"W:\pippo.kml");
		}

		#endregion

		#region PROPERTIES

		[Description("Server ftp di pubblicazione")]
		[Category("A) Generale")]
		public string Server
		{
			set {setVar("Server", value);}
			get {return getVarS("Server");}
		}

		[Description("Account del server ftp")]
		[Category("A) Generale")]
		public string Account
		{
			set {setVar("Account", value);}
			get {return getVarS("Account");}
		}

		[Description("Password del server ftp")]
		[Category("A) Generale")]
		public string Password
		{
			set {setVar("Password", value);}
			get {return getVarS("Password");}
		}

		#endregion

		#region ACTIONS
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The title lookup needs the same command list as getCommands, so titles tested here
			// must match the ones added there.
			string k=component.getCommandKey(getCommands(), action);
			if (k.Equals("Pubblica"))
			{
				pubblica("", null);
				return true;
			}
			if (k.Equals("Aggiorna"))
			{
				update();
				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion

	}
}
