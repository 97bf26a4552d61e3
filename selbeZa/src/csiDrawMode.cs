/*
 * Describes how an object is drawn in a CAD view: the target view, an integer draw mode, a view
 * mode with an optional name, child and container visibility flags, and further settings such as
 * quality mode and layout index. Constructors of increasing length assign what they are given and
 * reset the rest to fixed defaults. isLogic tests the draw mode against the csiDrawModeType
 * values, and getLinkView and getViewContext join the draw mode and view mode into dotted strings.
 * Many constant groups here share numeric values, so an int alone does not say which group it came
 * from.
 */
using System;
using System.Xml.Serialization;


namespace selbeZa
{
    public class csiDrawMode
    {
        public IEdsCADView cadView;

        public int drawmode;

        public int viewmode;
        public string viewmodeName;
        public bool bShowChildreen;
        public bool bShowContainer;
        public object viewObjectOptions;
        public csiRifInfo rif;
        public int qualitymode;
        public bool bOnlyModified;
        public int curLayOut;
        public csiObject parent;

        /// <summary>
        /// Field initializers run before every constructor body, including the parameterless one,
        /// so these strings start with these values whichever overload is used.
        /// </summary>
        public string tags = "";

        public string EsportaLayer = "Standard";
        public string tooltip = "";

        public bool bReference;
        public IEdsView associateView = null;
        public bool bSimulate;

        // modi di disegno (drawmode): 0 pianta, 1 3D, 2 prospetto, 3 sezione, 4 schema (vedi csiDrawModeType)
        public const int plannerMode = 0;
        public const int cameraMode = 1;
        public const int sectorMode = 3;
        public const int selectMode = 4;
        /// <summary>
        /// Values repeat across groups: plannerMode, modeTerritorio, _2D and cadM_Maschio are all
        /// 0. A stored int can match constants from several groups at once.
        /// </summary>
        public const int modeTerritorio = 0;
        public const int modeLocalization = 1;
        public const int modeObject = 2;
        public const int _2D = 0;
        public const int _3D = 1;
        public const int _Forest = 4;
        public const int _drPIANOSUPERIORE = 2;
        public const int dlgDraw = 3;
        public const int MODE_SCHEMA = 4;
        // viste del solaio: 0 maschio, 2 femmina (schema, sezione, diagrammi)
        public const int cadM_Maschio = 0;
        public const int cadM_Femmina = 2;
        public const int draw_2D = 2;

        public static class csidrawDrawMode
        {
            public const int csiDrawModeInsert2D = 0;
            public const int csiDrawModeInsert3D = 1;
            public const int csiDrawModePreview = 4;
        }

        public static class modes
        {
            public const int normal = 0;
        }

        public static class ViewMode
        {
            public const int DEFINITION = 0;
            public const int CONTOUR = 1;
            public const int INSPECTION = 2;
        }

        public enum tipo { CADVIEW2D = 0, CADVIEW3D = 2 }

        public enum _ENUMDrawMode { dmUniBim = 0, dm3D = 1, dmDistinta = 2 }

        // coordinate logiche (XLog, YLog) nello schema
        public bool isLogic()
        {
            // True only when drawmode equals 4, the csiDrawModeType schema value; MODE_SCHEMA and
            // selectMode also hold 4 and would match too.
            return drawmode == csiDrawModeType.drawmode_schema;
        }

        /// <summary>
        /// Leaves fields at their type defaults apart from the initialized strings, so viewmodeName
        /// stays null and bReference stays false, whereas every parameterized constructor sets
        /// bReference to true.
        /// </summary>
        public csiDrawMode() { }
        /// <summary>
        /// Each parameterized overload assigns its arguments and resets the remaining fields to the
        /// same defaults (viewmode 0, null options and rif, quality 0, bOnlyModified false, layout
        /// 0, bReference true). A new field that needs a default must be set in all five.
        /// </summary>
        public csiDrawMode(IEdsCADView cadView, int drawmode, bool bShowChildreen, bool bShowContainer )
        {            
            this.cadView = cadView;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            viewmode = 0;
            viewmodeName = "";
            viewObjectOptions = null;
            rif = null;
            qualitymode = 0;
            bOnlyModified = false;
            parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsCADView cadView, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName)
        {            
            this.cadView = cadView;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            viewObjectOptions = null;
            rif = null;
            qualitymode = 0;
            bOnlyModified = false;
            parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsCADView cadView, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions)
        {            
            this.cadView = cadView;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            this.viewObjectOptions = viewObjectOptions;
            rif = null;
            qualitymode = 0;
            bOnlyModified = false;
            parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsCADView cadView, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions, int qualitymode)
        {            
            this.cadView = cadView;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            this.viewObjectOptions = viewObjectOptions;
            rif = null;
            this.qualitymode = qualitymode;
            bOnlyModified = false;
            parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsCADView cadView, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions, int qualitymode, bool bOnlyModified)
        {            
            this.cadView = cadView;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            this.viewObjectOptions = viewObjectOptions;
            rif = null;
            this.qualitymode = qualitymode;
            this.bOnlyModified = bOnlyModified;
            parent = null;
            curLayOut = 0;
            bReference = true;
        }
        

        /// <summary>
        /// Two modes match when their views yield csiObjects that compare equal with == and their
        /// drawmode and viewmode match; viewmodeName, flags and options are ignored. This is a
        /// separate overload, not an override of Equals(object), so hash-based collections do not
        /// call it.
        /// </summary>
        public bool Equals(csiDrawMode m)
        {
            return (cadView.getCsiObject() == m.cadView.getCsiObject() && drawmode == m.drawmode && viewmode == m.viewmode);
        }

        public string getLinkView()
        {
            // The name suffix is added only when viewmode is nonzero and the name is non-empty:
            // drawmode 3, viewmode 2 and name "A" give "3.A", while viewmode 0 gives "3". The
            // viewmode test comes first, so a null name is not read when viewmode is 0.
            if (viewmode != 0 && !viewmodeName.Equals(""))
                return drawmode.ToString() + "." + viewmodeName;
            else
                return drawmode.ToString();
        }

        public string getViewContext()
        {
            // Always includes both numbers, so drawmode 1 and viewmode 2 give "1.2" even when no
            // view name is set.
            return drawmode.ToString() + "." + viewmode.ToString();
        }
    }    

    // tipi di disegno (csiDrawMode.drawmode) e nomi dei file di vista
    public static class csiDrawModeType
    {
        public const int drawmode_design = 0;
        public const int drawmode_3d = 1;
        public const int drawmode_prf = 2;
        public const int drawmode_sez = 3;
        public const int drawmode_schema = 4;
        public const int MODEL_SPACE = 0;
        public const int SAVE_GEOMETRY = 1;
    }

    public static class csiDrawModes
    {
        public const int CSV_2D_CAD = 0;
        public const int CSV_3D_CAD = 1;
    }
}
