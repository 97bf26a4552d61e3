using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
    public class zenlelixIntervento : zenlelixObject
    {
        const string catGenerale = "A) Generale";

        #region costruttore

        public zenlelixIntervento(zenlelixComponent component) : base(component, 0) { }

        public zenlelixIntervento(zenlelixComponent component, int index) : base(component, index) { init(); }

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

        public override int zenlelixType()
        {
            return 606;
        }

        public override int getIcon(int mode)
        {
            return 1195;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> liAc = new Dictionary<string, zenlelixActionCommand>();

            return liAc;
        }

        public override object getObjectByName(string varname, string name)
        {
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

        [Editor(typeof(pellelixTextEditor), typeof(UITypeEditor)),
        TypeConverter((typeof(pellelixMultilineStringConverter))),
        Description("Descrizione"), Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Editor(typeof(pellelixFindObjectEditor), typeof(UITypeEditor)),
        Description("Committente"), Category(catGenerale)]
        public zenlelixAnagrafica Committente
        {
            get { return (zenlelixAnagrafica) component.getObject(100, "Nominativo", getVarS("Committente")); }
            set { setVar("Committente", value); }
        }

        [Editor(typeof(pellelixFindObjectEditor), typeof(UITypeEditor)),
        Description("Progettista"), Category(catGenerale)]
        public zenlelixAnagrafica Progettista
        {
            get { return (zenlelixAnagrafica)component.getObject(100, "Nominativo", getVarS("Progettista")); }
            set { setVar("Progettista", value); }

        }


        #endregion

        #region find: supporta call-back per selezione da database

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista") ||
                varname.Equals("ResponsabileLavori") || varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
            {
                zenlelixAnagrafica ana = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"),
                    this, "Seleziona da lista anagrafica", 100, "", true, component.getCmpArchivio("anagrafica"), false);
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
            if (context.PropertyDescriptor.ComponentType.Name == "zenlelixAcquedotto")
            {
                if (context.PropertyDescriptor.Name == "Tipo")
                    return new StandardValuesCollection(selviRen.AcqNet._ListofTipo);
                else if (context.PropertyDescriptor.Name == "Ambito")
                    return new StandardValuesCollection(selviRen.AcqNet._ListofAmbito);
                else if (context.PropertyDescriptor.Name == "Comune")
                    return new StandardValuesCollection(((zenlelixObject)context.Instance).component.getDataColumnsValues("Comune", "Nome"));
            }
            else if (context.PropertyDescriptor.ComponentType.Name == "zenlelixPezzoSpeciale")
            {
                if (context.PropertyDescriptor.Name == "Tipo")
                    return new StandardValuesCollection(zenlelixPezzoSpeciale._ListofTipo);
            }
            else if (context.PropertyDescriptor.ComponentType.Name == "zenlelixGeneraAcquedotto")
            {
                if (context.PropertyDescriptor.Name == "TipoCondotta" || context.PropertyDescriptor.Name == "Condotta1" ||
                    context.PropertyDescriptor.Name == "Condotta2" || context.PropertyDescriptor.Name == "Condotta3" ||
                    context.PropertyDescriptor.Name == "Condotta4" || context.PropertyDescriptor.Name == "Condotta5")
                    return new StandardValuesCollection(zenlelixGeneraAcquedotto._ListofTipoCondotta);
                else if (context.PropertyDescriptor.Name == "Posizione")
                    return new StandardValuesCollection(zenlelixGeneraAcquedotto._ListofPosizione);
            }
            return null;
        }
    }

}
