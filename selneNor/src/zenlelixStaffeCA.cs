/*
 * Holds a diameter, a count (nbracci), a spacing (passo) and an area, stored as one "d;n;p;area"
 * string in a named variable of a zenlelixObject. While the diameter is above 0, the area is
 * computed from diameter and count. Setting the area directly switches to area-only mode by
 * zeroing diameter and count, unless bROArea blocks it. Every property setter writes the whole
 * string back through save.
 */
using System;
using System.Windows.Forms;
using selneNor.core;

namespace selneNor
{
    public class zenlelixStaffeCA
    {
        public zenlelixObject zenlelixObj = null;
        public string varname = "";
        public int _diametro = 8;
        public int _nbracci = 2;
        public int _passo = 20;
        double _area = 0;
        public bool bROArea = false;

        public zenlelixStaffeCA(zenlelixObject zenlelixObj, string varname, string initvalue, bool bROArea)
        {
            this.zenlelixObj = zenlelixObj;
            this.varname = varname;
            this.bROArea = bROArea;
            // An empty or "0" value keeps the defaults 8/2/20. The constructor never calls save,
            // so nothing is written until a property changes.
            if (!initvalue.Equals("") && !initvalue.Equals("0")) split(initvalue);
            if (_diametro > 0) calcAf(_diametro);
        }

        public void split(string sstaffe)
        {
            if (sstaffe.Equals("")) return;
            string[] values = sstaffe.Split(';');
            if (!object.Equals(values, null))
            {
                // Missing trailing fields keep their previous values, and a non-numeric field
                // throws from Convert. For example, "10;4;15" sets d=10, n=4, p=15.
                if (values.Length > 0) _diametro = Convert.ToInt16(values[0]);
                if (values.Length > 1) _nbracci= Convert.ToInt16(values[1]);
                if (values.Length > 2) _passo = Convert.ToInt16(values[2]);                
                if (values.Length > 3) _area = Convert.ToDouble(values[3]);
            }
            // A stored area survives only when the diameter is 0; otherwise it is recomputed, so
            // "10;4;15;9" ends with area 3.14.
            if (_diametro > 0) calcAf(_diametro);
        }

        public void calcAf(int d)
        {
            // For d=8 and n=2: 2·π·64/4/100 ≈ 1.0053, which rounds to 1.01.
            double a = (double)_nbracci * Math.PI * Math.Pow(d, 2) / 4 / 100;
            _area =  Math.Round(a, 2);
        }

        public override string ToString()
        {            
             // Gives "f8/20 2 bracci" in diameter mode, and a form like "1.5/20 0 bracci" in area
             // mode.
             if (_diametro > 0) return "f" + _diametro + "/" + _passo + " " + _nbracci + " bracci";
             else return _area + "/" + _passo + " " + _nbracci + " bracci";
        }

        public int diametro
        {
            get
            {
                return _diametro;
            }
            set
            {
                    // calcAf runs with the new value before it is stored, so setting the diameter
                    // to 0 also sets the area to 0.
                    calcAf(value);
                    _diametro = value;                   
                    save();                
            }
        }

        public int nbracci
        {
            get
            {
                return _nbracci;
            }
            set
            {
                    _nbracci = value;
                    // The area follows the count only in diameter mode; in area mode the typed
                    // area stays.
                    if (_diametro > 0) calcAf(_diametro);
                    save();
            }
        }

       public int passo
        {
            get
            {
                return _passo;
            }
            set
            {
                    _passo = value;                   
                    save();
            }
        }

       public double area
       {
           get
           {
               return Math.Round(_area, 2);
           }
           set
           {
               // When bROArea is set, the assignment is silently ignored and nothing is saved.
               if (!bROArea)
               {
                   _area = value;
                   _diametro = 0;
                   _nbracci = 0;
                   save();
               }
           }
       }

       public void save()
       {
           // The field order matches split. The area is written and read with current-culture
           // number formatting, so the round trip holds under the same culture.
           zenlelixObj.setVar(varname, _diametro + ";" + _nbracci + ";" + _passo + ";" + _area);
       }
    }
}
