/*
 * Models a named property record held by the component, storing its fields as named variables
 * through getVarS, getVarD and setVar. Related objects of type 406 are linked to it when their
 * "Immobile" variable matches this object's Nome, and the unit count and area are derived from
 * that lookup. Validation rejects an empty name and, on insert, a name already used by another
 * object of type 412. Reading Unità or Superficie recalculates the value and writes it back into
 * the stored variables, so a read also changes state.
 */
using System;
using System.Collections.Generic;


using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiImmobile : csiObject
    {
        /// <summary>
        /// Passes index 0 to the base and skips init, unlike the indexed constructor.
        /// </summary>
        public csiImmobile(csiComponent component) : base(component, 0)
        {
        }

        public csiImmobile(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets the caller build the object without running init.
        /// </summary>
        public csiImmobile(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            
        }

        public override string objectName()
        {
            return "Immobile";
        }

        public override string objectListName()
        {
            return "Immobili";
        }

        public override int csiType()
        {
            return 412;
        }

        public override int getIcon(int mode)
        {
            return 194;
        }

        /// <summary>
        /// On insert a duplicate name is reported before an empty one; in other modes only the
        /// empty-name rule applies.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
            
        }


        /// <summary>
        /// Linkage goes by name, so renaming Nome changes which type-406 objects are counted; a
        /// null lookup result counts as 0.
        /// </summary>
        public int getNumUnità()
        {
            csiObject[] oo = component.getObjects(406, "Immobile", Nome);
            
            if (oo == null) return 0;


            return oo.Length;       
        }

        public double getSuperficie()
        { double SuperficieTot = 0;
      

            csiObject[] oo = component.getObjects(406, "Immobile", Nome);

            if (oo == null) return 0;

            return SuperficieTot;
      }


      /// <summary>
      /// Builds one command, labelled "Disegna 3D", that carries this object's type and ID so the
      /// handler can find it.
      /// </summary>
      public override Dictionary<string, csiActionCommand> getCommands()
      {
         Dictionary<string, csiActionCommand> cmd = new Dictionary<string, csiActionCommand>();

         csiActionCommand c = new csiActionCommand(component, this);
         c.cmd = 5;
         c.ot_type = csiType();
         c.objID = ID;
         c.drawmode = 1;
         cmd.Add("Disegna 3D", c);
         return cmd;
      }

        [Description("Nome"), Category("A) Generale")]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)),
         TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [Description("Prezzo"), Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Prezzo
        {
            get
            {
                return getVarD("Prezzo");
            }
            set
            {
                setVar("Prezzo", value);

            }
        }

        

        [Description("Numero di unità immobiliari"), Category("A) Generale")]
        [Position(99, 1, 0)]
        public int Unità
        {

            // No setter, so the value is read-only in a property grid; each read stores the fresh
            // count under "Unità".
            get
            {
                int u = getNumUnità();
                setVar("Unità", u);
                return u;
            }
        }

        [Description("Superficie"), Category("C) Geometria")]
        [Position(99, 1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Superficie
        {
            // Each read stores the value returned by getSuperficie under "Superficie".
            get
            {
                double h = getSuperficie();
                setVar("Superficie", h);
                return h;
            }

        }

        /// <summary>
        /// Indexes run from 1 to the count inclusive, and each fetched object is cast to
        /// csiUnitaImmobiliare.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            int c = component.getDataCount(406);

            for (int i = 1; i <= c; i++)
            {
                csiUnitaImmobiliare sd = (csiUnitaImmobiliare)component.getObject(406, i);
            }
        }




    }




   
}
