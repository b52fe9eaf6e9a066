// Stand-in for Excel's Application object: the open workbooks, the active workbook, sheet and cell,
// calculation of cell formulas, the worksheet functions and macros the add-in loader registers
// (Run, OnTime) and the event after a workbook is saved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Excel's application object. An interface as in Excel's type library (it has a member of its
    /// own name); <c>new Application()</c> starts an <see cref="ApplicationClass"/>.
    /// </summary>
    [ComImport, Guid("3B7B7D4E-5C1A-4E0B-9A57-0C6E1F2A8D11"), CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        Application Application { get; }
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        Worksheet ActiveSheet { get; }
        Range ActiveCell { get; }
        bool ScreenUpdating { get; set; }
        bool DisplayAlerts { get; set; }
        bool UserControl { get; set; }
        string Version { get; }
        XlCalculationState CalculationState { get; }
        object Caller { get; }
        event Action<Workbook, bool> WorkbookAfterSave;
        void Register(string name, Func<object[], object> procedure);
        object Run(object Macro, params object[] args);
        void OnTime(object EarliestTime, string Procedure, object LatestTime = null, object Schedule = null);
        void CalculateFull();
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Dictionary<string, Func<object[], object>> _procedures = new Dictionary<string, Func<object[], object>>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Timer> _timers = new List<Timer>();

        public ApplicationClass()
        {
            Workbooks = new Workbooks(this);
        }

        public Application Application => this;
        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook { get; internal set; }
        public Worksheet ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public Range ActiveCell => ActiveSheet?.ActiveCell;
        public bool ScreenUpdating { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        /// <summary>True while a user works the application (not started by automation).</summary>
        public bool UserControl { get; set; } = true;
        public string Version => "16.0";
        public XlCalculationState CalculationState { get; private set; } = XlCalculationState.xlDone;

        /// <summary>The cell whose formula is being calculated while a worksheet function runs, else null.</summary>
        public object Caller { get; internal set; }

        public event Action<Workbook, bool> WorkbookAfterSave;

        internal void OnWorkbookAfterSave(Workbook workbook, bool success) => WorkbookAfterSave?.Invoke(workbook, success);

        /// <summary>
        /// Makes a worksheet function or macro known by name, as the add-in loader does through
        /// Excel's registration call; formulas and Run find it there.
        /// </summary>
        public void Register(string name, Func<object[], object> procedure) => _procedures[name] = procedure;

        internal bool TryCall(string name, object[] args, out object result)
        {
            result = null;
            if (!_procedures.TryGetValue(name, out var procedure)) return false;
            result = procedure(args);
            return true;
        }

        public object Run(object Macro, params object[] args)
        {
            if (!TryCall(Convert.ToString(Macro), args, out object result))
                throw new COMException($"Cannot run the macro '{Macro}'.");
            return result;
        }

        /// <summary>Runs the macro once at the given time, on the thread that scheduled it when that one has a message loop.</summary>
        public void OnTime(object EarliestTime, string Procedure, object LatestTime = null, object Schedule = null)
        {
            TimeSpan due = Convert.ToDateTime(EarliestTime, CultureInfo.InvariantCulture) - DateTime.Now;
            SynchronizationContext context = SynchronizationContext.Current;
            Timer timer = null;
            timer = new Timer(_ =>
            {
                lock (_timers) _timers.Remove(timer);
                if (context != null) context.Post(__ => RunScheduled(Procedure), null);
                else RunScheduled(Procedure);
            });
            lock (_timers) _timers.Add(timer);
            timer.Change(due < TimeSpan.Zero ? TimeSpan.Zero : due, Timeout.InfiniteTimeSpan);
        }

        /// <summary>A scheduled macro that fails is reported, as Excel does, without ending the application.</summary>
        private void RunScheduled(string procedure)
        {
            try { Run(procedure); }
            catch (Exception ex) { System.Diagnostics.Trace.TraceError($"Macro {procedure} failed: {ex.Message}"); }
        }

        /// <summary>Recalculates every formula of every open workbook.</summary>
        public void CalculateFull()
        {
            CalculationState = XlCalculationState.xlCalculating;
            try
            {
                var pass = new HashSet<Cell>();
                foreach (Workbook workbook in Workbooks)
                    foreach (Worksheet sheet in workbook.Worksheets)
                        sheet.Calculate(pass);
            }
            finally
            {
                CalculationState = XlCalculationState.xlDone;
            }
        }

        /// <summary>Ends the application: its open workbooks close without being saved.</summary>
        public void Quit()
        {
            foreach (Workbook workbook in Workbooks)
                Workbooks.Closed(workbook);
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly ApplicationClass _application;
        private readonly List<Workbook> _list = new List<Workbook>();
        private int _created;

        internal Workbooks(ApplicationClass application)
        {
            _application = application;
        }

        public int Count => _list.Count;

        /// <summary>An open workbook by name or by its 1-based number.</summary>
        public Workbook this[object Index] => Item.Find(_list, Index, w => w.Name);

        /// <summary>A new workbook with one empty sheet, made the active one.</summary>
        public Workbook Add()
        {
            var workbook = new Workbook(_application, "Book" + ++_created);
            Opened(workbook);
            return workbook;
        }

        /// <summary>
        /// Opens a workbook the in-memory Excel saved. The further options of Excel's Open (links,
        /// read-only, format, passwords, ...) have no meaning here.
        /// </summary>
        public Workbook Open(string Filename, params object[] options)
        {
            Workbook workbook = Workbook.Read(_application, Filename);
            Opened(workbook);
            return workbook;
        }

        private void Opened(Workbook workbook)
        {
            _list.Add(workbook);
            _application.ActiveWorkbook = workbook;
        }

        internal void Closed(Workbook workbook)
        {
            _list.Remove(workbook);
            if (_application.ActiveWorkbook == workbook) _application.ActiveWorkbook = _list.LastOrDefault();
        }

        public IEnumerator GetEnumerator() => _list.ToList().GetEnumerator();
    }
}
