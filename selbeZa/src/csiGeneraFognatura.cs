/*
 * Holds the input for laying out up to five consecutive sewer sections (Tratto1 to Tratto5) from
 * one starting point X,Y along a single Direzione, and turns them into csiCollettoreScarico
 * objects on demand. The two commands built by getCommands come back through ExecuteAction. Genera
 * runs generaSchema, which asks getPunto for each section's start and hands it to makeTratto.
 * Reset clears the per-section values through reset. Every property reads and writes the object's
 * variable store through getVar/setVar calls, so the properties hold no state of their own.
 * Posizione decides whether sections are created from 1 to 5 with coordinates running away from
 * the start point, or from 5 to 1 with each segment's points reversed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiGeneraFognatura : csiObject
    {
		/// <summary>
		/// Choices offered for Posizione by objStringConverter. Index 0, Monte, is the fallback
		/// that the Posizione getter passes to getCheckString.
		/// </summary>
		public static string[] _ListofPosizione = {"Monte", "Valle" };

		/// <summary>
		/// Property-grid category names that group each section's seven properties (name, length,
		/// slope, type, users, area, coefficient) under a heading of their own.
		/// </summary>
		const string catTratto1 = "Tratto1";
		const string catTratto2 = "Tratto2";
		const string catTratto3 = "Tratto3";
		const string catTratto4 = "Tratto4";
		const string catTratto5 = "Tratto5";

		/// <summary>
		/// Builds the object at index 0 without calling init, unlike the indexed constructor below.
		/// </summary>
		public csiGeneraFognatura(csiComponent component)
			: base(component, 0)
		{
		}
		public csiGeneraFognatura(csiComponent component,int index)
			: base(component, index)
		{
			init();
		}

		public override void init()
		{
			base.init();
		}

		/// <summary>
		/// After the base defaults are applied, this copies from the component's object of this
		/// same csiType, so a new instance takes over X and Y from it, plus whatever base.copyFrom
		/// carries.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			// crea una nuova record dei dati
			copyFrom(component.getObject(csiType()));
		}

		public override string objectName()
		{
			return "GeneraFognatura";
		}
		public override int csiType()
		{
			return 3120;
		}
		public override bool isSingle()
		{
			return true;
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast requires csiObj to be a csiGeneraFognatura, and any other csiObject type
			// throws InvalidCastException here. This override copies only X and Y itself.
			csiGeneraFognatura obj = (csiGeneraFognatura)csiObj;
			X = obj.X;
			Y = obj.Y;
		}

		public override string find(object sender, string varname, string value)
		{
			// Matches Collettore1 to Collettore5, the properties edited with edsFindObjectEditor.
			// The list offered is filtered to types whose Categoria begins with
			// Materiali.Tubazioni. When nothing is selected, an empty string comes back. Every
			// other variable returns its current value unchanged.
			if (varname.StartsWith("Collettore"))
			{
				csiTipologia t = (csiTipologia) csiActionCommand.SelectByListEditor(component.getCmpBase("Tipologie"), this, "Seleziona da lista", 208, "Categoria LIKE 'Materiali.Tubazioni%'", true, component.getCmpArchivio("Tipologie"), false);
				if (!object.Equals(t, null)) return t.Nome;
				else
					return "";
			}
			else return value;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Commands are keyed by title, so titles must stay distinct. The cmd numbers 1 and 2
			// are the action values that ExecuteAction switches on, so changing one means changing
			// the other.
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand action = new csiActionCommand(component, this);
			action.bSend2obj = true;
			action.cmd = 1;
			action.bDataEditView = true;
			action.ot_type = csiType();
			action.objID = this.ID;
			action.icon = 1056;
			action.title = "Genera";
			commands.Add(action.title, action);
			//
			action = new csiActionCommand(component, this);
			action.bSend2obj = true;
			action.cmd = 2;
			action.bDataEditView = true;
			action.ot_type = csiType();
			action.objID = this.ID;
			action.icon = 1087;
			action.title = "Reset";
			commands.Add(action.title, action);
			return commands;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Action 1 runs generaSchema and action 2 runs reset. Any other value returns false,
			// so the caller sees it as unhandled.
			switch (action)
			{
				case 1:
					generaSchema();
					IEdsView view = component.getView(Vista);
					return true;
				case 2:
					reset();
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the start of section i by walking from X,Y along Direzione (degrees, 0 along +x,
		/// counterclockwise) through the lengths of sections 1 to i-1, skipping any that are not
		/// positive. Example: X=0, Y=0, Direzione=90, Lunghezza1=10, Lunghezza2=0, Lunghezza3=5
		/// gives getPunto(1)=(0,0), getPunto(3)=(0,10) and getPunto(4)=(0,15). Any i outside 1 to 5
		/// falls through every check and returns the point after all five lengths.
		/// </summary>
		public point3D getPunto(int i)
		{
			point3D p0 = new point3D(X, Y);
			if (i == 1) return p0;
			if(Lunghezza1>0)
			{
				p0.x += Lunghezza1 * Math.Cos(Direzione * Math.PI / 180);
				p0.y += Lunghezza1 * Math.Sin(Direzione * Math.PI / 180);
			}
			if (i == 2) return p0;
			if (Lunghezza2 > 0)
			{
				p0.x += Lunghezza2 * Math.Cos(Direzione * Math.PI / 180);
				p0.y += Lunghezza2 * Math.Sin(Direzione * Math.PI / 180);
			}
			if (i == 3) return p0;
			if (Lunghezza3 > 0)
			{
				p0.x += Lunghezza3 * Math.Cos(Direzione * Math.PI / 180);
				p0.y += Lunghezza3 * Math.Sin(Direzione * Math.PI / 180);
			}
			if (i == 4) return p0;
			if (Lunghezza4 > 0)
			{
				p0.x += Lunghezza4 * Math.Cos(Direzione * Math.PI / 180);
				p0.y += Lunghezza4 * Math.Sin(Direzione * Math.PI / 180);
			}
			if (i == 5) return p0;
			if (Lunghezza5 > 0)
			{
				p0.x += Lunghezza5 * Math.Cos(Direzione * Math.PI / 180);
				p0.y += Lunghezza5 * Math.Sin(Direzione * Math.PI / 180);
			}
			return p0;
		}

		/// <summary>
		/// Creates one csiCollettoreScarico as a straight two-point segment of length lunghezza,
		/// starting at pto and running at angle degrees, then registers it with the component.
		/// bInverse only swaps the point order. With false, pto is stored first and the far end
		/// second. With true, the far end comes first, so the segment runs back towards pto.
		/// </summary>
		public void makeTratto(point3D pto,double angle,string Nome,double lunghezza,string tipo,double pend,double Utenze,double Ac,double Phi,bool bInverse)
		{
			csiCollettoreScarico tr = new csiCollettoreScarico(component);
			tr.createDataRow();
			// Defaults are applied before any of the values below are written, so the type, name
			// and hydraulic values passed in are the ones left on the new segment.
			tr.setDefault();
			tr.setVar("Tipologia",tipo);
			point3D[] coords = new point3D[2];
			if (!bInverse)
			{
				// in ordine dal pozzetto pit a monte a quello pi in valle
				coords[0] = new point3D(pto.x, pto.y, 0);
				coords[1] = new point3D(pto.x + lunghezza * Math.Cos(angle * Math.PI / 180), pto.y + lunghezza * Math.Sin(angle * Math.PI / 180), 0);
			}
			else
			{
				coords[0] = new point3D(pto.x + lunghezza * Math.Cos(angle * Math.PI / 180), pto.y + lunghezza * Math.Sin(angle * Math.PI / 180), 0);
				coords[1] = new point3D(pto.x, pto.y, 0);
			}
			// Coordinates are saved as set 0, the same index that csiGeneraPozzetti reads back
			// with loadCoords(0).
			tr.saveCoords(0, coords);
			tr.Nome = Nome;
			tr.pendenza = pend;
			tr.Utenze = Utenze;
			tr.Ac = Ac;
			tr.Phi = Phi;
			// The segment is handed to the component only here, once every value has been filled
			// in.
			component.addNewObject(tr);
		}

		/// <summary>
		/// Creates a segment for each section that has a non-empty name and a positive length, and
		/// skips the rest. A section with zero length does not move later start points. A section
		/// with a positive length and an empty name still advances getPunto, which leaves a gap
		/// where it would have been. Example: X=0, Direzione=0, Lunghezza1=10 with Nome1 empty, and
		/// Lunghezza2=5 with Nome2 set. Only section 2 is made, from (10,0) to (15,0). A Posizione
		/// other than Monte or Valle creates nothing.
		/// </summary>
		public void generaSchema()
		{
			if(Posizione.Equals("Monte"))
			{
				if (!Nome1.Equals("")&&(Lunghezza1 > 0))	makeTratto(getPunto(1), Direzione, Nome1, Lunghezza1, Collettore1, Pendenza1, Utenze1, Ac1, Phi1, false);
				if (!Nome2.Equals("") && (Lunghezza2 > 0))	makeTratto(getPunto(2), Direzione, Nome2, Lunghezza2, Collettore2, Pendenza2, Utenze2, Ac2, Phi2, false);
				if (!Nome3.Equals("") && (Lunghezza3 > 0))	makeTratto(getPunto(3), Direzione, Nome3, Lunghezza3, Collettore3, Pendenza3, Utenze3, Ac3, Phi3, false);
				if (!Nome4.Equals("") && (Lunghezza4 > 0))	makeTratto(getPunto(4), Direzione, Nome4, Lunghezza4, Collettore4, Pendenza4, Utenze4, Ac4, Phi4, false);
				if (!Nome5.Equals("") && (Lunghezza5 > 0))	makeTratto(getPunto(5), Direzione, Nome5, Lunghezza5, Collettore5, Pendenza5, Utenze5, Ac5, Phi5, false);
			}
			else
				if (Posizione.Equals("Valle"))
				{
					if (!Nome5.Equals("") && (Lunghezza5 > 0)) makeTratto(getPunto(5), Direzione, Nome5, Lunghezza5, Collettore5, Pendenza5, Utenze5, Ac5, Phi5, true);
					if (!Nome4.Equals("") && (Lunghezza4 > 0)) makeTratto(getPunto(4), Direzione, Nome4, Lunghezza4, Collettore4, Pendenza4, Utenze4, Ac4, Phi4, true);
					if (!Nome3.Equals("") && (Lunghezza3 > 0)) makeTratto(getPunto(3), Direzione, Nome3, Lunghezza3, Collettore3, Pendenza3, Utenze3, Ac3, Phi3, true);
					if (!Nome2.Equals("") && (Lunghezza2 > 0)) makeTratto(getPunto(2), Direzione, Nome2, Lunghezza2, Collettore2, Pendenza2, Utenze2, Ac2, Phi2, true);
					if (!Nome1.Equals("") && (Lunghezza1 > 0)) makeTratto(getPunto(1), Direzione, Nome1, Lunghezza1, Collettore1, Pendenza1, Utenze1, Ac1, Phi1, true);
				}
		}

		/// <summary>
		/// Restores every per-section value and leaves X, Y, Direzione, Posizione and Vista as they
		/// are. All five collector types take the Tipologia of the component's default object of
		/// type 115, the same type code that csiGeneraPozzetti uses to look up collectors. With
		/// names emptied and lengths zeroed, a following Genera creates no segments until sections
		/// are filled in again.
		/// </summary>
		public void reset()
		{
			string t = component.getDefaultObject(115).getVarS("Tipologia");
			Lunghezza1 = Lunghezza2 = Lunghezza3 = Lunghezza4 = Lunghezza5 = 0;
			Collettore1 = Collettore2 = Collettore3 = Collettore4 = Collettore5 = t;
			Phi1 = Phi2 = Phi3 = Phi4 = Phi5 = 0.7;
			Utenze1 = Utenze2 = Utenze3 = Utenze4 = Utenze5 = 0;
			Ac1 = Ac2 = Ac3 = Ac4 = Ac5 = 0;
			Nome1 = Nome2 = Nome3 = Nome4 = Nome5 = ""; 
			Pendenza1 = Pendenza2 = Pendenza3 = Pendenza4 = Pendenza5 = 1;
		}

		// Generale
		[Description("Coordinata X del punto di generazione")]
		[Category("A) Generale")]
		public double X { get { return getVarD("X"); } set { setVar("X", value); } }

		[Description("Coordinata Y del punto di generazione")]
		[Category("A) Generale")]
		public double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }

		/// <summary>
		/// Hidden from the property grid. After generating, ExecuteAction passes it to
		/// component.getView.
		/// </summary>
		[Browsable(false)]
		public int Vista { get { return getVarI("Vista"); } set { setVar("Vista", value); } }

		/// <summary>
		/// objStringConverter turns this into a drop-down limited to the entries of
		/// _ListofPosizione.
		/// </summary>
		[TypeConverter(typeof(objStringConverter))]
		[Description("Posizione del punto di generazione")]
		[Category("A) Generale")]
		public string Posizione
		{
			// generaSchema compares against the exact, case-sensitive strings Monte and Valle, so
			// stored values must match the _ListofPosizione entries.
			get { return getCheckString("Posizione",_ListofPosizione[0]); }
			set { setVar("Posizione", value); }
		}

		/// <summary>
		/// Angle in degrees used by both getPunto and makeTratto for every section, so all five
		/// sections lie on one straight line.
		/// </summary>
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Description("Direzione dei tratti da generare")]
		[Category("A) Generale")]
		public double Direzione { get { return getVarD("Direzione"); } set { setVar("Direzione", value); } }
		// prima sezione

		[DisplayName("Nome")]
		[Description("Nome del primo tratto")]
		[Category(catTratto1)]
		public string Nome1 { get { return getVarS("Nome1"); } set { setVar("Nome1", value); } }

		/// <summary>
		/// Lengths also drive getPunto: each positive length pushes the start of every later
		/// section further along Direzione.
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.inch)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza")]
		[Category(catTratto1)]
		public double Lunghezza1 { get { return getVarD("Lunghezza1"); } set { setVarRange("Lunghezza1", value); } }

		/// <summary>
		/// reset sets this to 1. makeTratto passes it unchanged to the segment's pendenza.
		/// </summary>
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[DisplayName("Pendenza")]
		[Description("Pendenza[%]")]
		[Category(catTratto1)]
		public double Pendenza1 { get { return getVarD("Pendenza1"); } set { setVar("Pendenza1", value); } }
		
		/// <summary>
		/// Filled through find, which lists pipe types. reset sets all five collectors to the same
		/// default type.
		/// </summary>
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Tipologia")]
		[Description("Tipologia di collettore")]
		[Category(catTratto1)]
		public string Collettore1 { get { return getVarS("Collettore1"); } set { setVar("Collettore1", value); } }
		
		[DisplayName("Utenze")]
		[Description("Numero di utenze per tratto")]
		[Category(catTratto1)]
		public double Utenze1 { get { return getVarD("Utenze1"); } set { setVar("Utenze1", value); } }

		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[DisplayName("Area colante")]
		[Description("Area colante")]
		[Category(catTratto1)]
		public double Ac1 { get { return getVarD("Ac1"); } set { setVar("Ac1", value); } }

		/// <summary>
		/// reset sets every section's coefficient to 0.7, and makeTratto copies it to the segment's
		/// Phi.
		/// </summary>
		[DisplayName("Coefficiente di afflusso")]
		[Description("Coefficiente di afflusso medio")]
		[Category(catTratto1)]
		public double Phi1 { get { return getVarD("Phi1"); } set { setVar("Phi1", value); } }

		// seconda sezione
		[DisplayName("Nome")]
		[Description("Nome del secondo tratto")]
		[Category(catTratto2)]
		public string Nome2 { get { return getVarS("Nome2"); } set { setVar("Nome2", value); } }

		[SdMAttribute(uSdM.m, uSdM.inch)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza")]
		[Category(catTratto2)]
		public double Lunghezza2 { get { return getVarD("Lunghezza2"); } set { setVarRange("Lunghezza2", value); } }

		[TypeConverter(typeof(selneNorDoubleConverter))]
		[DisplayName("Pendenza")]
		[Description("Pendenza[%]")]
		[Category(catTratto2)]
		public double Pendenza2 { get { return getVarD("Pendenza2"); } set { setVar("Pendenza2", value); } }
		
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Tipologia")]
		[Description("Tipologia di collettore")]
		[Category(catTratto2)]
		public string Collettore2 { get { return getVarS("Collettore2"); } set { setVar("Collettore2", value); } }
		
		[DisplayName("Utenze")]
		[Description("Numero di utenze per tratto")]
		[Category(catTratto2)]
		public double Utenze2 { get { return getVarD("Utenze2"); } set { setVar("Utenze2", value); } }

		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[DisplayName("Area colante")]
		[Description("Area colante")]
		[Category(catTratto2)]
		public double Ac2 { get { return getVarD("Ac2"); } set { setVar("Ac2", value); } }

		[DisplayName("Coefficiente di afflusso")]
		[Description("Coefficiente di afflusso medio")]
		[Category(catTratto2)]
		public double Phi2 { get { return getVarD("Phi2"); } set { setVar("Phi2", value); } }

		// terza sezione
		[DisplayName("Nome")]
		[Description("Nome del terzo tratto")]
		[Category(catTratto3)]
		public string Nome3 { get { return getVarS("Nome3"); } set { setVar("Nome3", value); } }

		[SdMAttribute(uSdM.m, uSdM.inch)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza")]
		[Category(catTratto3)]
		public double Lunghezza3 { get { return getVarD("Lunghezza3"); } set { setVarRange("Lunghezza3", value); } }

		[TypeConverter(typeof(selneNorDoubleConverter))]
		[DisplayName("Pendenza")]
		[Description("Pendenza[%]")]
		[Category(catTratto3)]
		public double Pendenza3 { get { return getVarD("Pendenza3"); } set { setVar("Pendenza3", value); } }

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Tipologia")]
		[Description("Tipologia di collettore")]
		[Category(catTratto3)]
		public string Collettore3 { get { return getVarS("Collettore3"); } set { setVar("Collettore3", value); } }
		
		[DisplayName("Utenze")]
		[Description("Numero di utenze per tratto")]
		[Category(catTratto3)]
		public double Utenze3 { get { return getVarD("Utenze3"); } set { setVar("Utenze3", value); } }

		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[DisplayName("Area colante")]
		[Description("Area colante")]
		[Category(catTratto3)]
		public double Ac3 { get { return getVarD("Ac3"); } set { setVar("Ac3", value); } }
		
		[DisplayName("Coefficiente di afflusso")]
		[Description("Coefficiente di afflusso medio")]
		[Category(catTratto3)]
		public double Phi3 { get { return getVarD("Phi3"); } set { setVar("Phi3", value); } }

		// quarta sezione
		[DisplayName("Nome")]
		[Description("Nome del quarto tratto")]
		[Category(catTratto4)]
		public string Nome4 { get { return getVarS("Nome4"); } set { setVar("Nome4", value); } }

		[SdMAttribute(uSdM.m, uSdM.inch)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza")]
		[Category(catTratto4)]
		public double Lunghezza4 { get { return getVarD("Lunghezza4"); } set { setVarRange("Lunghezza4", value); } }
		
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[DisplayName("Pendenza")]
		[Description("Pendenza[%]")]
		[Category(catTratto4)]
		public double Pendenza4 { get { return getVarD("Pendenza4"); } set { setVar("Pendenza4", value); } }
		
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Tipologia")]
		[Description("Tipologia di collettore")]
		[Category(catTratto4)]
		public string Collettore4 { get { return getVarS("Collettore4"); } set { setVar("Collettore4", value); } }

		[DisplayName("Utenze")]
		[Description("Numero di utenze per tratto")]
		[Category(catTratto4)]
		public double Utenze4 { get { return getVarD("Utenze4"); } set { setVar("Utenze4", value); } }

		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[DisplayName("Area colante")]
		[Description("Area colante")]
		[Category(catTratto4)]
		public double Ac4 { get { return getVarD("Ac4"); } set { setVar("Ac4", value); } }
		
		[DisplayName("Coefficiente di afflusso")]
		[Description("Coefficiente di afflusso medio")]
		[Category(catTratto4)]
		public double Phi4 { get { return getVarD("Phi4"); } set { setVar("Phi4", value); } }

		// quinta sezione
		[DisplayName("Nome")]
		[Description("Nome del quinto tratto")]
		[Category(catTratto5)]
		public string Nome5 { get { return getVarS("Nome5"); } set { setVar("Nome5", value); } }

		[SdMAttribute(uSdM.m, uSdM.inch)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza")]
		[Category(catTratto5)]
		public double Lunghezza5 { get { return getVarD("Lunghezza5"); } set { setVarRange("Lunghezza5", value); } }
 
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[DisplayName("Pendenza")]
		[Description("Pendenza[%]")]
		[Category(catTratto5)]
		public double Pendenza5 { get { return getVarD("Pendenza5"); } set { setVar("Pendenza5", value); } }
		
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Tipologia")]
		[Description("Tipologia di collettore")]
		[Category(catTratto5)]
		public string Collettore5 { get { return getVarS("Collettore5"); } set { setVar("Collettore5", value); } }

		[DisplayName("Utenze")]
		[Description("Numero di utenze per tratto")]
		[Category(catTratto5)]
		public double Utenze5 { get { return getVarD("Utenze5"); } set { setVar("Utenze5", value); } }

		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[DisplayName("Area colante")]
		[Description("Area colante")]
		[Category(catTratto5)]
		public double Ac5 { get { return getVarD("Ac5"); } set { setVar("Ac5", value); } }
		
		[DisplayName("Coefficiente di afflusso")]
		[Description("Coefficiente di afflusso medio")]
		[Category(catTratto5)]
		public double Phi5 { get { return getVarD("Phi5"); } set { setVar("Phi5", value); } }

		/// <summary>
		/// Supplies the fixed value list for properties that use this converter. Only Posizione is
		/// recognised, and because the list is exclusive the grid accepts only Monte or Valle.
		/// </summary>
		class objStringConverter : StringConverter
		{
			// Overrides the GetStandardValuesSupported method of TypeConverter.
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			// Overrides the GetStandardValuesExclusive method of TypeConverter.
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			// Overrides the GetStandardValues method of TypeConverter.
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Any other property gets null, meaning it has no standard values.
				if(context.PropertyDescriptor.Name.Equals("Posizione"))
					return new TypeConverter.StandardValuesCollection(_ListofPosizione);
				else
				return null;
			}
		}
    }
}
