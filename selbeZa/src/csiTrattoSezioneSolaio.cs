/*
 * Holds one tratto of a floor section (Sezione): its own inputs (Nome, Luce, H, Lt, It), the names
 * of the CampoSolaio and the two Appoggi it refers to, and the result fields Q, M1, T1, M12, M2,
 * T2 and fmax, all kept in the object's variable store. The load values G1 to E are not entered
 * here: each read takes them from the CampoSolaio found by getCampoSolaio and writes a copy back.
 * The extension from getExt decides the parent type, and that type is where getSezione and
 * getCampoSolaio look. ExecuteAction has the parent csiSezioneSolaio run calculate and
 * getRisultatiDiCalcolo. checkActionCommand sets the title and the columns shown for the info
 * command.
 */
namespace selbeZa
{
	using System;
	using System.Windows;
	using System.ComponentModel.Design;
	using System.ComponentModel;

	public class csiTrattoSezioneSolaio : csiObject
	{
		public const int ot_Type = csiConst.ot_SolaioSezTratto;
		public static int specialized_parent = csiConst.ot_SolaioSez;
		#region ------------------ PROPRETY

		[Description("Sezione"), Category("A) Generale"), Position(1, -1)]
		public string Sezione
		{
			// The name of the parent section. getSezione looks it up among objects of the type
			// given by csiParent.
			get { return getVarS("Sezione"); }
			set { setVar("Sezione", value); }
		}
		[Description("Campo solaio a cui fa riferimento il tratto"), Category("A) Generale"), Position(1, -1)]
		public string CampoSolaio
		{
			// This property only reads the value, so CampoSolaio, Appoggio1 and Appoggio2 are set
			// in the variable store by other code.
			get { return getVarS("CampoSolaio"); }
		}

		[Description("Appoggio a sinistra a cui fa riferimento il tratto"), Category("A) Generale"), Position(1, -1)]
		public string Appoggio1
		{
			get { return getVarS("Appoggio1"); }
		}

		[Description("Appoggio a destra a cui fa riferimento il tratto"), Category("A) Generale"), Position(1, -1)]
		public string Appoggio2
		{
			get { return getVarS("Appoggio2"); }
		}

		[Description("Nome"), Category("A) Generale"), Position(2, -1)]
		public string Nome
		{
			get { return getVarS("Nome"); }
			set { setVar("Nome", value); }
		}

		#region Calcolo

		[SdM(uSdM.m, uSdM.inch), Description("Luce"), Category("D) Calcolo"), Position(3)]
		public double Luce
		{
			get { return getVarD(csiTag.Luce); }
			set { setVar(csiTag.Luce, value); }
		}

		[SdM(uSdM.m, uSdM.inch), Description("Luce netta"), Category("D) Calcolo"), Position(3)]
		[DecimalAttribute(2)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double LuceNetta
		{
			get
			{
				// Starts from Luce and takes off half the Forma2D length of each support that is
				// found. For example, Luce 5 m with two 0.3 m supports gives 5 − 0.15 − 0.15 = 4.7
				// m.
				double luce = Luce;

				csiSezioneSolaio sez = getSezione();

				// A support is looked up by Nome among objects of the section's getTipoAppoggio
				// type. An empty name, a missing section, or an object that is not a csiProduct
				// means no deduction for that side.
				csiProduct app = !Appoggio1.Equals("") && sez != null ? component.getObject((int)sez.getTipoAppoggio(), csiConst.Nome, Appoggio1) as csiProduct : null;
				if (app != null)
					luce -= app.getTipologia().Forma2D.getLunghezza(uSdM_L.m) / 2.0;
				app = !Appoggio2.Equals("") && sez != null ? component.getObject((int)sez.getTipoAppoggio(), csiConst.Nome, Appoggio2) as csiProduct : null;
				if (app != null)
					luce -= app.getTipologia().Forma2D.getLunghezza(uSdM_L.m) / 2.0;

				// The value is stored under LuceNetta on every read, and what setVarD returns is
				// passed back.
				return setVarD(csiTag.LuceNetta, luce);
			}
		}

		[SdM(uSdM.m, uSdM.inch), Description("Altezza totale del solaio"), Category("D) Calcolo")]
		public double H
		{
			get { return getVarD(csiTag.H); }
			set { setVar(csiTag.H, value); }
		}
		[SdM(uSdM.m, uSdM.inch), Description("Larghezza del travetto"), Category("D) Calcolo")]
		public double Lt
		{
			get { return getVarD(csiTag.Lt); }
			set { setVar(csiTag.Lt, value); }
		}

		[SdM(uSdM.m, uSdM.inch), Description("Interasse del travetto"), Category("D) Calcolo")]
		public double It
		{
			get { return getVarD(csiTag.It); }
			set { setVar(csiTag.It, value); }
		}

		[SdM(uSdM.kNm, uSdM.kNm), Category("D) Calcolo"), Browsable(false)]public double G1
		{
			get
			{
				// Each read takes the current value from the CampoSolaio and stores a copy under
				// the same name, so the stored value follows the field. G2, Qk, TipoQk, Qneve,
				// Qvento and E work the same way.
				double g1 = getCampoSolaio().G1;
				return setVarD("G1", g1);
			}
		}
		[SdM(uSdM.kNm, uSdM.kNm), Category("D) Calcolo"), Browsable(false)]public double G2
		{
			get
			{
				double g2 = getCampoSolaio().G2;
				return setVarD("G2", g2);
			}
		}
		[SdM(uSdM.kNm, uSdM.kNm), Category("D) Calcolo"), Browsable(false)]public double Qk
		{
			get
			{
				double qk = getCampoSolaio().Qk;
				return setVarD("Qk", qk);
			}
		}
		[Category("D) Calcolo"), Browsable(false)]public string TipoQk
		{
			get
			{
				string tipoqk = getCampoSolaio().TipoQk;
				return setVarS("TipoQk", tipoqk);
			}
		}
		[SdM(uSdM.kNm, uSdM.kNm), Category("D) Calcolo"), Browsable(false)]public double Qneve
		{
			get
			{
				double qneve = getCampoSolaio().Qneve;
				return setVarD("Qneve", qneve);
			}
		}
		[SdM(uSdM.kNm, uSdM.kNm), Category("D) Calcolo"), Browsable(false)]public double Qvento
		{
			get
			{
				double qvento = getCampoSolaio().Qvento;
				return setVarD("Qvento", qvento);
			}
		}
		[SdM(uSdM.kNm, uSdM.kNm), Category("D) Calcolo"), Browsable(false)]public double E
		{
			get
			{
				double E = getCampoSolaio().E;
				return setVarD("E", E);
			}
		}

		[SdM(uSdM.kNm, uSdM.kNm), Description("Carico totale"), Category("D) Calcolo"), DecimalAttribute(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Q
		{
			get { return getVarD("Q"); }
			set { setVar("Q", value); }
		}

		[SdM(uSdM.kN_mq, uSdM.kN_mq), Description("Momento M1"), Category("D) Calcolo"), DecimalAttribute(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double M1
		{
			get { return getVarD("M1"); }
			set { setVar("M1", value); }
		}
		[SdM(uSdM.kN, uSdM.kN), Description("Taglio T1"), Category("D) Calcolo"), DecimalAttribute(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double T1
		{
			get { return getVarD("T1"); }
			set { setVar("T1", value); }
		}
		[SdM(uSdM.kN_mq, uSdM.kN_mq), Description("Momento M1-2"), Category("D) Calcolo"), DecimalAttribute(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double M12
		{
			get { return getVarD("M12"); }
			set { setVar("M12", value); }
		}
		[SdM(uSdM.kN_mq, uSdM.kN_mq), Description("Momento M2"), Category("D) Calcolo"), DecimalAttribute(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double M2
		{
			get { return getVarD("M2"); }
			set { setVar("M2", value); }
		}
		[SdM(uSdM.kN, uSdM.kN), Description("Taglio T2"), Category("D) Calcolo"), DecimalAttribute(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double T2
		{
			get { return getVarD("T2"); }
			set { setVar("T2", value); }
		}
		[SdM(uSdM.mm, uSdM.inch), Description("Freccia massima"), Category("D) Calcolo"), DecimalAttribute(4)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double fmax
		{
			get { return getVarD("fmax"); }
			set { setVar("fmax", value); }
		}

		#endregion

		#endregion ------------------ PROPRETY

		#region --------------- RUNTIME	

		public csiTrattoSezioneSolaio(csiComponent component)										: base(component) { }
		/// <summary>
		/// The index constructor calls init. The bInit form lets the caller choose whether init
		/// runs.
		/// </summary>
		public csiTrattoSezioneSolaio(csiComponent component, int index)							: base(component, index) { init(); }
		public csiTrattoSezioneSolaio(csiComponent component, int index, bool bInit)				: base(component, index) {if (bInit)init(); }

		public override void setDefault()
		{
			base.setDefault();			
		}

		public override void init()
		{
			base.init();			
		}
		public override String objectName() { return "TrattoSezioneSolaio"; }
		public override String objectListName() { return "TrattiSezioneSolaio"; }
		public override int csiType()
		{
			return csiConst.ot_SolaioSezTratto;
		}
		public override int getIcon(int mode)
		{
			return csiConst.ilSZTR;
		}
		public override int csiParent()
		{
			// The extension chooses the parent type: "sollgn" gives ot_SolaioLongSez, "solacc"
			// gives ot_SolaioAccSez, "solca" gives ot_SolaioSez, and any other extension gives 0.
			if (getExt().Equals("sollgn"))
				return csiConst.ot_SolaioLongSez;
			else if (getExt().Equals("solacc"))
				return csiConst.ot_SolaioAccSez;
			else if (getExt().Equals("solca"))
				return csiConst.ot_SolaioSez;
			else
			return 0;
		}
		public override string[] csiParentRelation() { return new string[2] { cnt.Sezione, csiConst.Nome }; }
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Only command 1 sets the title and columns. A Combinazione from 1 to 5 chooses the
			// label, so Combinazione 4 with Condizione 2 gives "SLU-U Condizione 2". Any other
			// value leaves the title as it was, but the columns are still set.
			if (ac.cmd == 1)		//info
			{
				csiSezioneSolaio sez = getSezione();
				if (!Object.Equals(sez, null))
				{
					if (sez.Combinazione == 1)
						ac.title = "SLE-Qp Condizione " + sez.Condizione.ToString();
					else if (sez.Combinazione == 2)
						ac.title = "SLE-F Condizione " + sez.Condizione.ToString();
					else if (sez.Combinazione == 3)
						ac.title = "SLE-R Condizione " + sez.Condizione.ToString();
					else if (sez.Combinazione == 4)
						ac.title = "SLU-U Condizione " + sez.Condizione.ToString();
					else if (sez.Combinazione == 5)
						ac.title = "SLU-Us Condizione " + sez.Condizione.ToString();

					ac.columns = cnt.Nome+";"+cnt.Luce+";"+cnt.Q+";"+cnt.M1+";"+cnt.T1+";"+cnt.M12+";"+cnt.M2+";"+cnt.T2;						//colonne da visuaizzare    	
				}
			}
			return ac;
		}

		public override bool ExecuteAction(object csiViewOptionObject)
		{
			// The argument is not used, and the method returns true whether or not a section was
			// found.
			csiSezioneSolaio sez = getSezione();

			if (!Object.Equals(sez, null))
			{
				sez.calculate();
				sez.getRisultatiDiCalcolo(1, Convert.ToInt16( 1));			
			}

			return true;
		}

		#endregion --------------- RUNTIME

		public csiSezioneSolaio getSezione()
		{
			// The section is looked up first by Sezione among objects of the csiParent type. If
			// none is found, or it is not a csiSezioneSolaio, the current object of type
			// ot_SolaioLCSez is used instead.
			csiSezioneSolaio sez = component.getObject(csiParent(), csiConst.Nome, Sezione) as csiSezioneSolaio;
			if (sez != null)
				return sez;
			return component.getCurrentObject2(csiConst.ot_SolaioLCSez) as csiSezioneSolaio;
		}
		public csiCampoSolaio getCampoSolaio()
		{
			// Uses the same extension mapping as csiParent, but the default is ot_CampoSolaio
			// rather than 0. The result is null when no object matches the name or the object is
			// not a csiCampoSolaio.
			int parent = csiConst.ot_CampoSolaio;
			if(getExt().Equals("sollgn"))
				parent = csiConst.ot_SolaioLongSez;
			if(getExt().Equals("solacc"))
				parent = csiConst.ot_SolaioAccSez;
			if(getExt().Equals("solca"))
				parent = csiConst.ot_SolaioSez;
			return component.getObject(parent, csiConst.Nome, CampoSolaio) as csiCampoSolaio;
		}
	}
}
