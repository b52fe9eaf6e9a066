namespace Dorlevel.Common.Model
{
    /// <summary>
    /// Base of the models stored in tables; each names the column its ID maps to.
    /// </summary>
    public class BaseModel
    {
        public virtual int ID { get; set; }
    }
}
