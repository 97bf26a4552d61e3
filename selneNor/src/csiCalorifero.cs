/*
 * Models a radiator as an end point of a heating network. Its rated output, water content and size
 * come from a linked type (csiTipologia), scaled by the element count, and each getter writes the
 * value back into the object's variable store when it is read. Qnom reaches the network through
 * getImpiantoProperty. The network results Qcalc, Gcalc and DTcalc are only read here, and
 * getVerifica compares Qcalc with the required Qfab. Plan and 3D shapes are sized from the same
 * type geometry, so a radiator with no type takes stored values only and draws no shape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using selneNor.core;

namespace selneNor
{
    public class csiCalorifero : csiFlowTerminal, ICsiNodoImpianto, ICsiElementoImpianto
    {
        #region Variabili interne
        #endregion

        #region Costruttori
        /// <summary>
        /// Unlike the other two constructors, this one never calls init, and it always uses index
        /// 0.
        /// </summary>
        public csiCalorifero(csiComponent component) : base(component, 0) { }

        public csiCalorifero(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets the caller create the object without running init.
        /// </summary>
        public csiCalorifero(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        #endregion

        #region Categorie
        /// <summary>
        /// The leading letters in these labels order the groups when the property grid sorts
        /// categories by name.
        /// </summary>
        public const string catTipologia = "K) Tipologia";
        public const string catProgetto = "P) Progetto";
        public const string catCalcolo="T) Calcolo";
        #endregion

        #region Variabili attributo

        #region B)
        [Category("B) Posizione")]
        [Description("Vano")]
        [TypeConverter(typeof(csiCalorifero.objStringConverter))]
        [RefKey(2, "Vano.Nome")]
        public string Vano
        {
            get
            {
                // When the building's room list exists, the stored name goes through
                // getCheckString with the list's first entry as the second argument. Otherwise the
                // raw stored string is returned.
                if (!Equals(csiEdificio._ListofVani, null)) return getCheckString("Vano", csiEdificio._ListofVani[0]);
                else return getVarS("Vano");
            }
            set { setVar("Vano", value); }
        }
        #endregion

        #region C) Geometria
        [SdM(uSdM.cm, uSdM.cm)]
        [Category("C) Geometria")]
        [Description("larghezza totale del radiatore")]
        [DisplayName("Larghezza totale")]
        public double Lt
        {
            // The total length is the type's per-element length in metres times Elementi, for
            // example 0.08 m × 5 = 0.4 m. It is stored through setVarD on every read. With no
            // type, the last stored value is returned.
            get
            {
                _tipologia = getTipologia();
                if (!Equals(_tipologia, null)) return setVarD("Lt", _tipologia.Forma2D.getLunghezza(uSdM_L.m) * Elementi);
                else return getVarD("Lt");
            }
        }
        #endregion

        #region K) Tipologia
        [SdM(uSdM.W, uSdM.W)]
        [Category(catTipologia)]
        [Description("Potenza emessa per elemento con DT=50°C \r\n(da tabelle del costruttore secondo le EN442)")]
        [RangeAttribute("[0;1000]")]
        public double Q50 { get { double Q = getVarD("Q50"); csiTipologia pTipo = getTipologia(); if (!Equals(pTipo, null)) Q = pTipo.getParameter("Q50"); return setVarD("Q50", Q); } }

        [Category(catTipologia)]
        [Description("Valore dell'esponente n\r\n(da tabelle del costruttore mediamente 1.3)")]
        [RangeAttribute("[1.2;1.4]")]
        public double n { get { double n = getVarD("n"); csiTipologia pTipo = getTipologia(); if (!Equals(pTipo, null)) n = pTipo.getParameter("n"); return setVarD("n", n); } }

        [SdM(uSdM.litri, uSdM.litri)]
        [Category(catTipologia)]
        [Description("Contenuto d'acqua del radiatore")]
        [DisplayName("Contenuto d'acqua")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H2O
        {
            get
            {
                // Re-reads the type on every access, so a change of type shows up at once. With no
                // type, the last stored value is kept.
                _tipologia = getTipologia();
                if (!Equals(_tipologia, null)) return setVarD("H2O", _tipologia.getParameter("H2O"));
                else return getVarD("H2O");
            }
        }
        #endregion

        #region P) Progetto
        [Category(catProgetto)]
        [Description("Numero di elementi")]
        [Refresh(true, true, true)]
        public int Elementi { get { return getVarI("Elementi"); } set { setVar("Elementi", value); } }

        [SdM(uSdM.W, uSdM.W)]
        [Category(catProgetto)]
        [Description("Fabbisogno termico in funzione dell'ambiente da riscaldare pari a:" +
           "\r\nfabbisogno termico del vano se è presente un solo calorifero" +
           "\r\nfabbisogno parziale se ne sono presenti più di uno")]
        [DisplayName("Fabbisogno termico")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double Qfab { get { return getVarD("Qfab"); } set { setVar("Qfab", value); } }

        [SdM(uSdM.W, uSdM.W)]
        [Category(catProgetto)]
        [Description("Potenza termica nominale nelle condizioni di prova del costruttore")]
        [DisplayName("Potenza termica nominale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qnom { get { return setVarD("Qnom", calcQnom()); } }
        #endregion

        #region T) Calcolo
        [SdM(uSdM.W, uSdM.W)]
        [Category(catCalcolo)]
        [Description("Potenza termica effettiva risultante dal calcolo dell'impianto " +
           "in funzione della effettiva portata circolante")]
        [DisplayName("Potenza termica effettiva")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qcalc { get { return getVarD("Qcalc"); } }

        [SdM(uSdM.litri_h, uSdM.litri_h)]
        [Category(catCalcolo)]
        [Description("Portata risultante dal calcolo dell'impianto")]
        [DisplayName("Portata")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Gcalc { get { return getVarD("Gcalc"); } }

        [SdM(uSdM.gradoc, uSdM.grado_c)]
        [Category(catCalcolo)]
        [Description("DT effettivo risultante dal calcolo dell'impianto")]
        [DisplayName("DT")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DTcalc { get { return getVarD("DTcalc"); } }
        #endregion

        #endregion

        #region TypeConverter

        /// <summary>
        /// Makes the Vano field a closed drop-down in the property grid. The user can pick only
        /// from the building's room list.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Vano"))
                {
                    // The room list is passed as an ICollection. Any property other than Vano gets
                    // null, which means no list.
                    return new TypeConverter.StandardValuesCollection((ICollection)csiEdificio._ListofVani);
                }
                return null;
            }
        }

        #endregion

        #region Classe

        public override void setDefault()
        {
            base.setDefault();
            // The automatic name uses the prefix "T" within this object type, and a new radiator
            // starts with 5 elements.
            Nome = component.getNextName(csiType(), "T");
            Elementi = 5;
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "Calorifero"; }

        public override string objectListName() { return "Caloriferi"; }

        public override int csiType() { return 535; }

        public override int getIcon(int mode) { return 1130; }

        public override string getTooltip( csiDrawMode mode)
        {
            // Builds, for example, "Calorifero.T1 (Z=85 cm)", where the Z part appears only in
            // draw mode 2. A second line holds the type's name and description when a type exists.
            // The last line gives rounded powers and the element count, such as
            // "Qfab/Qcalc=700/654 W Elementi=5".
            string s = objectName() + "." + Nome;
            if (mode.drawmode == 2) s += " (Z=" + getZ().ToString("0.##") + " cm)";
            csiTipologia pTipo = getTipologia();
            if (!Equals(pTipo, null)) s += "\r\n" + pTipo.Nome + " (" + pTipo.Descrizione + ")";
            s += "\r\nQfab/Qcalc=" + Qfab.ToString("0") + "/" + Qcalc.ToString("0") + " W Elementi=" + Elementi;
            return s;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.verify) return base.getCheck(mode);
            return base.getCheck(mode);
        }

        /// <summary>
        /// Copy from Componente
        /// </summary>
        /// <param name="csiObj">oggetto da cui copiare le proprietà comuni a tutti gli oggetti csi</param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException if csiObj is not a csiCalorifero. Beyond the
            // base fields, only Elementi is copied.
            csiCalorifero csiObjCasted = (csiCalorifero)csiObj;
            Elementi = csiObjCasted.Elementi;
        }

        public csiVano getVano()
        {
            // Finds the object of the parent type whose Nome matches the Vano text. The cast fails
            // if another type is returned.
            return (csiVano)component.getObject(csiParent(), "Nome", Vano);
        }
        
        public override void initResult()
        {
            // Clears the effective power before a new network calculation, so the check and the
            // tooltip do not show stale results.
            setVar("Qcalc", 0);
        }
        #endregion

        #region CsiNodoImpianto_Implementation
        public point3D getImpiantoPoint()
        {
            return new point3D(getX(), getY(), getZ());
        }

        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            // The next element is the object of type 549 whose Origine equals this node's link
            // name. getImpiantoPrevious does the same with Recapito, so together they give the
            // radiator's outgoing and incoming branches.
            return (ICsiElementoImpianto)component.getObject(549, "Origine", getLinkName());
        }

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject(549, "Recapito", getLinkName());
        }

        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double y = 0;
            // Only the property name "Q" yields a value, the rated power Qnom. Every other name
            // returns 0.
            if (Name.Equals("Q")) return Qnom;
            return y;
        }

        private int getNumDiramazioniCollegate()
        {
            // getLinkType returns 0, so the count query is skipped and the method returns 0.
            int iLinkType = getLinkType();
            if (iLinkType > 0)
            {
                return component.getDataCount((int)iLinkType, "Origine", getTooltip(null));
            }
            return 0;
        }

        #endregion
        #region Metodi

        #region Comandi
        public csiImpianto getImpianto()
        {
            // Returns the object at index 1 of type 801 from the component.
            return (csiImpianto)component.getObject(801, 1);
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> pCmdL = base.getCommands();
            // Callers always get a dictionary, even when the base provides no commands.
            if (Equals(pCmdL, null)) pCmdL = new Dictionary<string, csiActionCommand>();
            return pCmdL;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string comando = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        #region Disegno
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            _tipologia = getTipologia();
            // With no type there is no size, so callers get no plan shape.
            if (Equals(_tipologia, null)) return null;

            csiShape2D shp = new csiShape2D();
            point3D p = getPoint();

            // Siamo nella vista in PIANTA, la geometria di ingombro che viene disegnata è quella del parallelepipedo
            //cioè del solido che contiene lo scambiatore
            double dim_lunghezza = _tipologia.Forma2D.getLunghezza(uSdM_L.m) * Elementi;
            string _tipo = "VUOTO";
            shp.color = csiColor.foreground;
            // The outline is a rectangle whose length is the element length times Elementi and
            // whose width is the type's Forma2D width.
            shp.setRectangle(_tipo, csiColor.byLayer, dim_lunghezza, _tipologia.Forma2D.getLarghezza(uSdM_L.m), "");
            
            // A filled grey circle of radius 0.5 is placed at x 0 and at half the type's height on
            // the second axis.
            csiShape2D.circle2D circle = shp.addCircle(0, _tipologia.Forma2D.getAltezza(uSdM_L.m) / 2, 0.5, PenStyle.solid, "", new csiColor(128, 128, 128));
            circle.Hatch = "SOLIDO";
            // Rotation is applied while the shape is still in local coordinates, before the
            // translation below.
            shp.rotate(getRotZ());
            shp.setTooltip(this.getTooltip(mode));
            shp.setLink(csiType(), this.ID);
            // The shape moves only when a reference is given. Without one it stays at local
            // coordinates.
            if (!(rif == null)) shp.translate(rif.x + p.x, rif.y + p.y);
            return shp;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            _tipologia = getTipologia();
            if (Equals(_tipologia, null)) return null;

            // Siamo nella vista dall'ALTO, la geometria di ingombro che viene disegnata è quella del parallelepipedo
            //cioè del solido che contiene lo scambiatore
            csiShape3D shp = new csiShape3D();
            // The box is sized like the plan rectangle, with the type's extrusion length as its
            // third dimension.
            shp.makeBoxXY(_tipologia.Forma2D.getLunghezza(uSdM_L.m) * Elementi, _tipologia.Forma2D.getLarghezza(uSdM_L.m),
                _tipologia.Lunghezza_estrusione);
            shp.setTooltip(this.getTooltip(mode));
            shp.setLink(csiType(), this.ID);
            point3D p = getPoint();
            // Rotation is skipped at 0 degrees. Translation then adds the reference offset to the
            // radiator's point.
            if (getRotZ() != 0) shp.rotateZ(getRotZ());
            shp.translate(rif.x + p.x, rif.y + p.y, rif.z + p.z);
            return shp;
        }
        #endregion

        #region Valutazioni aggiuntive
        public void OnChangeTipo()
        {
            
        }

        public int getLinkType()
        {
            return 0;
        }

        public csiGeneratoreCalore getGeneratore()
        {
            return null;
        }
        
        public override csiVerifica getVerifica(int mode)
        {
            csiVerifica pVerifica = new csiVerifica("Non disponibile", false);
            // The check passes when the computed power meets the requirement. For example, 654 <
            // 700 fails, and the status shows "654<700".
            pVerifica.bResult = Qcalc >= Qfab;  
            pVerifica.status = "OK";
            if (Qcalc < Qfab) { pVerifica.status = "Potenza termica di calcolo < Fabbisogno termico " + Qcalc.ToString("0") + "<" + Qfab.ToString("0"); }
                 return pVerifica;    
           
        }

        public double calcQnom()
        {
            double q50 = 0;
            double qn = 0;
            _tipologia = getTipologia();
            // With a type, the rated power is Q50 per element times Elementi, for example 150 W ×
            // 5 = 750 W. With no type it is 0.
            if (!Equals(_tipologia, null)) { q50 = Q50; qn = q50 * Elementi; }
            return qn;
        }

        public double calcQeff(double Tmax, double DT, double Ta)
        {
            double Qreal = 0;
            _tipologia = getTipologia();
            if (!Equals(_tipologia, null))
            {
                // The mean water temperature is Tmax minus half the drop. For example, Tmax 70, DT
                // 10 and Ta 20 give Tm 65 and DTreal 45. That gives 150 × (45/50)^1.3 × 5 ≈ 654 W.
                // If DTreal is negative, Math.Pow returns NaN for a non-integer n.
                double Tm = Tmax - DT / 2;
                double DTreal = Tm - Ta;
                Qreal = Q50 * Math.Pow(DTreal / 50, n) * Elementi;
            }
            return Qreal;
        }
        #endregion

        #endregion

        #region Ricerca variabili di ingresso

        public override double calc(object sender, string varname, double value)
        {
            // No variable is recalculated here. The value passed in comes back unchanged.
            return value;
        }
        #endregion
    }
}
