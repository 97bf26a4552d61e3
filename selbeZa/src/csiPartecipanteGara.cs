/*
 * Models one bidder in the tender: the name is picked from the anagrafica list, and status,
 * economic offer, proposed duration and scores are kept as named variables. It uses the tender
 * object (type 331, index 1) in three ways: to derive the rebate from the tender amount, to hide
 * duration and score fields unless the award criterion mentions "vantaggiosa", and to reset the
 * tender's awardee whenever the offer changes. Status choices come from a fixed list shown as a
 * closed drop-down.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.ComponentModel;
using System.ComponentModel.Design;

using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace selbeZa
{
    public class csiPartecipanteGara : csiObject
    {
        /// <summary>
        /// These labels group the properties in the property grid, and the letter prefixes set the
        /// order of the groups.
        /// </summary>
        private const string catPartecipante = "A) Partecipante";
        private const string catOffertaEconomica = "B) Offerta economica";
        private const string catOffertaTecnica = "C) Offerta tecnica";
        private const string catPunteggi = "P) Punteggi";

        /// <summary>
        /// Cached tender, filled only by init; while it is null the hide list stays empty and offer
        /// changes leave the tender untouched.
        /// </summary>
        private csiGara gara = null;

        public csiPartecipanteGara(csiComponent component) : base(component, 0)
        {
        }

        public csiPartecipanteGara(csiComponent component, int index) : base(component, index)
        {
            // Unlike the single-argument constructor, this one runs init, which is what fills
            // gara.
            init();
        }

        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            component.updateAnagrafica("Nominativo", false);
            // The cast gives null if the component returns null, and throws if that object is of
            // another type.
            gara = (csiGara)(component.getObject(331, 1));
        }

        public override string objectName()
        {
            return "PartecipanteGara";
        }

        public override int csiType()
        {
            return 332;
        }

        public override int getIcon(int mode)
        {
            return 1113;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiPartecipanteGara csiObjPartecipanteGara = (csiPartecipanteGara)csiObj;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override int getArchivioMode(string key)
        {
            // Nominativo, the only field filled through find from the anagrafica list, gets mode
            // 1; every other key gets 0.
            if (key.Equals("Nominativo")) return 1; else return 0;
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            // The match is case-sensitive; with no tender nothing is hidden, so every field shows.
            if(gara != null && !gara.Criterio.Contains("vantaggiosa"))
            {
                list.Add("Durata");
                list.Add("PunteggioOffertaTecnica");
                list.Add("PunteggioOffertaTempo");
                list.Add("PunteggioOffertaEconomica");
                list.Add("PunteggioTotale");
            }

            return list.ToArray();
        }

        public override bool recalc(string name)
        {
            // Only OffertaEconomica has a side effect: the tender's awardee is reset to "(non
            // assegnato)". Every name returns true.
            if (name.Equals("OffertaEconomica")) if(gara != null) gara.setVar("Aggiudicatario", "(non assegnato)");

            return true;
        }

        public override string find(object sender, string varname, string value)
        {
            switch(varname)
            {
                case "Nominativo":
                    {
                        // Opens a selection list of anagrafica entries. On a pick, the province is
                        // stored as well and the chosen name becomes the new value; a null result
                        // yields an empty string.
                        csiAnagrafica csiAnag = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", true);
                        if (!Object.Equals(csiAnag,null))
                        {
                            setVar("NominativoProvincia", csiAnag.Provincia);
                            return csiAnag.Nominativo;
                        }
                        else return "";
                    }
                // Any other variable keeps the value passed in.
                default: return value;
            }
        }

        /// <summary>
        /// Computes the percentage discount of the offer against the tender amount: with
        /// ImportoGara 100000 and an offer of 85000 it gives (100000 − 85000) / 100000 × 100 = 15.
        /// It stays 0 when the tender is missing or its amount is 0, which avoids a division by
        /// zero, and an offer above the amount gives a negative value. The tender is fetched anew
        /// here, not taken from gara.
        /// </summary>
        private double getRibasso()
        {
            double ribasso = 0;
            csiGara csiObjGara = (csiGara)(component.getObject(331, 1));
            if (!Object.Equals(csiObjGara, null))
            {
                if (csiObjGara.ImportoGara != 0) ribasso = (csiObjGara.ImportoGara - OffertaEconomica) / csiObjGara.ImportoGara * 100.0;
            }
            return ribasso;
        }

        public static string[] _ListofStati = { "Valido", "Escluso", "Anomalo", "Aggiudicatario" };
        /// <summary>
        /// Supplies the fixed state list to the property grid; marking the values exclusive turns
        /// Stato into a closed drop-down with no free text.
        /// </summary>
        public class objStringConverter : StringConverter
        {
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
                // Only the Stato property gets the list; any other property using this converter
                // gets null.
                if (context.PropertyDescriptor.Name == "Stato") return new TypeConverter.StandardValuesCollection(_ListofStati);
                else return null;
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Nominativo")]
        [Category(catPartecipante)]
        public string Nominativo
        {
            get { return getVarS("Nominativo"); }
            set { setVar("Nominativo", value); }
        }
        /// <summary>
        /// Hidden from the grid and read-only; it is written only by find when a name is picked.
        /// </summary>
        [Description("Provincia")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string NominativoProvincia
        {
            get { return getVarS("NominativoProvincia"); }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Note")]
        [Category(catPartecipante)]
        public string Note
        {
            get { return getVarS("Note"); }
            set { setVar("Note", value); }
        }
        [Description("Stato")]
        [Category(catPartecipante)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stato
        {
            // Passes the first state, Valido, as the default argument to getCheckString.
            get { return getCheckString("Stato", _ListofStati[0]); }
            set { setVar("Stato", value); }
        }
        [DisplayName("Offerta")]
        [Description("Offerta economica [euro]")]
        [Category(catOffertaEconomica)]
        public double OffertaEconomica
        {
            get { return getVarD("OffertaEconomica"); }
            set { setVar("OffertaEconomica", value); }
        }
        [Description("Ribasso [%]")]
        [Category(catOffertaEconomica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Ribasso
        {
            get
            {
                // Recomputed on every read from the current offer and tender amount, then passed
                // to setVarD, whose result is returned.
                return setVarD("Ribasso", getRibasso());
            }
        }
        [DisplayName("Durata proposta")]
        [Description("Durata proposta [gg]")]
        [Category(catOffertaTecnica)]
        public int Durata
        {
            get { return getVarI("Durata"); }
            set { setVar("Durata", value); }
        }
        /// <summary>
        /// The scores are only stored here; nothing in this class computes them.
        /// </summary>
        [DisplayName("Offerta tecnica")]
        [Description("Punteggio dell'offerta tecnica")]
        [Category(catPunteggi)]
        [Decimal(3)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PunteggioOffertaTecnica
        {
            get { return getVarD("PunteggioOffertaTecnica"); }
            set { setVar("PunteggioOffertaTecnica", value); }
        }
        [DisplayName("Offerta tempo")]
        [Description("Punteggio dell'offerta tempo")]
        [Category(catPunteggi)]
        [Decimal(3)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PunteggioOffertaTempo
        {
            get { return getVarD("PunteggioOffertaTempo"); }
            set { setVar("PunteggioOffertaTempo", value); }
        }
        [DisplayName("Offerta economica")]
        [Description("Punteggio dell'offerta economica")]
        [Category(catPunteggi)]
        [Decimal(3)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PunteggioOffertaEconomica
        {
            get { return getVarD("PunteggioOffertaEconomica"); }
            set { setVar("PunteggioOffertaEconomica", value); }
        }
        [DisplayName("Totale")]
        [Description("Punteggio totale")]
        [Category(catPunteggi)]
        [Decimal(3)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PunteggioTotale
        {
            get { return getVarD("PunteggioTotale"); }
            set { setVar("PunteggioTotale", value); }
        }
    }
}
