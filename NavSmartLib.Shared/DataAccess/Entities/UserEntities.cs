using System.Collections.Generic;

namespace NavSmartLib.Shared.DataAccess.Entities
{
    /// <summary>An ERP user (table NavigatorUser) with the groups it belongs to and the firms it works on.</summary>
    public class NavigatorUser
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public List<NavigatorUserGroup> Groups { get; set; } = new List<NavigatorUserGroup>();
        public List<int> Firms { get; set; } = new List<int>();
    }

    /// <summary>A user group (table NavigatorUserGroup); members of an admin group see every report.</summary>
    public class NavigatorUserGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsAdmin { get; set; }
    }

    /// <summary>A user or group holding a right on a report, by its display title.</summary>
    public class NavigatorAuthority
    {
        public int Id { get; set; }
        public Enums.AuthorityType Type { get; set; }
        public string Title { get; set; }
    }

    /// <summary>An ERP firm (table NavigatorFirm): its number, name and title.</summary>
    public class NavigatorFirm
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
    }

    /// <summary>A user's profile (table QDMUserProfile): the photo as JPEG bytes.</summary>
    public class QDMUserProfile
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public byte[] Photo { get; set; }
    }

    /// <summary>
    /// The rights of a user or group (table NSRight): GroupId is the user's or group's id, LRTYP
    /// its AuthorityType; each detail gives a right on one object.
    /// </summary>
    public class NSRight
    {
        public int Id { get; set; }
        public int GroupId { get; set; }
        public int LRTYP { get; set; }
        public List<NSRightDetail> Details { get; set; } = new List<NSRightDetail>();
    }

    /// <summary>A right on one object (table NSRightDetail): ObjectRef is the report's id, RightType a RightType.</summary>
    public class NSRightDetail
    {
        public int Id { get; set; }
        public int RightId { get; set; }
        public int ObjectRef { get; set; }
        public int RightType { get; set; }
    }
}
