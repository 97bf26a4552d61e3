using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Windows;

namespace selbeZa
{
    public class csiDistributionFlowElement : csiDistributionElement
    {
        public csiDistributionFlowElement(csiComponent component) : base(component, 0)
        {
        }
        public csiDistributionFlowElement(csiComponent component, int index) : base(component, index)
        {
        }
        public csiDistributionFlowElement(csiComponent component, int index, Boolean bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// tipi dell'elemento: ogni classe dell'impianto pone la sua lista in init
        /// </summary>
        public static string[] _ListofTipo = null;
        /// <summary>
        /// posizione logica (schema) dei figli: azzerata dall'impianto a ogni disegno
        /// </summary>
        public static double posLogX = 0.0;
        public static double posLogY = 0.0;

        [Description("Tipo")]
        [TypeConverter(typeof(tipoStringConverter))]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo); }
            set { setVar("Tipo", value); }
        }
        private class tipoStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }
        public virtual double getXe()
        {
            return 0.0;
        }
        public virtual double getYe()
        {
            return 0.0;
        }
        /// <summary>
        /// misura di rete dell'elemento (0: l'elemento non porta la misura)
        /// </summary>
        public virtual double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            return 0.0;
        }
        /// <summary>
        /// elemento di rete a valle (null: nessuno)
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        /// <summary>
        /// elemento di rete a monte (null: nessuno)
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        /// <summary>
        /// crea/aggiorna i collegamenti grafici con gli elementi di origine e recapito: l'elemento base non ne ha
        /// </summary>
        public virtual void createConnessioni(csiDrawMode mode, bool bForce)
        {
        }
        public virtual void updateConnessioni(csiDrawMode mode)
        {
        }
    }
}
