/*
 * Represents a fireplace as a device and as a node of a plant network. It builds its tooltip and
 * its command list from its assigned typology. It checks the name on insert and edit. It reads the
 * hearth power and flue-gas temperature from the typology parameters. As a node it reports its
 * base point as position, has no next or previous element, and returns 0 for every plant property.
 */
using selneNor.core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace selneNor
{
    # region "csiCaminetto"
    /// <summary>
    /// Caminetto
    /// </summary>
    public class csiCaminetto : csiEnergyConversionDevice, ICsiNodoImpianto
    {
        private const string catScaricoFumi = "F) Scarico fumi";
        private const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";
        #region "Constructors"
        /// <summary>
        /// Builds the object without calling init; the other two constructors call it always or on
        /// request.
        /// </summary>
        public csiCaminetto(csiComponent component)
            : base(component)
        {

        }
        public csiCaminetto(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiCaminetto(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        #endregion
        #region "info"
        public override void init()
        {
            base.init();
        }
        #endregion
        #region "default value"
        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion
        #region "overrider"
        public override string objectName() { return "Caminetto"; }
        public override string objectListName() { return "Caminetti"; }
        public override int csiType() { return edscsiClasseImpianto.Caminetto; }
        public override string getLinkName()
        {
            return "Caminetto." + Nome;
        }
        public override int getIcon(int mode)
        {
            return 1089;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string ret = objectName() + "." + Nome;
            // Only draw mode 2 adds the elevation, formatted to at most two decimals: a Z of 3.456
            // gives " (Z=3.46 m)".
            if (mode.drawmode == 2) ret += " (Z=" + getZ().ToString("0.##") + " m)";
            // Reads the typology's Nome and Descrizione, so a typology must be assigned before a
            // tooltip is asked for.
            ret += "\r\n" + getTipologia().Nome + " (" + getTipologia().Descrizione + ")";
            return ret;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ret = base.getCommands();
            // The base class may return null, so an empty dictionary is used so that the Add below
            // works.
            if (object.Equals(ret, null)) ret = new Dictionary<string, csiActionCommand>();
            csiActionCommand act;
            csiTipologia tipo = getTipologia();
            // The "Parametri tipologia" command is added only when a typology exists. It opens the
            // typology's data dialog. Because Dictionary.Add throws on a duplicate key, the base
            // list must not already hold that title.
            if (!object.Equals(tipo, null))
            {
                act = new csiActionCommand(tipo.component, this);
                act.cmd = (int)csiCommands.lst_dlgdata;
                act.ot_type = edscsiClasseImpianto.Tipologia;
                act.objID = tipo.ID;
                act.icon = 1057;
                act.bDataEditView = true;
                act.bCADView = true;
                act.title = "Parametri tipologia";
                act.bMultipleAction = false;
                ret.Add(act.title, act);
            }
            return ret;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCaminetto tmp = (csiCaminetto)csiObj;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // In insert and edit modes only the name is checked: on insert a name already counted
            // for this type is rejected, and an empty name is rejected in either mode. Verify mode
            // is left to the base class.
            if (mode != checkMode.verify)
            {
                if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                return csiCheck.getTrue();
            }
            return base.getCheck(mode);
        }

        #endregion
        #region "ICsiNodoImpianto"
        /// <summary>
        /// Returns 0 for every property name, direction and end element.
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double attraversamento = 0;
            return attraversamento;
        }
        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }
        /// <summary>
        /// Virtual and null, so the fireplace ends a plant chain unless a subclass links it.
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        #endregion
        #region "Property"
        /// <summary>
        /// restituisce il valore della potenza al focolare
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [Description("Potenza al focolare"), Category("F) Scarico fumi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qf
        {
            // The typology's "Qf" parameter is passed through setVarD and that result is returned.
            // A missing typology makes this getter fail.
            get { return setVarD("Qf", getTipologia().getParameter("Qf")); }
        }
        /// <summary>
        /// restituisce il valore della temperatura di uscita dei fumi
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [Description("Temperatura di uscita dei fumi"), Category("F) Scarico fumi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tw
        {
            get { return setVarD("Tw", getTipologia().getParameter("Tw")); }
        }
        #endregion
        #region "Converternutped"
        /// <summary>
        /// converter per le stringhe
        /// </summary>
        class objStringConverter : StringConverter
        {
            /// <summary>
            /// Offers a closed drop-down list. Only a property named "Vano" gets values, taken from
            /// csiEdificio._ListofVani; any other property gets null.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Vano")) return new TypeConverter.StandardValuesCollection(csiEdificio._ListofVani);
                return null;
            }
        }
        #endregion
        public static string _current = "";
    }
    #endregion

}
