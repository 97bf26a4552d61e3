/*
 * Represents a valve link in an EPANET-based network model, building on csiEpanetLink. New valves
 * are meant to come from add, which creates the data row, applies defaults, stores the name and
 * the two nodes and registers the object with the component. The constructors alone do none of
 * this. Velocity reads a stored result variable, and getChartData maps chart modes 1 to 5 onto the simulated series that
 * getChartList names, in the same order.
 */
using System.ComponentModel;

namespace selneNor {
/**
  Public class csiEpanetValve provides a valve for EPANET.
  The valve is created by the function <a href="#add">add</a>.
  */
  public class csiEpanetValve : csiEpanetLink {
    #region "properties"
    #region B) Result
    [Category("B) Results"),
    DisplayName("Velocity"),
    Description("Velocity")
    ]
    public double Velocity
    {
      // Reads the value stored under the key "Velocity"; there is no setter, so the property only
      // reports results.
      get { return getVarD( "Velocity");}
    }
    #endregion
    #endregion
    #region "methods"
    /**
    * Constructor.
    * @param component csiComponent.
    */
    public csiEpanetValve( csiComponent component) : base( component) {}
    /**
    * Constructor.
    * @param component csiComponent.
    * @param index index.
    */
  public csiEpanetValve( csiComponent component, int index) : base( component, index) {}
    /**
    * Initialize the variables..
    */
    public override void setDefault() {
        base.setDefault();
    }
    /**
    * Initialize the variables..
    */
    public override void init() {
        base.init();
    }
    /**
    * Returns the object schema name.
    */
    public override string objectName() { return "EpanetValve"; }
    /**
    * Returns the object list name. EpanetValves is the list of the EPANET
    * valves.
    */
    public override string objectListName() { return "EpanetValves"; }
    public override int csiType() { return 1108; }
    #endregion
    #region "static functions"
    /**
    * @param component csiComponent.
    * @param Name Valve name
    * @param StartNode Start node.
    * @param EndNode End node.
    * @return csiEpanetValve
    */
    public static csiEpanetValve add( csiComponent component, string Name, string StartNode, string EndNode) {
      // The steps run in order: create the row, fill defaults, store name and nodes, then hand
      // the object to component.addNewObject, so it is registered with its row and data in place.
      csiEpanetValve theObj = new csiEpanetValve( component);
      theObj.createDataRow();
      theObj.setDefault();
      theObj.Name = Name;
      theObj.StartNode = StartNode;
      theObj.EndNode = EndNode;
      component.addNewObject( theObj);
      return theObj;
    }
    #endregion
    /**
      Get icon index of the EPANET Valve.
      @param mode mode
    */
    public override int getIcon(int mode) {
      return 299;
    }
    /**
      Get the tooltip of the object.
      @param mode csiDrawMode
     */
    public override string getTooltip( csiDrawMode mode) {
      // For a valve named V1 the tooltip reads "Valve.V1".
      string retval = "Valve."+Name;
      return retval;
    }
    /**
      Get the list of results availble for the object.
    */
    public override string[] getChartList() {
        // Position matters here: entry 0 ("Flow") corresponds to chart mode 1, and entry 4
        // ("Status") to mode 5.
        string[] r = { "Flow", "Velocity", "Headloss", "Quality","Status" };
        return r;
    }
    /**
      Get the chart data.
      @param mode csiChartMode
    */
    public override csiChartData getChartData( csiChartMode mode) {
        csiChartData ret = null;

        // Only modes 1 to 5 select a series; any other mode, such as 0 or 6, matches no branch and
        // returns null.
        if( mode.mode==1 ) ret = component.getSimulChartData( mode, this, "Flow");
        else if( mode.mode==2 ) ret = component.getSimulChartData( mode, this, "Velocity");
        else if( mode.mode==3 ) ret = component.getSimulChartData( mode, this, "Headloss");
        else if( mode.mode==4 ) ret = component.getSimulChartData( mode, this, "Quality");
        else if( mode.mode==5 ) ret = component.getSimulChartData( mode, this, "Status");

        return ret;
    }
    /**
      Copy the data from the other csiEpanetValve object.
      @param object Other csiEpanetValveobject
    */
    public override void copyFrom(csiObject csiObj) {
      base.copyFrom(csiObj);
      // The cast throws InvalidCastException when csiObj is not a csiEpanetValve.
      csiEpanetValve o = (csiEpanetValve)csiObj;
    }
  }
}
