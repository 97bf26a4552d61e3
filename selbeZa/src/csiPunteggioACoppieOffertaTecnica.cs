/*
 * Holds one pairwise comparison of two bidders on a technical element by one commissioner, with a
 * preference bounded to −6..6 by the Range attribute. Its single command, "Crea coppie di
 * confronto", is handled as action 1 in ExecuteAction. That action asks the tender object to build
 * the comparison pairs when the award criterion contains "Offerta".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.ComponentModel;
using System.ComponentModel.Design;

namespace selbeZa
{
    public class csiPunteggioACoppieOffertaTecnica : csiObject
    {
        public csiPunteggioACoppieOffertaTecnica(csiComponent component) : base(component, 0)
        {
        }

        public csiPunteggioACoppieOffertaTecnica(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();

            // Copies the values of the component's stored object of this type over the base
            // defaults.
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
       }

        public override string objectName()
        {
            return "PunteggioACoppieOffertaTecnica";
        }

        public override int csiType()
        {
            return 337;
        }

        public override int getIcon(int mode)
        {
            return 1116;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws InvalidCastException for an object of another type; all values are
            // base variables, so nothing else is copied here.
            csiPunteggioACoppieOffertaTecnica csiObjPunteggioACoppieOffertaTecnica = (csiPunteggioACoppieOffertaTecnica)csiObj;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, and Dictionary.Add throws on a duplicate key, so each
            // title must be unique.
            Dictionary<string, csiActionCommand> dic = new Dictionary<string, csiActionCommand>();
            csiActionCommand Action = null;

            Action = new csiActionCommand(component, this);
            Action.bSend2obj = true;
            // Must match the case handled in ExecuteAction below.
            Action.cmd = 1;
            Action.title = "Crea coppie di confronto";
            Action.bDataEditView = true;
            Action.bDataListView = true;
            Action.icon = 1056;
            dic.Add(Action.title, Action);

            return dic;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Looks up the tender as object 331 at index 1 anew on each call.
        /// </summary>
        private csiGara getGara()
        {
            return (csiGara)(component.getObject(331, 1));
        }

        [Description("Commissario")]
        [Category("A) Generale")]
        public string Commissario
        {
            get { return getVarS("Commissario"); }
            set { setVar("Commissario", value); }
        }
        [Description("Elemento tecnico dell'offerta")]
        [Category("A) Generale")]
        public string ElementoTecnico
        {
            get { return getVarS("ElementoTecnico"); }
            set { setVar("ElementoTecnico", value); }
        }
        [Description("PartecipanteA")]
        [Category("A) Generale")]
        public string PartecipanteA
        {
            get { return getVarS("PartecipanteA"); }
            set { setVar("PartecipanteA", value); }
        }
        [Description("PartecipanteB")]
        [Category("A) Generale")]
        public string PartecipanteB
        {
            get { return getVarS("PartecipanteB"); }
            set { setVar("PartecipanteB", value); }
        }
        [Range("[-6;6]")]
        [Description("Preferenza del confronto con valori da 1 a 6 positivi se vince A, negativi vince B")]
        [Category("A) Generale")]
        public double Punteggio
        {
            get { return getVarD("Punteggio"); }
            // Unlike the text fields, this one is written through setVarRange, paired with the
            // [-6;6] Range attribute above.
            set { setVarRange("Punteggio", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Nota")]
        [Category("A) Generale")]
        public string Nota
        {
            get { return getVarS("Nota"); }
            set { setVar("Nota", value); }
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (action)
            {
                case 1:
                    {
                        csiGara csiObjGara = getGara();
                        if (!Object.Equals(csiObjGara, null))
                        {
                            // The Contains test is case-sensitive. With no tender, or a criterion
                            // lacking "Offerta", nothing is created, yet the action still reports
                            // true.
                            if (csiObjGara.Criterio.Contains("Offerta")) csiObjGara.creaCoppieDiConfronto();
                        }
                        return true;
                    }
            }

            // Any other action number is left unhandled and reported as false.
            return false;
        }
    }
}
