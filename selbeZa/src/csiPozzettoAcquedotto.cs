/*
 * Models a water-network manhole or node whose function decides which of piezometric head H and
 * flow Q it may hold. Setting Funzione triggers OnChangeFunzione, which zeroes the value that
 * function doesn't use, and the H and Q setters refuse nonzero values that don't fit it. Pt is
 * derived as H minus terrain height qt and stored whenever it is read. The node links itself to
 * pipes and transport segments through shared link names, moves their end points when it moves,
 * and can be loaded from or saved to a delimited text file. Simulation results for Q, H and Pt
 * come from the component as charts and tables.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Globalization;
namespace selbeZa
{
	public class csiPozzettoAcquedotto : csiPozzetto, ICsiElementoImpianto
	{
		public csiPozzettoAcquedotto( csiComponent component ) : base( component ) {}

		public csiPozzettoAcquedotto( csiComponent component, int index ) : base( component, index ) { init(); }

		/// <summary>
		/// Unlike the two-argument constructor, init runs here only when bInit is true.
		/// </summary>
		public csiPozzettoAcquedotto( csiComponent component, int index, bool bInit ) : base(component, index) { if (bInit) init(); }

		public override void init()
		{
			base.init();
			// The list is static on csiPozzetto, so after any init here every manhole type sees
			// these six functions until another init replaces them.
			csiPozzetto._ListofFunzione = new string[] { "ispezione","confluenza","erogazione","presa","alimentazione","scarico" };
		}

		public override string objectName() { return "PozzettoAcquedotto"; }

		public override string objectListName() { return "Pozzetti"; }

		public override int csiType() { return csiEntities.csiPozzettoAcquedotto; }
		
		[SdMAttribute(uSdM.m,uSdM.ft), FilterColor( true ), DisplayName("Quota piezometrica"), Description("Quota piezometrica"), Category("D) Calcolo"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double H
		{
			get { return getVarD("H"); }
			// A refused value is dropped and H keeps its old value, after checkH has shown its
			// message; zero is always accepted.
			set { if ( checkH(value) ) setVar("H",value); }
		}

		[SdMAttribute(uSdM.m,uSdM.ft), DisplayName("Quota terreno"), Description("Quota del terreno"), Category("B) Posizione"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double qt
		{
			get { return getVarD("qt"); }
		}

		[Browsable(false), Description("Posizione nell'elemento proprietario"), Category("B) Posizione")]
		public string LinkPos
		{
			get { return getVarS("LinkPos"); }
			set { setVar("LinkPos",value); }
		}

		[Description("Posizione"), Category("B) Posizione")]
		public string Posizione
		{
			// The label is passed through setVarS on each read, and its return value is what the
			// property gives.
			get { return setVarS("Posizione",csiScaricatore.getLabelPosizione(this)); }
		}

		// collega il pozzetto alle condotte (124) che hanno un estremo nel suo punto
		public void findElements()
		{
			// Link is rebuilt from empty on every call, so earlier links are discarded.
			Link = "";
			point3D point = getPoint(0);
			csiObject [] condotte = component.getObjects(124);
			if ( condotte != null )
				for ( int i=1; i<=condotte.Length; i++ )
				{
					csiProduct c = (csiProduct)condotte[i-1];
					c.coords = c.loadCoords(0);
					if ( c.coords == null || c.coords.Length == 0 ) continue;
					// Only X and Y are compared, so height differences don't matter. A pipe whose
					// start matches gets ".I" and one whose end matches gets ".E", joined with ";"
					// (for example "A.I;B.E"). A pipe matching at both ends gets only ".I" because
					// of the else.
					if ( c.coords[0].Equal2D(point,csiEMTrasporto.tolleranzaXYselezione) )
						Link += ( Link.Equals("") ? "" : ";" ) + c.getLink() + ".I";
					else if ( c.coords[c.coords.Length-1].Equal2D(point,csiEMTrasporto.tolleranzaXYselezione) )
						Link += ( Link.Equals("") ? "" : ";" ) + c.getLink() + ".E";
				}
		}

		[SdMAttribute(uSdM.mca,uSdM.mca), FilterColor( true ), DisplayName("Pressione sul terreno"), Description("Pressione sul terreno"), Category("D) Calcolo"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Pt
		{
			// Each read recomputes and stores the value: H = 120 and qt = 100 give Pt = 20.
			get { return setVarD("Pt",H - qt); }
		}

		[SdMAttribute(uSdM.litri_sec,uSdM.litri_sec), FilterColor( true ), Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor)), DisplayName("Portata"), Description("Portata di erogazione/carico"), Category("D) Calcolo"), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Q
		{
			get { return getVarD("Q"); }
			set { if ( checkQ(value) ) setVar("Q",value); }
		}

		public override csiCheck getCheck( checkMode mode )
		{
			csiCheck check = base.getCheck(mode);
			if ( !check.bResult ) return check;
			// Only a failing base check is passed on; this type adds no checks of its own.
			return csiCheck.getTrue();
		}

		public override void copyFrom( csiObject csiObj )
		{
			base.copyFrom(csiObj);
			csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)csiObj;
			// H and Q go through their setters, so checkH and checkQ judge them against the
			// Funzione this object holds at that moment and may refuse them with a message.
			H = p.H;
			Q = p.Q;
		}

		public override string getTooltip( csiDrawMode mode )
		{
			string tip = "Pozzetto " + Nome;
			// Nodes of type presa show H first and erogazione nodes show Q first. The other
			// quantity appears only in the "Verifica idraulica" view, and other functions show Q,
			// H and Pt only in that view.
			if ( !Funzione.Equals("(non assegnato)") ) tip += " ("+Funzione+")";
			if ( Funzione.Equals("presa") )
			{
				tip += "\r\nH=" + H.ToString("0.##") + " m";
				if ( ExtStrings.existsString(getExt(),"acq;prfacq") && !Posizione.Equals("") ) tip += "\r\n"+Posizione;
				if ( mode.viewmodeName.Equals("Verifica idraulica") ) tip += "\r\nQ=" + Q.ToString("0.##") + " l/s";
			}
			else if ( Funzione.Equals("erogazione") )
			{
				tip += "\r\nQ=" + Q.ToString("0.##") + " l/s";
				if ( ExtStrings.existsString(getExt(),"acq;prfacq") && !Posizione.Equals("") ) tip += "\r\n"+Posizione;
				if ( mode.viewmodeName.Equals("Verifica idraulica") ) tip += "\r\nH=" + H.ToString("0.##") + " m\r\n";
			}
			else
			{
				if ( mode.viewmodeName.Equals("Verifica idraulica") )
				{
					tip += "\r\nQ=" + Q.ToString("0.##") + " l/s";
					tip += "\r\nH=" + H.ToString("0.##") + " P=" + Pt.ToString("0.##") + " m";
				}
			}
			return tip;
		}

		public override bool canLoadExternalData( int mode ) { return true; }

		public override bool canSaveExternalData( int mode ) { return true; }

		public override string [] getConfigurationParametersForModify() { return new string[] { "Q","H" }; }

		public override string [] getConfigurationParametersForCompare() { return new string[] { "Q","H" }; }

		public override double calc( object sender, string varname, double value )
		{
			// Any variable name containing "Q" is replaced by the computed flow, and all others
			// pass through unchanged.
			if ( varname.Contains("Q") ) return calcQ();
			return value;
		}

		public override string [] getHideProperties()
		{
			List<string> hide = new List<string>( base.getHideProperties() );
			hide.AddRange( new string[] { "SupServita","Qe","Qinc","XLog","YLog","ZLog" } );
			// Under the idrosan extension Posizione is hidden as well, and the coordinates are
			// hidden too when the plant is in "Schema" mode.
			if ( getExt().Equals("idrosan") )
			{
				hide.Add("Posizione");
				if ( csiParser.resolve(component,"ImpiantoIdrico.Modalita").Equals("Schema") )
					hide.AddRange( new string[] { "X","Y","Z" } );
			}
			return hide.ToArray();
		}

		public override bool isInPiano( csiPiano piano )
		{
			// The node belongs to a floor only if the names match and that floor's quota_pc is
			// exactly 0.
			return piano.getVarS("Nome").Equals(Piano) && piano.quota_pc == 0;
		}

		public override string getNewObjectName() { return "Crea pozzetto di erogazione"; }

		public override string [] getNewObjectList()
		{
			return new string [] { "Crea pozzetto di presa","Crea pozzetto di confluenza","Crea pozzetto di ispezione" };
		}

		public override string [] getTemaProperties() { return new string [] { "(non assegnato)","ID","H","Q" }; }

		public override void onBeforeGraphCreate( csiNewObjectRequest req )
		{
			// The query is tested in order erogazione, presa, confluenza, ispezione, so the first
			// substring found wins, and an empty query gives ispezione. setVar bypasses the H and
			// Q checks, which is why the defaults Q = 1 and H = 30 can be written directly.
			if ( req.ac.csiObj != null )
				if ( req.query.Contains("erogazione") )
				{
					req.ac.csiObj.setVar("Funzione","erogazione");
					req.ac.csiObj.setVar("Q",1);
				}
				else if ( req.query.Contains("presa") )
				{
					req.ac.csiObj.setVar("Funzione","presa");
					req.ac.csiObj.setVar("H",30);
					if ( getExt().Equals("firestop") ) req.ac.csiObj.setVar("Stile","PozzettoPresa");
				}
				else if ( req.query.Contains("confluenza") )
				{
					req.ac.csiObj.setVar("Funzione","confluenza");
				}
				else if ( req.query.Contains("ispezione") )
				{
					req.ac.csiObj.setVar("Funzione","ispezione");
				}
				else if ( req.query.Equals("") )
					req.ac.csiObj.setVar("Funzione","ispezione");
		}

		public override bool isEnabledInView( csiObject view )
		{
			if ( view.csiType() == csiEntities.csiPiano ) return ((csiPiano)view).quota_pc == 0;
			return true;
		}

		public override csiActionCommand checkActionCommand( csiActionCommand ac )
		{
			if ( ac.cmd == csiActionCommand.EDIT_New )
			{
				if ( ac.mode == 0 )
				{
					ac.columns = "Nome;Funzione;qt;qf;Altezza;H;Q";
				}
			}
			return ac;
		}

		public override Dictionary<string,csiActionCommand> getCommands()
		{
			Dictionary<string,csiActionCommand> cmds = base.getCommands();
			if ( object.Equals(cmds,null) ) cmds = new Dictionary<string,csiActionCommand>();
			// Both commands appear only under the "acq" extension with an active simulation
			// environment. The dictionary is keyed by title, so a base command with the same title
			// would make Add throw.
			if ( getExt().Equals("acq") && component.IsActiveAmbienteSimulazione() )
			{
				csiActionCommand ac = new csiActionCommand(component,this);
				ac.cmd = csiActionCommand.CSI_ACTION_SIMUL_GRAPH;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Grafici";
				ac.icon = csiActionCommand.ICO_Chart;
				ac.bDataEditView = true;
				ac.bCADView = true;
				ac.bDataListView = true;
				cmds.Add(ac.title,ac);
				ac = new csiActionCommand(component,this);
				// The command number is computed after "Grafici" is added, so it depends on how
				// many commands the base supplied.
				ac.cmd = cmds.Count + 1;
				ac.bSend2obj = true;
				ac.title = "Tabelle";
				ac.icon = csiActionCommand.ICO_DataSheet;
				ac.bDataEditView = true;
				ac.bCADView = true;
				ac.bDataListView = true;
				cmds.Add(ac.title,ac);
			}
			return cmds;
		}

		public override bool ExecuteAction( object sender, int action, int param1, int param2, string param3 )
		{
			// The action number is turned back into a title from a fresh getCommands call, and
			// titles are matched by substring.
			string title = component.getCommandKey(getCommands(),action);
			if ( title.Contains("erogate") )
			{
				// The result goes through the Q setter, so checkQ can still refuse it.
				Q = calcQ();
				return true;
			}
			else if ( title.Contains("Tabelle") )
			{
				DataTable result = getDataSimul();
				if ( result != null ) csiActionCommand.ShowDataSheet(component,this,"Simulazione "+getLinkName(),result,null);
				return true;
			}
			return base.ExecuteAction(sender,action,param1,param2,param3);
		}

		public static csiPozzettoAcquedotto add( csiComponent component, string Nome, double x, double y, double z, string funzione, double H, double Q )
		{
			// The data row must exist before setDefault. Funzione is set before H and Q, so
			// OnChangeFunzione zeroes first and then the setters check each value against the new
			// function.
			csiPozzettoAcquedotto p = new csiPozzettoAcquedotto(component,0);
			p.createDataRow();
			p.setDefault();
			if ( !Nome.Equals("") ) p.Nome = Nome;
			p.Funzione = funzione;
			p.X = x;
			p.Y = y;
			p.Z = z;
			p.H = H;
			p.Q = Q;
			component.addNewObject(p);
			return p;
		}

		public static csiPozzettoAcquedotto add( csiComponent component, point3D pt, string link, string linkPos )
		{
			// X and Y are written with setVar and no function is set, so the node keeps its
			// defaults apart from position and link.
			csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)component.getObject(csiEntities.csiPozzettoAcquedotto,0);
			p.createDataRow();
			p.setDefault();
			p.setVar("X",pt.x);
			p.setVar("Y",pt.y);
			p.Link = link;
			p.LinkPos = linkPos;
			component.addNewObject(p);
			return p;
		}

		public static void addsToSchema( csiComponent component )
		{
			// Only idrosan or thermo models get schema nodes; thermo uses its own pipe type. The
			// floor name comes from the first floor, if any.
			if ( component.getModelExt().Contains("idrosan") || component.getModelExt().Contains("thermo") )
			{
				string piano = "";
				if ( component.getDataCount(csiEntities.csiPiano) > 0 ) piano = component.getObject(csiEntities.csiPiano,1).getVarS("Nome");
				int flow_type             = csiEntities.csiFlowSegment;
				if ( component.getModelExt().Contains("thermo") ) flow_type = csiEntities.csiTubazioneFriElem;
				csiObject [] segs = component.getObjects(flow_type);
				if ( segs == null || segs.Length == 0 ) return;
				for ( int i=1; i<=segs.Length; i++ )
				{
					csiFlowSegment currSeg = ( segs[i-1] ) as csiFlowSegment;
					currSeg.coords = currSeg.loadCoords(csiDrawMode.MODE_SCHEMA);
					if ( currSeg.coords != null && currSeg.coords.Length > 0 )
					{
						// One node is created at the last schema coordinate of each segment that
						// has coordinates, and that segment's Origine is then pointed at the new
						// node.
						csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)component.getObject(csiEntities.csiPozzettoAcquedotto,0);
						p.createDataRow();
						p.setDefault();
						p.setX(csiDrawMode.MODE_SCHEMA,currSeg.coords[currSeg.coords.Length - 1].x);
						p.setY(csiDrawMode.MODE_SCHEMA,currSeg.coords[currSeg.coords.Length - 1].y);
						if ( !piano.Equals("") ) p.Piano = piano;
						p.Tipologia = "POZZ-40x40";
						component.addNewObject(p);
						currSeg.setVar("Origine",p.getLinkName());
					}
				}
			}
		}

		public override string getFilterImportData( int mode ) { return "Pozzetti (Nome,Tipo,X,Y,Z,Q/H)|*.csv;*.dat;*.txt"; }

		public override bool loadExternalData( string filename )
		{
			StreamReader sr = new StreamReader(filename);
			try
			{
			// The first line is always skipped as a header.
			string line = sr.ReadLine();
			line = sr.ReadLine(); // Nome,X,Y,Z,Q
			// All existing water manholes are removed before the file is read, even if no line
			// turns out valid.
			component.clearData(csiEntities.csiPozzettoAcquedotto);
			while ( !object.Equals(line,null) )
			{
				if ( line.Equals("") || line.Trim().Equals("") || line[0] == '#' ) { line = sr.ReadLine(); continue; }
				// Fields may be split by ',' or ';', and lines with fewer than six fields are
				// ignored.
				string [] values = line.Split(',',';');
				if ( values.Length >= 6 )
				{
					csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)component.getObject(csiEntities.csiPozzettoAcquedotto,0);
					p.createDataRow();
					p.setDefault();
					p.Nome = values[0];
					// The function is chosen by the first letter of the type field. Any other
					// letter, such as for confluenza or scarico, leaves the default function.
					if ( values[1].StartsWith("i") ) p.Funzione = "ispezione";
					else if ( values[1].StartsWith("e") ) p.Funzione = "erogazione";
					else if ( values[1].StartsWith("p") ) p.Funzione = "presa";
					else if ( values[1].StartsWith("a") ) p.Funzione = "alimentazione";
					// X and Y are multiplied by 100 but Z is not. "N1,e,1.5,2,10,3" gives
					// erogazione, X = 150, Y = 200, Z = 10 and Q = 3.
					p.X = Convert.ToDouble(values[2],CultureInfo.InvariantCulture)*100;
					p.Y  = Convert.ToDouble(values[3],CultureInfo.InvariantCulture)*100;
					p.Z = Convert.ToDouble(values[4],CultureInfo.InvariantCulture);
					if ( p.Funzione.Equals("erogazione") || p.Funzione.Equals("alimentazione") ) p.Q = Convert.ToDouble(values[5],CultureInfo.InvariantCulture);
					else if ( p.Funzione.Equals("presa") ) p.H = Convert.ToDouble(values[5],CultureInfo.InvariantCulture);
					component.addNewObject(p);
					// Links are resolved only after the node is added, against the pipes already
					// present.
					p.findElements();
				}
				line = sr.ReadLine();
			}
			}
			finally
			{
				sr.Close();
			}
			return true;
		}

		public override string getFilterExportData( int mode ) { return "Pozzetti (Nome;X;Y;Z)|*.csv;*.dat;*.txt"; }

		public override bool saveExternalData( string filename, string filter )
		{
			int acqpozzetto = csiEntities.csiPozzettoAcquedotto;
			string separator = ";";
			StreamWriter sw = new StreamWriter(filename);
			// The header names five columns, while each row also carries a sixth value.
			sw.WriteLine("#Nome"+separator+"Tipo"+separator+"X"+separator+"Y"+separator+"Z");
			csiObject [] pozzetti = component.getObjects(acqpozzetto);
			if ( !object.Equals(pozzetti,null) )
				for ( int i=1; i<=pozzetti.Length; i++ )
				{
					csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)pozzetti[i-1];
					// Dividing X and Y by 100 reverses the import scale, so X = 150 is written as
					// 1.5.
					point3D pt = new point3D(p.X/100,p.Y/100,p.Z);
					double val = 0;
					// The sixth value is H for presa, Q for erogazione or alimentazione, and 0 for
					// every other function.
					if ( p.Funzione.Equals("presa") ) val = p.H;
					else if ( p.Funzione.Equals("erogazione") || p.Funzione.Equals("alimentazione") ) val = p.Q;
					sw.WriteLine(p.Nome+separator+p.Funzione+separator+pt.x.ToString("0.##",CultureInfo.InvariantCulture)+separator+pt.y.ToString("0.##",CultureInfo.InvariantCulture)+separator+pt.z.ToString("0.##",CultureInfo.InvariantCulture)+separator+val.ToString(CultureInfo.InvariantCulture));
				}
			sw.Close();
			return true;
		}
		
		public override double resolveCriterioComputo( csiCriterioComputo criterio )
		{
			// These quantities are fixed numbers, not derived from the node's size.
			if ( criterio.Qtà.Equals("$volume") ) return 2.4;
			else if ( criterio.Qtà.Equals("$qtà") ) return 1.0;
			else return base.resolveCriterioComputo(criterio);
		}

		#region integrazione modulo idraulico

		public override string [] getChartList() { return getSimulationParameters(); }

		public override csiChartData getChartData( csiChartMode mode )
		{
			csiChartData chartData = null;
			// Modes 1, 2 and 3 select Q, H and Pt; any other mode returns null.
			if ( mode.mode == 1 ) chartData = component.getSimulChartData(mode,this,"Q");
			else if ( mode.mode == 2 ) chartData = component.getSimulChartData(mode,this,"H");
			else if ( mode.mode == 3 ) chartData = component.getSimulChartData(mode,this,"Pt");
			return chartData;
		}

		public DataTable getDataSimul() { return component.getSimulDataTable(this,new string [] { "Q","H","Pt" }); }

		public virtual string [] getSimulationParameters() { return new string [] { "Q","H","Pt" }; }

		#endregion

		#region EXT_Idrosan
		
		public override void OnChangeFunzione()
		{
			// Values are zeroed with setVar, bypassing the checks. ispezione and confluenza clear
			// both values, presa keeps only H, and erogazione and alimentazione keep only Q; any
			// other function leaves both unchanged.
			if ( Funzione.Equals("ispezione") )
			{
				setVar("Q",0);
				setVar("H",0);
			}
			else if ( Funzione.Equals("confluenza") )
			{
				setVar("Q",0);
				setVar("H",0);
			}
			else if ( Funzione.Equals("erogazione") )
			{
				setVar("H",0);
			}
			else if ( Funzione.Equals("presa") )
			{
				setVar("Q",0);
			}
			else if ( Funzione.Equals("alimentazione") )
			{
				setVar("H",0);
			}
		}

		public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt )
		{
			// Connected segment end points follow the node before the base class handles the move.
			updateElementi(mode,csiEntities.csiTratto);
			base.OnChangeBasePoint( mode,fromPt,toPt );
		}

		public bool checkH( double H )
		{
			string msg = "";
			// Zero is always allowed, and a nonzero H only on a presa node. The result is true
			// exactly when no message was produced.
			if ( H != 0 && !Funzione.Equals("presa") ) msg = "il pozzetto deve essere di presa";
			if ( !msg.Equals("") ) csiActionCommand.ShowMessage( component,this,msg );
			return msg.Equals("");
		}

		/// <summary>
		/// Refreshes the stored Pt from the current H and qt.
		/// </summary>
		public override void forcesUpdate() { setVarD("Pt",H-qt); }

		public bool checkQ( double Q )
		{
			string msg = "";
			// Zero is always allowed, and a nonzero Q only on erogazione or alimentazione nodes.
			if ( Q != 0 && !Funzione.Equals("erogazione") && !Funzione.Equals("alimentazione") ) msg = "il pozzetto deve essere di erogazione o alimentazione\r\ncon portate sempre positive";
			if ( !msg.Equals("") ) csiActionCommand.ShowMessage( component,this,msg );
			return msg.Equals("");
		}

		public double calcQ()
		{
			double erogQ = 0;
			double bleeding = 0;
			double coeffQp = 1;
			// Supply and peak factor come from the design panel or the calculation panel depending
			// on the task mode. In neither mode they stay 0 and 1, so the flow comes out 0.
			if ( csiTaskManager.isEI() )
			{
				bleeding = csiParser.resolveD(component,"ProgettoReteAcquedotto.Dotazione");
				coeffQp = csiParser.resolveD(component,"ProgettoReteAcquedotto.Kp");
				if ( bleeding == 0 )
					csiActionCommand.ShowMessage( component,this,"Controllare i parametri di dotazione e di punta nel pannello di progettazione" );
			}
			else if ( csiTaskManager.isSS() )
			{
				bleeding = csiParser.resolveD(component,"CalcoloReteAcquedotto.Dotazione");
				coeffQp = csiParser.resolveD(component,"CalcoloReteAcquedotto.Kp");
				if ( bleeding == 0 )
					csiActionCommand.ShowMessage( component,this,"Controllare i parametri di dotazione e di punta nel pannello di calcolo" );
			}
				// The consumption area is found by its Recapito matching this node's link name;
				// with none the flow is 0.
				csiAreaConsumo area = (csiAreaConsumo) component.getObject(csiEntities.csiAreaConsumo,"Recapito",getLinkName());
				if ( !object.Equals(area,null) )
				{
					// Kp = 2, supply 250 and utenza 1000 give 2 * 250 * 1000 / 86400 = 5.787...,
					// rounded to 5.79.
					erogQ = Math.Round( coeffQp * bleeding * area.Utenza / 86400, 2);
				}
			return erogQ;
		}

		//conteggio tratti associati
		public int getNumElementiOut( int elem_type )
		{
			int result = 0;
			// Objects are fetched with 1-based indices up to getDataCount.
			for ( int i=1; i<=component.getDataCount(elem_type); i++ )
			{
				csiEMTrasporto currEl = (csiEMTrasporto)component.getObject(elem_type,i);
				if ( currEl.Origine.Equals(getLinkName()) ) result++;
			}	
			return result;
		}
		
		public void updateElementi( csiDrawMode mode, int elem_type )
		{
			for ( int i=1; i<=component.getDataCount(elem_type); i++ )
			{
				bool modified = false;
				csiEMTrasporto currEl = (csiEMTrasporto)component.getObject(elem_type,i);
				currEl.loadCoords(mode.drawmode);
				//controllo punti
				if ( currEl.Origine.Equals(getLinkName()) )
					if ( !object.Equals(currEl.coords,null) )
					{
						//Controllo il punto iniziale			
						currEl.coords[0].x = X;				
						currEl.coords[0].y = Y;
						currEl.saveCoords(mode.drawmode,currEl.coords);
						modified = true;
					}
				if ( currEl.Recapito.Equals(getLinkName()) )
					if ( !object.Equals(currEl.coords,null) )
					{
						//Controllo il punto finale			
						currEl.coords[currEl.coords.Length-1].x = X;
						currEl.coords[currEl.coords.Length-1].y = Y;
						currEl.saveCoords(mode.drawmode,currEl.coords);
						modified = true;
					}
				// The segment is redrawn once, only if at least one end point changed.
				if ( modified ) currEl.redraw(mode);
			}	
		}
		#endregion EXT_Idrosan

		#region interface ICsiElementoImpianto
		/// <summary>
		/// The node reports no plant property and no neighbours, and uses its base point as its
		/// plant point.
		/// </summary>
		public double getImpiantoProperty( string Name, int dir, ICsiElementoImpianto end ) { return 0; }

		public point3D getImpiantoPoint( int drawmode ) { return getBasePoint(); }

		public virtual ICsiElementoImpianto getImpiantoNext() { return null; }

		public virtual ICsiElementoImpianto getImpiantoPrevious() { return null; }

		public string getNomePiano() { return Piano; }
		#endregion interface ICsiElementoImpianto
	}
}
