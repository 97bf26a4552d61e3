/*
 * Holds a steady pressurised flow check on a circular pipe: diameter D, formula, roughness K,
 * discharge Q in litres per second and length L. recalc builds a sezCirc from these inputs and
 * stores the unit head loss J and the total loss DH = J × L, which the Verifica properties only
 * read back. Setting Formula resets K to that formula's default. K accepts only values that
 * AcqNet.checkScabrezza does not reject. setDefault and copyFrom set the inputs in an order that
 * keeps the intended K.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	/// <summary>
	/// csiVerIdrPermanentePressioneCirc
	/// </summary>
	public class csiVerIdrPermanentePressioneCirc : csiObject
	{
		public const string catGenerale = "A) Generale";
		public const string catSezione = "B) Sezione";
		public const string catCondotta = "C) Condotta";
		public const string catVerifica = "D) Verifica";

		/// <summary>
		/// Rebuilt on every recalc from the current inputs.
		/// </summary>
		sezCirc sez = null;

		public csiVerIdrPermanentePressioneCirc(csiComponent component) : base(component, 0)
		{
		}
		public csiVerIdrPermanentePressioneCirc(csiComponent component, int index) : base(component, index)
		{
		}
		public csiVerIdrPermanentePressioneCirc(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}
		public override void setDefault()
		{
			base.setDefault();

			// Copies the values of the component's object of this type, then replaces the name and
			// the inputs: D 0.3 m, the first formula (which also sets K to its default), L 100 m
			// and Q 5 l/s.
			copyFrom(component.getObject(csiType()));

			Nome = component.getNextName(csiType(), "");
			D = 0.300;
			Formula = AcqNet._ListofFormulaEx[0];
			L = 100;
			Q = 5;
		}
		public override string objectName() { return "VerIdrPermanentePressioneCirc"; }
		public override int csiType() { return 3268; }
		/// <summary>
		/// Same rule as the free-surface check: the object is single only in hydrocalc or mapps
		/// models.
		/// </summary>
		public override bool isSingle()
		{
			if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps"))
				return true;
			else
				return false;
		}

		public override int getIcon(int mode) { return 76; }

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// Insertion needs a non-zero D and verification needs a non-zero Q. An insert with Q
			// 0, or a verify with D 0, passes.
			if (mode == csiObject.checkMode.insert && D == 0)
				return csiCheck.getFalse("Diametro nulla");
			else if (mode == csiObject.checkMode.verify && Q == 0)
				return csiCheck.getFalse("Portata nulla");
			else
				return csiCheck.getTrue();
		}
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast makes copying from an object of another class throw.
			csiVerIdrPermanentePressioneCirc csio = (csiVerIdrPermanentePressioneCirc)csiObj;

			Link = csio.Link;

			Nome = csio.Nome;
			// Formula is copied before K because its setter overwrites K with the formula's
			// default. Assigning K afterwards brings back the source's roughness when
			// checkScabrezza accepts it.
			Formula = csio.Formula;
			K = csio.K;
			D = csio.D;
			Q = csio.Q;
			L = csio.L;
		}
		public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			// Action 99 recalculates; every other action goes to the base class.
			if (action == 99)
				return recalc(param3);
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				// Only command 1 in mode 0 gets this column list; other modes are left unchanged.
				if (ac.mode == 0)
					ac.columns = "Nome;Diametro;L;Q;DH";
			}
			return ac;
		}

		public override bool recalc(string name)
		{
			// The name passed in is not used; every call rebuilds the section from D, Formula and
			// K.
			sez = new sezCirc(Nome, D, AcqNet.getTipoFormula(Formula), K);
			// Q is in litres per second, while getJ receives cubic metres per second, so 5 l/s
			// becomes 0.005.
			double j = sez.getJ(Q / 1000);
			setVar("J", j);
			// Total loss is the unit loss times the length: J 0.002 over L 100 gives DH 0.2.
			setVar("DH", j * L);
			return true;
		}

		[Description("Nome della verifica"),
		Category(catGenerale),
		Position(1, 1)]
		public string Nome
		{
			get { return getVarS("Nome"); }
			set { setVar("Nome", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.ft),
		Range("[0.01;3]"),
		DisplayName("Diametro"),
		Description("Diametro"),
		Category(catSezione)]
		public double D
		{
			get { return getVarD("D"); }
			set
			{
				// A diameter outside [0.01;3] is not stored, and showRange reports the range.
				if (checkRange("D", value))
					setVar("D", value);
				else
					showRange("D");
			}
		}

		[Description("Formula di calcolo"),
		Category(catCondotta),
		TypeConverter(typeof(objStringConverter)),
		RefKey(1, "Darcy-Weisbach-Colebrook;Gauckler-Strickler;Hazen-Williams")]
		public string Formula
		{
			get { return getCheckString("Formula", AcqNet._ListofFormulaEx[0]); }
			set
			{
				setVar("Formula", value);
				// Every formula change replaces the current K with that formula's default.
				K = AcqNet.getDefaultScabrezza(Formula);
			}
		}

		[DisplayName("Coeff.Scabrezza"),
		Description("Coefficiente di scabrezza"),
		Category(catCondotta)]
		public double K
		{
			get { return getVarD("K"); }
			set
			{
				// A non-empty message from checkScabrezza is shown and K keeps its old value; only
				// an empty message stores the new value.
				string s = AcqNet.checkScabrezza(Formula, value);
				if (!s.Equals(""))
					csiActionCommand.ShowMessage(component, this, s);
				else
					setVar("K", value);

			}
		}
		
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec),Decimal(2),
		DisplayName("Portata"),
		Description("Portata"),
		Category(catCondotta)]
		public double Q
		{
			get { return getVarD("Q"); }
			set
			{
				setVar("Q", value);
			}
		}
		
		[SdMAttribute(uSdM.m, uSdM.ft),
		DisplayName("Lunghezza"),
		Description("Lunghezza della condotta"),
		Category(catCondotta)]
		public double L
		{
			get { return getVarD("L"); }
			set { setVar("L", value); }
		}
		
		[Decimal(6),
		DisplayName("Perdita specifica"),
		Description("Perdita di carico unitaria [m/m]"),
		Category(catVerifica),
		TypeConverter(typeof(selneNorDoubleConverter))]
		public double J
		{
			// J and DH have no setters; recalc writes them through setVar.
			get { return getVarD("J"); }
		}
		
		[SdMAttribute(uSdM.m, uSdM.ft),
		DisplayName("Perdita complessiva"),
		Description("Perdita di carico totale"),
		Category(catVerifica),
		TypeConverter(typeof(selneNorDoubleConverter))]
		public double DH
		{
			get { return getVarD("DH"); }
		}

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
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The dropdown lists AcqNet._ListofFormulaEx, the same list whose first entry is
				// the default formula.
				if (context.PropertyDescriptor.Name.Equals("Formula"))
					return new StandardValuesCollection(AcqNet._ListofFormulaEx);
				else
					return null;
			}
		}
	}
}
