using System;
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
