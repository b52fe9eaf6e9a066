/*
 * Grants and revokes web report permissions for users and user groups. A shared base appends the
 * current user as a User authority when the list lacks one. The update handler first deletes
 * stored permission details that are no longer requested. It then checks that each requested user
 * or group exists and adds a report detail under that authority's right record, skipping admin
 * groups. The delete handler removes the named authorities' details, refuses admin groups and
 * skips the report's creator. Both handlers commit once at the end, and on any exception they roll
 * back and rethrow.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;

namespace TelleRel.Core.Features.Report.Commands;

public abstract class WebReportAuthorityHandlerBase
{
	/// <summary>
	/// Set by the constructor and read for UserId when the owner entry is added.
	/// </summary>
	public ICurrentUserService _currentUser { get; set; }

	protected WebReportAuthorityHandlerBase(ICurrentUserService currentUser)
	{
		_currentUser = currentUser;
	}

	/// <summary>
	/// Returns the same list, or a new one when null, with a User entry for the current user
	/// appended unless one with that id already exists. An empty list comes back with one entry; a
	/// list already holding the user comes back unchanged.
	/// </summary>
	public List<AuthorityItemDto> AddReportOwnerToAuthority(List<AuthorityItemDto> Authorities)
	{
		if (!(Authorities?.Count > 0) || !Authorities.Any(x => x.Type == AuthorityType.User.ToString() && x.Id == _currentUser.UserId))
		{
			Authorities ??= new List<AuthorityItemDto>();
			Authorities.Add(new AuthorityItemDto { Id = _currentUser.UserId, Type = AuthorityType.User.ToString() });
		}

		return Authorities!;
	}
}

public class WebReportAuthorizationHandlers : WebReportAuthorityHandlerBase,
	IRequestHandler<UpdateWebReportAuthorizationCommand, Result<bool>>,
	IRequestHandler<DeleteWebReportAuthorizationCommand, Result<bool>>
{
	private readonly IUnitOfWork _uow;
	private readonly INavLocalizer _localizer;

	public WebReportAuthorizationHandlers(IUnitOfWork uow, INavLocalizer localizer, ICurrentUserService currentUser) : base(currentUser)
	{
		_uow = uow;
		_localizer = localizer;
	}

	public async Task<Result<bool>> Handle(UpdateWebReportAuthorizationCommand request, CancellationToken cancellation)
	{
		try
		{
			NavSmartLib.Shared.DataAccess.Entities.QDMWebReport? report = await _uow.WebReports.FindByIdAsync(request.ReportId);
			if (report is null)
			{
				throw new AppException(string.Format(_localizer["WebReport.NotFound"], request.ReportId));
			}

			List<AuthoritySelectionItemDto> reportPermissions = _uow.UserPermissions.FindByWebReportId(request.ReportId);
			// Stored permissions whose id and type description match no requested authority are
			// deleted first, so the request acts as the full set of grants.
			foreach (AuthoritySelectionItemDto permission in reportPermissions.FindAll(f => !request.Authorities.Any(g => g.Id == f.Id && g.Type == f.Type.ToDescription())))
			{
				NavSmartLib.Shared.DataAccess.Entities.NSRightDetail permissionDetail = await _uow.UserPermissions.FindPermissionDetailAsync(request.ReportId, permission.Id, permission.Type);
				await _uow.UserPermissions.DeletePermissionDetailAsync(permissionDetail.Id);
			}

			// The current user is added after the deletion pass, so their grant is recreated below
			// even if it was just deleted.
			request.Authorities = AddReportOwnerToAuthority(request.Authorities!);

			foreach (AuthorityItemDto authority in request.Authorities!)
			{
				if (authority.Type == AuthorityType.UserGroup.ToDescription())
				{
					NavSmartLib.Shared.DataAccess.Entities.NavigatorUserGroup? group = await _uow.Users.GetGroupByIdAsync(authority.Id);
					if (group is null)
					{
						throw new AppException(string.Format(_localizer["Common.NoGroupFound"], authority.Id));
					}

					// Admin groups get no detail row and no save.
					if (group.IsAdmin)
					{
						continue;
					}
				}
				else
				{
					NavSmartLib.Shared.DataAccess.Entities.NavigatorUser? user = await _uow.Users.FindByIdAsync(authority.Id);
					if (user is null)
					{
						throw new AppException(string.Format(_localizer["Common.NoUserFound"], authority.Id));
					}
				}

				// An existing right for this id and type is reused; otherwise a new one is built
				// with the type stored as its int value.
				NavSmartLib.Shared.DataAccess.Entities.NSRight? right = _uow.UserPermissions.FindByGroupId(authority.Id, authority.Type.ToEnum<AuthorityType>());
				if (right is null)
				{
					right = new NavSmartLib.Shared.DataAccess.Entities.NSRight();
					right.GroupId = authority.Id;
					right.LRTYP = (int)authority.Type.ToEnum<AuthorityType>();
				}

				// Each processed authority gets a new WebReport detail pointing at this report
				// before its right is saved.
				right.Details.Add(new NavSmartLib.Shared.DataAccess.Entities.NSRightDetail()
				{
					ObjectRef = request.ReportId,
					RightType = (int)RightType.WebReport
				});

				_uow.UserPermissions.Save(right);
			}

			// All deletes and saves are committed together; any exception above rolls them back
			// before it is rethrown.
			_uow.Commit();
			return new SuccessResult<bool>(true);
		}
		catch (Exception)
		{
			_uow.Rollback();
			throw;
		}
	}

	public async Task<Result<bool>> Handle(DeleteWebReportAuthorizationCommand request, CancellationToken cancellation)
	{
		try
		{
			NavSmartLib.Shared.DataAccess.Entities.QDMWebReport? report = await _uow.WebReports.FindByIdAsync(request.ReportId);
			if (report is null)
			{
				throw new AppException(string.Format(_localizer["WebReport.NotFound"], request.ReportId));
			}

			foreach (AuthorityItemDto authority in request.Authorities!)
			{
				if (authority.Type == AuthorityType.UserGroup.ToDescription())
				{
					NavSmartLib.Shared.DataAccess.Entities.NavigatorUserGroup? group = await _uow.Users.GetGroupByIdAsync(authority.Id);
					if (group is null)
					{
						throw new AppException(string.Format(_localizer["Common.NoGroupFound"], authority.Id));
					}

					// Revoking an admin group fails the whole request and rolls back any deletions
					// already made in this loop.
					if (group.IsAdmin)
					{
						throw new AppException(_localizer["Authorizer.AdminAuthorityCannotRevoke"]);
					}
				}
				else
				{
					// The report creator's own user entry is passed over, so the creator keeps
					// access.
					if (report.CreatedBy == authority.Id)
					{
						continue;
					}

					NavSmartLib.Shared.DataAccess.Entities.NavigatorUser? user = await _uow.Users.FindByIdAsync(authority.Id);
					if (user is null)
					{
						throw new AppException(string.Format(_localizer["Common.NoUserFound"], authority.Id));
					}
				}

				NavSmartLib.Shared.DataAccess.Entities.NSRightDetail permissionDetail = await _uow.UserPermissions.FindPermissionDetailAsync(request.ReportId, authority.Id, authority.Type.ParseEnum<AuthorityType>());
				await _uow.UserPermissions.DeletePermissionDetailAsync(permissionDetail.Id);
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
