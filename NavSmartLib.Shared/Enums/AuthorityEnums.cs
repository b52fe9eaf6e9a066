using System.ComponentModel;

namespace NavSmartLib.Shared.Enums
{
    /// <summary>Whom a right is given to (a right's LRTYP); the description is the name clients send.</summary>
    public enum AuthorityType
    {
        [Description("Undefined")] UnDefine = 0,
        [Description("Undefined")] Undefined = UnDefine,
        [Description("User")] User = 1,
        [Description("Group")] Group = 2,
        [Description("Group")] Groups = Group,
        [Description("Group")] UserGroup = Group
    }

    /// <summary>The kind of object a right detail refers to.</summary>
    public enum RightType
    {
        WebReport = 4
    }

    /// <summary>The right a report's owner and the named users and groups get on it.</summary>
    public enum WebReportSecurityPermissionType
    {
        FullAccess = RightType.WebReport
    }

    public enum FavoritesType
    {
        WebReport = 1,
        Reports = WebReport
    }
}
