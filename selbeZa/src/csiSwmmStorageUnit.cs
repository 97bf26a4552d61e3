/*
 * Storage unit node, built on csiSwmmNode, that adds an invert elevation, maximum and initial
 * depths and a storage curve definition, each kept as a named variable. StorageCurve chooses
 * between two forms. With "FUNCTIONAL", getHideProperties hides Curve and leaves Coefficient,
 * Esponent and Costant visible; with any other value it hides those three and leaves Curve. find
 * picks the curve from csiCurveTab objects, and add builds a filled unit in one call.
 */
#region Using

using System;
using System.ComponentModel;
using System.Collections.Generic;

#endregion

namespace selbeZa
{
	public class csiSwmmStorageUnit : csiSwmmNode
	{
		/// <summary>
		/// Reuses the inherited category name so these properties group with the base node fields.
		/// </summary>
		private const string catGenerale = catGeneral;
		#region Constructors
		/// <summary>
		/// Does not call init; add relies on createDataRow and setDefault instead.
		/// </summary>
		public csiSwmmStorageUnit(csiComponent component) : base(component) { }

		public csiSwmmStorageUnit(csiComponent component, int index) : base(component, index)
		{ 
			init();
		}

		public csiSwmmStorageUnit(csiComponent component, int index, bool bInit) : base(component, index)
		{ 
			if (bInit) init();
		}
		#endregion

		#region Public non override
		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
			base.init();
		}
		#endregion

		#region Public Static
		/// <summary>
		/// The first entry, "FUNCTIONAL", is passed as the StorageCurve default.
		/// </summary>
		public static string[] _ListofStorageCurve = {
			"FUNCTIONAL", "TABULAR" };
		#endregion

		#region Public Override

		public override string objectName()
		{
			return "SwmmStorageUnit";
		}

		public override string objectListName()
		{
			return "SwmmStorageUnits";
		}

		public override int csiType()
		{
			// Type code 1009 identifies storage units to the component.
			return 1009;
		}

		public override int getIcon(int mode)
		{
			return 1242;
		}

		public override string getTooltip(csiDrawMode mode)
		{
			return "Storage." + Name;
		}

		//Gestione ExecuteAction
		#region ExecuteAction
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion

		#region DataEditor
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
				// Only StorageCurve gets a list; other properties using this converter get null.
				if (context.PropertyDescriptor.Name.Equals("StorageCurve"))
					return new StandardValuesCollection(_ListofStorageCurve);
				// otherwise return nothing.
				else
					return null;
			}
		}
		#endregion 

		public override string[] getHideProperties()
		{
			// Copies the base list so inherited entries stay hidden. The comparison is exact and
			// case-sensitive, so "TABULAR" or any other value hides the three functional fields.
			List<string> l = new List<string>(base.getHideProperties());
			if (StorageCurve.Equals("FUNCTIONAL"))
				l.AddRange(new string[] {"Curve"});
			else
				l.AddRange(new string[] {"Coefficient", "Esponent", "Costant"});
			return l.ToArray();
		}

		public override string find(object sender, string varname, string value)
		{
			// EndsWith matches both "Curve" and "StorageCurve", so either opens the csiCurveTab
			// picker. The chosen curve's Nome is returned, and on cancel the previous value is
			// kept.
			if (varname.EndsWith("Curve"))
			{
				csiCurveTab curva = (csiCurveTab)(csiActionCommand.SelectByListEditor(component, this, "Seleziona curva", (int)csiTypes.CurveTab, "", true));
				if (curva != null)
					return curva.Nome;
				else
					return value;
			}
			
			// Other variables go to the node's own lookup.
			return base.find(sender, varname, value);
		}
		#endregion

		#region Pubblic Static
		public static csiSwmmStorageUnit add(csiComponent component, string Name, double X, double Y, string Description, string Tag)
		{
			// The row is created before any setter writes, and setDefault runs before the
			// arguments so they override the defaults. The unit is registered last.
			csiSwmmStorageUnit storeunit = new csiSwmmStorageUnit(component);
			storeunit.createDataRow();
			storeunit.setDefault();
			storeunit.Name = Name;
			storeunit.X = X;
			storeunit.Y = Y;
			storeunit.Description = Description;
			storeunit.Tag = Tag;
			component.addNewObject(storeunit);
			return storeunit;
		}
		#endregion

		#region Getter/Setter
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Invert El.")]
		[Description("Invert Elevation")]
		[Category(catGenerale)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double InvertEl
		{
			get { return getVarD("InvertEl"); }
			set
			{
				setVar("InvertEl", value);
			}
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Max. Depth")]
		[Description("Max. Depth")]
		[Category(catGenerale)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double MaxDepth
		{
			get { return getVarD("MaxDepth"); }
			set
			{
				setVar("MaxDepth", value);
			}
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Initial Depth")]
		[Description("Initial Depth")]
		[Category(catGenerale)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double InitialDepth
		{
			get { return getVarD("InitialDepth"); }
			set
			{
				setVar("InitialDepth", value);
			}
		}
		[DisplayName("Storage curve")]
		[Description("Storage curve")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string StorageCurve
		{
			get { return getCheckString("StorageCurve", _ListofStorageCurve[0]); }
			set { setVar("StorageCurve", value); }
		}
		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Curve")]
		[Description("Pump Curve")]
		[Category(catGenerale)]
		public string Curve
		{
			get { return getVarS("Curve"); }
			set { setVar("Curve", value); }
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Coefficient")]
		[Description("Coefficient")]
		[Category(catGenerale)]
		public double Coefficient
		{
			get { return getVarD("Coefficient"); }
			set
			{
				setVar("Coefficient", value);
			}
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Esponent")]
		[Description("Esponent")]
		[Category(catGenerale)]
		public double Esponent
		{
			get { return getVarD("Esponent"); }
			set
			{
				setVar("Esponent", value);
			}
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Costant")]
		[Description("Costant")]
		[Category(catGenerale)]
		public double Costant
		{
			get { return getVarD("Costant"); }
			set
			{
				setVar("Costant", value);
			}
		}
		#endregion
	}
}
