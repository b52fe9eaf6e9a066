namespace Dorlevel.Common
{
    /// <summary>
    /// The session of a web user: the company database, the branch and the language.
    /// </summary>
    public class NetContextInfo
    {
        public string DbName { get; set; }
        public int BranchId { get; set; }
        public int LanguageId { get; set; }
    }
}
