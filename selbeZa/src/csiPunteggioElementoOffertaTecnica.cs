/*
 * Stores the score given to one bidder on one technical element as an object of type 379, with
 * element, bidder and score kept as named variables. It offers no commands, its checks always
 * pass, and its defaults come from the component's stored object of the same type.
 */
using System.Windows.Forms;

using System.ComponentModel;
using System.ComponentModel.Design;

namespace selbeZa
{
    public class csiPunteggioElementoOffertaTecnica : csiObject
    {
        public csiPunteggioElementoOffertaTecnica(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Unlike the single-argument constructor, this one runs init, which does nothing here.
        /// </summary>
        public csiPunteggioElementoOffertaTecnica(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
       }

        public override string objectName()
        {
            return "PunteggioElementoOffertaTecnica";
        }

        public override int csiType()
        {
            return 379;
        }

        public override int getIcon(int mode)
        {
            return 1117;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws InvalidCastException for an object of another type; no further
            // values are copied.
            csiPunteggioElementoOffertaTecnica csiObjPunteggioElementoOffertaTecnica = (csiPunteggioElementoOffertaTecnica)csiObj;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        [Description("Elemento Tecnico")]
        [Category("A) Generale")]
        public string ElementoTecnico
        {
            get { return getVarS("ElementoTecnico"); }
            set { setVar("ElementoTecnico", value); }
        }
        [Description("Partecipante")]
        [Category("A) Generale")]
        public string Partecipante
        {
            get { return getVarS("Partecipante"); }
            set { setVar("Partecipante", value); }
        }
        [Description("Punteggio assegnato alla ditta")]
        [Category("A) Generale")]
        public double Punteggio
        {
            // Unlike the pairwise and overall scores, this one is written with plain setVar and
            // carries no range.
            get { return getVarD("Punteggio"); }
            set { setVar("Punteggio", value); }
        }
    }
}
