/*
 * Holds compile-time version strings and fixed identifier strings; four string parts are joined
 * with dots into full version numbers, so editing one part changes every value built from it.
 */
namespace vdVersionInfo
{
    static class Constants
    {
        /// <summary>
        /// Major is used only by Standard; Converter4 and build reuse Minor and the revision parts.
        /// </summary>
        const string Major = "9";
        const string Minor = "9002";

        const string RevisionMajor = "1";
        const string RevisionBuild = "0";


        /// <summary>
        /// Joins the parts in order, giving "9.9002.1.0" with the values above.
        /// </summary>
        internal const string Standard = Major + "." + Minor + "." + RevisionMajor + "." + RevisionBuild;
        /// <summary>
        /// Keeps Standard's last three parts but fixes the first to 4, giving "4.9002.1.0".
        /// </summary>
        internal const string Converter4 = "4" + "." + Minor + "." + RevisionMajor + "." + RevisionBuild;

        /// <summary>
        /// Equals Minor alone, "9002", not a full dotted version.
        /// </summary>
        internal const string build = Minor;
        internal const string VDFRAMECONTROL_WRAPPER = @"_vdFrameComWrapper (9.x)";
        internal const string VDGRIDCONTROL_WRAPPER = @"_vdGripComWrapper (9.x)";
        internal const string VDPROCONTROL_WRAPPER = @"_vdProComWrapper (9.x)";
        internal const string VDCOMMANDLINECONTROL_WRAPPER = @"VectorDraw CommandLine Control (9.x)";
        internal const string VDRAWCOMPONENTS = @"VectorDraw Components (9.x)";

        /// <summary>
        /// These literals are not built from the version parts, so changing the version leaves them
        /// unchanged.
        /// </summary>
        internal const string GUID_VECTRODRAW_ACTIONS_LIB = "963BC29C-6F91-433a-88ED-59F08D1C7141";
        internal const string GUID_VECTRODRAW_GEOMETRY_LIB = "97F70494-3355-4d25-8A9B-26E5CD846E50";
        internal const string GUID_VECTRODRAW_RENDER_LIB = "977F5B5D-8198-4f41-B2CB-25B742DF61ED";
        internal const string GUID_VECTRODRAW_SERIALIZE_LIB = "729F1920-2308-4618-BB59-AA1B14342BE3";
        internal const string GUID_VECTRODRAW_PROFESSIONAL_LIB = "CFF8A530-61BE-4416-8EB3-047160921536";
        internal const string GUID_VECTRODRAW_VDRAWPRO5_LIB = "A30F13D7-6CF3-4a55-B871-C5450A3EB5AE";
        internal const string GUID_VECTRODRAW_VDPROCONTROL_LIB = "9999A075-5AF6-4E1C-8942-FBF0FFFEC282";
        internal const string GUID_VECTRODRAW_VDCOMMANDLINE_LIB = "bc0af5af-4600-4e90-910c-adda88e55613";
        internal const string GUID_VECTRODRAW_VDSCROLLABLE_LIB = "146d8567-ab40-4a82-8fbb-ac2e92448ff5";
        internal const string GUID_VECTRODRAW_VDROPERTYGRID_LIB = "3aeb0489-57c7-44ca-8728-1b0e590a7cad";
        internal const string GUID_VECTRODRAW_VDRAY_LIB = "88f8ac51-c77d-43f0-a815-df89f35962fb";
    }
}
