/*
 * A stairwell (type 544, "Scala") of a building (Edificio): the room of the stairs that runs from
 * floor daPiano to floor aPiano. The building makes it when it builds its floors, copies it with
 * the building, and lists it under "Scale"; the dwelling units pick their stair by name.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVanoScala : csiSpatialStructureElement
    {
        public csiVanoScala(csiComponent component) : base(component, 0) { }
        public csiVanoScala(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Scala";
        }

        public override string objectListName()
        {
            return "Scale";
        }

        public override int csiType()
        {
            return 544;
        }

        #region proprietà
        [Category("A) Generale"), Description("Edificio di appartenenza")]
        public string Edificio
        {
            get { return getVarS("Edificio"); }
            set { setVar("Edificio", value); }
        }

        [Category("B) Posizione"), Description("Piano di partenza della scala")]
        public string daPiano
        {
            get { return getVarS("daPiano"); }
            set { setVar("daPiano", value); }
        }

        [Category("B) Posizione"), Description("Piano di arrivo della scala")]
        public string aPiano
        {
            get { return getVarS("aPiano"); }
            set { setVar("aPiano", value); }
        }
        #endregion

        /// <summary>
        /// aggiunge al modello una scala con il nome indicato
        /// </summary>
        public static csiVanoScala add(csiComponent component, string nome)
        {
            csiVanoScala scala = new csiVanoScala(component);
            scala.createDataRow();
            scala.setDefault();
            scala.Nome = nome;
            component.addNewObject(scala);
            return scala;
        }
    }
}
