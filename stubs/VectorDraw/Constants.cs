// Stand-in for the outside CAD engine (not the engine itself): the enums of VectorDraw.Professional.Constants
// that OpenVDF uses.
namespace VectorDraw.Professional.Constants
{
    public enum VdConstFill { VdFillModeNone = 0, VdFillModeSolid = 1, VdFillModeImage = 2 }

    public enum VdConstPlineFlag { PlFlagOPEN = 0, PlFlagCLOSE = 1 }

    /// <summary>Horizontal text alignment; the values follow the GDI text-align bits the caller masks.</summary>
    public enum VdConstHorJust { VdTextHorLeft = 0, VdTextHorRight = 2, VdTextHorCenter = 6 }

    /// <summary>Vertical text alignment; the values follow the GDI text-align bits the caller masks.</summary>
    public enum VdConstVerJust { VdTextVerTop = 0, VdTextVerBottom = 8, VdTextVerBaseLine = 24 }

    /// <summary>Image display flags (bit set).</summary>
    public enum VdConstImg { }
}
