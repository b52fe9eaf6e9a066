namespace TelleRel.Core.Exceptions
{
    /// <summary>Raised when a report's data is asked for before it has been loaded.</summary>
    public class DataNotFoundException : Exception
    {
        public DataNotFoundException(string message)
            : base(message)
        {
        }
    }
}
