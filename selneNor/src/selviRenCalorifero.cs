/*
 * Sizes a sectional radiator for a room. It scales the per-element rating Q50 to the actual
 * temperature difference, then counts the elements needed to cover the room's demand Qamb. Values
 * are kept in the base object's variable store. Qamb and Ta can be pulled from a thermal-load
 * calculation through calc. Element data (exponent, rating, size, water content) can be filled in
 * by choosing a type from a list in find. recalc clears the outputs, derives the per-element and
 * total output, the number of elements and the length, and finishes with a text check of the total
 * against the demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using selneNor.core;
using selneNor;
using System.ComponentModel;
using selneNor.controls;

namespace selneNor
{
    public class selviRenCalorifero : selviRenObject
    {
        public const string catAmbiente = "B) Ambiente";
        public const string catRadiatore = "C) Calorifero";
        public const string catProgetto = "D) Progetto";
        public const string catCalcolo = "E) Calcolo";

        /// <summary>
        /// This constructor does not call init, so Ta, Te and Tr are only defaulted when the
        /// indexed constructor is used.
        /// </summary>
        public selviRenCalorifero(csiComponent component): base(component, 0)
        {
        }

        public selviRenCalorifero(csiComponent component, int index): base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
           base.setDefault();
        }

        public override void init()
        {
            // Zero means unset, and only the three temperatures get defaults. Q50 and n stay 0
            // until they are entered or picked in find, and until then recalc stops at Qe == 0.
            if (Ta == 0) Ta = 20;
            if (Te == 0) Te = 70;
            if (Tr == 0) Tr = 60;
        }
        
        public override string objectName()
        {
            return "CalcCalorifero";
        }

        public override int csiType()
        {
            return 3287;
        }
       
        public override int getIcon(int mode)
        {
            return 1130;
        }

        public override bool recalc(string name)
        {
          // The outputs are cleared first, so an early return leaves Q, Qe and Elementi at 0
          // rather than holding old results. Lt and Verifica are not cleared.
          setVar("Q", 0);
          setVar("Qe", 0);
          setVar("Elementi", 0);

          // Example with Te 70, Tr 60 and Ta 20: Tm = 65 and DT = 45. With Q50 = 100 and n = 1.3,
          // Qe = 100 × 0.9^1.3 ≈ 87.2. For Qamb = 1000, Np = trunc(11.47) + 1 = 12, so Q ≈ 1046
          // and, with B = 80, Lt = 960.
          double Qe = Q50 * Math.Pow(DT / 50.0, n);
          if (Qe == 0) return false;
          // Truncating and adding one always adds an element, even when the division is exact. For
          // example, Qamb 872 with Qe 87.2 gives 10 + 1 = 11.
          double Np = Math.Truncate(Qamb / Qe) + 1;
          // Qe is stored rounded, but Np and Q are computed from the unrounded value.
          setVar("Qe", Math.Round(Qe, 0));
          setVar("Elementi", Np);
          setVar("Q", Math.Round(Qe * Np, 0));
          setVarD("Lt", B * Np);

          string verifica = "Soddisfatta";
          // Q here reads back the stored, rounded total and compares it with Qamb. The message
          // prints both values without decimals.
          if (Q < Qamb) verifica = "Potenza insufficiente " + Q.ToString("0") + "<" + Qamb.ToString("0");
          setVarS("Verifica", verifica);
          return true;
        }


        public override double calc(object sender, string varname, double value)
        {
          // Qamb and Ta come from the Qti and Ti values resolved on the CalcCarichiTermici path
          // through the component. Every other variable returns the passed value unchanged.
          if (varname.Equals("Qamb")) return csiParser.resolveD(component, "CalcCarichiTermici.Qti");
          else if (varname.Equals("Ta")) return csiParser.resolveD(component, "CalcCarichiTermici.Ti");
          else return value;
        }

        public override string find(object sender, string varname, string value)
        {
          if (varname.Equals("Tipologia"))
          {
            // This opens a list editor limited to types whose Categoria matches
            // 'Materiali.caloriferi', and returns the chosen type or null.
            csiTipologia t = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista Tipologie", 208,
              "Categoria Like 'Materiali.caloriferi'",
              true, component, false);
            if (t != null)
            {
              // n and Q50 go through their range-checked setters, while H, B and H2O are stored
              // directly. H and B are read in millimetres from the type's shape.
              n = t.getParameter("n");
              Q50 = t.getParameter("Q50");
              H = t.Forma3D.getAltezza(uSdM_L.mm);
              B = t.Forma3D.getLarghezza(uSdM_L.mm);
              H2O = t.getParameter("H2O");
              // The type's name is returned as the result for Tipologia.
              return t.Nome;
            }
            // When nothing is chosen, an empty string is returned and the element data are left as
            // they were.
            return "";
          }
          return value;
        }


        public override string[] getHideProperties()
        {
            // The list is empty, so no property is hidden.
            List<string> list = new List<string>();
            return list.ToArray();
        }

        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SdM(uSdM.W, uSdM.W)]
        [Range("[0;100000]")]
        [DisplayName("Fabbisogno termico")]
        [Description("Potenza richiesta dall'ambiente")]
        [Category(catAmbiente)]
        public double Qamb
        {
            get { return getVarD("Qamb"); }
            set { if (checkRange("Qamb", value)) setVar("Qamb", value); else showRange("Qamb"); }
        }

        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura ambiente")]
        [Description("Temperatura ambiente")]
        [Category(catAmbiente)]
        public double Ta
        {
          get { return getVarD("Ta"); }
          set { if (checkRange("Ta", value)) setVar("Ta", value); else showRange("Ta"); }
        }
       
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [Range("[50;80]")]
        [DisplayName("Temperatura entrata")]
        [Description("Temperatura di entrata nel radiatore")]
        [Category(catProgetto)]
        public double Te
        {
          get { return getVarD("Te"); }
          set { if (checkRange("Te", value)) setVar("Te", value); else showRange("Te"); }
        }
        
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [Range("[50;80]")]
        [DisplayName("Temperatura uscita")]
        [Description("Temperatura di uscita dal radiatore")]
        [Category(catProgetto)]
        public double Tr
        {
          get { return getVarD("Tr"); }
          set { if (checkRange("Tr", value)) setVar("Tr", value); else showRange("Tr"); }
        }

        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura media")]
        [Description("Temperatura media")]
        [Category(catProgetto)]
        public double Tm
        {
          // setVarD stores the value and returns it, so reading Tm or DT also writes it to the
          // store. recalc reaches Tm through DT, and so uses the current Te, Tr and Ta.
          get { return setVarD("Tm", (Te+Tr)/2); }
        }

        [DisplayName("Salto termico")]
        [Description("Salto termico")]
        [Category(catProgetto)]
        public double DT
        {
          get { return setVarD("DT", Tm-Ta); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Tipologia")]
        [Description("Tipologia del pannello")]
        [Category(catRadiatore)]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza elemento")]
        [Description("Altezza dell'elemento")]
        [Category(catRadiatore)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Larghezza elemento")]
        [Description("Larghezza dell'elemento")]
        [Category(catRadiatore)]
        public double B
        {
            get { return getVarD("B"); }
            set { setVar("B", value); }
        }

        [SdM(uSdM.litri, uSdM.litri)]
        [DisplayName("Contenuto di acqua")]
        [Description("Contenuto d'acqua dell'elemento")]
        [Category(catRadiatore)]
        public double H2O
        {
            get { return getVarD("H2O"); }
            set { setVar("H2O", value); }
        }

        [SdM(uSdM.W, uSdM.W)]
        [Range("[0;1000]")]
        [DisplayName("Potenza nominale")]
        [Description("Potenza nominale per singolo elemento con DT=50°C \r\n(da tabelle del costruttore secondo le EN442)")]
        [Category(catRadiatore)]
        public double Q50
        {
            get { return getVarD("Q50"); }
            set { if (checkRange("Q50", value)) setVar("Q50", value); else showRange("Q50"); }
        }

        [Range("[1.2;1.4]")]
        [DisplayName("Coeff.n")]
        [Description("Valore dell'esponente n\r\n(da tabelle del costruttore mediamente 1.3)")]
        [Category(catRadiatore)]
        public double n
        {
            get { return getVarD("n"); }
            set { if (checkRange("n", value)) setVar("n", value); else showRange("n"); }
        }

        [SdM(uSdM.W, uSdM.W)]
        [DisplayName("Potenza effettiva")]
        [Description("Potenza effettiva per singolo elemento\r\nQ=Qn*(DT/50)^n")]
        [Category(catCalcolo)]
        public double Qe
        {
            // Qe, Elementi, Q, Lt and Verifica have no setter and are written only by recalc.
            get { return getVarD("Qe"); }
        }

        [DisplayName("Numero di elementi")]
        [Description("Numero di elementi richiesti")]
        [Category(catCalcolo)]
        public int Elementi
        {
            // recalc stores the element count as a double and reads it back here as an integer.
            get { return getVarI("Elementi"); }
        }
      
        [SdM(uSdM.W, uSdM.W)]
        [DisplayName("Potenza totale")]
        [Description("Potenza totale emessa dal radiatore")]
        [Category(catCalcolo)]
        public double Q
        {
            get { return getVarD("Q"); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Lunghezza totale")]
        [Description("Lunghezza totale del calorifero")]
        [Category(catCalcolo)]
        public double Lt
        {
            get { return getVarD("Lt"); }
        }

        [Description("Verifica")]
        [Category(catCalcolo)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
    }
}
