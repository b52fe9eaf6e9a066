using System.Collections.Generic;

namespace NavSmartLib.Shared.Models.DTOs
{
    public class UserDto
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName => $"{FirstName} {LastName}".Trim();
        public byte[] Photo { get; set; }
    }

    /// <summary>ProfilePhoto is a data URI of the JPEG photo, or null.</summary>
    public class UserProfileDto
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string FirmName { get; set; }
        public string FirmTitle { get; set; }
        public string ProfilePhoto { get; set; }
    }

    /// <summary>A row of the user browser: Groups lists the user's group names, Type says admin or user.</summary>
    public class UserBrowserItemDto
    {
        public int Id { get; set; }
        public string FullName { get; set; }
        public string EmailAddress { get; set; }
        public string Groups { get; set; }
        public string Type { get; set; }
        public string ProfilePhoto { get; set; }
    }

    public class GroupBrowserItemDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public List<UserBrowserItemDto> Users { get; set; } = new List<UserBrowserItemDto>();
        public int UserCount => Users?.Count ?? 0;
    }

    /// <summary>A user or group given a right on a report; Type is an AuthorityType name.</summary>
    public class AuthorityItemDto
    {
        public int Id { get; set; }
        public string Type { get; set; }
    }

    /// <summary>A user or group holding a right on a report.</summary>
    public class AuthoritySelectionItemDto
    {
        public int Id { get; set; }
        public Enums.AuthorityType Type { get; set; }
        public string Title { get; set; }
    }

    /// <summary>A folder of the side menu with the number of reports the user may see in it.</summary>
    public class WebFolderMenuItemDto
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public string Name { get; set; }
        public int ReportCount { get; set; }
    }

    public class NavigatorSettingsDto
    {
        public string ErpType { get; set; }
    }
}
