/*
 * Computes the axial bearing capacity of a bored pile and checks it against a design action,
 * exposing every input and result as a property-grid property. Inputs and results are stored by
 * key through setVar and read back through getVarD or getCheckString. recalc builds a
 * stratigraphic column from the chosen survey's layers and hands it, with the pile size, to the
 * calculator reached through selviRen.Pali. It then writes the limit loads, the resistances and
 * the design action back as stored values, which the read-only result properties return. The
 * static lists feed the dropdowns through the nested converter and are filled in init.
 */
using System;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

using selviRen;
using selneNor.core;

namespace selneNor
{
 public class selviRenPortanzaPalo : selviRenObject
  {       
      #region Properties

      [
      Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
      Description("Combinazione"),
      Category("A) Generale")
      ]
      public string Combinazione
      {
          // _ListofCombinazioni is null until init fills it, so this getter throws a
          // NullReferenceException if it is read earlier.
          get { return getCheckString("Combinazione", _ListofCombinazioni[0]); }
          set { setVar("Combinazione", value); }
      }

      [
      DisplayName("Formula per Nq"),
      Description("Formula per il calcolo di Nq"),
      Category("A) Generale"),
      TypeConverter(typeof(objStringConverter))
      ]
      public string TipoFormula
      {
          get { return getCheckString("TipoFormula", _ListofTipoFormula[0]); }
          set { setVar("TipoFormula", value); }
      }

      [
      DisplayName("Fatt. correlaz. Csi per Rckmedia"),
      Description("Fattore di correlazione csi_3 per Rckmedia"),
      Category("A) Generale")
      ]
      public double Csi3
      {
          get { return getVarD("Csi3"); }
          set { setVar("Csi3", value); }
      }

      [
      DisplayName("Fatt. correlaz. Csi per Rckmin"),
      Description("Fattore di correlazione csi_4 per Rckmin"),
      Category("A) Generale")
      ]
      public double Csi4
      {
          get { return getVarD("Csi4"); }
          set { setVar("Csi4", value); }
      }


      [
     DisplayName("Colonna stratigrafica"),
     Description("Colonna stratigrafica terreno"),
     Category(catTerreno),
     TypeConverter(typeof(objStringConverter))
     ]
      public string Terreno
      {
          // Returns an empty string while the survey list has not been loaded, so this getter can
          // be read before init.
          get { return (_ListofSondaggi != null) ? getCheckString("Terreno", _ListofSondaggi[0]) : ""; }
          set { setVar("Terreno", value); }
      }

      [
     DisplayName("Tipologia di pali"),
     Description("Tipologia pali"),
     Category(catPali),
     TypeConverter(typeof(objStringConverter))
     ]
      public string TipoPalo 
      {
          get { return getCheckString("TipoPalo", _ListofTipoPalo[0]); }
          set { setVar("TipoPalo", value); }
      }

      [
      DisplayName("Peso specifico cls"),
      Description("Peso specifico cls [kN/mc]"),
      Category(catPali)
      ]
      public double gamma_cls
      {
          get { return getVarD("gamma_cls"); }
          set { setVar("gamma_cls", value); }
      }

      /// <summary>
      /// D is stored in millimetres and limited to 50–2000 by setVarRange; recalc and calc divide
      /// it by 1000 to get metres.
      /// </summary>
      [
      RangeAttribute("[50;2000]"),
      SdMAttribute(uSdM.mm, uSdM.inch),
      DisplayName("Diametro"),
      Description("Diametro del palo"),
      Category(catPali)
      ]
      public double D
      {
          get { return getVarD("D"); }
          set { setVarRange("D", value); }
      }

      [
     SdMAttribute(uSdM.m, uSdM.ft),
     DisplayName("Lunghezza"),
     Description("Lunghezza del palo"),
     Category(catPali)
     ]
      public double L
      {
          get { return getVarD("L"); }
          set { setVar("L", value); }
      }
      
      [
      SdMAttribute(uSdM.kN, uSdM.kN),
      DecimalAttribute(2),
      Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)),
      DisplayName("Peso proprio"),
      Description("Peso proprio"),
      Category(catAzioniVerticali)
      ]
      public double W
      {
          get { return getVarD("W"); }
          // The value is rounded to two decimals before it is stored, which matches the rounding
          // in calc.
          set { setVarD("W", Math.Round(value,2)); }
      }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),
      DisplayName("Carichi permanenti"),
      Description("Carichi permanenti"),
      Category(catAzioniVerticali)
      ]
      public double G
      {
          get { return getVarD("G"); }
          set { setVar("G", value); }
      }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),    
     DisplayName("Carichi accidentali"),
     Description("Carichi accidentali"),
     Category(catAzioniVerticali)
     ]
      public double Q
      {
          get { return getVarD("Q"); }
          set { setVar("Q", value); }
      }

      [
      DisplayName("Coefficiente Nq"),
      Description("Coefficiente Nq di Berezantev"),
      Category(catRisultati)
      ]
      public double Nq
      {
          get { return getVarD("Nq"); }
      }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),    
     DisplayName("Carico limite alla base"),
     Description("Carico limite alla base del palo"),
     Category(catRisultati)
     ]
      public double Qblim
      {
          get { return getVarD("Qblim"); }
      }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),    
      DisplayName("Carico limite laterale"),
      Description("Carico limite laterale"),
      Category(catRisultati)
      ]
      public double Qllim
      {
          get { return getVarD("Qllim"); }
       }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),    
      DisplayName("Carico limite"),
      Description("Carico limite"),
      Category(catRisultati)
      ]
      public double Qlim
      {
          // The getter also stores the sum and returns what setVarD gives back; for example,
          // 850.25 + 1320.10 stores and returns 2170.35.
          get { return setVarD("Qlim", Math.Round(Qblim + Qllim,2)); }
      }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),    
      DisplayName("Resistenza caratteristica alla punta"),
      Description("Resistenza caratteristica alla punta"),
      Category(catRisultati)
      ]
      public double Rck_punta
      {
          get { return getVarD("Rck_punta"); }
      }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),    
      DisplayName("Resistenza caratteristica laterale"),
      Description("Resistenza caratteristica laterale"),
      Category(catRisultati)
      ]
      public double Rck_lat
      {
          get { return getVarD("Rck_lat"); }
      }

      [
     SdMAttribute(uSdM.kN, uSdM.kN),    
     DisplayName("Resistenza di progetto alla punta"),
     Description("Resistenza di progetto alla punta"),
     Category(catRisultati)
     ]
      public double Rd_punta
      {
          get { return getVarD("Rd_punta"); }
      }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),    
      DisplayName("Resistenza di progetto laterale"),
      Description("Resistenza di progetto laterale"),
      Category(catRisultati)
      ]
      public double Rd_lat
      {
          get { return getVarD("Rd_lat"); }
      }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),    
      DisplayName("Resistenza di progetto"),
      Description("Resistenza di progetto"),
      Category(catRisultati)
      ]
      public double Rd
      {
          get { return getVarD("Rd"); }
      }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),
      DisplayName("Azione di progetto"),
      Description("Azione di progetto"),
      Category(catRisultati)
      ]
      public double Ed
      {
          get { return getVarD("Ed"); }
      }

      [
      SdMAttribute(uSdM.kN, uSdM.kN),
      Description("Stato della verifica"),
      Category(catRisultati)
      ]
      public string Verifica
      {
          // A tie counts as satisfied. For example, Ed 1500 against Rd_punta 600 plus Rd_lat 950
          // (1550) gives "soddisfatta".
          get { return (Ed <= Rd_punta + Rd_lat) ? "soddisfatta" : "non soddisfatta"; }
      }

      #endregion

    #region Variables

      const string catTerreno = "B) Caratteristiche del terreno";
      const string catGeometria = "C) Geometria fondazione";
      const string catPali = "D) Caratteristiche dei pali";
      const string catAzioniVerticali = "E) Azioni Verticali";
      const string catRisultati = "F) Risultati";

      public bool bStart = true;
      
      /// <summary>
      /// These static arrays are shared by every instance, so each call to init overwrites them for
      /// all objects.
      /// </summary>
      public static string[] _ListofSondaggi = null;
      public static string[] _ListofTipoPalo = new string[] {"trivellati"};
      public static string[] _ListofTipoFormula = new string[] { "Hansen", "Berezantev" };
      public static string[] _ListofCombinazioni = null;

      #endregion

    #region Constructors

      /// <summary>
      /// This overload passes index 0 and does not call init, so it sets no defaults and fills no
      /// lists.
      /// </summary>
      public selviRenPortanzaPalo(csiComponent component)
          : base(component, 0){}
      public selviRenPortanzaPalo(csiComponent component, int index)
          : base(component, index)
      {
          init();
      }

    #endregion
    
    #region Methods
      
      public override void setDefault()   {   base.setDefault(); }

      public override void init()
      {
          base.init();

          _ListofSondaggi = component.fillStringList(_ListofSondaggi, 175, "Nome", false);

          // The three combination labels are rebuilt on each init, and the first one is the
          // default for Combinazione.
          _ListofCombinazioni = new string[3];
          _ListofCombinazioni[0] = "A1+M1+R1";
          _ListofCombinazioni[1] = "A2+M1+R2";
          _ListofCombinazioni[2] = "A1+M1+R3";

          // Zero stands for "unset", so a zero the user entered is replaced on the next init: the
          // factors become 1.7, the concrete weight 25 kN/m³, D 500 mm and L 10 m.
          if (Csi3 == 0) setVar("Csi3", 1.7);
          if (Csi4 == 0) setVar("Csi4", 1.7);
          if (gamma_cls == 0) setVar("gamma_cls", 25);
          if (D == 0) setVar("D", 500);
          if (L == 0) setVar("L", 10);
      }

      public override string objectName(){ return "CalcPortanzaPalo";  }
      public override int csiType() { return (int)csiType_Enum.PortanzaPali;  }
      public override int getIcon(int mode) { return 200; }

      public override double calc(object sender, string varname, double value)
      {
          // Self-weight is π·(D/1000)²/4·L·γ. With D 500, L 10 and γ 25 this gives π·0.25/4·10·25
          // ≈ 49.09 kN. Any other variable name returns the incoming value unchanged.
          if (varname.Equals("W") || varname.Equals("Peso proprio"))
              return Math.Round(Math.PI * Math.Pow(D / 1000, 2) / 4 * L * gamma_cls,2);
          else
              return value;
      }

      public override string find(object sender, string varname, string value)
      {
          if (varname.Equals("Combinazione"))
          {
              // Opens a list selector for load combinations and returns the chosen one's
              // Descrizione, or an empty string if nothing was picked.
              csiCombinazioneCaricoGEO obj = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)csiType_Enum.CombinazioneCaricoGEO, "", true);
              return (!object.Equals(obj, null)) ? obj.Descrizione : "";
          }
          else
              return value;
      }

      public override bool recalc(string name)
      {
          double rl, rb;

          if (name.Equals("@create"))
              return true;
          
          // The calculator takes metres, so the diameter is converted from millimetres here.
          selviRen.Pali.D = D / 1000;
          selviRen.Pali.L = L;

          csiSondaggio sondaggio = (csiSondaggio)component.getObject((int)csiType_Enum.Sondaggio, "Nome", Terreno);
          if (object.Equals(sondaggio, null)) return false;
          
          ColonnaStratigrafica colonna = new ColonnaStratigrafica();
          colonna.Falda = sondaggio.Falda;
          colonna.Zw = sondaggio.Zw;

          csiObject[] strati = component.getObjects((int)csiType_Enum.StratoTerreno, "Sondaggio", sondaggio.Nome);
          if (object.Equals(strati, null) || (strati.Length == 0))
              throw (new Exception("Strati non presenti"));

          // The layers are named "strato 1", "strato 2" and so on, in the order getObjects returns
          // them.
          for (int id = 1; id <= strati.Length; id++)
          {
              csiStratoTerreno strato = (csiStratoTerreno)strati[id - 1];
              StratoTerreno s1 = new StratoTerreno("strato " + id.ToString(), strato.s, strato.hf, strato.gamma, strato.fi, strato.delta, strato.c, strato.ca, 0);
              colonna.addStrato(s1);
          }
          
          selviRen.Pali.terreno = colonna;
          // Any formula other than "Berezantev" maps to 0, the Hansen option.
          selviRen.Pali.TipoFormula = (TipoFormula == "Berezantev") ? 1 : 0;

          rl = 0; rb = 0;          
          try
          {
              // Both calls run before Nq is read from the calculator.
              rb = selviRen.Pali.QlimBase();
              rl = selviRen.Pali.QlimLat();
              
              setVar("Nq", Math.Round(selviRen.Pali.Nq, 2));
              setVar("Qblim", Math.Round(rb, 2));
              setVar("Qllim", Math.Round(rl, 2));

              // Taking the minimum applies the larger correlation factor. For example, rb 1700
              // with Csi3 1.7 and Csi4 1.8 gives min(1000, 944.44) = 944.44.
              setVar("Rck_punta", Math.Round(Math.Min(rb / Csi3, rb / Csi4), 2));
              setVar("Rck_lat", Math.Round(Math.Min(rl / Csi3, rl / Csi4), 2));

              // If the combination is not found, the method returns false after Nq, the limit
              // loads and the characteristic resistances have already been stored, and they stay
              // as they are.
              csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)component.getObject((int)csiType_Enum.CombinazioneCaricoGEO, "Descrizione", Combinazione);
              if (object.Equals(comb, null)) return false;

              // These lines read the rounded characteristic values back through the properties and
              // divide them by the combination's partial factors for bored piles.
              setVar("Rd_punta", Math.Round(Rck_punta / comb.QbPaliTriv, 2));
              setVar("Rd_lat", Math.Round(Rck_lat / comb.QlcPaliTriv, 2));
              setVar("Rd", Math.Round(Rd_lat + Rd_punta, 2));

              // This uses the stored W, not a fresh calc. For example, (800 + 49.09)·1.3 + 300·1.5
              // = 1553.82.
              setVar("Ed", Math.Round((G + W) * comb.G1_sfav + Q * comb.Q_sfav, 2));
              // The stored verdict is worked out from the Ed and Rd values written just above.
              setVar("Verifica", Verifica);

          }
          catch (Exception e)
          {
              // The calculator's exception text is shown to the user. Values stored before the
              // failure are kept.
              csiActionCommand.ShowMessage(component, this, e.Message);
              return false;
          }
          
          return true;          
      }
      

      /// <summary>
      /// The dropdown is exclusive, so the grid accepts only listed entries. The list is chosen by
      /// property name, and names with no match return null.
      /// </summary>
      private class objStringConverter : StringConverter
      {
          public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
          public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
          public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
          {
              if (context.PropertyDescriptor.Name == "Terreno")
                return new StandardValuesCollection(_ListofSondaggi);
              else if (context.PropertyDescriptor.Name == "TipoPalo")
                  return new StandardValuesCollection(_ListofTipoPalo);
              else if (context.PropertyDescriptor.Name == "TipoFormula")
                  return new StandardValuesCollection(_ListofTipoFormula);
              else
                  return null;
          }
      }

      #endregion
  }
}
