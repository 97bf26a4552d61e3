/*
 * Identifies a selected object by type code and ID, with a display name and a numeric prog used
 * for sorting. One constructor parses the "type.id" link form and getLink produces it.
 * getCsiObject resolves the pair against a component, and CompareTo orders entries by ascending
 * prog.
 */
using System;

namespace selbeZa
{
    public class csiObjectInSelection : IComparable<csiObjectInSelection>
    {
        public string nome;
        public int ot_type;
        public int objID;
        public double prog;

        public csiObjectInSelection(string nome, int ot_type, int objID, double prog)
        {
            this.nome = nome;
            this.objID = objID;
            this.ot_type = ot_type;
            this.prog = prog;
        }


        public csiObjectInSelection(string nome, string link, double prog)
        {
            this.nome = nome;

            // "12.7" gives type 12 and ID 7. Any other number of parts leaves both at 0, and a
            // non-numeric part makes Convert.ToInt32 throw.
            string[] spl = link.Split('.');
            if(spl.Length == 2)
            {
                this.ot_type = Convert.ToInt32(spl[0]);
                this.objID = Convert.ToInt32(spl[1]);
            }
            
            this.prog = prog;
        }

        public override string ToString()
		{
            return nome;
		}

        public csiObject getCsiObject(csiComponent component)
        {
            csiObject obj = component.getObject(ot_type, "ID", objID.ToString());
            // When the component has no match, only type 208 gets a second lookup in cmpTipologie;
            // any other type returns null.
            if (Equals(obj, null))
                if(ot_type == 208 && !Equals(component.cmpTipologie, null))
				    obj = component.cmpTipologie.getObject(ot_type, "ID", objID.ToString());
            return obj;
        }

        public string getLink()
        {
            return ot_type.ToString() + "." + objID.ToString();
        }
        
        public int CompareTo(csiObjectInSelection other)
        {
            // Equal progs return 0, and so does a NaN prog, because both comparisons with NaN are
            // false.
            if (this.prog < other.prog) return -1;
            else if (this.prog > other.prog) return 1;
            else return 0;
        }
    }
}
