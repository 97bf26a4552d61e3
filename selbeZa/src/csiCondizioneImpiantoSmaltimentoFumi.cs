/*
 * Stores a condition attached to a component with three design values (firing power, flue-gas
 * temperature, outdoor temperature), read through getVarD and written through setVar. The static
 * add method builds the condition, creates its data row, applies defaults, sets these values and
 * registers it on the component.
 */
using System.Drawing.Design;
using System.ComponentModel;
using selbeZa.core;

namespace selbeZa
{
  public  class csiCondizioneImpiantoSmaltimentoFumi: csiCondition
	{
    /// <summary>
    /// Uses index 0 and, unlike the indexed constructor, does not call init.
    /// </summary>
    public csiCondizioneImpiantoSmaltimentoFumi(csiComponent component)
      : base(component, 0)
		{
		}

    public csiCondizioneImpiantoSmaltimentoFumi(csiComponent component, int index)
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
    }

    public override string objectName()
    {
      return "CondizioneImpiantoSF";
    }

    public override string objectListName()
    {
      return "Condizioni";
    }

    public override int csiType()
    {
      return 245;
    }

		public override int getIcon(int mode)
		{
			return 264;
		}

    public static csiCondizioneImpiantoSmaltimentoFumi add(csiComponent component, string Nome, string Descrizione, double Pw, double Tfumi, double Te )
    {
      csiCondizioneImpiantoSmaltimentoFumi cond;

      // add uses the single-argument constructor, so init is not run here.
      cond = new csiCondizioneImpiantoSmaltimentoFumi(component);
      cond.createDataRow();


      // setDefault runs first, so the caller's values assigned next take precedence for these
      // fields.
      cond.setDefault();
      cond.Nome = Nome;
      cond.Descrizione = Descrizione;
      cond.Pw = Pw;
      cond.Tfumi = Tfumi;
      cond.Te = Te;

      component.addNewObject(cond);
      return cond;
    }

    [SdMAttribute(uSdM.kW, uSdM.kW)]
    [Description("Potenza al focolare")]
    [Category("A) Generale")]
    public double Pw
    {
      get { return (getVarD("Pw")); }
      set { setVar("Pw", value); }
    }

    [SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
    [Description("Temperatura fumi di progetto")]
    [Category("A) Generale")]
    public double Tfumi
    {
      get { return (getVarD("Tfumi")); }
      set { setVar("Tfumi", value); }
    }

    [SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
    [Description("Temperatura esterna di progetto")]
    [Category("A) Generale")]
    public double Te
    {
      get { return (getVarD("Te")); }
      set { setVar("Te", value); }
    }

    [Browsable(false)]
    public int Caminetto
    {
      // Each read passes the component's current count for csiObj._Caminetto to setVarI and
      // returns the result, so the value follows the component's data.
      get { return (setVarI("Caminetto", component.getDataCount(csiObj._Caminetto))); }
    }
	}
}
