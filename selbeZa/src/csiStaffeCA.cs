/*
 * Holds one stirrup setting as diameter, legs, spacing and area, kept on a csiObject variable as
 * the text "diameter;legs;spacing;area". The constructor and split parse that text. The diameter
 * and leg setters recompute the area and then write the text back through save, so every change is
 * stored at once. Setting the area directly sets diameter and legs to zero, and ToString then
 * shows the area in place of a diameter.
 */
using System;

namespace selbeZa
{
    public class csiStaffeCA
    {
        public csiObject csiObj;
        public string varname;
        public int _diametro;
        public int _nbracci;
        public int _passo;
        private double _area;
        public bool bROArea=false;
        /// <summary>
        /// The defaults 8, 2 and 20 stay in force when initvalue is empty or "0", or when it has
        /// fewer fields.
        /// </summary>
        public csiStaffeCA(csiObject csiObj, string varname, string initvalue, bool bROArea)
        {
            this.csiObj = csiObj;
            this.varname = varname;
            _diametro = 8;
            _nbracci = 2;
            _passo = 20;
            _area = 0.0f;
            this.bROArea = bROArea;
            if(!initvalue.Equals("") && ! initvalue.Equals("0"))
                split(initvalue);

            if (_diametro > 0)
                calcAf(_diametro);
        }
        public void split(string sstaffe)
        {
            if (sstaffe.Equals(""))
                return;
            // Fields are read in order, and missing trailing fields keep their current values:
            // "10;4" gives diameter 10 and 4 legs, with the spacing unchanged. Non-numeric text
            // makes Convert throw.
            string[] strings = sstaffe.Split(';');
            if (!Object.Equals(strings, null))
            {
                if(strings.Length>0)
                    _diametro = Convert.ToInt16(strings[0]);
                if (strings.Length > 1)
                    _nbracci = Convert.ToInt16(strings[1]);
                if (strings.Length > 2)
                    _passo = Convert.ToInt16(strings[2]);
                if (strings.Length > 3)
                    _area = Convert.ToDouble(strings[3]);
            }

            // With a positive diameter, the parsed fourth field is replaced by the computed area;
            // only diameter 0 keeps it.
            if(_diametro>0)
                calcAf(_diametro);

        }

        /// <summary>
        /// Computes legs times π·d²/4, divided by 100 and rounded to two decimals. For d = 8 with 2
        /// legs: 2·π·64/4 = 100.53, /100 = 1.01. Uses the argument d but the stored leg count.
        /// </summary>
        public void calcAf(int d)
        {
            double area = (double)(_nbracci * Math.PI * Math.Pow(d,2) / 4)/100;
            _area = Math.Round(area, 2);
        }

        public override string ToString()
        {
            // Example: diameter 8, spacing 20 and 2 legs give "f8/20 2 bracci".
            if (_diametro > 0)
                return "f" + _diametro.ToString() + "/" + _passo.ToString() + " " + _nbracci.ToString() + " bracci";
            return _area.ToString() +"/"+ _passo.ToString() + " " + _nbracci.ToString() + " bracci";
        }

        public void save()
        {
            string str=_diametro.ToString() + ";" + _nbracci.ToString() + ";" + _passo.ToString() + ";" + _area.ToString();
            csiObj.setVar(varname,str);
        }

        public int diametro
        {
            get { return _diametro; }
            set 
            {
                // The area is computed from the new value before the field changes, which is why
                // calcAf takes the diameter as an argument.
                calcAf(value);
                _diametro = value;
                save(); 
            }
        }

        public int nbracci
        {
            get { return _nbracci; }
            set 
            {
                _nbracci = value;
                // Uses the stored diameter, so with diameter 0 the area becomes 0.
                calcAf(_diametro);
                save(); 
            }
        }

        public int passo
        {
            get { return _passo; }
            set 
            { 
                // Spacing does not enter the area, so only save is needed.
                _passo = value;
                save(); 
            }
        }

        public double area
        {
            get { return Math.Round(_area, 2); }
            set 
            {
                // When bROArea is true, the assignment is silently ignored.
                if (!bROArea)
                {
                    _area = value;
                    // Diameter 0 makes ToString show the area and keeps split from recomputing it.
                    _diametro = 0;
                    _nbracci = 0;
                    save();
                }
            }
        }
    }
}
