/*
 * Represents a column standing on a floor, which it refers to by the floor's name in Piano. New
 * columns start as a copy of the type's template object, shifted 1.0 in X and Y and given the next
 * free name. Geometry comes from the Tipologia section: volume is floor height times section area,
 * and the 2D and 3D shapes are placed relative to the floor's reference. draw picks 2D or 3D by
 * drawmode on a layer named "Pilastro", and newGraphObject sends a command 8 to the component to
 * create one under a parent floor.
 */
using System;
using selneNor.core;

namespace selneNor
{
  public class csiPilastro : csiElement{
  public csiPilastro(csiComponent component):base(component,0){}
  public csiPilastro(csiComponent component,int index):base(component,index){ init();}
  public csiPilastro(csiComponent component,int index,bool bInit):base(component,index){
    if(bInit)init();}
  public override void setDefault(){base.setDefault();
    // The template is copied first because copyFrom sets Nome to the ID string, so getNextName
    // must run afterwards to give the final name.
    copyFrom(component.getObject(csiType()));
    Nome=component.getNextName(csiType(),"");}
  public override void init() { base.init();
    csiEdificio.checkPiani(component);}
  public override void copyFrom(csiObject csiObj)
  { csiPilastro p = (csiPilastro)csiObj;
    Nome = ID.ToString();
    Piano = p.Piano;
    // The copy lands 1.0 away from the source in each axis; for a source at (5,5) it is placed at
    // (6,6).
    X = p.X + 1.0;
    Y = p.Y + 1.0;
    setRotZ(p.getRotZ());
    Tipologia = p.Tipologia;}
  public override string objectName(){return "Pilastro";}
  public override string objectListName(){return "Pilastri";}
  public override int csiType(){return 402;}
  public override int csiParent(){return 400;}
  public override string[] csiParentRelation(){return(new string[]{"Piano","Nome"});}
  public override string getBlockRef(int drawnum){return(component.getBlocksPath() + "PilastroR.dwg");}
  public override int getIcon(int mode){if(mode==1)return 509;else return 527;}
  public override string getTooltip(csiDrawMode mode){return "Pilastro "+Nome;}
  public csiPiano getPiano(){return (csiPiano)component.getObject(csiParent(),"Nome",Piano);}
  public override core.csiRifInfo getRif(){return getPiano().getChildRif();}
  /// <summary>
  /// Duplicate names fail only in insert mode; in every mode an empty Nome fails.
  /// </summary>
  public override csiCheck getCheck(checkMode mode)
					  {if(mode==checkMode.insert && component.getDataCount(csiType(),"Nome",Nome)>0)
							  return csiCheck.getFalse("Nome già utilizzato");
					   else 
						 if(Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
				     else return csiCheck.getTrue();}
  /// <summary>
  /// The section dimensions are taken in metres; for h=3.0 and a 0.3 by 0.4 section the volume is
  /// 3.0·0.3·0.4=0.36.
  /// </summary>
  public override double getVolume(){return getPiano().h*getTipologia().Forma2D.getLunghezza(uSdM_L.m)*getTipologia().Forma2D.getLarghezza(uSdM_L.m);}
  public override double getLunghezza(){return getPiano().h;}
  public override csiShape2D getShape2D(csiDrawMode mode,csiRifInfo rif)
  { csiTipologia tip = getTipologia();
    if(tip == null) return null;
    // The shape is built at the origin with no reference. It is then placed at the reference plus
    // X,Y, and only afterwards rotated by the converted RotZ angle.
    csiShape2D shp =tip.getShape2D(mode,null);
    shp.setTooltip(getTooltip(mode));
    shp.setLink(csiType(),ID);
    if(rif != null)  shp.translate(rif.x+X,rif.y+Y);
    if(getRotZ()!=0) shp.rotate(component.getAlfaTXT(getRotZ()));
    return shp;}
  public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
  {csiPiano pia =getPiano();
   csiTipologia tip =getTipologia();
   if(tip == null) return null;
   double z = pia.h;
   csiShape3D shp =tip.getShape3D(mode,null);
   shp.setTooltip(getTooltip(mode));
   shp.setLink(csiType(),ID);
   // Here the placement also adds Z, and no rotation is applied, unlike the 2D shape.
   if(rif != null) shp.translate(rif.x + X,rif.y + Y,rif.z + Z);
   return shp;}
  public override void draw(csiDrawMode mode)
  {csiObject dwgObj = component.getDrawObject(mode.cadView);
   mode.cadView.addLayer(objectName(),csiColor.foreground,0,true);
   string oldLayer = mode.cadView.changeLayer(objectName());
   // drawmode 0 draws the 2D outline and 1 draws a solid; any other value only switches the layer
   // and back.
   if(mode.drawmode==0)
     {csiRifInfo rif = getRif(dwgObj);
      csiShape2D shp = getShape2D(mode,rif);
      if(shp != null) shp.draw(mode.cadView);}
   else if(mode.drawmode==1)
     {csiShape3D shp = getShape3D(mode,getRif(dwgObj));
      if(shp != null) shp.drawSolid(mode.cadView);}
   mode.cadView.changeLayer(oldLayer);}
  public override bool newGraphObject(csiNewObjectRequest req)
  {if(req.objParent == null) req.objParent = component.getDrawObject(req.cadview);
   csiActionCommand ac = new csiActionCommand();
   ac.cmd = 8;
   ac.target =req.cadview;
   // The slot-0 object of this type serves as a scratch object: it gets a fresh data row and
   // defaults before the command is sent.
   ac.csiObj=component.getObject(csiType(),0);
   ac.csiObj.createDataRow();
   ac.csiObj.setDefault();
   ac.csiObj.setVar("Piano",req.objParent.getVarS("Nome"));
   ac.ot_type = csiType();
   ac.component = component;
   Object res = component.handleCommand(ac);
   // A non-null result from handleCommand yields false, and a null result yields true.
   if(res != null) return false ;      
   return true; }
  [System.ComponentModel.Description("Piano")]
  [System.ComponentModel.Category("B) Posizione")]
  [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
  [RefKey(2,"Piano.Nome")]
  public string Piano {
		  // With no floors listed the getter returns "". Otherwise it reads through
		  // getCheckString, passing the first floor in the shared list as the second argument.
		  get{if(csiEdificio._ListofPiani != null && csiEdificio._ListofPiani.Length != 0)
		        return getCheckString("Piano", csiEdificio._ListofPiani[0]);
		      else return "";}
	      set{setVar("Piano", value);}}
   /// <summary>
   /// Turns Piano into an exclusive drop-down of the floors in csiEdificio._ListofPiani; any other
   /// property gets no list.
   /// </summary>
   private class objStringConverter:System.ComponentModel.StringConverter
     { public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) 
	{return true;}
	public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {return true;}
	public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) 
	{  if(context.PropertyDescriptor.Name.Equals("Piano"))
			 return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
	   else return null;}}
}


}
