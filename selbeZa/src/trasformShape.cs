/*
 * Records one shape transformation and renders it as KEY=value text. A rotation stores an angle,
 * while translate and scale store an x/y/z triple. ToStrings turns a list of these into a string
 * array.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class trasformShape
    {
        trasformOp op;
        double x, y, z, angle;
        public trasformShape(trasformOp op, double x, double y, double z)
        {
            this.op = op;
            this.x = x;
            this.y = y;
            this.z = z;
        }
        /// <summary>
        /// Used for rotations; x, y and z stay 0 here.
        /// </summary>
        public trasformShape(trasformOp op, double angle)
        {
            this.op = op;
            this.angle = angle;
        }

        public override string ToString()
        {
            // Numbers use the current culture's formatting. An op outside the five handled here
            // falls back to the type name.
            if (op == trasformOp.rotateX) return "ROTATE_X=" + angle.ToString();
            else if (op == trasformOp.rotateY) return "ROTATE_Y=" + angle.ToString();
            else if (op == trasformOp.rotateZ) return "ROTATE_Z=" + angle.ToString();
            else if (op == trasformOp.translate) return "TRANSLATE=" + x.ToString() + ";" + y.ToString() + ";" + z.ToString();
            else if (op == trasformOp.scale) return "SCALE=" + x.ToString() + ";" + y.ToString() + ";" + z.ToString();
            else return base.ToString();
        }

        public static string[] ToStrings(List<trasformShape> _list)
        {
            string[] result = null;
            // An empty list yields null rather than an empty array.
            if (_list.Count > 0)
            {
                result = new string[_list.Count];
                for (int i = 1; i <= _list.Count; i++)
                    result[i - 1] = _list[i - 1].ToString();
            }
            return result;
        }
    }
}
