/*
 * Overrides three base-class hooks with fixed values; both constructors pass their arguments
 * straight to the base, so this class keeps no state of its own.
 */
using System.Drawing.Printing;
using System.Security.Cryptography;

namespace selbeZa
{
    public class csiProfilato : csiObject
    {
        
        public csiProfilato(csiComponent component) : base(component)
        { }

        public csiProfilato(csiComponent component, int index) : base(component, index)
        { }

        public override string objectName()
        {
            return "Profilato";
        }

        public override string objectListName()
        {
            return "Profilati";
        }

        public override int csiType()
        {
            // The enumeration member is cast to int because the override must return an integer
            // code.
            return csiGenericObjectType.csiTipoProfilato;
        }
    }
}
