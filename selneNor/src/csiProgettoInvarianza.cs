/*
 * Aggregates the areas and coefficients of every type-530 object into Stot and an area-weighted
 * Phi, and computes the outflow Qu of the emptying type chosen in Svuotamento. The outflow comes
 * either from a constant specific discharge or from one of five weir or orifice formulas.
 * getHideProperties shows only the inputs the chosen type uses, and getDataEditTemplate fills a
 * docx template picked by that type. Values live in the object's variable store through getVarD
 * and setVar. init sets coefficient defaults and the to_max limit, then calls update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.Design;
using selneNor;
using selneNor.core;

namespace selneNor
{
    public class csiProgettoInvarianza : csiObject
    {

        #region CATEGORY
        /// <summary>
        /// Category constants used directly by the attributes below, so renaming one regroups its
        /// properties in the grid.
        /// </summary>
        public const string catBacino = "A) Bacino";
        public const string catLeggePioggia = "B) Legge di pioggia";
        public const string catIetogramma = "C) Ietogramma di pioggia";
        public const string catProgetto = "P) Progetto";
        public const string catVerifica = "V) Verifica";
        #endregion

        [SdM(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.DisplayName("Superficie totale")]
        [System.ComponentModel.Description("Superficie totale")]
        [System.ComponentModel.Category(catBacino)]
        public double Stot
        {
            get
            {
                // Read-only here. update or calcAree writes it as the summed Superficie of the
                // type-530 objects.
                return getVarD("Stot");
            }
        }

        [System.ComponentModel.DisplayName("Coefficiente di afflusso medio")]
        [System.ComponentModel.Description("Coefficiente di afflusso medio")]
        [System.ComponentModel.Category(catBacino)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Phi
        {
            get
            {
                // Area-weighted mean of the Phi values, written together with Stot. It is 0 when
                // the total area is 0.
                return getVarD("Phi");
            }
        }

        [SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        [System.ComponentModel.DisplayName("Q.massima scaricabile")]
        [System.ComponentModel.Description("Portata massima scaricabile")]
        [System.ComponentModel.Category(catBacino)]
        public double Qmax
        {
            get
            {
                // Specific discharge in litres per second per hectare, used only by the Portata
                // costante case of calcQu.
                return getVarD("Qmax");
            }
            set
            {
                setVar("Qmax", value);
            }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.DisplayName("Volume minimo")]
        [System.ComponentModel.Description("Volume minimo")]
        [System.ComponentModel.Category(catBacino)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin
        {
            get
            {
                return getVarD("Vmin");
            }
            set
            {
                setVar("Vmin", value);
            }
        }


        [SdM(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.DisplayName("Volume di progetto")]
        [System.ComponentModel.Description("Volume di progetto")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vol
        {
            get
            {
                return getVarD("Vol");
            }
            set
            {
                setVar("Vol", value);
            }
        }

        /// <summary>
        /// getHideProperties and calcQu pick the case by a substring of these entries (costante,
        /// Thompson, Bazin, larga soglia, circolare, paratoia), so a renamed entry must keep its
        /// substring. Index 0 is the default.
        /// </summary>
        public static string[] _ListofTipoSvuotamento = new string[] { "Portata costante", "Stramazzo di tipo Thompson",
        "Stramazzo di tipo Bazin", "Stramazzo larga soglia", "Luce a battente circolare", "Luce a battente sotto paratoia" };

        [System.ComponentModel.DisplayName("Tipologia di svuotamento")]
        [System.ComponentModel.Description("Tipologia di svuotamento")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        [System.ComponentModel.Category(catProgetto)]
        public string Svuotamento
        {
            get
            {
                // Falls back to Portata costante through getCheckString.
                return getCheckString("Svuotamento", _ListofTipoSvuotamento[0]);
            }
            set
            {
                    setVar("Svuotamento", value);
            }
        }

        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only Svuotamento gets the drop-down list; every other property gets null.
                if(context.PropertyDescriptor.Name.Equals("Svuotamento"))
                return new StandardValuesCollection(_ListofTipoSvuotamento);
                else
                    return null;
            }
        }



        [System.ComponentModel.DisplayName("Coefficiente di efflusso")]
        [System.ComponentModel.Description("Coefficiente di efflusso")]
        [System.ComponentModel.Category(catProgetto)]
        public double mu
        {
            get
            {
                return getVarD("mu");
            }
            set
            {
                setVar("mu", value);
            }
        }

        [System.ComponentModel.DisplayName("Coefficiente di efflusso")]
        [System.ComponentModel.Description("Coefficiente di efflusso")]
        [System.ComponentModel.Category(catProgetto)]
        public double mu_bazin
        {
            get
            {
                return getVarD("mu_bazin");
            }
            set
            {
                setVar("mu_bazin", value);
            }
        }

        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [System.ComponentModel.DisplayName("Inclinazione sponde")]
        [System.ComponentModel.Description("Angolo di inclinazione sponde")]
        [System.ComponentModel.Category(catProgetto)]
        public double Alfa
        {
            get
            {
                return getVarD("Alfa");
            }
            set
            {
                setVar("Alfa", value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Apertura paratoia")]
        [System.ComponentModel.Description("Apertura paratoia rispetto al fondo")]
        [System.ComponentModel.Category(catProgetto)]
        public double ap
        {
            get
            {
                return getVarD("ap");
            }
            set
            {
                setVar("ap", value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Larghezza soglia")]
        [System.ComponentModel.Description("Larghezza della soglia")]
        [System.ComponentModel.Category(catProgetto)]
        public double b
        {
            get
            {
                return getVarD("b");
            }
            set
            {
                setVar("b", value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Lunghezza della soglia")]
        [System.ComponentModel.Description("Lunghezza della soglia")]
        [System.ComponentModel.Category(catProgetto)]
        public double L
        {
            get
            {
                return getVarD("L");
            }
            set
            {
                setVar("L", value);
            }
        }


        [SdM(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.DisplayName("Area bocca di uscita")]
        [System.ComponentModel.Description("Area della bocca di uscita")]
        [System.ComponentModel.Category(catProgetto)]
        public double Area
        {
            get
            {
                return getVarD("Area");
            }
            set
            {
                setVar("Area", value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Battente idrico")]
        [System.ComponentModel.Description("Battente idrico")]
        [System.ComponentModel.Category(catProgetto)]
        public double H
        {
            get
            {
                return getVarD("H");
            }
            set
            {
                setVar("H", value);
            }
        }


        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Portata uscente")]
        [System.ComponentModel.Description("Portata uscente dall'invaso")]
        [System.ComponentModel.Category(catVerifica)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qu
        {
            get
            {
                return getVarD("Qu");
            }
        }

        [SdM(uSdM.ore, uSdM.ore)]
        [System.ComponentModel.DisplayName("Tempo di svuotamento")]
        [System.ComponentModel.Description("Tempo di svuotamento")]
        [System.ComponentModel.Category(catVerifica)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double to
        {
            get
            {
                return getVarD("to");
            }
        }

        [SdM(uSdM.ore, uSdM.ore)]
        [System.ComponentModel.DisplayName("Tempo di svuotamento massimo")]
        [System.ComponentModel.Description("Tempo di svuotamento massimo\nart.11 comma2 lettera f")]
        [System.ComponentModel.Category(catVerifica)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double to_max
        {
            get
            {
                return getVarD("to_max");
            }
        }


        // constructors
        public csiProgettoInvarianza(csiComponent component)
            : base(component, 0)
        {
        }

        public csiProgettoInvarianza(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Coefficient defaults apply only when the stored value is 0, so user values survive.
            // to_max is reset to 48 on every init, and update then refreshes Stot and Phi.
            if (mu == 0) mu = 0.6;
            if (mu_bazin == 0) mu_bazin = 0.4;
            setVar("to_max", 48);
            update();
        }

        public override bool isSingle()
        {
            return true;
        }

        public override string[] getHideProperties()
        {
            // Vmin and to_max are always hidden; the rest depend on Svuotamento. For Stramazzo di
            // tipo Bazin, only mu_bazin, L and H stay visible among the device inputs. Portata
            // costante hides every device input, H included.
            List<string> res = new List<string>();
            res.Add("Vmin");
            res.Add("to_max");
            if (!Svuotamento.Contains("Bazin")) res.Add("mu_bazin");
            if (!Svuotamento.Contains("Thompson") && !Svuotamento.Contains("circolare") && !Svuotamento.Contains("paratoia")) res.Add("mu");
            if (!Svuotamento.Contains("Thompson")) res.Add("Alfa");
            if (!Svuotamento.Contains("Bazin") && !Svuotamento.Contains("paratoia")) res.Add("L");
            if (!Svuotamento.Contains("circolare")) res.Add("Area");
            if (!Svuotamento.Contains("larga soglia")) res.Add("b");
            if (!Svuotamento.Contains("paratoia")) res.Add("ap");
            if (Svuotamento.Contains("costante")) res.Add("H");
            return res.ToArray();
        }

        public override string getDataEditTemplate(int mode)
        {
            // Makes this object current before the document is built.
            component.setCurrentObject(this.csiType(), this.index);
            int itemplate = 1;
            
            // The template number is 1 unless csiType() returns 624 or 625, which select 2 and 3.
            if (csiType() == 624) itemplate = 2;
            else if (csiType() == 625) itemplate = 3;
            
            // The position of Svuotamento in csiProgettoInvarianzaLombardia's list, not this
            // class's list, picks Progetto.<n>.docx under the invarianza output folder.
            int ii = core.ExtStrings.indexOf(Svuotamento, csiProgettoInvarianzaLombardia._ListofTipoSvuotamento);
            string s = component.getOutputPath() + "invarianza\\Progetto." + ii.ToString() + ".docx";

            string ou;
            try
            {

                csiPrintDocument pd = new csiPrintDocument(component, objectName(), index);
                pd.setFormatExt("docx");
                // Opens the selected template, expands its tables and converts its text, then
                // closes it before the output is copied.
                pd.open(s);
                pd.expandTables(true);
                pd.convertText();
                pd.close();


                // Overwrites Progetto.docx in the output folder with the filled document.
                System.IO.File.Copy(pd.getOutput(), component.getOutputPath() + "Progetto.docx", true);

            }
            catch
            {
                // Any failure while filling or copying returns an empty path instead of the
                // template path.
                return "";
            }

            // On success, returns the path of the numbered object template, not the filled
            // Progetto.docx.
            ou = component.getOutputPath() + "invarianza\\object.Template." + itemplate.ToString() + "_Gen.docx";
            
            return ou;
            
        }

        public void update()
        {

            double S = 0;
            double Sphi = 0;
            // Two type-530 objects, one of 1000 with Phi 0.9 and one of 3000 with Phi 0.3, give
            // Stot 4000 and Phi (900 + 900) / 4000 = 0.45. When getObjects returns null, Stot and
            // Phi keep their previous values.
            csiObject[] os = component.getObjects(530);
            if (os != null)
            {
                foreach (csiObject o in os)
                {
                    S += o.getVarD("Superficie");
                    Sphi += o.getVarD("Superficie") * o.getVarD("Phi");
                }

                setVar("Stot", S);
                // A zero total area gives Phi 0 instead of dividing by zero.
                setVar("Phi", S != 0 ? Sphi / S : 0);
            }


        }

        public double calcQStramazzoThompson(double mu, double alfa, double H)
        {
            // 8/15 · mu · tan(alfa) · √(2g) · H^2.5, with alfa converted from degrees to radians.
            return 8.0 / 15.0 * mu * Math.Tan(alfa * Math.PI / 180) * Math.Sqrt(2 * core.ExtMath._g) * Math.Pow(H, 2.5);

        }

        public double calcQStramazzoBazin(double mu, double L, double H)
        {
            // 2/3 · mu · L · √(2g) · H^1.5, with the threshold length L.
            return 2.0 / 3.0 * mu * L * Math.Sqrt(2 * core.ExtMath._g) * Math.Pow(H, 1.5);

        }

        public double calcQStramazzoLargaSoglia(double mu, double b, double H)
        {
            // Uses the fixed coefficient 0.385 times b · √(2g) · H^1.5. The mu argument is not
            // used, which matches getHideProperties hiding mu for this case.
            return 0.385 * b * Math.Sqrt(2 * core.ExtMath._g) * Math.Pow(H, 1.5);

        }

        public double calcQBattenteCircolare(double mu, double A, double H)
        {
            // mu · A · √(2gH); a negative H makes Math.Sqrt return NaN.
            return mu * A * Math.Sqrt(2 * core.ExtMath._g * H);

        }


        public double calcQBattenteParatoia(double mu, double a, double L, double H)
        {
            // mu · a · L · √(2gH). calcQu passes the gate opening ap as a.
            return mu * a * L * Math.Sqrt(2 * core.ExtMath._g * H);
        }

        /// <summary>
        /// Checks the cases in the order of the branches below by substring of Svuotamento, and
        /// returns 0 when none matches.
        /// </summary>
        public double calcQu()
        {
            double Qu = 0;
            // Stot is divided by 10000 to match the per-hectare Qmax: Stot 20000, Phi 0.5 and Qmax
            // 10 give 2 × 0.5 × 10 = 10. The formula cases are multiplied by 1000, matching the
            // litres-per-second unit tagged on Qu.
            if (Svuotamento.Contains("costante"))
                Qu = Stot / 10000 * Phi * Qmax;


            else if (Svuotamento.Contains("Thompson"))
                Qu = calcQStramazzoThompson(mu, Alfa, H) * 1000.0;

            else if (Svuotamento.Contains("Bazin"))
                Qu = calcQStramazzoBazin(mu_bazin, L, H) * 1000.0;

            else if (Svuotamento.Contains("larga soglia"))
                Qu = calcQStramazzoLargaSoglia(mu, b, H) * 1000.0;

            else if (Svuotamento.Contains("circolare"))
                Qu = calcQBattenteCircolare(mu, Area, H) * 1000.0;

            else if (Svuotamento.Contains("paratoia"))
                Qu = calcQBattenteParatoia(mu, ap, L, H) * 1000.0;

            return Qu;
        }

        public void calcAree()
        {
            // Runs the same area totals as update, without the rest of init.
            double S = 0;
            double Sphi = 0;
            csiObject[] os = component.getObjects(530);
            if (os != null)
            {
                foreach (csiObject o in os)
                {
                    S += o.getVarD("Superficie");
                    Sphi += o.getVarD("Superficie") * o.getVarD("Phi");
                }

                setVar("Stot", S);
                setVar("Phi", S != 0 ? Sphi / S : 0);
            }
        }

    }
}
