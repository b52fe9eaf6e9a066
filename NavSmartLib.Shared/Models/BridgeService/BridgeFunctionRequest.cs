namespace NavSmartLib.Shared.Models.BridgeService
{
    /// <summary>A formula call within a bridge session: the ERP method and its arguments in order.</summary>
    public class BridgeFunctionRequest
    {
        public string InstanceName { get; set; }
        public string SessionId { get; set; }
        public string MethodName { get; set; }
        public object[] Parameters { get; set; }
    }

    /// <summary>A method of a named bridge service; an empty ServiceName means the default one.</summary>
    public class BridgeMethodRequest : BridgeFunctionRequest
    {
        public string ServiceName { get; set; }
    }

    /// <summary>A method's or formula's result, a plain number, text or boolean.</summary>
    public class BridgeMethodResponse
    {
        public object Value { get; set; }
    }
}
