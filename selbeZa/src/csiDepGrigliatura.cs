/*
 * Sizes a screen of parallel plates from its maximum flow and crossing velocity and checks the
 * inflow pipe against them. Plate spacing and thickness give the efficiency E. Together with Qmax
 * and Vg, E yields the useful and effective areas, the depth Hg and the clean-screen head loss h.
 * These derived getters compute on read and store their result through setVarD, so reading them
 * from the property grid or the tooltip refreshes the store. The inflow pipe section is cached per
 * diameter by getSezAdduzione and published in the static field sez by recalc, which action 99
 * triggers before a refresh.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa;

namespace selbeZa
{
	public class csiDepGrigliatura : csiElementoDep
	{
		public csiDepGrigliatura(csiComponent component) : base(component)
		{
		}

		public csiDepGrigliatura(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiDepGrigliatura(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		/// <summary>
		/// Static, so it is shared by every instance: each recalc overwrites it with the section of
		/// the object recalculated last.
		/// </summary>
		public static sezCirc sez;
		/// <summary>
		/// Cached pipe section and the diameter D it was built for; getSezAdduzione rebuilds it
		/// when D changes.
		/// </summary>
		private sezCirc sezAdduzione;
		private double sezAdduzioneD;

		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
			// Zero is taken as unset, so a stored zero is replaced: D becomes 600 mm, Pendenza 1 %
			// and Vg 0.5.
			if (D == 0)
				D = 600;
			if (Pendenza == 0)
				Pendenza = 1;
			if (Vg == 0)
				Vg = 0.5;
		}

		#region Component
		public override string objectName()
		{
			return "DepGrigliatura";
		}
		public override int csiType()
		{
			return csiCsiType.DEP_GRIGLIATURA;
		}
		public override int getIcon(int mode)
		{
			return 292;
		}

		[SdMAttribute(uSdM.mm, uSdM.mm)]
		[DisplayName("Diametro")]
		[Description("Diametro dell'adduzione")]
		[Category("E) Adduzione")]
		public Double D
		{
			get { return getVarD("D"); }
			set { setVar("D", value); }
		}
		[DisplayName("Pendenza")]
		[Description("Pendenza della tubazione %")]
		[Category("E) Adduzione")]
		public Double Pendenza
		{
			get { return getVarD("Pendenza"); }
			set { setVar("Pendenza", value); }
		}

		[SdMAttribute(uSdM.mm, uSdM.mm)]
		[DisplayName("Interasse piattine")]
		[Description("Interasse piattine diritte d'acciaio")]
		[Category("G) Griglia")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double b
		{
			get { return getVarD("b"); }
			set { setVar("b", value); }
		}
		[SdMAttribute(uSdM.mm, uSdM.mm)]
		[DisplayName("Spessore piattine")]
		[Description("Spessore piattine diritte d'acciaio")]
		[Category("G) Griglia")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double s
		{
			get { return getVarD("s"); }
			set { setVar("s", value); }
		}
		[SdMAttribute(uSdM.cm, uSdM.cm)]
		[DisplayName("Larghezza del canale")]
		[Description("Larghezza del canale")]
		[Category("G) Griglia")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double L
		{
			get { return getVarD("L"); }
			set { setVar("L", value); }
		}
		[SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
		[DisplayName("Portata massima")]
		[Description("Portata massima ammessa in grigliatura")]
		[Category("G) Griglia")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(3)]
		public Double Qmax
		{
			get { return getVarD("Qmax"); }
			set { setVar("Qmax", value); }
		}
		[SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
		[DisplayName("Velocità massima")]
		[Description("Velocità massima di attraversamento della griglia")]
		[Category("G) Griglia")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(3)]
		public Double Vg
		{
			get { return getVarD("Vg"); }
			set { setVar("Vg", value); }
		}
		[DisplayName("Efficienza")]
		[Description("Efficienza")]
		[Category("G) Griglia")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(3)]
		public Double E
		{
			// Share of open width: b = 20 and s = 10 give E = 20 / 30 ≈ 0.667.
			get { return setVarD("E", b / (b + s)); }
		}

		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[DisplayName("Area utile")]
		[Description("Area utile")]
		[Category("G) Griglia")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Au
		{
			// Qmax per hour divided by 3600 gives a per-second flow, dividing by Vg gives the
			// area, and × 10000 turns m² into cm²: 360 / 0.5 / 3600 = 0.2 m², i.e. 2000 cm².
			get { return setVarD("Au", Qmax / Vg / 3600 * 10000); }
		}
		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[DisplayName("Sezione effettiva")]
		[Description("Sezione effettiva")]
		[Category("G) Griglia")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Seff
		{
			// Au enlarged by the plates' share: 2000 / 0.667 ≈ 3000 cm².
			get { return setVarD("Seff", Au / E); }
		}
		[SdMAttribute(uSdM.cm, uSdM.cm)]
		[DisplayName("Tirante senza perdite")]
		[Description("Tirante")]
		[Category("G) Griglia")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Hg
		{
			// Depth from section over channel width, both in cm: 3000 / 50 = 60 cm.
			get { return setVarD("Hg", Seff / L); }
		}
		[SdMAttribute(uSdM.cm, uSdM.cm)]
		[DisplayName("Perdita per griglia pulita")]
		[Description("Perdita di carico in caso di griglia pulita")]
		[Category("G) Griglia")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double h
		{
			// With Vg = 0.5 and E = 0.667: 0.222 × 0.25 × (1 − 0.444) × 100 ≈ 3.1.
			get { return setVarD("h", 0.222 * Vg * Vg * (1 - E * E) * 100); }
		}

		[DisplayName("Qmax")]
		[Description("Verifica portata massima adduzione")]
		[Category("V) Verifiche")]
		public String Verifica1
		{
			get
			{
				// This local s hides the plate-thickness property s inside the getter.
				String s = "-";
				sezCirc sezA = getSezAdduzione();
				if (sezA != null)
				{
					// Pendenza is a percentage, so it is divided by 100 for the pipe section. The
					// result is multiplied by 3600 before the comparison with Qmax, which is
					// declared in m³/h.
					double q = sezA.getQuMax(Pendenza / 100) * 3600;
					if (Qmax <= q)
						s = "Verificata Q<=" + ExtConvert.ToString(q);
					else
						s = "Q>" + ExtConvert.ToString(q);
				}
				return setVarS("Verifica1", s);
			}
		}
		[DisplayName("Vmax")]
		[Description("Verifica velocità massima adduzione")]
		[Category("V) Verifiche")]
		public String Verifica2
		{
			get
			{
				String s = "-";
				sezCirc sezA = getSezAdduzione();
				if (sezA != null)
				{
					// Compares the screen velocity Vg with the pipe's maximum velocity at the same
					// slope, without hourly scaling.
					double v = sezA.getVuMax(Pendenza / 100);
					if (Vg <= v)
						s = "Verificata V<=" + ExtConvert.ToString(v);
					else
						s = "V>" + ExtConvert.ToString(v);
				}
				return setVarS("Verifica2", s);
			}
		}
		[DisplayName("Qnera")]
		[Description("Verifica portata nera adduzione")]
		[Category("V) Verifiche")]
		public String Verifica3
		{
			get
			{
				// Verifica3, Verifica4 and Verifica5 always store and report "-".
				return setVarS("Verifica3", "-");
			}
		}
		[DisplayName("Griglia pulita")]
		[Description("Verifica griglia pulita")]
		[Category("V) Verifiche")]
		public String Verifica4
		{
			get
			{
				return setVarS("Verifica4", "-");
			}
		}
		[DisplayName("Griglia sporca")]
		[Description("Verifica griglia sporca")]
		[Category("V) Verifiche")]
		public String Verifica5
		{
			get
			{
				return setVarS("Verifica5", "-");
			}
		}

		public override string[] getHideProperties()
		{
			// Adds nothing to the base list, so no extra property is hidden.
			List<String> l = new List<String>(base.getHideProperties());
			return l.ToArray();
		}
		public override String getTooltip(csiDrawMode mode)
		{
			// Reading the Verifica properties recomputes and stores their strings, so building the
			// tooltip also refreshes them.
			String t = "Grigliatura";
			t += "\nQmax: " + Verifica1;
			t += "\nVmax: " + Verifica2;
			t += "\nQnera: " + Verifica3;
			t += "\nGriglia pulita: " + Verifica4;
			t += "\nGriglia sporca: " + Verifica5;
			return t;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			String cmd = component.getCommandKey(getCommands(), action);
			// Action 99 recalculates with param3 as the name and refreshes the view; every other
			// action goes to the base class.
			if (action == 99)
			{
				recalc(param3);
				refresh();
				return true;
			}
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override bool recalc(String name)
		{
			// The name is ignored. With the "depura" extension Qmax is overwritten by the plant's
			// total flow; otherwise the user's value is kept.
			if (getExt().Equals("depura"))
				setVar("Qmax", getImpianto().Qtot);
			sez = getSezAdduzione();
			return true;
		}
		private sezCirc getSezAdduzione()
		{
			// Builds a new section only when none exists or D has changed since the last build,
			// converting D from mm to metres.
			if (sezAdduzione == null || sezAdduzioneD != D)
			{
				sezAdduzione = new sezCirc("Adduzione", D / 1000.0, sezIdr.TipoFormulaPL.GS, 70);
				sezAdduzioneD = D;
			}
			return sezAdduzione;
		}
		#endregion
	}
}
