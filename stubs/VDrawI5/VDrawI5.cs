// Stand-in for the COM type library VDrawI5 of the CAD control, which cannot be had here.
// AxVDrawLib5 and VDrawLib5 only pass these types along (parameters of events and
// properties) and call none of their members, so each is an opaque type with no members.
namespace VDrawI5
{
    public interface vdActions { }
    public interface vdCommand { }
    public interface vdDataObject { }
    public interface vdDocument { }
    public interface vdFigure { }
    public interface vdFigureMouseEventArgs { }
    public interface vdPalette { }
    public interface vdPrimary { }
    public interface vdRender { }
    public interface vdUtility { }
    public interface vdxyz { }
    public interface vdxyzlist { }

    public enum VdConstMouse { }
    public enum VdConstObjectType { }
    public enum VdConstOsnap { }
    public enum VdConstPenCaps { }
    public enum VdConstUCSIcon { }
    public enum VdDropEffect { }
}
