/*
 * A floor of a building (type 400, "Piano"): its floor level quota_pc, its clear height h and the
 * slab thickness hSolaio above it (all in m), the building it belongs to (Edificio) and its outline
 * (coordinates in draw mode 0). bInterno/bEsterno/bCopertura mark the floors of the rain-water plant
 * (inside, ground/outside, roof). The roof (csiCopertura) is a floor too.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPiano : csiSpatialStructureElement
    {
        public csiPiano(csiComponent component) : base(component, 0)
        {
        }

        public csiPiano(csiComponent component, int index) : base(component, index)
        {
        }

        public csiPiano(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "Piano");
            h = 2.70;
            hSolaio = 0.30;
            quota_pc = 0;
        }

        public override string objectName()
        {
            return "Piano";
        }

        public override string objectListName()
        {
            return "Piani";
        }

        public override int csiType()
        {
            return 400;
        }

        #region proprietà
        [Category("B) Posizione")]
        [Description("Quota del piano di calpestio (m)")]
        public double quota_pc
        {
            get { return getVarD("quota_pc"); }
            set { setVar("quota_pc", value); }
        }

        [Category("D) Geometria")]
        [Description("Altezza netta del piano (m)")]
        public double h
        {
            get { return getVarD("h"); }
            set { setVar("h", value); }
        }

        [Category("D) Geometria")]
        [Description("Spessore del solaio (m)")]
        public double hSolaio
        {
            get { return getVarD("hSolaio"); }
            set { setVar("hSolaio", value); }
        }

        [Category("A) Generale")]
        [Description("Edificio di appartenenza")]
        public string Edificio
        {
            get { return getVarS("Edificio"); }
            set { setVar("Edificio", value); }
        }

        [Category("A) Generale")]
        [Description("Piano interno")]
        public bool bInterno
        {
            get { return getVarB("bInterno"); }
            set { setVar("bInterno", value); }
        }

        [Category("A) Generale")]
        [Description("Piano esterno")]
        public bool bEsterno
        {
            get { return getVarB("bEsterno"); }
            set { setVar("bEsterno", value); }
        }

        [Category("A) Generale")]
        [Description("Piano di copertura")]
        public bool bCopertura
        {
            get { return getVarB("bCopertura"); }
            set { setVar("bCopertura", value); }
        }
        #endregion

        /// <summary>
        /// edificio di appartenenza (l'edificio del modello se il piano non ne nomina uno)
        /// </summary>
        public csiEdificio getEdificio()
        {
            csiObject obj = null;
            if (!Edificio.Equals("")) obj = component.getObject(408, "Nome", Edificio);
            if (Object.Equals(obj, null)) obj = component.getObject(408, 1);
            return obj as csiEdificio;
        }

        /// <summary>
        /// aggiunge un piano con il nome indicato sopra l'ultimo piano
        /// </summary>
        public static csiPiano add(csiComponent component, string nome)
        {
            return add(component, nome, null, -1, 0, 0);
        }

        /// <summary>
        /// aggiunge un piano con contorno, quota, altezza e solaio; quota_pc = -1 pone il piano sopra
        /// l'ultimo piano, h e hSolaio nulli lasciano i valori di default
        /// </summary>
        public static csiPiano add(csiComponent component, string nome, point3D[] coords, double quota_pc, double h, double hSolaio)
        {
            csiPiano last = getLastPiano(component);
            csiPiano piano = new csiPiano(component);
            piano.createDataRow();
            piano.setDefault();
            piano.Nome = nome;
            if (h > 0) piano.h = h;
            if (hSolaio > 0) piano.hSolaio = hSolaio;
            if (quota_pc != -1) piano.quota_pc = quota_pc;
            else if (last != null) piano.quota_pc = last.quota_pc + last.h + last.hSolaio;
            if (coords != null) piano.saveCoords(0, coords);
            component.addNewObject(piano);
            return piano;
        }

        /// <summary>
        /// piano più alto del modello
        /// </summary>
        public static csiPiano getLastPiano(csiComponent component)
        {
            csiPiano last = null;
            for (int i = 1; i <= component.getDataCount(400); i++)
            {
                csiPiano p = component.getObject(400, i) as csiPiano;
                if (p == null) continue;
                if (last == null || p.quota_pc > last.quota_pc) last = p;
            }
            return last;
        }

        /// <summary>
        /// quota di riferimento della copertura posta sul piano indicato: estradosso del solaio del piano
        /// (del piano più alto se il nome non corrisponde a nessun piano)
        /// </summary>
        public static double getRifZCopertura(csiComponent component, string Piano)
        {
            csiPiano p = component.getObject(400, "Nome", Piano) as csiPiano;
            if (p == null) p = getLastPiano(component);
            if (p == null) return 0;
            return p.quota_pc + p.h + p.hSolaio;
        }
    }
}
