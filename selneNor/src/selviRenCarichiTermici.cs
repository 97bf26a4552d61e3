/*
 * Computes a zone's winter heating load from its floor area, volume, design temperatures and the
 * area and transmittance of each envelope element. Every input and result is kept as a named
 * variable, read through getVarD and written through setVar under the property's own name. Each
 * input setter stores a value only after checkRange accepts it. recalc reads the stored inputs,
 * builds a selviRen.ZonaTermica from them, writes a log file and stores the results under Qti and
 * Qtis, which the read-only properties return.
 */
using System;
using System.ComponentModel;

using selbeZa;
using selbeZa.helpers;
using selbeZa.components;
using selbeZa.objects;
using selbeZa.gui;
using selbeZa.gui.objects;
using selbeZa.gui.objects.grid;
using selbeZa.core;
using selbeZa.core.objects;
using selbeZa.updates;

using selneNor.core;

namespace selneNor
{
	/// <summary>
	/// Input properties and recalc share state only through the named variables, so a property
	/// name, its getVarD and setVar keys and any key recalc uses must stay identical strings.
	/// </summary>
	public class selviRenCarichiTermici:selviRenObject
	{

		/// <summary>
		/// The letter prefixes make the categories sort as A, B.1, B.2, C, R when ordered by name,
		/// which keeps the general data first and the results last.
		/// </summary>
		private const string catSupOpacheV = "B.1) Superfici opache verticali";
        private const string catSupOpacheH = "B.2) Superfici opache orizzontali";
        private const string catSupTrasparenti = "C) Superfici trasparenti";
        private const string catCarichiTermici = "R) Carichi termici";		

		/// <summary>
		/// Passes index 0 to the base, so it matches calling the two-argument constructor with an
		/// index of 0.
		/// </summary>
		public selviRenCarichiTermici(csiComponent component) : base(component,0)
		{
		}
		
		public selviRenCarichiTermici(csiComponent component, int index) : base(component, index)
		{
		}
		
		public override void setDefault()
		{
			// The base defaults run first, so the transmittance values assigned below are the ones
			// left in place afterwards.
			base.setDefault();						
			// The assignments go through the property setters, so each default must lie inside
			// that property's Range: 1.5 fits [0;5] and 3 fits the window range [0;10].
			UParetiPerimetrali= 1.5;
			UParetiVanoScala	= 1.5;
			USolaiCantina	= 1.5;
			USolaiSottotetto	= 1.5;
			USolaiTerreno	= 1.5;
			UCopertura		= 1.5;
			UFinestre			= 3;
		}
		
		public override string objectName()
		{
			return "CalcCarichiTermici";
		}
		
		public override int csiType()
		{
			return 3098;
		}
		
		
		public override int getIcon(int mode)
		{
			return 1133;
		}
		
		/// <summary>
		/// Always returns true; the result is stored as variables rather than returned.
		/// </summary>
		public override bool recalc(string name)
		{
			// Superficie and Volume are passed to the constructor and also assigned again below,
			// so both paths receive the same stored values.
			selviRen.ZonaTermica zt = new selviRen.ZonaTermica("Napoli",Volume, Superficie);				
			// The design temperatures come from the stored Te and Ti, so a value rejected by
			// checkRange leaves the previous one in effect here.
			zt.Te = Te;
			zt.Ti = Ti;
			zt.Superficie = Superficie;
			zt.Volume = Volume;
			// Seven elements are added with fixed codes V1–V2, H1–H4 and F1. Vertical walls and
			// windows pass the orientation "N", while horizontal elements take no orientation
			// argument.
			zt.addElementoOpacoV("V1", "Pareti perimetrali", ParetiPerimetrali, 0.3, UParetiPerimetrali, "N", "");
			zt.addElementoOpacoV("V2", "Pareti vano scala", ParetiVanoScala, 0.3, UParetiVanoScala, "N", "");
			zt.addElementoOpacoH("H1", "Solai cantina", SolaiCantina, 0.4, USolaiCantina, "");
			zt.addElementoOpacoH("H2", "Solai sottotetto", SolaiSottotetto, 0.4, USolaiSottotetto, "");
			zt.addElementoOpacoH("H3", "Solai terreno", SolaiTerreno, 0.4, USolaiTerreno, "");
			zt.addElementoOpacoH("H4", "Copertura", Copertura, 0.4, UCopertura, "");
			zt.addElementoTrasparente("F1", "Finestre", Finestre, UFinestre, "N", "");
			// The log goes to the component's temp path, named after the active file with ".log"
			// appended. For example, a temp path "C:\tmp\" and file name "casa" give
			// "C:\tmp\casa.log".
			zt.save(component.getTempPath() + component.getActiveFileName(2)+".log");
			// The total is read only after all elements have been added and the log saved.
			double qti=zt.getQti();
			setVar("Qti",qti);
			// Qtis is written only for a positive area, which avoids dividing by zero. When
			// Superficie is 0, this call leaves whatever Qtis already held. Example: Qti = 5000 W
			// and Superficie = 100 m² give Qtis = 50 W/m².
			if (Superficie>0)
				setVar("Qtis",qti/Superficie);
			return true;
		}
				
		/// <summary>
		/// Also the divisor for Qtis in recalc, so its value decides whether Qtis is updated at
		/// all.
		/// </summary>
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
		[Description("Superficie")]
		[Category("A) Generale")]
		public double Superficie
		{
			get	{ return getVarD("Superficie");	}
			// Every input setter follows the same pattern: the value is stored only if checkRange
			// accepts it. Otherwise showRange is called and the stored value stays as it was.
			set
			{
				if (checkRange("Superficie",value)) 
					setVar("Superficie",value);
				else showRange("Superficie");
			}
		}
		
		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[Range("[0;1000]")]
		[Description("Volume")]
		[Category("A) Generale")]
		public double Volume
		{
			get	{ return getVarD("Volume");	}
			set
			{
				if (checkRange("Volume",value)) 
					setVar("Volume",value);
				else showRange("Volume");
			}
		}
		
		/// <summary>
		/// The accepted design indoor temperature lies between 18 and 27 °C inclusive of the
		/// bracketed bounds.
		/// </summary>
		[SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
		[Range("[18;27]")]
		[DisplayName("Temperatura interna")]
		[Description("Temperatura interna di progetto")]
		[Category("A) Generale")]
		public double Ti
		{
			get	{ return getVarD("Ti");	}
			set
			{
				if (checkRange("Ti",value)) 
					setVar("Ti",value);
				else showRange("Ti");
			}
		}
		
		/// <summary>
		/// Accepts -20 to 45 °C. The range is checked on its own, independently of Ti.
		/// </summary>
		[SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
		[Range("[-20;45]")]
		[DisplayName("Temperatura esterna")]
		[Description("Temperatura esterna di progetto")]
		[Category("A) Generale")]
		public double Te
		{
			get	{ return getVarD("Te");	}
			set
			{
				if (checkRange("Te",value)) 
					setVar("Te",value);
				else showRange("Te");
			}
		}
		
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
		[DisplayName("Superficie pareti")]
		[Description("Superficie di pareti perimetrali")]
		[Category(catSupOpacheV)]
		public double ParetiPerimetrali
		{
			get	{ return getVarD("ParetiPerimetrali");	}
			set
			{
				if (checkRange("ParetiPerimetrali",value)) 
					setVar("ParetiPerimetrali",value);
				else showRange("ParetiPerimetrali");
			}
		}
		
		/// <summary>
		/// Transmittances for opaque elements share the range [0;5], which is narrower than the
		/// window transmittance range below.
		/// </summary>
		[SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
		[DisplayName("Trasmittanza pareti")]
		[Description("Trasmittanza unitaria delle pareti perimetrali")]
		[Category(catSupOpacheV)]
		public double UParetiPerimetrali
		{
			get	{ return getVarD("UParetiPerimetrali");	}
			set
			{
				if (checkRange("UParetiPerimetrali",value)) 
					setVar("UParetiPerimetrali",value);
				else showRange("UParetiPerimetrali");
			}
		}
						
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
		[DisplayName("Superficie pareti vano scala")]
		[Description("Superficie di pareti verso vano scala")]
		[Category(catSupOpacheV)]
		public double ParetiVanoScala
		{
			get	{ return getVarD("ParetiVanoScala");	}
			set
			{
				if (checkRange("ParetiVanoScala",value)) 
					setVar("ParetiVanoScala",value);
				else showRange("ParetiVanoScala");
			}
		}
		
		[SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
		[DisplayName("Trasmittanza pareti vano scala")]
		[Description("Trasmittanza unitaria delle pareti verso vani scale")]
		[Category(catSupOpacheV)]
		public double UParetiVanoScala
		{
			get	{ return getVarD("UParetiVanoScala");	}
			set
			{
				if (checkRange("UParetiVanoScala",value)) 
					setVar("UParetiVanoScala",value);
				else showRange("UParetiVanoScala");
			}
		}
		
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
		[DisplayName("Superficie solai cantina/garage")]
		[Description("Superficie di solai verso cantina/garage")]
		[Category(catSupOpacheH)]
		public double SolaiCantina
		{
			get	{ return getVarD("SolaiCantina");	}
			set
			{
				if (checkRange("SolaiCantina",value)) 
					setVar("SolaiCantina",value);
				else showRange("SolaiCantina");
			}
		}
		
		[SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
		[DisplayName("Trasmittanza solai cantina/garage")]
		[Description("Trasmittanza unitaria di solai verso cantina/garage")]
		[Category(catSupOpacheH)]
		public double USolaiCantina
		{
			get	{ return getVarD("USolaiCantina");	}
			set
			{
				if (checkRange("USolaiCantina",value)) 
					setVar("USolaiCantina",value);
				else showRange("USolaiCantina");
			}
		}
				
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
		[DisplayName("Superficie solai sottotetto")]
		[Description("Superficie di solai confinanti verso il sottotetto")]
		[Category(catSupOpacheH)]
		public double SolaiSottotetto
		{
			get	{ return getVarD("SolaiSottotetto");	}
			set
			{
				if (checkRange("SolaiSottotetto",value)) 
					setVar("SolaiSottotetto",value);
				else showRange("SolaiSottotetto");
			}
		}
		
		[SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
		[DisplayName("Trasmittanza solai sottotetto")]
		[Description("Trasmittanza unitaria di solai confinanti verso il sottotetto")]
		[Category(catSupOpacheH)]
		public double USolaiSottotetto
		{
			get	{ return getVarD("USolaiSottotetto");	}
			set
			{
				if (checkRange("USolaiSottotetto",value)) 
					setVar("USolaiSottotetto",value);
				else showRange("USolaiSottotetto");
			}
		}
		
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
		[DisplayName("Superficie solai verso terra")]
		[Description("Superficie di solai verso terra o esterno")]
		[Category(catSupOpacheH)]
		public double SolaiTerreno
		{
			get	{ return getVarD("SolaiTerreno");	}
			set
			{
				if (checkRange("SolaiTerreno",value)) 
					setVar("SolaiTerreno",value);
				else showRange("SolaiTerreno");
			}
		}
		
		[SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
		[DisplayName("Trasmittanza solai verso terra")]
		[Description("Trasmittanza unitaria di solai confinanti verso terra o esterno")]
		[Category(catSupOpacheH)]
		public double USolaiTerreno
		{
			get	{ return getVarD("USolaiTerreno");	}
			set
			{
				if (checkRange("USolaiTerreno",value)) 
					setVar("USolaiTerreno",value);
				else showRange("USolaiTerreno");
			}
		}
		
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
		[DisplayName("Superficie copertura")]
		[Description("Superficie di copertura")]
		[Category(catSupOpacheH)]
		public double Copertura
		{
			get	{ return getVarD("Copertura");	}
			set
			{
				if (checkRange("Copertura",value)) 
					setVar("Copertura",value);
				else showRange("Copertura");
			}
		}
		
		[SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
		[DisplayName("Trasmittanza copertura")]
		[Description("Trasmittanza unitaria della copertura")]
		[Category(catSupOpacheH)]
		public double UCopertura
		{
			get	{ return getVarD("UCopertura");	}
			set
			{
				if (checkRange("UCopertura",value)) 
					setVar("UCopertura",value);
				else showRange("UCopertura");
			}
		}
		
		
		/// <summary>
		/// Window area is passed to addElementoTrasparente, which takes no value like the 0.3 and
		/// 0.4 given to the opaque elements.
		/// </summary>
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
		[DisplayName("Superficie finestrate")]
		[Description("Superficie finestrate")]
		[Category(catSupTrasparenti)]
		public double Finestre
		{
			get	{ return getVarD("Finestre");	}
			set
			{
				if (checkRange("Finestre",value)) 
					setVar("Finestre",value);
				else showRange("Finestre");
			}
		}
		
		/// <summary>
		/// Accepts up to 10, double the limit of the opaque elements, and defaults to 3 in
		/// setDefault.
		/// </summary>
		[SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;10]")]
		[DisplayName("Trasmittanza finestrature")]
		[Description("Trasmittanza unitaria delle finestrature")]
		[Category(catSupTrasparenti)]
		public double UFinestre
		{
			get	{ return getVarD("UFinestre");	}
			set
			{
				if (checkRange("UFinestre",value)) 
					setVar("UFinestre",value);
				else showRange("UFinestre");
			}
		}		
		
		/// <summary>
		/// Read-only: its value is set only by recalc, so it reflects the inputs as of the last
		/// recalculation, not the current ones.
		/// </summary>
		[SdMAttribute(uSdM.W, uSdM.W)]
		[DisplayName("Carico termico invernale")]
		[Description("Carico termico invernale")]
		[Category(catCarichiTermici)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qti
		{
			get	{ return getVarD("Qti");	}
		}
		
		/// <summary>
		/// Read-only and written by recalc only when Superficie is positive; it equals Qti divided
		/// by the area at that time.
		/// </summary>
		[SdMAttribute(uSdM.W_mq, uSdM.W_mq)]
		[DisplayName("Carico termico specifico invernale")]
		[Description("Carico termico specifica invernale")]
		[Category(catCarichiTermici)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qtis
		{
			get	
			{
				return getVarD("Qtis");	
			}
		}

	}
}
