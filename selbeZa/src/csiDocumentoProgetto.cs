/*
 * Represents a project document with a code, title and scale. It is validated for a unique,
 * non-empty code and tied to the single Progetto object fetched by type 4004. Its edit template
 * comes from the project's cover choice, and it exposes two commands keyed by title. Drawing only
 * removes an existing Copertina block from the current view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa.Properties;

namespace selbeZa
{
    public class csiDocumentoProgetto : csiObject
    {
        public csiDocumentoProgetto(csiComponent component) : base(component, 0)
        {
        }
        public csiDocumentoProgetto(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "DocumentoProgetto";
        }
        public override int csiType()
        {
            return 3218;
        }

        public override int getIcon(int mode)
        {
            return 335;
        }
        /// <summary>
        /// On insert, a code already counted among stored documents of this type fails first. So an
        /// empty code that is already in use reports "Codice già utilizzato" rather than "Codice
        /// non assegnato". In other modes only emptiness is checked.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Codice", Codice) > 0)
                return csiCheck.getFalse("Codice già utilizzato");
            else if (Codice.Equals(""))
                return csiCheck.getFalse("Codice non assegnato");
            else
                return csiCheck.getTrue();
        }
        public override csiObject getAlternateObjectProperties()
        {
            return getProgetto();
        }
        /// <summary>
        /// Uses the project's Copertina name, so Tavola gives getModulePath() +
        /// output\modelli_copertina\Tavola.docx. The placeholder or an empty name falls back to the
        /// base template for the same mode.
        /// </summary>
        public override string getDataEditTemplate(int mode)
        {
            // modello dalla copertina
            string model = getProgetto().Copertina;
            if (!model.Equals("(non assegnato)") && !model.Equals(""))
                return component.getModulePath() + @"output\modelli_copertina\" + model + ".docx";
            else
                return base.getDataEditTemplate(mode);
        }
        /// <summary>
        /// Builds a new dictionary on each call, keyed by title, so two commands sharing a title
        /// would make Add throw. Both commands carry this object's type and ID and are offered in
        /// the edit and list views.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmd = new Dictionary<string, csiActionCommand>();
            csiActionCommand actionCmd;

            actionCmd = new csiActionCommand(component, this);
            actionCmd.cmd = 5;
            actionCmd.ot_type = csiType();
            actionCmd.objID = ID;
            actionCmd.title = "Disegna in cad";
            actionCmd.icon = 1058;
            actionCmd.bDataEditView = true;
            actionCmd.bDataListView = true;
            cmd.Add(actionCmd.title, actionCmd);

            actionCmd = new csiActionCommand(component, this);
            actionCmd.cmd = 27;
            actionCmd.ot_type = csiType();
            actionCmd.objID = ID;
            actionCmd.title = "Genera documento";
            actionCmd.icon = 1135;
            actionCmd.bDataEditView = true;
            actionCmd.bDataListView = true;
            cmd.Add(actionCmd.title, actionCmd);

            return cmd;
        }
        /// <summary>
        /// Fetches the object of type 4004 at index 1, the code that csiProgetto.csiType returns,
        /// and casts it to csiProgetto.
        /// </summary>
        public csiProgetto getProgetto()
        {
            return (csiProgetto)component.getObject(4004, 1);
        }
        /// <summary>
        /// Looks for a row of type 904 with "Insert", whose parentID is the current cad view's ID
        /// and whose Nome is Copertina, and removes it when found. It returns early if there is no
        /// project.
        /// </summary>
        public void checkBlocks(csiDrawMode mode)
        {
            csiDataRow info;
            
            // ottengo il view di base
            csiObject objView = component.getDrawObject(mode.cadView);

            csiObject progetto = getProgetto();
            if (Object.Equals(progetto, null)) return;

            // blocco info
            info = component.getCsiDataRow(904, "Insert", "parentID", objView.ID.ToString(), "Nome", "Copertina");
            if (!Object.Equals(info, null)) component.removeObject(904, info.getI("ID"));
        }

        public override void draw(csiDrawMode mode)
        {
            checkBlocks(mode);
        }

        // proprietà ////////////////////////////////////////////////////////////////////////////////////////////////////////////

        [System.ComponentModel.Description("Codice del documento"),
        System.ComponentModel.Category("A) Generale")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }
        [System.ComponentModel.Description("Titolo del documento"),
        System.ComponentModel.Category("A) Generale")]
        public string Titolo
        {
            get { return getVarS("Titolo"); }
            set { setVar("Titolo", value); }
        }
        [System.ComponentModel.Description("Scala del documento"),
        System.ComponentModel.Category("A) Generale")]
        public string Scala
        {
            get { return getVarS("Scala"); }
            set { setVar("Scala", value); }
        }
    }
}
