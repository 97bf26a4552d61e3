/*
 * Models a reference category identified by its Descrizione. That one property is the key name,
 * the value copied from an existing category when defaults are set, the subject of validation and
 * the display text. Validation rejects an empty description in every mode, and on insert also
 * rejects a description the component already holds.
 */
using selneNor.core;
using selneNor.Solvers;
using selneNor.viewX3D;
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace selneNor
{
    public class zenlelixCategoriaRiferimento : zenlelixObject
    {
        public zenlelixCategoriaRiferimento(zenlelixComponent component) : base(component, 0)
        {

        }
        public zenlelixCategoriaRiferimento(zenlelixComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "CategoriaRiferimento";
        }

        public override string objectListName()
        {
            return "Categorie Riferimento";
        }
        public override int zenlelixType()
        {
            return (int)uZenlelixType.CategoriaRiferimento;
        }
        public override string getPropKeyName()
        {
            return "Descrizione" ;
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }

        public override void setDefault()
        {
            base.setDefault();
            // After the base defaults, the description is copied from the component's object of
            // this type. copyFrom casts it, so that object must be a zenlelixCategoriaRiferimento.
            this.copyFrom(component.getObject(zenlelixType()));
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixCategoriaRiferimento obj = (zenlelixCategoriaRiferimento)zenlelixObj;
            this.Descrizione = obj.Descrizione;
            
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            if (mode == zenlelixObject.checkMode.insert)
            {
                // On insert, any existing row with the same description fails the check. This test
                // runs before the empty check, so on insert a duplicate is reported first.
                if (component.getDataCount(zenlelixType(), "Descrizione", this.Descrizione) > 0)
                {
                    return zenlelixCheck.getFalse("Descrizione già esistente");
                }

            }
            if (this.Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");


            return zenlelixCheck.getTrue();
        }
        public override string ToString()
        {
            return this.Descrizione;
        }


        /// <summary>
        /// The description from setDefault is overwritten by the given one. getCheck is not called
        /// here, so this factory does not itself test for duplicates or an empty description.
        /// </summary>
        public static zenlelixCategoriaRiferimento add(zenlelixComponent component, string Descrizione)
        {
            zenlelixCategoriaRiferimento obj = new zenlelixCategoriaRiferimento(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Descrizione = Descrizione;
            component.addNewObject(obj);

            return obj;

        }



        //PROPERTIES
        //========================================================================================


        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

    }
}
