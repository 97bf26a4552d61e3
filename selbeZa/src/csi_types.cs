using System;
using System.ComponentModel;
using System.Drawing.Design;
using selbeZa.core;
using System.Drawing.Drawing2D;
using System.Globalization;


namespace  selbeZa
{
#region edsConvertor

#if DUPLICATE_IN_SELBEZA
	public class edsMultilineStringConverter: StringConverter 
	{

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{
			string stringValue = (string)value; 
			string result = stringValue.Replace("\r\n ", "\r\n");
			return result;
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,object value, Type destType) 
		{
			string stringValue = (string)value; 
			string result = stringValue.Replace("\r\n", "\r\n ");
			return result;
		}
	}
#endif

#if DUPLICATE_IN_SELBEZA
    /// <summary>
    /// Double converter showing at most 2 decimal digits.
    /// </summary>
    public class Double2DecConverter:DoubleConverter
    {
        //It is called for simple type display in the Properties Grid
        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture,
            object value,
            Type destType)
        {
            double doubleObj=(double) value;
            string number=doubleObj.ToString("0.##");

            return number;
        }
    }
#endif

    public class edsDateConverter : DateTimeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return base.ConvertFrom(context, culture, value);
            return (DateTime)value; 
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            return ((DateTime)value).ToShortDateString();
        }

    }

    #endregion

    #region swapData
#if DUPLICATE_IN_SELBEZA
    public class csiSwapData
    {
        public string title;
        public object[] selections;
    }
#endif
    #endregion


    #region tipologie
#if DUPLICATE_IN_SELBEZA
    public class edsForma2DEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
            {
                csiForma2D._ListofForme = ((csiTipologia)obj).loadForme2D();
                csiForma2D forma = (csiForma2D)obj.component.getObject(264, 2);
                forma.set(obj.getVarS("Forma2D"));
                csiActionCommand.ShowDataEdit(obj.component, obj, 264, 2, true);
                value = obj.component.getObject(264, 2);
            }
            return value;
        }

    }
#endif

#if DUPLICATE_IN_SELBEZA
    public class edsForma3DEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
            {
                csiForma3D._ListofForme = ((csiTipologia)obj).loadForme3D();
                csiForma3D forma = (csiForma3D)obj.component.getObject(265, 2);
                forma.set(obj.getVarS("Forma3D"));
                csiActionCommand.ShowDataEdit(obj.component, obj, 265, 2, true);
                value = obj.component.getObject(265, 2);
            }
            return value;
        }
    }
#endif
    #endregion
}
