using System;
using System.Text;
using System.Drawing.Design;
using System.ComponentModel;

#if releaseCloud
#else
#endif
namespace selbeZa
{
    public class csiCalcConversioniUDM : csiObject
    {
        private const string catGenerale = "A) Generale";
        private const string catOrigine = "B) Origine";
        private const string catDestinazione = "C) Destinazione";
        public csiCalcConversioniUDM(csiComponent component) : base(component, 0)
        {
        }
        public csiCalcConversioniUDM(csiComponent component, int index) : base(component, index)
        {
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "CalcConversioniUDM";
        }
        public override int csiType()
        {
            return 3293;
        }
        public override int getIcon(int mode)
        {
            return 347;
        }

        public override bool isSingle()
        {
            return true;
        }
        public override bool recalc(string name)
        {
            if (name.Equals("Tipo"))
            {
                onChangeTipo();
                return true;
            }
            if (Tipo.Equals("Lunghezze")) Conversione = SdM.Convert(SdM.getSdM_L(Origine), SdM.getSdM_L(Destinazione), Valore);
            else if (Tipo.Equals("Aree")) Conversione = SdM.Convert(SdM.getSdM_S(Origine), SdM.getSdM_S(Destinazione), Valore);
            else if (Tipo.Equals("Volumi")) Conversione = SdM.Convert(SdM.getSdM_V(Origine), SdM.getSdM_V(Destinazione), Valore);
            else if (Tipo.Equals("Massa")) Conversione = SdM.Convert(SdM.getSdM_M(Origine), SdM.getSdM_M(Destinazione), Valore);
            else if (Tipo.Equals("Energia")) Conversione = SdM.Convert(SdM.getSdM_E(Origine), SdM.getSdM_E(Destinazione), Valore);
            return true;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        private void onChangeTipo()
        {
            if (Tipo.Equals("Lunghezze")) _ListofValues = SdM._unitàL;
            else if (Tipo.Equals("Aree")) _ListofValues = SdM._unitàS;
            else if (Tipo.Equals("Volumi")) _ListofValues = SdM._unitàV;
            else if (Tipo.Equals("Massa")) _ListofValues = SdM._unitàM;
            else if (Tipo.Equals("Energia")) _ListofValues = SdM._unitàE;
        }
        private string getDefaultValue()
        {
            if (Tipo.Equals("Lunghezze")) return SdM._unitàL[0];
            if (Tipo.Equals("Aree")) return SdM._unitàS[0];
            if (Tipo.Equals("Volumi")) return SdM._unitàV[0];
            if (Tipo.Equals("Massa")) return SdM._unitàM[0];
            if (Tipo.Equals("Energia")) return SdM._unitàE[0];
            return "";
        }
        private static string[] _ListofTypeUDM = { "Lunghezze", "Aree", "Volumi", "Massa", "Energia" };
        public static string[] _ListofValues = SdM._unitàL;
        [DisplayName("Tipo")]
        [Description("Tipo di conversione")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string Tipo
        {
            get => getCheckString("Tipo", _ListofTypeUDM[0]);
            set => setVar("Tipo", value);
        }
        [DisplayName("Unità di misura")]
        [Description("Unità di misura dell'origine")]
        [Category(catOrigine)]
        [TypeConverter(typeof(objStringConverter))]
        public string Origine
        {
            get => getCheckString("Origine", getDefaultValue());
            set => setVar("Origine", value);
        }
        [Description("Valore")]
        [Category(catOrigine)]
        public double Valore
        {
            get => getVarD("Valore");
            set => setVar("Valore", value);
        }
        [DisplayName("Unità di misura")]
        [Description("Unità di misura della destinazione")]
        [Category(catDestinazione)]
        [TypeConverter(typeof(objStringConverter))]
        public string Destinazione
        {
            get => getCheckString("Destinazione", getDefaultValue());
            set => setVar("Destinazione", value);
        }
        [DisplayName("Valore convertito")]
        [Description("Valore convertito")]
        [Category(catDestinazione)]
        public double Conversione
        {
            get => getVarD("Conversione");
            set => setVar("Conversione", value);
        }
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "Origine" || context.PropertyDescriptor.Name == "Destinazione")
                {
                    return new TypeConverter.StandardValuesCollection(csiCalcConversioniUDM._ListofValues);
                }
                else if (context.PropertyDescriptor.Name == "Tipo") return new TypeConverter.StandardValuesCollection(csiCalcConversioniUDM._ListofTypeUDM);
                else return null;
            }
        }
    }
}
