/*
 * Models an opening in a room, placed as a point with the element's X and Y. add creates a linked
 * instance from the type-638 object. New objects from the create commands become doors: the
 * default "porta 80" command gives style Porta80, and "porta 70" gives Porta70. isInContainer
 * finds the type-407 object whose outline holds the opening's point. Moves are passed to
 * csiRappresentazionePunto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json;

namespace selbeZa
{
public class csiAperturaVano : csiBuildingElement
{
	public csiAperturaVano(csiComponent component) : base(component) {}
	public csiAperturaVano(csiComponent component,int index) : base(component,index) {}
	public csiAperturaVano(csiComponent component,int index, bool bInit) : base(component,index) {}

	public override void setDefault()
	{
		base.setDefault();
		// Copies from the type's object first and only then assigns the next free name, so the
		// copy cannot overwrite the name.
		copyFrom(component.getObject(csiType()));
		Nome=component.getNextName(csiType(),"");
	}
	public override string objectName(){ return "AperturaVano";}
	public override string objectListName(){ return "ApertureVano";}
	public override int csiType()
	{
		return 638;
	}
	public override string[] getHideProperties()
	{
		List<string> ret=new List<string>(base.getHideProperties());
		ret.Add("Tipologia");
		return ret.ToArray();
	}
	public override string getTooltip(csiDrawMode mode)
	{
		return Nome;
	}
	public override int getIcon(int mode)
	{
		return 1199;
	}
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
			return getCheckString("Tipo",Edifici._ListofTipoAperturaVerticale[0]);
		}
		set
		{
			setVar("Tipo",value);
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
			// Returns the stored value unchanged; unlike the wall opening, nothing here computes
			// it.
			return getVarD("Superficie");
		}
	}
	public override void copyFrom(csiObject csiObj)
	{
		base.copyFrom(csiObj);
		// The source must be a csiAperturaVano, or the cast throws.
		csiAperturaVano ap=(csiAperturaVano)csiObj;
	}
	public override bool isRotation(string viewtype)
	{
		// Rotation is allowed only in the "pianta" view.
		if(viewtype.Equals("pianta")) return true;
		else return false;
	}
public override string getNewObjectName()
{
return "Crea porta 80";
}
public override String[] getNewObjectList()
{
	return new String[]{"Crea porta 70"}; 
}
public override bool isInContainer(csiObject obj)
{
	if(obj.csiType()==407)
	{
		point3D[] pts=obj.loadCoords(0);
		// Null outlines and outlines with fewer than three points are never containers; otherwise
		// the test uses the outline's 2D points against this opening's X and Y in slot 0.
		if(Equals(pts,null) || pts.Length<3) return false;
		return geometry.isPointInArea(point2D.getList2D(pts,1,1),getX(0),getY(0));
	}
	return false;
}
public static csiAperturaVano add(csiComponent component, csiObject sender,String tipo,double X,double Z,String Tipologia)
{
	// Returns null when the component has no type-638 object. Unlike the wall version, it sets no
	// Posizione or Tipologia.
	csiAperturaVano ret=(csiAperturaVano)component.getObject(638,0);
	if (ret!=null)
	{
		ret.createDataRow();
		ret.setDefault();
		ret.setVar("Link",sender.getLink());
		// A blank or "(non assegnato)" style becomes the object name.
		if(ret.Stile.Equals("") || ret.Stile.Equals("(non assegnato)"))
			ret.setVarS("Stile",ret.objectName());
		ret.Tipo=tipo;
		ret.setVar("X",X);
		ret.setVar("Y",Z);
		component.addNewObject(ret);
	}
	return ret;
}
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
public override csiActionCommand checkActionCommand(csiActionCommand ac)
{
	if(ac.cmd==1)
	{
		if(ac.mode==0)
		ac.columns="Nome;Tipologia";
	}
	return ac;
}
public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
{
	if(req.ac.csiObj!=null)
	{
		// An empty query falls to the 80 cm door, and "porta 80" is checked first. Any other query
		// leaves Tipo and Stile unchanged.
		if(req.query.Equals("") || req.query.Contains("porta 80"))
		{
			req.ac.csiObj.setVar("Tipo","Porta");
			req.ac.csiObj.setVar("Stile","Porta80");
		}
		else if(req.query.Contains("porta 70"))
		{
			req.ac.csiObj.setVar("Tipo","Porta");
			req.ac.csiObj.setVar("Stile","Porta70");
		}
	}
}
public static double stepH=20;
public static double stepV=20;
public static double hDav=100;
public override void moveLocation(csiDrawMode mode,double dx, double dy)
{
	// Moves are applied through the point representation rather than changing coordinates here.
	csiRappresentazionePunto.moveLocation(this,mode,dx,dy);
}
}
}
