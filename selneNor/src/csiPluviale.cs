/*
 * Models a rainwater downpipe that checks whether its maximum hydraulic capacity covers the
 * required flow Qo. Its served area is found by scanning slabs, roof pitches, gutters, outlets and
 * rooms whose Recapito equals this pipe's link name. Capacity is the smaller of the pipe capacity
 * from the equivalent diameter De and the inlet capacity, which depends on inlet type, Do and any
 * gutter feeding the pipe. init rebuilds the static _ListofRecapiti shared by all instances, and
 * both the Recapito getter and the property-grid converter validate against it. Several getters
 * also write the value they compute back into the data row through setVarD.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
public class csiPluviale: csiElementoColonna,ICsiTrattoImpianto,ICsiElementoImpianto
{
 public csiPluviale(csiComponent component) :base(component){}
 public csiPluviale(csiComponent component,int index):base(component,index){init();}
 public csiPluviale(csiComponent component,int index,bool bInit) : base(component,index){
			if(bInit) init();}

 /// <summary>
 /// Static and shared by every pluviale; it stays null until some instance runs init, and each init
 /// replaces it.
 /// </summary>
 public static string[] _ListofRecapiti=null;
 public static string[] _ListofTipoImbocco = new string[]{"conico","arrotondato","a spigoli vivi"};
 /// <summary>
 /// Fallback gutter width for calcQimbocco, which reads it as csiPluviale.W because a local W hides
 /// it there.
 /// </summary>
 public static double W = 100.0;
 public static double coeffRiemp = 0.33; // 33%
  //INITIALIZATION
  public override void init(){
	base.init();
	System.Data.DataTable t1 = component.getDataTable(116);          // pozzetto fogna
    System.Data.DataTable t2 = component.getDataTable(431);          //Massetto
    System.Data.DataTable t3 = component.getDataTable(114);          //Area
    System.Data.DataTable t4 = component.getDataTable(546);          //canale di Gronda
    System.Data.DataTable t5 = component.getDataTable(547);          //Scarico
    int i = t1.Rows.Count;
    int i2 = t2.Rows.Count;
    int i3 = t3.Rows.Count;
    int i4 = t4.Rows.Count;
    int i5 = t5.Rows.Count;
    // Slot 0 is reserved for "(non assegnato)", followed by the five tables in order. With 2
    // manholes, 1 slab and no other rows the length is 4: [1] and [2] are "PozzettoFogna.<name>"
    // and [3] is "Massetto.<name>".
    _ListofRecapiti =new string[i+i2+i3+i4+i5+1];
    _ListofRecapiti[0]="(non assegnato)";
    for(int s=1;s<=i;s=s+1) _ListofRecapiti[s] = "PozzettoFogna."+(string)t1.Rows[s-1]["Nome"];
    for(int s=1;s<=i2;s=s+1) _ListofRecapiti[i+s] = "Massetto."+(string)t2.Rows[s-1]["Nome"];
    for(int s=1;s<=i3;s=s+1) _ListofRecapiti[i+i2+s] = "Area."+(string)t3.Rows[s-1]["Nome"];
    for(int s=1;s<=i4;s=s+1) _ListofRecapiti[i+i2+i3+s] = "Canale."+(string)t4.Rows[s-1]["Nome"];
    for(int s=1;s<=i5;s=s+1) _ListofRecapiti[i+i2+i3+i4+s] = "Scarico."+(string)t5.Rows[s-1]["Nome"];
  }
  //FILE I/O
  public override void setDefault(){ base.setDefault();
		  							 Recapito="(non assegnato)";
		  							 TipoImbocco = "conico";
		  							 // Do is derived from De as it stands now; with no Tipologia
		  							 // De is 0, so Do stores 0 and its getter then falls back to
		  							 // De.
		  							 Do = 1.6*De;
		  							 CoeffScarico=1.0;
		  							 Nome=component.getNextName(csiType(),"");}
  
  //OBJECTS INFO
  public override string objectName(){return "Pluviale";}
  public override string objectListName(){return "Pluviali";}
  public override int csiType(){return 429;}

  //DRAWING METHOD
  public override string getTooltip(csiDrawMode mode)
  { string s="";
    s+=this.objectName()+" "+Nome;
    s+="\r\n"+Tipologia;
    s+="\r\n->"+Recapito;
    // The tooltip shows required over maximum flow; reading Qmax here also stores it in the row.
    s+="\r\nQo="+Qo.ToString("0.##")+"/"+Qmax.ToString("0.##");
    return s;
  }
  public override int getIcon(int mode){return 1023;}
  public override void copyFrom(csiObject csiObj){
    base.copyFrom(csiObj);
    csiPluviale p = (csiPluviale)csiObj;
    Lunghezza=p.Lunghezza;
    Recapito=p.Recapito;
    Qo = p.Qo;
    SupAccessoria = p.SupAccessoria;
    TipoImbocco = p.TipoImbocco;
    Qo = p.Qo;
    CoeffScarico = p.CoeffScarico;}

  //CHECK METHODS
  public override csiCheck getCheck(csiObject.checkMode mode)
  {  csiCheck check = base.getCheck(mode);
	 if(!check.bResult) return check;
     // In verify mode an empty or unassigned recipient fails, and so does a De below 80 mm.
     if(mode==checkMode.verify && (Recapito.Equals("") || Recapito.Equals("(non assegnato)"))) return csiCheck.getFalse("Recapito mancante");
	 if(mode==checkMode.verify && (De<80.0 || De<80.0 )) return csiCheck.getFalse("Diametro inferiore a quello minimo Dn80");   
  	 return csiCheck.getTrue();}

   public override csiActionCommand checkActionCommand(csiActionCommand ac)
  { if(ac.cmd==1)
      { if(ac.mode==0)  ac.columns="Nome;De;SupServita;Recapito";}
	return ac;}	//if nothing changed, then the command will be sent unchanged

  //LISTENER METHODS
  public override List<csiObjectEvent> getListener()
   {List<csiObjectEvent> list = base.getListener();
    // Subscribes to renames of type-116 objects (manholes) so that the Recapito reference can
    // follow them.
    list.Add(new csiObjectEvent(event_type.changeProperty,this.csiType(),116,"Nome"));
    return list;}

  public override void onEvent(csiObjectEvent objEvent)
  { int origin = objEvent.ot_type_event;
     switch(origin)
	{ case 116:
	  	 	if(objEvent.type==event_type.changeProperty && objEvent.name.Equals("Nome"))
					{if(Recapito.Equals("PozzettoFogna."+ objEvent.oldValue))Recapito ="PozzettoFogna."+ objEvent.newValue;}
			break;
       default:
			base.onEvent(objEvent);
			break;}}
 
 //INTERFACCIA ICsiTrattoImpianto
  public virtual double getImpiantoProperty(string Name,int dir,ICsiElementoImpianto end)
  { double val=0;
	return val;}
  /// <summary>
  /// These interface members return neutral values (0, null or "") instead of walking a network.
  /// </summary>
  public virtual ICsiElementoImpianto getImpiantoNext(){return null;}
  public virtual ICsiElementoImpianto getImpiantoPrevious(){return null;}
  //Implementazione dell'interfaccia ICsiElementoImpianto
  public point3D getImpiantoPoint(){return getBasePoint();}
  public string getNomePiano(){return "";}

//PROPERTIES
  [System.ComponentModel.Description("Recapito")]
  [System.ComponentModel.Category("B) Posizione")]
  [Position(-1,1,0)]//DISEGNO:dove posizionare il tooltip
  [TypeConverter(typeof(objStringConverter))]
  public string Recapito{
    get{string  res = getVarS("Recapito");
		// Once the list exists, a stored recipient that is not in it is reset to "(non assegnato)"
		// and saved. Before any init no check is made.
		if(_ListofRecapiti != null) if(!ExtStrings.existsString(res,_ListofRecapiti)) {setVar("Recapito",_ListofRecapiti[0]); return(_ListofRecapiti[0]);}
   		return(getVarS("Recapito"));}
    set{  setVar("Recapito", value);  }}
  //D
  [SdMAttribute(uSdM.mm,uSdM.inch)]
  [System.ComponentModel.Description("Diametro equivalente")]
  [System.ComponentModel.Category("D) Calcolo")]
  [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
  public double De{
    get{ double val =0;
         csiTipologia pTip = getTipologia();
         if(pTip != null)
		  {if(pTip.Forma2D.Tipo.Equals("Rettangolare"))
           		val = Math.Sqrt(4.0*( pTip.Forma2D.getLunghezza(uSdM_L.mm)*pTip.Forma2D.getLarghezza(uSdM_L.mm))/Math.PI) -2.0*pTip.Forma2D.getSpessore(uSdM_L.mm); 
		   else if(pTip.Forma2D.Tipo.Equals("Circolare") )
			   val = pTip.Forma2D.getDiametroInterno(uSdM_L.mm);
          else if(pTip.Forma2D.Tipo.Equals("Poligonale") )
             	  val = (Math.Sqrt(4.0*pTip.Superficie/Math.PI) - 2*pTip.Forma2D.getSpessore(uSdM_L.m))*1000.0;}
         // With no Tipologia or an unknown shape type De is 0; the value is stored in the row and
         // the stored value is returned.
         return  setVarD("De",val);}}
  //SupServita
 [SdMAttribute(uSdM.mq,uSdM.ftsq)]
 [System.ComponentModel.Description("Superficie servita")]
 [System.ComponentModel.Category("D) Calcolo")]
 [TypeConverter(typeof(selneNorDoubleConverter))]
 public double  SupServita
 {get{return setVarD("SupServita",getSupServita());}}
 //Q
  [SdMAttribute(uSdM.litri_sec,uSdM.litri_sec)]
  [System.ComponentModel.Description("Capacità max della pluviale")]
  [System.ComponentModel.Category("D) Calcolo")]
  [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
  public double Qpluviale
  {get{return calcQpluviale();}}

  [SdMAttribute(uSdM.litri_sec,uSdM.litri_sec)]
  [System.ComponentModel.Description("Capacità della bocca di efflusso")]
  [System.ComponentModel.Category("D) Calcolo")]
  [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
  public double Qimbocco{
  get{return calcQimbocco();}}
  
  [SdMAttribute(uSdM.litri_sec,uSdM.litri_sec)]
  [System.ComponentModel.Description("Capacità idraulica massima")]
  [System.ComponentModel.Category("D) Calcolo")]
  [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
  public double Qmax{
  // Qmax is recomputed and stored on every read.
  get{return setVarD("Qmax",calcQmax());}}
  
  [SdMAttribute(uSdM.litri_sec,uSdM.litri_sec)]
  [System.ComponentModel.Description("Capacità idraulica richiesta")]
  [System.ComponentModel.Category("D) Calcolo")]
  [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
  public double Qo{
    get{return getVarD("Qo");}
    set{  setVar("Qo", value);  }}
   [System.ComponentModel.Description("Coefficiente di sicurezza")]
   [System.ComponentModel.Category("D) Calcolo")]
  [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
  public double Cs{
  get{double qo = Qo;
	  // A Qo of zero gives Cs 0, avoiding a division by zero; otherwise, for example, Qmax 3.0 and
	  // Qo 2.0 give 1.5.
	  if(qo==0)return setVarD("Cs",0);
	return setVarD("Cs",(Qmax/qo));} }
  //superficie ausiliaria (es. piccola copertura in aggiinta ad altre coperture...balcone)
  [SdMAttribute(uSdM.mq,uSdM.ftsq)]
  [System.ComponentModel.Description("Superficie accessoria (Es: balconi)")]
  [System.ComponentModel.Category("D) Calcolo")]
  public double SupAccessoria{
  get{return getVarD("SupAccessoria");}
  set{  setVar("SupAccessoria", value);  }}
  
  
  [System.ComponentModel.Description("Tipo di imbocco")]
  [System.ComponentModel.Category("D) Calcolo")]
  [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
  [RefKey(1,"conico;arrotondato;a spigoli vivi")]
  public string TipoImbocco{
    get{string res = getVarS("TipoImbocco");
		// A stored "0" or empty value counts as unset and is replaced and saved as "conico".
		if(res.Equals("0") || res.Equals("")){res= _ListofTipoImbocco[0];setVar("TipoImbocco",res);}
			return(res);}
    set{ setVar("TipoImbocco", value);  }}
  [SdMAttribute(uSdM.mm,uSdM.inch)]
  [System.ComponentModel.Description("Diametro imbocco")]
  [System.ComponentModel.Category("D) Calcolo")]
  public  double Do{
  // A stored value of zero or less means unset, so the pipe diameter De is returned.
  get{double val = getVarD("Do");
	  if(val>0)return val; 
	  else return De;}
  set{setVar("Do",value);}}  
  [System.ComponentModel.Description("Coeff.di scarico 0.5 con filtro-1.0 scarico libero")]
  [System.ComponentModel.Category("D) Calcolo")]
  [Range("]0;1]")]
  public  double CoeffScarico{
  get{return getVarD("CoeffScarico");}
  // The range excludes 0 and includes 1; an out-of-range value is not stored, the range is shown,
  // and the old value stays.
  set{if(checkRange("CoeffScarico",value))	setVar("CoeffScarico",value); else showRange("CoeffScarico");}}  
  [System.ComponentModel.Description("Verifica")]
  [System.ComponentModel.Category("D) Calcolo")]
  public string Verifica{
      get{return getVarS("Verifica");}}
  /// <summary>
  /// The check passes when Qo ≤ Qmax. The status text, Qmax and (for non-zero Qo) Cs are also
  /// written to the row.
  /// </summary>
  public override csiVerifica getVerifica(int mode)
    {csiVerificaIdraulica vr = new csiVerificaIdraulica();
	 vr.Qp = Qo;
	 vr.Qmax = calcQmax();
	 vr.bResult = (vr.Qp<=vr.Qmax);
	 if(vr.bResult) vr.status="Verifica soddisfatta";
	 else vr.status="Portata di progetto maggiore della portata Max: "+vr.Qp.ToString("0.00")+">"+vr.Qmax.ToString("0.00"); 	
	 setVarS("Verifica",vr.status);
  	 setVarD("Qmax",vr.Qmax);
	 if(Qo!=0)setVarD("Cs",vr.Qmax/vr.Qp);
  	 return vr;}

  //METODI INTERNI
  public double getSupServita()
  {double r = 0;
   //lettura aree esterne
   int t = 431;//massetti
   // Slab and roof areas count divided by 10000. Gutters and outlets add their own served area, so
   // upstream surfaces reach the pipe through them. Rooms add area weighted by Phi, and
   // SupAccessoria is added last.
   for(int i =1;i<=component.getDataCount(t);i=i+1){csiMassettoPendenza m =(csiMassettoPendenza)component.getObject(t,i); if(m.Recapito.Equals(getLinkName()))r = r + m.getSuperficie() / 10000;}
   t = 432;//Falda di Tetto
   for(int i =1;i<=component.getDataCount(t);i=i+1){csiFaldaTetto m =(csiFaldaTetto)component.getObject(t,i); if(m.Recapito.Equals(getLinkName()))r = r + m.getSuperficie() / 10000;}
   t = 546;//Canali di Gronda 
   for(int i =1;i<=component.getDataCount(t);i=i+1){csiCanalePluviale c =(csiCanalePluviale)component.getObject(t,i); if(c.Recapito.Equals(getLinkName()))r = r + c.getSupServita();}
   t = 547;//Scarico 
   for(int i =1;i<=component.getDataCount(t);i=i+1){csiScaricoPluviale c =(csiScaricoPluviale)component.getObject(t,i); if(c.Recapito.Equals(getLinkName()))r = r + c.getSupServita();}
   //lettura aree interne
   t = 407;//Vani
   for(int i =1;i<=component.getDataCount(t);i=i+1){csiVano v =(csiVano)component.getObject(t,i); if(v.Recapito.Equals(getLinkName()))r = r + v.getSuperficie()*v.Phi;}
   return r+SupAccessoria;}
//per il calcolo vale sempre:   portata di progetto   < (minimo tra Q pluviale e Bocca efflusso)
 public double calcQpluviale()
	 {return selviRen.libf_QMeteoriche.calcQmaxPluviale(De,coeffRiemp,0.25);} //es. 0.33 significa 1/3 della sezione circolare interna della pluviale
 public double calcQimbocco()
 { double W =0;
   double d =0;
   double phi =0;
   // The first gutter whose Recapito names this pipe supplies the width W, T as d and S as phi.
   csiCanalePluviale CanalePluviale = (csiCanalePluviale)component.getObject(546,"Recapito",getLinkName(),false);
   if(CanalePluviale != null){W=CanalePluviale.W; d=CanalePluviale.T; phi=CanalePluviale.S;}
   // With no gutter, or when W or d is zero or phi is zero, the defaults W=100, d=1 and phi=1 are
   // used.
   if(!(W!=0 &&d!=0) || phi==0){W = csiPluviale.W; d=1.0; phi=1.0;}
   double De = this.De;
   // The inlet diameter depends on the inlet type: conico uses Do, arrotondato uses 0.9·Do (160 mm
   // gives 144 mm), and a spigoli vivi uses the pipe's own De.
   if(TipoImbocco.Equals("conico")) De =Do;
   else if(TipoImbocco.Equals("arrotondato")) De = 0.9*Do;
   else if(TipoImbocco.Equals("a spigoli vivi")) De =this.De;
   return selviRen.libf_QMeteoriche.calcQmaxBoccaEfflusso(CoeffScarico,De,W,d,phi);}
 

public double calcQmax()
  { double calcQp = calcQpluviale();
	double calcQimb = calcQimbocco();
	double qmax = calcQp;
   	// The smaller capacity wins, but an inlet capacity of 0 or less is ignored: Qp 4.2 with Qimb
   	// 3.1 gives 3.1, and with Qimb 0 it gives 4.2.
   	if(calcQimb>0) if(calcQimb<=qmax) qmax=calcQimb;
   	return qmax;}
 public double calcQo()
   {double qo=0;
    // hp is read from the plant parameters and divided by 3600; for example, hp 36 gives 0.01,
    // which over a served area of 50 gives 0.5.
    double hp =csiParser.resolveD(component,"ImpiantoScaricoAcqueMeteoriche.hp");
    qo = hp/3600.0 * getSupServita(); //pioggia m/ora
	return qo;}


/// <summary>
/// Supplies exclusive drop-downs from the static lists for Recapito and TipoImbocco, and no list
/// for other properties.
/// </summary>
private class objStringConverter:System.ComponentModel.StringConverter{
	public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {return true;}
	public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {return true;}
	public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
					if(context.PropertyDescriptor.Name.Equals("Recapito")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofRecapiti);
			   else if(context.PropertyDescriptor.Name.Equals("TipoImbocco")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoImbocco);
			   else return null;}}
 

}//fine classe

}//fine namespace
