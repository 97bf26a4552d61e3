/*
 * Models a road axis whose design data follow from two linked choices. Setting Tipo picks the
 * valid Ambito list and resets Ambito to its first entry, and setting Ambito reloads Vmin, Vmax
 * and Imax from the Strade tables. setDefault copies an existing object of the same type, assigns
 * the next name and a default section type, then runs that cascade. The alignment lives in
 * separate element objects linked through getLinkName, which removeTracciato deletes and
 * getLunghezzaByTracciato sums. Cross sections are drawn through the section object named by
 * SezioneTipo, and a nested converter feeds the grid drop-downs for Tipo, Ambito and Sensi.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
	public class csiStrada:csiEMTrasporto
	{		
		private const string catProgetto = "P) Progetto";		
		/// <summary>
		/// Static, so shared by every road. init sets it to the type A list and onChangeTipo
		/// replaces it. The grid converter reads it only when the edited instance is not a
		/// csiStrada.
		/// </summary>
		public static string[] _ListofAmbito;
						
		/// <summary>
		/// Does not call init, so _ListofAmbito is not reset by this constructor.
		/// </summary>
		public csiStrada(csiComponent component):base(component)
		{
		
		}
		
		public csiStrada(csiComponent component, int index):base(component, index)
		{
			init();
		}
		
		public csiStrada(csiComponent component, int index, bool bInit):base(component, index)
		{
			if (bInit) init();
		}
		
		public override void init()
		{
			base.init();			
			_ListofAmbito = Strade._ListofAmbitoStradaA;			
		}
		
		public override void setDefault()
		{
			base.setDefault();
			
			// Starts from the values of the object of this type that the component returns. The
			// name is replaced right after so the copy gets its own.
			copyFrom(component.getObject(csiType()));
			
			Nome = component.getNextName(csiType(), "");
						
			// "C1" is used only when the copied or default section type is empty.
			if(SezioneTipo.Equals("")) SezioneTipo = "C1";
			
			// Runs the Tipo cascade without setting Tipo, so Ambito is reset to the first entry
			// for the current Tipo and the speeds and Imax follow it.
			onChangeTipo();
		}
		
		public override string objectName()
		{
			return "Strada";
		}
		
		public override string objectListName()
		{
			return "Strade";
		}
		
		public override int csiType()
		{
			return 192;
		}
				
		public override int getIcon(int mode)
		{
			return 1082;
		}
		
		public override string getTooltip(csiDrawMode mode)
		{
			// The tooltip has three lines: name, then section type with the speed range, then
			// length in m and slope in %. Lunghezza and pendenza are not declared in this class.
			string excMessage = objectName() + "." + Nome;
			excMessage += "\n" + SezioneTipo + " V=[" + ExtConvert.ToString(Vmin) + "-" + ExtConvert.ToString(Vmax) + "]";
			excMessage += "\nL=" + ExtConvert.ToString(Lunghezza) + "m P=" + ExtConvert.ToString(pendenza) + "%";
			return excMessage; 
		}
		
		public override string getSezioneTipo()
		{
			return SezioneTipo;
		}
		
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("SezioneTipo"))
			{
				// For SezioneTipo a list of section objects is offered. The chosen Nome is
				// returned, or an empty string when nothing is picked. Other variables keep the
				// value passed in.
				csiSezioneStradale csdt = (csiSezioneStradale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", csiDB.DB.ot_SezioneEMT, "", true);
				if (csdt != null)
					return csdt.Nome;
				else
					return "";
			}
			else
				return value;
		}
		
		public override string[] getHideProperties()
		{
			List<string> hideProperties = new List<string>(base.getHideProperties());	
			// These three base properties are hidden on top of whatever the base already hides.
			hideProperties.AddRange(new string[] {"Tipologia", "Origine", "Recapito"});	
			return hideProperties.ToArray();
		}
				
		public override double getRmin()
		{
			// The minimum radius depends only on the current Tipo and Ambito.
			return Strade.getRmin(Tipo, Ambito);
		}		
		
		private void onChangeTipo()
		{						
			// Only the five listed types change _ListofAmbito; for any other Tipo the static list
			// keeps its previous value. Ambito is then set through its property, which runs
			// onChangeAmbito, so every Tipo change also reloads Vmin, Vmax and Imax.
			if(Tipo.Equals(Strade._ListofTipoStrada[0])) _ListofAmbito = Strade._ListofAmbitoStradaA;
			else if(Tipo.Equals(Strade._ListofTipoStrada[1])) _ListofAmbito = Strade._ListofAmbitoStradaB;
			else if(Tipo.Equals(Strade._ListofTipoStrada[2])) _ListofAmbito = Strade._ListofAmbitoStradaC;
			else if(Tipo.Equals(Strade._ListofTipoStrada[3])) _ListofAmbito = Strade._ListofAmbitoStradaD;
			else if(Tipo.Equals(Strade._ListofTipoStrada[4])) _ListofAmbito = Strade._ListofAmbitoStradaE;
			Ambito = Strade.getListofAmbito(Tipo)[0];
		}
		
		private void onChangeAmbito()
		{
			Vmin = Strade.getVmin(Tipo, Ambito);
			Vmax = Strade.getVmax(Tipo, Ambito);
			// Imax has no setter, so it is written directly as a variable.
			setVar("Imax", Strade.getImax(Tipo, Ambito));
		}

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmd = base.getCommands();
            // The base may return null, in which case a new dictionary is used.
            if (Object.Equals(cmd, null)) cmd = new Dictionary<string, csiActionCommand>();
			
			csiActionCommand c = new csiActionCommand(component, this);
			// Numbered after the base commands, so with three base commands this one gets 4.
			// Titles are dictionary keys and must be unique.
			c.cmd = cmd.Count+1;
			c.bSend2obj =  true;
			c.ot_type = csiType();
	        c.objID = ID;
			c.icon = 13;
			c.title = "Elimina tracciato";
			c.bCADView = true;
			c.bDataEditView = true;
			c.bDataListView = true;
			cmd.Add(c.title, c);				
			
            return cmd;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
			string strCmd = component.getCommandKey(getCommands(), action);
			
			if (strCmd.Equals("Elimina tracciato"))
            {
				IEdsCADView cad = null;
                // The sender is used as a CAD view only when its runtime type name is edsCADView.
                // From any other view the elements are still removed, but nothing is redrawn.
                if (sender.GetType().Name.Equals("edsCADView"))
                    cad = (IEdsCADView)sender;

				removeTracciato(cad);
				if (cad != null)
					cad.redraw();
				return true;
            }
			else
				return base.ExecuteAction(sender,action, param1, param2, param3);
        }

        /// <summary>
        /// elimina gli elementi di tracciato planimetrico e altimetrico dell'asse
        /// </summary>
        public void removeTracciato(IEdsCADView cad)
        {
            // Alignment elements point to this axis by storing getLinkName() in their Elemento
            // field. The planimetric elements and the objects of type 247 are removed by that
            // match.
            component.removeObjects(csiObjectType.ElementoTracciato, "Elemento", getLinkName());
            component.removeObjects(247, "Elemento", getLinkName()); // csiElementoTracciatoAltimetrico
        }

        /// <summary>
        /// lunghezza dell'asse sommando gli elementi del tracciato planimetrico (0 se non ha tracciato)
        /// </summary>
        public double getLunghezzaByTracciato()
        {
            // Sums Lunghezza over the planimetric elements: elements of 120 and 80.5 give 200.5.
            // When getObjects returns null the result stays 0.
            double l = 0;
            csiObject[] elems = component.getObjects(csiObjectType.ElementoTracciato, "Elemento", getLinkName());
            if (elems != null)
                foreach (csiObject o in elems)
                    l += ((csiElementoTracciato)o).Lunghezza;
            return l;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 gets this column list, which fixes the columns shown for
            // the road list.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;SezioneTipo;Tipo;Ambito;Sensi;Vmax";
            }
            return ac;
        }
				
		public override bool isEnabledCommand(string title, csiDrawMode mode)
		{			
			// In drawmode 3 editing commands are disabled by prefix or exact title, and "Elimina"
			// also covers "Elimina tracciato". Every other mode or title stays enabled.
			if (mode.drawmode == 3)
			{
				if (title.StartsWith("Genera"))
					return false; 
				else if (title.StartsWith("Elimina"))
					return false; 
				else if (title.StartsWith("Disegna"))
					return false; 			
				else if (title.StartsWith("Sposta"))
					return false; 				
				else if (title.Equals("Aggiungi sezione"))
					return false; 					
				else if (title.Equals("Assegna quota iniziale e finale"))
					return false; 	
				else if (title.Equals("Allinea al precedente"))
					return false; 				
				else if (title.Equals("Aggiorna"))
					return false; 
			}	
			
			return true;
		}
		
		public override point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno)
		{
			// The section is found by its Nome and may be shared by several roads, so its Link is
			// set to this road before drawing. If no section has that name, null is returned.
			csiSezioneStradale sz = (csiSezioneStradale)component.getObject(csiDB.DB.ot_SezioneEMT, "Nome", SezioneTipo);
			if (sz != null)
			{
				sz.Link = getLink();
				
				point2D[] coords = sz.drawSezione(mode, Prog, rif, Qp_asse, terreno, true);

				// The section draws 2D coordinates, which are lifted to 3D points for the caller.
				return point3D.getList3D(coords);
			}
			else
				return null;		
		}
	
		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Sezione tipo")]
		[System.ComponentModel.Description("Sezione tipo di default da assegnare alle sezioni")]
		[System.ComponentModel.Category(catProgetto)]
		public string SezioneTipo
		{
			// Edited through a find editor, which calls find above to pick a section by name.
			get { return getVarS("SezioneTipo"); }
			set { setVar("SezioneTipo", value); }
		}
						
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Sopraelevazione max")]
		[System.ComponentModel.Description("Sopraelevazione massima")]
		[System.ComponentModel.Category(catProgetto)]
		public double sopraelev_max
		{
			get { return getVarD("sopraelev_max"); }
			set { setVar("sopraelev_max", value); }
		}
		
		[SdMAttribute(uSdM.km_h, uSdM.km_h)]
		[DisplayName("Velocità minima")]
		[System.ComponentModel.Description("Velocità minima di progetto")]
		[System.ComponentModel.Category(catProgetto)]
		public double Vmin
		{
			get { return getVarD("Vmin"); }
			set { setVar("Vmin", value); }
		}
			
		[SdMAttribute(uSdM.km_h, uSdM.km_h)]
		[DisplayName("Velocità massima")]
		[System.ComponentModel.Description("Velocità massima di progetto")]
		[System.ComponentModel.Category(catProgetto)]
		public double Vmax
		{
			get { return getVarD("Vmax"); }
			set { setVar("Vmax", value); }
		}
		
		[DisplayName("Pendenza massima")]
		[System.ComponentModel.Description("Pendenza massima ammissibile da normativa in %")]
		[System.ComponentModel.Category(catProgetto)]
		public double Imax
		{
			// Read-only in the grid; only onChangeAmbito writes it.
			get { return getVarD("Imax"); }
		}
		
		[DisplayName("Tipo di strada")]
		[System.ComponentModel.Description("Tipo di strada di progetto")]
		[System.ComponentModel.Category(catProgetto)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{
			// The first road type is the default when nothing is stored.
			get { return getCheckString("Tipo", Strade._ListofTipoStrada[0]); }
			set 
			{ 
				setVar("Tipo", value); 				
				// Setting Tipo always overwrites Ambito, so when both are assigned, Ambito must be
				// set after Tipo or its value is lost.
				onChangeTipo();
			}
		}
		
		[DisplayName("Ambito territoriale")]
		[System.ComponentModel.Description("Ambito territoriale")]
		[System.ComponentModel.Category(catProgetto)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Ambito
		{
			// The default is the first ambito allowed for the current Tipo.
			get { return getCheckString("Ambito", Strade.getListofAmbito(Tipo)[0]); }
			set 
			{ 
				setVar("Ambito", value); 				
				// Each Ambito change reloads the speed range and Imax, overwriting any manual Vmin
				// or Vmax.
				onChangeAmbito();
			}
		}
						
		[DisplayName("Sensi di marcia")]
		[System.ComponentModel.Description("Sensi di marcia di progetto")]
		[System.ComponentModel.Category(catProgetto)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Sensi
		{
			// The first entry of the sensi list is the default.
			get { return getCheckString("Sensi", Strade._ListofTipoSensiStrada[0]); }
			set { setVar("Sensi", value); }
		}
		
		//Gestione ComboBox per TIPO e AMBITO
		private class objStringConverter:StringConverter
		{			
			/// <summary>
			/// Supported and exclusive standard values make the grid offer a closed drop-down for
			/// the properties handled below.
			/// </summary>
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
		
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{					
				// restituisce la lista dello string
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new TypeConverter.StandardValuesCollection(Strade._ListofTipoStrada);
				else if (context.PropertyDescriptor.Name.Equals("Ambito"))
				{
					csiStrada s = context.Instance as csiStrada;
					// The Ambito choices come from the edited road's own Tipo, so roads of
					// different types show different lists. The static list is used only when
					// Instance is not a csiStrada.
					return new TypeConverter.StandardValuesCollection(s != null ? Strade.getListofAmbito(s.Tipo) : _ListofAmbito);
				}
				else if (context.PropertyDescriptor.Name.Equals("Sensi"))
					return new TypeConverter.StandardValuesCollection(Strade._ListofTipoSensiStrada);									
				else
					return null; 
			}						
		}			
	}
}
