/*
 * Sets up and maintains a section defined by a diameter D and a coefficient K, keeping D, K and h
 * through setVar and getVarD under those names. It fills zero values with defaults, copies D and K
 * from a template object, and accepts a new Tipologia only if it has a positive diameter and a
 * positive "Kgs". When D changes, it rebuilds sez with createSez, reads h from it, then passes "h"
 * to the base recalc.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
    public class zenlelixVerIdrUniformePeloLiberoCirc : zenlelixVerIdrUniformePeloLibero
    {
        public zenlelixVerIdrUniformePeloLiberoCirc(zenlelixComponent component) : base(component, 0) { }

        /// <summary>
        /// Only this constructor calls init; the single-argument one does not.
        /// </summary>
        public zenlelixVerIdrUniformePeloLiberoCirc(zenlelixComponent component, int index) : base(component, index) { init(); }

        /// <summary>
        /// Template values are copied first, so the defaults below only fill what is still zero. D
        /// is set before h, so h becomes 0.8 times the final D; for example, D 0.6 gives h 0.48.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
			Nome = component.getNextName(zenlelixType(), "");
			if (Pendenza == 0)
				Pendenza = 1;
            if (D == 0)
                setVar("D", 0.6);
            if (K == 0)
                setVar("K", 70);
            if (h == 0)
                setVar("h", 0.8 * D);
        }

        /// <summary>
        /// Unlike setDefault, h falls back to 0.1 when D is not positive.
        /// </summary>
        public override void init()
        {
            base.init();
            if (D == 0)
                setVar("D", 0.6);
            if (K == 0)
                setVar("K", 70);
            if (h == 0)
                if (D > 0)
                    setVar("h", 0.8 * D);
                else
                    setVar("h", 0.1);
        }

        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoCirc";
        }

        public override int zenlelixType()
        {
            return 3259;
        }

        public override int getIcon(int mode)
        {
            return 76;
        }

        /// <summary>
        /// The cast throws if the source is a different class. A zero K or D in the source leaves
        /// the current value unchanged.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixVerIdrUniformePeloLiberoCirc fromObj = (zenlelixVerIdrUniformePeloLiberoCirc)zenlelixObj;
            if (fromObj.K != 0)
                K = fromObj.K;
            if (fromObj.D != 0)
                D = fromObj.D;
        }

		public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				// Modes 0 and 1 share one column list, and mode 2 adds Q and h. Any other cmd or
				// mode returns the command with its columns unchanged.
				if (ac.mode == 0 || ac.mode == 1)
					ac.columns = "Nome;Diametro;K;Pendenza;Qmax";
				else if (ac.mode == 2)
					ac.columns = "Nome;Diametro;K;Pendenza;Qmax;Q;h";
			}
			return ac;
		}

        public override void createSez()
        {
            sez = new selviRen.sezCirc(Nome, D, selviRen.DefNet.getTipoFormula(Formula), K);
        }

        public override bool checkChangeTipologia(string NewTipologia)
        {
            zenlelixTipologia t = component.getTipologia(NewTipologia, true);
            // The Tipologia must exist, have a Forma2D with a positive diameter in metres, and
            // have a positive "Kgs". Otherwise a message is shown and the change is refused.
            if (!ReferenceEquals(t, null) && t.Forma2D != null && t.Forma2D.getDiametro(uSdM_L.m) > 0)
            {
                if (t.Forma2D.getDiametro(uSdM_L.m) > 0 && t.getParameter("Kgs") > 0)
                    return true;
            }
            zenlelixActionCommand.ShowMessage(component, this, "Tipologia non corretta");
            return false;
        }

        public override void onChangeTipologia()
        {
            zenlelixTipologia t = component.getTipologia(Tipologia, true);
            // Relies on checkChangeTipologia having confirmed Forma2D exists. The diameter is
            // rounded to two decimals, so 0.6049 becomes 0.6.
            setVar("D", Math.Round(t.Forma2D.getDiametro(uSdM_L.m), 2));
            setVar("K", t.getParameter("Kgs"));
            h = 0;
            Q = 0;
        }

        public override void onChangeScabrezza()
        {
            // Writes through setVar, so the K setter's check is not applied here.
            setVar("K", selviRen.DefNet.getDefaultScabrezza(Formula));
        }

        public override bool recalc(string name)
        {
            if (name.Equals("D"))
            {
                // sez must be rebuilt before getHTot is read, or h would come from the previous D.
                createSez();
                h = sez.getHTot();
                return base.recalc("h");
            }
            else
                return base.recalc(name);

        }

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Diametro"), Description("Diametro"), Category("B) Sezione")]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [DisplayName("Scabrezza"), Description("Coefficiente di scabrezza"), Category("C) Tratto")]
        public double K
        {
            get { return getVarD("K"); }
            set
            {
                // An empty string means K is accepted. Any other text is shown as a message, and
                // the stored K is kept.
                string s = selviRen.DefNet.checkScabrezza(Formula, value);
                if (s.Equals(""))
                    setVar("K", value);
                else
                    zenlelixActionCommand.ShowMessage(component, this, s);
            }
        }

        public override void draw(zenlelixDrawMode mode)
        {
            base.draw(mode);
        }


    }
}
