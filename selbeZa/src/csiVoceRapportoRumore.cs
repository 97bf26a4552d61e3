/*
 * Describes one noise-report entry: the linked work item, the task, two sound levels and free-text
 * notes, all stored by key through the getVar/setVar storage it inherits from csiObject. getCheck
 * accepts any combination of values. find gives the Lavorazione field a list picker over objects
 * of type cotLavorazione and stores the chosen item's Titolo as plain text.
 */
using System;

using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVoceRapportoRumore : csiObject
    {
        public const string catGenerale = "A) Generale";
        #region Property
        [Category(catGenerale), Description("Lavorazione")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Lavorazione
        {
            get { return getVarS("Lavorazione"); }
            set { setVar("Lavorazione", value); }
        }

        [Category(catGenerale), Description("Mansione")]
        public string Mansione
        {
            get { return getVarS("Mansione"); }
            set { setVar("Mansione", value); }
        }

        [DisplayName("Livello di pressione"), Category(catGenerale), Description("Livello di pressione sonora delle sorgenti di rumore")]
        public double LivPressione
        {
            get { return getVarD("LivPressione"); }
            set { setVar("LivPressione", value); }
        }
        [DisplayName("Livello di esposizione"), Category(catGenerale), Description("Livello di pressione sonora delle sorgenti di rumore")]
        public double LivEsposizione
        {
            get { return getVarD("LivEsposizione"); }
            set { setVar("LivEsposizione", value); }
        }

        [Category(catGenerale), Description("Note")]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Note
        {
            get { return getVarS("Note"); }
            set { setVar("Note", value); }
        }
        #endregion

        /// <summary>
        /// This constructor uses index 0 and does not call init, while the two-argument one loads
        /// the values right away.
        /// </summary>
        public csiVoceRapportoRumore(csiComponent component) : base(component, 0)
        {
        }

        public csiVoceRapportoRumore(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "VoceRapportoRumore";
        }

        public override int csiType()
        {
            return 238;
        }

        public override int getIcon(int mode)
        {
            return 1146;            // TABLE_SOUND
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // No rule is enforced: every field may be empty and both levels may hold any number,
            // including 0 or negative values.
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Associa alla ricerca la finestra di selezione a lista
        /// </summary>
        /// <param name="varname">nome della variabile</param>
        /// <param name="value">valore attuale</param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            // Only the "Lavorazione" field opens the picker; for any other field the current value
            // is returned unchanged.
            if (varname.Equals("Lavorazione"))
            {
                csiLavorazione lav = (csiLavorazione) csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", coObjectType.cotLavorazione, "", true);
                // When the selection is cancelled or returns null, the field is set to an empty
                // string, which clears the previous value instead of keeping it.
                if (!object.Equals(lav, null))
                    return lav.Titolo;
                else
                    return "";
            }
            return value;
        }

    } // class
} // namespace
