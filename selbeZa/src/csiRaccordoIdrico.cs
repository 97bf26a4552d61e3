/*
 * Models a T fitting of a water network that totals the load units of the branches leaving it. For
 * UCf or UCc, getImpiantoProperty finds the csiDiramazioneIdrico objects whose Origine is this
 * fitting's link name and whose Tipo is acqua fredda or acqua calda. It sums what each branch
 * returns for the same property, stores the sum in the fitting and returns it. The other overrides
 * set its names, icon, hidden properties and list columns, and the RaccordoT style given to newly
 * created fittings.
 */
using System;

namespace selbeZa {

    public class csiRaccordoIdrico : csiFlowFitting {
         public csiRaccordoIdrico(csiComponent component) : base(component) {
        }
        public csiRaccordoIdrico (csiComponent component, int index) : base(component, index) {
            init();
        }
        /// <summary>
        /// The bInit flag lets a caller build the object without running init.
        /// </summary>
        public csiRaccordoIdrico (csiComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }
        //----------------------------------------------------------------------------------
        // Proprietà pubbliche
        //----------------------------------------------------------------------------------
        // ---------------------------------------------------
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Unità di carico fredde")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double UCf {
            get {
                return getVarD("UCf");
            }
            set {
                setVar("UCf", value);
            }
        }
        // ---------------------------------------------------
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Unità di carico calde")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double UCc {
            get {
                return getVarD("UCc");
            }
            set {
                setVar("UCc", value);
            }
        }
        //----------------------------------------------------------------------------------
        // Copia delle proprietà
        //----------------------------------------------------------------------------------
        public override void init() {
            base.init();
        }
        //----------------------------------------------------------------------------------
        // Metodi 
        //----------------------------------------------------------------------------------
        public override void setDefault() {
            // Inizializza tutti i campi interni all'oggetto
            base.setDefault();
        }

        public override string objectName() {
            return "RaccordoIdrico";
        }
        public override string objectListName() {
            return "RaccordiIdrici";
        }

        public override int csiType() {
            return e_ot_type.csiRaccordoIdrico;
        }

        public override int getIcon(int mode) {
            return (int)e_ci_icon.i_normal_Tfitting;
        }

        /// <summary>
        /// Adds Tipo and Tipologia to whatever the base class already hides.
        /// </summary>
        public override string[] getHideProperties() {
            System.Collections.Generic.List<string> tot = new System.Collections.Generic.List<string>(base.getHideProperties());
            tot.AddRange(new string[] { "Tipo", "Tipologia" });
            return tot.ToArray();
        }

        public override string getNewObjectName() {
            return "Crea raccordo a T";
        }
        /// <summary>
        /// Gives the type that getImpiantoProperty searches for as branches.
        /// </summary>
        public int getTipoDiramazione() {
            return e_ot_type.csiDiramazioneIdrico;
        }
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end) {
            if (Name.Equals("UCf")) {
                // Totale della UC per gli elementi fredde
                UCf = 0;
                // Example: two cold-water branches from this fitting returning 1.5 and 2.0 give
                // UCf = 3.5; with no branch found the total stays 0.
                csiObject[] dirs = component.getObjects(e_ot_type.csiDiramazioneIdrico,
                    "Origine", getLinkName(),"Tipo","acqua fredda",false);
                if (!Equals(dirs,null)) {
                    // Each branch's value comes from its own getImpiantoProperty, called with the
                    // same name, direction and end.
                    foreach (csiDiramazioneIdrico dir1 in dirs)
                    UCf += dir1.getImpiantoProperty(Name, dir, end);
                }
                return UCf;
            } else if (Name.Equals("UCc")) {
                UCc = 0;
                csiObject[] dirs = component.getObjects(e_ot_type.csiDiramazioneIdrico,
                    "Origine", getLinkName(), "Tipo", "acqua calda", false);
                if (!Equals(dirs, null)) {
                    foreach (csiDiramazioneIdrico dir1 in dirs)
                        UCc += dir1.getImpiantoProperty(Name, dir, end);
                }
                return UCc;
            } 
            // Any other property name gives 0 and leaves UCf and UCc untouched.
            return 0;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac) {
            switch (ac.cmd) {
                case 1:
                    // Only command 1 in mode 0 is changed, so that its list shows the Nome,
                    // Tipologia and Stile columns; other commands pass through as received.
                    if (ac.mode == 0) {
                        ac.columns = "Nome;Tipologia;Stile";
                    }
                    break;
            }
            return ac;
        }
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req) {
            // Nothing is set when the request carries no object.
            if (!Equals(req.ac.csiObj, null)) {
                // The creation title from getNewObjectName, Crea raccordo a T, contains the
                // searched text, and an empty query also matches, so both cases set the style.
                if (req.query.Equals("") || req.query.Contains("raccordo a T")) {
                    // "Stile"
                    req.ac.csiObj.setVar("Stile", "RaccordoT");
                }
            }
        }
    }
}
