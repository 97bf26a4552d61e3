/*
 * A relation between two object types that the component registers (csiObject.getRelationShips):
 * the objects of ot_exttype refer, through their variable varname_exttype, to the object of ot_type
 * named by its variable varname_type.
 */
namespace selbeZa
{
    public class csiObjectRelationShip
    {
        public int ot_type;
        public int ot_exttype;
        public string varname_type;
        public string varname_exttype;

        public csiObjectRelationShip(int ot_type, int ot_exttype, string varname_type, string varname_exttype)
        {
            this.ot_type = ot_type;
            this.ot_exttype = ot_exttype;
            this.varname_type = varname_type;
            this.varname_exttype = varname_exttype;
        }
    }
}
