using System.Collections.Generic;
using Dapper;
using Dorlevel.CashFlow.Model;
using Dorlevel.Database.Repository;

namespace Dorlevel.CashFlow.Repository
{
    /// <summary>
    /// The short links of dashboards (CASHFLOWLINKMAP in the DORLEVEL database).
    /// </summary>
    public class CashFlowLinkMapRepo : GenericCustomRepo
    {
        public CashFlowLinkMapRepo() : base("DORLEVEL")
        {
        }

        public IEnumerable<CashFlowLinkMap> GetAll()
        {
            return Connection.Query<CashFlowLinkMap>("SELECT ID, GUID, Link FROM CASHFLOWLINKMAP");
        }

        /// <summary>
        /// Stores the map and hands it back with the ID the database gave it.
        /// </summary>
        public CashFlowLinkMap Insert(CashFlowLinkMap pLinkMap)
        {
            pLinkMap.ID = Connection.ExecuteScalar<int>("INSERT INTO CASHFLOWLINKMAP (GUID, Link) VALUES (@GUID, @Link); SELECT CAST(SCOPE_IDENTITY() AS INT)", pLinkMap);
            return pLinkMap;
        }
    }
}
