/*
 * Represents one soil layer of a borehole record. It is a child of type 175 and is linked to its
 * parent by matching its "Sondaggio" field against the parent's "Nome". Each property reads and
 * writes a named variable through getVar/setVar. Assigning Terreno loads gamma, Et and fi from the
 * matching "Terreni" type. updateQuote stacks the layers' depths, and getStratoByZ uses those
 * depths to find the layer at a given depth. A static list of parent names, filled by init, feeds
 * the property-grid dropdown through the nested converter.
 */
using selbeZa.core;
using System;
using System.ComponentModel;
 
using System.Drawing.Design;

namespace selbeZa
{
	public class csiStratoTerreno : csiObject
	{
		// ------------
		// construttori
		// ------------
		public csiStratoTerreno(csiComponent component)
			: base (component, 0)
		{
		}

		public csiStratoTerreno(csiComponent component, int index)
			: base (component, index)
		{
			// Only this constructor calls init, so the single-argument one leaves _ListofSondaggi
			// as it was.
			init(); 
		}
		
      	public override void setDefault()
      	{
			base.setDefault();
			hf=0;
			s=50;
			fi=30;
			gamma=1.8;
			// A stored object of the same type overwrites the hard-coded defaults above. If the
			// copied thickness is 0, the next line restores 50.
			copyFrom(component.getObject(csiType()));
			if (s==0) s=50;
      	}
		public override void init()
		{
			base.init();
			// The list holds the "Nome" values of type-175 objects. It is static, so each init
			// refreshes the list seen by every instance.
			_ListofSondaggi	= component.fillStringList(_ListofSondaggi, 175,"Nome",false);
	    }
	    
	    
		// -----------------
		// metodi astratti
		// -----------------
		public override string objectName()
		{
			return "StratoTerreno";
		}
		
		public override string objectListName()
		{
			return "StratiTerreno";
		}
		
        public override int csiType() { return 134; }

        public override int csiParent() { return 175; }
		public override string[] csiParentRelation()
		{
			return new string[2] {"Sondaggio","Nome"};
		}
		
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}
		
	    public override int getIcon(int mode)
	    {
		    return base.getIcon(mode);
		}
		
		public override object getDefaultClass(string tipo)
		{
			if (tipo.Equals("Terreno"))
				return "Territorio.terreni";
			return base.getDefaultClass(tipo);
		}
		
		public override int getArchivioMode(string key)
		{
			// Any key beginning with "Terreno" uses the type archive. Every other key gets 0.
			if (key.StartsWith("Terreno"))
				return component.dbmTipologie;
			return 0;				
		}
		
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiStratoTerreno el = (csiStratoTerreno) csiObj;
			Sondaggio = el.Sondaggio;
			hf = el.hf;
			s = el.s;
			gamma = el.gamma;
			fi = el.fi;
			c = el.c;
		}
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Terreno"))
	        {
		        // Opens a selector over the types filtered to Categoria='Terreni'. It returns the
		        // chosen "Nome", or an empty string when nothing is picked. Other variable names
		        // keep their current value.
		        csiTipo t=(csiTipo) csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona",262,"Categoria='Terreni'",true);
                if (t!=null)
                	return t.getVarS("Nome");
                return "";
           }
			return value;
		}

	    public void updateQuote()
	    {
		    // Gives every layer of the same Sondaggio, including this one, a top depth equal to
		    // the sum of the thicknesses before it. Layers are taken in the order getObjects
		    // returns them. For example, thicknesses 2, 3, 5 get hf 0, 2, 5.
		    double curquote=0;
		    csiObject[] objs = component.getObjects(134,"Sondaggio",Sondaggio);
		    if (!Object.Equals(objs,null))
				foreach(csiObject obj in objs)    
				{ 
					csiStratoTerreno st = (csiStratoTerreno)obj;
					st.hf=curquote;
					curquote+=st.s;
				}
	    }
		public void onChangeTerreno()
		{
			// The values change only when the type is found. c, delta and ca are never taken from
			// the type.
			csiTipo t = component.getTipo("Terreni",Terreno);
			if (t!=null)	
			{
				gamma = t.getParameter("ps");
				Et	= t.getParameter("Et");
				fi=t.getParameter("phi");
			}	
		}
		public csiStratoTerreno getStratoByZ(double z)
		{
			csiStratoTerreno tprec=null;
		    csiObject[] objs = component.getObjects(134,"Sondaggio",Sondaggio);
		    if (!Object.Equals(objs,null))
				foreach(csiObject obj in objs)    
				{ 
					csiStratoTerreno st = (csiStratoTerreno)obj;
					// The first layer is matched by z < s alone, so a negative z also returns it.
					// Later layers use the half-open range [hf, hf+s). With hf 0, 2, 5 and s 2, 3,
					// 5: z=2 gives the second layer and z=10 gives null. Correct results depend on
					// hf having been stacked by updateQuote.
					if (!Object.Equals(tprec,null))
					{
						if (z>=st.hf && z<st.hf+st.s) return st;
					}
					else if(z<st.s) return st;
					tprec=st;
				}
				return null;
		}
		
	    // -----------
	    // proprietà
	    // -----------
        // strutturali
		[Description("Sondaggio")
	    , Category("A) Generale")
	    ,TypeConverter(typeof(objStringConverter))
	    ,RefKey ( 2,"Sondaggio.Nome" )]
		public string	Sondaggio
		{
			// Returns an empty string until the list is filled. After that, getCheckString
			// receives the first listed name.
			get { if (!Object.Equals(_ListofSondaggi,null)) return getCheckString("Sondaggio",_ListofSondaggi[0]); return ""; }
			set { setVar("Sondaggio",value); }
		}
		
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))
		,Description("Tipologia di terreno attraversata")
		, Category("A) Generale")
		,Position(-1,1,0)]
		public string Terreno
		{
			get { return getVarS("Terreno"); }
			// Each assignment reloads gamma, Et and fi from the type table.
			set { setVar("Terreno", value); onChangeTerreno(); }
		}
        
		[SdMAttribute(uSdM.m, uSdM.ft)
	    , DisplayName("Profondità")
	    , Description("Profondità dal piano di campagna del limite superiore dello strato")
	    , Category("A) Generale")]
		public double hf
		{
			get { return getVarD("hf"); }
			set { setVar("hf",value); }
		}

        [SdMAttribute(uSdM.m, uSdM.ft)
	    , DisplayName("Spessore")
	    , Description("Spessore")
	    , Category("A) Generale")]
		public double s
		{
			get { return getVarD("s"); }
			set { setVar("s",value); }
		}

        [SdMAttribute(uSdM.kN_mc, uSdM.kN_mc)
	    , DisplayName("Peso specifico")
	    , Description("Peso specifico")
	    , Category("A) Generale")]
		public double gamma
		{
			get { return getVarD("gamma"); }
			set { setVar("gamma",value); }
		}

		[DisplayName("Angolo di attrito")
	    , Description("Angolo di attrito interno [°]")
	    , Category("A) Generale")]
		public double fi
		{
			get { return getVarD("fi"); }
			set { setVar("fi",value); }
		}

        [SdMAttribute(uSdM.kPa, uSdM.kPa)
	    , DisplayName("Coesione")
	    , Description("Coesione")
	    , Category("A) Generale")]
		public double c
		{
			get { return getVarD("c"); }
			set { setVar("c",value); }
		}

        [SdMAttribute(uSdM.MPa, uSdM.MPa)
	    , DisplayName("Modulo E")
	    , Description("Modulo E")
	    , Category("A) Generale")]
		public double Et
		{
			get { return getVarD("Et"); }
			set { setVar("Et",value); }
		}


		[DisplayName("Aderenza")
	    , Description("Aderenza terreno-fondazione [°]")
	    , Category("A) Generale")]
		public double delta
		{
			get { return getVarD("delta"); }
			set { setVar("delta",value); }
		}

        [SdMAttribute(uSdM.kPa, uSdM.kPa)
	    , DisplayName("Adesione")
	    , Description("Adesione terreno-fondazione")
	    , Category("A) Generale")]
		public double ca
		{
			get { return getVarD("ca"); }
			set { setVar("ca",value); }
		}
		public static string[]	_ListofSondaggi = null;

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
				// Because the values are exclusive, only names from the shared list can be chosen.
				// Any other property gets null.
				if (context.PropertyDescriptor.Name.Equals("Sondaggio"))
					return new StandardValuesCollection(_ListofSondaggi);
				return null;
			}
		}
	}
	
}
