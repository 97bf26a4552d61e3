/*
 * Computes the charring depth of a timber floor for a chosen fire rating. The rating label becomes
 * minutes in getTmin, and beta0 times those minutes gives dchar. def then adds the layer d0 scaled
 * by getKo. init fills d0, kfi and beta0 with defaults when they are zero. The nested converter
 * gives the property grid fixed drop-down lists for REI and Esposizione. Both depths are
 * recomputed on every read and stored with setVarD.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
	public class zenlelixResistenzaFuocoSolaioLegno : zenlelixObject
	{
	#region categorie variabili e parametri
		public const string catParametri = "A) Parametri";
			public static string[] _ListofTipoREI = new string[] {"10 min", "30 min", "60 min", "120 min"};
			public static string[] _ListofTipoEsposizione = new string[] { "3 lati", "4 lati" };
		
		public const string catCalcolo = "D) Calcolo resistenza";
        #endregion
        public zenlelixResistenzaFuocoSolaioLegno(zenlelixComponent component)
			: base(component,0)
		{
		}

        public zenlelixResistenzaFuocoSolaioLegno(zenlelixComponent component, int index)
			: base(component, index)
		{
		}

		public zenlelixResistenzaFuocoSolaioLegno(zenlelixComponent component, int index, bool bInit)
			: base(component, index)
		{
            if (bInit) init();
		}

		public override void init()
        {
            base.init();

            // A stored zero counts as unset, so a value of 0 entered in the grid is replaced by
            // the default the next time init runs.
            if(d0 == 0.0) d0=7.0;
            if(kfi == 0.0) kfi=1.25;
            if (beta0 == 0.0) beta0 = 0.8;

        }
        
		public override void setDefault()
		{
			base.setDefault();
		}

        public override string objectName()
        {
            return "ResistenzaFuocoSolaioLegno";
        }

		public override int zenlelixType()
		{
            return (int)zenlelixComponent.zenlelixClasses.zenlelixCLASS_RESISTENZAFUOCOSOLAIOLEGNO;
		}

        public override bool isSingle()
        {
            return true;
        }
		
		public override int getIcon(int mode)
		{
			return 189;
        }
        #region metodi pubblici
        public double getKo(double t)
        {
            // The factor rises linearly up to 20 minutes and stays at 1 after that; for example,
            // 10 minutes gives 0.5.
            if (t >= 20) return 1;
            else return t / 20.0;
        }

        public double getTmin(string REI)
        {
            // Only the four exact labels are recognised; any other string gives 0 minutes, which
            // makes both dchar and def 0, since getKo(0) is also 0.
            if (REI.Equals(_ListofTipoREI[0])) return 10.0;
            else if (REI.Equals(_ListofTipoREI[1])) return 30.0;
            else if (REI.Equals(_ListofTipoREI[2])) return 60.0;
            else if (REI.Equals(_ListofTipoREI[3])) return 120.0;
            else return 0.0;
        }
        #endregion

        #region variabili editabili da riga di comando
        #endregion

        #region variabili editabili dalla finestra delle proprietà

        [Description("Classe di resistenza REI")]
		[Category(catParametri)]
		[TypeConverter(typeof(objStringConverter))]
        public string REI
        {
            // Falls back to the first label when no rating is stored.
            get { return getCheckString("REI", _ListofTipoREI[0]); }
            set { setVar("REI", value); }
        }

        #region parametri di calcolo
        [DisplayName("Zona alterata")]
        [Description("Zona alterata")]
        [Category(catParametri)]
        public double d0
        {
            get { return getVarD("d0"); }
            set { setVar("d0", value); }
        }

        [DisplayName("Coefficiente frattile resistenza")]
        [Description("Coefficiente frattile di resistenza")]
        [Category(catParametri)]
        public double kfi
        {
            get { return getVarD("kfi"); }
            set { setVar("kfi", value); }
        }

        [DisplayName("Velocità carbonizzazione")]
        [Description("Velocità di carbonizzazione")]
        [Category(catParametri)]
        public double beta0
        {
            get { return getVarD("beta0"); }
            set { setVar("beta0", value); }
        }

        [Description("Tipo di esposizione")]
        [Category(catParametri)]
        [TypeConverter(typeof(objStringConverter))]
        public string Esposizione
        {
            get { return getCheckString("Esposizione", _ListofTipoEsposizione[0]); }
            set { setVar("Esposizione", value); }
        }
        #endregion
        #endregion

        #region variabili visualizzate dalla finestra delle proprietà
        #region categoria parametri di calcolo
        [SdM(uSdM.mm,uSdM.mm)]
		[DisplayName("Spessore di carbonizzazione")]
		[Description("Spessore di carbonizzazione")]
		[Category(zenlelixResistenzaFuocoSolaioLegno.catCalcolo)]
		public double dchar
		{
			get
			{
				double t_min = getTmin(REI);
				// Example: "60 min" with beta0 0.8 gives dchar = 0.8 × 60 = 48.
				double tmp =  beta0 * t_min;
				return setVarD("dchar", tmp);
			}
		}
        [SdM(uSdM.mm,uSdM.mm)]
		[DisplayName("Profondità di carbonizzazione")]
		[Description("Profondità di carbonizzazione")]
		[Category(zenlelixResistenzaFuocoSolaioLegno.catCalcolo)]
		public double def
		{
			get
			{
				double t_min = getTmin(REI);
				// Example: "60 min" gives 48 + 1 × 7 = 55 with the default d0. "10 min" gives 8 +
				// 0.5 × 7 = 11.5.
				double tmp = dchar + getKo(t_min) * d0;
				return setVarD("def", tmp);
			}
		}
        #endregion
        #endregion

        #region classi specialistiche
        private class objStringConverter : StringConverter
		{

			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				// The list is chosen by the property's name. Because the values are exclusive, the
				// grid offers only these entries. Any other property gets no list.
				if (context.PropertyDescriptor.Name.Equals("REI")) return new TypeConverter.StandardValuesCollection(_ListofTipoREI);
				else if (context.PropertyDescriptor.Name.Equals("Esposizione")) return new TypeConverter.StandardValuesCollection(_ListofTipoEsposizione);
				else  return null;
			}

		}
        #endregion
        
    }
}
