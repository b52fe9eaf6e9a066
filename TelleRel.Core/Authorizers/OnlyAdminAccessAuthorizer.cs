/*
 * Authorizer for any request type that looks only at the current user's admin flag; the request
 * and token are not inspected. A non-admin gets a ForbiddenException with a localized message. An
 * admin passes with an already completed task, since nothing is awaited.
 */
using NavSmartLib.Shared.Localization;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;

namespace TelleRel.Core.Authorizers
{
    /// <summary>Lets only an admin send the request, whatever it is.</summary>
    public class OnlyAdminAccessAuthorizer : IAuthorizer<object>
    {
        private readonly ICurrentUserService _currentUser;
        private readonly INavLocalizer _localizer;

        public OnlyAdminAccessAuthorizer(ICurrentUserService currentUser, INavLocalizer localizer)
        {
            _currentUser = currentUser;
            _localizer = localizer;
        }

        public Task AuthorizeAsync(object request, CancellationToken cancellationToken)
        {
            if (!_currentUser.IsAdmin)
            {
                throw new ForbiddenException(_localizer["Authorizer.OnlyAdminAccess"]);
            }

            return Task.CompletedTask;
        }
    }
}
