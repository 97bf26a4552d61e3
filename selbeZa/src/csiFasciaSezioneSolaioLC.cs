/*
 * csiFasciaSezioneSolaioLC is a child of a csiSezioneSolaioLC, found by matching Sezione against
 * Nome; it holds a length L whose sign sets the drawing direction, and a width b. Two statics are
 * shared by all instances: _ListofPosizioni, set through setPosizioni and used by the Posizione
 * drop-down and by getAppoggio, and _defaultSezione, applied by setDefault. getCommands appends
 * four commands after the base ones, and ExecuteAction matches them back by title to step b by 2
 * or L by 10, redrawing when called from a CAD view. draw renders a horizontal line of length L,
 * with pen width b-12, starting at coordinates supplied by the parent section.
 */
namespace selbeZa
{
	using System;
	using System.Windows;
	using System.Collections.Generic;
	using System.ComponentModel.Design;
	using System.ComponentModel;
	
	public class csiFasciaSezioneSolaioLC : csiObject
	{
		/// <summary>
		/// Allowed Posizione values, replaced as a whole by setPosizioni. The first entry is the
		/// default the Posizione getter hands to getCheckString, and getAppoggio returns 0 for any
		/// value not in this list.
		/// </summary>
		public static string[] _ListofPosizioni = null;
		/// <summary>
		/// Section name that setDefault gives every new object, before add or a caller overwrites
		/// Sezione.
		/// </summary>
		public static string _defaultSezione = "";

		#region ------------------ PROPRETY

		/// <summary>
		/// Hidden from the grid. RefKey ties it to the parent's Nome, the same pair that
		/// csiParentRelation returns.
		/// </summary>
		[Browsable(false), Description("Sezione"), Category("A) Generale"), Position(1)]
		[TypeConverter(typeof(objStringConverter))]
		[RefKey(2, cnt.Sezione+"."+csiConst.Nome)]
		public string Sezione
		{
			get { return getVarS(cnt.Sezione); }
			set { setVar(cnt.Sezione, value); }
		}
		[Description("Posizione"), Category("B) Posizione")]
		[TypeConverter(typeof(objStringConverter))]
		public string Posizione
		{
			// With no list, or an empty one, the stored text is returned as is. Otherwise
			// getCheckString receives the first list entry.
			get { if (Object.Equals(_ListofPosizioni, null) || _ListofPosizioni.Length == 0) return getVarS(cnt.Posizione); else return getCheckString(cnt.Posizione, _ListofPosizioni[0]); }
			set { setVar(cnt.Posizione, value); }
		}
		[SdM(uSdM.m, uSdM.inch), Description("Lunghezza della fascia (negativa se a sinistra)"), Category("D) Calcolo")]
		public double L
		{
			get { return getVarD(cnt.L); }
			set { setVar(cnt.L, value); }
		}
		[SdM(uSdM.m, uSdM.inch), Description("Larghezza del travetto allargato"), Category("D) Calcolo")]
		public double b
		{
			get { return getVarD(cnt.b); }
			set { setVar(cnt.b, value); }
		}
		
		#endregion ------------------ PROPRETY



		#region --------------- RUNTIME	

		public csiFasciaSezioneSolaioLC(csiComponent component)										: base(component) { }
		public csiFasciaSezioneSolaioLC(csiComponent component, int index)							: base(component, index) { init(); }
		public csiFasciaSezioneSolaioLC(csiComponent component, int index, bool bInit)				: base(component, index) {if (bInit)init(); }

		/// <summary>
		/// Defaults are b 12 and L 100. With b at 12, draw's pen width b-12 comes to 0.
		/// </summary>
		public override void setDefault()
		{			
			base.setDefault();
			Sezione = _defaultSezione;
			b = 12.0;
			L = 100;
		}

		public override void init()
		{
			base.init();		
		}
		public override String objectName() { return "FasciaSezioneSolaioLC"; }
		public override String objectListName() { return "FasceSezioneSolaioLC"; }		
		public override int csiType()
		{
			return csiConst.ot_SolaioLCSezFascia;
		}
		public override int getIcon(int mode)
		{
			return csiConst.ilSZFA;
		}
		public override int csiParent()
		{
			return csiConst.ot_SolaioLCSez;
		}
		public override string[] csiParentRelation() { return new string[2] { cnt.Sezione, csiConst.Nome }; }
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}
		public override string getTooltip(csiDrawMode drawmode)
		{
			// The sign of L is dropped, so L=-50 with b=12 gives "L50->b12".
			return "L" + Math.Abs(L).ToString("") + "->b"+b.ToString("");
		}


		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Base commands are kept, and each new command takes cmd = count + 1. With two base
			// commands, these four get 3 to 6, and ExecuteAction finds them again through their
			// titles.
			Dictionary<string, csiActionCommand> sl = base.getCommands();

			if (Object.Equals(sl, null))			//Se non ha gia dei comandi in lista andra a vedere per il padre o genitori
                sl = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac = new csiActionCommand(component, this);				
			ac.bSend2obj = true; ac.cmd = sl.Count+1; ac.bRefreshView = false; ac.bCADView = true; ac.bDataEditView = true; ac.bDataListView = true;
			ac.icon = csiConst.ibMODIESP; ac.ot_type = csiType(); ac.objID = ID;
			ac.title =  "Aumenta travetto";
			sl.Add(ac.title,ac);
			
			ac = new csiActionCommand(component, this);				
			ac.bSend2obj = true; ac.cmd = sl.Count+1; ac.bRefreshView = false; ac.bCADView = true; ac.bDataEditView = true; ac.bDataListView = true;
			ac.icon = csiConst.ibMODINE; ac.ot_type = csiType(); ac.objID = ID;
			ac.title =  "Diminuisci travetto";
			sl.Add(ac.title,ac);

			ac = new csiActionCommand(component, this);				
			// Unlike the two width commands above, the length commands set only bCADView and leave
			// bDataEditView and bDataListView unset.
			ac.bSend2obj = true; ac.cmd = sl.Count+1; ac.bRefreshView = false; ac.bCADView = true;
			ac.icon = csiConst.ibMODIL; ac.ot_type = csiType(); ac.objID = ID;
			ac.title =  "Aumenta lunghezza";
			sl.Add(ac.title,ac);

			ac = new csiActionCommand(component, this);				
			ac.bSend2obj = true; ac.cmd = sl.Count+1; ac.bRefreshView = false; ac.bCADView = true;
			ac.icon = csiConst.ibMODII; ac.ot_type = csiType(); ac.objID = ID;
			ac.title =  "Diminuisci lunghezza";
			sl.Add(ac.title,ac);

			return sl;
		}

		public static void setPosizioni(string[] _list)
		{
			_ListofPosizioni = _list;
		}
		public csiSezioneSolaioLC getSezione()
		{
			// The section is looked up by Nome. If none is found, the current object of type
			// ot_SolaioSez is used, and the as-cast gives null when that object is not a
			// csiSezioneSolaioLC.
			csiSezioneSolaioLC sl = component.getObject(csiConst.ot_SolaioLCSez, csiConst.Nome, Sezione) as csiSezioneSolaioLC;
			if (!Object.Equals(sl, null))
				return sl;
			return component.getCurrentObject2(csiConst.ot_SolaioSez) as csiSezioneSolaioLC;
		}
		/// <summary>
		/// Legge l'appoggio iniziale dalla stringa Posizione
		/// </summary>
		/// <returns></returns>
		public int getAppoggio()
		{
			// A Posizione missing from the list gives 0, as does one not starting with
			// cnt.Appoggio. Otherwise Convert.ToInt16 parses the text from index 8 on, so a
			// non-numeric tail throws and a value must fit a short.
			if (!ExtStrings.existsString(Posizione, _ListofPosizioni))
				return 0;
			
			if(Posizione.StartsWith(cnt.Appoggio))
				return Convert.ToInt16(Posizione.Substring(8));   

			return 0;
		}
		#endregion --------------- RUNTIME


		#region public static add
		public static csiFasciaSezioneSolaioLC add(csiComponent component, string Sezione, string Posizione, double L, double b)
		{
			// createDataRow comes before setDefault and the setters, and addNewObject runs last,
			// once Sezione, Posizione, L and b are all set.
			csiFasciaSezioneSolaioLC sl = new csiFasciaSezioneSolaioLC(component);							//The object
			
			sl.createDataRow();
			sl.setDefault();
			sl.Sezione = Sezione;
			sl.Posizione = Posizione;
			sl.L = L;
			sl.b = b;
			component.addNewObject(sl);

 			return sl;
		}
		#endregion

		#region objStringConverter

		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals(cnt.Posizione)) return new TypeConverter.StandardValuesCollection(csiFasciaSezioneSolaioLC._ListofPosizioni);
				return null;
			}
		}

		#endregion
		#region draw
		//---------------------------------------------------------------------
		public override void draw(csiDrawMode mode)
		{		
			csiObject parentObject = component.getDrawObject(mode.cadView);

			// The object's own layer is created and made current. The previous layer is restored
			// on every exit, including the early return when the section gives no coordinates.
			mode.cadView.addLayer(objectName(), csiColor.byLayer,0,true);
			string oldlayer = mode.cadView.changeLayer(objectName());

			if (mode.drawmode == 0)	//STANDARD
			{
			}
			else if (mode.drawmode == 1)
			{
			}
			else if (mode.drawmode == 2)
			{
				// Only drawmode 2 with bShowChildreen draws anything. Modes 0 and 1 just switch
				// the layer and switch it back.
				if (mode.bShowChildreen)
				{
				
					IEdsCADView cad = mode.cadView;
					// Coordinates come from the section resolved by getSezione for the local
					// origin (0,0,0). A null result means the band is not visible, and drawing
					// stops.
					point3D c = this.getSezione().getGlobalCoords(mode, this, new point3D(0, 0, 0) );//LX e H medie tutto lo spessore				

					if (Object.Equals(c, null)) { mode.cadView.changeLayer(oldlayer); return; }									//Se non e visibile!				
				
					// The pen width is the excess of b over 12, so b=16 draws with width 4.
					cad.setPenWidth(b - 12);
					cad.setColor(csiColor.acqua);
					cad.setTooltip(getTooltip(mode));
					cad.setLink(csiType(), ID);

					// The line is horizontal from c, and the sign of L sets its direction: c.x=5
					// with L=-30 ends at x=-25.
					cad.addLine(c.x, c.y, c.x + L, c.y);

					// Colour and pen width are reset so later drawing on the CAD view is
					// unaffected.
					cad.setColor(csiColor.byLayer);
					cad.setPenWidth(0);
				}		
			}

			mode.cadView.changeLayer(oldlayer);
		}

		#endregion
		
		#region Overriding Actions
		//---------------------------------------------------------------------

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The base class gets the action first. Otherwise the action number is mapped to its
			// title, and the branches below test that title with Contains.
			if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;		//Farsi ridare la lista dei comandi. Il primo cmd=1 e quello di default

			string key = component.getCommandKey(getCommands(), action);

			if (key.Contains("Aumenta travetto"))										
			{
				// The width changes by 2 and is pushed through sendUpdateCmd. The view is redrawn
				// only when the sender's type name is edsCADView.
				b += 2;
				csiObjectLink.sendUpdateCmd(this,component,this.Link);
			     
				if(sender.GetType().Name.Equals("edsCADView"))
					{redraw(((IEdsCADView)sender).getCsiDrawMode());}
				return true;
			}
			else if (key.Contains("Diminuisci travetto"))										
			{
				b -= 2;
				csiObjectLink.sendUpdateCmd(this,component,this.Link);
								
				 if(sender.GetType().Name.Equals("edsCADView"))
					{redraw(((IEdsCADView)sender).getCsiDrawMode());}
				return true;
			}
			else if (key.Contains("Aumenta lunghezza"))
			{				
				// Growing moves L away from zero, so 100 becomes 110 and -30 becomes -40.
				if(L>=0)
					L = L + 10;
				else
					L = L - 10;
				
				if(sender.GetType().Name.Equals("edsCADView"))
					{redraw(((IEdsCADView)sender).getCsiDrawMode());}
				return true;
			}
			else if (key.Contains("Diminuisci lunghezza"))
			{				
				// Shrinking moves L toward zero by 10, so 30 becomes 20 and -30 becomes -20. A
				// positive L below 10 crosses zero: 5 becomes -5.
				if(L>=0)
					L = L -10;
				else
					L = L +10;

				if(sender.GetType().Name.Equals("edsCADView"))
					{redraw(((IEdsCADView)sender).getCsiDrawMode());}
				return true;
			}	
		
			// An action that neither the base class nor the four titles handle returns false.
			return false;

		}
		
		#endregion Overriding Actions		
	}
}
