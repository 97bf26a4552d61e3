/*
 * Keeps a document template's name, description and link in the base object's variable store
 * through getVarS and setVar. getPath turns the link into a path, which is shown by the read-only
 * path property and sent by the open action to the component as an external-file command.
 */
using selbeZa;
using selbeZa.Properties;
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa {
public class csiDocTemplate : csiObject {

    #region variables
    /// <summary>
    /// Browsable(false) keeps this value out of property browsing, though it is stored under its
    /// own key like the other fields.
    /// </summary>
    [DescriptionAttribute("Oggetto proprietario del riferimento"), Browsable(false), Position(0,0,0)]
    public string objLink { get { return getVarS("objLink"); } set { setVar("objLink", value); } }
    [DescriptionAttribute("Nome del riferimento")]
    public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
    [DescriptionAttribute("Descrizione del riferimento")]
    public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
    [DescriptionAttribute("Link del riferimento")]
    public string Link { get { return getVarS("Link"); } set { setVar("Link", value); } }
    /// <summary>
    /// There is no stored value; each read calls getPath, so the result follows any change to Link.
    /// </summary>
    [DescriptionAttribute("Path"), Position(0,1)]
    public string path { get { return getPath(); } }
    
    #endregion
    
    #region init

    /// <summary>
    /// The index defaults to 0.
    /// </summary>
    public csiDocTemplate(csiComponent component) : base(component, 0) { }
    public csiDocTemplate(csiComponent component, int index) : base(component, index) { }

    #endregion

    public override string objectName() { return "DocTemplate"; }
    public override string objectListName() { return "DocTemplates"; }
    
	//ritorna la tipologia dell'oggetto	
    public override int csiType() { return csiObjTypes.DocTemplate; }
	
	//ritorna l'indice dell'imagine da rappresentare nell'albero
    public override int getIcon(int mode) { return 251; }

    //controlla se l'oggetto puo caricare dati da file esterni
    public override bool canLoadExternalData(int mode) { if(mode==dataMode.Open) return true; else return false; }

    #region metodi

    //controlla i dati dell'oggetto
    public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }

    /// <summary>
    /// Each call builds a new dictionary holding one OpenFile command keyed by its title, tied to
    /// this object through ot_type and objID and offered in both list and edit views.
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands() {
        Dictionary<string, csiActionCommand> ret = new Dictionary<string, csiActionCommand>();
        csiActionCommand cmd= new csiActionCommand(component, this);
                cmd.cmd=(int)csiActionCommand.Commands.OpenFile;
                cmd.bSend2obj=true;
                cmd.icon=321;
                cmd.ot_type=csiType();
                cmd.objID=ID;
                cmd.title="Apri";
                cmd.bDataListView=true;
                cmd.bDataEditView=true;
                ret.Add(cmd.title,cmd);
        return ret;
    }

    public string getPath() {
       string fileName = "";  
       // %INSTALLDIR% is replaced first, then %OUTPUT%; e.g. "%INSTALLDIR%\a.doc" with edsPath
       // "C:\app" becomes "C:\app\a.doc", which is rooted and returned unchanged.
       string f = Link.Replace("%INSTALLDIR%",component.edsPath);
       f = f.Replace("%OUTPUT%", component.getOutputPath()); 
       // A relative result such as "docs" becomes getActiveFileName(3) + "docs"; an empty
       // Link is not rooted, so it gives the prefix alone.
       if (!System.IO.Path.IsPathRooted(f)) {
              fileName = component.getActiveFileName(3) + f; 
       }
       else
       {
              return f;
       }
       return fileName;
    }

    #endregion
    
    #region Eventi
    /// <summary>
    /// Only OpenObj is handled: it sends the resolved path to the component and returns true, while
    /// every other action returns false.
    /// </summary>
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
        csiActionCommand command;
        switch(action) {
            case csiEvents.OpenObj:
                            command= new csiActionCommand(component, this);
                            command.cmd=(int)csiActionCommand.Commands.OpenExternalFile;
                            command.ot_type=csiType();
                            command.objID=ID;
                            command.filename=getPath();
                            component.handleCommand(command);
                            return true;
        }
        return false;
    }
    #endregion

}
}
