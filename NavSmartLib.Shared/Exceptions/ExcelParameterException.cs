using System;

namespace NavSmartLib.Shared.Exceptions
{
    /// <summary>A worksheet function argument that cannot be read as the function needs it.</summary>
    public class ExcelParameterException : Exception
    {
        public ExcelParameterException(string message) : base(message) { }
    }

    /// <summary>Work stopped because its cancellation token was cancelled.</summary>
    public class OperationCanceledByUserException : OperationCanceledException
    {
        public OperationCanceledByUserException(string message) : base(message) { }
    }
}
