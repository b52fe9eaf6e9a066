// Stand-in for the .xll through which Excel loads an ExcelDna add-in and for the .dna file beside
// it: reads the .dna, loads its external libraries, registers their worksheet functions and
// commands with the in-memory Excel, opens the add-ins (AutoOpen) and makes the ribbons; Close
// disconnects the COM add-ins and closes the add-ins (AutoClose).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration.Extensibility;
using Microsoft.Office.Interop.Excel;

namespace ExcelDna.Integration
{
    public sealed class XllAddIn
    {
        private readonly List<IExcelAddIn> _addIns = new List<IExcelAddIn>();

        internal static XllAddIn Current { get; private set; }
        internal List<ExcelComAddIn> ComAddIns { get; } = new List<ExcelComAddIn>();

        public IReadOnlyList<ExcelRibbon> Ribbons { get; private set; }

        /// <summary>Loads the add-in the .dna file describes into the given Excel.</summary>
        public static XllAddIn Open(string dnaPath, Application excel)
        {
            var xll = new XllAddIn();
            Current = xll;
            ExcelDnaUtil.Application = excel;
            ExcelDnaUtil.XllPath = Path.ChangeExtension(Path.GetFullPath(dnaPath), ".xll");
            // As the .xll's loader does, an assembly the add-in asks for by name that the host does
            // not find is taken from the add-in's folder.
            string folder = Path.GetDirectoryName(ExcelDnaUtil.XllPath);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string file = Path.Combine(folder, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            DnaLibrary.Loaded = DnaLibrary.Read(ExcelDnaUtil.XllPath);
            List<Type> types = DnaLibrary.Loaded.Libraries.SelectMany(path => Assembly.LoadFrom(path).GetExportedTypes()).ToList();
            foreach (MethodInfo method in types.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static)))
            {
                bool function = method.IsDefined(typeof(ExcelFunctionAttribute), false);
                if (function || method.IsDefined(typeof(ExcelCommandAttribute), false))
                    excel.Register(method.Name, args => Invoke(method, args, function));
            }
            Func<Type, bool> creatable = t => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null;
            foreach (Type type in types.Where(t => creatable(t) && typeof(IExcelAddIn).IsAssignableFrom(t)))
            {
                var addIn = (IExcelAddIn)Activator.CreateInstance(type);
                xll._addIns.Add(addIn);
                addIn.AutoOpen();
            }
            xll.Ribbons = types.Where(t => creatable(t) && typeof(ExcelRibbon).IsAssignableFrom(t)).Select(t => (ExcelRibbon)Activator.CreateInstance(t)).ToList();
            return xll;
        }

        /// <summary>Excel shutting down: COM add-ins are disconnected, then the add-ins closed.</summary>
        public void Close()
        {
            Array custom = new object[0];
            foreach (ExcelComAddIn comAddIn in ComAddIns) comAddIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            foreach (IExcelAddIn addIn in _addIns) addIn.AutoClose();
            Current = null;
        }

        /// <summary>
        /// Calls a registered method with Excel's values turned into its parameter types. A
        /// worksheet function that fails gives #VALUE!; a failing command throws to its caller.
        /// </summary>
        private static object Invoke(MethodInfo method, object[] args, bool function)
        {
            try
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] values = parameters.Select((p, i) => ToParameter(i < args.Length ? args[i] : null, p.ParameterType)).ToArray();
                return method.Invoke(null, values);
            }
            catch (Exception) when (function)
            {
                return "#VALUE!";
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        private static object ToParameter(object value, Type type)
        {
            if (type == typeof(object)) return value;
            if (type == typeof(object[,])) return value as object[,] ?? new[,] { { value } };
            if (type == typeof(object[])) return value is object[,] block ? block.Cast<object>().ToArray() : new[] { value };
            if (type == typeof(string)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (value == null || value as string == "") return Activator.CreateInstance(type);
            if (type == typeof(DateTime)) return value is DateTime ? value : DateTime.FromOADate(Convert.ToDouble(value, CultureInfo.CurrentCulture));
            return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>The parts of a .dna file the stand-in reads: external libraries, images and ribbon XML, paths taken from the file's folder.</summary>
    internal class DnaLibrary
    {
        private readonly XElement _root;
        private readonly string _folder;

        private DnaLibrary(string dnaPath)
        {
            _root = XElement.Load(dnaPath);
            _folder = Path.GetDirectoryName(dnaPath);
        }

        internal static DnaLibrary Read(string xllPath) => new DnaLibrary(Path.ChangeExtension(xllPath, ".dna"));

        /// <summary>The .dna file of the add-in Excel loaded last, read once as it opens.</summary>
        internal static DnaLibrary Loaded { get; set; }

        internal IEnumerable<string> Libraries => _root.Elements("ExternalLibrary").Select(e => FullPath((string)e.Attribute("Path")));

        internal string CustomUI => _root.Elements("CustomUI").Elements().FirstOrDefault()?.ToString();

        internal string ImagePath(string name)
        {
            string path = (string)_root.Elements("Image").FirstOrDefault(e => (string)e.Attribute("Name") == name)?.Attribute("Path");
            return path == null ? null : FullPath(path);
        }

        private string FullPath(string path) => Path.Combine(_folder, path.Replace('\\', Path.DirectorySeparatorChar));
    }
}
