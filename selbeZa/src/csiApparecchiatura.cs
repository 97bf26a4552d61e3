/*
 * Describes a pipeline fitting whose kind is one of a fixed list of names, stored in Funzione and
 * offered in the property grid as the only allowed values through the nested converter. The chosen
 * kind decides what else is shown: the tooltip adds DN, K and DY for valves, hydrants and
 * venturimeters, and K and DY are hidden for sfiato and scarico. DN is never typed in; it is read
 * again from the linked tipologia on every get. getCommands adds a command that opens that
 * tipologia when one is linked.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using selbeZa;

namespace selbeZa
{
	public class csiApparecchiatura: csiElementoInterno
	{
		/// <summary>
		/// Element 0 is the fallback Funzione passed to getCheckString, and the whole array is the
		/// closed list in objStringConverter; the names must also match the prefix and equality
		/// tests in getTooltip and getHideProperties.
		/// </summary>
		public static string[] _ListofApparecchiatura = new string[]{
			"sfiato", 
			"scarico", 
			"valvola a saracinesca",
			"valvola a farfalla",
			"valvola di ritegno",
			"valvola di regolazione",
			"idrante", 
			"venturimetro"}; 
			
		/// <summary>
		/// Unlike the three-argument constructor, this one does not call init.
		/// </summary>
		public csiApparecchiatura(csiComponent component):base(component)
		{
		
		}
						
		public csiApparecchiatura(csiComponent component, int index, bool bInit):base(component, index, bInit)
		{
			// init runs whatever bInit is; bInit is only forwarded to the base.
			init();
		}
						
		public override string objectName()
		{
			return "Apparecchiatura";
		}
		
		public override string objectListName()
		{
			return "Apparecchiatura";
		}
		
		public override int csiType()
		{
			return 151;
		} 
		
		public override int getIcon(int mode)
		{
			return 299; 
		}
		
		public override string getTooltip(csiDrawMode drawmode)
		{ 
			string excMessage = "";
			excMessage += Funzione;
			
			// Prefix test, so all four valvola entries plus idrante and venturimetro get a second
			// line with DN, K and DY, while sfiato and scarico show only their name.
			if (Funzione.StartsWith("valvola") || Funzione.StartsWith("idrante") || Funzione.StartsWith("venturimetro"))
				excMessage += "\n\rDN=" + DN.ToString() + " K=" + K.ToString() + " DY=" + DY.ToString();

			return excMessage;
		}

        public override string[] getHideProperties()
        {
            // Starts from the base list so inherited hidden properties stay hidden; X2 and Y2 are
            // added for every kind.
            List<string> hideProperties = new List<string>(base.getHideProperties());
            hideProperties.AddRange(new string[] { "X2", "Y2" });

            // Exact match, so only the two entries with no loss coefficient drop K and DY, the
            // complement of the tooltip test for the current list.
            if (Funzione.Equals("sfiato") || Funzione.Equals("scarico"))
                hideProperties.AddRange(new string[] { "K", "DY" });

            return hideProperties.ToArray();
        }
				
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 gets a column set; any other command or mode passes through
            // unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Funzione;Posizione;Stile;Tipologia";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmd = base.getCommands();
            // The base may return null, so an empty dictionary is created before anything is
            // added.
            if (Object.Equals(cmd, null)) cmd = new Dictionary<string, csiActionCommand>();
			
            csiActionCommand c;

            // apri tipologia apparecchiature
            csiTipologia t = getTipologia();
            // With no linked tipologia the base commands are returned as they are.
            if (!Object.Equals(t, null))
            {
                c = new csiActionCommand(component, this);
                c.cmd = 30;
                c.ot_type = t.csiType();
                c.objID = t.ID;
                c.title = "Parametri apparecchiatura";
                c.icon = 1057;
                c.bDataEditView = true;
                c.bDataListView = true;
                c.bCADView = true;
                // Keyed by title, so Add throws if the base already holds a command with this
                // title.
                cmd.Add(c.title, c);
            }

            return cmd;
        }
		
		public override bool canDraw(csiDrawMode mode)
		{
			return true;
		}
		
		[System.ComponentModel.Description("Funzione dell'apparecchiatura")]
		[System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Funzione
        {
            get { return getCheckString("Funzione", _ListofApparecchiatura[0]); }
            set{ setVar("Funzione", value); }
        }
		
		[DisplayName("Coeff.K di perdita")]
		[System.ComponentModel.Description("Coeff. di perdita in funzione della velocità nella espressione DY=K*V^2/2g")]
		[System.ComponentModel.Category("D) Calcolo")]
		public double K
		{
			get{ return getVarD("K");	}
			set { setVar("K", value); }
		}
		
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("DY")]
		[System.ComponentModel.Description("Aliquota della perdita di carico costante ed indipendente dalla velocità")]
		[System.ComponentModel.Category("D) Calcolo")]
		public double DY
		{
			get{ return getVarD("DY");	}
			set { setVar("DY", value); }
		}
		
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[System.ComponentModel.Description("Diametro nominale della apparecchiatura come da tipologia")]
		[System.ComponentModel.Category("D) Calcolo")]
		public double DN
		{
			// Returns what setVarD returns after storing the tipologia's DN parameter, or 0 when
			// no tipologia is linked; with no setter, DN only changes through the tipologia.
			get{ csiTipologia t = getTipologia();if (t!=null) return setVarD("DN", t.getParameter("DN"));	else return setVarD("DN", 0);	}
		}
		
				
		private class objStringConverter:StringConverter
		{			
			// converter per gestire l'enum funzione
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
		
			/// <summary>
			/// Exclusive, so the grid accepts only the array's entries and no free text.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{					
				// restituisce la lista dello string
				if (context.PropertyDescriptor.Name.Equals("Funzione"))
					return new TypeConverter.StandardValuesCollection(_ListofApparecchiatura);
				else
					return null; 
			}						
		}			
	}
}
