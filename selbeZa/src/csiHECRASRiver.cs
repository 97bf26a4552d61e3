/*
 * A river record keeps its only value, Name, in a data row of the owning component. The static add
 * method creates the row, applies defaults, sets the name and registers the object. getCheck
 * validates a candidate, while copyFrom and ToString work through Name alone.
 */
namespace selbeZa
{
    using System;

    public class csiHECRASRiver : csiObject
    {
        public csiHECRASRiver(csiComponent component) : base(component, 0)
        {
        }

        public csiHECRASRiver(csiComponent component, int index) : base(component, index)
        {
        }

        public csiHECRASRiver(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "HECRASRiver";
        }

        public override string objectListName()
        {
            return "csiHECRASRivers";
        }

        public override int csiType()
        {
            return 0x4B4;
        }

        public override string getPropKeyName()
        {
            return "Name";
        }

        public override int getIcon(int mode)
        {
            return 0x40D;
        }

        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws InvalidCastException when csiObj is not a csiHECRASRiver.
            csiHECRASRiver river = (csiHECRASRiver)csiObj;
            this.Name = river.Name;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Only insert mode counts existing rows with this name; every mode rejects an empty
            // name.
            if ((mode == csiObject.checkMode.insert) && (component.getDataCount(csiType(), "Name", Name) > 0))
                return csiCheck.getFalse("Name already exists");
            else if (Name.Equals(""))
                return csiCheck.getFalse("Name non valid");
            else 
                return csiCheck.getTrue();
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// add never calls getCheck, so its name is not validated here.
        /// </summary>
        public static csiHECRASRiver add(csiComponent component, string Name)
        {
            csiHECRASRiver river = new csiHECRASRiver(component);
            river.createDataRow();
            river.setDefault();
            // Name is assigned after setDefault, so the object carries this name when addNewObject
            // receives it.
            river.Name = Name;
            component.addNewObject(river);
            return river;
        }

        [System.ComponentModel.Description("Name")]
        public string Name
        {
            get
            {
                // "Name" is the same key that getPropKeyName reports and that getCheck counts.
                return this.getVarS("Name");
            }
            set
            {
                this.setVar("Name", value);
            }
        }
    }
}
