/*
 * Holds an R-by-C grid of values in one flat list addressed by 1-based row and column, and stores
 * it as text: rows, columns, then every value on its own line in row order. load reads that layout
 * back, replacing size and contents, with a caller-given factory turning each line into an
 * element; an empty file name means name + ".dat" in both.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public class GMatrix<T>
    {
        private string name;
        private int R;
        private int C;
        private List<T> data;
        public GMatrix(string name, int R, int C, T initvalue)
        {
            this.name = name;
            this.R = R;
            this.C = C;
            // Filled with R*C copies of initvalue; for a reference type every cell starts as the
            // same object.
            data = new List<T>(R * C);
            for (int i = 1; i <= R * C; i++)
                data.Add(initvalue);
        }
        public int getR() { return R; } // number of rows
        public int getC() { return C; } // number of columns
        /// <summary>
        /// Row-major and 1-based: with C = 3, cell [2,1] lands at index 0 + 1*3 = 3.
        /// </summary>
        public void set(int i, int j, T value) { data[j - 1 + (i - 1) * C] = value; } // [i,j] = value
        public T get(int i, int j) { return data[j - 1 + (i - 1) * C]; } // retrieve value at [i,j]
        public void save(string filename)
        {
            string fname = filename;
            if (fname.Equals("")) fname = name + ".dat";
            StreamWriter sw = new StreamWriter(fname, false);
            sw.WriteLine(R);
            sw.WriteLine(C);
            for (int i = 1; i <= R * C; i++)
                sw.WriteLine(data[i - 1].ToString());
            sw.Close();
        }
        public bool load(string filename, createGElem<T> factory) // factory method to create an vector element from string
        {
            string fname = filename;
            if (fname.Equals("")) fname = name + ".dat";
            // A missing file returns false and leaves the matrix as it was; the reader is closed
            // in finally even when a count or element fails to parse.
            if (!File.Exists(fname)) return false;
            StreamReader sr = new StreamReader(fname);
            try
            {
                R = Convert.ToInt32(sr.ReadLine());
                C = Convert.ToInt32(sr.ReadLine());
                data = new List<T>(R * C);

                for (int i = 1; i <= R * C; i++)
                {
                    string s = sr.ReadLine();
                    data.Add(factory(s));
                }
            }
            finally
            {
                sr.Close();
            }
            return true;

        }
    }
}
