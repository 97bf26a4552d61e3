/*
 * Object that lists its view modes for a draw mode and tells whether it belongs in the tavola.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public interface ICsiViewObject
    {
        List<string> getViewMode(int drawmode);
        bool includiInTavola();
    }
}
