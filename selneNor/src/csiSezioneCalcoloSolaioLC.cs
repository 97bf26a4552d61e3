/*
 * Describes one calculation point along a floor section as a set of named values: position,
 * forces, reinforcement areas and envelope moments. The values are kept through getVar and setVar,
 * and the point is tied to a parent section by its Sezione name. getSezione resolves that parent,
 * first by name and then through the component's current object of the parent type, and both
 * checkActionCommand and ExecuteAction go through it. checkActionCommand picks a table title,
 * columns and mode from the parent's Combinazione. ExecuteAction asks the parent to calculate and
 * then fetch results, and draw places a marker at Progressiva on a layer named after the object.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using selneNor.core;
using selneNor.SupportType;
using selneNor.SupportType.ei;

namespace selneNor
{
    public class csiSezioneCalcoloSolaioLC : csiObject
    {
        /// <summary>
        /// Category texts for grouping properties; the attributes below write the same texts as
        /// literals, so editing a constant alone does not regroup those properties.
        /// </summary>
        public const string catGenerale = "A) Calcolo";
        public const string catCalcolo = "C) Calcolo";
        public const string catInviluppo = "I) Inviluppo";
        /// <summary>
        /// Builds the object without calling init; the index constructor below always calls it, and
        /// the one taking bInit calls it only when bInit is true.
        /// </summary>
        public csiSezioneCalcoloSolaioLC(csiComponent component) : base(component) { }

        public csiSezioneCalcoloSolaioLC(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiSezioneCalcoloSolaioLC(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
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
            return "SezioneCalcoloSolaioLC";
        }

        public override string objectListName()
        {
            return "SezioniCalcoloSolaiLC";
        }

        public override int csiType()
        {
            return 440;
        }

        /// <summary>
        /// Returns the same icon for every mode; the argument is not read.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 181;
        }

        /// <summary>
        /// Returns the same parent type number that getSezione passes to getObject and
        /// getCurrentObject2, while csiParentRelation pairs this object's Sezione with the parent's
        /// Nome, matching the lookup key in getSezione.
        /// </summary>
        public override int csiParent()
        {
            return 439;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }

        /// <summary>
        /// Looks up the parent section whose Nome equals Sezione; when getObject yields null it
        /// falls back to the component's current object of the parent type, which can itself be
        /// null, so both callers test the result before using it.
        /// </summary>
        public csiSezioneSolaioLC getSezione()
        {
            csiSezioneSolaioLC csilcf = (csiSezioneSolaioLC)this.component.getObject(439, "Nome", Sezione);
            if (Object.Equals(csilcf, null))
                return (csiSezioneSolaioLC)this.component.getCurrentObject2(439);
            else
                return csilcf;
        }

        /// <summary>
        /// Only command 1 with a parent found changes ac; any other command, or no parent, returns
        /// ac untouched. Combinazione 4 or 5 gives mode 1 and ten columns with translated and
        /// ultimate moments; any other value gives mode 2 and seven columns ending in TMax.
        /// Example: Combinazione 2 sets title Inviluppo SLE-F and mode 2, while a value such as 0
        /// matches no title branch, so the title stays as passed in but columns and mode 2 are
        /// still set.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                csiSezioneSolaioLC csisl = this.getSezione();
                if (!Object.Equals(csisl, null))
                {
                    if (csisl.Combinazione == 4 || csisl.Combinazione == 5)
                    {
                        if (csisl.Combinazione == 4)
                            ac.title = "Inviluppo SLU-U";
                        else if (csisl.Combinazione == 5)
                            ac.title = "Inviluppo SLU-Us";
                        // Column names are separated by semicolons and spelled like the properties
                        // declared below, such as MomTraslInf and MuSup.
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
                        ac.mode = 1;
                    }
                    else
                    {
                        if (csisl.Combinazione == 1)
                            ac.title = "Inviluppo SLE-Qp";
                        else if (csisl.Combinazione == 2)
                            ac.title = "Inviluppo SLE-F";
                        else if (csisl.Combinazione == 3)
                            ac.title = "Inviluppo SLE-R";
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;Afs;InvSup;TMax";
                        ac.mode = 2;
                    }
                }
            }
            return ac;
        }

        #region Variables

        /// <summary>
        /// Reports that standard values are supported and exclusive, while GetStandardValues
        /// supplies a null collection; it is attached to Sezione through that property's
        /// TypeConverter attribute.
        /// </summary>
        class objStringConverter : StringConverter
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
                return null;
            }

        }

        /// <summary>
        /// Name of the parent section, the key getSezione compares with the parent's Nome.
        /// </summary>
        [Browsable(false)]   //On PropertyGrid
        [Description("Sezione")]
        [Category("A) Calcolo")]
        [Position(1)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            // Each property reads and writes the value stored under the same string key, so
            // changing a key string changes which stored value the property sees.
            get { return this.getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Progressiva")]
        [Category("C) Calcolo")]
        [Position(2)]
        public double Progressiva
        {
            get { return this.getVarD("Progressiva"); }
            set { setVar("Progressiva", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category("C) Calcolo")]
        public int Tratto
        {
            get { return this.getVarI("Tratto"); }
            set { setVar("Tratto", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa")]
        [Category("C) Calcolo")]
        public double Ascissa
        {
            get { return this.getVarD("Ascissa"); }
            set { setVar("Ascissa", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Posizione")]
        [Category("C) Calcolo")]
        [Position(0)]
        public int Posizione
        {
            get { return this.getVarI("Posizione"); }
            set { setVar("Posizione", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento")]
        [Category("C) Calcolo")]
        [Position(0)]
        public double Momento
        {
            get { return this.getVarD("Momento"); }
            set { setVar("Momento", value); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio")]
        [Category("C) Calcolo")]
        [Position(0)]
        public double Taglio
        {
            get { return this.getVarD("Taglio"); }
            set { setVar("Taglio", value); }
        }

        [SdM(uSdM.cmq, uSdM.cmq)]
        [Description("Area di ferro inferiore")]
        [Category("C) Calcolo")]
        public double Afi
        {
            get { return this.getVarD("Afi"); }
            set { setVar("Afi", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo inferiore")]
        [Category("I) Inviluppo")]
        public double InvInf
        {
            get { return this.getVarD("InvInf"); }
            set { setVar("InvInf", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento resistente del cls inferiore")]
        [Category("I) Inviluppo")]
        public double MrcInf
        {
            get { return this.getVarD("MrcInf"); }
            set { setVar("MrcInf", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento resistente del ferro inferiore")]
        [Category("I) Inviluppo")]
        public double MrfInf
        {
            get { return this.getVarD("MrfInf"); }
            set { setVar("MrfInf", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo inferiore")]
        [Category("I) Inviluppo")]
        public double MuInf
        {
            get { return this.getVarD("MuInf"); }
            set { setVar("MuInf", value); }
        }

        [SdM(uSdM.cmq, uSdM.cmq)]
        [Description("Area di ferro superiore")]
        [Category("C) Calcolo")]
        public double Afs
        {
            get { return this.getVarD("Afs"); }
            set { setVar("Afs", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Inviluppo superiore")]
        [Category("I) Inviluppo")]
        public double InvSup
        {
            get { return this.getVarD("InvSup"); }
            set { setVar("InvSup", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento resistente del cls superiore")]
        [Category("I) Inviluppo")]
        public double MrcSup
        {
            get { return this.getVarD("MrcSup"); }
            set { setVar("MrcSup", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento resistente del ferro superiore")]
        [Category("I) Inviluppo")]
        public double MrfSup
        {
            get { return this.getVarD("MrfSup"); }
            set { setVar("MrfSup", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo superiore")]
        [Category("I) Inviluppo")]
        public double MuSup
        {
            get { return this.getVarD("MuSup"); }
            set { setVar("MuSup", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento traslato inferiore")]
        [Category("I) Inviluppo")]
        public double InvInfTU
        {
            get { return this.getVarD("InvInfTU"); }
            set { setVar("InvInfTU", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento traslato superiore")]
        [Category("I) Inviluppo")]
        public double InvSupTU
        {
            get { return this.getVarD("InvSupTU"); }
            set { setVar("InvSupTU", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento traslato inferiore")]
        [Category("I) Inviluppo")]
        public double MomTraslInf
        {
            get { return this.getVarD("MomTraslInf"); }
            set { setVar("MomTraslInf", value); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento traslato superiore")]
        [Category("I) Inviluppo")]
        public double MomTraslSup
        {
            get { return this.getVarD("MomTraslSup"); }
            set { setVar("MomTraslSup", value); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio massimo")]
        [Category("I) Inviluppo")]
        public double TMax
        {
            get { return this.getVarD("TMax"); }
            set { setVar("TMax", value); }
        }


        #endregion

        /// <summary>
        /// Adds a layer named after objectName and switches to it; at the end the name returned by
        /// changeLayer is passed back to changeLayer, so later drawing goes to that layer. Mode 0
        /// places a unit circle at Progressiva, and mode 1 draws nothing. Mode 2 draws only when
        /// bShowChildreen is set, at Progressiva times 100, so Progressiva 2.5 puts the circle at
        /// 250, and its tooltip adds Ascissa, Momento and Taglio.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject parent = this.component.getDrawObject(mode.cadView);

            mode.cadView.addLayer(this.objectName(), csiColor.foreground, 0, true);
            string tmplayer = mode.cadView.changeLayer(this.objectName());
            if (mode.drawmode == 0)
            {
                mode.cadView.setLink(this.csiType(), this.ID);
                mode.cadView.setTooltip("X=" + this.Progressiva.ToString("0.##"));
                mode.cadView.addCircle(this.Progressiva, 0, 1);
            }
            else if (mode.drawmode == 1)
            {
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen)
            {
                mode.cadView.setLink(this.csiType(), this.ID);
                mode.cadView.setTooltip("X=" + ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(this.Ascissa, 2) + " M=" + ExtStrings.ToString(this.Momento, 2) + " T=" + ExtStrings.ToString(this.Taglio, 2));
                mode.cadView.addCircle(this.Progressiva * 100, 0, 1);
            }
            mode.cadView.changeLayer(tmplayer);
        }

        /// <summary>
        /// The argument must be a csiSezioneCalcoloSolaioViewOption, or the cast throws before
        /// anything runs. calculate runs outside the try, so its exceptions reach the caller; only
        /// a failure in getRisultatiDiCalcolo, including a Condizione that cannot convert to Int16,
        /// becomes a message. Returns true whether or not a parent was found.
        /// </summary>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            csiSezioneCalcoloSolaioViewOption csodpv = (csiSezioneCalcoloSolaioViewOption)csiViewOptionObject;

            csiSezioneSolaioLC csisvl = this.getSezione();
            if (!Object.Equals(csisvl, null))
            {
                csisvl.calculate();
                try
                {
                    csisvl.getRisultatiDiCalcolo(csodpv.comb, Convert.ToInt16(csodpv.Condizione));
                }
                catch
                {
                    csiActionCommand.ShowMessage(this.component, this, "Impossibile recuperare i risultati");
                }
            }
            return true;
        }
    }
}
