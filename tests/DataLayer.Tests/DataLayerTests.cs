/*
 * Runs the portal's commands and queries end to end through the statically imported Portal helpers
 * (Send, Admin, Ayse, Get, Scheduler) and checks them against the run data. The small helpers at
 * the top find folders by name in the admin's full menu tree, so the tests never hard-code ids.
 * NewFolder adds a fresh, uniquely named folder so that tests which write do not run into the
 * same-name refusal. The results of writes are checked through later reads. Job scheduling is
 * checked through the calls recorded on the NSubstitute Scheduler.
 */
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NSubstitute;
using TelleRel.Core.Jwt;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Features.Auth.Commands;
using TelleRel.Core.Features.Report.Commands;
using TelleRel.Core.Features.Report.Queries;
using TelleRel.Core.Features.SideMenu.Commands;
using TelleRel.Core.Features.SideMenu.Queries;
using TelleRel.Core.Features.User.Command;
using TelleRel.Core.Features.User.Queries;
using Xunit;
using static DataLayer.Tests.Portal;

namespace DataLayer.Tests;

/// <summary>
/// The portal's requests through IMediator on the run data (run-data.sql): admin (1, admin group
/// "Yöneticiler") and ayse (2, group "Finans Ekibi"); folders Finans and Satış under the main
/// folder; ayse sees "Cari Hesap Bakiyeleri" through her group (and keeps it as a favourite) and
/// "Kasa Özeti" through her own right; "Satış Özeti" only admin sees.
/// </summary>
public class DataLayerTests
{
    /// <summary>
    /// This is the report template every created report uses; the tests only need it to be accepted
    /// and never read it back.
    /// </summary>
    const string Template = """{"ObjectType":1,"WorksheetName":"Rapor","ReportName":"Tablo1"}""";

    /// <summary>
    /// Only user 1 is sent with the admin flag. With showEmpty true the tree includes empty
    /// folders, which Folder and NewFolder rely on to find new or empty folders.
    /// </summary>
    static async Task<List<WebFolderMenuItemDto>> Menu(int userId, bool showEmpty) =>
        (await Send(userId, userId == 1, new GetFolderMenuTreeQuery { ShowEmptyFolders = showEmpty })).Data.Items;

    /// <summary>
    /// Single throws when the name is missing or repeated, so a folder looked up this way must have
    /// a unique name in the whole tree.
    /// </summary>
    static async Task<int> Folder(string name) => (await Menu(1, true)).Single(f => f.Name == name).Id;

    /// <summary>
    /// asUser and asGroup ask for the reports another user or group sees; only user 1 passes them
    /// below.
    /// </summary>
    static async Task<List<WebReportBrowserDto>> List(int userId, int folderId, int? asUser = null, int? asGroup = null) =>
        (await Send(userId, userId == 1, new GetWebReportListQuery { FolderId = folderId, UserId = asUser, GroupId = asGroup })).Data.Reports.Items;

    /// <summary>
    /// The create command returns only success, so the new id is found again through the menu by
    /// its Guid-suffixed name. The "N" format has no hyphens.
    /// </summary>
    static async Task<int> NewFolder(int parentId)
    {
        var name = $"Klasör {Guid.NewGuid():N}";
        Assert.True((await Admin(new CreateWebFolderCommand { ParentId = parentId, Name = name })).Succeeded);
        return await Folder(name);
    }

    [Fact]
    public async Task ABridgeUsersLoginReachesItsNavigatorUser()
    {
        // User id 0 without the admin flag sends the login with no prior identity.
        var token = (await Send(0, false, new GenerateTokenCommand { Username = "ayse", Password = "ayse1", Language = "TRTR", Companies = ["DORLEVEL"] })).Data;

        var user = Get<IJwtManager>().Validate(token.AccessToken);
        // Claims are compared as strings, so the admin flag reads "False", as bool.ToString gives
        // it.
        Assert.Equal(("2", "False", "ayse"), (user.FindFirst("userid")?.Value, user.FindFirst("isadmin")?.Value, user.FindFirst("username")?.Value));
    }

    [Fact]
    public async Task ReportListAndMenuShowTheReportsAUserSeesThroughItsOwnAndItsGroupsRights()
    {
        int main = await Folder("Raporlar"), finance = await Folder("Finans"), sales = await Folder("Satış");

        var container = (await Ayse(new GetWebReportListQuery { FolderId = finance })).Data;
        Assert.Equal("Finans", container.FolderName);
        // Assert.Equal compares the sequences element by element, so the two reports must come in
        // this order. FolderParentId is main because Finans lies directly under it.
        Assert.Equal([("Cari Hesap Bakiyeleri", true, "admin", "Finans", main), ("Kasa Özeti", false, "admin", "Finans", main)],
            container.Reports.Items.Select(r => (r.Name, r.Favorite, r.CreatedBy, r.FolderName, r.FolderParentId)));
        // A folder with no reports she can see gives an empty list, not an error.
        Assert.Empty(await List(2, sales));

        // An admin group sees every report; a group sees its own, not those of a user with its id.
        Assert.Equal(["Satış Özeti"], (await List(1, sales)).Select(r => r.Name));
        // Group 2 (Finans Ekibi) gets only the report granted to the group. User 2 also gets Kasa
        // Özeti, which was granted to her directly.
        Assert.Equal(["Cari Hesap Bakiyeleri"], (await List(1, finance, asGroup: 2)).Select(r => r.Name));
        Assert.Equal(["Cari Hesap Bakiyeleri", "Kasa Özeti"], (await List(1, finance, asUser: 2)).Select(r => r.Name));

        // The menu counts each folder's reports the user sees; empty folders but the main one are left out.
        var menu = await Menu(2, false);
        // The main folder is listed even with 0 reports, while the empty Satış folder is dropped.
        Assert.Equal(0, menu.Single(f => f.Id == main).ReportCount);
        Assert.Equal(2, menu.Single(f => f.Id == finance).ReportCount);
        Assert.DoesNotContain(menu, f => f.Id == sales);
    }

    [Fact]
    public async Task FavouritesAreAddedAndRemovedForTheUserAlone()
    {
        var finance = await Folder("Finans");
        var cash = (await List(2, finance)).Single(r => r.Name == "Kasa Özeti").Id;

        await Ayse(new ChangeReportFavoriteCommand { ItemId = cash, Favorited = true });
        Assert.True((await List(2, finance)).Single(r => r.Id == cash).Favorite);
        // The admin's view of the same report stays unfavourited, so the favourite is stored per
        // user.
        Assert.False((await List(1, finance)).Single(r => r.Id == cash).Favorite);
        Assert.True((await Ayse(new GetWebReportInfoQuery { Id = cash })).Data.IsFavorite);

        await Ayse(new ChangeReportFavoriteCommand { ItemId = cash, Favorited = false });
        Assert.False((await List(2, finance)).Single(r => r.Id == cash).Favorite);
    }

    [Fact]
    public async Task FoldersAreCreatedMovedAndDeletedUnderTheirRules()
    {
        var main = await Folder("Raporlar");
        var first = await NewFolder(main);
        var second = await NewFolder(first);
        var name = (await Menu(1, true)).Single(f => f.Id == second).Name;

        // Refusals arrive as an AppException whose Message is the localisation key, not translated
        // text.
        async Task Refused(string key, MediatR.IRequest<NavSmartLib.Shared.Models.WrapperModels.Result<bool>> request) =>
            Assert.Equal(key, (await Assert.ThrowsAsync<AppException>(() => Admin(request))).Message);
        await Refused("WebFolder.Errors.SameNameExists", new CreateWebFolderCommand { ParentId = main, Name = name });
        // second sits two levels below main (main → first → second) and was created without
        // trouble, but a folder under it is refused.
        await Refused("WebFolder.Errors.MaxDepthExceeded", new CreateWebFolderCommand { ParentId = second, Name = $"{name} alt" });
        // The main folder refuses an update even when the parent is left unchanged.
        await Refused("WebFolder.Errors.MainFolderCannotBeModified", new UpdateWebFolderCommand { FolderId = main, ParentId = main, Name = "Ana" });
        await Refused("WebFolder.Errors.MainFolderCannotBeDeleted", new DeleteWebFolderCommand { FolderId = main });

        // One update both moves second under main and renames it.
        await Admin(new UpdateWebFolderCommand { FolderId = second, ParentId = main, Name = $"{name} taşındı" });
        Assert.Contains(await Menu(1, true), f => f.Id == second && f.ParentId == main && f.Name == $"{name} taşındı");

        // Deleting the child leaves its former parent first in place.
        await Admin(new DeleteWebFolderCommand { FolderId = second });
        Assert.DoesNotContain(await Menu(1, true), f => f.Id == second);
        Assert.Contains(await Menu(1, true), f => f.Id == first);
    }

    [Fact]
    public async Task UserAndGroupBrowsersListTheUsersWithTheirGroupsAndTheProfilePhotoIsSavedAndDeleted()
    {
        var users = (await Admin(new GetUserBrowserQuery())).Data.Items;
        // Groups is compared as text, and Type as a localisation key.
        Assert.Equal([(1, "Sistem Yöneticisi", "Yöneticiler", "Users.AuthType.Admin"), (2, "Ayşe Yılmaz", "Finans Ekibi", "Users.AuthType.User")],
            users.Select(u => (u.Id, u.FullName, u.Groups, u.Type)));
        var groups = (await Admin(new GetGroupBrowserQuery())).Data.Items;
        Assert.Equal([("Yöneticiler", new[] { 1 }), ("Finans Ekibi", new[] { 2 })], groups.Select(g => (g.Name, g.Users.Select(u => u.Id).ToArray())));

        await Ayse(new SaveUserProfileCommand { Photo = [1, 2, 3] });
        // The second save replaces the first; the admin's read below returns only the later bytes.
        await Ayse(new SaveUserProfileCommand { Photo = [4, 5] });
        var profile = (await Ayse(new GetUserProfileQuery())).Data;
        Assert.Equal(("ayse", "DORLEVEL", "Dorlevel Ticaret A.Ş.", "data:image/jpeg;base64,BAU="), (profile.Username, profile.FirmName, profile.FirmTitle, profile.ProfilePhoto));
        Assert.Equal([4, 5], (await Admin(new GetUserByIdQuery { Id = 2 })).Data.Photo);

        // Deleting the photo clears it both in the profile and in the user browser.
        await Ayse(new DeleteUserProfilePhotoCommand());
        Assert.Null((await Ayse(new GetUserProfileQuery())).Data.ProfilePhoto);
        Assert.Null((await Admin(new GetUserBrowserQuery())).Data.Items.Single(u => u.Id == 2).ProfilePhoto);
    }

    [Fact]
    public async Task WebReportIsCreatedWithRightsAndTasksChangedAndDeleted()
    {
        var folder = await NewFolder(await Folder("Raporlar"));
        var name = $"Rapor {Guid.NewGuid():N}";
        // SelectedDays and StartTime only need to be accepted; the test checks that a job was
        // scheduled, not when it runs.
        var task = new WebReportTaskRequestDto { UpdateFrequency = "Daily", StartTime = new DateTime(2024, 5, 1, 6, 30, 0), SelectedDays = [1, 3], RecurringIntervalType = "UnDefine" };
        var id = (await Admin(new CreateWebReportCommand { FolderId = folder, Name = name, Template = Template, Type = "Table",
            Authorities = [new() { Id = 2, Type = "User" }], ScheduledTasks = [task] })).Data;

        // This finds the cron job the create scheduled, through the report id in its JobData. It
        // is kept so its JobKey can be checked when the report is deleted. Single fails if no job
        // or more than one matches.
        var job = Scheduler.ReceivedCalls().Select(c => c.GetArguments()[0]).OfType<ICronTask>().Single(t => t.JobData["JobDataReportId"] == id);
        var info = (await Ayse(new GetWebReportInfoQuery { Id = id })).Data;
        Assert.Equal((name, "Sistem Yöneticisi", "Report.Types.Table"), (info.Name, info.CreatedBy, info.TypeName));
        // The report creator comes first among the authorities, followed by the user granted in
        // the command.
        Assert.Equal(["Sistem Yöneticisi", "Ayşe Yılmaz"], info.Authorities);
        Assert.Equal("WebReport.ReportNameExists", (await Assert.ThrowsAsync<AppException>(() => Admin(new CreateWebReportCommand { FolderId = folder, Name = name, Template = Template, Type = "Table" }))).Message);

        // The rights become the group's and the owner's; then the group's right goes.
        await Admin(new UpdateWebReportAuthorizationCommand { ReportId = id, Authorities = [new() { Id = 2, Type = "Group" }] });
        // The group replaces the user's right; the creator stays first.
        Assert.Equal(["Sistem Yöneticisi", "Finans Ekibi"], (await Ayse(new GetWebReportInfoQuery { Id = id })).Data.Authorities);
        await Admin(new DeleteWebReportAuthorizationCommand { ReportId = id, Authorities = [new() { Id = 2, Type = "Group" }] });
        // With the group's right gone, ayse has neither a user nor a group right to the report, so
        // reading it is forbidden.
        await Assert.ThrowsAsync<ForbiddenException>(() => Ayse(new GetWebReportInfoQuery { Id = id }));

        await Admin(new UpdateWebReportCommand { Id = id, FolderId = folder, Name = $"{name} 2", Template = Template, Type = "Chart" });
        var changed = (await Admin(new GetWebReportInfoQuery { Id = id })).Data;
        Assert.Equal(($"{name} 2", "Report.Types.Chart"), (changed.Name, changed.TypeName));
        // The update queues a one-time job for this report.
        await Scheduler.Received().AddOneTimeJobAsync(Arg.Is<IOneTimeTask>(t => t.JobData["JobDataReportId"] == id), Arg.Any<CancellationToken>());

        await Admin(new DeleteWebReportCommand { ReportId = id });
        await Scheduler.Received().DeleteJobAsync(job.JobKey, Arg.Any<CancellationToken>());
        Assert.Empty(await List(1, folder));
        // After deletion even the admin gets NoRecordFound rather than a forbidden error.
        Assert.Equal("Common.NoRecordFound", (await Assert.ThrowsAsync<AppException>(() => Admin(new GetWebReportInfoQuery { Id = id }))).Message);
    }

    [Fact]
    public async Task AFailedRequestLeavesNothingOfWhatItWrote()
    {
        var folder = await NewFolder(await Folder("Raporlar"));
        var name = $"Rapor {Guid.NewGuid():N}";

        // The report is inserted before the unknown user is met; the request's unit of work ends without a commit.
        var error = await Assert.ThrowsAsync<AppException>(() => Admin(new CreateWebReportCommand { FolderId = folder, Name = name, Template = Template, Type = "Table",
            Authorities = [new() { Id = 99, Type = "User" }] }));
        Assert.Equal("Common.NoUserFound", error.Message);
        // The folder stays empty, so the report row written before the failure was not kept.
        Assert.Empty(await List(1, folder));

        Assert.True((await Admin(new CreateWebReportCommand { FolderId = folder, Name = name, Template = Template, Type = "Table" })).Succeeded);
        Assert.Equal([name], (await List(1, folder)).Select(r => r.Name));
    }
}
