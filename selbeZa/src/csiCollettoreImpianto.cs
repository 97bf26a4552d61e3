using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;














using _xyz = System.Double;
using _whd = System.Double;
using _ha = System.Int32;
using _va = System.Int32;
using _da = System.Int32;
using _face = System.Int32;
using _wca = System.Int32;
using _xy = System.Double;
using _kind = System.String;
using _path = System.String;
using _layer = System.String;
using _node = System.Int64;
using _item = System.Int64;
using _psezzi = System.Int64;
using _userid = System.Int64;
using _ser = System.Int64;
using _sg = System.Int64;
using _sgcode = System.String;
using _codice = System.String;
using _dbResult = System.String;
using _pfield = System.String;
using _pwhere = System.String;
using _porder = System.String;
using _row = System.Int32;
using _Variable = System.String;
using _Value = System.String;
using _NCol = System.Int32;
using _NRow = System.Int32;
using _ValN = System.Int64;
using _Nome = System.String;
using _Codice = System.String;
using _Rif = System.Int64;
using _Ref = System.Int64;
using _Fld = System.Int32;
using _RGB = System.Int32;
using _url = System.String;
using _guid = System.String;
using _regexp = System.String;
using _mimetype = System.String;
using _content = System.Text.StringBuilder;
using _index = System.Int64;
using selbeZa.core;


namespace selbeZa {
#if DUPLICATE_IN_SELBEZA
    public class csiUtenzaGas : csiFlowTerminal, ICsiNodoImpianto {
        private const string catACS = "C) ACS";
        private const string catElettrico = "E) Alimentazione";
        private const string catGAS = "G) Gas";
        private const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";
        public csiUtenzaGas(csiComponent component)
        : base(component) {
        }
        public csiUtenzaGas(csiComponent component, int index)
        : base(component, index) {
            init();
        }
        public csiUtenzaGas(csiComponent component, int index, bool bInit)
        : base(component, index) {
            if (bInit) init();
        }
        public override void init() {
            base.init();
        }
        public override void setDefault() {
            base.setDefault();
        }
        public override string objectName() {
            return "UtenzaGas";
        }
        public override string objectListName() {
            return "UtenzeGas";
        }
        public override int csiType() {
            return 580;
        }
        public override string getLinkName() {
            return "UtenzaGas." + Nome;
        }
        public override int getIcon(int mode) {
            return 1089;
        }
        public override string[] getHideProperties() {
            string[] aro = { "rotX", "rotY" };
            return aro;
        }
        public override string getTooltip(csiDrawMode mode) {
            string tipTooltip = objectName() + "." + Nome;
            if (mode.drawmode == 2) tipTooltip += " (Z=" + getZ().ToString("0.##") + " m)";
            tipTooltip += "\r\n" + getTipologia().Nome + " (" + getTipologia().Descrizione + ")";
            return tipTooltip;
        }
        public override void copyFrom(csiObject csiObj) {
            base.copyFrom(csiObj);
            csiUtenzaGas obj = (csiUtenzaGas)csiObj;
        }
        public override csiCheck getCheck(csiObject.checkMode mode) {
            if (mode == csiObject.checkMode.verify) {
                if (Qn == 0.0) return csiCheck.getFalse("Potenza nominale nulla");
                else if (Vano.Equals("") || Vano.Equals("(non assegnato)")) return csiCheck.getFalse("L'utenza è errata");
                else return base.getCheck(mode);
            }
            else {
                if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                else return csiCheck.getTrue();
            }
        }
        #region interfaccia flow ICsiNodoImpianto
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end) {
            double retVal = 0.0;
            if (Name.Equals("Qn")) {
                retVal = Qn;
            }
            else if (Name.Equals("Qv")) {
                double PCI = 38162.0;
                retVal = (Qn * 3600) / PCI;
            }
            return retVal;
        }
        public selbeZa.core.point3D getImpiantoPoint() {
            return getBasePoint();
        }
        public virtual ICsiElementoImpianto getImpiantoNext() {
            return null;
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious() {
            return null;
        }
        #endregion
        public override void OnChangeBasePoint(csiDrawMode mode, selbeZa.core.point3D fromPt, selbeZa.core.point3D toPt) {
        }
        [Description("Vano")]
        [Category("B) Posizione")]
        [TypeConverterAttribute(typeof(csiUtenzaGas.objStringConverter))]
        [RefKeyAttribute(2, "Vano.Nome")]
        public _Value Vano {
            get {
                if (!Object.Equals(csiEdificio._ListofVani, null)) return getCheckString("Vano", csiEdificio._ListofVani[0]);
                else return getVarS("Vano");
            }
            set {
                setVar("Vano", value);
            }
        }

        #region Acs
        [SdMAttribute(selbeZa.core.uSdM.mbar, selbeZa.core.uSdM.mbar)]
        [DisplayName("Pressione residua")]
        [Description("Pressione residua")]
        [Category("D) Calcolo")]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public _xyz Pr {
            get { return getVarD("Pr"); }
        }
        #endregion
        #region Acs
        [SdMAttribute(selbeZa.core.uSdM.kW, selbeZa.core.uSdM.kW)]
        [Description("Potenza termica nominale")]
        [Category("D) Calcolo")]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public _xyz Qn {
            get { return getVarD("Qn"); }
            set { setVar("Qn", value); }
        }
        #endregion

        #region class per gestione combobox
        private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                if (context.PropertyDescriptor.Name.Equals("Vano")) return new StandardValuesCollection(csiEdificio._ListofVani);
                else return null;
            }
        }
        #endregion
        public static string _current = "";
    }
#endif
    #region csiCollettoreImpianto
    public class csiCollettoreImpianto : csiFlowController, ICsiNodoImpianto {
        #region costruttori
        public csiCollettoreImpianto(csiComponent component)
        : base(component) {
        }
        public csiCollettoreImpianto(csiComponent component, int index)
        : base(component, index) {
            init();
        }
        public csiCollettoreImpianto(csiComponent component, int index, bool bInit)
        : base(component, index) {
            if (bInit) init();
        }
        #endregion
        #region override fondamentali
        public override void init() {
            base.init();
        }
        public override void setDefault() {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        public override int getIcon(int mode) {
            return 1090;
        }
        public override string getLinkName() {
            return "Collettore." + Nome;
        }
        public override csiRifInfo getRif(csiObject objView) {
            csiObject parent = csiObjectLink.getCsiObjectByName(component, TipoPos + "." + NomePos);
            if (parent != null) {
                if (objView.csiType() == 407) {
                    if (parent.csiType() == 407) {
                        csiRifInfo Rif = new csiRifInfo(0, 0, 0, 1.0);
                        point3D r = parent.getBasePoint();
                        Rif.x += r.x;
                        Rif.y += r.y;
                        return Rif;
                    }
                }
                else if (objView.csiType() == 400 || objView.csiType() == 408) {
                    if (parent.csiType() == 407) {
                        csiRifInfo Rif = parent.getChildRif();
                        point3D r = parent.getBasePoint();
                        Rif.x += r.x;
                        Rif.y += r.y;
                        return Rif;
                    }
                    else if (parent.csiType() == 400) {
                        csiRifInfo Rif = new csiRifInfo(0, 0, 0, 1.0);
                        point3D r = parent.getBasePoint();
                        Rif.x += r.x;
                        Rif.y += r.y;
                        return Rif;
                    }
                }
                else if (objView.csiType() == csiTerritorio.CSI_TYPE || objView.objectName().StartsWith("Imp")) {
                    if (parent.csiType() == 407) {
                        csiRifInfo Rif = parent.getChildRif();
                        point3D r = parent.getBasePoint();
                        Rif.x += r.x;
                        Rif.y += r.y;
                        return Rif;
                    }
                    else if (parent.csiType() == 400) {
                        csiRifInfo Rif = objView.getChildRif();
                        point3D r = parent.getBasePoint();
                        Rif.x += r.x;
                        Rif.y += r.y;
                        return Rif;
                    }
                }
            }
            return base.getRif(objView);
        }
        public override csiObject getParent() {
            return csiObjectLink.getCsiObjectByName(component, TipoPos + "." + NomePos);
        }
        public override void copyFrom(csiObject csiObj) {
            base.copyFrom(csiObj);
            csiCollettoreImpianto tm = (csiCollettoreImpianto)csiObj;
            Link = tm.Link;
            TipoPos = tm.TipoPos;
            NomePos = tm.NomePos;
        }
        public override csiCheck getCheck(csiObject.checkMode mode) {
            if (mode == csiObject.checkMode.verify) {
                if (getNumDiramazioniEntranti() == 0) return csiCheck.getFalse("Non ci sono diramazioni entranti");
                else if (getNumDiramazioniUscenti() == 0) return csiCheck.getFalse("Non ci sono diramazioni uscenti");
                else return csiCheck.getTrue();
            }
            else {
                if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                else return csiCheck.getTrue();
            }
        }
        #endregion
        public override string getTooltip(csiDrawMode mode) {
            string csiTooltip = "Collettore " + Nome + "\r\n" + Tipologia;
            return csiTooltip;
        }
        public virtual int getTipoDiramazione() {
            return 0;
        }
        #region interfaccia di calcolo
        public virtual double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end) {
            return 0.0;
        }
        public selbeZa.core.point3D getImpiantoPoint() {
            point3D csiPoint = getPoint();
            if (TipoPos.Equals("Vano")) {
                csiObject parent = getParent();
                if (parent != null) {
                    csiPoint.add2D(parent.getBasePoint());
                    csiPoint.z += ((csiVano)parent).getPiano().quota_pc;
                }
            }
            else if (TipoPos.Equals("Piano")) {
                csiObject parent = getParent();
                if (parent != null) {
                    csiPoint.z += ((csiPiano)parent).quota_pc;
                }
            }
            return csiPoint;
        }
        public virtual ICsiElementoImpianto getImpiantoNext() {
            return (ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Origine", getLinkName());
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious() {
            return (ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Recapito", getLinkName());
        }
        #endregion
        public override void OnChangeBasePoint(csiDrawMode mode, selbeZa.core.point3D fromPt, selbeZa.core.point3D toPt) {
            bool ret = csiFlowSegment.updateEstremi(component, mode, getTipoDiramazione(), this, fromPt, toPt);
            if (ret) component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }
        public void onChangeTipoPosizione() {
            NomePos = "(non assegnato)";
            Link = "";
        }
        public void onChangeNomePosizione() {
            csiObject csiObj = csiObjectLink.getCsiObjectByName(component, TipoPos + "." + NomePos);
            if (csiObj != null) Link = csiObj.getLink();
        }
        public string getNomePiano() {
            if (TipoPos.Equals("Piano")) return NomePos;
            else if (TipoPos.Equals("Vano")) {
                csiVano vano = (csiVano)component.getObject(407, "Nome", NomePos);
                if (vano == null) return "";
                return vano.Piano;
            }
            else return "";
        }
        private _Fld getNumDiramazioniEntranti() {
            return component.getDataCount(getTipoDiramazione(), "Recapito", getLinkName());
        }
        private _Fld getNumDiramazioniUscenti() {
            return component.getDataCount(getTipoDiramazione(), "Origine", getLinkName());
        }
        private _xyz getQe() {
            _xyz totq = 0;
            csiDataRow[] rows = component.getCsiDataRows(getTipoDiramazione(), "Recapito", getLinkName());
            if (Object.Equals(rows, null)) return totq;
            else {
                foreach (csiDataRow r in rows) totq += r.getD("Q");
                return totq;
            }
        }
        #region IPoint
        public override point3D getPoint() {
            return new point3D(X, Y, Z);
        }
        public override _xyz getX() {
            return X;
        }
        public override _xyz getY() {
            return Y;
        }
        public override _xyz getZ() {
            return Z;
        }
        public override void setPoint(point3D pt) {
            X = pt.x;
            Y = pt.y;
            Z = pt.z;
        }
        public override void setX(_xyz x) {
            X = x;
        }
        public override void setY(_xyz y) {
            Y = y;
        }
        public override void setZ(_xyz z) {
            Z = z;
        }
        #endregion
        #region IDrawObject
        public override void moveLocation(csiDrawMode mode, _xyz dx, _xyz dy) {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req) {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index) {
            csiObject drawobj = component.getDrawObject(mode.cadView);
            csiRifInfo rif = getRif(drawobj);
            setVar("X", X);
            setVar("Y", Y);
            return true;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
            csiStile csiStyle = component.getStile(Stile);

            string blockName = "";
            double scale = 1.0;
            if (csiStyle != null) {
                blockName = csiStyle.getBloccoName(mode, "colletorAcqua.dwg");
                scale = csiStyle.getScalaBlocco(mode, 5);
            }
            csiShape2D retVal = new csiShape2D(this);
            if (blockName.Equals("") || blockName.Equals("(non assegnato)")) return null;
            else {
                if ((mode.drawmode == 0) || (mode.drawmode == 4)) {
                    string blockPath = component.getBlocksPath() + blockName;
                    if (System.IO.Path.GetExtension(blockName).Equals("")) blockPath = component.getBlocksPath() + blockName + "\\" + blockName + ".xy.dwg";
                    if (!System.IO.File.Exists(blockPath)) return null;
                    retVal.setBlock(blockPath, scale, scale, 0, "");

                    retVal.setTooltip(getTooltip(mode));
                    retVal.setLink(csiType(), ID);
                    retVal.translate(getX() * _xyCm(), getY() * _xyCm());

                }
                return retVal;
            }
        }
        public override void draw(csiDrawMode mode) {
            if (Disabilitato) return;
            //guarda se il disegno corrente corrisponde a quello di questo oggetto...
            csiObject drawobj = component.getDrawObject(mode.cadView);
            bool bOwnerDraw = (drawobj.csiType() == csiType());

            _layer csiCurrLayer = getLayerName(mode);
            mode.cadView.addLayer(csiCurrLayer, csiColor.foreground, 0, true);
            _layer currentLayer = mode.cadView.changeLayer(csiCurrLayer);
            if ((mode.drawmode == 0) || (mode.drawmode == 4)) {
                csiRifInfo rif = getRif(drawobj);
                csiShape2D shape = getShape2D(mode, rif);
                if(!object.Equals(shape,null)) shape.draw(mode.cadView);
            }
            else if (mode.drawmode == 1) {
                csiRifInfo rif = getRif(drawobj);
                csiShape3D shape = getShape3D(mode, rif);
                if (!object.Equals(shape, null)) shape.drawSolid(mode.cadView);
            }
            mode.cadView.changeLayer(currentLayer);
            //restore original layer

        }
        public override Dictionary<string, csiActionCommand> getCommands() {
            Dictionary<string, csiActionCommand> actionCommands = base.getCommands();
            if (Object.Equals(actionCommands, null)) actionCommands = new Dictionary<string, csiActionCommand>();
            csiActionCommand acmd = new csiActionCommand(component, this);
            acmd.cmd = actionCommands.Count + 1;
            acmd.bSend2obj = true;
            acmd.icon = 1079;
            acmd.bCADView = true;
            acmd.title = "Ruota antiorario";
            acmd.bRefreshView = false;
            actionCommands.Add(acmd.title, acmd);
            acmd = new csiActionCommand(component, this);
            acmd.cmd = actionCommands.Count + 1;
            acmd.bSend2obj = true;
            acmd.icon = 1215;
            acmd.bCADView = true;
            acmd.title = "Ruota orario";
            acmd.bRefreshView = false;
            actionCommands.Add(acmd.title, acmd);
            acmd = new csiActionCommand(component, this);
            acmd.cmd = actionCommands.Count + 1;
            acmd.bSend2obj = true;
            acmd.icon = 1020;
            acmd.title = "Diramazioni";
            acmd.bDataEditView = true;
            acmd.bDataListView = true;
            acmd.bRefreshView = false;
            actionCommands.Add(acmd.title, acmd);
            return actionCommands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, _path param3) {
            if (action == 99) {
                if(param3.Equals("TipoPos")) onChangeTipoPosizione();
                else if (param3.Equals("NomePos")) onChangeNomePosizione();

                return true;
            }
            _Variable caption = component.getCommandKey(getCommands(),action);
            if (caption.Equals("Ruota antiorario")) {
                setVar("RotZ", (getRotZ() + 90.0));
                if (sender.GetType().Name.Equals("edsCADView")) redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (caption.Equals("Ruota orario")) {
                setVar("RotZ", (getRotZ() - 90.0));
                if (sender.GetType().Name.Equals("edsCADView")) redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (caption.Equals("Diramazioni")) {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.ShowListEditor("Elenco diramazioni", getTipoDiramazione(), "Origine='" + getLinkName().Replace("'", "''") + "' AND Tipo<>'ritorno'", 0, true);
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region Posizione
        [DisplayName("Tipo posizione")]
        [Description("Tipo di elemento su cui è ubicata")]
        [Category("B) Posizione")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public _Value TipoPos {
            get {
                return getCheckString("TipoPos", _ListofTipoPosizione[0]);
            }
            set {
                setVar("TipoPos", value);
            }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Nome posizione")]
        [Description("Elemento su cui è posizionata")]
        [Category("B) Posizione")]
        public _Value NomePos {
            get {
                return getVarS("NomePos");
            }
            set {
                setVar("NomePos", value);
            }
        }
        public override string find(object sender, string varname, string value) {
            if (varname.Equals("NomePos")) {
                csiProduct foundobj = null;
                component.setCurrentObject(407, 0);

                int tipo = csiObjectLink.getType(Link);
                if(tipo>0)   foundobj = (csiProduct)csiActionCommand.SelectByListEditor(component,this, "Seleziona elemento", tipo, "", true);
                if (!Object.Equals(foundobj, null)) {
                    return foundobj.Nome;
                }
                return "";
            }
            else return value;
        }
        public static string[] _ListofTipoPosizione = { "Piano", "Vano" };
        #endregion
        #region class per gestione combobox
        public class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                if (context.PropertyDescriptor.Name.Equals("TipoPos")) return new StandardValuesCollection(_ListofTipoPosizione);
                else return null;
            }
        }
        #endregion
    }
    #endregion
}
