// Stand-in for the outside CAD engine (not the engine itself): VectorDraw.Generics.vdArray<T>,
// a plain growable list, as far as the parts that build on it use it.
using System.Collections.Generic;

namespace VectorDraw.Generics
{
    public class vdArray<T> : List<T>
    {
    }
}
