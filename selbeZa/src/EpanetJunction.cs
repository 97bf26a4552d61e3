using System;
using System.Collections.Generic;
using System.Drawing.Design;
using ComponentModel = System.ComponentModel;
using Newtonsoft.Json;
using System.Linq;

namespace selbeZa
{
	/// <summary>
	///   Class EpanetJunction
	/// </summary>
	public class csiEpanetJunction : csiEpanetNode
	{
		/// <summary>
		///   Constructs an object managed by multi component csiComponent.
		/// </summary>
		/// <param name="component">An Epanet csiComponent that must manage the object.</param>
		public csiEpanetJunction(csiComponent component) : base(component) { }

		/// <summary>
		///    Constructs an object managed by multi component csiComponent.
		///    The object must existsn in the components's database, as specified by the object index,----
		/// </summary>
		/// <param name="component">An Epanet csiComponent that must manage the object.</param>
		/// <param name="index">The index of the row corresponding to the object in the database.</param>
		public csiEpanetJunction(csiComponent component, int index) : base(component, index) { init(); }

		/// <summary>
		///   Set to defaults all properties of the object.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
		}

		/// <summary>
		///   Initialize the fieldResultFields of the object.
		/// </summary>
		public override void init()
		{
			base.init();
		}

		/// <summary>
		///   Get the str type id as a string.
		/// </summary>
		/// <returns>
		///   "EpanetJunction"
		/// </returns>
		public override string objectName()
		{
			return "EpanetJunction";
		}

		/// <summary>
		///   Get the list str type id as a string.
		/// </summary>
		/// <returns>
		///   "EpanetJunctions"
		/// </returns>
		public override string objectListName()
		{
			return "EpanetJunctions";
		}

		/// <summary>
		///   Get the csi type id as an integer.
		/// </summary>
		/// <returns>
		///  The type id of a junction.
		/// </returns>
		public override int csiType()
		{
			return 1101;
		}


		/// <summary>
		///   Get the n-th icon id of the object.
		/// </summary>
		/// <param name="mode">Index of the icon look for.</param>
		/// <returns>
		///   Integer id of icon.
		/// </returns>
		public override int getIcon(int mode)
		{
			return 1239;
		}

		/// <summary>
		///   Get the tooltip of the object.
		/// </summary>
		/// <returns>
		///   String to be used as tooltip of the object.
		/// </returns>
		public override string getTooltip(csiDrawMode mode)
		{
			string s = "Junction." + Name;
			s += "\nElevation: " + Elevation.ToString("0.##");
			if (BaseDemand != 0)
			{
				s += "\nDemand: " + BaseDemand.ToString("0.##");
				if (!DemandPattern.Equals("")) s += " Pattern: " + DemandPattern;
			}
			s += "\nHead: " + TotalHead.ToString("0.##");
			return s;
		}

		/// <summary>
		///   Set the z coordinate of the object in the model.
		/// </summary>
		/// <param name="z">new z coordinate.</param>
		public override void setZ(double z)
		{
			Elevation = z;
		}

		/// <summary>
		///   Get the z coordinate.
		/// </summary>
		/// <returns>the z coordinate of the object.</returns>
		public override double getZ()
		{
			return Elevation;
		}

		/// <summary>
		///   Get the name of the properties that must be hide when editing the object in property grid.
		/// </summary>
		/// <returns>A string vector containing the name of the properties to hide.</returns>
		public override string[] getHideProperties()
		{
			List<string> hidenList = new List<string>(base.getHideProperties());
			hidenList.AddRange(new string[] { "EmitterCoeff", "Quality" });
			return hidenList.ToArray();
		}

		/// <summary>
		///   Get list of object you can add, when the mouse if over this object.
		/// </summary>
		public override string[] getNewObjectList()
		{
			return new string[] { "Make with demand" };
		}

		/// <summary>
		///   Add a new EpanetJunction the model in the active Epanet component.
		/// </summary>
		/// <param name="component">An Epanet csiComponent that must manage the new object.</param>
		/// <returns>The new object.</returns>
		public static csiEpanetJunction add(csiComponent component, string Name, double X, double Y, string Description, string Tag, double Elevation, double BaseDemand, string DemandPattern, double EmitterCoeff)
		{
			csiEpanetJunction obj = new csiEpanetJunction(component);
			obj.createDataRow();
			obj.setDefault();									// set the defaults
			obj.Name = Name;									// name
			obj.X = X;											// X (m)
			obj.Y = Y;											// Y (m)
			obj.Description = Description;						// Description
			obj.Tag = Tag;										// Tag
			obj.Elevation = Elevation;							// Elevation (m)
			obj.BaseDemand = BaseDemand;						// Base demand
			obj.DemandPattern = DemandPattern;					// Demand pattern
			obj.EmitterCoeff = EmitterCoeff;					// Emitter coefficient

			component.addNewObject(obj);

			return obj;																		// return the object	
		}

		/// <summary>
		///   This function is called once the object has been attached in graph area and it has become visible.
		/// </summary>
		/// <param name="req">The csiObject.csiNewObjectRequest passed by projectDrawBox.OnMouseDown.</param>
		public override void onAfterGraphCreate(csiNewObjectRequest req)
		{
			if (req.query != null && req.query.Equals("Make with demand"))
			{
				string val = ExtConvert.ToString(BaseDemand);
				val = csiActionCommand.getInputNumber(component, this, "Base demand", "", val, 250);
				if (!val.Equals("")) BaseDemand = ExtConvert.ToDouble(val);
			}
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			var cc = base.getCommands();
			if (Object.Equals(cc, null)) cc = new Dictionary<string, csiActionCommand>();

			csiActionCommand act = new csiActionCommand(component, this);
			act.cmd = 1;
			act.bRO = true;
			act.ot_type = csiType();
			act.objID = ID;
			act.mode = 1;
			act.title = "Geometria";
			act.menu_group = "Tabelle";
			act.icon = 1239;
			act.bDataListView = true;
			act.bListAction = true;
			act.bNoObjAction = true;
			cc.Add(act.title, act);

			act = new csiActionCommand(component, this);
			act.cmd = 1;
			act.bRO = true;
			act.ot_type = csiType();
			act.objID = ID;
			act.mode = 2;
			act.title = "Verifiche";
			act.menu_group = "Tabelle";
			act.icon = 267;
			act.bDataListView = true;
			act.bListAction = true;
			act.bNoObjAction = true;
			cc.Add(act.title, act);

			return cc;
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				if (ac.mode <= 1)
					ac.columns = "Name;X;Y;Elevation;BaseDemand;DemandPattern";
				else if (ac.mode == 2)
					ac.columns = "Name;X;Y;Elevation;BaseDemand;DemandPattern;ActualDemand;TotalHead;Pressure";
			}
			return ac;
		}

		public override string[] getChartList()
		{
			return new string[] { "Demand", "Head", "Pressure" };
		}

		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData retData = null;
			if (mode.mode == 1) retData = component.getSimulChartData(mode, this, "ActualDemand");
			else if (mode.mode == 2) retData = component.getSimulChartData(mode, this, "TotalHead");
			else if (mode.mode == 3) retData = component.getSimulChartData(mode, this, "Pressure");
			return retData;
		}

		public override string find(object sender, string varname, string value)
		{
			if (varname.EndsWith("DemandPattern"))
			{
				var obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona pattern", 1111, "", true);
				if (obj != null)
					return obj.getVarS("Name");
				else
					return value;
			}
			else
				return base.find(sender, varname, value);
		}

		#region properties

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[ComponentModel.DisplayName("Elevation"), ComponentModel.Description("Elevation"), ComponentModel.Category("A) General")]
		[ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double Elevation
		{
			get { return getVarD("Elevation"); }
			set { setVar("Elevation", value); }
		}

		[ComponentModel.DisplayName("Base Demand"), ComponentModel.Description("Base Demand"), ComponentModel.Category("A) General")]
		[ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double BaseDemand
		{
			get { return getVarD("BaseDemand"); }
			set { setVar("BaseDemand", value); }
		}

		[ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[ComponentModel.DisplayName("Demand Pattern"), ComponentModel.Description("Demand Pattern"), ComponentModel.Category("A) General")]
		public string DemandPattern
		{
			get { return getVarS("DemandPattern"); }
			set { setVar("DemandPattern", value); }
		}

		[ComponentModel.DisplayName("Emitter Coeff"), ComponentModel.Description("Emitter Coeff"), ComponentModel.Category("A) General")]
		[ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double EmitterCoeff
		{
			get { return getVarD("EmitterCoeff"); }
			set { setVar("EmitterCoeff", value); }
		}

		[ComponentModel.DisplayName("Actual Demand"), ComponentModel.Description("Actual Demand"), ComponentModel.Category("B) Results")]
		public double ActualDemand
		{
			get { return getVarD("ActualDemand"); }
		}

		[ComponentModel.DisplayName("Total Head"), ComponentModel.Description("Total Head"), ComponentModel.Category("B) Results")]
		public double TotalHead
		{
			get { return getVarD("TotalHead"); }
		}

		#endregion
	}
}
