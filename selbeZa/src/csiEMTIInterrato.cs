/*
 * Lets the user pick an excavation section type for a buried pipe, builds the trench section at a
 * pipe vertex, and exposes the static check as an action. find opens a list editor of types in
 * category 'Sezioni scavo' and stores the chosen name in TipologiaScavo. getSezioneScavo reads
 * that type's parameters and the pipe's 2D shape, takes ground level from
 * csiEMTrasporto.territorio at the vertex, and derives the trench bottom. getCommands adds the
 * section-parameter command and, when the static flag is set, the static check command.
 * ExecuteAction finds the check by that command's title, resolves the clicked vertex and opens the
 * matching object of type 3124.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;              // dataset
using Newtonsoft.Json;
using DocumentFormat.OpenXml.Office2010.Excel;

namespace selbeZa
{
	public class csiEMTIInterrato : csiEMTFluido
	{
		/// <summary>
		/// Static, so it is shared by every instance; the static check command is offered only
		/// while it is true.
		/// </summary>
		public static bool bCheckFlagVerSta = false;
		//--------------------------------------------------------------------
		public csiEMTIInterrato(csiComponent component) : base(component)
		{

		}
		//--------------------------------------------------------------------
		public csiEMTIInterrato(csiComponent component,int index)
			: base(component, index)
		{

		}
		//--------------------------------------------------------------------
		public csiEMTIInterrato(csiComponent component, int index,bool bInit)
			: base(component, index)
		{
			// Only this constructor can run init; the other two leave initialisation to the
			// caller.
			if(bInit)
				init();
		}
		//--------------------------------------------------------------------
		public override void init()
		{
			base.init();
		}
		//--------------------------------------------------------------------
		public override void setDefault()
		{
			base.setDefault();
		}
		//--------------------------------------------------------------------
		public override string objectName()
		{
			return "EMTIInterrato";
		}
		//--------------------------------------------------------------------
		public override int csiType()
		{
			// getCommands also uses this value as the ot_type of the static check command.
			return 146;
		}
		//--------------------------------------------------------------------
		public virtual csiVerificaStatica getVerificaStatica(int mode)
		{
			return null;
		}
		//--------------------------------------------------------------------
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Tipologia scavo")]
		[Description("Sezione tipo scavo")]
		[Category("C) Geometria")]
		[Position(-1, 1, 0)]
		public string TipologiaScavo
		{
			get { return getVarS("TipologiaScavo"); }
			set { setVar("TipologiaScavo", value); }
		}
		//--------------------------------------------------------------------
		public override string find(object sender, string varname, string value)
		{
			// Only TipologiaScavo gets the list editor; if the selection is cancelled and res is
			// null, the current value is kept unchanged.
			if (varname.Equals("TipologiaScavo"))
			{
				csiTipo res=(csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Sezioni scavo'", true);
				if (res != null)
					return res.getVarS("Nome");
				else
					return value;
			}
			else
				return base.find(sender, varname, value);
		}
        public override csiTipo getTipologiaScavo()
        {
            // May return null when no type with this name exists in the category, so callers must
            // check the result.
            return component.getTipo("Sezioni scavo", TipologiaScavo);
        }
        public virtual double getRicoprimentoMinimo()
		{
			// The coords field is reloaded on every call. Each z is divided by 100 and the
			// smallest wins, but the result never exceeds 100, which is also the result when there
			// are no vertices. Example: z values 150 and 80 give 1.5 and 0.8, so it returns 0.8.
			double rc = 100;
			coords = loadCoords(0);
			for (int i = 1; i <= coords.Length; i++)
				if ((coords[i-1].z / 100) < rc)
					rc = coords[i-1].z / 100;
			return rc;
		}
		//--------------------------------------------------------------------
		public virtual csiSezioneScavo getSezioneScavo(double prog)
		{
			// Vertices are 1-based and segment i runs from vertex i to i+1. The first segment that
			// contains prog wins, so a prog exactly on a shared vertex returns the section at the
			// earlier segment's start. A prog outside every segment returns null.
			for (int i = 1; i < csiRappresentazioneMultiLinea.getNumVertex(this); i++)
			{
				double p1 = csiRappresentazioneMultiLinea.getProg(this, i, false);
				double p2 = csiRappresentazioneMultiLinea.getProg(this, i + 1, false);
				if (prog >= p1 && prog <= p2)
					return getSezioneScavo(i);
			}
			return null;
		}
		//--------------------------------------------------------------------
		public virtual csiSezioneScavo getSezioneScavo(int v)
		{
			if (Object.Equals(csiEMTrasporto.territorio, null))
				return null;
			if (Object.Equals(Tipologia, null))
				return null;
			if (Object.Equals(TipologiaScavo, null))
				return null;
			// coords is loaded only when it is null, so data already loaded is reused.
			if (Object.Equals(coords, null))
				coords = loadCoords(0);
			// v is a 1-based vertex index.
			if (v <= 0 || v > coords.Length)
				return null;

			csiSezioneScavo sezScavo = new csiSezioneScavo(component);
			sezScavo.createDataRow();
			sezScavo.setDefault();
			sezScavo.init();
			csiTipo tipoScavo = component.getTipo("Sezioni scavo", TipologiaScavo);
			if (Object.Equals(tipoScavo, null))
				return null;

			sezScavo.Progetto = Tipologia;
			// Bo and every layer thickness below are divided by 100, while beta is used as stored.
			sezScavo.Bo = tipoScavo.getParameter("Bo") / 100;
			// H stays 1, and B keeps its default, when the shape type matches none of the prefixes
			// below.
			sezScavo.H = 1;
			sezScavo.beta = tipoScavo.getParameter("beta");
			double vH = getTipologia().Forma2D.getAltezza(uSdM_L.m);
			double vL = getTipologia().Forma2D.getLunghezza(uSdM_L.m);
			double vThk = getTipologia().Forma2D.getSpessore(uSdM_L.m);
			// Example: a Scatolare with height 2, length 3 and thickness 0.2 gives B = 3 and H = 2
			// + 2*0.2 = 2.4. Rettangolare and Trapezia add a single thickness instead.
			if (getTipologia().Forma2D.Tipo.StartsWith("Circolare") || getTipologia().Forma2D.Tipo.StartsWith("Ovoidale"))
			{
				sezScavo.B = vH;
				sezScavo.H = vH;
			}
			else if (getTipologia().Forma2D.Tipo.StartsWith("Scatolare"))
			{
				sezScavo.B = vL;
				sezScavo.H = vH + 2 * vThk;
			}
			else if (getTipologia().Forma2D.Tipo.StartsWith("Rettangolare"))
			{
				sezScavo.B = vL;
				sezScavo.H = vH + vThk;
			}
			else if (getTipologia().Forma2D.Tipo.StartsWith("Trapezia"))
			{
				sezScavo.B = vL;
				sezScavo.H = vH + vThk;
			}
			sezScavo.sPosa = tipoScavo.getParameter("sp_posa") / 100;
			sezScavo.sRicoprimento = tipoScavo.getParameter("sp_ricoprimento") / 100;
			sezScavo.sFondazione = tipoScavo.getParameter("sp_fondazione") / 100;
			sezScavo.sMisto = tipoScavo.getParameter("sp_misto") / 100;
			sezScavo.sBase = tipoScavo.getParameter("sp_base") / 100;
			sezScavo.sBinder = tipoScavo.getParameter("sp_binder") / 100;
			sezScavo.sUsura = tipoScavo.getParameter("sp_usura") / 100;
			// Both offsets are zero, so x and y are the vertex's own coordinates.
			double ofX = 0;
			double ofY = 0;
			double x = ofX+coords[v - 1].x;
			double y = ofY+coords[v - 1].y;
			sezScavo.Qt = Math.Round(csiEMTrasporto.territorio.getZ(x, y, uSdM.m), 2);
			double nsalti = getNumSalti(v, false);
			// Example: Qt 10.00, vertex z 1.5, H 0.5, sPosa 0.1 and no jumps give Qfs = 10 - 1.5 -
			// 0.5 - 0.1 = 7.9.
			sezScavo.Qfs = sezScavo.Qt - coords[v - 1].z - sezScavo.H - sezScavo.sPosa-nsalti;
			// Every call registers a new section object with the component, so repeated calls add
			// more objects.
			component.addNewObject(sezScavo);
			return sezScavo;
		}
		//--------------------------------------------------------------------
		/// <summary>
		/// salti dei pozzetti (tipo 116, "Salto" in m) collegati al tubo (Link, LinkPos "v"+vertice o vertice):
		/// quello al vertice v, o con bFinoAlVertice la somma dei salti dal primo vertice a v
		/// </summary>
		public virtual double getNumSalti(int v, bool bFinoAlVertice)
		{
			double salti = 0;
			csiObject[] pozzetti = component.getObjects(csiPozzettoFogna.__OT_POZZETTO_FOGNA, "Link", getLink());
			if (Object.Equals(pozzetti, null))
				return 0;
			foreach (csiObject p in pozzetti)
			{
				string pos = p.getVarS("LinkPos");
				if (pos.StartsWith("v"))
					pos = pos.Substring(1);
				int iv;
				if (!int.TryParse(pos, out iv))
					continue;
				if (iv == v || (bFinoAlVertice && iv >= 1 && iv < v))
					salti += p.getVarD("Salto");
			}
			return salti;
		}
		//--------------------------------------------------------------------
		/// <summary>
		/// altezza massima della falda sulla generatrice del tubo: ai vertici, ricoprimento (z) meno la profondita' Zw
		/// della falda del sondaggio (tipo 175) piu' vicino; 0 senza falda
		/// </summary>
		public virtual double getHwMax()
		{
			double hw = 0;
			csiObject[] sondaggi = component.getObjects(175);
			if (Object.Equals(sondaggi, null) || sondaggi.Length == 0)
				return 0;
			coords = loadCoords(0);
			if (Object.Equals(coords, null))
				return 0;
			foreach (point3D pt in coords)
			{
				csiObject best = null;
				double dmin = double.MaxValue;
				foreach (csiObject o in sondaggi)
				{
					double d = Math.Pow(o.getVarD("X") - pt.x, 2) + Math.Pow(o.getVarD("Y") - pt.y, 2);
					if (d < dmin) { dmin = d; best = o; }
				}
				if (best.getVarB("Falda") && pt.z - best.getVarD("Zw") > hw)
					hw = pt.z - best.getVarD("Zw");
			}
			return hw;
		}
		//--------------------------------------------------------------------
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> retKey = base.getCommands();
			// A null base result is replaced by an empty dictionary, so the adds below always have
			// a target.
			if (Object.Equals(retKey, null))
				retKey = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac;
			csiTipo tipo = getTipologiaScavo();
			if (!Object.Equals(tipo, null))
			{
				ac = new csiActionCommand(tipo.component, this);
				ac.cmd = 30;
				ac.ot_type = 262;
				ac.objID = tipo.ID;
				ac.icon = 1110;
				ac.bDataEditView = true;
				ac.bCADView = true;
				ac.title = "Parametri sezione tipo scavo";
				ac.bMultipleAction = false;
				// Commands are keyed by title, so Dictionary.Add throws if the base list already
				// holds this title.
				retKey.Add(ac.title, ac);
			}
			if (bCheckFlagVerSta)
			{
				ac = new csiActionCommand(component, this);
				ac.cmd = 17;
				ac.cmd_cad = 4;
				ac.action = (int)csiVerificaStatica.enAction.eaVerificaStatica;
				ac.bRefreshView = false;
				ac.bCADView = true;
				ac.icon = 1119;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Verifica statica tubo";
				retKey.Add(ac.title, ac);
			}
			return retKey;
		}
		//--------------------------------------------------------------------
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The command list is rebuilt to map the action to a title. While bCheckFlagVerSta is
			// false, the check title is never found and the call goes to the base.
			string cmdKey = component.getCommandKey(getCommands(), action);
			if (cmdKey.Equals("Verifica statica tubo"))
			{
				// When CheckFlag fails, the method returns false and does nothing else.
				if (!csiActionCommand.CheckFlag(component, this, "interrate", false))
					return false;
				double prog = -1;
				point3D xy = new point3D();
				base.coords = loadCoords(0);
				int indexV = 0;
				if (!param3.Equals(""))
				{
					string[] ps = param3.Split(';');
					if (ps.Length == 2)
					{
						xy.x = Convert.ToDouble(ps[0]);
						xy.y = Convert.ToDouble(ps[1]);
						indexV = csiRappresentazioneMultiLinea.getIndexVertex(this, xy.x, xy.y, csiEMTrasporto.tolleranzaXYselezione);
						if (indexV > 0)
						{
							xy.x = coords[indexV - 1].x;
							xy.y = coords[indexV - 1].y;
							prog = csiRappresentazioneMultiLinea.getProg(this, indexV, false);
						}
					}
				}
				string link = getLink();
				// Example: vertex 3 gives the link plus ".3"; without a vertex, the plain pipe
				// link is used.
				if(indexV>=1)
					link += "." + indexV.ToString();
				csiObject verObj = component.getObject(constants._CN_VERIFICA_STATICA_TUBO, "Link", link);
				// If no object has this link, it falls back to the one with ID "1".
				if(Object.Equals(verObj,null))
					verObj= component.getObject(constants._CN_VERIFICA_STATICA_TUBO, "ID", "1");
				if (!Object.Equals(verObj, null))
				{
					string nomeOrigine = verObj.getVarS("Nome");
					verObj.setVar("Nome", "");
					csiActionCommand ac = new csiActionCommand(component, this);
					ac.cmd = 59;
					ac.ot_type = 3124;
					ac.objID = verObj.ID;
					ac.link = link;
					ac.title = "Verifica statica tubo";
					component.handleCommand(ac);
					verObj.setVar("Nome", nomeOrigine);
				}
				else
					csiActionCommand.ShowMessage(component, this, "Impossibile effettuare la verifica statica");
				// Returns true even when only the failure message was shown.
				return true;
			}
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		//--------------------------------------------------------------------
	}
}
