/*
 * Exposes one group-of-elements record as typed properties for a property editor. Each property
 * reads and writes a named variable through the base csiObject accessors. The constructors pass
 * the component and an index to the base. objectName, objectListName and csiType return fixed
 * values.
 */
using System;
namespace selbeZa
{
    public class csiGruppoElementi : csiObject
    {
        /// <summary>
        /// With no index given, index 0 is passed to the base.
        /// </summary>
        public csiGruppoElementi(csiComponent component) : base(component, 0)
        {
        }

        public csiGruppoElementi(csiComponent component, int index) : base(component, index)
        {
        }

        public csiGruppoElementi(csiComponent component, int index, bool bInit) : base(component, index)
        {
                         // Only this constructor can call init, and only when bInit is true.
                         if (bInit) init();
        }

        public override string objectName()
        {
                                           return "GruppoElementi";
        }

        public override string objectListName()
        {
                                           return "GruppiElementi";
        }

        public override int csiType()
        {
			return 216;				
        }

            
			[System.ComponentModel.Description("Nome")]
			[System.ComponentModel.Category("A) Generale")]	
		public String Nome
		{
			get 
			{
				// The getter and setter must use the same key string, or they would reach
				// different variables.
				return getVarS("Nome");
			}
			set
			{
				this.setVar("Nome", value);
			}
		}
            
			[System.ComponentModel.Description("Descrizione")]
			[System.ComponentModel.Category("A) Generale")]	
		public String Descrizione
		{
			get 
			{
				return getVarS("Descrizione");
			}
			set
			{
				this.setVar("Descrizione", value);
			}
		}
            
			[System.ComponentModel.Description("Criteri")]
			[System.ComponentModel.Category("A) Generale")]	
		public String Criteri
		{
			get 
			{
				return getVarS("Criteri");
			}
			set
			{
				this.setVar("Criteri", value);
			}
		}
            
			[System.ComponentModel.Description("Vero se il gruppo viene aggiornato automaticamente in base ai criteri di selezione")]
			[System.ComponentModel.Category("A) Generale")]	
        [System.ComponentModel.TypeConverterAttribute(typeof(edsBooleanConverter))]
        
		public Boolean Automatico
		{
			get 
			{
				// Unlike the string properties, this reads through getVarB and casts the result to
				// Boolean.
				return getVarB("Automatico");
			}
			set
			{
				this.setVar("Automatico", value);
			}
		}
            
}
}
