/*
 * Builds the full profile card for a user, defaulting to the caller when no UserId is given. The
 * account is loaded first, and then the profile and the firm records are requested together. Their
 * results are merged into a DTO with the firm's name and title and the photo as a data URI.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.User.Queries
{
    public class GetUserProfileQuery : IRequest<Result<UserProfileDto>>
    {
        /// <summary>
        /// Nullable: null means the current user's id is used.
        /// </summary>
        public int? UserId { get; set; }

        public class GetUserProfileQueryHandler : IRequestHandler<GetUserProfileQuery, Result<UserProfileDto>>
        {
            private readonly ICurrentUserService _currentUser;
            private readonly IUnitOfWork _unitOfWork;
            private readonly INavLocalizer _localizer;

            public GetUserProfileQueryHandler(ICurrentUserService currentUser, IUnitOfWork unitOfWork, INavLocalizer localizer)
            {
                _unitOfWork = unitOfWork;
                _localizer = localizer;
                _currentUser = currentUser;
            }

            public async Task<Result<UserProfileDto>> Handle(GetUserProfileQuery query, CancellationToken cancellationToken)
            {
                var userId = query.UserId ?? _currentUser.UserId;
                var userInfo = await _unitOfWork.Users.FindByIdAsync(userId);

                // The message is formatted with the resolved id, so for a null UserId it shows the
                // caller's id.
                if (userInfo == null) throw new AppException(string.Format(_localizer["Common.NoRecordFound"], userId));

                // find user profile
                var userProfileTask = _unitOfWork.UserProfiles.FindByUserIdAsync(userInfo.Id);
                // find firm info
                var firmInfoTask = _unitOfWork.Firms.FindByFirmIdsAsync(userInfo.Firms);

                // Both lookups were started before this await, so they can run at the same time.
                // They need userInfo, which is why the account is loaded first.
                await Task.WhenAll(userProfileTask, firmInfoTask);
                // NOTE: There is only one firm at a time even though there is a list provided in the user's account. 
                var firmInfo = firmInfoTask.Result.FirstOrDefault();

                UserProfileDto res = new()
                {
                    Id = userInfo.Id,
                    Username = userInfo.Username,
                    FirstName = userInfo.FirstName,
                    LastName = userInfo.LastName,
                    EmailAddress = userInfo.EmailAddress,
                    FirmName = firmInfo?.Name ?? string.Empty,
                    FirmTitle = firmInfo?.Title ?? string.Empty,
                    ProfilePhoto = userProfileTask.Result?.Photo == null ? null : $"data:image/jpeg;base64,{System.Convert.ToBase64String(userProfileTask.Result.Photo)}"
                };

                return new SuccessResult<UserProfileDto>(res);
            }
        }
    }
}
