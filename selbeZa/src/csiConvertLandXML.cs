/*
 * Converter for LandXML files whose Import takes an object type and a file name and returns a
 * Boolean; when the file does not exist it returns false at once.
 */
namespace selbeZa
{
    using System;
    using System.IO;
    using System.Data.OleDb;

    using System.Xml.Serialization;
    using System.Xml.XPath;
    using System.Xml.Schema;
    using System.Xml.Xsl;

    #region csiConvertLandXML
    //===========================================
    // csiConvertLandXML
    //===========================================
    public class csiConvertLandXML : csiConvert
    {
        /// <summary>
        /// Hands the component to the csiConvert base, which exposes it to the import code.
        /// </summary>
        public csiConvertLandXML(csiComponent component) :
            base(component)
        { }

        //-----------------------------------------------------------------------
        public override Boolean Import(int ot_type, String filename)
        {
            if (!File.Exists(filename)) return false;

            return false;
        }
    } // endregion
    #endregion csiConvertLandXML
}
