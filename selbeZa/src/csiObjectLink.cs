/*
 * Represents a reference to an object as a type code and an ID, written as the text "type.ID" with
 * an optional third dot part kept in pos. Instances parse and format that text, and they resolve
 * it through a csiComponent by looking up the ID property. Static helpers join and split
 * ';'-separated lists and pull single parts out of a link string. Resolution by name instead maps
 * the first part to a type through getCsiTypeByName and searches that type's key property.
 */
namespace selbeZa
{
    public class csiObjectLink
    {
        public int ot_type;
        public int objID;
        public string pos = "";

        public csiObjectLink(int ot_type, int objID)
        {
            this.ot_type = ot_type;
            this.objID = objID;
        }
        /// <summary>
        /// Text with fewer than two dot parts leaves ot_type and objID at 0, and non-numeric parts
        /// make Convert.ToInt32 throw a FormatException. Example: "12.345.A" gives ot_type 12,
        /// objID 345 and pos "A".
        /// </summary>
        public csiObjectLink(string link)
        {
            char[] sep = new char[] { '.' };
            string[] ss = link.Split(sep);
            if (ss.Length >= 2)
            {
                ot_type = System.Convert.ToInt32(ss[0]);
                objID = System.Convert.ToInt32(ss[1]);
            }
            if (ss.Length > 2)
                pos = ss[2];
        }
        public csiObjectLink(csiObject obj)
        {
            ot_type = obj.csiType();
            objID = obj.ID;
        }
        /// <summary>
        /// pos is not written back, so "12.345.A" parses and then prints as "12.345".
        /// </summary>
        public override string ToString()
        {
            return ot_type.ToString() + "." + objID.ToString();
        }

        public csiObject getCsiObject(csiComponent component)
        {
            return component.getObject(ot_type, "ID", objID.ToString());
        }
        public string getLink()
        {
            return ot_type.ToString() + "." + objID.ToString();
        }

        public static string getLinks(csiObjectLink[] links)
        {
            string s = "";
            // Separators go only between entries, so two links give "3.7;4.9" and an empty array
            // gives an empty string.
            for (int i = 1; i <= links.Length; i++)
            {
                s += links[i - 1].getLink();
                if (i < links.Length)
                    s += ";";
            }
            return s;
        }
        public static csiObjectLink[] getLinks(string slinks)
        {
            if (Equals(slinks, null))
                return null;

            // An empty string still yields one entry, whose type and ID stay 0.
            string[] ss = slinks.Split(new char[] { ';' });
            csiObjectLink[] ssal = new csiObjectLink[ss.Length];
            for (int i = 1; i <= ss.Length; i++)
                ssal[i - 1] = new csiObjectLink(ss[i - 1]);
            return ssal;
        }
        public static csiObject getCsiObject(csiComponent component, string link)
        {
            // Splitting on both '.' and ';' means only the first link of a list is used:
            // "5.12;5.13" resolves type 5, ID 12.
            char[] sep = new char[] { '.', ';' };
            string[] ss = link.Split(sep);
            if (ss.Length >= 2)
            {
                int ot_type = System.Convert.ToInt32(ss[0]);
                int objid = System.Convert.ToInt32(ss[1]);
                return component.getObject(ot_type, "ID", objid.ToString());
            }
            else
                return null;
        }
        public static csiObject getCsiObjectByName(csiComponent component, string link)
        {
            char[] sep = new char[] { '.', ';' };
            string[] ss = link.Split(sep);
            if (ss.Length >= 2)
            {
                int ot_type = component.getCsiTypeByName(ss[0]);
                if (ot_type == 0)
                    return null;
                string value = ss[1];
                // A third part is joined back with a dot, so a key value containing one dot
                // survives: "Trave.T1.2" searches the key for "T1.2".
                if (ss.Length == 3)
                    value += "." + ss[2];
                string key = component.getObject(ot_type).getPropKeyName();

                return component.getObject(ot_type, key, value);
            }
            else
                return null;
        }
        public static csiObject getCsiObjectByKeyName(csiComponent component, string link)
        {
            char[] sep = new char[] { '.', ';' };
            string[] ss = link.Split(sep);
            if (ss.Length >= 2)
            {
                int ot_type = component.getCsiTypeByName(ss[0]);
                if (ot_type == 0)
                    return null;
                // Unlike getCsiObjectByName, this method ignores any part after the second.
                string key = component.getObject(ot_type).getPropKeyName();
                string value = ss[1];

                return component.getObject(ot_type, key, value);
            }
            else
                return null;
        }

        /// <summary>
        /// Returns the 1-based position of the first object whose variable equals VarValue, so 0
        /// means no match. Each entry is resolved through the component on every pass.
        /// </summary>
        public static int find(csiComponent component, csiObjectLink[] list, string VarName, string VarValue)
        {
            for (int i = 1; i <= list.Length; i++)
            {
                csiObject obj = list[i - 1].getCsiObject(component);
                if (obj.getVarS(VarName).Equals(VarValue))
                    return i;
            }
            return 0;
        }
        public static string getPos(csiComponent component, string link)
        {
            string[] ss = link.Split(new char[] { '.' });
            if (ss.Length >= 3)
                return ss[2];
            else
                return "";
        }
        public static string getVar(csiComponent component, string link)
        {
            string[] ss = link.Split(new char[] { '.' });
            if (ss.Length >= 3)
                return ss[2];
            else
                return "";
        }

        /// <summary>
        /// Resolves only the first link in the string and does nothing when no object is found.
        /// </summary>
        public static void sendUpdateCmd(object sender, csiComponent component, string link)
        {
            csiObject obj = getCsiObject(component, link);
            if (!Equals(obj, null))
                obj.ExecuteAction(sender, 0xAC, 0, 0, "");
        }
        /// <summary>
        /// Returns 0 for text with fewer than two dot parts, the same value an unlinked reference
        /// holds.
        /// </summary>
        public static int getType(string link)
        {
            string[] ss = link.Split(new char[] { '.' });
            if (ss.Length >= 2)
                return System.Convert.ToInt32(ss[0]);
            else
                return 0;
        }
        public static int getObjID(string link)
        {
            string[] ss = link.Split(new char[] { '.' });
            if (ss.Length >= 2)
                return System.Convert.ToInt32(ss[1]);
            else
                return 0;
        }
    }
}
