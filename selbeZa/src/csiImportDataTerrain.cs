/*
 * Keeps import settings as public fields: a ';' separator, a '#' comment prefix and a scale of 1
 * per axis.
 */
using selbeZa;
using selbeZa.core;

namespace selbeZa
{
	public class csiImportDataTerrain : csiObject
	{
		public char separator = ';';
		public string comment = "#";
		public double scale_x = 1;
		public double scale_y = 1;
		public double scale_z = 1;

		public csiImportDataTerrain(csiComponent component) : base(component) {
		}
	}
}
