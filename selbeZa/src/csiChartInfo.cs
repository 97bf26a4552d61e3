/*
 * Holds the settings of a chart view (type, title and axis labels) as named variables through the
 * base class's getVar/setVar calls, under the "A) Generale" category. Vista gets the linked
 * object's name from objType. The nested converter offers _ListofChart as a fixed drop-down for
 * Tipo.
 */
using System;
using System.ComponentModel;

namespace selbeZa {
 public class csiChartInfo : csiObject {
  /// <summary>
  /// The order of this list matters because entry 0, "Punti", is the fallback value for Tipo.
  /// </summary>
  public static String[] _ListofChart = { "Punti", "XY", "Barre", "Torta" };

  public csiChartInfo(csiComponent component) : base(component) { }

  public csiChartInfo(csiComponent component, int index) : base(component, index) {
   init();
  }

  public override void init() {

  }

  public override String objectName() {
   return "ChartInfo";
  }

  public override String objectListName() {
   return "ChartInfo";
  }

  public override int csiType() {
   // 307 is this class's type code, alongside 301 used by csiCadInfo.
   return 307;
  }

  [Description("Oggetto a cui la vista Chart è associata")]
  [Category("A) Generale")]
  [Browsable(false)]
  public int objType {
   get { return getVarI("objType"); }
   set { setVar("objType", value); }
  }

  [Description("Vista dell'oggetto")]
  [Category("A) Generale")]
  public String Vista {
   get { return component.getObject(objType).objectName(); }
  }

  [Description("Tipo di grafico")]
  [Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public String Tipo {
   // The first chart type is passed to getCheckString as the fallback value.
   get { return getCheckString("Tipo", _ListofChart[0]); }
   set { setVar("Tipo", value); }
  }

  [Description("Titolo")]
  [Category("A) Generale")]
  public String Titolo {
   get { return getVarS("Titolo"); }
   set { setVar("Titolo", value); }
  }
  [Description("AsseX")]
  [Category("A) Generale")]
  public String AsseX {
   get { return getVarS("AsseX"); }
   set { setVar("AsseX", value); }
  }

  [Description("AsseY")]
  [Category("A) Generale")]
  public String AsseY {
   get { return getVarS("AsseY"); }
   set { setVar("AsseY", value); }
  }

  public class objStringConverter : StringConverter {
   public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
    return true;
   }

   public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
    return true;
   }

   public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
    // The converter matches on the property name, so only Tipo gets the chart list, and it is
    // exclusive, so only listed values can be picked; every other property gets null.
    if (context.PropertyDescriptor.Name.Equals("Tipo"))
     return new TypeConverter.StandardValuesCollection(_ListofChart);
    else
     return null;
   }
  } 
}
}
