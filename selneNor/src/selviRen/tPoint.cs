/*
 * Exposes a point3D's x and y as E and N through paired get and set method overloads.
 */
using selneNor.core;
using selneNor.math;

namespace selviRen
{
  public class tPoint : point3D //punkt trasy
  {
    public tPoint(double E, double N) : base(E, N) { }
    public tPoint(double E, double N, double quota) : base(E, N, quota) { }

    public double E() => x;
    public double N() => y;

    /// <summary>
    /// Setters write straight into the inherited x and y fields.
    /// </summary>
    public void E(double value) { x = value; }
    public void N(double value) { y = value; }
  }

}
