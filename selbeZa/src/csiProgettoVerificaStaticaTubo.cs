/*
 * Project of the static checks on buried pipes (type 5004, "ProgettoVerificaStaticaTubo", one per model):
 * the limits and safety factors that csiVerificaStaticaTubo reads by name through csiParser
 * ("ProgettoVerificaStaticaTubo.ClasseRes"...) for the rigid (SLU, French method) and flexible
 * (AWWA, Spangler) checks.
 */
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Only one such object exists per model, since isSingle returns true. Every property below
    /// reads and writes a named model variable through getVarD and setVar, so the string in each
    /// accessor, not the C# property name, is the key that other code looks up.
    /// </summary>
    public class csiProgettoVerificaStaticaTubo : csiObject
    {
        /// <summary>
        /// The letter prefixes make the property grid list rigid-pipe settings before flexible-pipe
        /// ones, because categories are sorted by their text.
        /// </summary>
        public const string catRigide = "A) Condotte rigide";
        public const string catFlessibili = "B) Condotte flessibili";

        /// <summary>
        /// Builds the object at index 0 without calling init, unlike the indexed constructor below.
        /// </summary>
        public csiProgettoVerificaStaticaTubo(csiComponent component) : base(component, 0)
        {
        }

        public csiProgettoVerificaStaticaTubo(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Must stay equal to the prefix that the checks put before each variable name, or their
        /// lookups stop matching.
        /// </summary>
        public override string objectName()
        {
            return "ProgettoVerificaStaticaTubo";
        }

        public override int csiType()
        {
            return 5004;
        }

        public override bool isSingle()
        {
            return true;
        }

        [DisplayName("Classe di resistenza"), Description("Classe di resistenza della condotta rigida (carico di rottura per metro di diametro)"), Category(catRigide)]
        public double ClasseRes { get { return getVarD("ClasseRes"); } set { setVar("ClasseRes", value); } }
        [DisplayName("Coeff. di sicurezza"), Description("Coefficiente di sicurezza minimo allo schiacciamento (SLU)"), Category(catRigide)]
        public double CoeffSicR { get { return getVarD("CoeffSicR"); } set { setVar("CoeffSicR", value); } }
        [DisplayName("Pressione di prova"), Description("Pressione di prova della condotta in pressione"), Category(catRigide)]
        public double Ps { get { return getVarD("Ps"); } set { setVar("Ps", value); } }
        /// <summary>
        /// vz and vd are stored under exactly these short names; renaming the C# property changes
        /// nothing, but changing the string makes it read a different variable.
        /// </summary>
        [DisplayName("Coeff. pressione"), Description("Coefficiente di sicurezza sulla pressione interna"), Category(catRigide)]
        public double vz { get { return getVarD("vz"); } set { setVar("vz", value); } }
        [DisplayName("Coeff. carico"), Description("Coefficiente di sicurezza sul carico esterno con pressione interna"), Category(catRigide)]
        public double vd { get { return getVarD("vd"); } set { setVar("vd", value); } }
        [DisplayName("Coeff. di momento"), Description("Coefficiente di momento dell'appoggio (metodo francese)"), Category(catRigide)]
        public double Kalfa { get { return getVarD("Kalfa"); } set { setVar("Kalfa", value); } }
        [DisplayName("Tensione limite"), Description("Tensione limite a flessione della condotta rigida"), Category(catRigide)]
        public double SigmaLimR { get { return getVarD("SigmaLimR"); } set { setVar("SigmaLimR", value); } }
        /// <summary>
        /// Entered in thousandths, as the description says: 2.5 here stands for a strain of 0.0025.
        /// </summary>
        [DisplayName("Deformazione limite"), Description("Deformazione limite a flessione della condotta rigida (per mille)"), Category(catRigide)]
        public double DefLimR { get { return getVarD("DefLimR"); } set { setVar("DefLimR", value); } }
        [DisplayName("Coeff. di sicurezza a flessione"), Description("Coefficiente di sicurezza minimo a flessione della condotta rigida"), Category(catRigide)]
        public double CoeffSicFlessR { get { return getVarD("CoeffSicFlessR"); } set { setVar("CoeffSicFlessR", value); } }
        /// <summary>
        /// Same display name as the rigid setting; only the category and the F suffix of the
        /// variable name keep the two apart.
        /// </summary>
        [DisplayName("Tensione limite"), Description("Tensione limite a flessione della condotta flessibile"), Category(catFlessibili)]
        public double SigmaLimF { get { return getVarD("SigmaLimF"); } set { setVar("SigmaLimF", value); } }
        [DisplayName("Deformazione limite"), Description("Deformazione limite a flessione della condotta flessibile (per mille)"), Category(catFlessibili)]
        public double DefLimF { get { return getVarD("DefLimF"); } set { setVar("DefLimF", value); } }
        [DisplayName("Coeff. di sicurezza a flessione"), Description("Coefficiente di sicurezza minimo a flessione della condotta flessibile"), Category(catFlessibili)]
        public double CoeffSicFlessF { get { return getVarD("CoeffSicFlessF"); } set { setVar("CoeffSicFlessF", value); } }
        /// <summary>
        /// A percentage of the diameter: with 5 here, a pipe of 500 mm may deflect by at most 25
        /// mm.
        /// </summary>
        [DisplayName("Inflessione massima"), Description("Inflessione diametrale massima ammessa (%)"), Category(catFlessibili)]
        public double InflessioneMax { get { return getVarD("InflessioneMax"); } set { setVar("InflessioneMax", value); } }
    }
}
