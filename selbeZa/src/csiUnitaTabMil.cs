/*
 * Defines one row of a share table: a named unit that belongs to a parent table record of type
 * 3009 and is linked to it through the Tabella and Nome fields. Unlike the coefficient tables, it
 * has no getCheck override and does no range checks, so every numeric value is stored as given.
 * importFrom seeds a row from an existing csiUnitaImmobiliare. The remaining properties hold
 * the share value and the surfaces, volume and height used for it.
 */
using Microsoft.VisualBasic;
using System.ComponentModel;
namespace selbeZa
{
	public class csiUnitaTabMil : csiObject
	{
		/// <summary>
		/// Unlike the other constructors, this one uses the base constructor that takes only the
		/// component.
		/// </summary>
		public csiUnitaTabMil(csiComponent component) : base(component)
		{
		}
		public csiUnitaTabMil(csiComponent component, int index) : base(component, index)
		{
		}
		public csiUnitaTabMil(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}

		public override string objectName()
		{
			return "UnitaMillesimi";
		}

		public override string objectListName()
		{
			return "Unita";
		}

		public override int csiType()
		{
			return 3011;
		}

		public override int csiParent()
		{
			return 3009;
		}

		/// <summary>
		/// Tabella and Nome are the two variables that tie this row to its parent.
		/// </summary>
		public override string[] csiParentRelation()
		{
			return new string[] {"Tabella", "Nome"};
		}

		/// <summary>
		/// Copies only Nome; the caller must set Tabella and the numeric values separately.
		/// </summary>
		public void importFrom(csiUnitaImmobiliare unita)
		{
			Nome = unita.Nome;
		}



		[Description("Nome"), Category("A) Generale")]
		public string Nome
		{
			get
			{
				return getVarS("Nome");
			}
			set
			{
				setVar("Nome", value);
			}
		}

		[Description("Tabella"), Category("A) Generale")]
		public string Tabella
		{
			get
			{
				return getVarS("Tabella");
			}
			set
			{
				setVar("Tabella", value);
			}
		}

		/// <summary>
		/// The setter takes any double, including negative values, because no range is checked.
		/// </summary>
		[Description("Millesimi"), Category("M) Coefficienti Millesimi"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Millesimi
		{
			get
			{
				return getVarD("Millesimi");
			}
			set
			{
				setVar("Millesimi", value);
			}
		}


		/// <summary>
		/// SdM marks square metres for both units of measure.
		/// </summary>
		[SdM(uSdM.mq,uSdM.mq), DisplayName("Sup.virtuale"), Description("Superficie virtuale"), Category("M) Coefficienti Millesimi"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double SupVirtuale
		{
			get
			{
				return getVarD("SupVirtuale");
			}
			set
			{
				setVar("SupVirtuale", value);
			}
		}

		[SdM(uSdM.mq,uSdM.mq), DisplayName("Sup.radiante"), Description("Superficie radiante"), Category("M) Coefficienti Millesimi"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double SupRadiante
		{
			get
			{
				return getVarD("SupRadiante");
			}
			set
			{
				setVar("SupRadiante", value);
			}
		}
		/// <summary>
		/// Measured in cubic metres.
		/// </summary>
		[SdM(uSdM.mc,uSdM.mc), DisplayName("Volume"), Description("Volume"), Category("M) Coefficienti Millesimi"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Volume
		{
			get
			{
				return getVarD("Volume");
			}
			set
			{
				setVar("Volume", value);
			}
		}

		/// <summary>
		/// Average height above ground level, in metres.
		/// </summary>
		[SdM(uSdM.m,uSdM.m), DisplayName("Quota"), Description("Quota media dal piano campagna"), Category("M) Coefficienti Millesimi"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double quota_pc
		{
			get
			{
				return getVarD("quota_pc");
			}
			set
			{
				setVar("quota_pc", value);
			}
		}

	}
}
