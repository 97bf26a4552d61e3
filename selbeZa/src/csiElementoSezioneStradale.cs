/*
 * Models one element of a road cross-section, keeping every value in the csiObject variable store
 * through getVarS/getVarD/setVar. Its type, coordinates, length, height, slope and geometry are
 * shown as property-grid properties, and Tipo is limited to a fixed dropdown list. Two getters
 * write as well as read: Direzione recomputes itself from the sign of X, and Geometria stores a
 * default 1000 x 1000 rectangle when none is saved. The static add method builds a complete
 * element in a fixed order: constructor (which runs init), data row, defaults, field values,
 * optional points, then registration with the component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace selbeZa
{
    #region csiObject Elemento Sezione Stradale

    /// <summary>
    /// selbeZa.csiObject
    /// </summary>
    public class csiElementoSezioneStradale : csiObject
    {
        #region Variabili statiche specifiche
        #region Tipo di sezione stradale

        /// <summary>
        /// Allowed Tipo values. The first entry is the fallback passed to the Tipo getter, and
        /// objStringConverter offers the whole array as the dropdown choices.
        /// </summary>
        public static string[] _ListofTipo = new string[] {
            "corsia",
            "banchina",
            "marciapiede",
            "cordolo",
            "cunetta",
            "canaletta",
            "muro",
            "scarpata"
        };

        #endregion

        #region Direzioni di sezione stradale
        /// <summary>
        /// Choices the converter offers for Direzione. The Direzione getter itself never reads this
        /// array; it picks one of these two strings from the sign of X.
        /// </summary>
        public static string[] _ListofDirezione = new string[] {
            "destra",
            "sinistra"
        };

        #endregion

        #region Punti 3d
        /// <summary>
        /// Holds the last array built by setGeomLine or setGeomRectangle. The Geometria getter
        /// returns loadCoords(0) and does not assign this field.
        /// </summary>
        public point3D[] coords;
        #endregion
        #region Links

        /// <summary>
        /// SezioneStradale
        /// </summary>
        public static string link_sezione = "";

        #endregion
        #endregion

        #region Costruttori

        /// <summary>
        /// Unlike the other two overloads, this one never runs init, so Link is not filled from
        /// link_sezione.
        /// </summary>
        public csiElementoSezioneStradale(csiComponent component)
            : base(component)
        {
        }
        public csiElementoSezioneStradale(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets the caller build the object first and run init later.
        /// </summary>
        public csiElementoSezioneStradale(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        #region Funzioni base

        public override void setDefault()
        {
            base.setDefault();

            // The next free "Pos" name for this csiType goes through Convert.ToInt16, so it must
            // be numeric and within 16-bit range or the conversion throws.
            Pos = Convert.ToInt16(component.getNextName(csiType(), "Pos", ""));
        }

        public override void init()
        {
            base.init();

            // Only an empty Link is replaced. link_sezione is a static shared by all instances, so
            // whatever value it holds when init runs becomes the default link.
            if (Link.Equals(""))
               Link = csiElementoSezioneStradale.link_sezione;
        }

        public override string objectName()
        {
            return "ElementoSezioneStradale"; // Nome
        }

        public override string objectListName()
        {
            return "ElementiSezioneStradale"; // Nome della Lista di questi oggetti
        }

        public override int csiType()
        {
            return 600; // Identificativo numerico
        }

        public override int getIcon(int mode)
        {
            return 1110; // Identificativo numerico dell'icona associata all'oggetto
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Reports a passing check for every checkMode.
            return csiCheck.getTrue();
        }

        public override Boolean isLogicPos()
        {
            return true;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Tooltip is Tipo followed by a line with L (Lunghezza) and H (Altezza).
            string sTooltip = Tipo;
            sTooltip += "\n\rL=" + ExtConvert.ToString(Lunghezza) + " H=" + ExtConvert.ToString(Altezza);
            return sTooltip;
        }

        public static csiElementoSezioneStradale add(csiComponent component,
                                             string Link,
                                             string Tipo,
                                             string Direzione,
                                             double X,
                                             double Y,
                                             double Lunghezza,
                                             double Pendenza,
                                             point3D[] points)
        {
            // Index 0 goes to the overload that runs init, so Link may first get link_sezione
            // before the explicit Link argument overwrites it below.
            csiElementoSezioneStradale newStr = new csiElementoSezioneStradale(component, 0);
            // The data row is created before setDefault and before the property setters that
            // follow.
            newStr.createDataRow();
            newStr.setDefault();

            newStr.Link = Link;
            newStr.Tipo = Tipo;
            newStr.X = X;
            newStr.Y = Y;
            newStr.Lunghezza = Lunghezza;
            newStr.Pendenza = Pendenza;
            // With null points no geometry is saved; the Geometria getter then substitutes the
            // default rectangle on first read.
            if (points != null)
                newStr.saveCoords(0, points);

            component.addNewObject(newStr);
            return newStr;
        }
        #endregion

        #region Comandi associati
        /// <summary>
        /// Only corsia, banchina and marciapiede get the "Strati" data-edit command. Every other
        /// Tipo returns an empty dictionary. cmd is Count + 1, which is 1 here because the
        /// dictionary is still empty.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dictActions = new Dictionary<string, csiActionCommand>();
            csiActionCommand action = null;
            if (Tipo.Equals("corsia") || Tipo.Equals("banchina") || Tipo.Equals("marciapiede"))
            {
                action = new csiActionCommand(component, this);
                action.bSend2obj = true;
                action.cmd = dictActions.Count + 1;
                action.title = "Strati";
                action.bDataEditView = true;
                action.icon = 390; // Tabella
                dictActions.Add(action.title, action);
            }
            return dictActions;
        }
        #endregion


        // EDPanel3D
        #region Edit Panel 3D
        public void setGeomLine(double x1, double y1, double x2, double y2)
        {
            // Replaces coords with a two-point segment and saves it as coordinate set 0.
            coords = new point3D[2];
            coords[0] = new point3D(x1, y1);
            coords[1] = new point3D(x2, y2);
            saveCoords(0, coords);
        }

        public void setGeomRectangle(double Lx, double Ly)
        {
            // Corners are listed in order from the origin: (0,0), (Lx,0), (Lx,Ly), (0,Ly). The
            // Geometria getter calls this with Lx = Ly = 1000.
            coords = new point3D[4];
            coords[0] = new point3D(0, 0, 0);
            coords[1] = new point3D(Lx, 0, 0);
            coords[2] = new point3D(Lx, Ly, 0);
            coords[3] = new point3D(0, Ly, 0);
            saveCoords(0, coords);
        }
        #endregion

        #region Variabili esposte

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // _ListofTipo[0] ("corsia") is passed to getCheckString as the default value.
            get { return getCheckString("Tipo", csiElementoSezioneStradale._ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [Description("Direzione")]
        [Category("A) Generale")]
        public string Direzione
        {
            // Read-only, computed from X on every read and written back with setVarS. For example,
            // X = -3.5 gives "sinistra", while X = 0 or any positive X gives "destra".
            get {
                if (X < 0)
                    return setVarS("Direzione", "sinistra");
                else
                    return setVarS("Direzione", "destra"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata X")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata Y")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'elemento")]
        [Category("A) Generale")]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza dell'elemento")]
        [Category("A) Generale")]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }

        [DisplayName("Pendenza")]
        [Description("Pendenza dell'elemento %")]
        [Category("A) Generale")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }

        /// <summary>
        /// Geometria della stazione
        /// </summary>
        [Editor(typeof(edsCoordsEditor), (typeof(UITypeEditor)))]
        [Extended(true)]
        [Description("Geometria")]
        [Category("D) Calcolo")]
        [Position(0, 1)]
        public point3D[] Geometria
        {
            get {
                String g = getVarS("Geometria");
                // A stored Geometria of "" or "0" counts as missing. Reading the property then
                // saves the 1000 x 1000 rectangle before loading, so a read can change stored
                // data.
                if(g.Equals("") || g.Equals("0"))
                {
                    setGeomRectangle(1000, 1000);
                }
                return loadCoords(0); }
            set { saveCoords(0, value); }
        }


        #endregion
        #region ObjectString Converter

        /// <summary>
        /// Marking the standard values as exclusive limits the property-grid dropdown to the listed
        /// strings. Property names other than Tipo and Direzione get null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiElementoSezioneStradale._ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Direzione"))
                    return new StandardValuesCollection(csiElementoSezioneStradale._ListofDirezione);
                else
                    return null;
            }
        }

        #endregion
    } // Fine csiElementoSezioneStradale

    #endregion
}
