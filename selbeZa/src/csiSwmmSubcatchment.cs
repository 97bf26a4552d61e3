/*
 * Subcatchment stored as a named record with a rain gage, an outlet name, an area and a polygon of
 * vertices. The vertices live in one "Coordinate" variable as a semicolon-separated x;y;z list.
 * saveCoords writes that list, loadCoords parses it back scaled by 100, and getShape2D draws the
 * result as a polyline. init refreshes the shared static _ListofRainGage with the names of type
 * 1003 objects, which objStringConverter offers for RainGage. init also sets map, which getRif and
 * setLocation rely on.
 */
#region Using

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

#endregion

namespace selbeZa
{
	public class csiSwmmSubcatchment : csiObject
	{
		#region Constructors 
		/// <summary>
		/// Does not call init, so map and _ListofRainGage are left as they are.
		/// </summary>
		public csiSwmmSubcatchment(csiComponent component) : base(component) 
		{ 
		}

		public csiSwmmSubcatchment(csiComponent component, int index) : base(component, index)
		{ 
			init();
		}
		#endregion

		#region Protected
		private csiTerritorio map = null;
		#endregion

		#region Public Static
		/// <summary>
		/// Static, so it is shared by all subcatchments and overwritten by each init.
		/// </summary>
		public static string[] _ListofRainGage;
		#endregion

		#region Public Override Const
		private const string catGeneral = "A) General";
		#endregion
		#region Public non override
		/// <summary>
		/// Holds the last vertex array written by saveCoords or loaded by getShape2D.
		/// </summary>
		public point3D[] coords ;
		public override void setDefault() 
		{
			base.setDefault();
			Name = component.getNextName(csiType(), "Name", "");
		}

		public override void init() 
		{
			base.init();
			map = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
			// The current list is passed in and the result stored back. 1003 is csiSwmmRainGage's
			// type code, so the dropdown lists rain gage names.
			_ListofRainGage = component.fillStringList(_ListofRainGage, 1003, "Name", true);
		}
		#endregion
		
		#region Public Override

		private class objStringConverter : StringConverter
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
				if (context.PropertyDescriptor.Name.Equals("RainGage"))
					return new StandardValuesCollection(_ListofRainGage);
				// otherwise return nothing
				else
					return null;
			}
		}
		#endregion

		#region Getter/Setter

		[Description("Name")]
		[Category(catGeneral)]
		[Position(1, 1, 1)]
		[Json(true)]
		public string Name
		{
			get { return getVarS("Name"); }
			set {
				if (checkPrimaryKey("Name", value))
					setVar("Name", value);
				else
					showPrimaryKey("Name");
			}
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("X-Coordinate")]
		[Description("X-Coordinate")]
		[Category(catGeneral)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double X
		{
			get { return getVarD("X"); }
			set
			{
				setVar("X", value);
			}
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Y-Coordinate")]
		[Description("Y - Coordinate")]
		[Category(catGeneral)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Y
		{
			get { return getVarD("Y"); }
			set
			{
				setVar("Y", value);
			}
		}
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Description")]
		[Category(catGeneral)]
		public string Description
		{
			get { return getVarS("Description"); }
			set
			{
				setVar("Description", value);
			}
		}
		[Description("Tag")]
		[Category(catGeneral)]
		public string Tag
		{
			get { return getVarS("Tag"); }
			set
			{
				setVar("Tag", value);
			}
		}
		[DisplayName("Rain Gage")]
		[Description("Rain Gage")]
		[Category(catGeneral)]
		[TypeConverter(typeof(objStringConverter))]
		public string RainGage
		{
			// Needs _ListofRainGage to be filled and non-empty, since its first entry is passed as
			// the default.
			get { return getCheckString("RainGage", _ListofRainGage[0]); }
			set { setVar("RainGage", value); }
		}
		[DisplayName("Outlet")]
		[Description("Outlet")]
		[Category(catGeneral)]
		public string Outlet
		{
			get { return getVarS("Outlet"); }
			set
			{
				setVar("Outlet", value);
			}
		}
		[SdM(uSdM.mq, uSdM.ftsq)]
		[Description("Area")]
		[Category(catGeneral)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Area
		{
			get { return getVarD("Area"); }
			set
			{
				setVar("Area", value);
			}
		}
		[SdM(uSdM.cm, uSdM.inch)]
		[Description("Coordinate")]
		[Category("C) Geometria")]
		[Position(0, 1, 0)]
		[Extended(true)]
		[Json(true)]
		public point3D[] Coordinate
		{
			// Read-only; the vertices are changed only through saveCoords.
			get { return loadCoords(0); }
		}
		#endregion

		#region Pubblic overrides

		public override string objectName()
		{
			return "SwmmSubcatchment";
		}

		public override string objectListName()
		{
			return "SwmmSubcatchments";
		}

		public override int csiType()
		{
			return 1004;
		}

		public override int csiParent()
		{
			return 113;
		}

		public override string[] csiParentRelation()
		{
			return new string[] { "$ID", "1" };
		}

		public override int getIcon(int mode)
		{
			return 1207;
		}

		public override string getName()
		{
			return Name;
		}

		public override string getPropKeyName()
		{
			return "Name";
		}

		/// <summary>
		/// Parses x;y;z triples, multiplying each value by 100 and rounding to 6 decimals. For
		/// example, "1;2;0;3;4;0" gives (100,200,0) and (300,400,0). A null or empty string, or
		/// fewer than three fields, gives an empty array.
		/// </summary>
		public override point3D[] loadCoords(int drawmode)
		{
			List<point3D> p = new List<point3D>();
			string str = getVarS("Coordinate");
			if (str != null && !str.Equals(""))
			{
				string[] value = str.Split(';');
				if (value.Length<3)
					return p.ToArray();
				// i indexes the y field of each triple, so value[i-1], value[i] and value[i+1] are
				// x, y and z.
				for (int i = 1; i <= value.Length; i+=3)
				{
					double x = ExtConvert.ToDouble(value[i - 1])*100;
					double y = ExtConvert.ToDouble(value[i])*100;
					double z = ExtConvert.ToDouble(value[i + 1])*100;
					p.Add(new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6)));
				}
			}
			return p.ToArray();
		}

		public override void saveCoords(int drawmode, point3D[] coords)
		{
			// Without a data row nothing is written and coords keeps its old value.
			if (row == null)
				return;
			string str = "";
			// Values are written as given, with no scaling; two points (1,2,0) and (3,4,0) become
			// "1;2;0;3;4;0".
			for (int i = 1; i <= coords.Length; i++)
			{
				if (i > 1)
					str+=";";
				str = str + coords[i-1].x + ";" + coords[i-1].y + ";" + coords[i-1].z;
			}
			setVar("Coordinate", str);
			this.coords = coords;
		}

		public override string getTooltip(csiDrawMode mode)
		{
			// For example, name S1, gage RG1, no description and outlet J1 give "Subcatchment.S1
			// (RG1)" followed by a line "->J1".
			string str = "Subcatchment." + Name + " ("+ RainGage +")";
			if (!Description.Equals(""))
				str = str + "\n" + Description;
			str = str + "\n->" + Outlet;
			return str;
		}

		public override csiRifInfo getRif()
		{
			// Needs map, which is set only by init.
			return map.getChildRif();
		}

		public override csiRifInfo getRif(double x, double y)
		{
			return map.getChildRif(x, y);
		}

		public override csiCheck getCheck(checkMode mode)
		{
			// The duplicate test applies only in insert mode; an empty name is rejected in every
			// mode.
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Name", Name) > 0)
				return csiCheck.getFalse("Name already present");
			else if(Name.Equals(""))
				return csiCheck.getFalse("Name missing");
			else
				return csiCheck.getTrue();
		}

		public static csiSwmmSubcatchment add(csiComponent component, string Name, string RainGage, string Outlet, List<point3D> vertices)
		{
			// Order matters: the row must exist before setters and saveCoords write into it.
			// vertices must not be null, since ToArray is called on it.
			csiSwmmSubcatchment link = new csiSwmmSubcatchment(component);
			link.createDataRow();
			link.setDefault();
			link.Name = Name;
			link.RainGage = RainGage;
			link.Outlet = Outlet;
			link.saveCoords(0, vertices.ToArray());
			component.addNewObject(link);
			return link;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Titles are the dictionary keys, so Add throws if the base already holds one of them.
			Dictionary<string, csiActionCommand> lc = base.getCommands();
			if (lc == null)
				lc = new Dictionary<string, csiActionCommand>();
			csiActionCommand cmd = new csiActionCommand(component, this);
			cmd.cmd = 6;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Proprietà";
			cmd.icon = 14;
			cmd.bCADView = true;
			cmd.bDataListView = true;
			lc.Add(cmd.title, cmd);
			cmd = new csiActionCommand(component, this);
			cmd.cmd = 17;
			cmd.cmd_cad = 6;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Aggiorna";
			cmd.icon = 1087;
			cmd.bCADView = true;
			cmd.bDataEditView = true;
			cmd.drawmode = 1;
			lc.Add(cmd.title, cmd);
			cmd = new csiActionCommand(component, this);
			cmd.cmd = 17;
			cmd.cmd_cad = 15;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Localizza";
			cmd.icon = 10;
			cmd.bDataEditView = true;
			cmd.bDataListView = true;
			lc.Add(cmd.title, cmd);
			return lc;
		}

		//Gestione ExecuteAction
		#region ExecuteAction
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string cmd = component.getCommandKey(getCommands(), action);
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion

		public override bool newGraphObject(csiNewObjectRequest req)
		{
			csiActionCommand cmdNew = new csiActionCommand();
			cmdNew.cmd = 8;
			cmdNew.target = req.cadview;
			// Takes the component's object of this type at index 0, gives it a fresh row and
			// defaults, and sends it as command 8 to the request's view.
			cmdNew.csiObj = component.getObject(csiType(), 0);
			cmdNew.csiObj.createDataRow();
			cmdNew.csiObj.setDefault();
			cmdNew.ot_type = csiType();
			cmdNew.component = component;
			object retNew;
			retNew = component.handleCommand(cmdNew);

			// Returns true only when handleCommand yields null.
			if (retNew != null)
				return false;

			return true;
			}

		public bool setLocation(csiDrawMode mode, double X, double Y, double Z)
		{
			csiObject obj = component.getDrawObject(mode.cadView);
			csiRifInfo rif = null;

			if (mode.drawmode!=2)
			{ 
				rif = getRif(obj);
                if (rif != null)
                {
                    // The view position minus the reference origin, divided by 100; for example, Y
                    // 700 with rif.y 200 stores 5. In drawmode 2 nothing changes.
                    this.X = (X - rif.x) / 100;
                    this.Y = (Y - rif.y) / 100;
                }
			}

			return true;
		}
		#endregion

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			csiShape2D sh = new csiShape2D(this);

			sh.setLink(csiType(), ID);
			sh.setTooltip(getTooltip(mode));
			// Reparses the stored string on every call and refreshes the coords field.
			coords = loadCoords(0);
			if (coords != null)
			{
				// Draws the parsed vertices as a fuchsia polyline; the rif argument is not used.
				sh.setPolyline("//", csiColor.fucsia, coords, true, 0, "");
			}
			else
				return null;
				
			return sh;
		}

		public override void draw(csiDrawMode mode)
		{
			csiObject obj = component.getDrawObject(mode.cadView);
			mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
			string oldlay = mode.cadView.changeLayer(getLayerName(mode));
			
			component.drawReferences(mode, getLink());
			
			// References are drawn in every mode, but the polygon only in drawmode 0; the previous
			// layer is restored afterwards.
			if (mode.drawmode == 0)
			{
			
				csiRifInfo rif = getRif(obj);
				csiShape2D sh = getShape2D(mode, rif);
				if (sh != null)
					sh.draw(mode.cadView);
			}
			mode.cadView.changeLayer(oldlay);
		}
	}
}
