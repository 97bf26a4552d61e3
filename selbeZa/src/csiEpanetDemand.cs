/*
 * Stores one consumption entry per network element, holding the element tag, base amount, pattern
 * name and category, and rebuilds the model's demand list from these entries. add creates and
 * registers one entry. save clears epanet.demands and adds one model demand for each stored entry
 * whose element tag resolves to a node ID. find supplies the values for the property grid's lookup
 * editors, and for the pattern field it opens a list of pattern objects.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Microsoft.Win32;

namespace selbeZa
{
	public class csiEpanetDemand : csiObject
	{
		public csiEpanetDemand( csiComponent component ) : base( component, 0 ) { }
		public csiEpanetDemand( csiComponent component, int index ) : base( component, index ) { }

		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
			base.init();
		}

		public override string objectName()
		{
			return "EpanetDemand";
		}

		public override string objectListName()
		{
			return "EpanetDemands";
		}

		public override int csiType()
		{
			return 1109;
		}

		public override int getIcon( int mode )
		{
			return 1204;
		}

		public override csiCheck getCheck( csiObject.checkMode mode )
		{
			return csiCheck.getTrue();
		}


		/// <summary>
		/// The data row is created before setDefault and the setters run, and the object is
		/// registered with the component last.
		/// </summary>
		public static csiEpanetDemand add( csiComponent component, string Element, double BaseDemand, string DemandPattern, string Category )
		{
			csiEpanetDemand obj = new csiEpanetDemand( component );
			obj.createDataRow();
			obj.setDefault();
			obj.Element = Element;
			obj.BaseDemand = BaseDemand;
			obj.DemandPattern = DemandPattern;
			obj.Category = Category;
			component.addNewObject( obj );
			return obj;
		}

		/// <summary>
		/// The list is cleared first, so save replaces rather than appends. An entry whose Element
		/// tag findIDNodeByTag turns into an empty string is left out with no message. Each model
		/// demand gets the resolved node ID, not the stored tag.
		/// </summary>
		public static void save( csiComponent component, EPANET epanet )
		{
			epanet.demands.Clear();
			csiObject [] objs = component.getObjects( 1109 );
			if ( objs != null )
			{
				foreach ( csiObject obj in objs )
				{
					csiEpanetDemand demand = (csiEpanetDemand)obj;
					string node = epanet.findIDNodeByTag( demand.Element );
					if ( !node.Equals( "" ) )
						epanet.demands.Add( new EPANET.Demand( node, demand.BaseDemand, demand.DemandPattern, demand.Category ) );
				}
			}
		}

		[Editor( typeof( edsFindObjectEditor ), typeof( UITypeEditor ) )]
		[DisplayName( "Element" )]
		[Description( "Element" )]
		[Category( "A) Generale" )]
		public string Element
		{
			get { return getVarS( "Element" ); }
			set { setVar( "Element", value); }
		}

		[DisplayName( "Base Demand" )]
		[Description( "Base Demand" )]
		[Category( "A) Generale" )]
		public double BaseDemand
		{
			get { return getVarD( "BaseDemand" ); }
			set { setVar( "BaseDemand", value); }
		}

		[Editor( typeof( edsFindObjectEditor ), typeof( UITypeEditor ) )]
		[DisplayName( "Demand Pattern" )]
		[Description( "Demand Pattern" )]
		[Category( "A) Generale" )]
		public string DemandPattern
		{
			get { return getVarS( "DemandPattern" ); }
			set { setVar( "DemandPattern", value); }
		}

		[DisplayName( "Category" )]
		[Description( "Category" )]
		[Category( "A) Generale" )]
		public string Category
		{
			get { return getVarS( "Category" ); }
			set { setVar( "Category", value); }
		}

		/// <summary>
		/// Element comes back unchanged. DemandPattern opens a list of objects of type 1111 and
		/// returns the chosen pattern's name, keeping the current value if nothing is chosen. Any
		/// other field keeps its value.
		/// </summary>
		public override string find( object sender, string varname, string value )
		{
			if ( varname.Equals( "Element" ) )
			{
				return value;
			}
			else if ( varname.Equals( "DemandPattern" ) )
			{
				csiEpanetPattern pattern = (csiEpanetPattern)(csiActionCommand.SelectByListEditor( component, this, "Seleziona pattern", 1111, "", true ) );
				if ( !object.Equals( pattern, null ) ) return pattern.Name;
				else return value;
			}
			else return value;
		}

		public class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
			{
				return true;
			}
			public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
			{
				return true;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
			{
				return null;
			}
		}



	}
}
