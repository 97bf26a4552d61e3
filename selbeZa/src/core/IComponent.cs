namespace selbeZa.core
{
    // The project's own component interface: every part of csiComponent names it (core.IComponent); no caller uses a member through it.
    public interface IComponent
    {
    }
}
