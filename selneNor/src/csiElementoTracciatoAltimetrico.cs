/*
 * Stores one vertical-profile segment as named values in the object's data row and exposes them as
 * property-grid properties, with a drop-down converter that limits Tipo to the two entries of
 * _ListofElementiTracciato. getCommands builds the command list whose titles ExecuteAction later
 * looks up by action number, so the two methods must stay in step. The actions shift QuotaIni or
 * Pendenza in steps of 0.1, copy the end elevation of the previous element, or split the segment
 * by creating a second element through add. getQuotaProgetto finds the element covering a chainage
 * and interpolates along its grade, and draw plots the same grade line at the chainages of the
 * sections of the principal element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
    public class csiElementoTracciatoAltimetrico : csiObject
    {
        private const string catGenerale = "A) Generale";
        private const string catGeometria = "G) Geometria";
        private const string catProgetto = "P) Progetto";

        public csiElementoTracciatoAltimetrico(csiComponent component) : base(component)
        {
        }

        public csiElementoTracciatoAltimetrico(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// init runs only when bInit is true; the other constructors never call it.
        /// </summary>
        public csiElementoTracciatoAltimetrico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit == true)
                this.init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "ElementoTracciatoAltimetrico";
        }

        public override string objectListName()
        {
            return "ElementiTracciatoAltimetrico";
        }

        /// <summary>
        /// The same 247 is passed to getObjects in getQuotaProgetto, so changing this value also
        /// changes which objects that lookup finds.
        /// </summary>
        public override int csiType()
        {
            return 247;
        }

        public override int getIcon(int mode)
        {
            return 1082;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Compares the exact runtime class name of the component, so a class derived from
        /// csiRoadNet or csiDefNet falls through to 0.
        /// </summary>
        public static int getElementoType(csiComponent component)
        {
            if (component.GetType().Name.Equals("csiRoadNet"))
                return 192;
            else if (component.GetType().Name.Equals("csiDefNet"))
                return 127;
            else
                return 0;

        }

        public override string getTooltip(csiDrawMode mode)
        {
            string sRet = "";
            // Tipo is compared with the list without regard to case; a value matching neither
            // entry adds no type and length text.
            if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                sRet += "Livelletta L=" + ExtConvert.ToString(ProgEnd - ProgIni);
            else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                sRet += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(ProgEnd - ProgIni);
            // The elevation and grade line is added only in drawmode 2, the profile mode that draw
            // handles.
            if (mode.drawmode == 2)
                sRet += "\nQuota=" + ExtConvert.ToString(QuotaIni) + " P=" + ExtConvert.ToString(Pendenza) + "%";
            return sRet;
        }
        public override String find(object sender, String varname, String value)
        {
            // Only the Elemento property opens the list editor; any other variable returns its
            // value unchanged.
            if (varname.Equals("Elemento"))
            {
                csiEMTrasporto emTr = (csiEMTrasporto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", getElementoType(component), "", true);
                // The stored value is the link name of the chosen element, or an empty string when
                // nothing is chosen.
                if (!Equals(emTr, null))
                    return emTr.getLinkName();
                else return "" ;
            }
            else return value;
        }
        /// <summary>
        /// Row 1 gives type and length, row 2 gives start elevation and grade, and any other row
        /// gives an empty string.
        /// </summary>
        public string getInfo(int row)
        {
            string sRet = "";
            if (row == 1)
            {
                if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                    sRet += "Livelletta L=" + ExtConvert.ToString(ProgEnd - ProgIni);
                else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                    sRet += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(ProgEnd - ProgIni);
            }
            else if (row == 2)
                sRet += "Quota=" + ExtConvert.ToString(QuotaIni) + " P=" + ExtConvert.ToString(Pendenza) + "%";
            return sRet;
        }
        /// <summary>
        /// Returns the elevation on the linear grade of the first element for Elemento whose range
        /// contains prog, with both ends inclusive, so at a shared boundary the element that
        /// getObjects returns first wins. Example: QuotaIni 100, ProgIni 50, Pendenza 2, prog 150
        /// gives 100 + 100 * 2 / 100 = 102. The same straight-line formula is used for either Tipo.
        /// </summary>
        public static double getQuotaProgetto(csiComponent component, string Elemento, double prog)
        {
            double d = 0;
            csiObject[] oo = component.getObjects(247, "Elemento", Elemento);
            if (oo != null && oo.Length > 0)
            {
                foreach (csiObject o in oo)
                {
                    csiElementoTracciatoAltimetrico elemento = (csiElementoTracciatoAltimetrico)o;
                    if (prog >= elemento.ProgIni && prog <= elemento.ProgEnd)
                        return elemento.QuotaIni + (prog - elemento.ProgIni) * elemento.Pendenza / 100.0;
                }

            }
            // 0 is returned when no element is found or none covers prog.
            return d;

        }

        /// <summary>
        /// Returns 40 whatever liv is.
        /// </summary>
        public double getRmin(int liv)
        {
            return 40;
        }
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> comms = base.getCommands();
            // The base list may be null, so a new dictionary is started in that case.
            if (Equals(comms, null))
                comms = new Dictionary<string, csiActionCommand>();
            csiActionCommand com = new csiActionCommand(component, this);
            com.cmd = 6;
            com.ot_type = csiType();
            com.objID = ID;
            com.title = "Proprietà";
            com.icon = 14;
            com.bCADView = true;
            com.bDataListView = true;
            // Commands are keyed by title, and Dictionary.Add throws if the base list already
            // holds a command with the same title.
            comms.Add(com.title, com);
            com = new csiActionCommand(component, this);
            com.cmd = 17;
            com.cmd_cad = 6;
            com.ot_type = csiType();
            com.objID = ID;
            com.title = "Aggiorna";
            com.icon = 1087;
            com.bCADView = true;
            com.bDataEditView = true;
            comms.Add(com.title, com);
            com = new csiActionCommand(component, this);
            com.bSend2obj = true;
            // Numbering each object-handled command as the current count plus one gives it a
            // number after all earlier entries; ExecuteAction maps that number back to the title.
            com.cmd = comms.Count + 1;
            com.bRefreshView = false;
            com.bCADView = true;
            com.icon = 169;
            com.ot_type = csiType();
            com.objID = ID;
            com.title = "Sposta su";
            comms.Add(com.title, com);
            com = new csiActionCommand(component, this);
            com.bSend2obj = true;
            com.cmd = comms.Count + 1;
            com.bRefreshView = false;
            com.bCADView = true;
            com.icon = 170;
            com.ot_type = csiType();
            com.objID = ID;
            com.title = "Sposta giù";
            comms.Add(com.title, com);
            com = new csiActionCommand(component, this);
            com.bSend2obj = true;
            com.cmd = comms.Count + 1;
            com.bRefreshView = false;
            com.bCADView = true;
            com.ot_type = csiType();
            com.objID = ID;
            com.icon = 1208;
            com.title = "Allinea al precedente";
            comms.Add(com.title, com);
            com = new csiActionCommand(component, this);
            com.bSend2obj = true;
            com.cmd = comms.Count + 1;
            com.bRefreshView = false;
            com.bCADView = true;
            com.icon = 1079;
            com.ot_type = csiType();
            com.objID = ID;
            com.title = "Aumenta pendenza";
            comms.Add(com.title, com);
            com = new csiActionCommand(component, this);
            com.bSend2obj = true;
            com.cmd = comms.Count + 1;
            com.bRefreshView = false;
            com.bCADView = true;
            com.icon = 1215;
            com.ot_type = csiType();
            com.objID = ID;
            com.title = "Diminuisci pendenza";
            comms.Add(com.title, com);
            com = new csiActionCommand(component, this);
            com.cmd = 17;
            com.cmd_cad = 5;
            // This entry sets action instead of bSend2obj and routes through cmd 17 with cmd_cad
            // 5.
            com.action = comms.Count + 1;
            com.ot_type = csiType();
            com.objID = ID;
            com.title = "Dividi grafico";
            com.icon = 443;
            com.bCADView = true;
            comms.Add(com.title, com);
            com = new csiActionCommand(component, this);
            com.bSend2obj = true;
            com.cmd = comms.Count + 1;
            com.bRefreshView = false;
            com.bDataListView = true;
            com.icon = 443;
            com.ot_type = csiType();
            com.objID = ID;
            com.title = "Dividi";
            comms.Add(com.title, com);
            com = new csiActionCommand(component, this);
            com.bSend2obj = true;
            com.cmd = comms.Count + 1;
            com.bRefreshView = false;
            com.bCADView = true;
            com.icon = 443;
            com.ot_type = csiType();
            com.objID = ID;
            com.title = "Inserisci raccordo";
            comms.Add(com.title, com);
            return comms;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt on every call, and the title strings below must match
            // those in getCommands exactly.
            string s = component.getCommandKey(getCommands(), action);
            if (s.Equals("Sposta su"))
            {
                QuotaIni += 0.1;
                // The up, down, align and grade actions cast sender to IEdsCADView to redraw, so
                // they need to be called from a CAD view.
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (s.Equals("Sposta giù"))
            {
                QuotaIni += -0.1;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (s.Equals("Allinea al precedente"))
            {
                // When there is no previous object, id is not positive and nothing changes, but
                // the action still reports success.
                int id = component.getPreviousObject(csiType(), ID);
                if (id > 0)
                {
                    csiElementoTracciatoAltimetrico prev = (csiElementoTracciatoAltimetrico)component.getObject(csiType(), "ID", Convert.ToString(id));
                    // The start elevation becomes the end elevation of the previous element.
                    // Example: QuotaIni 100, Lunghezza 50, Pendenza -2 gives 100 + 50 * -2 / 100 =
                    // 99.
                    QuotaIni = prev.QuotaIni + prev.Lunghezza * prev.Pendenza / 100.0;
                    redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            else if (s.Equals("Aumenta pendenza"))
            {
                Pendenza += 0.1;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (s.Equals("Diminuisci pendenza"))
            {
                Pendenza -= 0.1;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (s.Equals("Dividi grafico"))
            {
                point3D p = new point3D(param3);
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (s.Equals("Dividi"))
            {
                string a = ExtConvert.ToString((ProgEnd - ProgIni) / 2.0);
                // Proposes half of the element length as the default and shows the chainage range
                // in the prompt.
                a = csiActionCommand.getInputNumber(component, this, "Progressiva", "[" + ExtConvert.ToString(ProgIni) + ";" + ExtConvert.ToString(ProgEnd) + "]", a, 300);
                // An empty answer means the input was cancelled, and nothing is split.
                if (a.Equals("")) { }
                else
                    dividi(ExtConvert.ToDouble(a));
                return true;
            }
            else if (s.Equals("Inserisci raccordo"))
            {
                int liv = 1;
                // The curve radius comes from getRmin, so it is 40 for the level used here.
                double Rv = getRmin(liv);
                inserisci_raccordo(liv, Rv);
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Creates a new element row, applies defaults, sets every field and only then adds the
        /// object to the component, returning it to the caller.
        /// </summary>
        public static csiElementoTracciatoAltimetrico add(csiComponent component, string Elemento, string Tipo,
      double ProgIni, double ProgEnd, double QuotaIni, double Pendenza, double Raggio)
        {
            csiElementoTracciatoAltimetrico elemento = new csiElementoTracciatoAltimetrico(component);
            elemento.createDataRow();
            elemento.setDefault();
            elemento.Elemento = Elemento;
            elemento.Tipo = Tipo;
            elemento.ProgIni = ProgIni;
            elemento.ProgEnd = ProgEnd;
            elemento.QuotaIni = QuotaIni;
            elemento.Pendenza = Pendenza;
            elemento.Raggio = Raggio;
            component.addNewObject(elemento);
            return elemento;
        }

        public void dividi(double prog)
        {
            // The limits are strict, so a chainage at either end or outside the range leaves the
            // element unchanged.
            if (prog > this.ProgIni && prog < this.ProgEnd)
            {
                // The new element runs from prog to the old end, keeps Tipo, grade and radius, and
                // starts at the elevation of this line at prog. Example: ProgIni 0, ProgEnd 200,
                // QuotaIni 100, Pendenza 3, prog 80 gives a new element from 80 to 200 starting at
                // 102.4.
                csiElementoTracciatoAltimetrico l = add(component, this.Elemento, this.Tipo, prog, this.ProgEnd, this.QuotaIni + (prog - this.ProgIni) * this.Pendenza / 100.0, this.Pendenza, this.Raggio);
                if (!Equals(l, null))
                {
                    // This element is shortened to end at prog only after add has returned an
                    // element, so the two pieces meet at prog on the same grade line.
                    ProgEnd = prog;
                }
            }

        }

        public void inserisci_raccordo(int liv,double Rv)
        {
            double prog = 0;
            // Creates a "Raccordo" element that runs from chainage 0 to this element's ProgEnd
            // with radius Rv, starting at this element's grade line projected back to chainage 0;
            // this element is left unchanged. Example: ProgIni 50, QuotaIni 100, Pendenza 2 gives
            // 100 + (0 - 50) * 2 / 100 = 99.
            csiElementoTracciatoAltimetrico elem = add(component, this.Elemento, "Raccordo", prog, this.ProgEnd, this.QuotaIni + (prog - this.ProgIni) * this.Pendenza / 100.0, this.Pendenza, Rv);
        }

        /// <summary>
        /// Supplies the property grid with a fixed drop-down; because the values are exclusive,
        /// typed text outside the list is not offered.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only Tipo gets standard values; any other property using this converter gets
                // null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiElementoTracciatoAltimetrico._ListofElementiTracciato);
                else return null;
            }

        }

        /// <summary>
        /// Index 0 ("Livelletta") is the default for Tipo and the straight-grade case in the
        /// tooltip, and index 1 is the curve case, so the order of the entries matters.
        /// </summary>
        public static string[] _ListofElementiTracciato = new string[] {"Livelletta","Raccordo" };

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Elemento principale a cui si riferisce l'elemento tracciato")]
        [Category("A) Generale")]
        public string Elemento
        {
            get { return getVarS("Elemento"); }
            set { setVar("Elemento", value); }
        }

        [DisplayName("Tipo di elemento")]
        [Description("Tipo di elemento del tracciato")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Reads Tipo with the first list entry passed as the default.
            get { return getCheckString("Tipo", _ListofElementiTracciato[0]); }
            set { setVar("Tipo", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Progressiva iniziale")]
        [Description("Progressiva iniziale dell'elemento altimetrico")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ProgIni
        {
            get { return getVarD("ProgIni"); }
            set { setVar("ProgIni", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Progressiva finale")]
        [Description("Progressiva finale dell'elemento altimetrico")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ProgEnd
        {
            get { return getVarD("ProgEnd"); }
            set { setVar("ProgEnd", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Quota iniziale")]
        [Description("Quota iniziale dell'elemento altimetrico")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QuotaIni
        {
            get { return getVarD("QuotaIni"); }
            set { setVar("QuotaIni", value); }
        }


        /// <summary>
        /// Pendenza is a percentage, so elevation changes by Pendenza / 100 per unit of chainage.
        /// </summary>
        [DisplayName("Pendenza")]
        [Description("Pendenza %")]
        [Category("P) Progetto")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }


        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'elemento altimetrico")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lunghezza
        {
            // Lunghezza is read from its stored value rather than computed from ProgEnd - ProgIni,
            // and no method in this class writes it.
            get { return getVarD("Lunghezza"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Raggio di curvatura")]
        [Description("Raggio di curvatura dell'elemento altimetrico")]
        [Category("P) Progetto")]
        public double Raggio
        {
            get { return getVarD("Raggio"); }
            set { setVar("Raggio", value); }
        }

        /// <summary>
        /// These read-only values are hidden from the property grid with Browsable(false) and are
        /// only read from stored variables.
        /// </summary>
        [Browsable(false)]
        [Category("P) Progetto")]
        public double xC
        {
            get { return getVarD("xC"); }
        }

        [Browsable(false)]
        [Category("P) Progetto")]
        public double yC
        {
            get { return getVarD("yC"); }
        }

        [Browsable(false)]
        [Category("P) Progetto")]
        public double alfaC
        {
            get { return getVarD("alfaC"); }
        }

        [Browsable(false)]
        [Category("P) Progetto")]
        public double xT1
        {
            get { return getVarD("xT1"); }
        }

        [Browsable(false)]
        [Category("P) Progetto")]
        public double yT1
        {
            get { return getVarD("yT1"); }
        }

        [Browsable(false)]
        [Category("P) Progetto")]
        public double xT2
        {
            get { return getVarD("xT2"); }
        }

        [Browsable(false)]
        [Category("P) Progetto")]
        public double yT2
        {
            get { return getVarD("yT2"); }
        }

        [Browsable(false)]
        [Category("P) Progetto")]
        public int Rettifilo
        {
            get { return getVarI("Rettifilo"); }
        }

        /// <summary>
        /// metodo che crea l'oggetto grafico alla scala
        /// definita dal chiamante
        /// </summary>
        /// <param name="mode"></param>
        public override void draw(csiDrawMode mode)
        {
            // The principal element is resolved by link name; its type code comes from
            // getElementoType, so it depends on the component's class.
            csiObject drawo = component.getDrawObject(mode.cadView);
            IEdsCADView cadView = mode.cadView;
            csiEMTrasporto AllPrincipale = (csiEMTrasporto)component.getElementoByLinkName(new int[] { getElementoType(component) }, this.Elemento);
            point3D[] pp = null;
            if (!Equals(AllPrincipale, null))
                pp = AllPrincipale.loadCoords();
            // Only drawmode 2 draws anything; mode 0 and every other mode leave the view
            // untouched.
            switch (mode.drawmode)
            {
                case 0:
                    break;
                case 2:
                    // Mode 2 needs the principal element to resolve, since its reference frame and
                    // link are read here and below.
                    if (Equals(AllPrincipale, null))
                        break;
                    csiRifInfo rif = drawo.getChildRif(AllPrincipale);
                    csiProfilo.ViewOption viewO = (csiProfilo.ViewOption)mode.viewObjectOptions;
                    double qq;
                    List<point3D> ppp = new List<point3D>();
                    // The line is sampled only at the sections of the principal element that find
                    // returns between ProgIni and ProgEnd, so a segment with no sections yields an
                    // empty polyline.
                    csiObject[] oo = csiSezioneTracciato.find(component, AllPrincipale.getLink(), ProgIni, ProgEnd);
                    if (oo!=null && oo.Length>0)
                    {
                        for (int i=1;i<=oo.Length;i++)
                        {
                            csiSezioneTracciato s = (csiSezioneTracciato)oo[i - 1];
                            // The elevation at each section uses the same linear formula as
                            // getQuotaProgetto.
                            qq = QuotaIni + (s.Progressiva - ProgIni) * Pendenza / 100.0;
                            // Chainage and elevation are scaled separately into view coordinates.
                            // Example: rif.x 10, rif.sc 0.5, Progressiva 100 gives x = 60, and
                            // rif.y 5, rif.sc2 2, qq 101 gives y = 207.
                            ppp.Add(new point3D(rif.x + s.Progressiva * rif.sc, rif.y + qq * rif.sc2));
                        }
                    }
                    #region call external operations
                    if (viewO.bFondoProgetto)
                    {
                        csiColor tmpColor;
                        // The current colour is saved so it can be restored after the design line
                        // is drawn.
                        tmpColor = cadView.getColor();

                        // Tooltip and link are set before the polyline so the drawn line is tied
                        // to this element's type and ID.
                        cadView.setTooltip(getTooltip(mode));
                        cadView.setLink(this.csiType(), this.ID);

                        if (!Equals(viewO, null))
                        {
                            cadView.setColor(viewO.colFP);
                            cadView.setPenStyle(viewO.psFP);
                        }
                        // The polyline is sized to the point count, then each point is added and
                        // the line is closed with false.
                        cadView.polyline3DStart(csiColor.foreground, "VUOTO", ppp.Count);
                        foreach (point3D p in ppp)
                            cadView.polyline3DAdd(p.x, p.y, p.z);
                        cadView.polyline3DEnd(false);
                        // Colour is restored and the pen is reset to solid so later drawing in the
                        // view is not affected by the design-line style.
                        cadView.setColor(tmpColor);
                        cadView.setPenStyle(PenStyle.solid);
                    }
                    #endregion

                    break;
            }
        }

    }
}
