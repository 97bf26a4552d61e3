/*
 * Rain gauge station (pluviografo, type 5012): the parent of the rain events, the annual maxima and the
 * probabilities of a station ("Stazione" = Nome). The rain law reads its elevation (quota); the networks
 * add one for each rain gage of an imported SWMM model and write one rain gage for each station.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiStazionePioggia : csiObject
    {
        #region Proprietà dell'oggetto
        [Description("Nome della stazione")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Quota della stazione [m s.l.m.]")]
        [Category("A) Generale")]
        public double quota
        {
            get { return getVarD("quota"); }
            set { setVar("quota", value); }
        }
        #endregion

        public csiStazionePioggia(csiComponent component)
            : base(component, 0)
        {
        }
        public csiStazionePioggia(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName() { return "StazionePioggia"; }
        public override int csiType() { return 5012; }
        public override int getIcon(int mode) { return 85; }
        public override string getPropKeyName() { return "Nome"; }
        public override csiCheck getCheck(checkMode mode)
        {
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
                return csiCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        public static csiStazionePioggia add(csiComponent component, string Nome)
        {
            csiStazionePioggia stazione = new csiStazionePioggia(component);
            stazione.createDataRow();
            stazione.setDefault();
            stazione.Nome = Nome;
            component.addNewObject(stazione);
            return stazione;
        }
    }
}
