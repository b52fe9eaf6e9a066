/*
 * Returns the basic account data of one user chosen by numeric id, adding the raw profile photo
 * bytes when a profile exists. An unknown id raises AppException with a localized message instead
 * of returning a failed result.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.User.Queries
{
    public class GetUserByIdQuery : IRequest<Result<UserDto>>
    {
        public int Id { get; set; }

        /// <summary>
        /// Declared internal, so only this assembly can reference the handler type directly.
        /// </summary>
        internal class GetUserByIdQueryHandler : IRequestHandler<GetUserByIdQuery, Result<UserDto>>
        {
            private readonly IUnitOfWork _unitOfWork;
            private readonly INavLocalizer _localizer;

            public GetUserByIdQueryHandler(IUnitOfWork unitOfWork, INavLocalizer localizer)
            {
                _unitOfWork = unitOfWork;
                _localizer = localizer;
            }

            public async Task<Result<UserDto>> Handle(GetUserByIdQuery query, CancellationToken cancellationToken)
            {
                var userInfo = await _unitOfWork.Users.FindByIdAsync(query.Id);

                if (userInfo == null) throw new AppException(_localizer["ExtBridge.NoRegisteredUser"]);

                // find user profile
                NavSmartLib.Shared.DataAccess.Entities.QDMUserProfile userProfile = await _unitOfWork.UserProfiles.FindByUserIdAsync(userInfo.Id);

                // Photo stays as raw bytes here, not a data URI as in the browser queries, and it
                // is null when the user has no profile or no photo.
                UserDto res = new()
                {
                    Id = userInfo.Id,
                    Username = userInfo.Username,
                    FirstName = userInfo.FirstName,
                    LastName = userInfo.LastName,
                    Photo = userProfile?.Photo
                };

                return new SuccessResult<UserDto>(res);
            }
        }
    }
}
