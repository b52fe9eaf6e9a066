using System.Collections.Generic;

namespace NavSmartLib.Shared.Models.WrapperModels
{
    /// <summary>
    /// The outcome of a call: its data when it succeeded, else a message and any further errors.
    /// </summary>
    public class Result<T>
    {
        public bool Succeeded { get; set; }
        public string Message { get; set; }
        public T Data { get; set; }
        public List<string> Errors { get; set; } = new List<string>();
    }

    public class SuccessResult<T> : Result<T>
    {
        public SuccessResult() { Succeeded = true; }

        public SuccessResult(T data) : this() { Data = data; }
    }

    public class ErrorResult<T> : Result<T>
    {
        public ErrorResult() { }

        public ErrorResult(string message) { Message = message; }
    }
}
