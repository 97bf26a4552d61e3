using selbeZa;
using selbeZa;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// two dimensional steel truss
    /// </summary>
	public class csiCapriataAcciaio2D: csiTravaturaReticolare2D
	{
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="component">zenlelix component</param>
		public csiCapriataAcciaio2D(csiComponent component): base(component, 0)
		{
		}

        /// <summary>
        /// constructor with index
        /// </summary>
        /// <param name="component">zenlelix component</param>
        /// <param name="index">data row index</param>
		public csiCapriataAcciaio2D(csiComponent component, int index): base(component, index)
		{
			this.init();
		}

        /// <summary>
        /// init object
        /// </summary>
		public override void init()
		{
			base.init();
		}

        /// <summary>
        /// set default parameters
        /// </summary>
		public override void setDefault()
		{
			base.setDefault();
		}

        /// <summary>
        /// dtype name
        /// </summary>
        /// <returns></returns>
		public override string objectName()
		{
			return "CapriataAcciaio2D";
		}

        public override int csiType()
        {
            return 3240;
        }

        public override int getIcon(int mode)
        {
            return 1155;
        }

        /// <summary>
        /// execute custom finding
        /// </summary>
        /// <param name="sender">form with control</param>
        /// <param name="varname">variable name</param>
        /// <param name="value">actual variable value</param>
        /// <returns>new value selected</returns>
		public override string find(object sender, string varname, string value)
		{
            csiTipologia obj;

            if (varname.Equals("Acciaio"))
			{
                obj = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista tipologie", 208, "Categoria='Materiali.acciai'", false, component.getCmpArchivio("tipologie"), false);
                if (!object.Equals(obj, null))
                    return obj.Nome;

                return "";
			}
			
			return value;
		}

        /// <summary>
        /// custom function: elastic modulus of the selected steel
        /// </summary>
        /// <returns></returns>
		public override double getEs()
        {
            double es = 210000.0;
            csiTipologia tipo = component.getTipologia(this.Acciaio, true);
            if (tipo != null) es = tipo.getParameter("Es");
            return es;
        }

        public override double getfyk()
        {
            double fyk = 275.0;
            csiTipologia tipo = component.getTipologia(this.Acciaio, true);
            if (tipo != null) fyk = tipo.getParameter("fyk");
            return fyk;
        }

        public override double getGammaM()
        {
            return this.gammaM;
        }

        /// <summary>
        /// accessor for db field Acciaio
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Acciaio")]
        [Category("M) Materiali")]
		public string Acciaio
		{
			get
			{
				return this.getVarS("Acciaio");
			}
			set
			{
				this.setVar("Acciaio", value);
			}
		}

        [Description("fyk")]
        [Category("M) Materiali")]
        public double fyk
        {
            get
            {
                return this.setVarD("fyk", this.getfyk());
            }
        }

        [Description("Es")]
        [Category("M) Materiali")]
        public double Es
        {
            get
            {
                return this.setVarD("Es", this.getEs());
            }
        }

        [DisplayName("Coeff. gamma")]
        [Description("Coefficiente gamma del materiale")]
        [Category("M) Materiali")]
        public double gammaM
        {
            get { return this.getVarD("gammaM"); }
            set { this.setVar("gammaM", value); }
        }
	}
}
