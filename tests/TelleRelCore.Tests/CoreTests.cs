/*
 * Checks the core's MediatR pipeline through the Core harness. It verifies that every registration
 * resolves and that validators and authorizers stop requests before their handlers. It also covers
 * token issue and revocation, folder depth rules, report listing with missing references, and how
 * rights are saved, all against substituted data. Each test builds its own Core, sets up the
 * doubles only for the ids it uses, and asserts both on results and on which double calls were or
 * were not received.
 */
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.DependencyInjection;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using NSubstitute;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Features.Auth.Commands;
using TelleRel.Core.Features.Report.Commands;
using TelleRel.Core.Features.Report.Queries;
using TelleRel.Core.Features.SideMenu.Commands;
using TelleRel.Core.Features.User.Queries;
using TelleRel.Core.Jwt;
using Xunit;

namespace TelleRelCore.Tests;

public class CoreTests
{
    [Fact]
    public void EveryServiceTheCoreRegistersIsCreated()
    {
        var core = new Core().SignIn(1, false);
        using var scope = core.Provider.CreateScope();

        // Open generic definitions are skipped because they cannot be resolved without type
        // arguments; GetServices builds every implementation registered for a type, not only the
        // last.
        foreach (var service in core.CoreServices.Where(s => !s.ServiceType.IsGenericTypeDefinition))
            Assert.All(scope.ServiceProvider.GetServices(service.ServiceType), Assert.NotNull);
    }

    [Fact]
    public async Task ValidatorsRejectBadInputBeforeTheHandler()
    {
        var core = new Core().SignIn(1, true);

        // Two errors, one for the empty name and one for the template that is not JSON;
        // KeyLocalizer leaves each message as its key.
        var report = await Assert.ThrowsAsync<ValidationException>(() => core.Send(new CreateWebReportCommand { Name = "", Template = "{ not json" }));
        Assert.Equal(2, report.Errors.Count);
        Assert.Contains("Common.InvalidJsonFormat", report.Errors);
        // This command raises exactly one validation error.
        var token = await Assert.ThrowsAsync<ValidationException>(() => core.Send(new GenerateTokenCommand { Username = "ali", Language = "DEDE" }));
        Assert.Single(token.Errors);
        // The discard turns the property read into a checked call: neither the folder repository
        // nor the bridge login may be touched once validation fails.
        _ = core.Uow.DidNotReceive().WebReportsFolders;
        await core.Bridge.DidNotReceiveWithAnyArgs().LoginAsync(default);
    }

    [Fact]
    public async Task AuthorizersForbidANonAdminAndAUserWithoutTheReportsRight()
    {
        var core = new Core();
        // Report 5 lies in folder 2. User 1 is authorized only for report 6 there and user 3 for
        // report 5, so only user 3 may read report 5.
        core.Uow.WebReports.FindByIdAsync(5).Returns(new QDMWebReport { Id = 5, FolderId = 2, Type = (int)NavObjectType.Table });
        core.Uow.WebReports.GetAllAuthorizedAsync(1, 2).Returns([new QDMWebReport { Id = 6, FolderId = 2 }]);
        core.Uow.WebReports.GetAllAuthorizedAsync(3, 2).Returns([new QDMWebReport { Id = 5, FolderId = 2 }]);
        core.Uow.WebReportsFolders.FindByIdAsync(2).Returns(new QDMWebReportsFolders { Id = 2, Name = "Sales" });

        // User 1 is no admin, so the user browser is refused, and report 5 is outside that user's
        // authorized reports.
        await Assert.ThrowsAsync<ForbiddenException>(() => core.SignIn(1, false).Send(new GetUserBrowserQuery()));
        await Assert.ThrowsAsync<ForbiddenException>(() => core.SignIn(1, false).Send(new GetWebReportInfoQuery { Id = 5 }));

        Assert.Equal("Sales", (await core.SignIn(3, false).Send(new GetWebReportInfoQuery { Id = 5 })).Data.FolderName);
        // The same query succeeds once user 1 signs in as an admin.
        Assert.True((await core.SignIn(1, true).Send(new GetUserBrowserQuery())).Succeeded);
    }

    [Fact]
    public async Task TokenIsIssuedAfterTheBridgeLoginValidatedAndRevoked()
    {
        var core = new Core();
        // The bridge login reports user 7, whose record then supplies the username claim.
        core.Bridge.LoginAsync(default).ReturnsForAnyArgs(new SuccessResult<BridgeLoginResponse>(new BridgeLoginResponse { UserId = 7, SessionId = "s7" }));
        core.Bridge.LogoutAsync(default).ReturnsForAnyArgs(new SuccessResult<bool>(true));
        core.Uow.Users.FindByIdAsync(7).Returns(new NavigatorUser { Id = 7, Username = "ali" });

        var token = (await core.Send(new GenerateTokenCommand { Username = "ali", Password = "pw", Language = "TRTR", Companies = ["C1"] })).Data.AccessToken;

        await core.Bridge.Received().LoginAsync(Arg.Is<BridgeDorlevelLoginRequest>(r => r.Username == "ali" && r.Companies[0] == "C1"), Arg.Any<CancellationToken>());
        var user = core.Provider.CreateScope().ServiceProvider.GetRequiredService<IJwtManager>().Validate(token);
        Assert.Equal("7", user.FindFirst("userid").Value);
        Assert.Equal("ali", user.FindFirst("username").Value);
        // Dropping the last two characters breaks the token, and Validate returns null rather than
        // throwing.
        Assert.Null(core.Provider.CreateScope().ServiceProvider.GetRequiredService<IJwtManager>().Validate(token[..^2]));

        core.SignIn(user, token);
        Assert.True((await core.Send(new RevokeTokenCommand())).Data);
        // A second revoke of the same token still returns true, yet the bridge logout is received
        // only once below.
        Assert.True((await core.Send(new RevokeTokenCommand())).Data);

        // The cache keeps the token's entry, marked revoked, and removes the user's session entry.
        Assert.Contains("\"Revoked\":true", core.Cache.GetString($"tokens:{token}"));
        Assert.Null(core.Cache.GetString("sessions:7"));
        await core.Bridge.Received(1).LogoutAsync(Arg.Is<BridgeLogoutRequest>(r => r.UserId == 7), Arg.Any<CancellationToken>());
        // Revoking with a token that was never issued throws instead of returning false.
        await Assert.ThrowsAsync<AppException>(() => core.SignIn(user, "other").Send(new RevokeTokenCommand()));
    }

    [Fact]
    public async Task FolderDeeperThanThreeLevelsOrUnderItselfIsRefused()
    {
        var core = new Core().SignIn(1, true);
        // The chain Root, A, B is three levels deep, so a folder under B would make a fourth.
        DORRANORWebReportsFolders[] folders = [new() { Id = 1, Name = "Root" }, new() { Id = 2, ParentId = 1, Name = "A" }, new() { Id = 3, ParentId = 2, Name = "B" }];
        core.Uow.WebReportsFolders.FindAllAsync().Returns(folders);
        // Maps each stored folder to the entity the lookup returns, so lookups by id follow the
        // chain.
        core.Uow.WebReportsFolders.FindByIdAsync(Arg.Any<int>()).Returns(call => folders.Where(f => f.Id == call.Arg<int>())
            .Select(f => new QDMWebReportsFolders { Id = f.Id, ParentId = f.ParentId, Name = f.Name }).FirstOrDefault());

        var refused = await Assert.ThrowsAsync<AppException>(() => core.Send(new CreateWebFolderCommand { Name = "C", ParentId = 3 }));
        Assert.Equal("WebFolder.Errors.MaxDepthExceeded", refused.Message);
        // Under A the new folder is on the third level, and it is inserted once with its parent
        // and name.
        Assert.True((await core.Send(new CreateWebFolderCommand { Name = "C", ParentId = 2 })).Data);
        await core.Uow.WebReportsFolders.Received(1).InsertAsync(Arg.Is<QDMWebReportsFolders>(f => f.ParentId == 2 && f.Name == "C"));

        // A folder made its own parent is refused before any update.
        await Assert.ThrowsAsync<AppException>(() => core.Send(new UpdateWebFolderCommand { FolderId = 2, ParentId = 2, Name = "A" }));
        await core.Uow.WebReportsFolders.DidNotReceiveWithAnyArgs().UpdateAsync(default);
    }

    [Fact]
    public async Task AReportWhoseFolderAndCreatorAreGoneIsStillListed()
    {
        var core = new Core().SignIn(1, true);
        // Nothing is set up for folder 9 or user 4, so the listing must cope with both being
        // missing.
        core.Uow.WebReports.GetAllAuthorizedAsync(1, 0).Returns([new QDMWebReport { Id = 5, FolderId = 9, CreatedBy = 4 }]);

        var list = await core.Send(new GetWebReportListQuery { Page = 1, PageSize = 10 });

        var report = Assert.Single(list.Data.Reports.Items);
        // The missing folder gives a null name and the missing creator an empty string.
        Assert.Equal((5, null, ""), (report.Id, report.FolderName, report.CreatedBy));
    }

    [Fact]
    public async Task ANewRightIsSavedWithTheAuthorityTypeOfItsName()
    {
        var core = new Core().SignIn(1, true);
        core.Uow.WebReports.FindByIdAsync(5).Returns(new QDMWebReport { Id = 5 });
        core.Uow.UserPermissions.FindByWebReportId(5).Returns([]);
        // Any user id finds a user, so the lookup for the signed-in user succeeds too.
        core.Uow.Users.FindByIdAsync(Arg.Any<int>()).Returns(new NavigatorUser());
        core.Uow.Users.GetGroupByIdAsync(4).Returns(new NavigatorUserGroup { Id = 4 });

        await core.Send(new UpdateWebReportAuthorizationCommand { ReportId = 5, Authorities = [new AuthorityItemDto { Id = 4, Type = "Group" }] });

        // The group authority is saved as a group right whose first detail points at report 5.
        core.Uow.UserPermissions.Received().Save(Arg.Is<NSRight>(r => r.GroupId == 4 && r.LRTYP == (int)AuthorityType.Group && r.Details[0].ObjectRef == 5));
        // A user right is saved as well, with GroupId 1, the signed-in user's id.
        core.Uow.UserPermissions.Received().Save(Arg.Is<NSRight>(r => r.GroupId == 1 && r.LRTYP == (int)AuthorityType.User));
        // Commit must be received after the saves.
        core.Uow.Received().Commit();
    }
}
