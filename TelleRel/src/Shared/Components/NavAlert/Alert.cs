/*
 * Holds an alert message together with its AlertLevel.
 */
namespace TelleRel.Shared.Components.NavAlert
{
  public class Alert
  {
    public string Message { get; set; }
    public AlertLevel Level { get; set; }
  }
}
