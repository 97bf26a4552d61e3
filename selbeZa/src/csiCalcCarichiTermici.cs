/*
 * Runs a zone heating-load calculation and stores its inputs and results as named variables in the
 * base object, read with getVarD and written with setVar. Each input property setter stores a
 * value only if checkRange accepts it, and otherwise calls showRange and leaves the old value.
 * recalc reads these stored inputs, builds a ZonaTermica, adds seven surface elements to it, and
 * saves that zone's log. It then asks the zone for the total and writes Qti and Qtis back into the
 * variable store. The two result properties have no setters, so they change only when recalc runs.
 */
using System;
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    public class csiCalcCarichiTermici : csiCalcObject
    {
		// category 
        private const string catSupOpacheV = "B.1) Superfici opache verticali";
        private const string catSupOpacheH = "B.2) Superfici opache orizzontali";
        private const string catSupTrasparenti = "C) Superfici trasparenti";
		private const string catCarichiTermici = "R) Carichi termici";
        #region Costruttori

        /// <summary>
        /// Builds the object with index 0 for the base class; the other constructors pass the given
        /// index instead.
        /// </summary>
        public csiCalcCarichiTermici(csiComponent component) : base(component, 0)
        {

        }

        public csiCalcCarichiTermici(csiComponent component, int index) : base(component,index)
        {

        }

        public csiCalcCarichiTermici(csiComponent component, int index, bool bInit) : base(component,index)
        {

        }

        #endregion

        #region inherited methods

        /// <summary>
        /// The base defaults are applied first, and then only the transmittances get explicit
        /// values here. Opaque elements start at 1.5 and windows at 3.0, all inside their Range
        /// limits. Areas and temperatures keep whatever base.setDefault leaves.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            UParetiPerimetrali = 1.5;
            UParetiVanoScala = 1.5;
            USolaiCantina = 1.5;
            USolaiSottotetto = 1.5;
            USolaiTerreno = 1.5;
            UCopertura = 1.5;
            UFinestre = 3.0;
        }

        public override string objectName()
        {
            return "CalcCarichiTermici";
        }

        public override int csiType()
        {
            // The same value is returned for every instance.
            return 3286;
        }

        public override int getIcon(int mode)
        {
            // The mode argument is not consulted, so every mode gets the same icon.
            return 1133;
        }

        public override bool recalc(string name)
        {
			// Surface and volume are given to the constructor and assigned again below with the
			// same values. The location text is fixed and not exposed as a property.
			ZonaTermica zona = new ZonaTermica("Napoli", Volume, Superficie);
			zona.Te = Te;
			zona.Ti = Ti;
			zona.Superficie = Superficie;
			zona.Volume = Volume;

			// Every element is added even when its area is zero. The vertical elements share a
			// fixed 0.3 argument, and the horizontal ones use 0.4 below. Neither value is editable
			// through a property.
			zona.addElementoOpacoV("V1", "Pareti perimetrali", ParetiPerimetrali, 0.3, UParetiPerimetrali, "N", "");
			zona.addElementoOpacoV("V2", "Pareti vano scala", ParetiVanoScala, 0.3, UParetiVanoScala, "N", "");

			zona.addElementoOpacoH("H1", "Solai cantina", SolaiCantina, 0.4, USolaiCantina, "");
			zona.addElementoOpacoH("H2", "Solai sottotetto", SolaiSottotetto, 0.4, USolaiSottotetto, "");
			zona.addElementoOpacoH("H3", "Solai terreno", SolaiTerreno, 0.4, USolaiTerreno, "");
			zona.addElementoOpacoH("H4", "Copertura", Copertura, 0.4, UCopertura, "");

			// The transparent element takes only area and transmittance as numbers, with no fixed
			// extra value like the opaque ones.
			zona.addElementoTrasparente("F1", "Finestre", Finestre, UFinestre, "N", "");

			// The log file name is the temp path followed directly by the active file name and
			// ".log", with no separator inserted between them. The log is saved before the total
			// is read. If save throws, the exception leaves recalc and neither Qti nor Qtis is
			// updated.
			zona.save(component.getTempPath() + component.getActiveFileName(2) + ".log");

			// The total comes entirely from the zone object; this class does no summing of its
			// own.
			double qti = zona.getQti();

			// The result is written through setVar because the Qti property is read-only.
			setVar("Qti", qti);

			// This guard avoids dividing by zero. When Superficie is 0, Qtis is written as 0.
			// For example, qti 3000 with Superficie 100 gives Qtis 30.
			if (Superficie > 0)
				setVar("Qtis", qti / Superficie);
			else
				setVar("Qtis", 0.0);

            // Reports success on every run, and the name argument is not used.
            return true;
        }
        #endregion

        #region public properties

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [Range("[0;1000]")]
        [Description("Superficie")]
        [Category("A) Generale")]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
			// The same pattern is used by every input below. If checkRange rejects a value,
			// nothing is stored, showRange is called and the getter still returns the previous
			// value.
			set { if (checkRange("Superficie", value)) setVar("Superficie", value); else showRange("Superficie"); }
        }

		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[Range("[0;1000]")]
		[Description("Volume")]
		[Category("A) Generale")]
		public double Volume
		{
			get { return getVarD("Volume"); }
			// The range is [0;1000], the same as Superficie.
			set { if (checkRange("Volume", value)) setVar("Volume", value); else showRange("Volume"); }
		}
        /// <summary>
        /// Ti accepts only 18 to 27, a much narrower range than Te.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [Range("[18;27]")]
        [DisplayName("Temperatura interna")]
        [Description("Temperatura interna di progetto")]
        [Category("A) Generale")]
        public double Ti 
        {
            get { return getVarD("Ti"); }
			set { if (checkRange("Ti", value)) setVar("Ti", value); else showRange("Ti"); }
        }

        /// <summary>
        /// Te may be negative, down to -20. The code does not check that Te is below Ti.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [Range("[-20;45]")]
        [DisplayName("Temperatura esterna")]
        [Description("Temperatura esterna di progetto")]
        [Category("A) Generale")]
        public double Te 
        {
            get { return getVarD("Te"); }
			set { if (checkRange("Te", value)) setVar("Te", value); else showRange("Te"); }
        }
    
        #region Superfici opache verticali

        /// <summary>
        /// Each area below pairs with the transmittance property that follows it, and recalc passes
        /// both into one zone element.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
        [DisplayName("Superficie pareti")]
        [Description("Superficie di pareti perimetrali")]
        [Category("B.1) Superfici opache verticali")]
        public double ParetiPerimetrali 
        {
            get { return getVarD("ParetiPerimetrali"); }
			set { if (checkRange("ParetiPerimetrali", value)) setVar("ParetiPerimetrali", value); else showRange("ParetiPerimetrali"); }
        }

        [SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
        [DisplayName("Trasmittanza pareti")]
        [Description("Trasmittanza unitaria delle pareti perimetrali")]
        [Category("B.1) Superfici opache verticali")]
        public double UParetiPerimetrali 
        {
            get { return getVarD("UParetiPerimetrali"); }
			set { if (checkRange("UParetiPerimetrali", value)) setVar("UParetiPerimetrali", value); else showRange("UParetiPerimetrali"); }
        }

        /// <summary>
        /// This area becomes element V2 in recalc.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
        [DisplayName("Superficie pareti vano scala")]
        [Description("Superficie di pareti verso vano scala")]
        [Category("B.1) Superfici opache verticali")]
        public double ParetiVanoScala 
        {
            get { return getVarD("ParetiVanoScala"); }
			set { if (checkRange("ParetiVanoScala", value)) setVar("ParetiVanoScala", value); else showRange("ParetiVanoScala"); }
        }

        [SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
        [DisplayName("Trasmittanza pareti vano scala")]
        [Description("Trasmittanza unitaria delle pareti verso vani scale")]
        [Category("B.1) Superfici opache verticali")]
        public double UParetiVanoScala 
        {
            get { return getVarD("UParetiVanoScala"); }
			set { if (checkRange("UParetiVanoScala", value)) setVar("UParetiVanoScala", value); else showRange("UParetiVanoScala"); }
        }

        #endregion

        #region Superfici opache orrizzontali

        /// <summary>
        /// The four horizontal areas become elements H1 to H4 in recalc, in the order they appear
        /// here.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
        [DisplayName("Superficie solai cantina/garage")]
        [Description("Superficie di solai verso cantina/garage")]
        [Category("B.2) Superfici opache orizzontali")]
        public double SolaiCantina
        {
            get { return getVarD("SolaiCantina"); }
			set { if (checkRange("SolaiCantina", value)) setVar("SolaiCantina", value); else showRange("SolaiCantina"); }
        }

        [SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
        [DisplayName("Trasmittanza solai cantina/garage")]
        [Description("Trasmittanza unitaria di solai verso cantina/garage")]
        [Category("B.2) Superfici opache orizzontali")]
        public double USolaiCantina
        {
            get { return getVarD("USolaiCantina"); }
			set { if (checkRange("USolaiCantina", value)) setVar("USolaiCantina", value); else showRange("USolaiCantina"); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
        [DisplayName("Superficie solai sottotetto")]
        [Description("Superficie di solai confinanti verso il sottotetto")]
        [Category("B.2) Superfici opache orizzontali")]
        public double SolaiSottotetto
        {
            get { return getVarD("SolaiSottotetto"); }
			set { if (checkRange("SolaiSottotetto", value)) setVar("SolaiSottotetto", value); else showRange("SolaiSottotetto"); }
        }

        [SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
        [DisplayName("Trasmittanza solai sottotetto")]
        [Description("Trasmittanza unitaria di solai confinanti verso il sottotetto")]
        [Category("B.2) Superfici opache orizzontali")]
        public double USolaiSottotetto
        {
            get { return getVarD("USolaiSottotetto"); }
			set { if (checkRange("USolaiSottotetto", value)) setVar("USolaiSottotetto", value); else showRange("USolaiSottotetto"); }
        }

        /// <summary>
        /// This area becomes element H3 in recalc.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
        [DisplayName("Superficie solai verso terra")]
        [Description("Superficie di solai verso terra o esterno")]
        [Category("B.2) Superfici opache orizzontali")]
        public double SolaiTerreno
        {
            get { return getVarD("SolaiTerreno"); }
			set { if (checkRange("SolaiTerreno", value)) setVar("SolaiTerreno", value); else showRange("SolaiTerreno"); }
        }

        [SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
        [DisplayName("Trasmittanza solai verso terra")]
        [Description("Trasmittanza unitaria di solai confinanti verso terra o esterno")]
        [Category("B.2) Superfici opache orizzontali")]
        public double USolaiTerreno
        {
            get { return getVarD("USolaiTerreno"); }
			set { if (checkRange("USolaiTerreno", value)) setVar("USolaiTerreno", value); else showRange("USolaiTerreno"); }
        }

        /// <summary>
        /// The roof area becomes element H4.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
        [DisplayName("Superficie copertura")]
        [Description("Superficie di copertura")]
        [Category("B.2) Superfici opache orizzontali")]
        public double Copertura
        {
            get { return getVarD("Copertura"); }
			set { if (checkRange("Copertura", value)) setVar("Copertura", value); else showRange("Copertura"); }
        }

        [SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;5]")]
        [DisplayName("Trasmittanza copertura")]
        [Description("Trasmittanza unitaria della copertura")]
        [Category("B.2) Superfici opache orizzontali")]
        public double UCopertura
        {
            get { return getVarD("UCopertura"); }
			set { if (checkRange("UCopertura", value)) setVar("UCopertura", value); else showRange("UCopertura"); }
        }
        #endregion

        #region Superfici trasparenti

        /// <summary>
        /// The window area becomes element F1, the only transparent element.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
		[Range("[0;1000]")]
        [DisplayName("Superficie finestrate")]
        [Description("Superficie finestrate")]
        [Category("C) Superfici trasparenti")]
        public double Finestre
        {
            get { return getVarD("Finestre"); }
			set { if (checkRange("Finestre", value)) setVar("Finestre", value); else showRange("Finestre"); }
        }

        /// <summary>
        /// The allowed range is [0;10], twice the opaque limit of [0;5]. This leaves room for the
        /// default of 3.0 and for higher window values.
        /// </summary>
        [SdMAttribute(uSdM.W_mK, uSdM.W_mK)]
		[Range("[0;10]")]
        [DisplayName("Trasmittanza finestrature")]
        [Description("Trasmittanza unitaria delle finestrature")]
        [Category("C) Superfici trasparenti")]
        public double UFinestre
        {
            get { return getVarD("UFinestre"); }
			set { if (checkRange("UFinestre", value)) setVar("UFinestre", value); else showRange("UFinestre"); }
        }
        
        #endregion

        /// <summary>
        /// There is no setter, so this value is set only by recalc and shown through the library
        /// double converter.
        /// </summary>
        [SdMAttribute(uSdM.W, uSdM.W)]
        [DisplayName("Carico termico invernale")]
        [Description("Carico termico invernale")]
        [Category("R) Carichi termici")]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double Qti
        {
            get{return getVarD("Qti");}
        }

        /// <summary>
        /// Computed as Qti divided by Superficie. A recalc with Superficie 0 sets it to 0.
        /// </summary>
        [SdMAttribute(uSdM.W_mq, uSdM.W_mq)]
        [DisplayName("Carico termico specifico invernale")]
        [Description("Carico termico specifica invernale")]
        [Category("R) Carichi termici")]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double Qtis
        {
			get { return getVarD("Qtis"); }
        }
		
		#endregion
    }
}
