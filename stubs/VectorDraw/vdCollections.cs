// Stand-in for the outside CAD engine (not the engine itself): the collections of
// VectorDraw.Professional.vdCollections that OpenVDF fills (entities, tables of blocks, text styles, images).
using VectorDraw.Generics;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdCollections
{
    public class vdEntities : vdArray<vdFigure>
    {
        public bool AddItem(vdFigure item) { Add(item); return true; }
    }

    public class vdPolyCurves : vdArray<vdCurves>
    {
        public bool AddItem(vdCurves item) { Add(item); return true; }
    }

    /// <summary>A table of named items.</summary>
    public abstract class vdTable<T> : vdArray<T> where T : class
    {
        protected abstract string NameOf(T item);

        public T FindName(string name)
        {
            foreach (T item in this)
                if (string.Equals(NameOf(item), name, System.StringComparison.OrdinalIgnoreCase)) return item;
            return default(T);
        }

        /// <summary>prefix followed by the first number that no item of the table is named with.</summary>
        public string getUniqueTableName(string prefix)
        {
            int i = 0;
            while (FindName(prefix + i) != null) i++;
            return prefix + i;
        }
    }

    public class vdBlocks : vdTable<vdBlock>
    {
        protected override string NameOf(vdBlock item) { return item.Name; }

        /// <summary>The block of that name, made and added when there is none yet.</summary>
        public vdBlock Add(string name)
        {
            vdBlock b = FindName(name);
            if (b == null) { b = new vdBlock(name); Add(b); }
            return b;
        }
    }

    public class vdTextstyles : vdTable<vdTextstyle>
    {
        protected override string NameOf(vdTextstyle item) { return item.Name; }

        /// <summary>The text style of that name, made and added when there is none yet.</summary>
        public vdTextstyle Add(string name)
        {
            vdTextstyle s = FindName(name);
            if (s == null) { s = new vdTextstyle(name); Add(s); }
            return s;
        }
    }

    public class vdImages : vdTable<vdImageDef>
    {
        protected override string NameOf(vdImageDef item) { return item.Name; }

        public bool AddItem(vdImageDef item) { Add(item); return true; }
    }
}
