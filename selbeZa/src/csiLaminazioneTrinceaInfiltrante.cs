using System;using System.Collections.Generic;using System.Linq;using System.Text;
using System.ComponentModel;using System.Drawing.Design;using System.Windows.Forms.Design;
using System.Drawing; using System.Collections;

namespace selbeZa
{/// <summary> Gestisce il dimensionamento di un invaso
  /// </summary>                                                                                                                       
  public class csiLaminazioneTrinceaInfiltrante : csiLaminazione
  {   
    ///Costanti
    // --------
    /// <summary>Categoria proprietà componente</summary>
    public const string catTrincea = "P) Progetto trincea infiltrante";
    

    #region COSTRUTTORI
    /// <summary>Costruttore parametrico di un componente laminazione</summary>  
    /// <param name="component">Componente appartenente</param>  
    public csiLaminazioneTrinceaInfiltrante(csiComponent component): base(component, 0)
    { 
    }
 
    /// <summary>Costruttore parametrico di un coefficiente di un componente</summary>  
    /// <param name="component">Componente appartenente</param>  
    /// <param name="index">Indice casella</param>  
    public csiLaminazioneTrinceaInfiltrante(csiComponent component, int index): base(component, index)
    {
      init();
    }

    /// <summary>Costruttore parametrico di un coefficiente di un componente</summary>  
    /// <param name="component">Componente appartenente</param>  
    /// <param name="index">Indice casella</param>  
    /// <param name="bInit">Inizializzazione delle variabili?</param>  
    public csiLaminazioneTrinceaInfiltrante(csiComponent component, int index, bool bInit): base(component, index)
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
    public override string objectName() { return "LaminazioneTrinceaInfiltrante"; }

    /// <summary> Ritorna il tipo del componente per le preferenze (selneNor.edsDefs.csiLaminazioneTrinceaInfiltrante)
    /// </summary>
    /// <returns>Tipo del componente</returns>
    public override int csiType() { return 622; }
 
    /// <summary> Ritorna l'icona da vizualizzare nella lista delle proprietà oppure quelle standard
    /// </summary>
    /// <param name="mode">-1=livello; 0=Nessuna; 1=immagine 1; </param>
    /// <returns>Identificativo icona</returns>
    public override int getIcon(int mode) { return (int)icon16.trincea_infiltrante; }
 
    /// <summary>
    /// Permette la gestione della visibilità di una variabile
    /// </summary>
    /// <returns>Lista dei nomi delle variabili da rendere invisibili</returns>
    public override string[] getHideProperties()
    {
      List<string> hideProp = new List<string>(base.getHideProperties()); //necessario mettere solo le preimpostazioni specifiche per il componente
      return hideProp.ToArray();
    }

    /// <summary> Reimposto le azioni permesse e i comandi personalizzati (aggiungo il metodo per assegnare parametri da terreno)
    /// </summary>
    /// <returns>Dizionario dei commandi</returns>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> commands = base.getCommands();
      return commands;
    }
    
    /// <summary> Assegna al metodo la possibilità di richiamare la ricerca della concentrazione
    /// </summary>
    /// <param name="sender">Chi invoca il comando</param>
    /// <param name="action">Indice del comando</param>
    /// <param name="param1">Parametro 1</param>
    /// <param name="param2">Parametro 2</param>
    /// <param name="param3">Parametro 3</param>
    /// <returns>True=So gestire l'azione</returns>
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      string name = component.getCommandKey(getCommands(), action);
      if (name.StartsWith("Assegna valori terreno"))
      {K=1; S = 50; nt = 0.35; psi = 0.30;
        return true;
      }
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    /// <summary>Inizializza le variabili di calcolo</summary>
    public void initCalc()
    {
      csiAfflussoDeflusso.bPioggia = false;csiAfflussoDeflusso.bTirante = false;csiAfflussoDeflusso.bVolume = true;
      csiAfflussoDeflusso.bInfiltrazione = true;csiAfflussoDeflusso.bUscita = false;
      if (TipoQe.Contains("Legge"))
      {
        bacino = new Bacini();
        if (TipoLP.Contains("Monomia")) bacino.setLeggePioggia(a, n);
        else if (TipoLP.Contains("Arpa")) bacino.setLeggePioggia(aT, n);
        bacino.setArea(Stot, Phi, Tc / 60);
        bacino.setDurata(Tp / 60.0, 1.0 / 60);
        csiAfflussoDeflusso.bPioggia = true;
      }
    }

    /// <summary> Calcolo specifico
    /// </summary>
    public override void changeData()
    {
      base.changeData();//-- cambia stato a "da ricalcolare"
      setVar("Vmax_inv", 0);
      setVar("Verifica", "-");
    }
    /// <summary> Ritorna area trasversale in m
    /// </summary>
    /// <returns>Area</returns>
    public override double getAreaInf()
    {
      return BTrincea * LTrincea;
    }
    private double calcQinf()
    {
      double Qinf = 0;
      double b = BTrincea;double L = LTrincea;double P = 1;
      double A = b * L;
      Qinf = (K / 1000) / 3600 * (P) * A;
      return Qinf;
    }
    /// <summary> Calcolo di alcune variabili specifiche<br></br>
    /// </summary>
    /// <param name="name">Nome variabile calcolata</param>
    public override bool recalc(string name)
    {
      if (!needRecalc(name)) return true; //se non necessita ricalcolo, torna true
      changeData(); //resetta le variabili come da ricalcolare
      if (name.Equals("@calc"))
      {changeData();
        component.clearData(612);//pulisce la tabella dei dati calcolati
        
        double VolMax = 0;double Durata = Ts;
        double Qin=0, Qinf=0;
        double VolIn=0, VolInf=0;
        double SumVolIn = 0, SumVolInf = 0;
        
        setVar("VolumeTrincea", BTrincea * LTrincea * zTrincea * nr);
        initCalc();
        for (int t = 1; t <= Durata; t++)
        {//itera in minuti
          double tS = t;
          Qin = calcQin(tS);//calcola idrogramma entrata
          Qinf = calcQinf();//calcola idrogramma uscita
          if (Qinf > Qin) Qinf = Qin;
          SumVolIn += Qin*60;SumVolInf += Qinf*60;
          VolIn += Qin * 60; VolInf += Qinf * 60;
          if (VolIn - VolInf > VolMax) VolMax = VolIn - VolInf;
          if (tS % passo == 0)
          { storeResult(tS, 0,Qin, Qinf, 0,SumVolIn, SumVolInf, 0,VolIn,VolInf,0);
            SumVolIn = 0; SumVolInf = 0;
          }
        }
        setVar("Vmax_inv", VolMax);
        if (VolMax <= VolumeTrincea ) setVar("Verifica", "Trincea sufficiente");
        else setVar("Verifica", "Trincea insufficiente");
        csiActionCommand.ShowMessage(component, this, "Calcolo eseguito =>" + Verifica);
      }
      return true;
    }

    /// <summary> Calcolo della portata in uscita dalla trincea
    /// </summary>
    /// <param name="h">tirante nel bacino</param>
    /// <returns>portata in uscita [mc/2]</returns>
    public override double calcQu(double h)
    {
      double Qout = 0;
      if (h == 0) return Qout; //non ci sono perdite
      return Qout/1000;
    }

    /// <summary> Calcolo della portata in ingresso all'invaso
    /// </summary>
    /// <param name="t">tempo in minuti</param>
    /// <returns>portata in ingresso al nodo [mc/2]</returns>
    public override double calcQin(double t)
    {
      double Qin = 0;
      if (TipoQe.Contains("costante"))
      {Qin = Qe;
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
    public void storeResult(double t, double h, double Qin, double Qinf, double Qout, double VolIn, double VolInf, double VolOut, double SumVolIn, double SumVolInf, double SumVolOut)
    {
      double Area = BTrincea * LTrincea;
      csiAfflussoDeflusso afDef = null;
      if (TipoQe.Contains("costante"))
        afDef = csiAfflussoDeflusso.add(component, t * 60, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
      else if (TipoQe.Contains("Legge"))
      {
        double _i = bacino.ietogrammaChicago(t / 60);
        afDef = csiAfflussoDeflusso.add(component, t * 60, _i, _i * Phi, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
      }
      if (afDef != null)
      { afDef.setVar("Htot", H);
        afDef.setVar("W", Area * H);
      }
    }

    #region "Proprietà"

    /// <summary><b>[eds/mod secondo categoria]</b> Larghezza della trincea</summary>    
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Larghezza trincea")]
    [Description("Larghezza della trincea")]
    [Category(catTrincea)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double BTrincea
    {
      get
      {
        return getVarD("BTrincea");
      }
      set
      {
        setVar("BTrincea", value);
      }
    }

    /// <summary><b>[eds/mod secondo categoria]</b> Lunghezza della trincea</summary>    
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Lunghezza trincea")]
    [Description("Lunghezza della trincea")]
    [Category(catTrincea)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double LTrincea
    {
      get
      {
        return getVarD("LTrincea");
      }
      set
      {
        setVar("LTrincea", value);
      }
    }

    /// <summary><b>[eds/mod secondo categoria]</b> zTrincea</summary>
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Profondità trincea")]
    [Description("Profondità della trincea")]
    [Category(catTrincea)]
    public double zTrincea
    {
      get { return getVarD("zTrincea"); }
      set
      {
        setVar("zTrincea", value);
      }
    }

    /// <summary><b>[eds/mod secondo categoria]</b> nr</summary>
    [DisplayName("Porosità riempimento")]
    [Description("Indice di porosità del riempimento ]0;1[")]
    [Category(catTrincea)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double nr
    {
      get { return getVarD("nr"); }
      set { setVar("nr", value); }
    }


    /// <summary><b>[eds/mod secondo categoria]</b> Volume complessivo della trincea</summary>  
    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [DisplayName("Volume trincea")]
    [Description("Volume massimo della trincea")]
    [Category(catTrincea)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    public double VolumeTrincea
    {
      get { return getVarD("VolumeTrincea"); }
    }


    #endregion
  }
}
