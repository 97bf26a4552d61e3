/*
 * Keeps the inputs and results of a road-runoff calculation as named variables, read through
 * getVarD and written through setVar, so each property is a view onto that shared store.
 * setDefault copies the stored object of this type, assigns the next free name and then fills any
 * zero input with a default. recalc runs only when every input is nonzero. It passes length,
 * width, rain intensity and slopes to libf_Qstrade and saves the discharge and film depth under
 * "Q" and "y", which the read-only properties expose. A formula-recalc command is routed to
 * recalc, and every other action goes to the base class.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Deflusso su strada (sommaria)
    /// </summary>
    public class csiCalcDeflussoStradale : csiCalcObject
	{
        public const string catGenerale = "A) Generale";
        public const string catTroncoStradale = "B) Tronco stradale";
        public const string catDeflusso = "C) Deflusso";

        public csiCalcDeflussoStradale(csiComponent component) : base(component, 0)
		{
		}
        public csiCalcDeflussoStradale(csiComponent component, int index) : base(component, index)
		{
		}
		public csiCalcDeflussoStradale(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}

        public override void setDefault()
		{
			base.setDefault ();

			copyFrom(component.getObject(this.csiType() ));
			this.Nome = component.getNextName(this.csiType(), "");

			// Only zero values are replaced, so values copied from the stored object survive: a
			// copied L of 50 stays 50, while a zero b becomes 8.
			if (this.j == 0.0) this.j = 65.0;
			if (this.L == 0.0) this.L = 100.0;
			if (this.b == 0.0) this.b = 8.0;
			if (this.Il == 0.0) this.Il = 1.0;
			if (this.It == 0.0) this.It = 2.5;
		}
		public override string objectName()
		{
			return "CalcDeflussoStradale";
		}
		public override int csiType()
		{
			return csiDataType.CalcDeflussoStradale;
		}
		public override int getIcon(int mode)
		{
			return ((int)IconList.IDX_CalcDeflussoStradale);
		}

		public override csiCheck getCheck(checkMode mode)
		{
            if (mode == csiObject.checkMode.insert)
			{
				// The duplicate-name test runs before the empty-name test, so an empty name
				// already held by another object of this type reports "Nome già utilizzato".
				if (this.component.getDataCount(csiType(), "Nome", this.Nome) > 0) return (csiCheck.getFalse("Nome già utilizzato"));
				if (this.Nome.Equals("")) return (csiCheck.getFalse("Nome non assegnato"));
				csiCheck.getTrue();
			}
			return (csiCheck.getTrue());
		}

		//-------------------------------------------------------------------------
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string keyEnd;
			keyEnd=this.component.getCommandKey(getCommands (),action);

			// param3 is passed to recalc as its name argument.
			if (action == (int)csiCommandList.OnFormulaRecalc)
				return recalc(param3);
			return base.ExecuteAction (sender,action,param1,param2,param3);
		}
		public override csiActionCommand checkActionCommand (csiActionCommand ac)
		{
			if (ac.cmd == (int)csiCommandList.GetTableColumns)
			{
				// Only the tabular mode sets the columns (name, description, length and
				// discharge). Other modes return the command unchanged.
				if (ac.mode == (int)csiActionMode.Tab)
					 ac.columns = "Nome;Descrizione;L;Q";
			}

			return ac;
		}

		public override bool recalc(string name)
		{
			// With any input at zero, recalc returns false and leaves earlier Q and y values as
			// they were.
			if (this.L == 0 || this.b == 0 || this.j == 0 || this.Il == 0 || this.It == 0)
				return false;
			double Q = libf_Qstrade.calcQ_Strada(this.L, this.b, this.j);
			// The slopes are stored in percent, so 1 and 2.5 reach the library as 0.01 and 0.025.
			double y = libf_Qstrade.calc_hVeloStrada(this.b, this.Il/100.0, this.It/100.0, this.j);
			// Q and y have no setters, so in this class recalc is the only place that writes them.
			setVar("Q", Q);
			setVar("y", y);
			return true;
		}

		[SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
		[DisplayName("Intensità di pioggia")]
		[Description("Intensità di pioggia nel brevissimo periodo")]
		[Category(catGenerale)]
		public double j
		{
			get { return getVarD("j"); }
			set { setVar("j", value); }
		}
		
		//-------------- strada --------------
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza tronco")]
		[Description("Lunghezza del tronco stradale")]
		[Category(catTroncoStradale)]
		public double L
		{
			get { return getVarD("L"); }
			set { setVar("L", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.yd)]
		[DisplayName("Larghezza falda stradale")]
		[Description("Larghezza della falda stradale tipicamente:\r\nin rettilineo metà della carreggiata\r\nin curva larghezza carreggiata")]
		[Category(catTroncoStradale)]
		public double b
		{
			get { return getVarD("b"); }
			set { setVar("b", value); }
		}

		/// <summary>
		/// Unlike the other inputs, this slope and It carry no unit attribute. The user enters them
		/// as percentages.
		/// </summary>
		[DisplayName("Pendenza longitudinale")]
		[Description("Pendenza longitudinale del tronco stradale [%]")]
		[Category(catTroncoStradale)]
		public double Il
		{
			get { return getVarD("Il"); }
			set { setVar("Il", value); }
		}

		[DisplayName("Pendenza trasversale")]
		[Description("Pendenza trasversale del tronco stradale [%]")]
		[Category(catTroncoStradale)]
		public double It
		{
			get { return getVarD("It"); }
			set { setVar("It", value); }
		}

		//----------- Output strada----------
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[DisplayName("Portata")]
		[Description("Portata")]
		[Category(catDeflusso)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Q
		{
			get { return getVarD("Q"); }
		}

		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Altezza velo liquido")]
		[Description("Altezza del velo liquido sulla strada")]
		[Category(catDeflusso)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double y
		{
			get { return getVarD("y"); }
		}
	}
}
