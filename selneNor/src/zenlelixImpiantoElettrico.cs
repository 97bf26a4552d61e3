/*
 * Describes a project's low-voltage electrical installation as one object that registers and
 * builds its related element types, shows live counts and lengths as grouped read-only properties,
 * and runs a check and a calculation over the project's elements. check walks six element types,
 * gathers a warning for each failed per-element verification, and reports progress from 10 to 80
 * and then 100. calculate loads every related element array into instance fields and zeroes the
 * earlier circuit results. It then builds an ImpEleNet graph from branches (as tubes) and cables
 * (between devices), adds the circuits, runs the graph calculation, and writes circuit, device and
 * cable results back through setVar. Both methods clear the component's shared message list first
 * and return that list, so one run's messages never mix with another's.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using PELLELIXConfig;
using selneNor.selviRen;
using selneNor.core;

namespace selneNor
{
  public class zenlelixImpiantoElettrico: zenlelixImpianto
  {
   /// <summary>
   /// Category labels passed to the System.ComponentModel Category attribute, so a property grid
   /// groups the statistics, the device sub-statistics and the verification result under these
   /// headings.
   /// </summary>
   private const string catStatistiche="S) Statistiche";
   private const string catStatDispositivi="S.1) Dispositivi";
   private const string catVerifica = "V) Verifica";

   #region INIT
   /// <summary>
   /// With no index given, the object is built at index 0, which is how registerObjects creates its
   /// prototype.
   /// </summary>
   public zenlelixImpiantoElettrico(zenlelixComponent component) : base(component, 0){}
   public zenlelixImpiantoElettrico(zenlelixComponent component, int index) : base(component, index) { }

   /// <summary>
   /// Registers a prototype for the installation and for five element types. Four of them also get
   /// a materials path and a default code, for example cables under "Materiali.impiantoBT.cavi"
   /// with default "NVK01". Branches and risers share the same tubing path and default.
   /// </summary>
   public static void registerObjects(zenlelixComponent component)
   {
     component.registerObject(new zenlelixImpiantoElettrico(component));
     component.registerObject(new zenlelixDispositivoElettrico(component), "Materiali.impiantoBT.dispositivi", "magnetotermico");
     component.registerObject(new zenlelixFascioCaviElettrico(component), "Materiali.impiantoBT.cavi", "NVK01");
     component.registerObject(new zenlelixDiramazioneElettrico(component), "Materiali.impiantoBT.tubazioni", "Guaina16");
     component.registerObject(new zenlelixColonnaMontanteElettrico(component), "Materiali.impiantoBT.tubazioni", "Guaina16");
     component.registerObject(new zenlelixCircuitoElettrico(component));
    }
   /// <summary>
   /// Factory keyed on the type id. Unknown types return null at once, so createDataRow only runs
   /// on an object that was actually built. bInit is not read here.
   /// </summary>
   public static zenlelixObject getObject(zenlelixComponent component, int ot_type, int index, bool bInit)
   {
    zenlelixObject o;
    switch (ot_type)
      {
       case (int)zenlelixTypes.ImpiantoElettrico: o= new zenlelixImpiantoElettrico(component, index); break;
       case (int)zenlelixTypes.DispositivoElettrico: o = new zenlelixDispositivoElettrico(component, index); break;
       case (int)zenlelixTypes.FascioCaviElettrico: o = new zenlelixFascioCaviElettrico(component, index); break;
       case (int)zenlelixTypes.DiramazioneElettrico: o = new zenlelixDiramazioneElettrico(component, index); break;
       case (int)zenlelixTypes.ColonnaMontanteElettrico: o = new zenlelixColonnaMontanteElettrico(component, index); break;
       case (int)zenlelixTypes.CircuitoElettrico: o = new zenlelixCircuitoElettrico(component, index); break;
       default: return null;
      }
     if (!object.Equals(o, null)) o.createDataRow();
     return o;
   }
   #endregion

   #region INTERFACES
   //Ritorna il nome dell'oggetto
   public override string objectName()
   {
    return "ImpiantoElettrico";
   }
   
   //Ritorna il nome dell'oggetto per la collettività
   public override string objectListName()
   {
    return "ImpiantiElettrici";
   }

   //Ritorna l'identificativo del tipo
   public override Int32 zenlelixType()
   {
    return (int)zenlelixTypes.ImpiantoElettrico;
   }

   /// <summary>
   /// The mode argument is ignored, so every mode gets the same symbol.
   /// </summary>
   public override Int32 getIcon(int mode)
   {
     return (Int32)WFS_MapSymbols.impianto700;
   }

   static List<string> _listTree = new List<string>();
   #endregion

   #region COMMANDS

   /// <summary>
   /// Starts from the base class commands, or from an empty dictionary when the base returns null,
   /// and appends two dialog commands keyed by their title. Dictionary.Add throws on a duplicate
   /// key, so these titles must not match any key the base already supplies. The set is rebuilt on
   /// every call, and ExecuteAction calls this again to resolve each action.
   /// </summary>
   public override System.Collections.Generic.Dictionary<string, zenlelixActionCommand> getCommands()
   {
     System.Collections.Generic.Dictionary<string, zenlelixActionCommand> Commands = base.getCommands();

     if (object.Equals(Commands, null)) Commands = new System.Collections.Generic.Dictionary<string, zenlelixActionCommand>();

     zenlelixActionCommand command = new zenlelixActionCommand(component, this);
     command.cmd = (int)zenlelixTypes.CommandDialogOpen;
     command.ot_type = (int)zenlelixTypes.Dialog_DiamMinCorrug;
     command.objID = 1;
     command.title = "Calcolo diametro minimo corrugato";
     command.icon = (int)ActionIcons.icon_normal;
     command.bDataListView = true;
     command.bDataEditView = true;
     Commands.Add(command.title, command);
     command = new zenlelixActionCommand(component, this);
     command.cmd = (int)zenlelixTypes.CommandDialogOpen;
     command.ot_type = (int)zenlelixTypes.Dialog_CalcoloCaduta;
     command.objID = 1;
     command.title = "Calcolo caduta di tensione nella linea";
     command.icon = (int)ActionIcons.icon_normal;
     command.bDataListView = true;
     command.bDataEditView = true;
     Commands.Add(command.title, command);

     return Commands;
   }

   /// <summary>
   /// The numeric action is resolved to its key against a freshly built command set. Only keys
   /// starting with "Circuiti" are handled here: they open the circuit list editor and return true.
   /// The two dialog commands added above have titles that do not start with "Circuiti", so they
   /// fall through to the base class.
   /// </summary>
   public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
   {
     string act = component.getCommandKey(getCommands(), action);
     if (act.StartsWith("Circuiti"))
     {
       zenlelixActionCommand.ShowListEditor(component, this, (int)zenlelixTypes.CircuitoElettrico, "Circuiti", true);
       return true;
     }
     else
       return base.ExecuteAction(sender, action, param1, param2, param3);
   }

   #endregion

   #region STATISTICHE PROGETTO

   [DisplayName("Punti luce")]
   [Description("Numero di punti luce")]
   [Category(catStatistiche)]
   public int PuntiLuce
   {
     get
     {
       // Every statistic getter recounts on each read and passes the result through setVarI under
       // a variable named like the property. It returns what setVarI gives back, so the stored
       // variable reflects the latest read rather than a cached count.
       return setVarI("PuntiLuce", component.getDataCount((int)zenlelixTypes.PuntoLuceElettrico));
     }
   }

   [DisplayName("Cassette comando")]
   [Description("Numero di cassette comando")]
   [Category(catStatistiche)]
   public int CassetteComando
   {
     get
     {
       // Cassette counts use a filter expression on the Tipo field. The device counts further down
       // use the overload that takes a field name and a value instead.
       return setVarI("CassetteComando", component.getDataCount((int)zenlelixTypes.CassettaElettrica, "Tipo='Comando'"));
     }
   }

   [DisplayName("Cassette presa")]
   [Description("Numero di cassette presa")]
   [Category(catStatistiche)]
   public int CassettePresa
   {
     get
     {
       return setVarI("CassettePresa", component.getDataCount((int)zenlelixTypes.CassettaElettrica, "Tipo='Prese'"));
     }
   }

   [DisplayName("Scatole di derivazione")]
   [Description("Numero di scatole di derivazione")]
   [Category(catStatistiche)]
   public int ScatoleDerivazione
   {
     get
     {
       return setVarI("ScatoleDerivazione", component.getDataCount((int)zenlelixTypes.CassettaElettrica, "Tipo='Derivazione'"));
     }
   }

   [DisplayName("Quadri")]
   [Description("Numero di quadri")]
   [Category(catStatistiche)]
   public int Quadri
   {
     get
     {
       return setVarI("Quadri", component.getDataCount((int)zenlelixTypes.QuadroElettrico));
     }
   }

   [SdMAttribute(uSdM.m, uSdM.ft)]
   [Description("Lunghezza delle diramazioni")]
   [Category(catStatistiche)]
   [TypeConverter(typeof(selneNorDoubleConverter))]
   public double Diramazioni
   {
     get
     {
       // Takes the second element of the statistic array for the Lunghezza field and divides it by
       // 100, so 2500 is stored as 25. A null array or one with fewer than two elements stores 0.
       double[] val = component.getStatisticData2((int)zenlelixTypes.DiramazioneElettrico, "Lunghezza");
       if ((!object.Equals(val, null))&&(val.Length>1))
        return setVarD("Diramazioni", val[1]/100.0);
       else
        return setVarD("Diramazioni",0);
     }
   }

   [DisplayName("Dispositivi")]
   [Description("Numero di dispositivi")]
   [Category(catStatistiche)]
   public int Dispositivi
   {
     get
     {
       return setVarI("Dispositivi", component.getDataCount((int)zenlelixTypes.DispositivoElettrico));
     }
   }

   [DisplayName("Interruttori di quadro")]
   [Description("Numero di interruttori di quadro")]
   [Category(catStatDispositivi)]
   public int InterruttoriQuadro
   {
     get
     {
       // The device sub-counts match the Tipo field against the exact text. A device whose Tipo
       // matches none of these strings is counted only in the Dispositivi total.
       return setVarI("InterruttoriQuadro", component.getDataCount((int)zenlelixTypes.DispositivoElettrico, "Tipo","Quadro-interruttore"));
     }
   }

   [DisplayName("Interruttori cassette")]
   [Description("Numero di interruttori nelle cassette")]
   [Category(catStatDispositivi)]
   public int InterruttoriCassette
   {
     get
     {
       return setVarI("InterruttoriCassette", component.getDataCount((int)zenlelixTypes.DispositivoElettrico, "Tipo", "Frutto-interruttore"));
     }
   }

   [DisplayName("Prese cassette")]
   [Description("Numero di prese nelle cassette")]
   [Category(catStatDispositivi)]
   public int PreseCassette
   {
     get
     {
       return setVarI("PreseCassette", component.getDataCount((int)zenlelixTypes.DispositivoElettrico, "Tipo", "Frutto-presa elettrica"));
     }
   }

   [DisplayName("Lampade")]
   [Description("Numero di corpi illuminanti")]
   [Category(catStatDispositivi)]
   public int Lampade
   {
     get
     {
       return setVarI("Lampade", component.getDataCount((int)zenlelixTypes.DispositivoElettrico, "Tipo", "Lampada"));
     }
   }

   [DisplayName("Morsetti")]
   [Description("Numero di morsetti")]
   [Category(catStatDispositivi)]
   public int Morsetti
   {
     get
     {
       return setVarI("Morsetti", component.getDataCount((int)zenlelixTypes.DispositivoElettrico, "Tipo", "Morsetto"));
     }
   }

   [DisplayName("Cavi")]
   [Description("Numero di cavi")]
   [Category(catStatistiche)]
   public int Cavi
   {
     get
     {
       return setVarI("Cavi", component.getDataCount((int)zenlelixTypes.FascioCaviElettrico));
     }
   }

   [DisplayName("Circuiti")]
   [Description("Numero di circuiti")]
   [Category(catStatistiche)]
   public int Circuiti
   {
     get
     {
       return setVarI("Circuiti", component.getDataCount((int)zenlelixTypes.CircuitoElettrico));
     }
   }

   [Description("Verifica")]
   [Category(catVerifica)]
   public string Verifica
   {
     get
     {
       // This value is not recomputed here; it shows what calculate stores at its end.
       return getVarS("Verifica");
     }
   }
   #endregion

   #region CHECK


   public override List<zenlelixObjectMsgLink> check(int mode)
   {
     // The six element types that are checked. Their order fixes the order of the per-type summary
     // messages.
     int[] it = new int[] { (int)zenlelixTypes.CassettaElettrica, (int)zenlelixTypes.ContatoreElettrico, (int)zenlelixTypes.QuadroElettrico,
                             (int)zenlelixTypes.ColonnaMontanteElettrico,  (int)zenlelixTypes.DiramazioneElettrico, (int)zenlelixTypes.PuntoLuceElettrico};
     component.executeProcessLabel = "Check elementi";
     component.executeProcess = 10;
     // Clearing the messages first means the list returned at the end holds only this run's
     // messages.
     component.clearMessages();
    
     int ctotal = 0;
     // The first pass only totals the element counts, which become the denominator for the
     // progress value in the second pass.
     for (int t = 1; t <= it.Length; t++) ctotal+=component.getDataCount(it[t-1]);
    
     zenlelixDrawMode dm = new zenlelixDrawMode();
     int count = 0;
     for (int t = 1; t <= it.Length; t++)
       {
        int cnt = component.getDataCount(it[t - 1]);
        for (int i = 1; i <= cnt; i++)
          {
            // Element indices are 1-based, from 1 to cnt. The cast to zenlelixProduct requires
            // every listed type to derive from it.
            zenlelixProduct e = (zenlelixProduct)component.getObject(it[t - 1], i, true);
            // Disabled elements are skipped before their check, so they add no warning and do not
            // advance count.
            if (e.Disabilitato) continue;

            // A null check result means there is nothing to report. A failed result adds a warning
            // built from the element's tooltip and status text, linked to its type and ID.
            zenlelixCheck c = e.getCheck(zenlelixObject.checkMode.verify);
            if (!object.Equals(c, null))
             {
              if (!c.bResult)
               component.addWarning("Warning: " + e.getTooltip(dm) + " " + c.status, e.zenlelixType(), e.ID);
             }

            ++count;
            component.executeProcessLabel = "Check elementi (" + count + "/" + ctotal + ")";
            // Maps progress onto the range 10 to 80. For example, count 5 of ctotal 20 gives
            // 0.25*100*0.7 = 17.5; Convert.ToInt16 rounds half to even, giving 18, so the value is
            // 28. ctotal is never zero here, because this code runs only when some cnt is
            // positive.
            component.executeProcess = 10 + Convert.ToInt16((Convert.ToDouble(count) / (double)ctotal) * 100 * 0.7);
          }
         // The per-type summary takes the list name from the object at the default index. Its
         // number is cnt, which includes disabled elements.
         if(cnt>0) component.addMessage(component.getObject(it[t-1]).objectListName() + " n." + cnt);
       }
     // These counts cover the warnings added in the loop. The closing warning is added only after
     // counting, so it does not count itself.
     int nWarning = component.getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
     int nError = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);
     if((nWarning>0)||(nError>0))
      component.addWarning("WARNING(" + nWarning + ") ERROR(" + nError + "): prima di effettuare il calcolo modificare gli elementi di progetto");
     else
      component.addWarning("Controllo elementi di progetto superato");
    
     component.executeProcessLabel = "Controllo effettuato";
     component.executeProcess = 100;
     return component.messages;
   }
   #endregion

   #region CALCOLO
   /// <summary>
   /// Zeroes Pmax and NumTerminali on the circuits loaded by the last calculate. Before the first
   /// calculate, circuiti is null and nothing happens.
   /// </summary>
   public override void resetCalcolo()
   {
     if (circuiti != null)
     {
       for (int i = 1; i <= circuiti.Length; i++)
       {
         circuiti[i - 1].setVar("Pmax", 0);
         circuiti[i - 1].setVar("NumTerminali", 0);
       }
     }
   }

   /// <summary>
   /// Element arrays filled by each calculate run. circuiti stays set afterwards so resetCalcolo
   /// can act on it.
   /// </summary>
   zenlelixObject[] piani = null;
   zenlelixObject[] contatori = null;
   zenlelixObject[] quadri = null;
   zenlelixObject[] diramazioni = null;
   zenlelixObject[] montanti = null;
   zenlelixObject[] cassette = null;
   zenlelixObject[] puntiluce = null;
   zenlelixObject[] cavi = null;
   zenlelixObject[] dispositivi = null;
   zenlelixObject[] circuiti = null;

   public override List<zenlelixObjectMsgLink> calculate(int mode)
   {
     component.clearMessages();
     component.addMessage("#CALCOLO FABBISOGNO ELETTRICO");
     component.executeProcessLabel = "Calcolo fabbisogno elettrico";
     component.executeProcess = 10;

     double dMAXDVtubazioni = 0.1;
     int nVerify = 0;
     string strVerify = "OK";
     
     piani = component.getObjects((int)zenlelixTypes.Piano,false);
     diramazioni = component.getObjects((int)zenlelixTypes.DiramazioneElettrico, true);
     montanti = component.getObjects((int)zenlelixTypes.ColonnaMontanteElettrico, false);
     contatori = component.getObjects((int)zenlelixTypes.ContatoreElettrico, false);
     quadri = component.getObjects((int)zenlelixTypes.QuadroElettrico, false);
     cassette = component.getObjects((int)zenlelixTypes.CassettaElettrica, false);
     puntiluce = component.getObjects((int)zenlelixTypes.PuntoLuceElettrico, false);
     cavi = component.getObjects((int)zenlelixTypes.FascioCaviElettrico, false);
     dispositivi = component.getObjects((int)zenlelixTypes.DispositivoElettrico, false);
     circuiti = component.getObjects((int)zenlelixTypes.CircuitoElettrico, false);
     // Reset runs right after circuiti is reloaded. Circuits that get no result below therefore
     // keep zero instead of values from an earlier run.
     resetCalcolo();

     // The log file lives in the component's temp path and is named after the active file plus
     // "_ele.dat". It is stopped and saved after Calculate, whether Calculate succeeds or throws,
     // because the catch sits inside.
     Log.init(component.getTempPath() + component.getActiveFileName(2) + "_ele.dat", true);
     Log.start();
     ImpEleNet zenlelixElettrico = new ImpEleNet();

     ImpEleNet.Nodo start = null;
     ImpEleNet.Nodo end = null;


     zenlelixTerritorio territorio = component.getTerritorio();

     if (!object.Equals(montanti, null))
     {
       foreach (zenlelixColonnaMontanteElettrico e in montanti)
       { 
       }
     }

     if (! object.Equals(diramazioni, null))
      {
       foreach (zenlelixDiramazioneElettrico e in diramazioni)
         {
          // Both ends are reset for each branch, so a node found for the previous branch can never
          // be reused when a lookup fails.
          start = null; end = null;
          // The origin is looked up by link name across five types. When it is missing, only a
          // warning with no element link is added, and the destination is not looked up at all.
          zenlelixObject o1 = component.getElementoByLinkName(new int[]{ (int)zenlelixTypes.ColonnaMontanteElettrico, (int)zenlelixTypes.CassettaElettrica, (int)zenlelixTypes.QuadroElettrico, (int)zenlelixTypes.ContatoreElettrico, (int)zenlelixTypes.PuntoLuceElettrico }, e.Origine);
          if (o1 == null)
            component.addWarning("Non esiste: <" + e.Origine + "> nella diramazione: " + e.Nome);
          else
          {
           // The node kind is chosen by element type, and for cassettes also by their Tipo field.
           // A riser match, or a cassette with any other Tipo, leaves start null. For example, a
           // switchboard origin becomes an addQuadro node carrying its Tipologia.
           if (o1.zenlelixType() == (int)zenlelixTypes.QuadroElettrico)
            start = zenlelixElettrico.addQuadro(o1.getLinkName(), o1.getVarS("Tipologia"));
           else
            if (o1.zenlelixType() == (int)zenlelixTypes.ContatoreElettrico)
            start = zenlelixElettrico.addContatore(o1.getLinkName(), o1.getVarS("Tipologia"));
           else
            if (o1.zenlelixType() == (int)zenlelixTypes.PuntoLuceElettrico)
            start = zenlelixElettrico.addPuntoLuce(o1.getLinkName(), o1.getVarS("Tipologia"));
          else
            if ((o1.zenlelixType() == (int)zenlelixTypes.CassettaElettrica)&&(o1.getVarS("Tipo").Equals("Derivazione")))
             start= zenlelixElettrico.addCassettaDerivazione(o1.getLinkName(), o1.getVarS("Tipologia"));
          else
             if ((o1.zenlelixType() == (int)zenlelixTypes.CassettaElettrica) && (o1.getVarS("Tipo").Equals("Comando")))
              start = zenlelixElettrico.addCassettaComando(o1.getLinkName(), o1.getVarS("Tipologia"));
           else
             if ((o1.zenlelixType() == (int)zenlelixTypes.CassettaElettrica) && (o1.getVarS("Tipo").Equals("Prese")))
              start = zenlelixElettrico.addCassettaPrese(o1.getLinkName(), o1.getVarS("Tipologia"));

            // A missing destination is recorded as an error linked to the branch's type and ID,
            // unlike a missing origin, which only raises a warning.
            zenlelixObject o2 = component.getElementoByLinkName(new int[] { (int)zenlelixTypes.ColonnaMontanteElettrico, (int)zenlelixTypes.CassettaElettrica, (int)zenlelixTypes.QuadroElettrico, (int)zenlelixTypes.ContatoreElettrico, (int)zenlelixTypes.PuntoLuceElettrico }, e.Recapito);
           if(o2==null)
             component.addError("Non esiste: <" + e.Recapito + "> nella diramazione: " + e.Nome,e.zenlelixType(),e.ID);
           else
           {
             if (o2.zenlelixType() == (int)zenlelixTypes.QuadroElettrico)
              end = zenlelixElettrico.addQuadro(o2.getLinkName(),o2.getVarS("Tipologia"));
             else
              if (o2.zenlelixType() == (int)zenlelixTypes.ContatoreElettrico)
              end = zenlelixElettrico.addContatore(o2.getLinkName(),o2.getVarS("Tipologia"));
             else
              if (o2.zenlelixType() == (int)zenlelixTypes.PuntoLuceElettrico)
              end = zenlelixElettrico.addPuntoLuce(o2.getLinkName(), o2.getVarS("Tipologia"));
             else
              if ((o2.zenlelixType() == (int)zenlelixTypes.CassettaElettrica) && (o2.getVarS("Tipo").Equals("Derivazione")))
              end = zenlelixElettrico.addCassettaDerivazione(o2.getLinkName(), o2.getVarS("Tipologia"));
             else
              if ((o2.zenlelixType() == (int)zenlelixTypes.CassettaElettrica) && (o2.getVarS("Tipo").Equals("Comando")))
               end = zenlelixElettrico.addCassettaComando(o2.getLinkName(), o2.getVarS("Tipologia"));
              else
              if ((o2.zenlelixType() == (int)zenlelixTypes.CassettaElettrica) && (o2.getVarS("Tipo").Equals("Prese")))
                end = zenlelixElettrico.addCassettaPrese(o2.getLinkName(), o2.getVarS("Tipologia"));

             // The tube length is getLunghezza plus Leq, passed without scaling; for example, 12
             // plus 3 gives 15. A branch is dropped with a warning when either end produced no
             // node.
             if((start!=null)&&(end!=null))
               zenlelixElettrico.addTubo(start.num, end.num, e.getLunghezza()+e.Leq, e.diametro,e.getLinkName());
             else
              {
               component.addWarning("Impossibile inserire la diramazione: " + e.Nome);
              }
            }//2. end diramazione
           }//1. end diramazione
         }
      }//end diramazioni

     if (! object.Equals(cavi, null))
     {
       foreach (zenlelixFascioCaviElettrico e in cavi)
         {
          // Cables connect devices. The origin creates a node only for devices whose Categoria is
          // Frutto-interruttore, Quadro-interruttore or Morsetto.
          start = null; end = null;
          zenlelixObject o1 = component.getElementoByLinkName(new int[] { (int)zenlelixTypes.DispositivoElettrico }, e.Origine);
         if(o1==null)
            component.addWarning("Non esiste: <" + e.Origine + "> nel cavo: " + e.Codice);
         else
         {
          if((o1.zenlelixType()==(int)zenlelixTypes.DispositivoElettrico)&&(o1.getVarS("Categoria").Equals("Frutto-interruttore")))
             start = zenlelixElettrico.addInterruttore(o1.getLinkName(),o1.getVarS("Tipologia"));
          else
           if ((o1.zenlelixType() == (int)zenlelixTypes.DispositivoElettrico) && (o1.getVarS("Categoria").Equals("Quadro-interruttore")))
            start = zenlelixElettrico.addMagnetotermico(o1.getLinkName(), o1.getVarS("Tipologia"));
          else
           if ((o1.zenlelixType() == (int)zenlelixTypes.DispositivoElettrico) && (o1.getVarS("Categoria").Equals("Morsetto")))
            start = zenlelixElettrico.addMorsetto(o1.getLinkName(), o1.getVarS("Tipologia"));

         // The destination may match a device or a light point, but only device categories create
         // a node here. A light point match leaves end null, and the cable gets the warning below.
         // Sockets pass both Pmax and Imax; lamps pass Pmax only.
         zenlelixObject o2 = component.getElementoByLinkName(new int[] { (int)zenlelixTypes.DispositivoElettrico,(int)zenlelixTypes.PuntoLuceElettrico }, e.Recapito);
         if(o2==null)
            component.addError("Non esiste: <" + e.Recapito + "> nel cavo: " + e.Codice, e.zenlelixType(), e.ID);
         else
         {
          if ((o2.zenlelixType() == (int)zenlelixTypes.DispositivoElettrico) && (o2.getVarS("Categoria").Equals("Frutto-interruttore")))
            end = zenlelixElettrico.addInterruttore(o2.getLinkName(), o2.getVarS("Tipologia"));
          else
           if ((o2.zenlelixType() == (int)zenlelixTypes.DispositivoElettrico) && (o2.getVarS("Categoria").Equals("Quadro-interruttore")))
            end = zenlelixElettrico.addMagnetotermico(o2.getLinkName(), o2.getVarS("Tipologia"));
          else
           if ((o2.zenlelixType() == (int)zenlelixTypes.DispositivoElettrico) && (o2.getVarS("Categoria").Equals("Frutto-interruttore")))
            end = zenlelixElettrico.addInterruttore(o2.getLinkName(), o2.getVarS("Tipologia"));
          else
           if ((o2.zenlelixType() == (int)zenlelixTypes.DispositivoElettrico) && (o2.getVarS("Categoria").Equals("Morsetto")))
            end = zenlelixElettrico.addMorsetto(o2.getLinkName(), o2.getVarS("Tipologia"));
          else
           if ((o2.zenlelixType() == (int)zenlelixTypes.DispositivoElettrico) && (o2.getVarS("Categoria").Equals("Frutto-presa elettrica")))
            end = zenlelixElettrico.addPresa(o2.getLinkName(), o2.getVarS("Tipologia"), o2.getVarD("Pmax"), o2.getVarD("Imax"));
          else
           if ((o2.zenlelixType() == (int)zenlelixTypes.DispositivoElettrico) && (o2.getVarS("Categoria").Equals("Lampada")))
            end = zenlelixElettrico.addLampada(o2.getLinkName(), o2.getVarS("Tipologia"), o2.getVarD("Pmax"));

          // Each end's contact comes from the cable. The length is cast to double before dividing
          // by 100.0, so 350 becomes 3.5 rather than 3.
          if((start!=null)&&(end!=null))
            zenlelixElettrico.addCavo(start.num,e.getContattoOrigine(),end.num,e.getContattoRecapito(),((double)e.getLunghezza())/100.0,e.getArea(),e.getLinkName());
          else
            {
             component.addWarning("Impossibile inserire il cavo: " + e.Codice);
            }
         }//2. end cavi
       }//1. end cavi
      }
     }//end cavi

     // Empty categories are reported as plain messages, not warnings, so they do not change the
     // warning and error counts at the end.
     if ((!object.Equals(quadri, null))&&(quadri.Length>0))
       component.addMessage("Numero di quadri elettrici/centralini: " + quadri.Length);
     else
      component.addMessage("Non sono presenti quadri!");

     if ((!object.Equals(diramazioni, null))&&(diramazioni.Length>0))
      component.addMessage("Numero di diramazioni: " +diramazioni.Length);
     else
      component.addMessage("Non sono presenti diramazioni!");

     if ((!object.Equals(cassette, null))&&(cassette.Length>0))
      component.addMessage("Numero di cassette: " + cassette.Length);
     else
      component.addMessage("Non sono presenti cassette!");

     if ((!object.Equals(puntiluce, null))&&(puntiluce.Length>0))
       component.addMessage("Numero di punti luce: " + puntiluce.Length);
     else
       component.addMessage("Non sono presenti punti luce!");

     if ((!object.Equals(cavi, null))&&(cavi.Length>0))
      component.addMessage("Numero di cavi: " + cavi.Length);
     else
      component.addMessage("Non sono presenti cavi!");

     if ((!object.Equals(dispositivi, null))&&(dispositivi.Length>0))
      component.addMessage("Numero di dispositivi: " + dispositivi.Length);
     else
      component.addMessage("Non sono presenti dispositivi!");

     if ((!object.Equals(circuiti, null))&&(circuiti.Length > 0))
      component.addMessage("Numero di circuiti: " + circuiti.Length);
     else
      component.addMessage("Non sono presenti circuiti!");
     // Circuits are added after every tube and cable. Each one carries its link name and its
     // Origine value, which is later looked up as a device link name.
     if (!object.Equals(circuiti, null))
      { 
       foreach (zenlelixObject o in circuiti)
         {
            zenlelixElettrico.addCircuito(o.getLinkName(),o.getVarS("Origine"));
         }
      }

     // A failure inside Calculate becomes a log line and a warning. The result write-back below
     // still runs on whatever the graph holds.
     try{zenlelixElettrico.Calculate(); }
     catch(Exception ex){Log.add("Errore nel calcolo: " + ex.Message); component.addWarning("Errore nel calcolo: " + ex.Message);}
     Log.stop();
     Log.save();
     
     component.addMessage("#####ELENCO CIRCUITI");
     // The graph's circuit list is 0-based and is walked with i-1. Each circuit is matched to a
     // project circuit by link name, and circuits with no match are skipped, so their reset values
     // stay zero.
     for(int i=1;i<=zenlelixElettrico.Circuiti.Count;i++)
      {
      ImpEleNet.Circuito c = zenlelixElettrico.Circuiti[i-1];
      zenlelixCircuitoElettrico cc = (zenlelixCircuitoElettrico)component.getElementoByLinkName(new int[] {(int)zenlelixTypes.CircuitoElettrico},c.linkName);
      if (cc != null)
      {
        component.addMessage("#Circuito: " + c.linkName + "(" + cc.Descrizione + ")");
        zenlelixDispositivoElettrico d = (zenlelixDispositivoElettrico)component.getElementoByLinkName(new int[] { (int)zenlelixTypes.DispositivoElettrico }, c.Origine);
        if (d != null)
          component.addMessage("-Origine: " + c.Origine + "(" + d.Tipologia + ")");
        else
          component.addMessage("-Origine: " + c.Origine + "(?)");
        component.addMessage("-Terminali n°" + c.Terminali.Count);
        component.addMessage("-Pmax[W]: " + c.Pmax);
        // Stores Pmax, NumTerminali, Ib, DVc (taken from dv) and Lmax on the matched project
        // circuit.
        cc.setVar("Pmax", c.Pmax);
        cc.setVar("NumTerminali", c.Terminali.Count);
        foreach (ImpEleNet.Nodo n in c.Terminali)
          component.addMessage(" -" + n.linkName + "(" + n.linkType + ") Pmax=" + n.Pmax);

         cc.setVar("Ib", c.Ib);
        cc.setVar("DVc", c.dv);
        cc.setVar("Lmax", c.Lmax);
      }//end if cc!null
     }

     component.addMessage("#####ELENCO DISPOSITIVI");
     for (int i = 1; i <= zenlelixElettrico.Dispositivi.Count; i++)
     {
       ImpEleNet.Nodo n = zenlelixElettrico.Dispositivi[i-1];
       zenlelixDispositivoElettrico d = (zenlelixDispositivoElettrico)component.getElementoByLinkName(new int[] {(int)zenlelixTypes.DispositivoElettrico},n.linkName);
       if (d != null)
        {
         // n.circuito is a 1-based index into Circuiti, with 0 meaning unassigned; for example, 2
         // selects Circuiti[1]. Unassigned devices have Circuito overwritten with the placeholder
         // text.
         if (n.circuito > 0)
         {
          ImpEleNet.Circuito c=zenlelixElettrico.Circuiti[n.circuito-1];
          
          d.setVar("Circuito", c.linkName);
          component.addMessage(n.linkName + "(" + d.Tipologia + ") circuito: " + c.linkName);
         }
         else
          {
            d.setVar("Circuito", "<non assegnato>");
            component.addMessage(n.linkName + "(" + d.Tipologia + ") circuito: <non assegnato>");
          }
        }
      }

     component.addMessage("#####ELENCO CAVI");
     for (int i = 1; i <= zenlelixElettrico.Cavi.Count; i++)
     {
       ImpEleNet.Tratto t = zenlelixElettrico.Cavi[i-1];
       zenlelixFascioCaviElettrico d = (zenlelixFascioCaviElettrico)component.getElementoByLinkName(new int[] { (int)zenlelixTypes.FascioCaviElettrico }, t.linkName);
       if (d != null)
       {
         string tl1 = "";
         string tl2 = "";
         // Both cable ends are resolved through findDispositivo. Any exception there adds a
         // message and skips the cable with continue, so none of its variables are updated.
         try { tl1 = zenlelixElettrico.findDispositivo(t.num1).linkType; tl2 = zenlelixElettrico.findDispositivo(t.num2).linkType; }
         catch { component.addMessage(t.linkName + "(" + d.Tipologia + ") non collegato correttamente ai dispositivi"); continue;}
         // The circuit index is 1-based here too. Assigned cables get Pd, Ib and DVc; unassigned
         // ones get only the Circuito placeholder, and their other variables keep earlier values.
         if (t.circuito > 0)
         {
           ImpEleNet.Circuito c = zenlelixElettrico.Circuiti[t.circuito-1];
           
           d.setVar("Circuito", c.linkName);
           d.setVar("Pd", t.Pd);
           d.setVar("Ib", t.Ib);
           d.setVar("DVc", t.dv);
           component.addMessage(t.linkName + "(" + d.Tipologia + ") " + "[" + tl1 + "-" + tl2 + "]" + " circuito: " + c.linkName);
         }
         else
         {
           d.setVar("Circuito", "<non assegnato>");
           component.addMessage(t.linkName + "(" + d.Tipologia + ") " + "[" + tl1 + "-" + tl2 + "]" + " circuito: <non assegnato>");
         }
        }
     }

     component.executeProcessLabel="Calcolo perdite di carico nelle linee";
     component.executeProcessLabel = "RIEPILOGO PER VANI";

     component.addMessage("##### RIEPILOGO PER UNITA'/VANI");
     // Rooms are filtered by their Unita field equal to the unit's name, and units without rooms
     // print nothing. The area is formatted with "0.##", so 12.5 prints as "12.5"; lumens use "0",
     // so 1234.6 prints as "1235".
     zenlelixObject[] ois = component.getObjects((int)zenlelixTypes.UnitaImmobiliare, false);
     if (!object.Equals(ois, null))
     {
       foreach (zenlelixObject o in ois)
       {
         zenlelixObject[] vis = component.getObjects((int)zenlelixTypes.VanoAbitazione, "Unita", o.getName(), false);
         if ((!object.Equals(vis, null)) && (vis.Length>0))
         {
           zenlelixUnitaImmobiliare u = o as zenlelixUnitaImmobiliare;
           component.addMessage("Unità immobiliare: " + u.Nome);
           foreach (zenlelixObject v in vis)
           {
             zenlelixVano iv = v as zenlelixVano;
             component.addMessage("Vano: " + iv.Nome + " " + iv.Tipo + " (" + iv.getSuperficie().ToString("0.##") + " mq) " + iv.Lumens.ToString("0") + " lumens");
           }
         }
       }
     }
     component.addMessage("###################");
     // This is the value the Verifica property later reads back.
     setVar("Verifica", strVerify);
     component.executeProcess = 100;
     component.executeProcessLabel = "";
     // Messages were cleared at the start, so these counts cover the whole run, including warnings
     // and errors from building the graph and any calculation failure.
     int nWarning = component.getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
     int nError = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);
     if((nWarning>0)||(nError>0))
      component.addWarning("WARNING(" + nWarning + ") ERROR(" + nError + "): sono presenti warning/errori");
     else 
      component.addWarning("Verifica eseguita: " + strVerify);
     // Two trailing blank messages end the report.
     component.addMessage("");
     component.addMessage("");
     return component.messages;
   }
   #endregion
  }
}
