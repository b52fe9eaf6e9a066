using System;
using System.Collections.Generic;

namespace NavSmartLib.Helper
{
    // The report models the add-in's forms list and create: placeholders whose shapes follow their
    // callers; the model tables and their queries come with the report designer (issue 13).

    public enum DynaminModelType
    {
        DIRECTORY = 0,
        EXCEL = 2
    }

    /// <summary>A user-defined model (a row of the models tree).</summary>
    public class DynamicModelRec
    {
        public object RPG_REF { get; set; }
        public object RPG_PARENT { get; set; }
        public string RPG_NAME { get; set; }
        public string RPG_PHYSICAL_NAME { get; set; }
        public object RPG_TYPE { get; set; }
        public int RPG_ISOFFLINE { get; set; }
        public string RPG_STOREDPROC { get; set; }
        public int FLG1 { get; set; }
    }

    public class DynamicModelHelper
    {
        public List<DynamicModelRec> getDynamicModels(bool reNew)
        {
            throw new NotImplementedException("User models come with the report designer.");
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

    /// <summary>A row of the standard models tree.</summary>
    public class StandardModelTreeNodeRec
    {
        public int nodeRef { get; set; }
        public int nodeParentRef { get; set; }
        public string nodeTitle { get; set; }
        public StandardModelTreeNodeTypeEnum nodeType { get; set; }
        public string modelPHYSICALNAME { get; set; }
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

    public class StandartModelHelper
    {
        public List<StandardModelDataBaseRec> getStandardModelDbList(int dbType)
        {
            throw new NotImplementedException("Standard models come with the report designer.");
        }

        public List<StandardModelTreeNodeRec> getStandardModels(int dbType, int dbId, int firmNr, int periodNr, bool isAdmin)
        {
            throw new NotImplementedException("Standard models come with the report designer.");
        }

        public List<Firm> getFirms(StandardModelDataBaseRec db)
        {
            throw new NotImplementedException("Standard models come with the report designer.");
        }

        public List<Period> getPeriods(StandardModelDataBaseRec db, int firmNr)
        {
            throw new NotImplementedException("Standard models come with the report designer.");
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

    public class IntegrationHelper
    {
        public bool CreateStandardModels(StandardModelDataBaseRec db, List<LogoDbNode> periods, object options, string language, out List<string> errorList)
        {
            throw new NotImplementedException("Standard models come with the report designer.");
        }

        public void DeleteModels(LogoDbNode period, StandardModelDataBaseRec db)
        {
            throw new NotImplementedException("Standard models come with the report designer.");
        }
    }

    /// <summary>The fields of a model a report shows.</summary>
    public class FilterHelper
    {
        public List<string> getSelectedFieldNames(int workbookId)
        {
            throw new NotImplementedException("Report fields come with the report designer.");
        }

        public List<FieldRec> getFieldList(string modelName, object filter, List<string> selectedFieldNames)
        {
            throw new NotImplementedException("Report fields come with the report designer.");
        }
    }
}
