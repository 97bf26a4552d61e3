/*
 * Turns dotted placeholder names such as Table.Field, Table.Attribute.Field, App.Name or Sum.Field
 * into text by looking them up through a csiComponent. It also evaluates simple conditions and
 * arithmetic expressions built from those names. A parser instance keeps state between calls: the
 * current type code (ot_type), a map from table name to current row, and up to two filter clauses
 * that become a text filter for Sum statistics. parse_var reads values from csiObject instances,
 * while parse_var2 reads csiDataRow rows and adds suffixes for decimals, exponent form, list
 * elements and list layout; parse_text, parse_condition and resolveExpression all use parse_var2.
 * Call order matters, because List.X, Table.Field and setCurrent change ot_type, which later
 * single-name and Sum lookups rely on.
 */
using System;

using System.Linq;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace selbeZa
{
	public class csiParser
	{
		/// <summary>
		/// Source of type codes, objects, counts and statistics; setObject and setComponent replace
		/// it, and so does the three-part path in parse_var2, which switches it to the referenced
		/// object's component for all later calls.
		/// </summary>
		private csiComponent component;
		/// <summary>
		/// Maps a table name to its current 1-based row; names missing here fall back to row 1 in
		/// parse_var and to the component's current object in parse_var2.
		/// </summary>
		private Dictionary<string, int> objects;
		/// <summary>
		/// Current type code; 0 means none is selected, and then single-part and three-part names
		/// are returned unchanged.
		/// </summary>
		private int ot_type = 0;
		/// <summary>
		/// Row of the object given to setObject; Sum and parse_var2's converter and fallback
		/// lookups read the object at this row, not the per-table row in objects.
		/// </summary>
		private int index = 0;
		/// <summary>
		/// First filter clause; an empty name means no filter, and getFilter then returns empty
		/// text.
		/// </summary>
		private string filterPropName = "";
		private string filterPropValue = "";
		/// <summary>
		/// Second clause, rendered by getFilter only when the first clause is also set.
		/// </summary>
		private string filterPropName2 = "";
		private string filterPropValue2 = "";
		/// <summary>
		/// clearFilter leaves both operators as they are; the next setFilter or andFilter call sets
		/// them again.
		/// </summary>
		private string filterOp = "=";
		private string filterOp2 = "=";
		private csiObject csiObj;

		/// <summary>
		/// Starts with an empty row map and type 0, so only App, Document and two-part names
		/// resolve until a type is selected.
		/// </summary>
		public csiParser(csiComponent component)
		{
			this.component = component;
			objects = new Dictionary<string, int>();
		}
		public csiParser(csiObject obj)
		{
			this.component = obj.component;
			objects = new Dictionary<string, int>();
			setObject(obj);
		}
		/// <summary>
		/// Takes the object's component, type and row, and registers its table name at that row,
		/// overwriting any earlier entry.
		/// </summary>
		public void setObject(csiObject obj)
		{
			component = obj.component;
			csiObj = obj;
			ot_type = obj.csiType();
			index = obj.index;
			String sTable = csiObj.objectName();
			if (!objects.ContainsKey(sTable))
				objects.Add(sTable, index);
			else objects[sTable] = index;
		}

		public void setComponent(csiComponent component)
		{
			this.component = component;
		}
		/// <summary>
		/// Returns the previous type so a caller can restore it after a temporary switch.
		/// </summary>
		public int setTypeObj(int new_ot_type)
		{
			int old = ot_type;
			ot_type = new_ot_type;
			return old;
		}
		public int getTypeObj()
		{
			return ot_type;
		}
		public void clearFilter()
		{
			filterPropName = "";
			filterPropValue = "";
			filterPropName2 = "";
			filterPropValue2 = "";
		}
		public void setFilter(string propName, string propValue)
		{
			filterOp = "=";
			filterPropName = propName;
			filterPropValue = propValue;
		}
		public void setFilterOp(string propName, string propValue, string Op)
		{
			filterOp = Op;
			filterPropName = propName;
			filterPropValue = propValue;
		}
		/// <summary>
		/// Two-character operators are tested before one-character ones so "Quota&gt;=10" is not
		/// split at '&gt;'; '=' is tested before " LIKE ". Example: "Disciplina='Cls'" gives name
		/// Disciplina, operator =, value Cls.
		/// </summary>
		public void setFilter(string filter)
		{
			string[] vars = null;

			if(filter.IndexOf(">=") != -1)
			{
				this.filterOp = ">=";
				int da = filter.IndexOf(">=");
				vars = new string[2];
				vars[0] = filter.Substring(0, da);
				vars[1] = filter.Substring(da + 2, filter.Length - da - 2);
			}
			else if(filter.IndexOf("<=") != -1)
			{
				this.filterOp = "<=";
				int a = filter.IndexOf("<=");
				vars = new string[2];
				vars[0] = filter.Substring(0, a);
				vars[1] = filter.Substring(a + 2, filter.Length - a - 2);
			}
			else if(filter.IndexOf('>') != -1)
			{
				filterOp = ">";
				vars = filter.Split('>');
			}
			else if(filter.IndexOf('<') != -1)
			{
				filterOp = "<";
				vars = filter.Split('<');
			}
			else if(filter.IndexOf('=') != -1)
			{
				filterOp = "=";
				vars = filter.Split('=');
			}
			else if(filter.IndexOf(" LIKE ") != -1)
			{
				filterOp = "LIKE";
				vars = filter.Split(new string[] { " LIKE " }, StringSplitOptions.None);
			}
			// Only a split into exactly two parts is applied, so "a=b=c" leaves name and value
			// untouched even though the operator was already set; single quotes around the value
			// are removed.
			if(vars.Length == 2)
			{
				filterPropName = vars[0];
				filterPropValue = vars[1];
				if(filterPropValue[0] == '\'' && filterPropValue[filterPropValue.Length - 1] == '\'')
					filterPropValue = vars[1].Substring(1, vars[1].Length - 2);
			}
		}
		/// <summary>
		/// Fills the first clause if it is empty; otherwise it overwrites the second, so at most
		/// two clauses are kept and a third call replaces the second.
		/// </summary>
		public void andFilter(string propName, string propValue)
		{
			if(filterPropName.Equals(""))
				setFilter(propName, propValue);
			else
			{
				filterPropName2 = propName;
				filterPropValue2 = propValue;
				filterOp2 = "=";
			}
		}
		public void andFilterOp(string propName, string propValue, string Op)
		{
			if(filterPropName.Equals(""))
				setFilterOp(propName, propValue, Op);
			else
			{
				filterPropName2 = propName;
				filterPropValue2 = propValue;
				filterOp2 = Op;
			}
		}
		/// <summary>
		/// Recognises only '=' and " LIKE "; quotes are stripped only when the value has at least
		/// two characters, and the pair is handed to andFilterOp.
		/// </summary>
		public void andFilter(string filter)
		{
			//esempio: Disciplina='Cls'
			string[] vars = null;
			string op = "=";
			if(filter.IndexOf('=')!=-1)
			{
				op = "=";
				vars = filter.Split('=');
			}
			else if(filter.IndexOf(" LIKE ")!=-1)
			{
				op = "LIKE";
				vars = filter.Split(new string[] { " LIKE " }, StringSplitOptions.None);
			}
			if(vars != null && vars.Length==2)
			{
				string val = vars[1];
				if(val.Length >= 2 && val[0] == '\'' && val[val.Length - 1] == '\'')
					val = val.Substring(1, val.Length - 2);
				andFilterOp(vars[0], val, op);
			}
		}
		public string getFilterName()
		{
			return filterPropName;
		}
		public string getFilterValue()
		{
			return filterPropValue;
		}
		public string getFilterName2()
		{
			return filterPropName2;
		}
		public string getFilterValue2()
		{
			return filterPropValue2;
		}
		/// <summary>
		/// Example: first clause Disciplina = Cls plus second clause X = 1 gives "Disciplina =
		/// 'Cls' AND X = '1'"; every value is wrapped in single quotes, even a numeric one.
		/// </summary>
		public string getFilter()
		{
			if (!filterPropName.Equals("") && !filterPropName2.Equals(""))
				return filterPropName + " " + filterOp + " '" + filterPropValue + "' AND " + filterPropName2 + " " + filterOp2 + " '" + filterPropValue2 + "'";
			else if (!filterPropName.Equals(""))
				return filterPropName + " " + filterOp + " '" + filterPropValue + "'";
			else
				return "";
		}
		/// <summary>
		/// Resolves the type from the name and stores it in ot_type as a side effect. The range
		/// 1..getDataCount is checked only for a table already in the map; a first registration is
		/// stored without a check.
		/// </summary>
		public bool setCurrent(string objName, int current)
		{
			int i = 0;
			ot_type = component.getCsiTypeByName(objName);
			if (ot_type == 0) return false;
			if (objects.TryGetValue(objName, out i))
			{
				if ( (current < 1) ||  (current > component.getDataCount(ot_type)))	
					return false; 
				else
					objects[objName] = current;
			}
			else
			{
				objects.Add(objName, current);
			}
			return true;
		}
		public string parse_var(string var)
		{
			return parse_var(var,true);
		}


		/// <summary>
		/// Names are split on '.', so one, two or three parts are handled. The local index shadows
		/// the field and stays 0 unless the three-part path sets it.
		/// </summary>
		public string parse_var(string var, bool bInit)
		{
			int index = 0;
			short decimals = -1;
			csiObject obj = null;
			csiObject exobj = null;
			String tableName, varName;
			String[] vars = var.Split('.');
			// List.X selects type X for later single-name lookups and returns empty text, so the
			// placeholder prints nothing; an unknown X leaves the text as it was.
			if ((vars.Length == 2) && (vars[0].Equals("List")))
			{
				//l'alias per ot_type č List.oggetto!!
				ot_type = component.getCsiTypeByName(vars[1]);
				if (ot_type > 0)
					return "";
				else return var;
			}
			else if ((vars.Length == 2) && (vars[0].Equals("App")))
			{
				if (vars[1].Equals("Name")) return component.AppName;
				else if (vars[1].Equals("Filename")) return component.getActiveFileName(0);
				else if (vars[1].Equals("Filename1")) return component.getActiveFileName(1);
				else return var;
			}
			else if ((vars.Length == 2) && vars[0].Equals("Document"))
			{
				if (vars[1].Equals("Author"))
					return component.DocumentAuthor;
				else
					return var;
			}
			// Sums use the type already selected and the current filter, and take stat[1] from a
			// three-entry result. When no statistics come back, execution falls through to the
			// general lookup with "Sum" treated as a table name.
			if ((vars.Length == 2) && (vars[0].Equals("Sum")))
			{
				if (ot_type > 0)
				{

					varName = vars[1];
					double[] stat;
					if (getFilter().Equals(""))
						stat = component.getStatisticData(ot_type, varName);
					else
						stat = component.getStatisticData(ot_type, varName, getFilter());
					if (stat != null)
					{
						if (stat.Length == 3)
						{
							var = stat[1].ToString();
							// The converter attribute is read from the object at the field row,
							// not from a summed row.
							obj = component.getObject(ot_type, this.index);
							String convName = obj.getConverterAttribute(varName);
							if (convName != null)
							{
								if (convName.Contains("selneNorDoubleConverter"))
									var = selneNorDoubleConverter.ConvertTo(varName, var);
							}
							return var;
						}
						else
							return var;
					} 
				}	
				else
					return var;
			}
			// Continues only for a two-part name or when a type is selected, so with type 0 a
			// three-part name is also returned unchanged.
			if (!((vars.Length == 2) || (ot_type != 0)))
				return var;
			else
			{
				// A bare field name is read from the table of the currently selected type.
				if (vars.Length == 1)
				{
					tableName = component.getObject(ot_type).objectName();
					varName = vars[0];
				}
				else if (vars.Length == 2)
				{
					tableName = vars[0];
					varName = vars[1];
					//the $ token in vars[1] is for the number of decimals
					//for example VarName$1 == 25.1
					int kw = varName.IndexOf('$');
					if (kw > -1)
					{
						// A $n suffix is parsed and stripped here, but parse_var does not use it
						// for formatting.
						Int16.TryParse(varName.Substring(kw + 1, varName.Length - kw - 1), out decimals);
						varName = varName.Substring(0, kw);
					}
					// The type taken from the table name replaces ot_type and remains selected
					// after this call.
					ot_type = component.getCsiTypeByName(tableName);
					if (ot_type == 0) return var;
				}
				else if (vars.Length == 3)
				{
					tableName = vars[0];
					String tableAttribute = vars[1];
					ot_type = component.getCsiTypeByName(tableName);
					if (ot_type == 0) return var;
					int curr = 1;
					if (!objects.TryGetValue(tableName, out curr))
						curr = 1;
					obj = component.getObject(ot_type, curr);
					if (obj == null) return var;
					exobj = (csiObject)obj.getPropertyObject(tableAttribute);
					if (exobj == null) return var;
					tableName = exobj.objectName();
					varName = vars[2];
					ot_type = component.getCsiTypeByName(tableName);
					if (ot_type == 0) return var;
					setCurrent(tableName, exobj.index);
					index = exobj.getPropertyIndex(varName);
				}
				else return var;
				// Count returns the number of rows of the type instead of a field value.
				if (varName.Equals("Count"))
				{
					var = component.getDataCount(ot_type).ToString();
					return var;
				}
				int i = 1;
				if (!objects.TryGetValue(tableName, out i))
					i = 1;
				obj = component.getObject(ot_type, i, bInit);
				if (obj == null) return var;
				try
				{
					// The value comes from a plain property if there is one; otherwise, for type
					// 208 with no property index, from the referenced object's parameter;
					// otherwise from the component's extended properties.
					Int32 y = obj.getPropertyIndex(varName);
					if (y != -1)
						var = obj.getVarS(varName);
					else if (index == -1 && ot_type == 208)
						var = ((selbeZa.csiTipologia)exobj).getParameterS(varName);
					else
					{
						var = component.getExtendedProperty(obj, varName, "");
					}

					// When the property has a known type, the value is read again: DateTime
					// through getVarS, anything else through getPropertyValue.
					if (obj.getPropertyType(varName) != null)
					{
						if (obj.getPropertyType(varName).FullName.Equals("System.DateTime"))
							var = obj.getVarS(varName);
						else
							var = obj.getPropertyValue(varName);
					}

					String convName = obj.getConverterAttribute(varName);
					if (convName != null)
					{
						if (convName.Contains("selneNorDoubleConverter"))
							var = selneNorDoubleConverter.ConvertTo(varName, var);
						else if (convName.Contains("edsBooleanConverter"))
							var = edsBooleanConverter.ConvertTo(varName, var);
					}
				}
				catch (Exception exc)
				{
					if (obj != null)
						component.addWarning("Parser(" + tableName + "." + varName + "): " + exc.Message);
					else
						component.addWarning("Parser: " + exc.Message);
				}
				return var;
			}
		}
	
		/// <summary>
		/// Same grammar as parse_var, but fields are read from csiDataRow rows and suffixes are
		/// honoured: $n decimals, $E exponent form, |n list element, and for single names
		/// $Point3D2XY and $dlist.
		/// </summary>
		public string parse_var2(string var)
		{
			int index = 0;
			String formatConversion = "";
			short decimals = -1;
			short waterLevel = -1;
			csiObject obj = null;
			csiObject exobj = null;
			csiDataRow resp = null;
			String tableName, varName;

			String[] vars = var.Split('.');
			if ((vars.Length == 2) && (vars[0].Equals("List")))
			{
				//l'alias per ot_type č List.oggetto!!
				ot_type = component.getCsiTypeByName(vars[1]);
				if (ot_type > 0)
					return "";
				else return var;
			}
			else if ((vars.Length == 2) && (vars[0].Equals("App")))
			{
				if (vars[1].Equals("Name")) return component.AppName;
				else if (vars[1].Equals("Filename")) return component.getActiveFileName(0);
				else if (vars[1].Equals("Filename1")) return component.getActiveFileName(1);
				else if (vars[1].Equals("SimulationTime"))
				{
					csiSimulazione simu = (csiSimulazione)component.getObject(component.getSimulationType(), 1);
					if (simu != null)
						return simu.DataCorrente.ToShortTimeString();
					else
						return "";

				} else return var;
			}
			else if ((vars.Length == 2) && vars[0].Equals("Document"))
			{
				if (vars[1].Equals("Author"))
					return component.DocumentAuthor;
				else
					return var;
			}
			if ((vars.Length == 2) &&  (vars[0].Equals("Sum")))
			{
				if (ot_type > 0)
				{

					varName = vars[1];
					//the $ token in vars[1] is for the number of decimals
					//for example VarName$1 == 25.1
					int kw = varName.IndexOf('$');
					if (kw > -1)
					{
						// $E is matched without regard to case and recorded as decimals 100, which
						// marks exponent format; Area$2 gives decimals 2.
						if (varName.ToUpper().EndsWith("$E"))
							decimals = 100;
						else
							Int16.TryParse(varName.Substring(kw + 1, varName.Length - kw - 1), out decimals);
						varName = varName.Substring(0, kw);
					}

					double[] stat;
					if (getFilter().Equals(""))
						stat = component.getStatisticData(ot_type, varName);
					else
						stat = component.getStatisticData(ot_type, varName, getFilter());
					if (stat != null)
					{
						if (stat.Length == 3)
						{
							var = stat[1].ToString();
							obj = component.getObject(ot_type, this.index);
							String convName = obj.getConverterAttribute(varName);
							if (convName != null)
							{
								if (convName.Contains("selneNorDoubleConverter"))
								{
									if (decimals > -1)
									{
										if (decimals == 100)
											var = stat[1].ToString("E");
										else
										{
											// Builds one zero per decimal, so decimals 2 gives the
											// format "0.00" and 25.137 becomes "25.14"; the
											// converter applies only when no decimals were
											// requested.
											String formatN = "";
											for (int ni = 1; ni <= decimals; ni++)
												formatN += "0";
											var = stat[1].ToString("0." + formatN);
										}
									}
									else
										var = selneNorDoubleConverter.ConvertTo(varName, var);
								}

							}
							return var;
						}
						else
							return var;
					}
				}
				else
					return var;
			}
			if (!((vars.Length == 2) || (ot_type != 0)))
				return var;
			else
			{
				if (vars.Length == 1)
				{
					tableName = component.getObject(ot_type).objectName();
					varName = vars[0];
					// A '|' suffix is checked only when there is no '$', so a name cannot carry
					// both; $Point3D2XY and $dlist are compared with case.
					int kw = varName.IndexOf('$');
					if (kw > -1)
					{
						//the $ token in vars[1] is for the number of decimals
						//for example VarName$1 == 25.1
						if (varName.ToUpper().EndsWith("$E"))
							decimals = 100;
						else if (varName.EndsWith("$Point3D2XY"))
							formatConversion = "Point3D2XY";
						else if (varName.EndsWith("$dlist"))
							formatConversion = "dlist";
						else
							Int16.TryParse(varName.Substring(kw + 1, varName.Length - kw - 1), out decimals);
						varName = varName.Substring(0, kw);
					}
					else
					{
						kw = varName.IndexOf('|');
						if (kw > -1)
						{
							//the | token in vars[1] is for the position in array value
							//example VarName|1 == 2  if VarName='1;2;3;'
							Int16.TryParse(varName.Substring(kw+1, varName.Length-kw - 1), out waterLevel);
							varName = varName.Substring(0, kw);
						}

					}
				}
				else if (vars.Length == 2)
				{
					tableName = vars[0];
					varName = vars[1];
					//the $ token in vars[1] is for the number of decimals
					//for example VarName$1 == 25.1
					int kw = varName.IndexOf('$');
					if (kw > -1)
					{
						if (varName.ToUpper().EndsWith("$E"))
							decimals = 100;
						else
							Int16.TryParse(varName.Substring(kw + 1, varName.Length - kw - 1), out decimals);
						varName = varName.Substring(0, kw);
					}
					else
					{
						kw = varName.IndexOf('|');
						if (kw > -1)
						{
							Int16.TryParse(varName.Substring(kw + 1, varName.Length - kw - 1), out waterLevel);
							varName = varName.Substring(0, kw);
						}

					}

					ot_type = component.getCsiTypeByName(tableName);
					if (ot_type == 0)
						return var;
				}
				else if (vars.Length == 3)
				{
					tableName = vars[0];
					String tableAttribute = vars[1];
					ot_type = component.getCsiTypeByName(tableName);
					if (ot_type == 0) return var;
					int curr = 1;
					if (!objects.TryGetValue(tableName, out curr))
						curr = 1;
					obj = component.getObject(ot_type, curr);
					if (obj == null) return var;
					exobj = (csiObject)obj.getPropertyObject(tableAttribute);
					if (exobj == null) return var;
					// From here on the parser uses the referenced object's component, also in
					// later calls.
					component = exobj.component;
					tableName = exobj.objectName();
					varName = vars[2];
					//the $ token in vars[1] is for the number of decimals
					//for example VarName$1 == 25.1
					int kw = varName.IndexOf('$');
					if (kw > -1)
					{
						if (varName.ToUpper().EndsWith("$E"))
							decimals = 100;
						else
							Int16.TryParse(varName.Substring(kw + 1, varName.Length - kw - 1), out decimals);
						varName = varName.Substring(0, kw);
					}
					else
					{
						kw = varName.IndexOf('|');
                        if (kw > -1)
                        {
							Int16.TryParse(varName.Substring(kw + 1, varName.Length - kw - 1), out waterLevel);
							varName = varName.Substring(0, kw);
                        } 
							
					}
					ot_type = component.getCsiTypeByName(tableName);
					if (ot_type == 0) return var;
					setCurrent(tableName, exobj.index);
					index = exobj.getPropertyIndex(varName);
				}
				else return var;
				if (varName.Equals("Count"))
				{
					var = component.getDataCount(ot_type).ToString();
					return var;
				}
				// A row of 0 means the type has no current object, and the placeholder becomes
				// empty text.
				int i = 1;
				if (!objects.TryGetValue(tableName, out i))
					i = component.getCurrentObject(ot_type);
				if (i == 0) return "";

				// If fetching the row throws, the original text is returned without a warning.
				try
				{
					resp = component.getCsiDataRow(ot_type, i);
				}
				catch (Exception exc)
				{
					return var;
				}

				if (resp == null) return var;
				try
				{
					if (decimals > -1)
					{
						if (decimals == 100)
							var = resp.getD(varName).ToString("E");
						else
						{
							String format = "";
							for (int ni = 1; ni <= decimals; ni++)
								format += "0";
							var = resp.getD(varName).ToString("0." + format);
						}
					}
					else
					{
						csiObject objEx = null;
						// Type 208 with no plain property index reads the parameter of the object
						// reached through the attribute.
						if (index == -1 && ot_type == 208) //TIPOLOGIA
							var = ((selbeZa.csiTipologia)exobj).getParameterS(varName);
						else
						{
							// If the row has no such field, the object at the field row is tried:
							// first its alternate property object, then, for type 208, the
							// parameter of the object at row i.
							try
							{
								var = resp.getS(varName);
							}
							catch
							{
								obj = component.getObject(ot_type, this.index,false);
								if (obj != null)
								{
									objEx = obj.getAlternateObjectProperties();
									if(objEx != null)
									{
										var = objEx.getVarS(varName);
										obj = objEx;
									}
									else if (ot_type == 208)
                                    {
										obj = component.getObject(ot_type, i, false);
										if(obj != null)
											var = ((selbeZa.csiTipologia)obj).getParameterS(varName);
                                    }

								}
							}
						}
						// Converter attributes come from the alternate object when one supplied
						// the value, otherwise from the object at the field row; if that object is
						// missing, the raw value is returned.
						if (objEx == null)
							obj = component.getObject(ot_type, this.index,false);
						if (obj == null)
							return var;
						String convName = obj.getConverterAttribute(varName);
                        if (convName != null)
                        {
							if (convName.Contains("selneNorDoubleConverter"))
								var = selneNorDoubleConverter.ConvertTo(varName, var);
							else if (convName.Contains("edsBooleanConverter"))
								var = edsBooleanConverter.ConvertTo(varName, var);
							else if (convName.Contains("DateTimeConverter"))
							{
								// The fixed date literal compared here is blanked so that an unset
								// date prints as empty text.
								if(var.Equals("01/01/0001"))
									var = "";
							}

						}

						// Example: value "1;2;3;" with |2 splits on ':', ';' or ',' and yields
						// "2"; a position past the end leaves the whole value.
						if (waterLevel > -1)
                        {
							//CaricoFiamma = 384.70037424074348;1;2347.894281293923;0

							String[] wls = var.Split(new char[]{ ':', ';', ',' });
							if (wls != null)
						    {
								if (waterLevel <= wls.Length)
									var = wls[waterLevel - 1];
						    }

						}


					}
				}
				catch (Exception exc)
				{
					if (resp != null)
						component.addWarning("Parser(" + tableName + "." + varName + "): " + exc.Message);
					else
						component.addWarning("Parser: " + exc.Message);
				}
				// CRLF pairs are reduced to CR, the same line break trasformStr emits.
				var = var.Replace("\r\n", "\r");

				if (!formatConversion.Equals(""))
					var = trasformStr(var, formatConversion);

				return var;
			}
		}

		/// <summary>
		/// Finds every {name} made of word characters, '.', '$' or '|' and replaces it with
		/// parse_var2 of the inner text. Matches are handled left to right, so an earlier {List.X}
		/// selects the type used by later bare names. Replace swaps every copy of the placeholder
		/// at once.
		/// </summary>
		public string parse_text(string text)
		{
			String partial = text ;
			String ext = @"\{[\w|\.|\$]*\}";
			Regex re = new Regex(ext);
			MatchCollection mc = re.Matches(partial);
			for (int j = 1; j <= mc.Count; j++)
			{
				String res = mc[j - 1].Value;
				partial = partial.Replace(res, parse_var2(res.Substring(1, res.Length - 2)));
			}
			return partial;
		}

		/// <summary>
		/// Point3D2XY reads x,y,z triples and emits numbered lines with x and y, dropping z:
		/// "1,2,3;4,5,6" gives "1:\t1\t2\r2:\t4\t5\r". A count that is not a multiple of three
		/// returns the value unchanged. dlist puts each element on its own line.
		/// </summary>
		public string trasformStr(string value, string trasform)
		{
			String result = value;

			if(trasform.Equals("Point3D2XY"))
			{
				char[] delimiterChars = { ',', ';' };
				String[] vars = value.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
				if (vars == null || vars.Length < 3 || (vars.Length % 3) > 0)
					return result;
				result = "";
				for (int i = 1; i <= vars.Length;  i+=3)
					result += (i/3+1).ToString() + ":\t" + vars[i - 1] + "\t" + vars[i] + "\r";
			}
			else if (trasform.Equals("dlist"))
			{
				char[] delimiterChars = { ',', ';' };
				String[] vars = value.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
				if (vars == null || vars.Length == 0)
					return result;
				result = "";
				for (int i = 1; i <= vars.Length; i++)
					result += vars[i-1]  + "\r";
			}
			return result;
		}
		/// <summary>
		/// Supports only Table.index=value, which moves that table's current row through
		/// setCurrent; Convert.ToInt16 throws on non-numeric text.
		/// </summary>
		public bool parse_assignment(string var, string value)
		{
			String[] vars = var.Split('.');
			if (vars.Length != 2)
				return false;
			String tableName = vars[0];
			String varName = vars[1];
			int ot_type = component.getCsiTypeByName(tableName);
			if (ot_type == 0)
				return false;
			if (varName.Equals("index"))
				return setCurrent(tableName, Convert.ToInt16(value));
			else
				return false;

		}
		/// <summary>
		/// Handles exactly one AND or one OR, with AND tried first; both sides are always
		/// evaluated, and text with more parts falls through to parse_condition as a whole.
		/// </summary>
		public bool parse_conditionComplex(string condition)
		{
			String[] oper = condition.Split(new string[] {" AND "}, StringSplitOptions.RemoveEmptyEntries);
			if (oper != null && oper.Length == 2)
			{
				bool oper1 = parse_condition(oper[0]);
				bool oper2 = parse_condition(oper[1]);
				return oper1 && oper2;
			}
			oper = condition.Split(new string[] { " OR " }, StringSplitOptions.RemoveEmptyEntries);
			if (oper != null && oper.Length == 2)
			{
				bool oper1 = parse_condition(oper[0]);
				bool oper2 = parse_condition(oper[1]);
				return oper1 || oper2;
			}
			return parse_condition(condition);
		}
		/// <summary>
		/// Operators are searched in list order, and the first one found past position 0 wins, so
		/// "&gt;=" beats "&gt;" and "==" beats "=". Only the left side is resolved with parse_var2;
		/// the right side is compared as literal text with its quotes trimmed.
		/// </summary>
		public bool parse_condition(string condition)
		{
			int op_type = 0;
			int op_index = 0;
			int i;
			char[] doubleqchars = { '\'', '"'};
			string[] ops = new string[]{">=","<=","<>", "==", "=", ">", "<"};
			for (i = 1; i <= 7; i++)
			{
				op_index = condition.IndexOf(ops[i - 1]);
				if (op_index > 0)
				{
					op_type = i;
					break;
				}
			}
			String var1 = condition;
			if (op_index > 0)
				var1 = condition.Substring(0, op_index);
			String var2 = "";
			if(op_type == 5 || op_type == 6 || op_type == 7 )
			    var2 = condition.Substring(op_index + 1, condition.Length - op_index - 1);
			else if (op_index > 0)
				var2 = condition.Substring(op_index + 2, condition.Length - op_index-2);
			if (op_index > 0)
				var2= var2.Trim(doubleqchars);
			String var1v = parse_var2(var1);
			try
			{
				switch (op_type)
				{
					case 0:
						// With no operator the value counts as true for SI or TRUE in any case, or
						// for an integer above 0; any conversion error makes the condition false.
						if (var1v.ToUpper().Equals("SI") || var1v.ToUpper().Equals("TRUE") || Convert.ToInt16(var1v) > 0)
							return true;
						break;
					case 1:
						break;
					case 2:
						break;
					case 3:
						if (!var1v.Equals(var2))
							return true;
						break;
					case 4:
						if (var1v.Equals(var2))
							return true;
						break;
					case 5:
						if (var1v.Equals(var2))
							return true;
						break;
					case 6:
						// Example: "Room.Area>20" gives type 6 and compares the resolved area with
						// 20 as numbers.
						if (Convert.ToDouble(var1v) > Convert.ToDouble(var2))
							return true;
						break;
					case 7:
						if (Convert.ToDouble(var1v) < Convert.ToDouble(var2))
							return true;
						break;
					default:
						break;
				}
			}
			catch
			{
				return false;
			}
			return false;
		}
		/// <summary>
		/// Each static helper builds a fresh parser, so no type or row is selected and only
		/// two-part, App, Document and List names resolve.
		/// </summary>
		static public String resolve(csiComponent component, String var)
		{

			csiParser parser = new csiParser(component);
			return parser.parse_var(var);
		}
		static public double resolveD(csiComponent component, String var)
		{
			csiParser parser = new csiParser(component);
			return Convert.ToDouble(parser.parse_var(var));
		}
		static public int resolveI(csiComponent component, String var)
		{
			csiParser parser = new csiParser(component);
			return Convert.ToInt32(parser.parse_var(var));
		}
		/// <summary>
		/// Only the exact text "Si" counts as true.
		/// </summary>
		static public bool resolveB(csiComponent component, String var)
		{
			csiParser parser = new csiParser(component);
			String name = parser.parse_var(var);
			if (name.Equals("Si"))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Positions the parser on the element, which also selects its type for bare names. Every
		/// token that ExtStrings.isTokenVar accepts is replaced by its value, and the result goes
		/// to Evaluator.Evaluate; on failure a warning is added and 0 is returned.
		/// </summary>
		static public double resolveExpression(csiComponent component, csiObject element, String expression)
		{
			double result = 0;
			csiParser parser = new csiParser(component);
			parser.setCurrent(element.objectName(), element.index);
			String[] espl = expression.Split(' ', '(', ')', '+', '-', '*', '/');
			if (espl == null)
				return result;
			for (int i = 1; i <= espl.Length; i++)
				if (ExtStrings.isTokenVar(espl[i - 1]))
				{
					String varRes = parser.parse_var2(espl[i-1]);
					// The lookarounds replace a token only where it stands between operators,
					// spaces, parentheses or the ends, so A.b is not replaced inside A.bc.
					// Example: Area 25 turns "Area*2" into "25*2", which evaluates to 50.
					expression = Regex.Replace(expression, @"(?<![^ ()+\-*/])" + Regex.Escape(espl[i - 1]) + @"(?![^ ()+\-*/])", m => varRes);
				}
			try
			{
				result = Evaluator.Evaluate(expression);
			}
			catch (Exception exc)
			{
				component.addWarning("Parser(" + expression + "): " + exc.Message);
			}

			return result;
		}

	}
}
