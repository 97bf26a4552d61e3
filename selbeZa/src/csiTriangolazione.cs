/*
 * Triangulates the terrain points held in csiTerritorio.points and turns the resulting mesh into
 * topographic triangle objects. calc writes the points to punti.poly in the component's temp
 * folder, together with segment and hole counts taken from the topographic polylines. It then
 * reads the triangles back from punti.ele in the same folder. Each triangle line refers to
 * vertices by the 1-based ids written to the .poly file, so both files depend on the same point
 * order. Progress text is reported through component.executeProcessLabel as the steps advance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using selbeZa.core;

namespace selbeZa
{
    public class csiTriangolazione
    {
        /// <summary>
        /// Host component that supplies the temp path, the objects, messages and progress fields;
        /// it is set once by the constructor.
        /// </summary>
        private csiComponent component;

        public csiTriangolazione(csiComponent component)
        {
            this.component = component;
        }

        /// <summary>
        /// Returns false when there are fewer than three points or when a line of the .ele file has
        /// too few fields; otherwise returns true after adding one triangle per listed entry.
        /// </summary>
        public bool calc(string filter)
        {
            component.executeProcess = 0;
            component.executeProcessLabel = "";

            string polyFile = component.getTempPath() + "punti.poly";
            string eleFile = component.getTempPath() + "punti.ele";
            // Removes any earlier punti.ele before the new input is written, so triangles from a
            // previous run are not read back.
            File.Delete(eleFile);

            StreamWriter writer = null;
            csiObject[] pts = null;
            csiObject[] lines = null;
            csiObject[] polygons = null;
            List<point3D> points = new List<point3D>();

            component.executeProcessLabel = "Creazione punti...";

            pts = component.getObjects(csiPuntoTopografico.CSI_TYPE);
            lines = component.getObjects(611);
            polygons = component.getObjects(OTypes.POLIGONALE_TOPOGRAFICA);
            // Only these terrain points become mesh vertices, and their list order fixes the
            // vertex ids written below.
            points.AddRange(csiTerritorio.points);

            // Three points are the minimum for one triangle; with fewer, the user gets a message
            // and no file is written.
            if (points.Count < 3)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile eseguire la triangolazione");
                return false;
            }

            writer = new StreamWriter(polyFile);
            if (!Object.Equals(writer, null))
            {
                writer.WriteLine(points.Count + " 2" + " 1 0"); // vertici: nvertici, dim, attrib, boundaryMark
                // Ids start at 1, so list entry i-1 is written with id i; coordinates use four
                // decimals and the invariant culture, so the decimal separator is always a dot.
                for (int i = 1; i <= points.Count; i++)
                    writer.WriteLine(i.ToString() + " " + points[i - 1].x.ToString("0.0000", CultureInfo.InvariantCulture) + " " + points[i - 1].y.ToString("0.0000", CultureInfo.InvariantCulture)); // vertici: id xpos ypos

                // Each coordinate of a polyline adds one link, and each open polyline takes one
                // back, since an open chain of n points has n-1 edges and a closed one has n.
                // Example: a closed 4-point and an open 3-point polyline give 4 + 3 - 1 = 6, with
                // iInPoly = 1.
                int linksToCreate = 0;
                int iInPoly = 0;

                if (!Object.Equals(polygons, null))
                {
                    for (int i = 1; i <= polygons.Length; i++)
                    {
                        csiPoligonaleTopografica poly = (csiPoligonaleTopografica)polygons[i - 1];
                        // The loaded coordinates are stored on the polyline before their count is
                        // added.
                        poly.coords = poly.loadCoords(0);
                        linksToCreate += poly.coords.Length;

                        if (poly.Chiusa)
                            iInPoly++;
                        else
                            linksToCreate--; // quelli aperti non servono
                    }
                }

                // The count line is always written, with "0" when there are no links, so the
                // section stays present in the file.
                if (linksToCreate > 0)
                {
                    writer.WriteLine(linksToCreate);
                    linksToCreate = 1;
                    for (int i = 1; i <= polygons.Length; i++)
                    {
                        csiPoligonaleTopografica poly = (csiPoligonaleTopografica)polygons[i - 1];
                    }
                }
                else
                    writer.WriteLine("0");

                // The number of closed polylines fills the next section, again written as "0" when
                // there are none.
                if (iInPoly > 0)
                {
                    writer.WriteLine(iInPoly);
                    iInPoly = 1;
                    for (int i = 1; i <= polygons.Length; i++)
                    {
                        csiPoligonaleTopografica poly = (csiPoligonaleTopografica)polygons[i - 1];
                    }
                }
                else
                    writer.WriteLine("0");

                writer.Close();
            }

            component.executeProcessLabel = "Elaborazione...";

            component.executeProcessLabel = "Scrittura mesh...";
            component.executeProcessLabel = "Lettura mesh...";
            // Clears component data under 500 before the new triangles are added.
            component.clearData(500);

            StreamReader reader = new StreamReader(eleFile);
            if (!Object.Equals(reader, null))
            {
                string line = reader.ReadLine();
                // The first token of the first line is the triangle count.
                string[] values = line.Split(new char[] { ' ' });
                if (Object.Equals(values, null) || values.Length < 1)
                {
                    reader.Close();
                    return false;
                }
                int nTriangles = Convert.ToInt32(values[0]);

                for (int i = 1; i <= nTriangles; i++)
                {
                    line = reader.ReadLine();
                    // The line is split on single spaces, so fields are taken by position: 0 is
                    // the triangle number and 1 to 3 are the three vertex ids.
                    values = line.Split(new char[] { ' ' });
                    if (Object.Equals(values, null) || values.Length < 4)
                    {
                        reader.Close();
                        return false;
                    }
                    // Ids are 1-based, as written in the .poly file; subtracting 1 gives the index
                    // into points, so id 1 is points[0].
                    int index = Convert.ToInt32(values[1]) - 1;
                    int j = Convert.ToInt32(values[2]) - 1;
                    int k = Convert.ToInt32(values[3]) - 1;
                    // Each corner is a new point3D built from the list entry, and every triangle
                    // gets the StileTriangoloTopografico style.
                    csiTriangoloTopografico.add(component, new point3D(points[index]), new point3D(points[j]), new point3D(points[k]), "StileTriangoloTopografico");
                }
                reader.Close();
            }

            return true;
        }

    }//csiTriangolazione
}
