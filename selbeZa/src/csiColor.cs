/*
 * Holds one colour as RGB bytes plus three flag modes (Foreground, ByBlock, ByLayer) and a palette
 * index kept alongside the bytes. Every constructor, and setByName, ends with setColorIndex, which
 * picks the index from the flags or else searches the static palette for an exact RGB row.
 * NextColor, PreviousColor and NewColor change the same instance in place, moving it through the
 * palette or to random bytes. ToString and the string constructor use the same text forms, so a
 * colour round-trips through text. Palette row 6 is the shared foreground slot that
 * changeForeground rewrites.
 */
using System;
using System.Text;

namespace selbeZa.core
{
    public class csiColor
    {
        private bool _Foreground;
        //colore deifinito dal layer directory LAYER
        private bool _ByLayer;
        private bool _ByBlock;
        /// <summary>
        /// The parameterless, flag and string constructors set this to 255; the other constructors
        /// leave it at 0. GetARGB does not read it.
        /// </summary>
        private byte _Alpha;
        private byte _Red;
        private byte _Green;
        private byte _Blue;
        //Decimale corrispondente al colore
        private int _ColorIndex = 0;

        //palette
        public static byte[,] palette = new byte[,] { {255, 0, 0,},{255, 255, 0,},{0, 255, 0,},{0, 255, 255,},{0, 0, 255,},{255, 0, 255,},{255, 255, 255,},{128, 128, 128,},{192, 192, 192,},{255, 0, 0,},{255, 127, 127,},{204, 0, 0,},{204, 102, 102,},{153, 0, 0,},{153, 76, 76,},{127, 0, 0,},{127, 63, 63,},{76, 0, 0,},{76, 38, 38,},{255, 63, 0,},{255, 159, 127,},{204, 51, 0,},{204, 127, 102,},{153, 38, 0,},{153, 95, 76,},{127, 31, 0,},{127, 79, 63,},{76, 19, 0,},{76, 47, 38,},{255, 127, 0,},{255, 191, 127,},{204, 102, 0,},{204, 153, 102,},{153, 76, 0,},{153, 114, 76,},{127, 63, 0,},{127, 95, 63,},{76, 38, 0,},{76, 57, 38,},{255, 191, 0,},{255, 223, 127,},{204, 153, 0,},{204, 178, 102,},{153, 114, 0,},{153, 133, 76,},{127, 95, 0,},{127, 111, 63,},{76, 57, 0,},{76, 66, 38,},{255, 255, 0,},{255, 255, 127,},{204, 204, 0,},{204, 204, 102,},{153, 153, 0,},{153, 153, 76,},{127, 127, 0,},{127, 127, 63,},{76, 76, 0,},{76, 76, 38,},{191, 255, 0,},{223, 255, 127,},{153, 204, 0,},{178, 204, 102,},{114, 153, 0,},{133, 153, 76,},{95, 127, 0,},{111, 127, 63,},{57, 76, 0,},{66, 76, 38,},{127, 255, 0,},{191, 255, 127,},{102, 204, 0,},{153, 204, 102,},{76, 153, 0,},{114, 153, 76,},{63, 127, 0,},{95, 127, 63,},{38, 76, 0,},{57, 76, 38,},{63, 255, 0,},{159, 255, 127,},{51, 204, 0,},{127, 204, 102,},{38, 153, 0,},{95, 153, 76,},{31, 127, 0,},{79, 127, 63,},{19, 76, 0,},{47, 76, 38,},{0, 255, 0,},{127, 255, 127,},{0, 204, 0,},{102, 204, 102,},{0, 153, 0,},{76, 153, 76,},{0, 127, 0,},{63, 127, 63,},{0, 76, 0,},{38, 76, 38,},{0, 255, 63,},{127, 255, 159,},{0, 204, 51,},{102, 204, 127,},{0, 153, 38,},{76, 153, 95,},{0, 127, 31,},{63, 127, 79,},{0, 76, 19,},{38, 76, 47,},{0, 255, 127,},{127, 255, 191,},{0, 204, 102,},{102, 204, 153,},{0, 153, 76,},{76, 153, 114,},{0, 127, 63,},{63, 127, 95,},{0, 76, 38,},{38, 76, 57,},{0, 255, 191,},{127, 255, 223,},{0, 204, 153,},{102, 204, 178,},{0, 153, 114,},{76, 153, 133,},{0, 127, 95,},{63, 127, 111,},{0, 76, 57,},{38, 76, 66,},{0, 255, 255,},{127, 255, 255,},{0, 204, 204,},{102, 204, 204,},{0, 153, 153,},{76, 153, 153,},{0, 127, 127,},{63, 127, 127,},{0, 76, 76,},{38, 76, 76,},{0, 191, 255,},{127, 223, 255,},{0, 153, 204,},{102, 178, 204,},{0, 114, 153,},{76, 133, 153,},{0, 95, 127,},{63, 111, 127,},{0, 57, 76,},{38, 66, 76,},{0, 127, 255,},{127, 191, 255,},{0, 102, 204,},{102, 153, 204,},{0, 76, 153,},{76, 114, 153,},{0, 63, 127,},{63, 95, 127,},{0, 38, 76,},{38, 57, 76,},{0, 63, 255,},{127, 159, 255,},{0, 51, 204,},{102, 127, 204,},{0, 38, 153,},{76, 95, 153,},{0, 31, 127,},{63, 79, 127,},{0, 19, 76,},{38, 47, 76,},{0, 0, 255,},{127, 127, 255,},{0, 0, 204,},{102, 102, 204,},{0, 0, 153,},{76, 76, 153,},{0, 0, 127,},{63, 63, 127,},{0, 0, 76,},{38, 38, 76,},{63, 0, 255,},{159, 127, 255,},{51, 0, 204,},{127, 102, 204,},{38, 0, 153,},{95, 76, 153,},{31, 0, 127,},{79, 63, 127,},{19, 0, 76,},{47, 38, 76,},{127, 0, 255,},{191, 127, 255,},{102, 0, 204,},{153, 102, 204,},{76, 0, 153,},{114, 76, 153,},{63, 0, 127,},{95, 63, 127,},{38, 0, 76,},{57, 38, 76,},{191, 0, 255,},{223, 127, 255,},{153, 0, 204,},{178, 102, 204,},{114, 0, 153,},{133, 76, 153,},{95, 0, 127,},{111, 63, 127,},{57, 0, 76,},{66, 38, 76,},{255, 0, 255,},{255, 127, 255,},{204, 0, 204,},{204, 102, 204,},{153, 0, 153,},{153, 76, 153,},{127, 0, 127,},{127, 63, 127,},{76, 0, 76,},{76, 38, 76,},{255, 0, 191,},{255, 127, 223,},{204, 0, 153,},{204, 102, 178,},{153, 0, 114,},{153, 76, 133,},{127, 0, 95,},{127, 63, 111,},{76, 0, 57,},{76, 38, 66,},{255, 0, 127,},{255, 127, 191,},{204, 0, 102,},{204, 102, 153,},{153, 0, 76,},{153, 76, 114,},{127, 0, 63,},{127, 63, 95,},{76, 0, 38,},{76, 38, 57,},{255, 0, 63,},{255, 127, 159,},{204, 0, 51,},{204, 102, 127,},{153, 0, 38,},{153, 76, 95,},{127, 0, 31,},{127, 63, 79,},{76, 0, 19,},{76, 38, 47,},{51, 51, 51,},{91, 91, 91,},{132, 132, 132,},{173, 173, 173,},{214, 214, 214,},{255, 255, 255,},};
        //colori di utility
        public static csiColor black = new csiColor(0, 0, 0);
        /// <summary>
        /// Static initialisers run in text order, so palette is filled before these constructors
        /// read it through setColorIndex and the Foreground setter. Declaring palette below them
        /// would make those reads hit a null array.
        /// </summary>
        public static csiColor red = new csiColor(255, 0, 0);
        public static csiColor green = new csiColor(0, 255, 0);
        public static csiColor blue = new csiColor(0, 0, 255);
        public static csiColor yellow = new csiColor(255, 255, 0);
        public static csiColor fucsia = new csiColor(255, 0, 255);
        public static csiColor acqua = new csiColor(0, 255, 255);
        public static csiColor white = new csiColor(255, 255, 255);
        public static csiColor orange = new csiColor(255, 128, 0);
        /// <summary>
        /// These are shared static instances. NextColor, NewColor, PreviousColor and the property
        /// setters change them in place for every caller, and getColor recognises them only by
        /// reference.
        /// </summary>
        public static csiColor byLayer = new csiColor(true, false, false);
        public static csiColor byBlock = new csiColor(false, true, false);
        public static csiColor grey = new csiColor(128, 128, 128);
        public static csiColor foreground = new csiColor(false, false, true);

        #region "Get"

        /// <summary>
        /// Holds the palette row of the colour: 6 for Foreground, -1 for ByBlock or an RGB with no
        /// matching row, and -2 for ByLayer. The setter stores the number alone and does not change
        /// the RGB bytes or the flags.
        /// </summary>
        public int ColorIndex { get => _ColorIndex; set => _ColorIndex = value; }
        public bool Foreground
        {
            get
            {
                return _Foreground;
            }
            // Whatever value is assigned, the RGB bytes are reloaded from palette row 6, so
            // clearing the flag keeps the foreground RGB. ColorIndex is not recomputed here.
            set
            {
                _Foreground = value;
                _Red = palette[6, 0];
                _Green = palette[6, 1];
                _Blue = palette[6, 2];
            }
        }
        public bool ByLayer { get => _ByLayer; set => _ByLayer = value; }
        public bool ByBlock { get => _ByBlock; set => _ByBlock = value; }
        public byte Alpha { get => _Alpha; set => _Alpha = value; }
        public byte Red { get => _Red; set => _Red = value; }
        public byte Green { get => _Green; set => _Green = value; }
        public byte Blue { get => _Blue; set => _Blue = value; }

        #endregion


        #region "Costruttori"

        public csiColor()
        {
            _Alpha = 255;
            _Red = 0;
            _Green = 0;
            _Blue = 0;
            _ByBlock = false;
            _ByLayer = false;
            _Foreground = false;
            setColorIndex();
        }

        /// <summary>
        /// Foreground is assigned through the property, so row 6's RGB replaces the zeros even when
        /// Foreground is false. As a result byLayer and byBlock carry that RGB rather than 0 0 0.
        /// </summary>
        public csiColor(bool ByLayer, bool ByBlock, bool Foreground)
        {
            _Alpha = 255;
            _Red = 0;
            _Green = 0;
            _Blue = 0;
            this.ByBlock = ByBlock;
            this.ByLayer = ByLayer;
            this.Foreground = Foreground;
            setColorIndex();
        }


        public csiColor(byte red, byte green, byte blue)
        {
            _Red = red;
            _Green = green;
            _Blue = blue;
            _ByBlock = false;
            _ByLayer = false;
            _Foreground = false;
            setColorIndex();
        }

        public csiColor(byte[] rgb)
        {
            // Expects exactly three bytes in red, green, blue order; any other length throws
            // before anything is set.
            if (!(rgb.Length == 3)) throw new System.Exception("Array must have a length of 3.");
            _Red = rgb[0];
            _Green = rgb[1];
            _Blue = rgb[2];
            setColorIndex();
        }

        /// <summary>
        /// Reads the int's bytes lowest first, as BitConverter returns them on little-endian
        /// machines, so 0x00FF8000 gives red 255, green 128, blue 0. The top byte is ignored and
        /// the flags stay false.
        /// </summary>
        public csiColor(int argb)
        {
            byte[] d = BitConverter.GetBytes(argb);
            _Red = d[2];
            _Green = d[1];
            _Blue = d[0];
            setColorIndex();
        }

        public csiColor(string text)
        {
            _Alpha = 255;
            _Red = 0;
            _Green = 0;
            _Blue = 0;
            // The keyword forms set the field directly, so unlike the Foreground property they
            // leave the RGB at 0 0 0.
            if (text.Equals("Foreground")) _Foreground = true;
            else if (text.Equals("ByLayer")) _ByLayer = true;
            else if (text.Equals("ByBlock")) _ByBlock = true;
            else
            {
                string[] rgb = text.Split(' ');
                // Fewer than three parts leaves black, and parts beyond the third are ignored. A
                // non-numeric part, a value above 255, or an empty part from two spaces in a row
                // makes Convert.ToByte throw.
                if (!(rgb.Length < 3))
                {
                    _Red = System.Convert.ToByte(rgb[0]);
                    _Green = System.Convert.ToByte(rgb[1]);
                    _Blue = System.Convert.ToByte(rgb[2]);
                }
            }
            setColorIndex();
        }
        #endregion

        /// <summary>
        /// Precedence is Foreground (6), then ByBlock (-1), then ByLayer (-2), then the RGB lookup.
        /// That lookup also returns -1 when no row matches, so -1 alone does not identify ByBlock.
        /// </summary>
        private void setColorIndex()
        {
            if (_Foreground) _ColorIndex = 6;
            else if (_ByBlock) _ColorIndex = -1;
            else if (_ByLayer) _ColorIndex = -2;
            else _ColorIndex = getIndexColorByRGB(_Red, _Green, _Blue);
        }

        /// <summary>
        /// Takes Italian colour names. An unknown name leaves the RGB unchanged, and no name
        /// touches the flags, so a Foreground or ByBlock flag that is already set still wins when
        /// the index is recomputed.
        /// </summary>
        public void setByName(string name)
        {
            if (name.Equals("Nero"))
            {
                _Red = 0;
                _Green = 0;
                _Blue = 0;
            }
            else if (name.Equals("Rosso"))
            {
                _Red = 255;
                _Green = 0;
                _Blue = 0;
            }
            else if (name.Equals("Giallo"))
            {
                _Red = 255;
                _Green = 255;
                _Blue = 0;
            }
            else if (name.Equals("Verde"))
            {
                _Red = 0;
                _Green = 255;
                _Blue = 0;
            }
            else if (name.Equals("Ciano"))
            {
                _Red = 0;
                _Green = 255;
                _Blue = 255;
            }
            else if (name.Equals("Blu"))
            {
                _Red = 0;
                _Green = 0;
                _Blue = 255;
            }
            else if (name.Equals("Magenta"))
            {
                _Red = 255;
                _Green = 0;
                _Blue = 255;
            }

            else if (name.Equals("Grigio"))
            {
                _Red = 192;
                _Green = 192;
                _Blue = 192;
            }
            else if (name.Equals("Automatico"))
            {
                _Red = 0;
                _Green = 0;
                _Blue = 0;
            }

            setColorIndex();
        }

        public csiColor NextColor()
        {
            // Advances only while the index is below 254. Both -2 and -1 become 0 through
            // Math.Max, 5 becomes 6 and sets Foreground, and ByLayer and ByBlock are cleared.
            if (ColorIndex < 254)
            {
                ColorIndex = Math.Max(ColorIndex, -1) + 1;
                Red = palette[ColorIndex, 0];
                Green = palette[ColorIndex, 1];
                Blue = palette[ColorIndex, 2];
                _Foreground = _ColorIndex == 6;
                _ByLayer = _ByBlock = false;
            }
            return this;
        }

        /// <summary>
        /// The upper bound of r.Next is exclusive, so each channel gets 0 to 254 and never 255. The
        /// index is -1 unless the bytes match a row exactly, and ByLayer and ByBlock keep their
        /// values.
        /// </summary>
        public csiColor NewColor(Random r)
        {
            // select randomly from 0 to 254
            Red = Convert.ToByte(r.Next(0, 255));
            Green = Convert.ToByte(r.Next(0, 255));
            Blue = Convert.ToByte(r.Next(0, 255));
            _ColorIndex = getIndexColorByRGB(_Red, _Green, _Blue);
            _Foreground = _ColorIndex == 6;
            return this;
        }

        public void PreviousColor()
        {
            // Stops at row 0, and an index of -1 or -2 is left unchanged. Unlike NextColor, it
            // neither returns the instance nor clears ByLayer or ByBlock.
            if (ColorIndex > 0)
            {
                ColorIndex--;
                Red = palette[ColorIndex, 0];
                Green = palette[ColorIndex, 1];
                Blue = palette[ColorIndex, 2];
                _Foreground = _ColorIndex == 6;
            }
        }

        public override string ToString()
        {
            if (_Foreground) return string.Format("Foreground");
            else if (_ByLayer) return string.Format("ByLayer");
            else if (_ByBlock) return string.Format("ByBlock");
            else return string.Format("{0} {1} {2}", _Red, _Green, _Blue);
        }

        /// <summary>
        /// Only the format r g b [n] adds a name, and only for three exact RGB values; the flags
        /// are ignored in that branch. Any other format falls back to ToString().
        /// </summary>
        public string ToString(string format)
        {
            if (format.Equals("r g b [n]"))
            {
                if (_Red == 0 && _Green == 0 && _Blue == 0) return string.Format("{0} {1} {2} [Nero]", _Red, _Green, _Blue);
                else if (_Red == 255 && _Green == 0 && _Blue == 0) return string.Format("{0} {1} {2} [Rosso]", _Red, _Green, _Blue);
                else if (_Red == 255 && _Green == 255 && _Blue == 255) return string.Format("{0} {1} {2} [Bianco]", _Red, _Green, _Blue);
                else return string.Format("{0} {1} {2}", _Red, _Green, _Blue);
            }
            else return this.ToString();
        }

        public byte[] GetRGB()
        {
            return new byte[] { _Red, _Green, _Blue };
        }

        public int GetARGB()
        {
            // Bytes are laid out as blue, green, red, 255, so on little-endian machines alpha
            // lands in the top byte whatever _Alpha holds. Red gives 0xFFFF0000, which is -65536
            // as an int.
            byte[] rgba = new byte[] { _Blue, _Green, _Red, 255 };
            return BitConverter.ToInt32(rgba, 0);
        }

        /// <summary>
        /// Both overloads compare RGB only, ignoring flags and alpha. They do not override
        /// object.Equals, so == and collections still compare references.
        /// </summary>
        public bool Equals(byte red, byte green, byte blue)
        {
            return Red == red && Green == green && Blue == blue;
        }

        public bool Equals(csiColor c)
        {
            return Red == c.Red && Green == c.Green && Blue == c.Blue;
        }

        public bool isForeground()
        {
            return _Foreground;
        }

        public bool isByLayer()
        {
            return _ByLayer;
        }

        public bool isByBlock()
        {
            return _ByBlock;
        }

        public static int getIndexColorByRGB(int red, int green, int blue)
        {
            // Scans rows 0 to 254 in order and returns the first exact match, so when several rows
            // hold the same bytes the lowest index wins. Returns -1 when nothing matches.
            for (int i = 0; i < 255; i++)
                if (palette[i, 0] == red && palette[i, 1] == green && palette[i, 2] == blue)
                    return i;
            return -1;
        }

        public static byte[] getRGBColorByPalette(int color)
        {
            // An index outside the palette yields three zero bytes instead of throwing.
            if (color < 0 || color > palette.GetLength(0) - 1) return new byte[3];
            byte red = palette[color, 0];
            byte green = palette[color, 1];
            byte blue = palette[color, 2];
              

            return new byte[] { red, green, blue };
        }

        public static System.Drawing.Color getColor(csiColor col)
        {
            // csiColor defines no == operator, so these are reference tests against the static
            // instances. A separately built 255 0 0, or any colour not listed, returns Black.
            if (col == red) return System.Drawing.Color.Red;
            else if (col == blue) return System.Drawing.Color.Blue;
            else if (col == green) return System.Drawing.Color.Green;
            else if (col == yellow) return System.Drawing.Color.Yellow;
            else if (col == acqua) return System.Drawing.Color.Aqua;
            else if (col == fucsia) return System.Drawing.Color.Fuchsia;
            else if (col == grey) return System.Drawing.Color.Gray;

            return System.Drawing.Color.Black;
        }

        public static void changeForeground(byte red, byte green, byte blue)
        {
            // Rewrites the shared row 6 for the whole process. Later Foreground assignments and
            // lookups use the new bytes, while existing instances keep the RGB they already
            // copied.
            palette[6, 0] = red; palette[6, 1] = green; palette[6, 2] = blue;
        }


    }
}
