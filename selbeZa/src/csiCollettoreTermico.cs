/*
 * Models a thermal manifold node in the heating plant and stores its data as named variables
 * through setVar and getVarD. It links to branch objects of type 549 only by name: a branch's
 * Origine or Recapito field holds this manifold's link name, "CollettoreT." plus Nome. Every query
 * filters on that string, including next, previous, branch counts, inflow and the branch editor.
 * The design temperatures Tm and Tr are validated in getCheck and defaulted in
 * onBeforeGraphCreate, while G, DHc and DHmax are read-only results that initResult zeroes. The
 * static bRegolazione flag decides, for every instance, whether the design loss DHprg is shown.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiCollettoreTermico : csiFlowController, ICsiElementoImpianto
    {
        /// <summary>
        /// Shared by every manifold, and getHideProperties reads it each time the property list is
        /// built, so a change affects all instances from the next refresh.
        /// </summary>
        public static bool bRegolazione = false;

        /// <summary>
        /// The single-argument constructor skips init, so Generatore gets no default; the bInit
        /// overload lets the caller choose.
        /// </summary>
        public csiCollettoreTermico(csiComponent component) : base(component)
        {
        }

        public csiCollettoreTermico(csiComponent component, int index) : base(component,index)
        {
			init();
		}

        public csiCollettoreTermico(csiComponent component, int index, bool bInit) : base(component,index)
        {
			if (bInit) init();
		}

		public override void init()
		{
			base.init();
            // Default reference generator, stored as a plain string and exposed read-only through
            // Generatore.
            setVar("Generatore", "Generatore.1");
        }

		public override void setDefault()
		{
			base.setDefault();
			// After the base defaults, copies values from the object component.getObject returns
			// for this csiType, so DHprg and the base fields start from that object.
			copyFrom(component.getObject(csiType()));
        }

		public override string objectName()
		{
			return "CollettoreTermico";
		}

		public override string objectListName()
		{
			return "CollettoriTermico";
		}

		public override int csiType()
		{
			return 481;
		}

		public override int getIcon(int mode)
		{
			return 1090;
		}

		public override string getLinkName()
		{
			return "CollettoreT." + Nome;
		}

		public override string getTooltip(csiDrawMode mode)
		{
			string msg = "Collettore." + Nome;
			msg += "\r\nG=" + G.ToString("0.##") + "l/h";
            msg += "\r\nDHc=" + DHc.ToString("0.##") + " kPa";
            return msg;
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
            // The cast throws InvalidCastException if csiObj is another type; DHprg is the only
            // value copied beyond what the base copies.
            csiCollettoreTermico obj = (csiCollettoreTermico)csiObj;
            DHprg = obj.DHprg;
        }

		public override csiCheck getCheck(checkMode mode)
		{
			// Only verify mode applies the range rules, and the first failing rule wins, in the
			// order Tm, Tr, then the difference. Example: Tm 80 and Tr 70 pass both ranges and
			// give DT 10, which lies inside the open interval 0 to 50. Tm 60 and Tr 70 give DT -10
			// and fail, and Tm 90 with Tr 30 gives DT 60 and also fails.
			if(mode == checkMode.verify)
			{
                double DT = Tm - Tr;
                if (Tm < 30 || Tm > 90)
                    return csiCheck.getFalse("Valore della temperatura di mandata del collettore fuori limite: " + Tm.ToString("0.##"));
                else if (Tr < 30 || Tr > 90)
                    return csiCheck.getFalse("Valore della temperatura di ritorno del collettore fuori limite: " + Tr.ToString("0.##"));
                if (DT <= 0 || DT >= 50)
                    return csiCheck.getFalse("Valore della DT di progetto fuori limite: " + DT.ToString("0.##"));
                else
					return base.getCheck(mode);
			}
			return base.getCheck(mode);
		}

        public override string[] getHideProperties()
        {
            // Starts from the base hidden list, and removing rotZ makes rotation visible. DHprg is
            // hidden unless the shared bRegolazione flag is set.
            List<string> lst = new List<string>(base.getHideProperties());
            lst.Add("Tipologia");
            lst.Add("Tipo");
            lst.Remove("rotZ");
            if(!bRegolazione)
                lst.Add("DHprg");
            return lst.ToArray();
        }

        public override bool HasEtichette()
        {
            return true;
        }

        public override bool isRotation(string viewtype)
		{
			// Rotation is offered only in the view named "pianta", and any other view string
			// returns false.
			if (viewtype.Equals("pianta"))
				return true;
			return false;
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For command 1 in mode 0, sets the list columns; any other command passes through
			// unchanged.
			if(ac.cmd == 1)
			{
				if (ac.mode == 0)
					ac.columns = "Nome;Generatori;Circuiti;G;DHc;DHmax;Stile";
			}
			return ac;
		}


        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(component, this);
            // The command number is one past the count of base commands, so it shifts if the base
            // adds commands; ExecuteAction finds it again by its title key, not by its number.
            ac.cmd = commands.Count + 1;
            ac.bSend2obj = true;
            ac.icon = 1020;
            ac.title = "Diramazioni";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bRefreshView = false;
            commands.Add(ac.title, ac);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string commandKey = component.getCommandKey(getCommands(), action);
            if (commandKey.Equals("Diramazioni"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                // Opens the editor for type 549 branches whose Origine is this manifold, excluding
                // return branches. Single quotes in the name are doubled to keep the filter
                // expression valid.
                ac.ShowListEditor("Elenco diramazioni", getTipoDiramazione(), "Origine='" + getLinkName().Replace("'", "''") + "' AND Tipo<>'ritorno'", 0, true);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

		public override void onBeforeGraphCreate(csiNewObjectRequest req)
		{
			// Acts only when the request carries an object and sets that object's Stile. Where
			// this manifold's Tm or Tr is zero, it fills 80 and 70, a pair that passes getCheck
			// with a difference of 10.
			if (req.ac.csiObj != null)
			{
                req.ac.csiObj.setVar("Stile", "CollettoreTermico");
                if (Tm == 0)
                    Tm = 80;
                if (Tr == 0)
                    Tr = 70;
            }
		}

        /// <summary>
        /// Clears the three calculated results, which have no setters, before a new calculation
        /// run.
        /// </summary>
        public override void initResult()
		{
            setVar("G", 0);
            setVar("DHc", 0);
            setVar("DHmax", 0);
        }

        /// <summary>
        /// Sums HLoc over the type 196 objects placed on a manifold with this Nome, and returns 0
        /// when none are found.
        /// </summary>
        public double calc_Ha()
        {
            double result = 0;
            csiObject[] aLoc = component.getObjects(196, "TipoPos", "CollettoreTermico", "NomePos", Nome,false);
            if (!Equals(aLoc, null))
            {
                foreach (csiObject ilook in aLoc)
                {
                    result += ilook.getVarD("HLoc");
                }
            }
            return result;
        }

        public int getTipoDiramazione()
        {
            return 549;
        }

        public point3D getImpiantoPoint(int drawmode)
        {
            return getPoint(drawmode);
        }

        /// <summary>
        /// G returns the stored flow. Hct with dir &lt; 0 is taken from the return branch leaving
        /// this manifold, or stays 0 if there is none, and every other name or direction gives 0.
        /// Positive results are logged at level 2 with the link name.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double result = 0;
            if (Name.Equals("G"))
                return G;
            else if (Name.Equals("Hct") && dir > 0)
            {
                
            }
            else if (Name.Equals("Hct") && dir < 0)
            {
                csiDiramazioneTermico dirR = (csiDiramazioneTermico)component.getObject(getTipoDiramazione(), "Origine", getLinkName(), "Tipo", "ritorno");
                if (!Equals(dirR, null))
                result += dirR.getImpiantoProperty(Name, dir, end);
            }
            else if (Name.Equals("Hct"))
            {
                
            }
            if (result > 0)
                component.addLog(getLinkName() + ": " + result.ToString("0.##"), 2);
            return result;
        }

        public override ICsiElementoImpianto getImpiantoNext()
        {
            // The next element is the return branch leaving this manifold; the cast lets a null
            // lookup through unchanged.
            return (ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Origine", getLinkName(), "Tipo", "ritorno");
        }

        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            // The previous element is the supply branch arriving at this manifold.
            return (ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Recapito", getLinkName(), "Tipo", "mandata");
        }

        /// <summary>
        /// Counts branches by Recapito (arriving) or by Origine (leaving) on the link name,
        /// whatever their Tipo.
        /// </summary>
        private int getNumDiramazioniEntranti()
        {
            return component.getDataCount(getTipoDiramazione(), "Recapito", getLinkName());
        }

        private int getNumDiramazioniUscenti()
        {
            return component.getDataCount(getTipoDiramazione(), "Origine", getLinkName());
        }

        /// <summary>
        /// Sums column Q over the data rows of branches arriving here, reading rows rather than
        /// objects; returns 0 when there are none.
        /// </summary>
        private double getQe()
        {
            double result = 0;
            csiDataRow[] aDir = component.getCsiDataRows(getTipoDiramazione(), "Recapito", getLinkName());
            if (Equals(aDir, null))
                return result;
            foreach (csiDataRow ilook in aDir)
            {
                result += ilook.getD("Q");
            }
            return result;
        }

        /// <summary>
        /// Backed by the "Tm" variable; getCheck requires it to be within 30 to 90 and above Tr.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [System.ComponentModel.DisplayName("Temperatura di mandata")]
        [System.ComponentModel.Description("Temperatura di mandata ai circuito")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Tm
        {
            get
            {
                return getVarD("Tm");
            }
            set
            {
                setVar("Tm", value);
            }
        }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [System.ComponentModel.DisplayName("Temperatura di ritorno")]
        [System.ComponentModel.Description("Temperatura di ritorno dai circuiti")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]

        public double Tr
        {
            get
            {
                return getVarD("Tr");
            }
            set
            {
                setVar("Tr", value);
            }
        }

        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [System.ComponentModel.DisplayName("Perdita di progetto")]
        [System.ComponentModel.Description("Perdita di carico di progetto relativa ai circuiti")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double DHprg
        {
            get
            {
                return getVarD("DHprg");
            }
            set
            {
                setVar("DHprg", value);
            }
        }

        /// <summary>
        /// Read-only view of the value init stores.
        /// </summary>
        [System.ComponentModel.Description("Generatore di riferimento")]
        [System.ComponentModel.Category("D) Calcolo")]
        public string Generatore
        {
            get
            {
                return getVarS("Generatore");
            }
        }

        [System.ComponentModel.Description("Numero di circuiti")]
        [System.ComponentModel.Category("D) Calcolo")]
        public int Circuiti
        {
            get
            {
                return getVarI("Circuiti");
            }
        }

        /// <summary>
        /// G, DHc and DHmax have no setters and change only through setVar, as in initResult, which
        /// zeroes them.
        /// </summary>
        [SdMAttribute(uSdM.litri_h, uSdM.litri_h)]
        [System.ComponentModel.DisplayName("Portata")]
        [System.ComponentModel.Description("Portata totale")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double G
        {
            get
            {
                return getVarD("G");
            }
        }

        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [System.ComponentModel.DisplayName("Perdita nei circuiti")]
        [System.ComponentModel.Description("Perdita di carico totale relativa ai circuiti da impostare in caso di regolazione")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double DHc
        {
            get
            {
                return getVarD("DHc");
            }
        }

        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [System.ComponentModel.DisplayName("Perdita dal generatore")]
        [System.ComponentModel.Description("Perdita di carico massima fino al generatore")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double DHmax
        {
            get
            {
                return getVarD("DHmax");
            }
        }
	}
}
