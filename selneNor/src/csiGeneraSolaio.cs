using selneNor.core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
 
 

using System.Drawing.Design;
 

namespace selneNor
{
	public class csiGeneraSolaio : csiObject
	{
		// ------------
		// construttori
		// ------------
		public csiGeneraSolaio(csiComponent component)
			: base (component, 0)
		{
		}

		public csiGeneraSolaio(csiComponent component, int index)
			: base (component, index)
		{
			init(); 
		}
		
		public override void init()
		{
			base.init();
			_ListofTipoSolaio		= component.fillStringList(_ListofTipoSolaio, 208,"Nome","Categoria","Modelli.strutture.solai",false);
			_ListofTipoTrave    = component.fillStringList(_ListofTipoTrave, 208,"Nome","Categoria","Modelli.strutture.travi",false);
	    }
	    
      	public override void setDefault()
      	{
			base.setDefault();
			Larghezza=3;
			Luce1=3;
			Luce2=4;
			copyFrom(component.getObject(csiType()));
      	}
      	
		// -----------------
		// metodi astratti
		// -----------------
		public override string objectName()
		{
			return "GeneraSolaio";
		}
		
        public override int csiType() { return 3106;}

        public override bool isSingle() { return true; }
						
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiGeneraSolaio el = (csiGeneraSolaio) csiObj;
			Piano = el.Piano;
			X = el.X;
			Y = el.Y;
		}

        public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string,csiActionCommand> l_ListofCommands = new Dictionary<string, csiActionCommand>{};

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = csiCmd.GENERA;
            cmd.bDataEditView = true;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.icon = icons.GENERA;
			cmd.title = "Genera";
            l_ListofCommands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = csiCmd.RESET;
            cmd.bDataEditView = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = icons.ERASE;
            cmd.title = "Reset";
            l_ListofCommands.Add(cmd.title, cmd);

            return l_ListofCommands;
		}

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (action)
            {
                case csiCmd.GENERA:
                    {
                        generaCarpenteria();
                        IEdsView vista  = component.getView(Vista);
                  			if (!object.Equals(vista, null))
	                  			((IEdsCADView)vista).regen();
                        return true;
                    }
                case csiCmd.RESET:
                    {
	                        reset();
	                        return true;
                    }
            }
            return false;
        }
        
        double xo=0;
        double yo=0;
        double angle=0;
		public void makeLuce(csiTipologia trave1, double luce, csiTipologia trave2)
		{
			double s1=trave2.Forma2D.getLunghezza(uSdM_L.m);
			double s2=trave2.Forma2D.getLunghezza(uSdM_L.m);
			makeCampo(xo,yo,luce,Larghezza*100,angle);
			if (angle==0)
				xo+=luce+s1/2;
			else
				yo+=luce+s1/2;
			makeTraveCA(trave2,xo,yo,Larghezza*100,angle);
			if (angle==0)
				xo+=s2/2;
			else
				yo+=s2/2;

		}
        public void generaCarpenteria()
		{
			csiTipologia t1 = component.getTipologia(TipoTrave1, true);
			csiTipologia t2 = component.getTipologia(TipoTrave2, true);
			csiTipologia t3 = component.getTipologia(TipoTrave3, true);
			csiTipologia t4 = component.getTipologia(TipoTrave4, true);
			csiTipologia t5 = component.getTipologia(TipoTrave5, true);
			csiTipologia t6 = component.getTipologia(TipoTrave6, true);
			csiTipologia tb=t1;
			if (object.Equals(t1, null) || object.Equals(t2, null) || 
				object.Equals(t3, null) || object.Equals(t4, null) ||
				object.Equals(t5, null) || object.Equals(t6, null))
				return;

			angle=0;
			xo=X;
			yo=Y;
			if (SbalzoSx==0)
			{
				if (Direzione.Equals("Verticale"))
					yo+=t1.Forma2D.getLunghezza(uSdM_L.m)/2;
				else
					xo+=t1.Forma2D.getLunghezza(uSdM_L.m)/2;
			}
			double sSX = SbalzoSx*100;
			double sDX = SbalzoDx*100;
			double l1  = Luce1*100;
			double l2  = Luce2*100;
			double l3  = Luce3*100;
			double l4  = Luce4*100;
			double l5  = Luce5*100;
			double larghezza=Larghezza*100;
			if (sSX>0)
				sSX-=t1.Forma2D.getLunghezza(uSdM_L.m)/2;
			if (l1>0)
			{
				l1-=t1.Forma2D.getLunghezza(uSdM_L.m)/2;
				l1-=t2.Forma2D.getLunghezza(uSdM_L.m)/2;
				tb=t2;
			}
			if (l2>0)
			{
				l2-=t2.Forma2D.getLunghezza(uSdM_L.m)/2;
				l2-=t3.Forma2D.getLunghezza(uSdM_L.m)/2;
				tb=t3;
			}
			if (l3>0)
			{
				l3-=t3.Forma2D.getLunghezza(uSdM_L.m)/2;
				l3-=t4.Forma2D.getLunghezza(uSdM_L.m)/2;
				tb=t4;
			}
			if (l4>0)
			{
				l4-=t4.Forma2D.getLunghezza(uSdM_L.m)/2;
				l4-=t5.Forma2D.getLunghezza(uSdM_L.m)/2;
				tb=t5;
			}
			if (l5>0)
			{
				l5-=t5.Forma2D.getLunghezza(uSdM_L.m)/2;
				l5-=t6.Forma2D.getLunghezza(uSdM_L.m)/2;
				tb=t6;
			}
			if (sDX>0)
				sDX-=tb.Forma2D.getLunghezza(uSdM_L.m)/2;
			if (Direzione.Equals("Verticale"))
				angle=90;
				
			
			if (sSX>0)
			{
				makeCampo(xo,yo,sSX,larghezza,angle);
				if (angle==0)
					xo+=sSX+t1.Forma2D.getLunghezza(uSdM_L.m)/2;
				else
					yo+=sSX+t1.Forma2D.getLunghezza(uSdM_L.m)/2;
				makeTraveCA(t1,xo,yo,larghezza,angle);
				if (angle==0)
					xo+=t1.Forma2D.getLunghezza(uSdM_L.m)/2;
				else
					yo+=t1.Forma2D.getLunghezza(uSdM_L.m)/2;

			}
			else
			{
				if (angle==0)
					xo-=t1.Forma2D.getLunghezza(uSdM_L.m)/2;
				else
					yo-=t1.Forma2D.getLunghezza(uSdM_L.m)/2;
				makeTraveCA(t1,xo,yo,larghezza,angle);
				if (angle==0)
					xo+=t1.Forma2D.getLunghezza(uSdM_L.m)/2;
				else
					yo+=t1.Forma2D.getLunghezza(uSdM_L.m)/2;
			}

			if (l1>0)
				makeLuce(t1,l1,t2);
			if (l2>0)
				makeLuce(t2,l2,t3);
			if (l3>0)
				makeLuce(t3,l3,t4);
			if (l4>0)
				makeLuce(t4,l4,t5);
			if (l5>0)
				makeLuce(t5,l5,t6);

			if (sDX>0)
			{
				makeCampo(xo,yo,sDX,larghezza,angle);
				xo+=sDX+tb.Forma2D.getLunghezza(uSdM_L.m);
			}
		}

        public void makeCampo(double xo, double yo, double luce, double larghezza, double angle)
        {
            csiCampoSolaioLC csi = new csiCampoSolaioLC(component);
            csi.createDataRow();
            csi.setDefault();
			csi.setRotZ(angle);
            csi.Piano = Piano;
            csi.Tipologia = component.getTipologia(TipoSolaio, true).Nome;
            point3D[] coords = new point3D[4];
            if (angle == 0)
            {
                coords[0] = new point3D(xo,yo,0);
                coords[1] = new point3D(xo+luce, yo,  0);
                coords[2] = new point3D(xo+luce, yo+larghezza, 0);
                coords[3] = new point3D(xo,yo+larghezza,0);
            }
            else if (angle == 90)
            {
                coords[0] = new point3D(xo,yo,0);
                coords[1] = new point3D(xo+larghezza, yo,  0);
                coords[2] = new point3D(xo+larghezza, yo+luce, 0);
                coords[3] = new point3D(xo,yo+luce,0);
            }
            csi.saveCoords(coords);
            component.addNewObject(csi);
        }
        public void makeTraveCA(csiTipologia t, double xo, double yo, double lunghezza, double angle)
        {
	          csiTraveCA csi = new csiTraveCA(component);
	          csi.createDataRow();
	          csi.setDefault();
             csi.setRotZ(angle);
	          csi.Piano = Piano;
	          csi.setVar("Tipologia",t.Nome);
	          csi.setVar("X",xo);
	          csi.setVar("Y",yo);
			    if (angle==0)
			    {
					csi.setX2(xo);
					csi.setY2(yo+lunghezza);
			    }
			    else
			    {
					csi.setX2(xo+lunghezza);
					csi.setY2(yo);
			    }
	          component.addNewObject(csi);
      }

        public void makeTraveLegno(csiTipologia t, double xo, double yo, double lunghezza,double angle)
        {
	          csiTraveLegno csi = new csiTraveLegno(component);
	          csi.createDataRow();
	          csi.setDefault();
                    csi.setRotZ(angle);
	          csi.Piano = Piano;
	          csi.setVar("Tipologia",t.Nome);
			    csi.X=xo;
			    csi.Y=yo;
			    if (angle==0)
			    {
					csi.setX2(xo);
					csi.setY2(yo+lunghezza);
			    }
			    else
			    {
					csi.setX2(xo+lunghezza);
					csi.setY2(yo);
			    }
	          component.addNewObject(csi);
      }
		public void makeSezione(double xo, double yo, double lunghezza, double angle)
		{
			csiPiano p = (csiPiano) component.getObject(400, "Nome",Piano);
			csiSezioneSolaioLC csi = new csiSezioneSolaioLC(component);
			csi.createDataRow();
			csi.setDefault();
			csi.Nome = "S"+csi.ID;
			csi.Piano = Piano;
			xo+=p.getEdificio().getBasePoint().x;
			yo+=p.getEdificio().getBasePoint().y;
			csi.X=xo;
			csi.Y=yo;
			if (angle==0)
                    {
                        csi.X2 = xo + lunghezza;
                        csi.Y2 = yo;
                    }
                    else
                    {
                        csi.X2 = xo;
                        csi.Y2 = yo + lunghezza;
                    }
			component.addNewObject(csi);
		}

        public void reset()
        {
            Luce1 = 0;
            Luce2 = 0;
            Luce3 = 0;
            Luce4 = 0;
            Luce5 = 0;
        }
        // -----------
	        // proprietà
	        // -----------
	        [Description("Direzione del solaio")
	        ,Category("A) Generale")
	        , TypeConverter(typeof(objStringConverter))]
			public string		Direzione
			{
				get { return getCheckString("Direzione",_ListofDirezione[0]); }
				set { setVar("Direzione",value); }
			}
	        [SdMAttribute(uSdM.m, uSdM.inch)
	        ,Description("Luce dello sbalzo a sinistra 0=non esiste")
	        ,Category("A) Generale")]
			public double		SbalzoSx
			{
				get { return getVarD("SbalzoSx"); }
				set { setVar("SbalzoSx",value); }
			}
	        [DisplayName("Trave al 1° appoggio")
	        ,Description("Tipologia di trave al 1° appoggio")
	        ,Category("A) Generale")
	        , TypeConverter(typeof(objStringConverter))]
			public string		TipoTrave1
			{
				get { return getCheckString("TipoTrave1",_ListofTipoTrave[0]); }
				set { setVar("TipoTrave1",value); }
			}
	        [SdMAttribute(uSdM.m, uSdM.inch)
#if !XbimSDM
			 ,Range("[0.5;10]")
#endif
	        ,Description("Luce della prima campata")
	        ,Category("A) Generale")]
			public double		Luce1
			{
				get { return getVarD("Luce1"); }
				set { setVarRange("Luce1",value); }
			}
	        [DisplayName("Trave al 2° appoggio")
	        ,Description("Tipologia di trave al 2° appoggio")
	        ,Category("A) Generale")
	        ,TypeConverter(typeof(objStringConverter))]
			public string		TipoTrave2
			{
				get { return getCheckString("TipoTrave2",_ListofTipoTrave[0]); }
				set { setVar("TipoTrave2",value); }
			}
	        [SdMAttribute(uSdM.m, uSdM.inch)
#if !XbimSDM
			 ,Range("[0;10]")
                    #endif
	        ,Description("Luce della seconda campata 0=non esiste")
	        ,Category("A) Generale")]
			public double		Luce2
			{
				get { return getVarD("Luce2"); }
				set { setVarRange("Luce2",value); }
			}
	        [DisplayName("Trave al 3° appoggio")
	        ,Description("Tipologia di trave al 3° appoggio")
	        ,Category("A) Generale")
	        ,TypeConverter(typeof(objStringConverter))]
			public string		TipoTrave3
			{
				get { return getCheckString("TipoTrave3",_ListofTipoTrave[0]); }
				set { setVar("TipoTrave3",value); }
			}
	        [SdMAttribute(uSdM.m, uSdM.inch)
#if !XbimSDM
			 ,Range("[0;10]")
                    #endif
	        ,Description("Luce della terza campata 0=non esiste")
	        ,Category("A) Generale")]
			public double		Luce3
			{
				get { return getVarD("Luce3"); }
				set { setVarRange("Luce3",value); }
			}
	        [DisplayName("Trave al 4° appoggio")
	        ,Description("Tipologia di trave al 4° appoggio")
	        ,Category("A) Generale")
	        ,TypeConverter(typeof(objStringConverter))]
			public string		TipoTrave4
			{
				get { return getCheckString("TipoTrave4",_ListofTipoTrave[0]); }
				set { setVar("TipoTrave4",value); }
			}
	        [SdMAttribute(uSdM.m, uSdM.inch)
#if !XbimSDM
			 ,Range("[0;10]")
                    #endif
	        ,Description("Luce della quarta campata 0=non esiste")
	        ,Category("A) Generale")]
			public double		Luce4
			{
				get { return getVarD("Luce4"); }
				set { setVarRange("Luce4",value); }
			}
	        [DisplayName("Trave al 5° appoggio")
	        ,Description("Tipologia di trave al 5° appoggio")
	        ,Category("A) Generale")
	        ,TypeConverter(typeof(objStringConverter))]
			public string		TipoTrave5
			{
				get { return getCheckString("TipoTrave5",_ListofTipoTrave[0]); }
				set { setVar("TipoTrave5",value); }
			}
	        [SdMAttribute(uSdM.m, uSdM.inch)
#if !XbimSDM
			 ,Range("[0;10]")
                    #endif
	        ,Description("Luce della quinta campata 0=non esiste")
	        ,Category("A) Generale")]
			public double		Luce5
			{
				get { return getVarD("Luce5"); }
				set { setVarRange("Luce5",value); }
			}
	        [DisplayName("Trave al 6° appoggio")
	        ,Description("Tipologia di trave al 6° appoggio")
	        ,Category("A) Generale")
	        ,TypeConverter(typeof(objStringConverter))]
			public string		TipoTrave6
			{
				get { return getCheckString("TipoTrave6",_ListofTipoTrave[0]); }
				set { setVar("TipoTrave6",value); }
			}
	        [SdMAttribute(uSdM.m, uSdM.inch)
	        ,Description("Luce dello sbalzo a destra 0=non esiste")
	        ,Category("A) Generale")]
			public double		SbalzoDx
			{
				get { return getVarD("SbalzoDx"); }
				set { setVar("SbalzoDx",value); }
			}
	        [Description("Tipologia di solaio")
	        ,Category("A) Generale")
	        ,TypeConverter(typeof(objStringConverter))]
			public string		TipoSolaio
			{
				get { return getCheckString("TipoSolaio",_ListofTipoSolaio[0]); }
				set { setVar("TipoSolaio",value); }
			}
	        [SdMAttribute(uSdM.m, uSdM.inch)
	        ,Description("Larghezza del solaio")
	        ,Category("A) Generale")]
			public double		Larghezza
			{
				get { return getVarD("Larghezza"); }
				set { setVar("Larghezza",value); }
			}
	        [Browsable(false)]
			public string		Piano
			{
				get { return getVarS("Piano"); }
				set { setVar("Piano",value); }
			}
	        [Browsable(false)]
			public double		X		
			{
				get { return getVarD("X"); }
				set { setVar("X",value); }
			}
        	[Browsable(false)]
			public double		Y		
			{
				get { return getVarD("Y"); }
				set { setVar("Y",value); }
			}
        	[Browsable(false)]
			public int		Vista
			{
				get { return getVarI("Vista"); }
				set { setVar("Vista",value); }
			}
			public static string[] _ListofDirezione = new string[] {"Orizzontale","Verticale"};
			public static string[] _ListofTipoSolaio = null;
			public static string[] _ListofTipoTrave = null;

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
				if (context.PropertyDescriptor.Name == "Direzione")
					return new StandardValuesCollection(_ListofDirezione);
				else if (context.PropertyDescriptor.Name == "TipoSolaio")
					return new StandardValuesCollection(_ListofTipoSolaio);
				else if (context.PropertyDescriptor.Name.StartsWith("TipoTrave"))
					return new StandardValuesCollection(_ListofTipoTrave);
				return null;
			}
		}
	}
}
