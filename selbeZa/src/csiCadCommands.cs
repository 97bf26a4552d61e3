/*
 * CAD sub-commands (csiActionCommand.cmd_cad) that the drawing commands of the linear elements hand to the
 * CAD view: edit the polyline, split it at a point. The numbers are those of the selneNor copy of the
 * multi-line representation ("Edita" 2, "Dividi" 5).
 */
namespace selbeZa
{
    public enum csiCadCommands
    {
        edit = 2,
        split = 5
    }
}
