/*
 * Models a roof as a floor subclass whose defaults, command list and drawing differ from the base
 * floor. Drawing asks the component for the access entries tied to this type and filters each
 * entry by its visibility flag for the current draw mode. It then draws every object of each
 * remaining type on that object's own layer, and finally records the view mode for this type.
 */
using System;
using System.Collections.Generic;
using selbeZa;

namespace selbeZa
{
    public class csiCopertura : csiPiano
    {
        public csiCopertura(csiComponent component)
            : base(component, 0)
        { }

        public csiCopertura(csiComponent component, int index)
            : base(component, index)
        { }

        public csiCopertura(csiComponent component, int index, bool bInit)
            : base(component, index, bInit)
        {
            // Only this constructor calls init, and only when bInit is true.
            if (bInit) this.init();
        }

        override public void init()
        {
            base.init();
        }

        override public void setDefault()
        {
            base.setDefault();
            // These assignments come after base.setDefault so they replace the base floor's
            // defaults rather than being overwritten by them.
            h = 0;
            hSolaio = 0.30;
        }

        override public string objectName()
        {
            return "Copertura";
        }

        override public int csiType()
        {
            return CSIOBJECT.COPERTURA;
        }

        override public int getIcon(int mode)
        {
            return 1022;
        }

        override public List<string> getViewMode(int drawmode)
        {
            return null;
        }

        override public Dictionary<string, csiActionCommand> getCommands()
        {
            // Removing a key the base list lacks just returns false, so each removal is harmless
            // when the command is absent.
            Dictionary<string, csiActionCommand> rc = base.getCommands();; 
            csiActionCommand cmd = null;
            rc.Remove("Bagno");
            rc.Remove("Cucina");
            rc.Remove("Bagno con sanitari standard");
            rc.Remove("Crea finestra");
            rc.Remove("Crea porta");
            rc.Remove("Generazione automatica carpenteria");

            if (!csiConfig.getValue("View2D.Disable", false))
            {
                // This writes static shared state, so the roof whose commands were built last
                // decides which floor name the design command uses.
                csiProgettoCopertura._Piano = this.Nome;
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 6;
                cmd.ot_type = CSIOBJECT.PROGETTO;
                cmd.objID = 1;
                cmd.title = "Progetta copertura";
                cmd.icon = 1022;
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                // Dictionary.Add throws if the base list already holds a command with this title.
                rc.Add(cmd.title, cmd);
            }
            return rc;
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject drawObject = component.getDrawObject(mode.cadView);
            if (mode.bShowChildreen)
            {
                List<csiObjectAccess> lvChild = component.getAccessObject(this.csiType());
                if (!Object.Equals(lvChild,null))
                {
                    // The loop counts from 1 and reads index i - 1, so an empty list draws
                    // nothing.
                    for (int i = 1, loopTo = lvChild.Count; i <= loopTo; i++)
                    {
                        csiObjectAccess lvAccess = lvChild[i - 1];
                        // Conventional mode checks bDrawShow and architect mode checks
                        // bDraw3DShow; any other mode skips no entry.
                        if (!lvAccess.bDrawShow && mode.drawmode == csiDrawModeType.drawmode_design)
                            continue;
                        else if (!lvAccess.bDraw3DShow && mode.drawmode == csiDrawModeType.drawmode_3d)
                            continue;
                        for (int j = 1; j <= component.getDataCount(lvAccess.ot_type); j++)
                        {
                            csiObject lvChildObj = component.getObject(lvAccess.ot_type, j);
                            if (lvChildObj.csiType() == CSIOBJECT.GPROTEZIONE)
                                continue;
                            mode.cadView.changeLayer(lvChildObj.objectListName());
                            // The child's show-children and show-container flags come from the
                            // access entry, not from the parent mode.
                            csiDrawMode lvMode = new csiDrawMode(mode.cadView, mode.drawmode, lvAccess.bShowChildreen, lvAccess.bShowContainer, mode.viewmode, mode.viewmodeName);
                            lvChildObj.draw(lvMode);
                        }
                    }
                }
            }

            // Convert.ToInt16 turns the flag into 1 or 0, and this call runs even when no children
            // were drawn.
            mode.cadView.setViewMode(csiType(), Convert.ToInt16(mode.bShowChildreen));
        }
       
    }
}
