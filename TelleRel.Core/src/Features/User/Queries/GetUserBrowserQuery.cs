/*
 * Lists all users as browser rows. Each user's profile is fetched to turn any stored photo into a
 * data URI, and their group names and admin status are summarised. The rows then go through
 * Filter, Sort and Paginate in that order.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.User.Queries
{
    public class GetUserBrowserQuery : IRequest<Result<PaginatedList<UserBrowserItemDto>>>
    {
        public string Sort { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
        public List<Filter> Filters { get; set; }

        public class GetUserBrowserQueryHandler : IRequestHandler<GetUserBrowserQuery, Result<PaginatedList<UserBrowserItemDto>>>
        {
            private readonly IUnitOfWork _uow;
            private readonly INavLocalizer _localizer;

            public GetUserBrowserQueryHandler(IUnitOfWork uow, INavLocalizer localizer)
            {
                _uow = uow;
                _localizer = localizer;
            }

            public async Task<Result<PaginatedList<UserBrowserItemDto>>> Handle(GetUserBrowserQuery request, CancellationToken cancellationToken)
            {
                var users = await _uow.Users.GetAllAsync();

                List<UserBrowserItemDto> browserItems = new();

                // One profile lookup is awaited per user, in sequence, so the call count equals
                // the number of users.
                foreach (var user in users)
                {
                    // find user profile
                    NavSmartLib.Shared.DataAccess.Entities.QDMUserProfile userProfile = await _uow.UserProfiles.FindByUserIdAsync(user.Id);

                    // Example: a user Jane Doe in groups 5 Editors and 1 Admins, where Admins has
                    // IsAdmin set, gets FullName "Jane Doe", Groups "Admins, Editors" and the
                    // admin Type label. A missing first or last name still leaves the joining
                    // space in FullName.
                    browserItems.Add(new UserBrowserItemDto()
                    {
                        Id = user.Id,
                        FullName = user.FirstName + " " + user.LastName,
                        EmailAddress = user.EmailAddress,
                        // Sort multi groups by order, the first one is the primary
                        Groups = string.Join(", ", user.Groups.OrderBy(o => o.Id).Select(s => s.Name)),
                        ProfilePhoto = userProfile?.Photo == null ? null : $"data:image/jpeg;base64,{System.Convert.ToBase64String(userProfile.Photo)}",
                        Type = user.Groups.Any(p => p.IsAdmin) ? _localizer["Users.AuthType.Admin"] : _localizer["Users.AuthType.User"]
                    });
                }

                // Filtering comes before sorting and paging, so Page and PageSize apply only to
                // the matching rows.
                var items = browserItems
                    .Filter(request.Filters)
                    .Sort(request.Sort)
                    .Paginate(request.Page, request.PageSize);

                return new SuccessResult<PaginatedList<UserBrowserItemDto>>(items);
            }
        }
    }
}
