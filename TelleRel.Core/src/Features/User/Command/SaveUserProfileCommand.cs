/*
 * Creates or replaces the current user's profile photo. The existing profile is looked up only to
 * choose between inserting and updating. In both cases a newly built profile carrying the
 * request's Photo and the current user id is written, and then the unit of work is committed.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Models.Commands.UserProfile;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Services;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.User.Command
{
    /// <summary>
    /// Extends the shared SaveUserProfileCommand, which supplies the Photo value that the handler
    /// reads.
    /// </summary>
    public class SaveUserProfileCommand : NavSmartLib.Shared.Models.Commands.UserProfile.SaveUserProfileCommand, IRequest<Result<bool>>
    {
        public class SaveUserProfileCommandHandler : IRequestHandler<SaveUserProfileCommand, Result<bool>>
        {
            private readonly IUnitOfWork _uow;
            private readonly ILogger<SaveUserProfileCommandHandler> _logger;
            private readonly ICurrentUserService _currentUser;

            public SaveUserProfileCommandHandler(IUnitOfWork uow, ILogger<SaveUserProfileCommandHandler> logger, ICurrentUserService currentUser)
            {
                _uow = uow;
                _logger = logger;
                _currentUser = currentUser;
            }

            public async Task<Result<bool>> Handle(SaveUserProfileCommand request, CancellationToken cancellationToken)
            {
                var userProfile = await _uow.UserProfiles.FindByUserIdAsync(_currentUser.UserId);
                QDMUserProfile profile = new()
                {
                    Photo = request.Photo,
                    UserId = _currentUser.UserId
                };

                // The fetched record is not passed on: both branches hand over the new object,
                // which sets only Photo and UserId.
                if (userProfile == null)
                    await _uow.UserProfiles.InsertAsync(profile);
                else
                    await _uow.UserProfiles.UpdateUserProfileByUserIdAsync(profile);

                _uow.Commit();

                return new SuccessResult<bool>(true);
            }
        }
    }
}
