/*
 * Adds the current user's favorite mark on a web report, or removes it. After confirming the
 * report exists, the handler inserts or deletes one favorite row of type WebReport for the current
 * user, then commits. The ItemId and Favorited values come from the shared base command.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Report.Commands
{
    public class ChangeReportFavoriteCommand : NavSmartLib.Shared.Models.Commands.FavoriteWebReport.ChangeReportFavoriteCommand, IRequest<Result<bool>>
    {
        public class ChangeReportFavoriteCommandHandler : IRequestHandler<ChangeReportFavoriteCommand, Result<bool>>
        {
            private readonly ILogger<ChangeReportFavoriteCommandHandler> _logger;
            private readonly IUnitOfWork _unitOfWork;
            private readonly ICurrentUserService _currentUser;
            private readonly INavLocalizer _localizer;

            public ChangeReportFavoriteCommandHandler(
                IUnitOfWork unitOfWork,
                ILogger<ChangeReportFavoriteCommandHandler> logger,
                ICurrentUserService currentUser,
                INavLocalizer localizer)
            {
                _unitOfWork = unitOfWork;
                _logger = logger;
                _currentUser = currentUser;
                _localizer = localizer;
            }

            public async Task<Result<bool>> Handle(ChangeReportFavoriteCommand command, CancellationToken cancellationToken)
            {
                var report = await _unitOfWork.WebReports.FindByIdAsync(command.ItemId);

                if (report == null)
                {
                    // A missing report throws an AppException instead of returning an ErrorResult.
                    // Callers of this command must therefore be ready for an exception.
                    throw new AppException(string.Format(_localizer["Common.NoRecordFound"], command.ItemId));
                }

                // Favorited chooses the operation: true inserts a row, false deletes the matching
                // row for this user and item.
                if (command.Favorited)
                {
                    await _unitOfWork.UserFavorites.InsertAsync(new QDMFavorite
                    {
                        ItemId = command.ItemId,
                        ItemType = FavoritesType.WebReport,
                        UserId = _currentUser.UserId
                    });
                }
                else
                {
                    await _unitOfWork.UserFavorites.DeleteFavoriteReportAsync(command.ItemId, _currentUser.UserId, FavoritesType.WebReport);
                }

                // Neither the insert nor the delete is durable until this commit.
                _unitOfWork.Commit();
                return new SuccessResult<bool>(true);
            }
        }
    }
}
