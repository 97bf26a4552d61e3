/*
 * Defines steady free-surface flow checks for a circular and a rectangular conduit that share one
 * base class and differ only in section geometry. setDefault fills a new object from the
 * component's default object, gives it the next free name and fills any zero inputs with fixed
 * values. getSez then builds the hydraulic section from those inputs and the chosen formula,
 * keeping it in sez, and draw rebuilds it before drawing. The roughness setter checks each value
 * against the current formula and refuses it with a message when the check fails.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	public class csiVerIdrPermanentePeloLiberoCirc : csiVerIdrPermanentePeloLibero
	{
	public csiVerIdrPermanentePeloLiberoCirc(csiComponent component) : base(component, 0)
	{
	}

	public csiVerIdrPermanentePeloLiberoCirc(csiComponent component, int index) : base(component, index)
	{
	}

	public csiVerIdrPermanentePeloLiberoCirc(csiComponent component, int index, bool bInit) : base(component, index)
	{
	}

	public override void setDefault()
	{
		base.setDefault();

		// setto i dati del default object
		copyFrom(component.getObject(csiType()));

		// setto i dati di default
		Nome = component.getNextName(csiType(), "");

		// setto le variabili
        if(D == 0) D = 0.3;
		// Formula is always reset to the first listed formula, and it is set before K so that K's
		// setter checks the default roughness against that formula; a nonzero K copied from the
		// default object is kept without a new check.
		Formula = AcqNet._ListofFormulaEx[0];
        if (K == 0) K = 90;
        if (L == 0) L = 100;
        if (Q == 0) Q = 5;
    }

	public override string objectName()
	{
		return "VerIdrPermanentePeloLiberoCirc";
		}

	public override int csiType()
	{
		return iTypes.VerIdrPermanentePeloLiberoCirc;
		}

    public override int getIcon(int mode)
    {
        return iIcons.sezCollCirc;
    }

    public override sezIdr getSez()
    {
        // Rebuilt on every call from the current D, formula type and K, so sez reflects the inputs
        // at the time of the call.
        sez = new sezCirc("Sez", D, DefNet.getTipoFormula(Formula), K);
        return sez;
    }

    public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == iCommands.Calc)
			{
				// Only the mode-0 calculation command gets a column list, semicolon separated;
				// every other command is returned unchanged.
				if (ac.mode == 0) ac.columns = "Nome;Diametro;Pendenza;L;Q;Alveo";
			}
			return ac;
		}

        public override bool recalc(string name)
        {
            return base.recalc(name);
        }


        #region Sezione
        [SdMAttribute(uSdM.m, uSdM.yd)]
		[DisplayName("Diametro")]
		[Description("Diametro")]
		[Category("B) Sezione")]
		public double D {
			get
			{ return getVarD("D"); }
			set { setVar("D", value); }
		}
        #endregion Sezione

        #region Condotta
        [DisplayName("Scabrezza")]
        [Description("Coefficiente di scabrezza")]
        [Category("C) Condotta")]
        public double K
        {
            get
            { return getVarD("K"); }
            set
            {
                // An empty string from checkScabrezza means the value is accepted; any other text
                // is shown to the user and the old K is kept, so a rejected default in setDefault
                // leaves K at 0.
                string aus = DefNet.checkScabrezza(Formula, value);
                if (!aus.Equals("")) csiActionCommand.ShowMessage(component, this, aus);
                else setVar("K", value);
            }
        }
        #endregion Condotta

        #region drawingFunctions

        public override void draw(csiDrawMode mode)
        {
            csiShape2D shape = new csiShape2D();
            shape.setLink(csiType(), ID);
            shape.setTooltip("Sezione");

            // Called for its side effect of refreshing sez before the shape is drawn.
            getSez();
            if (shape != null) shape.draw(mode.cadView);
        }
        #endregion drawingFunctions

    }

    public class csiVerIdrPermanentePeloLiberoRett : csiVerIdrPermanentePeloLibero
    {
        public csiVerIdrPermanentePeloLiberoRett(csiComponent component) : base(component, 0)
        {
        }

        public csiVerIdrPermanentePeloLiberoRett(csiComponent component, int index) : base(component, index)
        {
        }

        public csiVerIdrPermanentePeloLiberoRett(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();

            // setto i dati del default object
            copyFrom(component.getObject(csiType()));

            // setto i dati di default
            Nome = component.getNextName(csiType(), "");

            // setto le variabili
            if (B == 0) B = 1;
            if (H == 0) H = 1;
            // Same order as the circular case: zero base and height become 1 before Formula is
            // reset, and K is then checked against that formula.
            Formula = AcqNet._ListofFormulaEx[0];
            if (K == 0) K = 90;
            if (L == 0) L = 100;
            if (Q == 0) Q = 5;
        }

        public override string objectName()
        {
            return "VerIdrPermanentePeloLiberoRett";
        }

        public override int csiType()
        {
            return iTypes.VerIdrPermanentePeloLiberoRett;
        }

        public override int getIcon(int mode)
        {
            return iIcons.sezRet;
        }

        public override sezIdr getSez()
        {
            // Built from the current B and H instead of a diameter; like the circular case, it
            // replaces sez on each call.
            sez = new sezRett("Sez", B, H, 0, DefNet.getTipoFormula(Formula), K);
            return sez;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == iCommands.Calc)
            {
                // The rectangular column list has Base and Altezza where the circular one has
                // Diametro.
                if (ac.mode == 0) ac.columns = "Nome;Base;Altezza;Pendenza;L;Q;Alveo";
            }
            return ac;
        }

        public override bool recalc(string name)
        {
            return base.recalc(name);
        }


        #region Sezione
        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Base")]
        [Description("Base")]
        [Category("B) Sezione")]
        public double B
        {
            get
            { return getVarD("B"); }
            set { setVar("B", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza")]
        [Description("Altezza")]
        [Category("B) Sezione")]
        public double H
        {
            get
            { return getVarD("H"); }
            set { setVar("H", value); }
        }
        #endregion Sezione

        #region Condotta
        [DisplayName("Scabrezza")]
        [Description("Coefficiente di scabrezza")]
        [Category("C) Condotta")]
        public double K
        {
            get
            { return getVarD("K"); }
            set
            {
                // Same check as the circular class: a non-empty message blocks the store and keeps
                // the previous K.
                string aus = DefNet.checkScabrezza(Formula, value);
                if (!aus.Equals("")) csiActionCommand.ShowMessage(component, this, aus);
                else setVar("K", value);
            }
        }
        #endregion Condotta

        #region drawingFunctions

        public override void draw(csiDrawMode mode)
        {
            csiShape2D shape = new csiShape2D();
            shape.setLink(csiType(), ID);
            shape.setTooltip("Sezione");

            // Refreshes sez from B and H before the shape is drawn.
            getSez();
            if (shape != null) shape.draw(mode.cadView);
        }
        #endregion drawingFunctions

    }
}
