/*
 * Models a strip attached to a floor section, kept as data-row variables: a section name, a
 * position picked from a shared static list, a signed length L and a width b. Strips are made
 * through add or the constructors. They are edited in the property grid, where objStringConverter
 * limits Posizione to the static list, or through four menu commands that getCommands builds and
 * ExecuteAction handles by stepping b by 2 or the size of L by 10. draw finds the owning section
 * through getSezione and draws the strip as one horizontal line whose pen width grows with b.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using selneNor.core;
using selneNor.SupportType;
using selneNor.SupportType.ei;
using selneNor.Geometry;


namespace selneNor
{
    public class csiFasciaSezioneSolaioLC : csiObject
    {
        /// <summary>
        /// Shared by every instance and by objStringConverter. It stays null until setPosizioni is
        /// called, and while it is null or empty Posizione returns the raw stored text.
        /// </summary>
        public static string[] _ListofPosizioni = null;
        /// <summary>
        /// Section name that setDefault writes into Sezione for every new strip.
        /// </summary>
        public static string _defaultSezione = "";

        /// <summary>
        /// Does not call init, unlike the indexed constructors; add uses this one and creates the
        /// data row itself.
        /// </summary>
        public csiFasciaSezioneSolaioLC(csiComponent component) : base(component) { }

        public csiFasciaSezioneSolaioLC(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Same as the two-argument constructor, but init runs only when bInit is true.
        /// </summary>
        public csiFasciaSezioneSolaioLC(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Runs the base defaults first, then sets the default section, a width b of 12 and a
        /// length L of 100. With b at 12, draw uses a pen width of 0.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.Sezione = _defaultSezione;
            this.b = 12;
            L = 100;
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "FasciaSezioneSolaioLC";
        }

        public override string objectListName()
        {
            return "FasceSezioneSolaioLC";
        }

        public override int csiType()
        {
            return 533;
        }

        public override int getIcon(int mode)
        {
            return 1176;
        }

        public override int csiParent()
        {
            return 439;
        }

        /// <summary>
        /// Pairs this object's Sezione with the parent's Nome, the same pair getSezione uses for
        /// its lookup.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }

        /// <summary>
        /// Always reports success; this object adds no checks of its own.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Shows the length without its sign: L = -100 and b = 12 give "L100-&gt;b12".
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            return "L" + Math.Abs(this.L).ToString() + "->b" + this.b.ToString();
        }

        /// <summary>
        /// Appends four commands after whatever the base class returns. Each cmd number is the
        /// dictionary count plus one, so numbering continues after the base commands. Titles are
        /// dictionary keys and Add throws on a duplicate, so a base command with one of these
        /// titles would fail here. ExecuteAction rebuilds this dictionary to map an action number
        /// back to a title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            if (Object.Equals(dict, null))
                dict = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(this.component, this);
            ac.bSend2obj = true;
            ac.cmd = dict.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.icon = 1073;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Aumenta travetto";
            dict.Add(ac.title, ac);

            ac = new csiActionCommand(this.component, this);
            ac.bSend2obj = true;
            ac.cmd = dict.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.icon = 1072;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Diminuisci travetto";
            dict.Add(ac.title, ac);

            // The two length commands set no data-edit or data-list flags, unlike the two width
            // commands above.
            ac = new csiActionCommand(this.component, this);
            ac.bSend2obj = true;
            ac.cmd = dict.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 1092;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Aumenta lunghezza";
            dict.Add(ac.title, ac);

            ac = new csiActionCommand(this.component, this);
            ac.bSend2obj = true;
            ac.cmd = dict.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 1093;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Diminuisci lunghezza";
            dict.Add(ac.title, ac);

            return dict;
        }

        /// <summary>
        /// Replaces the list for all instances at once; Posizione, getAppoggio and the grid
        /// drop-down all read it.
        /// </summary>
        public static void setPosizioni(string[] _list)
        {
            _ListofPosizioni = _list;
        }

        /// <summary>
        /// Looks the section up by name, using the same type number csiParent returns and Sezione
        /// as the value of Nome. If nothing is found it falls back to
        /// component.getCurrentObject2(578). draw calls getGlobalCoords directly on the result.
        /// </summary>
        public csiSezioneSolaioLC getSezione()
        {
            csiSezioneSolaioLC csilcf = (csiSezioneSolaioLC)this.component.getObject(439, "Nome", Sezione);
            if (Object.Equals(csilcf, null))
                return (csiSezioneSolaioLC)this.component.getCurrentObject2(578);
            else
                return csilcf;
        }

        /// <summary>
        /// Returns 0 unless Posizione is in the static list and starts with "Appoggio". Otherwise
        /// it parses the text after that eight-character prefix, so "Appoggio3" gives 3.
        /// </summary>
        public int getAppoggio()
        {
            if (!ExtStrings.existsString(Posizione, _ListofPosizioni)) return 0;
            if (Posizione.StartsWith("Appoggio"))
                return Convert.ToInt16(Posizione.Substring(8));
            else
                return 0;
        }

        /// <summary>
        /// Builds a strip in a fixed order: data row, then defaults, then the caller's values, so
        /// setDefault cannot overwrite them. The object is registered with the component last.
        /// </summary>
        public static csiFasciaSezioneSolaioLC add(csiComponent component, string Sezione, string Posizione, double L, double b)
        {
            csiFasciaSezioneSolaioLC sezione = new csiFasciaSezioneSolaioLC(component);
            sezione.createDataRow();
            sezione.setDefault();
            sezione.Sezione = Sezione;
            sezione.Posizione = Posizione;
            sezione.L = L;
            sezione.b = b;
            component.addNewObject(sezione);
            return sezione;
        }

        #region Variables

        /// <summary>
        /// Gives the property grid a closed drop-down, because exclusive standard values mean only
        /// list entries can be picked. Only Posizione gets values; for any other property, Sezione
        /// included, it returns null.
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
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                    return new TypeConverter.StandardValuesCollection(_ListofPosizioni);

                return null;
            }

        }

        [Browsable(false)]   //On PropertyGrid
        [Description("Sezione")]
        [Category("A) Generale")]
        [Position(1)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            get { return this.getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }

        [Description("Posizione")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            // When the list is set and not empty, the stored value is read through getCheckString
            // together with the list's first entry; otherwise the raw stored text is returned.
            get
            {
                if (!Object.Equals(_ListofPosizioni, null) && _ListofPosizioni.Length > 0)
                    return this.getCheckString("Posizione", _ListofPosizioni[0]);
                else
                    return this.getVarS("Posizione");
            }
            set { setVar("Posizione", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza della fascia (negativa se a sinistra)")]
        [Category("D) Calcolo")]
        public double L
        {
            get { return this.getVarD("L"); }
            set { setVar("L", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Larghezza del travetto allargato")]
        [Category("D) Calcolo")]
        public double b
        {
            get { return this.getVarD("b"); }
            set { setVar("b", value); }
        }

        #endregion

        /// <summary>
        /// The base class gets the action first. Otherwise the action number is turned back into a
        /// title through a freshly built getCommands dictionary, and the title is matched by
        /// substring.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;

            string key = this.component.getCommandKey(this.getCommands(), action);
            if (key.Contains("Aumenta travetto"))
            {
                // Width changes step by 2 and notify the object named in Link through
                // csiObjectLink.sendUpdateCmd; the length commands below only redraw.
                this.b += 2;

                csiObjectLink.sendUpdateCmd(this, this.component, this.Link);

                // Redraws only when the sender's runtime type name is edsCADView, and then treats
                // the sender as an IEdsCADView to get the draw mode.
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            else if (key.Contains("Diminuisci travetto"))
            {
                this.b -= 2;

                csiObjectLink.sendUpdateCmd(this, this.component, this.Link);

                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }

            else if (key.Contains("Aumenta lunghezza"))
            {
                // Grows the magnitude of L and keeps its sign: 100 becomes 110 and -100 becomes
                // -110.
                if (L >= 0)
                    L += 10;
                else
                    L -= 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }

            else if (key.Contains("Diminuisci lunghezza"))
            {
                // Shrinks L toward zero from either side: 100 becomes 90 and -100 becomes -90.
                if (L >= 0)
                    L -= 10;
                else
                    L += 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Draws on its own layer and restores the previous layer on every exit, including the
        /// early return. Only draw mode 2 with child objects shown produces any geometry.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject parent = this.component.getDrawObject(mode.cadView);

            mode.cadView.addLayer(this.objectName(), csiColor.byLayer, 0, true);
            string tmplayer = mode.cadView.changeLayer(this.objectName());
            if (mode.drawmode == 0)
            {
            }
            else if (mode.drawmode == 1)
            {
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen)
            {
                IEdsCADView cadv = mode.cadView;
                // The strip starts at the section's global coordinates for the local origin; when
                // these are null nothing is drawn.
                point3D ptPar = getSezione().getGlobalCoords(mode, this, new point3D(0, 0, 0));
                if (Object.Equals(ptPar, null))
                {
                    mode.cadView.changeLayer(tmplayer);
                    return;
                }

                // Pen width is b minus 12, so the default b of 12 gives 0 and b = 16 gives 4. The
                // line runs horizontally from the origin by L, leftward when L is negative. Color
                // and pen width are reset afterwards so later drawing on the view is not affected.
                cadv.setPenWidth(b - 12);
                cadv.setColor(csiColor.acqua);
                cadv.setTooltip(this.getTooltip(mode));
                cadv.setLink(this.csiType(), this.ID);
                cadv.addLine(ptPar.x, ptPar.y, ptPar.x + L, ptPar.y);
                cadv.setColor(csiColor.byLayer);
                cadv.setPenWidth(0);
            }
            mode.cadView.changeLayer(tmplayer);
        }


    }
}
