/*
 * Computes a shallow foundation's limit bearing capacity (carico limite) and checks it against the
 * design load for one load combination, showing inputs and results as grouped, editable
 * properties. Every input and result is stored through getVarD/setVar under its property name.
 * recalc is the core: it resolves the chosen combination and survey, builds a layered soil column
 * from that survey's strata, fills the static selviRen.Qlim.input, runs selviRen.Qlim.calculate
 * and copies selviRen.Qlim.output back into the result variables. Because the input and output are
 * static and shared, they must be filled, calculated and read in that order within one call. The
 * choice of formula also decides which properties are hidden and whether inclination and moments
 * reach the calculation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
    public class selviRenQlim : selviRenObject
    {
        /// <summary>
        /// Category labels for the property grid; the letter prefixes make the groups sort in order
        /// A to E.
        /// </summary>
        const string catGeometria = "B) Geometria fondazione";
        const string catAzioniG = "C.1) Azioni permanenti";
        const string catAzioniQ = "C.2) Azioni accidentali";
        const string catFattori = "D) Fattori di capacità portante";
        const string catRisultati = "E) Risultati";

        /// <summary>
        /// Turns the Formula, Terreno and Combinazione text properties into closed drop-down lists,
        /// so the grid offers only the listed values and accepts none other.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Picks the list by the property's name. Formula reads the static
                // selviRen.Qlim._ListFormule; the other two read the static arrays below, filled
                // by init. Any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new TypeConverter.StandardValuesCollection(selviRen.Qlim._ListFormule);
                else
                    if (context.PropertyDescriptor.Name.Equals("Terreno"))
                        return new TypeConverter.StandardValuesCollection(_ListofSondaggi);
                    else
                        if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                            return new TypeConverter.StandardValuesCollection(_ListofCombinazioni);
                        else
                            return null;
            }
        }
        /// <summary>
        /// Static, so every instance and the nested converter share one copy, and each init call
        /// replaces it for all of them.
        /// </summary>
        static string[] _ListofSondaggi = null;
        static string[] _ListofCombinazioni = null;

        /// <summary>
        /// Does not call init, so the static lists keep whatever an earlier init stored.
        /// </summary>
        public selviRenQlim(csiComponent component) : base(component, 0) { }

        public selviRenQlim(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Refills the survey names from the component's objects, reading each object's Nome
            // field; the previous array is passed in to fillStringList.
            _ListofSondaggi = (string[])component.fillStringList(_ListofSondaggi, 175, "Nome", false);
            // Fixed combination labels; the first one is the default for Combinazione.
            _ListofCombinazioni = new string[] { "A1+M1+R1", "A2+M2+R2", "A1+M1+R3" };
        }

        public override int getIcon(int mode)
        {
            return 1267;
        }
        public override string objectName()
        {
            return "CalcQlim";
        }

        public override int csiType()
        {
            return 3292;
        }

        public override string[] getHideProperties()
        {
            List<string> s = new List<string>();
            // Under Terzaghi the foundation inclination and all four moments are hidden, which
            // matches getActions and getInclinazioneFond ignoring them for that formula. Any other
            // formula hides nothing and returns an empty array.
            if (Formula.Equals("Terzaghi"))
                s.AddRange(new string[] { "beta1", "Mbg", "Mlg", "Mbq", "Mlq" });
            return s.ToArray();
        }

        public override string getDataEditTemplate(int mode)
        {
            // A non-empty template name gets the formula's position in the formula list appended,
            // for example "_2", so each formula can have its own edit template; an empty name is
            // returned unchanged.
            string sname = component.getDataEditTemplateFilename(this, mode);
            if (!sname.Equals(""))
            {
                int id = Formula.indexOf(selviRen.Qlim._ListFormule);
                sname = ExtPath.AppendTo(sname, "_" + id.ToString());
            }
            return sname;
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Combinazione"))
            {
                // For Combinazione, opens a list selector over the component's combinations and
                // returns the chosen one's Descrizione, or an empty string when nothing is picked.
                // For any other variable the incoming value passes through unchanged.
                csiCombinazioneCaricoGEO cc = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                if (!Object.Equals(cc, null))
                    return cc.Descrizione;
                else
                    return "";
            }
            else
                return value;
        }
        /// <summary>
        /// Restituisce l'inclinazione del piano compagna con segno + se antiorario altrimenti negativa.
        /// </summary>
        public virtual double getInclinazionePC()
        {
            return 0;
        }

        public double getInclinazioneFond()
        {
            // Terzaghi always gets a level base (0), whatever value beta1 holds.
            if (Formula.Equals("Terzaghi"))
                return 0;
            else
                return beta1;
        }
        public void setInclinazioneFond(double alfa)
        {
            // Under Terzaghi the call is ignored, so beta1 keeps its stored value.
            if (!Formula.Equals("Terzaghi"))
                beta1 = alfa;
        }

        public double[] getActions(csiCombinazioneCaricoGEO comb, double PesoFond)
        {
            // Returns {N, T along B, T along L, M along B, M along L}. Each is the permanent part
            // times G1_sfav plus the variable part times Q_sfav, and the foundation's own weight
            // is added to the permanent axial load only. Example: Ng=500, PesoFond=75,
            // G1_sfav=1.3, Nq=200, Q_sfav=1.5 gives N = 575·1.3 + 200·1.5 = 1047.5. Under Terzaghi
            // the two moments are forced to 0.
            if (Formula.Equals("Terzaghi"))
                return new double[] { 
                    (Ng + PesoFond) * comb.G1_sfav + Nq * comb.Q_sfav ,
                    Tbg * comb.G1_sfav + Tbq * comb.Q_sfav ,
                    Tlg * comb.G1_sfav + Tlq * comb.Q_sfav ,
                    0,
                    0
                };
            else
                return new double[] { 
                    ( Ng + PesoFond ) * comb.G1_sfav + Nq * comb.Q_sfav ,
                    Tbg * comb.G1_sfav + Tbq * comb.Q_sfav ,
                    Tlg * comb.G1_sfav + Tlq * comb.Q_sfav ,
                    Mbg * comb.G1_sfav + Mbq * comb.Q_sfav ,
                    Mlg * comb.G1_sfav + Mlq * comb.Q_sfav 
                };
        }

        public override bool recalc(string name)
        {
            // Creation needs no calculation and always counts as success.
            if (name.Equals("@create")) return true;

            // Without any survey no soil column can be built, so the user is told and the
            // recalculation fails.
            if (_ListofSondaggi.Length == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Attenzione non sono presenti sondaggi!");
                return false;
            }

            // The combination is looked up by its Descrizione, which is the text that find and the
            // Combinazione drop-down store.
            csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)component.getObject(140, "Descrizione", Combinazione);
            if (Object.Equals(comb, null)) throw new Exception("Combinazione non assegnata");

            // Dimensions are kept in cm, so each is divided by 100 to get metres before
            // multiplying by the unit weight. Example: B=200, L=300, H=50, gamma_cls=25 gives
            // 2·3·0.5·25 = 75.
            double PesoFond = (B / 100.0) * (L / 100.0) * (H / 100.0) * gamma_cls;

            // Zeroed before the survey lookup, so if that lookup fails below qlim reads 0 while
            // the other results keep their earlier values.
            setVar("qlim", 0);

            csiSondaggio sond = (csiSondaggio)component.getObject(175, "Nome", Terreno);
            if (Object.Equals(sond, null)) return false;

            selviRen.ColonnaStratigrafica strati = new selviRen.ColonnaStratigrafica();
            // The water table settings come from the survey itself, not from its strata.
            strati.Falda = sond.Falda;
            strati.Zw = sond.Zw;

            // Strata are the objects whose Sondaggio field equals the survey's Nome; a null or
            // empty result throws rather than returning false.
            csiObject[] objlist = component.getObjects(134, "Sondaggio", sond.Nome);
            if (Object.Equals(objlist, null) || objlist.Length == 0) throw new Exception("Strati non presenti");

            // The counter starts at 1 so the strata are named "strato 1", "strato 2" and so on, in
            // the order getObjects returns them, and they are added to the column in that same
            // order.
            for (int i = 1; i <= objlist.Length; i++ )
            {
                csiStratoTerreno s = (csiStratoTerreno)objlist[i - 1];
                selviRen.StratoTerreno st = new selviRen.StratoTerreno(
                    "strato " + i.ToString(),
                    s.s,
                    s.hf,
                    s.gamma,
                    s.fi,
                    s.delta,
                    s.c,
                    s.ca,
                    0
                );
                strati.addStrato(st);
            }

            // Everything from here to calculate writes into static shared state, so it must all be
            // set before calculate runs.
            selviRen.Qlim.input.terreno = strati;

            // Terzaghi is the fallback. The other formulas are matched by substring, checked in
            // the order Meyerhof, Vesic, Hansen, so the first name that matches wins.
            selviRen.Qlim.input.formula = selviRen.Qlim.tFormula.Terzaghi;
            if (Formula.Contains("Meyerhof"))
                selviRen.Qlim.input.formula = selviRen.Qlim.tFormula.Meyerhof;
            else
                if (Formula.Contains("Vesic"))
                    selviRen.Qlim.input.formula = selviRen.Qlim.tFormula.Vesic;
                else
                    if (Formula.Contains("Hansen"))
                        selviRen.Qlim.input.formula = selviRen.Qlim.tFormula.BrinchHansen;

            // Geometry is converted from cm to metres; the depth of embedment D becomes input.Z.
            selviRen.Qlim.input.B = B / 100.0;
            selviRen.Qlim.input.L = L / 100.0;
            selviRen.Qlim.input.Z = D / 100.0;
            // The combination supplies two partial factors, one for cohesion and one for the
            // friction angle's tangent, in that order.
            selviRen.Qlim.input.coeffs = new double[] { comb.c, comb.tanPhi };
            selviRen.Qlim.input.betaFond = getInclinazioneFond();
            selviRen.Qlim.input.betaTerr = getInclinazionePC();
            // Must come after PesoFond is known, because the foundation weight is folded into the
            // axial action.
            selviRen.Qlim.input.actions = getActions(comb,PesoFond);

            try
            {
                // Any calculation error is shown to the user and recalc returns false, and the
                // results then keep the values they had before this run.
                selviRen.Qlim.calculate();
            }
            catch (Exception e)
            {
                csiActionCommand.ShowMessage(component, this, e.Message);
                return false;
            }

            try
            {
                setVar("Fatt_Ng", Math.Round(selviRen.Qlim.output.Fatt_g, 2));
                setVar("Fatt_Nc", Math.Round(selviRen.Qlim.output.Fatt_c, 2));
                setVar("Fatt_Nq", Math.Round(selviRen.Qlim.output.Fatt_q, 2));
                setVar("qlim", Math.Round(selviRen.Qlim.output.qlim, 2));
                // The total limit load is the unit limit pressure times the area reported by the
                // calculation. Example: qlim=300 and AreaF=6 give Carlim = 1800.
                setVar("Carlim", Math.Round(selviRen.Qlim.output.qlim * selviRen.Qlim.output.AreaF, 2));
                // The design resistance is Carlim divided by the combination's QlimSup factor.
                // Example: 1800 / 2.3 gives 782.61 after rounding to two decimals.
                setVar("Rd_fond", Math.Round(selviRen.Qlim.output.qlim * selviRen.Qlim.output.AreaF / comb.QlimSup, 2));
                // The design action is the factored axial load, action 0 from getActions.
                setVar("Ed", Math.Round(selviRen.Qlim.input.actions[0], 2));

                // Verifica is evaluated here from the Ed and Rd_fond values just stored, so the
                // saved verdict matches this run.
                setVar("Verifica", Verifica);
            }
            catch (Exception e)
            {
                csiActionCommand.ShowMessage(component, this, e.Message);
                return false;
            }

            return true;
        }

        [Editor(typeof(evlaZa), typeof(UITypeEditor)),
        Description("Combinazione"),
        Category("A) Generale")]
        public string Combinazione
        {
            get
            {
                // Defaults to the first fixed label, "A1+M1+R1".
                return getCheckString("Combinazione", _ListofCombinazioni[0]);
            }
            set
            {
                setVar("Combinazione", value);
            }
        }
        [DisplayName("Formula"),
        Description("Formula di calcolo del carico limite"),
        Category("A) Generale"),
        Refresh(true, false, false),
        TypeConverterAttribute(typeof(objStringConverter))]
        public string Formula
        {
            get
            {
                // Defaults to the first entry of the formula list.
                return getCheckString("Formula", selviRen.Qlim._ListFormule[0]);
            }
            set
            {
                setVar("Formula", value);
            }
        }
        [Category("A) Generale"),
        DisplayName("Sondaggio di riferimento"),
        Description("Caratteristiche del terreno"),
        TypeConverterAttribute(typeof(objStringConverter))]
        public string Terreno
        {
            get
            {
                // With no surveys loaded there is no default to fall back on, so an empty name is
                // returned.
                if (_ListofSondaggi.Length > 0)
                    return getCheckString("Terreno", _ListofSondaggi[0]);
                else
                    return "";
            }
            set
            {
                setVar("Terreno", value);
            }
        }
        [RangeAttribute("[0;100]"),
        SdMAttribute(uSdM.kN_mc, uSdM.kN_mc),
        DisplayName("Peso specifico fondazione"),
        Description("Peso specifico fondazione"),
        Category("A) Generale")]
        public double gamma_cls
        {
            get
            {
                return getVarD("gamma_cls");
            }
            set
            {
                // Only gamma_cls, B and beta1 carry a RangeAttribute and write through
                // setVarRange; the other inputs use plain setVar.
                setVarRange("gamma_cls", value);
            }
        }
        [DisplayName("Larghezza"),
        Description("Larghezza fondazione"),
        Category(catGeometria),
        RangeAttribute("[50;1000]"),
        SdMAttribute(uSdM.cm, uSdM.inch)]
        public double B
        {
            get
            {
                return getVarD("B");
            }
            set
            {
                // Width in cm, declared range 50 to 1000; recalc divides it by 100.
                setVarRange("B", value);
            }
        }
        [DisplayName("Lunghezza"),
        Description("Lunghezza fondazione"),
        Category(catGeometria),
        SdMAttribute(uSdM.cm, uSdM.inch)]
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
        [DisplayName("Spessore"),
        Description("Spessore fondazione"),
        Category(catGeometria),
        SdMAttribute(uSdM.cm, uSdM.inch)]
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
        [DisplayName("Profondità"),
        Description("Profondità di posa"),
        Category(catGeometria),
        SdMAttribute(uSdM.cm, uSdM.inch)]
        public double D
        {
            get
            {
                return getVarD("D");
            }
            set
            {
                setVar("D", value);
            }
        }
        /// <summary>
        /// Used only when the formula is not Terzaghi; reaches the calculation through
        /// getInclinazioneFond.
        /// </summary>
        [DisplayName("Inclinazione"),
        Description("Inclinazione della fondazione"),
        Category(catGeometria),
        RangeAttribute("[0;45]"),
        SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        public double beta1
        {
            get
            {
                return getVarD("beta1");
            }
            set
            {
                setVarRange("beta1", value);
            }
        }
        //=============================azioni G
        [DisplayName("Forza assiale"),
        Description("Forza assiale permanente"),
        Category(catAzioniG),
        SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Ng
        {
            get
            {
                return getVarD("Ng");
            }
            set
            {
                setVar("Ng", value);
            }
        }
        [DisplayName("Taglio lungo B"),
        Description("Taglio lungo B permanente"),
        Category(catAzioniG),
        SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Tbg
        {
            get
            {
                return getVarD("Tbg");
            }
            set
            {
                setVar("Tbg", value);
            }
        }
        [DisplayName("Taglio lungo L"),
        Description("Taglio lungo L permanente"),
        Category(catAzioniG),
        SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Tlg
        {
            get
            {
                return getVarD("Tlg");
            }
            set
            {
                setVar("Tlg", value);
            }
        }
        [DisplayName("Momento lungo B"),
        Description("Momento lungo B permanente"),
        Category(catAzioniG),
        SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mbg
        {
            get
            {
                return getVarD("Mbg");
            }
            set
            {
                setVar("Mbg", value);
            }
        }
        [DisplayName("Momento lungo L"),
        Description("Momento lungo L permanente"),
        Category(catAzioniG),
        SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mlg
        {
            get
            {
                return getVarD("Mlg");
            }
            set
            {
                setVar("Mlg", value);
            }
        }
        //=========================azioni Q
        [DisplayName("Forzia assiale"),
        Description("Forza assiale accidentale"),
        Category(catAzioniQ),
        SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Nq
        {
            get
            {
                return getVarD("Nq");
            }
            set
            {
                setVar("Nq", value);
            }
        }
        [DisplayName("Taglio lungo B"),
        Description("Taglio lungo B accidentale"),
        Category(catAzioniQ),
        SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Tbq
        {
            get
            {
                return getVarD("Tbq");
            }
            set
            {
                setVar("Tbq", value);
            }
        }
        [DisplayName("Taglio lungo L"),
        Description("Taglio lungo L accidentale"),
        Category(catAzioniQ),
        SdMAttribute(uSdM.kN, uSdM.kN)]
        public double Tlq
        {
            get
            {
                return getVarD("Tlq");
            }
            set
            {
                setVar("Tlq", value);
            }
        }
        [DisplayName("Momento lungo B"),
        Description("Momento lungo B accidentale"),
        Category(catAzioniQ),
        SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mbq
        {
            get
            {
                return getVarD("Mbq");
            }
            set
            {
                setVar("Mbq", value);
            }
        }
        [DisplayName("Momento lungo L"),
        Description("Momento lungo L accidentale"),
        Category(catAzioniQ),
        SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mlq
        {
            get
            {
                return getVarD("Mlq");
            }
            set
            {
                setVar("Mlq", value);
            }
        }

        /// <summary>
        /// The capacity factors and all results below are read-only and are written only by recalc,
        /// rounded to two decimals.
        /// </summary>
        [DisplayName("Fattore Ng"),
        Description("Fattore Ng"),
        Category(catFattori)]
        public double Fatt_Ng
        {
            get
            {
                return getVarD("Fatt_Ng");
            }
        }

        [DisplayName("Fattore Nc"),
        Description("Fattore Nc"),
        Category(catFattori)]
        public double Fatt_Nc
        {
            get
            {
                return getVarD("Fatt_Nc");
            }
        }
        [DisplayName("Fattore Nq"),
        Description("Fattore Nq"),
        Category(catFattori)]
        public double Fatt_Nq
        {
            get
            {
                return getVarD("Fatt_Nq");
            }
        }

        /// <summary>
        /// Limit pressure per square metre from the last successful calculation, or 0 after a
        /// failed survey lookup.
        /// </summary>
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq),
        Description("Carico limite a mq"),
        Category(catRisultati)]
        public double qlim
        {
            get
            {
                return getVarD("qlim");
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN),
        DisplayName("Carico limite"),
        Description("Carico limite"),
        Category(catRisultati)]
        public double Carlim
        {
            get
            {
                return getVarD("Carlim");
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN),
        DisplayName("Azione di calcolo"),
        Description("Azione di calcolo"),
        Category(catRisultati)]
        public double Ed
        {
            get
            {
                return getVarD("Ed");
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN),
        DisplayName("Resistenza di progetto"),
        Description("Resistenza di progetto"),
        Category(catRisultati)]
        public double Rd_fond
        {
            get
            {
                return getVarD("Rd_fond");
            }
        }

        [DisplayName("Stato della verifica"),
        Description("Stato della verifica"),
        Category(catRisultati)]
        public string Verifica
        {
            get
            {
                // Derived from the stored Ed and Rd_fond each time it is read, so it passes when
                // the design action does not exceed the design resistance, equality included.
                return Ed <= Rd_fond ? "soddisfatta" : "non soddisfatta";
            }
        }
    }
}
