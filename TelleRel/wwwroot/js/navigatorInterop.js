// The browser side of the portal's screens: the culture cookie, the browser's language, clicks
// outside a drop-down and the timer that warns before the access token expires.
window.navigatorInterop = {
    getCookie: function (name) {
        var entry = document.cookie.split('; ').find(function (c) { return c.indexOf(name + '=') === 0; });
        return entry ? entry.substring(name.length + 1) : null;
    },
    setCookie: function (name, value) {
        document.cookie = name + '=' + value + '; path=/; max-age=31536000';
    },
    getBrowserLanguage: function () {
        return (navigator.language || 'tr').split('-')[0];
    },
    addClickEvent: function (id, dotNetRef) {
        document.addEventListener('click', function (e) {
            var element = document.getElementById(id);
            if (element && !element.contains(e.target)) dotNetRef.invokeMethodAsync('InvokeClickEvent');
        });
    },
    createTimerToCheckToken: function (milliseconds, dotNetRef) {
        setTimeout(function () { dotNetRef.invokeMethodAsync('ShowRedirectPopup'); }, Math.max(milliseconds, 0));
    }
};
