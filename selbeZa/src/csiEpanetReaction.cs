/*
 * Holds a reaction coefficient that links a network element name to a reaction type and a numeric
 * value, storing each field through the base object's named variables. The static add method
 * reuses the existing record for an element or builds, fills and registers a new one. A nested
 * converter limits Type in the property grid to the reaction-type list.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	public class csiEpanetReaction: csiObject
	{
		public csiEpanetReaction(csiComponent component) : base(component, 0) { }
		public csiEpanetReaction(csiComponent component, int index) : base(component, index) { }

		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
			base.init();
		}

		public override string objectName() { return "EpanetReaction"; }

		public override string objectListName() { return "EpanetReactions"; }

		public override int csiType() { return (int)csiObject.csiTypeEnum.csiEpanetReaction; }

		public override int getIcon(int mode) { return 270; }

		public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

		public static csiEpanetReaction add(csiComponent component, string Element, string Type, double Coefficient)
		{
			// Lookup is keyed on Element alone, so for an element already present the existing
			// record is returned and the Type and Coefficient arguments are not applied.
			csiEpanetReaction obj = (csiEpanetReaction)component.getObject((int)csiObject.csiTypeEnum.csiEpanetReaction, "Element", Element);
			if (Object.Equals(obj, null))
			{
				obj = new csiEpanetReaction(component);
				// The data row is created before defaults and field values are written, and the
				// object is registered with the component only after it is filled.
				obj.createDataRow();
				obj.setDefault();

				obj.Element = Element;
				obj.Type = Type;
				obj.Coefficient = Coefficient;

				component.addNewObject(obj);
			}

			return obj;
		}

		#region getter e setter

		[Editor(typeof(selbeZa.edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Element")]
		[Description("Element")]
		[Category("A) Generale")]
		public String Element { get { return getVarS("Element"); } set { setVar("Element", value); } }

		[TypeConverter(typeof(objStringConverter))]
		[DisplayName("Type")]
		[Description("Coefficient Type")]
		[Category("A) Generale")]
		public string Type { get { return getCheckString("Type", selbeZa.EPANET._ListofReactionType[0]); } set { setVar("Type", value); } }

		[DisplayName("Coefficient")]
		[Description("Coefficient value")]
		[Category("A) Generale")]
		public double Coefficient { get { return getVarD("Coefficient"); } set { setVar("Coefficient", value); } }

		#endregion

		public override String find(object sender, string varname, string value)
		{
			if (varname.Equals("Element"))
				return value;
			return value;
		}

		#region Converters

		//Type
		public class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

			/// <summary>
			/// Exclusive values make the grid offer only a drop-down of the listed types, with no
			/// free text.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only the Type property gets the list; any other property using this converter
				// gets null.
				if (context.PropertyDescriptor.Name.Equals("Type"))
					return new TypeConverter.StandardValuesCollection(selbeZa.EPANET._ListofReactionType);
				else
					return null;
			}
		}
		#endregion
	}
}
