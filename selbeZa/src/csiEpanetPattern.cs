/*
 * Holds named multiplier profiles as semicolon-separated number strings and moves them between the
 * component's object store and the EPANET model. fill joins consecutive imported pattern rows that
 * share an ID into one object through add. save clears the model's pattern list and splits each
 * object's string back into rows of six values. The type code 1111 returned by csiType is the
 * key save passes to getObjects, and the key the demand, head and quality objects use to list
 * patterns for selection, so these must stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Globalization;
using Microsoft.Win32;

namespace selbeZa
{
	public class csiEpanetPattern : csiObject
	{
		public csiEpanetPattern( csiComponent component ) : base( component, 0 ) { }
		public csiEpanetPattern( csiComponent component, int index ) : base( component, index ) { }
		public csiEpanetPattern( csiComponent component, int index, bool bInit ) : base( component, index ) { }

		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
			base.init();
			// An empty name gets the next free name for this type from the component. An empty
			// Parameters gets a default profile of 24 values, so a new pattern is never saved
			// blank.
			if ( Name.Equals( "" ) ) Name = component.getNextName( csiType(), "Name", "" );
			if ( Parameters.Equals( "" ) ) Parameters = "0.1;0.2;0.2;0.2;0.3;0.5;0.6;0.1;1.2;1.1;1.2;0.7;0.6;0.5;0.4;0.7;0.8;1.1;1.2;0.9;0.7;0.6;0.5;0.4";
		}

		public override string objectName()
		{
			return "EpanetPattern";
		}

		public override string objectListName()
		{
			return "EpanetPattern";
		}

		public override int csiType()
		{
			return 1111;
		}

		public override int getIcon( int mode )
		{
			return 1142;
		}

		public override csiCheck getCheck( csiObject.checkMode mode )
		{
			return csiCheck.getTrue();
		}


		/// <summary>
		/// The data row must exist before setDefault and the property setters write to it, and the
		/// object is registered with the component only after its values are set; an empty Name
		/// keeps whatever name setDefault produced.
		/// </summary>
		public static csiEpanetPattern add( csiComponent component, string Name, string Parameters )
		{
			csiEpanetPattern obj = new csiEpanetPattern( component, 0 );
			obj.createDataRow();
			obj.setDefault();
			if ( !Name.Equals( "" ) ) obj.Name = Name;
			obj.Parameters = Parameters;
			component.addNewObject( obj );
			return obj;
		}

		/// <summary>
		/// Returns Parameters with every square bracket removed, so "[0.5;1.2]" becomes "0.5;1.2".
		/// </summary>
		public string getParametersRow()
		{
			string s = Parameters;
			s = s.Replace( "[", "" );
			s = s.Replace( "]", "" );
			return s;
		}

		/// <summary>
		/// Rows are grouped only while consecutive rows share an ID: rows A,A,B give pattern A with
		/// both rows joined by ';' plus pattern B, while A,B,A give two separate objects named A.
		/// The last group is flushed after the loop.
		/// </summary>
		public static void fill( csiComponent component, List<EPANET.Pattern> patterns )
		{
			string sName = "";
			string sPatterns = "";
			foreach ( EPANET.Pattern p in patterns )
			{
				if ( !p.ID.Equals( sName ) && !sPatterns.Equals( "" ) )
				{
					add( component, sName, sPatterns );
					sPatterns = "";
				}
				if ( !sPatterns.Equals( "" ) ) sPatterns += ";";
				sPatterns += p.getParameters();
				sName = p.ID;
			}
			if ( !sPatterns.Equals( "" ) ) add( component, sName, sPatterns );
		}

		public static void save( csiComponent component, EPANET epanet )
		{
			epanet.patterns.Clear();
			csiObject[] objs = component.getObjects( 1111 );
			if ( objs != null )
			{
				foreach ( csiObject obj in objs )
				{
					csiEpanetPattern pattern = (csiEpanetPattern)obj;
					string [] parameters = pattern.Parameters.Split( new char [] {';'}, StringSplitOptions.RemoveEmptyEntries );
					if ( ( parameters != null ) && ( parameters.Length > 0 ) )
					{
						// Each model pattern row holds six values, so a short list fills one row
						// and leaves the rest zero: "1;2" gives 1,2,0,0,0,0.
						if ( parameters.Length <= 6 )
						{
							double  [] partial = new double[6];
							for ( int i =1; i <= parameters.Length; i++) partial[i-1] = Convert.ToDouble( parameters[i-1], CultureInfo.InvariantCulture );
							epanet.patterns.Add( new EPANET.Pattern( pattern.Name, partial [0], partial [1], partial [2], partial [3], partial [4], partial [5] ) );
						}
						else
						{
							// Longer lists give m full rows plus one zero-padded tail row when n
							// is non-zero: 14 values give m=2 and n=2, so values 1-6 and 7-12
							// become full rows, followed by 13,14,0,0,0,0.
							int m = parameters.Length / 6;
							int n = parameters.Length % 6;
							for ( int i = 1; i <= m; i++ )
								epanet.patterns.Add( new EPANET.Pattern( pattern.Name, Convert.ToDouble( parameters[ (i-1) * 6 ], CultureInfo.InvariantCulture ), Convert.ToDouble( parameters[ (i-1) * 6 + 1], CultureInfo.InvariantCulture ), Convert.ToDouble( parameters[ (i-1) * 6 + 2 ], CultureInfo.InvariantCulture ), Convert.ToDouble( parameters[ (i-1) * 6 + 3 ], CultureInfo.InvariantCulture ), Convert.ToDouble( parameters[ (i-1) * 6 + 4 ], CultureInfo.InvariantCulture ), Convert.ToDouble( parameters[ (i-1) * 6 + 5 ], CultureInfo.InvariantCulture ) ) );
							if ( n > 0 )
							{
								double  [] partial = new double[6];
								for ( int i =1; i <= n; i++) partial[i-1] = Convert.ToDouble( parameters[ m*6 + (i-1) ], CultureInfo.InvariantCulture );
								epanet.patterns.Add( new EPANET.Pattern( pattern.Name, partial [0], partial [1], partial [2], partial [3], partial [4], partial [5] ) );
							}
						}
					}
				}
			}
		}

		[DisplayName( "Name" )]
		[Description( "Name" )]
		[Category( "A) Generale" )]
		public string Name
		{
			get { return getVarS( "Name" ); }
			set { setVar( "Name", value); }
		}

		[Editor( typeof( edsPatternEditor ), typeof( UITypeEditor ) )]
		[DisplayName( "Parameters" )]
		[Description( "Parameters" )]
		[Category( "A) Generale" )]
		public string Parameters
		{
			get { return getVarS( "Parameters" ); }
			set { setVar( "Parameters", value); }
		}
	}
}
