/*
 * Links a network element to the name of a pattern that drives its head over time. Unlike the
 * pattern and demand save methods, save builds no new model entries and clears nothing. It looks
 * up each stored element's node and, only where that node is a reservoir in the model, sets that
 * reservoir's Pattern property. Pattern names are picked from the list of pattern objects through
 * find.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Microsoft.Win32;

namespace selbeZa
{
	public class csiEpanetHead : csiObject
	{
		public csiEpanetHead( csiComponent component ) : base( component, 0 ) { }
		public csiEpanetHead( csiComponent component, int index ) : base( component, index ) { }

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
			return "EpanetHead";
		}

		public override string objectListName()
		{
			return "EpanetHeads";
		}

		public override int csiType()
		{
			return 1115;
		}

		public override int getIcon( int mode )
		{
			return 1136;
		}

		public override csiCheck getCheck( csiObject.checkMode mode )
		{
			return csiCheck.getTrue();
		}


		/// <summary>
		/// The data row must exist before setDefault and the setters write to it; the object is
		/// registered with the component only once both fields are set.
		/// </summary>
		public static csiEpanetHead add( csiComponent component, string Element, string HeadPattern )
		{
			csiEpanetHead obj = new csiEpanetHead( component );
			obj.createDataRow();
			obj.setDefault();
			obj.Element = Element;
			obj.HeadPattern = HeadPattern;
			component.addNewObject( obj );
			return obj;
		}

		/// <summary>
		/// Reservoirs with no stored head object keep whatever Pattern they already had. Elements
		/// that resolve to no node, or to a node that is not a reservoir, are skipped with no
		/// message. If two head objects name the same reservoir, the later one in getObjects order
		/// wins.
		/// </summary>
		public static void save( csiComponent component, EPANET epanet )
		{
			csiObject [] objs = component.getObjects( 1115 );
			if ( objs != null )
			{
				foreach ( csiObject obj in objs )
				{
					csiEpanetHead head = (csiEpanetHead)obj;
					string node = epanet.findIDNodeByTag( head.Element );
					if ( !node.Equals( "" ) )
					{
						EPANET.Reservoir reservoir = epanet.findReservoir( node );
						if ( reservoir != null ) reservoir.Pattern = head.HeadPattern;
					}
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

		[Editor( typeof( edsFindObjectEditor ), typeof( UITypeEditor ) )]
		[DisplayName( "Head Pattern" )]
		[Description( "Head Pattern" )]
		[Category( "A) Generale" )]
		public string HeadPattern
		{
			get { return getVarS( "HeadPattern" ); }
			set { setVar( "HeadPattern", value); }
		}

		/// <summary>
		/// Only HeadPattern opens a selection over objects of type 1111. A cancelled choice keeps
		/// the current value, and Element is returned as given.
		/// </summary>
		public override string find( object sender, string varname, string value )
		{
			if ( varname.Equals( "Element" ) )
			{
				return value;
			}
			else if ( varname.Equals( "HeadPattern" ) )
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
