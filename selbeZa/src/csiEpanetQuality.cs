/*
 * Stores water quality settings per network element: initial quality, source strength, time
 * pattern name and source type. add works as an upsert keyed on Element, so importing the same
 * element twice updates one object instead of creating a duplicate. SourceType is edited as a
 * fixed drop-down of EPANET._ListofSourceTypeQuality through the nested converter. TimePattern is
 * picked from the pattern objects through find.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Microsoft.Win32;

namespace selbeZa
{
	public class csiEpanetQuality : csiObject
	{
		public csiEpanetQuality( csiComponent component ) : base( component, 0 ) { }
		public csiEpanetQuality( csiComponent component, int index ) : base( component, index ) { }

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
			return "EpanetQuality";
		}

		public override string objectListName()
		{
			return "EpanetQuality";
		}

		public override int csiType()
		{
			return 1110;
		}

		public override int getIcon( int mode )
		{
			return 270;
		}

		public static csiEpanetQuality add( csiComponent component, string Element, double InitialQuality, double SourceQuality, string TimePattern, string SourceType )
		{
			// Looks up an existing object of type 1110 whose Element equals the given tag; null
			// means none exists yet and a new one is built.
			csiEpanetQuality obj = (csiEpanetQuality)component.getObject( 1110, "Element", Element );
			if ( object.Equals( obj, null ) ) 
			{
				obj = new csiEpanetQuality( component );
				obj.createDataRow();
				obj.setDefault();
				obj.Element = Element;
				obj.InitialQuality = InitialQuality;
				obj.SourceQuality = SourceQuality;
				obj.TimePattern = TimePattern;
				obj.SourceType = SourceType;
				component.addNewObject( obj );
			}
			else
			{
				// An incoming InitialQuality of 0 leaves the stored value alone, so a later call
				// that carries only source data does not wipe an earlier initial value. The three
				// source fields are always overwritten, even with zero or empty values.
				if ( InitialQuality != 0 ) obj.InitialQuality = InitialQuality;
				obj.SourceQuality = SourceQuality;
				obj.TimePattern = TimePattern;
				obj.SourceType = SourceType;
			}
			return obj;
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

		[DisplayName( "Initial Quality" )]
		[Description( "Initial Quality" )]
		[Category( "A) Generale" )]
		public double InitialQuality
		{
			get { return getVarD( "InitialQuality" ); }
			set { setVar( "InitialQuality", value); }
		}

		[DisplayName( "Source Quality" )]
		[Description( "Source Quality" )]
		[Category( "A) Generale" )]
		public double SourceQuality
		{
			get { return getVarD( "SourceQuality" ); }
			set { setVar( "SourceQuality", value); }
		}

		[Editor( typeof( edsFindObjectEditor ), typeof( UITypeEditor ) )]
		[DisplayName( "Time Pattern" )]
		[Description( "Time Pattern" )]
		[Category( "A) Generale" )]
		public string TimePattern
		{
			get { return getVarS( "TimePattern" ); }
			set { setVar( "TimePattern", value); }
		}

		[TypeConverter( typeof( csiEpanetQuality.objStringConverter ) )]
		[DisplayName( "Source Type" )]
		[Description( "Source Type" )]
		[Category( "A) Generale" )]
		public string SourceType
		{
			// Reads the stored value through getCheckString, passing the first entry of the source
			// type list as the fallback.
			get { return getCheckString( "SourceType", EPANET._ListofSourceTypeQuality[0] ); }
			set { setVar( "SourceType", value); }
		}

		public override string find( object sender, string varname, string value )
		{
			if ( varname.Equals( "Element" ) )
			{
				return value;
			}
			else if ( varname.Equals( "TimePattern" ) )
			{
				// Opens a list of type 1111 objects; if nothing is chosen, the current value is
				// returned.
				csiEpanetPattern pattern = (csiEpanetPattern)( csiActionCommand.SelectByListEditor( component, this, "Seleziona pattern", 1111, "", true ) );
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
			/// <summary>
			/// Because the standard values are exclusive, the grid shows a closed list and only
			/// entries of EPANET._ListofSourceTypeQuality can be picked. Properties other than
			/// SourceType get no list.
			/// </summary>
			public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
			{
				if ( context.PropertyDescriptor.Name.Equals( "SourceType" ) ) return new TypeConverter.StandardValuesCollection( EPANET._ListofSourceTypeQuality );
				else return null;
			}
		}



	}
}
