/*
 * Orders csiProduct objects by one variable, read as a string ('S'), a double ('D') or an int
 * ('I').
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace selbeZa
{
public class csiProductComparer : IComparer<csiProduct> {
  public	string varname;
  public char	type;
  public csiProductComparer(string varname,char type)
  {
    this.varname=varname;
    this.type=type;
  }
  #region IComparer<csiProduct> Members

  public int Compare(csiProduct x, csiProduct y)
  {
    // Any other type code throws on the first comparison, so a sort fails immediately instead of
    // returning a partial order.
    if(type=='S')
    return x.getVarS(varname).CompareTo(y.getVarS(varname));
    else if(type=='D')
    return (x.getVarD(varname)).CompareTo(y.getVarD(varname));
    else if(type=='I')
    return (x.getVarI(varname)).CompareTo(y.getVarI(varname));
    else
          throw new Exception("ordinamento non valido!");
  }

  #endregion
}

}
