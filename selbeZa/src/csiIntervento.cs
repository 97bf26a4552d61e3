/*
 * Defines the single work record ("Intervento") and a string converter used by other classes in
 * the program. The record stores its parties (Committente, Progettista and other roles) as name
 * strings. It turns them back into csiAnagrafica objects through component lookups on the
 * "Nominativo" column. find() fills one of these fields by opening a selection list of the
 * registry and returning the chosen name. AcqNetStringConverter serves fixed drop-down lists to
 * several network classes, chosen by the owning type name and the property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using selbeZa.core;

namespace selbeZa
{
    public class csiIntervento : csiObject
    {
        const string catGenerale = "A) Generale";

        #region costruttore

        public csiIntervento(csiComponent component) : base(component, 0) { }

        public csiIntervento(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        #endregion

        public override string objectName()
        {
            return "Intervento";
        }

        public override int csiType()
        {
            return 606;
        }

        public override int getIcon(int mode)
        {
            return 1195;
        }

        /// <summary>
        /// Returning true marks this object type as single-instance for the framework.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // An empty dictionary means no menu commands for this object.
            return new Dictionary<string, csiActionCommand>();
        }

        public override object getObjectByName(string varname, string name)
        {
            // The five role names are resolved by Nominativo through the component; any other
            // variable name falls back to the base lookup. The same five names are listed in
            // find() below.
            if (varname.Equals("Committente") || varname.Equals("ResponsabileLavori") ||
                varname.Equals("Progettista") || varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
                return component.getAnagraficaByNominativo(name);
            else
                return base.getObjectByName(varname, name);
        }


        #region Property

        [Description("Titolo"), Category(catGenerale)]
        public string Titolo
        {
            get { return getVarS("Titolo"); }
            set { setVar("Titolo", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
        TypeConverter((typeof(edsMultilineStringConverter))),
        Description("Descrizione"), Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
        Description("Committente"), Category(catGenerale)]
        public csiAnagrafica Committente
        {
            // Only the name string is stored; each read does a fresh lookup of CSI_ANAGRAFICA by
            // "Nominativo", so renaming the person in the registry unlinks this field.
            get { return (csiAnagrafica) component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", getVarS("Committente")); }
            set { setVar("Committente", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
        Description("Progettista"), Category(catGenerale)]
        public csiAnagrafica Progettista
        {
            get { return (csiAnagrafica)component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", getVarS("Progettista")); }
            set { setVar("Progettista", value); }

        }


        #endregion

        #region find: supporta call-back per selezione da database

        /// <summary>
        /// Called when the user picks a value from the database for a field. For the five role
        /// fields it opens the registry list and returns the selected Nominativo, or "" when
        /// nothing is chosen; other fields keep the value passed in.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista") ||
                varname.Equals("ResponsabileLavori") || varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
            {
                csiAnagrafica ana = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"),
                    this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", true, component.getCmpArchivio("anagrafica"), false);
                // The static object.Equals accepts a null ana without throwing.
                if (!object.Equals(ana, null))
                    return ana.Nominativo;
                else
                    return "";
            }
            else
                return value;
        }

        #endregion


    }

    /// <summary>
    /// Matches on the owning type's name as a string, so renaming csiAcquedotto, csiPezzoSpeciale
    /// or csiGeneraAcquedotto stops their lists from appearing without any compile error.
    /// </summary>
    class AcqNetStringConverter : StringConverter
    {
        public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Tipo and Ambito come from static lists. Comune instead reads the "Nome" column of
            // "Comune" data through the edited object's component, which requires context.Instance
            // to be a csiObject.
            if (context.PropertyDescriptor.ComponentType.Name == "csiAcquedotto")
            {
                if (context.PropertyDescriptor.Name == "Tipo")
                    return new StandardValuesCollection(selbeZa.AcqNet._ListofTipo);
                else if (context.PropertyDescriptor.Name == "Ambito")
                    return new StandardValuesCollection(selbeZa.AcqNet._ListofAmbito);
                else if (context.PropertyDescriptor.Name == "Comune")
                    return new StandardValuesCollection(((csiObject)context.Instance).component.getDataColumnsValues("Comune", "Nome"));
            }
            else if (context.PropertyDescriptor.ComponentType.Name == "csiPezzoSpeciale")
            {
                if (context.PropertyDescriptor.Name == "Tipo")
                    return new StandardValuesCollection(csiPezzoSpeciale._ListofTipo);
            }
            else if (context.PropertyDescriptor.ComponentType.Name == "csiGeneraAcquedotto")
            {
                // All six conduit properties share one list of conduit types.
                if (context.PropertyDescriptor.Name == "TipoCondotta" || context.PropertyDescriptor.Name == "Condotta1" ||
                    context.PropertyDescriptor.Name == "Condotta2" || context.PropertyDescriptor.Name == "Condotta3" ||
                    context.PropertyDescriptor.Name == "Condotta4" || context.PropertyDescriptor.Name == "Condotta5")
                    return new StandardValuesCollection(csiGeneraAcquedotto._ListofTipoCondotta);
                else if (context.PropertyDescriptor.Name == "Posizione")
                    return new StandardValuesCollection(csiGeneraAcquedotto._ListofPosizione);
            }
            // Any type/property pair not matched above falls through to null, so no list is
            // offered.
            return null;
        }
    }

}
