/*
 * Finds extension classes by reflection in this assembly and in DLLs in the application folder
 * whose names end in ".Scripting.Extensions.dll". It creates an instance of each concrete one and
 * catalogues its public properties and methods as members. Run evaluates a parsed script
 * expression. Its class name either names a query variable (leading '_') or an extension class,
 * and each member token is invoked with arguments resolved from query variables. Each call's
 * result becomes the target of the next call. GetExtensionsInfo and GetExtensionsAsHtml render the
 * catalogue as a DataSet and an HTML reference page. AssignValue walks a dotted path from a query
 * variable to set a value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Util;

using NQuery.Runtime;
using NQuery.Symbols;
using Cymevio.Scripting.NQueryIntellisense;
using System.Dynamic;
using Microsoft.CSharp.RuntimeBinder;

namespace Cymevio.Scripting.Extensions
{
    public class ExtensionManager
    {
        /// <summary>
        /// DeclaredOnly keeps inherited members such as ToString or GetHashCode out of the
        /// catalogue, while both static and instance public members are taken.
        /// </summary>
        const BindingFlags _BindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly;
        private bool isLoaded = false;
        public IProjectService projectService;
        public IOutputService OutputService;

        /// <summary>
        /// Filled together with _ExtensionBindings at the end of AddExtension, so both lists hold
        /// one entry per successfully catalogued class, in load order.
        /// </summary>
        private readonly List<ExtensionClass> _Extensions = new List<ExtensionClass>();
        public List<Binding> _ExtensionBindings = new List<Binding>();

        /// <summary>
        /// Extension instances created through this constructor receive null project and output
        /// services.
        /// </summary>
        public ExtensionManager() : this(null, null) { }

        public ExtensionManager(IProjectService projectService, IOutputService outputService)
        {
            this.projectService = projectService;
            OutputService = outputService;

            // Loading here sets isLoaded, so the LoadExtensions call at the start of Run returns
            // at once as long as at least one class was found.
            LoadExtensions();
        }

        public void LoadExtensions()
        {
            // Both conditions are needed to skip work: if a previous scan found no classes, every
            // call scans the folder and loads the assemblies again.
            if (isLoaded && _Extensions.Count > 0)
            {
                return;
            }

            isLoaded = true;

            //first load the current assembly
            Assembly ass = typeof(ExtensionManager).Assembly;

            // The own assembly is scanned first, and the loop below skips a file whose path equals
            // its location so that it is not scanned twice; the comparison is an exact,
            // case-sensitive string match.
            LoadExtensions(ass);

            //load all assemblies in the current directory
            string[] fileList = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.Scripting.Extensions.dll");

            foreach (var item in fileList)
            {
                if (item.Equals(ass.Location))
                {
                    continue;
                }


                // This load is outside any try block, so a file that cannot be loaded makes the
                // exception propagate to the caller, including out of the constructor.
                Assembly assembly = Assembly.LoadFile(item);
                LoadExtensions(assembly);
            }
        }


        public void LoadExtensions(Assembly ass)
        {
            try
            {
                // GetTypes can throw when some types of the assembly cannot be loaded; the catch
                // below then drops every type of that assembly without any message.
                foreach (Type type in ass.GetTypes())
                {
                    //<< do only type which name ends with 'Extension'
                    if (type.IsInterface)
                    {
                        continue;
                    }

                    // Any non-interface type qualifies by name alone, with a case-insensitive
                    // suffix test, so abstract classes, structs and enums named like
                    // "FooExtension" also reach AddExtension.
                    if (!type.Name.EndsWith("Extension", StringComparison.OrdinalIgnoreCase))continue;

                    AddExtension(type, string.Empty);
                }
            }
            catch (Exception ex)
            {
            }
        }


        public void AddExtension(Type type, string name)
        {
            try
            {
                ExtensionClass extensionClass = new ExtensionClass();
                extensionClass.Type = type;
                // The catalogue name is the type name up to the first case-insensitive
                // "Extension", e.g. "MathExtension" becomes "Math"; this is the name scripts use
                // as the class name in Run.
                extensionClass.Name = StringUtil.Substring(type.Name, 0, type.Name.IndexOf("Extension", StringComparison.OrdinalIgnoreCase)); ;



                // Abstract types keep a null Instance, so only static members of them can be
                // invoked. CreateInstance needs a public parameterless constructor; if it throws,
                // the catch below skips the whole type. A type not derived from BaseExtension also
                // ends up with a null Instance.
                if (!type.IsAbstract)
                {
                    extensionClass.Instance = Activator.CreateInstance(type) as BaseExtension;


                    if (extensionClass.Instance != null)
                    {
                        extensionClass.Instance.ProjectService = projectService;
                        extensionClass.Instance.OutputService = OutputService;


                    }
                }


                // Only the first ExtensionInfoAttribute declared directly on the type is kept;
                // passing false ignores attributes inherited from base classes.
                var ats = type.GetCustomAttributes(typeof(ExtensionInfoAttribute), false);
                foreach (ExtensionInfoAttribute attribute in ats)
                {
                    extensionClass.ExtensionInfo = attribute;
                    break;
                }

                extensionClass.Types.Add(type);
                // A BaseExtensionAttribute with a BaseType makes that type's declared members part
                // of the same catalogue entry, listed under the same class name.
                ats = type.GetCustomAttributes(typeof(BaseExtensionAttribute), false);
                foreach (BaseExtensionAttribute attribute in ats)
                {
                    extensionClass.BaseExtension = attribute;



                    if (attribute.BaseType != null)
                    {

                        extensionClass.Types.Add(attribute.BaseType);
                    }


                    break;
                }

                foreach (Type eType in extensionClass.Types)
                {
                    GetTypeExtensions(extensionClass, extensionClass.Name, eType);
                }


                // The binding and the class are added only after every earlier step succeeded, so
                // a failure leaves the type out of both lists.
                ExtensionBinding m = new ExtensionBinding(extensionClass.Name, null, null, false);

                _ExtensionBindings.Add(m);
                _Extensions.Add(extensionClass);
              
            }
            catch (Exception ex)
            {

            }
        }



        /// <summary>
        /// Each member is named by its dotted path, e.g. "Math.Pi". A property marked with
        /// ExtensionAttribute is walked recursively with its own path as the new prefix, so its
        /// type's members appear as "Math.Consts.Pi". Those nested members still carry the
        /// top-level class Instance.
        /// </summary>
        private static void GetTypeExtensions(ExtensionClass extClass, string parentName, Type extType)
        {
            foreach (PropertyInfo pro in extType.GetProperties(_BindingFlags))
            {
                AddExtension(extClass, extType, parentName + "." + pro.Name,
                                                    pro,
                                                    (MethodInfo)null,
                                                    pro,
                                                    pro.PropertyType);
                // The property type is walked once per ExtensionAttribute found on the property.
                foreach (var item in pro.GetCustomAttributes(typeof(ExtensionAttribute), false))
                {
                    ExtensionAttribute attribute = (ExtensionAttribute)item;
                    GetTypeExtensions(extClass, parentName + "." + pro.Name, pro.PropertyType);


                }
            }


            foreach (MethodInfo mi in extType.GetMethods(_BindingFlags))
            {

                // Special names cover property accessors such as get_Pi, which are already
                // catalogued as properties above, as well as operators and event accessors.
                if (mi.IsSpecialName)
                {
                    continue;
                }

                AddExtension(extClass, extType, parentName + "." + mi.Name,
                                                    mi,
                                                    mi,
                                                    (PropertyInfo)null,
                                                    mi.ReturnType);
            }


        }

        /// <summary>
        /// The parentName argument already holds the full dotted path including the member's own
        /// name. The MemberTypes name, "Property" or "Method", is stored as text and compared by
        /// GetExtensionsInfo.
        /// </summary>
        private static void AddExtension(ExtensionClass extClass,
                                            Type extClassType,
                                            string parentName,
                                            MemberInfo member,
                                            MethodInfo method,
                                            PropertyInfo pro,
                                            Type returnType)
        {
            string name = member.Name;
            string ut = member.MemberType.ToString();

            ExtensionMember m = new ExtensionMember(extClassType);
            m.MethodInfo = method;
            m.PropertyInfo = pro;
            m.Name = name;
            m.ParentName = parentName;
            m.ReturnType = returnType;
            m.MemberType = ut;
            m.Instance = extClass.Instance;

            if (method != null)
            {
                foreach (ParameterInfo p in method.GetParameters())
                {
                    // Only the part after the last '.' of the type's full name is kept, e.g.
                    // "System.Int32 count" becomes "Int32 count, ".
                    m.ParamtersAsStr += p.ParameterType.ToString().Substring(p.ParameterType.ToString().LastIndexOf('.') + 1) + " " + p.Name + ", ";

                }

                // Invoke matches a script call to this member by comparing the length of this
                // array with the argument count.
                m.Parameters = method.GetParameters();
            }

            if (m.ParamtersAsStr.Length > 0)
            {
                // Drops the trailing ", ", e.g. "Int32 a, String b, " becomes "Int32 a, String b".
                m.ParamtersAsStr = m.ParamtersAsStr.Substring(0, m.ParamtersAsStr.Length - 2);
            }

            extClass.Members.Add(m);
        }



        /// <summary>
        /// Returns the live list, so changes made by the caller affect later lookups in Run.
        /// </summary>
        internal List<ExtensionClass> GetExtensions()
        {
            return _Extensions;
        }

        /// <summary>
        /// Builds two tables: one row per class and one row per member. They are joined by ExtId,
        /// numbered from 1 in load order.
        /// </summary>
        public DataSet GetExtensionsInfo()
        {
            DataSet ds = new DataSet("ExtensionsSet");

            DataTable exts = new DataTable("Extensions");
            ds.Tables.Add(exts);

            exts.Columns.Add("ExtId", typeof(int));
            exts.Columns.Add("Class");
            exts.Columns.Add("Category");
            exts.Columns.Add("Description");

            DataTable mets = new DataTable("Methods");
            ds.Tables.Add(mets);
            mets.Columns.Add("Name");
            mets.Columns.Add("Member Type");
            mets.Columns.Add("Return Type");
            mets.Columns.Add("Parameters");
            mets.Columns.Add("Example");
            mets.Columns.Add("ExtId", typeof(int));


            DataRelation ops_reln;
            // The last argument, false, creates the relation without a foreign-key constraint, so
            // the relation is used only for navigation.
            ops_reln = ds.Relations.Add("method_class", exts.Columns["ExtId"], mets.Columns["ExtId"], false);




            int extId = 1;
            foreach (ExtensionClass extensionClass in _Extensions)
            {
                DataRow dr = exts.NewRow();
                dr["ExtId"] = extId;
                dr["Class"] = extensionClass.Name;

                if (extensionClass.ExtensionInfo != null)
                {
                    dr["Category"] = extensionClass.ExtensionInfo.Category;
                    dr["Description"] = extensionClass.ExtensionInfo.Description;
                }
                else
                {
                    // Classes without ExtensionInfoAttribute are grouped under "Other", and their
                    // Description stays DBNull.
                    dr["Category"] = "Other";
                }
                exts.Rows.Add(dr);


                foreach (ExtensionMember member in extensionClass.Members)
                {
                    DataRow dro = mets.NewRow();
                    // The member row is linked and added before its values are filled;
                    // SetParentRow already fills ExtId through the relation, and the later
                    // assignment writes the same number.
                    dro.SetParentRow(dr, ops_reln);
                    mets.Rows.Add(dro);

                    dro["Name"] = member.Name;
                    dro["Member Type"] = member.MemberType;
                    // A void return is shown as an empty cell, and any other return type by its
                    // full name.
                    dro["Return Type"] = member.ReturnType.Name != "Void" ? member.ReturnType.FullName : "";
                    dro["Parameters"] = member.ParamtersAsStr;

                    if (member.MemberType == "Method")
                    {
                        // ParentName holds the full path, so a method Add(int a, int b) of
                        // MathExtension yields "ext.Math.Add(Int32 a, Int32 b)".
                        dro["Example"] = string.Format("ext.{0}({1})", member.ParentName, member.ParamtersAsStr);
                    }
                    else
                    {
                        dro["Example"] = string.Format("ext.{0}", member.ParentName);
                    }

                    dro["ExtId"] = extId;
                }
                extId += 1;
            }
            return ds;
        }

        /// <summary>
        /// The category index must come first in the page but is known only after every class is
        /// visited, so the per-class sections are collected in a separate builder and appended
        /// after the index.
        /// </summary>
        public string GetExtensionsAsHtml()
        {
            DataSet ds = GetExtensionsInfo();

            StringBuilder sb = new StringBuilder();
            StringBuilder sbMethods = new StringBuilder();


            sb.Append("<html>");

            sb.Append("<body>");
            sb.Append("<h1>Currently Available Extensions</h1>");

            DataTable exts = ds.Tables["Extensions"];
            DataTable mets = ds.Tables["Methods"];
            // The DataSet built above has a single relation, method_class, so index 0 selects it.
            DataRelation rn = ds.Relations[0];


            Dictionary<string, string> dicCategories = new Dictionary<string, string>();

            foreach (DataRow dr in exts.Rows)
            {
                string cName = dr["Class"].ToString();
                string cCategory = dr["Category"].ToString();
                string cGlinks = "";
                string ctoLink = "<a href='#" + cName + "'>" + cName + "</a>";

                // Classes of the same category are joined into one cell, separated by two
                // non-breaking spaces, and each link points to its class anchor below.
                if (dicCategories.TryGetValue(cCategory, out cGlinks))
                {
                    dicCategories[cCategory] = cGlinks + "&nbsp;&nbsp;" + ctoLink;
                }
                else
                {
                    dicCategories.Add(cCategory, ctoLink);
                }




                sbMethods.Append("<h2><a name='" + cName + "'>" + cName + "</a></h2>");
                // A missing description is DBNull, whose ToString gives an empty string.
                sbMethods.Append(dr["Description"]?.ToString() ?? "");

                sbMethods.Append("<table border='1px' cellpadding='5' cellspacing='0' width='100%' ");
                sbMethods.Append("style='border: solid 1px Silver; font-size: x-small;'>");
                sbMethods.Append("<tr border='1px'>");


                // Columns.Count - 1 leaves out ExtId, which is the last column added to the
                // Methods table.
                for (int c = 0; c < mets.Columns.Count - 1; c++)
                {
                    string cDisplay = mets.Columns[c].ColumnName;
                    sbMethods.Append("<td><b>" + cDisplay + "</b></td>");
                }

                sbMethods.Append("</tr>");



                var datarows = dr.GetChildRows(rn);

                for (int il = 0; il < datarows.Length; il++)
                {
                    sbMethods.Append("<tr>");

                    for (int c = 0; c < mets.Columns.Count - 1; c++)
                    {
                        string val = datarows[il][c].ToString();
                        // Empty cells get a non-breaking space so the table still draws their
                        // border.
                        if (val == string.Empty)
                        {
                            val = "&nbsp;";
                        }
                        sbMethods.Append("<td align='left' valign='top'>" + val + "</td>");
                    }

                    sbMethods.Append("</tr>");
                }



                sbMethods.Append("</table>");
            }

            sb.Append("<table border='1px' cellpadding='5' cellspacing='0' width='100%' ");
            sb.Append("style='border: solid 1px Silver; font-size: x-small;'>");
            sb.Append("<tr border='1px'>");


            sb.Append("<th>Category</th>");
            sb.Append("<th>Extensions</th>");
            sb.Append("</tr>");

            foreach (var item in dicCategories.Keys)
            {
                sb.Append("<tr border='1px'>");
                sb.Append("<td>" + item + "</td>");
                sb.Append("<td>" + dicCategories[item] + "</td>");
                sb.Append("</tr>");
            }

            sb.Append("</table>");


            sb.Append(sbMethods);

            sb.Append("</body>");


            sb.Append("</html>");


            return sb.ToString();
        }



        public object[] GetParameterValues(string exp, List<BaseQueryInfo> queryList)
        {

            ExpressionData gg = new ExpressionData();

            // The raw expression text is parsed into a single member token first, and then its
            // arguments are resolved by the overload below.
            ExpressionToken mi = gg.ParseMethod(exp);

            return GetParameterValues(mi, queryList);
        }


        public object[] GetParameterValues(ExpressionToken mi, List<BaseQueryInfo> queryList)
        {

            // Replacements are gathered here and applied after the loop, because assigning into
            // ArgsVariables while enumerating its Keys would break the enumeration.
            Dictionary<string, object> dicChanged = new Dictionary<string, object>();

            foreach (var item in mi.ArgsVariables.Keys)
            {
                bool findok = true;

                // Only keys beginning with '_' or '@' are variable references. They match a query
                // by Name or VariableName, ignoring case, and the first match wins. Other keys
                // keep the values the parser gave them. An empty key would throw here.
                if (item[0] == '_' || item[0] == '@')
                {
                    findok = false;
                    foreach (BaseQueryInfo query in queryList)
                    {
                        if (query.Name.Equals(item, StringComparison.OrdinalIgnoreCase)
                             || query.VariableName.Equals(item, StringComparison.OrdinalIgnoreCase))
                        {
                            dicChanged.Add(item, query.Value);
                            findok = true;
                            break;
                        }
                    }
                }

                if (!findok)
                {
                    // An unmatched variable aborts the whole evaluation with an exception rather
                    // than through the error outputs used by Run.
                    throw new Exception("Could not find the variable:" + item);
                }
            }

            foreach (var item in dicChanged.Keys)
            {
                mi.ArgsVariables[item] = dicChanged[item];
            }

            // The argument array follows the enumeration order of ArgsVariables.Values, and Invoke
            // passes it unchanged to the chosen member.
            object[] vals = new object[mi.ArgsVariables.Values.Count];
            mi.ArgsVariables.Values.CopyTo(vals, 0);


            return vals;
        }

        public BaseQueryInfo GetQueryInfo(string exp, List<BaseQueryInfo> queryList)
        {
            foreach (BaseQueryInfo query in queryList)
            {
                // Unlike GetParameterValues, only VariableName is compared here, not Name.
                if (query.VariableName.Equals(exp, StringComparison.OrdinalIgnoreCase))
                {
                    return query;
                }
            }


            throw new Exception("could not find the variable:" + exp);
        }


        public void AssignValue(string assignment, object value, List<BaseQueryInfo> queryList, out bool error, out string errmsg)
        {
            error = false;
            errmsg = string.Empty;

            // Example "_order.Customer.Name": "_order" names the query variable, "Customer" is
            // read as a step, and "Name" receives the value. A path with a single segment runs no
            // loop and assigns nothing.
            string[] assigns = assignment.Split('.');

            // A missing variable throws from GetQueryInfo, while a missing property is reported
            // through error and errmsg.
            BaseQueryInfo info = GetQueryInfo(assigns[0], queryList);
            int i = 1;
            object val = info.Value;

            for (; i < assigns.Length; i++)
            {
                // A null value in the middle of the path ends the walk silently: nothing is
                // assigned and error stays false.
                if (val == null)
                {
                    break;
                }
                Type t = val.GetType();
                string propName = assigns[i];

                PropertyInfo prop = t.GetProperty(propName);
                // isModifying is always the negation of isAssignment, so exactly one of the two
                // branches below runs for a found property.
                bool isAssignment = (assigns.Length == (i + 1)); // this is the last one.... 
                bool isModifying = !isAssignment;


                if (prop == null)
                {
                    // Objects exposing IDictionary<string, object>, such as ExpandoObject, are
                    // treated as property bags. A missing key on the way is created as a new
                    // ExpandoObject, so "_vars.a.b" builds the nested object "a" and then sets
                    // "b".
                    if (val is IDictionary<string, object>)
                    {
                        var cdic = (IDictionary<string, object>)val;
                        object cvalue;
                        if (!cdic.TryGetValue(propName, out cvalue))
                        {
                            cdic.Add(propName, new ExpandoObject());
                            cvalue = cdic[propName];
                        }

                        if (isAssignment)
                        {
                            cdic[propName] = value;

                        }
                        else
                        {
                            val = cvalue;
                        }

                    }
                    else
                    {
                        error = true;
                        errmsg = "Could not find the property:" + propName;

                        return;
                    }
                }
                else if (isAssignment)
                {
                    // SetValue throws if the value's type does not fit the property; that
                    // exception reaches the caller rather than the error outputs.
                    prop.SetValue(val, value, null);
                }
                else if (isModifying)
                {
                    val = prop.GetValue(val, null);
                }

            }





        }


        static Func<object, object> BuildDynamicGetter(Type targetType, string propertyName)
        {
            // Compiles a delegate that reads a member by name through the C# runtime binder,
            // equivalent to ((dynamic)target).Name. The input is cast to targetType first, and
            // targetType is also the binder's context for accessibility.
            var targetExp = Expression.Parameter(typeof(object));

            var getMemberBinder =
                Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None,
                            propertyName,
                            targetType,
                            new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) });

            var exp = Expression.Dynamic(getMemberBinder, typeof(object), Expression.Convert(targetExp, targetType));

            var res = Expression.Lambda<Func<object, object>>(exp, targetExp).Compile();

            return res;
        }


        public object Run(DatabaseProvider provider, ExpressionData exp, List<BaseQueryInfo> queryList, out bool error, out string errmsg)
        {
            // LoadExtensions returns at once once classes are loaded, so this call only rescans
            // when the catalogue is empty.
            LoadExtensions();

            bool findClass = false;
            bool findMethod = false;
            string fail = "";
            object result = null;
            error = false;
            errmsg = string.Empty;

            // An empty class name yields null with error left false.
            if (exp.ClassName.Length == 0)
            {
                return null;
            }
            // A leading '_' means the class part names a query variable rather than an extension;
            // '@' is not accepted here, unlike in argument names.
            if (exp.ClassName[0] == '_')
            {
                object obj = null;

                bool VariableFind = false;
                findClass = true;
                foreach (BaseQueryInfo query in queryList)
                {
                    if (query.VariableName.Equals(exp.ClassName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Finding the variable counts as success by itself, so "_total" with no
                        // members returns the variable's value without error.
                        findMethod = true;
                        obj = query.Value;
                        VariableFind = true;
                        break;
                    }
                }

                if (!VariableFind)
                {
                    throw new Exception("Could not find the variable value:" + exp.ClassName);
                }


                result = obj;
                if (exp.Members.Count > 0)
                {
                    result = InvokeMembers(obj, null, exp, queryList, out findMethod, out fail);
                }
            }
            else
            {
                foreach (ExtensionClass extensionClass in _Extensions)
                {
                    if (extensionClass.Name.Equals(exp.ClassName, StringComparison.OrdinalIgnoreCase))
                    {
                        // The provider is handed to the class before its members run, so the
                        // members can use the current database connection.
                        if (provider != null && extensionClass.IScriptInstance != null)
                        {
                            extensionClass.IScriptInstance.DbProvider = provider;
                        }

                        findClass = true;
                        // Only the first class whose name matches, ignoring case, is used.
                        result = InvokeMembers(extensionClass.Instance, extensionClass, exp, queryList, out findMethod, out fail);

                        break;
                    }
                }
            }


            // When no class matches, findMethod is also still false, so the message set below
            // replaces this one; the caller then sees "Could not execute the expression" for an
            // unknown class.
            if (!findClass)
            {
                error = true;
                errmsg = "Could not find the extension:" + exp.ClassName;
            }

            if (!findMethod)
            {
                error = true;
                errmsg = " Could not execute the expression:" + exp.expression + " " + fail;
            }


            return result;
        }


        /// <summary>
        /// Members are applied left to right, and each result becomes the target of the next. For
        /// example, with "Math.Load().Count", Load is called on the extension instance and Count is
        /// read from its result. extClass is passed unchanged to every step. With no member tokens,
        /// the result is null and isMethodFind is false.
        /// </summary>
        private object InvokeMembers(object instance, ExtensionClass extClass, ExpressionData excmdp, List<BaseQueryInfo> queryList, out bool isMethodFind, out string msg)
        {
            object obj = null;
            isMethodFind = false;
            msg = "";
            bool mFind = false;

            foreach (ExpressionToken mi in excmdp.Members)
            {

                object[] args = this.GetParameterValues(mi, queryList);
                obj = Invoke(instance, extClass, mi, args, out mFind);
                instance = obj;
                if (!mFind)
                {
                    msg = "Could not find the member:" + mi.MemberName;
                    break;
                }
            }
            isMethodFind = mFind;
            return obj;

        }

        /// <summary>
        /// Reflects the specified member.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="extClass">The extension class, or null for a plain object.</param>
        /// <param name="expToken">The member token.</param>
        /// <param name="args">The args.</param>
        /// <param name="isFind">Whether the member was found.</param>
        /// <returns></returns>
        private object Invoke(object obj, ExtensionClass extClass, ExpressionToken expToken, object[] args, out bool isFind)
        {
            object retVal = null;


            isFind = false;

            // A plain object is matched only through its runtime type's public members, by exact
            // case-sensitive name and argument count. Argument types are not compared, so among
            // overloads with the same count, the first one returned by GetMethods is invoked.
            if (extClass == null)
            {
                if (expToken.MemberType == MemberType.Method)
                {
                    foreach (MethodInfo method in obj.GetType().GetMethods())
                    {
                        ParameterInfo[] Params = method.GetParameters();
                        if (!method.Name.Equals(expToken.MemberName, StringComparison.Ordinal) || Params.Length != args.Length)
                        {
                            continue;
                        }

                        isFind = true;
                        return method.Invoke(obj, args);
                    }
                }
                else if (expToken.MemberType == MemberType.Property)
                {
                    foreach (PropertyInfo pro in obj.GetType().GetProperties())
                    {
                        if (!pro.Name.Equals(expToken.MemberName, StringComparison.Ordinal))
                        {
                            continue;
                        }

                        isFind = true;
                        retVal = pro.GetValue(obj, null);
                        break;
                    }

                }
                return retVal;
            }

            // For an extension, catalogued members are searched first, ignoring case. Nested
            // members share this list, so the first entry with a matching short name wins. If none
            // matches, the runtime type of obj is searched with an exact name.
            if (expToken.MemberType == MemberType.Method)
            {
                foreach (ExtensionMember exm in extClass.Members)
                {
                    if (!exm.Name.Equals(expToken.MemberName, StringComparison.OrdinalIgnoreCase) || exm.Parameters.Length != args.Length)
                    {
                        continue;
                    }
                    isFind = true;

                    return exm.MethodInfo.Invoke(obj, args);
                }

                foreach (MethodInfo method in obj.GetType().GetMethods())
                {
                    ParameterInfo[] Params = method.GetParameters();
                    if (!method.Name.Equals(expToken.MemberName, StringComparison.Ordinal) || Params.Length != args.Length)
                    {
                        continue;
                    }

                    isFind = true;
                    return method.Invoke(obj, args);
                }
            }
            else if (expToken.MemberType == MemberType.Property)
            {


                foreach (ExtensionMember exm in extClass.Members)
                {
                    if (!exm.Name.Equals(expToken.MemberName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    isFind = true;
                    // The resolved arguments are passed as property index arguments.
                    return exm.PropertyInfo.GetValue(obj, args);


                }
                foreach (PropertyInfo pro in obj.GetType().GetProperties())
                {
                    if (!pro.Name.Equals(expToken.MemberName, StringComparison.Ordinal))
                    {
                        continue;
                    }

                    isFind = true;
                    return pro.GetValue(obj, null);
                }

            }



            // Reached only when nothing matched, so the result is null and isFind stays false.
            return retVal;
        }



    }


}
