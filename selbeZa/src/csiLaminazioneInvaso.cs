using System;using System.Collections.Generic;using System.Drawing.Design;using System.Linq;using System.Text;
using System.ComponentModel;using System.Windows.Forms.Design;using System.Drawing;
namespace selbeZa
{/// <summary> Gestisce il dimensionamento di un invaso
  /// </summary>                                                                                                                       
  public class csiLaminazioneInvaso : csiLaminazione
  {public static string[] _ListofTipoSvuotamento = { "stramazzo di tipo Thompson", "stramazzo di tipo Bazin", "stramazzo larga soglia", "luce a battente", "luce a battente sotto paratoia", "portata costante" };
   public static string[] _ListofFormaInvaso = { "rettangolare", "circolare" };

   ///Costanti
   // --------
   /// <summary>Categoria proprietà componente</summary>
   public const string catProgettoInvaso = "P) Progetto invaso";  
   
    #region COSTRUTTORI
    /// <summary>Costruttore parametrico di un componente laminazione</summary>  
    /// <param name="component">Componente appartenente</param>  
    public csiLaminazioneInvaso(csiComponent component): base(component, 0)
    { 
    }
 
    /// <summary>Costruttore parametrico di un coefficiente di un componente</summary>  
    /// <param name="component">Componente appartenente</param>  
    /// <param name="index">Indice casella</param>  
    public csiLaminazioneInvaso(csiComponent component, int index): base(component, index)
    {
      init();
    }

    /// <summary>Costruttore parametrico di un coefficiente di un componente</summary>  
    /// <param name="component">Componente appartenente</param>  
    /// <param name="index">Indice casella</param>  
    /// <param name="bInit">Inizializzazione delle variabili?</param>  
    public csiLaminazioneInvaso(csiComponent component, int index, bool bInit): base(component, index)
    {
      if (bInit)  init();
    }
    #endregion

    /// <summary> Imposta le variabili di una casella con il valore di default.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
    }

    /// <summary> Inizializza le variabili di un oggetto a partire da una struttura di oggetti di tipo csiPropety
    /// </summary>
    public override void init()
    {
      base.init(); 
    }

    /// <summary> Ritorna il nome del tipo dell'oggetto
    /// </summary>
    /// <returns>Nome del oggetto</returns>
    public override string objectName() { return "LaminazioneInvaso"; }

    /// <summary> Ritorna il tipo del componente per le preferenze (selneNor.edsDefs.csiLaminazioneInvaso)
    /// </summary>
    /// <returns>Tipo del componente</returns>
    public override int csiType() { return 620; }
 
    /// <summary> Ritorna l'icona da vizualizzare nella lista delle proprietà oppure quelle standard
    /// </summary>
    /// <param name="mode">-1=livello; 0=Nessuna; 1=immagine 1; </param>
    /// <returns>Identificativo icona</returns>
    public override int getIcon(int mode) { return (int)icon16.laminazione; }
 
    /// <summary>
    /// Permette la gestione della visibilità di una variabile
    /// </summary>
    /// <returns>Lista dei nomi delle variabili da rendere invisibili</returns>
    public override string[] getHideProperties()
    {
      List<string> hideProp = new List<string>(base.getHideProperties()); //necessario mettere solo le preimpostazioni specifiche per il componente
      hideProp.AddRange(new string[] { "psi", "S", "nt", "K" });//in base alla tipologia di terreno tutte quelle non necessarie
      if (Svuotamento.Contains("costante"))
        hideProp.AddRange(new string[] { "mu_bazin", "mu", "Alfa", "H", "b", "Area", "ap", "L", "zLuce", "b", "zSoglia", "zLuce" });
      if (Svuotamento.Contains("Thompson"))
        hideProp.AddRange(new string[] { "mu_bazin", "H", "b", "Area", "ap", "L", "zLuce", "Qmax" });
      if (Svuotamento.Contains("Bazin"))
        hideProp.AddRange(new string[] { "mu", "Alfa", "Area", "ap", "b", "zLuce", "Qmax" });
      if (Svuotamento.Contains("larga soglia"))
        hideProp.AddRange(new string[] { "mu_bazin", "L", "Area", "ap", "zLuce", "Alfa", "Qmax" });
      if (Svuotamento.Contains("luce a battente") && !Svuotamento.Contains("paratoia"))
        hideProp.AddRange(new string[] { "mu_bazin", "Alfa", "L", "zSoglia", "b", "Qmax" });
      if (Svuotamento.Contains("paratoia"))
        hideProp.AddRange(new string[] { "mu_bazin", "Alfa", "Area", "zLuce", "zSoglia", "b", "Qmax" });
      if (FormaInvaso.Contains("rettangolare"))
        hideProp.AddRange(new string[] { "Dinvaso" });
      else if (FormaInvaso.Contains("circolare"))
        hideProp.AddRange(new string[] { "LungInvaso", "LargInvaso" });
      return hideProp.ToArray();
    }
    
    /// <summary>Inizializza le variabili di calcolo</summary>
    public void initCalc()
    {//-- inizializza variabili di utilità per le verifiche
      //-------------------------------------------------
      csiAfflussoDeflusso.bPioggia = false; csiAfflussoDeflusso.bTirante = true; csiAfflussoDeflusso.bVolume = true;
      csiAfflussoDeflusso.bInfiltrazione = false; csiAfflussoDeflusso.bUscita = true;
      if (TipoQe.Contains("Legge"))
      { bacino = new Bacini();
        if (TipoLP.Contains("Monomia")) bacino.setLeggePioggia(a, n);
        else if (TipoLP.Contains("Arpa")) bacino.setLeggePioggia(aT, n);
        bacino.setArea(Stot, Phi, Tc / 60);
        bacino.setDurata(Tp / 60.0, 1.0 / 60);
        csiAfflussoDeflusso.bPioggia = true;
    }   }

    /// <summary> Calcolo specifico
    /// </summary>
    public override void changeData()
    {
      base.changeData();//-- cambia stato a "da ricalcolare"
      setVar("Vmax_inv", 0);
      setVar("Verifica", "-");
    }
    /// <summary> carico rispetto al punto di sfioro dello stramazzo (confine bacino)
    /// </summary>
    /// <param name="H">Altezza del pelo libero</param>
    /// <returns></returns>
    public double getCaricoEfflusso(double H)
    {
      if (Svuotamento.Contains("stramazzo"))
      { if (H <= zSoglia) return 0;
        else return H - zSoglia;
      }
      else if (Svuotamento.Contains("paratoia"))
      { return H;
      }
      else if (Svuotamento.Contains("luce a battente"))
      { if (H <= zLuce) return 0;
        else return H - zLuce;
      }
      return 0;
    }
    /// <summary>Calcolo dell'area dell'invaso</summary>
    public double getAreaInvaso()
    {
      if (FormaInvaso.Contains("rettangolare"))
        return (LungInvaso * LargInvaso);
      else if (FormaInvaso.Contains("circolare"))
        return Math.PI * Math.Pow(Dinvaso,2) / 4;
      else return 0;
    }

    /// <summary> Calcolo specifico
    /// </summary>
    /// <param name="name">Nome variabile calcolata</param>
    /// <returns></returns>
    public override bool needRecalc(string name)
    {
      return base.needRecalc(name);
    }

    /// <summary> Calcolo di alcune variabili specifiche<br></br>
    /// </summary>
    /// <param name="name">Nome variabile calcolata</param>
    public override bool recalc(string name)
    {
      if (!needRecalc(name)) return true; //se non necessita ricalcolo, torna true
      changeData(); //resetta le variabili come da ricalcolare
      if (name.Equals("@calc"))
      {
        component.clearData(612);//pulisce la tabella dei dati calcolati
        H = HiniInvaso; double h = 0;//altezza del tirante 
        double hmax = HmaxInvaso;
        double Qin = 0, Qout = 0, VolIn = 0, VolOut = 0, SumVolIn = 0, SumVolOut = 0;
        double VolMax = 0;double Durata = Ts;
        double Area = getAreaInvaso();
        if (Area == 0) return false;
        initCalc();
        for (int t = 1; t <= Durata; t++)
        {//itera in minuti
          double tS = t;
          Qin = calcQin(tS);//calcola idrogramma entrata
          Qout = calcQu(h);//calcola idrogramma uscita
          SumVolIn += Qin*60;SumVolOut += Qout*60;
          VolIn += Qin*60;VolOut += Qout*60;
          H = HiniInvaso + (VolIn-VolOut)/Area; if (H < 0) H = 0;//calcola la variazione del tirante nel bacino
          if (h > hmax) H = hmax;
          h = getCaricoEfflusso(H); 
          if (tS % passo == 0)
          {storeResult(tS, h, Qin, Qout, SumVolIn, SumVolOut, VolIn, VolOut);
            SumVolIn = 0; SumVolOut = 0;
          }
          if (Area * H > VolMax) VolMax = Area * H;
        }
        setVar("Vmax_inv", VolMax);
        if (Vmax_inv <= this.VolMax) setVar("Verifica", "Volume sufficiente");
        else setVar("Verifica", "Volume insufficiente");
        csiActionCommand.ShowMessage(component, this, "Calcolo eseguito. Vmax: " + ExtConvert.ToString(Vmax_inv) + "=>" + Verifica);
      }
      return true;
    }

    /// <summary> Calcolo della portata in uscita dall'invaso con Thompson e sfioro
    /// </summary>
    /// <param name="h">tirante nel bacino</param>
    /// <returns>portata in uscita [mc/2]</returns>
    public override double calcQu(double h)
    {
      double Qout = 0;
      if (h == 0) return Qout; //non ci sono perdite
      if (Svuotamento.Contains("Thompson"))
        Qout = Foronomia.calcQStramazzoThompson(mu,Alfa,h); 
      else if (Svuotamento.Contains("Bazin"))
        Qout = Foronomia.calcQStramazzoBazin(mu_bazin,L,h); 
      else if (Svuotamento.Contains("larga soglia"))
        Qout = Foronomia.calcQStramazzoLargaSoglia(mu,b,h); 
      else if (Svuotamento.Contains("luce a battente") && !Svuotamento.Contains("paratoia"))
        Qout = Foronomia.calcQBattenteLuce(mu,Area,h);
      else if (Svuotamento.Contains("paratoia"))
        Qout = Foronomia.calcQBattenteParatoia(mu,ap,L,h);
      else if (Svuotamento.Contains("costante"))
        Qout = (Stot / 10000) * Phi * Qmax;
      return Qout;
    }

    /// <summary> Calcolo della portata in ingresso all'invaso
    /// </summary>
    /// <param name="t">tempo in minuti</param>
    /// <returns>portata in ingresso al nodo [mc/2]</returns>
    public override double calcQin(double t)
    {
      double Qin = 0;
      if (TipoQe.Contains("costante"))
      {  Qin = Qe;
        if (t > Te) Qin = 0;
      }
      else if (TipoQe.Contains("Legge"))
      { if (t <= Tp * 60)
        {Qin = bacino.idrogrammaQ(t/60);
        }
      }
      return Qin;
    }

    /// <summary>
    /// Scrittura della tabella di risultati associando a ogni caso un componente tabella
    /// </summary>
    /// <param name="t">tempo in minuti</param>
    /// <param name="h">livello nel bacino [m]</param>
    /// <param name="Qin">portata in ingresso [mc/2]</param>
    /// <param name="Qout">portata in uscita [mc/2]</param>
    /// <param name="VolIn">volume in ingresso [mc]</param>
    /// <param name="VolOut">volume in uscita [mc]</param>
    /// <param name="SumVolIn">somma volume in ingresso[mc]</param>
    /// <param name="SumVolOut">somma volume in uscite [mc]</param>
    public void storeResult(double t, double h, double Qin, double Qout, double VolIn, double VolOut, double SumVolIn, double SumVolOut)
    {
      double Area = getAreaInvaso();
      csiAfflussoDeflusso afDef = null;
      if (TipoQe.Contains("costante"))
        afDef = csiAfflussoDeflusso.add(component, t*60, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
      else  if (TipoQe.Contains("Legge"))
      {double _i = bacino.ietogrammaChicago(t/60);
        afDef = csiAfflussoDeflusso.add(component, t*60, _i, _i * Phi, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
      }
      if (afDef != null)
      { afDef.setVar("Htot", H);
        afDef.setVar("W",Area * H);
      }
    }

    #region "Proprietà"

    /// <summary>Volume di progetto dell'invaso</summary>
    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [DisplayName("Volume di progetto"), Description("Volume di progetto")]
    [Category(catProgettoInvaso)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double VolMax { get { return setVarD("VolMax", getAreaInvaso()*HmaxInvaso); } }

    /// <summary><b>[eds/mod secondo categoria]</b> Forma dell'invaso</summary>
    [DisplayName("Forma dell'invaso")]
    [Description("Forma dell'invaso")]
    [Category(catProgettoInvaso)]
    [TypeConverter(typeof(objStringConverter))]
    [Refresh(true, false, false)]
    public string FormaInvaso
    {
      get { return getCheckString("FormaInvaso", _ListofFormaInvaso[0]); }
      set { setVar("FormaInvaso", value); }
    }

    /// <summary>Lunghezza [m]</summary>
    [DisplayName("Lunghezza")]
    [Description("Lunghezza dell'invaso rettangolare")]
    [Category(catProgettoInvaso)]
    public double LungInvaso { get { return getVarD("LungInvaso"); } 
      set { setVar("LungInvaso", value); changeData(); } }

    /// <summary>Larghezza [m]</summary>
    [DisplayName("Larghezza")]
    [Description("Larghezza dell'invaso rettangolare")]
    [Category(catProgettoInvaso)]
    public double LargInvaso { get { return getVarD("LargInvaso"); } 
      set { setVar("LargInvaso", value); changeData(); } }
    
    /// <summary>Diametro [m]</summary>
    [DisplayName("Diametro")]
    [Description("Diametro dell'invaso")]
    [Category(catProgettoInvaso)]
    public double Dinvaso { get { return getVarD("Dinvaso"); } 
      set { setVar("Dinvaso", value); changeData(); } }

    /// <summary>Altezza iniziale</summary>
    [DisplayName("Altezza iniziale")]
    [Description("Altezza iniziale dell'invaso")]
    [Category(catProgettoInvaso)]
    public double HiniInvaso { get { return getVarD("HiniInvaso"); } 
      set { setVar("HiniInvaso", value); changeData(); } }
   
    /// <summary>Altezza massima</summary>
    [DisplayName("Altezza massima")]
    [Description("Altezza massima dell'invaso")]
    [Category(catProgettoInvaso)]
    public double HmaxInvaso { get { return getVarD("HmaxInvaso"); } 
      set { setVar("HmaxInvaso", value); changeData(); } }  
    
    /// <summary>Tipologia di svuotamento</summary>
    [DisplayName("Tipologia di svuotamento")]
    [Description("Tipologia di svuotamento")]
    [Category(catProgettoInvaso)]
    [TypeConverter(typeof(objStringConverter))]
    [Refresh(true, false, false)]
    public string Svuotamento
    {
      get { return getCheckString("Svuotamento", _ListofTipoSvuotamento[0]); }
      set { setVar("Svuotamento", value); changeData(); }
    }

    /// <summary>Coefficiente di efflusso</summary>
    [DisplayName("Coefficiente di efflusso")]
    [Description("Coefficiente di efflusso")]
    [Category(catProgettoInvaso)]
    public double mu
    {
      get { return getVarD("mu"); }
      set { setVar("mu", value); changeData(); }
    }    
    
    /// <summary>Coefficiente di efflusso</summary>
    [DisplayName("Coefficiente di efflusso")]
    [Description("Coefficiente di efflusso")]
    [Category(catProgettoInvaso)]
    public double mu_bazin
    {
      get { return getVarD("mu_bazin"); }
      set { setVar("mu_bazin", value); changeData(); }
    }

    /// <summary>Angolo di inclinazione sponde°</summary>
    [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
    [DisplayName("Inclinazione sponde")]
    [Description("Angolo di inclinazione sponde")]
    [Category(catProgettoInvaso)]
    public double Alfa
    {
      get { return getVarD("Alfa"); }
      set { setVar("Alfa", value); changeData(); }
    }

    /// <summary>Apertura luce [m]</summary>
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Apertura paratoia")]
    [Description("Apertura paratoia rispetto al fondo")]
    [Category(catProgettoInvaso)]
    public double ap { get { return getVarD("ap"); } 
      set { setVar("ap", value); changeData(); } }

    /// <summary>Larghezza soglia[m]</summary>
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Larghezza soglia")]
    [Description("Larghezza della soglia")]
    [Category(catProgettoInvaso)]
    public double b
    {
      get { return getVarD("b"); }
      set { setVar("b", value); changeData(); }
    }

    /// <summary>Lunghezza soglia[m]</summary>
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Lunghezza della soglia")]
    [Description("Lunghezza della soglia")]
    [Category(catProgettoInvaso)]
    public double L
    {
      get { return getVarD("L"); }
      set { setVar("L", value); changeData(); }
    }

    /// <summary>Area[mq]</summary>
    [SdMAttribute(uSdM.mq, uSdM.mq)]
    [DisplayName("Area bocca di uscita")]
    [Description("Area della bocca di uscita")]
    [Category(catProgettoInvaso)]
    public double Area
    {
      get { return getVarD("Area"); }
      set { setVar("Area", value); changeData(); }
    }

    /// <summary>Quota baricentro luce [m]</summary>
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Posizione luce")]
    [Description("Quota z baricentro luce a battente\nZfondo invaso=0")]
    [Category(catProgettoInvaso)]
    public double zLuce
    {
      get { return getVarD("zLuce"); }
      set { setVar("zLuce", value); changeData(); }
    }

    /// <summary>Z dal fondo quota al netto dello stramazzo [m]</summary>
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Altezza soglia")]
    [Description("Altezza soglia z stramazzo dal fondo invaso\nZfondo invaso=0")]
    [Category(catProgettoInvaso)]
    public double zSoglia { get { return getVarD("zSoglia"); } 
      set { setVar("zSoglia", value); changeData(); } }

    /// <summary>Massima portata di scarico</summary>
    [SdMAttribute(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
    [DisplayName("Q.massima scaricabile")]
    [Description("Portata massima scaricabile")]
    [Category(catProgettoInvaso)]
    public double Qmax
    {
      get { return getVarD("Qmax"); }
      set { setVar("Qmax", value); }
    }
    #endregion

    #region "Type converters"
    class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("FormaInvaso")) return new TypeConverter.StandardValuesCollection(_ListofFormaInvaso);
        if (context.PropertyDescriptor.Name.Equals("Svuotamento")) return new TypeConverter.StandardValuesCollection(_ListofTipoSvuotamento);
        return null;
      }
    }
    #endregion
  }
}
