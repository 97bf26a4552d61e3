using System.Collections.Generic;

namespace selbeZa
{
    public interface IZenlelixViewObject
    {
        List<string> getViewMode(int drawmode);
        bool includiInTavola();
    }
}
