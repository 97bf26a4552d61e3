/*
 * Checks whether a roof's downpipes can carry its runoff. recalc clears the result, stores the
 * converted rain intensity r, stops if no diameter is set, then stores the capacity of one downpipe. It
 * then compares total downpipe capacity with total runoff. Qtot and Qmaxtot are worked out from
 * stored values each time they are read, so r and Qmax must be stored first. Input setters store a
 * value only if it is in range, and otherwise show the allowed range.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{

public class csiCalcPluviali : csiCalcObject
{
	private const string catPluviali = "B) Pluviali";
	/// <summary>
	/// Costruttori
	/// </summary>
	public csiCalcPluviali(csiComponent component) : base(component, 0) { }
	public csiCalcPluviali(csiComponent component, int index) : base(component, index) { }
	/// <summary>
	/// bInit is ignored, so this behaves like the two-argument constructor.
	/// </summary>
	public csiCalcPluviali(csiComponent component,int index, bool bInit) : base(component, index) { }
	/// <summary>
	/// ridefinisco setDefault
	/// </summary>
	public override void setDefault()
	{
		base.setDefault();	
	}
	/// <summary>
	/// Nome dell'oggetto
	/// </summary>
	public override string objectName()
	{
		return "CalcPluviali";
	}
	/// <summary>
	/// solo per oggetti di libreria
	/// </summary>
	public override int csiType()
	{
		return 3282;
	}
	/// <summary>
	/// icona
	/// </summary>
	public override int getIcon(int mode)
	{
		return 1023;
	}
	/// <summary>
	/// Calcola la portata delle pluviali e la verifica
	/// </summary>
	public override bool recalc(string name)
	{
		// Clears the previous result first, so a missing diameter shows "-" and 0 rather than
		// stale values.
		setVarS("Verifica", "-");
		setVar("Qmax", 0);
		// Since 1 mm/h equals 1 l/h per m², dividing by 3600 gives l/s per m². For example, 180
		// mm/h gives 0.05.
		setVar("r", ip / 3600.0);	// mm/h -> l/s
		// The setter only accepts 80 to 300, so a diameter of 0 means none has been stored.
		if (Diametro == 0)
			return true;

		double qmaxPluviale = libf_QMeteoriche.calcQmaxPluviale(Diametro, Riempimento, 0.25);
		setVar("Qmax", qmaxPluviale);
		// Example: a 200 m² area at r 0.05 gives Qtot 10 l/s. Two downpipes of 4 l/s each give
		// Qmaxtot 8, which is below 10, so the check fails. Equal values pass.
		if (Qmaxtot < Qtot)
			setVarS("Verifica", "pluviali insufficienti");
		else
			setVarS("Verifica", "verifica soddisfatta");

		return true;
	}
	[Range("[1;300]")]
	[DisplayName("Intensità di pioggia")]
	[System.ComponentModel.Description("Intensità di pioggia in mm/h")]
	[Category("A) Generale")]
	[SdM(uSdM.mm_h, uSdM.mm_h)]
	public double ip
	{
		get { return getVarD("ip"); }
		set { if (checkRange("ip", value)) setVar("ip", value); else showRange("ip"); }
	}
	[TypeConverter(typeof(selneNorDoubleConverter))]
	[DisplayName("Intensità di pioggia")]
	[System.ComponentModel.Description("Intensità di pioggia [l/s/mq]\n" +
	                                   "pari a ip mm/h/mq / 3600")]
	[Category("A) Generale")]
	public double r
	{
		// Read-only here, so it changes only when recalc runs after ip is edited.
		get { return getVarD("r"); }
	}
	[SdM(uSdM.mq, uSdM.mq)]
	[Range("[1;1000]")]
	[System.ComponentModel.Description("Area effettiva impermeabile della copertura")]
	[Category("A) Generale")]
	public double Superficie
	{
		get { return getVarD("Superficie"); }
		set { if (checkRange("Superficie", value)) setVar("Superficie", value); else showRange("Superficie"); }
	}
	[TypeConverter(typeof(selneNorDoubleConverter))]
	[DisplayName("Portata totale da smaltire")]
	[System.ComponentModel.Description("Portata totale da smaltire")]
	[Category("A) Generale")]
	[SdM(uSdM.litri_sec, uSdM.litri_sec)]
	public double Qtot
	{
		// Uses the stored r, so a new ip affects Qtot only after recalc.
		get { return setVarD("Qtot", Superficie * r); }
	}
	[Range("[1;100]")]
	[System.ComponentModel.Description("Numero")]
	[Category(catPluviali)]
	public int Numero
	{
		get { return getVarI("Numero"); }
		set { if (checkRange("Numero", value)) setVar("Numero", value); else showRange("Numero"); }
	}
	[Range("[80;300]")]
	[System.ComponentModel.Description("Diametro")]
	[Category(catPluviali)]
	[SdM(uSdM.mm, uSdM.mm)]
	public double Diametro
	{
		get { return getVarD("Diametro"); }
		set { if (checkRange("Diametro", value)) setVar("Diametro", value); else showRange("Diametro"); }
	}
	[Range("[0.2;0.33]")]
	[System.ComponentModel.Description("Grado di riempimento")]
	[Category(catPluviali)]
	public double Riempimento
	{
		get { return getVarD("Riempimento"); }
		set { if (checkRange("Riempimento", value)) setVar("Riempimento", value); else showRange("Riempimento"); }
	}
	[TypeConverter(typeof(selneNorDoubleConverter))]
	[DisplayName("Qmax pluviale")]
	[System.ComponentModel.Description("Portata massima della singola pluviale")]
	[Category(catPluviali)]
	[SdM(uSdM.litri_sec, uSdM.litri_sec)]
	public double Qmax
	{
		get { return getVarD("Qmax"); }
	}
	[TypeConverter(typeof(selneNorDoubleConverter))]
	[DisplayName("Qmax totale")]
	[System.ComponentModel.Description("Portata complessiva smaltita dalle pluviali")]
	[Category(catPluviali)]
	[SdM(uSdM.litri_sec, uSdM.litri_sec)]
	public double Qmaxtot
	{
		// Uses the stored Qmax, which recalc sets to 0 when no diameter is set.
		get { return setVarD("Qmaxtot", Numero * Qmax); }
	}
	[System.ComponentModel.Description("Verifica")]
	[Category(catPluviali)]
	public string Verifica
	{
		get { return getVarS("Verifica"); }
	}
}
}//namespace
