/*
 * Represents a rain gage as a named record in the component's data store. Each property reads or
 * writes a named variable through getVarS, getVarD and setVar, and Name acts as the primary key,
 * checked when it is set and again in getCheck on insert. init caches the territory object whose
 * child reference getRif and setLocation use to turn view positions into the stored X and Y.
 * objStringConverter fills two dropdowns, from SWMM._ListofRainFormat and from the static
 * _ListofDataSourceType. Drawing puts a circle at X,Y on the object's own layer and then switches
 * back to the previous layer, and getCommands supplies the context actions.
 */
#region Using

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

#endregion

namespace selbeZa
{
	public class csiSwmmRainGage : csiObject
	{

		#region Constructors 
		/// <summary>
		/// Does not call init, so map stays null until init runs; add uses this form and fills the
		/// object through createDataRow and setDefault instead.
		/// </summary>
		public csiSwmmRainGage(csiComponent component) : base(component) 
		{ 
		}

		public csiSwmmRainGage(csiComponent component, int index) : base(component, index)
		{ 
			init();
		}

		/// <summary>
		/// With bInit false, map is left unset until the caller runs init itself.
		/// </summary>
		public csiSwmmRainGage(csiComponent component, int index, bool bInit) : base(component, index)
		{ 
			if (bInit) init();
		}
		#endregion

		#region Protected
		private csiTerritorio map = null;
		#endregion

		#region Public Override Const
		private const string catGenerale						= "A) General";
		#endregion

		#region Public non override
		public override void setDefault() 
		{
			base.setDefault();
			// Assigned through the Name property, so the primary-key check in the setter also runs
			// on the generated name.
			Name = component.getNextName(csiType(), "Name", "");
		}

		public override void init() 
		{
			base.init();
			// Caches the territory object at index 1; getRif and setLocation dereference this
			// field, so they need init to have run first.
			map = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
		}
		#endregion
		
		#region Public Override

		/// <summary>
		/// Gives the property grid fixed dropdowns. Because the values are exclusive, only listed
		/// entries can be picked, and the edited property is recognised by its name.
		/// </summary>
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
				// Any other property using this converter gets null, so it has no standard list.
				if (context.PropertyDescriptor.Name.Equals("RainFormat"))
					return new StandardValuesCollection(SWMM._ListofRainFormat);
				else if (context.PropertyDescriptor.Name.Equals("DataSourceType"))
					return new StandardValuesCollection(_ListofDataSourceType);
				// otherwise return nothing
				else
					return null;
			}
		}
		#endregion

		#region Getter/Setter

		[Description("Name")]
		[Category(catGenerale)]
		[Position(1, 1, 1)]
		[Json(true)]
		public string Name
		{
			get { return getVarS("Name"); }
			set
			{
				// A rejected key leaves the stored name unchanged and shows the primary-key
				// message instead.
				if (checkPrimaryKey("Name", value))
					setVar("Name", value);
				else
					showPrimaryKey("Name");
			}
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("X-Coordinate")]
		[Description("X-Coordinate")]
		[Category(catGenerale)]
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
		[Category(catGenerale)]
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
		[Category(catGenerale)]
		public string Description
		{
			get { return getVarS("Description"); }
			set
			{
				setVar("Description", value);
			}
		}
		[Description("Tag")]
		[Category(catGenerale)]
		public string Tag
		{
			get { return getVarS("Tag"); }
			set
			{
				setVar("Tag", value);
			}
		}
		[DisplayName("Rain Format")]
		[Description("Type of rainfall data recorder at rain gage")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string RainFormat
		{
			// The first entry of SWMM._ListofRainFormat is passed to getCheckString as the default
			// value.
			get { return getCheckString("RainFormat", SWMM._ListofRainFormat[0]); }
			set { setVar("RainFormat", value); }
		}
		[DisplayName("Data source")]
		[Description("Tipologia di sorgente dati per la definizione della pioggia")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string DataSourceType
		{
			// The first entry, "Time series", is passed as the default data source.
			get { return getCheckString("DataSourceType", _ListofDataSourceType[0]); }
			set { setVar("DataSourceType", value); }
		}
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Time serie")]
		[Description("Punta ad una time serie memorizzata")]
		[Category(catGenerale)]
		public string TimeSerie
		{
			get { return getVarS("TimeSerie"); }
			set { setVar("TimeSerie", value); }
		}
		#endregion

		#region Pubblic overrides

		public override string objectName()
		{
			return "SwmmRainGage";
		}

		public override string objectListName()
		{
			return "SwmmRainGages";
		}

		public override int csiType()
		{
			// Type code 1003 is also what csiSwmmSubcatchment.init uses to collect rain gage names
			// for its RainGage dropdown, so changing it breaks that list.
			return 1003;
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
			return 1180;
		}

		public override string getName()
		{
			return Name;
		}

		public override string getPropKeyName()
		{
			return "Name";
		}

		public override string getTooltip(csiDrawMode mode)
		{
			// For example, Name "RG1" gives "SwmmRainGage.RG1".
			return objectName() + "." + Name;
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
			// The duplicate test applies only in insert mode, where a count above zero means this
			// type already has a row with this name. An empty name is rejected in every mode.
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Name", Name) > 0)
				return csiCheck.getFalse("Name already present");
			else if(Name.Equals(""))
				return csiCheck.getFalse("Name missing");
			else
				return csiCheck.getTrue();
		}

		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("TimeSerie"))
			{
				// Opens a list editor over objects of type 1015 and returns the chosen object's
				// Name. On cancel (null) the field is cleared to an empty string, not kept.
				csiSwmmTimeSeries timeserie = (csiSwmmTimeSeries)(csiActionCommand.SelectByListEditor(component, this, "Seleziona una time serie:", 1015, "", true));
				if (timeserie != null)
					return timeserie.Name;
				else
					return "";
			}
			// Any other variable keeps its current value.
			return value;
		}

		public static csiSwmmRainGage add(csiComponent component, string Name)
		{
			// Order matters: the row must exist before setDefault and the Name setter write into
			// it, and the object is registered with the component only after it is filled.
			csiSwmmRainGage rain = new csiSwmmRainGage(component);
			rain.createDataRow();
			rain.setDefault();
			rain.Name = Name;
			component.addNewObject(rain);
			return rain;
		}

		public override bool newGraphObject(csiNewObjectRequest req)
		{
			csiActionCommand cmdNew = new csiActionCommand();
			cmdNew.cmd = 8;
			cmdNew.target = req.cadview;
			// Takes the component's object of this type at index 0, gives it a fresh row and
			// defaults, and sends it as command 8 targeting the request's view.
			cmdNew.csiObj = component.getObject(csiType(), 0);
			cmdNew.csiObj.createDataRow();
			cmdNew.csiObj.setDefault();
			cmdNew.ot_type = csiType();
			cmdNew.component = component;
			object retNew;
			retNew = component.handleCommand(cmdNew);

			// Returns true only when handleCommand yields null; any non-null result gives false.
			if (retNew != null)
				return false;

			return true;
			}

		public bool setLocation(csiDrawMode mode, double X, double Y, double Z)
		{
			csiObject obj = component.getDrawObject(mode.cadView);
			csiRifInfo rif = null;

			// In drawmode 2 X and Y are left unchanged; the method reports true in every case.
			if (mode.drawmode!=2)
			{ 
				rif = getRif(obj);
                if (rif != null)
                {
                    // The parameters X and Y shadow the properties, hence this.X. The view
                    // position is offset by the reference origin and divided by 100; for example,
                    // X 1250 with rif.x 250 stores 10.
                    this.X = (X - rif.x) / 100;
                    this.Y = (Y - rif.y) / 100;
                }
			}

			return true;
		}

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			csiShape2D sh = new csiShape2D(this);

			sh.setLink(csiType(), ID);
			sh.setTooltip(getTooltip(mode));

			// A circle of radius 10 at the stored X,Y; the rif argument is not used here.
			sh.addCircle(X, Y, 10, PenStyle.solid, "RainGage", csiColor.fucsia);
			
			return sh;
		}

		public override void draw(csiDrawMode mode)
		{
			csiObject obj = component.getDrawObject(mode.cadView);
			// The layer switch is undone at the end, so later drawing lands on the previous layer
			// again.
			mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
			string oldlay = mode.cadView.changeLayer(getLayerName(mode));
			
			component.drawReferences(mode, getLink());
			
			// References are drawn in every mode, but the shape only in drawmode 0.
			if (mode.drawmode == 0)
			{
			
				csiRifInfo rif = getRif(obj);
				csiShape2D sh = getShape2D(mode, rif);
				if (sh != null)
					sh.draw(mode.cadView);
			}
			mode.cadView.changeLayer(oldlay);
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Extends the base command set. Titles are the dictionary keys, so Add throws if the
			// base already holds one of the titles used here.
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
			// This entry is command 17 with CAD sub-command 6 and drawmode 1; the next one,
			// "Localizza", uses CAD sub-command 15.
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
		#endregion
		#region Pubblic static

		/// <summary>
		/// Shared by every instance and read by objStringConverter; its first entry is the
		/// DataSourceType default.
		/// </summary>
		public static string[] _ListofDataSourceType = {"Time series", "Legge di pioggia", "file"};

		#endregion
	}
}
