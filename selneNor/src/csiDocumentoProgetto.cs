/*
 * Describes a project document identified by a Codice, with a title and scale. Its property panel
 * shows the project object instead, and its edit template is the project's cover model when one is
 * set. It offers two commands, drawing in CAD and generating the document. When drawn, it removes
 * the Copertina block inserted under the current drawing object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using selneNor.core;
using selneNor.Geometry;

namespace selneNor
{
	public class csiDocumentoProgetto : csiObject
	{

        public csiDocumentoProgetto(csiComponent component) : base(component, 0)
        {
        }

        public csiDocumentoProgetto(csiComponent component, int index)
			: base(component, index)
		{
			this.init();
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
			return (int)selneNor.core.csiType.DocumentiProgetto;
		}

		public override int getIcon(int mode)
		{
            return (int)edsFormResources.IconType.I9;
		}

        public override csiCheck getCheck(checkMode mode)
        {
			// The duplicate test runs only on insert, while an empty Codice is rejected in every
			// mode. Because the duplicate test comes first, an empty code on insert that matches
			// another empty code reports Codice già utilizzato.
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Codice", Codice) > 0)
                return csiCheck.getFalse("Codice già utilizzato");
            if (Codice.Equals(""))
                return csiCheck.getFalse("Codice non assegnato");
            return csiCheck.getTrue();
        }

    
        public override csiObject getAlternateObjectProperties()
        {
            return getProgetto();
        }

        public override string getDataEditTemplate(int mode)
        {
            string copertina = getProgetto().Copertina;
            // Both the placeholder (non assegnato) and an empty value fall back to the base
            // template. With Copertina set to A, the path ends in output\modelli_copertina\A.docx
            // under the module path.
            if (!copertina.Equals("(non assegnato)") && !copertina.Equals(""))
                return component.getModulePath() + "output\\modelli_copertina\\" + copertina + ".docx";
            return base.getDataEditTemplate(mode);
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base commands are not included, so this object offers only these two entries.
            Dictionary<string, csiActionCommand> colCommands = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            // Command numbers are fixed at 5 and 27 rather than derived from the collection size.
            cmd.cmd = 5;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Disegna in cad";
            cmd.icon = (int)edsFormResources.IconType.I151;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            colCommands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 27;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Genera documento";
            cmd.icon = (int)edsFormResources.IconType.I9;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            colCommands.Add(cmd.title, cmd);


            return colCommands;
        }

        public csiProgetto getProgetto()
        {
            // Takes the project at index 1 of the Progetto type. getDataEditTemplate relies on the
            // cast to csiProgetto to read Copertina.
            return (csiProgetto)component.getObject((int)selneNor.core.csiType.Progetto, 1);
        }

         public void checkBlocks(csiDrawMode mode)
        {
            csiDataRow r;
            csiObject draw = component.getDrawObject(mode.cadView);
            csiObject csiProgetto = getProgetto();
            // Without a project nothing is removed.
            if(csiProgetto == null)
                return;


            //blocco copertina.dwg
            r = component.getCsiDataRow((int)selneNor.core.csiType.Block, "Insert", "parentID", draw.ID.ToString(), "Nome", "Copertina");
            // Deletes the Copertina block whose parentID is the current drawing object's ID, if
            // such a row exists.
            if (!object.Equals(r, null))
                component.removeObject((int)selneNor.core.csiType.Block, r.getI("ID"));
  


        }

        [Description("Codice del documento"),Category("A) Generale")]
		public string Codice
		{
			get
			{
				return getVarS("Codice");
			}
			set
			{
				setVar("Codice", value);
			}
		}

        [Description("Titolo del documento"), Category("A) Generale")]
        public string Titolo
        {
            get
            {
                return getVarS("Titolo");
            }
            set
            {
                setVar("Titolo", value);
            }
        }

        [Description("Scala del documento"), Category("A) Generale")]
        public string Scala
        {
            get
            {
                return getVarS("Scala");
            }
            set
            {
                setVar("Scala", value);
            }
        }

        public override void draw(csiDrawMode mode)
        {
            // Drawing only runs checkBlocks; base.draw is not called.
            checkBlocks(mode);
        }


    }
}
