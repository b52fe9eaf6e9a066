/*
 * Maintains which users and groups may open a web report, with one class handling both the update
 * command and the delete command. The base class makes sure the current user is listed as a User
 * authority, and the update handler uses it so the caller keeps access after replacing the list.
 * Both handlers work in one unit of work: they check that the report exists, validate each user or
 * group, change permission details, and commit once. Any exception rolls back every change and is
 * rethrown.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Report.Commands
{
    public abstract class WebReportAuthorityHandlerBase
    {
        public ICurrentUserService _currentUser { get; set; }
        protected WebReportAuthorityHandlerBase(ICurrentUserService currentUser)
        {
            _currentUser = currentUser;
        }

        /// <summary>
        /// Returns the same list with the current user appended as a User authority when missing,
        /// or a new one-item list for null. Example: [{Groups, 5}] with current user 7 becomes
        /// [{Groups, 5}, {User, 7}]; a list already holding {User, 7} comes back unchanged.
        /// </summary>
        public List<AuthorityItemDto> AddReportOwnerToAuthority(List<AuthorityItemDto> Authorities)
        {
            if (Authorities == null || Authorities.Count == 0 || !Authorities.Any(x => x.Type == AuthorityType.User.ToString() && x.Id == _currentUser.UserId))
            {
                if (Authorities == null) Authorities = new List<AuthorityItemDto>();
                Authorities.Add(new AuthorityItemDto { Id = _currentUser.UserId, Type = AuthorityType.User.ToString() });
            }
            return Authorities;
        }
    }
    public class WebReportAuthorizationHandlers : WebReportAuthorityHandlerBase,
        IRequestHandler<UpdateWebReportAuthorizationCommand, Result<bool>>, IRequestHandler<DeleteWebReportAuthorizationCommand, Result<bool>>
    {
        private readonly IUnitOfWork _uow;
        private readonly INavLocalizer _localizer;

        public WebReportAuthorizationHandlers(IUnitOfWork uow,
            INavLocalizer localizer,
            ICurrentUserService currentUser) : base(currentUser)
        {
            _uow = uow;
            _localizer = localizer;
        }

        /// <summary>
        /// Treats request.Authorities as the complete desired list: existing permissions absent
        /// from it are deleted, and each listed authority gets a detail for this report.
        /// </summary>
        public async Task<Result<bool>> Handle(UpdateWebReportAuthorizationCommand request, CancellationToken cancellation)
        {
            try
            {
                var report = await _uow.WebReports.FindByIdAsync(request.ReportId);
                if (report == null)
                {
                    throw new AppException($"{string.Format(_localizer["WebReport.NotFound"], request.ReportId)}");
                }
                var permissions = _uow.UserPermissions.FindByWebReportId(request.ReportId);
                // A stored permission is kept only if a requested authority has the same Id and a
                // Type equal to the permission type's description; all others are deleted.
                var authoritiesToDelete = permissions.FindAll(f =>
                        !request.Authorities.Any(g => g.Id == f.Id && g.Type == f.Type.ToDescription()));
                foreach (var authority in authoritiesToDelete)
                {
                    var permission = await _uow.UserPermissions.FindPermissionDetailAsync(request.ReportId, authority.Id, authority.Type);
                    await _uow.UserPermissions.DeletePermissionDetailAsync(permission.Id);
                }
                // The owner is added after the deletion set is computed, so an owner permission
                // missing from the request is deleted above and added again below, inside the same
                // transaction.
                request.Authorities = AddReportOwnerToAuthority(request.Authorities);
                foreach (var authority in request.Authorities)
                {
                    if (authority.Type == AuthorityType.Groups.ToDescription())
                    {
                        var group = await _uow.Users.GetGroupByIdAsync(authority.Id);
                        if (group == null)
                        {
                            throw new AppException($"{string.Format(_localizer["Common.NoGroupFound"], authority.Id)}");
                        }
                        // Admin groups are skipped without error and get no detail added.
                        if (group.IsAdmin) continue;
                    }
                    else
                    {
                        var user = await _uow.Users.FindByIdAsync(authority.Id);
                        if (user == null)
                        {
                            throw new AppException($"{string.Format(_localizer["Common.NoUserFound"], authority.Id)}");
                        }
                    }
                    // Loads this user's or group's rights record, converting the type string with
                    // Undefined as the fallback. When no record exists, a new one is built with
                    // the id and LRTYP set from that converted type.
                    var userGroupRights = _uow.UserPermissions.FindByGroupId(authority.Id, authority.Type.ToEnum(AuthorityType.Undefined));
                    if (userGroupRights == null)
                    {
                        userGroupRights = new NSRight();
                        userGroupRights.GroupId = authority.Id;
                        userGroupRights.LRTYP = Convert.ToInt32(authority.Type.ToEnum(AuthorityType.Undefined));
                    }
                    // Each detail links the record to this report with the WebReport right type;
                    // nothing is final until Commit.
                    userGroupRights.Details.Add(new NSRightDetail { ObjectRef = request.ReportId, RightType = (int)RightType.WebReport });
                    _uow.UserPermissions.Save(userGroupRights);
                }
                // Commit runs once after every authority, so a missing user or group later in the
                // list also undoes the deletions made above.
                _uow.Commit();
                return new SuccessResult<bool>(true);
            }
            catch (Exception)
            {
                _uow.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Removes this report's permission detail for each listed authority, after validating that
        /// authority.
        /// </summary>
        public async Task<Result<bool>> Handle(DeleteWebReportAuthorizationCommand request, CancellationToken cancellation)
        {
            try
            {
                var report = await _uow.WebReports.FindByIdAsync(request.ReportId);
                if (report == null)
                {
                    throw new AppException($"{string.Format(_localizer["WebReport.NotFound"], request.ReportId)}");
                }
                foreach (var authority in request.Authorities)
                {
                    if (authority.Type == AuthorityType.Groups.ToDescription())
                    {
                        var group = await _uow.Users.GetGroupByIdAsync(authority.Id);
                        if (group == null)
                        {
                            throw new AppException($"{string.Format(_localizer["Common.NoGroupFound"], authority.Id)}");
                        }
                        // Unlike the update handler, which skips admin groups, revoking one here
                        // is an error that rolls back the deletions already made for earlier
                        // entries.
                        if (group.IsAdmin)
                        {
                            throw new AppException(_localizer["Authorizer.AdminAuthorityCannotRevoke"]);
                        }
                    }
                    else
                    {
                        // A non-group entry whose id equals the report's CreatedBy is skipped, so
                        // the creator's access is never removed here.
                        if (report.CreatedBy == authority.Id)
                        {
                            continue;
                        }
                        var user = await _uow.Users.FindByIdAsync(authority.Id);
                        if (user == null)
                        {
                            throw new AppException($"{string.Format(_localizer["Common.NoUserFound"], authority.Id)}");
                        }
                    }

                    var permission = await _uow.UserPermissions.FindPermissionDetailAsync(request.ReportId, authority.Id, authority.Type.ParseEnum<AuthorityType>());
                    await _uow.UserPermissions.DeletePermissionDetailAsync(permission.Id);

                }
                _uow.Commit();
                return new SuccessResult<bool>(true);
            }
            catch (Exception)
            {
                _uow.Rollback();
                throw;
            }
        }
    }
}
