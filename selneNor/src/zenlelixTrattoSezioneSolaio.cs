/*
 * A floor span (tratto) belongs to a floor section and is parented to a different object type
 * depending on the extension getExt returns: "sollgn", "solacc" or "solca". Its load values G1,
 * G2, Qk, TipoQk, Qneve, Qvento and E are read from the linked floor field on every access and
 * copied into the variable store. LuceNetta works out the clear span from Luce and the named
 * supports. Action command 1 titles and sets the columns of a results table from the section's
 * combination, and ExecuteAction recalculates the parent section and asks it for results.
 */
using System;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class zenlelixTrattoSezioneSolaio : zenlelixObject
    {
        /// <summary>
        /// Leaves init uncalled; the index constructor calls it.
        /// </summary>
        public zenlelixTrattoSezioneSolaio(zenlelixComponent component): base(component)
        {
        }
        public zenlelixTrattoSezioneSolaio(zenlelixComponent component, int index) : base(component, index)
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
        }

        public override string objectName()
        {
            return "TrattoSezioneSolaio";
        }

        public override string objectListName()
        {
            return "TrattiSezioneSolaio";
        }

        public override int zenlelixType()
        {
            return 462;
        }

        public override int getIcon(int mode)
        {
            return 189;
        }

        /// <summary>
        /// Extension "sollgn" gives type 579, "solacc" gives 595 and "solca" gives 578; any other
        /// extension gives 0, which getSezione then uses for its lookup.
        /// </summary>
        public override int zenlelixParent()
        {
            if (getExt().Equals("sollgn"))
                return 579;
            else if (getExt().Equals("solacc"))
                return 595;
            else if (getExt().Equals("solca"))
                return 578;
            else
                return 0;
        }

        public override string[] zenlelixParentRelation()
        {
            string[] parentRelation = { "Sezione", "Nome" };
            return parentRelation;
        }
        /// <summary>
        /// Always reports the check as passed, whatever the mode.
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }
        /// <summary>
        /// Only command 1 is changed. Combinazione 1 to 5 picks the title prefix, and any other
        /// value leaves the title as it was, although the columns are still set.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                zenlelixSezioneSolaio sez = getSezione();
                if (!Object.Equals(sez, null))
                {
                    if (sez.Combinazione == 1)
                        ac.title = "SLE-Qp Condizione " + sez.Condizione;
                    else if (sez.Combinazione == 2)
                        ac.title = "SLE-F Condizione " + sez.Condizione;
                    else if (sez.Combinazione == 3)
                        ac.title = "SLE-R Condizione " + sez.Condizione;
                    else if (sez.Combinazione == 4)
                        ac.title = "SLU-U Condizione " + sez.Condizione;
                    else if (sez.Combinazione == 5)
                        ac.title = "SLU-Us Condizione " + sez.Condizione;

                    // Semicolon-separated column names that match this class's properties Nome,
                    // Luce, Q, M1, T1, M12, M2 and T2.
                    ac.columns = "Nome;Luce;Q;M1;T1;M12;M2;T2";
                }
            }
            return ac;
        }
        /// <summary>
        /// Returns true even when no parent section is found, in which case nothing is calculated.
        /// </summary>
        public override bool ExecuteAction(object zenlelixViewOptionObject)
        {
            zenlelixSezioneSolaio sez = getSezione();
            if (!Object.Equals(sez, null))
            {
                sez.calculate();
                sez.getRisultatiDiCalcolo(1,Convert.ToInt16(1));
            }
            return true;
        }

        public zenlelixSezioneSolaio getSezione()
        {
            // The lookup uses the type from zenlelixParent, but the fallback reads the current
            // object of type 439 whatever the extension.
            var cLib = (zenlelixSezioneSolaio)component.getObject(zenlelixParent(), "Nome", Sezione);
            if (!Object.Equals(cLib, null)) return cLib;
            return (zenlelixSezioneSolaio)component.getCurrentObject2(439);
        }
        public zenlelixCampoSolaio getCampoSolaio()
        {
            // Starts from type 404 and overrides it for the three known extensions. Only one of
            // the equality tests can match, so the separate ifs act as one choice.
            int s = 404;
            if (getExt().Equals("sollgn"))
                s = 579;
            
            if (getExt().Equals("solacc"))
                s = 595;
            
            if (getExt().Equals("solca"))
                s = 578;

            // The floor field is found by the name stored in CampoSolaio.
            return (zenlelixCampoSolaio)component.getObject(s, "Nome", CampoSolaio);
        }

        #region Proprietï¿½
        [Description("Sezione")]
        [Category("A) Generale")]
        [Position(1, -1)]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }
        /// <summary>
        /// Read-only here; it names the floor field that getCampoSolaio and the load properties
        /// read from.
        /// </summary>
        [Description("Campo solaio a cui fa riferimento il tratto")]
        [Category("A) Generale")]
        [Position(1, -1)]
        public string CampoSolaio
        {
            get { return getVarS("CampoSolaio"); }
        }
        /// <summary>
        /// Its name is used by LuceNetta to find the left support and subtract half its length; an
        /// empty name skips that step.
        /// </summary>
        [Description("Appoggio a sinistra a cui fa riferimento il tratto")]
        [Category("A) Generale")]
        [Position(1, -1)]
        public string Appoggio1
        {
            get { return getVarS("Appoggio1"); }
        }
        [Description("Appoggio a destra a cui fa riferimento il tratto")]
        [Category("A) Generale")]
        [Position(1, -1)]
        public string Appoggio2
        {
            get { return getVarS("Appoggio2"); }
        }
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(2, -1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }

        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Luce")]
        [Category("D) Calcolo")]
        [Position(3, -1)]
        public double Luce
        {
            get { return getVarD("Luce"); }
            set { setVar("Luce", value); }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category("D) Calcolo")]
        [Position(3, -1)]
        [Description("Luce netta")]
        public double LuceNetta
        {
            // Starts from Luce and subtracts half the 2D length in metres of each named support,
            // found under the type from the section's getTipoAppoggio. For example, Luce 5.00 with
            // two 0.30 supports gives 5.00 − 0.15 − 0.15 = 4.70. Without a section, neither
            // support is subtracted. The result is stored and returned through setVarD.
            get {
                double net = Luce;
                zenlelixSezioneSolaio sez = getSezione();
                if (!Appoggio1.Equals("") && sez != null) net -= ((zenlelixProduct)component.getObject((int)sez.getTipoAppoggio(), "Nome", Appoggio1)).getTipologia().Forma2D.getLunghezza(uSdM_L.m)/2;
                if (!Appoggio2.Equals("") && sez != null) net -= ((zenlelixProduct)component.getObject((int)sez.getTipoAppoggio(), "Nome", Appoggio2)).getTipologia().Forma2D.getLunghezza(uSdM_L.m) / 2;
                return setVarD("LuceNetta", net); 
            }

        }

        [SdM (uSdM.m, uSdM.inch)]
        [Description("Altezza totale del solaio")]
        [Category("D) Calcolo")]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [SdM (uSdM.m, uSdM.inch)]
        [Description("Larghezza del travetto")]
        [Category("D) Calcolo")]
        public double Lt
        {
            get { return getVarD("Lt"); }
            set { setVar("Lt", value); }
        }


        [SdM (uSdM.m, uSdM.inch)]
        [Description("Interasse del travetto")]
        [Category("D) Calcolo")]
        public double It
        {
            get { return getVarD("It"); }
            set { setVar("It", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Browsable(false)]
        [Category("D) Calcolo")]
        public double G1
        {
            // Each read fetches the floor field again and returns what setVarD gives back after
            // storing the field's value. The same pattern holds for G2, Qk, TipoQk, Qneve, Qvento
            // and E.
            get {
                double g1 = getCampoSolaio().G1;
                return setVarD("G1", g1); 
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Browsable(false)]
        [Category("D) Calcolo")]
        public double G2
        {
            get
            {
                double g2 = getCampoSolaio().G2;
                return setVarD("G2", g2);
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Browsable(false)]
        [Category("D) Calcolo")]
        public double Qk
        {
            get
            {
                double k = getCampoSolaio().Qk;
                return setVarD("Qk", k);
            }
        }

        [Browsable(false)]
        [Category("D) Calcolo")]
        public string TipoQk
        {
            get { 
                string tq = getCampoSolaio().TipoQk;
                return setVarS("TipoQk",tq);
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Browsable(false)]
        [Category("D) Calcolo")]
        public double Qneve
        {
            get { 
                double n = getCampoSolaio().Qneve;
                return setVarD("Qneve",n); 
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Browsable(false)]
        [Category("D) Calcolo")]
        public double Qvento
        {
            get { 
                double v = getCampoSolaio().Qvento;
                return setVarD("Qvento", v); 
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Browsable(false)]
        [Category("D) Calcolo")]
        public double E
        {
            get { 
                double e = getCampoSolaio().E;
                return setVarD("E", e); 
            }
        }

        /// <summary>
        /// Q and the moment, shear and deflection values below have setters; they are the columns
        /// listed for action command 1.
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Carico totale")]
        [Category("D) Calcolo")]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }


        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Momento M1")]
        [Category("D) Calcolo")]
        public double M1
        {
            get { return getVarD("M1"); }
            set { setVar("M1", value); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Taglio T1")]
        [Category("D) Calcolo")]
        public double T1
        {
            get { return getVarD("T1"); }
            set { setVar("T1", value); }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Momento M1-2")]
        [Category("D) Calcolo")]
        public double M12
        {
            get { return getVarD("M12"); }
            set { setVar("M12", value); }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Momento M2")]
        [Category("D) Calcolo")]
        public double M2
        {
            get { return getVarD("M2"); }
            set { setVar("M2", value); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Taglio T2")]
        [Category("D) Calcolo")]
        public double T2
        {
            get { return getVarD("T2"); }
            set { setVar("T2", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Freccia massima")]
        [Category("D) Calcolo")]
        public double fmax
        {
            get { return getVarD("fmax"); }
            set { setVar("fmax", value); }
        }


        #endregion

        /// <summary>
        /// Public and static, so a single value is shared by all instances and can be changed from
        /// outside the class.
        /// </summary>
        public static int specialized_parent = 578;
    }
}
