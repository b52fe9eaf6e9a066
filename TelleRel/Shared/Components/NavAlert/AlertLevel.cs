namespace TelleRel.Shared.Components.NavAlert
{
    /// <summary>The alert's colour; its lower-case name completes the "alert-" CSS class.</summary>
    public enum AlertLevel
    {
        Warning,
        Danger
    }
}
