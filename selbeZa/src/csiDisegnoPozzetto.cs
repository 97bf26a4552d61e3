/*
 * A chamber drawing product whose inner length, width and height, wall, base and slab thicknesses,
 * blinding height, pipe diameter and pipe thickness are kept as named variables. init replaces any
 * zero dimension with a default, and setDefault copies from the component's object of this type
 * and then takes a fresh name. draw derives the outer and blinding sizes from the inner sizes plus
 * thicknesses and draws them on the object's own layer. Plan mode gives three nested rectangles;
 * 3D mode gives three boxes and a pipe through the middle. getCommands drops "Localizza" from the
 * inherited commands and adds a "Disegna 3D" command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
	public class csiDisegnoPozzetto: csiProduct
	{
		/// <summary>
		/// Static list that objStringConverter returns as the closed choice set for a property
		/// named Funzione.
		/// </summary>
		public static string[] _ListofFunzione;
		public const string catPianta="P) Pianta"; 
		public const string catSezione1="S1) Sezione X-X";
		public const string catSezione2="S2) Sezione Y-Y";

		class objStringConverter: StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			
			/// <summary>
			/// Only the name Funzione gets a list; every other property gets null.
			/// </summary>
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if(context.PropertyDescriptor.Name.Equals("Funzione"))
					return new StandardValuesCollection(csiDisegnoPozzetto._ListofFunzione);
				return null;
			}
		}

		public csiDisegnoPozzetto(csiComponent component):base(component){}
		/// <summary>
		/// The indexed constructor always runs init, the three-argument one only when bInit is
		/// true, and the component-only one never.
		/// </summary>
		public csiDisegnoPozzetto(csiComponent component, int index):base(component, index){init();}
		public csiDisegnoPozzetto(csiComponent component, int index, bool bInit):base(component, index){if(bInit)init();}

		public override void setDefault()
		{
			base.setDefault();
			// Nome is assigned after copyFrom, so the name from getNextName is the last value
			// written.
			copyFrom(component.getObject(csiType()));
			Nome=component.getNextName(csiType(), "");
		}

		public override void init()
		{
			base.init();
			// Each default applies only when the stored value is exactly 0, so loaded values
			// survive init, while a dimension set to 0 is reset. For example, Altezza 0 becomes
			// 1.5. Per the SdM attributes, the lengths are in metres and Diametro and SpessoreTubo
			// are in millimetres.
			if(Lunghezza==0)
				Lunghezza=1.2;		
			if(Larghezza==0)
				Larghezza=1.0;		
			if(Altezza==0)
				Altezza=1.5;		
			if(SpessorePareti==0)
				SpessorePareti=0.2;		
			if(SpessorePlatea==0)
				SpessorePlatea=0.4;		
			if(SpessoreSoletta==0)
				SpessoreSoletta=0.2;		
			if(AltezzaMagrone==0)
				AltezzaMagrone=0.1;		
			if(Diametro==0)
				Diametro=300;		
			if(SpessoreTubo==0)
				SpessoreTubo=12.0;		
		}

		public override string objectName(){return "DisegnoPozzetto";}
		public override string objectListName(){return "DisegnoPozzetti";}
		public override int csiType(){return 269;}

		public override int getIcon(int mode)
		{
			return 465;
		}
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);

			// The cast throws InvalidCastException when csiObj is a different object type.
			csiDisegnoPozzetto obj=(csiDisegnoPozzetto)csiObj;
		}
		public override string[] getHideProperties()
		{
			// These inherited fields are removed from the property grid for this object.
			return new string[]{"Coordinate","Tipologia",	"Stile", "X", "Y", "Z"};
		}
		public override csiCheck getCheck(checkMode mode)
		{
			csiCheck c=base.getCheck(mode);
			// A failed base check is returned unchanged; otherwise the result is always true.
			if(c.bResult==false) return c;

			return csiCheck.getTrue();
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands=base.getCommands();
			// A null from the base is replaced with an empty dictionary, so the commands below
			// always have a dictionary to update.
			if (object.Equals(commands, null)) commands=new Dictionary<string, csiActionCommand>();
			csiActionCommand ac=null;

			if (commands!=null)
			{
				commands.Remove("Localizza");
				// An inherited "Disegna" command, if present, is also shown in the list view.
				commands.TryGetValue("Disegna", out ac);
				if (ac!=null) 
					ac.bDataListView=true;
			}
			// The new command uses drawmode 1, the 3D branch of draw, and is keyed by its title.
			// Dictionary.Add throws if the inherited set already holds "Disegna 3D".
			ac=new csiActionCommand(component, this);
			ac.cmd=5;
			ac.ot_type=csiType();
			ac.objID=ID;
			ac.drawmode=1;
			ac.title="Disegna 3D";
			ac.icon=413;
			ac.bDataEditView=true;
			ac.bDataListView=true;
			commands.Add(ac.title, ac);

			return commands;
		}
		
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key=component.getCommandKey(getCommands(), action);

			// Every action, whatever its key, goes to the base implementation.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For command 1 in mode 0, the list shows Nome, Lunghezza, Larghezza and Altezza;
			// every other command is returned unchanged.
			if(ac.cmd==1)
				if(ac.mode==0)
					ac.columns="Nome;Lunghezza;Larghezza;Altezza";
			return ac;
		}

		#region CAD
		public override void draw(csiDrawMode mode)
		{
			csiObject vobject=component.getDrawObject(mode.cadView);
			
			// The object's layer is made current here, and the previous layer is restored at the
			// end of draw, whatever drawmode is used.
			string currLayerName=getLayerName(mode);
			mode.cadView.addLayer(currLayerName, csiColor.foreground,0,true);
			string prvLayerName=mode.cadView.changeLayer(currLayerName);
			component.drawReferences(mode, getLink());

			// With the init defaults (1.2, 1.0, 1.5, walls 0.2, base 0.4, slab 0.2) the outer
			// sizes are Lcam 1.6, Wcam 1.4 and Hcam 2.1, and the blinding sizes are Lmag 1.8 and
			// Wmag 1.6.
			double Lcam=Lunghezza+2*SpessorePareti;
			double Wcam=Larghezza+2*SpessorePareti;
			double Hcam=Altezza+SpessorePlatea+SpessoreSoletta;
			// The plan margin is fixed at 0.1 and does not depend on AltezzaMagrone.
			double mg=0.1;
			double Lmag=Lcam+2*mg;
			double Wmag=Wcam+2*mg;

			//SIMBOLICO
			if (mode.drawmode==0)  
			{
				mode.cadView.setTooltip("Magrone");
				mode.cadView.setLink(getLink());
				// Rectangles nest from the origin: blinding at 0, outer shell offset by mg, and
				// inner space offset by mg plus the wall thickness.
				mode.cadView.addRectangle(csiColor.foreground, "", 0, 0, Lmag, Wmag, 0);
			
				mode.cadView.setTooltip("Esterno");
				mode.cadView.setLink(getLink());
				mode.cadView.addRectangle(csiColor.foreground, "", mg, mg, Lcam, Wcam, 0);
			
				mode.cadView.setTooltip("Interno");
				mode.cadView.setLink(getLink());
				mode.cadView.addRectangle(csiColor.foreground, "", mg+SpessorePareti, mg+SpessorePareti, Lunghezza, Larghezza, 0);
			}
			else if (mode.drawmode==1) //3D
			{
				mode.cadView.setTooltip("Magrone");
				mode.cadView.setLink(getLink());
				// The blinding box rises AltezzaMagrone from z 0. The shell also starts at z 0
				// with height Hcam, and the inner box starts at SpessorePlatea.
				mode.cadView.addRectangle3D(0, 0, 0, Lmag, Wmag, AltezzaMagrone, 0);
				  
				mode.cadView.setTooltip("Esterno");
				mode.cadView.setLink(getLink());
				mode.cadView.addRectangle3D(mg, mg, 0, Lcam, Wcam, Hcam, 0);
				  
				mode.cadView.setTooltip("Interno");
				mode.cadView.setLink(getLink());
				mode.cadView.addRectangle3D(mg+SpessorePareti, mg+SpessorePareti, SpessorePlatea, Lunghezza, Larghezza, Altezza, 0);

				List<point3D> Vp=new List<point3D>();
				// The pipe runs along X across the full outer length at mid-width and mid-height.
				// With the defaults that is y 0.8 and z 1.05, from x 0.1 to 1.7.
				Vp.Add(new point3D(mg,mg+Wcam/2,Hcam/2));
				Vp.Add(new point3D(mg+Lcam,mg+Wcam/2,Hcam/2));
				// Dividing by 2 and by 1000 turns the millimetre diameter into a metre radius: 300
				// becomes 0.15.
				mode.cadView.add3DPipe(point3D.toMatrix3D(Vp.ToArray()), Diametro/2/1000);
			}
			mode.cadView.changeLayer(prvLayerName);
		}
		#endregion
		#region PROPERTIES
		[SdM(uSdM.m, uSdM.ft)]
		[Description("Lunghezza interna")]
		[Category("C) Geometria")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(4)]
		public double Lunghezza
		{
			set {setVar("Lunghezza", value);}
			get {return getVarD("Lunghezza");}
		}
		[SdM(uSdM.m, uSdM.ft)]
		[Description("Larghezza interna")]
		[Category("C) Geometria")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(4)]
		public double Larghezza
		{
			set {setVar("Larghezza", value);}
			get {return getVarD("Larghezza");}
		}
		[SdM(uSdM.m, uSdM.ft)]
		[Description("Altezza interna")]
		[Category("C) Geometria")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(4)]
		public double Altezza
		{
			set {setVar("Altezza", value);}
			get {return getVarD("Altezza");}
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Spessore pareti")]
		[Description("Spessore")]
		[Category("C) Geometria")]
		[Decimal(2)]
		public double SpessorePareti
		{
			set {setVar("SpessorePareti", value);}
			get {return getVarD("SpessorePareti");}
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Spessore platea")]
		[Description("Spessore")]
		[Category("C) Geometria")]
		[Decimal(2)]
		public double SpessorePlatea
		{
			set {setVar("SpessorePlatea", value);}
			get {return getVarD("SpessorePlatea");}
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Spessore soletta")]
		[Description("Spessore")]
		[Category("C) Geometria")]
		[Decimal(2)]
		public double SpessoreSoletta
		{
			set {setVar("SpessoreSoletta", value);}
			get {return getVarD("SpessoreSoletta");}
		}

		[SdM(uSdM.m,uSdM.ft)]
		[DisplayName("Altezza magrone")]
		[Description("Spessore")]
		[Category("C) Geometria")]
		[Decimal(2)]
		public double AltezzaMagrone
		{
			set {setVar("AltezzaMagrone", value);}
			get {return getVarD("AltezzaMagrone");}
		}
		[SdM(uSdM.mm, uSdM.inch)]
		[Description("Diametro tubo")]
		[Category("C) Geometria")]
		public double Diametro
		{
			set {setVar("Diametro", value);}
			get {return getVarD("Diametro");}
		}
		[SdM(uSdM.mm, uSdM.inch)]
		[Description("SpessoreTubo")]
		[Category("C) Geometria")]
		public double SpessoreTubo
		{
			set {setVar("SpessoreTubo", value);}
			get {return getVarD("SpessoreTubo");}
		}
		#endregion
	}
}
