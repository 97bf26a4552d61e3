/*
 * Models a thermal fitting node that totals flow values from the branches attached to it. For the
 * names G, Q and Hct, getImpiantoProperty asks the component for objects of the type returned by
 * getTipoDiramazione. It selects those whose Origine (dir >= 0) or Recapito (dir < 0) matches this
 * node's link name and sums each one's own getImpiantoProperty, so values are gathered recursively
 * through the network. The static _temperatura is shared by all instances and is used as the
 * default branch temperature.
 */
using System;

namespace selneNor
{
    public class csiRaccordoTermico: csiRaccordoImpianto
    {
        /// <summary>
        /// Shared by every instance: when G is requested, any branch whose T is still 0 gets this
        /// value before its flow is read.
        /// </summary>
        public static double _temperatura = 0;

        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so the position list is
        /// left as the base class set it.
        /// </summary>
        public csiRaccordoTermico(csiComponent component) : base(component)
        {
        }
        public csiRaccordoTermico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiRaccordoTermico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
            // Replaces a static list on the base class, so once any thermal fitting is
            // initialised, every csiRaccordoImpianto sees these three position types.
            csiRaccordoImpianto._ListofTipoPosizione = new string[] { "Vano",
                                                                      "Piano",
                                                                      "DiramazioneTermico" };

        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "RaccordoTermico";
        }

        public override string objectListName()
        {
            return "RaccordiTermico";
        }

        public override int csiType()
        {
            return 551;
        }
        public override int getIcon(int mode)
        {
            return 1217;
        }

        public override int getTipoDiramazione()
        {
            return 549;
        }

        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            csiObject[] cObj = null;
            double result = 0;
            double portata = 0;
            double portate = 0;
            double fPrevalenza = 0;


            if (Name.Equals("G"))
            {
                // le diramazioni con recapito da qua
                if (dir >= 0) cObj = component.getObjects(getTipoDiramazione(), "Origine", getLinkName());
                else cObj = component.getObjects(getTipoDiramazione(), "Recapito", getLinkName());
                // A null lookup result contributes nothing, so the sum stays 0.
                if (!Equals(cObj, null))
                {
                    foreach (csiObject o in cObj)
                    {
                        // Only a T of exactly 0 is overwritten; branches with their own
                        // temperature keep it.
                        if (o.getVarD("T") == 0) o.setVarD("T", _temperatura);
                        portata += ((ICsiElementoImpianto)o).getImpiantoProperty(Name, dir, end);
                    }
                }
                return portata;
            }
            else
                if (Name.Equals("Q"))
                {
                    // le diramazioni con recapito da qua
                    if (dir >= 0) cObj = component.getObjects(getTipoDiramazione(), "Origine", getLinkName());
                    else cObj = component.getObjects(getTipoDiramazione(), "Recapito", getLinkName());
                    if (!Equals(cObj, null))
                    {
                        foreach (csiObject o in cObj)
                            portate += ((ICsiElementoImpianto)o).getImpiantoProperty(Name, dir, end);
                    }
                    return portate;
                }
                else
                    if (Name.Equals("Hct"))
                    {
                        // le diramazioni con recapito da qua
                        if (dir >= 0) cObj = component.getObjects(getTipoDiramazione(), "Origine", getLinkName());
                        else cObj = component.getObjects(getTipoDiramazione(), "Recapito", getLinkName());
                        if (!Equals(cObj, null))
                        {
                            foreach (csiObject o in cObj)
                                fPrevalenza += ((ICsiElementoImpianto)o).getImpiantoProperty(Name, dir, end);
                        }
                        return fPrevalenza;
                    }
                    else
                    {
                        // Any property name other than G, Q or Hct returns 0.
                        if (result > 0)
                            component.addLog(getLinkName() + ": " + result.ToString("0.##"), 2);

                        return result;
                    }

        }

    }
}
