/*
 * Specializes the base vertex with its own name and type code; add builds one, applies defaults,
 * copies the coordinates, then hands it to the component.
 */
namespace selbeZa {
public class csiVerticeMuro : csiVertice {
	public csiVerticeMuro( csiComponent component ) : base( component ) { }
	public csiVerticeMuro( csiComponent component, int index ) : base( component, index ) { }
	public override string objectName() { return "VerticeMuro"; }
	public override int csiType() { return 185; }

	public static csiVerticeMuro add( csiComponent component, core.point3D pt ) {
		var o = new csiVerticeMuro( component );
		o.createDataRow();
		o.setDefault();
		o.X=pt.x;
		o.Y=pt.y;
		o.Z=pt.z;
		// Registered last, once the row, defaults and coordinates are all in place.
		component.addNewObject( o );
		return o;
	}
}}
