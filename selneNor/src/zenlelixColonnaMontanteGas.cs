/*
 * Models a gas riser column that starts from a named origin. Its origin choices live in the static
 * _ListofOrigini, which every instance shares and which each init refills from the component's
 * type-143 objects. Validation (getCheck) is split by mode: insert and edit check the name, while
 * verify checks that the origin exists. Branch objects of type 554 whose Origine equals this
 * column's link name "MontanteG."+Nome are tied to the column: updateDiramazioni rebuilds their
 * first vertex from the column position. The diameter properties read the tipologia and write the
 * result back into the object's variables on each read.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;

#endregion

namespace selneNor
{
    public class zenlelixColonnaMontanteGas : zenlelixElementoColonna, IZenlelixNodoImpianto
    {
        /// <summary>
        /// This field is static, so the list is shared by all columns, and the most recent init
        /// decides what the Origine getter accepts.
        /// </summary>
        public static string[] _ListofOrigini;

        public zenlelixColonnaMontanteGas(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixColonnaMontanteGas(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixColonnaMontanteGas(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // Entries from index 1 onward get the "PozzettoGas." prefix, and entry 0 is left
            // alone. {"X","P1","P2"} becomes {"X","PozzettoGas.P1","PozzettoGas.P2"}. The existing
            // list is passed in, so fillStringList works with whatever the last init produced.
            _ListofOrigini = component.fillStringList(_ListofOrigini, 143, "Nome", true);
            if (!Equals(_ListofOrigini, null))
                for (var i = 2; i <= _ListofOrigini.Length; i++)
                    _ListofOrigini[i - 1] = "PozzettoGas." + _ListofOrigini[i - 1];
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override string objectName()
        {
            return "ColonnaMontanteGas";
        }

        public override string objectListName()
        {
            return "ColonneMontantiGas";
        }

        public override int zenlelixType()
        {
            return 553;
        }

        public override int getIcon(int mode)
        {
            return 1024;
        }

        /// <summary>
        /// Branch objects store this string in their Origine to attach to the column. Renaming the
        /// column changes the string, and updateDiramazioni no longer matches the branches that
        /// carry the old one.
        /// </summary>
        public override string getLinkName()
        {
            return "MontanteG." + Nome;
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            var s = "Montante " + Nome;
            s += "\r\n" + Tipologia;
            s += "\r\nOrigine: " + Origine;
            s += "\r\nL=" + Lunghezza.ToString("0.##") + " cm";
            return s;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
        }

        /// <summary>
        /// Insert and edit modes only validate the name, and only insert rejects a duplicate.
        /// Adding "M1" when one "M1" already exists fails with "Nome già utilizzato". Verify mode
        /// requires an assigned origin that resolves to an object before the base checks run.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode != checkMode.verify)
            {
                if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                    return zenlelixCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
                return zenlelixCheck.getTrue();
            }

            if (Origine.Equals("(non assegnato)")) return zenlelixCheck.getFalse("Origine non assegnata");
            var org = getOrigine();
            if (Equals(org, null))
                return zenlelixCheck.getFalse("Origine '" + Origine + "' inesistente!");
            return base.getCheck(mode);
        }


        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            var command = base.getCommands();
            if (Equals(command, null)) command = new Dictionary<string, zenlelixActionCommand>();
            return command;
        }


        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command key is looked up but not used here. Every action goes on to the base
            // class.
            var key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            return 0;
        }

        public virtual IZenlelixElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public virtual IZenlelixElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        /// <summary>
        /// Returns the first object of type 811, cast, as the installation.
        /// </summary>
        public zenlelixImpianto getImpianto()
        {
            return (zenlelixImpianto) component.getObject(811, 1);
        }

        public string getNomePiano()
        {
            return "";
        }

        public double getImpiantoProperty(string Name)
        {
            var d = 0.0;
            return d;
        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }

        /// <summary>
        /// Looks up Origine among type-143 objects by link name. A null result is what getCheck
        /// reports as a missing origin.
        /// </summary>
        public zenlelixPozzettoAcquedotto getOrigine()
        {
            return (zenlelixPozzettoAcquedotto) component.getElementoByLinkName(new[] {143}, Origine);
        }

        public zenlelixEdificio getEdificio()
        {
            return (zenlelixEdificio) component.getObject(408, 1);
        }

        /// <summary>
        /// Walks every type-554 object by 1-based index, loading its coordinates before reading
        /// them. Each branch that starts from this column is cut to two points: the column's XY
        /// minus the branch's reference offset, followed by its previous last vertex. A column at
        /// (500,300) with offset (100,50) and a four-point branch ending at (800,300) becomes
        /// (400,250) to (800,300). The method then saves, expands and redraws, and returns true if
        /// any branch changed.
        /// </summary>
        public bool updateDiramazioni(zenlelixDrawMode mode)
        {
            point3D p2d = null, end = null;
            var n = 554;
            var du = false;
            for (var i = 1; i <= component.getDataCount(n); i++)
            {
                var bEdit = false;
                var di = (zenlelixDiramazioneImpianto) component.getObject(n, i, false);
                di.loadCoords();
                if (di.Origine.Equals(getLinkName()))
                    if (!Equals(di.coords, null))
                    {
                        var rif = di.getRif(this);
                        p2d = new point3D(getX() - rif.x, getY() - rif.y);
                        end = new point3D(di.coords[di.coords.Length - 1].x, di.coords[di.coords.Length - 1].y);
                        bEdit = true;
                    }
                if (bEdit)
                {
                    di.coords = new point3D[2];
                    di.coords[0] = p2d;
                    di.coords[1] = end;
                    di.saveCoords(di.coords);
                    zenlelixRappresentazioneMultiLinea.expandVertex(di);
                    di.redraw(mode);
                    du = true;
                }
            }
            return du;
        }

        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Passes type 549 to updateEstremi. When that changes something, the object is only
            // flagged with UpdateDraw, with no immediate view refresh.
            if (zenlelixDiramazioneImpianto.updateEstremi(component, mode, 549, this, fromPt, toPt)) UpdateDraw = true;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            var shape = base.getShape2D(mode, rif);
            return shape;
        }

        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            var shape = base.getShape3D(mode, rif);
            return shape;
        }

        /// <summary>
        /// Each call creates a new check object and stores its status under "Verifica" before
        /// returning it.
        /// </summary>
        public override zenlelixVerifica getVerifica(int mode)
        {
            var csiv = new zenlelixVerificaIdraulica();
            setVar("Verifica", csiv.status);
            return csiv;
        }

        public double calcQi(double quota_pc)
        {
            var d = 0.0;
            return d;
        }

        /// <summary>
        /// Restricts Origine to the current _ListofOrigini in the property grid, as a closed list.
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
                if (context.PropertyDescriptor.Name.Equals("Origine")) return new StandardValuesCollection(_ListofOrigini);
                return null;
            }
        }

        #region Dati Progetto

        [Description("Pozzetto di origine della colonna montante")]
        [Category("B) Posizione")]
        [Position(-1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Origine
        {
            // A stored value missing from the list is replaced on read with the list's first
            // entry, and that entry is also saved. If the list is null, the stored value is
            // returned unchecked.
            get
            {
                var s = getVarS("Origine");
                if (!Equals(_ListofOrigini, null) && !ExtStrings.existsString(s, _ListofOrigini))
                {
                    setVar("Origine", _ListofOrigini[0]);
                    return _ListofOrigini[0];
                }
                return s;
            }
            set { setVar("Origine", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro nominale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DN
        {
            // Read-only. Each read copies the tipologia's "DN" parameter, or 0 without a
            // tipologia, into the variable through setVarD and returns its result.
            get
            {
                var tip = getTipologia();
                if (!Equals(tip, null)) return setVarD("DN", tip.getParameter("DN"));
                return setVarD("DN", 0);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro")]
        [Category("C) Geometria")]
        public double diametro
        {
            // Only circular tipologie have a diameter, taken in millimetres and stored as text.
            // Every other shape, or a missing tipologia, returns 0 and writes nothing.
            get
            {
                var tip = getTipologia();
                if (!Equals(tip, null))
                    if (tip.Forma2D.Tipo.StartsWith("Circolare"))
                    {
                        var d = tip.Forma2D.getDiametro(uSdM_L.mm);
                        setVar("diametro", d.ToString());
                        return d;
                    }
                    else
                    {
                        return 0;
                    }

                return 0;
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente dei pezzi speciali")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq
        {
            get => getVarD("Leq");
            set { setVar("Leq", value); }
        }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [Description("Portata volumica")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qv
        {
            get => getVarD("Qv");
            set { setVar("Qv", value); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Description("Velocità")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V => getVarD("V");

        #endregion
    }
}
