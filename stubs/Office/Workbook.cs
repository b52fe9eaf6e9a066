// Stand-in for Excel's Workbook with its sheets, document properties, data connections, pivot
// caches and slicer caches. A workbook is saved to and opened from a file of its own in-memory
// form (not the xlsx format).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace Microsoft.Office.Interop.Excel
{
    [Serializable]
    public class Workbook
    {
        [NonSerialized] private ApplicationClass _application;
        private string _path;
        private readonly Dictionary<string, object> _customProperties = new Dictionary<string, object>();
        private readonly Dictionary<string, object> _builtinProperties = new Dictionary<string, object>();
        private readonly PivotCaches _pivotCaches;

        internal Workbook(ApplicationClass application, string name)
        {
            _application = application;
            Name = name;
            Worksheets = new Sheets();
            Worksheets.Add(new Worksheet(this, "Sheet1"));
            ActiveSheet = Worksheets[1];
            Connections = new Connections();
            SlicerCaches = new SlicerCaches();
            _pivotCaches = new PivotCaches();
        }

        public ApplicationClass Application => _application;

        public string Name { get; private set; }
        /// <summary>The file's full path once saved or opened, else the name.</summary>
        public string FullName => _path ?? Name;
        public Sheets Worksheets { get; }
        public Sheets Sheets => Worksheets;
        public Worksheet ActiveSheet { get; internal set; }
        public Connections Connections { get; }
        public SlicerCaches SlicerCaches { get; }
        public bool Saved { get; set; }

        public PivotCaches PivotCaches() => _pivotCaches;

        public dynamic CustomDocumentProperties => new DocumentProperties(_customProperties, false);
        public dynamic BuiltinDocumentProperties => new DocumentProperties(_builtinProperties, true);

        /// <summary>Writes the workbook to its file (a new one goes to the current folder under its name) and raises the application's after-save event.</summary>
        public void Save()
        {
            if (_path == null) _path = Path.GetFullPath(Name + ".xlsx");
            Write(_path);
            Name = Path.GetFileName(_path);
            Saved = true;
            _application.OnWorkbookAfterSave(this, true);
        }

        public void SaveCopyAs(string Filename) => Write(Filename);

        /// <summary>Closes the workbook, saving it first only when asked to.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool save && save)
            {
                if (Filename is string path) _path = Path.GetFullPath(path);
                Save();
            }
            _application.Workbooks.Closed(this);
        }

        private void Write(string path)
        {
            using (FileStream stream = File.Create(path))
                new BinaryFormatter().Serialize(stream, this);
        }

        internal static Workbook Read(ApplicationClass application, string path)
        {
            Workbook workbook;
            using (FileStream stream = File.OpenRead(path))
                workbook = (Workbook)new BinaryFormatter().Deserialize(stream);
            workbook._application = application;
            workbook._path = Path.GetFullPath(path);
            workbook.Name = Path.GetFileName(path);
            workbook.Saved = true;
            return workbook;
        }
    }

    [Serializable]
    public class Sheets : IEnumerable
    {
        private readonly List<Worksheet> _list = new List<Worksheet>();

        public int Count => _list.Count;

        /// <summary>A sheet by name or by its 1-based number.</summary>
        public Worksheet this[object Index] => Item.Find(_list, Index, s => s.Name);

        internal void Add(Worksheet sheet) => _list.Add(sheet);

        public IEnumerator GetEnumerator() => _list.GetEnumerator();
    }

    internal static class Item
    {
        /// <summary>The member of a collection indexed by name (in any case) or by 1-based number; a missing one throws.</summary>
        internal static T Find<T>(List<T> list, object index, Func<T, string> name) where T : class =>
            (index is string text ? list.FirstOrDefault(x => string.Equals(name(x), text, StringComparison.OrdinalIgnoreCase))
                                  : list.ElementAtOrDefault(Convert.ToInt32(index) - 1))
            ?? throw new COMException($"No item '{index}'.");
    }

    /// <summary>
    /// The custom or built-in document properties of a workbook. Built-in properties always exist
    /// (empty until set); a custom one exists once added.
    /// </summary>
    public class DocumentProperties : IEnumerable
    {
        private readonly Dictionary<string, object> _values;
        private readonly bool _builtIn;

        internal DocumentProperties(Dictionary<string, object> values, bool builtIn)
        {
            _values = values;
            _builtIn = builtIn;
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public DocumentProperty this[object Index] => Item(Index);

        public DocumentProperty Item(object Index)
        {
            string name = Convert.ToString(Index);
            if (!_builtIn && !_values.ContainsKey(name)) throw new COMException($"No document property '{name}'.");
            return new DocumentProperty(_values, name);
        }

        public DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null)
        {
            _values[Name] = Value;
            return new DocumentProperty(_values, Name);
        }

        public IEnumerator GetEnumerator() => _values.Keys.ToList().Select(name => new DocumentProperty(_values, name)).GetEnumerator();
    }

    /// <summary>
    /// One document property. Reached late-bound like all Excel objects, its members answer to
    /// their names in any case (".value" as ".Value").
    /// </summary>
    public class DocumentProperty : DynamicObject
    {
        private readonly Dictionary<string, object> _values;

        internal DocumentProperty(Dictionary<string, object> values, string name)
        {
            _values = values;
            Name = name;
        }

        public string Name { get; }

        public object Value
        {
            get => _values.TryGetValue(Name, out object value) ? value : null;
            set => _values[Name] = value;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = IsName(binder.Name, nameof(Value)) ? Value : IsName(binder.Name, nameof(Name)) ? Name : null;
            return IsName(binder.Name, nameof(Value)) || IsName(binder.Name, nameof(Name));
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            if (!IsName(binder.Name, nameof(Value))) return false;
            Value = value;
            return true;
        }

        private static bool IsName(string asked, string member) => string.Equals(asked, member, StringComparison.OrdinalIgnoreCase);
    }

    [Serializable]
    public class Connections : IEnumerable
    {
        private readonly List<WorkbookConnection> _list = new List<WorkbookConnection>();

        public int Count => _list.Count;

        public WorkbookConnection this[object Index] => Item.Find(_list, Index, c => c.Name);

        public WorkbookConnection Add(string Name, string Description, object ConnectionString, object CommandText, object CommandType = null)
        {
            if (_list.Any(c => string.Equals(c.Name, Name, StringComparison.OrdinalIgnoreCase)))
                throw new COMException($"A connection named '{Name}' already exists.");
            var connection = new WorkbookConnection
            {
                Name = Name,
                Description = Description,
                ConnectionString = Convert.ToString(ConnectionString),
                CommandText = Convert.ToString(CommandText),
                CommandType = CommandType is XlCmdType type ? type : XlCmdType.xlCmdDefault
            };
            _list.Add(connection);
            return connection;
        }

        public IEnumerator GetEnumerator() => _list.GetEnumerator();
    }

    /// <summary>A named data connection of a workbook: where and what a pivot cache built on it reads.</summary>
    [Serializable]
    public class WorkbookConnection
    {
        public string Name { get; set; }
        public string Description { get; set; }
        internal string ConnectionString { get; set; }
        internal string CommandText { get; set; }
        internal XlCmdType CommandType { get; set; }
    }
}
