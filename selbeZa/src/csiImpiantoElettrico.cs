/*
 * Models an electrical installation inside a component that owns all project data. It registers
 * its related object types and acts as the factory that turns a type code into a new object. It
 * exposes read-only statistics computed from the component's data counts, and it runs a
 * verification pass that collects warnings and drives the component's progress label and
 * percentage. The command list is the base list without "Disegna 3D", and keys starting with
 * "Circuiti" open the circuit list editor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	#region ImpiantoElettrico
    public class csiImpiantoElettrico : csiImpianto
    {
        /// <summary>
        /// Attribute arguments must be compile-time constants, so the category names live in
        /// constants that every statistics property can share.
        /// </summary>
        private const string catStatistiche = "S) Statistiche";
        private const string catStatDispositivi = "S.1) Dispositivi";
        
        private const string catVerifica = "V) Verifica";

        private csiObject[] piani = null;
        private csiObject[] contatori = null;
        private csiObject[] quadri = null;
        private csiObject[] diramazioni = null;
        private csiObject[] montanti = null;
        private csiObject[] cassette = null;
        private csiObject[] puntiluce = null;
        private csiObject[] cavi = null;
        private csiObject[] dispositivi = null;

        private csiObject[] circuiti = null;

        /// <summary>
        /// Uses index 0, the form used when only a prototype is needed, as in registerObjects.
        /// </summary>
        public csiImpiantoElettrico(csiComponent component) : base(component, 0) { }
        public csiImpiantoElettrico(csiComponent component, int index) : base(component, index) { }

		
        /// <summary>
        /// Registers one prototype per electrical type with the component. Four calls also pass a
        /// dotted path and a name string, and the two pipe types share the same pair.
        /// </summary>
        public static void registerObjects(csiComponent component)
        {
            component.registerObject(new csiImpiantoElettrico(component));
            component.registerObject(new csiDispositivoElettrico(component), "Materiali.impiantoBT.dispositivi", "magnetotermico");
            component.registerObject(new csiFascioCaviElettrico(component), "Materiali.impiantoBT.cavi", "NVK01");
            component.registerObject(new csiDiramazioneElettrico(component), "Materiali.impiantoBT.tubazioni", "Guaina16");
            component.registerObject(new csiColonnaMontanteElettrico(component), "Materiali.impiantoBT.tubazioni", "Guaina16");
			component.registerObject(new csiCircuitoElettrico(component));
		}
		
		/// <summary>
		/// Maps a type code to a new object bound to the given index. An unknown code returns null
		/// before any data row is created. Every object built in the switch gets createDataRow
		/// called on it before it is returned.
		/// </summary>
		public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
		{
			csiObject obj;
			
			switch (ot_type)
			{
				case csiIType.ImpiantoElettrico:			obj = new csiImpiantoElettrico (component, index);		break;
				case csiIType.DispositivoElettrico:			obj = new csiDispositivoElettrico (component, index);	break;
				case csiIType.Cavo:							obj = new csiFascioCaviElettrico (component, index);	break;
				case csiIType.Diramazione:					obj = new csiDiramazioneElettrico (component, index);	break;
				case csiIType.ColonnaMontante:				obj = new csiColonnaMontanteElettrico (component, index);	break;
                case csiIType.Circuito:						obj = new csiCircuitoElettrico (component, index);		break;
                default:									return null;
			}
			if (!object.Equals(obj, null)) obj.createDataRow();
			return obj;
		}
		
        public override string objectName()
        {
            return "ImpiantoElettrico";
        }
        public override string objectListName()
        {
            return "ImpiantiElettrici";
        }
        public override int csiType()
        {
            return csiIType.ImpiantoElettrico;
        }
        public override int getIcon(int mode)
        {
            return csiIcons.cImpiantoElettrico;
        }
        public override bool drawPiani(csiDrawMode mode)
        {
            return false;
        }
 		/// <summary>
 		/// Starts from the base command set, or an empty dictionary when the base returns null.
 		/// Dictionary.Remove returns false instead of throwing when "Disegna 3D" is absent, so the
 		/// removal is harmless either way.
 		/// </summary>
 		public override Dictionary<string, csiActionCommand> getCommands() 
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

            commands.Remove("Disegna 3D");

            return commands;
		}
		
	    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key is resolved against this class's own getCommands, so action numbers are
            // looked up in the list that already has "Disegna 3D" removed.
            string cmdKey = component.getCommandKey(getCommands(), action);

            // Any key with the "Circuiti" prefix is handled here and reports success. Every other
            // key falls through to the base class.
            if (cmdKey.StartsWith("Circuiti"))
            {
                csiActionCommand.ShowListEditor(component, this, csiIType.Circuito, "Circuiti", true);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
		public override List<csiObjectMsgLink> check(int mode)
		{
            // Only these six types are verified. Each one must yield a csiProduct from getObject,
            // otherwise the cast in the loop throws InvalidCastException.
            int[] check_obj = { csiIType.Cassetta, csiIType.cassettaPuntoLuce, csiIType.Quadro, csiIType.ColonnaMontante, csiIType.Diramazione, csiIType.PuntoLuce };
            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;

            
            component.clearMessages();

            // Sums the rows of all six types to get the progress denominator. Disabled products
            // are included in this total.
            int ot_max_count = 0;

            for (int i = 1; i <= check_obj.Length; i++) ot_max_count += component.getDataCount(check_obj[i - 1]);

            csiDrawMode drawMode = new csiDrawMode();
            // Index i is 1-based over check_obj, while it counts the products actually checked
            // across all types.
            for (int it = 0, i = 1; i <= check_obj.Length; i++)
            {
                int count = component.getDataCount(check_obj[i - 1]);
                for (int id = 1; id <= count; id++)
                {
                    csiProduct pr = (csiProduct)component.getObject(check_obj[i - 1], id, true);
                    // Disabled products are skipped entirely: they produce no warning and do not
                    // advance it.
                    if (!pr.Disabilitato)
                    {
                        // A null check object means nothing is reported for that product, but it
                        // still counts as processed.
                        csiCheck ck = pr.getCheck(csiObject.checkMode.verify);
                        if (!object.Equals(ck, null))
                        {
                            if (!ck.bResult) component.addWarning("Warning: " + pr.getTooltip(drawMode) + " " + ck.status, pr.csiType(), pr.ID);
                        }
                        it++;
                        component.executeProcessLabel = "Check elementi (" + it.ToString() + "/" + ot_max_count.ToString() + ")";
                        // Maps progress into the range 10 to 80. For example, with ot_max_count 20
                        // and it 10: 10 + 0.5*100*0.7 = 45. When ot_max_count is 0 this line never
                        // runs, so there is no division by zero. If any products are disabled, it
                        // stops short of ot_max_count and the bar stays below 80 until it jumps to
                        // 100.
                        component.executeProcess = 10 + Convert.ToInt16(((Convert.ToDouble(it) / ot_max_count) * 100) * 0.7);
                    }
                }
                // Adds one summary line per type that has rows, using the full row count, disabled
                // products included.
                if (count > 0) component.addMessage(component.getObject(check_obj[i-1]).objectListName() + " n." + count.ToString());
            }
            // These counts include the per-element warnings added above. They are taken before the
            // closing summary warning is added, so that summary is not counted.
            int nw = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int ne = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (nw > 0 || ne > 0) component.addWarning("WARNING(" + nw.ToString() + ") ERROR(" + ne.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            else component.addWarning("Controllo elementi di progetto superato");

            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;

            // Returns the component's message list, which this run filled after clearMessages.
            return component.messages;
		}
		[DisplayName("Punti luce")]
		[Description("Numero di punti luce")]
		[Category(catStatistiche)]
		public int PuntiLuce
		{
			// Each statistics getter recomputes the value from the component on every read, passes
			// it through setVarI under the property's name, and returns what that call gives back.
			get	{ return setVarI("PuntiLuce", component.getDataCount(csiIType.PuntoLuce)); }
		}
		[DisplayName("Cassette comando")]
		[Description("Numero di cassette comando")]
		[Category(catStatistiche)]
		public int CassetteComando
		{
			// This overload takes a filter expression on Tipo. The device counts below instead
			// pass the field name and value as separate arguments.
			get	{ return setVarI("CassetteComando", component.getDataCount(csiIType.Cassetta, "Tipo='Comando'")); }
		}
		[DisplayName("Cassette presa")]
		[Description("Numero di cassette presa")]
		[Category(catStatistiche)]
		public int CassettePresa
		{
			get	{ return setVarI("CassettePresa", component.getDataCount(csiIType.Cassetta, "Tipo='Prese'")); }
		}
		[DisplayName("Scatole di derivazione")]
		[Description("Numero di scatole di derivazione")]
		[Category(catStatistiche)]
		public int ScatoleDerivazione
		{
			get	{ return setVarI("ScatoleDerivazione", component.getDataCount(csiIType.Cassetta, "Tipo='Derivazione'")); }
		}
		[DisplayName("Quadri")]
		[Description("Numero di quadri")]
		[Category(catStatistiche)]
		public int Quadri
		{
			get	{ return setVarI("Quadri", component.getDataCount(csiIType.Quadro)); }
		}
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza delle diramazioni")]
        [Category(catStatistiche)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Diramazioni
        {
            get
            {
                double[] val = component.getStatisticData2(csiIType.Diramazione, "Lunghezza");
                // Uses element 1 of the statistics array for Lunghezza, divided by 100. For
                // example, val[1] = 2500 gives 25. A null array, or one with fewer than two
                // elements, yields 0 instead.
                if (!object.Equals(val, null) && val.Length > 1) return setVarD("Diramazioni", (double)(val[1] / 100));
                return setVarD("Diramazioni", 0D);
            }
        }
        [DisplayName("Dispositivi")]
        [Description("Numero di dispositivi")]
        [Category(catStatistiche)]
        public int Dispositivi
        {
            get { return setVarI("Dispositivi", component.getDataCount(csiIType.DispositivoElettrico)); }
        }
		[DisplayName("Interruttori di quadro")]
		[Description("Numero di interruttori di quadro")]
		[Category(catStatDispositivi)]
        public int InterruttoriQuadro
        {
            get { return setVarI("InterruttoriQuadro", component.getDataCount(csiIType.DispositivoElettrico, "Tipo", "Quadro-interruttore")); }
        }
        [DisplayName("Interruttori cassette")]
        [Description("Numero di interruttori nelle cassette")]
        [Category(catStatDispositivi)]
        public int InterruttoriCassette
        {
            get { return setVarI("InterruttoriCassette", component.getDataCount(csiIType.DispositivoElettrico, "Tipo", "Frutto-interruttore")); }
        }
		[DisplayName("Prese cassette")]
		[Description("Numero di prese nelle cassette")]
		[Category(catStatDispositivi)]
        public int PreseCassette
        {
            get { return setVarI("PreseCassette", component.getDataCount(csiIType.DispositivoElettrico, "Tipo", "Frutto-presa elettrica")); }
        }
		[DisplayName("Lampade")]
		[Description("Numero di corpi illuminanti")]
		[Category(catStatDispositivi)]
        public int Lampade
        {
            get { return setVarI("Lampade", component.getDataCount(csiIType.DispositivoElettrico, "Tipo", "Lampada")); }
        }
		[DisplayName("Morsetti")]
		[Description("Numero di morsetti")]
		[Category(catStatDispositivi)]
        public int Morsetti
        {
            get { return setVarI("Morsetti", component.getDataCount(csiIType.DispositivoElettrico, "Tipo", "Morsetto")); }
        }
        [DisplayName("Cavi")]
        [Description("Numero di cavi")]
        [Category(catStatistiche)]
        public int Cavi
        {
            get { return setVarI("Cavi", component.getDataCount(csiIType.Cavo)); }
        }
		[DisplayName("Circuiti")]
		[Description("Numero di circuiti")]
		[Category(catStatistiche)]
        public int Circuiti
        {
            get { return setVarI("Circuiti", component.getDataCount(csiIType.Circuito)); }
        }
        [Description("Verifica")]
        [Category(catVerifica)]
        public string Verifica
        {
            // Unlike the statistics properties, this getter only reads a stored value and computes
            // nothing.
            get { return getVarS("Verifica"); }
        }

        private static List<string> _listTree = new List<string>();
    }
    #endregion
}
