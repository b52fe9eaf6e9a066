/*
 * Uses reflection over the executing assembly to index the public static methods that carry a
 * visible ExcelFunctionAttribute, along with the category names those attributes give. The
 * constructor and Refresh both rebuild the index through prepare, which clears and refills two
 * sorted maps. The getters only read those maps and return sorted name lists, the names in one
 * category, or a method's parameters. Everything is keyed by method name, so for each name only
 * the first method found is kept.
 */
using System;
using System.Collections.Generic;
using LogoTuikLib;
using System.Linq;
using System.Reflection;
using ExcelDna.Integration;
using System.ComponentModel;
using DevExpress.Utils;
using System.Collections;

namespace NavSmartXLAddIn
{
    public class LTaltarexHelper
    {
        /// <summary>
        /// Category name mapped to itself and used as a sorted set, so getCategories returns each
        /// category once, in order.
        /// </summary>
        private SortedDictionary<string, string> m_Categories;
        /// <summary>
        /// Method name to its reflected method; prepare fills it and every getter reads it.
        /// </summary>
        private SortedDictionary<string, System.Reflection.MethodInfo> m_MethodInfos;

        public LTaltarexHelper()
        {
            m_Categories = new SortedDictionary<string, string>();
            m_MethodInfos = new SortedDictionary<string, System.Reflection.MethodInfo>();
            Refresh();
        }

        /// <summary>
        /// Clears and refills both maps; the null checks here and in prepare recreate a map only
        /// when it is missing.
        /// </summary>
        public void Refresh()
        {
            if (m_Categories == null)
            {
                m_Categories = new SortedDictionary<string, string>();
            }

            if (m_MethodInfos == null)
            {
                m_MethodInfos = new SortedDictionary<string, System.Reflection.MethodInfo>();
            }

            prepare();
        }

        /// <summary>
        /// Walks the base-type chain by full name, so an attribute class derived from
        /// ExcelFunctionAttribute also matches; the recursion ends when BaseType returns null above
        /// object.
        /// </summary>
        static bool TypeHasAncestorWithFullName(Type type, string fullName)
        {
            if (type == null)
                return false;
            if (type.FullName == fullName)
                return true;
            return TypeHasAncestorWithFullName(type.BaseType, fullName);
        }

        /// <summary>
        /// True when an attribute declared directly on the method (inherit is false) is an
        /// ExcelFunctionAttribute or a subclass of it with IsHidden false; a hidden function is
        /// left out.
        /// </summary>
        public static bool IsMethodMarkedForExport(System.Reflection.MethodInfo mi)
        {
            foreach (Attribute attr in mi.GetCustomAttributes(false))
            {
                if (TypeHasAncestorWithFullName(attr.GetType(), "ExcelDna.Integration.ExcelFunctionAttribute"))
                {
                    ExcelFunctionAttribute fncAttr = attr as ExcelFunctionAttribute;
                    if (!fncAttr.IsHidden)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the Category of the first ExcelFunctionAttribute found, including inherited
        /// attributes, or an empty string when the method has none.
        /// </summary>
        static string getCategoryNameFromMethodInfo(MethodInfo mi)
        {
            string result = string.Empty;
            object[] attributes = mi.GetCustomAttributes(true);
            if (attributes != null && attributes.Length > 0)
            {
                for (int cnti = 0; cnti < attributes.Length; cnti++)
                {
                    if (attributes[cnti] != null && attributes[cnti] is ExcelFunctionAttribute)
                    {
                        result = (attributes[cnti] as ExcelFunctionAttribute).Category;
                        break;
                    }
                }
            }
            return result;
        }

        void prepare()
        {
            if (m_Categories == null)
            {
                m_Categories = new SortedDictionary<string, string>();
            }

            if (m_MethodInfos == null)
            {
                m_MethodInfos = new SortedDictionary<string, System.Reflection.MethodInfo>();
            }

            m_Categories.Clear();
            m_MethodInfos.Clear();

            // All types are in this Assembly. Get it.
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();

            foreach (Type type in assembly.GetTypes())
            {
                try
                {
                    // Nested types are skipped as well, because Type.IsPublic is false for any
                    // nested type, even a public one; open generic types are also skipped.
                    if (!type.IsClass || !type.IsPublic || type.IsArray || (type.IsGenericType && type.ContainsGenericParameters))
                    {
                        continue;
                    }

                    if (type.Namespace == "My")
                    {
                        continue;
                    }

                    IEnumerable<MethodInfo> mis = type.GetMethods(BindingFlags.Public | BindingFlags.Static);

                    foreach (MethodInfo mi in mis)
                    {
                        if (IsMethodMarkedForExport(mi))
                        {
                            // Only the first method seen with a given name is stored; a later
                            // overload, or a same-named method in another type, is ignored and
                            // adds no category.
                            if (!m_MethodInfos.ContainsKey(mi.Name))
                            {
                                m_MethodInfos.Add(mi.Name, mi);

                                string categoryName = getCategoryNameFromMethodInfo(mi);
                                if (!m_Categories.ContainsKey(categoryName))
                                {
                                    m_Categories.Add(categoryName, categoryName);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure inside one type is logged and the loop moves on to the next type,
                    // so that type's methods after the failing point are missing from the maps.
                    NavSmartLib.logUtil.Error(MethodBase.GetCurrentMethod().DeclaringType, "prepare", ex);
                }
            }
        }

        public List<string> getCategories()
        {
            if (m_Categories != null && m_Categories.Count > 0)
            {
                return m_Categories.Keys.ToList();
            }
            return new List<string>();
        }

        public List<string> getAllFunctionNames()
        {
            if (m_MethodInfos != null && m_MethodInfos.Count > 0)
            {
                return m_MethodInfos.Keys.ToList();
            }
            return new List<string>();
        }

        /// <summary>
        /// Recomputes each stored method's category and compares it ordinally and case-sensitively;
        /// the result follows sorted key order, an empty category name matches methods without one,
        /// and an unknown category gives an empty list.
        /// </summary>
        public List<string> getFunctionNames(string categoryName)
        {
            List<string> result = new List<string>();
            if (m_MethodInfos != null && m_MethodInfos.Count > 0)
            {
                foreach (var item in m_MethodInfos)
                {
                    string category = getCategoryNameFromMethodInfo(item.Value);
                    if (string.Equals(category, categoryName))
                    {
                        result.Add(item.Key);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an empty list both for an unknown name and for a method without parameters, so
        /// the result alone does not tell these cases apart.
        /// </summary>
        public List<ParameterInfo> getFunctionParameters(string funcName)
        {
            List<ParameterInfo> result = new List<ParameterInfo>();
            if (m_MethodInfos != null && m_MethodInfos.ContainsKey(funcName))
            {
                if (m_MethodInfos[funcName] != null && m_MethodInfos[funcName].GetParameters() != null &&
                    m_MethodInfos[funcName].GetParameters().Length > 0)
                {
                    result.AddRange(m_MethodInfos[funcName].GetParameters());
                }
            }
            return result;
        }
    }
}
