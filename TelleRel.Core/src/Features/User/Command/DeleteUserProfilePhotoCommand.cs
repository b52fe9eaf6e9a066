/*
 * Clears the stored profile photo of the requesting user. The profile is looked up by the current
 * user's id, its Photo is set to null, the record is updated and the unit of work is committed,
 * and then true is returned.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.User.Command
{
    /// <summary>
    /// Carries no data, because the target is always the current user.
    /// </summary>
    public class DeleteUserProfilePhotoCommand : IRequest<Result<bool>>
    {
        public class DeleteUserProfilePhotoCommandHandler : IRequestHandler<DeleteUserProfilePhotoCommand, Result<bool>>
        {
            private readonly IUnitOfWork _uow;
            private readonly ICurrentUserService _currentUser;
            private readonly INavLocalizer _localizer;

            public DeleteUserProfilePhotoCommandHandler(IUnitOfWork uow, ICurrentUserService currentUser, INavLocalizer localizer)
            {
                _uow = uow;
                _currentUser = currentUser;
                _localizer = localizer;
            }

            public async Task<Result<bool>> Handle(DeleteUserProfilePhotoCommand command, CancellationToken cancellationToken)
            {
                var userProfile = await _uow.UserProfiles.FindByUserIdAsync(_currentUser.UserId);
                
                if (userProfile == null)
                {
                    // The localized message is formatted with the current user id as its first
                    // argument, and nothing is committed on this path.
                    throw new AppException(string.Format(_localizer["Common.NoRecordFound"], _currentUser.UserId));
                }

                userProfile.Photo = null;
                await _uow.UserProfiles.UpdateAsync(userProfile);

                _uow.Commit();

                return new SuccessResult<bool>(true);
            }
        }
    }
}
