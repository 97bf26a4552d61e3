/*
 * Summarizes the network models held by the component in one object per component, since isSingle
 * returns true. The Aggiorna command is added on top of the base commands and calls update. update
 * counts the Net objects by their Tipo variable and stores the totals as NumModelli, NumFognature
 * and NumAcquedotti, and the data edit views are then refreshed. The Tipo property is restricted
 * to the entries of _ListofTipo by the nested converter, and it decides which of these totals
 * getHideProperties hides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using selbeZa.core;

namespace selbeZa
{
	public class csiSistemaIntegrato : csiDistributionSystem, ICsiViewObject
	{
        /// <summary>
        /// Allowed values for Tipo: the converter offers exactly this list, and the Tipo getter
        /// passes its first entry to getCheckString.
        /// </summary>
        public static string[] _ListofTipo = { "Fognatura", "Acquedotto", "Bonifica", "Ibrido" };
        public const string catGenerale = "A) Generale";
        public const string catRiepilogo = "R) Riepilogo";
        /// <summary>
        /// Unlike the two-argument constructor, this one does not call init.
        /// </summary>
        public csiSistemaIntegrato(csiComponent component) : base(component)
        {
        }

        public csiSistemaIntegrato(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
        }

		public override void setDefault()
		{
			base.setDefault();
		}

		public override string objectName()
		{
			return "SistemaIntegrato";
		}

		public override int csiType()
		{
			return selbeZa.core.csiType.SistemaIntegrato;
		}

		public override int getIcon(int mode)
		{
			return (int)edsFormResources.IconType.I67;
		}

		public override bool isSingle()
		{
			return true;
		}

		// the system groups the models: it is not drawn in the sheets
		public bool includiInTavola()
		{
			return false;
		}

        /// <summary>
        /// Elementi is hidden for every Tipo. A Fognatura system also hides NumModelli and
        /// NumAcquedotti, and an Acquedotto system hides NumModelli and NumFognature. Bonifica,
        /// Ibrido or any other value leaves all three totals visible.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> colProp = new List<string>();
            colProp.Add("Elementi");
            if (Tipo.Equals("Fognatura"))
                colProp.AddRange(new string[] { "NumModelli", "NumAcquedotti"});
            else if (Tipo.Equals("Acquedotto"))
                colProp.AddRange(new string[] { "NumModelli", "NumFognature" });
            return colProp.ToArray();
        }

        /// <summary>
        /// Runs no checks of its own: it clears the component's messages and hands back that same
        /// list.
        /// </summary>
        public virtual List<csiObjectMsgLink> check()
        {
            component.clearMessages();
            return component.messages;

        }

        public override bool recalc(string name)
        {
            if (base.recalc(name))
                return true;
            // Rete is accepted here in addition to whatever names the base class accepts.
            if (name.Equals("Rete"))
            {
                return true;
            }
            return false;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> col = base.getCommands();
            // Covers a base class that returns no dictionary, so the Aggiorna entry can still be
            // added.
            if(object.Equals(col,null))
              col = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;
            cmd = new csiActionCommand(component, this);
            // Numbers the command right after the base ones, so with two base commands Aggiorna
            // gets 3. ExecuteAction maps the action number back to the title through
            // getCommandKey, so this number and the title key must stay in step.
            cmd.cmd = col.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.title = "Aggiorna";
            cmd.icon = (int)edsFormResources.IconType.I19;
            cmd.bDataEditView = true;
            col.Add(cmd.title, cmd);
            return col;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Base commands take precedence; only actions the base does not handle are matched
            // against Aggiorna.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;

            // The command list is rebuilt here, so the action number is resolved against the same
            // numbering that getCommands produces.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Aggiorna"))
            {
                update();
                // Refreshes the open edit views so the totals written by update become visible.
                component.UpdateDataEditViews(this);
            }

            return false;
        }

        public void update()
        {
            int nRete = 0;
            int nFgnNet = 0;
            int nAcqNet = 0;
            // Every Net counts toward NumModelli whatever its Tipo; only FgnNet and AcqNet also
            // feed the two specific totals. With nets of Tipo FgnNet, AcqNet and some other value,
            // the results are 3, 1 and 1. When getObjects returns null, all three totals are set
            // to 0.
            csiObject[] colRete = component.getObjects(selbeZa.core.csiType.Net);
            if (colRete != null)
                for (int i = 1; i <= colRete.Length; i++)
                {
                    if (colRete[i - 1].getVarS("Tipo").Equals("FgnNet"))
                        nFgnNet++;
                    else
                    if (colRete[i - 1].getVarS("Tipo").Equals("AcqNet"))
                        nAcqNet++;
                    nRete++;
                }
            setVar("NumModelli", nRete);
            setVar("NumFognature", nFgnNet);
            setVar("NumAcquedotti", nAcqNet);
        }
        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);

        }
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }


            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }


            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the Tipo property gets a list. Because the values are exclusive, the
                // property grid limits Tipo to the entries of _ListofTipo.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }

        [Description("Tipologia della rete"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get
            {
                return getCheckString("Tipo",_ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }

       

        [DisplayName("Numero di modelli"),Description("Numero di modelli"), Category(catRiepilogo)]
        public int NumModelli
        {
            get
            {
                return getVarI("NumModelli");
            }
        }

        [DisplayName("Reti fognarie"), Description("Numero di reti fognarie"), Category(catRiepilogo)]
        public int NumFognature
        {
            get
            {
                return getVarI("NumFognature");
            }
        } 
        
        [DisplayName("Reti idriche"), Description("Numero di reti idriche"), Category(catRiepilogo)]
        public int NumAcquedotti
        {
            get
            {
                return getVarI("NumAcquedotti");
            }
        }
    }
}
