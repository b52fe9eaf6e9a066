/*
 * Builds the dialog in code: the category combo fills the function list, and picking a function
 * fills the help label and one grid row per parameter through showFunction. The constructor parses
 * the given formula with splitFormula; when the name is a known function, it preselects that
 * function's category and the function and puts the parsed arguments in the grid, otherwise it
 * selects the first category. OK rebuilds a formula from the grid and writes it into Excel's
 * active cell. Grid rows must stay in step with getFunctionParameters, because showFunction and
 * btnOk_Click both index them by parameter position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ExcelDna.Integration;
using NavSmartLib;
using Excel = Microsoft.Office.Interop.Excel;

namespace NavSmartXLAddIn
{
    /// <summary>
    /// The add-in's worksheet functions by category (LTaltarexHelper), each with its help text (the
    /// Dorlevel ones from EXTENDT, the others from DALDETIA) and its arguments; OK writes the chosen
    /// function with the typed arguments into the active cell. A formula of the cell that calls one
    /// of the functions opens with that function and its arguments.
    /// </summary>
    public class FunctionDialog : XtraForm
    {
        private readonly LTaltarexHelper _helper = new LTaltarexHelper();
        private readonly ComboBoxEdit cmbCategory = new ComboBoxEdit { Name = "cmbCategory" };
        private readonly ListBox lstFunctions = new ListBox { Name = "lstFunctions" };
        private readonly LabelControl lblHelp = new LabelControl { Name = "lblHelp", AutoSize = false };
        private readonly DataGridView grdArguments = new DataGridView { Name = "grdArguments", AllowUserToAddRows = false, RowHeadersVisible = false };

        public FunctionDialog(string formula)
        {
            Name = "FunctionDialog";
            Text = "Fonksiyon Ekle";
            ClientSize = new Size(640, 420);
            // DisableTextEditor limits the combo to its listed items, so SelectedItem is always
            // one of getCategories' names.
            cmbCategory.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbCategory.Properties.Items.AddRange(_helper.getCategories().ToArray());
            cmbCategory.SetBounds(12, 12, 200, 22);
            lstFunctions.SetBounds(12, 40, 200, 330);
            lblHelp.SetBounds(224, 12, 404, 90);
            grdArguments.SetBounds(224, 108, 404, 262);
            grdArguments.Columns.Add("Argument", "Argüman");
            grdArguments.Columns.Add("Value", "Değer");
            grdArguments.Columns[0].ReadOnly = true;
            grdArguments.Columns[0].Width = 150;
            grdArguments.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            var btnOk = new SimpleButton { Name = "btnOk", Text = "Tamam" };
            btnOk.SetBounds(472, 384, 75, 26);
            btnOk.Click += btnOk_Click;
            var btnCancel = new SimpleButton { Name = "btnCancel", Text = "İptal" };
            btnCancel.SetBounds(553, 384, 75, 26);
            btnCancel.Click += (s, e) => Close();
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { cmbCategory, lstFunctions, lblHelp, grdArguments, btnOk, btnCancel });

            cmbCategory.SelectedIndexChanged += (s, e) =>
            {
                lstFunctions.Items.Clear();
                lstFunctions.Items.AddRange(_helper.getFunctionNames(Convert.ToString(cmbCategory.SelectedItem)).ToArray());
            };
            // Every change of function resets the argument values to blanks.
            lstFunctions.SelectedIndexChanged += (s, e) => showFunction(Convert.ToString(lstFunctions.SelectedItem), new string[0]);

            string[] parts = splitFormula(formula);
            if (parts != null && _helper.getAllFunctionNames().Contains(parts[0]))
            {
                // Order matters: setting the category fires its handler and fills the list,
                // selecting the function then fires showFunction with blank values, and the
                // explicit call afterwards overwrites those with the parsed ones.
                cmbCategory.SelectedItem = _helper.getCategories().First(c => _helper.getFunctionNames(c).Contains(parts[0]));
                lstFunctions.SelectedItem = parts[0];
                showFunction(parts[0], parts.Skip(1).ToArray());
            }
            else if (cmbCategory.Properties.Items.Count > 0)
            {
                cmbCategory.SelectedIndex = 0;
            }
        }

        /// <summary>The help text of the function and a row for each of its arguments, with the given values.</summary>
        private void showFunction(string funcName, string[] values)
        {
            // For DORLEVEL the function's own name keys the help resource; otherwise the name is
            // first mapped through LFunctionMap.getBridgeFunctionName.
            lblHelp.Text = AppGlobal.parentErpType == ParentErpTypeEnum.DORLEVEL ? EXTEND_T.ResHelper.getRes(funcName) : DALDETIA.ResHelper.getRes(LFunctionMap.getBridgeFunctionName(funcName));
            grdArguments.Rows.Clear();
            List<ParameterInfo> parameters = _helper.getFunctionParameters(funcName);
            for (int i = 0; i < parameters.Count; i++)
            {
                // Values beyond the parameter count are dropped and missing ones stay blank; for
                // example, parameters (a, b, c) with values ["1"] give rows 1, "", "".
                grdArguments.Rows.Add(parameters[i].Name, i < values.Length ? values[i] : string.Empty);
            }
        }

        /// <summary>"=NAME(a,b)" as NAME, a, b (commas inside quotes stay in their argument); null for any other text.</summary>
        private static string[] splitFormula(string formula)
        {
            // The name is the text between "=" and the first "(", and the arguments run up to the
            // final ")". Each quote toggles quoted mode, so a doubled quote inside a string
            // toggles twice and leaves the mode unchanged.
            if (string.IsNullOrEmpty(formula) || !formula.StartsWith("=") || !formula.EndsWith(")") || formula.IndexOf('(') < 0)
            {
                return null;
            }

            int open = formula.IndexOf('(');
            var parts = new List<string> { formula.Substring(1, open - 1).Trim() };
            string args = formula.Substring(open + 1, formula.Length - open - 2);
            int start = 0;
            bool quoted = false;
            // Running on to i == args.Length flushes the last argument: =F("a,b", 2) gives F,
            // "a,b", 2, and =F() gives F plus one empty argument.
            for (int i = 0; i <= args.Length; i++)
            {
                if (i == args.Length || (args[i] == ',' && !quoted))
                {
                    parts.Add(args.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                else if (args[i] == '"')
                {
                    quoted = !quoted;
                }
            }
            return parts.ToArray();
        }

        /// <summary>Writes =NAME(arguments) into the active cell: a blank text argument as "", a blank other one as 0.</summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string funcName = Convert.ToString(lstFunctions.SelectedItem);
            if (string.IsNullOrEmpty(funcName))
            {
                return;
            }

            List<ParameterInfo> parameters = _helper.getFunctionParameters(funcName);
            var args = new List<string>();
            for (int i = 0; i < parameters.Count; i++)
            {
                // Row i belongs to parameter i because showFunction added the rows in parameter
                // order, and a typed value is inserted as-is, so text needs its own quotes.
                string value = Convert.ToString(grdArguments.Rows[i].Cells[1].Value);
                // For example, F(string s, int n) with both values blank becomes =F("",0).
                args.Add(!string.IsNullOrEmpty(value) ? value : parameters[i].ParameterType == typeof(string) ? "\"\"" : "0");
            }
            ((Excel.Application)ExcelDnaUtil.Application).ActiveCell.Formula = string.Format("={0}({1})", funcName, string.Join(",", args));
            Close();
        }
    }
}
