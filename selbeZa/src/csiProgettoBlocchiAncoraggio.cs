namespace selbeZa
{
    /// <summary>
    /// Progetto dei blocchi di ancoraggio (tipo 5061, oggetto unico del modello): le verifiche dei blocchi (csiVerificaBloccoAncoraggio) lo prelevano in init.
    /// </summary>
    public class csiProgettoBlocchiAncoraggio : csiObject
    {
        public csiProgettoBlocchiAncoraggio(csiComponent component) : base(component, 0)
        {
        }

        public csiProgettoBlocchiAncoraggio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override string objectName()
        {
            return "ProgettoBlocchiAncoraggio";
        }

        public override int csiType()
        {
            return 5061;
        }

        public override bool isSingle()
        {
            return true;
        }
    }
}
