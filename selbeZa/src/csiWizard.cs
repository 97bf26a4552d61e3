    /*
     * Holds the input values that wizards collect before they generate model content, plus one
     * routine that builds a new csiTipologia interactively. Most classes here are plain field bags
     * whose defaults come from initializers. Only csiWizardDataEdiMod.setTipo, the
     * csiWizardDataTerrain corner setters and the csiWizardDataNet constructor change state
     * through code. The terrain class keeps two four-corner arrays in the same corner order and
     * records in syscoord which setter filled them last. csiWizardTipologia.create copies a base
     * type, prompts for name, description, listed properties and parameters, and adds the result
     * only after every prompt yields a value.
     */
    using System;


namespace selbeZa
{
    #region csiWizardData
    //===========================================
    // csiWizardData
    //===========================================
    public class csiWizardDataSezioneSolaio
    {
        /// <summary>
        /// LuciCampate stays null until a caller assigns it. NumCampate defaults to 1, SbalzoSx and
        /// SbalzoDx to 0, and the three type strings start empty.
        /// </summary>
        public double[] LuciCampate = null;
        public int NumCampate = 1;
        public double SbalzoSx = 0;
        public double SbalzoDx = 0;
        public string tMuro = "";
        public string tSolaio = "";
        public string tTrave = "";

        public csiWizardDataSezioneSolaio()
        { }
    }

    /// <summary>
    /// Carries its defaults as public fields with no logic of its own; every Num field starts at 1
    /// except NumMontantiAntincendio, which starts at 0.
    /// </summary>
    public class csiWizardDataImpianto : csiObject
    {
        public int mode = 0;
        public int NumPiani = 1;
        public int NumPluviali = 1;
        public int NumColonneScarico = 1;
        public int NumMontantiIdrico = 1;
        public int NumMontantiTermico = 1;
        public int NumMontantiGas = 1;
        public int NumCamini = 1;
        public int NumMontantiAntincendio = 0;
        public Boolean bPompaggioAntincendio = false;
        public double H = 5;
        public double SuperficieMassetti = 100;
        public bool bCentralizzato = false;
        public string TipoFognatura = "mista";
        public string TipoImpianto = "fanghi attivi";

        /// <summary>
        /// A separate group of numeric starting values that callers read and change directly;
        /// nothing in this class combines them.
        /// </summary>
        public int abEq = 1000;
        public double BOD = 1000;
        public double Cidr = 160;
        public double Azoto = 2.2;
        public double Fosforo = 2;
        public double SST = 90;

        public csiWizardDataImpianto(csiComponent component) :
            base(component)
        { }

    }

    /// <summary>
    /// The defaults describe a two-floor model with four units; setTipo replaces part of them for
    /// four known names.
    /// </summary>
    public class csiWizardDataEdiMod : csiObject
    {
        public string Tipo = "";
        public string Nome = "";
        public string Descrizione = "";
        public string Indirizzo = "";

        public double ediLx = 10;
        public double ediLy = 10;
        public double ediElevation = 5.4;
        public int nPiani = 2;
        public double hPiano = 270;
        public Boolean bInterrato = false;
        public double hInterrato = 400;
        public Boolean bMansarda = false;
        public double hMansarda = 200;
        public int nAscensori = 1;
        public int nScale = 1;
        public string Categoria = "";
        public string Struttura = "";
        public double hSolaio = 30;
        public Boolean bMakeMuri = false;
        public int nUnità = 4;
        public int nImmobili = 4;
        public Boolean uiPT = true;
        public int nNegozi = 0;
        public int nBox = 0;
        public int nCantinole = 0;
        public string NomeUnità = "A1";
        public string DescrizioneUnità = "Appartamento";
        public string PianoUnità = "Piano1";
        public string InternoUnità = "1";
        public double SupCommUnità = 0;
        public double PrezzoUnità = 0;
        public double RnUnità = 0;
        public int iTipoCopertura = 0;
        public int copNumMasettiX = 2;
        public int copNumMasettiY = 2;
        public double copHColmo = 150;
        public double copHGronda = 0;
        public double copLCornicione = 50;

        public bool bImpiantoCentralizzato = false;

        /// <summary>
        /// Generation switches: bMakeMassetti and bCondominio start false, and the other five start
        /// true.
        /// </summary>
        public Boolean bMakeUnità = true;
        public Boolean bMakeVaniUnità = true;
        public Boolean bMakeAscensoriScale = true;
        public Boolean bMakeCopertura = true;
        public Boolean bMakeMassetti = false;
        public Boolean bMakeFaldeTetto = true;
        public Boolean bCondominio = false;

        //-------------------------------------
        public csiWizardDataEdiMod(csiComponent component) :
            base(component)
        { }

        /// <summary>
        /// Always stores Tipo, then compares it exactly and case-sensitively with four names. A
        /// match overwrites Descrizione, ediLx, ediLy, nPiani, bInterrato, bMansarda, nUnità,
        /// hPiano and hSolaio and leaves every other field as it was. An unmatched name changes
        /// only Tipo. For "Casa singola", nPiani becomes 3, bInterrato and bMansarda become true,
        /// and nUnità becomes 1.
        /// </summary>
        public void setTipo(string Tipo)
        {
            this.Tipo = Tipo;

            if (Tipo.Equals("Edificio multipiano"))
            {
                Descrizione = Tipo;
                ediLx = 18.0;
                ediLy = 10.0;
                nPiani = 4;
                bInterrato = false;
                bMansarda = false;
                nUnità = 8;
                hPiano = 270.0;
                hSolaio = 30.0;
                return;
            }
            if (Tipo.Equals("Casa singola"))
            {
                Descrizione = Tipo;
                ediLx = 18.0;
                ediLy = 10.0;
                nPiani = 3;
                bInterrato = true;
                bMansarda = true;
                nUnità = 1;
                hPiano = 270.0;
                hSolaio = 30.0;
                return;
            }
            if (Tipo.Equals("Case associate"))
            {
                Descrizione = Tipo;
                ediLx = 18.0;
                ediLy = 10.0;
                nPiani = 2;
                bInterrato = false;
                bMansarda = false;
                nUnità = 2;
                hPiano = 270.0;
                hSolaio = 30.0;
                return;
            }
            // The last branch needs no return because no code follows it; it sets ediLx 35, ediLy
            // 15, a single floor and hPiano 450.
            if (Tipo.Equals("Capannone"))
            {
                Descrizione = Tipo;
                ediLx = 35.0;
                ediLy = 15.0;
                nPiani = 1;
                bInterrato = false;
                bMansarda = false;
                nUnità = 1;
                hPiano = 450.0;
                hSolaio = 30.0;
            }
        }
    }

    public class csiWizardDataTerrain : csiObject
    {
        /// <summary>
        /// Both arrays hold four corners in the order noted beside them. setLocal, setGlobal and
        /// setGeo all fill coords, while only setGeo writes geo.
        /// </summary>
        public point3D[] coords;    // 0 in basso a sinistra, 1 in basso a destra, 2 in alto a destra, 3 in alto a sinistra
        public point2D[] geo;       // 0 in basso a sinistra, 1 in basso a destra, 2 in alto a destra, 3 in alto a sinistra

        public string Comune = "NAPOLI";
        /// <summary>
        /// setLocal leaves 0 here, setGlobal leaves 1 and setGeo leaves 2.
        /// </summary>
        public int syscoord = 0;    // 0 = locale, 1 = globale

        public string template = "";

        public string raster = "";
        public worldData rasterWorld = null;

        public string dem = "";
        public worldData demWorld = null;

        public double dAb = 0;
        public Boolean bFalda = false;
        public double Zw = 0;
        public string terreno = "";

        public csiWizardDataTerrain(csiComponent component) :
            base(component)
        {
            // coords must exist before setLocal writes into it. The starting terrain is a flat
            // 1000 by 1000 rectangle at elevation 0 in local mode, with every geo point at 0,0.
            coords = new point3D[4];
            setLocal(1000.0, 1000.0, 0.0);
            geo = new point2D[4];
            geo[0] = new point2D(0, 0);
            geo[1] = new point2D(0, 0);
            geo[2] = new point2D(0, 0);
            geo[3] = new point2D(0, 0);
            syscoord = 0;
        }

        /// <summary>
        /// Flat case that passes Zm for all four corners, so setLocal(20, 10, 5) gives corners
        /// (0,0,5), (20,0,5), (20,10,5) and (0,10,5).
        /// </summary>
        public void setLocal(double B, double H, double Zm)
        {
            setLocal(B, H, Zm, Zm, Zm, Zm);
            syscoord = 0;
        }

        /// <summary>
        /// Puts corner 0 at the origin and goes round the rectangle using B along x and H along y,
        /// giving each corner its own elevation; syscoord is reset to 0.
        /// </summary>
        public void setLocal(double B, double H, double Z1, double Z2, double Z3, double Z4)
        {
            coords[0] = new point3D(0, 0, Z1);
            coords[1] = new point3D(B, 0, Z2);
            coords[2] = new point3D(B, H, Z3);
            coords[3] = new point3D(0, H, Z4);
            syscoord = 0;
        }

        public void setGlobal(point3D P1, point3D P2, point3D P3, point3D P4)
        {
            // Builds new points from the coordinates of P1 to P4 instead of storing the arguments
            // themselves.
            coords[0] = new point3D(P1.x, P1.y, P1.z);
            coords[1] = new point3D(P2.x, P2.y, P2.z);
            coords[2] = new point3D(P3.x, P3.y, P3.z);
            coords[3] = new point3D(P4.x, P4.y, P4.z);
            syscoord = 1;
        }

        public void setGeo(point3D P1, point3D P2, point3D P3, point3D P4, point2D G1, point2D G2, point2D G3, point2D G4)
        {
            // setGlobal runs first and sets syscoord to 1, so the assignment that sets 2 must come
            // after it.
            setGlobal(P1, P2, P3, P4);
            geo[0] = new point2D(G1.x, G1.y);
            geo[1] = new point2D(G2.x, G2.y);
            geo[2] = new point2D(G3.x, G3.y);
            geo[3] = new point2D(G4.x, G4.y);
            syscoord = 2;
        }
    }
    #endregion csiWizardData

    //----------
    #region csiWizardDataNet
    //===========================================
    // csiWizardDataNet
    //===========================================

    public class csiWizardDataNet : csiObject
    {
        /// <summary>
        /// Field initializers run before this body, so the empty defaults of Tipo and Tipo_elem are
        /// replaced here. DefNet._ListofTipo must hold at least one entry, or construction throws.
        /// </summary>
        public csiWizardDataNet(csiComponent component) :
            base(component)
        {
            Tipo = DefNet._ListofTipo[0];
            Tipo_elem = "canale.default";
        }

        //---------------------------------------------------------------------------------
        public string Comune = "NAPOLI";
        public double terOrgX = 0;
        public double terOrgY = 0;
        public double terLx = 1000;
        public double terLy = 1000;

        public double Qtm = 0;
        public double upperLeftQt = 0;
        public double upperRightQt = 0;
        public double lowerLeftQt = 0;
        public double lowerRightQt = 0;

        /// <summary>
        /// Tipo's empty initializer never survives construction, because the constructor assigns
        /// the first entry of DefNet._ListofTipo.
        /// </summary>
        public String Nome = "Rete";
        public String Tipo = "";

        public string Sfondo = "";

        public double L_elem = 100;
        public String Tipo_elem = "";
        public csiElement elem = null;

        public Boolean bEdsImport = false;
        public Boolean bMakeElem = false;
        public Boolean bCalc = true;

    } // endregion
    #endregion csiWizardDataNet

    // ==========
    #region csiWizardDataAcqNet
    //===========================================
    // csiWizardDataAcqNet
    //===========================================

    public class csiWizardDataAcqNet : csiObject
    {
        /// <summary>
        /// Uses the same terrain and elevation defaults as csiWizardDataNet, fixed text defaults
        /// for Nome, Tipo and Ambito, and no constructor logic.
        /// </summary>
        public csiWizardDataAcqNet(csiComponent component) :
            base(component)
        { }

        //---------------------------------------------------------------------------------
        public string Comune = "NAPOLI";
        public double terOrgX = 0;
        public double terOrgY = 0;
        public double terLx = 1000;
        public double terLy = 1000;

        public double Qtm = 0;
        public double upperLeftQt = 0;
        public double upperRightQt = 0;
        public double lowerLeftQt = 0;
        public double lowerRightQt = 0;

        public String Nome = "Acquedotto";
        public String Tipo = "Distribuzione";
        public String Ambito = "Condominiale";

        public string Sfondo = "";

        public string FormulaScabrezza = "Gauckler-Strickler"; // Gauckler-Strickler
        public Boolean bAmbienteSimulazione = false;

        public double L_cond = 100;
        /// <summary>
        /// Tipo_cond starts as "condotta.tipo", and condotta stays null until a caller assigns an
        /// element.
        /// </summary>
        public String Tipo_cond = "condotta.tipo";
        public csiElement condotta = null;

        public Boolean bEdsImport = false;
        public Boolean bMakeCondotta = false;
        public Boolean bCalc = true;

    } // endregion
    #endregion csiWizardDataAcqNet

    // ==========
    #region csiWizardDataFgnNet
    //===========================================
    // csiWizardDataFgnNet
    //===========================================

    public class csiWizardDataFgnNet : csiObject
    {
        public csiWizardDataFgnNet(csiComponent component) :
            base(component)
        { }

        //---------------------------------------------------------------------------------
        public string Comune = "NAPOLI";
        public double terOrgX = 0;
        public double terOrgY = 0;
        public double terLx = 1000;
        public double terLy = 1000;

        public double Qtm = 0;
        public double upperLeftQt = 0;
        public double upperRightQt = 0;
        public double lowerLeftQt = 0;
        public double lowerRightQt = 0;

        /// <summary>
        /// dAb starts at 1000 here, while csiWizardDataTerrain starts its own dAb at 0.
        /// </summary>
        public double dAb = 1000;

        public String Nome = "1";
        /// <summary>
        /// Tipo and Ambito take the first entries of FgnNet._ListofTipo and FgnNet._ListofAmbito
        /// each time an instance is built, so both lists must be non-empty by then.
        /// </summary>
        public String Tipo = FgnNet._ListofTipo[0];
        public String Ambito = FgnNet._ListofAmbito[0];

        public string Sfondo = "";

        /// <summary>
        /// Dotazione 300, Kp 3 and Cp 0.8 are starting values only; nothing in this class uses
        /// them.
        /// </summary>
        public double Dotazione = 300;
        public double Kp = 3;
        public double Cp = 0.8;

        public double L_coll = 100;
        public double I_coll = 1;
        public String Tipo_coll = "collettore.tipo";
        public csiElement collettore = null;

        public string Metodo = "(non assegnato)";
        public Boolean bAmbienteSimulazione = false;

        /// <summary>
        /// legpio starts at 0, and three coefficient groups prefixed legpio1_, legpio2_ and
        /// legpio3_ each carry their own defaults. The legpio2_ group has two a and n pairs plus
        /// legpio2_to.
        /// </summary>
        public int legpio = 0;
        public double legpio1_a = 62;
        public double legpio1_n = 0.65;
        public double legpio2_a = 62;
        public double legpio2_n = 0.65;
        public double legpio2_a1 = 62;
        public double legpio2_n1 = 0.55;
        public double legpio2_to = 6;
        public double legpio3_a = 62;
        public double legpio3_b = 0.1;
        public double legpio3_m = 0.4;

        public Boolean bEdsImport = false;
        public Boolean bMakeCollettore = false;
        public Boolean bMakePioggia = false;
        public Boolean bCalc = true;

    } // endregion
    #endregion csiWizardDataFgnNet

    #region csiWizardDataDefNet
    //===========================================
    // csiWizardDataDefNet
    //===========================================

    public class csiWizardDataDefNet : csiObject
    {
        /// <summary>
        /// Follows the same layout as csiWizardDataFgnNet for the terrain, the legpio coefficients
        /// and the switches, with a canale element in place of a collettore.
        /// </summary>
        public csiWizardDataDefNet(csiComponent component) :
            base(component)
        { }

        //---------------------------------------------------------------------------------
        public string Comune = "NAPOLI";
        public double terOrgX = 0;
        public double terOrgY = 0;
        public double terLx = 1000;
        public double terLy = 1000;

        public double Qtm = 0;
        public double upperLeftQt = 0;
        public double upperRightQt = 0;
        public double lowerLeftQt = 0;
        public double lowerRightQt = 0;

        public String Nome = "Rete";
        /// <summary>
        /// Tipo is read from DefNet._ListofTipo[0] whenever an instance is built, so that list must
        /// already hold an entry.
        /// </summary>
        public String Tipo = DefNet._ListofTipo[0];

        public string Sfondo = "";

        public double L_can = 100;
        public double I_can = 1;
        public String Tipo_can = "canale.tipo";
        public csiElement canale = null;

        public int legpio = 0;
        public double legpio1_a = 62;
        public double legpio1_n = 0.65;
        public double legpio2_a = 62;
        public double legpio2_n = 0.65;
        public double legpio2_a1 = 62;
        public double legpio2_n1 = 0.55;
        public double legpio2_to = 6;
        public double legpio3_a = 62;
        public double legpio3_b = 0.1;
        public double legpio3_m = 0.4;
        public Boolean bEdsImport = false;
        public Boolean bMakeCanale = false;
        public Boolean bMakePioggia = false;
        public Boolean bCalc = true;

    } // endregion
    #endregion csiWizardDataDefNet

    #region csiWizardTipologia
    //===========================================
    // csiWizardTipologia
    //===========================================
    public class csiWizardTipologia
    {
        /// <summary>
        /// Stores its five arguments as given; create reads baseName, props and parameters.
        /// </summary>
        public csiWizardTipologia(String title, String baseName, String[] props, String[] parameters, int icon)
        {
            this.title = title;
            this.baseName = baseName;
            this.props = props;
            this.parameters = parameters;
            this.icon = icon;
        }

        //-------------------------------------------------------
        public csiTipologia create(csiComponent component)
        {
            csiTipologia tipologia = null;

            // The base type comes from getTipologia with baseName; if it is missing, nothing is
            // created and null is returned.
            csiTipologia tipo = component.getTipologia(baseName, true);
            if (tipo == null) return null;

            // richiesta dati
            String name = csiActionCommand.getInputString(component, this, "Nome", "", 250);
            // An empty name or description cancels the wizard before any new type object is built.
            if (name.Equals("")) return null;
            String description = csiActionCommand.getInputString(component, this, "Descrizione", "", 250);
            if (description.Equals("")) return null;
            //====================================================================
            csiCategoriaTipologia cat_base = (csiCategoriaTipologia)component.cmpTipologie.getObject(226,
                "Descrizione", tipo.Categoria);

            // Looks up the base type's Categoria in this component, as the line before does in
            // cmpTipologie. The pair decides later whether a local copy of the category must be
            // created.
            csiCategoriaTipologia cat = (csiCategoriaTipologia)component.getObject(226,
                "Descrizione", tipo.Categoria);

            // The new type is defaulted and then filled from the base, so Nome and Descrizione are
            // assigned afterwards to replace the copied values.
            tipologia = new csiTipologia(component);
            tipologia.createDataRow();
            tipologia.setDefault();
            tipologia.copyFrom(tipo);

            tipologia.Nome = name;
            tipologia.Descrizione = description;
            //====================================================================
            if (props != null)
            {
                foreach (string prop in props)
                {
                    // Each listed property is prompted with its current text as default and its
                    // Description attribute as the prompt. String and Double properties are
                    // prompted the same way, while other types keep their copied value. An empty
                    // answer aborts and returns null.
                    string value = tipologia.getVarS(prop);
                    string desc = tipologia.getDescriptionAttribute(prop);
                    Type type = tipologia.getPropertyType(prop);
                    if (type.Name.Equals("String"))
                    {
                        value = csiActionCommand.getInputString(component, this, desc, value, 250);

                    }
                    else if (type.Name.Equals("Double"))
                    {
                        value = csiActionCommand.getInputString(component, this, desc, value, 250);
                    }
                    if (value.Equals("")) return null;
                    tipologia.setVarS(prop, value);
                }
            }
            if (parameters != null)
            {
                foreach (string par in parameters)
                {
                    // A parameter's prompt text is the Descrizione of the csiParametro with the
                    // same Nome when one exists, and otherwise the parameter name.
                    string value = tipologia.getParameterS(par);
                    string desc = par;
                    csiParametro parametro =
                            (csiParametro)component.getObject(225, "Nome", par);
                    if (parametro != null)
                        desc = parametro.Descrizione;

                    // A parameter with no csiParametro, or with Tipo "double", gets a free text
                    // prompt. The null test comes first so that the later branches can read
                    // parametro.Tipo.
                    if (parametro == null || parametro.Tipo.Equals("double"))
                    {
                        value = csiActionCommand.getInputString(component, this, desc, value, 250);

                    }
                    else if (parametro.Tipo.Contains("string#"))
                    {
                        // Substring(7) drops the seven characters of "string#", so "string#Muri"
                        // produces the filter "Categoria LIKE 'Muri'" for the selection list. An
                        // empty remainder or a cancelled selection aborts; otherwise the chosen
                        // type's Nome becomes the value.
                        string t = parametro.Tipo.Substring(7);
                        if (!t.Equals(""))
                        {
                            csiTipologia selTip = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this,
                                "Seleziona " + desc, 208,
                                "Categoria LIKE '" + t + "'", false, component.getCmpArchivio("tipologie"), false);
                            if (Equals(selTip, null)) return null;
                            value = selTip.Nome;
                        }
                        else return null;
                    }
                    else if (parametro.Tipo.Equals("string"))
                    {
                        // A plain "string" parameter gets a text prompt, and any other Tipo keeps
                        // its copied value. The "string#" test comes first, so only exact "string"
                        // reaches here.
                        value = csiActionCommand.getInputString(component, this, desc, value, 250);
                    }
                    if (value.Equals("")) return null;
                    tipologia.setParameter(par, value);
                }
            }
            // The type is added only after every prompt has succeeded. If the category exists only
            // in cmpTipologie, a new category is added here and then filled by copyFrom from
            // cat_base after addNewObject.
            component.addNewObject(tipologia);
            if ((cat_base != null) && cat == null)
            {
                cat = new csiCategoriaTipologia(component);
                cat.createDataRow();
                cat.setDefault();
                component.addNewObject(cat);

                cat.copyFrom(cat_base);
            }

            return tipologia;
        }
        /// <summary>
        /// props lists property names read with getVarS, and parameters lists names read with
        /// getParameterS; either may be null to skip its prompts.
        /// </summary>
        public string title;
        public string baseName;
        public string[] props;
        public string[] parameters;
        public int icon;
    } // endregion
    #endregion csiWizardTipologia
}
