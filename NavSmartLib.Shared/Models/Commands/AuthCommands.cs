namespace NavSmartLib.Shared.Models.Commands.Auth
{
    /// <summary>A sign-in: the ERP user, the companies a Dorlevel session opens and the bridge language code (e.g. "TRTR").</summary>
    public class GenerateTokenCommand
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string[] Companies { get; set; }
        public string Language { get; set; }
    }
}

namespace NavSmartLib.Shared.Models.Commands.UserProfile
{
    /// <summary>The current user's profile photo (JPEG).</summary>
    public class SaveUserProfileCommand
    {
        public byte[] Photo { get; set; }
    }
}

namespace NavSmartLib.Shared.Models.Commands.FavoriteWebReport
{
    /// <summary>Adds (Favorited) or removes the report ItemId from the current user's favourites.</summary>
    public class ChangeReportFavoriteCommand
    {
        public int ItemId { get; set; }
        public bool Favorited { get; set; }
    }
}

namespace NavSmartLib.Shared.Models.Commands.WebFolders
{
    public class CreateWebFolderCommand
    {
        public string Name { get; set; }
        public int ParentId { get; set; }
    }

    public class UpdateWebFolderCommand
    {
        public int FolderId { get; set; }
        public string Name { get; set; }
        public int ParentId { get; set; }
    }

    public class DeleteWebFolderCommand
    {
        public int FolderId { get; set; }
    }
}

namespace NavSmartLib.Shared.Models.Commands.WebReports
{
    using System.Collections.Generic;
    using NavSmartLib.Shared.Models.DTOs;

    /// <summary>The users and groups that may see the report; the others lose their right.</summary>
    public class UpdateWebReportAuthorizationCommand
    {
        public int ReportId { get; set; }
        public List<AuthorityItemDto> Authorities { get; set; }
    }

    /// <summary>The users and groups whose right on the report is taken away.</summary>
    public class DeleteWebReportAuthorizationCommand
    {
        public int ReportId { get; set; }
        public List<AuthorityItemDto> Authorities { get; set; }
    }
}

namespace NavSmartLib.Shared.Models.Commands.ScheduledTasks
{
    using System;
    using System.Collections.Generic;
    using NavSmartLib.Shared.DataAccess.Contracts;

    /// <summary>A job run by a cron expression from StartTime on; JobClassType is a TaskJobType.</summary>
    public class CreateScheduledTaskCommand : ICronTask
    {
        public string JobKey { get; set; }
        public int JobClassType { get; set; }
        public Dictionary<string, int> JobData { get; set; }
        public string CronExpression { get; set; }
        public DateTime StartTime { get; set; }
    }

    /// <summary>The new timing of the cron job JobKey.</summary>
    public class UpdateScheduledTaskCommand : ICronTask
    {
        public string JobKey { get; set; }
        public int JobClassType { get; set; }
        public Dictionary<string, int> JobData { get; set; }
        public string CronExpression { get; set; }
        public DateTime StartTime { get; set; }
    }

    /// <summary>A job run once, now.</summary>
    public class CreateOneTimeScheduledTaskCommand : IOneTimeTask
    {
        public string JobKey { get; set; }
        public int JobClassType { get; set; }
        public Dictionary<string, int> JobData { get; set; }
    }

    public class DeleteScheduledTaskCommand
    {
        public string JobKey { get; set; }
    }
}
