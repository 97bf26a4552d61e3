using System;

namespace OpenVDF
{
    /// <summary>
    /// This is a list of predefined CODES.
    /// </summary>
    public enum ObjectCode
    {
        COD_ARC = 1,      /** Arc entity */
        COD_ATTRIBDEF = 2,/** Attribute definition */
        COD_BLOCK = 3,    /** Block entity */
        COD_CIRCLE = 4,   /** Circle entity */
        COD_INSERT = 5,   /** Insert Block entity */
        COD_LAYER = 6,    /** Layer entity */
        COD_LINE = 7,     /** Line entity */
        COD_POLYLINE = 8, /** PolyLine */
        COD_TEXT = 9,     /** Text Entity */
        COD_TEXTSTYLE = 10, /** TextStyle */
        COD_ELLIPSE = 11, /** Ellipse entity */
        COD_RECT = 12,    /** Rectangle entity */
        COD_IMAGE = 13,   /** Image entity */
        COD_DIMSTYLE = 14,/** Dimension style */
        COD_DIMENSION = 15,/** Dimension */
        COD_XPROPERTY = 16,/** User property class attached on an entity */
        COD_POINT = 17,    /** Point entity */
        COD_3DFACE = 18,   /** 3DFace */
        COD_POLYFACE = 19,  /** Polyface */
        COD_POLYHATCH = 20,   /** PolyHatch */
        COD_VIEWPORT = 21,   /** Viewport */
        COD_LAYOUT = 22,    /** Layout */

        /// <summary>
        /// This is the INSERT BLOCK attribute code.
        /// </summary>
        COD_ATTRIB = 2,

        /// <summary>
        /// The code for every unknown entity.
        /// </summary>
        COD_UNKNOWN = 100
    }
}
