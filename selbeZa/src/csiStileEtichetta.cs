/*
 * Defines a label-style record whose values (name, description, target element, view, type, X/Y
 * offsets, text scale and colour) are read and written through getVar/setVar on the underlying
 * data row. The choices for Elemento, Tipo and Vista come from three static arrays that the nested
 * converter offers as fixed drop-down lists; init refreshes the Elemento list from the component.
 * The static add method builds a style in a fixed order: create the row, apply defaults, set name,
 * description and element, then register it with the component. Changes to Descrizione and Colore
 * trigger updateStile, and changes to ScalaTesto trigger redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiStileEtichetta : csiObject	{

		/// <summary>
		/// Nome
		/// </summary>
		[Description("Nome")]
		[Category("A) Generale")]
		[Position(1, 1, 0)]
		public string Nome
		{
			get { return getVarS("Nome"); }
			set { setVar("Nome", value); }
		}

		/// <summary>
		/// Elemento applicabile
		/// </summary>
		[DisplayName("Applicato a")]
		[Description("Definisce il tipo di elemento a cui è applicabile lo stile")]
		[Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
		public string Elemento
		{
			// The first entry of the matching static list is passed to getCheckString as the
			// fallback value; Vista and Tipo do the same with their own lists.
			get { return getCheckString("Elemento", _ListofElementiEtichetta[0]); }
			set { setVar("Elemento", value); }
		}

		/// <summary>
		/// Vista applicabile
		/// </summary>
		[DisplayName("Visualizzabile su")]
		[Description("Definisce il tipo vista")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Vista
		{
			get { return getCheckString("Vista", _ListofTipoVista[0]); }
			set { setVar("Vista", value); }
		}

		/// <summary>
		/// Tipo
		/// </summary>
		[Description("Tipo")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{
			get { return getCheckString("Tipo", _ListofTipo[0]); }
			set { setVar("Tipo", value); }
		}

		/// <summary>
		/// Descrizione
		/// </summary>
		[Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			// Refreshes the drawn styles after the text is stored, so the new description shows
			// without a separate redraw call.
			set { setVar("Descrizione", value); updateStile(); }
		}

		/// <summary>
		/// Distanza X da punto di inserimento
		/// </summary>
		[DisplayName("Distanza X")]
		[Description("Distanza in orizzontale tra il punto base dell'elemento e l'etichetta\nValore di default per la generazione")]
		[Category("A) Generale")]
		public double DistanzaX
		{
			get { return getVarD("DistanzaX"); }
			set { setVar("DistanzaX", value); }
		}

		/// <summary>
		/// Distanza Y da punto di inserimento
		/// </summary>
		[DisplayName("Distanza Y")]
		[Description("Distanza in verticale tra il punto base dell'elemento e l'etichetta\nValore di default per la generazione")]
		[Category("A) Generale")]
		public double DistanzaY
		{
			get { return getVarD("DistanzaY"); }
			set { setVar("DistanzaY", value); }
		}

		/// <summary>
		/// Ottiene o imposta la scala dell'altezza testo
		/// </summary>
		[DisplayName("Scala testo")]
		[Description("Scala testo 0=default")]
		[Category("A) Generale")]
		public double ScalaTesto
		{
			get { return getVarD("ScalaTesto"); }
			set { setVar("ScalaTesto", value); redraw(); }
		}

		/// <summary>
		/// Ottiene o imposta il colore dell'etichetta
		/// </summary>
		[Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("A) Generale")]
		[Description("Colore")]
		public csiColor Colore
		{
			// The colour is kept as the string form of csiColor and rebuilt on every read, so each
			// get returns a new csiColor instance.
			get { return new csiColor(getVarS("Colore")); }
			set { setVar("Colore", value.ToString()); updateStile(); }
		}

		/// <summary>
		/// This constructor skips init, so the Elemento list is not refreshed; add relies on it and
		/// calls createDataRow and setDefault itself.
		/// </summary>
		public csiStileEtichetta(csiComponent component) : base(component, 0)
		{
		}

		public csiStileEtichetta(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiStileEtichetta(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit) init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// Copies every field from the object that component.getObject returns for this type
			// code; copyFrom casts it, so that object must be a csiStileEtichetta.
			copyFrom(component.getObject(csiType()));
		}

		public override void init()
		{
			base.init();
			// Replaces the shared static list, so every instance and the drop-down converter see
			// the element names from the latest init call.
			_ListofElementiEtichetta = component.checkElementiEtichetta();
		}


		public override string ToString()
		{
			return Nome + ": " + Descrizione;
		}

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}

		public override bool canSaveExternalData(int mode)
		{
			return true;
		}

        /// <summary>
        /// Static arrays shared by all instances; element [0] of each serves as the fallback passed
        /// to getCheckString by the matching getter.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Puntuale", "Lineare" };
        public static string[] _ListofTipoVista = new string[] { "Schema", "Pianta", "Profilo", "Sezione", "3D" };
        public static string[] _ListofElementiEtichetta = new string[] { "(non assegnato)" };

		public override string objectName()
		{
			return "StileEtichetta";
		}

		public override string objectListName()
		{
			return "StiliEtichette";
		}

		public override int csiType()
		{
			return 259;
        }

        public override int getIcon(int mode)
        {
            return 1062;
        }
		public override string getPropKeyName()
		{
			return "Nome";
		}

		public override string[] getHideProperties()
		{
			// Returns the base list unchanged in a new array, so this class hides nothing extra.
			List<string> ss = new List<string>(base.getHideProperties());
			return ss.ToArray();
		}
        public override void copyFrom(csiObject csiObj)
        {
            csiStileEtichetta pt = (csiStileEtichetta)csiObj;
            // Nome is copied first because the Descrizione and Colore setters call updateStile,
            // which redraws by Nome; with the old name still in place that redraw would target the
            // wrong style.
            Nome = pt.Nome;
            Descrizione = pt.Descrizione;
            Elemento = pt.Elemento;
            DistanzaX = pt.DistanzaX;
            DistanzaY = pt.DistanzaY;
            Colore = pt.Colore;
            ScalaTesto = pt.ScalaTesto;
            Tipo = pt.Tipo;
            Vista = pt.Vista;
        }

        
        public static csiStileEtichetta add(csiComponent component, string Name, string Descrizione, string Elemento)
		{
			csiStileEtichetta pt = new csiStileEtichetta(component);
			pt.createDataRow();
			pt.setDefault();
			// The requested name is applied only when no object of this type already uses it;
			// otherwise the name set by setDefault stays.
			if (Object.Equals(component.getObject(pt.csiType(), "Nome", Name), null))
                pt.Nome = Name;
			pt.Descrizione = Descrizione;
			pt.Elemento = Elemento;
            component.addNewObject(pt);
			return pt;
		}
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }

		public override csiCheck getCheck(checkMode mode)
		{
			// A name that is already in use is rejected only in insert mode, while an empty name
			// is rejected in every mode.
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
			return csiCheck.getTrue();
		}
        public void updateStile()
        {
            // Asks the component to redraw objects of type code 260 that refer to this style by
            // Nome.
            component.redrawStile(new int[] { 260 }, Nome);
        }
   
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Picks the exclusive list by the name of the edited property; any other property
                // gets null, meaning no standard values.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new StandardValuesCollection(_ListofElementiEtichetta);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Vista"))
                    return new StandardValuesCollection(_ListofTipoVista);
                return null;
            }
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command key is looked up, but control always passes to the base implementation,
            // because getCommands returns an empty dictionary.
            string action_name = component.getCommandKey(this.getCommands(), action);
            
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
