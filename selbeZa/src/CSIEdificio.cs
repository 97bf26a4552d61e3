/*
 * Models a building as a polygonal footprint with property values stored as named variables on a
 * component-owned data row, and creates its floors, stairs, lift and units on demand. The wizard
 * path runs through getWizardData and then setWizardData. setWizardData wipes several dependent
 * object tables, centres a rectangular footprint on the territory, derives the ground elevation,
 * and then adds floors bottom-up with accumulating heights before adding the stairs, lift and
 * units that refer to those floors by name. Geometry queries reload coordinate slot 0 on each
 * call, and the territory reference must be set before any elevation is read. Vertex editing, 2D
 * drawing and hit shapes go to csiRappresentazioneArea. exportEdificio concatenates several data
 * tables into one XML file under a single root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Newtonsoft.Json;

namespace selbeZa
{
    /// <summary>
    /// Every public property reads or writes a variable of the same name through getVarX/setVar, so
    /// renaming a property also renames the stored column. The footprint is kept in coordinate slot
    /// 0 through loadCoords/saveCoords, and the coords field is refreshed from it by most geometry
    /// methods.
    /// </summary>
    public class csiEdificio : csiFacilityPart, ICsiPolyline
    {
        #region Campi privati
        /// <summary>
        /// Object type code for floors; the same value also appears as the literal 400 in
        /// clearData, getDataCount, getObjects and getStatisticData calls, so both must change
        /// together.
        /// </summary>
        public const int __OT_PIANO = 400;
        /// <summary>
        /// The letter prefixes fix the order of the groups, because a property grid sorts
        /// categories alphabetically, so "A) Generale" comes before "B) Posizione".
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPosizione = "B) Posizione";
        public const string catGeometria = "C) Geometria";
        public const string catCaratteristiche = "D) Caratteristiche";
        public const string catAnagrafica = "E) Anagrafica";
        public const string catMillesimi = "M) Tabelle millesimali";
        public const string catStime= "S) Stime";

        public static Boolean bDisegna3D = true;

        /// <summary>
        /// The only values Copertura accepts, and its first entry is the fallback for an unknown
        /// stored value; the RefKey on Copertura repeats the same two values as a semicolon list,
        /// so keep both in step.
        /// </summary>
        public static string[] _ListofTipoCopertura = new string[] { "piana", "falde inclinate" };
        public static string[] _ListofTipoForma= new string[] { "semplice", "composta" };

        /// <summary>
        /// Shared across all buildings; stays null until checkPiani or checkVani fills it from the
        /// floor or room names of a component.
        /// </summary>
        public static string[] _ListofPiani = null;
        public static string[] _ListofVani = null;

        /// <summary>
        /// Territory used for terrain elevation in getZo and for centring the wizard footprint; it
        /// is set in init, setWizardData and lazily in draw, and getZo dereferences it without a
        /// null check.
        /// </summary>
        csiTerritorio territorio = null;

        #endregion
        #region Costruttori
        /// <summary>
        /// Skips init, so territorio and coords stay unset until init or another loader runs; use
        /// this when the caller fills the row itself.
        /// </summary>
        public csiEdificio(csiComponent component) : base(component)
        {
            
        }
        /// <summary>
        /// Binds to row index and runs init immediately, which loads the footprint and applies
        /// component defaults.
        /// </summary>
        public csiEdificio(csiComponent component, int index) : base(component, index)
        {
            init();
  
        }
        /// <summary>
        /// Same as the two-argument-plus-index constructor, but init is run only when bInit is
        /// true, letting bulk loaders defer it.
        /// </summary>
        public csiEdificio(csiComponent component, int index,bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        /// <summary>
        /// Loads the first territory object, reads footprint slot 0 into coords, then lets the
        /// component apply its defaults; the coefficient labels below are filled only after that,
        /// so defaults cannot overwrite them.
        /// </summary>
        public override void init()
        {
            // Assegna i dati del territorio
            territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
            coords = loadCoords(0);
            component.setDefault(this);

            // Under the "stima" file extension, each appraisal attribute still holding the "(non
            // assegnato)" placeholder gets the label whose coefficient is 1.0; attributes already
            // chosen are left alone.
            if (getExt().Equals("stima"))
            {
                if (DotazioniEdificio.Equals("(non assegnato)"))
                    DotazioniEdificio = csiCoefficienteEdificioStiImm.getCoeffLabel(component, "Dotazioni", 1.0);
                if (StatoEdificio.Equals("(non assegnato)"))
                    StatoEdificio = csiCoefficienteEdificioStiImm.getCoeffLabel(component, "Stato", 1.0);
                if (TipologiaEdificio.Equals("(non assegnato)"))
                    TipologiaEdificio = csiCoefficienteEdificioStiImm.getCoeffLabel(component, "Tipologia", 1.0);
                if (ServiziAmbiente.Equals("(non assegnato)"))
                    ServiziAmbiente = csiCoefficienteTerritorioStiImm.getCoeffLabel(component, "Servizi", 1.0);
                if (ParcheggiAmbiente.Equals("(non assegnato)"))
                    ParcheggiAmbiente = csiCoefficienteTerritorioStiImm.getCoeffLabel(component, "Parcheggi", 1.0);
                if (VerdeAmbiente.Equals("(non assegnato)"))
                    VerdeAmbiente = csiCoefficienteTerritorioStiImm.getCoeffLabel(component, "Verde", 1.0);
                if (LivelloAmbiente.Equals("(non assegnato)"))
                    LivelloAmbiente = csiCoefficienteTerritorioStiImm.getCoeffLabel(component, "Ambiente", 1.0);
            }
        }
        /// <summary>
        /// Copies every field from the component's template object of this type and then overrides
        /// the name with the next free one, so the copied name never survives; CoeffGlobale starts
        /// at 1.0.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // copyFrom can open a rename prompt and a copy-floors question when the template has a
            // nonzero ID and a name and no load is in progress.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            CoeffGlobale = 1.0;
        }
        #endregion

        #region Overrides
        #region Wizard
        /// <summary>
        /// Static wizard state shared by every building and kept between runs, so a second wizard
        /// opening starts from the last submitted values refreshed from the current object.
        /// </summary>
        public static csiWizardDataEdiMod _data = null;
        public static bool bShowWizard = true;
        public override bool showWizard()
        {

            return bShowWizard;

        }

        /// <summary>
        /// The first call builds fresh wizard data named after the active file and lets a single
        /// subcomponent seed it; later calls overwrite the stored data with this building's current
        /// name, type, size and floor count.
        /// </summary>
        public override object getWizardData()
        {
            if (_data == null)
            {
                _data = new csiWizardDataEdiMod(component);
                _data.Nome = component.getActiveFileName(modelFileName.stringOnlyName);
                // Subcomponents are consulted only when there is exactly one; with zero or several
                // none of them contributes wizard defaults.
                if (component.subComponents.Count == 1)
                    if (!object.Equals(component.subComponents[0],null))
                        component.subComponents[0].initWizardData(_data);
                
            }
            else
            { 
                _data.Nome = this.Nome;
                _data.Descrizione = Descrizione;
                _data.bCondominio = Condominio;
                _data.Tipo = Tipo;
                _data.Struttura = Struttura;
                _data.ediLx = Lunghezza;
                _data.ediLy = Larghezza;
                // Counts every floor row, so a basement or attic created by an earlier wizard run
                // is included in nPiani.
                _data.nPiani = component.getDataCount(400);
                _data.bMakeAscensoriScale = true;
                
            }
            return _data;
        }

        /// <summary>
        /// Rebuilds the whole building from wizard data: existing dependent objects are removed,
        /// the footprint is placed, floors are stacked, then stairs, lift and units are added,
        /// because those later objects look up floors by position or name.
        /// </summary>
        public override void setWizardData(object data)
        {
            territorio = component.getTerritorio();
            _data = (csiWizardDataEdiMod)data;
            double quota = 0;
            // Elimina eventuali piani e vani presenti
            component.clearData(405);
            component.clearData(401);
            component.clearData(402);
            component.clearData(403);
            component.clearData(400);//piani
            component.clearData(406);
            component.clearData(544);
            component.clearData(545);

            Nome = _data.Nome;
            Descrizione = _data.Descrizione;
            Indirizzo = _data.Indirizzo;
            // Assegna le coordinate a se stesso
            double ix = (territorio.Lunghezza - _data.ediLx) / 2;
            double iy = (territorio.Larghezza - _data.ediLy) / 2;
            coords = new point3D[4];
            coords[0] = new point3D(ix, iy, 0);
            coords[1] = new point3D(ix + _data.ediLx, iy, 0);
            coords[2] = new point3D(ix + _data.ediLx, iy + _data.ediLy, 0);
            coords[3] = new point3D(ix, iy + _data.ediLy, 0);

            // The footprint is saved before the floors are built because each floor receives the
            // same coordinates and the attic reloads them from slot 0.
            saveCoords(0, coords);
            Condominio = _data.bCondominio;
            Categoria = _data.Categoria;
            Tipo = _data.Tipo;
            Struttura = _data.Struttura;
            
            // getZo reads the coords field and territorio, both assigned just above, so this line
            // must stay after them; the x and y arguments do not change the result.
            QuotaPC = getZo(coords[0].x,coords[0].y);
            csiPiano piano;
            // Crea i piani e scala e ascensore
            if (_data.bInterrato)
            {
                piano = new csiPiano(component);
                piano.createDataRow();
                piano.setDefault();
                piano.Nome="Interrato";
                piano.h = _data.hInterrato/100;
                piano.hSolaio = _data.hSolaio/100;
                piano.quota_pc=(-_data.hInterrato)/100;
                piano.saveCoords(0, coords);
                component.addNewObject(piano);
            }
            // Floor 1 is named "PianoTerra" and floor i > 1 is named "Piano" + (i - 1), so three
            // floors become PianoTerra, Piano1 and Piano2.
            for (int i = 1; i <= _data.nPiani; i++)
            {
                piano = new csiPiano(component);
                piano.createDataRow();
                piano.setDefault();
                if (i == 1)
                    piano.Nome = "PianoTerra";
                else
                    piano.Nome = "Piano" + (i - 1).ToString();
                piano.h = _data.hPiano/100;
                piano.quota_pc = quota;
                piano.hSolaio = _data.hSolaio/100;
                piano.saveCoords(0, coords);
                component.addNewObject(piano);
                // Each floor starts where the previous floor and its slab end: with hPiano 300 and
                // hSolaio 30, the quotas are 0, 3.3 and 6.6, and quota then holds 9.9 for a
                // following attic.
                quota += piano.h+piano.hSolaio;
            }
            // The attic sits at the accumulated quota above the last regular floor and takes the
            // footprint saved in slot 0.
            if (_data.bMansarda)
            {
                piano = new csiPiano(component);
                piano.createDataRow();
                piano.setDefault();
                piano.Nome = "Mansarda";
                piano.h = _data.hMansarda/100;
                piano.hSolaio = _data.hSolaio/100;
                piano.quota_pc = quota;
                piano.saveCoords(0, loadCoords(0));
                component.addNewObject(piano);
            }
            if (_data.bMakeAscensoriScale)
            {
                // A stair is created only when exactly one is requested; it spans from the first
                // floor created (the basement when present) to the top regular floor.
                if (_data.nScale == 1)
                {
                    csiVanoScala scala = new csiVanoScala(component);
                    scala.createDataRow();
                    scala.setDefault();
                    scala.Tipologia = component.getDefaultTipologia(scala.csiType()).Nome;
                    scala.daPiano=component.getObject(__OT_PIANO,1).getVarS("Nome");
                    // When a basement exists it was added first, so the top regular floor is the
                    // (nPiani + 1)-th floor created; the attic is never the upper end.
                    scala.aPiano=component.getObject(__OT_PIANO,_data.bInterrato ? _data.nPiani + 1 : _data.nPiani).getVarS("Nome");
                    
                    component.addNewObject(scala);

                }

                // A lift named "A" is added only for exactly one lift together with exactly one
                // stair, using the same floor span as the stair.
                if (_data.nAscensori == 1 && _data.nScale == 1)
                {
                    csiVanoAscensore asc = new csiVanoAscensore(component);
                    asc.createDataRow();
                    asc.setDefault();
                    asc.Nome = "A";
                    asc.Tipologia = component.getDefaultTipologia(asc.csiType()).Nome;
                    asc.daPiano = component.getObject(__OT_PIANO, 1).getVarS("Nome");
                    asc.aPiano = component.getObject(__OT_PIANO, _data.bInterrato ? _data.nPiani + 1 : _data.nPiani).getVarS("Nome");
                    component.addNewObject(asc);

                }
            }
            // A single unit takes its name, floor, internal number, commercial area and price
            // directly from the wizard, with a main area of 0.
            if (_data.bMakeUnità)
                if (_data.nUnità == 1)
                {
                    csiUnitaImmobiliare unita = new csiUnitaImmobiliare(component);
                    unita.createDataRow();
                    unita.setDefault();
                    unita.Nome = _data.NomeUnità;
                    unita.Descrizione = _data.DescrizioneUnità;
                    unita.Piano = _data.PianoUnità;
                    unita.Interno = _data.InternoUnità;
                    if (_data.nScale == 1)
                        unita.Scala = "A";
                    unita.SupPrincipale = 0;
                    unita.SupComm = _data.SupCommUnità;
                    unita.Prezzo = _data.PrezzoUnità;
                    unita.Rn = _data.RnUnità;
                    component.addNewObject(unita);
                }
                else if (_data.nUnità > 1)
                {
                    // Area per unit is footprint times floors divided by units: 20 x 10 x 3 / 6 =
                    // 100.
                    double supAlloggio = _data.ediLx * _data.ediLy * _data.nPiani / _data.nUnità;
                    double appartStimati = (double)_data.nUnità / _data.nPiani;
                    // Without units on the ground floor the units are spread over one floor fewer:
                    // 6 units on 3 floors gives 3 per floor instead of 2.
                    if (!_data.uiPT) appartStimati = (double)_data.nUnità / (_data.nPiani - 1);
                    // nUi4Scala is the number of units per floor on each stair, kept as a double
                    // so fractional shares survive.
                    double nUi4Scala = (appartStimati / _data.nScale);
                    for (int iScala = 1; iScala <= _data.nScale; iScala++)
                    {
                        // Stair letters run from 'A' for the first stair, so iScala 2 gives 'B'.
                        char lScala = System.Convert.ToChar(65 + (iScala - 1));
                        // Units per stair use integer division, so 7 units over 2 stairs gives 3
                        // per stair.
                        for (int iUnità = 1; iUnità <= (_data.nUnità) / _data.nScale; iUnità++)
                        {
                            csiUnitaImmobiliare unita = new csiUnitaImmobiliare(component);
                            unita.createDataRow();
                            unita.setDefault();
                            unita.Nome = lScala.ToString() + iUnità;
                            unita.Descrizione = "Unità n°" + iUnità + " scala " + lScala;
                            // Units are assigned floors in blocks of nUi4Scala: with 2 per floor,
                            // units 1-2 get floor 1, 3-4 floor 2 and 5-6 floor 3 (3 / 2 truncates
                            // to 1 and the remainder 1 adds one); without ground-floor units every
                            // index moves up by one.
                            int iPiano = System.Convert.ToInt16(Math.Truncate(iUnità / nUi4Scala));
                            if ((iUnità % nUi4Scala) > 0) iPiano = iPiano + 1;
                            if (!_data.uiPT) iPiano = iPiano + 1;
                            
                            // Floor index 1 maps to "PianoTerra", 2..nPiani to "Piano1" onward,
                            // and any index above nPiani skips the unit entirely, so it is never
                            // added.
                            if (iPiano == 1)
                                unita.Piano = "PianoTerra";
                            else
                            if (iPiano > 1 && iPiano <= _data.nPiani)
                                unita.Piano = "Piano" + (iPiano - 1).ToString();
                            else
                                continue;

                            unita.Interno = iUnità.ToString();
                            unita.Scala = lScala.ToString();
                            // The per-unit area is written to SupVirtuale, SupPrincipale and
                            // SupComm alike, and every unit is placed on table "A".
                            unita.setVar("SupVirtuale", supAlloggio);
                            unita.Tabelle = "A";
                            unita.SupPrincipale  = supAlloggio;
                            unita.SupComm = supAlloggio;

                            //Unità immobiliari
                            component.addNewObject(unita);
                        }
                    }
                }
            if (_data.bMakeUnità)
            {
                // Cellars, shops and garages are numbered from 1 with prefixes "C", "N" and "Box"
                // and are all placed on "PianoTerra" of this building.
                for (int i = 1; i <= _data.nCantinole; i++)
                    csiUnitaImmobiliare.add(component, "C" + i.ToString(), "Cantinola n°" + i.ToString(), Nome,"1","PianoTerra","");
                for (int i = 1; i <= _data.nNegozi; i++)
                    csiUnitaImmobiliare.add(component, "N" + i.ToString(), "Negozio n°" + i.ToString(), Nome, "1", "PianoTerra", "");
                for (int i = 1; i <= _data.nBox; i++)
                    csiUnitaImmobiliare.add(component, "Box" + i.ToString(), "Box n°" + i.ToString(), Nome, "1", "PianoTerra", "");
            }
            if (_data.bMakeVaniUnità)
            {
                for (int ivu = 1; ivu <= component.getDataCount(406); ivu++)
                {
                    csiUnitaImmobiliare vaniunita=(csiUnitaImmobiliare)component.getObject(406,ivu);
                }
            }
            // Like getWizardData, only a single subcomponent receives the wizard data.
            if (component.subComponents.Count == 1)
                component.subComponents[0].applyWizardData(_data);
            
        }

        

        #endregion
        /// <summary>
        /// Buildings are left out of drawing sheets.
        /// </summary>
        public override bool includiInTavola()
        {
            return false;
        }

        /// <summary>
        /// After the base copy the argument is cast to csiEdificio, so passing another object type
        /// throws InvalidCastException.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            
            csiEdificio edificio = (csiEdificio)csiObj;
            Nome = edificio.Nome;
            Anno= edificio.Anno;
            Indirizzo = edificio.Indirizzo;
            setVar("Comune", edificio.Comune);
            setVar("Prov", edificio.Prov);
            Categoria= edificio.Categoria;
            Struttura= edificio.Struttura;
            Tipo= edificio.Tipo;
            Costruttore= edificio.Costruttore;
            Nord= edificio.Nord;
            Lat= edificio.Lat;
            Long= edificio.Long;
            Descrizione= edificio.Descrizione;
            LivelloAmbiente = edificio.LivelloAmbiente;
            VerdeAmbiente = edificio.VerdeAmbiente;
            ParcheggiAmbiente = edificio.ParcheggiAmbiente;
            ServiziAmbiente = edificio.ServiziAmbiente;
            DotazioniEdificio = edificio.DotazioniEdificio;
            StatoEdificio = edificio.StatoEdificio;
            TipologiaEdificio = edificio.TipologiaEdificio;

            // The interactive part runs only outside loading and only for a saved source (nonzero
            // ID) with a name, so file loading and template defaults never prompt.
            if (!csiComponent.bLoading && edificio.ID != 0 && !edificio.Nome.Equals(""))
            {
                //Controllo nuovo nome
                String nuovoNome = "";
                // An empty answer keeps the copied name unchanged.
                nuovoNome = csiActionCommand.getInputString(component, this, "Nome", edificio.Nome);
                if (!nuovoNome.Equals(""))
                    Nome = nuovoNome;
                // Verifica se viene copiato da un edificio esistente e se ci sono piani e se l'utente vuole copiare anche i piani
                csiObject[] piani = component.getObjects(__OT_PIANO, "Edificio", edificio.Nome);
                if (piani != null && piani.Length != 0)
                {
                    if (!edificio.Nome.Equals("") && csiActionCommand.ShowQueryYesNo(component, this, "Copiare anche i piani(" + piani.Length + ") e le scale?"))
                    {
                        // Copio anche i piani associati all'edificio
                        foreach (csiObject obj in piani)
                        {
                            csiPiano piano = obj as csiPiano;
                            // Each new floor copies the footprint, quota, height and slab of the
                            // original, and is bound to the new name only when add returns an
                            // object.
                            csiPiano nuovoPiano = csiPiano.add(component, piano.Nome, piano.loadCoords(0), piano.quota_pc, piano.h, piano.hSolaio);
                            if (nuovoPiano != null)
                                nuovoPiano.Edificio = Nome;
                        }
                        // Copio anche le scale associate all'edificio
                        csiObject[] scale = component.getObjects(544, "Edificio", edificio.Nome);
                        if (scale != null && scale.Length != 0)
                        {
                            foreach (csiObject obj in scale)
                            {
                                csiVanoScala scala = obj as csiVanoScala;
                                csiVanoScala nuovaScala = csiVanoScala.add(component, scala.Nome);
                                if (nuovaScala != null)
                                    nuovaScala.Edificio = Nome;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Marks the building as a single-instance object in its component.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        public override string objectName()
        {
            return "Edificio";
        }

        

        /// <summary>
        /// Type code of this class; add and exportEdificio also use the literal 408.
        /// </summary>
        public override int csiType()
        {
            return 408;
        }

        public override int getIcon(int mode)
        {
            return 194;
        }

        public override string getName()
        {
            return Nome;
        }
        public override string getGeometryType(string viewtype)
        {
            return "areale";
        }

        /// <summary>
        /// Type code of the parent object class in the component hierarchy.
        /// </summary>
        public override int csiParent()
        {
            return 113;
        }

        /// <summary>
        /// Uses the territory's view name, so the building shares its views.
        /// </summary>
        public override string getViewName(csiDrawMode mode)
        {
            return component.getTerritorio().getViewName(mode);
        }


        /// <summary>
        /// During insertion any existing building with the same name rejects the new one; an empty
        /// name is rejected in every mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            
            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Reading Altezza also stores the computed height in the "Altezza" variable.
            return Nome + "(" + Altezza + " m)";
            
        }
        #endregion
        #region ICsiPolyline
        /// <summary>
        /// The polyline is reported as rectangular in both shape queries, in metres, with its
        /// origin shown.
        /// </summary>
        public string getShapeType()
        {
            return "Rettangolare";
        }
        public string getShapesType()
        {
            return "Rettangolare";
        }
        public uSdM_L getUnit()
        {
            return uSdM_L.m;
        }
        public bool bViewOrigin()
        {
            return true;
        }

        #endregion
        #region Comandi grafici
        public override string[] getNewObjectList()
        {
            return new string[] { "Crea da polilinee", "Definisci sagoma" };
        }

        /// <summary>
        /// These reference lookups always throw, with the method signature as the message.
        /// </summary>
        public override csiRifInfo getRif()
        {
            throw new Exception("csiEdificio.getRif()");
        }

        public override csiRifInfo getRif(double x,double y)
        {
            throw new Exception("csiEdificio.getRif(x,y)");
        }
        public override csiRifInfo getChildRif()
        {
            throw new Exception("csiEdificio.getChildRif()");
        }
        #endregion
        #region Comandi testuali
        /// <summary>
        /// Only "Costruttore" has a lookup: the registry list editor is opened and the chosen
        /// entry's Nominativo is returned, or an empty string when nothing is chosen; other
        /// variables return value unchanged.
        /// </summary>
        public override string find(object sender,string varname, string value)
        {
            if (varname.Equals("Costruttore"))
            {
                csiAnagrafica ana = (csiAnagrafica)csiActionCommand.SelectByListEditor(this.component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", true, this.component.getCmpArchivio("anagrafica"),false);
                if (!object.Equals(ana,null))
                    return ana.Nominativo;
                else
                    return "";
            }
            else
                return value;
        }

        
        /// <summary>
        /// Placement and styling fields always stay hidden; outside the "stima" extension the
        /// appraisal fields and coefficients are hidden as well.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lst=new List<string>();
            lst.AddRange(new string[] {"Tipologia","Costo","Tags","TipoElemento","Disabilitato","Stile","X","Y","Z","XLog","YLog","ZLog","X2","Y2","CoordinateLog"});
            if (!getExt().Equals("stima"))
                lst.AddRange(new string[] { "DotazioniEdificio", "StatoEdificio", "LivelloAmbiente", "ParcheggiAmbiente", "VerdeAmbiente", "ServiziAmbiente", "TipologiaEdificio", "CoeffAlfa", "CoeffBeta", "CoeffGlobale" });
            return lst.ToArray();

        }
        /// <summary>
        /// Under the "condo" and "stima" extensions, creating a building goes through
        /// onAlternativeNewObject, which opens the wizard.
        /// </summary>
        public override bool isAlternativeNew()
        {
            return (getExt().Equals("condo") || getExt().Equals("stima"));
        }

        public override void onAlternativeNewObject()
        {
            csiActionCommand.ShowWizard(component, this, csiType(), 0);
        }
        
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        /// <summary>
        /// Standard file-dialog filter, showing only .xlsx files.
        /// </summary>
        public override string getFilterImportData(int mode)
        {
            return "File edifici (.xlsx)|*.xlsx";
        }

        /// <summary>
        /// Checks only that the file exists and that the extension is exactly ".xlsx"; the
        /// comparison is case-sensitive, so ".XLSX" returns false, and the file is not opened.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!System.IO.File.Exists(filename))
                return false; // File non esistente
            if (!System.IO.Path.GetExtension(filename).Equals(".xlsx"))
                return false;// Estensione di file non corretta
            return true;
        }
        #endregion
        #region Export
        /// <summary>
        /// Writes one element named "Edificio" holding the name, description, address and
        /// municipality; Comune reads the site and caches its value while writing.
        /// </summary>
        public override void exportModel(XmlWriter writer, string format)
        {
            
            writer.WriteStartElement(objectName());
            writer.WriteElementString("Nome", Nome);
            writer.WriteElementString("Descrizione", Descrizione);
            writer.WriteElementString("Indirizzo", Indirizzo);
            writer.WriteElementString("Comune", Comune);
            writer.WriteEndElement();
            
        }
        /// <summary>
        /// Writes the main tables unconditionally and the optional ones only when they exist, all
        /// into one file, then rewrites the file so the result has a single EdiModDataSet root.
        /// </summary>
        public bool exportEdificio(String filename,string filter)
        {
            DataSet ds = component.getDataSet(csiType());
            DataTable tab255 = component.getDataTable(255);
            DataTable tab113 = component.getDataTable(csiTerritorio.CSI_TYPE);
            DataTable tab408 = component.getDataTable(408);
            DataTable tab114 = component.getDataTable(114);
            DataTable tab523 = component.getDataTable(csiPuntoTopografico.CSI_TYPE);
            DataTable tab406 = component.getDataTable(406);
            DataTable tab400 = component.getDataTable(__OT_PIANO);
            DataTable tab544 = component.getDataTable(544);
            DataTable tab545 = component.getDataTable(545);
            DataTable tab407 = component.getDataTable(407);
            DataTable tab904 = component.getDataTable(904);

            // Each WriteXml call emits its own fragment, so the raw file holds several consecutive
            // documents until it is rewritten below.
            StreamWriter sw = new StreamWriter(filename);
            tab255.WriteXml(sw); //255
            tab113.WriteXml(sw); //113
            tab408.WriteXml(sw); //408
            
            if (!object.Equals(tab904,null)) 
                tab904.WriteXml(sw);// 904 
            if (!object.Equals(tab523,null)) 
                tab523.WriteXml(sw);// 523 
            if (!object.Equals(tab114,null)) 
                tab114.WriteXml(sw);// 114 
            if (!object.Equals(tab406,null)) 
                tab406.WriteXml(sw);// 406 
            if (!object.Equals(tab400,null)) 
                tab400.WriteXml(sw);// 400 
            if (!object.Equals(tab544,null)) 
                tab544.WriteXml(sw);// 544 
            if (!object.Equals(tab545,null)) 
                tab545.WriteXml(sw);// 545 

            // Table 405 is written only when table 407 exists.
            if (!object.Equals(tab407,null))
            {
                tab407.WriteXml(sw);// 407 
                DataTable tab405 = component.getDataTable(405);
                if (!object.Equals(tab405,null)) 
                    tab405.WriteXml(sw);// 405 
            }
            
            // The writer is closed before reading so the whole content is flushed; the file is
            // then read back in full and replaced.
            sw.Close();
            StreamReader sr = new StreamReader(filename);
            string sXMLDataSetString = sr.ReadToEnd();
            sr.Close();
            // Removes the opening, closing and self-closing wrapper elements named after the data
            // set, leaving only the table rows.
            sXMLDataSetString = sXMLDataSetString.Replace("<" + ds.DataSetName + ">","");
            sXMLDataSetString = sXMLDataSetString.Replace("</" + ds.DataSetName + ">", "");
            sXMLDataSetString = sXMLDataSetString.Replace("<" + ds.DataSetName + " />", "");
            // Adds an XML declaration and a single EdiModDataSet root around all rows, with the
            // matching closing tag appended at the end.
            sXMLDataSetString=sXMLDataSetString.Insert(0,"<?xml version=\"1.0\" standalone=\"yes\"?>\n\r<EdiModDataSet>");
            sXMLDataSetString += "</EdiModDataSet>";
            sw = new StreamWriter(filename);
            sw.Write(sXMLDataSetString);
            sw.Close();
            return true;
        }
        #endregion
        /// <summary>
        /// Appends the floors and the units of the component as JSON child arrays named "Piani" and
        /// "UnitaImmobiliari".
        /// </summary>
        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            strJson = component.childrenToJson(strJson, "Piani", 400, "", "");
            strJson = component.childrenToJson(strJson, "UnitaImmobiliari", 406, "", "");
            return strJson;
        }
        public void saveCoordsPiani(point3D[] coords)
        {
        }
        
        #region Comandi
        /// <summary>
        /// Refreshes the shared floor-name list from the names in the floor table; checkVani does
        /// the same for table 407.
        /// </summary>
        public static void checkPiani(csiComponent component)
        {
            _ListofPiani = component.fillStringList(_ListofPiani, 400, "Nome",true);
        }
        public static void checkVani(csiComponent component)
        {
            _ListofVani = component.fillStringList(_ListofVani, 407, "Nome",true);
        }

        /// <summary>
        /// The model file of a building is its name with ".edi" in the folder of the active file,
        /// so a building named B1 maps to that folder + "B1.edi"; renaming the building changes the
        /// path.
        /// </summary>
        public string getPath()
        {
            return (component.getActiveFileName(modelFileName.path) + Nome + ".edi");
        }
        #endregion
        #region Altro
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            // Verifica se è possibile eseguire un'operazione sulla polilinea
            // In caso contrario viene ritornata la causa per cui non è possibile eseguire l'operazione
            return "";
        }
        /// <summary>
        /// Vertex operations work on this object through csiRappresentazioneArea; those taking a
        /// mode use the draw mode to interpret coordinates.
        /// </summary>
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }
        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            csiRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
        }
        public void removeVertex(int index)
        {
            csiRappresentazioneArea.removeVertex(this, index);
        }
        public point3D getVertex(int index)
        {
            return csiRappresentazioneArea.getVertex(this, index);
        }
        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            new csiRappresentazioneArea(this).insertVertex(mode, index, x, y);
        }
        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            new csiRappresentazioneArea(this).insertVertexRelative(mode, index, dx, dy);
        }
        public void invertVertex()
        {
            getRappresentazione().invertVertex(null);
        }
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            return getRappresentazione().getNearestVertex(mode, coords, x, y, bLocal);
        }
        public double getProg(int v, bool b3D)
        {
            return getRappresentazione().getProg(v, b3D);
        }
        /// <summary>
        /// Builds a fresh area representation loaded with footprint slot 0 on every call, so it
        /// always reflects the saved coordinates rather than the coords field.
        /// </summary>
        csiRappresentazioneArea getRappresentazione()
        {
            csiRappresentazioneArea area = new csiRappresentazioneArea(this);
            area.coords = loadCoords(0);
            return area;
        }

        //Dimensioni
        public double[] getDim()
        {
            // Ritorna le dimensioni dell'edificio
            coords = loadCoords(0);
            // With no footprint the result has four elements, 0, 0, 1000 and 1000, whereas a
            // loaded footprint gives three extents.
            if (coords == null)
                return new double[] { 0, 0, 1000, 1000 };

            // The minima start at 1e9 and the maxima at -1e9 so the first vertex replaces them;
            // coordinates beyond those magnitudes would not be bounded correctly.
            double xmin = 1000000000;
            double ymin = 1000000000;
            double zmin = 1000000000;

            double xmax = -1000000000;
            double ymax = -1000000000;
            double zmax = -1000000000;
            foreach (point3D p in coords)
            {
                if (p.x < xmin)
                    xmin = p.x;
                if (p.x > xmax)
                    xmax = p.x;
                if (p.y < ymin)
                    ymin = p.y;
                if (p.y > ymax)
                    ymax = p.y;
                if (p.z < zmin)
                    zmin = p.z;
                if (p.z > zmax)
                    zmax = p.z;
            }
            // Extents along x, y and z: a footprint from (40,35) to (60,45) gives 20, 10 and 0.
            double[] ret = new double[3];
            ret[0] = xmax - xmin;
            ret[1] = ymax - ymin;
            ret[2] = zmax - zmin;

            return ret;
        }

        /// <summary>
        /// Area comes from the saved footprint polygon.
        /// </summary>
        public double getSuperficie()
        {
            // Ritorna le superficie dell'edificio
            return geometry.calcArea(loadCoords(0));
        }
        /// <summary>
        /// Always returns the footprint-based elevation of getZo(); x and y do not affect the
        /// result.
        /// </summary>
        public double getZo(double x, double y)
        {
            return getZo();
        }
        /// <summary>
        /// Returns [xmin, ymin, xmax, ymax] of the saved footprint, or null when none is stored.
        /// </summary>
        public double[] getBounds()
        {
            //ritorna il rettangolo in cui è contenuto l'edificio
            coords =loadCoords(0);
            if (object.Equals(coords, null))
                return null;
            double xmin = 1000000000;
            double ymin = 1000000000;

            double xmax = -1000000000;
            double ymax = -1000000000;

            foreach (point3D p in coords)
            {
                if (p.x < xmin)
                    xmin = p.x;
                if (p.x > xmax)
                    xmax = p.x;
                if (p.y < ymin)
                    ymin = p.y;
                if (p.y > ymax)
                    ymax = p.y;
            }

            double[] ret = new double[4];
            ret[0] = xmin;
            ret[1] = ymin;
            ret[2] = xmax;
            ret[3] = ymax;

            return ret;
        }
        /// <summary>
        /// Returns 0 when the coords field is empty or the polygon geometry cannot be computed;
        /// otherwise the terrain elevation at the polygon point is read in metres.
        /// </summary>
        public double getZo()
        {
            // Ritorna la Quota zo
            if (object.Equals(coords, null))
                return 0;
            // Splits the vertices into separate x and y arrays for the polygon routine, and
            // elements 1 and 2 of its result are then used as the point on the terrain.
            double[] dim = geometry.calcGeometriaPoligono(Array.ConvertAll(coords, p => p.x), Array.ConvertAll(coords, p => p.y));
            if (object.Equals(dim, null))
                return 0;
            return territorio.getZ(dim[1], dim[2], uSdM.m, false);
        }

        /// <summary>
        /// Converts the Altezza value in metres to centimetres, so 9.9 m gives 990; position is
        /// ignored, and the eaves height is the same value.
        /// </summary>
        public double getH(double x, double y)
        {
            // ritorna l'altezza dell'edificio in cm
            return Altezza*100.0;
        }

        public double getHgronda()
        {
            //Ritorna l'altezza dell'edificio
            return Altezza*100.0;
        }

        public double getHfondazione()
        {
            // Ritorna l'altezza in cm delle fondazioni
            return 0;
        }

        /// <summary>
        /// Collects quota_pc of every floor in the component, not only this building's, and sorts
        /// ascending, so a basement at -3 comes first.
        /// </summary>
        public double[] getQuotePiani()
        {
            List<double> quotepiani = new List<double>();
            csiObject[] piani = component.getObjects(__OT_PIANO);
            if (!object.Equals(piani, null))
            {
                foreach (csiObject piano in piani)
                    quotepiani.Add(piano.getVarD("quota_pc"));
            }
            quotepiani.Sort();
            return quotepiani.ToArray();
        }

        public point3D getChangePositionPoint(string oldPos, string newPos)
        {
            // Ritorna il punto di spostamento tra i due riferimenti (specifico edificio)
            point3D ptChange = new point3D(0,0,0);
            csiRifInfo oldRif = null;
            csiRifInfo newRif = null;
            oldRif = getChildRif();
            newRif = getChildRif();
            if (!object.Equals(newRif, null) && !object.Equals(oldRif,null))
            {
                ptChange.x = newRif.x - oldRif.x;
                ptChange.y = newRif.y - oldRif.y;
            }

            return ptChange;
        }

        /// <summary>
        /// Sums straight segments between consecutive vertices without closing the last back to the
        /// first, and divides by 100: vertices (0,0), (2000,0), (2000,1000), (0,1000) give (2000 +
        /// 1000 + 2000) / 100 = 50.
        /// </summary>
        public double getLunghezza(bool b3D)
        {
            double ret = 0;
            if (object.Equals(coords, null))
                coords = loadCoords(0);
            if (object.Equals(coords, null))
                return ret;

            for (int i = 1; i < coords.Length; i++)
            {
                // b3D includes the z difference in each segment; otherwise only the planar
                // distance counts.
                if (b3D)
                    ret += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    ret += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }

            return ret/100.0;         
        }

        /// <summary>
        /// Adds element 1 of the statistics for floor height and for slab thickness and divides by
        /// 100; any exception, for instance when there are no floors, yields 0.
        /// </summary>
        public double getAltezza()
        {
            // Ritorna l'altezza dell'edificio (calcola quella massima dei piani)
            try
            {
                double[] hpiano = component.getStatisticData(400, "h");
                double[] hsolaio = component.getStatisticData(400, "hSolaio");
                return (hpiano[1]+hsolaio[1])/100.0;
            }
            catch
            {
                return 0;
            }

        }
        //----
        public override int onRemoving()
        {
            // Notifies and then removes the floors and stairs whose Edificio field equals this
            // name, returning how many were removed in total; a renamed building no longer matches
            // floors stored under the old name.
            int i=0;
            component.onRemoving(400, "Edificio", Nome);
            i+=component.removeObjects(400, "Edificio",Nome);
            component.onRemoving(544, "Edificio", Nome);
            i += component.removeObjects(544, "Edificio", Nome);
            return i;
        }
        #endregion

        #region Proprietà
        /// <summary>
        /// Name used as the key for floors and stairs through their Edificio field, for the model
        /// file path and for the duplicate check in getCheck.
        /// </summary>
        [Description("Nome"), Category(catGenerale), Json]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Indirizzo"), Category(catPosizione), Json]
        public string Indirizzo
        {
            get { return getVarS("Indirizzo"); }
            set { setVar("Indirizzo",value); }
        }
        /// <summary>
        /// Read-only: the municipality comes from the component's site object and is stored into
        /// this row on every read; without a site it returns an empty string and stores nothing.
        /// </summary>
        [Description("Comune"), Category(catPosizione), TypeConverter(typeof(objStringConverter)),RefKey(2,"Comune.Nome"),Json]
        public string Comune
        {
            get
            {
                csiObject sito = component.getSito();
                if (sito != null)
                    return setVarS("Comune", sito.getVarS("Comune"));
                else
                    return "";
            }
        }

        /// <summary>
        /// Same as Comune, for the province.
        /// </summary>
        [Description("Provincia"), Category(catPosizione), Json]
        public string Prov
        {
            get
            {
                csiObject sito = component.getSito();
                if (sito != null)
                    return setVarS("Prov", sito.getVarS("Prov"));
                else
                    return "";
            }
        }

        [Description("Anno di costruzione"), Category(catAnagrafica), Json]
        public int Anno
        {
            get { return getVarI("Anno"); }
            set { setVar("Anno", value); }
        }

        /// <summary>
        /// Falls back to the first category when the stored one is not valid.
        /// </summary>
        [Description("Categoria"), Category(catCaratteristiche), TypeConverter(typeof(objStringConverter)), Json]
        public string Categoria
        {
            get { return getCheckString("Categoria", Edifici._ListofCategoria[0]); }
            // Setting a category also records it in the static _Categoria for the converter and
            // clears Tipo, because the valid types depend on the category.
            set { setVar("Categoria", value); _Categoria=value; setVar("Tipo", ""); }
        }
        /// <summary>
        /// Category used by the Tipo dropdown when the grid does not give a building instance.
        /// </summary>
        public static string _Categoria = "Residenziale";

        /// <summary>
        /// The default and valid types come from the list matching the current category; for a
        /// category beyond the first three the getter returns an empty string.
        /// </summary>
        [Description("Tipo"), Category(catCaratteristiche), TypeConverter(typeof(objStringConverter)), Json]
        public string Tipo
        {
            get
            {
                if (Categoria.Equals(Edifici._ListofCategoria[0]))
                    return getCheckString("Tipo", Edifici._ListofTipoResidenziale[0]);
                else if (Categoria.Equals(Edifici._ListofCategoria[1]))
                    return getCheckString("Tipo", Edifici._ListofTipoTerziario[0]);
                else if (Categoria.Equals(Edifici._ListofCategoria[2]))
                    return getCheckString("Tipo", Edifici._ListofTipoIndustriale[0]);
                else
                    return "";
            }
            set { setVar("Tipo",value); }
        }


        [Description("Struttura"), Category(catCaratteristiche), TypeConverter(typeof(objStringConverter)), Json]
        public string Struttura
        {
            get { return getCheckString("Struttura", Edifici._ListofTipologiaEdilizia[0]); }
            set { setVar("Struttura", value); }
        }

        [TypeConverter(typeof(edsBooleanConverter)), Description("L'edificio ha un condominio proprio"), Category(catGenerale), Json]
        public bool Condominio
        {
            get { return getVarB("Condominio"); }
            set { setVar("Condominio", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),Description("Costruttore"), Category(catAnagrafica)]
        public string Costruttore
        {
            get { return getVarS("Costruttore"); }
            set { setVar("Costruttore", value); }
        }

        
        [Description("Direzione del NORD (°)"), Category(catPosizione), Json]
        public double Nord
        {
            get { return getVarD("Nord"); }
            set { setVar("Nord", value); }
        }

        /// <summary>
        /// Edited with a multi-line text editor.
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Json, Description("Descrizione"), Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// Ground level above sea level, set by the wizard from getZo.
        /// </summary>
        [SdM(uSdM.m,uSdM.m), DisplayName("Quota piano campagna"), Description("Quota s.l.m. di imposta del piano campagna"), Category(catPosizione), TypeConverter(typeof(selneNorDoubleConverter))]
        public double QuotaPC
        {
            get { return getVarD("QuotaPC"); }
            set { setVar("QuotaPC", value); }
        }

        [Description("Latitudine su mappa"), Category(catPosizione),Extended(true), Json]
        public double Lat
        {
            get { return getVarD("Lat"); }
            set { setVar("Lat", value); }
        }

        [Description("Longitudine su mappa"), Category(catPosizione),Extended(true), Json]
        public double Long
        {
            get { return getVarD("Long"); }
            set { setVar("Long", value); }
        }

        /// <summary>
        /// Computed from the footprint on each read, so there is no setter; a new size needs new
        /// coordinates.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Description("Lunghezza lungo la direzione X"), Category(catGeometria), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lunghezza
        {
            get { return getDim()[0]; }
        }

        [SdM(uSdM.m,uSdM.ft), Description("Lunghezza lungo la direzione Y"), Category(catGeometria), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Larghezza
        {
            get { return getDim()[1]; }
        }

        [SdM(uSdM.mq,uSdM.ftsq), Description("Superficie"), Category(catGeometria), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Superficie
        {
            get { return getSuperficie(); }
        }

        /// <summary>
        /// Recomputed from the floors on each read and cached into the "Altezza" variable.
        /// </summary>
        [SdM(uSdM.m,uSdM.ft), Description("Altezza massima"), Category(catGeometria), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Altezza
        {
            get { return setVarD("Altezza",getAltezza()); }
        }
        
        [Description("Tipo di copertura"), Category(catCaratteristiche), TypeConverter(typeof(objStringConverter)), RefKey(1, "piana;falde inclinate")]
        public string Copertura
        {
            // A stored value not in _ListofTipoCopertura, including an empty one, reads as
            // "piana".
            get
            {
                string fox = getVarS("Copertura");
                for (int i = 1; i <= _ListofTipoCopertura.Length; i++)
                    if (_ListofTipoCopertura[i - 1] == fox)
                        return fox;
                return _ListofTipoCopertura[0];
            }
            // Values not in the list are ignored, leaving the stored value unchanged.
            set
            {
                for (int i = 1; i <= _ListofTipoCopertura.Length; i++)
                    if (_ListofTipoCopertura[i - 1] == value)
                        setVar("Copertura", _ListofTipoCopertura[i - 1]);
            }
        }
        public static string[] _ListofLivelloAmbiente = null;
        /// <summary>
        /// These appraisal attributes default to "(non assegnato)", the placeholder that init
        /// replaces with the label for coefficient 1.0; their dropdowns come from the static lists
        /// below each one.
        /// </summary>
        [DisplayName("Livello ambiente"), Description("Caratteristiche dell'ambiente"), Category(catCaratteristiche), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string LivelloAmbiente
        {
            get { return getCheckString("LivelloAmbiente", "(non assegnato)"); }
            set { setVar("LivelloAmbiente", value); }
        }

        public static string[] _ListofParcheggiAmbiente = null;
        [DisplayName("Disponibilità parcheggi"), Description("Prossimità ai mezzi pubblici e ai parcheggi"), Category(catCaratteristiche), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string ParcheggiAmbiente
        {
            get { return getCheckString("ParcheggiAmbiente", "(non assegnato)"); }
            set { setVar("ParcheggiAmbiente", value); }
        }

        public static string[] _ListofVerdeAmbiente = null;
        [DisplayName("Vicinanza al verde"), Description("Prossimità al verde"), Category(catCaratteristiche), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string VerdeAmbiente
        {
            get { return getCheckString("VerdeAmbiente", "(non assegnato)"); }
            set { setVar("VerdeAmbiente", value); }
        }

        public static string[] _ListofServiziAmbiente = null;
        [DisplayName("Presenza di servizi commerciali e pubblici"), Description("Prossimità ai servizi commerciali e ai servizi pubblici"), Category(catCaratteristiche), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string ServiziAmbiente
        {
            get { return getCheckString("ServiziAmbiente", "(non assegnato)"); }
            set { setVar("ServiziAmbiente", value); }
        }

        /// <summary>
        /// Territory coefficient recomputed by the appraisal project on every read and cached in
        /// "CoeffAlfa".
        /// </summary>
        [DisplayName("Coeff.Alfa"), Description("Coefficiente alfa"), Category(catCaratteristiche), TypeConverter(typeof(selneNorDoubleConverter))]
        public double CoeffAlfa
        {
            get { return setVarD("CoeffAlfa", csiProgettoStiImm.calcCoeffTerritorio(component, this)); }
        }

        public static string[] _ListofStatoEdificio = null;
        [DisplayName("Stato dell'edificio"), Description("Stato di conservazione"), Category(catCaratteristiche), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string StatoEdificio
        {
            get { return getCheckString("StatoEdificio", "(non assegnato)"); }
            set { setVar("StatoEdificio", value); }
        }

        public static string[] _ListofTipologiaEdificio = null;
        [DisplayName("Tipologia dell'edificio"), Description("Tipologia dell'edificio"), Category(catCaratteristiche), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string TipologiaEdificio
        {
            get { return getCheckString("TipologiaEdificio", "(non assegnato)"); }
            set { setVar("TipologiaEdificio", value); }
        }

        public static string[] _ListofDotazioneEdificio = null;
        [DisplayName("Dotazioni dell'edificio"), Description("Caratteristiche delle dotazioni comuni"), Category(catCaratteristiche), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string DotazioniEdificio
        {
            get { return getCheckString("DotazioniEdificio", "(non assegnato)"); }
            set { setVar("DotazioniEdificio", value); }
        }

        /// <summary>
        /// Building coefficient computed the same way from the building-level attributes and cached
        /// in "CoeffBeta".
        /// </summary>
        [DisplayName("Coeff.Beta"), Description("Coefficiente beta"), Category(catCaratteristiche), TypeConverter(typeof(selneNorDoubleConverter))]
        public double CoeffBeta
        {
            get { return setVarD("CoeffBeta", csiProgettoStiImm.calcCoeffEdificio(component, this)); }
        }
        
        
        [DisplayName("Ascensore"), Description("Ascensore: indica se presente o no"), Category(catCaratteristiche), TypeConverter(typeof(edsBooleanConverter))]
        public bool Ascensore
        {
            get { return getVarB("Ascensore"); }
            set { setVar("Ascensore", value); }
        }

        /// <summary>
        /// Plain stored value, starting at 1.0 from setDefault.
        /// </summary>
        [DisplayName("Coeff.Globale"), Description("Coeff.Globale"), Category(catCaratteristiche)]
        public double CoeffGlobale
        {
            get { return getVarD("CoeffGlobale"); }
            set { setVar("CoeffGlobale", value); }
        }
        #endregion

        #region Command events
        /// <summary>
        /// When the view is drawing an object of type 112, only the "Definisci sagoma" command
        /// stays enabled; every other context enables all commands.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            csiObject drawObject = component.getDrawObject(mode.cadView);
            if (drawObject != null && drawObject.csiType() == 112)
                return title.Equals("Definisci sagoma");
            return true;
        }

        /// <summary>
        /// Commands are keyed by title, and Dictionary.Add throws on a repeated title, so titles
        /// must stay unique; ExecuteAction maps an action number back to a title through this same
        /// dictionary.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmdlist = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(this.component,this);
            ac.cmd = 112;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Wizard";
            ac.icon = 446;
            cmdlist.Add(ac.title, ac);
            
            ac = new csiActionCommand(component,this);
            ac.cmd = 6;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title ="Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            cmdlist.Add(ac.title, ac);

            ac = new csiActionCommand(component,this);
            ac.cmd = 17;
            ac.cmd_cad = 6;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Aggiorna";
            ac.icon = 1087;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.drawmode = 1;
            cmdlist.Add(ac.title, ac);
            //
            // Edit data views
            //
            ac = new csiActionCommand(component,this);
            ac.cmd = 1;
            ac.ot_type = 400;
            ac.title = "Piani";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.icon = 129;
            cmdlist.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = 406;
            ac.title = "Unità immobiliari";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.icon = 140;
            cmdlist.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = 544;
            ac.title = "Scale";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.icon = 1032;
            cmdlist.Add(ac.title, ac);

            
            //
            // Modello
            //
            if (component.getDriverName().Equals("multimodel"))
            {
                ac = new csiActionCommand(component, this);
                // Under the "multimodel" driver, "Apri" takes the next free command number, 7
                // after the six entries above.
                ac.cmd = cmdlist.Count + 1;
                ac.bSend2obj = true;
                ac.icon = 321;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Apri";
                ac.bDataListView = true;
                ac.bDataEditView = true;
                cmdlist.Add(ac.title, ac);
            }
            
            return cmdlist;
        }
        /// <summary>
        /// Looks up the title of the action and handles "Computo", "Apri" and "Definisci sagoma"
        /// here; any other title goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender,int action,  int param1,int param2,string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Computo"))
            {
                csiPannelloComputo.generateComputo(component,false);
            }
            else
            if (cmd.Equals("Apri"))
            {
                // Opening runs command 57 on the building's .edi file, or shows a message when
                // that file does not exist.
                string fn=getPath();
                if(File.Exists(fn))
                {
                    csiActionCommand _cmdOpen = new csiActionCommand(component, this);
                    _cmdOpen.cmd =57;
                    _cmdOpen.filename = fn;
                    component.handleCommand(_cmdOpen);
                    
                }
                else
                    csiActionCommand.ShowMessage(component, this, "Il file <" + fn + "> non esiste");
            }
            else
            if (cmd.Equals("Definisci sagoma"))
            {
                // The new outline comes as a coordinate string in param3 and is stored and redrawn
                // only when it is not empty; the command reports success either way.
                if (param3 != null && !param3.Equals(""))
                {
                    setVar("Coordinate", param3);
                    redraw();
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
     
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // The list view in mode 0 shows name, description, category, type and structure
            // columns.
            if(ac.cmd==1)
            {
                if (ac.mode==0)
                    ac.columns = "Nome;Descrizione;Categoria;Tipo;Struttura";
            }
            return ac;
        }
        #endregion
        #region Static
        /// <summary>
        /// Clona o crea l'edificio
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static csiEdificio add(csiComponent component, string Nome)
        {
            

            // Index 0 gives a new building not yet in the table, which gets a row and defaults
            // before being registered.
            csiEdificio edificio=(csiEdificio)component.getObject(408, 0);//Codice da considerare oggetto appena istanziato
            edificio.createDataRow();//Crea il DataRow
            edificio.setDefault(); //Gli da dei valori di default
            // An empty Nome keeps the generated default name.
            if (!Nome.Equals(""))
                edificio.Nome = Nome;
            
            component.addNewObject(edificio);//Lo registra nel componente e gli allea le modifiche così può gestire lo "Undo"
            return edificio;
        }
        
        /// <summary>
        /// Placement goes through the area representation with its last flag set to false.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z,false);
        }

        /// <summary>
        /// "Definisci sagoma" copies a polyline picked in the CAD view into the footprint; other
        /// requests use the generic area creation.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            

            if (req.query.Equals("Definisci sagoma"))
            {
                point3D[] ps = req.cadview.selectObjectPolyline("Seleziona una polilinea", false);
                
                if (ps != null)
                {
                    // Fewer than three points cannot form an area, so they are ignored, and a
                    // cancelled pick leaves the footprint unchanged while still returning true.
                    if (ps.Length >= 3)
                        this.saveCoords(0, ps);
                }

                return true;
            }
            else
                return csiRappresentazioneArea.newGraphObject(this, req);
                
        }
        
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }
        
        
        #endregion

        #region Draw
        /// <summary>
        /// Draws the footprint in 2D and then, if allowed, every object type reachable from a
        /// building, each on its own layer; the view mode is recorded at the end.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (object.Equals(this.territorio, null))
                territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
            
            csiObject parent = component.getDrawObject(mode.cadView);
            // The drawing root is itself a building when its type matches, and in 2D that turns
            // off drawing of children.
            Boolean _territorioDrawing = (parent.csiType()==this.csiType());
            Boolean b2D = mode.drawmode == 0;
            Boolean b3D2 = mode.drawmode == 1;

            if (b2D && mode.bShowChildreen && _territorioDrawing)
                mode.bShowChildreen = false;

            if (b2D)
            {
                csiRappresentazioneArea.draw(this, mode,false);
            }

            if ( mode.bShowChildreen)
            {
                List<csiObjectAccess> oat = component.getAccessObject(csiType());
                if (!object.Equals(oat,null))
                {
                    for (int ot = 1; ot <= oat.Count; ++ot)
                    {
                        csiObjectAccess oaxx= oat[ot-1];
                        // Skips a child type when it is hidden for the current mode: && binds
                        // tighter than ||, so this reads as (2D and not shown in 2D) or (3D and
                        // not shown in 3D).
                        if (!oaxx.bDrawShow && b2D || !oaxx.bDraw3DShow && b3D2)
                            continue;
                        
                        for (int i = 1; i <= component.getDataCount(oaxx.ot_type); ++i)
                        {
                            csiObject oggetto= component.getObject(oaxx.ot_type,i);
                            // Objects of type 433 are never drawn from here.
                            if (oggetto.csiType() == 433)
                                continue;
                            mode.cadView.changeLayer(oggetto.objectListName());
                            // Children get a new mode carrying their own child and container flags
                            // while keeping the view, draw mode and view mode.
                            csiDrawMode mode2 = new csiDrawMode(mode.cadView, mode.drawmode,oaxx.bShowChildreen, oaxx.bShowContainer, mode.viewmode, mode.viewmodeName);
                            oggetto.draw(mode2);
                        }
                    }
                }
            }
            
            // Records for this type whether children were drawn, as 1 or 0.
            mode.cadView.setViewMode(csiType(), Convert.ToInt16(mode.bShowChildreen));
        }
        
        /// <summary>
        /// Draws the 2D outline on a layer named after the object and restores the previous layer
        /// afterwards, so the caller's layer is unchanged.
        /// </summary>
        public void drawEdificio(csiDrawMode mode)
        {
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            
            string oldLayer=mode.cadView.changeLayer(objectName());

            csiObject edificio = component.getDrawObject(mode.cadView);
            if (mode.drawmode==0)
            {
                csiShape2D muro = getShape2D(mode,getRif(edificio));
                if (!object.Equals(muro, null))
                    muro.draw(mode.cadView);
            }
            else
                if (mode.drawmode==1)
                {
                }
            mode.cadView.changeLayer(oldLayer);
            
        }
        #endregion

        #region Convertitori
        /// <summary>
        /// Gives an exclusive dropdown for each property by name; a property with no list gets
        /// null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                string name = context.PropertyDescriptor.Name;
                if (name.Equals("Copertura"))
                    return new StandardValuesCollection(_ListofTipoCopertura);
                if (name.Equals("Forma"))
                    return new StandardValuesCollection(_ListofTipoForma);
                if (name.Equals("Categoria"))
                    return new StandardValuesCollection(Edifici._ListofCategoria);
                if (name.Equals("Tipo"))
                {
                    csiEdificio edi = context.Instance as csiEdificio;
                    // Without a building instance, for example when several objects are selected,
                    // the static _Categoria chooses the type list.
                    string cat = edi != null ? edi.Categoria : _Categoria;
                    if (cat.Equals(Edifici._ListofCategoria[0]))
                        return new StandardValuesCollection(Edifici._ListofTipoResidenziale);
                    if (cat.Equals(Edifici._ListofCategoria[1]))
                        return new StandardValuesCollection(Edifici._ListofTipoTerziario);
                    if (cat.Equals(Edifici._ListofCategoria[2]))
                        return new StandardValuesCollection(Edifici._ListofTipoIndustriale);
                    return null;
                }
                if (name.Equals("Struttura"))
                    return new StandardValuesCollection(Edifici._ListofTipologiaEdilizia);
                if (name.Equals("Comune"))
                {
                    // Comune uses its RefKey: type 2 with "Comune.Nome" splits into the table
                    // "Comune" and the column "Nome", whose values become the choices.
                    csiObject obj = (csiObject)context.Instance;
                    int refType = obj.getRefTypeAttribute(name);
                    string refValue = obj.getRefValueAttribute(name);
                    if (refType == 2)
                    {
                        string[] parts = refValue.Split('.');
                        return new StandardValuesCollection(obj.component.getDataColumnsValues(parts[0], parts[1]));
                    }
                    return null;
                }
                if (name.Equals("LivelloAmbiente"))
                    return new StandardValuesCollection(_ListofLivelloAmbiente);
                if (name.Equals("ParcheggiAmbiente"))
                    return new StandardValuesCollection(_ListofParcheggiAmbiente);
                if (name.Equals("VerdeAmbiente"))
                    return new StandardValuesCollection(_ListofVerdeAmbiente);
                if (name.Equals("ServiziAmbiente"))
                    return new StandardValuesCollection(_ListofServiziAmbiente);
                if (name.Equals("StatoEdificio"))
                    return new StandardValuesCollection(_ListofStatoEdificio);
                if (name.Equals("TipologiaEdificio"))
                    return new StandardValuesCollection(_ListofTipologiaEdificio);
                if (name.Equals("DotazioniEdificio"))
                    return new StandardValuesCollection(_ListofDotazioneEdificio);
                return null;
            }
        }
        #endregion
    }
}
