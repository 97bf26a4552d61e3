/*
 * Models a channel reach as a calculation object: it stores plan coordinates, a section type
 * (Tipologia), a slope in percent (pendenza) and a design flow (Qo), and derives hydraulic results
 * from them. createSez rebuilds the section object sez from the section type and the global
 * formula setting, and each computed property (h, V, Franco, Qmax and the others) calls it,
 * evaluates sez and writes the result back through setVarD, so reading a property also refreshes
 * the stored variable. recalc runs veridr, which fills all results in one pass, while
 * getVerificaIdraulica compares the freeboard with a minimum taken from the network settings.
 * Coordinates are held relative to the shared territory origin, and recalcQuote,
 * collegaAlPrecedente, loadExternalData and the "Assegna" command set their elevations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.Database;
using selneNor.SITO;
using System.Drawing.Design;
using selneNor.core;
using System.Windows.Forms.Design;
using selneNor.Charting;
using selneNor.Common;

namespace selneNor
{
	[Json(true)]
	public class csiAlveo : csiEMTFluido
	{
		/// <summary>
		/// Makes the property named "Categoria" a closed drop-down filled from the static
		/// _ListofCategorie; exclusive, so only listed values can be chosen, and for any other
		/// property no standard values are offered.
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
				if (context.PropertyDescriptor.Name.Equals("Categoria"))
					return new StandardValuesCollection(csiAlveo._ListofCategorie);
				else
					return null;
			}
		}

		/// <summary>
		/// Attribute arguments must be compile-time constants, so the category title is a const and
		/// reused in each Category attribute of the rain-flow region.
		/// </summary>
		private const string catDatiQPioggia = "D) Dati portata di pioggia";
		private const string catVerIdr = "V) Verifica Idraulica";
		/// <summary>
		/// Section built by createSez; it is null until a section type is found, and when the type
		/// matches none of the handled shapes it keeps whatever section was built before.
		/// </summary>
		public selviRen.sezIdr sez = null;

		/// <summary>
		/// Builds the wrapper without init; add uses it and then calls createDataRow and setDefault
		/// itself.
		/// </summary>
		public csiAlveo(csiComponent component) : base(component)
		{
		}

		public csiAlveo(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		/// <summary>
		/// bInit lets the caller skip init, for example when the data row is filled later.
		/// </summary>
		public csiAlveo(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void init()
		{
			base.init();
		}

		/// <summary>
		/// Defaults come from the template object of the same type
		/// (component.getObject(csiType())); Nome is assigned after copyFrom so the generated name
		/// is the one that remains.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
			Nome=component.getNextName(csiType(), "");
		}

		public override string objectName()
		{
			return "Alveo";
		}

		public override string objectListName()
		{
			return "Alvei";
		}

		/// <summary>
		/// Type code 254 is also used by add and loadExternalData to look up section types and to
		/// fetch the object to fill.
		/// </summary>
		public override int csiType()
		{
			return 254;
		}

		/// <summary>
		/// Modes 1 to 5 map to fixed icons; any other mode falls back to the mode-1 icon.
		/// </summary>
		public override int getIcon(int mode)
		{
			if (mode==1) return 1220;
			else if (mode==2) return 1106;
			else if (mode==3) return 1107;
			else if (mode==4) return 1105;
			else if (mode==5) return 1108;
			else return 1220;
		}

		/// <summary>
		/// Creates, names and registers a reach; Name is used only if no type-254 object already
		/// has it, otherwise the generated name stays. csiEMTrasporto.territorio must already be
		/// set.
		/// </summary>
		public static csiAlveo add(csiComponent component, string Name, point3D[] coords)
		{
			double x=csiEMTrasporto.territorio.getX(), y=csiEMTrasporto.territorio.getY();

			csiAlveo dataRow=new csiAlveo(component);
			dataRow.createDataRow();
			dataRow.setDefault();

			if (component.getObject(dataRow.csiType(), "Nome", Name)==null)
				dataRow.Nome=Name;

			// point3D is a reference type (its fields are assigned through the foreach variable),
			// so the caller's points are shifted in place by the territory origin.
			foreach(point3D co in coords) {
				co.x=co.x-x;
				co.y=co.y-y;
			}
			dataRow.saveCoords(coords);

			// The section type is the first type-254 tipologia matched by "Sagoma.trapezia".
			dataRow.Tipologia=component.getFirstTipologia(254, "Sagoma.trapezia").Nome;
			component.addNewObject(dataRow);

			return dataRow;
		}

		/// <summary>
		/// Text depends on drawmode and view mode; in the "Verifica idraulica" view it shows Q, V
		/// and Franco, whose getters recompute the section on each call. Lengths use "0.##", so
		/// 12.5 prints as "L=12.5m".
		/// </summary>
		public override string getTooltip(csiDrawMode mode)
		{
			string str=objectName()+" "+Nome+"\n";

			str=objectName()+" "+Nome+" \n";
			if (mode.drawmode<=1) {
				if (!mode.viewmodeName.Equals("Verifica idraulica")) {
					csiTipologia tip=getTipologia();
					str+=Tipologia+"\n"+"L="+Lunghezza.ToString("0.##")+"m P="+pendenza+"%";
					if (tip!=null && tip.Forma2D.Equals("Poligonale"))
						str+="\n"+"Sagoma "+tip.Forma2D.getLunghezza(uSdM_L.m).ToString()+"x"+tip.Forma2D.getLarghezza(uSdM_L.m).ToString();
				}
				else if (mode.viewmodeName.Equals("Verifica idraulica")) {
					str+=Tipologia+"\r\n"+"L="+Lunghezza.ToString("0.##")+" m"
						+"\r\n"+"Q="+Qo.ToString("0.##")+"mc/s V="+V.ToString("0.##")+"m/s Franco="+Franco.ToString("0.##")+" m"+"\r\n";
				}
			}
			else if (mode.drawmode==2) {
				str+=Tipologia+"\r\n"+"L="+Lunghezza.ToString("0.##")+"m P="+pendenza+"%";
			}
			else if (mode.drawmode==3) {
				csiTipologia tip=getTipologia();
				str+=Tipologia+"\r\n"+"L="+Lunghezza.ToString("0.##")+"m P="+pendenza+"%";
				if (tip!=null && tip.Forma2D.Equals("Polilinea"))
					str+="\r\n"+"Sagoma "+tip.Forma2D.Lunghezza.ToString()+"x"+tip.Forma2D.Larghezza.ToString();
			}
			return str;
		}

		/// <summary>
		/// Reading V and h through their properties recomputes them from the current section and
		/// slope rather than using stored values.
		/// </summary>
		public override string getIdroInfo()
		{
			double q=getVarD("Qo"), v=getVarD("V"), th=getVarD("h");
			string info="Qo="+Qo.ToString("0.##")+"mc/s V="+V.ToString("0.##")+"m/s h="+h.ToString("0.##")+"m";

			return info;
		}

		/// <summary>
		/// A failing base check is returned unchanged. In verify mode only a zero slope fails; in
		/// chart mode a zero roughness K is reported before a zero slope; any other mode passes.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			csiCheck check=base.getCheck(mode);
			if (check.bResult==false)
				return check;

			if (mode==csiObject.checkMode.verify && pendenza==0)
				return csiCheck.getFalse("Pendenza nulla");
			else if (mode==csiObject.checkMode.chart)
			{
				if (K==0)
					return csiCheck.getFalse("Scabrezza non assegnata");
				else if (pendenza==0)
					return csiCheck.getFalse("Pendenza nulla");
				else
					return csiCheck.getTrue();
			}
			else
				return csiCheck.getTrue();
		}

		/// <summary>
		/// The cast throws InvalidCastException if csiObj is not a csiAlveo. Beyond the base copy,
		/// this copies section type, slope and the rain data Ac, Phi and Wp.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiAlveo el=(csiAlveo)csiObj;
			Tipologia=el.Tipologia;
			pendenza=el.pendenza;
			Ac=el.Ac;
			Phi=el.Phi;
			Wp=el.Wp;
		}

		/// <summary>
		/// Adds two commands to the base set. Dictionary.Add throws if the base already holds a
		/// command with the same title.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> dic=base.getCommands();
			if(Equals(dic, null))
				dic=new Dictionary<string, csiActionCommand>();

			csiActionCommand ac=new csiActionCommand(component, this);
			ac.cmd=12;
			ac.ot_type=csiType();
			ac.objID=ID;
			ac.title="Scala di Deflusso";
			ac.icon=250;
			ac.bDataEditView=true;
			ac.bCADView=true;
			ac.bDataListView=true;
			dic.Add(ac.title, ac);

			ac=new csiActionCommand(component, this);
			ac.bSend2obj=true;
			// cmd is taken after the first Add, so with 3 base commands the rating-curve command
			// is 12 and this one is 5; ExecuteAction finds it by its title prefix "Assegna", so
			// the title must keep that prefix.
			ac.cmd=dic.Count+1;
			ac.bRefreshView=false;
			ac.ot_type=csiType();
			ac.title="Assegna quota iniziale e finale";
			ac.icon=1078;
			ac.bCADView=true;
			ac.bDataListView=true;
			ac.bDataEditView=true;
			dic.Add(ac.title, ac);

			return dic;
		}

		/// <summary>
		/// Only command 1 is changed: mode 1 lists geometry columns, mode 2 rain data, mode 3
		/// hydraulic results; other commands and modes pass through untouched.
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd==1) {
				if (ac.mode==1)
					ac.columns="Nome;Tipologia;spessore;Lunghezza;pendenza";
				else if (ac.mode==2)
					ac.columns="Nome;Tipologia;Ac;Phi;Wp";
				else if (ac.mode==3)
					ac.columns="Nome;Tipologia;Lunghezza;pendenza;Qo;V;Qmax;Gr;Verifica";
			}
			return ac;
		}


		/// <summary>
		/// Takes Zini from the main object through the parser and falls back to the base value when
		/// resolution throws.
		/// </summary>
		public override double getZini()
		{
			double Zini;
			try {
				Zini=csiParser.resolveD(component, component.getMainObject().objectName()+".Zini");
			}
			catch {
				Zini=base.getZini();
			}
			return Zini;
		}

		/// <summary>
		/// Sets vertex elevations from ZIni and the slope; with fewer than two points nothing
		/// changes. The static territorio is refreshed from the component first.
		/// </summary>
		public override void recalcQuote(double ZIni)
		{
			if (Equals(coords, null))
				coords=loadCoords();
			if (coords.Length<2)
				return;

            csiEMTrasporto.territorio = component.getTerritorio();
			double xt=csiEMTrasporto.territorio.getX(), yt=csiEMTrasporto.territorio.getY();

			double x=xt+coords[0].x, y=yt+coords[0].y;
			coords[0].z=ZIni;
			double z=csiEMTrasporto.territorio.getZ(x, y, uSdM.cm, false);
			// offset is the ground elevation at the first vertex minus ZIni, i.e. how far the
			// start lies below ground.
			double offset=z-ZIni;

			// Vertices are numbered from 1 for getProg, hence index i-1. Example: ground 1000 at
			// start and ZIni 800 give offset 200; at a vertex with prog 50, pendenza 2 and ground
			// 990, sfalsato is 199 and the vertex gets 791.
			for(int i=2;i<=coords.Length;i++) { // calcolo le Z partendo dalla prima
				double prog=csiRappresentazioneMultiLinea.getProg(this, i, false)/100;
				double x1=xt+coords[i-1].x, y1=yt+coords[i-1].y;
				double z1=csiEMTrasporto.territorio.getZ(x1, y1, uSdM.cm, false);
				double sfalsato=offset-prog*pendenza/100;
				coords[i-1].z=z1-sfalsato;
			}

			saveCoords(coords);
		}

		/// <summary>
		/// Both coordinate sets are reloaded from storage; only this reach's first elevation is set
		/// to the previous element's last one, and the other vertices are left as they are.
		/// </summary>
		public override bool collegaAlPrecedente(csiEMTrasporto precElem, bool bInverted)
		{
			if (Equals(precElem, null))
				return false;
			precElem.coords=precElem.loadCoords();
			if (Equals(precElem.coords, null))
				return false;
			coords=loadCoords();
			if (Equals(coords, null))
				return false;
			coords[0].z=precElem.coords[precElem.coords.Length-1].z;
			saveCoords(coords);
			return true;
		}

		/// <summary>
		/// The hydraulic check is preferred; the base result is used only when getVerificaIdraulica
		/// returns null.
		/// </summary>
		public override csiVerifica getVerifica(int mode)
		{
			csiVerificaIdraulica verfIdr=null;
			verfIdr=getVerificaIdraulica(mode);
			if (!Equals(verfIdr, null)) return verfIdr;
			else return base.getVerifica(mode);
		}

		#region Importazione alvei
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}

		public override string getFilterImportData(int mode)
		{
			return "File di testo con alvei|*.csv;*.dat;*.txt";
		}

		/// <summary>
		/// Imports one reach per line of a semicolon-separated text file; it returns false only
		/// when no territory exists, and parse errors propagate as exceptions.
		/// </summary>
		public override bool loadExternalData(string filename)
		{
			double Zini=0;
			csiEMTrasporto.territorio=component.getTerritorio();
			if (Equals(csiEMTrasporto.territorio, null)) return false;
			double x = csiEMTrasporto.territorio.getX(), y = csiEMTrasporto.territorio.getY();
			Zini=csiParser.resolveD(component, component.getMainObject().objectName()+".Zini");
			using (var strmR = new System.IO.StreamReader(filename)) {
			string line = strmR.ReadLine();
			// The first line is a header and is replaced before the loop; blank lines and lines
			// starting with '#' are skipped.
			line = strmR.ReadLine();//prima riga intestazione
			while (!Equals(line, null)) {
				if (line.Equals("") || line.Trim().Equals("") || line[0]=='#') {
					line = strmR.ReadLine();
					continue;
				}
				// Fields: name; coordinates as comma-separated x,y pairs; section type; then
				// optional slope, Ac, Phi, Wp and tr. Lines with fewer than three fields are
				// skipped.
				string[] ln = line.Split(';');
				if (ln.Length < 3) {
					line = strmR.ReadLine();
					continue;
				}
				csiAlveo el = (csiAlveo)component.getObject(254, 0);
				el.createDataRow();
				el.setDefault();
				el.Nome = ln[0];
				string[] svals = ln[1].Split(',');
				// At least two points and an even count are needed; "0,0,10,0" gives two points,
				// (0,0) and (1000,0) before the origin shift, since values are multiplied by 100.
				if (svals.Length<4 || svals.Length%2!=0) {
					line = strmR.ReadLine();
					continue;//errore nel numero di punti
				}
				point3D[] coords = new point3D[svals.Length/2];
				for (int i=1;i<=svals.Length;i+=2){
					coords[(i - 1) / 2] = new point3D(System.Convert.ToDouble(svals[i-1])*100, System.Convert.ToDouble(svals[i])*100);
					coords[(i - 1) / 2].x -= x;
					coords[(i - 1) / 2].y -= y;
				}
				el.saveCoords(coords);
				// A leading '?' means the rest of the field is looked up with findTipologia;
				// otherwise the field is taken as the section type name.
				if (ln[2].StartsWith("?")) {//sezione contenuta in database
					csiTipologia tip=findTipologia(ln[2].Substring(1));
					if(!Equals(tip, null))
						el.setVar("Tipologia", tip.Nome);
				}
				else el.setVar("Tipologia", ln[2]);
				if(Equals(el.Tipologia, null))
					el.setVar("Tipologia", component.getDefaultTipologia(el.csiType()));
				if (ln.Length>=4) el.pendenza = System.Convert.ToDouble(ln[3]);
				if (ln.Length>=5) el.Ac = System.Convert.ToDouble(ln[4]);
				if (ln.Length>=6) el.Phi = System.Convert.ToDouble(ln[5]);
				if (ln.Length>=7) el.Wp = System.Convert.ToDouble(ln[6]);
				if (ln.Length>=8) el.tr = System.Convert.ToInt32(ln[7]);
				// Every imported reach starts at the same Zini, resolved once from the main
				// object.
				el.recalcQuote(Zini);
				component.addNewObject(el);
				line = strmR.ReadLine();
			}
			strmR.Close();
			}

			return true;
		}
		#endregion

		#region Verifica idraulica
        /// <summary>
        /// The minimum freeboard Fmin is read only when "CalcoloReteDeflusso.Verifiche" is true,
        /// otherwise it is 0. A zero design flow always fails. Example: Franco 0.25 with Fmin 0.30
        /// gives "Franco insufficiente: 0.25&lt;0.3". Status and Qmax are stored on the object.
        /// </summary>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
		{
			csiVerificaIdraulica verIdr=new csiVerificaIdraulica();
			double Fmin=0;
			if (csiParser.resolveB(component, "CalcoloReteDeflusso.Verifiche"))
				Fmin=csiParser.resolveD(component, "CalcoloReteDeflusso.Fmin");
			verIdr.Qp=Qo;
			verIdr.Qmax=calcQmax();
			verIdr.bResult=Franco>=Fmin && verIdr.Qp!=0;
			if (verIdr.Qp==0)
				verIdr.status="Portata di progetto nulla";
			else if (verIdr.bResult)
				verIdr.status="Verifica soddisfatta";
			else
				verIdr.status="Franco insufficiente: "+Franco.ToString("0.##")+"<"+Fmin.ToString("0.##");
			setVarS("VerificaIdraulica", verIdr.status);
			setVarD("Qmax", verIdr.Qmax);
			return verIdr;
		}
		#endregion

		public override string[] getChartList()
		{
			return new string[] { "h-Q" };
		}

		/// <summary>
		/// Mode 1 builds the rating curve by stepping depth from 0.01 up to the section's total
		/// height in 0.01 steps, with Q rounded to two decimals on x and depth on y; a 0.5 total
		/// height gives about 50 points. Other modes return data with no series.
		/// </summary>
		public override csiChartData getChartData(csiChartMode mode)
		{
			createSez();
			if (Equals(sez, null))
				return null;
			double h=sez.getHTot();
			csiChartData data=new csiChartData();
			csiSeriesDataChart serie=null;
			if (mode.mode==1)
			{
				data.Title="Scala Deflusso h-Q";
				serie=new csiSeriesDataChart("Scala Deflusso", "Q[mc/s]", "h", csiChartType.Line);
				for (double th=0.01;th<=h;th+=0.01) {
					double Q=sez.getQu(th, pendenza/100);

					serie.addPoint(Math.Round(Q, 2), th);
				}
				data.addSeries(serie);
			}
			return data;
		}

		#region Calcolo attributi e recalc attributi
		#region Attributi
		public override bool isCalcObj()
		{
			return true;
		}
		#endregion

		#region recalc attributi
		//recalc di attributi specifici dell'oggetto dipendenti da altri
		public override bool recalc(string name)
		{
			veridr();
			return true;
		}
		#endregion
		#endregion

		#region Funzioni idrauliche
		/// <summary>
		/// Maps the formula setting to a TipoFormulaPL and stores K before building the section:
		/// "Rettangolare..." types give sezRett, "Trapezia" gives sezTrap with the tangent of the
		/// shape's getPendenza() scaled as written, "Polilinea" gives sezGen from the "Punti"
		/// coordinates with factor 100.
		/// </summary>
		public void createSez()
		{
			string forFor=csiParser.resolve(component, "CalcoloReteDeflusso.Formula");
			selviRen.sezIdr.TipoFormulaPL f=selviRen.sezIdr.getFormulaPL(forFor);
			csiTipologia tip=getTipologia();
			if (tip!=null) {
				setVarD("K", getK(forFor));
				if (tip.Forma2D.Tipo.StartsWith("Rettangolare"))
					sez=new selviRen.sezRett("S", tip.Forma2D.getLunghezza(uSdM_L.m), tip.Forma2D.getLarghezza(uSdM_L.m), 0, f, K);
				else if (tip.Forma2D.Equals("Trapezia"))
					sez=new selviRen.sezTrap("S", tip.Forma2D.getLunghezza(uSdM_L.m), tip.Forma2D.getLarghezza(uSdM_L.m), Math.Tan(tip.Forma2D.getPendenza()*2*Math.PI/180), f, K);
				else if (tip.Forma2D.Equals("Polilinea")) {
					sez=new selviRen.sezGen("S", f, K);
					((selviRen.sezGen)sez).setCoords(tip.loadCoords("Punti", 100), 1);
				}
			}
		}


		/// <summary>
		/// Any exception, including one from a missing section, yields 0.
		/// </summary>
		public double calcQmax()
		{
			createSez();
			try {
				double Qmax=sez.getQuMax(pendenza/100);
				return Qmax;
			}catch {
				return 0;
			}
		}

		/// <summary>
		/// h is stored first because the following lines read it back through the h property; an
		/// exception stops the remaining assignments silently and keeps the ones already made.
		/// </summary>
		public void veridr()
		{
			createSez();
			try {
				setVarD("h", sez.gethu(Qo, pendenza/100));
				setVarD("V", sez.getVu(h, pendenza/100));
				setVarD("H", sez.getH(h, Qo));
				setVarD("Zita", sez.getZita(h));
				setVarD("Corda", sez.getCorda(h));
				setVarD("Chi", sez.getChi(h));
				setVarD("Sigma", sez.getSigma(h));
				setVarD("Ri", sez.getRi(h));
				setVarD("hc", sez.gethc(Qo));
				setVarD("Vc", sez.getVc(hc));
				setVarD("Qc", sez.getQc(h));
				setVarD("Froude", sez.getFr(h, pendenza/100));
				// Freeboard is the section's total height minus the water depth, e.g. 1.2 minus
				// 0.85 gives 0.35.
				setVarD("Franco", sez.getHTot()-h);
				setVarD("Qmax", calcQmax());
			}
			catch {
			}
		}
		#endregion

		#region Attributi generali
		[FilterColor(true)]
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Altezza della sezione")]
		[Category("C) Geometria")]
		public double Altezza { get {
				// Reads the dimension from the section type's shape in metres and stores it; 0
				// when there is no section type.
				csiTipologia tip=getTipologia();
				if (!Equals(tip, null))
					return setVarD("Altezza", tip.Forma2D.getLarghezza(uSdM_L.m));
				else return setVarD("Altezza", 0);
			} }
		#endregion

		#region Dati verifica idraulica
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[FilterColor(true)]
		[SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
		[Description("Portata di progetto")]
		[Category("D) Caratteristiche idrauliche")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(1, 1, 0)]
		public double Qo {
			// Qo is the stored design flow that the other results start from; the setter writes it
			// without range handling.
			get { return getVarD("Qo"); }
			set { setVar("Qo", value); }
		}

		[FilterColor(true)]
		[SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
		[Range("[0;20]")]
		[Description("Velocità")]
		[Category("D) Caratteristiche idrauliche")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		public double V {
			// Velocity is derived from the recomputed depth h and the slope; 0 when no section can
			// be built.
			get {
				createSez();
				if (Equals(sez, null))
					return setVarD("V", 0);
				return setVarD("V", sez.getVu(h, pendenza/100));
			}
			set { setVarRange("V", value); }
		}

		[Description("Coeff. di scabrezza. E\' possibile modificare il valore dai parametri della tipologia")]
		[Category("D.1) Verifica Idraulica")]
		[Position(-1, -1, 0)]
		public double K{
			get {
				// Roughness depends on the global formula setting and is recomputed and stored on
				// each read; it has no setter.
				return setVarD("K", getK(csiParser.resolve(component, "CalcoloReteDeflusso.Formula")));
			}
		}

		[FilterColor(true)]
		[SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
		[Description("Capacità idraulica massima")]
		[Category("D) Caratteristiche idrauliche")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		public double Qmax
		{
			// Each read rebuilds the section and recomputes the maximum capacity.
			get { return setVarD("Qmax", calcQmax()); }
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Tirante idrico")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		public double h
		{
			get
			{
				// Depth for the design flow Qo at the current slope, or 0 without a section.
				createSez();
				if(!Equals(sez, null))
					return setVarD("h", sez.gethu(Qo, pendenza/100));
				else return setVarD("h", 0);
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Carico totale")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double H
		{
			get
			{
				// This getter and the ones below up to Qc need a section built by createSez;
				// veridr reads them inside its try block.
				createSez();
				return setVarD("H", sez.getH(h, Qo));
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Corda")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double Corda
		{
			get
			{
				createSez();
				return setVarD("Corda", sez.getCorda(h));
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Perimetro bagnato")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double Chi
		{
			get
			{
				createSez();
				return setVarD("Chi", sez.getChi(h));
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Superficie bagnata")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double Sigma
		{
			get
			{
				createSez();
				return setVarD("Sigma", sez.getSigma(h));
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Raggio idraulico")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double Ri
		{
			get
			{
				createSez();
				return setVarD("Ri", sez.getRi(h));
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Tirante critico")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double hc
		{
			get
			{
				createSez();
				return setVarD("hc", sez.gethc(Qo));
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Velocità critica")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double Vc
		{
			get
			{
				createSez();
				return setVarD("Vc", sez.getVc(hc));
			}
		}

		[Description("Numero di Froude")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double Froude
		{
			get
			{
				createSez();
				return setVarD("Froude", sez.getFr(h, pendenza/100));
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Zita")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double Zita
		{
			get
			{
				createSez();
				return setVarD("Zita", sez.getZita(h));
			}
		}

		[SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
		[Description("Portata di stato critico")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double Qc
		{
			get
			{
				createSez();
				return setVarD("Qc", sez.getQc(h));
			}
		}

		[FilterColor(true)]
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Franco")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		public double Franco
		{
			get
			{
				// Franco, like h, falls back to 0 when no section can be built.
				createSez();
				if (!Equals(sez, null))
					return setVarD("Franco", sez.getHTot()-h);
				else return setVarD("Franco", 0);
			}
		}
		#endregion


		#region Precalcoli gestiti dal foglio di Calcolo
		[Description("Verifica idraulica")]
		[Category("D.1) Verifica Idraulica")]
		[Position(-1, -1, 0)]
		public string VerificaIdraulica
		{
			get
			{
				// Runs the full check with mode 0, which also stores Qmax as a side effect.
				return setVarS("VerificaIdraulica", getVerificaIdraulica(0).status);
			}
		}

		[DisplayName("Coeff.udometrico")]
		[Description("Coefficiente udometrico [l/s/ha]")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		public double u
		{
			// This and the following read-only values are only read from stored variables; no code
			// here assigns them.
			get { return getVarD("u"); }
		}

		[SdMAttribute(uSdM.min, uSdM.min)]
		[DisplayName("Tempo di corrivazione")]
		[Description("Tempo di corrivazione")]
		[Category("D.1) Verifica Idraulica")]
		[Position(-1, -1, 0)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double tc
		{
			get { return getVarD("tc"); }
		}

		[Description("Intensità di pioggia")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double intensità
		{
			get { return getVarD("intensità"); }
		}

		[Description("Area colante totale")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double SumAc
		{
			get { return getVarD("SumAc"); }
		}

		[Description("Phi medio")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double AvgPhi
		{
			get { return getVarD("AvgPhi"); }
		}

		[Description("Volume proprio della rete")]
		[Category("D.1) Verifica Idraulica")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Browsable(false)]
		public double Wo
		{
			get { return getVarD("Wo"); }
		}
		#endregion

		#region Dati portata di pioggia
		[FilterColor(true)]
		[SdMAttribute(uSdM.ha, uSdM.ha)]
		[Range("[0;100]")]
		[DisplayName("Area colante")]
		[Description("Area colante")]
		[Category(catDatiQPioggia)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		[Decimal(2)]
		public double Ac
		{
			// Area, runoff coefficient, small-storage volume and runoff time are stored through
			// setVarRange with the ranges in their attributes; copyFrom copies Ac, Phi and Wp but
			// not tr.
			get { return getVarD("Ac"); }
			set { setVarRange("Ac", value); }
		}

		[FilterColor(true)]
		[Range("[0;1]")]
		[DisplayName("Coeff.di afflusso")]
		[Description("Coefficiente di afflusso medio")]
		[Category(catDatiQPioggia)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		public double Phi
		{
			get { return getVarD("Phi"); }
			set { setVarRange("Phi", value); }
		}

		[Range("[0;100]")]
		[DisplayName("Volume piccoli invasi")]
		[Description("Volume piccoli invasi [mc/ha]\r\nParametro utilizzato con i metodi di invaso/Iannelli")]
		[Category(catDatiQPioggia)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Position(-1, -1, 0)]
		public double Wp
		{
			get { return getVarD("Wp"); }
			set { setVarRange("Wp", value); }
		}

		[Range("[0;60]")]
		[DisplayName("Tempo di ruscellamento")]
		[Description("Tempo di ruscellamento [min]\r\nParametro utilizzato con i metodi cinematici/corrivazione")]
		[Category(catDatiQPioggia)]
		[Position(-1, -1, 0)]
		public int tr
		{
			get { return getVarI("tr"); }
			set { setVarRange("tr", value); }
		}
		#endregion

        #region DrawSez
		public override point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno)
		{
			return base.drawSezione(mode, rif, Prog, Qp_asse, terreno);
		}
		#endregion

        #region Calcolo 
		/// <summary>
		/// Only "Qo" triggers work: the fetched formula object (getObject(3030, 1) for the
		/// Giandotti name set here) gets a and n from object 3122 when present and L as
		/// Lunghezza/1000 rounded to two decimals (1500 gives 1.5), then its calculator is shown.
		/// The value is returned unchanged in every case.
		/// </summary>
		public override double calc(object sender, string varname, double value)
		{
			if (varname.Equals("Qo"))
			{
				csiObject objVolFor = null;
				string asttrfo = "Giandotti";
				if (asttrfo.Equals("Giandotti"))
					objVolFor = component.getObject(3030, 1);
				else if (asttrfo.Equals("Ventura"))
					objVolFor = component.getObject(3031, 1);
				else if (asttrfo.Equals("Pasini"))
					objVolFor = component.getObject(3032, 1);
				else if (asttrfo.Equals("Kirpich"))
					objVolFor = component.getObject(3033, 1);
				else if (asttrfo.Equals("Viparelli"))
					objVolFor = component.getObject(3034, 1);
				else if (asttrfo.Equals("Metodo Razionale"))
					objVolFor = component.getObject(3035, 1);

				if (!Equals(objVolFor, null))
				{
					csiObject objLocal = component.getObject(3122, 1);
					if (!Equals(objLocal, null))
					{
						objVolFor.setVar("a", objLocal.getVarD("a"));
						objVolFor.setVar("n", objLocal.getVarD("n"));
					}
					if (!asttrfo.Equals("Ventura"))
						objVolFor.setVar("L", Math.Round(Lunghezza/1000, 2));
					csiActionCommand.ShowCalc(component, this, objVolFor.csiType());
				}
				return value;
			}
			else return value;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is mapped back to a command title, so the "Assegna" branch depends
			// on the title set in getCommands.
			string ackey = component.getCommandKey(getCommands(), action);
			if (ackey.StartsWith("Assegna"))
			{
				if (Equals(coords, null))
					coords=loadCoords();
				if (Equals(csiEMTrasporto.territorio, null))
					csiEMTrasporto.territorio=(csiTerritorio)getParent();
				double x = csiEMTrasporto.territorio.getX(), y = csiEMTrasporto.territorio.getY();
				double z1 = csiEMTrasporto.territorio.getZ(x + coords[0].x, y + coords[0].y, uSdM.cm, false);
				double z2 = csiEMTrasporto.territorio.getZ(x + coords[coords.Length - 1].x, y + coords[coords.Length - 1].y, uSdM.cm, false);
				// q1 and q2 are the depths of the end points below ground, offered to the user as
				// defaults; an empty or cancelled input returns without changes.
				double q1 = z1 - coords[0].z;
				double q2 = z2 - coords[coords.Length - 1].z;
				string stq1 = q1.ToString("0.##");
				string stq2 = q2.ToString("0.##");
				stq1 = csiActionCommand.getInputNumber(component, this, "Q iniziale","", stq1, 0);
				if (Equals(stq1, null) || stq1.Equals("")) return true;
				stq2 = csiActionCommand.getInputNumber(component, this, "Q finale", "", stq2, 0);
				if (Equals(stq2, null) || stq2.Equals("")) return true;
				if (!stq1.Equals("") && !stq2.Equals("")){
					q1 = Convert.ToDouble(stq1);
					q2 = Convert.ToDouble(stq2);
					z1 = csiEMTrasporto.territorio.getZ(x + coords[0].x, y + coords[0].y, uSdM.cm, false);
					double z1r = z1 - q1;
					// The slope comes from the two depths over the length: q1 1.0, q2 1.5 and
					// Lunghezza 100 give pendenza -0.5. The first vertex is set to ground minus q1
					// and the rest follow through recalcQuote.
					pendenza = (q1 - q2) / Lunghezza * 100;
					coords[0].z=z1r;
					saveCoords(coords);
					recalcQuote(z1r);
					// Only a CAD view sender is redrawn.
					if(sender.GetType().Name.Equals("edsCADView"))
						redraw(((IEdsCADView)sender).getCsiDrawMode());
				}
				return true;
			}
			else
			{
				if (action == 99)
				{
					// Action 99 for "pendenza" reapplies the slope from the stored first
					// elevation, keeping the start point where it is.
					if (param3.Equals("pendenza"))
					{
						coords=loadCoords();
						if (!Equals(coords, null))
							recalcQuote(coords[0].z);
						return true;
					}
				}
				return base.ExecuteAction(sender, action, param1, param2, param3);
			}
		}

		/// <summary>
		/// Shared by every instance and read by objStringConverter; it stays null until code
		/// outside this class assigns it.
		/// </summary>
		public static string[] _ListofCategorie = null;
		#endregion
	}
}
