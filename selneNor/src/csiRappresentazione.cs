/*
 * Base drawing representation for an element. It keeps the element's vertices in the public coords
 * cache, parsed from and written back to the element's Coordinate or CoordinateLog field as
 * semicolon-separated x;y;z triples. loadCoords and saveCoords share coordsLogic to know which of
 * the two fields the cache came from.
 */
using selneNor.core;

namespace selneNor
{
  public class csiRappresentazione
  {
    public point3D[] coords;
    /// <summary>
    /// True when coords came from CoordinateLog, false for Coordinate; loadCoords compares it with
    /// the requested mode to decide whether the cache can be reused.
    /// </summary>
    private bool coordsLogic=false;
    protected csiObject elem=null;
    public csiRappresentazione(csiObject elem)
    {
      this.elem=elem;
    }
    virtual public  double getDx(csiDrawMode mode)
    {
      return 0;
    }
    virtual public  double getDy(csiDrawMode mode)
    {
      return 0;
    }
    virtual public  bool setLocation(csiDrawMode mode,
                              double X,double Y,double Z)
    {
        return true;
    }
    virtual public  bool setLocation(csiDrawMode mode,
                              double[] X,double[] Y,double[] Z)
    {
        return true;
    }
    virtual public void moveLocation(csiDrawMode mode,
                              double dx,double dy)
    {

    }

    virtual public  void rotate(csiDrawMode mode,double angle)
    {
      elem.setVar("rotZ",angle );
    }

    virtual public  point3D getBasePoint()
    {
      return new point3D(elem.getVarD("X"),elem.getVarD("Y"),
                          elem.getVarD("Z"));
    }
    virtual public  void changePuntoBase(point3D pto)
    {

    }
    public point3D getPoint()
    {
        return getBasePoint();
    }
  
  
  virtual public point3D[] loadCoords(csiDrawMode mode)
  {
    //esegue il parsing automatico della stringa di coordinate
    //e restituisce i vertici correnti per la rappresentazione mode
    if(coords!=null && (mode==null || coordsLogic==mode.isLogic()))
      return coords;
    // Cache miss: clear the cache first, so an empty or short string leaves coords null rather
    // than stale.
    coords=null;
    coordsLogic=mode.isLogic();
    string[] tk;
    string lcoords="";
    if(!mode.isLogic())
      lcoords=elem.getVarS("Coordinate");
    else
      lcoords=elem.getVarS("CoordinateLog");
    if(lcoords==null)
      return coords;   
    if(lcoords.Equals(""))
      return coords;   

    tk=lcoords.Split(';');
    // Fewer than six tokens means fewer than two full points, so no coordinates are returned;
    // tokens past a multiple of three are ignored, so seven tokens still give two points.
    if(tk.Length<6)//sono almeno 2 vertici
          return null;
    coords=new point3D[tk.Length/3];
    // i walks token triples and n the point number: "0;0;0;100;0;0" yields (0,0,0) and (100,0,0),
    // each rounded to six decimals.
    for(int i=1,n=1;n<=coords.Length;i+=3,n++)
    {
      double x=ExtConvert.ToDouble(tk[i-1]);
      double y=ExtConvert.ToDouble(tk[i]);
      double z=ExtConvert.ToDouble(tk[i+1]);
      coords[n-1]=new point3D(System.Math.Round(x,6),System.Math.Round(y,6),System.Math.Round(z,6));
    }
    return coords;
  }
  virtual public void saveCoords(csiDrawMode mode,point3D[] coords)
  {
    string result="";
    for(int i=1;i<=coords.Length;i++)
    {
      if(i>1)
        result+=";";
      
      result+=ExtConvert.ToString(coords[i-1].x)+";";
      result+=ExtConvert.ToString(coords[i-1].y)+";";
      result+=ExtConvert.ToString(coords[i-1].z);
    }
    // A null mode keeps the flag from the last load or save, so the string goes back to the field
    // it was read from.
    if(mode!=null)
      this.coordsLogic=mode.isLogic();
    if(!this.coordsLogic)
      elem.setVar("Coordinate",result);
    else
      elem.setVar("CoordinateLog",result);
    // The cache now points at the caller's array, so later changes to that array show up in coords
    // until the next load.
    this.coords=coords;
  }

  }
}
