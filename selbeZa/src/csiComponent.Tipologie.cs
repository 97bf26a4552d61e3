/*
 * Builds a map from section name to TipoElemento out of elementi.ini in the etc folder under
 * csiTaskManager.EdsDIR. Each section becomes one element: its Solido line sets the solid, and its
 * Forma2D./Forma3D. lines add named shapes. A missing or unopenable file gives an empty map, not
 * an error.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>
        /// element kinds with their solid and their 2D/3D shapes (csiTipologia.elementi, csiStile.elementi), from EdsDIR\etc\elementi.ini:
        /// one section per element, "Solido=name", "Forma2D.name=parameters", "Forma3D.name=parameters"
        /// </summary>
        public static Dictionary<string, TipoElemento> loadTipologie()
        {
            Dictionary<string, TipoElemento> elementi = new Dictionary<string, TipoElemento>();
            string filename = csiTaskManager.EdsDIR + "\\etc\\elementi.ini";
            if (!File.Exists(filename)) return elementi;
            IniFile ini = new IniFile();
            if (!ini.open(filename)) return elementi;
            string[] sections = ini.loadSectionHeader();
            foreach (string section in sections)
            {
                TipoElemento elemento = new TipoElemento("");
                foreach (string line in ini.loadSection(section))
                {
                    int ieq = line.IndexOf('=');
                    // Lines without '=' are skipped. Keys are trimmed and matched
                    // case-sensitively, so "Forma2D.Base = 10;20" adds the shape "Base" with
                    // parameters "10;20".
                    if (ieq < 0) continue;
                    string key = line.Substring(0, ieq).Trim();
                    string value = line.Substring(ieq + 1).Trim();
                    if (key.Equals("Solido")) elemento.solidi = value;
                    else if (key.StartsWith("Forma2D.")) elemento.addForma2D(key.Substring(8), value);
                    else if (key.StartsWith("Forma3D.")) elemento.addForma3D(key.Substring(8), value);
                }
                // A repeated section name replaces the element stored earlier.
                elementi[section] = elemento;
            }
            ini.close();
            return elementi;
        }
    }
}
