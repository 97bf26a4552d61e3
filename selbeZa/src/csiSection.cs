/*
 * Base of the sections (a line X,Y-X2,Y2 cut through the model, rotated by rotZ): a csiProduct that
 * groups the elements it crosses. The elements are kept in the "Elementi" variable as
 * "type.ID;type.ID;..." in their order along the section; getFilter gives the types a section takes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSection : csiProduct, IGroup
    {
        public csiSection(csiComponent component) : base(component)
        {
        }

        public csiSection(csiComponent component, int index) : base(component, index)
        {
        }

        [Category("B) Posizione")]
        [Description("Rotazione della sezione (gradi)")]
        public double rotZ
        {
            get { return getVarD("rotZ"); }
            set { setVar("rotZ", value); }
        }

        /// <summary>
        /// elementi sezionati, nel loro ordine lungo la sezione
        /// </summary>
        [Browsable(false)]
        public csiObjectInSelection[] Elementi
        {
            get { return getElements(); }
            set { saveElements(value); }
        }

        /// <summary>
        /// tipi di elemento che la sezione accetta (vuota: tutti)
        /// </summary>
        public virtual List<int> getFilter()
        {
            // An empty list means no filter, so saveElements keeps every type; subclasses override
            // this to restrict what a section stores.
            return new List<int>();
        }

        #region IGroup
        public virtual csiObjectInSelection[] getElements()
        {
            List<csiObjectInSelection> list = new List<csiObjectInSelection>();
            // Empty entries are dropped, so an empty variable or a trailing ';' yields no element.
            // Each link's position in the string becomes its index.
            string[] links = getVarS("Elementi").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < links.Length; i++)
            {
                csiObjectInSelection ois = new csiObjectInSelection("", links[i], i);
                csiObject obj = ois.getCsiObject(component);
                // Links that no longer resolve are left out of the result. They stay in the stored
                // string only until the next remove, up or down, because those calls rewrite it
                // from this filtered list.
                if (Object.Equals(obj, null)) continue;
                ois.nome = obj.getName();
                list.Add(ois);
            }
            return list.ToArray();
        }

        public virtual void setElements(string selection)
        {
            setVar("Elementi", selection);
        }

        public virtual void saveElements(csiObjectInSelection[] list)
        {
            List<int> filter = getFilter();
            List<string> links = new List<string>();
            // Entries whose type is not in a non-empty filter are dropped silently.
            foreach (csiObjectInSelection ois in list)
                if (filter.Count == 0 || filter.Contains(ois.ot_type))
                    links.Add(ois.getLink());
            setElements(string.Join(";", links.ToArray()));
        }

        public virtual bool remove(int c)
        {
            List<csiObjectInSelection> list = new List<csiObjectInSelection>(getElements());
            // c is a 1-based position in the resolved list; a position out of range returns false
            // and leaves the stored string unchanged.
            if (c < 1 || c > list.Count) return false;
            list.RemoveAt(c - 1);
            saveElements(list.ToArray());
            return true;
        }

        public virtual bool up(int c)
        {
            List<csiObjectInSelection> list = new List<csiObjectInSelection>(getElements());
            // Swaps position c with the one before it, so for A;B;C, up(3) gives A;C;B; the first
            // element cannot move up.
            if (c < 2 || c > list.Count) return false;
            csiObjectInSelection o = list[c - 1];
            list[c - 1] = list[c - 2];
            list[c - 2] = o;
            saveElements(list.ToArray());
            return true;
        }

        public virtual bool down(int c)
        {
            List<csiObjectInSelection> list = new List<csiObjectInSelection>(getElements());
            // Swaps position c with the one after it, so down(1) on A;B;C gives B;A;C; the last
            // element cannot move down.
            if (c < 1 || c >= list.Count) return false;
            csiObjectInSelection o = list[c - 1];
            list[c - 1] = list[c];
            list[c] = o;
            saveElements(list.ToArray());
            return true;
        }
        #endregion
    }
}
