/*
 * Models an opening in a wall: its properties are read and written as named variables through the
 * base element, and its plan drawing is built along the linked wall. add creates a fully set-up
 * instance from the type-639 object and registers it with the component. getMuro resolves Link to
 * the wall, and getShape2D, getGeometryWidth and getTooltip depend on that wall and on the
 * tipologia's 3D shape. Profile, steel and count properties only appear when getExt() is
 * "apevani".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json;

namespace selbeZa
{
public class csiAperturaMuro : csiElement
{
public const string catProfilati = "P) Profilati";

public csiAperturaMuro(csiComponent component) : base(component) {}
public csiAperturaMuro(csiComponent component,int index) : base(component,index) {}
public csiAperturaMuro(csiComponent component,int index, bool bInit) : base(component,index) {}

public override void setDefault()
{
	base.setDefault();
	copyFrom(component.getObject(csiType()));
	Nome=component.getNextName(csiType(),"");
}
public override string objectName(){ return "AperturaMuro";}
public override string objectListName(){ return "ApertureMuro";}
public override int csiType()
{
	return 639;
}
/// <summary>
/// Makes Tipo a drop-down limited to Edifici._ListofTipoAperturaVerticale; any other property gets
/// no standard values.
/// </summary>
private class objStringConverter : StringConverter
{
public override bool GetStandardValuesSupported(ITypeDescriptorContext context){return true;}
public override bool GetStandardValuesExclusive(ITypeDescriptorContext context){return true;}
public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
{
if(context.PropertyDescriptor.Name.Equals("Tipo")) 
return new StandardValuesCollection(Edifici._ListofTipoAperturaVerticale);
else
	return null;
}
}
[Description("Tipo")]
[Category("A) Generale")]
[TypeConverter(typeof(objStringConverter))]
public string Tipo
{
	get
	{
		// The first entry of the type list is passed to getCheckString as its fallback value.
		return getCheckString("Tipo",Edifici._ListofTipoAperturaVerticale[0]);
	}
	set
	{
		setVar("Tipo",value);
	}
}
[Description("Posizione")]
[Category("B) Posizione")]
public string Posizione
{
	get
	{
		return getVarS("Posizione");
	}
}
[SdMAttribute(uSdM.mq,uSdM.ftsq)]
[Description("Superficie")]
[Category("D) Calcolo")]
[TypeConverter(typeof(selneNorDoubleConverter))]
public double Superficie
{
	get
	{
		// Recomputed on every read as getLunghezza() times getAltezza() in metres and passed to
		// setVarD, whose result is returned; with no tipologia or 3D shape both factors are 0.
		return setVarD("Superficie",getLunghezza()*getAltezza());
	}
}
[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
[DisplayName("Profilato")]
[Description("Tipologia del profilato")]
[Category(csiAperturaMuro.catProfilati)]
public string Profilato
{
	get
	{
		return getVarS("Profilato");
	}
	set
	{
		setVar("Profilato",value);
	}
}
[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
[DisplayName("Acciaio")]
[Description("Tipologia del profilato")]
[Category(csiAperturaMuro.catProfilati)]
public string Acciaio
{
	get
	{
		return getVarS("Acciaio");
	}
	set
	{
		setVar("Acciaio",value);
	}
}
[DisplayName("Numero di profilati")]
[Description("Numero di profilati totali nell'apertura: 2,4,6")]
[Category(csiAperturaMuro.catProfilati)]
public Int32 numProfilati
{
	get
	{
		return getVarI("numProfilati");
	}
	set
	{
		setVarI("numProfilati",value);
	}
}
public override string[] getHideProperties()
{
	List<string> ret=new List<string>(base.getHideProperties());
	ret.AddRange(new string[]{"rotZ","Y"});
	// rotZ and Y are always hidden, and the three profile properties are also hidden unless the
	// extension is "apevani".
	if(!getExt().Equals("apevani")) ret.AddRange(new string[]{"Profilato","Acciaio","numProfilati"});
	return ret.ToArray();
}
public override string getTooltip(csiDrawMode mode)
{
	string ret="";
	csiObject par=getParent();
	csiObject objDraw=component.getDrawObject(mode.cadView);
	csiTipologia t=getTipologia();
	if(!Equals(t,null))
		ret=t.Descrizione;
	else
		ret=Nome;
	// Z is shown only when positive, with up to two decimals, for example "Z=12.5cm".
	if(getZ(mode.drawmode)>0) ret=ret+"\r\nZ="+getZ(mode.drawmode).ToString("0.##")+"cm";
	// The profile line needs a positive count and non-empty profile and steel, giving for example
	// "4xP1(A1)".
	if(getExt().Equals("apevani"))
	if(this.numProfilati>0 && !this.Profilato.Equals("") && !this.Acciaio.Equals(""))
		ret=ret+"\r\n"+this.numProfilati.ToString()+"x"+this.Profilato+"("+this.Acciaio+")";
	return ret;
}
public override int getIcon(int mode)
{
	return 1199;
}

public override void copyFrom(csiObject csiObj)
{
	base.copyFrom(csiObj);
	// The source must be a csiAperturaMuro, or the cast throws; Posizione has no setter, so it
	// is copied with setVar.
	csiAperturaMuro ap=(csiAperturaMuro)csiObj;
	setVar("Posizione",ap.Posizione);
}
public override string getGeometryType(string viewtype)
{
	if(viewtype.Equals("pianta"))
		return "lineare";
	else
		return "";
}
public override double getGeometryWidth(string viewtype)
{
	// The width is Spessore / 100 less 0.1, so a wall with Spessore 30 gives 0.2, and there is no
	// width without a linked wall.
	if(viewtype.Equals("pianta"))
	{
		csiMuro m=getMuro();
		if(m!=null) return ((m.Spessore/100.0)-0.1);
		else return 0;
	}
	else
		return 0;
}
public override string find(object sender,string varname,string value)
{
	// The match is by prefix, so variable names that start with "Acciaio" or "Profilato" also open
	// the selection list; a cancelled selection returns an empty string.
	if(varname.StartsWith("Acciaio")) 
	{
		csiTipo tipo=(csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase,this,"Seleziona",262,"Categoria='Acciai.Carpenteria'",true);
		if(tipo!=null) return tipo.getVarS("Nome");
		else return "";
	}
	else if(varname.StartsWith("Profilato")) 
	{
		csiTipologia t=(csiTipologia)csiActionCommand.SelectByListEditor(component,this,"Seleziona",208,"Categoria LIKE 'Materiali.Profilati%'",true);
		if(t!=null)return t.getVarS("Nome");
		else return "";
	}
	return base.find(sender,varname,value);
}
public static csiAperturaMuro add(csiComponent component, csiObject sender,String tipo,double X,double Z,String Tipologia)
{
	// Returns null when the component has no type-639 object; otherwise a new data row is created
	// before setDefault, so the defaults go into the new row.
	csiAperturaMuro ret=(csiAperturaMuro)component.getObject(639,0);
	if (ret!=null)
	{
		ret.createDataRow();
		ret.setDefault();
		ret.setVar("Link",sender.getLink());
		// sender must be a csiProduct, or the cast throws; Posizione takes the sender's link
		// name.
		ret.setVar("Posizione",((csiProduct)sender).getLinkName());
		// An empty Tipologia keeps whatever setDefault copied.
		if(!Tipologia.Equals(""))
			ret.setVar("Tipologia",Tipologia);
		// A blank or "(non assegnato)" style is replaced by the object name.
		if(ret.Stile.Equals("") || ret.Stile.Equals("(non assegnato)"))
			ret.Stile=ret.objectName();
		ret.Tipo=tipo;
		ret.setVar("X",X);
		ret.setVar("Z",Z);
		component.addNewObject(ret);
	}
	return ret;
}
public csiMuro getMuro()
{
	return (csiMuro)csiObjectLink.getCsiObject(component,this.Link);
}
public double getLunghezza()
{
	csiTipologia t=getTipologia();
	// Both dimensions are read in metres, and 0 is returned when there is no tipologia or 3D
	// shape.
	if(t!=null && t.Forma3D!=null) return t.Forma3D.getLarghezza(uSdM_L.m);
	else return 0;
}
public double getAltezza()
{
	csiTipologia t=getTipologia();
	if(t!=null && t.Forma3D!=null) return t.Forma3D.getAltezza(uSdM_L.m);
	else return 0;
}
public override csiActionCommand checkActionCommand(csiActionCommand ac)
{
	// For cmd 1 in mode 0 only, sets the columns shown in the list.
	if(ac.cmd==1)
	{
		if(ac.mode==0)
		ac.columns="Nome;Tipologia;Posizione;Stile";
	}
	return ac;
}
public static double stepH=20;
public static double stepV=20;
public static double hDav=100;

public override Dictionary<string, csiActionCommand> getCommands()
{
	Dictionary<string,csiActionCommand> ret=base.getCommands();
	if(Equals(ret,null)) ret=new System.Collections.Generic.Dictionary<String,csiActionCommand>();
	return ret;
}
public override bool ExecuteAction(object sender,int action, int param1, int param2, string param3)
{
	string s=component.getCommandKey(getCommands(),action);
	return base.ExecuteAction(sender,action, param1, param2, param3);
}
public override csiShape2D getShape2D(csiDrawMode mode,csiRifInfo rif)
{
	// The segment starts at progressive X along the wall and runs for the opening's width, which
	// is 0.8 when there is no shape, along the wall tangent. incl is in degrees, so with incl 90
	// and width 0.8 the end point is start + (0, 0.8). The two points are stored in slot 0 before
	// csiRappresentazioneMultiLinea builds the shape.
	double x=getX(0);
	csiMuro m=(csiMuro)csiObjectLink.getCsiObject(component,this.Link);
	if(m==null) return null;
	point3D p=csiRappresentazioneMultiLinea.getPointByProg(m,x,false);
	double l=0.8;
	csiTipologia t=getTipologia();
	if (t!=null && t.Forma3D!=null) l=t.Forma3D.getLarghezza(uSdM_L.m);
	retta r=csiRappresentazioneMultiLinea.getTangenteByProg(m,x,false);
	point3D p1=new point3D(p.x+l*Math.Cos(r.incl/180.0*Math.PI),p.y+l*Math.Sin(r.incl/180.0*Math.PI),p.z);
	coords=new point3D[]{p,p1};
	saveCoords(0,coords);
	return csiRappresentazioneMultiLinea.getShape2D(this,mode,rif);
}
public override void draw(csiDrawMode mode)
{
	csiObject objDraw=component.getDrawObject(mode.cadView);
	mode.cadView.addLayer(getLayerName(mode),csiColor.foreground,0,true);
	// changeLayer returns the layer that was active, and it is restored at the end; only drawmode
	// 0 draws anything.
	string s=mode.cadView.changeLayer(getLayerName(mode));
	csiRifInfo rif=null;
	if(mode.drawmode==0)
	{
		csiShape2D s1=getShape2D(mode,rif);
		if(!Equals(s1,null))
		s1.draw(mode.cadView);
	}
	mode.cadView.changeLayer(s);
}
}
}
