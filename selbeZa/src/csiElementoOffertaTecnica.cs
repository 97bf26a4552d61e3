/*
 * Defines one technical-offer element of a tender as an object of type 334, whose description,
 * attainable points and maximum score are kept as named variables through the base accessors
 * rather than in fields. Defaults come from the component's stored object of the same type, and
 * every check passes.
 */
using System.Windows.Forms;

using System.ComponentModel;
using System.ComponentModel.Design;

using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;


namespace selbeZa
{
    public class csiElementoOffertaTecnica : csiObject
    {
        public csiElementoOffertaTecnica(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Unlike the single-argument constructor, this one calls init itself.
        /// </summary>
        public csiElementoOffertaTecnica(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();

            // Copies the values held by the component's object of this same type over the base
            // defaults, so that object acts as the template for new elements.
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
       }

        public override string objectName()
        {
            return "ElementoOffertaTecnica";
        }

        public override int csiType()
        {
            return 334;
        }

        public override int getIcon(int mode)
        {
            return 114;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws InvalidCastException if an object of another type is passed; nothing
            // further is copied here, since every value lives in the base variables.
            csiElementoOffertaTecnica csiObjElementoOffertaTecnica = (csiElementoOffertaTecnica)csiObj;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// The editor and converter let the property grid edit the text over several lines.
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Punti attribuibili all'elemento")]
        [Category("A) Generale")]
        public double Punti
        {
            get { return getVarD("Punti"); }
            set { setVar("Punti", value); }
        }

        [Description("Punteggio max dell'elemento")]
        [Category("A) Generale")]
        public double PunteggioMax
        {
            get { return getVarD("PunteggioMax"); }
            set { setVar("PunteggioMax", value); }
        }
    }
}
