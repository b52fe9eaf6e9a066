using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace NavSmartLib.Helper
{
    // The report models the add-in's forms list: the user models (QDM_USERMODELS) and the standard
    // models of the ERP's databases (QDM_STDMODELS), each a view or table of the product's database.

    public enum DynaminModelType
    {
        DIRECTORY = 0,
        EXCEL = 2
    }

    /// <summary>
    /// A user model (a row of the models tree). The tree shows a record's first property and the
    /// models form takes its fourth as the model's name: RPG_NAME comes first, RPG_PHYSICAL_NAME fourth.
    /// </summary>
    public class DynamicModelRec
    {
        public string RPG_NAME { get; set; }
        public object RPG_REF { get; set; }
        public object RPG_PARENT { get; set; }
        public string RPG_PHYSICAL_NAME { get; set; }
        public object RPG_TYPE { get; set; }
        public int RPG_ISOFFLINE { get; set; }
        public string RPG_STOREDPROC { get; set; }
        public int FLG1 { get; set; }
    }

    public class DynamicModelHelper
    {
        private static List<DynamicModelRec> _models;

        /// <summary>The user models, read anew with reNew (or the first time), else as last read.</summary>
        public List<DynamicModelRec> getDynamicModels(bool reNew)
        {
            if (reNew || _models == null)
            {
                _models = ModelQuery.Read("SELECT RPG_REF, RPG_PARENT, RPG_NAME, RPG_PHYSICAL_NAME, RPG_TYPE, RPG_ISOFFLINE, RPG_STOREDPROC, FLG1 FROM QDM_USERMODELS ORDER BY RPG_REF",
                    null, r => new DynamicModelRec
                    {
                        RPG_REF = r.Int("RPG_REF"),
                        RPG_PARENT = r.Int("RPG_PARENT"),
                        RPG_NAME = r.Text("RPG_NAME"),
                        RPG_PHYSICAL_NAME = r.Text("RPG_PHYSICAL_NAME"),
                        RPG_TYPE = r.Int("RPG_TYPE"),
                        RPG_ISOFFLINE = r.Int("RPG_ISOFFLINE"),
                        RPG_STOREDPROC = r.Text("RPG_STOREDPROC"),
                        FLG1 = r.Int("FLG1")
                    }) ?? new List<DynamicModelRec>();
            }
            return _models;
        }
    }

    public enum StandardModelTreeNodeTypeEnum
    {
        MODULE,
        SUBGROUP,
        MODEL
    }

    /// <summary>An ERP database the standard models are made for.</summary>
    public class StandardModelDataBaseRec
    {
        public StandardModelDataBaseRec()
        {
        }

        public StandardModelDataBaseRec(LogoDbNode period)
        {
            DbName = period.nodeTitle;
            DbID = period.nodeDbId;
        }

        public int DBType { get; set; }
        public object DbID { get; set; }
        public string DbName { get; set; }
    }

    /// <summary>
    /// A row of the standard models tree; as with the user models, the title comes first and the
    /// physical name (empty for modules and subgroups) fourth.
    /// </summary>
    public class StandardModelTreeNodeRec
    {
        public string nodeTitle { get; set; }
        public int nodeRef { get; set; }
        public int nodeParentRef { get; set; }
        public string modelPHYSICALNAME { get; set; }
        public StandardModelTreeNodeTypeEnum nodeType { get; set; }
    }

    public class Firm
    {
        public int Nr { get; set; }
        public string Name { get; set; }
    }

    public class Period
    {
        public int Nr { get; set; }
        public string PeriodRangeTxt { get; set; }
    }

    /// <summary>The standard models of the ERP's databases, firms and periods; each list is null when it cannot be read.</summary>
    public class StandartModelHelper
    {
        public List<StandardModelDataBaseRec> getStandardModelDbList(int dbType)
        {
            return ModelQuery.Read("SELECT DISTINCT DBID, DBNAME FROM QDM_STDMODELS WHERE DBTYPE = @DBTYPE ORDER BY DBID",
                new[] { new SqlParameter("@DBTYPE", dbType) },
                r => new StandardModelDataBaseRec { DBType = dbType, DbID = r.Int("DBID"), DbName = r.Text("DBNAME") });
        }

        public List<StandardModelTreeNodeRec> getStandardModels(int dbType, int dbId, int firmNr, int periodNr, bool isAdmin)
        {
            return ModelQuery.Read("SELECT ID, PARENTID, TITLE, NODETYPE, PHYSICALNAME FROM QDM_STDMODELS WHERE DBTYPE = @DBTYPE AND DBID = @DBID "
                + "AND FIRMNR = @FIRMNR AND PERIODNR = @PERIODNR AND (ADMINONLY = 0 OR @ISADMIN = 1) ORDER BY ID",
                new[] { new SqlParameter("@DBTYPE", dbType), new SqlParameter("@DBID", dbId), new SqlParameter("@FIRMNR", firmNr), new SqlParameter("@PERIODNR", periodNr), new SqlParameter("@ISADMIN", isAdmin ? 1 : 0) },
                r => new StandardModelTreeNodeRec
                {
                    nodeRef = r.Int("ID"),
                    nodeParentRef = r.Int("PARENTID"),
                    nodeTitle = r.Text("TITLE"),
                    nodeType = (StandardModelTreeNodeTypeEnum)r.Int("NODETYPE"),
                    modelPHYSICALNAME = r.Text("PHYSICALNAME") ?? string.Empty
                });
        }

        public List<Firm> getFirms(StandardModelDataBaseRec db)
        {
            return ModelQuery.Read("SELECT DISTINCT FIRMNR, FIRMNAME FROM QDM_STDMODELS WHERE DBTYPE = @DBTYPE AND DBID = @DBID ORDER BY FIRMNR",
                new[] { new SqlParameter("@DBTYPE", db.DBType), new SqlParameter("@DBID", db.DbID) },
                r => new Firm { Nr = r.Int("FIRMNR"), Name = r.Text("FIRMNAME") });
        }

        public List<Period> getPeriods(StandardModelDataBaseRec db, int firmNr)
        {
            return ModelQuery.Read("SELECT DISTINCT PERIODNR, PERIODTEXT FROM QDM_STDMODELS WHERE DBTYPE = @DBTYPE AND DBID = @DBID AND FIRMNR = @FIRMNR ORDER BY PERIODNR",
                new[] { new SqlParameter("@DBTYPE", db.DBType), new SqlParameter("@DBID", db.DbID), new SqlParameter("@FIRMNR", firmNr) },
                r => new Period { Nr = r.Int("PERIODNR"), PeriodRangeTxt = r.Text("PERIODTEXT") });
        }
    }

    /// <summary>A firm period of an ERP database chosen for the standard models.</summary>
    public class LogoDbNode
    {
        public int nodeDbId { get; set; }
        public string nodeTitle { get; set; }
    }

    /// <summary>The options of the standard models' creation.</summary>
    public class CreateModelsInfo
    {
        public string Language { get; set; }
    }

    /// <summary>Creates and deletes the standard models of ERP periods (the model management forms).</summary>
    public class IntegrationHelper
    {
        public bool CreateStandardModels(StandardModelDataBaseRec db, List<LogoDbNode> periods, object options, string language, out List<string> errorList)
        {
            throw new NotImplementedException("Standard models are created by the model management forms.");
        }

        public void DeleteModels(LogoDbNode period, StandardModelDataBaseRec db)
        {
            throw new NotImplementedException("Standard models are deleted by the model management forms.");
        }
    }

    /// <summary>The fields of a model a report shows.</summary>
    public class FilterHelper
    {
        /// <summary>The fields the reports of a workbook show (QDMXlSmartColumn); null when they cannot be read.</summary>
        public List<string> getSelectedFieldNames(int workbookId)
        {
            return ModelQuery.Read("SELECT DISTINCT c.Name FROM QDMXlSmartColumn c JOIN QDM_XLSMART x ON x.ID = c.ReportId WHERE x.WORKBOOKID = @WORKBOOKID",
                new[] { new SqlParameter("@WORKBOOKID", workbookId) }, r => r.Text("Name"));
        }

        /// <summary>
        /// The columns of the model's view or table as report fields ("[NAME]"), in their order:
        /// all of them, or those among selectedFieldNames (compared without brackets and case).
        /// The filter does not narrow the fields.
        /// </summary>
        public List<FieldRec> getFieldList(string modelName, object filter, List<string> selectedFieldNames)
        {
            var selected = selectedFieldNames?.Select(Bare).ToList();
            return ModelQuery.Read("SELECT c.name FROM dbo.syscolumns c JOIN dbo.sysobjects o ON o.id = c.id WHERE o.name = @MODEL ORDER BY c.colid",
                new[] { new SqlParameter("@MODEL", modelName) }, r => r.Text("name"))
                ?.Where(name => selected == null || selected.Contains(Bare(name), StringComparer.OrdinalIgnoreCase))
                .Select(name => new FieldRec { fldName = new SqlCommandBuilder().QuoteIdentifier(name) }).ToList();
        }

        private static string Bare(string name) => name.Replace("[", string.Empty).Replace("]", string.Empty).Trim();
    }

    /// <summary>Rows of a query on the product's database as records.</summary>
    internal static class ModelQuery
    {
        /// <summary>The records of the query's rows, or null when it fails.</summary>
        internal static List<T> Read<T>(string sql, SqlParameter[] parameters, Func<DataRow, T> record)
        {
            string errStr = string.Empty;
            DataTable rows = new LThreadSafeDBIO(AppGlobal.baseConnectionString).GetDataTableOfQueryFromBaseConnection(sql, parameters, 0, ref errStr);
            return rows?.Rows.Cast<DataRow>().Select(record).ToList();
        }
    }
}
